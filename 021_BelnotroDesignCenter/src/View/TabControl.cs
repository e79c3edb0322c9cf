/*
 * Places child property controls on named tab pages inside a captioned group box and keeps them
 * supplied with property data. AddTabPage creates pages by name, and AddControl docks FPControl
 * children onto them. AddProperties stores the subgroup named by ComponentControl.Property, and
 * each page's children get the subgroup whose name matches that page. A user tab switch writes the
 * selected page name into every stored group, and the tab area's height follows the tallest page.
 * IsSelfUpdating is raised during construction and page creation so that selection changes made by
 * code are not written back.
 */
using System.Windows.Forms;
using Belnotro.DesignCenter.Model;
using System.Collections.Generic;
using System;
using Belnotro.DesignCenter.Properties;
using Belnotro.UIComponents.View.CustomControls;

namespace Belnotro.DesignCenter.View
{
    public class TabControl : FPControl
    {
        #region Data Members

        private System.ComponentModel.IContainer components;
        private GroupBox _groupBox;
        private FBTabControl _tabGroup;
        /// <summary>
        /// Subgroups received through AddProperties. Reset clears them, and each one has its Value
        /// set to the tab name when the user selects a tab.
        /// </summary>
        private List<PropertyGroup> _groups = new List<PropertyGroup>();

        #endregion

        #region ctor/dtor/initialization

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._groupBox = new GroupBox();
            this._tabGroup = new FBTabControl();
            this._groupBox.SuspendLayout();
            SuspendLayout();

            // 
            // _groupBox
            //
            _groupBox.AutoSize = true;
            _groupBox.Controls.Add(_tabGroup);
            _groupBox.Dock = DockStyle.Top;
            _groupBox.Location = new System.Drawing.Point(3, 0);
            _groupBox.MinimumSize = new System.Drawing.Size(0, 43);
            _groupBox.Name = "_groupBox";
            _groupBox.Size = new System.Drawing.Size(97, 121);
            _groupBox.TabIndex = 0;
            _groupBox.TabStop = false;
            _groupBox.Text = "Group";
            _groupBox.MouseCaptureChanged += groupBox_MouseCaptureChanged;
            
            // 
            // _tabGroup
            // 
            _tabGroup.Dock = System.Windows.Forms.DockStyle.Top;
            _tabGroup.ItemSize = new System.Drawing.Size(0, 18);
            _tabGroup.Location = new System.Drawing.Point(3, 18);
            _tabGroup.Name = "_tabGroup";
            _tabGroup.SelectedIndex = 0;
            _tabGroup.Size = new System.Drawing.Size(91, 100);
            _tabGroup.TabIndex = 1;
            _tabGroup.SelectedIndexChanged += _tabGroup_SelectedIndexChanged;
            
            // 
            // TabControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSize = true;
            Controls.Add(_groupBox);
            Name = "TabControl";
            Padding = new Padding(3, 0, 3, 2);
            Size = new System.Drawing.Size(103, 123);
            _groupBox.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="TabControl"/> class.
        /// </summary>
        public TabControl()
        {
            // Raised around InitializeComponent so that a selection change while _tabGroup is set
            // up is not treated as a user tab switch.
            IsSelfUpdating = true;
            InitializeComponent();
            IsSelfUpdating = false;
        }

        #endregion

        #region Properties

        public override string Label
        {
            get { return _groupBox.Text; }
            set { _groupBox.Text = value; }
        }

        public override ContentControl ContentControl
        {
            get
            {
                return base.ContentControl;
            }
            set
            {
                base.ContentControl = value;

                // Set content controls on children
                foreach (TabPage page in _tabGroup.TabPages)
                {
                    // Each child on a page is cast to FPControl, so pages must hold only
                    // FPControls, as AddControl adds them.
                    foreach (FPControl cc in page.Controls)
                    {
                        cc.ContentControl = value;
                    }
                }
            }
        }

        #endregion

        #region FPControl Methods

        public override void Reset()
        {
            // Only the stored groups and the children's data are reset; tab pages and their
            // controls stay in place.
            _groups.Clear();
            foreach (TabPage page in _tabGroup.TabPages)
            {
                foreach (FPControl control in page.Controls)
                {
                    control.Reset();
                }
            }
        }

