using System;
using System.Windows.Forms;
using Belnotro.UIComponents.View.CustomControls;

namespace Belnotro.UIComponents.Dialogs
{
    /// <summary>
    /// Debug window showing the program's console output: what the ConsoleWriter holds when the
    /// window opens, then each new piece of text as it is written.
    /// </summary>
    public class ConsoleForm : FBForm
    {
        private readonly ConsoleWriter m_writer;
        private TextBox _outputTextBox;

        public ConsoleForm(ConsoleWriter writer)
        {
            InitializeComponent();
            m_writer = writer;
            m_writer.TextWritten += writer_TextWritten;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Taken once the window exists, so text written before then is not lost.
            _outputTextBox.Text = m_writer.Text;
        }

        private void writer_TextWritten(string text)
        {
            if (IsDisposed || !IsHandleCreated)
                return;

            // Text may be written from any thread; the box is changed on the window's own.
            if (InvokeRequired)
                BeginInvoke(new Action<string>(AppendText), text);
            else
                AppendText(text);
        }

        private void AppendText(string text)
        {
            if (!IsDisposed)
                _outputTextBox.AppendText(text);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            m_writer.TextWritten -= writer_TextWritten;
            base.OnFormClosed(e);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this._outputTextBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // _outputTextBox
            // 
            this._outputTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._outputTextBox.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 8.25F);
            this._outputTextBox.Multiline = true;
            this._outputTextBox.Name = "_outputTextBox";
            this._outputTextBox.ReadOnly = true;
            this._outputTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this._outputTextBox.TabIndex = 0;
            this._outputTextBox.WordWrap = false;
            // 
            // ConsoleForm
            // 
            this.ClientSize = new System.Drawing.Size(600, 400);
            this.Controls.Add(this._outputTextBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Name = "ConsoleForm";
            this.ShowInTaskbar = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.WindowsDefaultLocation;
            this.Text = "Console";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
