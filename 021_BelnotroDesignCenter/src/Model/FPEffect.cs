/*
 * Keeps one effect instance as a list of named string attributes plus a tree of property groups,
 * built from effect XML and written back as XML of the same shape. Each constructor links the
 * instance to a base effect, and Init reads the node's attributes and its PropertyGroup element.
 * When the base has FBEffect set, each group takes its property names and types from the base's
 * group of the same name and only the values from the XML. Every group built is also kept in a
 * flat list for lookup by ID or name, which UpdateGroups rebuilds from the tree. Attribute and
 * root-group value changes are re-raised through this object's two events, and equality and
 * hashing follow the ID.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Belnotro.DesignCenter.Model
{
    public class FPEffect : IComparable
    {
        #region Members

        /// <summary>
        /// Attributes in creation order: those on the effect node first, then any copied from the
        /// base XML that the node lacked; the Xml getter writes them in this order.
        /// </summary>
        private List<FPAttribute> _attributes = new List<FPAttribute>();
        /// <summary>
        /// Root of the group tree, set to the last PropertyGroup element Init meets; the
        /// constructors, the ID setter and most accessors dereference it.
        /// </summary>
        private PropertyGroup _group;
        /// <summary>
        /// Flat, parent-before-children list of every group, filled as CreatePropertyGroup builds
        /// each one and refilled by UpdateGroups; lookups by ID or name scan it.
        /// </summary>
        private List<PropertyGroup> _allGroups = new List<PropertyGroup>();
        /// <summary>
        /// True only while Init runs, so UpdateGroups leaves the flat list alone while the tree is
        /// still being built.
        /// </summary>
        private bool _isSelfUpdating;
        private FPEffectBase _base;
        private Guid _id;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates a fresh instance from the base's own XML. A new GUID replaces the copied id
        /// attribute and the root group's ID, while nested groups keep the ids found in the base
        /// XML. The base XML needs an id attribute and a PropertyGroup child, or the two
        /// assignments below dereference null.
        /// </summary>
        public FPEffect(FPEffectBase fbEffectBase)
        {
            _base = fbEffectBase;

            _id = Guid.NewGuid();

            Init(fbEffectBase.Xml);

            GetAttribute("id").Value = _id.ToString();
            _group.ID = _id;
        }

        /// <summary>
        /// Restores a saved effect; the node's id attribute must hold a GUID string, or the Guid
        /// constructor throws FormatException.
        /// </summary>
        public FPEffect(FPEffectBase fbEffectBase, XmlNode effectNode)
        {
            _base = fbEffectBase;

            _id = new Guid(effectNode.Attributes["id"].Value);

            Init(effectNode);
        }

        /// <summary>
        /// Same as the node constructor but parses the text first, so it accepts what the Xml
        /// property returns.
        /// </summary>
        public FPEffect(FPEffectBase fbEffectBase, string effectXml)
        {
            _base = fbEffectBase;

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(effectXml);

            _id = new Guid(doc.DocumentElement.Attributes["id"].Value);

            Init(doc.DocumentElement);
        }

        private void Init(XmlNode effectNode)
        {
            _isSelfUpdating = true;

            foreach (XmlAttribute attribute in effectNode.Attributes)
            {
                CreateAttribute(attribute);
            }

            // Only element children are considered, so comments or text inside the effect node
            // are skipped.
            foreach (XmlNode childNode in effectNode.ChildNodes)
            {
                XmlElement element = childNode as XmlElement;
                if (element != null && element.Name.Equals("PropertyGroup"))
                {
                    // With a base effect set, a group whose name differs from the base's Name is
                    // renamed in the source XML itself before building, so the lookup in
                    // CreatePropertyGroup searches for the base's name.
                    if (_base.FBEffect != null && !_base.Name.Equals(element.Attributes["name"].Value))
                        element.Attributes["name"].Value = _base.Name;
                    _group = CreatePropertyGroup(element);
                    _group.Owner = this;
                    _group.ValueChanged += new EventHandler(OnPropertyValueChanged);
                }
            }

            // Add in any attributes from the original base that don't exist.
            if (_base.Xml.Attributes.Count != effectNode.Attributes.Count)
            {
                // Copied attributes keep the base's value; for example, a node with attributes a
                // and b checked against a base with a, b and c gains c holding the base's value
                // for c.
                foreach (XmlAttribute attribute in _base.Xml.Attributes)
                {
                    if (effectNode.Attributes[attribute.Name] == null)
                        CreateAttribute(attribute);
                }
            }

            _isSelfUpdating = false;
        }

        #endregion

        #region Public Properties

        public FPEffectBase.EffectType Type
        {
            get { return _base.Type; }
        }

        public string Timing
        {
            // Throws NullReferenceException when no timing attribute exists, since GetAttribute
            // then returns null.
            get { return GetAttribute("timing").Value; }
            set { GetAttribute("timing").Value = value; }
        }

        public FPEffectBase Base
        {
            get { return _base; }
        }

        public Guid ID
        {
            get { return _id; }
            // Keeps the id attribute and the root group ID in step with the field; because
            // equality and hashing use the ID, an instance already stored in a hash-based
            // collection stays filed under its old hash.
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

        /// <summary>
        /// Returns null for a name with no attribute.
        /// </summary>
        public FPAttribute this[string attribute]
        {
            get
            {
                return GetAttribute(attribute);
            }
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Every attribute, whether from the node or the base, has its change event forwarded
        /// through OnAttributeValueChanged.
        /// </summary>
        private FPAttribute CreateAttribute(XmlAttribute xmlAttribute)
        {
            FPAttribute attribute = new FPAttribute(xmlAttribute.Name, xmlAttribute.Value);
            attribute.ValueChanged += new EventHandler(OnAttributeValueChanged);
            _attributes.Add(attribute);
            return attribute;
        }

        /// <summary>
        /// Recursive; each group is added to _allGroups before its children are built, so the list
        /// comes out in pre-order.
        /// </summary>
        private PropertyGroup CreatePropertyGroup(XmlElement groupNode)
        {
            PropertyGroup baseGroup = null;

            PropertyGroup[] pg;
            if (_base.FBEffect != null)
            {
                // GetGroup returns every group of that name, and only the first one serves as the
                // template.
                pg = _base.FBEffect.GetGroup(groupNode.Attributes["name"].Value);
                // If the base has no group of this name, as for the entries of a collection that
                // starts empty, the group is built from the XML alone.
                if (pg.Length > 0)
                    baseGroup = pg[0];
            }

            PropertyGroup propertyGroup = new PropertyGroup(groupNode.Attributes["name"].Value, new Guid(groupNode.Attributes["id"].Value));
            _allGroups.Add(propertyGroup);

            // Find Base Properties
            if (baseGroup != null)
            {
                // Properties come only from the base group, so a Property element whose name the
                // base lacks is dropped, and a property missing from the XML takes the base's
                // values.
                foreach (Property property in baseGroup.Properties)
                {
                    Property newProperty = propertyGroup.AddProperty(property.Name, false, property.DataType);
                    XmlElement prop = GetProperty(newProperty.Name, groupNode);
                    if (prop != null)
                    {
                        List<string> values = new List<string>();
                        foreach (XmlNode valueNode in prop.GetElementsByTagName("Value"))
                        {
                            // Each value is the text of a Value element, the CDATA section
                            // written by CreatePropertyGroupXml; an empty Value element gives an
                            // empty string.
                            values.Add(valueNode.InnerText);
                        }
                        newProperty.Values = values.ToArray();
                    }
                    else
                        newProperty.Values = property.Values;
                }

                // Search all Economy Level XML Groups to save their values as well.
                foreach (XmlElement element in groupNode.ChildNodes)
                {
                    if (element.Name.Equals("PropertyGroup"))
                    {
                        // Nested groups recurse and look up their own names in the base again.
                        propertyGroup.AddGroup(CreatePropertyGroup(element));
                    }
                }
            }
            else // No Base so just continue to add properties.
            {
                // Without a template, the XML alone supplies names, types and values.
                foreach (XmlElement element in groupNode.ChildNodes)
                {
                    if (element.Name.Equals("Property"))
                    {
                        string propertyName = element.Attributes["name"].Value;
                        // The type text must match a DataType member name, as written by
                        // DataType.ToString() in CreatePropertyGroupXml; otherwise Enum.Parse
                        // throws ArgumentException.
                        DataType type = (DataType)Enum.Parse(typeof(DataType), element.Attributes["type"].Value);
                        Property property = propertyGroup.AddProperty(propertyName, false, type);
                        List<string> values = new List<string>();
                        foreach (XmlNode valueNode in element.GetElementsByTagName("Value"))
                        {
                            // Reads the first child node's value, which for this class's output is
                            // the CDATA section; a Value element with no child node makes
                            // FirstChild null.
                            values.Add(valueNode.FirstChild.Value);
                        }
                        property.Values = values.ToArray();
                    }
                    else if (element.Name.Equals("PropertyGroup"))
                    {
                        propertyGroup.AddGroup(CreatePropertyGroup(element));
                    }
                }

            }

            return propertyGroup;
        }

        /// <summary>
        /// Returns the first direct Property child with exactly this name, or null; nested groups
        /// are not searched.
        /// </summary>
        private XmlElement GetProperty(string name, XmlElement groupNode)
        {
            foreach (XmlElement element in groupNode.ChildNodes)
            {
                if (element.Name.Equals("Property") && element.Attributes["name"].Value.Equals(name))
                    return element;
            }
            return null;
        }

        /// <summary>
        /// Rebuilds the flat list from the current tree, so lookups see groups added or removed
        /// after construction; while Init runs it does nothing.
        /// </summary>
        public void UpdateGroups()
        {
            if (!_isSelfUpdating) {
                _allGroups.Clear();
                UpdateAllGroups(_group);
            }
        }

        private void UpdateAllGroups(PropertyGroup group)
        {
            _allGroups.Add(group);
            foreach (PropertyGroup innerGroup in group.Groups)
            {
                UpdateAllGroups(innerGroup);
            }
        }

        /// <summary>
        /// Linear, case-sensitive search returning the first match, or null if none.
        /// </summary>
        public FPAttribute GetAttribute(string name)
        {
            foreach (FPAttribute attribute in _attributes)
            {
                if (attribute.Name.Equals(name))
                    return attribute;
            }

            return null;
        }

        /// <summary>
        /// Asks the root group only, through PropertyGroup.GetProperty.
        /// </summary>
        public Property GetProperty(string name)
        {
            return _group.GetProperty(name);
        }

        /// <summary>
        /// First group in _allGroups with that ID, or null; the list is only as current as the last
        /// build or UpdateGroups call.
        /// </summary>
        public PropertyGroup GetGroup(Guid id)
        {
            foreach (PropertyGroup pg in _allGroups)
            {
                if (pg.ID.Equals(id))
                    return pg;
            }
            return null;
        }

        /// <summary>
        /// All groups with the name in list order, or an empty array if none match.
        /// </summary>
        public PropertyGroup[] GetGroup(string name)
        {
            List<PropertyGroup> groups = new List<PropertyGroup>();

            foreach (PropertyGroup pg in _allGroups)
                if (pg.Name.Equals(name))
                    groups.Add(pg);

            return groups.ToArray();
        }

        /// <summary>
        /// Looks only in the first group with the ID; returns null if no group has it, otherwise
        /// whatever that group's GetProperty gives for the name.
        /// </summary>
        public Property GetProperty(Guid groupID, string name)
        {
            foreach (PropertyGroup pg in _allGroups)
            {
                if (pg.ID.Equals(groupID))
                    return pg.GetProperty(name);
            }
            return null;
        }

        #endregion

        #region Public Properties

        public FPAttribute[] Attributes
        {
            // Returns a new array, so changing it leaves the effect's list alone, while the
            // FPAttribute objects themselves are shared.
            get { return _attributes.ToArray(); }
        }

        public PropertyGroup Group
        {
            get { return _group; }
        }

        #endregion

        #region Events

        public event EventHandler AttributeValueChanged;

        /// <summary>
        /// Forwards the original sender, so handlers receive the FPAttribute that changed rather
        /// than this effect.
        /// </summary>
        protected virtual void OnAttributeValueChanged(object sender, EventArgs e)
        {
            if (AttributeValueChanged != null)
                AttributeValueChanged(sender, e);
        }

        public event EventHandler PropertyValueChanged;

        /// <summary>
        /// Only the root group's ValueChanged is subscribed in Init; the sender is passed on as the
        /// group raised it.
        /// </summary>
        protected virtual void OnPropertyValueChanged(object sender, EventArgs e)
        {
            if (PropertyValueChanged != null)
                PropertyValueChanged(sender, e);
        }

        #endregion

        #region Xml Generation

        /// <summary>
        /// Builds a new document on each read; the root is always named Effect whatever the source
        /// element was called, and the string constructor can parse the result back.
        /// </summary>
        public string Xml
        {
            get
            {
                XmlDocument doc = new XmlDocument();
                XmlNode effectNode = doc.CreateElement("Effect");

                XmlAttribute attribute;
                foreach (FPAttribute fpAttribute in _attributes)
                {
                    attribute = doc.CreateAttribute(fpAttribute.Name);
                    attribute.Value = fpAttribute.Value;
                    effectNode.Attributes.Append(attribute);
                }

                effectNode.AppendChild(CreatePropertyGroupXml(_group, doc));

                return effectNode.OuterXml;
            }
        }

        /// <summary>
        /// Writes name and id, then each property with its type name and one Value element per
        /// value, then child groups recursively, matching the layout CreatePropertyGroup reads.
        /// </summary>
        private XmlNode CreatePropertyGroupXml(PropertyGroup group, XmlDocument xmlDoc)
        {
            XmlNode groupNode = xmlDoc.CreateElement("PropertyGroup");

            XmlAttribute attribute;
            
            attribute = xmlDoc.CreateAttribute("name");
            attribute.Value = group.Name;
            groupNode.Attributes.Append(attribute);

            attribute = xmlDoc.CreateAttribute("id");
            attribute.Value = group.ID.ToString();
            groupNode.Attributes.Append(attribute);

            XmlNode propertyNode, valueNode;
            foreach (Property property in group.Properties)
            {
                propertyNode = xmlDoc.CreateElement("Property");

                attribute = xmlDoc.CreateAttribute("name");
                attribute.Value = property.Name;
                propertyNode.Attributes.Append(attribute);

                attribute = xmlDoc.CreateAttribute("type");
                attribute.Value = property.DataType.ToString();
                propertyNode.Attributes.Append(attribute);

                foreach (string value in property.Values)
                {
                    valueNode = xmlDoc.CreateElement("Value");
                    // A CDATA section lets a value hold characters such as < or & as literal text.
                    valueNode.AppendChild(xmlDoc.CreateCDataSection(value));
                    propertyNode.AppendChild(valueNode);
                }
                groupNode.AppendChild(propertyNode);
            }

            foreach (PropertyGroup childGroup in group.Groups)
            {
                groupNode.AppendChild(CreatePropertyGroupXml(childGroup, xmlDoc));
            }

            return groupNode;
        }

        #endregion

        #region Overridden Methods

        public override string ToString()
        {
            return this.ID.ToString();
        }

        /// <summary>
        /// Equality and hashing both use ID alone, so two instances built from the same saved XML
        /// are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is FPEffect)
            {
                return this.ID.Equals(((FPEffect)obj).ID);
            }
            return false;
        }

        public override int GetHashCode()
        {
            return this.ID.GetHashCode();
        }

        #endregion

        #region IComparable Members

        /// <summary>
        /// Casts without a check, so a non-FPEffect argument throws InvalidCastException; two
        /// effects with the same base label compare as 0 even when Equals returns false.
        /// </summary>
        public int CompareTo(object obj)
        {
            // The base label is compared with the base label of the effect passed in.
            return _base.Label.CompareTo(((FPEffect)obj)._base.Label);
        }

        #endregion
    }
}
