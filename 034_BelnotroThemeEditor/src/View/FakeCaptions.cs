/*
 * Shows a Captions model as a label: setting Captions applies its font, then its background
 * colour, image, scale-9 grid and layout mode to the inherited Scale9Label properties.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using Belnotro.ThemeEditor.Model;

namespace Belnotro.ThemeEditor.View
{
    public class FakeCaptions : Controls.Scale9Label
    {
        private Captions captions;
        public Captions Captions
        {
            get
            {
                return captions;
            }
            set
            {
                // A null assignment is ignored, so the previous captions and their look stay in
                // place.
                if (value == null)
                {
                    return;
                }
                captions = value;
                refresh();
            }
        }

        private void refresh()
        {
            CurrentTheme.UpdateFont(this, captions.Font);

            // A zero colour is skipped and the current BackColor is kept.
            if (captions.Background != null && captions.Background.Color != 0)
            {
                BackColor = Color.FromArgb(captions.Background.Color);
            }

            if (captions.Background == null)
            {
                return;
            }

            // The border is removed only when a background exists.
            BorderStyle = BorderStyle.None;
            ButtonImage = captions.Background.Image;
            Scale9 = captions.Background.Scale9;

            // Scale-9 mode returns here, so SizeMode keeps whatever value it had before.
            if (captions.Background.Type == BackgroundType.Scale9)
            {
                Scale9Mode = true;
                return;
            }
            else
            {
                Scale9Mode = false;
            }

            // Any type not listed below leaves SizeMode unchanged.
            switch (captions.Background.Type)
            {
                case BackgroundType.Normal:
                    SizeMode = ImageLayout.None;
                    break;
                case BackgroundType.Stretch:
                    SizeMode = ImageLayout.Stretch;
                    break;
                case BackgroundType.Tile:
                    SizeMode = ImageLayout.Tile;
                    break;
            }
        }
    }
}
