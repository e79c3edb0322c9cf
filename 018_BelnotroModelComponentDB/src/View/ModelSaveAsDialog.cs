/*
 * Dialog that collects a template name, description, category and keywords for a save, and exposes
 * the entered values through trimmed properties. The name text box also holds its own prompt: a
 * blank name is shown as a prompt message, which the ModelName getter and isModelNameValid treat
 * as empty and invalid. Validity is recomputed on every text change, in the ModelName setter and
 * on Save, and it drives the red error label. Save closes with OK only for a valid name. Escape
 * and Cancel close through the cancel button without validation.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Belnotro.Utils;
using Belnotro.Domain.Management;
using Belnotro.Domain.Validation;
using Belnotro.UIComponents.View.CustomControls;
using Belnotro.ModelComponentDB.Data;

namespace Belnotro.ModelComponentDB.View
{
    public class ModelSaveAsDialog : FBForm
    {
        /// <summary>
        /// This text is also written into the name box as a prompt when ModelName is set to null or
        /// blank, so every reader compares against it to tell a prompt from a real name.
        /// </summary>
        private const string ModelNameMissingMessage = "Please enter a Template Name.";

        private IContainer components = null;
        private FBButton saveButton;
        private FBButton cancelButton;
        private FBLabel modelNameLabel;
        private FBLabel descriptionLabel;
        private FBTextBox modelNameTextBox;
        private FBTextBox descriptionTextBox;
        private FBLabel modelNameErrorLabel;
        private FlowLayoutPanel flowLayoutPanel1;
        private CategoryAndKeywordsControl categoryAndKeywordsControl;

        /// <summary>
        /// Kept only in this field, not in any control; null is stored as empty.
        /// </summary>
        private string m_creator = String.Empty;

        /// <summary>
        /// The constructor, no surprise there.
        /// </summary>
        public ModelSaveAsDialog()
        {
            // Must run first, because it creates categoryAndKeywordsControl, which the next line
            // uses.
            InitializeComponent();

            categoryAndKeywordsControl.SetModelCategories(ModelCategoryDTO.GetList());
        }

        /// <summary>
        /// We derive from Form.OnShown so we can do stuff.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            modelNameTextBox.Focus();
            // Hides the error even if the ModelName setter showed it before the dialog opened,
            // e.g. after ModelName = null put the prompt in the box; the label comes back on the
            // next edit or Save.
            modelNameErrorLabel.Visible = false;
        }

        #region Control properties

        /// <summary>
        /// The model name in the modelNameTextBox text box.
        /// </summary>
        public string ModelName
        {
            get
            {
                // The prompt text counts as no name, so a caller never gets the prompt back as a
                // name.
                if (modelNameTextBox.Text.Trim() == ModelNameMissingMessage)
                {
                    return String.Empty;
                }
                else
                {
                    return modelNameTextBox.Text.Trim();
                }
            }
            set
            {
                string valueToAssign = String.Empty;

                if (value != null)
                {
                    valueToAssign = value.Trim();
                }

                if (valueToAssign.Length > 0)
                {
                    // Compares against the trimmed, prompt-aware name, so assigning the same name
                    // again leaves the text box and its TextChanged handler untouched.
                    if (this.ModelName != valueToAssign)
                    {
                        modelNameTextBox.Text = valueToAssign;
                    }
                }
                else
                {
                    // Example: null, "" and "   " all end here and show the prompt text.
                    modelNameTextBox.Text = ModelNameMissingMessage;
                }

                // Recomputed here because, when the text is left unchanged above, no TextChanged
                // event refreshes the label.
                bool isModelNameValid = this.isModelNameValid();

                modelNameErrorLabel.Visible = !isModelNameValid;
            }
        }

        /// <summary>
        /// The description in the descriptionTextBox text box.
        /// </summary>
        public string Description
        {
            get
            {
                return this.descriptionTextBox.Text.Trim();
            }
            set
            {
                string valueToAssign = String.Empty;

                if (value != null)
                {
                    valueToAssign = value.Trim();
                }

                // Writes only when the trimmed value differs, so equal text is not reassigned.
                if (this.Description != valueToAssign)
                {
                    this.descriptionTextBox.Text = valueToAssign;
                }
            }
        }

        /// <summary>
        /// The creator of the model/template.
        /// </summary>
        public string Creator
        {
            get
            {
                return this.m_creator.Trim();
            }
            set
            {
                string valueToAssign = String.Empty;

                if (value != null)
                {
                    valueToAssign = value.Trim();
                }

                if (this.Creator != valueToAssign)
                {
                    this.m_creator = valueToAssign;
                }
            }
        }

        /// <summary>
        /// The model category matching the one selected in the drop down.
        /// </summary>
        public Guid CategoryId
        {
            get
            {
                // A null selection yields the general category id instead.
                ModelCategoryDTO category = categoryAndKeywordsControl.ModelCategory;

                if (category != null)
                {
                    return category.Id;
                }
                else
                {
                    return DomainConstants.GeneralModelCategoryId;
                }
            }
            set
            {
                // Guid.Empty means no category and is mapped to the general category, in line with
                // the getter.
                if (value != Guid.Empty)
                {
                    categoryAndKeywordsControl.SetModelCategoryId(value);
                }
                else
                {
                    categoryAndKeywordsControl.SetModelCategoryId(DomainConstants.GeneralModelCategoryId);
                }
            }
        }

        /// <summary>
        /// Keywords.
        /// </summary>
        public string Keywords
        {
            get
            {
                if (categoryAndKeywordsControl.Keywords != null)
                {
                    return categoryAndKeywordsControl.Keywords.Trim();
                }

                return string.Empty;
            }

            set
            {
                // Null is ignored, so the control keeps its current keywords instead of clearing
                // them.
                if (value != null)
                {
                    categoryAndKeywordsControl.Keywords = value.Trim();
                }
            }
        }



        #endregion Control properties

        #region Event Handlers



        /// <summary>
        /// Process the Esc key to cancel the dialog.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            Button cancelButton = this.CancelButton as Button;

            if (keyData == Keys.Escape)
            {
                // Validation is switched off around the click so that leaving the focused control,
                // such as an invalid name box, cannot block the cancel; it is restored right
                // after.
                this.AutoValidate = AutoValidate.Disable;
                cancelButton.PerformClick();
                this.AutoValidate = AutoValidate.Inherit;

                // True marks Escape as handled, so the base class does not process it again.
                return true;
            }
            else return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// Check whether the model name is valid.
        /// </summary>
        private void modelNameTextBox_TextChanged(object sender, EventArgs e)
        {
            bool isValid = isModelNameValid();

            modelNameErrorLabel.Visible = !isValid;
        }

        private bool isModelNameValid()
        {
            string modelName = modelNameTextBox.Text.Trim();
            bool isValid = true;

            // The prompt text is always invalid; any other text is judged by
            // ModelValidation.IsModelNameValid on the trimmed name.
            if (modelName == ModelNameMissingMessage)
            {
                isValid = false;
            }
            else if (!ModelValidation.IsModelNameValid(modelName))
            {
                isValid = false;
            }

            return isValid;
        }

        /// <summary>
        /// Run the validation tests and care on with life.
        /// </summary>
        private void saveButton_Click(object sender, EventArgs e)
        {
            bool isModelNameValid = this.isModelNameValid();

            if (isModelNameValid)
            {
                // DialogResult is set and the dialog closed only for a valid name; an invalid one
                // keeps the dialog open with the error label shown.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }

            modelNameErrorLabel.Visible = !isModelNameValid;
        }

        #endregion event handlers

        /// <summary>
        /// We need this code to make sure that any resources that were
        /// used by the control are properly disposed when the control is done.
        /// </summary>
        /// <param name="disposing">Whether to dispose the resources.</param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only when called from Dispose(), not from a finalizer; the
            // base class disposes the child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// This is a function created by Microsoft Visual Studio in order to
        /// configure the form items.
        /// </summary>
        private void InitializeComponent()
        {
            this.saveButton = new FBButton();
            this.cancelButton = new FBButton();
            this.modelNameLabel = new FBLabel();
            this.descriptionLabel = new FBLabel();
            this.modelNameTextBox = new FBTextBox();
            this.descriptionTextBox = new FBTextBox();
            this.modelNameErrorLabel = new FBLabel();
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            categoryAndKeywordsControl = new CategoryAndKeywordsControl();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // saveButton
            // 
            this.saveButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.saveButton.BackgroundImageLayout = ImageLayout.Center;
            this.saveButton.Disabled = null;
            this.saveButton.Down = null;
            this.saveButton.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.saveButton.Location = new Point(251, 7);
            this.saveButton.Name = "saveButton";
            this.saveButton.Off = null;
            this.saveButton.Over = null;
            this.saveButton.Size = new Size(62, 23);
            this.saveButton.TabIndex = 5;
            this.saveButton.Text = "Save";
            this.saveButton.UseVisualStyleBackColor = true;
            this.saveButton.Click += new EventHandler(this.saveButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.cancelButton.BackgroundImageLayout = ImageLayout.Center;
            this.cancelButton.CausesValidation = false;
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Disabled = null;
            this.cancelButton.Down = null;
            this.cancelButton.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.cancelButton.Location = new Point(319, 7);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Off = null;
            this.cancelButton.Over = null;
            this.cancelButton.Size = new Size(62, 23);
            this.cancelButton.TabIndex = 6;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // modelNameLabel
            // 
            this.modelNameLabel.AutoSize = true;
            this.modelNameLabel.Border = false;
            this.modelNameLabel.BorderColor = Color.Black;
            this.modelNameLabel.BorderSize = 1;
            this.modelNameLabel.ClearCorners = false;
            this.modelNameLabel.Location = new Point(10, 10);
            this.modelNameLabel.Name = "modelNameLabel";
            this.modelNameLabel.Radius = 8;
            this.modelNameLabel.RoundedBorder = false;
            this.modelNameLabel.Size = new Size(88, 13);
            this.modelNameLabel.TabIndex = 0;
            this.modelNameLabel.Text = "Template Name:";
            // 
            // descriptionLabel
            // 
            this.descriptionLabel.AutoSize = true;
            this.descriptionLabel.Border = false;
            this.descriptionLabel.BorderColor = Color.Black;
            this.descriptionLabel.BorderSize = 1;
            this.descriptionLabel.ClearCorners = false;
            this.descriptionLabel.Location = new Point(10, 58);
            this.descriptionLabel.Name = "descriptionLabel";
            this.descriptionLabel.Radius = 8;
            this.descriptionLabel.RoundedBorder = false;
            this.descriptionLabel.Size = new Size(69, 13);
            this.descriptionLabel.TabIndex = 3;
            this.descriptionLabel.Text = "Description:";
            // 
            // modelNameTextBox
            // 
            this.modelNameTextBox.AutoSpellCheck = false;
            this.modelNameTextBox.ContextMenuDefault = null;
            this.modelNameTextBox.ContextMenuStripDefault = null;
            this.modelNameTextBox.CueText = "";
            this.modelNameTextBox.GetFocusOnContextMenu = false;
            this.modelNameTextBox.Location = new Point(10, 27);
            this.modelNameTextBox.MaxLength = 20;
            this.modelNameTextBox.MinimumSize = new Size(10, 10);
            this.modelNameTextBox.Name = "modelNameTextBox";
            this.modelNameTextBox.ShowCutCopyPasteContextMenu = false;
            this.modelNameTextBox.ShowCutCopyPasteContextMenuStrip = false;
            this.modelNameTextBox.Size = new Size(370, 22);
            this.modelNameTextBox.TabIndex = 2;
            this.modelNameTextBox.UnderlineYOffset = 0;
            this.modelNameTextBox.TextChanged += new EventHandler(this.modelNameTextBox_TextChanged);
            // 
            // descriptionTextBox
            // 
            this.descriptionTextBox.AutoSpellCheck = false;
            this.descriptionTextBox.ContextMenuDefault = null;
            this.descriptionTextBox.ContextMenuStripDefault = null;
            this.descriptionTextBox.CueText = "";
            this.descriptionTextBox.GetFocusOnContextMenu = false;
            this.descriptionTextBox.Location = new Point(10, 76);
            this.descriptionTextBox.MaxLength = 2000;
            this.descriptionTextBox.MinimumSize = new Size(10, 10);
            this.descriptionTextBox.Multiline = true;
            this.descriptionTextBox.Name = "descriptionTextBox";
            this.descriptionTextBox.ShowCutCopyPasteContextMenu = false;
            this.descriptionTextBox.ShowCutCopyPasteContextMenuStrip = false;
            this.descriptionTextBox.Size = new Size(370, 60);
            this.descriptionTextBox.TabIndex = 4;
            this.descriptionTextBox.UnderlineYOffset = 0;
            // 
            // modelNameErrorLabel
            // 
            this.modelNameErrorLabel.AutoSize = true;
            this.modelNameErrorLabel.Border = false;
            this.modelNameErrorLabel.BorderColor = Color.Black;
            this.modelNameErrorLabel.BorderSize = 1;
            this.modelNameErrorLabel.ClearCorners = false;
            this.modelNameErrorLabel.ForeColor = Color.Red;
            this.modelNameErrorLabel.Location = new Point(99, 10);
            this.modelNameErrorLabel.Name = "modelNameErrorLabel";
            this.modelNameErrorLabel.Radius = 8;
            this.modelNameErrorLabel.RoundedBorder = false;
            this.modelNameErrorLabel.Size = new Size(125, 13);
            this.modelNameErrorLabel.TabIndex = 1;
            this.modelNameErrorLabel.Text = "Invalid Template Name.";
            this.modelNameErrorLabel.Visible = false;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.BackColor = Color.Transparent;
            this.flowLayoutPanel1.Controls.Add(this.cancelButton);
            this.flowLayoutPanel1.Controls.Add(this.saveButton);
            this.flowLayoutPanel1.Dock = DockStyle.Bottom;
            this.flowLayoutPanel1.FlowDirection = FlowDirection.RightToLeft;
            this.flowLayoutPanel1.Location = new Point(0, 285);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Padding = new Padding(8, 4, 0, 0);
            this.flowLayoutPanel1.Size = new Size(392, 35);
            this.flowLayoutPanel1.TabIndex = 7;

            categoryAndKeywordsControl.Location = new System.Drawing.Point(3, 142);
            categoryAndKeywordsControl.Name = "categoryAndKeywordsControl";
            categoryAndKeywordsControl.ReadOnly = false;
            categoryAndKeywordsControl.Size = new System.Drawing.Size(378, 140);
            categoryAndKeywordsControl.TabIndex = 8;

            // 
            // ModelSaveAsDialog
            // 
            this.AcceptButton = this.saveButton;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(392, 320);
            this.Controls.Add(this.categoryAndKeywordsControl);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.descriptionTextBox);
            this.Controls.Add(this.modelNameTextBox);
            this.Controls.Add(this.descriptionLabel);
            this.Controls.Add(this.modelNameLabel);
            this.Controls.Add(this.modelNameErrorLabel);
            this.Font = new Font("Segoe UI", 8.25F);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "ModelSaveAsDialog";
            this.Text = "Save Template As";
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
