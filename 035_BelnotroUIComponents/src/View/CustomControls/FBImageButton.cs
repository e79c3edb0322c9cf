using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Belnotro.UIComponents.View.CustomControls
{
    /// <summary>
    /// Button that paints one image per state, in this priority: disabled (ImageInactive), pressed
    /// (ImageDown), hover (ImageOver), normal (ImageActive). A state with no image takes the image
    /// named by its key from ImageList; with neither, the base Button paints instead. If the
    /// inherited Image property is set, base painting is always used.
    /// </summary>
    public class FBImageButton : Button
    {
        private IScaleImage _scaleImageDown;
        private IScaleImage _scaleImageOver;
        private IScaleImage _scaleImageActive;
        private IScaleImage _scaleImageInactive;

        private Image _imageDown;
        private Image _imageOver;
        private Image _imageActive;
        private Image _imageInactive;

        private string _imageDownKey;
        private string _imageOverKey;
        private string _imageActiveKey;
        private string _imageInactiveKey;

        private bool _isOver;
        private bool _isDown;

        public FBImageButton()
        {
            // UserPaint lets OnPaint replace Button's own drawing; double buffering avoids flicker
            // as the image changes on hover and press.
            SetStyle(ControlStyles.UserPaint
                | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer, true);
        }

        #region Scaled image properties

        [Browsable(false)]
        public IScaleImage ScaleImageDown
        {
            get { return _scaleImageDown; }
            // Setting any scaler rescales all four to the current size and overwrites the matching
            // Image* property of each state that has one.
            set { _scaleImageDown = value; RecalculateScaledImages(); }
        }

        [Browsable(false)]
        public IScaleImage ScaleImageOver
        {
            get { return _scaleImageOver; }
            set { _scaleImageOver = value; RecalculateScaledImages(); }
        }

        [Browsable(false)]
        public IScaleImage ScaleImageActive
        {
            get { return _scaleImageActive; }
            set { _scaleImageActive = value; RecalculateScaledImages(); }
        }

        [Browsable(false)]
        public IScaleImage ScaleImageInactive
        {
            get { return _scaleImageInactive; }
            set { _scaleImageInactive = value; RecalculateScaledImages(); }
        }

        #endregion Scaled image properties

        #region Image properties

        public Image ImageDown
        {
            get { return _imageDown; }
            set { _imageDown = value; Invalidate(); }
        }

        public Image ImageOver
        {
            get { return _imageOver; }
            set { _imageOver = value; Invalidate(); }
        }

        public Image ImageActive
        {
            get { return _imageActive; }
            set { _imageActive = value; Invalidate(); }
        }

        public Image ImageInactive
        {
            get { return _imageInactive; }
            set { _imageInactive = value; Invalidate(); }
        }

        public string ImageDownKey
        {
            get { return _imageDownKey; }
            set { _imageDownKey = value; Invalidate(); }
        }

        public string ImageOverKey
        {
            get { return _imageOverKey; }
            set { _imageOverKey = value; Invalidate(); }
        }

        public string ImageActiveKey
        {
            get { return _imageActiveKey; }
            set { _imageActiveKey = value; Invalidate(); }
        }

        public string ImageInactiveKey
        {
            get { return _imageInactiveKey; }
            set { _imageInactiveKey = value; Invalidate(); }
        }

        #endregion Image properties

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            RecalculateScaledImages();
        }

        /// <summary>
        /// Each set scaler is given the control size, and its result replaces that state's image.
        /// An image set directly for such a state is therefore overwritten on every resize.
        /// </summary>
        private void RecalculateScaledImages()
        {
            if (_scaleImageDown != null)
            {
                _scaleImageDown.Size = Size;
                _imageDown = _scaleImageDown.ScaledImage;
            }
            if (_scaleImageOver != null)
            {
                _scaleImageOver.Size = Size;
                _imageOver = _scaleImageOver.ScaledImage;
            }
            if (_scaleImageActive != null)
            {
                _scaleImageActive.Size = Size;
                _imageActive = _scaleImageActive.ScaledImage;
            }
            if (_scaleImageInactive != null)
            {
                _scaleImageInactive.Size = Size;
                _imageInactive = _scaleImageInactive.ScaledImage;
            }
            Invalidate();
        }

        /// <summary>The state's own image, else the image its key names in ImageList.</summary>
        private Image StateImage(Image image, string key)
        {
            // The state's own image wins; the key is looked up only when no image is set, and a
            // key not in ImageList yields null.
            if (image == null && ImageList != null && !string.IsNullOrEmpty(key) && ImageList.Images.ContainsKey(key))
                return ImageList.Images[key];

            return image;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Image image;
            // Disabled is checked first, so a disabled button never shows the hover or pressed
            // image even while those flags are set.
            if (!Enabled)
                image = StateImage(_imageInactive, _imageInactiveKey);
            else if (_isDown)
                image = StateImage(_imageDown, _imageDownKey);
            else if (_isOver)
                image = StateImage(_imageOver, _imageOverKey);
            else
                image = StateImage(_imageActive, _imageActiveKey);

            // A set inherited Image takes over every state; otherwise a state with no image falls
            // back to the standard button look.
            if (Image != null || image == null)
            {
                base.OnPaint(e);
                return;
            }

            // Clearing with the parent's colour lets transparent parts of the image show the
            // parent; the image is stretched to the full control, ignoring its aspect ratio.
            e.Graphics.Clear(Parent != null ? Parent.BackColor : BackColor);
            e.Graphics.DrawImage(image, 0, 0, Width, Height);
        }

        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            // Only the left button shows the pressed image, while releasing any button clears it.
            if (mevent.Button == MouseButtons.Left)
                _isDown = true;
            base.OnMouseDown(mevent);
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            _isDown = false;
            base.OnMouseUp(mevent);
            Invalidate();
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            _isOver = true;
            base.OnMouseEnter(e);
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            _isOver = false;
            // Leaving with the button held drops the pressed look; coming back while still held
            // shows the hover image, not the pressed one.
            _isDown = false;
            base.OnMouseLeave(e);
            Invalidate();
        }
    }
}
