using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Belnotro.Domain.Management;
using Belnotro.UIComponents.View.CustomControls;

namespace Belnotro.ThemeEditor.Editor
{
    /// <summary>
    /// The Save as dialog: title, description and file of the theme, shown with its preview. OK
    /// puts them, and the preview, into CurrentTheme for the save that follows.
    /// </summary>
    public class SaveTheme : FBForm
    {
        private PictureBox picPreview;
        private Label lblTitle;
        private TextBox txtTitle;
        private Label lblDescription;
        private TextBox txtDescription;
        private Label lblFile;
        private TextBox txtFile;
        private FBButton btnBrowse;
        private FBButton btnOK;
        private FBButton btnCancel;
        private SaveFileDialog saveFileDialog1;

        /// <summary>
        /// Kept so that OK hands this same image to CurrentTheme.Preview.
        /// </summary>
        private readonly Image preview;

        public SaveTheme(Image preview)
        {
            InitializeComponent();
            this.preview = preview;
            picPreview.Image = preview;
            txtTitle.Text = CurrentTheme.Title;
            txtDescription.Text = CurrentTheme.Description;
            // "Current" is shown as no file, so the user has to choose a real one before OK is
            // accepted.
            txtFile.Text = CurrentTheme.Filename == "Current" ? null : CurrentTheme.Filename;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            saveFileDialog1.Filter = FileFilters.Values(FileFilter.Theme);
            // With no file yet, the title is suggested as the name; otherwise only the file name
            // part of the path is used.
            saveFileDialog1.FileName = string.IsNullOrEmpty(txtFile.Text) ? txtTitle.Text : Path.GetFileName(txtFile.Text);
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                txtFile.Text = saveFileDialog1.FileName;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Blank or whitespace-only input keeps the dialog open. Accepted values are stored
            // untrimmed.
            if (txtTitle.Text.Trim().Length == 0 || txtFile.Text.Trim().Length == 0)
            {
                MessageBox.Show("Please enter a title and choose a file.");
                return;
            }
            // CurrentTheme changes only after validation passes; Cancel leaves it untouched.
            CurrentTheme.Title = txtTitle.Text;
            CurrentTheme.Description = txtDescription.Text;
            CurrentTheme.Filename = txtFile.Text;
            CurrentTheme.Preview = preview;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void InitializeComponent()
        {
            this.picPreview = new PictureBox();
            this.lblTitle = new Label();
            this.txtTitle = new TextBox();
            this.lblDescription = new Label();
            this.txtDescription = new TextBox();
            this.lblFile = new Label();
            this.txtFile = new TextBox();
            this.btnBrowse = new FBButton();
            this.btnOK = new FBButton();
            this.btnCancel = new FBButton();
            this.saveFileDialog1 = new SaveFileDialog();
            this.SuspendLayout();

            this.picPreview.BorderStyle = BorderStyle.FixedSingle;
            this.picPreview.Location = new Point(12, 12);
            this.picPreview.Size = new Size(200, 150);
            this.picPreview.SizeMode = PictureBoxSizeMode.Zoom;
            this.lblTitle.AutoSize = true;
            this.lblTitle.Location = new Point(224, 12);
            this.lblTitle.Text = "Title:";
            this.txtTitle.Location = new Point(224, 30);
            this.txtTitle.Name = "txtTitle";
            this.txtTitle.Size = new Size(260, 20);
            this.lblDescription.AutoSize = true;
            this.lblDescription.Location = new Point(224, 58);
            this.lblDescription.Text = "Description:";
            this.txtDescription.Location = new Point(224, 76);
            this.txtDescription.Multiline = true;
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new Size(260, 86);
            this.lblFile.AutoSize = true;
            this.lblFile.Location = new Point(12, 176);
            this.lblFile.Text = "File:";
            this.txtFile.Location = new Point(48, 173);
            this.txtFile.Name = "txtFile";
            this.txtFile.Size = new Size(355, 20);
            this.btnBrowse.Location = new Point(409, 171);
            this.btnBrowse.Size = new Size(75, 23);
            this.btnBrowse.Text = "Browse...";
            this.btnBrowse.Click += new EventHandler(this.btnBrowse_Click);
            this.btnOK.Location = new Point(328, 208);
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.Text = "Save";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.Location = new Point(409, 208);
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);

            this.AcceptButton = this.btnOK;
            this.ClientSize = new Size(496, 243);
            this.Controls.Add(this.picPreview);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.txtTitle);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.txtDescription);
            this.Controls.Add(this.lblFile);
            this.Controls.Add(this.txtFile);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Name = "SaveTheme";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Save Theme As";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
