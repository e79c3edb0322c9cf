/*
 * Plays a SWF file in an embedded Flash control, either borderless over the whole screen or in a
 * dialog sized to the movie with a message label below. PlaySWF sets the layout, loads the movie,
 * then shows and activates the form. Escape, Ctrl+Q, Ctrl+W or a "quit" command from the movie
 * closes it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Belnotro.UIComponents.View.CustomControls;

namespace Belnotro.FlashPreview
{
	public class PreviewForm : FBForm
	{
		private System.ComponentModel.IContainer components;
		private Label _messageLabel;
		private f_in_box__lib.f_in_box__control _flashControl;

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PreviewForm));
			this._messageLabel = new System.Windows.Forms.Label();
			this._flashControl = new f_in_box__lib.f_in_box__control();
			this.SuspendLayout();
			// 
			// _messageLabel
			// 
			this._messageLabel.BackColor = System.Drawing.Color.Transparent;
			this._messageLabel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._messageLabel.Location = new System.Drawing.Point(0, 240);
			this._messageLabel.Name = "_messageLabel";
			this._messageLabel.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
			this._messageLabel.Size = new System.Drawing.Size(320, 36);
			this._messageLabel.TabIndex = 1;
			// 
			// _flashControl
			// 
			this._flashControl.Context = "EFC802F3-5A55-48b8-9B1C-43F15A9ADE07";
			this._flashControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this._flashControl.Location = new System.Drawing.Point(0, 0);
			this._flashControl.Name = "_flashControl";
			this._flashControl.Size = new System.Drawing.Size(320, 240);
			this._flashControl.TabIndex = 0;
			this._flashControl.OnFSCommand += new f_in_box__lib.f_in_box__control.OnFSCommandEventHandler(this._flashControl_OnFSCommand);
			this._flashControl.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this._flashControl_PreviewKeyDown);
			// 
			// PreviewForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.ClientSize = new System.Drawing.Size(320, 276);
			this.Controls.Add(this._flashControl);
			this.Controls.Add(this._messageLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimizeBox = true;
			this.Name = "PreviewForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Preview";
			this.ResumeLayout(false);

		}
		#endregion

		public PreviewForm()
		{
			this.InitializeComponent();
		}

		public void PlaySWF( string filePath )
		{
			PlaySWF(filePath, Size.Empty );
		}

		public void PlaySWF( string filePath , Size size )
		{
			try
			{
				// An empty size selects full-screen mode, covering the bounds of the screen the
				// form is on.
				if( size.IsEmpty )
				{
					this.FormBorderStyle = FormBorderStyle.None;
					this._messageLabel.Text = string.Empty;
					this._messageLabel.Visible = false;

					this.Bounds = Screen.FromControl( this ).Bounds;
				}
				else
				{
                    //don't do this on full screen, or the close button will be off the screen! 
                    this.FormBorderStyle = FormBorderStyle.FixedDialog;
                    
                    this._messageLabel.Visible = true;

                    // Adds room for the border and the 36-pixel label, so a 320x240 movie gives a
                    // 326x308 window.
                    this.Size = new Size( size.Width + 6, size.Height + 68 );

					this.CenterToScreen();
				}

				this.PerformLayout();

				//Load the file into the player
				this._flashControl.FlashMethod_LoadMovie( 0, filePath );
				
				this.Show();
				this.Activate();
			}
			catch( Exception e )
			{
				// If loading fails, the error is shown in a message box and the form is not shown.
				MessageBox.Show( "Problem loading swf: " + e.Message + "\n" + e.StackTrace );
			}
		}

		public string Message
		{
			get { return _messageLabel.Text; }
			set { _messageLabel.Text = value; }
		}

		private void _flashControl_PreviewKeyDown( object sender, PreviewKeyDownEventArgs e )
		{
			switch( e.KeyData )
			{
				case Keys.Escape:
				case ( Keys.Control | Keys.Q ):
				case ( Keys.Control | Keys.W ):
					this.Close();
					break;
				default:
					// Other keys are marked as input keys so the Flash control receives them.
					e.IsInputKey = true;
					break;
			}
		}

		private void _flashControl_OnFSCommand( object sender, string command, string args )
		{
			// Only "quit" is handled, and any other command is ignored.
			if( "quit".Equals( command ) )
			{
				this.Close();
			}
		}
		
	}
}
