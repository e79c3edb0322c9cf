/*
 * A Property holds a named, ordered list of string values under a parent PropertyGroup. Value
 * exposes the first entry and Values the whole list. Either setter replaces the stored values and
 * raises ValueChanged with a GenericItem whose first array holds the old values and whose second
 * holds the new ones. It raises only when the values differ, except that a DataType.File property
 * raises on every assignment. Component, Owner and Path are read through the parent group chain.
 * Equality and hashing use the parent group's ID together with Name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Belnotro.Domain.Generic;

namespace Belnotro.DesignCenter.Model
{
    public class Property
    {
        /// <summary>
        /// The list gets one entry in every constructor, and the Values setter never stores an
        /// empty list, so _values[0] in Value always exists.
        /// </summary>
        List<string> _values = new List<string>(1);
        DataType _dataType;
        PropertyGroup _parentGroup;
        string _name;
        bool _undoable;

        public Property()
        {
            // The parameterless constructor leaves name, group and type unset and seeds only an
            // empty value.
            _values.Add(string.Empty);
        }

        public Property(PropertyGroup group, string name, string value, bool undoable, DataType type)
        {
            _parentGroup = group;
            _name = name;
            // A null initial value is stored as an empty string.
            _values.Add(value ?? string.Empty);
            _undoable = undoable;
            _dataType = type;
        }

        public Property(PropertyGroup group, string name, bool undoable, DataType type)
            : this(group, name, string.Empty, undoable, type)
        { }

        public DataType DataType { get { return _dataType; } }

        /// <summary>
        /// Gets the parent group's FPComponent
        /// </summary>
        public virtual FPComponent Component { get { return _parentGroup.Component; } }

        /// <summary>
        /// Reads through the parent group, so a Property without a ParentGroup throws here.
        /// </summary>
        public virtual object Owner
        {
            get { return _parentGroup.Owner; }
            // Assignments are discarded, because a plain property always reports its group's
            // owner; PropertyGroup overrides this to store its own.
            set { }
        }

        /// <summary>
        /// Gets or sets the parent group
        /// </summary>
        public virtual PropertyGroup ParentGroup { get { return _parentGroup; } set { _parentGroup = value; } }

        /// <summary>
        /// Gets or sets the name of the property
        /// </summary>
        public virtual string Name { get { return _name; } set { _name = value; } }

        /// <summary>
        /// Gets whether the value property is undoable or not
        /// </summary>
        public bool Undoable { get { return _undoable; } }

        /// <summary>
        /// Builds a dotted name from the component's root group down to this item; the group whose
        /// ID equals Component.ID is left out. Example: property "Color" in group "Fill", whose
        /// parent is the root, gives "Fill.Color". With no ParentGroup the result is empty and
        /// Component is never read.
        /// </summary>
        public string Path
        {
            get
            {
                StringBuilder builder = new StringBuilder();
                PropertyGroup currentGroup = this.ParentGroup;
                if (currentGroup != null)
                {
                    builder.Append(this.Name);
                }
                while (currentGroup != null && currentGroup.ID != this.Component.ID)
                {
                    builder.Insert(0, currentGroup.Name + ".");
                    currentGroup = currentGroup.ParentGroup;
                }
                return builder.ToString();
            }
        }

        /// <summary>
        /// Gets or sets the value
        /// </summary>
        public virtual string Value
        {
            get
            {
                return _values[0];
            }
            set
            {
                // The comparison runs before null is mapped to empty. Assigning null to a property
                // holding "" therefore counts as a change, stores "" and still raises the event.
                if (_dataType == DataType.File || _values[0] != value)
                {
                    if (value == null) value = string.Empty;
                    string oldValue = _values[0];
                    _values[0] = value;
                    OnValueChanged(this, new GenericItem<string[], string[]>(new string[] { oldValue }, new string[] { value }));
                }
            }
        }

        public virtual string[] Values
        {
            // Returns a copy, so editing the array does not touch the stored values.
            get { return _values.ToArray(); }
            set
            {
                List<string> list = new List<string>();
                // Null or empty input is treated as a single empty string, so Values = null
                // matches Value = "".
                if (value == null || value.Length == 0)
                {
                    list.Add(string.Empty);
                }
                else
                {
                    list.AddRange(value);
                }
                if (this.DataType == DataType.File || !ValuesEquals(_values, list))
                {
                    string[] oldValues = _values.ToArray();
                    _values = list;
                    OnValueChanged(this, new GenericItem<string[], string[]>(oldValues, list.ToArray()));
                }
            }
        }

        /// <summary>
        /// True only for equal counts and pairwise equal strings in the same order. ["a","b"]
        /// against ["b","a"] is false.
        /// </summary>
        static bool ValuesEquals(List<string> v1, List<string> v2)
        {
            if (v1.Count == v2.Count)
            {
                for (int i = 0; i < v1.Count; ++i)
                {
                    if (!v1[i].Equals(v2[i]))
                        return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Applies the same null/empty normalisation as the Values setter, so callers can test
        /// whether an assignment would raise ValueChanged.
        /// </summary>
        public bool ValuesEquals(string[] values)
        {
            List<string> list = new List<string>();
            if (values == null || values.Length == 0)
            {
                list.Add(string.Empty);
            }
            else
            {
                list.AddRange(values);
            }
            return ValuesEquals(_values, list);
        }

        /// <summary>
        /// Event that is raised whenever the value of this property changes
        /// </summary>
        public event EventHandler ValueChanged;

        /// <summary>
        /// Re-announces the current values without changing them; the old and new arrays are the
        /// same instance.
        /// </summary>
        internal void OnValueChanged()
        {
            string[] vals = _values.ToArray();
            OnValueChanged(this, new GenericItem<string[], string[]>(vals, vals));
        }

        protected virtual void OnValueChanged(object sender, EventArgs e)
        {
            if (ValueChanged != null)
                ValueChanged(sender, e);
        }

        public override string ToString()
        {
            return _name + " = " + Value;
        }

        /// <summary>
        /// Two properties are equal when they have the same name under groups with the same ID;
        /// their values are ignored. Both must have a parent group.
        /// </summary>
        public override bool Equals(object obj)
        {
            Property other = (obj as Property);
            if (other != null)
            {
                return _parentGroup.ID.Equals(other._parentGroup.ID) && this.Name.Equals(other.Name);
            }
            return false;
        }

        public override int GetHashCode()
        {
            // Unlike Equals, this tolerates a missing group or name, each of which contributes 0.
            object id = _parentGroup != null ? (object)_parentGroup.ID : null;
            string name = this.Name;
            unchecked
            {
                return (id != null ? id.GetHashCode() : 0) * 31 + (name != null ? name.GetHashCode() : 0);
            }
        }
    }
}
