/*
 * A radio button that paints its own state images whenever no base Image is set: inactive when
 * disabled, down when checked, over while hovered, and active otherwise. When the image for the
 * current state is null, it falls back to the stock RadioButton painting. Images can be assigned
 * directly or come from IScaleImage sources. Those sources are resized to the control on creation
 * and on every resize, and their output is pushed through the Image properties so that changes
 * repaint. Mouse enter and leave keep the hover flag that OnPaint reads.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Belnotro.UIComponents.View.CustomControls
{
    public class FBImageRadioButton : RadioButton
    {
        /// <summary>
        /// Scale sources for each state. Whenever they are recalculated, a non-null source
        /// overwrites the image for its state, replacing any image that was set directly.
        /// </summary>
        private IScaleImage _scaleImageDown;
        private IScaleImage _scaleImageOver;
        private IScaleImage _scaleImageActive;
        private IScaleImage _scaleImageInactive;

        /// <summary>
        /// Images drawn for each state. A null entry makes that state use the base painting.
        /// </summary>
        private Image _imageDown;
        private Image _imageOver;
        private Image _imageActive;
        private Image _imageInactive;

        /// <summary>
        /// Set by OnMouseEnter and cleared by OnMouseLeave or when the disabled image is drawn.
        /// OnPaint only consults it when the control is enabled and unchecked.
        /// </summary>
        private Boolean _isOver = false;

        // API //////////

        public FBImageRadioButton()
        {
            FlatStyle = FlatStyle.Standard;

            // Define the rendering styles
            SetStyle(ControlStyles.Opaque, false);
            // With UserPaint all drawing goes through OnPaint, and AllPaintingInWmPaint skips the
            // separate background erase, so OnPaint clears the background itself.
            SetStyle(ControlStyles.UserPaint
                | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer, true);
        }
        #region Scaled image properties
        [Browsable(false)]
        public IScaleImage ScaleImageDown
        {
            get { return this._scaleImageDown; }
            set
            {
                // Assigning a source only repaints. Its scaled image is not read until the next
                // OnCreateControl or OnResize.
                if (ScaleImageDown != value)
                {
                    this._scaleImageDown = value;
                    this.Invalidate();
                }
            }
        }

        [Browsable(false)]
        public IScaleImage ScaleImageOver
        {
            get { return this._scaleImageOver; }
            set
            {
                if (ScaleImageOver != value)
                {
                    this._scaleImageOver = value;
                    this.Invalidate();
                }
            }
        }

        [Browsable(false)]
        public IScaleImage ScaleImageActive
        {
            get { return this._scaleImageActive; }
            set
            {
                if (ScaleImageActive != value)
                {
                    this._scaleImageActive = value;
                    this.Invalidate();
                }
            }
        }

        [Browsable(false)]
        public IScaleImage ScaleImageInactive
        {
            get { return this._scaleImageInactive; }
            set
            {
                if (ScaleImageInactive != value)
                {
                    this._scaleImageInactive = value;
                    this.Invalidate();
                }
            }
        }
        #endregion Scaled image properties

        #region Image properties

        public Image ImageDown
        {
            get { return this._imageDown; }
            set
            {
                // The reference comparison means that assigning the same Image instance again
                // causes no extra repaint.
                if (this.ImageDown != value)
                {
                    this._imageDown = value;
                    this.Invalidate();
                }
            }
        }

        public Image ImageOver
        {
            get { return this._imageOver; }
            set
            {
                if (this.ImageOver != value)
                {
                    this._imageOver = value;
                    this.Invalidate();
                }
            }
        }

        public Image ImageActive
        {
            get { return this._imageActive; }
            set
            {
                if (this.ImageActive != value)
                {
                    this._imageActive = value;
                    this.Invalidate();
                }
            }
        }

        public Image ImageInactive
        {
            get { return this._imageInactive; }
            set
            {
                if (this.ImageInactive != value)
                {
                    this._imageInactive = value;
                    this.Invalidate();
                }
            }
        }

        // Appease the designer - forces checkmark to left of button because
        // we're drawing the selected state.
        public ContentAlignment CheckAlign
        {
            // The getter always reports MiddleLeft and the setter discards any value, so the
            // designer cannot move the check mark.
            get { return ContentAlignment.MiddleLeft; }
            set { }
        }
        #endregion Image properties

        #region width/height maintenance
        /// <summary>
        /// When true, DrawButton uses the image's own width instead of stretching it to the
        /// control. For example, a 120x40 control with a 100x30 image and only the width locked
        /// draws the image at 100x40.
        /// </summary>
        bool lockImageWidth=false;
        public bool LockImageWidth
        {
            get { return lockImageWidth; }
            set { lockImageWidth = value; }
        }
        bool lockImageHeight = false;
        public bool LockImageHeight
        {
            get { return lockImageHeight; }
            set { lockImageHeight = value; }
        }
        #endregion width/height maintenance
        // Implementation /////////////

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            this.RecalculateScaledImages();
        }

        // Override OnResize event 
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            this.RecalculateScaledImages();
        }

        // Paint control
        protected override void OnPaint(PaintEventArgs e)
        {
            // If an image is provided, let's default to it.
            if (this.Image != null)
            {
                // A base Image takes precedence over every state image and over the scale sources'
                // output.
                base.OnPaint(e);
                return;
            }

            // We'll do our own rendering
            Graphics g = e.Graphics;
            // Filling with the parent's colour makes any area the image leaves uncovered, such as
            // beside a width-locked image narrower than the control, match the surroundings.
            g.Clear(this.Parent.BackColor);

            // The order of these checks sets the priority: disabled beats checked, checked beats
            // hover, and hover beats the plain active image.
            if (!Enabled)
            {
                if (this._imageInactive != null)
                {
                    this.DrawButton(this._imageInactive, g);
                    // Because the flag is cleared here, the over image stays hidden after the
                    // control is re-enabled until the mouse enters again.
                    this._isOver = false;
                }
                else
                {
                    base.OnPaint(e);
                }

                return;
            }

            if (Checked)
            {
                if (this._imageDown != null)
                {
                    this.DrawButton(this._imageDown, g);
                }
                else
                {
                    base.OnPaint(e);
                }
                return;
            }

            if (this._isOver)
            {
                if (this._imageOver != null)
                {
                    this.DrawButton(this._imageOver, g);
                }
                else
                {
                    base.OnPaint(e);
                }
                return;
            }

            // A-OK, not checked or moused over - use our normal image.
            if (this._imageActive != null)
            {
                this.DrawButton(this._imageActive, g);
            }
            else
            {
                base.OnPaint(e);
            }
        }

        #region Image recalculation
        private void RecalculateScaledImages()
        {
            if (this._scaleImageDown != null)
            {
                // The source is sized to the control before ScaledImage is read. The result is
                // assigned through the property, so a different image invalidates the control.
                this._scaleImageDown.Size = this.Size;
                this.ImageDown = this._scaleImageDown.ScaledImage;
            }

            if (this._scaleImageOver != null)
            {
                this._scaleImageOver.Size = this.Size;
                this.ImageOver = this._scaleImageOver.ScaledImage;
            }

            if (this._scaleImageInactive != null)
            {
                this._scaleImageInactive.Size = this.Size;
                this.ImageInactive = this._scaleImageInactive.ScaledImage;
            }

            if (this._scaleImageActive != null)
            {
                this._scaleImageActive.Size = this.Size;
                this.ImageActive = this._scaleImageActive.ScaledImage;
            }
        }
        #endregion Image recalculation

        #region Drawing Code
        private void DrawButton(Image buttonImage, Graphics g)
        {
            if (buttonImage != null)
            {
                // By default the image is stretched to fill the whole control.
                int w = this.Width, h = this.Height;

                // Only the locked dimension takes the image's size; the other dimension still
                // follows the control.
                if (lockImageWidth)
                    w = buttonImage.Width;

                if (lockImageHeight)
                    h = buttonImage.Height;

                g.DrawImage(buttonImage, 0, 0, w, h);
            }
        }
        #endregion Drawing Code

        #region Mouse Event Handlers

        // Handles MouseDown event 
        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            // Every mouse event except leave sets the hand cursor, and leave restores the default.
            Cursor.Current = Cursors.Hand;
            base.OnMouseDown(mevent);
        }

        // Handles MouseUp event 
        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            Cursor.Current = Cursors.Hand;
            base.OnMouseUp(mevent);
        }

        // Handles MouseEnter event 
        protected override void OnMouseEnter(EventArgs e)
        {
            Cursor.Current = Cursors.Hand;
            // The flag is set before the base handler runs and takes effect at the next paint.
            this._isOver = true;
            base.OnMouseEnter(e);
        }

        // Handles MouseLeave event 
        protected override void OnMouseLeave(EventArgs e)
        {
            Cursor.Current = Cursors.Default;
            this._isOver = false;
            base.OnMouseLeave(e);
        }

        // Handles MouseMove event 
        protected override void OnMouseMove(MouseEventArgs mevent)
        {
            Cursor.Current = Cursors.Hand;
            base.OnMouseMove(mevent);
        }

        #endregion Mouse Event Handlers
    }
}
