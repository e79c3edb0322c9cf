using System;
using System.Drawing;
using System.Windows.Forms;
using Belnotro.ThemeEditor.Model;
using Belnotro.UIComponents.View.CustomControls;

namespace Belnotro.ThemeEditor.Editor
{
    /// <summary>
    /// Dialog that edits one button's skin in place: the theme's button style, its own state
    /// images, or a Flash movie. ButtonSkin is the edited skin.
    /// </summary>
    public class ButtonEditor : FBForm
    {
        /// <summary>
        /// The order fixes three things: the pictures index, the state key and the label row. Index
        /// i is used for all three.
        /// </summary>
        private static readonly string[] States = { "Off", "Over", "Down", "Disabled" };

        private RadioButton rdoNormal;
        private RadioButton rdoCustom;
        private RadioButton rdoSwf;
        /// <summary>
        /// Sized from States and filled in InitializeComponent.
        /// </summary>
        private PictureBox[] pictures = new PictureBox[States.Length];
        private TextBox txtSwf;
        private FBButton btnSwf;
        private FBButton btnOK;
        private OpenFileDialog openFileDialog1;

        public ButtonSkin ButtonSkin;

        public ButtonEditor(ButtonSkin skin)
        {
            InitializeComponent();
            // This must be set before the radios below. Setting Checked raises
            // type_CheckedChanged, which writes ButtonSkin.Type.
            ButtonSkin = skin;
            // The caller's skin gets a States object even if the dialog is later cancelled.
            if (skin.States == null)
                skin.States = new ButtonStates(skin.Name);

            rdoNormal.Checked = skin.Type == ButtonSkinType.Normal;
            rdoCustom.Checked = skin.Type == ButtonSkinType.Custom;
            rdoSwf.Checked = skin.Type == ButtonSkinType.Swf;
            for (int i = 0; i < States.Length; i++)
                pictures[i].Image = skin.States[States[i]];
            if (skin.Swf != null)
                txtSwf.Text = skin.Swf.SwfLocation;
            Text = "Button: " + skin.Name;
        }

        private void picture_Click(object sender, EventArgs e)
        {
            openFileDialog1.Filter = "Image Files|*.jpg;*.png;*.gif";
            openFileDialog1.FileName = "";
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // The index of the clicked box is also the index of its state name.
                int i = Array.IndexOf(pictures, sender);
                ButtonSkin.States[States[i]] = Image.FromFile(openFileDialog1.FileName);
                pictures[i].Image = ButtonSkin.States[States[i]];
                // Choosing any state image switches the skin to Custom through
                // type_CheckedChanged.
                rdoCustom.Checked = true;
            }
        }

        private void btnSwf_Click(object sender, EventArgs e)
        {
            openFileDialog1.Filter = "Swf files(*.swf)|*.swf";
            openFileDialog1.FileName = "";
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // Each chosen file replaces the Swf with a new one named after the button.
                ButtonSkin.Swf = new Swf();
                ButtonSkin.Swf.Name = ButtonSkin.Name;
                ButtonSkin.Swf.SwfLocation = openFileDialog1.FileName;
                txtSwf.Text = openFileDialog1.FileName;
                rdoSwf.Checked = true;
            }
        }

        private void type_CheckedChanged(object sender, EventArgs e)
        {
            // This runs for the radio being unchecked as well as the one being checked. It reads
            // all three, so the result follows the checked one.
            if (rdoCustom.Checked) ButtonSkin.Type = ButtonSkinType.Custom;
            else if (rdoSwf.Checked) ButtonSkin.Type = ButtonSkinType.Swf;
            else ButtonSkin.Type = ButtonSkinType.Normal;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            this.rdoNormal = new RadioButton();
            this.rdoCustom = new RadioButton();
            this.rdoSwf = new RadioButton();
            this.txtSwf = new TextBox();
            this.btnSwf = new FBButton();
            this.btnOK = new FBButton();
            this.openFileDialog1 = new OpenFileDialog();
            this.SuspendLayout();

            this.rdoNormal.AutoSize = true;
            this.rdoNormal.Location = new Point(12, 12);
            this.rdoNormal.Text = "Button style";
            this.rdoNormal.CheckedChanged += new EventHandler(this.type_CheckedChanged);
            this.rdoCustom.AutoSize = true;
            this.rdoCustom.Location = new Point(12, 36);
            this.rdoCustom.Text = "Own images (click a state to choose it)";
            this.rdoCustom.CheckedChanged += new EventHandler(this.type_CheckedChanged);
            this.Controls.Add(this.rdoNormal);
            this.Controls.Add(this.rdoCustom);

            for (int i = 0; i < States.Length; i++)
            {
                Label label = new Label();
                label.AutoSize = true;
                label.Location = new Point(30, 66 + i * 40);
                label.Text = States[i];
                PictureBox picture = new PictureBox();
                picture.BorderStyle = BorderStyle.FixedSingle;
                picture.Location = new Point(100, 60 + i * 40);
                picture.Size = new Size(200, 34);
                picture.SizeMode = PictureBoxSizeMode.Zoom;
                picture.Click += new EventHandler(this.picture_Click);
                pictures[i] = picture;
                this.Controls.Add(label);
                this.Controls.Add(picture);
            }

            this.rdoSwf.AutoSize = true;
            this.rdoSwf.Location = new Point(12, 224);
            this.rdoSwf.Text = "Swf";
            this.rdoSwf.CheckedChanged += new EventHandler(this.type_CheckedChanged);
            this.txtSwf.Location = new Point(100, 222);
            this.txtSwf.ReadOnly = true;
            this.txtSwf.Size = new Size(200, 20);
            this.btnSwf.Location = new Point(306, 220);
            this.btnSwf.Size = new Size(75, 23);
            this.btnSwf.Text = "Browse...";
            this.btnSwf.Click += new EventHandler(this.btnSwf_Click);
            this.btnOK.Location = new Point(306, 256);
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.Text = "Ok";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.Controls.Add(this.rdoSwf);
            this.Controls.Add(this.txtSwf);
            this.Controls.Add(this.btnSwf);
            this.Controls.Add(this.btnOK);

            this.ClientSize = new Size(393, 291);
            this.Name = "ButtonEditor";
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
