using System;
using FenriVel.Domain.Framework.Model.Domain.Model;
using Belnotro.Domain.Management;

namespace Belnotro.ModelComponentDB 
{
    /// <summary>
    /// Description: Class used to help save component into the database.
    /// </summary>
    public class ImportComponent
    {
        /// <summary>
        /// Description: Constructor that sets filename and categoryid
        /// </summary>
        /// <param name="fileName">Name of the file that backs this component</param>
        /// <param name="categoryId">Category id for the component</param>
        public ImportComponent(string fileName, Guid categoryId)
        {
            // A null name and a name that is empty after trimming are rejected with different
            // exception types.
            if(fileName == null)
            {
                throw new ArgumentNullException("fileName", "Filename cannot be null");
            }
            else if(fileName.Trim().Length == 0)
            {
                throw new ArgumentException("File name cannot be an empty string", "fileName");
            }

            // The stored name is trimmed, so "  a.x " is kept as "a.x".
            this.Filename = fileName.Trim();
            this.CategoryId = categoryId;
        }

        private Guid m_categoryId;
        /// <summary>
        /// Description: Gets/Sets category id for this component
        /// </summary>
        public Guid CategoryId
        {
            get
            {
                return m_categoryId;
            }
            set
            {
                // The special category id is stored as Guid.Empty, so the getter never returns
                // that value. This also applies when it is passed to the constructor.
                if(value == DomainConstants.SpecialCategoryId)
                {
                    m_categoryId = Guid.Empty;
                    return;
                }
                m_categoryId = value;
            }
        }

        private Component m_component;
        /// <summary>
        /// Description: Gets/Sets component
        /// </summary>
        public Component Component
        {
            get { return m_component; }
            set 
            { 
                // Null is refused only by the setter. Until one is assigned the field stays null,
                // which ToString handles.
                if(value != null)
                {
                    m_component = value;
                }
                else
                {
                    throw new ArgumentNullException("value", "Component cannot be null");
                }
            }
        }

        /// <summary>
        /// Description: Filename of the file that backs this component
        /// </summary>
        internal readonly string Filename;

        /// <summary>
        /// Description: Overrides the ToString to give us a better way
        /// to display a component to a user.
        /// </summary>
        public override string ToString()
        {
            // Before a component is set, only the file name can be shown.
            if(this.m_component == null)
            {
                return Filename;
            }
            // Arguments are swapped in the format: index 1 is the id and index 0 is the name,
            // giving "Id:<id> - <name>".
            return string.Format("Id:{1} - {0}", this.m_component.Name, this.m_component.ID.ToString());
        }
    }
}
