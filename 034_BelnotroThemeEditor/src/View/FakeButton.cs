using System.Drawing;
using System.Windows.Forms;
using Belnotro.ThemeEditor.Model;

namespace Belnotro.ThemeEditor.View
{
    /// <summary>
    /// Previews a player button with its skin: the theme's button style (Normal), the skin's own
    /// "Off" image (Custom) or a plain box for a Swf skin.
    /// </summary>
    public class FakeButton : Controls.Scale9Label
    {
        /// <summary>
        /// The skin shown; setting this field does not redraw, setting Skin does.
        /// </summary>
        public ButtonSkin skin;

        public ButtonSkin Skin
        {
            get { return skin; }
            set
            {
                skin = value;
                refresh();
            }
        }

        private void refresh()
        {
            ButtonStyle style = CurrentTheme.Theme != null ? CurrentTheme.Theme.ButtonStyle : null;
            Image image = null;
            Scale9 scale = null;

            if (skin != null && skin.Type == ButtonSkinType.Custom && skin.States != null)
            {
                image = skin.States["Off"];
            }
            else if ((skin == null || skin.Type == ButtonSkinType.Normal) && style != null)
            {
                image = style.States != null ? style.States["Off"] : null;
                scale = style.Scale9;
            }

            CurrentTheme.UpdateFont(this, style != null ? style.Font : null);
            BorderStyle = image == null ? BorderStyle.FixedSingle : BorderStyle.None;
            Scale9Mode = scale != null;
            Scale9 = scale;
            SizeMode = ImageLayout.Stretch;
            ButtonImage = image;
        }
    }
}
