namespace Belnotro.DesignCenter.View
{
    partial class DirectionControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DirectionControl));
            this._label = new System.Windows.Forms.Label();
            this._directionsPanel = new System.Windows.Forms.TableLayoutPanel();
            this.br = new System.Windows.Forms.PictureBox();
            this.bc = new System.Windows.Forms.PictureBox();
            this.bl = new System.Windows.Forms.PictureBox();
            this.rc = new System.Windows.Forms.PictureBox();
            this.lc = new System.Windows.Forms.PictureBox();
            this.tr = new System.Windows.Forms.PictureBox();
            this.tc = new System.Windows.Forms.PictureBox();
            this.tl = new System.Windows.Forms.PictureBox();
            this._centerPanel = new System.Windows.Forms.Panel();
            this._images = new System.Windows.Forms.ImageList();
            this._directionsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.br)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tl)).BeginInit();
            this.SuspendLayout();
            // 
            // _label
            // 
            this._label.AutoSize = true;
            this._label.Location = new System.Drawing.Point(3, 3);
            this._label.Name = "_label";
            this._label.Size = new System.Drawing.Size(57, 13);
            this._label.TabIndex = 0;
            this._label.Text = "Direction:";
            this._label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._label.MouseDown += new System.Windows.Forms.MouseEventHandler(this._label_MouseDown);
            this._label.Resize += new System.EventHandler(this._label_Resize);
            // 
            // _directionsPanel
            // 
            this._directionsPanel.BackColor = System.Drawing.SystemColors.Control;
            this._directionsPanel.ColumnCount = 3;
            this._directionsPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._directionsPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._directionsPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._directionsPanel.Controls.Add(this.br, 2, 2);
            this._directionsPanel.Controls.Add(this.bc, 1, 2);
            this._directionsPanel.Controls.Add(this.bl, 0, 2);
            this._directionsPanel.Controls.Add(this.rc, 2, 1);
            this._directionsPanel.Controls.Add(this.lc, 0, 1);
            this._directionsPanel.Controls.Add(this.tr, 2, 0);
            this._directionsPanel.Controls.Add(this.tc, 1, 0);
            this._directionsPanel.Controls.Add(this.tl, 0, 0);
            this._directionsPanel.Controls.Add(this._centerPanel, 1, 1);
            this._directionsPanel.Location = new System.Drawing.Point(63, 4);
            this._directionsPanel.Margin = new System.Windows.Forms.Padding(0);
            this._directionsPanel.Name = "_directionsPanel";
            this._directionsPanel.RowCount = 3;
            this._directionsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._directionsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._directionsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._directionsPanel.Size = new System.Drawing.Size(60, 60);
            this._directionsPanel.TabIndex = 2;
            // 
            // br
            // 
            this.br.BackColor = System.Drawing.SystemColors.Control;
            this.br.Location = new System.Drawing.Point(40, 40);
            this.br.Margin = new System.Windows.Forms.Padding(0);
            this.br.Name = "br";
            this.br.Size = new System.Drawing.Size(20, 20);
            this.br.TabIndex = 8;
            this.br.TabStop = false;
            this.br.MouseLeave += new System.EventHandler(this.Direction_MouseLeave);
            this.br.Click += new System.EventHandler(this.Direction_Click);
            this.br.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Direction_MouseDown);
            this.br.MouseHover += new System.EventHandler(this.Direction_MouseHover);
            // 
            // bc
            // 
            this.bc.BackColor = System.Drawing.SystemColors.Control;
            this.bc.Location = new System.Drawing.Point(20, 40);
            this.bc.Margin = new System.Windows.Forms.Padding(0);
            this.bc.Name = "bc";
            this.bc.Size = new System.Drawing.Size(20, 20);
            this.bc.TabIndex = 7;
            this.bc.TabStop = false;
            this.bc.MouseLeave += new System.EventHandler(this.Direction_MouseLeave);
            this.bc.Click += new System.EventHandler(this.Direction_Click);
            this.bc.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Direction_MouseDown);
            this.bc.MouseHover += new System.EventHandler(this.Direction_MouseHover);
            // 
            // bl
            // 
            this.bl.BackColor = System.Drawing.SystemColors.Control;
            this.bl.Location = new System.Drawing.Point(0, 40);
            this.bl.Margin = new System.Windows.Forms.Padding(0);
            this.bl.Name = "bl";
            this.bl.Size = new System.Drawing.Size(20, 20);
            this.bl.TabIndex = 6;
            this.bl.TabStop = false;
            this.bl.MouseLeave += new System.EventHandler(this.Direction_MouseLeave);
            this.bl.Click += new System.EventHandler(this.Direction_Click);
            this.bl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Direction_MouseDown);
            this.bl.MouseHover += new System.EventHandler(this.Direction_MouseHover);
            // 
            // rc
            // 
            this.rc.BackColor = System.Drawing.SystemColors.Control;
            this.rc.Location = new System.Drawing.Point(40, 20);
            this.rc.Margin = new System.Windows.Forms.Padding(0);
            this.rc.Name = "rc";
            this.rc.Size = new System.Drawing.Size(20, 20);
            this.rc.TabIndex = 5;
            this.rc.TabStop = false;
            this.rc.MouseLeave += new System.EventHandler(this.Direction_MouseLeave);
            this.rc.Click += new System.EventHandler(this.Direction_Click);
            this.rc.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Direction_MouseDown);
            this.rc.MouseHover += new System.EventHandler(this.Direction_MouseHover);
            // 
            // lc
            // 
            this.lc.BackColor = System.Drawing.SystemColors.Control;
            this.lc.Location = new System.Drawing.Point(0, 20);
            this.lc.Margin = new System.Windows.Forms.Padding(0);
            this.lc.Name = "lc";
            this.lc.Size = new System.Drawing.Size(20, 20);
            this.lc.TabIndex = 3;
            this.lc.TabStop = false;
            this.lc.MouseLeave += new System.EventHandler(this.Direction_MouseLeave);
            this.lc.Click += new System.EventHandler(this.Direction_Click);
            this.lc.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Direction_MouseDown);
            this.lc.MouseHover += new System.EventHandler(this.Direction_MouseHover);
            // 
            // tr
            // 
            this.tr.BackColor = System.Drawing.SystemColors.Control;
            this.tr.Location = new System.Drawing.Point(40, 0);
            this.tr.Margin = new System.Windows.Forms.Padding(0);
            this.tr.Name = "tr";
            this.tr.Size = new System.Drawing.Size(20, 20);
            this.tr.TabIndex = 2;
            this.tr.TabStop = false;
            this.tr.MouseLeave += new System.EventHandler(this.Direction_MouseLeave);
            this.tr.Click += new System.EventHandler(this.Direction_Click);
            this.tr.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Direction_MouseDown);
            this.tr.MouseHover += new System.EventHandler(this.Direction_MouseHover);
            // 
            // tc
            // 
            this.tc.BackColor = System.Drawing.SystemColors.Control;
            this.tc.Location = new System.Drawing.Point(20, 0);
            this.tc.Margin = new System.Windows.Forms.Padding(0);
            this.tc.Name = "tc";
            this.tc.Size = new System.Drawing.Size(20, 20);
            this.tc.TabIndex = 1;
            this.tc.TabStop = false;
            this.tc.MouseLeave += new System.EventHandler(this.Direction_MouseLeave);
            this.tc.Click += new System.EventHandler(this.Direction_Click);
            this.tc.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Direction_MouseDown);
            this.tc.MouseHover += new System.EventHandler(this.Direction_MouseHover);
            // 
            // tl
            // 
            this.tl.BackColor = System.Drawing.SystemColors.Control;
            this.tl.Location = new System.Drawing.Point(0, 0);
            this.tl.Margin = new System.Windows.Forms.Padding(0);
            this.tl.Name = "tl";
            this.tl.Size = new System.Drawing.Size(20, 20);
            this.tl.TabIndex = 0;
            this.tl.TabStop = false;
            this.tl.MouseLeave += new System.EventHandler(this.Direction_MouseLeave);
            this.tl.Click += new System.EventHandler(this.Direction_Click);
            this.tl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Direction_MouseDown);
            this.tl.MouseHover += new System.EventHandler(this.Direction_MouseHover);
            // 
            // _centerPanel
            // 
            this._centerPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(235)))), ((int)(((byte)(226)))));
            this._centerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._centerPanel.Location = new System.Drawing.Point(20, 20);
            this._centerPanel.Margin = new System.Windows.Forms.Padding(0);
            this._centerPanel.Name = "_centerPanel";
            this._centerPanel.Size = new System.Drawing.Size(20, 20);
            this._centerPanel.TabIndex = 9;
            this._centerPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Direction_MouseDown);
            // 
            // _images
            // 
            this._images.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_images.ImageStream")));
            this._images.TransparentColor = System.Drawing.Color.Transparent;
            this._images.Images.SetKeyName(0, "CenterInactive");
            this._images.Images.SetKeyName(1, "rcOutActive");
            this._images.Images.SetKeyName(2, "rcOutOver");
            this._images.Images.SetKeyName(3, "rcOutSelected");
            this._images.Images.SetKeyName(4, "rcInActive");
            this._images.Images.SetKeyName(5, "rcInOver");
            this._images.Images.SetKeyName(6, "rcInSelected");
            this._images.Images.SetKeyName(7, "rc_Inactive");
            this._images.Images.SetKeyName(8, "tcOutActive");
            this._images.Images.SetKeyName(9, "tcOutOver");
            this._images.Images.SetKeyName(10, "tcOutSelected");
            this._images.Images.SetKeyName(11, "tcInActive");
            this._images.Images.SetKeyName(12, "tcInOver");
            this._images.Images.SetKeyName(13, "tcInSelected");
            this._images.Images.SetKeyName(14, "tc_Inactive");
            this._images.Images.SetKeyName(15, "trOutActive");
            this._images.Images.SetKeyName(16, "trOutOver");
            this._images.Images.SetKeyName(17, "trOutSelected");
            this._images.Images.SetKeyName(18, "trInActive");
            this._images.Images.SetKeyName(19, "trInOver");
            this._images.Images.SetKeyName(20, "trInSelected");
            this._images.Images.SetKeyName(21, "tr_Inactive");
            this._images.Images.SetKeyName(22, "tlOutActive");
            this._images.Images.SetKeyName(23, "tlOutOver");
            this._images.Images.SetKeyName(24, "tlOutSelected");
            this._images.Images.SetKeyName(25, "tlInActive");
            this._images.Images.SetKeyName(26, "tlInOver");
            this._images.Images.SetKeyName(27, "tlInSelected");
            this._images.Images.SetKeyName(28, "tl_Inactive");
            this._images.Images.SetKeyName(29, "bcOutActive");
            this._images.Images.SetKeyName(30, "bcOutOver");
            this._images.Images.SetKeyName(31, "bcOutSelected");
            this._images.Images.SetKeyName(32, "bcInActive");
            this._images.Images.SetKeyName(33, "bcInOver");
            this._images.Images.SetKeyName(34, "bcInSelected");
            this._images.Images.SetKeyName(35, "bc_Inactive");
            this._images.Images.SetKeyName(36, "brOutActive");
            this._images.Images.SetKeyName(37, "brOutOver");
            this._images.Images.SetKeyName(38, "brOutSelected");
            this._images.Images.SetKeyName(39, "brInActive");
            this._images.Images.SetKeyName(40, "brInOver");
            this._images.Images.SetKeyName(41, "brInSelected");
            this._images.Images.SetKeyName(42, "br_Inactive");
            this._images.Images.SetKeyName(43, "blOutActive");
            this._images.Images.SetKeyName(44, "blOutOver");
            this._images.Images.SetKeyName(45, "blOutselected");
            this._images.Images.SetKeyName(46, "blInActive");
            this._images.Images.SetKeyName(47, "blInOver");
            this._images.Images.SetKeyName(48, "blInSelected");
            this._images.Images.SetKeyName(49, "bl_Inactive");
            this._images.Images.SetKeyName(50, "lcOutActive");
            this._images.Images.SetKeyName(51, "lcOutOver");
            this._images.Images.SetKeyName(52, "lcOutSelected");
            this._images.Images.SetKeyName(53, "lcInActive");
            this._images.Images.SetKeyName(54, "lcInOver");
            this._images.Images.SetKeyName(55, "lcInSelected");
            this._images.Images.SetKeyName(56, "lc_Inactive");
            // 
            // DirectionControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._directionsPanel);
            this.Controls.Add(this._label);
            this.Name = "DirectionControl";
            this.Size = new System.Drawing.Size(129, 70);
            this._directionsPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.br)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tl)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label _label;
        private System.Windows.Forms.TableLayoutPanel _directionsPanel;
        private System.Windows.Forms.PictureBox br;
        private System.Windows.Forms.PictureBox bc;
        private System.Windows.Forms.PictureBox bl;
        private System.Windows.Forms.PictureBox rc;
        private System.Windows.Forms.PictureBox lc;
        private System.Windows.Forms.PictureBox tr;
        private System.Windows.Forms.PictureBox tc;
        private System.Windows.Forms.PictureBox tl;
        private System.Windows.Forms.ImageList _images;
        private System.Windows.Forms.Panel _centerPanel;
    }
}
