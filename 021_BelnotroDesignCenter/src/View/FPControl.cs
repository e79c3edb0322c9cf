/*
 * Base control for the designer's property editors. It binds to one named property across one or
 * more model components, shows their shared value as text, and writes edits back through the
 * design manager's undo commands. A second channel links controls to each other: OnPropertyChanged
 * looks up the listeners registered with AddPropertyListener under a property name and calls each
 * listener's SetData, while DataBind pushes a control's current value to its listeners. The
 * IsSelfUpdating flag keeps a model change that the control is writing itself from being read
 * back. PausedBinding makes SetData ignore incoming values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Belnotro.DesignCenter.Model;
using Belnotro.Domain.Generic;

namespace Belnotro.DesignCenter.View
{
    public class FPControl : UserControl
    {
        #region Constructors

        public FPControl() {
            InitializeComponent();
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        }

        #endregion

        #region Members

        /// <summary>
        /// Equals compares this Guid, which is made new for each instance, so a control is equal
        /// only to itself.
        /// </summary>
        private readonly Guid _id = Guid.NewGuid();
        private string _text;
        private bool _broadcast = true;
        /// <summary>
        /// Maps a source property name such as "Visible" to the (listener control, listener
        /// property) pairs that OnPropertyChanged calls SetData on.
        /// </summary>
        private Dictionary<string, List<GenericItem<FPControl, string>>> _propertyListeners = new Dictionary<string, List<GenericItem<FPControl, string>>>();
        /// <summary>
        /// True while the control writes its value into the bound properties or reloads from them.
        /// While it is set, property_ValueChanged ignores change events, and the three-argument
        /// OnValueChanged skips both the write and the undo grouping.
        /// </summary>
        private bool _isSelfUpdating;
        
        private bool _pausedBinding;
        
        private ContentControl _contentControl;
        private FPComponentControl _tagComponentControl;
        
        private ControlBuilder.Tab _tab;
        
        /// <summary>
        /// The model properties this control edits: one entry for each PropertyGroup passed to
        /// AddProperties that holds the bound property.
        /// </summary>
        protected List<Property> m_Properties = new List<Property>();
        protected List<FPControl> _children = new List<FPControl>();
        private string _label = string.Empty;

        #endregion

        #region Properties

        public Guid ID { get { return _id; } }

        /// <summary>
        /// The window's caption is the Text, which stays null until a value is bound; Mono (X11) makes
        /// no window for a null caption, so it is given as empty.
        /// </summary>
        protected override CreateParams CreateParams {
            get {
                CreateParams cp = base.CreateParams;
                cp.Caption = cp.Caption ?? string.Empty;
                return cp;
            }
        }

        /// <summary>
        /// Setting Text stores the value and, unless the control is self-updating, writes it into
        /// every bound property as one undoable step before listeners are notified.
        /// </summary>
        public override string Text {
            get { return _text; }
            set {
                _text = value;
                OnValueChanged(Property, _text, m_Properties);
            }
        }

        protected bool IsSelfUpdating {
            get { return _isSelfUpdating; }
            set { _isSelfUpdating = value; }
        }

        protected bool Broadcast {
            get { return _broadcast; }
            set { _broadcast = value; }
        }

        internal bool PausedBinding {
            get { return _pausedBinding; }
            // The flag is copied down the whole tree, since each child passes it on to its own
            // children.
            set {
                _pausedBinding = value;
                foreach (var child in _children)
                    child.PausedBinding = _pausedBinding;
            }
        }

        virtual public ContentControl ContentControl {
            get { return _contentControl; }
            set { _contentControl = value; }
        }

        virtual public FPComponentControl ComponentControl {
            get { return _tagComponentControl; }
            set { _tagComponentControl = value; }
        }

        virtual public String Property {
            // Null when no component control is attached. This name selects the property that is
            // read from each PropertyGroup.
            get { return _tagComponentControl != null ? _tagComponentControl.Property : null; }
        }

        public ControlBuilder.Tab Tab {
            get { return _tab; }
            set { _tab = value; }
        }

        virtual internal List<FPControl> Children { get { return _children; } }

        #endregion

        #region PropertyFunctions

        /// <summary>
        /// Unhooks from every bound property before dropping them, so later model changes no longer
        /// reach property_ValueChanged. _text keeps its last value.
        /// </summary>
        virtual public void Reset() {
            foreach (Property property in m_Properties)
                property.ValueChanged -= property_ValueChanged;

            m_Properties.Clear();
        }

        virtual public void SetProperties(PropertyGroup group) {
            // Replaces the bound set instead of extending it.
            Reset();
            AddProperties(group);
        }

        virtual public void AddProperties(PropertyGroup group) {
            // A group without the property is skipped. _text is assigned directly, so adding
            // properties raises no ValueChanged and writes nothing back. ComponentControl must
            // already be set.
            Property property = group.GetProperty(ComponentControl.Property);
            if (property != null) {
                property.ValueChanged += property_ValueChanged;
                m_Properties.Add(property);
                _text = GetCommonValue(m_Properties);
            }
        }

        virtual internal List<Property> GetProperties() {
            return m_Properties;
        }
        
        virtual internal bool Paste(String[] files) {
            return false;
        }

        virtual internal bool IsPasteAllowed(String[] files) {
            return false;
        }
        #endregion

        #region Event Handlers

        private void property_ValueChanged(object sender, EventArgs e) {
            // Reloads the shared value and notifies through the two-argument OnValueChanged, which
            // does not write to the model.
            if (!IsSelfUpdating) {
                _text = GetCommonValue(m_Properties);
                OnValueChanged(Property, _text);
            }

        }

        #endregion

        #region SaveRestoreFunctions

        /// <summary>
        /// Sends this control's current value for one of the four names handled here to its
        /// listeners. It returns false for any other name so a subclass can handle it. Broadcast
        /// takes the binding's flag for the call and is set back to true afterwards.
        /// </summary>
        virtual public bool DataBind(String property) {
            SetBroadcast(property);
            bool wasSwitch = true;
            switch (property) {
                case "Value":
                    OnPropertyChanged(property, Text);
                    break;
                case "Visible":
                    OnPropertyChanged(property, Visible);
                    break;
                case "Enabled":
                    OnPropertyChanged(property, Enabled);
                    break;
                case "Label":
                    OnPropertyChanged(property, Label);
                    break;
                default:
                    wasSwitch = false;
                    break;
            }
            Broadcast = true;
            return wasSwitch;
        }

        /// <summary>
        /// Receiving end of a binding: another control's OnPropertyChanged calls it with the
        /// listener property name. It returns false while binding is paused or when the name is not
        /// handled.
        /// </summary>
        virtual public bool SetData(FPControl sender, string property, object value) {
            if (PausedBinding)
                return false;

            SetBroadcast(property);

            switch (property) {
                case "Value":
                    Text = value != null ? value.ToString() : String.Empty;
                    break;
                case "OnValueChanged":
                    OnValueChanged(Property, Text);
                    break;
                case "Visible":
                    // Only the text "false", in any case, hides the control: "False" hides, while
                    // "0" or null shows. _hidden keeps the requested state for Hidden.
                    _hidden = value != null && "false".Equals(value.ToString(), StringComparison.CurrentCultureIgnoreCase);
                    Visible = !_hidden;
                    break;
                case "Enabled":
                    // Same rule as Visible: only "false" disables, and null enables.
                    Enabled = value == null || !"false".Equals(value.ToString(), StringComparison.CurrentCultureIgnoreCase);
                    break;
                case "Label":
                    Label = value != null ? value.ToString() : String.Empty;
                    break;
                default:
                    // Broadcast is restored before returning, so a binding that turned it off does
                    // not stay off past this call.
                    _broadcast = true;
                    return false;
            }
            Broadcast = true;
            return true;
        }

        #endregion

        #region Helper Functions

        /// <summary>
        /// Takes the broadcast flag from the component control's binding for this property. With no
        /// component control or no binding, the current flag stays.
        /// </summary>
        protected void SetBroadcast(String property) {
            if (ComponentControl != null) {
                var pb = ComponentControl.GetPropertyBinding(property);
                if (pb != null)
                    Broadcast = pb.Broadcast;
            }
        }

        /// <summary>
        /// Returns the value shared by all properties, or empty when any value differs or the list
        /// is empty: "5","5" gives "5", and "5","6" gives "". The comparison is ordinal and
        /// case-sensitive.
        /// </summary>
        protected static string GetCommonValue(List<Property> properties) {
            string val = string.Empty;

            if (properties.Count > 0) {
                val = properties[0].Value;
                for (int i = 1; i < properties.Count; i++) {
                    if (!val.Equals(properties[i].Value))
                        return String.Empty;
                }
            }
            return val;
        }

        /// <summary>
        /// Returns a copy of the first property's values when every value of each later property is
        /// among them; otherwise it returns null, and it also returns null for an empty list. Only
        /// that direction is checked: first {"a","b"} with second {"a"} gives {"a","b"}, while
        /// second {"c"} gives null.
        /// </summary>
        protected static List<string> GetCommonValues(List<Property> properties) {
            List<String> vals = null;

            if (properties.Count > 0) {
                vals = new List<string>(properties[0].Values);
                for (int i = 1; i < properties.Count; i++) {
                    foreach (String func in properties[i].Values)
                        if (!vals.Contains(func))
                            return null;
                }
            }

            return vals;
        }

        /// <summary>
        /// Same rule as the Property overload, applied to attribute values.
        /// </summary>
        protected static string GetCommonValue(List<FPAttribute> attributes) {
            string val = string.Empty;

            if (attributes.Count > 0) {
                val = attributes[0].Value;
                for (int i = 1; i < attributes.Count; i++) {
                    if (!val.Equals(attributes[i].Value))
                        return String.Empty;
                }
            }
            return val;
        }

        #endregion

        #region Label

        virtual public string Label {
            get { return _label; }
            set { _label = value; }
        }

        private bool _hidden;
        virtual public bool Hidden {
            // True when the component control is hidden or when the last "Visible" SetData hid
            // this control.
            get { return _tagComponentControl.Hidden ? true : _hidden; }
        }
        #endregion

        #region EventHandling

        /// <summary>
        /// property carries the bound model property name (Property), and value carries the new
        /// value.
        /// </summary>
        public delegate void ValueChangedHandler(FPControl sender, String property, Object value);

        public event ValueChangedHandler ValueChanged;

        /// <summary>
        /// Raises ValueChanged and forwards "Value" to listeners without writing to the model. When
        /// a component control is attached, both are wrapped in one compound undo step, so commands
        /// issued by handlers undo together.
        /// </summary>
        virtual protected void OnValueChanged(String property, Object value) {
            if (ComponentControl != null)
                DesignControl.Manager.BeginCompoundDo("Update Component");

            // Call any objects that are relying on this event.
            if (ValueChanged != null)
                ValueChanged(this, property, value);

            OnPropertyChanged("Value", value);

            if (ComponentControl != null)
                DesignControl.Manager.EndCompoundDo();
        }

        virtual protected void OnValueChanged(String property, Object value, List<Property> properties) {
            // When self-updating, the write and the undo grouping are both skipped, and only
            // ValueChanged and the listeners fire.
            bool complete = !_isSelfUpdating;

            if (complete) {
                DesignControl.Manager.BeginCompoundDo(properties.Count > 1 ? "Update Components" : "Update Component");

                if (properties.Count > 0) {
                    _isSelfUpdating = true;
                    // A string array is written as it is. Any other value becomes a one-element
                    // array of its text, and null gives [""].
                    var values = value as string[] ?? new[] {(value != null ? value.ToString() : String.Empty)};

                    // The first property decides for all of them: if it is not undoable, every
                    // property is assigned without commands.
                    if (!properties[0].Undoable) {
                        foreach (Property prop in properties)
                            prop.Values = values;
                    } else {
                        foreach (Property prop in properties) {
                            // File properties always record a command; others record one only when
                            // their values differ, so an unchanged value adds nothing to the undo
                            // history.
                            if (prop.DataType == DataType.File || !prop.ValuesEquals(values)) {
                                DesignControl.Manager.ChangePropertyCommand(prop.Component.ID,
                                                                               prop.ParentGroup.ID, prop.Name,
                                                                               prop.Values, (values));
                                prop.Values = values;
                            }
                        }
                    }
                    _isSelfUpdating = false;
                }
            }

            // Call any objects that are relying on this event.
            if (ValueChanged != null)
                ValueChanged(this, property, value);

            OnPropertyChanged("Value", value);

            if (complete)
                DesignControl.Manager.EndCompoundDo();
        }

        /// <summary>
        /// During undo or redo, the binding's own broadcast flag decides whether listeners are
        /// told, and Broadcast is set back to true at the end.
        /// </summary>
        virtual protected void OnPropertyChanged(String property, Object value) {
            if (DesignControl.Manager.InUndoRedo)
                SetBroadcast(property);

            // Nothing is sent when broadcasting is off, the name is null or empty, or no one
            // listens for it.
            if (_broadcast && !String.IsNullOrEmpty(property) && _propertyListeners.ContainsKey(property) ) {
                var data = _propertyListeners[property];
                bool wasVisible = false;
                foreach (var prop in data) {
                    // The first listener bound to "Visible" suspends the content control's layout.
                    // Several visibility changes then cause a single layout pass at
                    // ResumeLayout(true).
                    if ("Visible".Equals(prop.Value) && !wasVisible && ContentControl != null) {
                        wasVisible = true;
                        ContentControl.SuspendLayout();
                    }

                    prop.Key.SetData(this, prop.Value, value);
                }

                if(wasVisible && ContentControl != null)
                    ContentControl.ResumeLayout(true);
            }

            if (DesignControl.Manager.InUndoRedo)
                Broadcast = true;
        }

        /// <summary>
        /// Returns null, not an empty list, for a name with no listeners.
        /// </summary>
        protected List<GenericItem<FPControl, string>> GetListeners(string property) {
            return _propertyListeners .ContainsKey(property)? _propertyListeners[property]: null;
        }

        public void ClearPropertyListeners() {
            _propertyListeners.Clear();
        }

        /// <summary>
        /// Registers listener to receive this control's changes of property as SetData(this,
        /// callBackProperty, value). A null or empty property name is ignored, and a pair equal to
        /// one already listed is not added again.
        /// </summary>
        virtual public void AddPropertyListener(string property, FPControl listener, string callBackProperty) {
            if (!string.IsNullOrEmpty(property)) {
                if (_propertyListeners.ContainsKey(property)) {
                    var list = _propertyListeners[property];
                    var item = new GenericItem<FPControl, string>(listener, callBackProperty);
                    if (!list.Contains(item)) {
                        list.Add(item);
                    }
                } else {
                    var list = new List<GenericItem<FPControl, string>>();
                    list.Add(new GenericItem<FPControl, string>(listener, callBackProperty));
                    _propertyListeners.Add(property, list);
                }
            }
        }

        #endregion

        #region Label

        virtual public int GetLabelLength() {
            return 0;
        }

        virtual public void SetLabelWidth(int width) {

        }
        #endregion

        public override bool Equals(object obj) {
            var fpControl = obj as FPControl;
            return fpControl != null && _id.Equals(fpControl.ID);
        }

        #region Cleanup
        
        /// <summary>
        /// Clears the listener links and, for a control on the content tab, the component control's
        /// ContentControl reference. A NullReferenceException from the base disposal is caught and
        /// ignored.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
            	if (components != null) {
            		components.Dispose();
            	}
                if (ComponentControl != null) {
                    if (_tab == ControlBuilder.Tab.Content)
                        ComponentControl.ContentControl = null;

                    _propertyListeners.Clear();

                }
            }
            try {
                base.Dispose(disposing);
            } catch (NullReferenceException) {
            }
        }

        #endregion

        #region Component Designer generated code

        private IContainer components;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.SuspendLayout();
            // 
            // FPControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.Name = "FBControl";
            this.Size = new System.Drawing.Size(90, 30);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
