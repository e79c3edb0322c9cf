namespace Belnotro.DesignCenter.View
{
    partial class ButtonStateDialog
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ButtonStateDialog));
            this._mainTLPanel = new System.Windows.Forms.TableLayoutPanel();
            this._contentTLPanel = new System.Windows.Forms.TableLayoutPanel();
            this._topPanel = new System.Windows.Forms.Panel();
            this._label = new Belnotro.UIComponents.View.CustomControls.FBLabel();
            this._mainLabel = new Belnotro.UIComponents.View.CustomControls.FBLabel();
            this._buttonsPanel = new System.Windows.Forms.Panel();
            this._okButton = new Belnotro.UIComponents.View.CustomControls.FBButton();
            this._cancelButton = new Belnotro.UIComponents.View.CustomControls.FBButton();
            this._mainTLPanel.SuspendLayout();
            this._topPanel.SuspendLayout();
            this._buttonsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _mainTLPanel
            // 
            this._mainTLPanel.ColumnCount = 1;
            this._mainTLPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._mainTLPanel.Controls.Add(this._contentTLPanel, 0, 1);
            this._mainTLPanel.Controls.Add(this._topPanel, 0, 0);
            this._mainTLPanel.Controls.Add(this._buttonsPanel, 0, 2);
            this._mainTLPanel.Location = new System.Drawing.Point(0, 0);
            this._mainTLPanel.MinimumSize = new System.Drawing.Size(250, 0);
            this._mainTLPanel.Name = "_mainTLPanel";
            this._mainTLPanel.RowCount = 3;
            this._mainTLPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this._mainTLPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 160F));
            this._mainTLPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this._mainTLPanel.Size = new System.Drawing.Size(250, 246);
            this._mainTLPanel.TabIndex = 0;
            // 
            // _contentTLPanel
            // 
            this._contentTLPanel.ColumnCount = 1;
            this._contentTLPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this._contentTLPanel.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.AddColumns;
            this._contentTLPanel.Location = new System.Drawing.Point(2, 43);
            this._contentTLPanel.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this._contentTLPanel.Name = "_contentTLPanel";
            this._contentTLPanel.RowCount = 3;
            this._contentTLPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this._contentTLPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 18F));
            this._contentTLPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 38F));
            this._contentTLPanel.Size = new System.Drawing.Size(100, 154);
            this._contentTLPanel.TabIndex = 0;
            // 
            // _topPanel
            // 
            this._topPanel.BackColor = Belnotro.DesignCenter.Properties.Settings.Default.ApplicationBackground;
            this._topPanel.Controls.Add(this._label);
            this._topPanel.Controls.Add(this._mainLabel);
            this._topPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._topPanel.Location = new System.Drawing.Point(3, 3);
            this._topPanel.Name = "_topPanel";
            this._topPanel.Size = new System.Drawing.Size(244, 34);
            this._topPanel.TabIndex = 2;
            this._topPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this._topPanel_MouseDown);
            this._topPanel.MouseMove += new System.Windows.Forms.MouseEventHandler(this._topPanel_MouseMove);
            // 
            // _label
            // 
            this._label.AutoSize = true;
            this._label.Border = false;
            this._label.BorderColor = System.Drawing.Color.Black;
            this._label.BorderSize = 1;
            this._label.ClearCorners = false;
            this._label.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._label.ForeColor = System.Drawing.Color.White;
            this._label.Location = new System.Drawing.Point(164, 8);
            this._label.Name = "_label";
            this._label.Radius = 8;
            this._label.RoundedBorder = false;
            this._label.Size = new System.Drawing.Size(0, 17);
            this._label.TabIndex = 4;
            this._label.MouseDown += new System.Windows.Forms.MouseEventHandler(this._topPanel_MouseDown);
            this._label.MouseMove += new System.Windows.Forms.MouseEventHandler(this._topPanel_MouseMove);
            // 
            // _mainLabel
            // 
            this._mainLabel.AutoSize = true;
            this._mainLabel.Border = false;
            this._mainLabel.BorderColor = System.Drawing.Color.Black;
            this._mainLabel.BorderSize = 1;
            this._mainLabel.ClearCorners = false;
            this._mainLabel.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._mainLabel.Location = new System.Drawing.Point(3, 8);
            this._mainLabel.Name = "_mainLabel";
            this._mainLabel.Radius = 8;
            this._mainLabel.RoundedBorder = false;
            this._mainLabel.Size = new System.Drawing.Size(167, 17);
            this._mainLabel.TabIndex = 3;
            this._mainLabel.Text = "Customize Button States: ";
            this._mainLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this._topPanel_MouseDown);
            this._mainLabel.MouseMove += new System.Windows.Forms.MouseEventHandler(this._topPanel_MouseMove);
            this._mainLabel.Resize += new System.EventHandler(this._mainLabel_Resize);
            // 
            // _buttonsPanel
            // 
            this._buttonsPanel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._buttonsPanel.Controls.Add(this._okButton);
            this._buttonsPanel.Controls.Add(this._cancelButton);
            this._buttonsPanel.Location = new System.Drawing.Point(53, 204);
            this._buttonsPanel.Name = "_buttonsPanel";
            this._buttonsPanel.Size = new System.Drawing.Size(194, 38);
            this._buttonsPanel.TabIndex = 1;
            // 
            // _okButton
            // 
            this._okButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this._okButton.CurrentState = Belnotro.UIComponents.View.CustomControls.FBImageTextButton.ButtonState.Off;
            this._okButton.Disabled = ((System.Drawing.Image)(resources.GetObject("_okButton.Disabled")));
            this._okButton.Down = ((System.Drawing.Image)(resources.GetObject("_okButton.Down")));
            this._okButton.FlatAppearance.BorderSize = 0;
            this._okButton.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this._okButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this._okButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this._okButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._okButton.Location = new System.Drawing.Point(30, 10);
            this._okButton.Name = "_okButton";
            this._okButton.Off = ((System.Drawing.Image)(resources.GetObject("_okButton.Off")));
            this._okButton.Over = ((System.Drawing.Image)(resources.GetObject("_okButton.Over")));
            this._okButton.Size = new System.Drawing.Size(75, 23);
            this._okButton.TabIndex = 0;
            this._okButton.Text = "OK";
            this._okButton.UseVisualStyleBackColor = true;
            this._okButton.Click += new System.EventHandler(this._okButton_Click);
            // 
            // _cancelButton
            // 
            this._cancelButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this._cancelButton.CurrentState = Belnotro.UIComponents.View.CustomControls.FBImageTextButton.ButtonState.Off;
            this._cancelButton.Disabled = ((System.Drawing.Image)(resources.GetObject("_cancelButton.Disabled")));
            this._cancelButton.Down = ((System.Drawing.Image)(resources.GetObject("_cancelButton.Down")));
            this._cancelButton.FlatAppearance.BorderSize = 0;
            this._cancelButton.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this._cancelButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this._cancelButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this._cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._cancelButton.Location = new System.Drawing.Point(113, 10);
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.Off = ((System.Drawing.Image)(resources.GetObject("_cancelButton.Off")));
            this._cancelButton.Over = ((System.Drawing.Image)(resources.GetObject("_cancelButton.Over")));
            this._cancelButton.Size = new System.Drawing.Size(75, 23);
            this._cancelButton.TabIndex = 1;
            this._cancelButton.Text = "Cancel";
            this._cancelButton.UseVisualStyleBackColor = true;
            this._cancelButton.Click += new System.EventHandler(this._cancelButton_Click);
            // 
            // ButtonStateDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = Belnotro.DesignCenter.Properties.Settings.Default.ControlBackColor;
            this.Controls.Add(this._mainTLPanel);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MinimumSize = new System.Drawing.Size(250, 0);
            this.Name = "ButtonStateDialog";
            this.Size = new System.Drawing.Size(250, 246);
            this._mainTLPanel.ResumeLayout(false);
            this._topPanel.ResumeLayout(false);
            this._topPanel.PerformLayout();
            this._buttonsPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel _mainTLPanel;
        private System.Windows.Forms.TableLayoutPanel _contentTLPanel;
        private System.Windows.Forms.Panel _buttonsPanel;
        private Belnotro.UIComponents.View.CustomControls.FBButton _okButton;
        private Belnotro.UIComponents.View.CustomControls.FBButton _cancelButton;
        private System.Windows.Forms.Panel _topPanel;
        private Belnotro.UIComponents.View.CustomControls.FBLabel _mainLabel;
        private Belnotro.UIComponents.View.CustomControls.FBLabel _label;
    }
}
