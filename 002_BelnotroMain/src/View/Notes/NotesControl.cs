using System;
using System.Windows.Forms;
using Belnotro.UIComponents.View.CustomControls;

// The namespace is the one NoteEditor names; the notes editor is its only user.
namespace Belnotro.Main.View.NodeEdgeSetView.Builder
{
    /// <summary>
    /// Rich text editor for the production notes of a page.
    /// </summary>
    public class NotesControl : UserControl
    {
        private System.ComponentModel.IContainer components = null;

        private FBRichTextBox m_richTextBox;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_richTextBox = new FBRichTextBox();
            this.SuspendLayout();
            // 
            // m_richTextBox
            // 
            this.m_richTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_richTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_richTextBox.Name = "m_richTextBox";
            this.m_richTextBox.TabIndex = 0;
            // 
            // NotesControl
            // 
            this.Controls.Add(this.m_richTextBox);
            this.Name = "NotesControl";
            this.ResumeLayout(false);
        }

        public NotesControl()
        {
            InitializeComponent();
        }

        public RichTextBox RichTextBox
        {
            get { return m_richTextBox; }
        }

        /// <summary>
        /// The notes as RTF.
        /// </summary>
        public string RichText
        {
            get { return m_richTextBox.Rtf; }
            set { m_richTextBox.Rtf = value; }
        }

        public void ClearText()
        {
            m_richTextBox.Clear();
        }
    }
}
