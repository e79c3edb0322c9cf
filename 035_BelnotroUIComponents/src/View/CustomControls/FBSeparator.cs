/*
 * Draws a two-tone etched line across a horizontal or vertical control: dark in Color, with a
 * lighter tint next to it, and optional centered text. Setting Text shows or hides an inner label.
 * The label's resize and the control's resize both go through one method, which grows the control
 * to fit the label and centers the label. Orientation swaps width and height when needed so the
 * long side follows the line. Offset insets both ends of the line.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Belnotro.UIComponents.View.CustomControls
{
    public class FBSeparator : System.Windows.Forms.UserControl
    {
        //Required designer variable.
        private System.ComponentModel.IContainer components = null;

        //Clean up any resources being used.
        protected override void Dispose( bool disposing )
        {
            if ( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        //Required method for Designer support - do not modify
        //the contents of this method with the code editor.
        private void InitializeComponent()
        {
            this._label = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label
            // 
            this._label.AutoSize = true;
            this._label.Location = new System.Drawing.Point( 99, 0 );
            this._label.Name = "_label";
            this._label.Size = new System.Drawing.Size( 0, 13 );
            this._label.TabIndex = 0;
            this._label.Visible = false;
            this._label.Resize += new System.EventHandler( this._label_Resize );
            // 
            // FBSeparator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add( this._label );
            this.Margin = new System.Windows.Forms.Padding( 0 );
            this.MinimumSize = new System.Drawing.Size( 2, 2 );
            this.Name = "FBSeparator";
            this.Size = new System.Drawing.Size( 200, 2 );
            this.ResumeLayout( false );
            this.PerformLayout();
        }
        #endregion

        private Label _label;
        private Orientation _orientation;
        /// <summary>
        /// Color of the dark line; the second line uses ControlPaint.LightLight of it.
        /// </summary>
        private Color _color = SystemColors.ControlDark;
        /// <summary>
        /// Inset in pixels applied to both ends of the line.
        /// </summary>
        private Int32 _offset;

        public FBSeparator()
        {
            InitializeComponent();
            // User painting into a double buffer; OnPaint draws both lines itself.
            this.SetStyle( ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true );
        }

        public Orientation Orientation
        {
            get { return this._orientation; }
            set
            {
                if ( this._orientation != value )
                {
                    this._orientation = value;
                    this.SuspendLayout();
                    // Width and height are swapped only when the long side lies the wrong way: a
                    // 200 by 2 control set to Vertical becomes 2 by 200, while a 50 by 50 control
                    // stays as it is.
                    if ( this._orientation == Orientation.Horizontal )
                    {
                        if ( this.Height > this.Width )
                        {
                            Int32 temp = this.Width;
                            this.Width = this.Height;
                            this.Height = temp;
                        }
                    }
                    else if ( this._orientation == Orientation.Vertical )
                    {
                        if ( this.Width > this.Height )
                        {
                            Int32 temp = this.Height;
                            this.Height = this.Width;
                            this.Width = temp;
                        }
                    }
                    this.ResumeLayout( true );
                }
            }
        }

        public Int32 Offset
        {
            get { return this._offset; }
            set
            {
                // Only values below half the long side minus one are stored, and others are
                // silently ignored; with width 200 the largest accepted value is 98.
                if ( ( ( this._orientation == Orientation.Horizontal ) && ( value < ( ( this.Width / 2 ) - 1 ) ) )
                    || ( ( this._orientation == Orientation.Vertical ) && ( value < ( ( this.Height / 2 ) - 1 ) ) ) )
                {
                    this._offset = value;
                    this.Invalidate();
                }
            }
        }

        public override String Text
        {
            get { return this._label.Text; }
            set
            {
                this._label.Text = value;
                // Empty or null text hides the label, and the resize logic then leaves the control
                // alone.
                this._label.Visible = !String.IsNullOrEmpty( value );
            }
        }

        public Color Color
        {
            get { return this._color; }
            set
            {
                this._color = value;
                this.Invalidate();
            }
        }

        protected override void OnPaint( PaintEventArgs e )
        {
            if ( this._orientation == Orientation.Horizontal )
            {
                // The line sits just above the middle: height 2 gives half 0, so the dark line is
                // at y 0 and the light one at y 1, each running from Offset to Width minus Offset.
                Int32 half = ( this.Height / 2 ) - 1;
                // A new pen is made for each paint and disposed after both lines are drawn.
                Pen p = new Pen( this._color );
                e.Graphics.DrawLine( p, this._offset, half, this.Width - this._offset, half );
                p.Color = ControlPaint.LightLight( this._color );
                e.Graphics.DrawLine( p, this._offset, half + 1, this.Width - this._offset, half + 1 );
                p.Dispose();
            }
            else
            {
                Int32 half = ( this.Width / 2 ) - 1;
                Pen p = new Pen( this._color );
                e.Graphics.DrawLine( p, half, this._offset, half, this.Height - this._offset );
                p.Color = ControlPaint.LightLight( this._color );
                e.Graphics.DrawLine( p, half + 1, this._offset, half + 1, this.Height - this._offset );
                p.Dispose();
            }
        }

        protected override void OnResize( EventArgs e )
        {
            base.OnResize( e );
            // Centers the label again after every size change of the control.
            this._label_Resize( this._label, EventArgs.Empty );
        }

        private void _label_Resize( object sender, EventArgs e )
        {
            // Without text, the control keeps its size and the label is not moved.
            if ( !String.IsNullOrEmpty( this._label.Text ) )
            {
                this.SuspendLayout();
                // The control only grows to fit the label and never shrinks here.
                if ( this._label.Width > this.Width )
                {
                    this.Width = this._label.Width;
                }
                if ( this._label.Height > this.Height )
                {
                    this.Height = this._label.Height;
                }
                // Centers the label one pixel above the middle: a width of 200 and a label 50 wide
                // give x 75.
                this._label.Location = new Point( ( this.Width / 2 ) - ( this._label.Width / 2 ), ( this.Height / 2 ) - ( this._label.Height / 2 ) - 1 );
                this.ResumeLayout( true );
            }
        }
    }
}
