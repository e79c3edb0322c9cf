/*
 * Edits one section's publish settings (title, description, output folder and two on/off options)
 * and stores them as attributes keyed by the section name plus a fixed suffix. Load fills the
 * controls from those attributes and supplies a title and folder when none is usable. Save writes
 * the controls back under the same keys, so both calls need the same section string.
 * ValidateSettings trims the title and rejects an empty one, while the title box's change handler
 * reverts any edit that adds an invalid file-name character.
 */
using Belnotro.Main.View.ProjectView.OptionPanels;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Belnotro.Main.Management;
using System.IO;
using Belnotro.Domain.Facade;
using Belnotro.Main.Management.Domain;
using Belnotro.UIComponents.View.CustomControls;
using Belnotro.Utils.Files;

namespace Belnotro.Main.View.ProjectView.OptionPanels
{
	public class LocationOptions : OptionsBase
	{
		private CheckBox _singleFileCheckBox;
		private FBButton _locationButton;
		private FBTextBox _locationTextBox;
		private IContainer components;
		private Label label1;
		private TextBox _descriptionTextBox;
		private CheckBox _zipCheckBox;
		private Label label3;
		private FBTextBox _titleTextBox;
		private Label label2;
		private Label _titleWarningLabel;
		private Label _locationWarningLabel;
		/// <summary>
		/// Last title text free of invalid file-name characters, which a rejected edit reverts to.
		/// </summary>
		private string _titleText = String.Empty;
		/// <summary>
		/// True while the handler sets the title text itself, so the TextChanged this raises is
		/// ignored.
		/// </summary>
		private bool _isSelfUpdating;

		/// <summary>
		/// Initializes a new instance of the <see cref="LocationOptions"/> class.
		/// </summary>
		public LocationOptions()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Validates the data to ensure it will load properly.
		/// </summary>
		/// <returns>
		/// 	<c>true</c> if this <see cref="LocationOptions"/> validate.
		/// </returns>
		public override bool ValidateSettings()
		{
			Boolean result = true;
			// Trimming writes back into the box, so a title of only spaces counts as empty.
			this._titleTextBox.Text = this._titleTextBox.Text.Trim();

			if (this._titleTextBox.Text.Length == 0)
			{
				this._titleWarningLabel.Visible = true;
				result = false;
			}
			else
			{
				this._titleWarningLabel.Visible = false;
			}

			return result;
		}

		/// <summary>
		/// Saves the specified section.
		/// </summary>
		/// <param name="section">The section.</param>
		public override void Save(String section)
		{
			AttributeObjectLinkFacade attrib = GetAttribute(section + "_Title");

			attrib.Value = this._titleTextBox.Text;

			attrib = GetAttribute(section + "_Description");
			attrib.Value = this._descriptionTextBox.Text;

			attrib = GetAttribute(section + "_Location");
			attrib.Value = this._locationTextBox.Text;

			attrib = GetAttribute(section + "_Zip");
			// The attribute's first allowed value means checked and the second unchecked; Load
			// reads the same mapping.
			attrib.Value = (this._zipCheckBox.Checked) ? attrib.Attribute.Values[0] : attrib.Attribute.Values[1];

			attrib = GetAttribute(section + "_SingleFile");
			attrib.Value = (this._singleFileCheckBox.Checked) ? attrib.Attribute.Values[0] : attrib.Attribute.Values[1];
		}

		/// <summary>
		/// Loads the specified section.
		/// </summary>
		/// <param name="section">The section.</param>
		public override void Load(String section)
		{
			AttributeObjectLinkFacade attrib = GetAttribute(section + "_Title");
            if (string.IsNullOrEmpty(attrib.Value))
            {
                // An empty stored title falls back to the current story's file name without
                // extension, written into the attribute too.
                attrib.Value = StoryFileManager.CurrentStory.FileNameWithoutExtension;
            }

			this._titleTextBox.Text = attrib.Value;

			attrib = GetAttribute(section + "_Description");
			this._descriptionTextBox.Text = attrib.Value;

			attrib = GetAttribute(section + "_Location");

            // A missing or nonexistent folder is replaced: temporary stories use the publish path
            // preference, others the folder holding the story's source file.
            if (String.IsNullOrEmpty(attrib.Value) || !Directory.Exists(attrib.Value))
            {
                if (StoryFileManager.IsTempFile)
                {
                    attrib.Value = UserPreferencesManager.PublishPath;
                }
                else
                {
                    attrib.Value = Path.GetDirectoryName(StoryFileManager.CurrentStory.SourcePath);
                }
            }

			this._locationTextBox.Text = attrib.Value;

			attrib = GetAttribute(section + "_Zip");
			this._zipCheckBox.Checked = attrib.Value.Equals(attrib.Attribute.Values[0]);

			attrib = GetAttribute(section + "_SingleFile");
			this._singleFileCheckBox.Checked = attrib.Value.Equals(attrib.Attribute.Values[0]);
		}

