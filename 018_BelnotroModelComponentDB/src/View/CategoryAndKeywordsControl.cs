/*
 * Pairs a category drop-down with a multiline keyword box, raising CategoryChanged whenever the
 * selected index changes and KeywordsChanged only once the keyword box passes validation. Call
 * SetModelCategories before SetModelCategoryId, since selection searches the current list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Belnotro.ModelComponentDB.Data;

namespace Belnotro.ModelComponentDB.View
{
	public partial class CategoryAndKeywordsControl : UserControl
	{
		public CategoryAndKeywordsControl()
		{
			InitializeComponent();
		}

		public event EventHandler CategoryChanged;
		public event EventHandler KeywordsChanged;

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public ModelCategoryDTO ModelCategory
		{
			// Null when nothing is selected or the item is not a ModelCategoryDTO.
			get { return this.categoryComboBox.SelectedItem as ModelCategoryDTO; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public void SetModelCategoryId(Guid id)
		{
			// Linear scan by Id; an unknown id leaves the current selection untouched, while a
			// match raises CategoryChanged through the index change.
			for (Int32 index = 0; index < this.categoryComboBox.Items.Count; index++)
			{
				ModelCategoryDTO modelCategory = this.categoryComboBox.Items[index] as ModelCategoryDTO;
				if (modelCategory != null && modelCategory.Id == id)
				{
					this.categoryComboBox.SelectedIndex = index;
					return;
				}
			}
		}

		public void SetModelCategories(IEnumerable<ModelCategoryDTO> categories)
		{
			// Replaces the whole list, so any earlier selection is lost.
			this.categoryComboBox.Items.Clear();
			foreach (ModelCategoryDTO modelCategory in categories)
			{
				this.categoryComboBox.Items.Add(modelCategory);
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public String Keywords
		{
			get { return this.keywordTextBox.Text; }
			set { this.keywordTextBox.Text = value; }
		}

		public Boolean ReadOnly
		{
			// Reports only the text box state; the setter disables the combo box instead.
			get { return this.keywordTextBox.ReadOnly; }
			set 
			{
				this.categoryComboBox.Enabled = (!value);
				this.keywordTextBox.ReadOnly = value;
			}
		}


		#region Helpers
		private void categoryComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (this.CategoryChanged != null) this.CategoryChanged(this, EventArgs.Empty);
		}

		private void keywordTextBox_Validated(object sender, EventArgs e)
		{
			// Fires when focus leaves after validation, not per keystroke or when Keywords is set
			// in code.
			if (this.KeywordsChanged != null) this.KeywordsChanged(this, EventArgs.Empty);
		}
		#endregion
	}
}
