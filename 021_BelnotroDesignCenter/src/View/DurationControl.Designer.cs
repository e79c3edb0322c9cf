namespace Belnotro.DesignCenter.View
{
    partial class DurationControl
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.durationLabel2 = new System.Windows.Forms.Label();
            this.durationNUPControl = new Belnotro.UIComponents.View.CustomControls.FBNumericUpDown();
            this.durationLabel1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.durationNUPControl)).BeginInit();
            this.SuspendLayout();
            // 
            // durationLabel2
            // 
            this.durationLabel2.AutoSize = true;
            this.durationLabel2.Location = new System.Drawing.Point(108, 8);
            this.durationLabel2.Name = "durationLabel2";
            this.durationLabel2.Size = new System.Drawing.Size(49, 13);
            this.durationLabel2.TabIndex = 9;
            this.durationLabel2.Text = "seconds";
            // 
            // durationNUPControl
            // 
            this.durationNUPControl.Border = false;
            this.durationNUPControl.BorderColor = System.Drawing.Color.Black;
            this.durationNUPControl.BorderSize = 1;
            this.durationNUPControl.DecimalPlaces = 1;
            this.durationNUPControl.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.durationNUPControl.Location = new System.Drawing.Point(58, 5);
            this.durationNUPControl.Maximum = new decimal(new int[] { 99950, 0, 0, 131072 });
            this.durationNUPControl.Measure = "";
            this.durationNUPControl.Minimum = new decimal(new int[] { 1, 0, 0, 65536 });
            this.durationNUPControl.Name = "durationNUPControl";
            this.durationNUPControl.Size = new System.Drawing.Size(48, 22);
            this.durationNUPControl.TabIndex = 8;
            this.durationNUPControl.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.durationNUPControl.Wrap = false;
            this.durationNUPControl.ValueChanged += new System.EventHandler(this.durationControl_ValueChanged);
            // 
            // durationLabel1
            // 
            this.durationLabel1.AutoSize = true;
            this.durationLabel1.Location = new System.Drawing.Point(0, 8);
            this.durationLabel1.Margin = new System.Windows.Forms.Padding(2, 0, 3, 0);
            this.durationLabel1.Name = "durationLabel1";
            this.durationLabel1.Size = new System.Drawing.Size(56, 13);
            this.durationLabel1.TabIndex = 7;
            this.durationLabel1.Text = "Duration:";
            // 
            // DurationControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.durationNUPControl);
            this.Controls.Add(this.durationLabel2);
            this.Controls.Add(this.durationLabel1);
            this.Name = "DurationControl";
            this.Size = new System.Drawing.Size(162, 30);
            ((System.ComponentModel.ISupportInitialize)(this.durationNUPControl)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label durationLabel2;
        private Belnotro.UIComponents.View.CustomControls.FBNumericUpDown durationNUPControl;
        private System.Windows.Forms.Label durationLabel1;
    }
}
