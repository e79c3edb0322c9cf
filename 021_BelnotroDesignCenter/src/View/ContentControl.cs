using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Belnotro.DesignCenter.Model;
using Belnotro.DesignCenter.Properties;
using Belnotro.Domain.Management;

namespace Belnotro.DesignCenter.View
{
    /// <summary>
    /// One row of the page's content list: a header with the component's icon and label and its
    /// collapse, lock and visibility switches, over the component's content-tab controls (built by
    /// ControlBuilder from the component type's content controls and bound to this component's
    /// properties). A group's row also holds the rows of its members, indented below its own
    /// controls. The row sizes its own height; the content panel stacks the rows.
    /// </summary>
    public class ContentControl : UserControl
    {
        #region Fields

        private const int HeaderHeight = 22;
        private const int ChildIndent = 16;
        private const int ChildMargin = 2;

        private readonly FPComponent _component;
        private readonly List<FPControl> _contentFBControls = new List<FPControl>();
        private readonly List<ContentControl> _children = new List<ContentControl>();

        private readonly Panel _header = new Panel();
        private readonly CheckBox _collapseCheckBox = new CheckBox();
        private readonly PictureBox _icon = new PictureBox();
        private readonly Label _label = new Label();
        private readonly TextBox _renameTextBox = new TextBox();
        private readonly CheckBox _lockCheckBox = new CheckBox();
        private readonly CheckBox _visibleCheckBox = new CheckBox();
        private readonly Control _table;

        private bool _selected;
        private bool _locked;
        private bool _collapsed;
        private bool _invisible;
        private bool _isSelfUpdating;

        #endregion

        #region Constructors

        /// <summary>
        /// Builds the row for component and makes it the component's ContentControl. The content
        /// controls get their values from the component's properties and write edits back to them.
        /// </summary>
        public ContentControl(FPComponent component)
        {
            _component = component;
            // This is set before the content controls are built; each of them points back to this
            // row too.
            _component.ContentControl = this;

            SuspendLayout();
            BackColor = Settings.Default.ControlBackColor;
            BorderStyle = BorderStyle.FixedSingle;
            TabStop = true;

            _header.Height = HeaderHeight;
            _header.MouseDown += Row_MouseDown;

            _collapseCheckBox.Appearance = Appearance.Button;
            _collapseCheckBox.FlatStyle = FlatStyle.Flat;
            _collapseCheckBox.FlatAppearance.BorderSize = 0;
            _collapseCheckBox.SetBounds(2, 3, 16, 16);
            _collapseCheckBox.TabStop = false;
            _collapseCheckBox.CheckedChanged += CollapseCheckBox_CheckedChanged;

            _icon.SetBounds(20, 3, 16, 16);
            _icon.SizeMode = PictureBoxSizeMode.Zoom;
            // The default group type shows the group icon instead of the type's own.
            _icon.Image = _component.Base.ID == DomainConstants.DefaultGroupComponentId
                ? Resources.component_group
                : _component.Base.Icon;
            _icon.MouseDown += Row_MouseDown;

            _label.AutoEllipsis = true;
            _label.TextAlign = ContentAlignment.MiddleLeft;
            _label.ForeColor = Settings.Default.LabelTextColor;
            _label.Location = new Point(40, 1);
            _label.Height = HeaderHeight - 2;
            _label.MouseDown += Row_MouseDown;
            _label.DoubleClick += delegate { Rename(); };

            _renameTextBox.Visible = false;
            _renameTextBox.KeyDown += RenameTextBox_KeyDown;
            _renameTextBox.Leave += delegate { EndRename(true); };

            _lockCheckBox.Appearance = Appearance.Button;
            _lockCheckBox.FlatStyle = FlatStyle.Flat;
            _lockCheckBox.FlatAppearance.BorderSize = 0;
            _lockCheckBox.Size = new Size(18, 18);
            _lockCheckBox.TabStop = false;
            _lockCheckBox.CheckedChanged += LockCheckBox_CheckedChanged;

            _visibleCheckBox.Appearance = Appearance.Button;
            _visibleCheckBox.FlatStyle = FlatStyle.Flat;
            _visibleCheckBox.FlatAppearance.BorderSize = 0;
            _visibleCheckBox.Size = new Size(18, 18);
            _visibleCheckBox.TabStop = false;
            // Only components on the stage can be hidden.
            _visibleCheckBox.Visible = _component["visible"] != null;
            _visibleCheckBox.CheckedChanged += VisibleCheckBox_CheckedChanged;

            _header.Controls.AddRange(new Control[] { _collapseCheckBox, _icon, _label, _renameTextBox, _lockCheckBox, _visibleCheckBox });
            Controls.Add(_header);

            // Null when the component type yields no content controls; the row is then only its
            // header.
            _table = BuildContentControls();
            if (_table != null)
            {
                _table.MouseDown += Row_MouseDown;
                Controls.Add(_table);
            }

            FPAttribute label = _component["label"];
            if (label != null)
            {
                // The component outlives the row, so Dispose removes this handler again.
                label.ValueChanged += LabelAttribute_ValueChanged;
            }

            // This reads the stored states and sizes the row. ResumeLayout(false) needs no layout
            // pass, because LayoutContent sets every bound itself.
            UpdateValues();
            ResumeLayout(false);
        }

