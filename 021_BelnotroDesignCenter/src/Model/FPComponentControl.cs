/*
 * Builds a tree of control descriptions from XML. The constructor copies every attribute of a
 * control node into a dictionary and reads typed settings from it. It recurses into each child of
 * a "Controls" element, setting that child's parent link, and turns each child of a
 * "PropertyBinding" element into a PropertyBinding. The parent links let Path join the Property
 * values of a node and its ancestors into a dotted path, which GetChildControlByPath walks back
 * down through GetChildControl. The FPControl views that show a node are attached afterwards
 * through its settable properties.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using Belnotro.DesignCenter.View;

namespace Belnotro.DesignCenter.Model {
    /// <summary>
    /// Equality and hash code depend only on the ID, so two nodes with the same ID compare equal
    /// even if their other attributes differ.
    /// </summary>
    public class FPComponentControl {
        private Dictionary<string, string> _attributes;
        private Guid _id;
        private string _property;
        private string _name;
        private string _label;
        private string _value;
        /// <summary>
        /// -1 means the attribute was absent; when both this and _formatIndex stay negative, the
        /// node counts as Hidden.
        /// </summary>
        private int _contentIndex = -1;
        private int _formatIndex = -1;
        /// <summary>
        /// The column indices stay 0 when their attributes are absent, unlike the two indices
        /// above.
        /// </summary>
        private int _contentColumnIndex;
        private int _formatColumnIndex;
        private bool _visible = true;
        private bool _enabled = true;
        private PropertyBinding[] _propertyBindings;
        private FPControl _formatInvisibleControl;
        private FPControl _contentInvisibleControl;
        private FPControl _contentControl;
        private FPControl _formatControl;
        private FPComponentControl _parentControl;
        private List<FPComponentControl> _controls = new List<FPComponentControl>();
        private bool _undoable;

        public FPComponentControl(XmlNode controlXmlNode) {
            _attributes = new Dictionary<string, string>();
            foreach (XmlAttribute attribute in controlXmlNode.Attributes) {
                _attributes.Add(attribute.Name, attribute.Value);
            }
            // The ID attribute must be present and in a form the Guid constructor accepts; a
            // missing attribute yields null from the indexer, which that constructor rejects with
            // an exception.
            _id = new Guid(this["ID"]);
            _property = this["Property"];
            // Name falls back to the Type attribute, so a node with Type "Group" and no Name is
            // treated as a group by GetChildControl.
            if (!string.IsNullOrEmpty(this["Name"])) {
                _name = this["Name"];
            }
            else {
                _name = this["Type"];
            }
            _label = this["Label"];
            _value = this["Value"];
            string tmp = this["ContentIndex"];
            if (!string.IsNullOrEmpty(tmp)) {
                // int.Parse throws on a non-numeric attribute instead of keeping the -1 default.
                _contentIndex = int.Parse(tmp);
            }
            tmp = this["FormatIndex"];
            if (!string.IsNullOrEmpty(tmp)) {
                _formatIndex = int.Parse(tmp);
            }
            tmp = this["ContentColumnIndex"];
            if (!string.IsNullOrEmpty(tmp)) {
                _contentColumnIndex = int.Parse(tmp);
            }
            tmp = this["FormatColumnIndex"];
            if (!string.IsNullOrEmpty(tmp)) {
                _formatColumnIndex = int.Parse(tmp);
            }
            tmp = this["Visible"];
            if (!string.IsNullOrEmpty(tmp)) {
                // Any value other than "false" in any case keeps the control visible; for example
                // "no" or "0" gives true.
                _visible = !"false".Equals(tmp, StringComparison.CurrentCultureIgnoreCase);
            }
            tmp = this["Enabled"];
            if (!string.IsNullOrEmpty(tmp)) {
                _enabled = !"false".Equals(tmp, StringComparison.CurrentCultureIgnoreCase);
            }
            tmp = this["Undoable"];
            if (!string.IsNullOrEmpty(tmp)) {
                // This is the reverse of Visible and Enabled: only "true" in any case makes the
                // control undoable.
                _undoable = "true".Equals(tmp, StringComparison.CurrentCultureIgnoreCase);
            }
            else {
                // Hidden reads _contentIndex and _formatIndex, so this must stay after they are
                // parsed; without an Undoable attribute, a node with neither index is not
                // undoable.
                _undoable = !Hidden;
            }
            List<PropertyBinding> propertyBindings = new List<PropertyBinding>();
            foreach (XmlNode node in controlXmlNode) {
                if (node.Name.Equals("Controls")) {
                    FPComponentControl componentFpModel;
                    foreach (XmlNode controlNode in node.ChildNodes) {
                        // Each child is built completely before its parent link is set, so
                        // ParentControl, and therefore the parent part of Path, is still null
                        // while the child's own constructor runs.
                        componentFpModel = new FPComponentControl(controlNode);
                        componentFpModel.ParentControl = this;
                        _controls.Add(componentFpModel);
                    }
                }
                else if (node.Name.Equals("PropertyBinding")) {
                    PropertyBinding propertyBinding;
                    XmlAttribute attribute;
                    foreach (XmlNode propertyNode in node.ChildNodes) {
                        // Attributes missing from a binding element leave the PropertyBinding's
                        // own defaults in place.
                        propertyBinding = new PropertyBinding();
                        attribute = propertyNode.Attributes["Name"];
                        if (attribute != null) {
                            propertyBinding.Name = attribute.Value;
                        }
                        attribute = propertyNode.Attributes["Control"];
                        if (attribute != null) {
                            propertyBinding.Control = attribute.Value;
                        }
                        attribute = propertyNode.Attributes["Property"];
                        if (attribute != null) {
                            propertyBinding.Property = attribute.Value;
                        }
                        attribute = propertyNode.Attributes["InitialBinding"];
                        if (attribute != null) {
                            propertyBinding.InitialBinding = "true".Equals(attribute.Value, StringComparison.CurrentCultureIgnoreCase);
                        }
                        attribute = propertyNode.Attributes["Broadcast"];
                        if (attribute != null) {
                            // Broadcast is on unless the attribute says "false", while
                            // InitialBinding above is on only for "true".
                            propertyBinding.Broadcast = !"false".Equals(attribute.Value, StringComparison.CurrentCultureIgnoreCase);
                        }
                        propertyBindings.Add(propertyBinding);
                    }
                }
            }
            // Bindings are gathered from every "PropertyBinding" element and frozen into one
            // array; with no such element the array is empty, not null.
            _propertyBindings = propertyBindings.ToArray();
        }

        /// <summary>
        /// Prefixes the Property of each ancestor that has one and skips ancestors that have none.
        /// For example, "Top" under a group with no Property under "Margin" gives "Margin.Top".
        /// Returns null when this node has no Property, whatever its parents have.
        /// </summary>
        internal string Path {
            get {
                if (!string.IsNullOrEmpty(_property)) {
                    StringBuilder buffer = new StringBuilder(_property);
                    FPComponentControl parent = _parentControl;
                    while (parent != null) {
                        if (!string.IsNullOrEmpty(parent._property)) {
                            buffer.Insert(0, parent._property + ".");
                        }
                        parent = parent._parentControl;
                    }
                    return buffer.ToString();
                }
                return null;
            }
        }

        /// <summary>
        /// Returns the child control associated with the specified property
        /// </summary>
        /// <param name="property"></param>
        public FPComponentControl GetChildControl(string property) {
            // Direct children are searched first. Only if none matches does the search descend
            // into children named "Group" that have no Property of their own, so a property inside
            // a group is found as if it were a direct child. A null property never matches
            // directly.
            FPComponentControl control;
            foreach (FPComponentControl controlModel in _controls) {
                if (property != null && property.Equals(controlModel.Property)) {
                    return controlModel;
                }
            }
            foreach (FPComponentControl controlModel in _controls) {
                if ("Group".Equals(controlModel.Name) && string.IsNullOrEmpty(controlModel.Property)) {
                    control = controlModel.GetChildControl(property);
                    if (control != null) {
                        return control;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Depth-first: the first child is checked and then its whole subtree before the next child
        /// is looked at, so the first match in document order wins.
        /// </summary>
        public FPComponentControl GetChildControlByName(string name) {
            FPComponentControl child;
            foreach (FPComponentControl controlModel in _controls) {
                if (controlModel.Name.Equals(name)) {
                    return controlModel;
                }
                child = controlModel.GetChildControlByName(name);
                if (child != null) {
                    return child;
                }
            }
            return null;
        }

        /// <summary>
        /// Removes as many leading characters as this node's Path has, then walks each dotted
        /// segment with GetChildControl. For example, with Path "Page" and the argument
        /// "Page.Margin.Top", ".Margin.Top" splits into "Margin" and "Top"; Margin is found under
        /// this node and Top under Margin.
        /// </summary>
        public FPComponentControl GetChildControlByPath(string path) {
            if (!string.IsNullOrEmpty(path)) {
                string rootPath = Path;
                if (!string.IsNullOrEmpty(rootPath)) {
                    path = path.Substring(rootPath.Length);
                }
                string[] properties = path.Split(new[] {
                    '.'
                }, StringSplitOptions.RemoveEmptyEntries);
                FPComponentControl control = this;
                // Every segment except the last is walked here; once a step returns null, control
                // stays null and the remaining segments are skipped.
                for (int i = 0; i < properties.Length - 1; i++) {
                    if (control != null) {
                        control = control.GetChildControl(properties[i]);
                    }
                }
                if (control != null && properties.Length > 0) {
                    return control.GetChildControl(properties[properties.Length - 1]);
                }
            }
            return null;
        }

        /// <summary>
        /// The getter scans the attribute dictionary and returns null for a missing key. The setter
        /// adds or replaces the entry, but fields already parsed in the constructor, such as
        /// Visible or Name, keep their values.
        /// </summary>
        public string this[string attribute] {
            get {
                foreach (KeyValuePair<string, string> pair in _attributes) {
                    if (pair.Key.Equals(attribute)) {
                        return pair.Value;
                    }
                }
                return null;
            }
            set {
                _attributes[attribute] = value;
            }
        }

        public Guid ID {
            get { return _id; }
        }

        public string Property {
            get { return _property; }
        }

        public string Name {
            get { return _name; }
        }

        public string Label {
            get { return _label; }
        }

        public string Value {
            get { return _value; }
        }

        public int ContentIndex {
            get { return _contentIndex; }
        }

        public int FormatIndex {
            get { return _formatIndex; }
        }

        public int ContentColumnIndex {
            get { return _contentColumnIndex; }
        }

        public int FormatColumnIndex {
            get { return _formatColumnIndex; }
        }

        public bool Visible {
            get { return _visible; }
        }

        public bool Enabled {
            get { return _enabled; }
        }

        public PropertyBinding[] PropertyBindings {
            get { return _propertyBindings; }
        }

        /// <summary>
        /// Returns the first binding whose Name equals the argument, or null when none does.
        /// </summary>
        public PropertyBinding GetPropertyBinding(string property) {
            foreach (PropertyBinding propertyBinding in _propertyBindings) {
                if (propertyBinding.Name.Equals(property)) {
                    return propertyBinding;
                }
            }
            return null;
        }

        public FPControl FormatInvisibleControl {
            get { return _formatInvisibleControl; }
            set { _formatInvisibleControl = value; }
        }

        public FPControl ContentInvisibleControl {
            get { return _contentInvisibleControl; }
            set { _contentInvisibleControl = value; }
        }

        public FPControl ContentControl {
            get { return _contentControl; }
            set { _contentControl = value; }
        }

        public FPControl FormatControl {
            get { return _formatControl; }
            set { _formatControl = value; }
        }

        public FPComponentControl ParentControl {
            get { return _parentControl; }
            set { _parentControl = value; }
        }

        public List<FPComponentControl> Controls {
            get { return _controls; }
        }

        /// <summary>
        /// True only when the node has neither a content index nor a format index.
        /// </summary>
        public bool Hidden {
            get { return _contentIndex < 0 && _formatIndex < 0; }
        }

        public bool Undoable {
            get { return _undoable; }
        }

        public override string ToString() {
            return _property;
        }

        /// <summary>
        /// Compares by ID alone, matching GetHashCode, so nodes can be used as dictionary keys or
        /// looked up in lists by ID.
        /// </summary>
        public override bool Equals(object obj) {
            FPComponentControl fp = obj as FPComponentControl;
            return fp != null && _id.Equals(fp._id);
        }

        public override int GetHashCode() {
            return _id.GetHashCode();
        }
    }
}
