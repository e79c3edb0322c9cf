/*
 * Builds, from a component's control-definition XML, a detached Component element and a set of
 * Format-tab editor controls laid out in two columns. The element holds default attribute values
 * and a tree of PropertyGroup and Property nodes. The constructor parses the definition once and
 * walks its top-level control nodes. Each one both emits properties through the recursive
 * CreateProperties and is sorted into the content, format or invisible lists. Invisible controls
 * are built only after the format list is fixed, because deciding whether one is needed scans that
 * list, and dotted paths from GetPath key the undoable set, the required-resource map and lookups
 * by path.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Collections.Generic;
using FenriVel.Domain.Framework.Model.Domain.Model;
using Belnotro.DesignCenter.View;
using Belnotro.Utils.Grafx;
using System.IO;

namespace Belnotro.DesignCenter.Model
{
    /// <summary>
    /// Wraps one Component; equality and hash code follow the component ID, so two instances built
    /// from the same component compare equal even though their generated group ids differ.
    /// </summary>
    public class FPComponentBase
    {
        /// <summary>
        /// Owner document for every node created here; _componentNode is created by it but never
        /// appended to it, so the element stays detached.
        /// </summary>
        private XmlDocument _xmlDoc;
        private XmlNode _componentNode;
        /// <summary>
        /// Paths, in the dotted form GetPath returns, of properties whose defining control is
        /// marked Undoable; read by IsUndoableProperty.
        /// </summary>
        private List<string> _undoableProperties = new List<string>();
        /// <summary>
        /// Maps a FileBrowser control's Path to its Filter entry for each required file property
        /// that has no default value; the first entry for a path wins.
        /// </summary>
        private Dictionary<string, string> _requiredResources = new Dictionary<string, string>();
        private Component _component;
        private FPComponent _fbComponent;

        /// <summary>
        /// Top-level controls only, one per child of the definition root; nested controls are
        /// reached through each control's Controls list.
        /// </summary>
        private FPComponentControl[] _controls;
        /// <summary>
        /// Top-level controls that have neither a content index nor a format index.
        /// </summary>
        private FPComponentControl[] _invisibleControls;
        private FPComponentControl[] _contentControls;
        private FPComponentControl[] _formatControls;
        /// <summary>
        /// Editor controls to data-bind: the format controls placed in the layout plus any built
        /// for invisible controls, which are added after the layout is made and so are bound but
        /// not placed in it.
        /// </summary>
        private List<FPControl> _formatFBControls = new List<FPControl>();
        /// <summary>
        /// Table layout holding the two columns of format editors.
        /// </summary>
        private Control _formatControl;
        private bool _hasAppearance;
        private bool _hasTiming;
        private bool _hasEffects;
        private bool _useTextEffects;
        private bool _hasFont;
        private bool _showKeyDriven;
        private System.Drawing.Bitmap _icon;
        /// <summary>
        /// Starts as an empty array so Images never returns null when no ImageSelector is present.
        /// </summary>
        private System.Drawing.Image[] _images = new System.Drawing.Image[0];

        /// <summary>
        /// Everything is computed here; the public members only expose the results. ControlXML must
        /// be well-formed and its root must carry Appearance, Timing and Effects attributes, whose
        /// values are read without a null check.
        /// </summary>
        public FPComponentBase(Component component)
        {
            _component = component;

            XmlDocument container = new XmlDocument();
            container.LoadXml(_component.ControlXML);
            XmlNode node = container.DocumentElement;
            // These three flags match only the exact lowercase "true"; UseTextEffects below is
            // compared case-insensitively and stays false when the attribute is absent.
            _hasAppearance = node.Attributes["Appearance"].Value.Equals("true");
            _hasTiming = node.Attributes["Timing"].Value.Equals("true");
            _hasEffects = node.Attributes["Effects"].Value.Equals("true");
            XmlAttribute attribute = node.Attributes["UseTextEffects"];
            if (attribute != null)
            {
                _useTextEffects = attribute.Value.Equals("true", StringComparison.CurrentCultureIgnoreCase);
            }

            _xmlDoc = new XmlDocument();
            _componentNode = _xmlDoc.CreateElement("Component");

            // id and baseID both start as the component's ID, groupID starts empty, and label is
            // added with no value.
            attribute = _xmlDoc.CreateAttribute("id");
            attribute.Value = _component.ID.ToString();
            _componentNode.Attributes.Append(attribute);

            attribute = _xmlDoc.CreateAttribute("baseID");
            attribute.Value = _component.ID.ToString();
            _componentNode.Attributes.Append(attribute);

            attribute = _xmlDoc.CreateAttribute("groupID");
            attribute.Value = string.Empty;
            _componentNode.Attributes.Append(attribute);

            attribute = _xmlDoc.CreateAttribute("version");
            attribute.Value = component.ComponentVersion.ToString();
            _componentNode.Attributes.Append(attribute);

            attribute = _xmlDoc.CreateAttribute("label");
            _componentNode.Attributes.Append(attribute);

            attribute = _xmlDoc.CreateAttribute("locked");
            attribute.Value = "0";
            _componentNode.Attributes.Append(attribute);

            attribute = _xmlDoc.CreateAttribute("collapsed");
            attribute.Value = "0";
            _componentNode.Attributes.Append(attribute);

            XmlAttribute textEffectAttribute;
            // Geometry defaults: x and y fall back to "0" and width and height to "100" when the
            // root lacks them, while rotation, alpha, z, scale, skew, flip and visibility get
            // fixed starting values.
            if (_hasAppearance == true)
            {
                textEffectAttribute = node.Attributes["x"];

                attribute = _xmlDoc.CreateAttribute("x");
                if (textEffectAttribute == null)
                {
                    attribute.Value = "0";
                }
                else
                {
                    attribute.Value = textEffectAttribute.Value;
                }
                _componentNode.Attributes.Append(attribute);

                attribute = _xmlDoc.CreateAttribute("y");
                textEffectAttribute = node.Attributes["y"];
                if (textEffectAttribute == null)
                {
                    attribute.Value = "0";
                }
                else
                {
                    attribute.Value = textEffectAttribute.Value;
                }
                _componentNode.Attributes.Append(attribute);

                attribute = _xmlDoc.CreateAttribute("width");
                textEffectAttribute = node.Attributes["width"];
                if (textEffectAttribute == null)
                {
                    attribute.Value = "100";
                }
                else
                {
                    attribute.Value = textEffectAttribute.Value;
                }
                _componentNode.Attributes.Append(attribute);

                attribute = _xmlDoc.CreateAttribute("height");
                textEffectAttribute = node.Attributes["height"];
                if (textEffectAttribute == null)
                {
                    attribute.Value = "100";
                }
                else
                {
                    attribute.Value = textEffectAttribute.Value;
                }
                _componentNode.Attributes.Append(attribute);

                attribute = _xmlDoc.CreateAttribute("rotation");
                attribute.Value = "0";
                _componentNode.Attributes.Append(attribute);

                attribute = _xmlDoc.CreateAttribute("alpha");
                attribute.Value = "1";
                _componentNode.Attributes.Append(attribute);

                attribute = _xmlDoc.CreateAttribute("z");
                attribute.Value = "-1";
                _componentNode.Attributes.Append(attribute);

                attribute = _xmlDoc.CreateAttribute("scaleX");
                attribute.Value = "1";
                _componentNode.Attributes.Append(attribute);

                attribute = _xmlDoc.CreateAttribute("scaleY");
                attribute.Value = "1";
                _componentNode.Attributes.Append(attribute);

                attribute = _xmlDoc.CreateAttribute("skewX");
                attribute.Value = "0";
                _componentNode.Attributes.Append(attribute);

                attribute = _xmlDoc.CreateAttribute("skewY");
                attribute.Value = "0";
                _componentNode.Attributes.Append(attribute);

                attribute = _xmlDoc.CreateAttribute("isFlipped");
                attribute.Value = "0";
                _componentNode.Attributes.Append(attribute);

                attribute = _xmlDoc.CreateAttribute("visible");
                attribute.Value = "1";
                _componentNode.Attributes.Append(attribute);

                // Animated becomes "1" only for a case-insensitive "true" on the root's Animated
                // attribute; an absent attribute or any other value gives "0".
                attribute = _xmlDoc.CreateAttribute("animated");
                textEffectAttribute = node.Attributes["Animated"];
                if (textEffectAttribute != null && textEffectAttribute.Value.Equals("true", StringComparison.CurrentCultureIgnoreCase))
                {
                    attribute.Value = "1";
                }
                else
                {
                    attribute.Value = "0";
                }
                _componentNode.Attributes.Append(attribute);
            }

            // Timing attributes start effect-driven with zero in and out times; whether key-driven
            // mode is offered is read from the root's KeyDriven attribute only here, so it stays
            // false for components without Timing.
            if (_hasTiming == true)
            {
                attribute = _xmlDoc.CreateAttribute("effectDriven");
                attribute.Value = "true";
                _componentNode.Attributes.Append(attribute);

                attribute = _xmlDoc.CreateAttribute("keyDriven");
                attribute.Value = "false";
                _componentNode.Attributes.Append(attribute);

                attribute = _xmlDoc.CreateAttribute("timeIn");
                attribute.Value = "0.00";
                _componentNode.Attributes.Append(attribute);

                attribute = _xmlDoc.CreateAttribute("timeOut");
                attribute.Value = "0.00";
                _componentNode.Attributes.Append(attribute);

                textEffectAttribute = node.Attributes["KeyDriven"];
                _showKeyDriven = textEffectAttribute != null && textEffectAttribute.Value.Equals("true", StringComparison.CurrentCultureIgnoreCase);
            }

            XmlNode effectNode;
            // The empty Effects element is appended before the property group, so it comes first
            // among the component element's children.
            if (_hasEffects == true)
            {
                effectNode = _xmlDoc.CreateElement("Effects");
                _componentNode.AppendChild(effectNode);
            }

            // One top-level group named after the component; every top-level control writes its
            // properties into it, and GetPath leaves this level out of every path.
            XmlNode groupNode = CreatePropertyGroup(_component.Name, _componentNode);

            List<FPComponentControl> allControls = new List<FPComponentControl>();
            List<FPComponentControl> invisibleControls = new List<FPComponentControl>();
            List<FPComponentControl> contentControls = new List<FPComponentControl>();
            List<FPComponentControl> formatControls = new List<FPComponentControl>();
            List<FPControl> col1Controls = new List<FPControl>();
            List<FPControl> col2Controls = new List<FPControl>();
            // Track the longest label per column so one label width can be applied to the whole
            // column.
            string longestLabel1 = string.Empty;
            string longestLabel2 = string.Empty;
            // Each child of the definition root becomes a top-level control. A control can land in
            // both the content and the format lists, and only one with no content index and no
            // format index is invisible. One with a format index whose editor cannot be built
            // lands in neither the format list nor the invisible list.
            foreach (XmlNode controlNode in node.ChildNodes)
            {
                FPComponentControl cmpControl = new FPComponentControl(controlNode);
                allControls.Add(cmpControl);
                // Properties are emitted for every control, whichever list it ends up in.
                CreateProperties(cmpControl, groupNode);

                if (cmpControl.ContentIndex > -1)
                {
                    contentControls.Add(cmpControl);
                }

                if (cmpControl.FormatIndex > -1)
                {
                    FPControl fbCtrl = ControlBuilder.BuildControl(cmpControl, ControlBuilder.Tab.Format);
                    if (fbCtrl != null)
                    {
                        #region Add images for ImageSelector control
                        // Loads each item's default resource into a new Bitmap copied inside the
                        // using block, so the kept image no longer depends on the source image or
                        // its stream, which GDI+ otherwise needs to stay open. Items without a
                        // default resource are skipped, so Images can be shorter than Items.
                        if (cmpControl.Name.Equals("ImageSelector"))
                        {
                            ImageSelector selector = fbCtrl as ImageSelector;
                            List<System.Drawing.Image> imageList = new List<System.Drawing.Image>();
                            foreach (object obj in selector.Items)
                            {
                                FBResource fbResource = _component.GetDefaultResource(obj.ToString());
                                if (fbResource != null)
                                {
                                    MemoryStream resourceStream = new MemoryStream(fbResource.Resource);
                                    System.Drawing.Image imageResource;
                                    using (System.Drawing.Image sourceImage = System.Drawing.Image.FromStream(resourceStream))
                                    {
                                        imageResource = new System.Drawing.Bitmap(sourceImage);
                                    }
                                    imageResource.Tag = fbResource.Name;
                                    imageList.Add(imageResource);
                                    resourceStream.Close();
                                }
                            }
                            // Each ImageSelector replaces _images, so with several of them the
                            // Images property holds the last one's list.
                            _images = imageList.ToArray();

                            selector.Images = _images;
                        }
                        #endregion

                        _formatFBControls.Add(fbCtrl);
                        formatControls.Add(cmpControl);
                        // Column index 0 goes to the first column; every other value goes to the
                        // second.
                        if (cmpControl.FormatColumnIndex == 0)
                        {
                            col1Controls.Add(fbCtrl);
                            // The candidate's GetLabelLength is compared with the character count
                            // of the current longest label; if it reports 12 while the current
                            // pick has 5 characters, the candidate becomes the label measured
                            // below.
                            if (fbCtrl.GetLabelLength() > longestLabel1.Length)
                                longestLabel1 = fbCtrl.Label;
                        }
                        else
                        {
                            col2Controls.Add(fbCtrl);
                            if (fbCtrl.GetLabelLength() > longestLabel2.Length)
                                longestLabel2 = fbCtrl.Label;
                        }
                    }
                }
                else if (cmpControl.ContentIndex < 0)
                {
                    invisibleControls.Add(cmpControl);
                }
            }

            // Measured with the design manager's font and applied to every editor in the column so
            // their inputs line up; an empty column measures the empty string.
            int w = DesignControl.Manager.GetStringWidth(longestLabel1, DesignControl.Manager.Font);
            foreach (FPControl ctrl in col1Controls)
            {
                ctrl.SetLabelWidth(w);
            }
            w = DesignControl.Manager.GetStringWidth(longestLabel2, DesignControl.Manager.Font);
            foreach (FPControl ctrl in col2Controls)
            {
                ctrl.SetLabelWidth(w);
            }
            _formatControl = ControlBuilder.CreateTableLayoutPanel(col1Controls, col2Controls, ControlBuilder.Tab.Format);

            // The arrays must be set before invisible controls are built, because
            // BuildInvisibleControl searches _formatControls and GetControl searches _controls.
            _controls = allControls.ToArray();
            _invisibleControls = invisibleControls.ToArray();
            _contentControls = contentControls.ToArray();
            _formatControls = formatControls.ToArray();
            foreach (FPComponentControl cmpControl in _invisibleControls)
            {
                BuildInvisibleControl(cmpControl);
            }

            // Binding runs after the invisible controls' editors were added to _formatFBControls,
            // so those are bound too.
            ControlBuilder.DataBind(_formatFBControls);

            // Created last, once every list this object exposes has been filled.
            _fbComponent = new FPComponent(this);


            // A component icon is decoded from its resource bytes; otherwise the built-in default
            // icon is used.
            if (_component.Icon != null)
            {
                _icon = ImageUtils.GetBitmap((_component.Icon as FBResource).Resource);
            }
            else
            {
                _icon = Properties.Resources.DefaultComponentIcon;
            }

        }

        /// <summary>
        /// Builds a Format-tab editor for an invisible control only when something depends on it,
        /// adding it to _formatFBControls for binding but not to the layout. It is needed when one
        /// of its own bindings points to a control that is hidden or on the Format tab, or when any
        /// format control, or a control nested in one, has a binding pointing back to it.
        /// </summary>
        private void BuildInvisibleControl(FPComponentControl control)
        {
            bool contentRequiresControl = false;
            foreach (PropertyBinding binding in control.PropertyBindings)
            {
                // binding.Control must parse as a GUID; bindings to ids not found anywhere in the
                // control tree are ignored.
                FPComponentControl bindingControl = GetControl(new Guid(binding.Control));
                if (bindingControl != null)
                {
                    if (bindingControl.Hidden == true || bindingControl.FormatIndex > -1)
                    {
                        contentRequiresControl = true;
                        break;//for
                    }
                }
            }

            if (contentRequiresControl == false)
            {
                // This second test runs only if the first found nothing, and stops at the first
                // format control that references this one.
                foreach (FPComponentControl formatControl in _formatControls)
                {
                    if (IsRequiredControl(control.ID, formatControl) == true)
                    {
                        contentRequiresControl = true;
                        break;//for
                    }
                }
            }

            if (contentRequiresControl == true)
            {
                FPControl fbControl = ControlBuilder.BuildControl(control, ControlBuilder.Tab.Format);
                if (fbControl != null)
                {
                    _formatFBControls.Add(fbControl);
                }
            }
        }

        /// <summary>
        /// Depth-first: checks the control's own bindings, then recurses into its children,
        /// returning true at the first binding whose GUID equals controlID and false when none
        /// does.
        /// </summary>
        private bool IsRequiredControl(Guid controlID, FPComponentControl contentControl)
        {
            foreach (PropertyBinding binding in contentControl.PropertyBindings)
            {
                if (controlID.Equals(new Guid(binding.Control)))
                {
                    return true;
                }
            }
            foreach (FPComponentControl control in contentControl.Controls)
            {
                if (IsRequiredControl(controlID, control) == true)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Appends the new group to parentNode before returning it, so callers only need to fill
        /// it. Each call draws a fresh GUID, so group ids differ between two builds of the same
        /// component.
        /// </summary>
        private XmlNode CreatePropertyGroup(string name, XmlNode parentNode)
        {
            XmlNode node = _xmlDoc.CreateElement("PropertyGroup");
            parentNode.AppendChild(node);

            XmlAttribute attribute = _xmlDoc.CreateAttribute("name");
            attribute.Value = name;
            node.Attributes.Append(attribute);

            attribute = _xmlDoc.CreateAttribute("id");
            attribute.Value = Guid.NewGuid().ToString();
            node.Attributes.Append(attribute);

            return node;
        }

        /// <summary>
        /// Writes one Value child per entry, each wrapped in CDATA so markup characters in the
        /// value are kept as text; values {"a","b"} give two Value elements. The node is returned
        /// unattached, and callers append it before calling GetPath.
        /// </summary>
        private XmlNode CreateProperty(string name, DataType type, string[] values)
        {
            XmlNode node = _xmlDoc.CreateElement("Property");

            XmlAttribute attribute = _xmlDoc.CreateAttribute("name");
            attribute.Value = name;
            node.Attributes.Append(attribute);

            attribute = _xmlDoc.CreateAttribute("type");
            attribute.Value = type.ToString();
            node.Attributes.Append(attribute);
            XmlNode nValue;
            foreach (string value in values)
            {
                nValue = _xmlDoc.CreateElement("Value");
                nValue.AppendChild(_xmlDoc.CreateCDataSection(value));
                node.AppendChild(nValue);
            }
            return node;
        }

        /// <summary>
        /// Single-value form, giving exactly one Value element.
        /// </summary>
        private XmlNode CreateProperty(string name, DataType type, string value)
        {
            return CreateProperty(name, type, new string[] { value });
        }

        /// <summary>
        /// Recursive XML builder that appends to parentNode the properties a control defines,
        /// creating nested PropertyGroup nodes for container controls and recursing into their
        /// children. A property already present in the target group by name is not added again, and
        /// paths of undoable ones are recorded. The branches are tried in order, so a
        /// CollectionControl without children or without a Property falls through to the later
        /// checks.
        /// </summary>
        private void CreateProperties(FPComponentControl control, XmlNode parentNode)
        {
            XmlNode nProperty;
            string path;
            if (control["Font"] == "true")
            {
                // Only a font control sitting directly in the component's top group sets HasFont;
                // its Font entry is then set to "false", an entry the static overload checks
                // before adding font properties.
                if (parentNode.ParentNode.Name.Equals("Component"))
                {
                    _hasFont = true;
                    control["Font"] = "false";
                }

                #region Font
                // Each font property is added only when the control supplies a non-empty value and
                // the group has none by that name, so the first font control in a group wins.
                if (control["FBFontFamily"].IsNotNullOrEmpty() && !HasProperty("FBFontFamily", parentNode))
                {
                    string font = control["FBFontFamily"];
                    // A family not listed in FileManager.Current.FlashFonts is replaced with a
                    // fixed fallback family.
                    if (!FileManager.Current.FlashFonts.Contains(font))
                    {
                        font = "Folio Medium";
                    }
                    nProperty = CreateProperty("FBFontFamily", DataType.Font, font);
                    parentNode.AppendChild(nProperty);
                    if (control.Undoable == true)
                        _undoableProperties.Add(GetPath(nProperty));
                }
                if (control["FBFontSize"].IsNotNullOrEmpty())
                {
                    if (!HasProperty("FBFontSize", parentNode))
                    {
                        nProperty = CreateProperty("FBFontSize", DataType.Number, control["FBFontSize"]);
                        parentNode.AppendChild(nProperty);
                        if (control.Undoable == true)
                            _undoableProperties.Add(GetPath(nProperty));
                    }
                }
                if (control["FBFontColor"].IsNotNullOrEmpty())
                {
                    if (!HasProperty("FBFontColor", parentNode))
                    {
                        nProperty = CreateProperty("FBFontColor", DataType.Color, control["FBFontColor"]);
                        parentNode.AppendChild(nProperty);
                        if (control.Undoable == true)
                            _undoableProperties.Add(GetPath(nProperty));
                    }
                }
                if (control["FBFontBold"].IsNotNullOrEmpty())
                {
                    if (!HasProperty("FBFontBold", parentNode))
                    {
                        nProperty = CreateProperty("FBFontBold", DataType.Boolean, control["FBFontBold"]);
                        parentNode.AppendChild(nProperty);
                        if (control.Undoable == true)
                            _undoableProperties.Add(GetPath(nProperty));
                    }
                }
                if (control["FBFontItalic"].IsNotNullOrEmpty())
                {
                    if (!HasProperty("FBFontItalic", parentNode))
                    {
                        nProperty = CreateProperty("FBFontItalic", DataType.Boolean, control["FBFontItalic"]);
                        parentNode.AppendChild(nProperty);
                        if (control.Undoable == true)
                            _undoableProperties.Add(GetPath(nProperty));
                    }
                }
                if (control["FBFontUnderline"].IsNotNullOrEmpty())
                {
                    if (!HasProperty("FBFontUnderline", parentNode))
                    {
                        nProperty = CreateProperty("FBFontUnderline", DataType.Boolean, control["FBFontUnderline"]);
                        parentNode.AppendChild(nProperty);
                        if (control.Undoable == true)
                            _undoableProperties.Add(GetPath(nProperty));
                    }
                }
                if (control["FBTextAlign"].IsNotNullOrEmpty())
                {
                    if (!HasProperty("FBTextAlign", parentNode))
                    {
                        nProperty = CreateProperty("FBTextAlign", DataType.Default, control["FBTextAlign"]);
                        parentNode.AppendChild(nProperty);
                        if (control.Undoable == true)
                            _undoableProperties.Add(GetPath(nProperty));
                    }
                }
                #endregion
            }

            #region Required resources
            // A FileBrowser counts as a required resource when it has a property, no default value
            // and a Required entry of "true" in any case; its Filter is stored against its Path.
            if (control.Name.Equals("FileBrowser") && control.Property.IsNotNullOrEmpty() && control.Value.IsNullOrEmpty() && "true".Equals(control["Required"], StringComparison.CurrentCultureIgnoreCase))
            {
                if (!_requiredResources.ContainsKey(control.Path))
                {
                    _requiredResources.Add(control.Path, control["Filter"]);
                }
            }
            #endregion
            XmlNode ctrlGroup;
            if (control.Name.Equals("CollectionControl") && control.Controls.Count > 0 && control.Property.IsNotNullOrEmpty())
            {
                // MinOccurs must be present and numeric, since int.Parse throws otherwise; that
                // many sibling groups, all named after the collection's Property, are pre-created,
                // and zero creates none.
                int minOccurs = int.Parse(control["MinOccurs"]);
                // When the item template is a Group, its children are expanded into each item
                // group; otherwise the first child is a single property repeated once per item.
                if (control.Controls[0].Name.Equals("Group"))
                {
                    for (int i = 0; i < minOccurs; i++)
                    {
                        ctrlGroup = CreatePropertyGroup(control.Property, parentNode);
                        foreach (FPComponentControl subControl in control.Controls[0].Controls)
                        {
                            CreateProperties(subControl, ctrlGroup);
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < minOccurs; i++)
                    {
                        ctrlGroup = CreatePropertyGroup(control.Property, parentNode);
                        nProperty = CreateProperty(control.Controls[0].Property, GetPropertyType(control.Controls[0]), control.Controls[0].Value);
                        ctrlGroup.AppendChild(nProperty);

                        // Every item group has the same name, so each copy yields the same path:
                        // with MinOccurs 3 and a template property Url under a collection Links in
                        // the top group, all three give "Links.Url", and the Contains check keeps
                        // a single entry.
                        path = GetPath(nProperty);
                        if (control.Controls[0].Undoable == true && !_undoableProperties.Contains(path))
                            _undoableProperties.Add(path);

                        #region Required resources
                        // Same required-resource rule as above, applied to the template; the path
                        // check keeps one entry however many items are created.
                        if (control.Controls[0].Name.Equals("FileBrowser") && control.Controls[0].Property.IsNotNullOrEmpty() && control.Controls[0].Value.IsNullOrEmpty() && "true".Equals(control.Controls[0]["Required"], StringComparison.CurrentCultureIgnoreCase))
                        {
                            if (!_requiredResources.ContainsKey(control.Controls[0].Path))
                            {
                                _requiredResources.Add(control.Controls[0].Path, control.Controls[0]["Filter"]);
                            }
                        }
                        #endregion
                    }
                }
            }
            else if (control.Name.Equals("Group"))
            {
                XmlNode adjustedParentNode;
                // A Group without a Property adds no level, and its children write straight into
                // the current group.
                if (control.Property.IsNullOrEmpty())
                {
                    adjustedParentNode = parentNode;
                }
                else
                {
                    adjustedParentNode = CreatePropertyGroup(control.Property, parentNode);
                }
                foreach (FPComponentControl subControl in control.Controls)
                {
                    CreateProperties(subControl, adjustedParentNode);
                }
            }
            else if (control.Name.Equals("TabControl"))
            {
                // Two levels of groups: one for the tab control and one per tab, named by each
                // tab's Property, with each tab's children filling its own group.
                XmlNode tabControlGroup = CreatePropertyGroup(control.Property, parentNode);
                foreach (FPComponentControl subControl in control.Controls)
                {
                    XmlNode tabGroup = CreatePropertyGroup(subControl.Property, tabControlGroup);
                    foreach (FPComponentControl ctrl in subControl.Controls)
                    {
                        CreateProperties(ctrl, tabGroup);
                    }
                }
            }
            else if (control.Name.Equals("TreeView"))
            {
                // Only an empty group is created; no properties are written for the tree here.
                CreatePropertyGroup(control.Property, parentNode);
            }
            else if (control.Name.Equals("ButtonStateDialog"))
            {
                // Same two-level layout as TabControl, with one group per tab of the dialog.
                XmlNode buttonStateDialog = CreatePropertyGroup(control.Property, parentNode);
                foreach (FPComponentControl tab in control.Controls)
                {
                    XmlNode tabNode = CreatePropertyGroup(tab.Property, buttonStateDialog);
                    foreach (FPComponentControl ctrl in tab.Controls)
                    {
                        CreateProperties(ctrl, tabNode);
                    }
                }
            }
            else if (control.Name.Equals("ChartEditor"))
            {
                // Chart data set and chart settings start empty and are always recorded as
                // undoable; neither is checked against an existing property of the same name.
                XmlNode cmpProperty = CreateProperty("FPDataSetID", DataType.DataSet, string.Empty);
                parentNode.AppendChild(cmpProperty);
                _undoableProperties.Add(GetPath(cmpProperty));

                cmpProperty = CreateProperty("FPChartProperties", DataType.Default, string.Empty);
                parentNode.AppendChild(cmpProperty);
                _undoableProperties.Add(GetPath(cmpProperty));
            }
            else if (control.Name.Equals("SizeAndPosition"))
            {
                // The four geometry values come from the control's own x, y, width and height
                // entries, each skipped when the group already has it.
                if (!HasProperty("x", parentNode))
                {
                    nProperty = CreateProperty("x", DataType.Number, control["x"]);
                    parentNode.AppendChild(nProperty);
                    if (control.Undoable == true)
                        _undoableProperties.Add(GetPath(nProperty));
                }
                if (!HasProperty("y", parentNode))
                {
                    nProperty = CreateProperty("y", DataType.Number, control["y"]);
                    parentNode.AppendChild(nProperty);
                    if (control.Undoable == true)
                        _undoableProperties.Add(GetPath(nProperty));
                }
                if (!HasProperty("width", parentNode))
                {
                    nProperty = CreateProperty("width", DataType.Number, control["width"]);
                    parentNode.AppendChild(nProperty);
                    if (control.Undoable == true)
                        _undoableProperties.Add(GetPath(nProperty));
                }
                if (!HasProperty("height", parentNode))
                {
                    nProperty = CreateProperty("height", DataType.Number, control["height"]);
                    parentNode.AppendChild(nProperty);
                    if (control.Undoable == true)
                        _undoableProperties.Add(GetPath(nProperty));
                }
            }
            else if (control.Property.IsNotNullOrEmpty())
            {
                // HasProperty also matches child groups, so a property is skipped when a group of
                // the same name exists here.
                if (!HasProperty(control.Property, parentNode))
                {
                    XmlNode cmpProperty;
                    // List controls store a comma-separated default as several values, so
                    // "red,green" becomes two Value elements; a null Value goes through the
                    // single-value overload instead.
                    if (control.Name.Equals("ComboBox") || control.Name.Equals("ListBox"))
                    {
                        if (control.Value != null)
                            cmpProperty = CreateProperty(control.Property, GetPropertyType(control), control.Value.Split(','));
                        else
                            cmpProperty = CreateProperty(control.Property, GetPropertyType(control), control.Value);
                    }
                    else
                    {
                        cmpProperty = CreateProperty(control.Property, GetPropertyType(control), control.Value);
                    }
                    parentNode.AppendChild(cmpProperty);

                    path = GetPath(cmpProperty);
                    if (control.Undoable == true && !_undoableProperties.Contains(path))
                        _undoableProperties.Add(path);
                }
            }
        }

        /// <summary>
        /// Builds the same kind of tree into PropertyGroup objects rather than XML and returns the
        /// group the control's children went into, or parent when it made none. It handles Group,
        /// SizeAndPosition, CollectionControl and plain properties. A CollectionControl gets one
        /// group built from its first child only, with no MinOccurs copies. Font properties go to
        /// parent whenever the control's Font entry is "true", with no check for empty values.
        /// </summary>
        internal static PropertyGroup CreateProperties(FPComponentControl control, PropertyGroup parent)
        {
            PropertyGroup group = parent;
            // A Group with a Property nests a new group; one without writes its children into
            // parent, and group stays equal to parent.
            if(control.Name.Equals("Group"))
            {
                if(control.Property.IsNotNullOrEmpty())
                {
                    group = new PropertyGroup(parent.Component, control.Property, Guid.NewGuid());
                    parent.AddGroup(group);
                }
                foreach(FPComponentControl subControl in control.Controls)
                {
                    CreateProperties(subControl, group);
                }
            }
            else if(control.Name.Equals("SizeAndPosition"))
            {
                if(parent.GetProperty("x") == null)
                {
                    parent.AddProperty("x", control["x"], control.Undoable, DataType.Number);
                }
                if(parent.GetProperty("y") == null)
                {
                    parent.AddProperty("y", control["y"], control.Undoable, DataType.Number);
                }
                if(parent.GetProperty("width") == null)
                {
                    parent.AddProperty("width", control["width"], control.Undoable, DataType.Number);
                }
                if(parent.GetProperty("height") == null)
                {
                    parent.AddProperty("height", control["height"], control.Undoable, DataType.Number);
                }
            }
            else if(control.Property.IsNotNullOrEmpty())
            {
                if(control.Name.Equals("CollectionControl"))
                {
                    if(control.Controls.Count > 0)
                    {
                        group = new PropertyGroup(parent.Component, control.Property, Guid.NewGuid());
                        parent.AddGroup(group);
                        CreateProperties(control.Controls[0], group);
                    }
                }
                else if(parent.GetProperty(control.Property) == null)
                {
                    parent.AddProperty(control.Property, control.Value, control.Undoable, GetPropertyType(control));
                }
            }
            if(control["Font"] == "true")
            {
                #region Font
                if (parent.GetProperty("FBFontFamily") == null)
                {
                    parent.AddProperty("FBFontFamily", control["FBFontFamily"], control.Undoable, DataType.Font);
                }
                if (parent.GetProperty("FBFontSize") == null)
                {
                    parent.AddProperty("FBFontSize", control["FBFontSize"], control.Undoable, DataType.Number);
                }
                if (parent.GetProperty("FBFontColor") == null)
                {
                    parent.AddProperty("FBFontColor", control["FBFontColor"], control.Undoable, DataType.Color);
                }
                if (parent.GetProperty("FBFontBold") == null)
                {
                    parent.AddProperty("FBFontBold", control["FBFontBold"], control.Undoable, DataType.Boolean);
                }
                if (parent.GetProperty("FBFontItalic") == null)
                {
                    parent.AddProperty("FBFontItalic", control["FBFontItalic"], control.Undoable, DataType.Boolean);
                }
                if (parent.GetProperty("FBFontUnderline") == null)
                {
                    parent.AddProperty("FBFontUnderline", control["FBFontUnderline"], control.Undoable, DataType.Boolean);
                }
                if (parent.GetProperty("FBTextAlign") == null)
                {
                    // FBTextAlign is added without a DataType argument, unlike the other font
                    // properties.
                    parent.AddProperty("FBTextAlign", control["FBTextAlign"], control.Undoable);
                }
                #endregion
            }

            return group;
        }

        /// <summary>
        /// Builds a dotted path from the property's name upward through enclosing groups, stopping
        /// before any group whose parent is not a PropertyGroup, which leaves out the component's
        /// top group. For Component &gt; Comp &gt; Style &gt; Color, the walk adds "Style." and
        /// stops at Comp, giving "Style.Color". A property directly in the top group yields only
        /// its name, and a node not yet attached also yields only its own name.
        /// </summary>
        internal static string GetPath(XmlNode xmlNode)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder(xmlNode.Attributes["name"].Value);
            xmlNode = xmlNode.ParentNode;
            while (xmlNode != null && xmlNode.Name.Equals("PropertyGroup") && xmlNode.ParentNode != null && xmlNode.ParentNode.Name.Equals("PropertyGroup"))
            {
                sb.Insert(0, xmlNode.Attributes["name"].Value + ".");
                xmlNode = xmlNode.ParentNode;
            }
            return sb.ToString();
        }

        /// <summary>
        /// Compares against top-level controls only; a null or empty path, or one no top-level
        /// control has, returns null.
        /// </summary>
        internal FPComponentControl GetControlByPath(string path)
        {
            if (path.IsNotNullOrEmpty())
            {
                foreach (FPComponentControl control in _controls)
                {
                    if (path.Equals(control.Path))
                    {
                        return control;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Compares the name attribute of every child of parentNode, whether Property or
        /// PropertyGroup, so each child must carry a name attribute.
        /// </summary>
        private bool HasProperty(string name, XmlNode parentNode)
        {
            foreach (XmlNode property in parentNode.ChildNodes)
            {
                if (property.Attributes["name"].Value.Equals(name))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Expects a path in GetPath's dotted form, relative to the top group.
        /// </summary>
        internal bool IsUndoableProperty(string path)
        {
            return _undoableProperties.Contains(path);
        }

        /// <summary>
        /// Falls back to DataType.Default when no top-level control has that path.
        /// </summary>
        internal DataType GetPropertyTypeByPath(string path)
        {
            FPComponentControl control = GetControlByPath(path);
            if (control != null)
            {
                return GetPropertyType(control);
            }
            return DataType.Default;
        }

        /// <summary>
        /// A control bound to FBFontFamily is a Font property whatever its control type; otherwise
        /// the type follows the control name, and unlisted names such as ComboBox and ListBox map
        /// to Default.
        /// </summary>
        internal static DataType GetPropertyType(FPComponentControl control)
        {
            if ("FBFontFamily".Equals(control.Property))
            {
                return DataType.Font;
            }
            switch (control.Name)
            {
                case "TextBox":
                    return DataType.Text;
                case "FileBrowser":
                    return DataType.File;
                case "NumericUpDown":
                case "TrackBar":
                    return DataType.Number;
                case "CheckBox":
                    return DataType.Boolean;
                case "ColorPicker":
                    return DataType.Color;
                case "VariableControl":
                    return DataType.Variable;
                case "Direction":
                    return DataType.Direction;
                default:
                    return DataType.Default;
            }
        }

        /// <summary>
        /// The detached Component element with its attributes, Effects element and property tree;
        /// it belongs to _xmlDoc.
        /// </summary>
        public XmlNode Xml
        {
            get { return _componentNode; }
        }

        public Component Component
        {
            get { return _component; }
        }

        public FPComponent FBComponent
        {
            get { return _fbComponent; }
        }

        public Guid ID
        {
            get { return _component.ID; }
        }

        public string Name
        {
            get { return _component.Name; }
        }

        public string Label
        {
            get { return _component.Label; }
        }

        public Control FormatControl
        {
            get { return _formatControl; }
        }

        public bool HasAppearance
        {
            get { return _hasAppearance; }
        }

        public bool HasTiming
        {
            get { return _hasTiming; }
        }

        public bool HasEffects
        {
            get { return _hasEffects; }
        }

        public bool UseTextEffects
        {
            get { return _useTextEffects; }
        }

        public bool HasFont
        {
            get { return _hasFont; }
        }

        public bool ShowKeyDriven
        {
            get { return _showKeyDriven; }
        }

        public System.Drawing.Bitmap Icon
        {
            get { return _icon; }
        }

        /// <summary>
        /// Returns the live dictionary, so callers see and make changes on the same instance.
        /// </summary>
        public Dictionary<string, string> RequiredResources
        {
            get { return _requiredResources; }
        }

        /// <summary>
        /// These arrays are returned directly, not copied.
        /// </summary>
        public FPComponentControl[] Controls
        {
            get { return _controls; }
        }

        public FPComponentControl[] InvisibleControls
        {
            get { return _invisibleControls; }
        }

        public FPComponentControl[] ContentControls
        {
            get { return _contentControls; }
        }

        public FPComponentControl[] FormatControls
        {
            get { return _formatControls; }
        }

        /// <summary>
        /// Live list, including the editors built for invisible controls, which are not part of
        /// FormatControl.
        /// </summary>
        public List<Belnotro.DesignCenter.View.FPControl> FormatFBControls
        {
            get { return _formatFBControls; }
        }

        public System.Drawing.Image[] Images
        {
            get { return _images; }
        }

        /// <summary>
        /// Matches the Property name exactly, and a null name returns null.
        /// </summary>
        public FPComponentControl GetControl(string property)
        {
            foreach (FPComponentControl control in _controls)
            {
                // Only top-level controls are searched.
                if (property != null && property.Equals(control.Property))
                {
                    return control;
                }
            }

            return null;
        }

        /// <summary>
        /// Pre-order depth-first search across all top-level controls and their nested Controls,
        /// where the first match wins.
        /// </summary>
        public FPComponentControl GetControl(Guid id)
        {
            foreach (FPComponentControl control in _controls)
            {
                FPComponentControl ctrl = GetControl(id, control);
                if (ctrl != null)
                    return ctrl;
            }
            return null;
        }

        /// <summary>
        /// Checks the control itself before its descendants, so a match higher in the tree is
        /// returned first.
        /// </summary>
        public FPComponentControl GetControl(Guid id, FPComponentControl control)
        {
            if (control.ID.Equals(id))
            {
                return control;
            }
            else
            {
                foreach (FPComponentControl ctrl in control.Controls)
                {
                    FPComponentControl ctrlFind = GetControl(id, ctrl);
                    if (ctrlFind != null)
                        return ctrlFind;
                }
            }

            return null;
        }
        #region Object override methods

        /// <summary>
        /// Uses the component's label as the display text.
        /// </summary>
        public override string ToString()
        {
            return Label;
        }

        /// <summary>
        /// Identity is the component ID, so any FPComponentBase with the same ID is equal and
        /// objects of other types are not.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is FPComponentBase)
            {
                return this.ID.Equals(((FPComponentBase)obj).ID);
            }
            return false;
        }

        /// <summary>
        /// Matches Equals, so equal instances hash alike in dictionaries and sets.
        /// </summary>
        public override int GetHashCode()
        {
            return ID.GetHashCode();
        }
        #endregion
    }
}
