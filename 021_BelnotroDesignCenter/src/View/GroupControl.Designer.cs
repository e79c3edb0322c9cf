using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Belnotro.DesignCenter.View {
    public class GroupControl : FPControl {

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox _groupBox;
        private System.Windows.Forms.Control _container;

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
            this._groupBox = new System.Windows.Forms.GroupBox();
            this.SuspendLayout();
            // 
            // _groupBox
            // 
            this._groupBox.AutoSize = true;
            this._groupBox.Dock = System.Windows.Forms.DockStyle.Top;
            this._groupBox.Location = new System.Drawing.Point(3, 0);
            this._groupBox.MinimumSize = new System.Drawing.Size(0, 43);
            this._groupBox.Name = "_groupBox";
            this._groupBox.Size = new System.Drawing.Size(97, 43);
            this._groupBox.TabIndex = 0;
            this._groupBox.TabStop = false;
            this._groupBox.Text = "Group";
            this._groupBox.MouseCaptureChanged += new System.EventHandler(this.groupBox_MouseCaptureChanged);
            this._groupBox.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Control_PreviewKeyDown);
            // 
            // GroupControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this._groupBox);
            this.Name = "GroupControl";
            this.Padding = new System.Windows.Forms.Padding(3, 0, 3, 2);
            this.Size = new System.Drawing.Size(103, 45);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        public GroupControl() {
            InitializeComponent();
            _container = _groupBox;
        }

        public override string Label {
            get {
                return _groupBox.Text;
            }
            set {
                _groupBox.Text = value;
            }
        }

#region Handle Child Tracking

        public override ContentControl ContentControl {
            get {
                return base.ContentControl;
            }
            set {
                base.ContentControl = value;
                foreach (FPControl control in GetControls(_container)) {
                    control.ContentControl = value;
                }
            }
        }

        private List<FPControl> GetControls(Control parent) {
            List<FPControl> temp = new List<FPControl>();
            if (parent != null) {
                foreach (Control child in parent.Controls) {
                    FPControl fpchild = child as FPControl;
                    if (fpchild != null) {
                        temp.Add(fpchild);
                    } else {
                        temp.AddRange(GetControls(child));
                    }
                }
            }
            return temp;
        }
#endregion

#region Abstract Interface
        public override void Reset() {
            foreach (FPControl control in GetControls(_container)) {
                control.Reset();
            }
        }

        public override void AddProperties(Model.PropertyGroup group) {
            Model.PropertyGroup childGrp = group;
            if (!string.IsNullOrEmpty(Property)) {
                Model.PropertyGroup[] childGrps = group.GetGroup(Property);
                if (childGrps.Length > 0) {
                    childGrp = childGrps[0];
                }
            }
            foreach (FPControl control in GetControls(_container)) {
                control.AddProperties(childGrp);
            }
        }
#endregion

        public void AddControl(FPControl control) {
            Children.Add(control);
            control.ContentControl = this.ContentControl;
            control.Dock = DockStyle.Top;

            _container.Controls.Add(control);
            control.BringToFront();

            control.MouseDown += new System.Windows.Forms.MouseEventHandler(ChildControl_MouseDown);
            control.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(Control_PreviewKeyDown);

            //Label width preparation
            string longest_text = "";
            List<FPControl> childControls = GetControls(_container);
            foreach (FPControl child in childControls) {
                if (child.GetLabelLength() > longest_text.Length) {
                    longest_text = child.Label;
                }
            }
            int longest_text_width = DesignControl.Manager.GetStringWidth(longest_text,
                DesignControl.Manager.Font);
            foreach (FPControl child in childControls) {
                child.SetLabelWidth(longest_text_width);
            }
        }

        public void SetContainer(Control control) {
            if (_container != null) {
                foreach (FPControl fp in GetControls(_container)) {
                    fp.MouseDown -= new MouseEventHandler(ChildControl_MouseDown);
                }
                Children.Clear();
            }

            _container = control;
            _container.MouseDown += new MouseEventHandler(ChildControl_MouseDown);
            _groupBox.Controls.Clear();
            _groupBox.Controls.Add(_container);
            foreach (FPControl fp in GetControls(_container)) {
                Children.Add(fp);
                fp.MouseDown += new MouseEventHandler(ChildControl_MouseDown);
            }
        }

        void ChildControl_MouseDown(object sender, MouseEventArgs e) {
            OnMouseDown(e);
        }

        public void RemoveControl(FPControl control) {
            if (_container.Contains(control)) {
                control.Parent.Controls.Remove(control);
            }
            Children.Remove(control);
            control.MouseDown -= new MouseEventHandler(ChildControl_MouseDown);
            control.PreviewKeyDown -= new PreviewKeyDownEventHandler(Control_PreviewKeyDown);
        }

        public void ClearControls() {
            Reset();
            _groupBox.Controls.Clear();
        }

        #region Event Handling

        void groupBox_MouseCaptureChanged(object sender, EventArgs e) {
            if (ContainsFocus && ContentControl != null) {
                ContentControl.Selected = true;
                ContentControl.Deactivate();
            } else {
                Focus();
            }
        }

        void Control_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e) {
            OnPreviewKeyDown(e);
        }

        #endregion
    }


}
