/*
 * A combo box whose native list is replaced by a multi-select ListBox shown in a separate tool
 * window. Items and selection live in that ListBox. The base ComboBox items hold at most one
 * entry, the ListBox's Text, rebuilt on each selection change so the box shows it. A mouse down
 * toggles the popup: it hides the popup if shown, or places it below or above the control if not.
 * Losing activation also hides the popup.
 */
namespace Belnotro.UIComponents.View.CustomControls
{
    #region Imports
    using System;
    using System.Drawing;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.ComponentModel;
    #endregion

    #region Documentation
    ///#expand <summary><codefile><file path="DeveloperDocumentation/UIComponents/FBMultiSelectionComboBox.cs.xml" /></codefile></summary>
    #endregion
    public class FBMultiSelectionComboBox : FBComboBox
    {
        #region Variables
        private Form _popUpForm;
        private ListBox _listBoxControl;
        private System.ComponentModel.IContainer components;
        #endregion

        #region Constructor
        public FBMultiSelectionComboBox()
        {
            InitializeComponent();
            InitPopUpListBox();
            this.DropDownClosedEvent += new DropDownClosedHandler(FBMultiSelectionComboBox_DropDownClosedEvent);
        }

        /// <summary>
        /// Clears the flag on every drop-down close.
        /// </summary>
        private void FBMultiSelectionComboBox_DropDownClosedEvent(FBComboBox sender, ref bool UpdateButton)
        {
            UpdateButton = false;
        }
        #endregion

        #region Properties
        public new object[] Items
        {
            get
            {
                // Returns a copy, so changing the array does not change the list.
                List<object> list = new List<object>(_listBoxControl.Items.Count);
                foreach (object item in _listBoxControl.Items)
                    list.Add(item);

                return list.ToArray();
            }
            set
            {
                // Replaces every item, which also drops the current selection.
                _listBoxControl.Items.Clear();
                _listBoxControl.Items.AddRange(value);
            }
        }

        public object[] SelectedItems
        {
            get
            {
                List<object> list = new List<object>();
                foreach (object item in _listBoxControl.SelectedItems)
                    list.Add(item);

                return list.ToArray();
            }
            set
            {
                // Adds to the existing selection rather than replacing it. Objects not in the list
                // are ignored.
                foreach (object item in value)
                    SetSelected(item, true);
            }
        }

        public int[] SelectedIndices
        {
            get
            {
                List<int> list = new List<int>();
                foreach (int index in _listBoxControl.SelectedIndices)
                    list.Add(index);

                return list.ToArray();
            }
            set
            {
                // Adds to the selection, and indices out of range are ignored by SetSelected.
                foreach (int index in value)
                    SetSelected(index, true);
            }
        }
        #endregion

        #region Public Methods
        public void ClearSelected()
        {
            _listBoxControl.ClearSelected();
            // The base items are cleared after the list, so the box ends with no entry.
            base.Items.Clear();
        }
        public void SetSelected(int index, bool value)
        {
            // Indices outside 0 to Count - 1 are ignored rather than throwing.
            if (index > -1 && index < _listBoxControl.Items.Count)
                _listBoxControl.SetSelected(index, value);
        }
        public void SetSelected(object obj, bool value)
        {
            // IndexOf finds only the first item equal to obj. An object not found leaves the
            // selection unchanged.
            int index = _listBoxControl.Items.IndexOf(obj);
            if (index > -1)
                _listBoxControl.SetSelected(index, value);
        }
        #endregion

        #region ShowPopUpListBox
        private void ShowPopUpListBox()
        {
            // An empty list never opens the popup.
            if (_listBoxControl.Items.Count > 0)
            {
                _listBoxControl.Width = this.Width;
                // Sizes the list to the control's width and to the height its items prefer.
                _listBoxControl.Height = _listBoxControl.PreferredHeight;

                Point p = this.PointToScreen(new Point(0, 0));

                // Example: with the control top at screen Y 700, a list of 120, a working-area
                // height of 768 and a control height of 21, 700 + 120 > 768, so the popup goes to
                // Y 580, above the control. Otherwise it would sit at 721, just below.
                if (p.Y + _listBoxControl.Height > Screen.FromControl(this).WorkingArea.Height)
                    p.Y -= _listBoxControl.Height;
                else
                    p.Y += Height;

                _popUpForm.Location = p;
                _popUpForm.Size = _listBoxControl.Size;
                _popUpForm.Visible = true;
                // Activating the form is what lets its Deactivate event hide it again once focus
                // moves away.
                _popUpForm.Activate();
            }
        }
        #endregion

        #region Events
        private void _listBoxControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Rebuilds the single base item from the list's text and selects it, so the combo
            // shows it.
            base.Items.Clear();
            base.Items.Add(_listBoxControl.Text);
            base.SelectedIndex = 0;
        }
        #endregion

        #region InitPopUpListBox
        private void InitPopUpListBox()
        {
            this._popUpForm = new System.Windows.Forms.Form();
            this._popUpForm.SuspendLayout();

            this._listBoxControl = new System.Windows.Forms.ListBox();
            this._listBoxControl.FormattingEnabled = true;
            this._listBoxControl.Name = "_listBox";
            this._listBoxControl.IntegralHeight = true;
            // MultiExtended allows Shift and Ctrl range and toggle selection.
            this._listBoxControl.SelectionMode = SelectionMode.MultiExtended;
            this._listBoxControl.SelectedIndexChanged += new EventHandler(_listBoxControl_SelectedIndexChanged);

            this._popUpForm.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this._popUpForm.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this._popUpForm.ClientSize = new System.Drawing.Size(45, 98);
            this._popUpForm.ControlBox = false;
            this._popUpForm.Controls.Add(_listBoxControl);
            this._popUpForm.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this._popUpForm.MaximizeBox = false;
            this._popUpForm.MinimizeBox = false;
            this._popUpForm.Name = "_popUpForm";
            this._popUpForm.ShowIcon = false;
            this._popUpForm.ShowInTaskbar = false;
            this._popUpForm.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            // Deactivate is the only handler here that hides the popup apart from the mouse-down
            // toggle.
            this._popUpForm.Deactivate += new EventHandler(_popUpForm_Deactivate);
            this._popUpForm.ResumeLayout(false);
            this._popUpForm.PerformLayout();
        }

        private void _popUpForm_Deactivate(object sender, EventArgs e)
        {
            _popUpForm.Visible = false;
            ResetButtonImage();
        }
        #endregion

        #region Mouse Events
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // The base handler runs first. A press while the popup is shown only hides it and does
            // not reopen it.
            if (_popUpForm.Visible)
            {
                _popUpForm.Visible = false;
                return;
            }
            if (Enabled)
                ShowPopUpListBox();
        }

        #endregion

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
