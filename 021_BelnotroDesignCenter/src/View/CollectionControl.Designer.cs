using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Belnotro.DesignCenter.Model;
using Belnotro.Domain.Management;
using Belnotro.DesignCenter.Management;

namespace Belnotro.DesignCenter.View {
    public class CollectionControl : FPControl {

        #region Member Data
        private IContainer components;
        private GroupBox _groupBox;
        private int _maxOccurs = 10;
        private PropertyGroup _group;  
        private FPComponentControl _fileBrowser;
        private string _filter;

        private int _minOccurs;

        private ContextMenuStrip addContextMenu;
        private ToolStripMenuItem addToolStripMenuItem;
        private int _controlCounter;
#endregion

        public CollectionControl() {
            InitializeComponent();
        }

        public override string Label {
            get { 
                return _groupBox.Text; 
            }
            set { 
                _groupBox.Text = value; 
            }
        }
#region Properties

        public int MinOccurs {
            get {
                return _minOccurs;
            }
            set {
                if (_minOccurs != value) {
                    _minOccurs = value;
                    OnPropertyChanged("MinOccurs", _minOccurs);
                }
            }
        }

        public int MaxOccurs {
            get {
                return _maxOccurs;
            }
            set {
                if (_maxOccurs != value) {
                    _maxOccurs = value;
                    OnPropertyChanged("MaxOccurs", _maxOccurs);
                }
            }
        }
#endregion

        #region Handle Child Tracking
        public override ContentControl ContentControl {
            get {
                return base.ContentControl;
            }
            set {
                base.ContentControl = value;
                foreach (FPControl control in _groupBox.Controls) {
                    control.ContentControl = value;
                }
                if (_fileBrowser != null && value != null && Tab == ControlBuilder.Tab.Content){
                    value.Component.AddFileDropListner(this);
                }
            }
        }

		public override Model.FPComponentControl ComponentControl {
			get { 
				return base.ComponentControl;
			}
			set {
				base.ComponentControl = value;
				_fileBrowser = value.GetChildControlByName("FileBrowser");
                if (_fileBrowser != null) {
                    string[] temp = _fileBrowser["Filter"].Split(',');
                    StringBuilder filter = new StringBuilder();
                    for (int i = 0; i < temp.Length; i++) {
                        filter.Append(FileFilters.Values(temp[i]) + (i < temp.Length - 1 ? "|" : ""));
                    }
                    _filter = filter.ToString();
                }
			}
		}

		public override void Reset() {

            if (_group != null) {
                _group.ChildChanged -= new PropertyGroup.ChildChangedEvent(_group_ChildChanged);
                if (_fileBrowser != null && (Tab == ControlBuilder.Tab.Content 
                    || ComponentControl.ContentIndex < 0)) {

                    _group.Component.RemoveFileDropListner(this);
                }
            }
            _group = null;
            foreach (FPControl control in Children) {
                control.Reset();
            }
            _controlCounter=0;
		    Children.Clear();
            _groupBox.Controls.Clear();
		}

        public override void AddProperties(PropertyGroup group) {
            if (ComponentControl.Controls.Count > 0 && _group == null) {
                SuspendLayout();

                _group = group;
                _group.ChildChanged += new PropertyGroup.ChildChangedEvent(_group_ChildChanged);
                if (_fileBrowser != null && (Tab == ControlBuilder.Tab.Content
                    || ComponentControl.ContentIndex < 0)) {

                    _group.Component.AddFileDropListner(this);
                }
                addToolStripMenuItem.Text = "Add " + ComponentControl.Controls[0].Label;
                PropertyGroup[] childGrps = group.GetGroup(ComponentControl.Property);
                List<FPControl> ctrls = new List<FPControl>(childGrps.Length);
                FPControl ctrl;
                foreach (PropertyGroup childGroup in childGrps) {
                    ctrl = ControlBuilder.BuildControl(ComponentControl.Controls[0], Tab);
                    ctrls.Add(ctrl);
                    AddControl(ctrl);
                }

                if (Tab == ControlBuilder.Tab.Content) {
                    ControlBuilder.DataBind(this, ContentControl.ContentFBControls);
                } else {
                    ControlBuilder.DataBind(this, _group.Component.Base.FormatFBControls);
                }
                for (int i = 0; i < childGrps.Length; i++) {
                    ctrls[i].SetProperties(childGrps[i]);
                    ctrls[i].Tag = childGrps[i];
                }
                Visible = true;
                ResumeLayout(true);
            } else if (Tab == ControlBuilder.Tab.Format) {
                Visible = false;
            }
        }

