/*
 * Shows a template model's name, author, creation date and, for community models, file size, and
 * lets the user edit category, keywords and description of other models. The embedded
 * category-and-keywords control raises change events, and their handlers copy each edit into the
 * held model. Pressing OK copies those three fields into a new ModelDTO built from the same id and
 * saves it. The default-template checkbox is separate from OK: each change writes and saves the
 * user preference at once. Community models are read-only: the editor is locked, the checkbox is
 * hidden and the handlers ignore edits.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Belnotro.Main.Management.Domain;
using Belnotro.Main.Model.Domain.DTO;
using Belnotro.Main.View.Common;
using Belnotro.ModelComponentDB.Data;
using Belnotro.UIComponents.View.CustomControls;

namespace Belnotro.Main.View.Flybrary
{
    /// <summary>
    /// User can view and change template properties.
    /// </summary>
    public class TemplateProperties : FBForm
    {
        private Container components = null;
        private FBButton fbButton1;
        private Label label2;
        private Label label3;
        private Label SizeLabel;
        private Label _dateLabel;
        private Label _authorLabel;
        private Label _titleLabel;
        private Label _sizeLabel;
        private FlowLayoutPanel flowLayoutPanel1;
        private Label modelIdLabel;
        private FBCheckBox defaultCheckBox;
        private Belnotro.Main.View.Common.CategoryAndKeywordsControl categoryAndKeywordsControl;
        internal Label label1;
        private ToolTip toolTip1;
        /// <summary>
        /// Model being displayed; the change handlers write user edits into it, and the OK handler
        /// reads them back out of it to save.
        /// </summary>
        private Belnotro.ModelComponentDB.Data.ModelLightDTO _model;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
              components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
          components = new Container();
          fbButton1 = new FBButton();
          label1 = new Label();
          label2 = new Label();
          label3 = new Label();
          SizeLabel = new Label();
          _dateLabel = new Label();
          _authorLabel = new Label();
          _titleLabel = new Label();
          _sizeLabel = new Label();
          flowLayoutPanel1 = new FlowLayoutPanel();
          modelIdLabel = new Label();
          defaultCheckBox = new Belnotro.UIComponents.View.CustomControls.FBCheckBox();
          toolTip1 = new ToolTip(components);
          this.categoryAndKeywordsControl = new Belnotro.Main.View.Common.CategoryAndKeywordsControl();
          flowLayoutPanel1.SuspendLayout();
          SuspendLayout();
          //          
          // fbButton1
          //          
          fbButton1.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
          fbButton1.BackgroundImageLayout = ImageLayout.Center;
          fbButton1.Disabled = null;
          fbButton1.Down = null;
          fbButton1.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
          fbButton1.Location = new Point(287, 7);
          fbButton1.Name = "fbButton1";
          fbButton1.Off = null;
          fbButton1.Over = null;
          fbButton1.Size = new Size(62, 23);
          fbButton1.TabIndex = 0;
          fbButton1.Text = "OK";
          fbButton1.UseVisualStyleBackColor = true;
          fbButton1.Click += new EventHandler(fbButton1_Click);
          // 
          // label1
          // 
          label1.AutoSize = true;
          label1.Font = new Font("Segoe UI", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
          label1.Location = new Point(12, 18);
          label1.Name = "label1";
          label1.Size = new Size(43, 15);
          label1.TabIndex = 1;
          label1.Text = "Name:";
          label1.TextAlign = ContentAlignment.MiddleLeft;
          // 
          // label2
          // 
          label2.AutoSize = true;
          label2.Font = new Font("Segoe UI", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
          label2.Location = new Point(12, 35);
          label2.Name = "label2";
          label2.Size = new Size(49, 15);
          label2.TabIndex = 2;
          label2.Text = "Author:";
          label2.TextAlign = ContentAlignment.MiddleLeft;
          // 
          // label3
          // 
          label3.AutoSize = true;
          label3.Font = new Font("Segoe UI", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
          label3.Location = new Point(12, 52);
          label3.Name = "label3";
          label3.Size = new Size(37, 15);
          label3.TabIndex = 3;
          label3.Text = "Date:";
          label3.TextAlign = ContentAlignment.MiddleLeft;
          // 
          // SizeLabel
          // 
          SizeLabel.AutoSize = true;
          SizeLabel.Font = new Font("Segoe UI", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
          SizeLabel.Location = new Point(12, 69);
          SizeLabel.Name = "SizeLabel";
          SizeLabel.Size = new Size(33, 15);
          SizeLabel.TabIndex = 4;
          SizeLabel.Text = "Size:";
          SizeLabel.TextAlign = ContentAlignment.MiddleLeft;
          // 
          // _dateLabel
          // 
          _dateLabel.AutoSize = true;
          _dateLabel.Location = new Point(93, 54);
          _dateLabel.Name = "_dateLabel";
          _dateLabel.Size = new Size(35, 13);
          _dateLabel.TabIndex = 5;
          _dateLabel.Text = "label5";
          // 
          // _authorLabel
          // 
          _authorLabel.AutoSize = true;
          _authorLabel.Location = new Point(93, 37);
          _authorLabel.Name = "_authorLabel";
          _authorLabel.Size = new Size(35, 13);
          _authorLabel.TabIndex = 6;
          _authorLabel.Text = "label6";
          // 
          // _titleLabel
          // 
          _titleLabel.AutoSize = true;
          _titleLabel.Location = new Point(93, 20);
          _titleLabel.Name = "_titleLabel";
          _titleLabel.Size = new Size(35, 13);
          _titleLabel.TabIndex = 7;
          _titleLabel.Text = "label7";
          // 
          // _sizeLabel
          // 
          _sizeLabel.AutoSize = true;
          _sizeLabel.Location = new Point(93, 71);
          _sizeLabel.Name = "_sizeLabel";
          _sizeLabel.Size = new Size(35, 13);
          _sizeLabel.TabIndex = 8;
          _sizeLabel.Text = "label8";
          // 
          // flowLayoutPanel1
          // 
          flowLayoutPanel1.BackColor = Color.Transparent;
          flowLayoutPanel1.Controls.Add(fbButton1);
          flowLayoutPanel1.Dock = DockStyle.Bottom;
          flowLayoutPanel1.FlowDirection = FlowDirection.RightToLeft;
          flowLayoutPanel1.Location = new Point(0, 331);
          flowLayoutPanel1.Name = "flowLayoutPanel1";
          flowLayoutPanel1.Padding = new Padding(8, 4, 0, 0);
          flowLayoutPanel1.Size = new Size(360, 35);
          flowLayoutPanel1.TabIndex = 9;
          // 
          // modelIdLabel
          // 
          modelIdLabel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
          modelIdLabel.AutoSize = true;
          modelIdLabel.Location = new Point(12, 307);
          modelIdLabel.Name = "modelIdLabel";
          modelIdLabel.Size = new Size(44, 13);
          modelIdLabel.TabIndex = 10;
          modelIdLabel.Text = "modelId";
          modelIdLabel.Visible = false;
          // 
          // defaultCheckBox
          // 
          defaultCheckBox.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
          defaultCheckBox.AutoSize = true;
          defaultCheckBox.Location = new Point(235, 294);
          defaultCheckBox.Name = "defaultCheckBox";
          defaultCheckBox.Size = new Size(107, 17);
          defaultCheckBox.TabIndex = 11;
          defaultCheckBox.Text = "Default Template";
          defaultCheckBox.UseVisualStyleBackColor = true;
          defaultCheckBox.CheckedChanged += new EventHandler(defaultCheckBox_CheckedChanged);
          // 
          // categoryAndKeywordsControl
          // 
          this.categoryAndKeywordsControl.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right)));
          this.categoryAndKeywordsControl.Description = "";
          this.categoryAndKeywordsControl.Location = new Point(6, 95);
          this.categoryAndKeywordsControl.Name = "categoryAndKeywordsControl";
          this.categoryAndKeywordsControl.ReadOnly = false;
          this.categoryAndKeywordsControl.Size = new Size(340, 190);
          this.categoryAndKeywordsControl.TabIndex = 12;
          this.categoryAndKeywordsControl.KeywordsChanged += new EventHandler(this.categoryAndKeywordsControl2_KeywordsChanged);
          this.categoryAndKeywordsControl.DescriptionChanged += new EventHandler(this.categoryAndKeywordsControl_DescriptionChanged);
          this.categoryAndKeywordsControl.CategoryChanged += new EventHandler(this.categoryAndKeywordsControl2_CategoryChanged);
          // 
          // TemplateProperties
          // 
          base.ClientSize = new Size(360, 366);
          Controls.Add(this.categoryAndKeywordsControl);
          Controls.Add(defaultCheckBox);
          Controls.Add(modelIdLabel);
          Controls.Add(flowLayoutPanel1);
          Controls.Add(_sizeLabel);
          Controls.Add(_titleLabel);
          Controls.Add(_authorLabel);
          Controls.Add(_dateLabel);
          Controls.Add(SizeLabel);
          Controls.Add(label3);
          Controls.Add(label2);
          Controls.Add(label1);
          FormBorderStyle = FormBorderStyle.FixedDialog;
          Name = "TemplateProperties";
          StartPosition = FormStartPosition.CenterScreen;
          Text = "Template Properties";
          flowLayoutPanel1.ResumeLayout(false);
          ResumeLayout(false);
          PerformLayout();
        }
        #endregion

        /// <summary>
        /// Public constructor
        /// </summary>
        /// <param name="model">The template model</param>
        public TemplateProperties(Belnotro.ModelComponentDB.Data.ModelLightDTO model)
        {
          InitializeComponent();
          // The id is kept as text in a hidden label, and the default-checkbox handler parses it
          // back into a Guid.
          modelIdLabel.Text = model.Id.ToString();
          _model = model;
          // Community models get the size row and a read-only editor with no default checkbox.
          // Other models hide the size row and allow editing.
          if (model is CommunityModelDTO)
          {
            SizeLabel.Visible = true; 
            _sizeLabel.Visible = true;
            _sizeLabel.Text = (model as CommunityModelDTO).FileSize + "";
            toolTip1.SetToolTip(SizeLabel, SizeLabel.Text);
            categoryAndKeywordsControl.ReadOnly = true;
            defaultCheckBox.Visible = false;
          }
          else
          {
            SizeLabel.Visible = false; 
            _sizeLabel.Visible = false;
            defaultCheckBox.Visible = true;
            categoryAndKeywordsControl.ReadOnly = false;
          }

          _authorLabel.Text = model.Creator;
          toolTip1.SetToolTip(_authorLabel, _authorLabel.Text);
          
          _dateLabel.Text = model.CreateDate.ToShortDateString();
          toolTip1.SetToolTip(_dateLabel, _dateLabel.Text);

          _titleLabel.Text = model.Name;
          toolTip1.SetToolTip(_titleLabel, _titleLabel.Text);

          // The box starts checked only when this model's id equals the stored default model id.
          defaultCheckBox.Checked = UserPreferencesManager.DefaultSelectedModelId == model.Id;

          // The category list is assigned before the selected category id, keywords and
          // description are filled in from the model.
          categoryAndKeywordsControl.ModelCategories = ModelCategoryDTO.GetList();
          categoryAndKeywordsControl.ModelCategoryId = _model.CategoryId;
          categoryAndKeywordsControl.Keywords = _model.KeywordsAsString;
          categoryAndKeywordsControl.Description = model.Description;
        }

        private void fbButton1_Click(object sender, EventArgs e)
        {
          // Community models close without saving. Otherwise only description, category and
          // keywords are copied onto a fresh ModelDTO with the same id, so no other field of the
          // held model is written by this save.
          if(!(_model is CommunityModelDTO))
          {
            ModelDTO model = new ModelDTO(_model.Id);
            model.Description = _model.Description;
            model.CategoryId = _model.CategoryId;
            model.KeywordsAsString = _model.KeywordsAsString;
            model.Save();
          }
          Close();
        }

      /// <summary>
      /// Occurs when the selection in the check box control is changed to checked or unchecked
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
        private void defaultCheckBox_CheckedChanged(object sender, EventArgs e)
        {
          // Parses the id stored in the hidden label by the constructor.
          Guid modelId = new Guid(modelIdLabel.Text);
          // Unchecking does not clear the preference; it resets it to the DefaultTitleModelId
          // constant. The preferences are then saved straight away, with no OK needed.
          UserPreferencesManager.DefaultSelectedModelId = defaultCheckBox.Checked ? modelId : Belnotro.Domain.Management.DomainConstants.DefaultTitleModelId;
          UserPreferencesManager.Save();
        }

        /// <summary>
        /// The three change handlers follow the same rule: edits reach the model only when it is
        /// not a community model.
        /// </summary>
        private void categoryAndKeywordsControl2_CategoryChanged(object sender, EventArgs e)
        {
          if (!(_model is CommunityModelDTO))
          {
            _model.CategoryId = categoryAndKeywordsControl.ModelCategory.Id;
          }
        }

        private void categoryAndKeywordsControl2_KeywordsChanged(object sender, EventArgs e)
        {
          if (!(_model is CommunityModelDTO))
          {
            _model.KeywordsAsString = categoryAndKeywordsControl.Keywords;
          }
        }

        private void categoryAndKeywordsControl_DescriptionChanged(object sender, EventArgs e)
        {
          if (!(_model is CommunityModelDTO))
          {
            _model.Description = categoryAndKeywordsControl.Description;
          }
        }


    }



}
