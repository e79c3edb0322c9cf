using Belnotro.UIComponents.View.CustomControls;

namespace Belnotro.Main.View.ProjectView {
    partial class PageBrowser {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageBrowser));
            this._treeView = new System.Windows.Forms.TreeView();
            this._imageList = new System.Windows.Forms.ImageList(this.components);
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this._okButton = new FBButton();
            this._cancelButton = new FBButton();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _treeView
            // 
            this._treeView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._treeView.CheckBoxes = true;
            this._treeView.Dock = System.Windows.Forms.DockStyle.Top;
            this._treeView.ImageIndex = 1;
            this._treeView.ImageList = this._imageList;
            this._treeView.Location = new System.Drawing.Point(0, 0);
            this._treeView.Margin = new System.Windows.Forms.Padding(0);
            this._treeView.Name = "_treeView";
            this._treeView.SelectedImageIndex = 0;
            this._treeView.Size = new System.Drawing.Size(292, 431);
            this._treeView.TabIndex = 0;
            this._treeView.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this._treeView_AfterCheck);
            // 
            // _imageList
            // 
            this._imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_imageList.ImageStream")));
            this._imageList.TransparentColor = System.Drawing.Color.Transparent;
            this._imageList.Images.SetKeyName(0, "chapter_icon.png");
            this._imageList.Images.SetKeyName(1, "page_icon.png");
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutPanel1.Controls.Add(this._cancelButton);
            this.flowLayoutPanel1.Controls.Add(this._okButton);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 431);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Padding = new System.Windows.Forms.Padding(8, 4, 0, 0);
            this.flowLayoutPanel1.Size = new System.Drawing.Size(292, 35);
            this.flowLayoutPanel1.TabIndex = 3;
            // 
            // _okButton
            // 
            this._okButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this._okButton.Disabled = null;
            this._okButton.Down = null;
            this._okButton.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._okButton.Location = new System.Drawing.Point(151, 7);
            this._okButton.Name = "_okButton";
            this._okButton.Off = null;
            this._okButton.Over = null;
            this._okButton.Size = new System.Drawing.Size(62, 23);
            this._okButton.TabIndex = 2;
            this._okButton.Text = "OK";
            this._okButton.UseVisualStyleBackColor = true;
            this._okButton.Click += new System.EventHandler(this._okButton_Click);
            // 
            // _cancelButton
            // 
            this._cancelButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this._cancelButton.Disabled = null;
            this._cancelButton.Down = null;
            this._cancelButton.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._cancelButton.Location = new System.Drawing.Point(219, 7);
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.Off = null;
            this._cancelButton.Over = null;
            this._cancelButton.Size = new System.Drawing.Size(62, 23);
            this._cancelButton.TabIndex = 3;
            this._cancelButton.Text = "Cancel";
            this._cancelButton.UseVisualStyleBackColor = true;
            this._cancelButton.Click += new System.EventHandler(this._cancelButton_Click);
            // 
            // PageBrowser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 466);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this._treeView);
            this.Name = "PageBrowser";
            this.RightToLeftLayout = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Page Browser";
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TreeView _treeView;
        private System.Windows.Forms.ImageList _imageList;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private FBButton _okButton;
        private FBButton _cancelButton;
    }
}
