/*
 * Shows a fatal exception to the user and builds a text report of it. The constructor logs the
 * exception, fills the type and message boxes, and then calls buildMessage. buildMessage reads
 * exceptionTypeTextBox, so that box must be filled first. It writes the stack traces into the
 * trace box and keeps a longer report in _errorMessage. The Exit button is both the accept and the
 * cancel button, so Enter and Escape both close the dialog with OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Reflection;
using System.Text;
using Belnotro.Properties;
using Belnotro.UIComponents.View.CustomControls;
using Belnotro.Utils.UI;


namespace Belnotro.Main.View
{
	/// <summary>
	/// Shows the details of a fatal exception.
	/// </summary>
	public class ExceptionInformationForm : FBForm
	{
		#region Windows Form Designer generated code
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Controls
		private System.Windows.Forms.TextBox exceptionTypeTextBox;
		private System.Windows.Forms.TextBox traceTextBox;
		private System.Windows.Forms.TextBox messageTextBox;
		private System.Windows.Forms.Label messageLabel;
		private System.Windows.Forms.PictureBox errorIconBox;
		private System.Windows.Forms.Button sendErrorButton;
		private System.Windows.Forms.Button exitButton;
		private System.Windows.Forms.Label traceLabel;
		private System.Windows.Forms.Label mesageLabel;
		#endregion Controls

		#region privates
		private Exception _exception;
		private string _errorMessage;
		#endregion privates

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit Dispose call, not during
			// finalization.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		private void InitializeComponent()
		{
            this.exceptionTypeTextBox = new System.Windows.Forms.TextBox();
            this.traceTextBox = new System.Windows.Forms.TextBox();
            this.messageTextBox = new System.Windows.Forms.TextBox();
            this.messageLabel = new System.Windows.Forms.Label();
            this.errorIconBox = new System.Windows.Forms.PictureBox();
            this.sendErrorButton = new System.Windows.Forms.Button();
            this.exitButton = new System.Windows.Forms.Button();
            this.traceLabel = new System.Windows.Forms.Label();
            this.mesageLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.errorIconBox)).BeginInit();
            this.SuspendLayout();
            // 
            // exceptionTypeTextBox
            // 
            this.exceptionTypeTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.exceptionTypeTextBox.Location = new System.Drawing.Point(12, 47);
            this.exceptionTypeTextBox.Name = "exceptionTypeTextBox";
            this.exceptionTypeTextBox.ReadOnly = true;
            this.exceptionTypeTextBox.Size = new System.Drawing.Size(489, 22);
            this.exceptionTypeTextBox.TabIndex = 1;
            // 
            // traceTextBox
            // 
            this.traceTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.traceTextBox.Location = new System.Drawing.Point(12, 177);
            this.traceTextBox.Multiline = true;
            this.traceTextBox.Name = "traceTextBox";
            this.traceTextBox.ReadOnly = true;
            this.traceTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.traceTextBox.Size = new System.Drawing.Size(489, 113);
            this.traceTextBox.TabIndex = 5;
            // 
            // messageTextBox
            // 
            this.messageTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.messageTextBox.Location = new System.Drawing.Point(12, 105);
            this.messageTextBox.Multiline = true;
            this.messageTextBox.Name = "messageTextBox";
            this.messageTextBox.ReadOnly = true;
            this.messageTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.messageTextBox.Size = new System.Drawing.Size(489, 40);
            this.messageTextBox.TabIndex = 3;
            // 
            // messageLabel
            // 
            this.messageLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.messageLabel.Location = new System.Drawing.Point(50, 9);
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Size = new System.Drawing.Size(451, 32);
            this.messageLabel.TabIndex = 0;
            this.messageLabel.Text = "Belnotro has encountered a fatal error and must exit. Any unsaved data will be l" +
                "ost.";
            // 
            // errorIconBox
            // 
            this.errorIconBox.Location = new System.Drawing.Point(12, 9);
            this.errorIconBox.Name = "errorIconBox";
            this.errorIconBox.Size = new System.Drawing.Size(32, 32);
            this.errorIconBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.errorIconBox.TabIndex = 17;
            this.errorIconBox.TabStop = false;
            // 
            // sendErrorButton
            // 
            this.sendErrorButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.sendErrorButton.Location = new System.Drawing.Point(345, 312);
            this.sendErrorButton.Name = "sendErrorButton";
            this.sendErrorButton.Size = new System.Drawing.Size(75, 23);
            this.sendErrorButton.TabIndex = 6;
            this.sendErrorButton.Text = "Send";
            this.sendErrorButton.Visible = false;
            this.sendErrorButton.Click += new System.EventHandler(this.sendErrorButton_Click);
            // 
            // exitButton
            // 
            this.exitButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.exitButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.exitButton.Location = new System.Drawing.Point(426, 312);
            this.exitButton.Name = "exitButton";
            this.exitButton.Size = new System.Drawing.Size(75, 23);
            this.exitButton.TabIndex = 0;
            this.exitButton.Text = "Exit";
            // 
            // traceLabel
            // 
            this.traceLabel.Location = new System.Drawing.Point(12, 153);
            this.traceLabel.Name = "traceLabel";
            this.traceLabel.Size = new System.Drawing.Size(100, 23);
            this.traceLabel.TabIndex = 4;
            this.traceLabel.Text = "Trace :";
            // 
            // mesageLabel
            // 
            this.mesageLabel.Location = new System.Drawing.Point(12, 81);
            this.mesageLabel.Name = "mesageLabel";
            this.mesageLabel.Size = new System.Drawing.Size(104, 23);
            this.mesageLabel.TabIndex = 2;
            this.mesageLabel.Text = "Message :";
            // 
            // ExceptionInformationForm
            // 
            this.AcceptButton = this.exitButton;
            this.CancelButton = this.exitButton;
            this.ClientSize = new System.Drawing.Size(516, 338);
            this.Controls.Add(this.exceptionTypeTextBox);
            this.Controls.Add(this.traceTextBox);
            this.Controls.Add(this.messageTextBox);
            this.Controls.Add(this.messageLabel);
            this.Controls.Add(this.errorIconBox);
            this.Controls.Add(this.sendErrorButton);
            this.Controls.Add(this.exitButton);
            this.Controls.Add(this.traceLabel);
            this.Controls.Add(this.mesageLabel);
            this.DataBindings.Add(new System.Windows.Forms.Binding("Font", global::Belnotro.Properties.Settings.Default, "SystemFont", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.Font = Settings.Default.SystemFont;
            this.Name = "ExceptionInformationForm";
            this.Text = "Belnotro: A fatal error has occured.";
            this.Load += new System.EventHandler(this.ExceptionInformationForm_Load);
            this.Shown += new System.EventHandler(this.ExceptionInformationForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.errorIconBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion Windows Form Designer generated code

		/// <summary>
		/// Constructor 
		/// </summary>
        public ExceptionInformationForm(Exception ex)
		{
			// The controls must exist before the constructor writes into them.
			InitializeComponent();

            // The exception is logged before the null check, so a null argument is passed on as
            // well.
            FaultTracking.LogException(ex);

			errorIconBox.Image = SystemIcons.Error.ToBitmap();

			// With null, the boxes stay empty, buildMessage is skipped, and _errorMessage stays
			// null.
			if(ex != null)
			{
				_exception = ex;

				exceptionTypeTextBox.Text =_exception.GetType().Name;

				if(_exception.InnerException == null)
				{
					messageTextBox.Text = _exception.Message;
				}
				else
				{
					// For example, message "Load failed" with inner "File missing" shows "Load
					// failed" on one line and " Inner Exception: File missing" on the next.
					StringBuilder message = new StringBuilder ( ) ;
					message.Append ( _exception.Message ) ;
					message.AppendLine ( );
					message.AppendFormat ( " Inner Exception: {0}", _exception.InnerException.Message );
					messageTextBox.Text = message.ToString() ;
				}
				// This call must follow the type box assignment, because buildMessage copies that
				// text into the report.
				buildMessage();
			}
			if (Owner == null)
				StartPosition = FormStartPosition.CenterScreen;
		}

		#region private function
		private void ExceptionInformationForm_Load(object sender, System.EventArgs e)
		{
			// Send is enabled only when an exception was supplied.
			sendErrorButton.Enabled = (_exception == null) ? false : true;
		}

		private void sendErrorButton_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Builds the trace to display and the full error report
		/// </summary>
		private void buildMessage()
		{
			// message becomes the full report with header, version and OS; message2 holds only the
			// stack traces shown in the trace box.
			StringBuilder message = new StringBuilder();
			StringBuilder message2 = new StringBuilder();

			Assembly assem = Assembly.GetExecutingAssembly() ;
			AssemblyName assemName = assem.GetName() ;

			message.AppendLine(
				string.Format("{0} Exception", ApplicationInformation.ProductNameFull) );
			message.AppendLine();
			message.AppendLine(string.Format("Version: {0}", assemName.Version));
			
			message.AppendLine(exceptionTypeTextBox.Text);
			message.AppendLine(mesageLabel.Text); 
			message.AppendLine();
			message.AppendLine("OSVersion: " + Environment.OSVersion );
			message.AppendLine();

			if(_exception != null)
			{
				// Append adds no line break, so the inner block starts with its own AppendLine.
				message.Append(_exception.StackTrace);
				message2.Append(_exception.StackTrace);

				if(_exception.InnerException != null)
				{
					message.AppendLine();
					message.AppendLine("Inner Exception:");
					message.AppendLine(_exception.InnerException.Message);
					message.AppendLine();
					message.AppendLine(_exception.InnerException.StackTrace);

					// The trace box leaves out the inner message because messageTextBox already
					// shows it.
					message2.AppendLine();
					message2.AppendLine("Inner Exception:");
					message2.AppendLine();
					message2.AppendLine(_exception.InnerException.StackTrace);
				}
			}

			traceTextBox.Text = message2.ToString();
			_errorMessage = message.ToString();
		}

		private void ExceptionInformationForm_Shown(object sender, System.EventArgs e)
		{
			// Outside design mode the dialog is kept above all other windows.
			if(!UIUtils.DesignMode)
				TopMost = true;
		}
		#endregion private function
	}
}
