/*
 * Table layout panel that can draw a square or rounded border. For rounded borders, it can also
 * paint the corners outside the curve in the parent's background colour. InitBorder builds the
 * border path, the outside region and the corner brush from the current size, and reruns when the
 * size, Radius or RoundedBorder changes. OnPaint only draws these cached objects, and colour and
 * width changes go straight to the pen.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Belnotro.UIComponents.View.CustomControls.Draw;

namespace Belnotro.UIComponents.View.CustomControls
{
   
    public class FBTableLayoutPanel : System.Windows.Forms.TableLayoutPanel
    {   
        private GraphicsPath _BorderPath;
        /// <summary>
        /// Area of the control's bounds outside _BorderPath, filled with _Brush to clear rounded
        /// corners.
        /// </summary>
        private Region _OutsideBorder;
        private SolidBrush _Brush = new SolidBrush(SystemColors.Control);
        private Pen _BorderPen = new Pen(Color.Black);
        private int _Radius = 8;
        private bool _RoundedBorder;
        private bool _ClearCorners;
        private bool _Border;
        
        private Color _BorderColor = Color.Black;
        private int _BorderSize = 1;


        private System.ComponentModel.IContainer components;

        public FBTableLayoutPanel()
        {
            InitializeComponent();
        }

         public int Radius
        {
            get => _Radius;
            set {
                _Radius = value;
                InitBorder();
            }
        }

        /// <summary>
        /// The null check on _BorderPath marks the first build, when there is no earlier path or
        /// region to dispose.
        /// </summary>
        protected void InitBorder()
        {
            if (_BorderPath != null)
            {
                _BorderPath.Dispose();
                _OutsideBorder.Dispose();
                _Brush.Dispose();
            }
            if (_RoundedBorder)
            {
                // The path runs to Width - 1 and Height - 1 so its right and bottom edges land on
                // the last pixel column and row inside the control.
                using (RoundedRectangle r = new RoundedRectangle(0, 0, Width - 1, Height - 1, _Radius))
                {
                    _BorderPath = (GraphicsPath)r.Path.Clone();
                }
            }
            else
            {
                _BorderPath = new GraphicsPath();
                _BorderPath.AddRectangle(new Rectangle(0, 0, Width - 1, Height - 1));
            }
            _OutsideBorder = new Region(_BorderPath);
            // Xor with the full bounds leaves only the pixels outside the path, such as the
            // corners cut off by the rounding.
            _OutsideBorder.Xor(new Rectangle(0, 0, Width, Height));
            // Corners are cleared to the parent's background, or to the system control colour when
            // there is no parent.
            _Brush = new SolidBrush(Parent == null ? SystemColors.Control : Parent.BackColor);
        }

        public Color BorderColor
        {
            get => _BorderColor;
            set {
                _BorderColor = value;
                _BorderPen.Color = _BorderColor;
                Invalidate();
            }
        }

        public int BorderSize
        {

            get =>  _BorderSize;
            set
            {
                _BorderSize = value;
                _BorderPen.Width = _BorderSize;
                Invalidate();
            }
        }

        public bool RoundedBorder
        {
            get => _RoundedBorder;
            set {
                _RoundedBorder = value;
                InitBorder();
                Invalidate();
            }
        }

        public bool ClearCorners
        {
            get => _ClearCorners;
            set {
                _ClearCorners = value;
                Invalidate();
            }
        }

        public bool Border
        {
            get => _Border;
            set {
                _Border = value;
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_Border)
            {
                // ClearCorners has no effect on a square border.
                if (_ClearCorners && _RoundedBorder)
                    e.Graphics.FillRegion(_Brush, _OutsideBorder);

                e.Graphics.DrawPath(_BorderPen, _BorderPath);
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged (e);
            InitBorder();
        }

        protected override void OnParentBackColorChanged(EventArgs e)
        {
            base.OnParentBackColorChanged (e);
            // Only the brush colour changes here; the path and region do not depend on colours, so
            // they are not rebuilt.
            _Brush.Color = Parent == null ? SystemColors.Control : Parent.BackColor;
            Invalidate();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                // The drawing objects are disposed only inside this check; InitializeComponent
                // always sets components, so they are disposed whenever disposing is true.
                if (components != null) 
                {
                    components.Dispose();
                    _BorderPath?.Dispose();
                    _OutsideBorder?.Dispose();
                    _Brush.Dispose();
                    _BorderPen.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