		private void _titleTextBox_TextChanged(object sender, EventArgs e)
		{
			// An empty box is neither checked nor recorded, so _titleText keeps the last non-empty
			// title.
			if (!this._isSelfUpdating && this._titleTextBox.Text.Length > 0)
			{
				if (FileUtil.ContainsInvalidFileNameChars(this._titleTextBox.Text))
				{
					this._isSelfUpdating = true;
					int selectIndex = this._titleTextBox.SelectionStart;

					this._titleTextBox.Text = this._titleText;

					// Puts the caret where the rejected character was typed: with "abc" and "/"
					// typed after "a", the caret is at 2, and 2 < 3, so it becomes 1.
					if (selectIndex < this._titleText.Length)
					{
						this._titleTextBox.SelectionStart = selectIndex - 1;
					}
					else
					{
						this._titleTextBox.SelectionStart = this._titleText.Length;
					}

					this._isSelfUpdating = false;
				}
				else
				{
					this._titleText = this._titleTextBox.Text;
				}
			}
		}

		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(LocationOptions));
			this._singleFileCheckBox = new CheckBox();
			this._locationButton = new FBButton();
			this._locationTextBox = new FBTextBox();
			this.label1 = new Label();
			this._descriptionTextBox = new TextBox();
			this._zipCheckBox = new CheckBox();
			this.label3 = new Label();
			this._titleTextBox = new FBTextBox();
			this.label2 = new Label();
			this._titleWarningLabel = new Label();
			this._locationWarningLabel = new Label();
			this.SuspendLayout();
			// 
			// _singleFileCheckBox
			// 
			this._singleFileCheckBox.AutoSize = true;
			this._singleFileCheckBox.CheckAlign = ContentAlignment.TopLeft;
			this._singleFileCheckBox.Location = new Point(200, 89);
			this._singleFileCheckBox.Name = "_singleFileCheckBox";
			this._singleFileCheckBox.Size = new Size(74, 17);
			this._singleFileCheckBox.TabIndex = 116;
			this._singleFileCheckBox.Text = "Single File";
			this._singleFileCheckBox.TextAlign = ContentAlignment.TopLeft;
			this._singleFileCheckBox.UseVisualStyleBackColor = true;
			// 
			// _locationButton
			// 
			this._locationButton.BackgroundImageLayout = ImageLayout.Center;
			this._locationButton.CurrentState = FBImageTextButton.ButtonState.Off;
			this._locationButton.Disabled = (Image)resources.GetObject("_locationButton.Disabled");
			this._locationButton.Down = (Image)resources.GetObject("_locationButton.Down");
			this._locationButton.FlatAppearance.BorderSize = 0;
			this._locationButton.FlatAppearance.CheckedBackColor = Color.Transparent;
			this._locationButton.FlatAppearance.MouseDownBackColor = Color.Transparent;
			this._locationButton.FlatAppearance.MouseOverBackColor = Color.Transparent;
			this._locationButton.FlatStyle = FlatStyle.Flat;
			this._locationButton.ImeMode = ImeMode.NoControl;
			this._locationButton.Location = new Point(308, 42);
			this._locationButton.Name = "_locationButton";
			this._locationButton.Off = (Image)resources.GetObject("_locationButton.Off");
			this._locationButton.Over = (Image)resources.GetObject("_locationButton.Over");
			this._locationButton.Size = new Size(30, 23);
			this._locationButton.TabIndex = 117;
			this._locationButton.Text = "...";
			this._locationButton.UseVisualStyleBackColor = true;
			// 
			// _locationTextBox
			// 
			this._locationTextBox.AutoSpellCheck = false;
			this._locationTextBox.BorderStyle = BorderStyle.FixedSingle;
			this._locationTextBox.ContextMenuDefault = null;
			this._locationTextBox.GetFocusOnContextMenu = false;
			this._locationTextBox.Location = new Point(64, 42);
			this._locationTextBox.Margin = new Padding(3, 0, 3, 0);
			this._locationTextBox.MaxLength = 2000;
			this._locationTextBox.MinimumSize = new Size(10, 10);
			this._locationTextBox.Name = "_locationTextBox";
			this._locationTextBox.ShowCutCopyPasteContextMenu = false;
			this._locationTextBox.ShowCutCopyPasteContextMenuStrip = true;
			this._locationTextBox.Size = new Size(238, 20);
			this._locationTextBox.TabIndex = 110;
			this._locationTextBox.UnderlineYOffset = 0;
			// 
			// label1
			// 
			this.label1.ImeMode = ImeMode.NoControl;
			this.label1.Location = new Point(4, 44);
			this.label1.Name = "label1";
			this.label1.Size = new Size(54, 13);
			this.label1.TabIndex = 115;
			this.label1.Text = "Location:";
			this.label1.TextAlign = ContentAlignment.MiddleRight;
			// 
			// _descriptionTextBox
			// 
			this._descriptionTextBox.Location = new Point(420, 5);
			this._descriptionTextBox.Margin = new Padding(3, 0, 3, 0);
			this._descriptionTextBox.MaxLength = 2000;
			this._descriptionTextBox.MinimumSize = new Size(10, 10);
			this._descriptionTextBox.Multiline = true;
			this._descriptionTextBox.Name = "_descriptionTextBox";
			this._descriptionTextBox.ScrollBars = ScrollBars.Vertical;
			this._descriptionTextBox.Size = new Size(263, 59);
			this._descriptionTextBox.TabIndex = 112;
			// 
			// _zipCheckBox
			// 
			this._zipCheckBox.AutoSize = true;
			this._zipCheckBox.Location = new Point(64, 89);
			this._zipCheckBox.Name = "_zipCheckBox";
			this._zipCheckBox.Size = new Size(130, 17);
			this._zipCheckBox.TabIndex = 111;
			this._zipCheckBox.Text = "Also save as a .zip file";
			this._zipCheckBox.UseVisualStyleBackColor = true;
			// 
			// label3
			// 
			this.label3.ImeMode = ImeMode.NoControl;
			this.label3.Location = new Point(340, 5);
			this.label3.Name = "label3";
			this.label3.Size = new Size(74, 15);
			this.label3.TabIndex = 114;
			this.label3.Text = "Description:";
			this.label3.TextAlign = ContentAlignment.MiddleRight;
			// 
			// _titleTextBox
			// 
			this._titleTextBox.AutoSpellCheck = false;
			this._titleTextBox.BorderStyle = BorderStyle.FixedSingle;
			this._titleTextBox.ContextMenuDefault = null;
			this._titleTextBox.GetFocusOnContextMenu = false;
			this._titleTextBox.Location = new Point(64, 5);
			this._titleTextBox.Margin = new Padding(3, 0, 3, 0);
			this._titleTextBox.MaxLength = 50;
			this._titleTextBox.MinimumSize = new Size(10, 10);
			this._titleTextBox.Name = "_titleTextBox";
			this._titleTextBox.ShowCutCopyPasteContextMenu = false;
			this._titleTextBox.ShowCutCopyPasteContextMenuStrip = true;
			this._titleTextBox.Size = new Size(238, 20);
			this._titleTextBox.TabIndex = 109;
			this._titleTextBox.UnderlineYOffset = 0;
			this._titleTextBox.WordWrap = false;
			this._titleTextBox.TextChanged += new EventHandler(this._titleTextBox_TextChanged);
			// 
			// label2
			// 
			this.label2.ImeMode = ImeMode.NoControl;
			this.label2.Location = new Point(4, 7);
			this.label2.Name = "label2";
			this.label2.Size = new Size(54, 13);
			this.label2.TabIndex = 113;
			this.label2.Text = "Title:";
			this.label2.TextAlign = ContentAlignment.MiddleRight;
			// 
			// _titleWarningLabel
			// 
			this._titleWarningLabel.AutoSize = true;
			this._titleWarningLabel.ForeColor = Color.Red;
			this._titleWarningLabel.ImeMode = ImeMode.NoControl;
			this._titleWarningLabel.Location = new Point(61, 26);
			this._titleWarningLabel.Name = "_titleWarningLabel";
			this._titleWarningLabel.Size = new Size(116, 13);
			this._titleWarningLabel.TabIndex = 118;
			this._titleWarningLabel.Text = "* Title is a required field";
			this._titleWarningLabel.Visible = false;
			// 
			// _locationWarningLabel
			// 
			this._locationWarningLabel.AutoSize = true;
			this._locationWarningLabel.ForeColor = Color.Red;
			this._locationWarningLabel.ImeMode = ImeMode.NoControl;
			this._locationWarningLabel.Location = new Point(61, 63);
			this._locationWarningLabel.Name = "_locationWarningLabel";
			this._locationWarningLabel.Size = new Size(137, 13);
			this._locationWarningLabel.TabIndex = 119;
			this._locationWarningLabel.Text = "* Location is a required field";
			this._locationWarningLabel.Visible = false;
			// 
			// LocationOptions
			// 
			this.Controls.Add(this._singleFileCheckBox);
			this.Controls.Add(this._locationButton);
			this.Controls.Add(this._locationTextBox);
			this.Controls.Add(this.label1);
			this.Controls.Add(this._descriptionTextBox);
			this.Controls.Add(this._zipCheckBox);
			this.Controls.Add(this.label3);
			this.Controls.Add(this._titleTextBox);
			this.Controls.Add(this.label2);
			this.Controls.Add(this._titleWarningLabel);
			this.Controls.Add(this._locationWarningLabel);
			this.Name = "LocationOptions";
			this.Size = new Size(698, 114);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
