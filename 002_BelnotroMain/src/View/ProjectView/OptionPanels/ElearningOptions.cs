/*
 * Options panel for e-learning export settings. Load and Save read and write attributes named by
 * the section prefix plus a fixed suffix. The settings are the LMS type, status reporting mode,
 * identifier and completion rule. The completion rule is either a passing score or a set of
 * visited pages, chosen by two radio buttons. While a story is current, the panel follows that
 * story's node collection to keep the page list fresh: StoryChanging detaches from the outgoing
 * story and StoryChanged attaches to the incoming one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Belnotro.Main.Management;
using Belnotro.Domain.Interfaces;
using Belnotro.Properties;
using Belnotro.Domain.Facade;
using Belnotro.UIComponents.View.CustomControls;

namespace Belnotro.Main.View.ProjectView.OptionPanels
{
    public partial class ElearningOptions : OptionsBase
    {
        /// <summary>
        /// Subscribes to the static StoryFileManager events so the Nodes handler moves from story
        /// to story.
        /// </summary>
        public ElearningOptions()
        {
            InitializeComponent();

            StoryFileManager.StoryChanged += StoryFileManager_StoryChanged;
            StoryFileManager.StoryChanging += StoryFileManager_StoryChanging;
        }

        /// <summary>
        /// Runs before the switch, while CurrentStory still refers to the outgoing story, so its
        /// collection stops notifying this panel.
        /// </summary>
        private void StoryFileManager_StoryChanging(object sender, EventArgs e)
        {
            if (StoryFileManager.CurrentStory != null)
            {
                StoryFileManager.CurrentStory.Nodes.CollectionChanged -= Nodes_CollectionChanged;
            }
        }

        /// <summary>
        /// Attaches to the new story so node additions or removals refresh the page list.
        /// </summary>
        private void StoryFileManager_StoryChanged(object sender, EventArgs e)
        {
            if (StoryFileManager.CurrentStory != null)
            {
                StoryFileManager.CurrentStory.Nodes.CollectionChanged += Nodes_CollectionChanged;
            }
        }

        /// <summary>
        /// Rebuilds the page items from the current story's Pages on any node change. The selection
        /// is captured before Items is replaced and reassigned afterwards.
        /// </summary>
        private void Nodes_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            var selected = _pagesVisitedComboBox.SelectedItems;

            _pagesVisitedComboBox.Items = new List<IMeasure>(StoryFileManager.CurrentStory.Pages).ToArray();

            _pagesVisitedComboBox.SelectedItems = selected;
        }

        /// <summary>
        /// The two radio buttons share a container, so checking either one also fires this handler.
        /// That keeps exactly one input enabled.
        /// </summary>
        private void _pagesVisitedRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (_pagesVisitedRadioButton.Checked)
            {
                _scoreNumericUpDown.Enabled = false;
                _pagesVisitedComboBox.Enabled = true;
            }
            else
            {
                _scoreNumericUpDown.Enabled = true;
                _pagesVisitedComboBox.Enabled = false;
            }
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._scoreNumericUpDown = new Belnotro.UIComponents.View.CustomControls.FBNumericUpDown();
            this._pagesVisitedComboBox = new Belnotro.UIComponents.View.CustomControls.FBMultiSelectionComboBox();
            this._pagesVisitedRadioButton = new System.Windows.Forms.RadioButton();
            this._scoreRadioButton = new System.Windows.Forms.RadioButton();
            this._identifierTextBox = new Belnotro.UIComponents.View.CustomControls.FBTextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this._statusComboBox = new Belnotro.UIComponents.View.CustomControls.FBComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this._lmsTypeComboBox = new Belnotro.UIComponents.View.CustomControls.FBComboBox();
            this._identifierWarningLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this._scoreNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // _scoreNumericUpDown
            // 
            this._scoreNumericUpDown.Border = false;
            this._scoreNumericUpDown.BorderColor = System.Drawing.Color.Black;
            this._scoreNumericUpDown.BorderSize = 1;
            this._scoreNumericUpDown.Location = new System.Drawing.Point(440, 36);
            this._scoreNumericUpDown.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this._scoreNumericUpDown.Name = "_scoreNumericUpDown";
            this._scoreNumericUpDown.Size = new System.Drawing.Size(45, 20);
            this._scoreNumericUpDown.TabIndex = 123;
            this._scoreNumericUpDown.Value = new decimal(new int[] {
            80,
            0,
            0,
            0});
            this._scoreNumericUpDown.Wrap = false;
            // 
            // _pagesVisitedComboBox
            // 
            this._pagesVisitedComboBox.Border = true;
            this._pagesVisitedComboBox.BorderColor = Settings.Default.ControlBorderColor;
            this._pagesVisitedComboBox.BorderSize = 1;
            this._pagesVisitedComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._pagesVisitedComboBox.Enabled = false;
            this._pagesVisitedComboBox.FormattingEnabled = true;
            this._pagesVisitedComboBox.Items = new object[0];
            this._pagesVisitedComboBox.Location = new System.Drawing.Point(440, 67);
            this._pagesVisitedComboBox.Name = "_pagesVisitedComboBox";
            this._pagesVisitedComboBox.SelectedIndices = new int[0];
            this._pagesVisitedComboBox.SelectedItems = new object[0];
            this._pagesVisitedComboBox.Size = new System.Drawing.Size(153, 21);
            this._pagesVisitedComboBox.TabIndex = 116;
            // 
            // _pagesVisitedRadioButton
            // 
            this._pagesVisitedRadioButton.AutoSize = true;
            this._pagesVisitedRadioButton.Location = new System.Drawing.Point(340, 69);
            this._pagesVisitedRadioButton.Name = "_pagesVisitedRadioButton";
            this._pagesVisitedRadioButton.Size = new System.Drawing.Size(92, 17);
            this._pagesVisitedRadioButton.TabIndex = 115;
            this._pagesVisitedRadioButton.Text = "Pages Visited:";
            this._pagesVisitedRadioButton.UseVisualStyleBackColor = true;
            this._pagesVisitedRadioButton.CheckedChanged += new System.EventHandler(this._pagesVisitedRadioButton_CheckedChanged);
            // 
            // _scoreRadioButton
            // 
            this._scoreRadioButton.AutoSize = true;
            this._scoreRadioButton.Checked = true;
            this._scoreRadioButton.Location = new System.Drawing.Point(340, 38);
            this._scoreRadioButton.Name = "_scoreRadioButton";
            this._scoreRadioButton.Size = new System.Drawing.Size(96, 17);
            this._scoreRadioButton.TabIndex = 114;
            this._scoreRadioButton.TabStop = true;
            this._scoreRadioButton.Text = "Passing Score:";
            this._scoreRadioButton.UseVisualStyleBackColor = true;
            // 
            // _identifierTextBox
            // 
            this._identifierTextBox.AutoSpellCheck = false;
            this._identifierTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._identifierTextBox.ContextMenuDefault = null;
            this._identifierTextBox.CueText = "";
            this._identifierTextBox.CueTextFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._identifierTextBox.CueTextForeColor = System.Drawing.SystemColors.GrayText;
            this._identifierTextBox.FocusSelect = true;
            this._identifierTextBox.GetFocusOnContextMenu = false;
            this._identifierTextBox.Location = new System.Drawing.Point(102, 68);
            this._identifierTextBox.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this._identifierTextBox.MaxLength = 50;
            this._identifierTextBox.MinimumSize = new System.Drawing.Size(10, 10);
            this._identifierTextBox.Name = "_identifierTextBox";
            this._identifierTextBox.ShowCutCopyPasteContextMenu = false;
            this._identifierTextBox.ShowCutCopyPasteContextMenuStrip = true;
            this._identifierTextBox.Size = new System.Drawing.Size(195, 20);
            this._identifierTextBox.TabIndex = 113;
            this._identifierTextBox.UnderlineYOffset = 0;
            // 
            // label8
            // 
            this.label8.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label8.Location = new System.Drawing.Point(337, 7);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(94, 15);
            this.label8.TabIndex = 122;
            this.label8.Text = "Completed By:";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label7
            // 
            this.label7.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label7.Location = new System.Drawing.Point(3, 69);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(94, 15);
            this.label7.TabIndex = 121;
            this.label7.Text = "Identifier:";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label6
            // 
            this.label6.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label6.Location = new System.Drawing.Point(2, 40);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(98, 15);
            this.label6.TabIndex = 120;
            this.label6.Text = "Status Reporting:";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _statusComboBox
            // 
            this._statusComboBox.Border = true;
            this._statusComboBox.BorderColor = Settings.Default.ControlBorderColor;
            this._statusComboBox.BorderSize = 1;
            this._statusComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._statusComboBox.FormattingEnabled = true;
            this._statusComboBox.Items.AddRange(new object[] {
            "Passed/Failed",
            "Completed/Incomplete"});
            this._statusComboBox.Location = new System.Drawing.Point(102, 38);
            this._statusComboBox.Name = "_statusComboBox";
            this._statusComboBox.Size = new System.Drawing.Size(195, 21);
            this._statusComboBox.TabIndex = 112;
            // 
            // label5
            // 
            this.label5.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label5.Location = new System.Drawing.Point(3, 9);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(94, 15);
            this.label5.TabIndex = 119;
            this.label5.Text = "LMS Type:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _lmsTypeComboBox
            // 
            this._lmsTypeComboBox.Border = true;
            this._lmsTypeComboBox.BorderColor = Settings.Default.ControlBorderColor;
            this._lmsTypeComboBox.BorderSize = 1;
            this._lmsTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._lmsTypeComboBox.FormattingEnabled = true;
            this._lmsTypeComboBox.Items.AddRange(new object[] {
            "SCORM 1.2"});
            this._lmsTypeComboBox.Location = new System.Drawing.Point(102, 7);
            this._lmsTypeComboBox.Name = "_lmsTypeComboBox";
            this._lmsTypeComboBox.Size = new System.Drawing.Size(195, 21);
            this._lmsTypeComboBox.TabIndex = 111;
            // 
            // _identifierWarningLabel
            // 
            this._identifierWarningLabel.AutoSize = true;
            this._identifierWarningLabel.ForeColor = System.Drawing.Color.Red;
            this._identifierWarningLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._identifierWarningLabel.Location = new System.Drawing.Point(99, 90);
            this._identifierWarningLabel.Name = "_identifierWarningLabel";
            this._identifierWarningLabel.Size = new System.Drawing.Size(136, 13);
            this._identifierWarningLabel.TabIndex = 125;
            this._identifierWarningLabel.Text = "* Identifier is a required field";
            this._identifierWarningLabel.Visible = false;
            // 
            // ElearningOptions
            // 
            this.Controls.Add(this._scoreNumericUpDown);
            this.Controls.Add(this._pagesVisitedComboBox);
            this.Controls.Add(this._pagesVisitedRadioButton);
            this.Controls.Add(this._scoreRadioButton);
            this.Controls.Add(this._identifierTextBox);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this._statusComboBox);
            this.Controls.Add(this.label5);
            this.Controls.Add(this._lmsTypeComboBox);
            this.Controls.Add(this._identifierWarningLabel);
            this.Name = "ElearningOptions";
            this.Size = new System.Drawing.Size(602, 108);
            ((System.ComponentModel.ISupportInitialize)(this._scoreNumericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #region Overrides

        /// <summary>
        /// Trims the identifier in place, so Save stores the trimmed text. An identifier of only
        /// spaces becomes "" and returns false with the warning shown.
        /// </summary>
        public override bool ValidateSettings()
        {
            bool valid = true;
            _identifierTextBox.Text = _identifierTextBox.Text.Trim();
            if (_identifierTextBox.Text.Length == 0)
            {
                _identifierWarningLabel.Visible = true;
                valid = false;
            }
            else
            {
                _identifierWarningLabel.Visible = false;
            }

            return valid;
        }

        /// <summary>
        /// Each key is the section plus a suffix; for example, section "Web" gives "Web_LMSType".
        /// </summary>
        public override void Save(string section)
        {
            AttributeObjectLinkFacade attribute = GetAttribute(section + "_LMSType");
            attribute.Value = _lmsTypeComboBox.SelectedItem.ToString();

            attribute = GetAttribute(section + "_StatusReporting");
            attribute.Value = _statusComboBox.SelectedItem.ToString();

            attribute = GetAttribute(section + "_Identifier");
            attribute.Value = _identifierTextBox.Text;

            // Only the attribute for the chosen rule is written; the other rule's attribute keeps
            // whatever value it had.
            attribute = GetAttribute(section + "_CompletedBy");
            if (_pagesVisitedRadioButton.Checked)
            {
                attribute.Value = "PagesVisited";
                attribute = GetAttribute(section + "_PagesVisited");

                // Joins the selected pages' NodeIds with commas, so ids 3, 7 and 12 become
                // "3,7,12", and no selection gives "".
                StringBuilder stringBuilder = new StringBuilder();
                var selectedItems = _pagesVisitedComboBox.SelectedItems;
                for (int i = 0; i < selectedItems.Length; i++)
                {
                    stringBuilder.Append(((INode)selectedItems[i]).NodeId.ToString());
                    if (i < selectedItems.Length - 1)
                    {
                        stringBuilder.Append(",");
                    }
                }

                attribute.Value = stringBuilder.ToString();
            }
            else
            {
                attribute.Value = "PassingScore";
                attribute = GetAttribute(section + "_PassingScore");
                attribute.Value = _scoreNumericUpDown.Value.ToString();
            }
        }

        /// <summary>
        /// Reads the same keys Save writes.
        /// </summary>
        public override void Load(string section)
        {
            _lmsTypeComboBox.SelectedItem = GetAttribute(section + "_LMSType").Value;
            _statusComboBox.SelectedItem = GetAttribute(section + "_StatusReporting").Value;
            AttributeObjectLinkFacade attribute = GetAttribute(section + "_Identifier");
            // An empty stored identifier becomes null text.
            _identifierTextBox.Text = 
                string.IsNullOrEmpty(attribute.Value) ? null : attribute.Value;

            // The items must be filled before the saved IDs are matched below. With no current
            // story, the items keep their previous contents.
            if (StoryFileManager.CurrentStory != null)
            {
                _pagesVisitedComboBox.Items = new List<IMeasure>(StoryFileManager.CurrentStory.Pages).ToArray();
            }

            attribute = GetAttribute(section + "_CompletedBy");
            // Any other value, including null or empty, falls through to the passing-score rule.
            if ("PagesVisited".Equals(attribute.Value))
            {
                _pagesVisitedRadioButton.Checked = true;
                attribute = GetAttribute(section + "_PagesVisited");
                if (!string.IsNullOrEmpty(attribute.Value))
                {
                    // Parse String list of nodeIDs
                    List<int> ids = new List<int>();
                    // RemoveEmptyEntries turns "3,,7" into 3 and 7; int.Parse throws on a
                    // non-numeric entry.
                    string[] stringIds = attribute.Value.Split(new char[] {','}, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string id in stringIds)
                    {
                        ids.Add(int.Parse(id));
                    }

                    // Select the pages with the same nodeID from attribute
                    var items = _pagesVisitedComboBox.Items;
                    // Selects each page whose NodeId was saved; saved IDs with no matching page
                    // are ignored.
                    foreach (IMeasure item in items)
                    {
                        if (ids.Contains(((INode)item).NodeId))
                        {
                            _pagesVisitedComboBox.SetSelected(item, true);
                        }
                    }
                }
            }
            else
            {
                _scoreRadioButton.Checked = true;
                attribute = GetAttribute(section + "_PassingScore");
                if (!string.IsNullOrEmpty(attribute.Value))
                {
                    // With no stored score, the control keeps its current value, 80 from the
                    // designer on first load.
                    _scoreNumericUpDown.Value = decimal.Parse(attribute.Value);
                }
            }
        }
        #endregion
    }
}