        public override void AddProperties(PropertyGroup group)
        {
            // Takes the first subgroup named by ComponentControl.Property, so the passed group
            // must contain at least one; an empty result makes the [0] index throw.
            _groups.Add(group.GetGroup(ComponentControl.Property)[0]);
            UpdateValues();
        }

        private void UpdateValues()
        {
            // Walks every stored group, not only the one just added, so children receive earlier
            // groups again on each call. For each page, only the first subgroup named like the
            // page is passed on, and pages without one are skipped.
            foreach (PropertyGroup g in _groups)
            {
                foreach (TabPage page in _tabGroup.TabPages)
                {
                    PropertyGroup[] pGroup = g.GetGroup(page.Name);
                    if (pGroup.Length > 0)
                    {
                        foreach (FPControl control in page.Controls)
                        {
                            control.AddProperties(pGroup[0]);
                        }
                    }
                }
            }
        }

        #endregion

        #region Tab Page Methods

        public void AddTabPage(string name, string label)
        {
            // Adding a page can change the selected tab; the flag keeps
            // _tabGroup_SelectedIndexChanged from writing that change into the stored groups.
            IsSelfUpdating = true;
            TabPage page = new TabPage();
            page.Name = name;
            page.Text = label;
            page.UseVisualStyleBackColor = false;
            page.BackColor = Belnotro.DesignCenter.Properties.Settings.Default.ControlBackColor;
            _tabGroup.TabPages.Add(page);
            IsSelfUpdating = false;
        }

        public void RemoveTabPage(string name)
        {
            // The name indexer returns null for an unknown name, so removing a missing page does
            // nothing.
            TabPage page = _tabGroup.TabPages[name];
            if (page != null)
            {
                _tabGroup.TabPages.Remove(page);
            }
        }

        public void AddControl(string tabName, FPControl control)
        {
            TabPage page = _tabGroup.TabPages[tabName];
            if (page != null)
            {
                // Later ContentControl assignments reach this child through the setter's page
                // loop; this line covers a value set before the child was added.
                control.ContentControl = this.ContentControl;
                control.Dock = DockStyle.Top;
                // Update overall size of frame
                control.Resize += tabControl_Resize;
                page.Controls.Add(control);
                // BringToFront moves the control to the front of the z-order, which with top
                // docking places it below the controls added before it. Children therefore stack
                // in the order they are added.
                control.BringToFront();
            }
        }

        public void RemoveControl(string tabName, FPControl control)
        {
            TabPage page = _tabGroup.TabPages[tabName];
            if (page != null)
            {
                page.Controls.Remove(control);
            }
        }
        

        #endregion

        #region Private Things

        void groupBox_MouseCaptureChanged(object sender, System.EventArgs e)
        {
            if (ContainsFocus && ContentControl != null)
            {
                ContentControl.Selected = true;
                ContentControl.Deactivate();
            }
            else
            {
                Focus();
            }
        }

        /// <summary>
        /// Runs whenever any child added through AddControl resizes, and recomputes the tab area
        /// height from all pages.
        /// </summary>
        private void tabControl_Resize(object sender, System.EventArgs e)
        {
            int maxChildHeight = 0;
            int childHeight = 0;

            // Loop through each control in Group
            foreach (TabPage page in _tabGroup.TabPages)
            {
                // Add up their height
                foreach (Control control in page.Controls)
                {
                    childHeight += control.Height;
                }

                // See if this previous height is the largest
                if (childHeight > maxChildHeight)
                {
                    maxChildHeight = childHeight;
                }

                // Reset
                childHeight = 0;
            }
            // Set Group height to largest child height
            _tabGroup.Height = maxChildHeight + (_tabGroup.ItemSize.Height * _tabGroup.RowCount) + 24;
        }

        private void _tabGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignored while IsSelfUpdating is set, and when no tab is selected, for example after
            // the last page is removed.
            if (!IsSelfUpdating && _tabGroup.SelectedTab != null)
            {
                string tab = _tabGroup.SelectedTab.Name;
                foreach (PropertyGroup g in _groups)
                {
                    // The groups store the page Name, not its label text.
                    g.Value = tab;
                }
            }
        }

        #endregion
    }
}
