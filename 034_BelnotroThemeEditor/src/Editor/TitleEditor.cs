using System;
using System.Drawing;
using System.Windows.Forms;
using Belnotro.ThemeEditor.Controls;
using Belnotro.UIComponents.View.CustomControls;

namespace Belnotro.ThemeEditor.Editor
{
    /// <summary>
    /// Dialog that edits the title and subtitle fonts in place; Title is the edited title.
    /// </summary>
    public class TitleEditor : FBForm
    {
        private FontSelect fontTitle;
        private FontSelect fontSubtitle;
        private FBButton btnOK;

        public Belnotro.ThemeEditor.Model.Title Title;

        public TitleEditor(Belnotro.ThemeEditor.Model.Title title)
        {
            InitializeComponent();
            // The same object the caller passed.
            Title = title;
            fontTitle.FontInfo = title.TitleFont;
            fontSubtitle.FontInfo = title.SubtitleFont;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Only OK writes the selectors' FontInfo back into Title. Closing the dialog any other
            // way skips these assignments.
            Title.TitleFont = fontTitle.FontInfo;
            Title.SubtitleFont = fontSubtitle.FontInfo;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            this.fontTitle = new FontSelect();
            this.fontSubtitle = new FontSelect();
            this.btnOK = new FBButton();
            this.SuspendLayout();
            this.fontTitle.Location = new Point(3, 3);
            this.fontTitle.Text = "Title";
            this.fontSubtitle.Location = new Point(3, 125);
            this.fontSubtitle.Text = "Subtitle";
            this.btnOK.Location = new Point(176, 248);
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.Text = "Ok";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.ClientSize = new Size(257, 278);
            this.Controls.Add(this.fontTitle);
            this.Controls.Add(this.fontSubtitle);
            this.Controls.Add(this.btnOK);
            this.Name = "TitleEditor";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Title";
            this.ResumeLayout(false);
        }
    }
}
