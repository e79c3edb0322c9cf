/*
 * Shows an image as a nine-slice preview stretched over the whole control and lets the user drag
 * four guide lines to set the slice margins. Setting Image, ShowGrid or Scale9, finishing a load
 * and resizing all end in calculatePoints, which fits the margins to the image, rebuilds the
 * Scale9Display and sets Padding. OnMouseDown decides which lines are grabbed; MouseMove writes
 * new positions through the line properties, recalculates, raises ScaleChanged and repaints;
 * MouseUp clears the drag flags. With the grid hidden the image sits in base.Image and the control
 * draws like a plain PictureBox.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using Belnotro.ThemeEditor.Model;

namespace Belnotro.ThemeEditor.Controls {
    public class CrazyScale9Grid : PictureBox {
        /// <summary>
        /// Backing delegate for ScaleChanged; the public event only forwards add and remove to it.
        /// </summary>
        event EventHandler scaleChanged;
        public event EventHandler ScaleChanged {
            add {
                scaleChanged += value;
            }
            remove {
                scaleChanged -= value;
            }
        }

        Scale9Display scale9Display;
        PictureBox Box;

        /// <summary>
        /// While true the image is kept in the image field and base.Image is null, so PictureBox
        /// never draws it itself and only the paint handler shows it.
        /// </summary>
        bool showGrid = true;
        Image image;
        Scale9 scale9;
        /// <summary>
        /// Which guide lines the current press grabbed; one vertical and one horizontal can be held
        /// together at a corner.
        /// </summary>
        bool dragging = false;
        bool dragLeft;
        bool dragRight;
        bool dragTop;
        bool dragBottom;

        public CrazyScale9Grid() : base() {
            LoadCompleted += new AsyncCompletedEventHandler(Scale9Grid_LoadCompleted);
            Resize += new EventHandler(Scale9Grid_Resize);
            Paint += new PaintEventHandler(Scale9Grid_Paint);
            MouseUp += new MouseEventHandler(Scale9Grid_MouseUp);
            MouseMove += new MouseEventHandler(Scale9Grid_MouseMove);
            Box = this;
        }

        /// <summary>
        /// Hides PictureBox.Image and reads from whichever of the two stores ShowGrid currently
        /// uses.
        /// </summary>
        public Image Image {
            get {
                if (showGrid) {
                    return image;
                } else {
                    return base.Image;
                }
            }
            set {
                if (showGrid) {
                    image = value;
                    base.Image = null;
                } else {
                    base.Image = value;
                    image = null;
                }
                // Resets margins to 20 pixels, or just under half the size for small images: a
                // 100x60 image gives Left 20, Right 80, Top 20, Bottom 40; a 10 pixel wide one
                // gives Left 4, Right 6.
                if (scale9 != null && value != null) {
                    scale9.Left = Math.Min(20, value.Width / 2 - 1);
                    scale9.Top = Math.Min(20, value.Height / 2 - 1);
                    scale9.Bottom = value.Height - scale9.Top;
                    scale9.Right = value.Width - scale9.Left;
                }
                Scale9Grid_Resize(null, null);
            }
        }
        public bool ShowGrid {
            get {
                return showGrid;
            }
            set {
                // Moves the image between the field and base.Image so that only one of them holds
                // it; switching to the same value moves nothing.
                if (showGrid && !value) {
                    base.Image = image;
                    image = null;
                } else if (!showGrid) {
                    if (value) {
                        image = base.Image;
                        base.Image = null;
                    }
                }
                showGrid = value;
                Scale9Grid_Resize(null, null);
                Refresh();
            }
        }
        public Scale9 Scale9 {
            get {
                // Reports no margins while there is no image, even if scale9 is set.
                if (Image == null) {
                    return null;
                }
                return scale9;
            }
            set {
                // Null is ignored, so margins once set cannot be cleared through this property.
                if (value == null) {
                    return;
                }
                scale9 = value;
                if (Image != null) {
                    Scale9Grid_Resize(null, null);
                }
            }
        }

        void Scale9Grid_LoadCompleted(object sender, AsyncCompletedEventArgs e) {
            Scale9Grid_Resize(null, null);
        }
        void Scale9Grid_Resize(object sender, EventArgs e) {
            calculatePoints();
        }

        void calculatePoints() {

            // Zero padding lets a hidden grid or empty control use the whole client area.
            if (!showGrid || Image == null) {
                Padding = new Padding(0);
                return;
            }

            if (Image != null && scale9 == null) {
                // Builds default margins with the same small-image rule as the Image setter.
                scale9 = new Scale9(20, (Image.Width - 20), 20, (Image.Height - 20));
                scale9.Left = Math.Min(20, Image.Width / 2 - 1);
                scale9.Top = Math.Min(20, Image.Height / 2 - 1);
                scale9.Bottom = Image.Height - scale9.Top;
                scale9.Right = Image.Width - scale9.Left;
            }

            // this happens if the image is resized
            if (scale9.Top > Image.Height) {
                scale9.Top = Math.Min(20, Image.Height / 2 - 1);
            }
            if (scale9.Bottom > Image.Height) {
                scale9.Bottom = Image.Height - scale9.Top;
            }
            if (scale9.Left > Image.Width) {
                scale9.Left = Math.Min(20, Image.Width / 2 - 1);
            }
            if (scale9.Right > Image.Width) {
                scale9.Right = Image.Width - scale9.Left;
            }

            scale9Display = new Scale9Display(Image, scale9);


            // Padding holds each margin as a distance from its own edge, so 20/80/20/40 on a
            // 100x60 image gives 20 on all sides.
            Padding = new Padding(scale9.Left, scale9.Top, (Image.Width - scale9.Right), (Image.Height - scale9.Bottom));

            Refresh();
        }

        /// <summary>
        /// Left and top margins are drawn unscaled, so their control positions equal the image
        /// offsets.
        /// </summary>
        int leftLine {
            get {
                return scale9.Left;
            }
            set {
                // Keeps the left line at least 1 and at least one pixel left of Right.
                int v = Math.Max(value, 1);
                scale9.Left = Math.Min(v, (scale9.Right - 1));
            }
        }
        int rightLine {
            get {
                if (Image == null) {
                    return Width;
                }
                // Measured from the control's right edge: width 300, image width 100 and Right 80
                // give 280.
                return Width - (Image.Width - scale9.Right);
            }
            set {
                // f is the distance from the right edge, at least 1; width 300 and value 250 give
                // 50, and with Left 20 Right becomes 100 minus the smaller of 50 and 79, which is
                // 50.
                int f = Width - Math.Min(value, Width - 1);
                scale9.Right = Image.Width - Math.Min(f, (Image.Width - scale9.Left - 1));
            }
        }
        int topLine {
            get {
                return scale9.Top;
            }
            set {
                int v = Math.Max(value, 1);
                scale9.Top = Math.Min(v, (scale9.Bottom - 1));
            }
        }
        int bottomLine {
            get {
                if (Image == null) {
                    return Height;
                }
                return Height - (Image.Height - scale9.Bottom);
            }
            set {
                int f = Height - Math.Min(value, Height - 1);
                scale9.Bottom = Image.Height - Math.Min(f, (Image.Height - scale9.Top - 1));
            }
        }

        void Scale9Grid_Paint(object sender, PaintEventArgs e) {
            Graphics g = e.Graphics;

            if (!showGrid) {
                return;
            }
            if (Image == null) {
                return;
            }
            if (scale9 == null) {
                return;
            }
            scale9Display.InterpolationMode = InterpolationMode.NearestNeighbor;
            // Draws the slices at the full control size with nearest-neighbour scaling, then the
            // four guides on top as half-transparent 2 pixel lines.
            scale9Display.Draw(e.Graphics, Width, Height);

            Color c = Color.FromArgb(200, Color.Black);
            c = Color.FromArgb(128, Color.DarkGray);
            Pen black = new Pen(c, 2);
             g.DrawLine(black, leftLine, 0, leftLine, Height);
            g.DrawLine(black, rightLine, 0, rightLine, Height);
            g.DrawLine(black, 0, topLine, Width, topLine);
            g.DrawLine(black, 0, bottomLine, Width, bottomLine);

        }

      

        protected override void OnMouseDown(MouseEventArgs e) {
            if (!showGrid) {
                return;
            }
            if (scale9 == null) {
                return;
            }
            if (Image == null) {
                return;
            }

            dragging = false;

            // Left wins over right and top over bottom when both are in reach; vertical and
            // horizontal checks are separate, so a corner grabs two lines.
            if (isOn(e.X, leftLine)) {
                dragLeft = true;
                dragging = true;
            } else if (isOn(e.X, rightLine)) {
                dragRight = true;
                dragging = true;
            }
            if (isOn(e.Y, topLine)) {
                dragTop = true;
                dragging = true;
            } else if (isOn(e.Y, bottomLine)) {
                dragBottom = true;
                dragging = true;
            }
            // Only a press that misses every line reaches PictureBox handling.
            if (!dragging) {
                base.OnMouseDown(e);
            }
        }
        void Scale9Grid_MouseUp(object sender, MouseEventArgs e) {
            dragging = false;
            dragLeft = false;
            dragRight = false;
            dragTop = false;
            dragBottom = false;
        }
        void Scale9Grid_MouseMove(object sender, MouseEventArgs e) {
            if (scale9 == null) {
                return;
            }

            if (Image == null) {
                return;
            }
            // Each line moves only if the new position is positive and stays on its side of the
            // opposite line; the setters then clamp further.
            if (dragging) {
                int x;
                if (dragRight) {
                    x = e.X;
                    if (x > 0 && x > leftLine) {
                        rightLine = x;
                    }
                }
                if (dragLeft) {
                    x = e.X;

                    if (x > 0 && x < rightLine) {
                        leftLine = x;
                    }
                }
                if (dragTop) {
                    x = e.Y;
                    if (x > 0 && x < bottomLine) {
                        topLine = x;
                    }
                }
                if (dragBottom) {
                    x = e.Y;
                    if (x > 0 && x > topLine) {
                        bottomLine = x;
                    }
                }
                // Recalculates before raising ScaleChanged so listeners read the updated margins
                // and Padding.
                calculatePoints();
                if (scaleChanged != null) {
                    scaleChanged(this, new EventArgs());
                }

                Box.Refresh();
            }

            // Corners are tested before single lines so a diagonal cursor shows where two lines
            // meet.
            if ((isOn(e.X, leftLine) && isOn(e.Y, topLine))) {
                Cursor.Current = Cursors.SizeNWSE;
            } else if (isOn(e.X, leftLine) && isOn(e.Y, bottomLine)) {
                Cursor.Current = Cursors.SizeNESW;
            } else if (isOn(e.X, rightLine) && isOn(e.Y, topLine)) {
                Cursor.Current = Cursors.SizeNESW;
            } else if (isOn(e.X, rightLine) && isOn(e.Y, bottomLine)) {
                Cursor.Current = Cursors.SizeNWSE;
            } else if (isOn(e.X, leftLine)) {
                Cursor.Current = Cursors.SizeWE;
            } else if (isOn(e.X, rightLine)) {
                Cursor.Current = Cursors.SizeWE;
            } else if (isOn(e.Y, topLine)) {
                Cursor.Current = Cursors.SizeNS;
            } else if (isOn(e.Y, bottomLine)) {
                Cursor.Current = Cursors.SizeNS;
            } else {
                Cursor.Current = Cursors.Default;
            }

        }
        /// <summary>
        /// True when the mouse lies less than 4 pixels from the line, so a line at 20 matches 17
        /// through 23.
        /// </summary>
        bool isOn(int mouse, float l) {
            if (l > mouse - 4 && l < mouse + 4) {
                return true;
            }
            return false;
        }


    }
}
