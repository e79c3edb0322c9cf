/*
 * Holds one placed instance of a component: its XML attributes, a tree of property groups and a
 * list of timed effects, read from XML and written back to XML. A new instance is built from its
 * base's template XML and gets a fresh id, while a saved one is rebuilt from its own XML node or
 * string and keeps its id. Init loads attributes, the root group and the effects, then fills in
 * attributes the base has but the instance lacks. A flat cache of every group serves the lookups
 * by id and name, and it must be kept in step through the root's ChildChanged event or
 * UpdateGroups. Attribute, property and effect changes are passed on to subscribers through the
 * class's own events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using Belnotro.Domain.Generic;
using FenriVel.Domain.Framework.Model.Domain.Model;
using Belnotro.DesignCenter.View;
using Belnotro.Utils;


namespace Belnotro.DesignCenter.Model
{

    /// <summary>
    /// Represents an instance of a component.
    /// </summary>
    public class FPComponent : IComparable
    {

        #region Fields

        /// <summary>
        /// Kept in the order the attributes were read; lookups scan it by name and return the first
        /// match.
        /// </summary>
        private List<FPAttribute> _attributes = new List<FPAttribute>();

        /// <summary>
        /// Root of the property tree. Init assigns it for each PropertyGroup child element, so the
        /// last such element becomes the root.
        /// </summary>
        private PropertyGroup _group;

        /// <summary>
        /// True while Init or the GroupID setter is writing attributes itself; it stops
        /// groupID_ValueChanged from re-parsing and makes UpdateGroups do nothing.
        /// </summary>
        private bool _isSelfUpdating = false;

        /// <summary>
        /// Flat cache of the root and every nested group, filled in pre-order as
        /// CreatePropertyGroup builds them. It is set to null by CleanUp, which CleanUp also uses
        /// to detect a second call.
        /// </summary>
        private List<PropertyGroup> _allGroups = new List<PropertyGroup>();

        /// <summary>
        /// AddEffect keeps one effect per timing; Init adds whatever the XML holds.
        /// </summary>
        private List<FPEffect> _effects = new List<FPEffect>(2);

        /// <summary>
        /// Parsed copy of the "groupID" attribute; Guid.Empty stands for an empty attribute value.
        /// </summary>
        private Guid _groupID = Guid.Empty;

        private FPComponentBase _base;

        private Guid _id;

        /// <summary>
        /// Reset by Init to whether a "z" attribute exists.
        /// </summary>
        private bool _isVisual = true;

        private ContentControl _contentControl;

        /// <summary>
        /// Tried in insertion order by IsPasteAllowed and Paste.
        /// </summary>
        private List<FPControl> _fileDropListners = new List<FPControl>();

        /// When the message is in the holding queue, it may have to wait before it is processed because the component is not yet loaded(create file download).
        /// this will allow search messages for a compononet who's id is known but which has not been prcessed, they can be processed when the component is loaded.
        public bool Preload { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Builds a new instance from the base template, then writes the fresh id into both the
        /// "id" attribute and the root group, so instances made from one template do not share ids.
        /// The template must carry an "id" attribute and a PropertyGroup element.
        /// </summary>
        public FPComponent(FPComponentBase fbComponentBase)
        {
            _base = fbComponentBase;
            _id = Guid.NewGuid();
            Init(fbComponentBase.Xml);
            GetAttribute("id").Value = _id.ToString();
            _group.ID = _id;
        }

        /// <summary>
        /// Rebuilds a saved instance. The node's "id" attribute must hold a parseable Guid, which
        /// becomes the instance id unchanged.
        /// </summary>
        public FPComponent(FPComponentBase fbComponentBase, XmlNode componentNode)
        {
            _base = fbComponentBase;
            _id = new Guid(componentNode.Attributes["id"].Value);
            Init(componentNode);
        }

        /// <summary>
        /// Same as the XmlNode constructor, but the saved XML is first parsed from a string; its
        /// root element is the component node.
        /// </summary>
        public FPComponent(FPComponentBase fbComponentBase, string componentXml)
        {
            _base = fbComponentBase;
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(componentXml);
            _id = new Guid(xmlDoc.DocumentElement.Attributes["id"].Value);
            Init(xmlDoc.DocumentElement);
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Detaches from the root group and disposes the content control. The early return makes a
        /// second call do nothing, because _allGroups is already null then.
        /// </summary>
        public void CleanUp()
        {
            if (_allGroups == null)
            {
                return;
            }

            _allGroups.Clear();
            _allGroups = null;

            _effects.Clear();
            _effects = null;

            _fileDropListners.Clear();
            _fileDropListners = null;
            
            _group.ValueChanged -= OnPropertyValueChanged;
            _group.ChildChanged -= Group_ChildChanged;
            _group = null;

            if (ContentControl != null && !ContentControl.IsDisposed)
            {
                ContentControl.Dispose();
            }

            ContentControl = null;
        }

        private void Init(XmlNode componentNode)
        {
            Preload = false;
            // Raised for the whole load so the groupID handler and UpdateGroups ignore the
            // attribute writes made here; it is cleared at the end of Init.
            _isSelfUpdating = true;

            foreach (XmlAttribute attribute in componentNode.Attributes)
            {
                // Each XML attribute becomes an FPAttribute whose changes are relayed through
                // AttributeValueChanged.
                CreateAttribute(attribute);
            }

            foreach (XmlElement node in componentNode.ChildNodes)
            {
                if (node.Name.Equals("PropertyGroup"))
                {
                    // fp attributes were blowing up on save.  In certain cases the compoent attribute could be referencing an attribute that doesn't exist.

                    if (_base.FBComponent != null)
                    {
                        // When the base has an FBComponent, the group element's name is
                        // overwritten in the source XML with the base name, so CreatePropertyGroup
                        // can find the matching base group by that name.
                        node.Attributes["name"].Value = _base.Name;
                    }

                    _group = CreatePropertyGroup(node);
                    _group.ValueChanged += OnPropertyValueChanged;
                    _group.ChildChanged += Group_ChildChanged;
                 }
                else if (node.Name.Equals("Effects"))
                {
                    foreach (XmlElement effectNode in node.ChildNodes)
                    {
                        // The effect's base is looked up by its "baseID". Effects whose base is
                        // not found are left out, so they are also missing from the next Xml
                        // output.
                        FPEffectBase baseEffect = DesignControl.Manager.GetBaseEffect(new Guid(effectNode.Attributes["baseID"].Value));

                        // This check prevents the application from crashing when the base of the element is not present on the loaded object.  
                        if (baseEffect != null)
                        {
                            FPEffect effect = new FPEffect(baseEffect, effectNode);
                            _effects.Add(effect);
                            effect.PropertyValueChanged += OnEffectPropertyValueChanged;
                        }
                    }
                }
            }

            // Attributes that the template has but the instance lacks are added with the
            // template's values. Only a count mismatch triggers this: with id,label,z in the base
            // and id,label in the instance, "z" is added from the base; equal counts skip the
            // check entirely.
            if (_base.Xml.Attributes.Count != componentNode.Attributes.Count)
            {
                foreach (XmlAttribute attribute in _base.Xml.Attributes)
                {
                    if (componentNode.Attributes[attribute.Name] == null)
                    {
                        CreateAttribute(attribute);
                    }
                }
            }

            // Runs after the merge, so a "z" supplied only by the base still marks the component
            // as visual.
            _isVisual = GetAttribute("z") != null;

            // A "groupID" attribute must exist, from the instance or the base, because its Value
            // is read without a null check.
            FPAttribute groupIDAttr = GetAttribute("groupID");
            if(!string.IsNullOrEmpty(groupIDAttr.Value))
            {
                _groupID = new Guid(groupIDAttr.Value);
            }

            // Subscribed only after the initial parse, so later edits to the attribute keep
            // _groupID in sync.
            groupIDAttr.ValueChanged += groupID_ValueChanged;
            _isSelfUpdating = false;
        }

        /// <summary>
        /// Keeps the flat cache in step when the root group reports a child added or removed.
        /// </summary>
        private void Group_ChildChanged(PropertyGroup sender, PropertyGroup child, bool added, int index)
        {
            if (added)
            {
                _allGroups.Add(child);
            }
            else
            {
                _allGroups.Remove(child);
            }
        }

        /// <summary>
        /// Ignores changes made while _isSelfUpdating is set; otherwise it re-parses the attribute,
        /// and an empty value maps to Guid.Empty.
        /// </summary>
        void groupID_ValueChanged(object sender, EventArgs e)
        {
            if(!_isSelfUpdating)
            {
                FPAttribute groupIDAttr = sender as FPAttribute;
                if (!string.IsNullOrEmpty(groupIDAttr.Value))
                {
                    _groupID = new Guid(groupIDAttr.Value);
                }
                else
                {
                    _groupID = Guid.Empty;
                }
            }
        }

        #endregion

        #region Properties

        public FPComponentBase Base
        {
            get { return _base; }
        }

        public Guid ID
        {
            get { return _id; }
        }

        public Guid GroupID
        {
            get { return _groupID; }
            // The field is set first, then the attribute is written under _isSelfUpdating so its
            // change handler does not parse the value back. Guid.Empty is stored as an empty
            // string.
            set
            {
                _groupID = value;
                _isSelfUpdating = true;

                if (_groupID == Guid.Empty)
                {
                    GetAttribute("groupID").Value = string.Empty;
                }
                else
                {
                    GetAttribute("groupID").Value = _groupID.ToString();
                }
                _isSelfUpdating = false;
            }
        }

        /// <summary>
        /// When the layouts are merged into the original, the new child needs to be assigned a new id.
        /// </summary>
        /// <returns></returns>
        public Guid RenewID()
        {
            // Only the component id, its attribute, the root group and every effect get new ids;
            // nested groups keep theirs.
            _id = Guid.NewGuid();
            GetAttribute("id").Value = _id.ToString();
            _group.ID = _id;
            
            //Effects need new ids to prevent overwriting
            foreach (FPEffect effect in _effects)
            {
                effect.ID = Guid.NewGuid();
            }

            return _id;
        }

        public string Label
        {
            get
            {
                return GetAttribute("label").Value;
            }
            set
            {
                // A null or empty label is ignored, so this setter cannot clear the label.
                if (!string.IsNullOrEmpty(value))
                {
                    GetAttribute("label").Value = value;
                }
            }
        }

        public bool IsVisual
        {
            get { return _isVisual; }
            internal set { _isVisual = value; }
        }

        /// <summary>
        /// used to prevent multiple FPControls from controlling a single FPControl which leads to duplicated Events in the case of editable text, the command sets
        /// </summary>
        public ContentControl ContentControl
        {
            get { return _contentControl; }
            set { _contentControl = value; }
        }

        /// <summary>
        ///   the file drop listeners are controls that accept file drops. When the file is dropped, whichever one accepts it first wins the file.
        /// </summary>
        /// <param name = "control"></param>
        internal void AddFileDropListner(FPControl control)
        {
            // Listeners are de-duplicated by their ComponentControl ID rather than by reference,
            // so a second control for the same component control is not added.
            foreach (FPControl c in _fileDropListners)
            {
                if (c.ComponentControl.ID.Equals(control.ComponentControl.ID))
                {
                    //This isn't a new listener, they'e the same.
                    return;
                }
            }
            _fileDropListners.Add(control);
        }

        internal void RemoveFileDropListner(FPControl control)
        {
            // The null check lets controls unregister after CleanUp has set the list to null.
            if (_fileDropListners != null)
            {
                _fileDropListners.Remove(control);
            }
        }
        #endregion

        #region Copy-Paste

        /// <summary>
        ///   file dropchecker, for patse
        /// </summary>
        /// <param name = "files"></param>
        /// <returns></returns>
        internal bool IsPasteAllowed(string[] files)
        {
            // Returns true at the first listener that accepts the files; with no listeners it
            // returns false.
            foreach (FPControl control in _fileDropListners)
            {
                if (control.IsPasteAllowed(files))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        ///   file dropping
        /// </summary>
        /// <param name = "files"></param>
        /// <returns></returns>
        internal bool Paste(string[] files)
        {
            // The first listener whose Paste succeeds takes the files, and the remaining listeners
            // are not tried.
            foreach (FPControl control in _fileDropListners)
            {
                if (control.Paste(files))
                {
                    return true;
                }
            }
            return false;
        }

        #endregion

        #region Groups and Properties

        public Property[] Properties
        {
            get { return _group.Properties; }
        }

        public PropertyGroup[] Groups
        {
            get { return _group.Groups; }
        }

        /// <summary>
        ///   A list of effects that belong to this component.
        /// </summary>
        public List<FPEffect> Effects
        {
            get { return _effects; }
        }

        public FPEffect AddEffect(FPEffect effect)
        {
            FPEffect returnEffect = null;

            if (effect != null)
            {
                // Any existing effect with the same Timing is removed. The break right after
                // Remove ends the loop before the modified list is enumerated again.
                foreach (FPEffect existingEffect in _effects)
                {
                    if (existingEffect.Timing.Equals(effect.Timing))
                    {
                        _effects.Remove(existingEffect);
                        existingEffect.PropertyValueChanged -= OnEffectPropertyValueChanged;
                        returnEffect = existingEffect;
                        break;
                    }
                }
                _effects.Add(effect);
                effect.PropertyValueChanged += OnEffectPropertyValueChanged;
                // The event argument pairs the replaced effect (or null) with the new one. For
                // example, adding an effect whose timing is already used returns the old effect
                // and raises (old, new). A null effect raises nothing and returns null.
                OnEffectChanged(new GenericItem<FPEffect, FPEffect>(returnEffect, effect));
            }
            return returnEffect;
        }

        /// <summary>
        ///   Retreive an effect by using its timing as the key.
        /// </summary>
        /// <param name = "timing">The effect timing you are looking for.</param>
        /// <returns></returns>
        public FPEffect GetEffect(string timing)
        {
            // Returns the first effect whose Timing matches, or null.
            foreach (FPEffect effect in _effects)
            {
                if (effect.Timing.Equals(timing))
                {
                    return effect;
                }
            }
            return null;
        }

        /// <summary>
        ///   Removes an effect from the component.
        /// </summary>
        /// <param name = "timing">The timing of the effect that should be removed.</param>
        /// <returns></returns>
        public FPEffect RemoveEffect(string timing)
        {
            FPEffect returnEffect = null;
            // Removes only the first match, and breaks so the loop does not continue over the
            // changed list.
            foreach (FPEffect existingEffect in _effects)
            {
                if (existingEffect.Timing.Equals(timing))
                {
                    _effects.Remove(existingEffect);
                    existingEffect.PropertyValueChanged -= OnEffectPropertyValueChanged;
                    returnEffect = existingEffect;
                    break;
                }
            }

            // EffectChanged is raised as (removed, null) only when something was actually removed.
            if (returnEffect != null)
            {
                OnEffectChanged(new GenericItem<FPEffect, FPEffect>(returnEffect, null));
            }
            return returnEffect;
        }

        public FPAttribute this[string attribute]
        {
            get { return GetAttribute(attribute); }
        }

        /// <summary>
        /// Builds an FPAttribute from an XML attribute, relays its changes through
        /// AttributeValueChanged and appends it to _attributes.
        /// </summary>
        private FPAttribute CreateAttribute(XmlAttribute xmlAttribute)
        {
            FPAttribute attribute = new FPAttribute(this, xmlAttribute.Name, xmlAttribute.Value);
            attribute.ValueChanged += OnAttributeValueChanged;
            _attributes.Add(attribute);
            return attribute;
        }

        /// <summary>
        /// With a base component, the property list and types come from the base group and the XML
        /// supplies only values; properties present in the XML but absent from the base are
        /// dropped. Without a base, or when the base has no group of that name (as for the entries
        /// of a collection that starts empty), the XML defines everything.
        /// </summary>
        private PropertyGroup CreatePropertyGroup(XmlElement groupNode)
        {
            // Looks up the base group by this group element's name in the base FBComponent; the
            // first match is used as the template.
            PropertyGroup baseGroup = null;
            if (_base.FBComponent != null)
            {
                //find the base FBComponent group
                PropertyGroup[] groups = _base.FBComponent.GetGroup(groupNode.Attributes["name"].Value);

                if (groups.Length > 0)
                {
                    baseGroup = groups[0];
                }
            }

            PropertyGroup group = new PropertyGroup(this, groupNode.Attributes["name"].Value, new Guid(groupNode.Attributes["id"].Value));
            // Each group is cached before its children are built, so _allGroups ends up in
            // pre-order.
            _allGroups.Add(group);

            if (baseGroup != null)
            {
                foreach (Property baseProperty in baseGroup.Properties)
                {
                    // In the base path, the property list, undo flag and data type come from the
                    // base group.
                    Property property = group.AddProperty(baseProperty.Name, baseProperty.Undoable, baseProperty.DataType);

                    XmlElement propertyElement = GetProperty(property.Name, groupNode);

                    if (propertyElement != null)
                    {
                        List<string> valueList = new List<string>();

                        foreach (XmlNode valueNode in propertyElement.GetElementsByTagName("Value"))
                        {
                            // Each Value element must have a child node; its text, such as the
                            // CDATA written by CreatePropertyGroupXml, becomes one value.
                            valueList.Add(valueNode.FirstChild.Value);
                        }
                        property.Values = valueList.ToArray();
                    }

                    // If the project is old then the datafile might not exist.
                    else if (baseProperty.DataType == DataType.File && !DesignControl.Manager.ApplicationManager.ResourceManager.HasResource(baseProperty.Value))
                    {
                        // A file property that is absent from the XML and whose resource the
                        // resource manager lacks gets the component's default resource registered
                        // under the base value. If there is no default, the value is left empty.
                        FBResource res = _base.Component.GetDefaultResource(baseProperty.Value);

                        if (res != null)
                        {
                            property.Value = DesignControl.Manager.AddResource(
                                baseProperty.Value, new BinaryReference(res.Resource));


                        }
                        else
                        {
                            property.Value = string.Empty;
                        }
                    }
                    else
                    {
                        // Covers properties absent from the XML whose value is not a missing file:
                        // the base group's values are copied over.
                        property.Values = baseProperty.Values;
                    }
                }

                // Subgroups in the base path come only from the XML; subgroups of the base group
                // that have no XML element are not created.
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
                // then use the one from the XML
                foreach (XmlElement node in groupNode.ChildNodes)
                {
                    if (node.Name.Equals("Property"))
                    {
                        string name = node.Attributes["name"].Value;

                        string path = FPComponentBase.GetPath(node);

                        // The "type" attribute must name a DataType member, or Enum.Parse throws.
                        DataType type = (DataType)Enum.Parse(typeof(DataType), node.Attributes["type"].Value);

                        // Whether the property is undoable is decided by the base, using the
                        // property's path in the XML.
                        Property property = group.AddProperty(name, _base.IsUndoableProperty(path), type);

                        List<string> valueList = new List<string>();

                        foreach (XmlNode valueNode in node.GetElementsByTagName("Value"))
                        {
                            valueList.Add(valueNode.FirstChild.Value);
                        }

                        property.Values = valueList.ToArray();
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
        /// with a matching name.
        /// </summary>
        private XmlElement GetProperty(string name, XmlElement groupNode)
        {
            foreach (XmlElement node in groupNode.ChildNodes)
            {
                if (node.Name.Equals("Property") && node.Attributes["name"].Value.Equals(name))
                {
                    return node;
                }
            }

            return null;
        }

        /// <summary>
        ///   Update the cached list of all the Groups.
        /// </summary>
        public void UpdateGroups()
        {
            // Rebuilds the cache in pre-order from the root. It is skipped while _isSelfUpdating
            // is set.
            if (!_isSelfUpdating)
            {
                _allGroups.Clear();
                UpdateAllGroups(_group);
            }
        }

        private void UpdateAllGroups(PropertyGroup group)
        {
            _allGroups.Add(group);
            foreach (PropertyGroup cgroup in group.Groups)
            {
                UpdateAllGroups(cgroup);
            }
        }

        #endregion

        #region Util Methods

        /// <summary>
        /// Returns null when no attribute has the given name, so callers that dereference the
        /// result directly depend on the attribute existing.
        /// </summary>
        public FPAttribute GetAttribute(string name)
        {
            if (_attributes == null)
            {
                return null;
            }

            foreach (FPAttribute attribute in _attributes)
            {
                if (attribute.Name.Equals(name))
                {
                    return attribute;
                }
            }

            return null;
        }

        public Property GetProperty(string name)
        {
            return _group.GetProperty(name);
        }

        /// <summary>
        /// Searches the flat cache, so nested groups are found too; the first group with the ID
        /// wins.
        /// </summary>
        public PropertyGroup GetGroup(Guid id)
        {
            foreach (PropertyGroup group in _allGroups)
            {
                if (group.ID.Equals(id))
                {
                    return group;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns every group with the name at any depth, or an empty array when none matches.
        /// </summary>
        public PropertyGroup[] GetGroup(string name)
        {
            List<PropertyGroup> groups = new List<PropertyGroup>();

            foreach (PropertyGroup group in _allGroups)
            {
                
                if (group.Name.Equals(name))
                {
                    groups.Add(group);
                }
            }

            return groups.ToArray();
        }

        /// <summary>
        /// Looks up the property only in the first cached group with that ID; it returns null when
        /// no group has the ID.
        /// </summary>
        public Property GetProperty(Guid groupID, string name)
        {
            foreach (PropertyGroup group in _allGroups)
            {
                if (group.ID.Equals(groupID))
                {
                    return group.GetProperty(name);
                }
            }

            return null;
        }

        /// <summary>
        /// Collects the distinct, non-empty values of file properties across all cached groups, in
        /// the order first seen.
        /// </summary>
        public List<string> GetUsedResources()
        {
            List<string> uses = new List<string>();

            foreach (PropertyGroup group in _allGroups)
            {
                foreach (Property prop in group.Properties)
                {
                    if (prop.DataType == DataType.File && !string.IsNullOrEmpty(prop.Value) && !uses.Contains(prop.Value))
                    {
                        uses.Add(prop.Value);
                    }
                }
            }

            return uses;
        }

        public Property[] GetAllProperties(DataType type)
        {
            return _group.GetAllProperties(type);
        }

        /// <summary>
        /// Checks every property in every group regardless of type. A null oldValue changes
        /// nothing.
        /// </summary>
        public void ReplacePropertyValues(string oldValue, string newValue)
        {
            if (oldValue != null)
            {
                foreach (PropertyGroup group in _allGroups)
                {
                    foreach (Property prop in group.Properties)
                    {
                        if (oldValue.Equals(prop.Value))
                        {
                            prop.Value = newValue;
                        }
                    }
                }
            }
        }

        #endregion

        #region Accessors

        public FPAttribute[] Attributes
        {
            // Returns a new array each time, so adding to or removing from it does not change the
            // component's list.
            get { return _attributes.ToArray(); }
        }

        public PropertyGroup Group
        {
            get { return _group; }
        }
        #endregion

        #region Events

        public event EventHandler AttributeValueChanged;

        protected virtual void OnAttributeValueChanged(object sender, EventArgs e)
        {
            if (AttributeValueChanged != null)
            {
                // The original attribute is passed on as the sender.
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


        public event EventHandler EffectChanged;

        protected virtual void OnEffectChanged(EventArgs e)
        {
            if (EffectChanged != null)
            {
                // Unlike the other relays, this one sends the component itself as the sender.
                EffectChanged(this, e);
            }
        }

        public event EventHandler EffectPropertyValueChanged;

        protected virtual void OnEffectPropertyValueChanged(object sender, EventArgs e)
        {
            if (EffectPropertyValueChanged != null)
            {
                EffectPropertyValueChanged(sender, e);
            }
        }

        #endregion

        #region XML
        /// <summary>
        /// Rebuilds the XML from the live attributes, groups and effects rather than from the
        /// loaded XML.
        /// </summary>
        public string Xml
        {
            get
            {
                XmlDocument xmlDoc = new XmlDocument();
                XmlNode node = xmlDoc.CreateElement("Component");

                XmlAttribute attribute;
                foreach (FPAttribute attr in _attributes)
                {
                    attribute = xmlDoc.CreateAttribute(attr.Name);
                    attribute.Value = attr.Value;
                    node.Attributes.Append(attribute);
                }
                node.AppendChild(CreatePropertyGroupXml(_group, xmlDoc));


                //Effects
                if (_base.HasEffects)
                {
                    XmlNode effectsNode = xmlDoc.CreateElement("Effects");
                    StringBuilder builder = new StringBuilder();
                    foreach (FPEffect effect in _effects)
                    {
                        builder.Append(effect.Xml);
                    }
                    effectsNode.InnerXml = builder.ToString();
                    node.AppendChild(effectsNode);
                }

                // Returns the element's markup without attaching it to the document.
                return node.OuterXml;
            }
        }

        /// <summary>
        /// Writes the shape that CreatePropertyGroup reads: PropertyGroup with name and id, then
        /// Property elements with name and type, each holding Value elements, then nested groups.
        /// </summary>
        private XmlNode CreatePropertyGroupXml(PropertyGroup group, XmlDocument xmlDoc)
        {
            XmlNode node = xmlDoc.CreateElement("PropertyGroup");
            XmlAttribute attribute = xmlDoc.CreateAttribute("name");
            attribute.Value = group.Name;
            node.Attributes.Append(attribute);

            attribute = xmlDoc.CreateAttribute("id");
            attribute.Value = group.ID.ToString();
            node.Attributes.Append(attribute);

            //properties
            foreach (Property property in group.Properties)
            {
                XmlNode childNode = xmlDoc.CreateElement("Property");
                attribute = xmlDoc.CreateAttribute("name");
                attribute.Value = property.Name;
                childNode.Attributes.Append(attribute);

                attribute = xmlDoc.CreateAttribute("type");
                attribute.Value = property.DataType.ToString();
                childNode.Attributes.Append(attribute);

                foreach (string value in property.Values)
                {
                    XmlNode valueNode = xmlDoc.CreateElement("Value");
                    // Each value goes into a CDATA section so markup characters in it survive a
                    // save and reload.
                    valueNode.AppendChild(xmlDoc.CreateCDataSection(value));
                    childNode.AppendChild(valueNode);
                }

                node.AppendChild(childNode);
            }


            //subgroups
            foreach (PropertyGroup childGroup in group.Groups)
            {
                node.AppendChild(CreatePropertyGroupXml(childGroup, xmlDoc));
            }

            return node;
        }


        #endregion


        public override string ToString()
        {
            return Label;
        }

        public override bool Equals(object obj)
        {
            if (obj is FPComponent)
            {
                // Two components are equal exactly when their IDs match; GetHashCode uses the same
                // ID, so the two agree.
                return ID.Equals(((FPComponent)obj).ID);
            }
            else
            {
                return false;
            }
        }

        public override int GetHashCode()
        {
            return ID.GetHashCode();
        }

        #region IComparable Members

        /// <summary>
        ///   Sort components by z-index.
        /// </summary>
        /// <param name = "obj"></param>
        /// <returns></returns>
        public int CompareTo(object obj)
        {
            FPComponent component = obj as FPComponent;
            if (component != null)
            {
                FPAttribute attribute = GetAttribute("z");
                FPAttribute iAttr = component.GetAttribute("z");

                if (attribute != null && iAttr != null)
                {
                    // The operands are reversed, so a higher z sorts first. For example, this z=2
                    // and other z=5 gives 5.CompareTo(2) = 1, which places this component after
                    // the other. Both "z" values must parse as integers.
                    return int.Parse(iAttr.Value).CompareTo(int.Parse(attribute.Value));
                }
                else if (attribute == null && iAttr == null)
                {
                    return 0;
                }
                else if (attribute == null)
                {
                    // Components without "z" sort after those that have one; a non-FPComponent
                    // argument gets -1.
                    return 1;
                }
                else
                {
                    return -1;
                }
            }
            return -1;
        }

        #endregion

    }
}
