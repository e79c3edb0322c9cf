using System;

namespace Belnotro.ModelComponentDB
{
    /// <summary>
    /// Container object storing model import data.
    /// </summary>
    public class ImportModel
    {
        #region Members Section

        internal readonly string Filename;
        private Guid m_categoryId;
        private int m_propertyFlag;
        private FenriVel.Domain.Framework.Model.Domain.Model.ComponentModel m_componentModel;

        #endregion

        #region Attributes Section

        /// <summary>
        /// Gets or sets the CategoryId.
        /// </summary>
        public Guid CategoryId
        {
            get
            {
                return m_categoryId;
            }
            set
            {
                // The special category is never stored; it becomes empty, which the import treats
                // as uncategorized.
                m_categoryId = value == Belnotro.Domain.Management.DomainConstants.SpecialCategoryId ? Guid.Empty : value;
            }
        }

        /// <summary>
        /// Gets or sets PropertyFlag.  Cannot be a negative value.
        /// </summary>
        public int PropertyFlag
        {
            get
            {
                return m_propertyFlag;
            }
            set
            {
                // Negative flags are clamped to zero rather than rejected, so -5 is stored as 0.
                m_propertyFlag = value < 0 ? 0 : value;
            }
        }

        /// <summary>
        /// Gets or sets the Component Model.
        /// </summary>
        public FenriVel.Domain.Framework.Model.Domain.Model.ComponentModel Model
        {
            get
            {
                return m_componentModel;
            }
            set
            {
                // Null is refused so any model queued for saving always carries a loaded model.
                if (value != null)
                {
                    m_componentModel = value;
                }
                else
                {
                    throw new ArgumentNullException("value", "Model cannot be null");
                }
            }
        }


        #endregion

        #region Constructors Section

        /// <summary>
        /// Object storing model import data.
        /// </summary>
        /// <param name="fileName">Full Path of the file to import.</param>
        /// <param name="categoryId">The Category this template should be organized under </param>
        /// <param name="propertyFlag">The propertyFlag to pass on to the model database.</param>
        public ImportModel(string fileName, Guid categoryId, int propertyFlag)
        {
            if (fileName == null)
            {
                throw new ArgumentNullException("fileName", "Filename cannot be null");
            }
            // A name made only of whitespace is rejected. Names are stored trimmed, so "  a.xml "
            // becomes "a.xml".
            if (fileName.Trim().Length == 0)
            {
                throw new ArgumentException("File name cannot be an empty string.", "fileName");
            }
            this.Filename = fileName.Trim();
            // Assigned through the properties so the category mapping and flag clamping also apply
            // to constructor arguments.
            this.CategoryId = categoryId;
            this.PropertyFlag = propertyFlag;
        }

        #endregion
    }
}