        #endregion

        #region Properties

        public FPComponent Component
        {
            get { return _component; }
        }

        public string Label
        {
            get { return _component.Label; }
        }

        /// <summary>
        /// The content-tab controls of this row, top level first, as ControlBuilder built them.
        /// </summary>
        public List<FPControl> ContentFBControls
        {
            get { return _contentFBControls; }
        }

        /// <summary>
        /// The rows of a group's members.
        /// </summary>
        public ContentControl[] Children
        {
            get { return _children.ToArray(); }
        }

        /// <summary>
        /// Shows the row as part of the selection; the design control keeps the selection itself.
        /// </summary>
        public bool Selected
        {
            get { return _selected; }
            set
            {
                if (_selected != value)
                {
                    _selected = value;
                    _header.BackColor = _selected ? SystemColors.Highlight : BackColor;
                    _label.ForeColor = _selected ? SystemColors.HighlightText : Settings.Default.LabelTextColor;
                }
            }
        }

        /// <summary>
        /// A locked component is collapsed and its controls cannot be edited; the state is kept in
        /// the component's "locked" attribute.
        /// </summary>
        public bool Locked
        {
            get { return _locked; }
            set
            {
                _locked = value;
                // SetAttribute records an undo step only when the value actually changes.
                SetAttribute("locked", _locked ? "1" : "0");
                if (_locked)
                {
                    // Locking forces a collapse; unlocking leaves the row collapsed until it is
                    // expanded.
                    Collapsed = true;
                }
                _collapseCheckBox.Enabled = !_locked;
                if (_table != null)
                {
                    _table.Enabled = !_locked;
                }
                foreach (ContentControl child in _children)
                {
                    // Members follow the group's lock, and each records its own undo step.
                    child.Locked = _locked;
                }
                ShowSwitches();
            }
        }

        /// <summary>
        /// Hides the row's controls and members, leaving the header; kept in the component's
        /// "collapsed" attribute.
        /// </summary>
        public bool Collapsed
        {
            get { return _collapsed; }
            set
            {
                _collapsed = value;
                SetAttribute("collapsed", _collapsed ? "1" : "0");
                ShowSwitches();
                // A change of height raises Resize, which a parent row answers by laying out its
                // members again.
                LayoutContent();
            }
        }

