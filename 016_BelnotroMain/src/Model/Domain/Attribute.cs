using System;
using System.Collections.Generic;
using System.Text;
using System.Collections.ObjectModel;

using Belnotro.Database;
using Belnotro.Domain.Interfaces;
using Belnotro.Domain.Management;

namespace Belnotro.Main.Model.Domain {
	/// <summary>
	/// Serializable sealed Attribute Class which is a part of Belnotro Story.Domain.Model.
	/// Represents contents of an Attribute.xml stored inline to Database not in story.
	/// </summary>
    [Serializable]
	public sealed class Attribute : IAttribute, IComparable<IAttribute>, IDisposable
	{
        //don't serialize
        [NonSerialized]
        private StoryDataSet.AttributeRow _attributeRow;
        #region Operation Constructors
        /// <summary>
        /// Attribute public constructor class setup with a StoryDataSet.AttributeRow record.
        /// Initialized state of instance requires an AttributeRow contained within
        /// </summary>
        /// <param name="attributeRow">StoryDataSet.AttributeRow</param>
		public Attribute(StoryDataSet.AttributeRow attributeRow){
            // The row is stored without a null check. All later reads and writes go through it.
            _attributeRow = attributeRow;
		}
        #endregion

        #region Operation Properties
        /// <summary>
        /// Attribute editable property holds contents found to be saved for AttributeId, from local Attribute xml.
        /// </summary>
        public int AttributeId{
            get {
                CheckDisposed();
                return _attributeRow.id;
            }
        }
        /// <summary>
        /// Attribute editable property holds contents found to be saved for Association String 
        /// , from local Attribute xml.
        /// </summary>
        public string Association{
            get {
                CheckDisposed();
                return _attributeRow.association;
            }
            // Same pattern as the other optional text columns. Null clears the column; otherwise
            // the trimmed text is written when the column is null or differs ignoring case. A
            // change only in letter case is therefore not written.
            private set {
                CheckDisposed();
                if (value == null) {
                    if (!_attributeRow.IsassociationNull()) {
                        _attributeRow.SetassociationNull();
                    }
                } else if (_attributeRow.IsassociationNull() || !(value.Trim().Equals(_attributeRow.association, StringComparison.CurrentCultureIgnoreCase))) {
                    _attributeRow.association = value.Trim();
                }
            }
        }
        /// <summary>
        /// Attribute Name string property holds contents found to be saved for Name, 
        /// from local Attribute xml.
        /// </summary>
        public string Name {
            get {
                // Unlike the other getters this one skips CheckDisposed, and Cleanup keeps the
                // row, so Name still reads after Dispose.
                return _attributeRow.name;
            }
            private set {
                CheckDisposed();
                if (value == null) throw new ArgumentNullException("Name", "Name cannot be null");

                // Name is required. It is stored trimmed, and a case-only change is ignored.
                if (!(value.Trim().Equals(_attributeRow.name, StringComparison.CurrentCultureIgnoreCase))) {
                    _attributeRow.name = value.Trim();
                }
            }
        }

        /// <summary>
        /// Attribute editable property holds contents found to be saved for Description String,
        /// from local Attribute xml.
        /// </summary>
        public string Description {
            get {
                CheckDisposed();
                return _attributeRow.description;
            }
            private set {
                CheckDisposed();
                if (value == null) {
                    if (!_attributeRow.IsdescriptionNull()) {
                        _attributeRow.SetdescriptionNull();
                    }
                } else if (_attributeRow.IsdescriptionNull() || !(value.Trim().Equals(_attributeRow.description, StringComparison.CurrentCultureIgnoreCase))) {
                    _attributeRow.description = value.Trim();
                }
            }
        }
        /// <summary>
        /// Attribute editable property holds contents found to be saved 
        /// for type string, from local Attribute xml.
        /// </summary>
        public string Type {
            get {
                CheckDisposed();
                return _attributeRow.type;
            }
            private set {
                CheckDisposed();
                if (value == null) {
                    if (!_attributeRow.IstypeNull()) {
                        _attributeRow.SettypeNull();
                    }
                } else if (_attributeRow.IstypeNull() || !(value.Trim().Equals(_attributeRow.type, StringComparison.CurrentCultureIgnoreCase))) {
                    _attributeRow.type = value.Trim();
                }
            }
        }
        /// <summary>
        /// Attribute DefaultValue string property holds contents found to be saved for 
        /// DefaultValue, from local Attribute xml.
        /// </summary>
        public string DefaultValue {
            get {
                CheckDisposed();
                return _attributeRow.defaultvalue;
            }
            private set {
                CheckDisposed();
                if (value == null) {
                    if (!_attributeRow.IsdefaultvalueNull()) {
                        _attributeRow.SetdefaultvalueNull();
                    }
                } else if (_attributeRow.IsdefaultvalueNull() || !(value.Trim().Equals(_attributeRow.defaultvalue, StringComparison.CurrentCultureIgnoreCase))) {
                    _attributeRow.defaultvalue = value.Trim();
                }
            }
        }
        /// <summary>
        /// Attribute Question string property holds contents found to be saved for Question String, 
        /// from local Attribute xml.
        /// </summary>
        public string Question {
            get {
                CheckDisposed();
                return _attributeRow.question;
            }
            private set {
                CheckDisposed();
                if (value == null) {
                    if (!_attributeRow.IsquestionNull()) {
                        _attributeRow.SetquestionNull();
                    }
                } else if (_attributeRow.IsquestionNull() || !(value.Trim().Equals(_attributeRow.question, StringComparison.CurrentCultureIgnoreCase))) {
                    _attributeRow.question = value.Trim();
                }
            }
        }
        /// <summary>
        /// Attribute Values property holds contents found to be saved for Values, 
        /// stored in local Attribute xml. 
        /// The value is a CSV String, when getting Property value a Splits String 
        /// array on CSV and trims for whitespace.
        /// When setting the Values property this will convert a string array to 
        /// a CSV string before adding.
        /// </summary>
        public string[] Values {
            // A null column reads as an empty array. Empty entries are dropped and each part is
            // trimmed: "a, b,,c " gives ["a","b","c"]. Items that contain a comma cannot
            // round-trip.
            get {
                CheckDisposed();
                if (_attributeRow.IsvaluesNull()) {
                    return new string[0];
                }
                string[] values = _attributeRow.values.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < values.Length; i++) { values[i] = values[i].Trim(); }
                return values;
            }
            private set {
                CheckDisposed();
                if (value == null) {
                    if (!_attributeRow.IsvaluesNull()) {
                        _attributeRow.SetvaluesNull();
                    }
                    return;
                }

                // Joined with plain commas, without trimming or escaping: {"a","b"} gives "a,b".
                // An empty array stores an empty string rather than null, which reads back as an
                // empty array.
                StringBuilder buf = new StringBuilder();
                string text = null;
                for (int i = 0; i < value.Length; i++) {
                    buf.Append(String.Format("{0}{1}", value[i], (i < (value.Length - 1)) ? "," : String.Empty));
                }

                text = buf.ToString();

                // The comparison ignores case, so changing only letter case in the values is not
                // written.
                if (_attributeRow.IsvaluesNull() || !(text.Equals(_attributeRow.values, StringComparison.CurrentCultureIgnoreCase))) {
                    _attributeRow.values = text;
                }
            }
        }

