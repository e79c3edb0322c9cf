namespace Belnotro.DesignCenter.View
{
    partial class BooleanControl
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
			this._true = new Belnotro.UIComponents.View.CustomControls.FBRadioButton();
			this._false = new Belnotro.UIComponents.View.CustomControls.FBRadioButton();
			this._label = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// _true
			// 
			this._true.AutoSize = true;
			this._true.Location = new System.Drawing.Point(46, 3);
			this._true.Name = "_true";
			this._true.Size = new System.Drawing.Size(47, 17);
			this._true.TabIndex = 0;
			this._true.TabStop = true;
			this._true.Text = "True";
			this._true.UseVisualStyleBackColor = true;
			this._true.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Control_MouseDown);
			this._true.Resize += new System.EventHandler(this._true_Resize);
			this._true.CheckedChanged += new System.EventHandler(this.RadioButton_CheckedChanged);
			// 
			// _false
			// 
			this._false.AutoSize = true;
			this._false.Location = new System.Drawing.Point(99, 3);
			this._false.Name = "_false";
			this._false.Size = new System.Drawing.Size(51, 17);
			this._false.TabIndex = 1;
			this._false.TabStop = true;
			this._false.Text = "False";
			this._false.UseVisualStyleBackColor = true;
			this._false.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Control_MouseDown);
			// 
			// _label
			// 
			this._label.AutoSize = true;
			this._label.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._label.Location = new System.Drawing.Point(3, 6);
			this._label.Name = "_label";
			this._label.Size = new System.Drawing.Size(37, 13);
			this._label.TabIndex = 2;
			this._label.Text = "Label:";
			this._label.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Control_MouseDown);
			this._label.Resize += new System.EventHandler(this._label_Resize);
			// 
			// BooleanControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.Controls.Add(this._label);
			this.Controls.Add(this._false);
			this.Controls.Add(this._true);
			this.Name = "BooleanControl";
			this.Padding = new System.Windows.Forms.Padding(3);
			this.Size = new System.Drawing.Size(156, 26);
			this.ResumeLayout(false);
			this.PerformLayout();

        }

        #endregion

		private Belnotro.UIComponents.View.CustomControls.FBRadioButton _true;
		private Belnotro.UIComponents.View.CustomControls.FBRadioButton _false;
		private System.Windows.Forms.Label _label;

    }
}
