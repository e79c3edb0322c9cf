namespace Belnotro.UIComponents.View.CustomControls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    using Belnotro.Properties;
    using Belnotro.UIComponents.View.CustomControls.Draw;

    public class FBPanel : Panel
    {
        #region Fields

        private bool _ClearCorners = false;

        private Color _BorderColor = Belnotro.Properties.Colors.Default.ControlBorderColor;
        private int _BorderSize = 1;
        private bool _Border = false;
        private bool _RoundedBorder = false;
        private int _Radius = 3;

        private Padding _borderPadding = new Padding(0);

        private GraphicsPath _BorderPath;
        private Pen _BorderPen = new Pen(Color.Black);

        private Region _OutsideBorder;        
        private SolidBrush _Brush = new SolidBrush(SystemColors.Control);

        private IContainer components;

        #endregion

        #region Constructors

        public FBPanel()
        {
            this.InitializeComponent();
        }

        #endregion
        
        #region Properties

        public int Radius
        {
            get
            {
                return _Radius;
            }
            set
            {
                _Radius = value;
                CheckPadding();
                this.InitBorder();
            }
        }

        private void CheckPadding()
        {
            if (_Border && _RoundedBorder && _Radius > 0)
            {
                int left = Padding.Left;
                int top = Padding.Top;
                int right = Padding.Right;
                int bottom = Padding.Bottom;

                if (left < (_Radius + _borderPadding.Left))
                    left = _Radius + _borderPadding.Left;

                if (top < (_Radius + _borderPadding.Top))
                    top = _Radius + _borderPadding.Top;

                if (right < (_Radius + _borderPadding.Right))
                    right = _Radius + _borderPadding.Right;

                if (bottom < (_Radius + _borderPadding.Bottom))
                    bottom = _Radius + _borderPadding.Bottom;

                this.Padding = new Padding(left, top, right, bottom);
            }
        }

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
                RoundedRectangle roundRect = new RoundedRectangle(
                    _borderPadding.Left + _BorderSize - 1, 
                    _borderPadding.Top + _BorderSize - 1, 
                    Width - _borderPadding.Left - _borderPadding.Right - _BorderSize, 
                    Height - _borderPadding.Top - _borderPadding.Bottom - _BorderSize, 
                    _Radius);
                _BorderPath = (GraphicsPath)roundRect.Path.Clone();
                roundRect.Dispose();
            }
            else
            {
                _BorderPath = new GraphicsPath();
                _BorderPath.AddRectangle(
                    new Rectangle(
                        _borderPadding.Left + _BorderSize - 1, 
                        _borderPadding.Top + _BorderSize - 1, 
                        Width - _borderPadding.Left - _borderPadding.Right - _BorderSize, 
                        Height - _borderPadding.Top - _borderPadding.Bottom - _BorderSize));
            }
            
            _OutsideBorder = new Region(_BorderPath);
            _OutsideBorder.Xor(new Rectangle(0, 0, Width, Height));

            _Brush = new SolidBrush((Parent == null) ? SystemColors.Control : Parent.BackColor);
        }

        public Color BorderColor
        {
            get
            {
                return _BorderColor;
            }
            set
            {
                _BorderColor = value;
                _BorderPen.Color = _BorderColor;
                this.Invalidate();
            }
        }
        
        public int BorderSize
        {
            get
            {
                return _BorderSize;
            }
            set
            {
                _BorderSize = value;
                _BorderPen.Width = _BorderSize;
                this.Invalidate();
            }
        }

        public Padding BorderPadding
        {
            get
            {
                return _borderPadding;
            }
            set
            {
                _borderPadding = value;

                CheckPadding();
                InitBorder();
                Invalidate();
            }
        }

        public bool RoundedBorder
        {
            get
            {
                return _RoundedBorder;
            }
            set
            {
                _RoundedBorder = value;

                CheckPadding();                
                InitBorder();
                Invalidate();
            }
        }

        public bool ClearCorners
        {
            get
            {
                return _ClearCorners;
            }
            set
            {
                _ClearCorners = value;
                this.Invalidate();
            }
        }

        public bool Border
        {
            get
            {
                return _Border;
            }
            set
            {
                _Border = value;
                this.Invalidate();
            }
        }

        #endregion
        
        #region Eventhandlers

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            if (_Border)
            {
                if (_RoundedBorder)
                {
                    e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                    if (_ClearCorners)
                        e.Graphics.FillRegion(_Brush, _OutsideBorder);
                }
                e.Graphics.DrawPath(_BorderPen, _BorderPath);
            }
        }

        protected override void OnResize(System.EventArgs eventargs)
        {
            InitBorder();
            base.OnResize(eventargs);
        }

        protected override void OnParentBackColorChanged(EventArgs e)
        {
            base.OnParentBackColorChanged(e);
            _Brush.Color = (Parent == null) ? SystemColors.Control : Parent.BackColor;
            this.Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        #endregion

        #region Windows.Forms Designer generated code.

        private void InitializeComponent()
        {
            components = new Container();
        }
        #endregion
    }
}
