/*
 * A list editor built from a label, a text box, a list box and add, remove and move buttons.
 * Values come in from bound properties through AddProperties and UpdateValues, or from SetData,
 * and go through the Items setter. User edits made with the buttons or the text box go through
 * ItemsChanged, which pushes the strings back with OnValueChanged and OnPropertyChanged. The
 * inherited IsSelfUpdating flag is shared state: while it is set, ItemsChanged only raises
 * OnPropertyChanged, so values loaded from properties are not written back to them.
 */
using Belnotro.DesignCenter.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Belnotro.UIComponents.View.CustomControls;

namespace Belnotro.DesignCenter.View
{
	public class ListBoxControl : FPControl
	{
		/// <summary>
		/// Container that owns the tooltip, so Dispose releases it together with the control.
		/// </summary>
		private System.ComponentModel.IContainer components;
	    Label _label;
        FBButton _moveDownButton;
        FBButton _moveUpButton;
        ListBox _listBox;
        FBTextBox _textBox;
        FBButton _addButton;
        FBButton _removeButton;
		ToolTip m_toolTip;


		#region new UI

		#region Properties
		/// <summary>
		/// Both flags start false, so UpdateItem rejects duplicate text and ignores blank text
		/// until they are enabled.
		/// </summary>
		private bool m_allowDuplicate = false;
		private bool m_allowBlankItem = false;
	    #endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The remove and move buttons start disabled until an item is selected. The remove button
		/// has CausesValidation off, so clicking it does not run the text box Validating handler,
		/// which could cancel and keep focus in the text box.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
            this._label = new System.Windows.Forms.Label();
            this._listBox = new System.Windows.Forms.ListBox();
			this._textBox = new global::Belnotro.UIComponents.View.CustomControls.FBTextBox();
			this._addButton = new global::Belnotro.UIComponents.View.CustomControls.FBButton();
			this._removeButton = new global::Belnotro.UIComponents.View.CustomControls.FBButton();
			this._moveDownButton  = new global::Belnotro.UIComponents.View.CustomControls.FBButton();
			this._moveUpButton = new global::Belnotro.UIComponents.View.CustomControls.FBButton();
			this.m_toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
            // _label
			// 
            this._label.AutoSize = true;
            this._label.Location = new System.Drawing.Point(3, 3);
            this._label.Margin = new System.Windows.Forms.Padding(0);
            this._label.Name = "_label";
            this._label.Size = new System.Drawing.Size(37, 13);
            this._label.TabIndex = 0;
            this._label.Text = "Label:";
            this._label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._label.MouseDown += new System.Windows.Forms.MouseEventHandler(this._label_MouseDown);
            // 
            // _listBox
            // 
            this._listBox.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this._listBox.FormattingEnabled = true;
            this._listBox.Location = new System.Drawing.Point(3, 47);
            this._listBox.Name = "_listBox";
            this._listBox.Size = new System.Drawing.Size(100, 108);
            this._listBox.TabIndex = 2;
            this._listBox.SelectedIndexChanged += new System.EventHandler(_listBox_SelectedIndexChanged);
			this._listBox.MouseDown += Control_MouseDown;
			// 
			// _textBox
			// 
			this._textBox.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
			this._textBox.AutoSpellCheck = false;
			this._textBox.ContextMenuDefault = null;
			this._textBox.CueText = "";
			this._textBox.CueTextFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._textBox.CueTextForeColor = System.Drawing.SystemColors.GrayText;
			this._textBox.FocusSelect = true;
			this._textBox.GetFocusOnContextMenu = false;
			this._textBox.Location = new System.Drawing.Point(3, 19);
			this._textBox.MinimumSize = new System.Drawing.Size(10, 10);
			this._textBox.Name = "_textBox";
			this._textBox.ShowCutCopyPasteContextMenu = false;
			this._textBox.ShowCutCopyPasteContextMenuStrip = true;
			this._textBox.Size = new System.Drawing.Size(131, 22);
			this._textBox.TabIndex = 0;
			this._textBox.UnderlineYOffset = 0;
			this._textBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this._textBox_KeyDown);
			this._textBox.Validating += new CancelEventHandler(this._textBox_Validating);
			this._textBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Control_MouseDown);
			// 
			// _addButton
			// 
			this._addButton.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			this._addButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this._addButton.Disabled = null;
			this._addButton.Down = null;
			this._addButton.ForeColor = System.Drawing.SystemColors.ControlText;
			this._addButton.Image = global::Belnotro.DesignCenter.Properties.Resources.add;
			this._addButton.Location = new System.Drawing.Point(109, 47);
			this._addButton.Name = "_addButton";
			this._addButton.Off = null;
			this._addButton.Over = null;
			this._addButton.Size = new System.Drawing.Size(26, 23);
			this._addButton.TabIndex = 1;
			this._addButton.UseVisualStyleBackColor = true;
			this._addButton.Click += new System.EventHandler(this._addButton_Click);
			this._addButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Control_MouseDown);
			// 
			// _removeButton
			// 
			this._removeButton.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			this._removeButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this._removeButton.CausesValidation = false;
			this._removeButton.Disabled = null;
			this._removeButton.Down = null;
			this._removeButton.Enabled = false;
			this._removeButton.Image = global::Belnotro.DesignCenter.Properties.Resources.delete;
			this._removeButton.Location = new System.Drawing.Point(109, 76);
			this._removeButton.Name = "_removeButton";
			this._removeButton.Off = null;
			this._removeButton.Over = null;
			this._removeButton.Size = new System.Drawing.Size(26, 23);
			this._removeButton.TabIndex = 3;
			this._removeButton.UseVisualStyleBackColor = true;
			this._removeButton.Click += new System.EventHandler(this._removeButton_Click);
			this._removeButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Control_MouseDown);
			// 
			// _moveDownButton
			// 
			this._moveDownButton.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			this._moveDownButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this._moveDownButton.Disabled = null;
			this._moveDownButton.Down = null;
			this._moveDownButton.Enabled = false;
			this._moveDownButton.Image = global::Belnotro.DesignCenter.Properties.Resources.arrowDown_on;
			this._moveDownButton.Location = new System.Drawing.Point(109, 134);
			this._moveDownButton.Name = "_moveDownButton";
			this._moveDownButton.Off = null;
			this._moveDownButton.Over = null;
			this._moveDownButton.Size = new System.Drawing.Size(26, 23);
			this._moveDownButton.TabIndex = 5;
			this._moveDownButton.UseVisualStyleBackColor = true;
			this._moveDownButton.Click += new System.EventHandler(this._moveDownButton_Click);
			this._moveDownButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Control_MouseDown);
			// 
			// _moveUpButton
			// 
			this._moveUpButton.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			this._moveUpButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this._moveUpButton.Disabled = null;
			this._moveUpButton.Down = null;
			this._moveUpButton.Enabled = false;
			this._moveUpButton.Image = global::Belnotro.DesignCenter.Properties.Resources.arrowUp_on;
			this._moveUpButton.Location = new System.Drawing.Point(109, 105);
			this._moveUpButton.Name = "_moveUpButton";
			this._moveUpButton.Off = null;
			this._moveUpButton.Over = null;
			this._moveUpButton.Size = new System.Drawing.Size(26, 23);
			this._moveUpButton.TabIndex = 4;
			this._moveUpButton.UseVisualStyleBackColor = true;
			this._moveUpButton.Click += new System.EventHandler(this._moveUpButton_Click);
			this._moveUpButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Control_MouseDown);
			// 
			// toolTip
			// 
			this.m_toolTip.IsBalloon = true;
			// 
            // ListBoxControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._removeButton);
			this.Controls.Add(this._addButton);
			this.Controls.Add(this._textBox);
			this.Controls.Add(this._moveDownButton);
			this.Controls.Add(this._moveUpButton);
			this.Controls.Add(this._listBox);
			this.Controls.Add(this._label);
            this.MinimumSize = new System.Drawing.Size(140, 160);
			this.Name = "ListBoxControl";
			this.Padding = new System.Windows.Forms.Padding(3);
			this.Size = new System.Drawing.Size(140, 160);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

	    public ListBoxControl()
		{
			// This flag indicates to the base class to set the default properties of the control.
			IsSelfUpdating = true;

			InitializeComponent();

			// Tooltips are assigned here because m_toolTip is only created inside
			// InitializeComponent.
			this.m_toolTip.SetToolTip(this._addButton, "Add new item");
			this.m_toolTip.SetToolTip(this._removeButton, "Remove selected item");
			this.m_toolTip.SetToolTip(this._moveUpButton, "Move selected item up");
			this.m_toolTip.SetToolTip(this._moveDownButton, "Move selected item down");

			// Reset flag to indicate control is ready.
			IsSelfUpdating = false;
		}

		/// <summary>
		/// Text or HtmlText or Captions
		/// </summary>
        public override string Text
		{
			// Returns the list box text, which is the text of the selected item, not the
			// comma-joined list.
			get { return this._listBox.Text; }
			// A null value is ignored. "a,b" becomes two items, and "" splits to a single empty
			// string, which the Items setter turns into an empty list.
			set
			{
				if (value != null)
				{
					// Break out items from commands.
					this.Items = value.Split(',');
				}
			}
		}

        public override string Label
		{
			get { return this._label.Text; }
			set { this._label.Text = value; }
		}

		// **********************************************************
		public object[] Items
		{
			get
			{
				return _listBox.Items.Cast<Object>().ToArray();
			}
			set
			{
					// The list is cleared first, so every assignment replaces the items. A single
					// empty string counts as no items, while ["", "x"] adds both. The selection
					// handler is then called directly so the buttons and text box match the new
					// contents.
					this._listBox.Items.Clear();
					if (value != null && value.Length > 0)
					{
						if (value.Length > 1 || !string.Empty.Equals(value[0]))
							this._listBox.Items.AddRange(value);
					}
					this.ItemsChanged();
					this._listBox_SelectedIndexChanged(this._listBox, EventArgs.Empty);
			}
		}

		public bool AllowDuplicate
		{
			get { return m_allowDuplicate; }
			set
			{
				if (m_allowDuplicate != value)
				{
					m_allowDuplicate = value;
					this.OnPropertyChanged("AllowDuplicate", value);
				}
			}
		}

		public bool AllowBlankItem
		{
			get { return m_allowBlankItem; }
			set
			{
				if (m_allowBlankItem != value)
				{
					m_allowBlankItem = value;
					this.OnPropertyChanged("AllowBlankItem", value);
				}
			}
		}

		public bool Sorted
		{
			get { return this._listBox.Sorted; }
			set
			{
				if (this._listBox.Sorted != value)
				{
					this._listBox.Sorted = value;
					// A sorted list ignores manual order, so the move buttons are hidden while
					// Sorted is true.
					this._moveUpButton.Visible = this._moveDownButton.Visible = !value;

					this.OnPropertyChanged("Sorted", value);
				}
			}
		}

		public bool HorizontalScrollbar
		{
			get { return this._listBox.HorizontalScrollbar; }
			set
			{
				if (this._listBox.HorizontalScrollbar != value)
				{
					this._listBox.HorizontalScrollbar = value;
					this.OnPropertyChanged("HorizontalScrollbar", value);
				}
			}
		}

		public int ControlHeight
		{
			get { return this._listBox.Height; }
			set
			{
                if (this._listBox.Height != value)
				{
                    int currHeight = this._listBox.Height;
                    this._listBox.Height = value;
                    // The outer control grows or shrinks by the same amount as the list box. For
                    // example, a list at 108 set to 150 makes a 160-high control 202 high. The
                    // change is reported under the name "Height".
                    this.Height += (this._listBox.Height - currHeight);
					this.OnPropertyChanged("Height", this._listBox.Height);
				}
			}
		}
		#endregion
		// **********************************************************

		/// <summary>
		/// Resets the controls to the state before binding.
		/// </summary>
		public override void Reset()
		{
			this.IsSelfUpdating = true;
			// Remove the event handlers
			foreach (Property property in this.m_Properties)
			{
				// Handlers are removed before the list is cleared, so properties that are no
				// longer bound stop calling into this control.
				property.ValueChanged -= property_ValueChanged;
			}
			// Clear the list of properties.
			this.m_Properties.Clear();

			// Reset UI.
			_listBox.Items.Clear();
			_textBox.Text = string.Empty;
			_textBox.ReadOnly = true;
			this.IsSelfUpdating = false;
		}

		/// <summary>
		/// Adds the the appropriate properties from the group based on the BoundProperties 
		/// and registers for the property ValueChanged event.
		/// </summary>
		/// <param name="group">The new group to place the properties.</param>
		public override void AddProperties(PropertyGroup group)
		{
			// Nothing is bound when ComponentControl.Property is empty. Each call appends to
			// m_Properties, so with several groups the list shows only the values they have in
			// common.
			if (!string.IsNullOrEmpty(this.ComponentControl.Property))
			{
				// Get the property from the flyer.
				Property property = group.GetProperty(this.ComponentControl.Property);

				// Add the event handler.
				property.ValueChanged += this.property_ValueChanged;

				// Add the property to the list of properties.
				this.m_Properties.Add(property);

				// Update the control's values.
				this.UpdateValues();
			}
		}

		private void property_ValueChanged(object sender, EventArgs e)
		{
			// The guard stops re-entry when this control's own write to a property raises
			// ValueChanged again.
			if (!this.IsSelfUpdating)
			{
				this.IsSelfUpdating = true;

				List<string> commonValues = GetCommonValues(m_Properties);

				if (commonValues != null)
				{
					this.Items = commonValues.ToArray();
				}
				else
				{
					// With no common values, the list is emptied and the buttons are disabled
					// through the Items setter.
					this.Items = null;
				}
				this.IsSelfUpdating = false;
			}
		}

		/// <summary>
		/// Updates the list based on the encapsulated properties.
		/// </summary>
		private void UpdateValues()
		{
			// Unlike property_ValueChanged, this reloads without checking the flag, and it sets
			// the flag itself so that the reload is not sent back to the properties.
			this.IsSelfUpdating = true;
			List<string> commonValues = FPControl.GetCommonValues(m_Properties);

			if (commonValues != null)
			{
				this.Items = commonValues.ToArray();
			}
			else
			{
				this.Items = null;
			}
			
			this.IsSelfUpdating = false;
		}

		private void ItemsChanged()
		{
			if (!this.IsSelfUpdating)
			{
				// Items are converted to strings before they are sent to the bound properties and
				// listeners.
				List<string> items = new List<string>(this._listBox.Items.Count);
				foreach (object item in this._listBox.Items)
				{
					items.Add(item.ToString());
				}
				string[] value = items.ToArray();
				this.OnValueChanged(this.Property, value, this.m_Properties);
				this.OnPropertyChanged("Items", value);
			}
			else
				this.OnPropertyChanged("Items", Items);
		}

		/// <summary>
		/// Allows a control value to be set externally.
		/// </summary>
		/// <param name="sender">object that is sending the set command</param>
		/// <param name="property">the name of the property being set</param>
		/// <param name="value">the new value of the control</param>
		/// <returns>true if the value was changed, otherwise false</returns>
		public override bool SetData(FPControl sender, string property, object value)
		{
			// The base class gets the first chance at the name. Boolean settings are true only for
			// the text "true" in any case, and anything else, including null, gives false. A
			// Height that is not an integer is ignored, but the method still reports it as
			// handled.
			if (base.SetData(sender, property, value))
				return true;
			if (this.PausedBinding) return false;
			this.SetBroadcast(property);
			bool result = true;
			switch (property)
			{
				// **************************************************
				case "Items":
					this.Items = (object[]) value;
					break;
				// **************************************************
				case "Sorted":
					this.Sorted = value == null ? false : "true".Equals(value.ToString(), StringComparison.CurrentCultureIgnoreCase);
					break;
				// **************************************************
				case "AllowDuplicate":
					this.AllowDuplicate = value == null ? false : "true".Equals(value.ToString(), StringComparison.CurrentCultureIgnoreCase);
					break;
				// **************************************************
				case "AllowBlankItem":
					this.AllowBlankItem = value == null ? false : "true".Equals(value.ToString(), StringComparison.CurrentCultureIgnoreCase);
					break;
				// **************************************************
				case "Height":
					int newHeight;
					if (value != null && int.TryParse(value.ToString(), out newHeight))
						this.ControlHeight = newHeight;
					break;
				default:
					result = false;
					break;
			}
			this.Broadcast = true;
			return result;
		}

		/// <summary>
		/// Loads the code from the DataProvider.
		/// </summary>
		/// <param name="property">The name of the property to bind from the DataProvider.</param>
		/// <returns>Returns True if the Property was bound.</returns>
		public override bool DataBind(string property)
		{
			// Unlike SetData, this changes nothing. It re-announces the current value of the named
			// setting through OnPropertyChanged.
			if (base.DataBind(property))
				return true;
			this.SetBroadcast(property);
			bool result = true;
			switch (property)
			{
				// **************************************************
				case "Items":
					this.OnPropertyChanged("Items", this.Items);
					break;
				// **************************************************
				case "Sorted":
					this.OnPropertyChanged("Sorted", this.Sorted);
					break;
				// **************************************************
				case "AllowDuplicate":
					this.OnPropertyChanged("AllowDuplicate", this.AllowDuplicate);
					break;
				// **************************************************
				case "AllowBlankItem":
					this.OnPropertyChanged("AllowBlankItem", this.AllowBlankItem);
					break;
				// **************************************************
				case "HorizontalScrollbar":
					this.OnPropertyChanged("HorizontalScrollbar", this.HorizontalScrollbar);
					break;
				// **************************************************
				case "Height":
					this.OnPropertyChanged("Height", this.ControlHeight);
					break;
				default:
					result = false;
					break;
			}
			this.Broadcast = true;
			return result;
		}

		/// <summary>
		/// The purpose is to select the control on the factory design surface if 
		/// it isn't already selected.
		/// </summary>
		private void Control_MouseDown(object sender, MouseEventArgs e)
		{
			if (this.ContentControl != null && !this.ContentControl.Selected)
			{
				// Select this control.
				this.ContentControl.SelectControl();
			}
		}

		private void _addButton_Click(object sender, EventArgs e)
		{
			// Picks the first unused name. With "Item 1" and "Item 2" present, it adds "Item 3".
			// Selecting the new index fills the text box through the selection handler.
			string newText = "Item 1";
			int i = 2;
			while (this._listBox.Items.Contains(newText))
			{
				newText = "Item " + i++;
			}
			this._listBox.SelectedIndex = this._listBox.Items.Add(newText);
			this.ItemsChanged();
		}

		private void _removeButton_Click(object sender, EventArgs e)
		{
			if (this._listBox.SelectedItem != null)
			{
				// The flag is set only while the item is removed, and only when other items
				// remain.
				this.IsSelfUpdating = this._listBox.Items.Count > 1;
				int newIndex = this._listBox.SelectedIndex;
				this._listBox.Items.Remove(this._listBox.SelectedItem);
				this.IsSelfUpdating = false;
				// The same index stays selected, or the previous index when the last item was
				// removed. For example, removing index 2 of 3 items selects index 1, and removing
				// the only item leaves nothing selected.
				if (newIndex < this._listBox.Items.Count)
				{
					this._listBox.SelectedIndex = newIndex;
				}
				else if (this._listBox.Items.Count > 0)
				{
					this._listBox.SelectedIndex = newIndex - 1;
				}
				this.ItemsChanged();
			}
		}

		private void _moveUpButton_Click(object sender, EventArgs e)
		{
			int index = this._listBox.SelectedIndex;
			object temp = this._listBox.SelectedItem;
			// Removing the item and reinserting it one place earlier swaps it with its upper
			// neighbour. For example, index 2 moves to index 1.
			this._listBox.Items.RemoveAt(index);
			this._listBox.Items.Insert(index - 1, temp);
			this._listBox.SelectedItem = temp;
			this.ItemsChanged();
		}

		private void _moveDownButton_Click(object sender, EventArgs e)
		{
			int index = this._listBox.SelectedIndex;
			object temp = this._listBox.SelectedItem;
			// The same swap as moving up, but the item is reinserted one place later.
			this._listBox.Items.RemoveAt(index);
			this._listBox.Items.Insert(index + 1, temp);
			this._listBox.SelectedItem = temp;
			this.ItemsChanged();
		}

		private void _textBox_Validating(object sender, CancelEventArgs e)
		{
			// Cancelling keeps focus in the text box while the edit is rejected as a duplicate.
			e.Cancel = !this.UpdateItem();
		}

		private bool UpdateItem()
		{
			// Trimmed blank text is ignored unless AllowBlankItem is set. It still returns true,
			// so focus can leave the text box. Text equal to the selected item changes nothing.
			string value = this._textBox.Text.Trim();
			if (this.AllowBlankItem || value.Length > 0)
			{
				if (this._listBox.SelectedItem != null && !this._listBox.SelectedItem.Equals(value))
				{
					// Validate against duplicate.
					if (!this.AllowDuplicate && this._listBox.Items.Contains(value))
					{
						// The balloon stays for 10000 ms, and the item keeps its old text.
						this.m_toolTip.Show("Items must be unique.", this._textBox, 10000);
						return false;
					}
					this._listBox.Items[this._listBox.SelectedIndex] = value;
					this.ItemsChanged();
				}
			}
			return true;
		}

		private void _listBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (this._listBox.SelectedItem != null)
			{
				this._removeButton.Enabled = true;
				// Buttons follow the item's position. With 3 items and index 0 selected, up is
				// disabled and down is enabled.
				this._moveUpButton.Enabled = this._listBox.SelectedIndex > 0;
				this._moveDownButton.Enabled = this._listBox.SelectedIndex < this._listBox.Items.Count - 1;
				this._textBox.Text = this._listBox.SelectedItem.ToString();
				this._textBox.ReadOnly = false;
			}
			else
			{
				this._removeButton.Enabled = this._moveUpButton.Enabled = this._moveDownButton.Enabled = false;
				this._textBox.Text = string.Empty;
				this._textBox.ReadOnly = true;
			}
		}

		private void _textBox_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				// Return commits the edit without moving focus. The result is ignored, so a
				// rejected duplicate only shows the tooltip.
				this.UpdateItem();
			}
		}

		private void _label_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Forwards the label click to the control's own OnMouseDown, so clicking the label
			// acts like clicking the control.
			this.OnMouseDown(e);
		}
	}
}
