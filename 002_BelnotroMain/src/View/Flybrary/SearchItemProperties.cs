using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Belnotro.Search.Model;
using Belnotro.UIComponents.View.CustomControls;

namespace Belnotro.Main.View.Flybrary
{
    /// <summary>
    /// Shows the properties of a Flybrary result: its location, title, author, size and source.
    /// The first label names the location and callers may rename it (e.g. "Filename:").
    /// </summary>
    public class SearchItemProperties : FBForm
    {
        private Container components = null;
        /// <summary>
        /// Internal so callers can rename the location caption, for example to "Filename:".
        /// </summary>
        internal Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private TextBox _locationTextBox;
        private Label _titleLabel;
        private Label _authorLabel;
        private Label _sizeLabel;
        private Label _sourceLabel;
        private FBButton fbButton1;

        public SearchItemProperties(ResultsItem item)
        {
            InitializeComponent();

            this.Text = item.Title + " Properties";
            // Shown in a read-only, borderless text box rather than a label, so the location can
            // be selected and copied.
            this._locationTextBox.Text = item.URL;
            this._titleLabel.Text = item.Title;
            this._authorLabel.Text = item.Author;
            // Items without known dimensions show only their file size.
            this._sizeLabel.Text = (item.Width > 0 && item.Height > 0)
                ? string.Format("{0} x {1}, {2:N0} bytes", item.Width, item.Height, item.FileSize)
                : string.Format("{0:N0} bytes", item.FileSize);
            this._sourceLabel.Text = item.Source;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Captions sit at y = 15 + 22i (15, 37, 59, 81, 103). Values start one row down at 39 +
        /// 22i (39, 61, 83, 105), two pixels below their captions. The location box at y 16 fills
        /// row 0.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            this._locationTextBox = new TextBox();
            this._titleLabel = new Label();
            this._authorLabel = new Label();
            this._sizeLabel = new Label();
            this._sourceLabel = new Label();
            this.fbButton1 = new FBButton();
            this.SuspendLayout();
            // 
            // label1 .. label5
            // 
            Label[] names = { label1, label2, label3, label4, label5 };
            string[] texts = { "Location:", "Title:", "Author:", "Size:", "Source:" };
            for (int i = 0; i < names.Length; i++)
            {
                names[i].AutoSize = true;
                names[i].Font = new Font("Segoe UI", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
                names[i].Location = new Point(12, 15 + 22 * i);
                names[i].Name = "label" + (i + 1);
                names[i].Text = texts[i];
            }
            // 
            // _locationTextBox
            // 
            this._locationTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this._locationTextBox.BorderStyle = BorderStyle.None;
            this._locationTextBox.Location = new Point(93, 16);
            this._locationTextBox.Name = "_locationTextBox";
            this._locationTextBox.ReadOnly = true;
            this._locationTextBox.Size = new Size(250, 13);
            this._locationTextBox.TabIndex = 1;
            // 
            // _titleLabel, _authorLabel, _sizeLabel, _sourceLabel
            // 
            Label[] values = { _titleLabel, _authorLabel, _sizeLabel, _sourceLabel };
            string[] valueNames = { "_titleLabel", "_authorLabel", "_sizeLabel", "_sourceLabel" };
            for (int i = 0; i < values.Length; i++)
            {
                values[i].AutoSize = true;
                values[i].Location = new Point(93, 39 + 22 * i);
                values[i].Name = valueNames[i];
            }
            // 
            // fbButton1
            // 
            this.fbButton1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.fbButton1.DialogResult = DialogResult.OK;
            this.fbButton1.Location = new Point(281, 132);
            this.fbButton1.Name = "fbButton1";
            this.fbButton1.Size = new Size(62, 23);
            this.fbButton1.TabIndex = 0;
            this.fbButton1.Text = "OK";
            this.fbButton1.UseVisualStyleBackColor = true;
            // 
            // SearchItemProperties
            // 
            this.AcceptButton = this.fbButton1;
            this.CancelButton = this.fbButton1;
            this.ClientSize = new Size(355, 167);
            this.Controls.AddRange(names);
            this.Controls.AddRange(values);
            this.Controls.Add(this._locationTextBox);
            this.Controls.Add(this.fbButton1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "SearchItemProperties";
            this.Text = "Properties";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
