/*
 * Edits three image settings (scaling, compression and compression quality) by moving them between
 * the panel's controls and attribute records fetched with GetAttribute. Load fills each control
 * from its attribute and Save writes the controls back. A checkbox counts as checked when its
 * attribute holds the attribute's first allowed value, and Save writes the first or second value
 * to match. The quality slider runs from 0 to 100, starts at 80, and is enabled only while
 * compression is checked.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Belnotro.Domain.Facade;

namespace Belnotro.Main.View.ProjectView.OptionPanels
{
    public class QualityOptions : OptionsBase
    {
        private GroupBox groupBox1;
        private CheckBox _scaleImagesCheckBox;
        private Label label3;
        private CheckBox _compressImagesCheckBox;
        private Label label2;
        private UIComponents.View.FBTrackBar _qualityTrackBar;
        private Label label1;

        public QualityOptions()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._scaleImagesCheckBox = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this._compressImagesCheckBox = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this._qualityTrackBar = new Belnotro.UIComponents.View.FBTrackBar();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._qualityTrackBar)).BeginInit();
            this.SuspendLayout();
            // groupBox1
            this.groupBox1.Controls.Add(this._scaleImagesCheckBox);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this._compressImagesCheckBox);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this._qualityTrackBar);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(261, 145);
            this.groupBox1.TabIndex = 113;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Quality";
            // _scaleImagesCheckBox
            this._scaleImagesCheckBox.AutoSize = true;
            this._scaleImagesCheckBox.Location = new System.Drawing.Point(6, 19);
            this._scaleImagesCheckBox.Name = "_scaleImagesCheckBox";
            this._scaleImagesCheckBox.Size = new System.Drawing.Size(90, 17);
            this._scaleImagesCheckBox.TabIndex = 0;
            this._scaleImagesCheckBox.Text = "Scale Images";
            this._scaleImagesCheckBox.UseVisualStyleBackColor = true;
            // label3
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(212, 91);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(43, 13);
            this.label3.TabIndex = 114;
            this.label3.Text = "Highest";
            // _compressImagesCheckBox
            this._compressImagesCheckBox.AutoSize = true;
            this._compressImagesCheckBox.Location = new System.Drawing.Point(6, 38);
            this._compressImagesCheckBox.Name = "_compressImagesCheckBox";
            this._compressImagesCheckBox.Size = new System.Drawing.Size(109, 17);
            this._compressImagesCheckBox.TabIndex = 1;
            this._compressImagesCheckBox.Text = "Compress Images";
            this._compressImagesCheckBox.UseVisualStyleBackColor = true;
            this._compressImagesCheckBox.CheckedChanged += new System.EventHandler(this._compressImagesCheckBox_CheckedChanged);
            // label2
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 93);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 13);
            this.label2.TabIndex = 113;
            this.label2.Text = "Lowest";
            // _qualityTrackBar
            this._qualityTrackBar.Enabled = false;
            this._qualityTrackBar.Location = new System.Drawing.Point(3, 61);
            this._qualityTrackBar.Maximum = 100;
            this._qualityTrackBar.Name = "_qualityTrackBar";
            this._qualityTrackBar.Size = new System.Drawing.Size(255, 42);
            this._qualityTrackBar.TabIndex = 111;
            this._qualityTrackBar.TickFrequency = 10;
            this._qualityTrackBar.Value = 80;
            // label1
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(93, 116);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(79, 13);
            this.label1.TabIndex = 112;
            this.label1.Text = "Image Quality";
            // QualityOptions
            this.Controls.Add(this.groupBox1);
            this.Name = "QualityOptions";
            this.Size = new System.Drawing.Size(268, 154);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._qualityTrackBar)).EndInit();
            this.ResumeLayout(false);

        }

        private void _compressImagesCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this._qualityTrackBar.Enabled = this._compressImagesCheckBox.Checked;
        }

        private void _scaleImagesCheckBox_CheckedChanged(object sender, EventArgs e)
        {

        }


        public override void Save(string section)
        {
            AttributeObjectLinkFacade attr = GetAttribute("ScaleImages");
            attr.Value = this._scaleImagesCheckBox.Checked ? attr.Attribute.Values[0] : attr.Attribute.Values[1];

            attr = GetAttribute("CompressImages");
            attr.Value = this._compressImagesCheckBox.Checked ? attr.Attribute.Values[0] : attr.Attribute.Values[1];

            attr = GetAttribute("CompressImagesQuality");
            attr.Value = _qualityTrackBar.Value.ToString();
        }

        public override void Load(string section)
        {
            AttributeObjectLinkFacade attr = GetAttribute("ScaleImages");
            _scaleImagesCheckBox.Checked = attr.Value.Equals(attr.Attribute.Values[0]);

            attr = GetAttribute("CompressImages");
            _compressImagesCheckBox.Checked = attr.Value.Equals(attr.Attribute.Values[0]);
            // Set directly because assigning an unchanged Checked value raises no CheckedChanged,
            // so the handler would leave the slider as it was.
            _qualityTrackBar.Enabled = _compressImagesCheckBox.Checked;

            attr = GetAttribute("CompressImagesQuality");
            // Save stores this as a decimal string, and int.Parse throws if the attribute holds
            // anything else.
            _qualityTrackBar.Value = int.Parse(attr.Value);
        }
    }
}
