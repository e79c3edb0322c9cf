namespace Belnotro.DesignCenter.PageEditor {
	partial class SWFControl {
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.f_in_box__control1 = new f_in_box__lib.f_in_box__control();
			this.SuspendLayout();
			// 
			// f_in_box__control1
			// 
			this.f_in_box__control1.Context = "EFC802F3-5A55-48b8-9B1C-43F15A9ADE07";
			this.f_in_box__control1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.f_in_box__control1.FlashProperty_AlignMode = 0;
			this.f_in_box__control1.FlashProperty_AllowScriptAccess = "";
			this.f_in_box__control1.FlashProperty_BackgroundColor = -1;
			this.f_in_box__control1.FlashProperty_Base = "";
			this.f_in_box__control1.FlashProperty_BGColor = "";
			this.f_in_box__control1.FlashProperty_DeviceFont = false;
			this.f_in_box__control1.FlashProperty_EmbedMovie = false;
			this.f_in_box__control1.FlashProperty_FlashVars = "";
			this.f_in_box__control1.FlashProperty_FrameNum = -1;
			this.f_in_box__control1.FlashProperty_Loop = true;
			this.f_in_box__control1.FlashProperty_Menu = true;
			this.f_in_box__control1.FlashProperty_Movie = "";
			this.f_in_box__control1.FlashProperty_MovieData = "";
			this.f_in_box__control1.FlashProperty_Playing = true;
			this.f_in_box__control1.FlashProperty_Quality = 1;
			this.f_in_box__control1.FlashProperty_Quality2 = "High";
			this.f_in_box__control1.FlashProperty_SAlign = "";
			this.f_in_box__control1.FlashProperty_Scale = "ShowAll";
			this.f_in_box__control1.FlashProperty_ScaleMode = 0;
			this.f_in_box__control1.FlashProperty_Stacking = "";
			this.f_in_box__control1.FlashProperty_SWRemote = "";
			this.f_in_box__control1.FlashProperty_WMode = "Window";
			this.f_in_box__control1.Location = new System.Drawing.Point(0, 0);
			this.f_in_box__control1.Name = "f_in_box__control1";
			this.f_in_box__control1.Size = new System.Drawing.Size(810, 60);
			this.f_in_box__control1.StandardMenu = false;
			this.f_in_box__control1.TabIndex = 4;
			this.f_in_box__control1.Text = "f_in_box__control1";
			this.f_in_box__control1.TransparentMode = false;
			this.f_in_box__control1.OnFlashCall += new f_in_box__lib.f_in_box__control.OnFlashCallEventHandler(this.f_in_box__control1_OnFlashCall);
			this.f_in_box__control1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.f_in_box__control1_MouseDown);
			// 
			// SWFControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.f_in_box__control1);
			this.Margin = new System.Windows.Forms.Padding(0);
			this.MaximumSize = new System.Drawing.Size(2400, 60);
			this.MinimumSize = new System.Drawing.Size(0, 60);
			this.Name = "SWFControl";
			this.Size = new System.Drawing.Size(810, 60);
			this.ResumeLayout(false);
		}

		private f_in_box__lib.f_in_box__control f_in_box__control1;
	}
}
