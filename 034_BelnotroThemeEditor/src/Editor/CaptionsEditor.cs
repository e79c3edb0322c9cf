/*
 * Shows a dialog for editing one Captions object. The constructor copies its font, border,
 * background, line count and width into the child controls, and the Ok handler copies the
 * controls' values back into the same object and closes the form. Each value passes from the model
 * to a control and back only through these two methods.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Belnotro.ThemeEditor.Editor
{
	/// <summary>
	/// Summary description for CaptionsEditor.
	/// </summary>
	public class CaptionsEditor : System.Windows.Forms.Form
	{
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Holds the object passed to the constructor, not a copy, so the Ok handler's assignments
		/// are seen by whoever holds that object.
		/// </summary>
		public Belnotro.ThemeEditor.Model.Captions Caption;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CaptionsEditor));
            Belnotro.ThemeEditor.Model.Border border1 = new Belnotro.ThemeEditor.Model.Border();
            Belnotro.ThemeEditor.Model.FontInfo fontInfo1 = new Belnotro.ThemeEditor.Model.FontInfo();
            Belnotro.ThemeEditor.Model.Background background1 = new Belnotro.ThemeEditor.Model.Background();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.button1 = new Belnotro.UIComponents.View.CustomControls.FBButton();
            this.numLines = new Belnotro.UIComponents.View.CustomControls.FBNumericUpDown();
            this.numPercent = new Belnotro.UIComponents.View.CustomControls.FBNumericUpDown();
            this.borderSelect1 = new Belnotro.ThemeEditor.Controls.BorderSelect();
            this.fontSelect1 = new Belnotro.ThemeEditor.Controls.FontSelect();
            this.backgroundControl1 = new Belnotro.ThemeEditor.Controls.BackgroundControl();
            ((System.ComponentModel.ISupportInitialize)(this.numLines)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPercent)).BeginInit();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(234, 404);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 13);
            this.label2.TabIndex = 22;
            this.label2.Text = "Width (percent)";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(66, 404);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(35, 13);
            this.label3.TabIndex = 23;
            this.label3.Text = "Lines:";
            // 
            // button1
            // 
            this.button1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.button1.CurrentState = Belnotro.UIComponents.View.CustomControls.FBImageTextButton.ButtonState.Normal;
            this.button1.Disabled = ((System.Drawing.Image)(resources.GetObject("button1.Disabled")));
            this.button1.Down = ((System.Drawing.Image)(resources.GetObject("button1.Down")));
            this.button1.FlatAppearance.BorderSize = 0;
            this.button1.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.button1.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.button1.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button1.Location = new System.Drawing.Point(384, 447);
            this.button1.Name = "button1";
            this.button1.Off = ((System.Drawing.Image)(resources.GetObject("button1.Off")));
            this.button1.Over = ((System.Drawing.Image)(resources.GetObject("button1.Over")));
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 24;
            this.button1.Text = "Ok";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // numLines
            // 
            this.numLines.Border = false;
            this.numLines.BorderColor = System.Drawing.Color.Black;
            this.numLines.BorderSize = 1;
            this.numLines.Location = new System.Drawing.Point(107, 402);
            this.numLines.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numLines.Measure = "";
            this.numLines.Name = "numLines";
            this.numLines.Size = new System.Drawing.Size(44, 20);
            this.numLines.TabIndex = 21;
            this.numLines.Wrap = false;
            // 
            // numPercent
            // 
            this.numPercent.Border = false;
            this.numPercent.BorderColor = System.Drawing.Color.Black;
            this.numPercent.BorderSize = 1;
            this.numPercent.Location = new System.Drawing.Point(320, 402);
            this.numPercent.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numPercent.Measure = "";
            this.numPercent.Name = "numPercent";
            this.numPercent.Size = new System.Drawing.Size(120, 20);
            this.numPercent.TabIndex = 20;
            this.numPercent.Wrap = false;
            // 
            // borderSelect1
            // 
            this.borderSelect1.Border = border1;
            this.borderSelect1.Location = new System.Drawing.Point(66, 323);
            this.borderSelect1.Name = "borderSelect1";
            this.borderSelect1.Size = new System.Drawing.Size(141, 78);
            this.borderSelect1.TabIndex = 25;
            // 
            // fontSelect1
            // 
            this.fontSelect1.AutoSize = true;
            this.fontSelect1.FontInfo = fontInfo1;
            this.fontSelect1.Location = new System.Drawing.Point(203, 323);
            this.fontSelect1.Name = "fontSelect1";
            this.fontSelect1.Size = new System.Drawing.Size(251, 116);
            this.fontSelect1.TabIndex = 26;
            // 
            // backgroundControl1
            // 
            background1.FileName = null;
            background1.Image = null;
            this.backgroundControl1.Background = background1;
            this.backgroundControl1.Location = new System.Drawing.Point(0, 0);
            this.backgroundControl1.Name = "backgroundControl1";
            this.backgroundControl1.Size = new System.Drawing.Size(462, 325);
            this.backgroundControl1.TabIndex = 27;
            // 
            // CaptionsEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(461, 484);
            this.Controls.Add(this.backgroundControl1);
            this.Controls.Add(this.fontSelect1);
            this.Controls.Add(this.borderSelect1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.numLines);
            this.Controls.Add(this.numPercent);
            this.Name = "CaptionsEditor";
            this.Text = "CaptionsEditor";
            ((System.ComponentModel.ISupportInitialize)(this.numLines)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPercent)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
        private Belnotro.UIComponents.View.CustomControls.FBNumericUpDown numPercent;
        private Belnotro.UIComponents.View.CustomControls.FBNumericUpDown numLines;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private Belnotro.ThemeEditor.Controls.BorderSelect borderSelect1;
        private Belnotro.ThemeEditor.Controls.FontSelect fontSelect1;
        private Belnotro.ThemeEditor.Controls.BackgroundControl backgroundControl1;
        private Belnotro.UIComponents.View.CustomControls.FBButton button1;

        public CaptionsEditor(Belnotro.ThemeEditor.Model.Captions c)
        {
            InitializeComponent();
            
            this.Caption = c;
            
            // Runs after InitializeComponent so the model's objects replace the empty Border,
            // FontInfo and Background the designer code gave the controls.
            fontSelect1.FontInfo = c.Font;
            borderSelect1.Border = c.Border;
            backgroundControl1.Background = c.Background;
            numLines.Value = (decimal)c.Lines;
            numPercent.Value = (decimal)c.Width;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Lines and Width reach Caption only here, so closing the form any other way leaves
            // them as they were.
            Caption.Background = backgroundControl1.Background;
            Caption.Font = fontSelect1.FontInfo;
            Caption.Border = borderSelect1.Border;
            // Casting decimal to int truncates toward zero, so 12.7 would become 12.
            Caption.Lines = (int)numLines.Value;
            Caption.Width = (int)numPercent.Value;

            this.Close();
        }
	}
}
