using System.Windows.Forms;
using Belnotro.ThemeEditor.Model;

namespace Belnotro.ThemeEditor.View
{
    /// <summary>
    /// Previews the story title and subtitle in the title's fonts.
    /// </summary>
    public class FakeTitle : UserControl
    {
        private readonly Label lblTitle = new Label();
        private readonly Label lblSubtitle = new Label();
        private Title title;

        public FakeTitle()
        {
            lblTitle.AutoSize = true;
            lblTitle.Text = "Title";
            lblSubtitle.AutoSize = true;
            lblSubtitle.Text = "Subtitle";
            // The labels and the panel all size themselves, so a larger title font pushes the
            // subtitle down rather than being cut off.
            FlowLayoutPanel panel = new FlowLayoutPanel();
            panel.FlowDirection = FlowDirection.TopDown;
            panel.AutoSize = true;
            panel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            panel.Controls.Add(lblTitle);
            panel.Controls.Add(lblSubtitle);
            Controls.Add(panel);
        }

        /// <summary>
        /// Stays null until a non-null title is set; until then the labels show their placeholder
        /// text.
        /// </summary>
        public Title Title
        {
            get { return title; }
            set
            {
                // A null title keeps the current preview.
                if (value == null)
                    return;
                title = value;
                CurrentTheme.UpdateFont(lblTitle, title.TitleFont);
                CurrentTheme.UpdateFont(lblSubtitle, title.SubtitleFont);
            }
        }
    }
}
