using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Xml;
using Belnotro.Utils;
using Belnotro.Utils.Grafx;

namespace Belnotro.DesignCenter.Model
{
    /// <summary>
    /// Represents an effect.  This class is inteneded
    /// to be a wrapper class for <see cref="FPEffect"/>
    /// </summary>
    public class FPEffectBase : IComparable
    {
        /// <summary>
        /// Settings document that owns every node created by this instance.
        /// </summary>
        private XmlDocument _xmlDoc;
        private XmlNode _effectNode;
        private FenriVel.Domain.Framework.Model.Domain.Model.Effect _effect;
        private EffectType _type;
        private FPEffect _fbEffect;
        private bool _hasFont = false;
        private Bitmap _icon = null;
                
        /// <summary>
        /// Maps a file property name to its file filter for resources the user must supply.
        /// </summary>
        private Dictionary<string, string> _requiredResources = new Dictionary<string, string>();

        private bool _hasDuration = false;
        private bool _hasAmount = false;
        private bool _hasDirection = false;
        private Direction _directionType = Direction.None;
        private bool _hasShape = false;

        private FPComponentControl[] _controls;

        #region Enums
        /// <summary>
        /// A list of effect types.
        /// </summary>
        public enum EffectType
        {
            /// <summary>
            /// A global effect.
            /// </summary>
            Global,
            /// <summary>
            /// A text effect.
            /// </summary>
            TextEffect
        }
        public enum Direction
        {
            None,
            Corners,
            Sides,
            All,
        }
        #endregion

        /// <summary>
        /// Constructor.  Creates a new instance of <see cref="FPEffectBase"/>.
        /// </summary>
        /// <param name="effect">The effect to get settings from.</param>
        public FPEffectBase(FenriVel.Domain.Framework.Model.Domain.Model.Effect effect)
        {
            _effect = effect;

            XmlDocument controlDoc = new XmlDocument();
            controlDoc.LoadXml(_effect.ControlXML);
            // A missing Type attribute, or any value other than "TextEffect", leaves the type at
            // its default, Global.
            XmlAttribute att = controlDoc.DocumentElement.Attributes["Type"];
            if (att != null && "TextEffect".Equals(att.Value))
            {
                _type = EffectType.TextEffect;
            }

            _xmlDoc = new XmlDocument();
            _effectNode = _xmlDoc.CreateElement("Effect");
            att = _xmlDoc.CreateAttribute("id");
            // Both id and baseID start as the effect's ID.
            att.Value = _effect.ID.ToString();
            _effectNode.Attributes.Append(att);
            att = _xmlDoc.CreateAttribute("baseID");
            att.Value = _effect.ID.ToString();
            _effectNode.Attributes.Append(att);
            att = _xmlDoc.CreateAttribute("version");
            att.Value = effect.EffectVersion.ToString();
            _effectNode.Attributes.Append(att);
            att = _xmlDoc.CreateAttribute("timing");
            // New settings always start with timing "in".
            att.Value = "in";
            _effectNode.Attributes.Append(att);

            // All generated properties hang under one group named after the effect, not directly
            // under the Effect element.
            XmlNode groupNode = CreatePropertyGroup(_effect.Name, _effectNode);

            List<FPComponentControl> controls = new List<FPComponentControl>();
            FPComponentControl control;
            foreach (XmlNode node in controlDoc.DocumentElement.ChildNodes)
            {
                control = new FPComponentControl(node);
                controls.Add(control);

                CreateProperties(control, groupNode);
                
                // CreateProperties has already run for this control and may have added the same
                // key when Required is true. The ContainsKey check keeps Add from throwing on a
                // duplicate key. Only a file browser with an empty default value is treated as
                // needing a user file here.
                if (control.Name.Equals("FileBrowser") && !string.IsNullOrEmpty(control.Property) && string.IsNullOrEmpty(control.Value) && !_requiredResources.ContainsKey(control.Property))
                {
                    _requiredResources.Add(control.Property, control["Filter"]);
                }
            }
            _controls = controls.ToArray();

            // FPEffect is given this instance after the settings tree and control list are
            // complete. It must be built before the GetProperty calls below, which depend on it.
            _fbEffect = new FPEffect(this);

            #region Icon
            if (_effect.Icon != null)
            {
                _icon = ImageUtils.GetBitmap(_effect.Icon.Resource);
            }
            else
            {
                _icon = Properties.Resources.DefaultComponentIcon;
            }
            #endregion

            // Each option flag is true when the settings hold a property of that name.
            _hasDuration = (_fbEffect.GetProperty("duration") != null);
            _hasAmount = (_fbEffect.GetProperty("amount") != null);
            _hasDirection = (_fbEffect.GetProperty("direction") != null);
            _hasShape = (_fbEffect.GetProperty("shape") != null);
        }

