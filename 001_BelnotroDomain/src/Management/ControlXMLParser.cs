/*
 * Converts stored control-definition XML for components. UpgradeComponent rewrites markup older
 * than 2.x in place and then stamps the current version. GetComponentXml builds a new Component
 * element from that markup. It reads the root control element's tab flags to decide which layout,
 * timing and Effects parts to emit, then creates one top-level PropertyGroup and passes each child
 * of the root to CreateProperties. CreateProperties recurses over the control tree, turning
 * group-like controls into nested PropertyGroup elements through CreatePropertyGroup and leaf
 * controls into Property elements through the CreateProperty overloads, whose type comes from
 * GetPropertyType.
 */
#define CODE_ANALYSIS
using System;
using System.Xml.XPath;
using FenriVel.Domain.Framework.Model.Domain.Model;
using System.Diagnostics.CodeAnalysis;
using System.CodeDom.Compiler;

namespace Belnotro.Domain.Management {

    /// <summary>
    /// ControlXMLParser.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "XML")]
    public static class ControlXMLParser {

        /// <summary>
        /// Upgrades a component to match the current version of the system.
        /// </summary>
        /// <param name="component">The component.</param>
        public static void UpgradeComponent(Component component) {
            // Only markup stored under a major version below 2 is rewritten. Every component,
            // whatever its previous version, leaves this method stamped with
            // DomainConstants.CurrentComponentVersion by the last line.
            if(component.ComponentVersion.Major < 2) {
                //Upgrade from 1.x to 2.x
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                doc.LoadXml(component.ControlXML);
                System.Xml.XmlAttribute attribute;
                System.Xml.XmlAttribute newAttribute;
                // Each legacy attribute is renamed by inserting a copy under the new name just
                // before it and removing the old one, so the attribute order is kept. For example,
                // <Control Type="TextBox" RoundValue="1"/> becomes <Control Name="TextBox"
                // Wrap="1"/>. MinOccurs and MaxOccurs are dropped without a replacement.
                foreach(System.Xml.XmlNode node in doc.GetElementsByTagName("Control")) {
                    attribute = node.Attributes["Type"];
                    if(attribute != null) {
                        newAttribute = doc.CreateAttribute("Name");
                        newAttribute.Value = attribute.Value;
                        node.Attributes.InsertBefore(newAttribute, attribute);
                        node.Attributes.Remove(attribute);
                    }
                    attribute = node.Attributes["RoundValue"];
                    if(attribute != null) {
                        newAttribute = doc.CreateAttribute("Wrap");
                        newAttribute.Value = attribute.Value;
                        node.Attributes.InsertBefore(newAttribute, attribute);
                        node.Attributes.Remove(attribute);
                    }
                    attribute = node.Attributes["TrueValue"];
                    if(attribute != null) {
                        newAttribute = doc.CreateAttribute("Compare1");
                        newAttribute.Value = attribute.Value;
                        node.Attributes.InsertBefore(newAttribute, attribute);
                        node.Attributes.Remove(attribute);
                    }
                    attribute = node.Attributes["IsTrue"];
                    if(attribute != null) {
                        newAttribute = doc.CreateAttribute("Compare2");
                        newAttribute.Value = attribute.Value;
                        node.Attributes.InsertBefore(newAttribute, attribute);
                        node.Attributes.Remove(attribute);
                    }
                    attribute = node.Attributes["MinOccurs"];
                    if(attribute != null) {
                        node.Attributes.Remove(attribute);
                    }
                    attribute = node.Attributes["MaxOccurs"];
                    if(attribute != null) {
                        node.Attributes.Remove(attribute);
                    }
                }

                // Property elements reference the renamed settings by value, so the same three
                // renames are applied to the values of both their Name and Property attributes;
                // any other value is left as it is.
                foreach(System.Xml.XmlNode node in doc.GetElementsByTagName("Property")) {
                    attribute = node.Attributes["Name"];
                    if(attribute.Value.Equals("RoundValue")) {
                        attribute.Value = "Wrap";
                    }
                    else if(attribute.Value.Equals("TrueValue")) {
                        attribute.Value = "Compare1";
                    }
                    else if(attribute.Value.Equals("IsTrue")) {
                        attribute.Value = "Compare2";
                    }
                    attribute = node.Attributes["Property"];
                    if(attribute.Value.Equals("RoundValue")) {
                        attribute.Value = "Wrap";
                    }
                    else if(attribute.Value.Equals("TrueValue")) {
                        attribute.Value = "Compare1";
                    }
                    else if(attribute.Value.Equals("IsTrue")) {
                        attribute.Value = "Compare2";
                    }
                }
                // The edited document is serialized back, so the upgraded markup replaces the
                // stored string on the component.
                component.ControlXML = doc.OuterXml;
                component.ComponentVersion = new Version(2, 0, 0, 0);
            }
            component.ComponentVersion = DomainConstants.CurrentComponentVersion;
        }

