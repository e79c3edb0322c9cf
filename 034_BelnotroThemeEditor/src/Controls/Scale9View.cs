/*
 * Shows one image either as an ordinary background image laid out by SizeMode or, when a Scale9 is
 * set and Scale9Mode is on, as a nine-slice drawing stretched to the control's size. Setting
 * Image, Scale9, Scale9Mode or SizeMode each reruns generateScale, so they can be assigned in any
 * order and the display follows the last state. generateScale picks the mode by whether it leaves
 * BackgroundImage set, and Image_Paint reads that same signal to decide whether to draw the
 * Scale9Display itself.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Belnotro.ThemeEditor.Model;
using System.ComponentModel;

namespace Belnotro.ThemeEditor.Controls
{
    public class Scale9View : UserControl
    {
        private System.ComponentModel.IContainer components;
        Scale9Display scale9Display ;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // Scale9View
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "Scale9View";
            this.Size = new System.Drawing.Size(300, 150);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.Image_Paint);
            this.ResumeLayout(false);
        }
        #endregion

        public Scale9View()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Double buffering avoids flicker during custom painting, and ResizeRedraw repaints on
            // every resize so the nine-slice drawing is redrawn at the new size.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
                           ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);

            this.BackgroundImageLayout = ImageLayout.Zoom;
        }

        private void Click(object sender, EventArgs e)
        {
            this.OnClick(e);
        }

        public ImageLayout SizeMode
        {
            get
            {
                return this.BackgroundImageLayout;
            }
            set
            {
                // Choosing a layout turns nine-slice mode off, because a BackgroundImage layout
                // applies only in plain mode.
                this.Scale9Mode = false;
                this.BackgroundImageLayout = value;
                this.generateScale();
            }
        }


        Image image = null;
        public Image Image
        {
            get
            {
                return image;
            }
            set
            {
                image = value;
                this.generateScale();
            }
        }

        bool _scale9Mode = true;
        public bool Scale9Mode
        {
            get
            {
                return _scale9Mode;
            }
            set
            {
                this._scale9Mode = value;
                this.generateScale();
            }
        }


        Scale9 scale9 = null;
        public Scale9 Scale9
        {
            get
            {
                return scale9;
            }
            set
            {
                scale9 = value;
                this.generateScale();
            }
        }


        private void generateScale()
        {
            if (scale9 == null || !this._scale9Mode)
            {
                this.BackgroundImage = image;
                return;
            }
            // Cleared so the base class paints no background image and Image_Paint takes over.
            // With no image, the older scale9Display is kept but never drawn, because Image_Paint
            // returns early.
            this.BackgroundImage = null;
            if (this.Image == null)
                return;
            this.scale9Display = new Scale9Display(this.image, this.scale9);
            this.Refresh();


        }

        private void Image_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            if (this.image == null || this.BackgroundImage != null)
                return;

            scale9Display.Draw(e.Graphics, this.Width, this.Height);
        }
    }
}