        /// <summary>
        /// Hides the component on the stage through its "visible" attribute; a group's members
        /// follow the group.
        /// </summary>
        public bool Invisible
        {
            get { return _invisible; }
            set
            {
                _invisible = value;
                // The attribute is the inverse of this flag: Invisible true stores "0".
                SetAttribute("visible", _invisible ? "0" : "1");
                foreach (ContentControl child in _children)
                {
                    child.Invisible = _invisible;
                }
                ShowSwitches();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Reads the label and the locked, collapsed and visible states from the component again.
        /// </summary>
        public void UpdateValues()
        {
            _label.Text = _component.Label;
            // Fields are set directly rather than through the properties, so reloading records no
            // undo step. Missing attributes read as unlocked, expanded and visible, and a locked
            // row is always shown collapsed.
            _locked = "1".Equals(GetAttribute("locked"));
            _collapsed = _locked || "1".Equals(GetAttribute("collapsed"));
            _invisible = "0".Equals(GetAttribute("visible"));
            _collapseCheckBox.Enabled = !_locked;
            if (_table != null)
            {
                _table.Enabled = !_locked;
            }
            ShowSwitches();
            LayoutContent();
        }

        /// <summary>
        /// Selects this component as a click on its row does: with Control held it is added to or
        /// taken from the selection, with Shift the range up to it is selected, otherwise it
        /// becomes the only selection.
        /// </summary>
        public void SelectControl()
        {
            Keys modifiers = ModifierKeys;
            // Control is tested first, so Control+Shift toggles the component rather than
            // selecting a range.
            if ((modifiers & Keys.Control) == Keys.Control)
            {
                if (_selected)
                {
                    DesignControl.Manager.RemoveFromSelection(_component);
                }
                else
                {
                    DesignControl.Manager.AddToSelection(_component);
                }
            }
            else if ((modifiers & Keys.Shift) == Keys.Shift)
            {
                DesignControl.Manager.AddSelectionRange(_component);
            }
            else
            {
                DesignControl.Manager.ReplaceSelection(_component);
            }
        }

        /// <summary>
        /// Leaves editing inside the row; the design control keeps the row to return to.
        /// </summary>
        public void Deactivate()
        {
            DesignControl.Manager.DeactivateControl(this);
        }

        /// <summary>
        /// Opens the label for editing in place; Enter or leaving the box keeps the new label,
        /// Escape drops it.
        /// </summary>
        public void Rename()
        {
            _renameTextBox.Bounds = _label.Bounds;
            _renameTextBox.Text = _component.Label;
            _label.Visible = false;
            _renameTextBox.Visible = true;
            _renameTextBox.Focus();
            _renameTextBox.SelectAll();
            // Edit mode stays on until EndRename, which Enter, Escape and leaving the box all
            // reach.
            DesignControl.Manager.EditMode = true;
        }

        public void SetChildren(ContentControl[] children)
        {
            // Old member rows are unhooked first; null entries are skipped.
            ClearChildren();
            foreach (ContentControl child in children)
            {
                if (child != null)
                {
                    _children.Add(child);
                    // A member's height change must lay this row out again.
                    child.Resize += Child_Resize;
                    Controls.Add(child);
                }
            }
            Sort();
        }

        public void ClearChildren()
        {
            foreach (ContentControl child in _children)
            {
                child.Resize -= Child_Resize;
                Controls.Remove(child);
            }
            _children.Clear();
            LayoutContent();
        }

        /// <summary>
        /// Orders the member rows as the content list is ordered.
        /// </summary>
        public void Sort()
        {
            Comparison<ContentControl> comparison = DesignControl.Manager.Comparison;
            // Without a comparison, the members keep the order they were given in.
            if (comparison != null)
            {
                _children.Sort(comparison);
            }
            LayoutContent();
        }

        private Control BuildContentControls()
        {
            List<FPControl> column0 = new List<FPControl>();
            List<FPControl> column1 = new List<FPControl>();
            string longestLabel0 = string.Empty;
            string longestLabel1 = string.Empty;
            foreach (FPComponentControl componentControl in _component.Base.ContentControls)
            {
                FPControl control = ControlBuilder.BuildControl(componentControl, ControlBuilder.Tab.Content);
                if (control == null)
                {
                    continue;
                }
                control.ContentControl = this;
                control.PreviewKeyDown += Control_PreviewKeyDown;
                _contentFBControls.Add(control);
                // Any column index other than 0 goes into the second column.
                if (componentControl.ContentColumnIndex == 0)
                {
                    column0.Add(control);
                    // The longest label is chosen by character count and then measured once. Every
                    // control of the column gets that width so their inputs line up, and an empty
                    // column measures the empty string.
                    if (control.GetLabelLength() > longestLabel0.Length)
                        longestLabel0 = control.Label;
                }
                else
                {
                    column1.Add(control);
                    if (control.GetLabelLength() > longestLabel1.Length)
                        longestLabel1 = control.Label;
                }
            }
            if (_contentFBControls.Count == 0)
            {
                return null;
            }

            int width = DesignControl.Manager.GetStringWidth(longestLabel0, DesignControl.Manager.Font);
            foreach (FPControl control in column0)
                control.SetLabelWidth(width);
            width = DesignControl.Manager.GetStringWidth(longestLabel1, DesignControl.Manager.Font);
            foreach (FPControl control in column1)
                control.SetLabelWidth(width);

            TableLayoutPanel table = ControlBuilder.CreateTableLayoutPanel(column0, column1, ControlBuilder.Tab.Content);
            table.Dock = DockStyle.None;
            table.AutoSize = false;

            foreach (FPControl control in _contentFBControls)
            {
                control.SetProperties(_component.Group);
            }
            ControlBuilder.DataBind(_contentFBControls);
            // The component type's invisible controls (the chart editor) listen to this row's
            // controls as they do to the Properties tab's.
            foreach (FPComponentControl invisible in _component.Base.InvisibleControls)
            {
                if (invisible.FormatInvisibleControl != null)
                    ControlBuilder.DataBind(invisible.FormatInvisibleControl, _contentFBControls);
            }
            return table;
        }

        private void LayoutContent()
        {
            int width = ClientSize.Width;
            _header.SetBounds(0, 0, width, HeaderHeight);
            // Switches sit right to left: visibility at the edge, then lock 20 pixels further in,
            // or lock at the edge when the visibility switch is hidden. The label takes what is
            // left, never less than 0.
            _visibleCheckBox.Location = new Point(width - 20, 2);
            _lockCheckBox.Location = new Point(width - (_visibleCheckBox.Visible ? 40 : 20), 2);
            _label.Width = Math.Max(0, _lockCheckBox.Left - _label.Left - 2);
            if (_renameTextBox.Visible)
            {
                _renameTextBox.Bounds = _label.Bounds;
            }

            int top = HeaderHeight;
            if (_table != null)
            {
                _table.Visible = !_collapsed;
                if (!_collapsed)
                {
                    _table.Location = new Point(0, top);
                    _table.Width = width;
                    // The table takes its preferred height at the row's current width.
                    _table.Height = _table.GetPreferredSize(new Size(width, 0)).Height;
                    top += _table.Height;
                }
            }
            foreach (ContentControl child in _children)
            {
                child.Visible = !_collapsed;
                if (!_collapsed)
                {
                    top += ChildMargin;
                    child.Location = new Point(ChildIndent, top);
                    child.Width = Math.Max(0, width - ChildIndent - ChildMargin);
                    // Tab order follows the sorted member order.
                    child.TabIndex = _children.IndexOf(child);
                    top += child.Height;
                }
            }
            if (!_collapsed && _children.Count > 0)
            {
                top += ChildMargin;
            }
            // Height adds the border to the client content. For example, header 22, table 60 and
            // one member 30 give 22 + 60 + 2 + 30 + 2 = 116 client pixels.
            int height = top + (Height - ClientSize.Height);
            // Height is set only on a real change: setting it raises OnResize, which lays out
            // again and must find nothing left to change in order to stop.
            if (Height != height)
            {
                Height = height;
            }
        }

        private void ShowSwitches()
        {
            // This guards the CheckedChanged handlers, so showing a state neither writes it back
            // nor records undo steps.
            _isSelfUpdating = true;
            _collapseCheckBox.Checked = _collapsed;
            _collapseCheckBox.Image = _collapsed ? Resources.content_collapsed : Resources.content_expanded;
            _lockCheckBox.Checked = _locked;
            _lockCheckBox.Image = _locked ? Resources.locked : Resources.unlocked;
            _visibleCheckBox.Checked = _invisible;
            _visibleCheckBox.Image = _invisible ? Resources.invisible : Resources.visible;
            _isSelfUpdating = false;
        }

        private string GetAttribute(string name)
        {
            FPAttribute attribute = _component[name];
            return attribute != null ? attribute.Value : null;
        }

        /// <summary>
        /// Writes a state attribute the component has, recording the change for undo.
        /// </summary>
        private void SetAttribute(string name, string value)
        {
            FPAttribute attribute = _component[name];
            // A component without the attribute is left alone. The undo command gets the old value
            // before it is overwritten.
            if (attribute != null && attribute.Value != value)
            {
                DesignControl.Manager.ChangeAttributeCommand(_component.ID, name, attribute.Value, value);
                attribute.Value = value;
            }
        }

        private void EndRename(bool keep)
        {
            // After Enter or Escape hides the box, the focus leaving it calls here again, and this
            // returns at once.
            if (!_renameTextBox.Visible)
            {
                return;
            }
            _renameTextBox.Visible = false;
            _label.Visible = true;
            DesignControl.Manager.EditMode = false;
            string label = _renameTextBox.Text.Trim();
            // An empty or unchanged label keeps the old one and records nothing.
            if (keep && label.Length > 0 && label != _component.Label)
            {
                SetAttribute("label", label);
                DesignControl.Manager.ComponentLabelChanged(_component);
            }
        }

        #endregion

        #region Event Handling

        private void Row_MouseDown(object sender, MouseEventArgs e)
        {
            // A non-left button on a row that is already selected keeps the selection as it is.
            // The row then takes the focus for keys.
            if (e.Button == MouseButtons.Left || !_selected)
            {
                SelectControl();
            }
            Focus();
        }

        private void Control_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Key previews from the content controls are handled as if they came to the row.
            OnPreviewKeyDown(e);
        }

        private void RenameTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape)
            {
                EndRename(e.KeyCode == Keys.Enter);
                e.Handled = true;
                // SuppressKeyPress keeps Enter and Escape from going on as key presses.
                e.SuppressKeyPress = true;
            }
        }

