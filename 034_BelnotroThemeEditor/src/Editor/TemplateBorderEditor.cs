/*
 * Lets the user place a border image around a white 400x300 sample page by dragging the edges of
 * the scale-9 grid control, and set its slices inside that control. Each BorderSkin.Border side
 * stores how far the grid's edge sits from the matching page edge, in pixels. The setter turns
 * those offsets into the grid's bounds, and the mouse handlers turn dragged bounds back into
 * offsets. Edits go straight into the shared skin object as they happen: the Scale9 event, the
 * Load button and every drag write to it, so Ok only closes the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Belnotro.ThemeEditor.Model;

namespace Belnotro.ThemeEditor.Editor
{
    /// <summary>
    /// Summary description for TemplateBorderEditor.
    /// </summary>
    public class TemplateBorderEditor : System.Windows.Forms.Form
    {
        private System.ComponentModel.Container components = null;
        private Belnotro.ThemeEditor.Controls.CrazyScale9Grid crazyScale9Grid1;
        private Belnotro.UIComponents.View.CustomControls.FBButton buttonLoad;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private Belnotro.UIComponents.View.CustomControls.FBButton btnOK;
        /// <summary>
        /// Each flag arms one grid edge between a mouse press and its release, and a corner press
        /// can arm two.
        /// </summary>
        private bool dragLeft;
        private bool dragRight;
        private bool dragTop;
        private bool dragBottom;
        /// <summary>
        /// Last pointer position in form coordinates, used as the origin for the next move delta.
        /// </summary>
        private int dragX;
        private int dragY;
        private Belnotro.ThemeEditor.Model.BorderSkin _borderSkin;
        /// <summary>
        /// Sample page rectangle in form coordinates, rebuilt by OnResize.
        /// </summary>
        private Rectangle _samplePage;

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.buttonLoad = new Belnotro.UIComponents.View.CustomControls.FBButton();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.btnOK = new Belnotro.UIComponents.View.CustomControls.FBButton();
            this.crazyScale9Grid1 = new Belnotro.ThemeEditor.Controls.CrazyScale9Grid();
            ((System.ComponentModel.ISupportInitialize)(this.crazyScale9Grid1)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonLoad
            // 
            this.buttonLoad.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonLoad.BackColor = System.Drawing.SystemColors.Control;
            this.buttonLoad.Location = new System.Drawing.Point(440, 423);
            this.buttonLoad.Name = "buttonLoad";
            this.buttonLoad.Size = new System.Drawing.Size(75, 23);
            this.buttonLoad.TabIndex = 2;
            this.buttonLoad.Text = "Load";
            this.buttonLoad.UseVisualStyleBackColor = true;
            this.buttonLoad.Click += new System.EventHandler(this.buttonLoad_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.BackColor = System.Drawing.SystemColors.Control;
            this.btnOK.Location = new System.Drawing.Point(521, 423);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "Ok";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // crazyScale9Grid1
            // 
            this.crazyScale9Grid1.BackColor = System.Drawing.Color.Transparent;
            this.crazyScale9Grid1.Image = null;
            this.crazyScale9Grid1.Location = new System.Drawing.Point(34, 30);
            this.crazyScale9Grid1.Name = "crazyScale9Grid1";
            this.crazyScale9Grid1.Scale9 = null;
            this.crazyScale9Grid1.ShowGrid = true;
            this.crazyScale9Grid1.Size = new System.Drawing.Size(510, 365);
            this.crazyScale9Grid1.TabIndex = 1;
            this.crazyScale9Grid1.TabStop = false;
            this.crazyScale9Grid1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.crazyScale9Grid1_MouseDown);
            this.crazyScale9Grid1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.crazyScale9Grid1_MouseMove);
            this.crazyScale9Grid1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.crazyScale9Grid1_MouseUp);
            // 
            // TemplateBorderEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(600, 448);
            this.ControlBox = false;
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.buttonLoad);
            this.Controls.Add(this.crazyScale9Grid1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "TemplateBorderEditor";
            this.Text = "TemplateBorderEditor";
            ((System.ComponentModel.ISupportInitialize)(this.crazyScale9Grid1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        public TemplateBorderEditor(BorderSkin skin)
        {
            InitializeComponent();

            this.BorderSkin = skin;

            // Subscribed after the setter has stored _borderSkin, which the handler writes into.
            crazyScale9Grid1.ScaleChanged += new EventHandler(crazyScale9Grid1_ScaleChanged);
        }

        private void crazyScale9Grid1_ScaleChanged(object sender, EventArgs e)
        {
            _borderSkin.Scale9 = crazyScale9Grid1.Scale9;
        }

        public Belnotro.ThemeEditor.Model.BorderSkin BorderSkin
        {
            get { return _borderSkin; }
            set
            {
                _borderSkin = value;

                // With no image, the grid keeps its designer defaults and the skin's Border is not
                // shown.
                if (value.Image != null)
                {
                    crazyScale9Grid1.Image = _borderSkin.Image;
                    crazyScale9Grid1.Scale9 = _borderSkin.Scale9;

                    // Offsets are relative to the page: with the page at (100,74)-(500,374), Left
                    // -20 and Right 20 give grid Left 80 and Width 20+500-80 = 440.
                    crazyScale9Grid1.Left = _borderSkin.Border.Left + _samplePage.Left;
                    crazyScale9Grid1.Top = _borderSkin.Border.Top + _samplePage.Top;
                    crazyScale9Grid1.Width = _borderSkin.Border.Right + _samplePage.Right - crazyScale9Grid1.Left;
                    crazyScale9Grid1.Height = _borderSkin.Border.Bottom + _samplePage.Bottom - crazyScale9Grid1.Top;
                }
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            _samplePage = new Rectangle(0, 0, 400, 300);
            // Centres on the form's outer size; a 600x448 form gives X 100 and Y 74.
            _samplePage.X = (this.Width - _samplePage.Width) / 2;
            _samplePage.Y = (this.Height - _samplePage.Height) / 2;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint (e);

            e.Graphics.FillRectangle(Brushes.White, _samplePage);
        }

        private void buttonLoad_Click(object sender, EventArgs e)
        {
            openFileDialog1.Filter = "Image Files|*.jpg;*.png;*.gif";
            // Cleared so the dialog does not open with the designer's placeholder file name.
            openFileDialog1.FileName = "";

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                crazyScale9Grid1.Image = System.Drawing.Image.FromFile(openFileDialog1.FileName);
                // The skin gets the same Image object the grid shows.
                _borderSkin.Image = crazyScale9Grid1.Image;
            }
        }

        private void crazyScale9Grid1_MouseDown(object sender, MouseEventArgs e)
        {
            // An edge arms when the press lands inside the grid's Padding band on that side.
            if (e.X < crazyScale9Grid1.Padding.Left) dragLeft = true;
            if (e.X > crazyScale9Grid1.Width - crazyScale9Grid1.Padding.Right) dragRight = true;
            if (e.Y < crazyScale9Grid1.Padding.Top) dragTop = true;
            if (e.Y > crazyScale9Grid1.Height - crazyScale9Grid1.Padding.Bottom) dragBottom = true;

            // Stored in form coordinates because the grid moves during the drag, which would shift
            // control-local coordinates.
            dragX = crazyScale9Grid1.Left + e.X;
            dragY = crazyScale9Grid1.Top + e.Y;
        }

        private void crazyScale9Grid1_MouseUp(object sender, MouseEventArgs e)
        {
            dragTop = false;
            dragRight = false;
            dragBottom = false;
            dragLeft = false;
        }

        private void crazyScale9Grid1_MouseMove(object sender, MouseEventArgs e)
        {
            int x = crazyScale9Grid1.Left + e.X;
            int y = crazyScale9Grid1.Top + e.Y;

            // dragY - y is positive when the pointer moves up; moving up 5 px lowers Top by 5 and
            // raises Height by 5, so the bottom edge stays put.
            if (dragTop)
            {
                crazyScale9Grid1.Top -= (dragY - y);
                crazyScale9Grid1.Height += (dragY - y);

                _borderSkin.Border.Top = crazyScale9Grid1.Top-_samplePage.Top;
            }

            if (dragLeft)
            {
                crazyScale9Grid1.Left -= dragX - x;
                crazyScale9Grid1.Width += (dragX - x);

                _borderSkin.Border.Left = crazyScale9Grid1.Left - _samplePage.Left;
            }

            if (dragBottom)
            {
                // Only Height changes here, so moving down 5 px grows the grid 5 px downward.
                crazyScale9Grid1.Height -= (dragY - y);

                _borderSkin.Border.Bottom = crazyScale9Grid1.Bottom - _samplePage.Bottom;
            }

            if (dragRight)
            {
                crazyScale9Grid1.Width -= (dragX - x);

                _borderSkin.Border.Right = crazyScale9Grid1.Right - _samplePage.Right;
            }

            // Resetting the origin makes each move apply only the distance since the previous
            // event.
            dragX = x;
            dragY = y;
        }

        private void crazyScale9Grid1_Click(object sender, EventArgs e)
        {

        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // With ControlBox off, this button is the form's own visible way to close.
            this.Close();
        }
    }
}
