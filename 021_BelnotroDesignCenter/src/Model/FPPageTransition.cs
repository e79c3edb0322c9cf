/*
 * Builds an editable model of one page transition from XML, which comes from the base's template,
 * a parsed node or an XML string, and writes it back out through Xml. Init wraps the element's XML
 * attributes as FPAttribute objects and turns its PropertyGroup child into a tree of groups and
 * properties. When the base already holds a transition, that transition's groups act as the schema
 * for the values read here. Value changes on attributes and on the top group are passed on through
 * this object's two events. _allGroups is a flat list of every group in the tree, used by the id
 * and name lookups.
 */
namespace Belnotro.DesignCenter.Model
{
    using System.Collections.Generic;
    using System.Xml;
    using System;

    public class FPPageTransition : IComparable
    {
        #region Private Fields
        private List<FPAttribute> _attributes = new List<FPAttribute>();
        private PropertyGroup _group;
        /// <summary>
        /// True only while Init runs, so UpdateGroups leaves _allGroups alone while
        /// CreatePropertyGroup is still filling it.
        /// </summary>
        private bool _isSelfUpdating;
        /// <summary>
        /// Filled depth-first, parent before children, both by CreatePropertyGroup during Init and
        /// by UpdateAllGroups.
        /// </summary>
        private List<PropertyGroup> _allGroups = new List<PropertyGroup>();
        private FPPageTransitionBase _base;
        private Guid _id;
        #endregion

        #region Constructors
        /// <summary>
        /// Creates a new transition from the base's template XML, which must carry an "id"
        /// attribute and a PropertyGroup child, or the lines after Init dereference null.
        /// </summary>
        public FPPageTransition(FPPageTransitionBase fpPageTransitionBase)
        {
            _base = fpPageTransitionBase;
            _id = Guid.NewGuid();
            Init(fpPageTransitionBase.Xml);

            // Runs after Init because the attribute list and _group exist only then; only the top
            // group gets the new id, and nested groups keep the ids in the template.
            GetAttribute("id").Value = _id.ToString();
            _group.ID = _id;
        }

        public FPPageTransition(FPPageTransitionBase fpPageTransitionBase, XmlNode pageTransitionNode)
        {
            _base = fpPageTransitionBase;
            // The node must have an "id" attribute in Guid format, or the Guid constructor throws.
            _id = new Guid(pageTransitionNode.Attributes["id"].Value);
            Init(pageTransitionNode);
        }

        public FPPageTransition(FPPageTransitionBase fpPageTransitionBase, string pageTransitionXml)
        {
            _base = fpPageTransitionBase;
            var xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(pageTransitionXml);
            _id = new Guid(xmlDoc.DocumentElement.Attributes["id"].Value);
            Init(xmlDoc.DocumentElement);
        }

        /// <summary>
        /// Every child node must be an element, because the loop casts each one to XmlElement.
        /// </summary>
        private void Init(XmlNode pageTransitionNode)
        {
            _isSelfUpdating = true;
            foreach (XmlAttribute attribute in pageTransitionNode.Attributes)
                CreateAttribute(attribute);

            foreach (XmlElement node in pageTransitionNode.ChildNodes)
            {
                if (node.Name.Equals("PropertyGroup"))
                {
                    // Renames the group in the caller's own XML node to the base name, so that
                    // CreatePropertyGroup looks up the schema group under that name.
                    if (_base.FPPageTransition != null && !_base.Name.Equals(node.Attributes["name"].Value))
                        node.Attributes["name"].Value = _base.Name;

                    // If the XML holds several PropertyGroup children, _group ends up as the last
                    // one and only that one raises PropertyValueChanged.
                    _group = CreatePropertyGroup(node);
                    _group.Owner = this;
                    _group.ValueChanged += new EventHandler(OnPropertyValueChanged);
                }
            }
            // Base attributes are added only when the counts differ, and then only those whose
            // names the node lacks, carrying the base's values. For example, a node with id and
            // label against a base with id, label and speed gains speed. With equal counts nothing
            // is added, even if the names differ.
            if (_base.Xml.Attributes.Count != pageTransitionNode.Attributes.Count)
            {
                foreach (XmlAttribute attribute in _base.Xml.Attributes)
                {
                    if (pageTransitionNode.Attributes[attribute.Name] == null)
                        CreateAttribute(attribute);
                }
            }
            _isSelfUpdating = false;
        }
        #endregion

        #region Public Properties
        public FPPageTransitionBase Base
        {
            get { return _base; }
        }

        public Guid ID
        {
            get { return _id; }
            // Keeps the Guid in three places in step: the field, the "id" attribute and the top
            // group's ID.
            set
            {
                _id = value;
                GetAttribute("id").Value = _id.ToString();
                _group.ID = _id;
            }
        }

        public Property[] Properties
        {
            get { return _group.Properties; }
        }

        public PropertyGroup[] Groups
        {
            get { return _group.Groups; }
        }

