/*
 * Keeps two NumericUpDown controls, given through WidthControl and HeightControl, at a fixed
 * width-to-height ratio, and draws a bracket with a clickable lock icon beside them. Turning the
 * lock on, or unpausing while it is on, captures the current width divided by height. After that,
 * each ValueChanged on one control computes the other value from that ratio and writes it. The
 * _isSelfUpdating flag is raised around every write this control makes, so that write is not
 * mirrored back, and around the click toggle. The icon image follows the mouse state, Enabled and
 * Locked.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using Belnotro.Properties;

namespace Belnotro.UIComponents.View.CustomControls
{
    public class AspectRatioLock : UserControl
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Pen for the bracket border; OnForeColorChanged keeps its color equal to ForeColor.
        /// </summary>
        private Pen _pen = new Pen( Color.LightGray );
        private PictureBox _lockBox;
        /// <summary>
        /// Set only for the span of a write this control makes itself; while it is set, both
        /// ValueChanged handlers do nothing and the Locked setter leaves the icon alone.
        /// </summary>
        private Boolean _isSelfUpdating;
        private Boolean _locked;
        private Boolean _readOnly;
        /// <summary>
        /// While set, edits to either control are not passed to the other; clearing it captures the
        /// ratio again if locked.
        /// </summary>
        private Boolean _paused;
        private NumericUpDown _widthControl;
        private NumericUpDown _heightControl;
        /// <summary>
        /// Width divided by height; it starts at 1, so equal values are produced until a ratio is
        /// captured or assigned.
        /// </summary>
        private Decimal _aspectRatio = 1M;
        #region Component Designer generated code
        //Required method for Designer support - do not modify
        //the contents of this method with the code editor.
        private void InitializeComponent()
        {
            this._lockBox = new System.Windows.Forms.PictureBox();
            ( (System.ComponentModel.ISupportInitialize)( this._lockBox ) ).BeginInit();
            this.SuspendLayout();
            // 
            // lockBox
            // 
            this._lockBox.Anchor = (System.Windows.Forms.AnchorStyles)( System.Windows.Forms.AnchorStyles.Right );
            this._lockBox.Image = ( (System.Drawing.Image)( Resources.aspectLock_inactive ) );
            this._lockBox.Location = new System.Drawing.Point( 1, 12 );
            this._lockBox.Name = "_lockBox";
            this._lockBox.Size = new System.Drawing.Size( 15, 15 );
            this._lockBox.TabIndex = 0;
            this._lockBox.TabStop = false;
            this._lockBox.MouseLeave += new System.EventHandler( this._lockBox_MouseLeave );
            this._lockBox.Click += new System.EventHandler( this._lockBox_Click );
            this._lockBox.MouseDown += new System.Windows.Forms.MouseEventHandler( this._lockBox_MouseDown );
            this._lockBox.MouseHover += new System.EventHandler( this._lockBox_MouseHover );
            this._lockBox.MouseUp += new System.Windows.Forms.MouseEventHandler( this._lockBox_MouseUp );
            // 
            // AspectRatioLock
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add( this._lockBox );
            this.ForeColor = Color.FromArgb( (Int32)178, (Int32)176, (Int32)172 );
            this.Name = "AspectRatioLock";
            this.Size = new System.Drawing.Size( 16, 39 );
            ( (System.ComponentModel.ISupportInitialize)( this._lockBox ) ).EndInit();
            this.ResumeLayout( false );
        }
        #endregion

        public AspectRatioLock()
        {
            this.InitializeComponent();
            // User painting into a double buffer, so OnPaint draws the bracket itself.
            this.SetStyle( ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true );
        }

        public Boolean Locked
        {
            get { return this._locked; }
            set
            {
                if ( this._locked != value )
                {
                    this._locked = value;
                    // The ratio is captured only when turning on and both controls are present
                    // with a nonzero height; 200 by 100 gives 2. Turning off keeps the old ratio.
                    if ( ( this._locked ) && ( this._widthControl != null ) && ( this._heightControl != null ) && ( this._heightControl.Value != 0 ) )
                    {
                        this._aspectRatio = this._widthControl.Value / this._heightControl.Value;
                    }
                    // Only the on image is set here, and only when Enabled and not inside a click;
                    // after a click, MouseLeave shows the on or inactive image.
                    if ( !this._isSelfUpdating &&
                        ( ( this._locked ) && ( this.Enabled ) ) )
                    {
                        this._lockBox.Image = Resources.aspectLock_on;
                    }
                }
            }
        }

        public Boolean ReadOnly
        {
            get { return this._readOnly; }
            set { this._readOnly = value; }
        }

        public Boolean Paused
        {
            get { return this._paused; }
            set
            {
                this._paused = value;
                if ( ( !this._paused ) && ( this._locked ) && ( this._widthControl != null ) && ( this._heightControl != null ) && ( this._heightControl.Value != 0 ) )
                {
                    this._aspectRatio = this._widthControl.Value / this._heightControl.Value;
                }
            }
        }

        public NumericUpDown WidthControl
        {
            get { return this._widthControl; }
            set
            {
                // The handler is detached from the previous control first, so a replaced control
                // no longer drives this one.
                if ( this._widthControl != null )
                {
                    this._widthControl.ValueChanged -= new EventHandler( this._widthControl_ValueChanged );
                }
                this._widthControl = value;
                if ( this._widthControl != null )
                {
                    this._widthControl.ValueChanged += new EventHandler( this._widthControl_ValueChanged );
                }
            }
        }

        public NumericUpDown HeightControl
        {
            get { return this._heightControl; }
            set
            {
                if ( this._heightControl != null )
                {
                    this._heightControl.ValueChanged -= new EventHandler( this._heightControl_ValueChanged );
                }
                this._heightControl = value;
                if ( this._heightControl != null )
                {
                    this._heightControl.ValueChanged += new EventHandler( this._heightControl_ValueChanged );
                }
            }
        }

        private void _widthControl_ValueChanged( Object sender, EventArgs e )
        {
            // The nonzero ratio check keeps the division below defined.
            if ( ( !this._isSelfUpdating && this._locked ) && ( !this._paused ) && ( this._heightControl != null ) && ( this._aspectRatio != 0 ) )
            {
                // Math.Round on decimal rounds halves to even: with ratio 2, width 301 gives 150.5
                // and so height 150.
                Decimal newHeight = Math.Round( this._widthControl.Value / this._aspectRatio );
                // A result outside the height control's Minimum to Maximum range is dropped rather
                // than assigned, because NumericUpDown.Value rejects such values; the pair then
                // stays out of ratio.
                if ( ( newHeight >= this._heightControl.Minimum ) && ( newHeight <= this._heightControl.Maximum ) )
                {
                    // The flag stops the height handler, which fires on this assignment, from
                    // writing the width back and shifting it through rounding.
                    this._isSelfUpdating = true;
                    this._heightControl.Value = newHeight;
                    this._isSelfUpdating = false;
                }
            }
        }

        private void _heightControl_ValueChanged( Object sender, EventArgs e )
        {
            if ( ( !this._isSelfUpdating && this._locked ) && ( !this._paused ) && ( this._widthControl != null ) )
            {
                // Height times ratio, rounded the same way: with ratio 2, height 75 gives width
                // 150.
                Decimal newWidth = Math.Round( this._heightControl.Value * this._aspectRatio );
                // Out-of-range widths are skipped, as heights are in the width handler.
                if ( ( newWidth >= this._widthControl.Minimum ) && ( newWidth <= this._widthControl.Maximum ) )
                {
                    this._isSelfUpdating = true;
                    this._widthControl.Value = newWidth;
                    this._isSelfUpdating = false;
                }
            }
        }

        public Decimal AspectRatio
        {
            get { return this._aspectRatio; }
            set
            {
                this._aspectRatio = value;
            }
        }

        protected override void OnForeColorChanged( EventArgs e )
        {
            this._pen.Color = this.ForeColor;
            base.OnForeColorChanged( e );
        }

        protected override void OnPaint( PaintEventArgs e )
        {
            Graphics g = e.Graphics;
            Pen pen = this._pen;
            // Three joined segments: across the top to Width - 7, down, then back along the
            // bottom, leaving the left side open; at the default width of 16 the vertical runs at
            // x = 9.
            Point[] points =
            {
                new Point( 0, 0 ),
                new Point( this.Width - 7, 0 ),
                new Point( this.Width - 7, this.Height - 1 ),
                new Point( 0, this.Height - 1 )
            };
            g.DrawLines( pen, points );
            base.OnPaint( e );
        }

        protected override void OnEnabledChanged( EventArgs e )
        {
            base.OnEnabledChanged( e );
            // A disabled control shows the inactive image whatever the lock state.
            if ( ( this.Enabled ) && ( this._locked ) )
            {
                this._lockBox.Image = Resources.aspectLock_on;
            }
            else
            {
                this._lockBox.Image = Resources.aspectLock_inactive;
            }
        }

        private void _lockBox_Click( Object sender, EventArgs e )
        {
            if ( !this._readOnly )
            {
                // Raised so the Locked setter does not set the on image in the middle of a click.
                this._isSelfUpdating = true;
                this.Locked = !this._locked;
                this._isSelfUpdating = false;
            }
        }

        private void _lockBox_MouseDown( Object sender, MouseEventArgs e )
        {
            if ( ( this.Enabled ) && ( !this._readOnly ) )
            {
                // Pressed image; hover and release switch to the over image, and none of these
                // change when disabled or read-only.
                this._lockBox.Image = Resources.aspectLock_down;
            }
        }

        private void _lockBox_MouseHover( Object sender, EventArgs e )
        {
            if ( ( this.Enabled ) && ( !this._readOnly ) )
            {
                this._lockBox.Image = Resources.aspectLock_over;
            }
        }

        private void _lockBox_MouseLeave( Object sender, EventArgs e )
        {
            // Leaving restores the image that matches Locked, even when read-only.
            if ( this.Enabled )
            {
                if ( this._locked )
                {
                    this._lockBox.Image = Resources.aspectLock_on;
                }
                else
                {
                    this._lockBox.Image = Resources.aspectLock_inactive;
                }
            }
        }

        private void _lockBox_MouseUp( Object sender, MouseEventArgs e )
        {
            if ( ( this.Enabled ) && ( !this._readOnly ) )
            {
                this._lockBox.Image = Resources.aspectLock_over;
            }
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
    }
}
