/*
 * Shows an editable description, a category drop-down and a comma-separated keyword line as one
 * reusable control. Callers fill the drop-down with either Category or ModelCategoryDTO items,
 * preselect one by its Guid, and read the selection back through the matching typed property. Both
 * Guid setters and both typed getters inspect the same combo-box item list. The control raises
 * three change events: category changes are reported on each index change, and text edits only
 * when the text box validates.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using Belnotro.AppCloud;
using Belnotro.ModelComponentDB.Data;

namespace Belnotro.Main.View.Common
{
    public class CategoryAndKeywordsControl : UserControl
    {
        #region VS designer

        /// <summary>
        /// Disposes the designer container only on an explicit Dispose call, not from the
        /// finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The description box is anchored on all four sides, so it alone grows vertically when the
        /// control is resized. The keyword box widens, and the category row and labels stay pinned
        /// to the bottom.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_storyDescriptionLabel = new Belnotro.UIComponents.View.CustomControls.FBLabel();
            this.m_descriptionTextBox = new Belnotro.UIComponents.View.CustomControls.FBTextBox();
            this.keywordTextBox = new Belnotro.UIComponents.View.CustomControls.FBTextBox();
            this.fbLabel2 = new Belnotro.UIComponents.View.CustomControls.FBLabel();
            this.fbLabel1 = new Belnotro.UIComponents.View.CustomControls.FBLabel();
            this.categoryComboBox = new Belnotro.UIComponents.View.CustomControls.FBComboBox();
            this.SuspendLayout();
            // 
            // m_storyDescriptionLabel
            // 
            this.m_storyDescriptionLabel.AutoSize = true;
            this.m_storyDescriptionLabel.Border = false;
            this.m_storyDescriptionLabel.BorderColor = System.Drawing.Color.Black;
            this.m_storyDescriptionLabel.BorderSize = 1;
            this.m_storyDescriptionLabel.ClearCorners = false;
            this.m_storyDescriptionLabel.Location = new System.Drawing.Point(4, 2);
            this.m_storyDescriptionLabel.Name = "m_storyDescriptionLabel";
            this.m_storyDescriptionLabel.Radius = 8;
            this.m_storyDescriptionLabel.RoundedBorder = false;
            this.m_storyDescriptionLabel.Size = new System.Drawing.Size(63, 13);
            this.m_storyDescriptionLabel.TabIndex = 14;
            this.m_storyDescriptionLabel.Text = "Description:";
            // 
            // m_descriptionTextBox
            // 
            this.m_descriptionTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_descriptionTextBox.AutoSpellCheck = true;
            this.m_descriptionTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.m_descriptionTextBox.ContextMenuDefault = null;
            this.m_descriptionTextBox.CueText = "";
            this.m_descriptionTextBox.CueTextFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_descriptionTextBox.CueTextForeColor = System.Drawing.SystemColors.GrayText;
            this.m_descriptionTextBox.FocusSelect = true;
            this.m_descriptionTextBox.GetFocusOnContextMenu = false;
            this.m_descriptionTextBox.Location = new System.Drawing.Point(7, 21);
            this.m_descriptionTextBox.MinimumSize = new System.Drawing.Size(10, 10);
            this.m_descriptionTextBox.Multiline = true;
            this.m_descriptionTextBox.Name = "m_descriptionTextBox";
            this.m_descriptionTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.m_descriptionTextBox.ShowCutCopyPasteContextMenu = false;
            this.m_descriptionTextBox.ShowCutCopyPasteContextMenuStrip = true;
            this.m_descriptionTextBox.Size = new System.Drawing.Size(344, 38);
            this.m_descriptionTextBox.TabIndex = 0;
            this.m_descriptionTextBox.UnderlineYOffset = 0;
            this.m_descriptionTextBox.Validated += new System.EventHandler(this.m_descriptionTextBox_Validated);
            // 
            // keywordTextBox
            // 
            this.keywordTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.keywordTextBox.AutoSpellCheck = false;
            this.keywordTextBox.ContextMenuDefault = null;
            this.keywordTextBox.ContextMenuStripDefault = null;
            this.keywordTextBox.CueText = "";
            this.keywordTextBox.CueTextFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.keywordTextBox.CueTextForeColor = System.Drawing.SystemColors.GrayText;
            this.keywordTextBox.FocusSelect = true;
            this.keywordTextBox.GetFocusOnContextMenu = false;
            this.keywordTextBox.Location = new System.Drawing.Point(6, 119);
            this.keywordTextBox.Margin = new System.Windows.Forms.Padding(8);
            this.keywordTextBox.Name = "keywordTextBox";
            this.keywordTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.keywordTextBox.ShowCutCopyPasteContextMenu = false;
            this.keywordTextBox.ShowCutCopyPasteContextMenuStrip = false;
            this.keywordTextBox.Size = new System.Drawing.Size(345, 20);
            this.keywordTextBox.TabIndex = 2;
            this.keywordTextBox.UnderlineYOffset = 0;
            this.keywordTextBox.Validated += new System.EventHandler(this.keywordTextBox_Validated);
            // 
            // fbLabel2
            // 
            this.fbLabel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.fbLabel2.AutoSize = true;
            this.fbLabel2.Border = false;
            this.fbLabel2.BorderColor = System.Drawing.Color.Black;
            this.fbLabel2.BorderSize = 1;
            this.fbLabel2.ClearCorners = false;
            this.fbLabel2.Location = new System.Drawing.Point(3, 98);
            this.fbLabel2.Name = "fbLabel2";
            this.fbLabel2.Radius = 8;
            this.fbLabel2.RoundedBorder = false;
            this.fbLabel2.Size = new System.Drawing.Size(170, 13);
            this.fbLabel2.TabIndex = 2;
            this.fbLabel2.Text = "Keywords (separate with commas):";
            // 
            // fbLabel1
            // 
            this.fbLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.fbLabel1.AutoSize = true;
            this.fbLabel1.Border = false;
            this.fbLabel1.BorderColor = System.Drawing.Color.Black;
            this.fbLabel1.BorderSize = 1;
            this.fbLabel1.ClearCorners = false;
            this.fbLabel1.Location = new System.Drawing.Point(3, 69);
            this.fbLabel1.Name = "fbLabel1";
            this.fbLabel1.Radius = 8;
            this.fbLabel1.RoundedBorder = false;
            this.fbLabel1.Size = new System.Drawing.Size(52, 13);
            this.fbLabel1.TabIndex = 1;
            this.fbLabel1.Text = "Category:";
            // 
            // categoryComboBox
            // 
            this.categoryComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.categoryComboBox.Border = true;
            this.categoryComboBox.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(146)))), ((int)(((byte)(143)))), ((int)(((byte)(137)))));
            this.categoryComboBox.BorderSize = 1;
            this.categoryComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.categoryComboBox.FormattingEnabled = true;
            this.categoryComboBox.Location = new System.Drawing.Point(61, 66);
            this.categoryComboBox.Name = "categoryComboBox";
            this.categoryComboBox.Size = new System.Drawing.Size(167, 21);
            this.categoryComboBox.TabIndex = 1;
            this.categoryComboBox.SelectedIndexChanged += new System.EventHandler(this.categoryComboBox_SelectedIndexChanged);
            // 
            // CategoryAndKeywordsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_descriptionTextBox);
            this.Controls.Add(this.keywordTextBox);
            this.Controls.Add(this.categoryComboBox);
            this.Controls.Add(this.m_storyDescriptionLabel);
            this.Controls.Add(this.fbLabel1);
            this.Controls.Add(this.fbLabel2);
            this.Name = "CategoryAndKeywordsControl";
            this.Size = new System.Drawing.Size(354, 148);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Designer-created child controls; the public properties below read and write them
        /// directly.
        /// </summary>
        private IContainer components;
        private UIComponents.View.CustomControls.FBComboBox categoryComboBox;
        private UIComponents.View.CustomControls.FBLabel fbLabel1;
        private UIComponents.View.CustomControls.FBLabel fbLabel2;
        private UIComponents.View.CustomControls.FBTextBox keywordTextBox;
        private UIComponents.View.CustomControls.FBLabel m_storyDescriptionLabel;
        private UIComponents.View.CustomControls.FBTextBox m_descriptionTextBox;
        #endregion

        public CategoryAndKeywordsControl()
        {
            InitializeComponent();
        }

        #region Public Event handling
        /// <summary>
        /// Each event is raised with this control as sender and EventArgs.Empty, so handlers must
        /// read the new value back through the properties.
        /// </summary>
        public event EventHandler DescriptionChanged;
        public event EventHandler CategoryChanged;
        public event EventHandler KeywordsChanged;
        #endregion


        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Category StoryCategory
        {
            get
            {
                // Returns null when nothing is selected or when the selected item is a
                // ModelCategoryDTO.
                return categoryComboBox.SelectedItem as Category;
            }
        }

        [Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Guid StoryCategoryId
        {
            // Write-only lookup that selects the first Category whose ClientGuid equals the value.
            // If none matches, the current selection is left unchanged. A changed index raises
            // CategoryChanged.
            set
            {
                for (int i = 0; i < categoryComboBox.Items.Count;i++ )
                {
                    Category category = categoryComboBox.Items[i] as Category;
                    if (category != null && category.ClientGuid == value)
                    {
                        categoryComboBox.SelectedIndex = i;
                        break;
                    }
                }
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ModelCategoryDTO ModelCategory
        {
            get
            {
                // Returns null when nothing is selected or when the selected item is a Category.
                return categoryComboBox.SelectedItem as ModelCategoryDTO;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Guid ModelCategoryId
        {
            // Same lookup as StoryCategoryId, but it matches ModelCategoryDTO.Id and ignores
            // Category items.
            set
            {
                for (int i = 0; i < categoryComboBox.Items.Count; i++)
                {
                    ModelCategoryDTO category = categoryComboBox.Items[i] as ModelCategoryDTO;
                    if (category != null && category.Id == value)
                    {
                        categoryComboBox.SelectedIndex = i;
                        break;
                    }
                }
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<Category> StoryCategories
        {
            get
            {
                // Builds a new list on each call from only the Category items, so it is empty
                // after ModelCategories was assigned.
                List<Category> list = new List<Category>();
                foreach (object obj in categoryComboBox.Items)
                {
                    if (obj is Category)
                    {
                        list.Add(obj as Category);
                    }
                }
                return list;
            }
            set
            {
                // Replaces every item, of either type, and keeps the given order. Any earlier
                // selection must be set again through StoryCategoryId.
                categoryComboBox.Items.Clear();
                foreach (Category category in value)
                {
                    categoryComboBox.Items.Add(category);
                }
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<ModelCategoryDTO> ModelCategories
        {
            get
            {
                List<ModelCategoryDTO> list = new List<ModelCategoryDTO>();
                foreach (object obj in categoryComboBox.Items)
                {
                    if (obj is ModelCategoryDTO)
                    {
                        list.Add(obj as ModelCategoryDTO);
                    }
                }
                return list;
            }
            set
            {
                // Replaces every item, including any Category items, in the given order.
                categoryComboBox.Items.Clear();
                foreach (ModelCategoryDTO category in value)
                {
                    categoryComboBox.Items.Add(category);
                }
            }
        }


        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Keywords
        {
            get
            {
                // Raw text as typed; the commas are not split or trimmed here.
                return keywordTextBox.Text;
            }
            set
            {
                keywordTextBox.Text = value;
            }
        }

        public bool ReadOnly
        {
            get
            {
                return this.keywordTextBox.ReadOnly;
            }
            // The combo box is disabled because it has no ReadOnly mode. The getter reports only
            // the keyword box, which this setter keeps in step with the others.
            set
            {
                this.categoryComboBox.Enabled = !value;
                this.keywordTextBox.ReadOnly = value;
                this.m_descriptionTextBox.ReadOnly = value;
            }
        }

        public string Description
        {
            get
            {
                return this.m_descriptionTextBox.Text;
            }
            set
            {
                m_descriptionTextBox.Text = value;
            }
        }

        private void categoryComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Also fires when the Guid setters change the selected index.
            if (this.CategoryChanged != null)
            {
                this.CategoryChanged(this, EventArgs.Empty);
            }
        }

        private void keywordTextBox_Validated(object sender, EventArgs e)
        {
            // Validated fires when focus leaves the box and validation succeeds. The event
            // therefore comes once per edit, not per keystroke, and also when the text is
            // unchanged.
            if (this.KeywordsChanged != null)
            {
                this.KeywordsChanged(this, EventArgs.Empty);
            }
        }

        private void m_descriptionTextBox_Validated(object sender, EventArgs e)
        {
            // Raised on Validated for the same reason as KeywordsChanged.
            if (this.DescriptionChanged != null)
            {
                this.DescriptionChanged(this, EventArgs.Empty);
            }
        }
    }
}
