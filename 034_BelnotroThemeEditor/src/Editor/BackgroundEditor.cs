using System;
using System.Drawing;
using System.Windows.Forms;
using Belnotro.ThemeEditor.Controls;
using Belnotro.ThemeEditor.Model;
using Belnotro.UIComponents.View.CustomControls;

namespace Belnotro.ThemeEditor.Editor
{
    /// <summary>
    /// Dialog that edits the theme background in place; BackgroundSkin is the edited background.
    /// </summary>
    public class BackgroundEditor : FBForm
    {
        private BackgroundControl backgroundControl1;
        private FBButton btnOK;

        public BackgroundEditor(Background background)
        {
            InitializeComponent();
            // The control edits this object in place, so OK needs nothing copied back.
            backgroundControl1.Background = background;
        }

        public Background BackgroundSkin
        {
            // This is the object passed in, or the control's default one if null was passed.
            get { return backgroundControl1.Background; }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            this.backgroundControl1 = new BackgroundControl();
            this.btnOK = new FBButton();
            this.SuspendLayout();
            this.backgroundControl1.Location = new Point(0, 0);
            this.backgroundControl1.Name = "backgroundControl1";
            this.backgroundControl1.Size = new Size(462, 325);
            this.btnOK.Location = new Point(380, 330);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.Text = "Ok";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.ClientSize = new Size(462, 360);
            this.Controls.Add(this.backgroundControl1);
            this.Controls.Add(this.btnOK);
            this.Name = "BackgroundEditor";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Background Options";
            this.ResumeLayout(false);
        }
    }
}
