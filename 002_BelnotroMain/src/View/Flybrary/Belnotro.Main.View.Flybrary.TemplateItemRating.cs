/*
 * Displays a five-star rating by painting a row of selected and deselected star images into one
 * bitmap, which becomes the control's background. The images come from two hidden PictureBoxes.
 * Initialize derives a fixed control size and a per-star stride from them, so it must run after
 * InitializeComponent. Setting Rating redraws without notifying. A mouse click, unless ReadOnly,
 * maps the click position to a star count and raises RatingChanged only when the value changes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Belnotro.Main.View.Flybrary
{
    public class TemplateItemRating : UserControl
    {
        #region Constructors

        public TemplateItemRating()
        {
            InitializeComponent();
            Initialize();
        }
        public TemplateItemRating(int rating)
        {
            InitializeComponent();
            // Sets the field before Initialize so that the first BuildVisual draws this value.
            // Using the property here would draw twice.
            _rating = ValidateRating(rating);
            Initialize();
        }
        #endregion // Constructors

        #region Public Properties

        public int Rating
        {
            get { return _rating; }
            // Clamps to 0..5 and redraws only on a real change. It never raises RatingChanged;
            // only clicks do.
            set
            {
                int validRating = ValidateRating(value);
                if (_rating != validRating)
                {
                    _rating = validRating;
                    BuildVisual();
                }
            }
        }
        public bool ReadOnly
        {
            get { return readOnly; }
            set { readOnly = value; }
        }
        #endregion

        #region Event Handling

        public event EventHandler RatingChanged;
        protected virtual void OnRatingChanged()
        {
            if (RatingChanged != null)
                RatingChanged(this, EventArgs.Empty);
        }
        #endregion // Event Handling

        #region Overrides

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            // With an 11-pixel star and buffer 2, the stride is 13, so a click at X=30 gives
            // 30/13+1 = 3. A click past the fifth star clamps to 5, and no click can yield 0.
            if (ReadOnly == false)
                SetRating((e.X / starwidth) + 1);
        }
        #endregion // Overrides

        #region Implementation

        /// <summary>
        /// Gap in pixels after each star.
        /// </summary>
        private int buffer = 2;
        private int starwidth;
        private int _rating;
        private bool readOnly;

        private void Initialize()
        {
            // For an 11-pixel image: 5*11 + 5*2 = 65 wide and 11 + 2 = 13 high. The fixed-size
            // styles then keep layout from resizing the control.
            this.Width = (picDeselected.Image.Width * 5) + (buffer * 5);
            this.Height = picDeselected.Image.Height + 2;
            SetStyle(ControlStyles.FixedWidth | ControlStyles.FixedHeight, true);

            // The AutoSize PictureBox takes its image's width, so the stride matches the drawn
            // images.
            starwidth = picDeselected.Width + buffer;

            BuildVisual();
        }
        private void SetRating(int rating)
        {
            // Compares against the clamped result, so clicking the current star count raises no
            // event.
            int oldRating = _rating;
            Rating = rating;
            if (_rating != oldRating)
            {
                OnRatingChanged();
            }
        }
        private int ValidateRating(int rating)
        {
            // Clamps rather than throws, so any int is accepted.
            if (rating < 0)
                return 0;
            if (rating > 5)
                return 5;
            return rating;
        }
        private void BuildVisual()
        {
            // Paints on a transparent bitmap the size of the control; the Graphics is disposed and
            // the bitmap is kept as the background.
            Bitmap graphic = new Bitmap(this.Width, this.Height);
            using (Graphics g = Graphics.FromImage(graphic))
            {
                g.Clear(Color.Transparent);

                int xoffset = 0;

                // Draw Selected
                for (int i = 0; i < _rating; i++)
                {
                    g.DrawImageUnscaled(picSelected.Image, xoffset, 0);
                    xoffset += starwidth;
                }

                // Draw Deselected
                for (int i = _rating; i < 5; i++)
                {
                    // Deselected stars are scaled into the selected image's width and box height,
                    // so both kinds occupy the same cell.
                    Rectangle outRect = new Rectangle(xoffset, 0, picSelected.Image.Width, picSelected.Height);
                    Rectangle sourceRect = new Rectangle(0, 0, picSelected.Image.Width, picSelected.Height);

                    g.DrawImage(picDeselected.Image, outRect);

                    xoffset += starwidth;
                }
            }
            BackgroundImage = graphic;
        }

        #region Designer Code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private System.ComponentModel.IContainer components;
        private PictureBox picSelected;
        private PictureBox picDeselected;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TemplateItemRating));
            this.picSelected = new System.Windows.Forms.PictureBox();
            this.picDeselected = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.picSelected)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDeselected)).BeginInit();
            this.SuspendLayout();
            // 
            // picSelected
            // 
            this.picSelected.Image = ((System.Drawing.Image)(resources.GetObject("picSelected.Image")));
            this.picSelected.Location = new System.Drawing.Point(17, 0);
            this.picSelected.Name = "picSelected";
            this.picSelected.Size = new System.Drawing.Size(11, 11);
            this.picSelected.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picSelected.TabIndex = 1;
            this.picSelected.TabStop = false;
            this.picSelected.Visible = false;
            // 
            // picDeselected
            // 
            this.picDeselected.Image = ((System.Drawing.Image)(resources.GetObject("picDeselected.Image")));
            this.picDeselected.Location = new System.Drawing.Point(0, 0);
            this.picDeselected.Name = "picDeselected";
            this.picDeselected.Size = new System.Drawing.Size(11, 11);
            this.picDeselected.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picDeselected.TabIndex = 2;
            this.picDeselected.TabStop = false;
            this.picDeselected.Visible = false;
            // 
            // TemplateItemRating
            // 
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.picDeselected);
            this.Controls.Add(this.picSelected);
            this.DoubleBuffered = true;
            this.Name = "TemplateItemRating";
            this.Size = new System.Drawing.Size(66, 13);
            ((System.ComponentModel.ISupportInitialize)(this.picSelected)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDeselected)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion // Designer Code

        #endregion // Implementation
    }
}
