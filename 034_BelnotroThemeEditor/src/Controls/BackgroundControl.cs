using System;
using System.Drawing;
using System.Windows.Forms;
using Belnotro.ThemeEditor.Model;
using Belnotro.UIComponents.View.CustomControls;

namespace Belnotro.ThemeEditor.Controls
{
    /// <summary>
    /// Edits a Background: image, layout type, colour and, for Scale9, the grid on the image.
    /// Like FontSelect and BorderSelect, every edit is written straight into the assigned Background.
    /// </summary>
    public class BackgroundControl : UserControl
    {
        private GroupBox groupBox1;
        private Label lblImage;
        private TextBox txtImage;
        private FBButton btnImage;
        private Label lblType;
        private ComboBox cboType;
        private Label lblColor;
        private FBColorPicker clrColor;
        private CrazyScale9Grid scale9Grid;
        private OpenFileDialog openFileDialog1;

        /// <summary>
        /// Starts as a default instance, so the handlers have a target before the Background setter
        /// runs.
        /// </summary>
        Background background = new Background();

        public BackgroundControl()
        {
            InitializeComponent();
            // The items are the enum values themselves, so cboType_SelectedIndexChanged can cast
            // SelectedItem straight back.
            cboType.Items.AddRange(new object[] { BackgroundType.Stretch, BackgroundType.Normal, BackgroundType.Tile, BackgroundType.Scale9 });
            scale9Grid.ScaleChanged += new EventHandler(scale9Grid_ScaleChanged);
        }

        public Background Background
        {
            get { return background; }
            set
            {
                // Null is ignored, and the previous Background stays assigned.
                if (value == null)
                    return;
                // Stored first, so the handlers the controls raise write into the new Background.
                background = value;
                txtImage.Text = background.FileName;
                cboType.SelectedItem = background.Type;
                // A colour of 0 counts as unset, and the picker keeps whatever it showed before.
                if (background.Color != 0)
                    clrColor.Color = Color.FromArgb(background.Color);
                scale9Grid.Image = background.Image;
                scale9Grid.Scale9 = background.Scale9;
            }
        }

        private void btnImage_Click(object sender, EventArgs e)
        {
            openFileDialog1.Filter = "Image Files|*.jpg;*.png;*.gif";
            openFileDialog1.FileName = "";
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                background.Image = Image.FromFile(openFileDialog1.FileName);
                txtImage.Text = openFileDialog1.FileName;
                scale9Grid.Image = background.Image;
                // The grid's Scale9 is copied back after the image changes, so the Background
                // holds the grid the control now shows.
                background.Scale9 = scale9Grid.Scale9;
            }
        }

        private void cboType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Null occurs when nothing is selected; Type is then left unchanged.
            if (cboType.SelectedItem != null)
                background.Type = (BackgroundType)cboType.SelectedItem;
        }

        private void clrColor_ColorChanged(object sender, EventArgs e)
        {
            background.Color = clrColor.Color.ToArgb();
        }

        private void scale9Grid_ScaleChanged(object sender, EventArgs e)
        {
            background.Scale9 = scale9Grid.Scale9;
        }

        private void InitializeComponent()
        {
            this.groupBox1 = new GroupBox();
            this.lblImage = new Label();
            this.txtImage = new TextBox();
            this.btnImage = new FBButton();
            this.lblType = new Label();
            this.cboType = new ComboBox();
            this.lblColor = new Label();
            this.clrColor = new FBColorPicker();
            this.scale9Grid = new CrazyScale9Grid();
            this.openFileDialog1 = new OpenFileDialog();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();

            this.lblImage.AutoSize = true;
            this.lblImage.Location = new Point(9, 22);
            this.lblImage.Text = "Image:";
            this.txtImage.Location = new Point(60, 19);
            this.txtImage.ReadOnly = true;
            this.txtImage.Size = new Size(300, 20);
            this.btnImage.Location = new Point(366, 17);
            this.btnImage.Size = new Size(75, 23);
            this.btnImage.Text = "Browse...";
            this.btnImage.Click += new EventHandler(this.btnImage_Click);
            this.lblType.AutoSize = true;
            this.lblType.Location = new Point(9, 51);
            this.lblType.Text = "Layout:";
            this.cboType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboType.Location = new Point(60, 48);
            this.cboType.Size = new Size(120, 21);
            this.cboType.SelectedIndexChanged += new EventHandler(this.cboType_SelectedIndexChanged);
            this.lblColor.AutoSize = true;
            this.lblColor.Location = new Point(200, 51);
            this.lblColor.Text = "Color:";
            this.clrColor.Location = new Point(245, 48);
            this.clrColor.Size = new Size(42, 18);
            this.clrColor.ColorChanged += new EventHandler(this.clrColor_ColorChanged);
            this.scale9Grid.Location = new Point(9, 78);
            this.scale9Grid.ShowGrid = true;
            this.scale9Grid.Size = new Size(432, 225);
            this.scale9Grid.TabStop = false;

            this.groupBox1.Controls.Add(this.lblImage);
            this.groupBox1.Controls.Add(this.txtImage);
            this.groupBox1.Controls.Add(this.btnImage);
            this.groupBox1.Controls.Add(this.lblType);
            this.groupBox1.Controls.Add(this.cboType);
            this.groupBox1.Controls.Add(this.lblColor);
            this.groupBox1.Controls.Add(this.clrColor);
            this.groupBox1.Controls.Add(this.scale9Grid);
            this.groupBox1.Location = new Point(3, 3);
            this.groupBox1.Size = new Size(452, 315);
            this.groupBox1.Text = "Background";

            this.Controls.Add(this.groupBox1);
            this.Name = "BackgroundControl";
            this.Size = new Size(462, 325);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