        public FPAttribute this[string attribute]
        {
            get { return GetAttribute(attribute); }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Names are not checked for duplicates; GetAttribute returns the first match, so a second
        /// attribute with the same name is only ever reached through Attributes.
        /// </summary>
        private FPAttribute CreateAttribute(XmlAttribute xmlAttribute)
        {
            var fpAttribute = new FPAttribute(xmlAttribute.Name, xmlAttribute.Value);
            fpAttribute.ValueChanged +=new EventHandler(OnAttributeValueChanged);
            _attributes.Add(fpAttribute);
            return fpAttribute;
        }

        private PropertyGroup CreatePropertyGroup(XmlElement groupNode)
        {
            PropertyGroup pg = null;

            // With a transition on the base, that transition's same-named group decides which
            // properties exist and their types. Saved values override its values only for
            // properties it defines, and properties found only in the XML are dropped. If it has
            // no such group, as for the entries of a collection that starts empty, the XML
            // defines the group.
            if (_base.FPPageTransition != null)
            {
                // The base transition searches its flat group list, so a nested group with the
                // same name can match too; the first match is used as the schema.
                var groups = _base.FPPageTransition.GetGroup(groupNode.Attributes["name"].Value);
                if (groups.Length > 0)
                    pg = groups[0];
            }

            // The group keeps the id from the XML, not the schema group's id.
            var group = new PropertyGroup(groupNode.Attributes["name"].Value, new Guid(groupNode.Attributes["id"].Value));
            _allGroups.Add(group);
            
            if (pg != null)
            {
                foreach (var prop in pg.Properties)
                {
                    // The name and data type come from the schema, and the values come from the
                    // XML when a Property element with that name exists.
                    Property prop1 = group.AddProperty(prop.Name, false, prop.DataType);
                    XmlElement xmlProperty = GetProperty(prop1.Name, groupNode);
                    if (xmlProperty != null)
                    {
                        var values = new List<string>();
                        foreach (XmlNode node in xmlProperty.GetElementsByTagName("Value"))
                            values.Add(node.FirstChild.Value);
                        prop1.Values = values.ToArray();
                    }
                    else
                        prop1.Values = prop.Values;
                }

                // Nested groups are still built from the XML; each recursive call looks up its own
                // schema group by name.
                foreach (XmlElement node in groupNode.ChildNodes)
                {
                    if (node.Name.Equals("PropertyGroup"))
                    {
                        group.AddGroup(CreatePropertyGroup(node));
                    }
                }
            }
            else
            {
                foreach (XmlElement node in groupNode.ChildNodes)
                {
                    if (node.Name.Equals("Property"))
                    {
                        var name = node.Attributes["name"].Value;
                        // The type attribute must name a DataType member exactly, or Enum.Parse
                        // throws.
                        var type = (DataType)Enum.Parse(typeof(DataType), node.Attributes["type"].Value);
                        Property prop = group.AddProperty(name, false, type);
                        var values = new List<string>();
                        foreach (XmlNode valueNode in node.GetElementsByTagName("Value"))
                            values.Add(valueNode.FirstChild.Value);
                        prop.Values = values.ToArray();
                    }
                    else if (node.Name.Equals("PropertyGroup"))
                    {
                        group.AddGroup(CreatePropertyGroup(node));
                    }
                }
            }
            return group;
        }

        /// <summary>
        /// Searches only the direct children of the group element and returns the first Property
        /// with that name.
        /// </summary>
        private XmlElement GetProperty(string name, XmlElement groupNode)
        {
            foreach (XmlElement node in groupNode.ChildNodes)
            {
                if (node.Name.Equals("Property") && node.Attributes["name"].Value.Equals(name))
                    return node;
            }
            return null;
        }

        /// <summary>
        /// Rebuilds the flat list from the current tree, so that GetGroup and GetProperty(Guid,
        /// string) also see groups added or removed after construction.
        /// </summary>
        public void UpdateGroups()
        {
            if (_isSelfUpdating == false)
            {
                _allGroups.Clear();
                UpdateAllGroups(_group);
            }
        }

        private void UpdateAllGroups(PropertyGroup group)
        {
            _allGroups.Add(group);
            foreach (PropertyGroup pg in group.Groups)
            {
                UpdateAllGroups(pg);
            }
        }

        public FPAttribute GetAttribute(string name)
        {
            foreach (var attribute in _attributes)
            {
                if (attribute.Name.Equals(name))
                    return attribute;
            }

            return null;
        }

        /// <summary>
        /// Looks only in the top group, not in nested ones.
        /// </summary>
        public Property GetProperty(string name)
        {
            return _group.GetProperty(name);
        }

        /// <summary>
        /// Returns the first group in the flat list with this id, or null if there is none.
        /// </summary>
        public PropertyGroup GetGroup(Guid id)
        {
            foreach (var group in _allGroups)
            {
                if (group.ID.Equals(id))
                    return group;
            }

            return null;
        }

        /// <summary>
        /// Matches at every nesting level; an empty array means no group has that name.
        /// </summary>
        public PropertyGroup[] GetGroup(string name)
        {
            var results = new List<PropertyGroup>();
            foreach (var group in _allGroups)
            {
                if (group.Name.Equals(name))
                    results.Add(group);
            }

            return results.ToArray();
        }

        /// <summary>
        /// Returns null when no group has the id; otherwise it returns whatever the first matching
        /// group's GetProperty returns for the name.
        /// </summary>
        public Property GetProperty(Guid groupID, string name)
        {
            foreach (var group in _allGroups)
            {
                if (group.ID.Equals(groupID))
                    return group.GetProperty(name);
            }

            return null;
        }

        /// <summary>
        /// ToArray gives a new array, so adding to or removing from it does not change the
        /// transition's own list.
        /// </summary>
        public FPAttribute[] Attributes
        {
            get { return _attributes.ToArray(); }
        }

        public PropertyGroup Group
        {
            get { return _group; }
        }

        #endregion

        public event EventHandler AttributeValueChanged;
        /// <summary>
        /// The sender passed on is the FPAttribute that changed, not this transition.
        /// </summary>
        protected virtual void OnAttributeValueChanged(object sender, EventArgs e)
        {
            if (AttributeValueChanged != null)
            {
                AttributeValueChanged(sender, e);
            }
        }

        public event EventHandler PropertyValueChanged;
        protected virtual void OnPropertyValueChanged(object sender, EventArgs e)
        {
            if (PropertyValueChanged != null)
            {
                PropertyValueChanged(sender, e);
            }
        }

        /// <summary>
        /// Writes the attributes in list order, including any that Init added from the base,
        /// followed by the single top group.
        /// </summary>
        public string Xml
        {
            get 
            {
                var xmlDoc = new XmlDocument();
                XmlNode node = xmlDoc.CreateElement("PageTransition");

                XmlAttribute attribute;
                foreach (var fpAttribute in _attributes)
                {
                    attribute = xmlDoc.CreateAttribute(fpAttribute.Name);
                    attribute.Value = fpAttribute.Value;
                    node.Attributes.Append(attribute);
                }

                node.AppendChild(CreatePropertyGroupXml(_group, xmlDoc));
                return node.OuterXml;
            }
        }

        /// <summary>
        /// Writes the properties before the nested groups, and wraps each value in CDATA, which the
        /// reader takes back as the FirstChild of each Value element.
        /// </summary>
        private XmlNode CreatePropertyGroupXml(PropertyGroup group, XmlDocument xmlDoc)
        {
            XmlNode pgNode = xmlDoc.CreateElement("PropertyGroup");

            XmlAttribute attribute = xmlDoc.CreateAttribute("name");
            attribute.Value = group.Name;
            pgNode.Attributes.Append(attribute);

            attribute = xmlDoc.CreateAttribute("id");
            attribute.Value = group.ID.ToString();
            pgNode.Attributes.Append(attribute);

            XmlNode propertyNode;
            XmlNode valueNode;
            foreach (var prop in group.Properties)
            {
                propertyNode = xmlDoc.CreateElement("Property");

                attribute = xmlDoc.CreateAttribute("name");
                attribute.Value = prop.Name;
                propertyNode.Attributes.Append(attribute);

                attribute = xmlDoc.CreateAttribute("type");
                attribute.Value = prop.DataType.ToString();
                propertyNode.Attributes.Append(attribute);

                foreach (var value in prop.Values)
                {
                    valueNode = xmlDoc.CreateElement("Value");
                    valueNode.AppendChild(xmlDoc.CreateCDataSection(value));
                    propertyNode.AppendChild(valueNode);
                }

                pgNode.AppendChild(propertyNode);
            }
            foreach (var propGroup in group.Groups)
            {
                pgNode.AppendChild(CreatePropertyGroupXml(propGroup, xmlDoc));
            }

            return pgNode;
        }

        public override string ToString()
        {
            return ID.ToString();
        }

        /// <summary>
        /// Two transitions are equal when their IDs match, whatever their attributes and values.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is FPPageTransition)
                return ID.Equals(((FPPageTransition)obj).ID);

            return false;
        }

        /// <summary>
        /// The hash follows ID, so it changes whenever the ID setter runs.
        /// </summary>
        public override int GetHashCode()
        {
            return ID.GetHashCode();
        }

        #region IComparable Members

        /// <summary>
        /// Ordering uses the base's Label and not the ID; an object that is not a transition is
        /// handed to the label's own CompareTo.
        /// </summary>
        public int CompareTo(object obj)
        {
            var other = obj as FPPageTransition;
            if (other != null)
                return _base.Label.CompareTo(other.Base.Label);
            return _base.Label.CompareTo(obj);
        }

        #endregion
    }
}