        /// <summary>
        /// Attribute Visible bool property holds contents found to be saved for Visible bit, 
        /// from local Attribute xml.
        /// </summary>
        public bool Visible {
            get {
                CheckDisposed();
                return _attributeRow.visible;
            }
            // Writes only when the value differs from the row.
            set {
                CheckDisposed();
                if (_attributeRow.visible != value) {
                    _attributeRow.visible = value;
                }
            }
        }

        /// <summary>
        /// Attribute Output bool property holds contents found to be saved for Output bit, 
        /// from local Attribute xml.
        /// </summary>
        public bool Output {
            get {
                CheckDisposed();
                return _attributeRow.output;
            }
            set {
                CheckDisposed();
                if (_attributeRow.output != value) {
                    _attributeRow.output = value;
                }
            }
        }
        /// <summary>
        /// Read-only collection of the attribute object links that reference this attribute,
        /// as returned by the AttributeObjectLinkManager.
        /// </summary>
        public ReadOnlyCollection<IAttributeObjectLink> AttributeObjectLinks {
            // Built fresh on each call from AttributeObjectLinkManager. Later changes to the links
            // are not reflected in a returned collection.
            get {
                CheckDisposed();
                List<IAttributeObjectLink> _attributeObjectLinks = new List<IAttributeObjectLink>();
                _attributeObjectLinks.AddRange(AttributeObjectLinkManager.GetAttributeObjectLinksByAttribute(this));
                return _attributeObjectLinks.AsReadOnly();
            }
        }
        #endregion

        #region Standard Object Overrides
        public override string ToString() {
            CheckDisposed();
            return this.Name;
        }

        /// <summary>
        /// Identity is the AttributeId alone; name and other fields are ignored.
        /// </summary>
        public override bool Equals(object obj) {
            CheckDisposed();
            IAttribute attribute = obj as IAttribute;
            return (attribute != null && (attribute.AttributeId == this.AttributeId));
        }

        public override int GetHashCode() {
            CheckDisposed();
            return this.AttributeId.GetHashCode();
        }
        #endregion

        #region Standard Operator Overrides
        public static bool operator ==(Attribute a, Attribute b) {
            if (Object.ReferenceEquals(a, b))
                return true;
            if ((object)a == null || (object)b == null)
                return false;
            return a.Equals(b);
        }
        public static bool operator !=(Attribute a, Attribute b) {
            return !(a == b);
        }
        #endregion

        #region IComparable Members
        /// <summary>
        /// Non-null attributes sort after null. The comparison is textual over "Attribute name-id",
        /// so "Attribute a-10" sorts before "Attribute a-9".
        /// </summary>
        public int CompareTo(IAttribute other) {
            CheckDisposed();
            if (other == null) {
                return 1;
            }
            string mthis = String.Format("Attribute {0}-{1}", this.Name, this.AttributeId);
            string mother = String.Format("Attribute {0}-{1}", other.Name, other.AttributeId);

            return mthis.CompareTo(mother);
        }
        #endregion

        #region Right IDisposable
        // check for dispose
        private bool Disposed {
            // Reads and checks lock on the instance, the same lock Dispose takes.
            get { lock (this) { return m_isDisposed; } }
        }
        // check for dispose
        private void CheckDisposed() {
            lock (this) {
                if (this.Disposed) {
                    throw new ObjectDisposedException("AttributeItem", "Object is already disposed");
                }
            }
        }
        // right dispose pattern
        public void Dispose() {
            lock (this) {
                if (!m_isDisposed) {
                    Cleanup();

                    m_isDisposed = true;
                    GC.SuppressFinalize(this);
                }
            }
        }
        /// <summary>
        /// Releases nothing. Dispose only sets the flag, so the row stays referenced.
        /// </summary>
        private void Cleanup() {
        }
        // finalizer called by GC
        ~Attribute() {
            Cleanup();
        }
        #endregion

        #region Intrinsic
        private bool m_isDisposed = false;
        #endregion
	}
}