        private XmlNode CreatePropertyGroup(string name, XmlNode parentNode)
        {
            XmlNode groupNode = _xmlDoc.CreateElement("PropertyGroup");


            parentNode.AppendChild(groupNode);

            XmlAttribute att = _xmlDoc.CreateAttribute("name");
            att.Value = name;
            groupNode.Attributes.Append(att);

            att = _xmlDoc.CreateAttribute("id");
            // Each group gets a fresh GUID, so two builds of the same effect produce different
            // group ids.
            att.Value = System.Guid.NewGuid().ToString(); ;
            groupNode.Attributes.Append(att);

            return groupNode;
        }

        /// <summary>
        /// A single value is stored as a one-element list, giving one Value element.
        /// </summary>
        private XmlNode CreateProperty(string name, DataType type, string value)
        {
            return CreateProperty(name, type, new string[] { value });
        }

        private XmlNode CreateProperty(string name, DataType type, string[] values)
        {
            XmlNode propNode = _xmlDoc.CreateElement("Property");

            XmlAttribute att = _xmlDoc.CreateAttribute("name");
            att.Value = name;
            propNode.Attributes.Append(att);
            
            att = _xmlDoc.CreateAttribute("type");
            att.Value = type.ToString();
            propNode.Attributes.Append(att);

            XmlNode valNode;
            foreach (string val in values)
            {
                valNode = _xmlDoc.CreateElement("Value");
                // Values go into CDATA, so markup characters in a value are kept as text.
                valNode.AppendChild(_xmlDoc.CreateCDataSection(val));
                propNode.AppendChild(valNode);
            }

            return propNode;
        }

