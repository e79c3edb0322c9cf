/*
 * Holds one effect file queued for import: its trimmed file name, a target category, property
 * flags and, once set, the Effect object. The setters normalise their input and the constructor
 * runs through them. The special category id is stored as Guid.Empty, and negative flags become 0,
 * so -3 is stored as 0. Effect stays null until assigned, and assigning null throws.
 */
using System;
using FenriVel.Domain.Framework.Model.Domain.Model;
using Belnotro.Domain.Management;

namespace Belnotro.ModelComponentDB {
    public class ImportEffect {
        #region fields
        private Guid m_categoryId;
        private int m_propertyFlag;
        private Effect m_effect;
        #endregion
        #region properties
        internal readonly string Filename;

        public Guid CategoryId {
            get { return m_categoryId; }
            set {
                if (value == DomainConstants.SpecialCategoryId) {
                    m_categoryId = Guid.Empty;
                } else { m_categoryId = value; }
            }
        }

        public int PropertyFlag {
            get { return m_propertyFlag; }
            set {
                if (value < 0) {
                    m_propertyFlag = 0;
                } else { m_propertyFlag = value; }
            }
        }

        public Effect Effect {
            get { return m_effect; }
            set {
                if (null != value) {
                    m_effect = value;
                } else { throw new ArgumentNullException("value", "Effect cannot be null"); }
            }
        }
        #endregion

        #region constructors
        public ImportEffect(String fileName, Guid categoryId, int propertyFlag) {
            if (null == fileName) { throw new ArgumentNullException("fileName", "Filename cannot be null"); }
            if (fileName.Trim().Length == 0) {throw new ArgumentException("File name cannot be an empty string", "fileName");}
            
            // The name is trimmed before storing, so " fx.swf " becomes "fx.swf".
            Filename = fileName.Trim();
            CategoryId = categoryId;
            PropertyFlag = propertyFlag;
        }
        #endregion

    }
}