        void _group_ChildChanged(PropertyGroup sender, PropertyGroup child, bool added, int index) {
            if (!IsSelfUpdating && sender.Equals(_group)) {
                if (added) {
                    AddGroup(child);
                } else {
                    RemoveGroup(child);
                }
            }
        }
#endregion

#region Add and Remove

        public void AddControl(FPControl control) {
			InsertControl(_controlCounter, control);
		}

        private void InsertControl(int index, FPControl control) {
            Children.Insert(index, control);
            _controlCounter++;
            control.ContentControl = ContentControl;            
            control.Label = control.Label + " - " + (index + 1);
            control.Dock = DockStyle.Top;
            control.MouseDown += new MouseEventHandler(ChildControl_MouseDown);
            control.PreviewKeyDown += new PreviewKeyDownEventHandler(Control_PreviewKeyDown);
            
            CreateContextMenuStrip(control);

            if (index < _controlCounter - 1) {
                _groupBox.SuspendLayout();
                _groupBox.Controls.Add(control);
                control.BringToFront();

                for (int i = index+1; i < _controlCounter; i++) {
                    Children[i].BringToFront();
                }
                UpdateLabels();
                _groupBox.ResumeLayout(true);
            } else {
                _groupBox.Controls.Add(control);
                control.BringToFront();
            }
            EnableMenuItems();
        }

        void ChildControl_MouseDown(object sender, MouseEventArgs e) {
            OnMouseDown(e);
        }

        public void RemoveControl(FPControl control) {
            if (control.ContextMenuStrip != null) {
                control.ContextMenuStrip.Dispose();
                control.ContextMenuStrip = null;
            }
            Children.Remove(control);
            _groupBox.Controls.Remove(control);
            _controlCounter--;
            UpdateLabels();
            EnableMenuItems();
        }

        private void EnableMenuItems() {
            // Disable 'Add' Item if we have reached the max occurs
            bool add = _controlCounter < _maxOccurs;
            _groupBox.ContextMenuStrip.Items[0].Enabled = add;

            // Disable 'Delete' Item if we have reached the min occurs
            bool delete = _controlCounter > _minOccurs;
            foreach (FPControl control in _groupBox.Controls) {
                control.ContextMenuStrip.Items[0].Enabled = add;
                control.ContextMenuStrip.Items[2].Enabled = delete;
            }
        }
#endregion

        #region Event Handling

        void groupBox_MouseCaptureChanged(object sender, EventArgs e) {
            if (ContainsFocus && ContentControl != null) {
                ContentControl.Selected = true;
                ContentControl.Deactivate();
            } else {
                Focus();
            }
        }

        void deleteToolStripMenuItem_Click(object sender, EventArgs e) {

            IsSelfUpdating = true;

            FPControl control = (((ToolStripMenuItem)sender).Tag as FPControl);

            RemoveControl(control);
            PropertyGroup group = control.Tag as PropertyGroup;

            //Register delete in undo/redo
            if (!DesignControl.Manager.InUndoRedo && !DesignControl.Manager.UndoRedoPaused) {
                DesignControl.Manager.UndoController.Do(
                    new ChangePropertyGroupCommand(
                        "Update Component",
                        DesignControl.Manager.NodeId,
                        _group.Component.ID,
                        _group.ID,
                        group,
                        false, _group.IndexOf(group)
                    )
                );
            }

            DesignControl.Manager.SendDeleteGroup(group.Component.ID, group.ID);
            _group.RemoveGroup(group.ID);

            IsSelfUpdating = false;

        }

        void Control_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e) {
            OnPreviewKeyDown(e);
        }

        #endregion

        private void UpdateLabels() {
            int counter = 1;
            string label;
            foreach (FPControl control in Children) {
                label = control.ComponentControl.Label + " - " + (counter++);
                control.Label = label;
                control.ContextMenuStrip.Items[2].Text = "Delete " + label;
            }
        }


