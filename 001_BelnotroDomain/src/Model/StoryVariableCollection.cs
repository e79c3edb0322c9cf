namespace Belnotro.Domain.Model
{
    using System;
    using System.Linq;
    using System.Xml.Linq;
    using System.Xml.XPath;
    using Belnotro.Domain.Properties;

    /// <summary>
    /// Story variables, kept unique by name (case-insensitive) and by ID. Variables flagged
    /// IsDefault cannot be removed one at a time.
    /// </summary>
    public class StoryVariableCollection : BaseCollection<IStoryVariable>
    {
        #region Methods

        #region BaseCollection Overrides

        /// <summary>
        /// Inserts an element into the <see cref="BaseCollection{T}"/> at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index at which item should be inserted.</param>
        /// <param name="item">The object to insert.</param>
        /// <exception cref="System.ArgumentNullException"><c>item</c> is null.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException"><c>index</c> is less than 0. -or-  <c>index</c> is greater than <see cref="Count"/>.</exception>
        public override void Insert(int index, IStoryVariable item)
        {
            // ensure a non-null item
            if (item == null)
            {
                // This is checked before the duplicate test, so a null item throws rather than
                // being ignored.
                throw new ArgumentNullException("item");
            }

            // ensure no repeats of name or ID
            if (!this.Any(v => v.Name.Equals(item.Name, StringComparison.CurrentCultureIgnoreCase) || v.Id == item.Id))
            {
                // An item whose name or ID already exists is skipped without any error, so the
                // caller cannot tell whether it was added.
                base.Insert(index, item);
            }
        }

        /// <summary>
        /// Gets or sets the element at the specified index.
        /// </summary>
        /// <value>The element at the specified index.</value>
        /// <exception cref="System.ArgumentOutOfRangeException">The <c>index</c> is not a valid index in the <see cref="BaseCollection{T}"/>.</exception>
        public override IStoryVariable this[int index]
        {
            get
            {
                return base[index];
            }

            // The value is compared against every element, including the one at index, so
            // re-assigning a variable with its own name or ID is ignored. A null value is ignored
            // as well.
            set
            {
                // ensure there are no repeats of name of ID
                if (value != null &&
                    !this.Any(v => v.Name.Equals(value.Name, StringComparison.CurrentCultureIgnoreCase) || v.Id == value.Id))
                {
                    base[index] = value;
                }
            }
        }

        /// <summary>
        /// Removes the element at the specified index of the <see cref="BaseCollection{T}"/>.
        /// </summary>
        /// <param name="index">The zero-based index of the element to remove.</param>
        /// <exception cref="System.ArgumentOutOfRangeException"><c>index</c> is less than 0. -or- <c>index</c> is not a valid index in the <see cref="BaseCollection{T}"/>.</exception>
        public override void RemoveAt(int index)
        {
            // ensure a proper index
            if (index < 0 || index >= this.Count)
            {
                // The range is checked here because the default check below reads this[index]
                // first.
                throw new ArgumentOutOfRangeException("index");
            }

            // cannot remove default variables
            if (this[index].IsDefault) return;

            // Reached only for non-default variables. A default variable is kept without any
            // error.
            base.RemoveAt(index);
        }

        /// <summary>
        /// Removes all elements from the <see cref="BaseCollection{T}"/>.
        /// </summary>
        public override void Clear()
        {
            // Unlike RemoveAt, this also removes default variables.
            base.Clear();
        }
        #endregion BaseCollection Overrides

        /// <summary>
        /// Loads the default variables in the collection.
        /// </summary>
        public void LoadDefaultVariables()
        {
            // The embedded resource must contain StoryVariables/StoryVariable elements, each with
            // Id and Name children. A missing child or a malformed GUID throws.
            var data = XDocument.Parse(Resources.StoryVariables);
            // This query is deferred: every enumeration re-parses the XML into new objects. Later
            // matching therefore compares by Id, not by reference.
            var contents =
                data.XPathSelectElements("/StoryVariables/StoryVariable")
                    .Select(v =>
                    new StoryVariable(
                        new Guid(v.XPathSelectElement("Id").Value),
                        v.XPathSelectElement("Name").Value)).Cast<IStoryVariable>();

            // Entries whose name or ID is already present are skipped by the duplicate rule in
            // Insert.
            this.AddRange(contents);

            // The cast requires every element to be a StoryVariable; any other IStoryVariable
            // throws here.
            foreach (StoryVariable v in this)
            {
                // Any variable whose ID appears in the resource becomes protected, including one
                // that was already in the collection before this call.
                if (contents.Any(content => content.Id == v.Id) && !v.IsDefault)
                {
                    v.IsDefault = true;
                }
            }
        }
        #endregion Methods
    }
}