        /// <summary>
        /// Upgrades an effect to match the current version of the system.
        /// </summary>
        /// <param name="component">The effect.</param>
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "component")]
        public static void UpgradeEffect(Effect component) {
        }

        /// <summary>
        /// Gets the xml for the specified component.
        /// </summary>
        /// <param name="component">The component.</param>
        /// <returns>The resulting XML.</returns>
        public static System.Xml.XmlNode GetComponentXml(Component component) {

            System.Xml.XmlDocument controlDoc = new System.Xml.XmlDocument();
            controlDoc.LoadXml(component.ControlXML);
            System.Xml.XmlNode controlNode = controlDoc.DocumentElement;
            // The root element must carry Appearance, Timing and Effects attributes, because each
            // is read without a null check. Each flag is true only for the text "true" in any
            // letter case, so "TRUE" counts and "1" does not.
            bool hasAppearanceTab = "true".Equals(controlNode.Attributes["Appearance"].Value, StringComparison.CurrentCultureIgnoreCase);
            bool hasTimingTab = "true".Equals(controlNode.Attributes["Timing"].Value, StringComparison.CurrentCultureIgnoreCase);
            bool hasEffectTab = "true".Equals(controlNode.Attributes["Effects"].Value, StringComparison.CurrentCultureIgnoreCase);
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            // The new element is created by a fresh document but never appended to it; a caller
            // placing the returned node into another document has to import it first.
            System.Xml.XmlNode node = doc.CreateElement("Component");
            System.Xml.XmlAttribute attribute = doc.CreateAttribute("id");
            // A new Guid is generated on every call, so two exports of the same component get
            // different ids; baseID carries the component's own ID instead.
            attribute.Value = Guid.NewGuid().ToString();
            node.Attributes.Append(attribute);
            attribute = doc.CreateAttribute("baseID");
            attribute.Value = component.ID.ToString();
            node.Attributes.Append(attribute);
            attribute = doc.CreateAttribute("version");
            attribute.Value = component.ComponentVersion.ToString();
            node.Attributes.Append(attribute);
            // label is added with no value, so it serializes as an empty attribute.
            attribute = doc.CreateAttribute("label");
            node.Attributes.Append(attribute);
            attribute = doc.CreateAttribute("locked");
            attribute.Value = "0";
            node.Attributes.Append(attribute);
            attribute = doc.CreateAttribute("collapsed");
            attribute.Value = "0";
            node.Attributes.Append(attribute);

            //Check if the component has an appearance tab. X, Y, Width, Height, Rotation, Alpha, RelZ & IsFlipped are all based on it, if not these values should be native Component values
            if(hasAppearanceTab) {
                // Layout values fall back to defaults when the source attribute is missing or
                // empty: x and y become "0" and width and height become "100". For example, with x
                // absent and width="" the output gets x="0" and width="100".
                string value = GetAttributeValue(controlNode, "x");
                attribute = doc.CreateAttribute("x");
                if(string.IsNullOrEmpty(value)) {
                    attribute.Value = "0";
                }
                else {
                    attribute.Value = value;
                }
                node.Attributes.Append(attribute);

                attribute = doc.CreateAttribute("y");
                value = GetAttributeValue(controlNode, "y");
                if(string.IsNullOrEmpty(value)) {
                    attribute.Value = "0";
                }
                else {
                    attribute.Value = value;
                }
                node.Attributes.Append(attribute);

                attribute = doc.CreateAttribute("width");
                value = GetAttributeValue(controlNode, "width");
                if(string.IsNullOrEmpty(value)) {
                    attribute.Value = "100";
                }
                else {
                    attribute.Value = value;
                }
                node.Attributes.Append(attribute);

                attribute = doc.CreateAttribute("height");
                value = GetAttributeValue(controlNode, "height");
                if(string.IsNullOrEmpty(value)) {
                    attribute.Value = "100";
                }
                else {
                    attribute.Value = value;
                }
                node.Attributes.Append(attribute);

                // The remaining transform and visibility attributes take fixed values and are not
                // read from the control markup.
                attribute = doc.CreateAttribute("rotation");
                attribute.Value = "0";
                node.Attributes.Append(attribute);

                attribute = doc.CreateAttribute("alpha");
                attribute.Value = "1";
                node.Attributes.Append(attribute);

                attribute = doc.CreateAttribute("z");
                attribute.Value = "-1";
                node.Attributes.Append(attribute);

                attribute = doc.CreateAttribute("scaleX");
                attribute.Value = "1";
                node.Attributes.Append(attribute);

                attribute = doc.CreateAttribute("scaleY");
                attribute.Value = "1";
                node.Attributes.Append(attribute);

                attribute = doc.CreateAttribute("skewX");
                attribute.Value = "0";
                node.Attributes.Append(attribute);

                attribute = doc.CreateAttribute("skewY");
                attribute.Value = "0";
                node.Attributes.Append(attribute);

                attribute = doc.CreateAttribute("isFlipped");
                attribute.Value = "0";
                node.Attributes.Append(attribute);

                attribute = doc.CreateAttribute("visible");
                attribute.Value = "1";
                node.Attributes.Append(attribute);

                // Only an Animated value of "true" in any letter case yields "1"; a missing or
                // other value yields "0".
                attribute = doc.CreateAttribute("animated");
                value = GetAttributeValue(controlNode, "Animated");
                if("true".Equals(value, StringComparison.CurrentCultureIgnoreCase)) {
                    attribute.Value = "1";
                }
                else {
                    attribute.Value = "0";
                }
                node.Attributes.Append(attribute);
            }

            //Timing attributes
            if(hasTimingTab) {
                // Timing output is fixed: effectDriven uses the literal "true", unlike the "0"/"1"
                // flags above, and both times start at "0.00".
                attribute = doc.CreateAttribute("effectDriven");
                attribute.Value = "true";
                node.Attributes.Append(attribute);

                attribute = doc.CreateAttribute("timeIn");
                attribute.Value = "0.00";
                node.Attributes.Append(attribute);

                attribute = doc.CreateAttribute("timeOut");
                attribute.Value = "0.00";
                node.Attributes.Append(attribute);
            }

            //Add effects list
            System.Xml.XmlNode effects;
            // The Effects element is appended empty and before the PropertyGroup, so when present
            // it is the first child of Component.
            if(hasEffectTab) {
                effects = doc.CreateElement("Effects");
                node.AppendChild(effects);
            }

            //Add Properties
            //Note: It's important that it's additive, e.g <Mosaic /><Bounce /> and not <Mosaic><Bounce /></Mosaic> then there needs to be an ELSE on the second line "Bounce" so that it takes the ConfigProperty as it should
            System.Xml.XmlNode propertyGroup = CreatePropertyGroup(node, component.Name);
            // The top-level group's own generated id is replaced by the component's id, so the two
            // match; nested groups keep their own fresh Guids.
            propertyGroup.Attributes["id"].Value = node.Attributes["id"].Value;

            // Every child of the root control element, typically one per tab, is written into the
            // same top-level group, so properties from different tabs end up side by side.
            foreach(System.Xml.XmlNode tabNode in controlNode.ChildNodes) {
                CreateProperties(propertyGroup, tabNode);
            }
            return node;
        }

        /// <summary>
        /// Creates a property group xml node.
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
        /// <param name="name">The name.</param>
        /// <returns>The newly created node.</returns>
        private static System.Xml.XmlNode CreatePropertyGroup(System.Xml.XmlNode parentNode, string name) {

            // The group is appended to the parent before its attributes are set; its name is the
            // given text and its id is a new Guid.
            System.Xml.XmlNode result = parentNode.OwnerDocument.CreateElement("PropertyGroup");
            parentNode.AppendChild(result);

            System.Xml.XmlAttribute attribute = parentNode.OwnerDocument.CreateAttribute("name");
            attribute.Value = name;
            result.Attributes.Append(attribute);

            attribute = parentNode.OwnerDocument.CreateAttribute("id");
            attribute.Value = Guid.NewGuid().ToString();
            result.Attributes.Append(attribute);
            return result;
        }

        /// <summary>
        /// Creates a property node.
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
        /// <param name="name">The name.</param>
        /// <param name="type">The type.</param>
        /// <param name="values">The values.</param>
        /// <returns>The mewly created node.</returns>
        private static System.Xml.XmlNode CreateProperty(System.Xml.XmlNode parentNode, string name, string type, string[] values) {
            // A null parent or a null or empty name makes this return null without adding
            // anything, so a control without a Property attribute produces no output.
            if(parentNode != null && !string.IsNullOrEmpty(name)) {
                //Check for an existing property and keep that instead of adding a new one
                System.Xml.XmlNode result = GetProperty(parentNode, name);
                // A new Property element is built only when GetProperty finds nothing; otherwise
                // no element is added and the found node is returned.
                if(result == null) {
                    result = parentNode.OwnerDocument.CreateElement("Property");
                    System.Xml.XmlAttribute attribute = parentNode.OwnerDocument.CreateAttribute("name");
                    attribute.Value = name;
                    result.Attributes.Append(attribute);
                    attribute = parentNode.OwnerDocument.CreateAttribute("type");
                    attribute.Value = type;
                    result.Attributes.Append(attribute);
                    // Each value becomes its own Value child wrapped in a CDATA section, so text
                    // with markup characters is written without escaping.
                    foreach(string value in values) {
                        System.Xml.XmlNode valueNode = parentNode.OwnerDocument.CreateElement("Value");
                        valueNode.AppendChild(parentNode.OwnerDocument.CreateCDataSection(value));
                        result.AppendChild(valueNode);
                    }
                    parentNode.AppendChild(result);
                }
                return result;
            }
            return null;
        }

        /// <summary>
        /// Creates a property node with default type.
        /// </summary>
        /// <param name="parentNode">The parentNode.</param>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        private static System.Xml.XmlNode CreateProperty(System.Xml.XmlNode parentNode, string name, string value) {
            // Uses the type "Default" and routes through the single-value overload.
            return CreateProperty(parentNode, name, "Default", value);
        }

        /// <summary>
        /// Creates a property node.
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
        /// <param name="name">The name.</param>
        /// <param name="type">The type.</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        private static System.Xml.XmlNode CreateProperty(System.Xml.XmlNode parentNode, string name, string type, string value) {
            // Wraps the one value in a single-element array, so the result has exactly one Value
            // child.
            return CreateProperty(parentNode, name, type, new string[] { value });
        }

        /// <summary>
        /// Gets the property node.
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        private static System.Xml.XmlNode GetProperty(System.Xml.XmlNode parentNode, string name) {
            // Looks at the name attribute of each direct child of the group, which here are
            // Property and PropertyGroup elements; the comparison is ordinal and case-sensitive.
            foreach(System.Xml.XmlNode node in parentNode.ChildNodes) {
                if(node.Attributes["name"].Value.Equals(name)) {
                    return parentNode;
                }
            }
            return null;
        }

        /// <summary>
        /// Gets the attribute value.
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        private static string GetAttributeValue(System.Xml.XmlNode parentNode, string name) {
            // Returns null when the attribute is absent, which differs from a present but empty
            // attribute; most callers treat both the same through IsNullOrEmpty.
            System.Xml.XmlAttribute attribute = parentNode.Attributes[name];
            if(attribute != null) {
                return attribute.Value;
            }
            return null;
        }

        /// <summary>
        /// Creates the properties.
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
        /// <param name="control">The control.</param>
        private static void CreateProperties(System.Xml.XmlNode parentNode, System.Xml.XmlNode control) {
            //Font differentiation: These three are special and need three hardcoded property lines (FBFontFamily, FBFontSize and FBFont<Style>); if Font is present - make sure it's in the format <Property name="FBFont">
            if("true".Equals(GetAttributeValue(control, "Font"))) {
                //Sub controls: Make sure font is not set if in a group control
                if(parentNode.ParentNode.Name.Equals("Component")) {
                    // This changes the parsed source control document, which GetComponentXml
                    // creates locally, not the stored ControlXML string; it applies when the
                    // group's parent element is Component.
                    control.Attributes["Font"].Value = "false";
                }

                // Font settings are written only when Font is exactly "true" (case-sensitive,
                // unlike the tab flags), and each one only when its source attribute is non-empty.
                if(!string.IsNullOrEmpty(GetAttributeValue(control, "FBFontFamily"))) {
                    string fontName = GetAttributeValue(control, "FBFontFamily");
                    //Detect Flash fonts
                    if(string.IsNullOrEmpty(fontName) || !FileManager.Current.FlashFonts.Contains(fontName)) {
                        // A family that is not in FileManager.Current.FlashFonts is replaced by
                        // the fixed fallback name before it is written.
                        fontName = "Folio Medium";
                    }
                    CreateProperty(parentNode, "FBFontFamily", "Font", fontName);
                }

                if(!string.IsNullOrEmpty(GetAttributeValue(control, "FBFontSize"))) {
                    CreateProperty(parentNode, "FBFontSize", "Number", GetAttributeValue(control, "FBFontSize"));
                }
                if(!string.IsNullOrEmpty(GetAttributeValue(control, "FBFontColor"))) {
                    CreateProperty(parentNode, "FBFontColor", "Color", GetAttributeValue(control, "FBFontColor"));
                }
                if(!string.IsNullOrEmpty(GetAttributeValue(control, "FBFontBold"))) {
                    CreateProperty(parentNode, "FBFontBold", "Boolean", GetAttributeValue(control, "FBFontBold"));
                }
                if(!string.IsNullOrEmpty(GetAttributeValue(control, "FBFontItalic"))) {
                    CreateProperty(parentNode, "FBFontItalic", "Boolean", GetAttributeValue(control, "FBFontItalic"));
                }
                if(!string.IsNullOrEmpty(GetAttributeValue(control, "FBFontUnderline"))) {
                    CreateProperty(parentNode, "FBFontUnderline", "Boolean", GetAttributeValue(control, "FBFontUnderline"));
                }
                if(!string.IsNullOrEmpty(GetAttributeValue(control, "FBTextAlign"))) {
                    // Text alignment is the one font-related setting written with the "Default"
                    // type.
                    CreateProperty(parentNode, "FBTextAlign", GetAttributeValue(control, "FBTextAlign"));
                }
            }

            //Collection
            //Note: A limited collection (e.g max/minOccurs="1") is a USER INTERFACE feature, the exported configuration should reflect minOccurs or the fewest possible occurencies
            if("CollectionControl".Equals(GetAttributeValue(control, "Value")) && control["Controls"].ChildNodes.Count > 0 && !string.IsNullOrEmpty(GetAttributeValue(control, "Property"))) {
                // MinOccurs must be present and be an integer, or int.Parse throws. It sets how
                // many copies are written, since the export keeps the fewest occurrences; "0"
                // writes no groups at all.
                int minOccurs = int.Parse(GetAttributeValue(control, "MinOccurs"));
                // With a Group template, each copy is a PropertyGroup named by the collection's
                // Property and filled from the template's child controls. For example,
                // MinOccurs="2" and Property="Items" yields two Items groups.
                if(control["Controls"].FirstChild.Name.Equals("Group")) {
                    for(int i = 0; i < minOccurs; i++) {
                        System.Xml.XmlNode newNode = CreatePropertyGroup(parentNode, GetAttributeValue(control, "Property"));
                        foreach(System.Xml.XmlNode childControl in control["Controls"].FirstChild.ChildNodes) {
                            CreateProperties(newNode, childControl);
                        }
                    }
                }
                else {
                    // Without a Group template, each copy holds a single property named by the
                    // first template control's Property, with that control's Value as its value.
                    for(int i = 0; i < minOccurs; i++) {
                        System.Xml.XmlNode newNode = CreatePropertyGroup(parentNode, GetAttributeValue(control, "Property"));
                        CreateProperty(newNode, GetAttributeValue(control["Controls"].FirstChild, "Property"), GetAttributeValue(control["Controls"].ChildNodes[0], "Value"));
                    }
                }
            }

            //Group
            //Note: The group NAME should never be included! The group name is a UserInterface identifier only! Whats important is if the Group has a Property property or not: if it has a Property - that should be the Group Property NAME of the xml
            else if("Group".Equals(GetAttributeValue(control, "Value"))) {
                System.Xml.XmlNode newNode;
                // A group without a Property attribute adds no level: its children are written
                // straight into the current group. With one, they go into a new group of that
                // name.
                if(string.IsNullOrEmpty(GetAttributeValue(control, "Property"))) {
                    newNode = parentNode;
                }
                else {
                    newNode = CreatePropertyGroup(parentNode, GetAttributeValue(control, "Property"));
                }
                foreach(System.Xml.XmlNode childControl in control["Controls"].ChildNodes) {
                    CreateProperties(newNode, childControl);
                }
            }
            //TabControl
            else if("TabControl".Equals(GetAttributeValue(control, "Value"))) {
                // Tab controls give two levels: one group named by the control's Property, then
                // one group per tab named by that tab's Property, holding that tab's controls.
                System.Xml.XmlNode newNode = CreatePropertyGroup(parentNode, GetAttributeValue(control, "Property"));
                foreach(System.Xml.XmlNode tabControl in control["Controls"].ChildNodes) {
                    System.Xml.XmlNode tabNode = CreatePropertyGroup(newNode, GetAttributeValue(tabControl, "Property"));
                    foreach(System.Xml.XmlNode childControl in tabControl["Controls"].ChildNodes) {
                        CreateProperties(tabNode, childControl);
                    }
                }
            }
            //TreeView
            else if("TreeView".Equals(GetAttributeValue(control, "Value"))) {
                // Only an empty group is created; the tree view's own child controls are not
                // visited.
                System.Xml.XmlNode newNode = CreatePropertyGroup(parentNode, GetAttributeValue(control, "Property"));
            }
            //ButtonStateDialog
            else if("ButtonStateDialog".Equals(GetAttributeValue(control, "Value"))) {
                // Handled the same way as TabControl: one group per state, each filled from that
                // state's controls.
                System.Xml.XmlNode newNode = CreatePropertyGroup(parentNode, GetAttributeValue(control, "Property"));
                foreach(System.Xml.XmlNode tabControl in control["Controls"].ChildNodes) {
                    System.Xml.XmlNode tabNode = CreatePropertyGroup(newNode, GetAttributeValue(tabControl, "Property"));
                    foreach(System.Xml.XmlNode childControl in tabControl["Controls"].ChildNodes) {
                        CreateProperties(tabNode, childControl);
                    }
                }
            }
            //ChartEditor
            else if("ChartEditor".Equals(GetAttributeValue(control, "Value"))) {
                // Chart editors always contribute these two fixed properties with empty values,
                // the second of type "Default".
                CreateProperty(parentNode, "FPDataSetID", "DataSet", string.Empty);
                CreateProperty(parentNode, "FPChartProperties", string.Empty);
            }
            //SizeAndPosition
            else if("SizeAndPosition".Equals(GetAttributeValue(control, "Value"))) {
                // Each coordinate becomes a Number property read from the control's own attribute
                // of the same name.
                CreateProperty(parentNode, "x", "Number", GetAttributeValue(control, "x"));
                CreateProperty(parentNode, "y", "Number", GetAttributeValue(control, "y"));
                CreateProperty(parentNode, "width", "Number", GetAttributeValue(control, "width"));
                CreateProperty(parentNode, "height", "Number", GetAttributeValue(control, "height"));
            }
            //Multi selection combobox
            else if("ComboBox".Equals(control.Name) && "true".Equals(GetAttributeValue(control, "MultiSelection"))) {
                string value = GetAttributeValue(control, "Value");
                if(value == null) {
                    value = string.Empty;
                }
                // The comma-separated selection becomes one Value child per item, with empty items
                // dropped: "a,,b" gives two values, "a" and "b", and a missing value gives none.
                CreateProperty(parentNode, GetAttributeValue(control, "Property"), GetPropertyType(control.Name), value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
            }
            //Standard
            else {
                // Any other control is written as a single property named by its Property
                // attribute, typed from its element name, with its Value attribute as the value.
                CreateProperty(parentNode, GetAttributeValue(control, "Property"), GetPropertyType(control.Name), GetAttributeValue(control, "Value"));
            }
        }

        /// <summary>
        /// Gets the type of the property.
        /// </summary>
        /// <param name="controlName">Name of the control.</param>
        /// <returns></returns>
        private static string GetPropertyType(string controlName) {
            // The match is case-sensitive; NumericUpDown and TrackBar both map to Number, and any
            // unlisted control name maps to "Default".
            switch(controlName) {
                case "TextBox":
                    return "Text";
                case "FileBrowser":
                    return "File";
                case "NumericUpDown":
                case "TrackBar":
                    return "Number";
                case "CheckBox":
                    return "Boolean";
                case "ColorPicker":
                    return "Color";
                case "VariableControl":
                    return "Variable";
                case "Direction":
                    return "Direction";
                default:
                    return "Default";
            }
        }
    }
}