        private void AddGroup(PropertyGroup group) {
            if (_controlCounter < _maxOccurs) {
                FPControl control = ControlBuilder.BuildControl(ComponentControl.Controls[0], Tab);
                PauseBinding(true);
                if (Tab == ControlBuilder.Tab.Content) {
                    ControlBuilder.DataBind(control, ContentControl.ContentFBControls);
                } else {
                    ControlBuilder.DataBind(control, _group.Component.Base.FormatFBControls);
                }
                control.SetProperties(group);
                control.Tag = group;
                InsertControl(_group.IndexOf(group), control);
                PauseBinding(false);
            }
        }

        private void RemoveGroup(PropertyGroup group) {
            foreach (FPControl control in _groupBox.Controls) {
                if (group.Equals(control.Tag)) {
                    RemoveControl(control);
                    break;
                }
            }
        }

        private void PauseBinding(bool paused) {
            foreach (FPControl c in Children) {
                c.PausedBinding = paused;
            }
        }

        private void CreateContextMenuStrip(FPControl control) {
            ContextMenuStrip mnu = new ContextMenuStrip();
            mnu.ShowImageMargin = false;
            control.ContextMenuStrip = mnu;

            ToolStripMenuItem item = new ToolStripMenuItem();
            item.Text = "Add " + control.ComponentControl.Label;
            item.Click += new EventHandler(addToolStripMenuItem_Click);
            item.Enabled = _controlCounter < _maxOccurs;
            mnu.Items.Add(item);

            mnu.Items.Add(new ToolStripSeparator());

            item = new ToolStripMenuItem();
            item.Text = "Delete " + control.Label;
            item.Tag = control;
            item.Click += new EventHandler(deleteToolStripMenuItem_Click);
            mnu.Items.Add(item);
        }

        private void addToolStripMenuItem_Click(object sender, EventArgs e) {
            AddNewGroup(true);
        }

        private PropertyGroup AddNewGroup(bool handleResource) {
            if (_controlCounter < _maxOccurs) {
                IsSelfUpdating = true;
                DesignControl.Manager.BeginCompoundDo("Update Component");

                PropertyGroup group = new PropertyGroup(_group.Component, Property, Guid.NewGuid());
                FPComponentBase.CreateProperties(ComponentControl.Controls[0], group);

                if (handleResource) {
                    // If it is a contained control and is required we must get a resource
                    foreach (Property pty in group.GetAllProperties(DataType.File)) {
                        if (string.IsNullOrEmpty(pty.Value)) {
                            FPComponentControl comp = ComponentControl.GetChildControlByPath(pty.Path);
                            if (comp != null && "true".Equals(comp["Required"], StringComparison.CurrentCultureIgnoreCase)) {
                                string fileName = BrowseFile(comp["Filter"]);

                                if (!string.IsNullOrEmpty(fileName)) {
                                    pty.Value = fileName;
                                } else {
                                    DesignControl.Manager.EndCompoundDo();
                                    IsSelfUpdating = false;
                                    return null;
                                }
                            }

                        }
                    }
                }

                if (!DesignControl.Manager.InUndoRedo && !DesignControl.Manager.UndoRedoPaused) {
                    DesignControl.Manager.UndoController.Do(
                        new ChangePropertyGroupCommand(
                            "Update Component",
                            DesignControl.Manager.NodeId,
                            _group.Component.ID,
                            _group.ID,
                            group,
                            true, _controlCounter
                        )
                    );
                }

                //Update fonts
                List<string> fonts = new List<string>();
                foreach (Property pty in group.GetAllProperties(DataType.Font)) {
                    if (!string.IsNullOrEmpty(pty.Value) && !fonts.Contains(pty.Value)) {
                        fonts.Add(pty.Value);
                    }
                }
                foreach (string font in fonts) {
                    DesignControl.Manager.LoadFont(font);
                }
                

                _group.AddGroup(group);
                FPControl control = ControlBuilder.BuildControl(ComponentControl.Controls[0], Tab);
                PauseBinding(true);
                if (Tab == ControlBuilder.Tab.Content) {
                    ControlBuilder.DataBind(control, ContentControl.ContentFBControls);
                } else {
                    ControlBuilder.DataBind(control, _group.Component.Base.FormatFBControls);
                }
                control.SetProperties(group);
                control.Tag = group;
                AddControl(control);
                DesignControl.Manager.SendCreateGroup(_group.Component.ID, _group.ID, group);
                PauseBinding(false);

                DesignControl.Manager.EndCompoundDo();
                IsSelfUpdating = false;
                
                return group;
            }
            return null;
        }

