using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Belnotro.UIComponents.View.CustomControls.Draw;

namespace Belnotro.UIComponents.View.CustomControls
{
    /// <summary>
    /// Label that can draw a plain or rounded border and paint the corners outside a rounded
    /// border in the parent's background colour, as FBPanel and FBTableLayoutPanel do.
    /// </summary>
    public class FBLabel : Label
    {
        private GraphicsPath _BorderPath;
        private Region _OutsideBorder;
        private SolidBrush _Brush = new SolidBrush(SystemColors.Control);
        private Pen _BorderPen = new Pen(Color.Black);
        private int _Radius = 8;
        private bool _RoundedBorder;
        private bool _ClearCorners;
        private bool _Border;

        private Color _BorderColor = Color.Black;
        private int _BorderSize = 1;

        public int Radius
        {
            get { return _Radius; }
            set
            {
                // The path is rebuilt even when the border is not rounded and the radius is
                // unused.
                _Radius = value;
                InitBorder();
                Invalidate();
            }
        }

        public Color BorderColor
        {
            get { return _BorderColor; }
            set
            {
                _BorderColor = value;
                _BorderPen.Color = _BorderColor;
                Invalidate();
            }
        }

        public int BorderSize
        {
            get { return _BorderSize; }
            set
            {
                _BorderSize = value;
                _BorderPen.Width = _BorderSize;
                Invalidate();
            }
        }

        public bool RoundedBorder
        {
            get { return _RoundedBorder; }
            set
            {
                _RoundedBorder = value;
                InitBorder();
                Invalidate();
            }
        }

        public bool ClearCorners
        {
            get { return _ClearCorners; }
            set
            {
                _ClearCorners = value;
                Invalidate();
            }
        }

        public bool Border
        {
            get { return _Border; }
            set
            {
                _Border = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Rebuilds the border path, the outside-corner region and the corner brush from the
        /// current size, radius and parent.
        /// </summary>
        private void InitBorder()
        {
            // The border path and the outside region are always created together, so one null
            // check covers both.
            if (_BorderPath != null)
            {
                _BorderPath.Dispose();
                _OutsideBorder.Dispose();
            }

            if (_RoundedBorder)
            {
                // Width - 1 and Height - 1 keep the right and bottom edges of a one-pixel pen
                // inside the control.
                using (RoundedRectangle r = new RoundedRectangle(0, 0, Width - 1, Height - 1, _Radius))
                {
                    // Cloned so the kept path does not belong to the RoundedRectangle that is
                    // disposed at the end of this block.
                    _BorderPath = (GraphicsPath)r.Path.Clone();
                }
            }
            else
            {
                _BorderPath = new GraphicsPath();
                _BorderPath.AddRectangle(new Rectangle(0, 0, Width - 1, Height - 1));
            }

            // Only the area outside the border path is left: the corners of a rounded border.
            _OutsideBorder = new Region(_BorderPath);
            _OutsideBorder.Xor(new Rectangle(0, 0, Width, Height));
            // The brush takes the parent's colour at rebuild time; OnParentBackColorChanged keeps
            // it current after that.
            _Brush.Color = Parent == null ? SystemColors.Control : Parent.BackColor;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The text is drawn first, so the cleared corners and the border paint over it.
            base.OnPaint(e);
            if (_Border)
            {
                // Built on first paint for a label that has not been resized since its border was
                // turned on.
                if (_BorderPath == null)
                    InitBorder();

                // ClearCorners has effect only with a rounded border.
                if (_RoundedBorder)
                {
                    e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                    if (_ClearCorners)
                        e.Graphics.FillRegion(_Brush, _OutsideBorder);
                }
                e.Graphics.DrawPath(_BorderPen, _BorderPath);
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            InitBorder();
        }

        protected override void OnParentBackColorChanged(EventArgs e)
        {
            base.OnParentBackColorChanged(e);
            _Brush.Color = Parent == null ? SystemColors.Control : Parent.BackColor;
            Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_BorderPath != null)
                {
                    _BorderPath.Dispose();
                    _OutsideBorder.Dispose();
                }
                _Brush.Dispose();
                _BorderPen.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
