using System;
using System.Linq;
using System.Xml.Serialization;

using Belnotro.Domain.Interfaces;

namespace Belnotro.Domain.Model
{
    /// <summary>
    /// Represents a list of resources used in a story such as assets.
    /// </summary>
    public class StoryResourceCollection : BaseCollection<IBinary>
    {
        public StoryResourceCollection()
        {
        }

        /// <summary>
        /// Gets an binary resource based on it's name
        /// </summary>
        /// <param name="name">The name of the resource to find</param>
        /// <returns>IBinary or null</returns>
        public IBinary FindByName(string name)
        {
            // Name matching ignores case to agree with the uniqueness rule in Insert. This throws
            // if a stored item has a null Name.
            return this.FirstOrDefault(v => v.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// Gets an binary resource based on it's id
        /// </summary>
        /// <param name="id">The id of the resource to find</param>
        /// <returns>IBinary or null</returns>
        public IBinary FindById(int id)
        {
            // Returns the first match. Insert keeps ids unique, so there is at most one match.
            return this.FirstOrDefault(v => v.BinaryId == id);
        }

        /// <summary>
        /// Adds a new binary resource
        /// </summary>
        public override void Insert(int index, IBinary item)
        {
            if (item == null)
                throw new ArgumentNullException("item");

            // make sure its unique
            if (this.Any(v => v.Name.Equals(item.Name, StringComparison.InvariantCultureIgnoreCase) || v.BinaryId == item.BinaryId))
                return;

            base.Insert(index, item);
        }

        /// <summary>
        /// Gets or sets the element at the specified index
        /// </summary>
        public override IBinary this[int index]
        {
            get { return base[index]; }
            set
            {
                // A null value or a duplicate is silently dropped. The check also covers the item
                // currently at this index, so setting the same or a renamed copy of the item back
                // into its own slot does nothing.
                if (value == null || this.Any(v => v.Name.Equals(value.Name, StringComparison.InvariantCultureIgnoreCase) || v.BinaryId == value.BinaryId))
                    return;

                base[index] = value;
            }
        }

        /// <summary>
        /// Removes an item at the specified index
        /// </summary>
        /// <param name="index">The zero-based index of the item to remove</param>
        public override void RemoveAt(int index)
        {
            // The bounds are checked here so a bad index raises ArgumentOutOfRangeException naming
            // the parameter before the base removal runs.
            if (index < 0 || index >= Count)
                throw new ArgumentOutOfRangeException("index");

            base.RemoveAt(index);
        }

        /// <summary>
        /// Removes all items from the collection.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
        }
    }
}
