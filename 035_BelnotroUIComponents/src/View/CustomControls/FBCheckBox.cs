namespace Belnotro.UIComponents.View.CustomControls
{
    using System.Drawing;
    using System.Windows.Forms;
    using Belnotro.UIComponents.View.ImageResources;

    /// <summary>
    /// Check box drawn with the CheckRadioBox images in place of the system box: enabled or
    /// disabled, checked or not. An indeterminate state shows as checked.
    /// </summary>
    public class FBCheckBox : CheckBox
    {
        private const int TextSpacing = 3;

        private Image BoxImage
        {
            get
            {
                if (Enabled)
                    return Checked ? CheckRadioBox.checkbox_enabled_checked : CheckRadioBox.checkbox_enabled_unchecked;

                return Checked ? CheckRadioBox.checkbox_disabled_checked : CheckRadioBox.checkbox_disabled_unchecked;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // A transparent back colour shows the parent's colour.
            g.Clear(BackColor.A < 255 && Parent != null ? Parent.BackColor : BackColor);

            Image box = BoxImage;
            g.DrawImage(box, 0, (Height - box.Height) / 2, box.Width, box.Height);

            Rectangle textBounds = new Rectangle(box.Width + TextSpacing, 0, Width - box.Width - TextSpacing, Height);
            TextRenderer.DrawText(g, Text, Font, textBounds, Enabled ? ForeColor : SystemColors.GrayText,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);

            if (Focused && ShowFocusCues)
                ControlPaint.DrawFocusRectangle(g, textBounds);
        }
    }
}
