/*
 * A property editor that pairs a label with a combo box and keeps the combo's value in step with
 * one or more bound Property objects. In single mode the combo holds the items, and a change of
 * selection is pushed out through OnValueChanged. In multi mode a tool window with a multi-select
 * list box pops up beside the combo, and the chosen values are pushed as a string array when that
 * window loses focus. Incoming values are matched to items through GetItem, and IsSelfUpdating is
 * raised while the control applies them. SetData and DataBind expose Items, MultiSelection,
 * BlankItem and Sorted to binding.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;
using Belnotro.DesignCenter.Properties;
using Belnotro.DesignCenter.Model;
using Belnotro.UIComponents.View.CustomControls;
using Belnotro.Utils;
using Belnotro.Domain.Generic;

namespace Belnotro.DesignCenter.View
{
    /// <summary>
    /// Summary description for ComboBoxControl.
    /// </summary>
    public class ComboBoxControl : FPControl
    {
        /// <summary>
        /// Both are created by InitPopUpListBox the first time the items are rebuilt in multi mode,
        /// and stay null in single mode.
        /// </summary>
        private Form _popUpForm = null;
        private ListBox _listBoxControl = null;
        /// <summary>
        /// True while an empty entry has been inserted because the bound value matched no item; the
        /// entry is removed once a real value is picked.
        /// </summary>
        private bool _tempItem = false;
        /// <summary>
        /// Each item may be a GenericItem&lt;string, string&gt;, matched and reported by its Value,
        /// or any other object, matched by Equals and reported by ToString.
        /// </summary>
        private object[] _items = new object[0];
        private bool _blankItem = false;
        private bool _multiSelection = false;
        /// <summary>
        /// These are widths of the combo part only; the label width and a 9-pixel margin are added
        /// when the control's size limits are set.
        /// </summary>
        private int _minimumWidth = 0;
        private int _maximumWidth = 0;

        #region Constructors

        public ComboBoxControl()
        {
            IsSelfUpdating = true;

            InitializeComponent();
            _comboBoxControl.DropDownClosedEvent += new FBComboBox.DropDownClosedHandler(_comboBoxControl_DropDownClosedEvent);

            IsSelfUpdating = false;
        }

        /// <summary>
        /// In multi mode the dropdown button is not updated on close; the popup's Deactivate
        /// handler resets it instead.
        /// </summary>
        void _comboBoxControl_DropDownClosedEvent(FBComboBox sender, ref bool UpdateButton)
        {
            UpdateButton = !_multiSelection;
        }

        #endregion

        #region Property Wrappers

        public override string Text
        {
            get
            {
                // Joins the selected values with commas, e.g. items with values red and blue give
                // red,blue.
                if (_multiSelection)
                {
                    StringBuilder str = new StringBuilder();
                    for (int i = 0; i < _listBoxControl.SelectedItems.Count; i++)
                    {
                        GenericItem<string, string> gi = _listBoxControl.SelectedItems[i] as GenericItem<string, string>;
                        if (gi != null)
                        {
                            str.Append(gi.Value);
                        }
                        else
                        {
                            str.Append(_listBoxControl.SelectedItems[i]);
                        }
                        if (i < _listBoxControl.SelectedItems.Count - 1)
                        {
                            str.Append(",");
                        }
                    }
                    return str.ToString();
                }
                else
                {
                    // A GenericItem reports its Value; any other item falls back to the combo's
                    // display text.
                    GenericItem<string, string> gi = _comboBoxControl.SelectedItem as GenericItem<string, string>;
                    if (gi != null)
                    {
                        return gi.Value;
                    }
                    else
                    {
                        return _comboBoxControl.Text;
                    }
                }
            }
            set
            {

                // Clears the selection, then selects each comma-separated value that GetItem
                // resolves; unknown values are skipped, and the result is pushed out even when
                // nothing matched.
                if (_multiSelection)
                {
                    _listBoxControl.ClearSelected();
                    if (value != null)
                    {
                        string[] values = value.Split(',');
                        foreach (string str in values)
                        {
                            object o = GetItem(str);
                            if (o != null)
                            {
                                _listBoxControl.SetSelected(_listBoxControl.Items.IndexOf(o), true);
                            }
                        }
                    }
                    _listBoxControl_SelectedIndexChanged();
                }
                else
                {
                    // A value that matches no item leaves the current selection unchanged.
                    object o = GetItem(value);
                    if (o != null)
                    {
                        _comboBoxControl.SelectedItem = o;
                    }
                }
            }
        }

        public override string Label
        {
            get
            {
                return _label.Text;
            }
            set
            {
                _label.Text = value;
            }
        }

        public object[] Items
        {
            get
            {
                return _items;
            }
            set
            {
                _items = value;
                UpdateItems();
                OnPropertyChanged("Items", _items);
            }
        }

        public bool BlankItem
        {
            get
            {
                return _blankItem;
            }
            set
            {
                // Only a real change does anything. Turning it on inserts an empty entry at the
                // top unless one is already there or multi mode is on; turning it off leaves an
                // existing empty entry until the items are rebuilt.
                if (_blankItem != value)
                {
                    _blankItem = value;
                    if (_blankItem)
                    {
                        if (_comboBoxControl.Items.Count == 0 || !"".Equals(_comboBoxControl.Items[0]))
                        {
                            if (!_multiSelection)
                            {
                                _comboBoxControl.Items.Insert(0, "");
                            }
                        }
                    }
                    OnPropertyChanged("BlankItem", _blankItem);
                }
            }
        }

        public bool MultiSelection
        {
            get
            {
                return _multiSelection;
            }
            set
            {
                _multiSelection = value;
                UpdateItems();
            }
        }

        public int MinimumWidth
        {
            get
            {
                return _minimumWidth;
            }
            set
            {
                if (_minimumWidth != value)
                {
                    _minimumWidth = value;
                    // Converts the combo width into a control width, e.g. 100 with a 37-pixel
                    // label gives a minimum of 146.
                    this.MinimumSize = new Size(value + _label.Width + 9, this.Height);
                    OnPropertyChanged("MinimumWidth", value);
                }
            }
        }

        public int MaximumWidth
        {
            get
            {
                return _maximumWidth;
            }
            set
            {
                if (_maximumWidth != value)
                {
                    _maximumWidth = value;
                    // Zero or less removes the limit, since a zero MaximumSize means none;
                    // positive values are raised to at least 17, e.g. 10 with a 37-pixel label
                    // gives 63.
                    this.MaximumSize = new Size((value > 0 ? Math.Max(value, 17) + _label.Width + 9  : 0), this.Height);
                    OnPropertyChanged("MaximumWidth", value);
                }
            }
        }

        public bool Sorted
        {
            get
            {
                return _comboBoxControl.Sorted;
            }
            set
            {
                if (_comboBoxControl.Sorted != value)
                {
                    _comboBoxControl.Sorted = value;
                    // The list box may not exist yet; InitPopUpListBox copies the combo's setting
                    // when it creates it.
                    if (_listBoxControl != null)
                    {
                        _listBoxControl.Sorted = value;
                    }
                    OnPropertyChanged("Sorted", value);
                }
            }
        }

        private void UpdateItems()
        {
            if (_multiSelection)
            {
                IsSelfUpdating = true;
                if (_listBoxControl == null)
                {
                    InitPopUpListBox();
                }
                // In multi mode the combo only shows text mirrored from the list box, so its own
                // items are dropped.
                _comboBoxControl.Items.Clear();
                _listBoxControl.Items.Clear();
                if (_items != null && _items.Length > 0)
                {
                    _listBoxControl.Items.AddRange(_items);
                    // Reselects the values that the bound properties share.
                    List<string> cValues = GetCommonValues(m_Properties);
                    if (cValues != null)
                    {
                        foreach (string str in cValues)
                        {
                            object o = GetItem(str);
                            if (o != null)
                            {
                                _listBoxControl.SetSelected(_listBoxControl.Items.IndexOf(o), true);
                            }
                        }
                    }
                }
                IsSelfUpdating = false;
                // The selection is not pushed back to the properties while the model is loading.
                if (!DesignControl.Manager.LoadingModel)
                {
                    _listBoxControl_SelectedIndexChanged();
                }
            }
            else
            {
                IsSelfUpdating = true;
                _comboBoxControl.Items.Clear();
                if (_blankItem)
                {
                    _comboBoxControl.Items.Add(String.Empty);
                }
                if (_items != null)
                {
                    _comboBoxControl.Items.AddRange(_items);
                }
                IsSelfUpdating = false;
                // With bound properties the shared value goes through Text, so a value that
                // matches no item leaves nothing selected; without them the first entry, possibly
                // the blank, is chosen.
                if (m_Properties.Count > 0)
                {
                    this.Text = GetCommonValue(m_Properties);
                }
                else
                {
                    if (_comboBoxControl.Items.Count > 0)
                    {
                        _comboBoxControl.SelectedIndex = 0; 
                    }
                }
            }
        }

        public List<string> SelectedItems
        {
            get
            {
                if (_listBoxControl != null)
                {
                    // Values are reported as in Text: Value for GenericItem entries, ToString for
                    // the rest; the list is empty before the popup exists.
                    List<string> selectedItems = new List<string>(_listBoxControl.SelectedItems.Count);
                    foreach (object o in _listBoxControl.SelectedItems)
                    {
                        if (o is GenericItem<string, string>)
                        {
                            selectedItems.Add(((GenericItem<string, string>)o).Value);
                        }
                        else
                        {
                            selectedItems.Add(o.ToString());
                        }
                    }
                    return selectedItems;
                }
                else
                {
                    return new List<string>(0);
                }
            }
            set
            {
                _listBoxControl.ClearSelected();
                if (_listBoxControl != null)
                {
                    foreach (string str in value)
                    {
                        object o = GetItem(str);
                        if (o != null)
                        {
                            _listBoxControl.SetSelected(_listBoxControl.Items.IndexOf(o), true);
                        }
                    }
                }
                _listBoxControl_SelectedIndexChanged();
            }
        }

        public override void Reset()
        {
            IsSelfUpdating = true;
            // Unsubscribing with a new delegate works because delegates for the same target and
            // method compare equal.
            foreach (Property property in m_Properties)
            {
                property.ValueChanged -= new EventHandler(property_ValueChanged);
            }
            m_Properties.Clear();
            if (_listBoxControl != null)
            {
                _listBoxControl.ClearSelected();
            }
            IsSelfUpdating = false;
        }

        public override void AddProperties(PropertyGroup group)
        {
            // Controls not tied to a property name ignore the group; each property added here
            // feeds the same editor, which then shows their common value.
            if (!String.IsNullOrEmpty(this.ComponentControl.Property))
            {
                Property p = group.GetProperty(this.ComponentControl.Property);
                p.ValueChanged += new EventHandler(property_ValueChanged);
                m_Properties.Add(p);
                UpdateValues();
            }
        }

        private void property_ValueChanged(object sender, EventArgs e)
        {
            // Skips the update while the control is already applying values, and raises the flag
            // while this one is applied.
            if (!IsSelfUpdating)
            {
                IsSelfUpdating = true;
                if (_multiSelection)
                {
                    SelectedItems = GetCommonValues(m_Properties);
                }
                else
                {
                    Text = GetCommonValue(m_Properties);
                }
                IsSelfUpdating = false;
            }
        }

        private void UpdateValues()
        {
            IsSelfUpdating = true;
            if (_multiSelection)
            {
                // The list box exists whenever multi mode is on, because the MultiSelection setter
                // runs UpdateItems; with no items every selected index is cleared.
                if (_listBoxControl.Items.Count > 0)
                {
                    List<string> cValues = GetCommonValues(m_Properties);
                    if (cValues != null)
                    {
                        foreach (string str in cValues)
                        {
                            object o = GetItem(str);
                            if (o != null)
                            {
                                _listBoxControl.SetSelected(_listBoxControl.Items.IndexOf(o), true);
                            }
                        }
                    }
                }
                else
                {
                    foreach (int n in _listBoxControl.SelectedIndices)
                    {
                        _listBoxControl.SetSelected(n, false);
                    }
                }
            }
            else
            {
                if (_comboBoxControl.Items.Count > 0)
                {
                    string value = GetCommonValue(m_Properties);
                    object o = GetItem(value);
                    if (o != null)
                    {
                        _comboBoxControl.SelectedItem = o;
                    }
                    else
                    {
                        // For example a bound value x that matches no item, with no blank entry,
                        // inserts one empty entry at index 0 and selects it; _tempItem stops a
                        // second insert.
                        if (!_blankItem && !_tempItem)
                        {
                            // add blank item if no items can be resolved...
                            // this allows the user to behave as though the combobox has a blank item
                            // but it is just added on the fly
                            _tempItem = true;
                            _comboBoxControl.Items.Insert(0, String.Empty);
                        }
                        _comboBoxControl.SelectedIndex = 0;
                    }
                }
            }
            IsSelfUpdating = false;
        }

        /// <summary>
        /// Returns the first item whose GenericItem Value, or which itself, equals the string; null
        /// or an unknown value gives null, and only string items can match by Equals.
        /// </summary>
        private object GetItem(string value)
        {
            if (value != null)
            {
                foreach (object o in _items)
                {
                    GenericItem<string, string> gi = o as GenericItem<string, string>;
                    if (gi != null && value.Equals(gi.Value))
                    {
                        return o;
                    }
                    else if (value.Equals(o))
                    {
                        return o;
                    }
                }
            }
            return null;
        }


        #endregion

        #region Event Handlers

        private void _comboBoxControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_multiSelection)
            {
                string text = this.Text;
                // Picking the on-the-fly blank gives empty text and is not pushed, so an unmatched
                // property value is not replaced with an empty one.
                if (_blankItem || text != string.Empty)
                {
                    if (_tempItem)
                    {
                        // remove blank item if no value has been selected...
                        // this allows the user to behave as though the combobox has no value
                        // but it is just added on the fly
                        _comboBoxControl.Items.Remove(String.Empty);
                        _tempItem = false;
                    }
                    base.OnValueChanged(this.Property, text, m_Properties);
                }
            }
        }

        /// <summary>
        /// Publishes the list selection as an array of values; it is called directly, unlike the
        /// same-named event handler below, which only mirrors text into the combo.
        /// </summary>
        private void _listBoxControl_SelectedIndexChanged()
        {
            List<string> selectedItems = new List<string>(_listBoxControl.SelectedIndices.Count);
            foreach (object o in _listBoxControl.SelectedItems)
            {
                GenericItem<string, string> gi = o as GenericItem<string, string>;
                if (gi != null)
                {
                    selectedItems.Add(gi.Value);
                }
                else
                {
                    selectedItems.Add(o.ToString());
                }
            }
            base.OnValueChanged(this.Property, selectedItems.ToArray(), m_Properties);
        }
       

        private void ComboBoxControl_Resize(object sender, EventArgs e)
        {
            // Keeps the combo filling the remaining width, e.g. a 118-pixel control with a
            // 37-pixel label gives a 72-pixel combo.
            _comboBoxControl.Width = this.Width - _label.Width - 9;
        }

        private void _label_MouseDown(object sender, MouseEventArgs e)
        {
            // Forwards a click on the label as the control's own mouse-down.
            base.OnMouseDown(e);
            
        }

        private void _label_Resize(object sender, EventArgs e)
        {
            // Places the combo 6 pixels after the label, e.g. a 37-pixel label gives left 43,
            // matching the designer layout.
            _comboBoxControl.Left = _label.Width + 6;
            _comboBoxControl.Width = this.Width - _label.Width - 9;
        }

        private void _comboBoxControl_MouseDown(object sender, MouseEventArgs e)
        {
            // The owning content control is selected first; in multi mode the click then toggles
            // the popup.
            if (this.ContentControl != null)
            {
                this.ContentControl.SelectControl();
            }
            if (_multiSelection)
            {
                if (_popUpForm.Visible)
                {
                    _popUpForm.Visible = false;
                }
                else
                {
                    ShowPopUpListBox();
                }
            }
        }

        #endregion

        #region Public Methods

        public override int GetLabelLength()
        {
            // Counts characters, not pixels.
            return _label.Text.Length;
        }

        public override void SetLabelWidth(int width)
        {
            // AutoSize is turned off so the fixed width sticks; the label's resize then moves and
            // narrows the combo.
            _label.AutoSize = false;
            _label.Width = width;
        }

        #endregion

        #region Event Passthroughs

        private void Control_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            base.OnPreviewKeyDown(e);
        }

        #endregion

        private void InitializeComponent()
        {
            _label = new System.Windows.Forms.Label();
            _comboBoxControl = new FBComboBox();
            this.SuspendLayout();
            // 
            // _label
            // 
            _label.AutoSize = true;
            _label.Location = new Point(3, 6);
            _label.Margin = new Padding(0);
            _label.Name = "_label";
            _label.Size = new Size(37, 13);
            _label.TabIndex = 0;
            _label.Text = "Label:";
            _label.TextAlign = ContentAlignment.MiddleRight;
            _label.PreviewKeyDown += new PreviewKeyDownEventHandler(Control_PreviewKeyDown);
            _label.MouseDown += new MouseEventHandler(_label_MouseDown);
            _label.Resize += new EventHandler(_label_Resize);
            // 
            // _comboBoxControl
            //
            _comboBoxControl.Border = true;
            _comboBoxControl.BorderColor = Settings.Default.ControlBorderColor;
            _comboBoxControl.BorderSize = 1;
            _comboBoxControl.DropDownStyle = ComboBoxStyle.DropDownList;
            _comboBoxControl.FormattingEnabled = true;
            _comboBoxControl.Location = new Point(43, 3);
            _comboBoxControl.Name = "_comboBoxControl";
            _comboBoxControl.Size = new Size(72, 21);
            _comboBoxControl.TabIndex = 1;
            _comboBoxControl.SelectedIndexChanged += new EventHandler(_comboBoxControl_SelectedIndexChanged);
            _comboBoxControl.PreviewKeyDown += new PreviewKeyDownEventHandler(Control_PreviewKeyDown);
            _comboBoxControl.MouseDown += new MouseEventHandler(_comboBoxControl_MouseDown);
            // 
            // ComboBoxControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(_comboBoxControl);
            this.Controls.Add(_label);
            this.MinimumSize = new System.Drawing.Size(118, 30);
            this.Name = "ComboBoxControl";
            this.Padding = new Padding(3);
            this.Size = new Size(118, 30);
            this.Resize += new EventHandler(ComboBoxControl_Resize);

            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #region Multi-Select ListBox Code

        public override bool SetData(FPControl sender, string property, object value)
        {
            // The base class handles shared properties first, and paused binding blocks the
            // properties handled here.
            if (base.SetData(sender, property, value))
            {
                return true;
            }
            if (PausedBinding)
            {
                return false;
            }
            // The broadcast state is set for this property while the setter runs and set back to
            // true afterwards.
            this.SetBroadcast(property);
            bool matched = true;
            switch (property)
            {
                case "Items":
                    // The value must be an object array or null.
                    this.Items = (object[])value;
                    break;
                case "MultiSelection":
                    // Flags are true only when the value's text is true in any case, e.g. True;
                    // null or other text such as yes gives false.
                    this.MultiSelection = value != null ? "true".Equals(value.ToString(), StringComparison.CurrentCultureIgnoreCase) : false;
                    break;
                case "BlankItem":
                    this.BlankItem = value != null ? "true".Equals(value.ToString(), StringComparison.CurrentCultureIgnoreCase) : false;
                    break;
                case "Sorted":
                    this.Sorted = value != null ? "true".Equals(value.ToString(), StringComparison.CurrentCultureIgnoreCase) : false;
                    break;
                default:
                    matched = false;
                    break;
            }
            Broadcast = true;
            return matched;
        }

        public override bool DataBind(string property)
        {
            if (base.DataBind(property))
            {
                return true;
            }
            this.SetBroadcast(property);
            bool matched = true;
            switch (property)
            {
                case "Items":
                    // Republishes the current value so bound listeners pick it up; unknown names
                    // report false.
                    this.OnPropertyChanged("Items", this._items);
                    break;
                case "MultiSelection":
                    this.OnPropertyChanged("MultiSelection", this._multiSelection);
                    break;
                case "BlankItem":
                    this.OnPropertyChanged("BlankItem", this._blankItem);
                    break;
                case "Sorted":
                    this.OnPropertyChanged("Sorted", this.Sorted);
                    break;
                default:
                    matched = false;
                    // Otherwise, don't update anything..
                    break;
            }
            Broadcast = true;
            return matched;
        }

        public override string ToString()
        {
            return _comboBoxControl.Text;
        }

        private void ShowPopUpListBox()
        {
            // Nothing is shown for an empty list.
            if (_listBoxControl.Items.Count > 0)
            {
                _listBoxControl.Width = _comboBoxControl.Width;
                // Height is the list's preferred height capped at 200 pixels.
                _listBoxControl.Height = _listBoxControl.PreferredHeight > 200 ? 200 : _listBoxControl.PreferredHeight;
                Point p = this.PointToScreen(_comboBoxControl.Location);
                // Opens above the combo when it would run past the working area, e.g. top 900,
                // height 200 and a 1040-pixel area give 1100, so the popup moves to 700; otherwise
                // it opens below.
                if (p.Y + _listBoxControl.Height > Screen.FromControl(this).WorkingArea.Height)
                {
                    p.Y -= _listBoxControl.Height;
                }
                else
                {
                    p.Y += _comboBoxControl.Height;
                }
                _popUpForm.Location = p;
                _popUpForm.Size = _listBoxControl.Size;
                // used a tool window so that it wouldn't have an icon on the task bar
                _popUpForm.Visible = true;
                // Activating the popup makes its Deactivate fire when the user clicks elsewhere,
                // which hides it and commits the selection.
                _popUpForm.Activate();
            }
        }

        /// <summary>
        /// Mirrors the list box text as the combo's single entry so something shows while the popup
        /// is open; this handler does not push the value.
        /// </summary>
        private void _listBoxControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            _comboBoxControl.Items.Clear();
            _comboBoxControl.Items.Add(_listBoxControl.Text);
            _comboBoxControl.SelectedIndex = 0;
        }

        private void InitPopUpListBox()
        {
            _popUpForm = new Form();
            _popUpForm.SuspendLayout();
            _listBoxControl = new ListBox();
            _listBoxControl.FormattingEnabled = true;
            _listBoxControl.Name = "_listBox";
            _listBoxControl.IntegralHeight = true;
            // MultiExtended allows Shift and Ctrl selection.
            _listBoxControl.SelectionMode = SelectionMode.MultiExtended;
            _listBoxControl.SelectedIndexChanged += new EventHandler(_listBoxControl_SelectedIndexChanged);
            _listBoxControl.Sorted = _comboBoxControl.Sorted;

            _popUpForm.AutoScaleDimensions = new SizeF(6F, 13F);
            _popUpForm.AutoScaleMode = AutoScaleMode.Font;
            _popUpForm.ClientSize = new System.Drawing.Size(45, 98);
            _popUpForm.ControlBox = false;
            _popUpForm.Controls.Add(_listBoxControl);
            _popUpForm.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            _popUpForm.MaximizeBox = false;
            _popUpForm.MinimizeBox = false;
            _popUpForm.Name = "_popUpForm";
            _popUpForm.ShowIcon = false;
            _popUpForm.ShowInTaskbar = false;
            // A manual start position lets ShowPopUpListBox place the window itself.
            _popUpForm.StartPosition = FormStartPosition.Manual;
            _popUpForm.Deactivate += new EventHandler(_popUpForm_Deactivate);
            _popUpForm.ResumeLayout(false);
            _popUpForm.PerformLayout();
        }

        private void _popUpForm_Deactivate(object sender, EventArgs e)
        {
            // Hides the popup, restores the dropdown button and returns focus to the parent form
            // before pushing the final selection.
            _popUpForm.Visible = false;
            _comboBoxControl.ResetButtonImage();
            this.ParentForm.Activate();
            _listBoxControl_SelectedIndexChanged();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        private Label _label;
        private FBComboBox _comboBoxControl;
        private IContainer components;

        #endregion
    }
}