        private void CollectionControl_DragEnter(object sender, DragEventArgs e) {
            if (e.Data.GetDataPresent(DataFormats.FileDrop)
                  && IsPasteAllowed((string[])e.Data.GetData(DataFormats.FileDrop))) {

                e.Effect = DragDropEffects.Copy;
            }
        }

        private void CollectionControl_DragDrop(object sender, DragEventArgs e) {
            if (e.Data.GetDataPresent(DataFormats.FileDrop)) {
                Paste((string[])e.Data.GetData(DataFormats.FileDrop));
            }
        }


        internal override bool IsPasteAllowed(string[] files) {

            if (_filter!=null && files != null && _controlCounter < _maxOccurs) {
                foreach (string f in files) {
                    if (Path.HasExtension(f) && _filter.Contains(Path.GetExtension(f.ToLower()))) {
                        return true;
                    }
                }
            }
            return false;
        }


        internal override bool Paste(string[] files) {
            bool paste = false;
            if (_filter != null && files != null && _controlCounter < _maxOccurs) {
                DesignControl.Manager.BeginCompoundDo("Update Component");

                string localFile;
                PropertyGroup group;
                Property pty;
                
                //This section, collects all the empty file browsers so that we can fill them in
                List<Property> emptyProperties = new List<Property>();
                foreach (PropertyGroup grp in _group.GetGroup(ComponentControl.Property)) {
                    pty = grp.GetPropertyByPath(_fileBrowser.Path);
                    if (pty != null && string.IsNullOrEmpty(pty.Value)) {
                        emptyProperties.Add(pty);
                    }
                }

                foreach (string file in files) {
                    if (Path.HasExtension(file) && _filter.Contains(Path.GetExtension(file.ToLower()))) {
                        localFile = DesignControl.Manager.AddResource(file);
                        if (!string.IsNullOrEmpty(localFile)) {
                            if (emptyProperties.Count > 0) {
                                //use empty property
                                pty = emptyProperties[0];
                                DesignControl.Manager.ChangePropertyCommand(pty.Component.ID,
                                    pty.ParentGroup.ID,
                                    pty.Name,
                                    pty.Values,
                                    new string[] { localFile });
                                pty.Value = localFile;
                                emptyProperties.Remove(pty);
                            } else {
                                //add new group
                                group = AddNewGroup(false);
                                if (group != null) {
                                    paste = true;
                                    pty = group.GetPropertyByPath(_fileBrowser.Path);
                                    if (pty != null) {
                                        DesignControl.Manager.ChangePropertyCommand(pty.Component.ID,
                                            pty.ParentGroup.ID,
                                            pty.Name,
                                            pty.Values,
                                            new string[] { localFile });
                                        pty.Value = localFile;
                                    }
                                }
                            }
                        }
                    }
                }
                DesignControl.Manager.EndCompoundDo();
            }

            return paste;
        }

