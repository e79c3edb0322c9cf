using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Belnotro.UIComponents.View.CustomControls.Draw;

namespace Belnotro.UIComponents.View.CustomControls
{
    /// <summary>
    /// Progress bar drawn as a rounded bar: the part from Minimum to Value is filled with a
    /// top-to-bottom gradient from Color1 to Color2 over BackColor, inside a BoarderColor outline.
    /// </summary>
    public class FPProgressBar : Control
    {
        private int _minimum;
        private int _maximum = 100;
        private int _value;
        private int _radius = 3;
        private Color _color1 = Color.LightBlue;
        private Color _color2 = Color.Blue;
        private Color _boarderColor = Color.DarkGray;

        public FPProgressBar()
        {
            // ResizeRedraw repaints on every size change, since the filled width depends on Width.
            SetStyle(ControlStyles.UserPaint
                | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.ResizeRedraw, true);
        }

        public int Minimum
        {
            get { return _minimum; }
            set { _minimum = value; Invalidate(); }
        }

        public int Maximum
        {
            get { return _maximum; }
            set { _maximum = value; Invalidate(); }
        }

        public int Value
        {
            get { return _value; }
            set { _value = value; Invalidate(); }
        }

        public int Radius
        {
            get { return _radius; }
            set { _radius = value; Invalidate(); }
        }

        public Color Color1
        {
            get { return _color1; }
            set { _color1 = value; Invalidate(); }
        }

        public Color Color2
        {
            get { return _color2; }
            set { _color2 = value; Invalidate(); }
        }

        public Color BoarderColor
        {
            get { return _boarderColor; }
            set { _boarderColor = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(Parent != null ? Parent.BackColor : SystemColors.Control);
            // Below 2 pixels the bar has no inner area, so only the parent colour is shown.
            if (Width < 2 || Height < 2)
                return;

            g.SmoothingMode = SmoothingMode.AntiAlias;
            using (RoundedRectangle bar = new RoundedRectangle(0, 0, Width - 1, Height - 1, _radius))
            {
                using (SolidBrush back = new SolidBrush(BackColor))
                    g.FillPath(back, bar.Path);

                // The filled share of the width; an empty range (Maximum at or below Minimum)
                // shows no fill.
                int range = _maximum - _minimum;
                // The long cast keeps (Width - 1) * (Value - Minimum) from overflowing int.
                // Example: Width 201, Minimum 0, Maximum 100, Value 25 fills 200 * 25 / 100 = 50
                // pixels. A Value below Minimum gives a negative share and no fill.
                int filled = range > 0 ? (int)((long)(Width - 1) * (_value - _minimum) / range) : 0;
                // A Value above Maximum is capped at the full width.
                if (filled > Width - 1)
                    filled = Width - 1;
                if (filled > 0)
                {
                    // The gradient spans the whole control, so its colours at a given height do
                    // not depend on how much is filled.
                    using (LinearGradientBrush fill = new LinearGradientBrush(new Rectangle(0, 0, Width, Height), _color1, _color2, LinearGradientMode.Vertical))
                    {
                        Region clip = g.Clip;
                        // The clip covers columns 0 to filled, so the fill keeps the bar's rounded
                        // left end; the old clip is restored so the outline is drawn whole.
                        g.SetClip(new Rectangle(0, 0, filled + 1, Height));
                        g.FillPath(fill, bar.Path);
                        g.Clip = clip;
                    }
                }

                using (Pen border = new Pen(_boarderColor))
                    g.DrawPath(border, bar.Path);
            }
        }
    }
}
