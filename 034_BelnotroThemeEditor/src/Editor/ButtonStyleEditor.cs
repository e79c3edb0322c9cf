/*
 * A form for editing a ButtonStyle. It loads four state images (Off, Over, Down, Disabled) from
 * files and keeps the state images the same pixel size as the active image. All four previews
 * share one scale9 grid. The constructor copies the style into the controls. Image_Click loads and
 * size-checks images, iaButton1_Click writes the controls back into Style and closes the form, and
 * btnClear_Click empties both the controls and Style. The size field is shared state across these
 * handlers.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using Belnotro.UIComponents.View.CustomControls;
using System.Windows.Forms;
using Belnotro.ThemeEditor.Controls;
using System.Drawing.Imaging;
using Belnotro.ThemeEditor.Model;

namespace Belnotro.ThemeEditor.Editor
{
	public class ButtonStyleEditor : FBForm
	{
		private System.ComponentModel.IContainer components;

		private CrazyScale9Grid scale9Grid1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.GroupBox groupBox4;
		private FBButton iaButton1;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private Scale9View picNormal;
		private Scale9View picDisabled;
		private Scale9View picDown;
		private Scale9View picOver;
		private BorderSelect borderSelect1;
		private FontSelect fontSelect1;
		private System.Windows.Forms.Button button1;
		private FBButton btnClear;

		/// <summary>
		/// Reference pixel size taken from the active image. A width of 0 means no reference yet,
		/// so the next image loaded is accepted at any size.
		/// </summary>
		private System.Drawing.Size size = new System.Drawing.Size(0,0);
		public Belnotro.ThemeEditor.Model.ButtonStyle Style;

		public ButtonStyleEditor(Belnotro.ThemeEditor.Model.ButtonStyle style)
		{
			InitializeComponent();
			// A null argument becomes a fresh ButtonStyle, so the Style field is never null after
			// construction.
			if (style == null) { style = new Belnotro.ThemeEditor.Model.ButtonStyle();}
			Style = style;
			
			borderSelect1.Border = style.Border;
			fontSelect1.FontInfo = style.Font;
			
			if (style.States != null) {
				picNormal.Image = style.States["Off"];
				scale9Grid1.Image = picNormal.Image;
				picDown.Image =  style.States["Down"];
				picOver.Image =  style.States["Over"];
				picDisabled.Image =  style.States["Disabled"];
			}

			// Loading a saved active image sets the reference size, so later loads are checked
			// against it.
			if (picNormal.Image != null) {size = picNormal.Image.Size;}
			
			scale9Grid1.Scale9 = style.Scale9;
			scale9Grid1.ScaleChanged += new EventHandler(scale9Grid1_ScaleChanged);
			// Scale9 was set before the handler was subscribed, so calling it directly pushes the
			// initial grid into the four previews.
			scale9Grid1_ScaleChanged(null,null);
		}

		/// <summary>
		/// Copies the grid's current Scale9 into every preview and turns scale9 mode on. It runs on
		/// each grid change and after each image load.
		/// </summary>
		private void scale9Grid1_ScaleChanged(object sender, EventArgs e)
		{
			picNormal.Scale9Mode = true;
			picNormal.Scale9 = scale9Grid1.Scale9;

			picOver.Scale9Mode = true;
			picOver.Scale9 = scale9Grid1.Scale9;

			picDown.Scale9Mode = true;
			picDown.Scale9 = scale9Grid1.Scale9;

			picDisabled.Scale9Mode = true;
			picDisabled.Scale9 = scale9Grid1.Scale9;
		}


		private void Image_Click(object sender, System.EventArgs e)
		{
			openFileDialog1.Filter = "Image Files|*.jpg;*.png;*.gif";
			openFileDialog1.FileName = "";
			// Other states are refused until the active image exists, because that image fixes the
			// reference size.
			if (sender != picNormal && picNormal.Image == null) 
			{
				MessageBox.Show("Please choose an image for the active state before selecting others.");
				return;
			}
			if (openFileDialog1.ShowDialog() == DialogResult.OK) {
				Image i = Image.FromFile(openFileDialog1.FileName, false);
				// Suppose the reference is 120x24 and a 100x24 image is picked. For Over, Down or
				// Disabled the user is told and the image is dropped. For the active state, if
				// other images exist, OK resets everything through btnClear_Click and Cancel keeps
				// the old image; if none exist, the new size simply replaces the reference.
				if (size.Width != 0 && i.Size != size) {
					if (sender == picNormal)
					{
						if (picDisabled.Image != null || picDown.Image != null || picOver.Image != null)
						{
							if (MessageBox.Show("Sorry, but all images must be the same size as the original active state. Click OK to clear the others and load new images, or click Cancel to retain the original image.", "Incorrect size", MessageBoxButtons.OKCancel) == DialogResult.OK)
							{
								btnClear_Click(null, null);
							}
							else
							{
								return;
							}
						}
					}
					else
					{
						MessageBox.Show("Sorry, but all images must be the same size as the original active state. Please select another.");
						return;
					}
				}
				// Set after the checks, so it also restores a reference that a reset zeroed.
				size = i.Size;
				if (sender is PictureBox) { 
					((PictureBox)sender).Image = i;
				} else if (sender is Scale9View) {
					((Scale9View)sender).Image = i;
				}				
				// Only the active image feeds the grid editor.
				if (sender == picNormal) { scale9Grid1.Image = picNormal.Image;}
				scale9Grid1_ScaleChanged(null,null);
			}
		}
		private void picNormal_Load(object sender, System.EventArgs e)
		{

		}

		private void iaButton1_Click(object sender, System.EventArgs e)
		{
			// Writes into the same Style instance held since construction, so the caller can read
			// the edits from it after Close.
			Style.Scale9 = scale9Grid1.Scale9;
			Style.Border = borderSelect1.Border;
			Style.Font = fontSelect1.FontInfo;
			Style.States["Off"] = picNormal.Image;
			Style.States["Over"] = picOver.Image;
			Style.States["Down"] = picDown.Image;
			Style.States["Disabled"] = picDisabled.Image;
			Close();
		}

		private void btnClear_Click(object sender, System.EventArgs e)
		{
			Style.Scale9 = null;
			scale9Grid1.Scale9 = null;
			scale9Grid1.Image = null;

			fontSelect1.FontInfo = null;
			borderSelect1.Border = null;
			picNormal.Image = null;
			picNormal.Scale9Mode = false;
			picNormal.Scale9 = null;
			picNormal.Refresh();

			// Zeroed so the next active image sets a new reference size.
			size = new System.Drawing.Size(0,0);
			
			picOver.Image = null;
			picOver.Scale9Mode = false;
			picOver.Scale9 = null;
			picOver.Refresh();

			picDown.Image = null;
			picDown.Scale9Mode = false;
			picDown.Scale9 = null;
			picDown.Refresh();

			picDisabled.Image = null;
			picDisabled.Scale9Mode = false;
			picDisabled.Scale9 = null;
			picDisabled.Refresh();

			// Style itself is cleared here, so Reset changes it even if the form is closed without
			// saving.
			Style.Border = null;
			Style.Font = null;
			Style.States["Off"] = null;
			Style.States["Over"] = null;
			Style.States["Down"] = null;
			Style.States["Disabled"] = null;
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ButtonStyleEditor));
			Belnotro.ThemeEditor.Model.FontInfo fontInfo1 = new Belnotro.ThemeEditor.Model.FontInfo();
			Belnotro.ThemeEditor.Model.Border border1 = new Belnotro.ThemeEditor.Model.Border();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.iaButton1 = new Belnotro.UIComponents.View.CustomControls.FBButton();
			this.btnClear = new Belnotro.UIComponents.View.CustomControls.FBButton();
			this.fontSelect1 = new FontSelect();
			this.borderSelect1 = new BorderSelect();
			this.scale9Grid1 = new CrazyScale9Grid();
			this.picDisabled = new Scale9View();
			this.picDown = new Scale9View();
			this.picOver = new Scale9View();
			this.picNormal = new Scale9View();
			this.groupBox3.SuspendLayout();
			this.groupBox4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.scale9Grid1)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(37, 51);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(37, 13);
			this.label1.TabIndex = 5;
			this.label1.Text = "Active";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(44, 113);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(30, 13);
			this.label2.TabIndex = 6;
			this.label2.Text = "Over";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(39, 177);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(35, 13);
			this.label3.TabIndex = 7;
			this.label3.Text = "Down";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(26, 240);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(48, 13);
			this.label4.TabIndex = 8;
			this.label4.Text = "Disabled";
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.picDisabled);
			this.groupBox3.Controls.Add(this.picDown);
			this.groupBox3.Controls.Add(this.picOver);
			this.groupBox3.Controls.Add(this.picNormal);
			this.groupBox3.Controls.Add(this.label4);
			this.groupBox3.Controls.Add(this.label1);
			this.groupBox3.Controls.Add(this.label3);
			this.groupBox3.Controls.Add(this.label2);
			this.groupBox3.Location = new System.Drawing.Point(18, 12);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(393, 264);
			this.groupBox3.TabIndex = 18;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "States";
			// 
			// groupBox4
			// 
			this.groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.groupBox4.Controls.Add(this.scale9Grid1);
			this.groupBox4.Location = new System.Drawing.Point(417, 12);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(443, 264);
			this.groupBox4.TabIndex = 19;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Scale9";
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.FileName = "openFileDialog1";
			// 
			// iaButton1
			// 
			this.iaButton1.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.iaButton1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.iaButton1.CurrentState = FBImageTextButton.ButtonState.Off;
			this.iaButton1.Disabled = ((System.Drawing.Image)(resources.GetObject("iaButton1.Disabled")));
			this.iaButton1.Down = ((System.Drawing.Image)(resources.GetObject("iaButton1.Down")));
			this.iaButton1.FlatAppearance.BorderSize = 0;
			this.iaButton1.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
			this.iaButton1.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.iaButton1.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.iaButton1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.iaButton1.Location = new System.Drawing.Point(714, 310);
			this.iaButton1.Name = "iaButton1";
			this.iaButton1.Off = ((System.Drawing.Image)(resources.GetObject("iaButton1.Off")));
			this.iaButton1.Over = ((System.Drawing.Image)(resources.GetObject("iaButton1.Over")));
			this.iaButton1.Size = new System.Drawing.Size(143, 24);
			this.iaButton1.TabIndex = 20;
			this.iaButton1.Text = "Save Button Style";
			this.iaButton1.UseVisualStyleBackColor = true;
			this.iaButton1.Click += new System.EventHandler(this.iaButton1_Click);
			// 
			// btnClear
			// 
			this.btnClear.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnClear.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.btnClear.CurrentState = FBImageTextButton.ButtonState.Off;
			this.btnClear.Disabled = ((System.Drawing.Image)(resources.GetObject("btnClear.Disabled")));
			this.btnClear.Down = ((System.Drawing.Image)(resources.GetObject("btnClear.Down")));
			this.btnClear.FlatAppearance.BorderSize = 0;
			this.btnClear.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
			this.btnClear.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.btnClear.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.btnClear.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnClear.Location = new System.Drawing.Point(626, 310);
			this.btnClear.Name = "btnClear";
			this.btnClear.Off = ((System.Drawing.Image)(resources.GetObject("btnClear.Off")));
			this.btnClear.Over = ((System.Drawing.Image)(resources.GetObject("btnClear.Over")));
			this.btnClear.Size = new System.Drawing.Size(75, 23);
			this.btnClear.TabIndex = 23;
			this.btnClear.Text = "Reset";
			this.btnClear.UseVisualStyleBackColor = true;
			this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
			// 
			// fontSelect1
			// 
			this.fontSelect1.AutoSize = true;
			this.fontSelect1.FontInfo = fontInfo1;
			this.fontSelect1.Location = new System.Drawing.Point(160, 304);
			this.fontSelect1.Name = "fontSelect1";
			this.fontSelect1.Size = new System.Drawing.Size(251, 116);
			this.fontSelect1.TabIndex = 22;
			this.fontSelect1.Visible = false;
			// 
			// borderSelect1
			// 
			this.borderSelect1.Border = border1;
			this.borderSelect1.Location = new System.Drawing.Point(160, 427);
			this.borderSelect1.Name = "borderSelect1";
			this.borderSelect1.Size = new System.Drawing.Size(139, 80);
			this.borderSelect1.TabIndex = 21;
			this.borderSelect1.Visible = false;
			// 
			// scale9Grid1
			// 
			this.scale9Grid1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.scale9Grid1.Image = null;
			this.scale9Grid1.Location = new System.Drawing.Point(6, 19);
			this.scale9Grid1.Name = "scale9Grid1";
			this.scale9Grid1.Scale9 = null;
			this.scale9Grid1.ShowGrid = true;
			this.scale9Grid1.Size = new System.Drawing.Size(431, 239);
			this.scale9Grid1.TabIndex = 4;
			this.scale9Grid1.TabStop = false;
			// 
			// picDisabled
			// 
			this.picDisabled.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.picDisabled.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.picDisabled.Image = null;
			this.picDisabled.Location = new System.Drawing.Point(97, 195);
			this.picDisabled.Name = "picDisabled";
			this.picDisabled.Scale9 = null;
			this.picDisabled.Scale9Mode = false;
			this.picDisabled.Size = new System.Drawing.Size(271, 58);
			this.picDisabled.SizeMode = System.Windows.Forms.ImageLayout.Zoom;
			this.picDisabled.TabIndex = 12;
			this.picDisabled.Click += new System.EventHandler(this.Image_Click);
			// 
			// picDown
			// 
			this.picDown.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.picDown.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.picDown.Image = null;
			this.picDown.Location = new System.Drawing.Point(97, 132);
			this.picDown.Name = "picDown";
			this.picDown.Scale9 = null;
			this.picDown.Scale9Mode = false;
			this.picDown.Size = new System.Drawing.Size(271, 58);
			this.picDown.SizeMode = System.Windows.Forms.ImageLayout.Zoom;
			this.picDown.TabIndex = 11;
			this.picDown.Click += new System.EventHandler(this.Image_Click);
			// 
			// picOver
			// 
			this.picOver.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.picOver.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.picOver.Image = null;
			this.picOver.Location = new System.Drawing.Point(97, 69);
			this.picOver.Name = "picOver";
			this.picOver.Scale9 = null;
			this.picOver.Scale9Mode = false;
			this.picOver.Size = new System.Drawing.Size(271, 57);
			this.picOver.SizeMode = System.Windows.Forms.ImageLayout.Zoom;
			this.picOver.TabIndex = 10;
			this.picOver.Click += new System.EventHandler(this.Image_Click);
			// 
			// picNormal
			// 
			this.picNormal.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.picNormal.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.picNormal.Image = null;
			this.picNormal.Location = new System.Drawing.Point(97, 12);
			this.picNormal.Name = "picNormal";
			this.picNormal.Scale9 = null;
			this.picNormal.Scale9Mode = false;
			this.picNormal.Size = new System.Drawing.Size(271, 52);
			this.picNormal.SizeMode = System.Windows.Forms.ImageLayout.Zoom;
			this.picNormal.TabIndex = 9;
			this.picNormal.Load += new System.EventHandler(this.picNormal_Load);
			this.picNormal.Click += new System.EventHandler(this.Image_Click);
			// 
			// ButtonStyleEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(872, 336);
			this.Controls.Add(this.btnClear);
			this.Controls.Add(this.fontSelect1);
			this.Controls.Add(this.borderSelect1);
			this.Controls.Add(this.iaButton1);
			this.Controls.Add(this.groupBox4);
			this.Controls.Add(this.groupBox3);
			this.Name = "ButtonStyleEditor";
			this.Text = "Button Style";
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.groupBox4.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.scale9Grid1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