        private void CreateProperties(FPComponentControl control, XmlNode parentNode)
        {
            //check for font related stuff.
            if ("true".Equals(control["Font"]))
            {
                // The font flag is set only when the group's parent element is named Component.
                // The control's Font entry is then reset to "false", so the flag is set once per
                // control.
                if (parentNode.ParentNode.Name.Equals("Component"))
                {
                    _hasFont = true;
                    control["Font"] = "false";
                }

                XmlNode node;
                // Each font property is written only when the control supplies a value and the
                // group does not already hold it. The first control to define a given font
                // property wins.
                if (!string.IsNullOrEmpty(control["FBFontFamily"]) && !HasProperty("FBFontFamily", parentNode))
                {
                    string val = control["FBFontFamily"];
                    // A family that is not among the available fonts is replaced by a fixed
                    // default family, so the stored value is always one the file manager lists.
                    if (string.IsNullOrEmpty(val) || !FileManager.Current.FlashFonts.Contains(val))
                    {
                        val = "Folio Medium";
                    }
                    node = CreateProperty("FBFontFamily", DataType.Font, val);
                    parentNode.AppendChild(node);
                }
                if (!string.IsNullOrEmpty(control["FBFontSize"]) && !HasProperty("FBFontSize", parentNode))
                {
                    node = CreateProperty("FBFontSize", DataType.Number, control["FBFontSize"]);
                    parentNode.AppendChild(node);
                }
                if (!string.IsNullOrEmpty(control["FBFontColor"]) && !HasProperty("FBFontColor", parentNode))
                {
                    node = CreateProperty("FBFontColor", DataType.Color, control["FBFontColor"]);
                    parentNode.AppendChild(node);
                }
                if (!string.IsNullOrEmpty(control["FBFontBold"]) && !HasProperty("FBFontBold", parentNode))
                {
                    node = CreateProperty("FBFontBold", DataType.Boolean, control["FBFontBold"]);
                    parentNode.AppendChild(node);
                }
                if (!string.IsNullOrEmpty(control["FBFontItalic"]) && !HasProperty("FBFontItalic", parentNode))
                {
                    node = CreateProperty("FBFontItalic", DataType.Boolean, control["FBFontItalic"]);
                    parentNode.AppendChild(node);
                }
                if (!string.IsNullOrEmpty(control["FBFontUnderline"]) && !HasProperty("FBFontUnderline", parentNode))
                {
                    node = CreateProperty("FBFontUnderline", DataType.Boolean, control["FBFontUnderline"]);
                    parentNode.AppendChild(node);
                }
                if (!string.IsNullOrEmpty(control["FBTextAlign"]) && !HasProperty("FBTextAlign", parentNode))
                {
                    node = CreateProperty("FBTextAlign", DataType.Default, control["FBTextAlign"]);
                    parentNode.AppendChild(node);
                }
            }

            if (control.Name.Equals("FileBrowser") && !string.IsNullOrEmpty(control.Property) && "true".Equals(control["Required"], StringComparison.CurrentCultureIgnoreCase) && !_requiredResources.ContainsKey(control.Property))
            {
                _requiredResources.Add(control.Property, control["Filter"]);
            }

            if (control.Name.Equals("CollectionControl") && control.Controls.Count > 0 && !string.IsNullOrEmpty(control.Property))
            {
                // MinOccurs must be present and numeric, or int.Parse throws. It sets how many
                // entries are pre-created; for example, "2" yields two groups and "0" yields none.
                int min = int.Parse(control["MinOccurs"]);

                // When the template is a Group, each entry gets that group's full property set.
                // Otherwise each entry holds a single property built from the template control.
                if (control.Controls[0].Name.Equals("Group"))
                {
                    for (int i = 0; i < min; i++)
                    {
                        XmlNode node = CreatePropertyGroup(control.Property, parentNode);

                        foreach (FPComponentControl child in control.Controls[0].Controls)
                        {
                            CreateProperties(child, node);
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < min; i++)
                    {
                        XmlNode node = CreatePropertyGroup(control.Property, parentNode);

                        XmlNode propNode = CreateProperty(control.Controls[0].Property, FPComponentBase.GetPropertyType(control.Controls[0]), control.Controls[0].Value);

                        node.AppendChild(propNode);
                    }
                }

            }
            else if (control.Name.Equals("Group"))
            {
                XmlNode groupNode;

                // A group with no property name adds no level of its own. Its children are written
                // straight into the parent group.
                if (string.IsNullOrEmpty(control.Property))
                {
                    groupNode = parentNode;
                }
                else
                {
                    groupNode = CreatePropertyGroup(control.Property, parentNode);
                }

                foreach (FPComponentControl child in control.Controls)
                {
                    CreateProperties(child, groupNode);
                }
            }
            else if (control.Name.Equals("TabControl"))
            {
                // Tabs become nested groups: one group for the control and one per tab, each named
                // by its Property.
                XmlNode groupNode = CreatePropertyGroup(control.Property, parentNode);

                foreach (FPComponentControl child in control.Controls)
                {
                    XmlNode node = CreatePropertyGroup(child.Property, groupNode);

                    foreach (FPComponentControl child2 in child.Controls)
                    {
                        CreateProperties(child2, node);
                    }
                }
            }
            else if (control.Name.Equals("TreeView"))
            {
                // A tree view gets an empty group. Its items are not pre-filled.
                CreatePropertyGroup(control.Property, parentNode);
            }
            else if (control.Name.Equals("ButtonStateDialog"))
            {
                XmlNode groupNode = CreatePropertyGroup(control.Property, parentNode);

                foreach (FPComponentControl child in control.Controls)
                {
                    XmlNode node = CreatePropertyGroup(child.Property, groupNode);

                    foreach (FPComponentControl child2 in child.Controls)
                    {
                        CreateProperties(child2, node);
                    }
                }
            }
            else if (control.Name.Equals("ChartEditor"))
            {
                // Chart editors always add these two empty properties, without the duplicate check
                // used elsewhere.
                XmlNode node = CreateProperty("FPDataSetID", DataType.DataSet, string.Empty);
                parentNode.AppendChild(node);

                node = CreateProperty("FPChartProperties", DataType.Default, string.Empty);
                parentNode.AppendChild(node);
            }
            else if (control.Name.Equals("SizeAndPosition"))
            {
                XmlNode node;
                // Each of x, y, width and height is added only if absent, so earlier values in the
                // same group are kept.
                if (!HasProperty("x", parentNode))
                {
                    node = CreateProperty("x", DataType.Number, control["x"]);
                    parentNode.AppendChild(node);
                }
                if (!HasProperty("y", parentNode))
                {
                    node = CreateProperty("y", DataType.Number, control["y"]);
                    parentNode.AppendChild(node);
                }
                if (!HasProperty("width", parentNode))
                {
                    node = CreateProperty("width", DataType.Number, control["width"]);
                    parentNode.AppendChild(node);
                }
                if (!HasProperty("height", parentNode))
                {
                    node = CreateProperty("height", DataType.Number, control["height"]);
                    parentNode.AppendChild(node);
                }
            }
            else if (!string.IsNullOrEmpty(control.Property) && !HasProperty(control.Property, parentNode))
            {
                XmlNode node;
                // A multi-select value is split on commas into one Value element per item, so
                // "a,b" becomes two values. A null value falls through to the single-value branch.
                if (control.Name.Equals("MultiSelectComboBox") && control.Value != null)
                {
                    node = CreateProperty(control.Property, FPComponentBase.GetPropertyType(control), control.Value.Split(','));
                }
                else
                {
                    node = CreateProperty(control.Property, FPComponentBase.GetPropertyType(control), control.Value);
                }
                parentNode.AppendChild(node);
            }
        }

        /// <summary>
        /// Only direct children are checked, and groups count too because they also carry a name
        /// attribute. Every child is expected to have a name attribute.
        /// </summary>
        private bool HasProperty(string name, XmlNode parentNode)
        {
            foreach (XmlNode node in parentNode.ChildNodes)
            {
                if (node.Attributes["name"].Value.Equals(name))
                    return true;
            }
            return false;
        }

        #region Properties

        /// <summary>
        /// A flash xml node that represents settings for this effect.
        /// </summary>
        public XmlNode Xml
        {
            get { return _effectNode; }
        }

        /// <summary>
        /// Gets the effect associated to this object.
        /// </summary>
        public FenriVel.Domain.Framework.Model.Domain.Model.Effect Effect
        {
            get
            {
                return _effect;
            }
        }

        /// <summary>
        /// Gets the type of this effect.
        /// </summary>
        public EffectType Type
        {
            get
            {
                return _type;
            }
        }

        public FPEffect FBEffect
        {
            get
            {
                return _fbEffect;
            }
        }

        /// <summary>
        /// Gets the ID of this effect.
        /// </summary>
        public Guid ID
        {
            get { return _effect.ID; }
        }

        /// <summary>
        /// Gets the name of this effect.
        /// </summary>
        public string Name
        {
            get { return _effect.Name; }
        }

        /// <summary>
        /// Gets the label for this effect.
        /// </summary>
        public string Label
        {
            get { return _effect.Label; }
        }

        /// <summary>
        /// Gets whether or not this effect has a font.
        /// </summary>
        public bool HasFont
        {
            get { return _hasFont; }
        }

        /// <summary>
        /// Gets the icon for this effect.
        /// </summary>
        public Bitmap Icon
        {
            get { return _icon; }
        }

        public bool HasDuration
        {
            get { return _hasDuration; }
        }

        public bool HasAmount
        {
            get { return _hasAmount; }
        }

        public bool HasDirection
        {
            get { return _hasDirection; }
        }

        public Direction DirectionType
        {
            get { return _directionType; }
        }

        public bool HasShape
        {
            get { return _hasShape; }
        }

        public Dictionary<string, string> RequiredResources
        {
            get
            {
                return _requiredResources;
            }
        }

        public FPComponentControl[] Controls
        {
            get
            {
                return _controls;
            }
        }

        /// <summary>
        /// Only top-level controls are searched, and the first one whose Property matches is
        /// returned. Nested controls are not found here; null is returned when nothing matches.
        /// </summary>
        public FPComponentControl GetControl(string property)
        {
            foreach (FPComponentControl control in _controls)
            {
                if (property != null && property.Equals(control.Property))
                    return control;
            }
            return null;
        }

        /// <summary>
        /// Searches every top-level control and its descendants, returning the first match.
        /// </summary>
        public FPComponentControl GetControl(Guid id)
        {
            FPComponentControl temp;
            foreach (FPComponentControl control in _controls)
            {
                temp = GetControl(id, control);
                if (temp != null)
                    return temp;
            }
            return null;
        }

        /// <summary>
        /// Depth-first search: the control itself is checked first, then each child subtree in
        /// order.
        /// </summary>
        public FPComponentControl GetControl(Guid id, FPComponentControl control)
        {
            if (control.ID.Equals(id))
                return control;
            FPComponentControl temp;
            foreach (FPComponentControl child in control.Controls)
            {
                temp = GetControl(id, child);
                if (temp != null)
                    return temp;
            }
            return null;
        }
        #endregion

        #region Object Overrides
        /// <summary>
        /// Override.
        /// </summary>
        /// <returns>The label as a string.</returns>
        public override string ToString()
        {
            return this.Label;
        }

        /// <summary>
        /// Override.
        /// </summary>
        /// <param name="obj">The object to compare.</param>
        /// <returns>True if both objects are equal.</returns>
        public override bool Equals(object obj)
        {
            // Equality rests on ID alone, matching GetHashCode, so two wrappers of the same effect
            // are equal.
            if (obj is FPEffectBase)
                return this.ID.Equals(((FPEffectBase)obj).ID);
            return false;
        }

        /// <summary>
        /// Override.
        /// </summary>
        /// <returns>A hash code for this instance.</returns>
        public override int GetHashCode()
        {
            return this.ID.GetHashCode();
        }

        #region IComparable Members
        /// <summary>
        /// Compares the label of this object to the incoming object to
        /// determine name order.
        /// </summary>
        /// <param name="obj">The other object.</param>
        /// <returns>-1,0,1 if the incoming label is less, equal to or greater than this label</returns>
        public int CompareTo(object obj)
        {
            if (obj != null)
            {
                // The other object is compared by its ToString result, which for this type is its
                // label, so effects sort by label. A null argument gives -1.
                return this._effect.Label.CompareTo(obj.ToString());
            }
            return -1;
        }

        #endregion
        #endregion
    }
}