        private void CollapseCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (!_isSelfUpdating)
            {
                Collapsed = _collapseCheckBox.Checked;
                DesignControl.Manager.CheckComponentsState();
            }
        }

        private void LockCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (!_isSelfUpdating)
            {
                // Only locking is done here; unlocking goes through DesignControl.Manager.
                if (_lockCheckBox.Checked)
                {
                    Locked = true;
                }
                else
                {
                    DesignControl.Manager.LockComponent(_component.ID, false);
                }
                DesignControl.Manager.CheckComponentsState();
                if (_selected)
                {
                    // A selected row's selection is refreshed after its lock changes.
                    DesignControl.Manager.RefreshSelection();
                }
            }
        }

        private void VisibleCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (!_isSelfUpdating)
            {
                Invisible = _visibleCheckBox.Checked;
                DesignControl.Manager.CheckComponentsState();
            }
        }

        private void LabelAttribute_ValueChanged(object sender, EventArgs e)
        {
            _label.Text = _component.Label;
        }

        private void Child_Resize(object sender, EventArgs e)
        {
            LayoutContent();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            LayoutContent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                FPAttribute label = _component["label"];
                if (label != null)
                {
                    label.ValueChanged -= LabelAttribute_ValueChanged;
                }
                // Member rows are unhooked from Resize before they are disposed along with
                // Controls.
                foreach (ContentControl child in _children)
                {
                    child.Resize -= Child_Resize;
                }
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
