/*
 * A PropertyGroup is a Property that also forms a tree, keeping its own child properties and child
 * groups and identifying itself by a Guid. The ValueChanged event of every property and child
 * group it adds is forwarded through this group's ValueChanged, with the original sender kept.
 * ChildChanged events from child groups are forwarded the same way, so a listener on the root
 * hears changes from the whole tree. Adding or removing a group links or unlinks its ParentGroup,
 * asks the component, if any, to UpdateGroups, and then raises ChildChanged with the position.
 * Lookups work by name, DataType, Guid or dotted path, and equality uses the Guid alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belnotro.Domain.Generic;

namespace Belnotro.DesignCenter.Model
{
    public class PropertyGroup : Property
    {
        /// <summary>
        /// added is true for an insertion and false for a removal; index is the child's position in
        /// the Groups list.
        /// </summary>
        public delegate void ChildChangedEvent(PropertyGroup sender, PropertyGroup child, bool added, int index);

        Guid _id;
        /// <summary>
        /// Stored directly rather than read from a parent, which is what Property.Path compares
        /// against to find the root group.
        /// </summary>
        FPComponent _component;
        object _owner;

        List<Property> _properties = new List<Property>();
        List<PropertyGroup> _groups = new List<PropertyGroup>();

        public PropertyGroup(FPComponent component, string name, Guid id)
        {
            _component = component;
            // The base parameterless constructor has already run, so the group's own value list
            // holds one empty string.
            this.Name = name;
            _id = id;
        }

        /// <summary>
        /// This constructor leaves the component null, so adding or removing child groups updates
        /// no component.
        /// </summary>
        public PropertyGroup(string name, Guid id)
        {
            this.Name = name;
            _id = id;
        }

        public virtual Guid ID
        {
            get { return _id; }
            set { _id = value; }
        }

        public override FPComponent Component
        {
            get { return _component; }
        }

        /// <summary>
        /// Gets or sets the owner object and passes it on to all child groups
        /// </summary>
        public override object Owner
        {
            get { return _owner; }
            set
            {
                _owner = value;
                foreach (PropertyGroup group in _groups)
                {
                    group.Owner = _owner;
                }
            }
        }

        // readonly
        public virtual Property[] Properties { get { return _properties.ToArray(); } }

        // readonly
        public virtual PropertyGroup[] Groups { get { return _groups.ToArray(); } }

        /// <summary>
        /// The property's ValueChanged is routed into this group's OnValueChanged, so group
        /// listeners receive the property itself as sender. Duplicate names are not checked.
        /// </summary>
        public Property AddProperty(string name, string value, bool undoable, DataType type)
        {
            Property property = new Property(this, name, value, undoable, type);
            property.ValueChanged += new EventHandler(OnValueChanged);
            _properties.Add(property);
            return property;
        }

        public Property AddProperty(string name, string value, bool undoable)
        {
            return AddProperty(name, value, undoable, DataType.Default);
        }

        public Property AddProperty(string name, bool undoable, DataType type)
        {
            Property property = new Property(this, name, undoable, type);
            property.ValueChanged += new EventHandler(OnValueChanged);
            _properties.Add(property);
            return property;
        }

        /// <summary>
        /// Returns the first property whose name matches exactly, or null when none does.
        /// </summary>
        public Property GetProperty(string name)
        {
            foreach (Property property in _properties)
            {
                if (property.Name.Equals(name))
                {
                    return property;
                }
            }
            return null;
        }

        public Property GetProperty(DataType type)
        {
            foreach (Property property in _properties)
            {
                if (property.DataType == type)
                {
                    return property;
                }
            }
            return null;
        }

        /// <summary>
        /// Depth-first: this group's matches come first, then each child group's matches in Groups
        /// order.
        /// </summary>
        public Property[] GetAllProperties(DataType type)
        {
            List<Property> properties = new List<Property>();
            foreach (Property property in _properties)
            {
                if (property.DataType == type)
                {
                    properties.Add(property);
                }
            }
            foreach (PropertyGroup group in _groups)
            {
                properties.AddRange(group.GetAllProperties(type));
            }
            return properties.ToArray();
        }

        /// <summary>
        /// The path is read from the component root, as Property.Path produces it. A group with a
        /// parent strips its own Path prefix first. Example: a group at "Fill" given
        /// "Fill.Gradient.Color" keeps ".Gradient.Color", splits it into ["Gradient","Color"], and
        /// returns Gradient's "Color" property. A path without the prefix gives null.
        /// </summary>
        public Property GetPropertyByPath(string path)
        {
            if (!string.IsNullOrEmpty(path))
            {
                if (ParentGroup != null)
                {
                    string mypath = this.Path;
                    if (path.StartsWith(mypath))
                    {
                        path = path.Substring(mypath.Length);
                    }
                    else
                    {
                        return null;
                    }
                }
                // Empty pieces are dropped, which absorbs the leading dot left after the prefix is
                // removed.
                string[] parts = path.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
                PropertyGroup currentGroup = this;
                // Every piece except the last names a group, taking the first match at each level.
                // The last piece names the property.
                for (int i = 0; i < parts.Length - 1; ++i)
                {
                    if (currentGroup != null)
                        currentGroup = currentGroup.GetFirstGroup(parts[i]);
                }
                if (currentGroup != null)
                {
                    return currentGroup.GetProperty(parts[parts.Length - 1]);
                }
            }
            return null;
        }

        /// <summary>
        /// Only the last group level can match several same-named groups; earlier levels continue
        /// from the first match. A group lacking the property adds a null entry.
        /// </summary>
        public Property[] GetAllPropertiesByPath(string path)
        {
            List<Property> properties = new List<Property>();
            if (!string.IsNullOrEmpty(path))
            {
                if (ParentGroup != null)
                {
                    string mypath = this.Path;
                    if (path.StartsWith(mypath))
                    {
                        path = path.Substring(mypath.Length);
                    }
                    else
                    {
                        return properties.ToArray();
                    }
                }
                string[] parts = path.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
                PropertyGroup[] currentGroups = new PropertyGroup[] { this };
                for (int i = 0; i < parts.Length - 1; ++i)
                {
                    if (currentGroups.Length > 0)
                        currentGroups = currentGroups[0].GetGroup(parts[i]);
                }
                foreach (PropertyGroup group in currentGroups)
                    properties.Add(group.GetProperty(parts[parts.Length - 1]));
            }
            return properties.ToArray();
        }

        /// <summary>
        /// Indicates that a child group has been added or removed
        /// </summary>
        public event ChildChangedEvent ChildChanged;

        protected virtual void OnChildChanged(PropertyGroup sender, PropertyGroup child, bool added, int index)
        {
            if (ChildChanged != null)
                ChildChanged(sender, child, added, index);
        }

        public int IndexOf(PropertyGroup childGroup)
        {
            return _groups.IndexOf(childGroup);
        }

        public void AddGroup(PropertyGroup group)
        {
            InsertGroup(_groups.Count, group);
        }

        /// <summary>
        /// A null group is ignored. An index that is negative or not below Count appends and
        /// reports the real position: with 3 groups, index 7 inserts at 3 and ChildChanged reports
        /// 3. ParentGroup is set before the component update and the event, so handlers see the
        /// child already linked.
        /// </summary>
        public void InsertGroup(int index, PropertyGroup group)
        {
            if (group != null)
            {
                group.ParentGroup = this;
                group.ValueChanged += new EventHandler(OnValueChanged);
                group.ChildChanged += new ChildChangedEvent(OnChildChanged);
                if (index > -1 && index < _groups.Count)
                {
                    _groups.Insert(index, group);
                }
                else
                {
                    index = _groups.Count;
                    _groups.Add(group);
                }
                if (_component != null)
                    _component.UpdateGroups();
                OnChildChanged(this, group, true, index);
            }
        }

        /// <summary>
        /// Removes only the first group with this Guid, detaches the forwarded events, clears its
        /// parent and reports the index it had. An unknown Guid does nothing.
        /// </summary>
        public void RemoveGroup(Guid id)
        {
            for (int i = 0; i < _groups.Count; ++i)
            {
                PropertyGroup group = _groups[i];
                if (group.ID.Equals(id))
                {
                    group.ValueChanged -= new EventHandler(OnValueChanged);
                    group.ChildChanged -= new ChildChangedEvent(OnChildChanged);
                    group.ParentGroup = null;
                    _groups.Remove(group);
                    if (_component != null)
                        _component.UpdateGroups();
                    OnChildChanged(this, group, false, i);
                    return;
                }
            }
        }

        public PropertyGroup GetGroup(Guid id)
        {
            foreach (PropertyGroup group in _groups)
            {
                if (group.ID.Equals(id))
                {
                    return group;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns every child group with this name, or an empty array; GetFirstGroup returns null
        /// instead.
        /// </summary>
        public PropertyGroup[] GetGroup(string name)
        {
            List<PropertyGroup> list = new List<PropertyGroup>();
            foreach (PropertyGroup group in _groups)
            {
                if (group.Name.Equals(name))
                {
                    list.Add(group);
                }
            }
            return list.ToArray();
        }

        public PropertyGroup GetFirstGroup(string name)
        {
            foreach (PropertyGroup group in _groups)
            {
                if (group.Name.Equals(name))
                {
                    return group;
                }
            }
            return null;
        }

        public override string ToString()
        {
            return this.Name;
        }

        /// <summary>
        /// Only the Guid counts, so a clone is equal to its source.
        /// </summary>
        public override bool Equals(object obj)
        {
            PropertyGroup other = (obj as PropertyGroup);
            return other != null && _id.Equals(other._id);
        }

        public override int GetHashCode()
        {
            return _id.GetHashCode();
        }

        /// <summary>
        /// The copy keeps the same Guid and component but has no parent or owner. Each property is
        /// re-added with only its Value and Undoable, so its DataType becomes Default and further
        /// values are dropped. Each child group added to the copy triggers UpdateGroups when a
        /// component is set.
        /// </summary>
        public PropertyGroup Clone()
        {
            PropertyGroup copy = new PropertyGroup(_component, this.Name, _id);
            foreach (Property prop in _properties)
            {
                copy.AddProperty(prop.Name, prop.Value, prop.Undoable);
            }
            foreach (PropertyGroup group in _groups)
            {
                copy.AddGroup(group.Clone());
            }
            return copy;
        }
    }
}
