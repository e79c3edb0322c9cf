/*
 * Shows an image zoomed inside a PictureBox and lets the user drag four guide lines over it to
 * mark a nine-slice split. The split is kept as fractions of the image's width and height.
 * Scale9Grid_Resize works out the rectangle the zoomed image fills, and calculatePoints turns the
 * fractions into on-screen line positions that painting, hit testing and dragging all read. A
 * Scale9 assigned from outside is held until an image is present, then converted to fractions
 * once. Dragging updates the fractions, recomputes the lines, raises ScaleChanged and repaints.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace Belnotro.ThemeEditor.Controls
{
    public partial class Scale9Grid : PictureBox
    {
        bool showGrid = true;
        /// <summary>
        /// Rectangle, in control coordinates, that the zoomed image occupies; it is recomputed on
        /// every resize.
        /// </summary>
        RectangleF image = new RectangleF();
        /// <summary>
        /// Guide positions as fractions of the image size, between 0 and 1; these carry the split
        /// across resizes.
        /// </summary>
        float percentLeft = 0.1f;
        float percentRight = 0.9f;
        float percentTop = 0.1f;
        float percentBottom = 0.9f;
        /// <summary>
        /// Guide positions in control pixels, derived from the fractions and the image rectangle by
        /// calculatePoints.
        /// </summary>
        float leftLine = 0.1f;
        float rightLine = 0.9f;
        float topLine = 0.1f;
        float bottomLine = 0.9f;

        public event EventHandler ScaleChanged;
        PictureBox Box;
        public Scale9Grid()
        {
            InitializeComponent();
            LoadCompleted += new System.ComponentModel.AsyncCompletedEventHandler(Scale9Grid_LoadCompleted);
            Resize += new EventHandler(Scale9Grid_Resize);
            Paint += new PaintEventHandler(Scale9Grid_Paint);
            MouseUp += new MouseEventHandler(Scale9Grid_MouseUp);
            MouseDown += new MouseEventHandler(Scale9Grid_MouseDown);
            MouseMove += new MouseEventHandler(Scale9Grid_MouseMove);
            Box = this;
        }

        /// <summary>
        /// Hides the base property so that assigning an image at once recomputes the image
        /// rectangle and guide lines, which also applies any Scale9 assigned earlier.
        /// </summary>
        public new Image Image
        {
            get { return base.Image; }
            set
            {
                base.Image = value;
                Scale9Grid_Resize(null, null);
            }
        }

        public bool ShowGrid
        {
            get { return showGrid; }
            set { showGrid  = value;
                  Scale9Grid_Resize(null, null);
                  Refresh();
            }
        }

        Model.Scale9 scale9;
        /// <summary>
        /// Holds a Scale9 given by the caller until calculatePoints converts it; the getter does
        /// not read it.
        /// </summary>
        public Model.Scale9 Scale9
        {
            get
            {
                if (Image == null)
                    return null;
                // Built fresh from the fractions scaled to the image's pixel size, in left, right,
                // top, bottom order; e.g. 0.1 of a 200 pixel wide image gives a left of 20.
                return new Model.Scale9(Image.Width * percentLeft,
                                        Image.Width * percentRight,
                                        Image.Height * percentTop,
                                        Image.Height * percentBottom);
        }

            set
            {
                // With no image the value just waits; setting Image later runs the resize path
                // that consumes it.
                scale9 = value;
                if (Image != null)
                   Scale9Grid_Resize(null, null);
            }
        }

        private void Scale9Grid_LoadCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            Scale9Grid_Resize(null, null);
        }

        private void Scale9Grid_Resize(object sender, EventArgs e)
        {
            if (Box.Image == null)
                return;

            // Zoom keeps the aspect ratio and centres the image, which the ratio and offsets below
            // reproduce.
            Box.SizeMode = PictureBoxSizeMode.Zoom;
            // Example: a 384x296 box with a 192x64 image gives ratio min(2, 4.625) = 2, so the
            // image fills 384x128 at X 0, Y 84.
            float ratio = Math.Min((Box.Width * 1.0f / Box.Image.Width),
                                   (Box.Height * 1.0f / Box.Image.Height));

            image.Height = Box.Image.Height * ratio;
            image.Width = Box.Image.Width * ratio;
            image.X = (Box.Width - image.Width)/2;
            image.Y = (Box.Height - image.Height)/2;

            calculatePoints();
        }

        private void calculatePoints()
        {
            // Pixel values are turned into fractions once and then dropped, so later resizes reuse
            // the fractions instead of reapplying the pixels.
            if (scale9 != null)
            {
                percentLeft = scale9.Left * 1.0f / Image.Width;
                percentRight = scale9.Right * 1.0f / Image.Width;
                percentTop = scale9.Top * 1.0f / Image.Height;
                percentBottom = scale9.Bottom * 1.0f / Image.Height;
                scale9 = null;
            }

            // E.g. with the image at X 0 and 384 wide, a fraction of 0.25 puts the line at 96.
            leftLine = image.X + image.Width * percentLeft;
            rightLine = image.X + image.Width * percentRight;
            topLine = image.Y + image.Height * percentTop;
            bottomLine = image.Y + image.Height * percentBottom;

        }

        private void Scale9Grid_Paint(object sender, PaintEventArgs e)
        {
            var g = e.Graphics;
            if (Box.Image == null)
                return;

            if (!showGrid)
                return;


            // Darkens the centre cell with near-opaque black, then draws the four guides across
            // the whole image rectangle.
            var b = Color.FromArgb(200, Color.Black);
            g.FillRectangle(new SolidBrush(b),
                leftLine, topLine, 
                                rightLine - leftLine, bottomLine-topLine);

            b = Color.FromArgb(128, Color.DarkGray);
            var p = new Pen(b, 2);
            g.DrawLine(p, leftLine, image.Y, leftLine, image.Y + image.Height - 2);
            g.DrawLine(p, rightLine, image.Y, rightLine, image.Y + image.Height - 2);

            g.DrawLine(p, image.X, topLine, image.X + image.Width - 2, topLine);
            g.DrawLine(p, image.X, bottomLine, image.X + image.Width - 2, bottomLine);
        }

        bool dragging = false;
        bool dragLeft = false;
        bool dragRight = false;
        bool dragTop = false;
        bool dragBottom = false;


        private void Scale9Grid_MouseDown(object sender, MouseEventArgs e)
        {
            // The x and y checks are independent, so a press near a crossing sets one vertical and
            // one horizontal flag and drags a corner; where two lines overlap, left wins over
            // right and top over bottom.
            dragging = false;

            if (isOn(e.X, leftLine))
            {
                dragLeft = true;
                dragging = true;
            }
            else if (isOn(e.X, rightLine))
            {
                dragRight = true;
                dragging = true;
            }
            if (isOn(e.Y, topLine))
            {
                dragTop = true;
                dragging = true;
            }
            else if (isOn(e.Y, bottomLine))
            {
                dragBottom = true;
                dragging = true;
            }
        }


        /// <summary>
        /// Ends every drag; the direction flags are only cleared here.
        /// </summary>
        private void Scale9Grid_MouseUp(object sender, MouseEventArgs e)
        {
            dragging = false;
            dragLeft = false;
            dragRight = false;
            dragTop = false;
            dragBottom = false;
        }
        private void Scale9Grid_MouseMove(object sender, MouseEventArgs e)
        {
            if (dragging)
            {
                float mouse;
                if (dragRight)
                {
                    // Mouse position as a fraction of the displayed image width; e.g. x 96 on a
                    // 384 wide image at X 0 gives 0.25.
                    mouse = (e.X - image.X) / image.Width;
                    // A position outside the image or past the opposite guide is ignored and the
                    // guide stays where it was, so right stays greater than left.
                    if (mouse > 0 && mouse < 1 && mouse > percentLeft)
                    {
                        percentRight = mouse;
                    }
                }
                if (dragLeft)
                {
                    mouse = (e.X - image.X) / image.Width;
                    if (mouse > 0 && mouse < 1 && mouse < percentRight)
                    {
                        percentLeft = mouse;
                    }
                }
                if (dragTop)
                {
                    mouse = (e.Y - image.Y) / image.Height;
                    if (mouse > 0 && mouse < 1 && mouse < percentBottom)
                    {
                        percentTop = mouse;
                    }
                }
                if (dragBottom)
                {
                    mouse = (e.Y - image.Y) / image.Height;
                    if (mouse > 0 && mouse < 1 && mouse > percentTop)
                    {
                        percentBottom = mouse;
                    }
                }

                // Lines are recomputed before notifying listeners and repainting, since both read
                // them.
                calculatePoints();
                if (ScaleChanged != null)
                    ScaleChanged(this, new EventArgs());
                Box.Refresh();
            }



            // Corner cases come first; otherwise the single-line checks would match and show a
            // one-way cursor.
            if (isOn(e.X, leftLine) && isOn(e.Y, topLine))
                Cursor.Current = Cursors.SizeNWSE;
            else if (isOn(e.X, leftLine) && isOn(e.Y, bottomLine))
                Cursor.Current = Cursors.SizeNESW;
            else if (isOn(e.X, rightLine) && isOn(e.Y, topLine))
                Cursor.Current = Cursors.SizeNESW;
            else if (isOn(e.X, rightLine) && isOn(e.Y, bottomLine))
                Cursor.Current = Cursors.SizeNWSE;
            else if (isOn(e.X, leftLine))
                Cursor.Current = Cursors.SizeWE;
            else if (isOn(e.X, rightLine))
                Cursor.Current = Cursors.SizeWE;
            else if (isOn(e.Y, topLine))
                Cursor.Current = Cursors.SizeNS;
            else if (isOn(e.Y, bottomLine))
                Cursor.Current = Cursors.SizeNS;
            else
                Cursor.Current = Cursors.Default;
        }
        /// <summary>
        /// True when the line is strictly within 4 pixels of the mouse; e.g. mouse 100 hits a line
        /// at 103.5 but not one at 104.
        /// </summary>
        private bool isOn(int mouse, float line)
        {
            if (line > mouse-4 && line < mouse+4)
                return true;
            return false;
        }
    }
}
