namespace Belnotro.DesignCenter.View
{
    partial class RadioButtonControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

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
            this.m_contentPanel = new System.Windows.Forms.TableLayoutPanel();
            this.m_label = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_contentPanel
            // 
            this.m_contentPanel.AutoSize = true;
            this.m_contentPanel.ColumnCount = 1;
            this.m_contentPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.m_contentPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_contentPanel.Location = new System.Drawing.Point(3, 19);
            this.m_contentPanel.Name = "m_contentPanel";
            this.m_contentPanel.RowCount = 1;
            this.m_contentPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.m_contentPanel.Size = new System.Drawing.Size(100, 0);
            this.m_contentPanel.TabIndex = 0;
            // 
            // m_label
            // 
            this.m_label.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_label.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_label.Location = new System.Drawing.Point(3, 3);
            this.m_label.Name = "m_label";
            this.m_label.Size = new System.Drawing.Size(100, 16);
            this.m_label.TabIndex = 3;
            this.m_label.Text = "Label:";
            // 
            // RadioButtonControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.m_contentPanel);
            this.Controls.Add(this.m_label);
            this.Name = "RadioButtonControl";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Size = new System.Drawing.Size(106, 23);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel m_contentPanel;
        private System.Windows.Forms.Label m_label;
    }
}