        private string BrowseFile(string filterName) {
            string[] temp;
            if (!string.IsNullOrEmpty(filterName)) {
                temp = filterName.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            } else {
                temp = new string[] { "Media" };
            }

            StringBuilder sbfilter = new StringBuilder();
            for (int i = 0; i < temp.Length; i++) {
                sbfilter.Append(FileFilters.Values(temp[i]) + (i < temp.Length - 1 ? "|" : ""));
            }

            OpenFileDialog browser = new OpenFileDialog();
            browser.InitialDirectory = DesignControl.Manager.GetCurrentFileDirectory(temp[0]);
            browser.Filter = sbfilter.ToString();

            while (true) {
                if (browser.ShowDialog(ParentForm) == DialogResult.Cancel) {
                    break;
                } else {
                    if (temp.Length == 1) {
                        if ("Graphic".Equals(temp[0])) {
                            DesignControl.Manager.CurrentGraphicDir = Path.GetDirectoryName(browser.FileName);
                        } else if ("Video".Equals(temp[0])) {
                            DesignControl.Manager.CurrentVideoDir = Path.GetDirectoryName(browser.FileName);
                        } else if ("Audio".Equals(temp[0])) {
                            DesignControl.Manager.CurrentAudioDir = Path.GetDirectoryName(browser.FileName);
                        } else if ("Flash".Equals(temp[0])) {
                            DesignControl.Manager.CurrentFlashDir = Path.GetDirectoryName(browser.FileName);
                        }
                    }
                    if (sbfilter.ToString().Contains(Path.GetExtension(browser.FileName).ToLower())) {
                        return DesignControl.Manager.AddResource(browser.FileName);
                    } else {
                        Belnotro.UIComponents.View.CustomControls.Announcer.AnnounceExclamation("\"" + Path.GetFileName(browser.FileName)
                            + "\" is not a valid file type.",
                            "Unknown file type");
                    }
                }

            }
            return null;
        }


        public override bool SetData(FPControl sender, string property, object value) {
            if (!base.SetData(sender, property, value)) {
                if (PausedBinding) {
                    return false;
                }

                SetBroadcast(property);

                bool handled = true;

                int val;
                switch (property) {
                    case "MaxOccurs":
                        if (value != null && int.TryParse(value.ToString(), out val)) {
                            MaxOccurs = val;
                        }
                        break;
                    case "MinOccurs":
                        if (value != null && int.TryParse(value.ToString(), out val)) {
                            MinOccurs = val;
                        }
                        break;
                    default:
                        handled = false;
                        break;
                }

                Broadcast = true;

                return handled;
            }
            return true;
        }

        public override bool DataBind(string property) {
            if (!base.DataBind(property)) {

                SetBroadcast(property);

                bool handled = true;
                switch (property) {
                    case "MaxOccurs":
                        OnPropertyChanged("MaxOccurs", _maxOccurs);
                        break;
                    case "MinOccurs":
                        OnPropertyChanged("MinOccurs", _minOccurs);
                        break;
                    default:
                        handled = false;
                        break;
                }

                Broadcast = true;

                return handled;
            }
            return true;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this._groupBox = new System.Windows.Forms.GroupBox();
            this.addContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // _groupBox
            // 
            this._groupBox.AutoSize = true;
            this._groupBox.ContextMenuStrip = this.addContextMenu;
            this._groupBox.Dock = System.Windows.Forms.DockStyle.Top;
            this._groupBox.Location = new System.Drawing.Point(0, 0);
            this._groupBox.MinimumSize = new System.Drawing.Size(0, 43);
            this._groupBox.Name = "_groupBox";
            this._groupBox.Padding = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this._groupBox.Size = new System.Drawing.Size(103, 43);
            this._groupBox.TabIndex = 0;
            this._groupBox.TabStop = false;
            this._groupBox.Text = "Container";
            this._groupBox.MouseCaptureChanged += new System.EventHandler(this.groupBox_MouseCaptureChanged);
            this._groupBox.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Control_PreviewKeyDown);
            // 
            // addContextMenu
            // 
            this.addContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addToolStripMenuItem});
            this.addContextMenu.Name = "addContextMenu";
            this.addContextMenu.ShowImageMargin = false;
            this.addContextMenu.Size = new System.Drawing.Size(69, 26);
            // 
            // addToolStripMenuItem
            // 
            this.addToolStripMenuItem.Name = "addToolStripMenuItem";
            this.addToolStripMenuItem.Size = new System.Drawing.Size(68, 22);
            this.addToolStripMenuItem.Text = "Add";
            this.addToolStripMenuItem.Click += new System.EventHandler(this.addToolStripMenuItem_Click);
            // 
            // CollectionControl
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this._groupBox);
            this.Name = "CollectionControl";
            this.Size = new System.Drawing.Size(103, 43);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.CollectionControl_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.CollectionControl_DragEnter);
            this.addContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
