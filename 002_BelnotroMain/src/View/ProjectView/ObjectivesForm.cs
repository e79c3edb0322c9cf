/*
 * A Windows Forms dialog for editing a list of objectives, each held as an ObjectiveFacade item in
 * the checked list box. The constructor loads every objective from ObjectiveManager together with
 * one attribute link per project attribute. Selecting an item copies its values into the detail,
 * page and option panels. Edits in those controls are written straight back into the selected
 * facade. Deleted objectives are only queued, and the queue and all remaining items go to the
 * domain layer when Save runs from OK or Apply. The _isSelfUpdating flag stops the change handlers
 * from writing back while the selection handler is filling the controls.
 */
namespace Belnotro.Main.View.ProjectView
{
    using Belnotro.Domain.Facade;
    using Belnotro.UIComponents.View.CustomControls;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using Belnotro.Domain.Generic;
    using Belnotro.Domain.Interfaces;
    using Belnotro.Domain.Management;
    using Belnotro.Main.Management;
    using Belnotro.Main.Model.Domain;

    public class ObjectivesForm : FBForm
    {
        #region Constants

        /// <summary>
        /// Texts for _noPageLabel and _thumbnailsLabel; EnableControls picks between the first two,
        /// and _timer_Tick restores the third.
        /// </summary>
        private const string NoObjectiveSelected = "No Objective selected. Select or add an Objective above.";
        private const string NoPageAssociated = "No Pages associated with this Objective. Use the \"Add Pages\" button below to select pages.";
        private const string ThumbnailLabel = "Rollover page names to view thumbnails.";

        #endregion

        #region Private Members

        /// <summary>
        /// One pair per page row: Key is the row's CheckBox and Value its weight TrackBar. Pairs
        /// are added in the same order as the rows in _pagesTLPanel, and ClearObjectiveMeasureLinks
        /// empties both together.
        /// </summary>
        List<Domain.Generic.GenericItem<CheckBox, TrackBar>> _objectiveMeasureLinkControls = new List<Domain.Generic.GenericItem<CheckBox, TrackBar>>();
        PageBrowser _pageBrowser = new PageBrowser();

        /// <summary>
        /// True while code is pushing facade values into controls, so the controls' change events
        /// do not write those same values back or start another repopulation.
        /// </summary>
        bool _isSelfUpdating;
        /// <summary>
        /// Facade whose values are on screen, or null when nothing is selected; every editing
        /// handler checks it before writing.
        /// </summary>
        ObjectiveFacade _selectedObjective;
        /// <summary>
        /// Only objectives with ObjectiveId above zero are queued here; Save deletes them and then
        /// empties the list.
        /// </summary>
        List<ObjectiveFacade> _deletedObjectives = new List<ObjectiveFacade>();

        /// <summary>
        /// Number used in default names of new objectives; it restarts at 0 whenever the list is
        /// empty at the moment of adding.
        /// </summary>
        int _objectiveCounter;

        #endregion

        #region Constructor

        /// <summary>
        /// Builds a facade for each stored objective with one attribute link per project attribute,
        /// then sets the initial enabled and visible state.
        /// </summary>
        public ObjectivesForm()
        {
            InitializeComponent();

            // Populate list of objectives
            var objectiveAttributeLinks = AttributeManager.GetObjectiveAssociationAttributeProjectLinks();
            // A single list is reused for every objective; it is cleared at the top of each pass
            // before being refilled.
            var attributeObjectLinks = new List<AttributeObjectLinkFacade>(objectiveAttributeLinks.Length);
            foreach (var objective in ObjectiveManager.Objectives)
            {
                attributeObjectLinks.Clear();
                foreach (var attr in objectiveAttributeLinks)
                {
                    // Pairs the project attribute with this objective's stored link for it, in the
                    // context of the objective's story.
                    var attributeObjectLink = new AttributeObjectLinkFacade(objective.Story, AttributeObjectLinkManager.GetAttributeObjectLink(objective.ObjectiveId, attr.AttributeId));
                    attributeObjectLinks.Add(attributeObjectLink);
                }

                var facade = new ObjectiveFacade(objective);
                facade.SetAttributeObjectLinks(attributeObjectLinks);
                _objectivesListBox.Items.Add(facade);
            }
            
            // Enable controls based on initial state
            EnableControls();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Restores the empty-selection state with the same 80/100 scores that new objectives get;
        /// called when the selection becomes null.
        /// </summary>
        void Reset()
        {
            ClearObjectiveMeasureLinks();
            _nameTextBox.Clear();
            _descriptionTextBox.Clear();
            _minScoreNumericUpDown.Value = 80;
            _maxScoreNumericUpDown.Value = 100;
            _scoreCheckBox.Checked = _statusCheckBox.Checked = false;
        }

        void EnableControls()
        {
            // The three detail panels work only with a selected item, and Delete Selected needs at
            // least one checked item. Checked and selected are separate states in a checked list
            // box.
            _2Panel.Enabled = _3Panel.Enabled = _4Panel.Enabled = _objectivesListBox.SelectedIndex > -1;
            _deleteObjectiveButton.Enabled = _objectivesListBox.CheckedIndices.Count > 0;

            _noObjectiveLabel.Visible = _objectivesListBox.Items.Count == 0;

            // Show "No Objective Selected" label
            _noPageLabel.Visible = _objectiveMeasureLinkControls.Count == 0;
            // The page label has three outcomes: no selection shows NoObjectiveSelected, a
            // selection with no rows shows NoPageAssociated, and otherwise it is hidden.
            if (_selectedObjective == null)
            {
                _noPageLabel.Text = NoObjectiveSelected;
                _noPageLabel.Visible = true;
            }
            else if (_objectiveMeasureLinkControls.Count == 0)
            {
                _noPageLabel.Text = NoPageAssociated;
                _noPageLabel.Visible = true;
            }
            else
            {
                _noPageLabel.Visible = false;
            }

            // Enable delete page button
            EnableDeletePageButton();
        }

        /// <summary>
        /// Enables Delete Selected for pages when any row's checkbox is checked; each row checkbox
        /// calls this when it changes.
        /// </summary>
        void EnableDeletePageButton()
        {
            var pageItemSelected = false;
            foreach (var pair in _objectiveMeasureLinkControls)
            {
                if (pair.Key.Checked)
                {
                    pageItemSelected = true;
                    break;
                }
            }
            _deletePageButton.Enabled = pageItemSelected;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// New objectives (ObjectiveId 0 or below) were never stored, so they are only removed from
        /// the list. Stored ones are queued until Save.
        /// </summary>
        void _deleteObjectiveButton_Click(object sender, EventArgs e)
        {
            // Add checked objectives to list of facades to delete
            var checkedList = new List<ObjectiveFacade>();
            foreach (ObjectiveFacade objective in _objectivesListBox.CheckedItems)
            {
                if (objective.ObjectiveId > 0)
                {
                    _deletedObjectives.Add(objective);
                }
                checkedList.Add(objective);
            }

            // Insert(0, ...) builds the indexes from high to low, so each RemoveAt leaves the
            // lower indexes valid. For example, checked items 1 and 3 give [3, 1]: removing 3
            // first keeps item 1 in place.
            var checkedIndexes = new List<int>();
            for (var i = 0; i < _objectivesListBox.Items.Count; i++)
            {
                if (_objectivesListBox.GetItemChecked(i))
                    checkedIndexes.Insert(0, i);
            }
            _objectivesListBox.BeginUpdate();
            foreach (int index in checkedIndexes)
                _objectivesListBox.Items.RemoveAt(index);
            _objectivesListBox.EndUpdate();

            EnableControls();
        }

        /// <summary>
        /// Fills every editing control from the newly selected facade. The flag is raised first so
        /// that the ValueChanged and TextChanged events this causes do not write back into the
        /// facade.
        /// </summary>
        void _objectivesListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_isSelfUpdating)
            {
                _isSelfUpdating = true;
                var objective = (ObjectiveFacade)_objectivesListBox.SelectedItem;
                if (objective != null)
                {
                    ClearObjectiveMeasureLinks();
                    _nameTextBox.Text = objective.Name;
                    _descriptionTextBox.Text = objective.Description;
                    _minScoreNumericUpDown.Value = objective.MinScore;
                    _maxScoreNumericUpDown.Value = objective.MaxScore;

                    var score = false;
                    var status = false;
                    foreach (var attributeObjectLink in objective.AttributeObjectLinks)
                    {
                        // A "score" or "status" link counts as tracked when its value equals the
                        // attribute's first value. The checkbox handlers and the new-objective
                        // defaults use the same mapping.
                        if (attributeObjectLink.Attribute.Name.Equals("score"))
                        {
                            _scoreCheckBox.Checked = attributeObjectLink.Value.Equals(attributeObjectLink.Attribute.Values[0]);
                            score = attributeObjectLink.Value.Equals(attributeObjectLink.Attribute.Values[0]);
                        }
                        else if (attributeObjectLink.Attribute.Name.Equals("status"))
                        {
                            _statusCheckBox.Checked = attributeObjectLink.Value.Equals(attributeObjectLink.Attribute.Values[0]);
                            status = attributeObjectLink.Value.Equals(attributeObjectLink.Attribute.Values[0]);
                        }
                    }

                    // Maps the two flags onto the radio buttons. When neither is tracked, all
                    // three are set false and none shows as checked.
                    trackScoreAndPFfbRadioButton.Checked = (score && status);
                    trackScoreOnlyfbRadioButton.Checked = (score && !status);
                    trackPFonlyfbRadioButton.Checked = (!score && status);

                    foreach (var link in objective.ObjectiveMeasureLinks)
                    {
                        AddObjectiveMeasureLink(link);
                    }
                }
                else
                {
                    Reset();
                }

                // Assigned only after the controls are filled; while filling, the handlers still
                // see the previous objective or null.
                _selectedObjective = objective;
                
                EnableControls();

                _isSelfUpdating = false;
            }
        }

        /// <summary>
        /// Creates an objective named "Objective (n)" with scores 80–100. Its "status" and "score"
        /// links are set to their first value (tracked), and every other attribute link to its
        /// second value.
        /// </summary>
        void _addObjectiveButton_Click(object sender, EventArgs e)
        {
            if (_objectivesListBox.Items.Count <= 0)
            {
                _objectiveCounter = 0;
            }
            var objective = new ObjectiveFacade();
            objective.Name = string.Format("Objective ({0})", ++_objectiveCounter);
            objective.Description = string.Format("Enter Objective Description ({0})", _objectiveCounter);
            objective.MinScore = 80;
            objective.MaxScore = 100;

            var defaultAttrLinks = AttributeManager.GetObjectiveAssociationAttributeProjectLinks();
            var attributeObjectLinks = new List<AttributeObjectLinkFacade>(defaultAttrLinks.Length);
            foreach (var attr in defaultAttrLinks)
            {
                var attributeObjectLink = new AttributeObjectLinkFacade(StoryFileManager.CurrentStory, attr);
                if(attributeObjectLink.Attribute.Name.Equals("status") || attributeObjectLink.Attribute.Name.Equals("score"))
                {
                    attributeObjectLink.Value = attr.Values[0];
                }
                else
                {
                    attributeObjectLink.Value = attr.Values[1];
                }
                attributeObjectLinks.Add(attributeObjectLink);
            }
            objective.SetAttributeObjectLinks(attributeObjectLinks);

            // Items.Add returns the new index. Selecting it raises SelectedIndexChanged, which
            // fills the panels from the new facade.
            _objectivesListBox.SelectedIndex = _objectivesListBox.Items.Add(objective);
            _selectedObjective = objective;
        }

        /// <summary>
        /// Only warns when min is not below max, such as min 90 and max 90. It neither reverts the
        /// value nor stops a later Save.
        /// </summary>
        void ValidateMaxMin()
        {
            if (_minScoreNumericUpDown.Value >= _maxScoreNumericUpDown.Value)
            {
                Announcer.AnnounceExclamation("Max Score must be larger than Min Score", "Warning");
            }
        }

        void _minScoreNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (!_isSelfUpdating && _selectedObjective != null)
            {
                ValidateMaxMin();
                // The designer limits min to 0–99 and max to 0–100, so Convert.ToByte cannot
                // overflow here.
                _selectedObjective.MinScore = Convert.ToByte(_minScoreNumericUpDown.Value);
            }
        }

        void _maxScoreNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (!_isSelfUpdating && _selectedObjective != null)
            {
                ValidateMaxMin();
                _selectedObjective.MaxScore = Convert.ToByte(_maxScoreNumericUpDown.Value);
            }
        }

        /// <summary>
        /// Writes the typed name into the facade, then reassigns the same item to its slot so the
        /// list redraws its text. The flag makes any SelectedIndexChanged from that reassignment a
        /// no-op.
        /// </summary>
        void _nameTextBox_TextChanged(object sender, EventArgs e)
        {
            if (!_isSelfUpdating && _selectedObjective != null)
            {
                _isSelfUpdating = true;

                var index = _objectivesListBox.SelectedIndex;
                _selectedObjective = (ObjectiveFacade)_objectivesListBox.SelectedItem;
                _selectedObjective.Name = _nameTextBox.Text;
                _objectivesListBox.Items[index] = _selectedObjective;

                _isSelfUpdating = false;
            }
        }

        /// <summary>
        /// Same pattern as the name handler, applied to Description; the list text is refreshed the
        /// same way.
        /// </summary>
        void _descriptionTextBox_TextChanged(object sender, EventArgs e)
        {
            if (!_isSelfUpdating && _selectedObjective != null)
            {
                _isSelfUpdating = true;

                var index = _objectivesListBox.SelectedIndex;
                _selectedObjective = (ObjectiveFacade)_objectivesListBox.SelectedItem;
                _selectedObjective.Description = _descriptionTextBox.Text;
                _objectivesListBox.Items[index] = _selectedObjective;

                _isSelfUpdating = false;
            }
        }

        /// <summary>
        /// Saves even if ValidateMaxMin warned, then closes the dialog.
        /// </summary>
        void _okButton_Click(object sender, EventArgs e)
        {
            ValidateMaxMin();
            Save();
            Close();
        }

        void _applyButton_Click(object sender, EventArgs e)
        {
            ValidateMaxMin();
            Save();
        }

        /// <summary>
        /// Closes without calling Save, so queued deletions are not carried out.
        /// </summary>
        void _cancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Order matters: queued deletions run first, then every facade left in the list is written
        /// back through Update with a new Objective built from the current story.
        /// </summary>
        void Save()
        {
            foreach (var facade in _deletedObjectives)
            {
                facade.Delete();
            }
            _deletedObjectives.Clear();

            foreach (ObjectiveFacade facade in _objectivesListBox.Items)
            {
                facade.Update(new Objective(StoryFileManager.CurrentStory, facade));
            }
            
            // Clearing and restoring the selection raises SelectedIndexChanged again, which
            // reloads the panels from the saved facades.
            var index = _objectivesListBox.SelectedIndex;
            _objectivesListBox.SelectedItem = null;
            _objectivesListBox.SelectedIndex = index;
            Refresh();
        }

        // Updates the objective's score attribute when the checkbox is clicked
        void _scoreCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (!_isSelfUpdating && _selectedObjective != null)
            {
                foreach (var attr in _selectedObjective.AttributeObjectLinks)
                {
                    if (attr.Attribute.Name.Equals("score"))
                    {
                        // Checked maps to the attribute's first value and unchecked to its second.
                        // The break stops at the first "score" link. This checkbox is hidden in
                        // the designer and is kept in sync by UpdateCheckBoxes.
                        attr.Value = _scoreCheckBox.Checked ? attr.Attribute.Values[0] : attr.Attribute.Values[1];
                        break;
                    }
                }
            }
        }

        // Updates the objective's status attribute when the checkbox is clicked
        void _statusCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (!_isSelfUpdating && _selectedObjective != null)
            {
                foreach (var attr in _selectedObjective.AttributeObjectLinks)
                {
                    if (attr.Attribute.Name.Equals("status"))
                    {
                        // Same mapping as the score checkbox, applied to the first "status" link.
                        attr.Value = _statusCheckBox.Checked ? attr.Attribute.Values[0] : attr.Attribute.Values[1];
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Removes all row controls, row styles and pairs together, so the grid and
        /// _objectiveMeasureLinkControls stay aligned.
        /// </summary>
        void ClearObjectiveMeasureLinks()
        {
            _pagesTLPanel.Controls.Clear();
            _pagesTLPanel.RowStyles.Clear();
            _objectiveMeasureLinkControls.Clear();
        }

        /// <summary>
        /// Adds one auto-sized row to the two-column grid: the checkbox fills column 0 and the
        /// trackbar column 1, because controls are added in that order. Both controls carry the
        /// link facade in Tag so their event handlers can find it.
        /// </summary>
        void AddObjectiveMeasureLink(ObjectiveMeasureLinkFacade objectiveMeasureLinkFacade)
        {
            _pagesTLPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));

            var checkBox = new CheckBox();
            checkBox.Text = objectiveMeasureLinkFacade.ToString();
            checkBox.AutoSize = true;
            checkBox.Dock = DockStyle.Top;
            checkBox.TextAlign = ContentAlignment.MiddleLeft;
            checkBox.Anchor = AnchorStyles.Left;
            checkBox.Tag = objectiveMeasureLinkFacade;
            checkBox.Margin = new Padding(3, 0, 0, 0);
            checkBox.CheckedChanged += checkBox_CheckedChanged;
            checkBox.MouseHover += checkBox_MouseHover;
            checkBox.MouseLeave += checkBox_MouseLeave;
            _pagesTLPanel.Controls.Add(checkBox);

            var trackBar = new TrackBar();
            trackBar.AutoSize = false;
            trackBar.Margin = new Padding(0, 3, 0, 0);
            trackBar.Size = new Size(114, 20);
            trackBar.Anchor = AnchorStyles.Left;
            // The range 1–5 matches _digitsLabel. A Weight outside that range makes TrackBar.Value
            // throw ArgumentOutOfRangeException.
            trackBar.Minimum = 1;
            trackBar.Maximum = 5;
            trackBar.Value= objectiveMeasureLinkFacade.Weight;
            trackBar.LargeChange = trackBar.SmallChange = 1;
            trackBar.TickStyle = TickStyle.None;
            trackBar.Tag = objectiveMeasureLinkFacade;
            trackBar.ValueChanged += trackBar_ValueChanged;
            _pagesTLPanel.Controls.Add(trackBar);

            _objectiveMeasureLinkControls.Add(new GenericItem<CheckBox, TrackBar>(checkBox, trackBar));

            _noPageLabel.Visible = false;

            // The new row may make the vertical scrollbar appear, so the padding is recomputed.
            CheckPagesPanelPadding();

            // if text is too long, create ToolTip to hold full text
            if (checkBox.PreferredSize.Width > checkBox.Width)
            {
                _toolTip.SetToolTip(checkBox, checkBox.Text);
            }
        }

        // when checkbox mouse leaves, start the timer for label fade

        void checkBox_MouseLeave(object sender, EventArgs e)
        {
            _timer.Start();
        }

        /// <summary>
        /// Stopping the timer cancels a pending fade from the previous row. The page is looked up
        /// by MeasureId in the current story. With no story or no match, the thumbnail is hidden.
        /// </summary>
        void checkBox_MouseHover(object sender, EventArgs e)
        {
            _timer.Stop();

            var link = ((CheckBox)sender).Tag as ObjectiveMeasureLinkFacade;
            IMeasure page = null;
            if (StoryFileManager.CurrentStory != null) page = StoryFileManager.CurrentStory.Pages.FirstOrDefault(v => v.MeasureId == link.MeasureId);

            if (page != null)
            {
                _thumbnail.Image = page.Image;
                // Clears the hint text so it does not show behind the thumbnail picture.
                _thumbnailsLabel.Text = null;
                _thumbnail.Visible = true;
            }
            else
            {
                _thumbnail.Visible = false;
            }
        }

        void checkBox_CheckedChanged(object sender, EventArgs e)
        {
            EnableDeletePageButton();
        }

        /// <summary>
        /// Writes the weight straight into the row's link facade. Values 1–5 fit in a byte.
        /// </summary>
        void trackBar_ValueChanged(object sender, EventArgs e)
        {
            var trackBar = sender as TrackBar;
            var link = trackBar.Tag as ObjectiveMeasureLinkFacade;
            link.Weight = Convert.ToByte(trackBar.Value);
        }

        /// <summary>
        /// For each page returned by the browser, the page is skipped if any existing link resolves
        /// (by MeasureId in the current story) to an equal page. Otherwise it gets a new link with
        /// weight 1, added both to the facade and as a row. Nothing happens when no objective is
        /// selected.
        /// </summary>
        void _addPageButton_Click(object sender, EventArgs e)
        {
            if(_selectedObjective != null)
            {
                var pages = _pageBrowser.GetPages();
                foreach(var page in pages)
                {
                    var duplicate = false;
                    foreach(var link in _selectedObjective.ObjectiveMeasureLinks)
                    {
                        IMeasure measure = null;
                        if (StoryFileManager.CurrentStory != null) measure = StoryFileManager.CurrentStory.Pages.FirstOrDefault(v => v.MeasureId == link.MeasureId);
                        if (page.Equals(measure))
                        {
                            duplicate = true;
                            break;
                        }
                    }

                    if (!duplicate)
                    {
                        var facade = new ObjectiveMeasureLinkFacade();
                        facade.MeasureId = page.MeasureId;
                        facade.Weight = 1;
                        _selectedObjective.AddObjectiveMeasureLink(facade);
                        AddObjectiveMeasureLink(facade);
                    }
                }
            }
        }

        /// <summary>
        /// Iterates over a ToArray copy because pairs are removed from the list inside the loop.
        /// Each checked row loses its pair, its link in the facade and both of its controls.
        /// </summary>
        void _deletePageButton_Click(object sender, EventArgs e)
        {
            foreach (var pair in _objectiveMeasureLinkControls.ToArray())
            {
                if (pair.Key.Checked)
                {
                    _objectiveMeasureLinkControls.Remove(pair);
                    _selectedObjective.RemoveObjectiveMeasureLink((ObjectiveMeasureLinkFacade)pair.Key.Tag);
                    _pagesTLPanel.Controls.Remove(pair.Key);
                    _pagesTLPanel.Controls.Remove(pair.Value);
                }
            }

            EnableControls();

            CheckPagesPanelPadding();
        }

        /// <summary>
        /// When no vertical scrollbar shows, the grid gets the same 17 px right padding as
        /// _pagesTopPanel. This keeps the trackbar column lined up under the "Page Weight" header.
        /// When the scrollbar is visible it takes that space instead.
        /// </summary>
        void CheckPagesPanelPadding()
        {
            if (_pagesPanel.VerticalScroll.Visible)
            {
                _pagesTLPanel.Padding = new Padding(0);
            }
            else
            {
                _pagesTLPanel.Padding = new Padding(0, 0, 17, 0);
            }
        }

        /// <summary>
        /// The timer fires once per mouse leave: it stops itself, hides the thumbnail and restores
        /// the hint text.
        /// </summary>
        void _timer_Tick(object sender, EventArgs e)
        {
            _timer.Stop();
            _thumbnail.Visible = false;
            _thumbnailsLabel.Text = ThumbnailLabel;
        }

        /// <summary>
        /// ItemCheck is raised before CheckedIndices changes, so the count still includes the item
        /// being toggled. Unchecking the only checked item gives 1 - 1 = 0 and disables the button.
        /// Unchecking one of two gives 1 and leaves it enabled.
        /// </summary>
        void _objectivesListBox_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            _deleteObjectiveButton.Enabled = (e.NewValue == CheckState.Checked) || ((_objectivesListBox.CheckedIndices.Count - 1) > 0);
        }

        /// <summary>
        /// A radio change fires for both the button being cleared and the one being set, so only
        /// the newly checked one acts. This one sets both "score" and "status" to their first
        /// (tracked) value.
        /// </summary>
        void trackScoreAndPFfbRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (trackScoreAndPFfbRadioButton.Checked && !_isSelfUpdating && _selectedObjective != null)
            {
                foreach (var attr in _selectedObjective.AttributeObjectLinks)
                {
                    if (attr.Attribute.Name.Equals("score") || attr.Attribute.Name.Equals("status"))
                    {
                        attr.Value = attr.Attribute.Values[0];
                    }
                }

                // Mirrors the new values into the hidden checkboxes. Their handlers then write the
                // same values back, which leaves the facade unchanged.
                UpdateCheckBoxes();
            }
        }

        void trackScoreOnlyfbRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // Score only: "score" set to its first value, "status" to its second.
            if (trackScoreOnlyfbRadioButton.Checked && !_isSelfUpdating && _selectedObjective != null)
            {
                foreach (var attr in _selectedObjective.AttributeObjectLinks)
                {
                    if (attr.Attribute.Name.Equals("score"))
                    {
                        attr.Value = attr.Attribute.Values[0];
                    }
                    if (attr.Attribute.Name.Equals("status"))
                    {
                        attr.Value = attr.Attribute.Values[1];
                    }
                }

                UpdateCheckBoxes();
            }
        }

        void trackPFonlyfbRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // Pass/fail only: "score" set to its second value, "status" to its first.
            if (trackPFonlyfbRadioButton.Checked && !_isSelfUpdating && _selectedObjective != null)
            {
                foreach (var attr in _selectedObjective.AttributeObjectLinks)
                {
                    if (attr.Attribute.Name.Equals("score"))
                    {
                        attr.Value = attr.Attribute.Values[1];
                    }
                    if (attr.Attribute.Name.Equals("status"))
                    {
                        attr.Value = attr.Attribute.Values[0];
                    }
                }

                UpdateCheckBoxes();
            }
        }

        /// <summary>
        /// Copies the facade's score and status values into the hidden checkboxes. The callers have
        /// already checked that _selectedObjective is not null.
        /// </summary>
        void UpdateCheckBoxes()
        {
            foreach (var attr in _selectedObjective.AttributeObjectLinks)
            {
                if (attr.Attribute.Name.Equals("score"))
                {
                    _scoreCheckBox.Checked = (attr.Value == attr.Attribute.Values[0]);
                }
                if (attr.Attribute.Name.Equals("status"))
                {
                    _statusCheckBox.Checked = (attr.Value == attr.Attribute.Values[0]);
                }
            }
        }

        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The components container holds the tooltip and timer, so disposing it releases both.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
            if (components != null)
            {
                components.Dispose();
            }
            }
            base.Dispose( disposing );
        }
        /// <summary>
        /// Builds the four numbered panels, the page grid with its header, and the OK/Apply/Cancel
        /// strip. It also sets the score limits (min up to 99, max up to 100, both from 0) and
        /// attaches every event handler used above. trackScoreAndPFfbRadioButton is checked before
        /// its handler is attached, so no event fires for that.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            _4Panel = new System.Windows.Forms.Panel();
            trackGroupBox = new System.Windows.Forms.GroupBox();
            trackPFonlyfbRadioButton = new Belnotro.UIComponents.View.CustomControls.FBRadioButton();
            trackScoreOnlyfbRadioButton = new Belnotro.UIComponents.View.CustomControls.FBRadioButton();
            trackScoreAndPFfbRadioButton = new Belnotro.UIComponents.View.CustomControls.FBRadioButton();
            _statusCheckBox = new System.Windows.Forms.CheckBox();
            _scoreCheckBox = new System.Windows.Forms.CheckBox();
            _4Help = new System.Windows.Forms.LinkLabel();
            _4Label = new System.Windows.Forms.Label();
            _4PictureBox = new System.Windows.Forms.PictureBox();
            _minScoreNumericUpDown = new Belnotro.UIComponents.View.CustomControls.FBNumericUpDown();
            _maxScoreNumericUpDown = new Belnotro.UIComponents.View.CustomControls.FBNumericUpDown();
            label4 = new System.Windows.Forms.Label();
            label1 = new System.Windows.Forms.Label();
            _3Panel = new System.Windows.Forms.Panel();
            _noPageLabel = new System.Windows.Forms.Label();
            _thumbnail = new System.Windows.Forms.PictureBox();
            _mlPanel = new System.Windows.Forms.Panel();
            _pagesPanel = new System.Windows.Forms.Panel();
            _pagesTLPanel = new System.Windows.Forms.TableLayoutPanel();
            _pagesTopPanel = new System.Windows.Forms.TableLayoutPanel();
            _pageWeightLabel = new System.Windows.Forms.Label();
            _thumbnailsLabel = new System.Windows.Forms.Label();
            _digitsLabel = new System.Windows.Forms.Label();
            _deletePageButton = new Belnotro.UIComponents.View.CustomControls.FBButton();
            _addPageButton = new Belnotro.UIComponents.View.CustomControls.FBButton();
            _3Help = new System.Windows.Forms.LinkLabel();
            _3Label = new System.Windows.Forms.Label();
            _3PictureBox = new System.Windows.Forms.PictureBox();
            _noObjectiveLabel = new System.Windows.Forms.Label();
            _okButton = new Belnotro.UIComponents.View.CustomControls.FBButton();
            _descriptionTextBox = new Belnotro.UIComponents.View.CustomControls.FBTextBox();
            _nameTextBox = new Belnotro.UIComponents.View.CustomControls.FBTextBox();
            _2Help = new System.Windows.Forms.LinkLabel();
            _2Label = new System.Windows.Forms.Label();
            _2PictureBox = new System.Windows.Forms.PictureBox();
            label3 = new System.Windows.Forms.Label();
            _topLabel = new System.Windows.Forms.Label();
            _deleteObjectiveButton = new Belnotro.UIComponents.View.CustomControls.FBButton();
            _objectivesListBox = new Belnotro.UIComponents.View.CustomControls.FBCheckedListBox();
            _addObjectiveButton = new Belnotro.UIComponents.View.CustomControls.FBButton();
            _1PictureBox = new System.Windows.Forms.PictureBox();
            _1Help = new System.Windows.Forms.LinkLabel();
            _1Label = new System.Windows.Forms.Label();
            _2Panel = new System.Windows.Forms.Panel();
            label2 = new System.Windows.Forms.Label();
            _cancelButton = new Belnotro.UIComponents.View.CustomControls.FBButton();
            _applyButton = new Belnotro.UIComponents.View.CustomControls.FBButton();
            fbSeparator3 = new Belnotro.UIComponents.View.CustomControls.FBSeparator();
            fbSeparator2 = new Belnotro.UIComponents.View.CustomControls.FBSeparator();
            fbSeparator1 = new Belnotro.UIComponents.View.CustomControls.FBSeparator();
            _toolTip = new System.Windows.Forms.ToolTip(components);
            _timer = new System.Windows.Forms.Timer(components);
            flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            _4Panel.SuspendLayout();
            trackGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)_4PictureBox).BeginInit();
            ((System.ComponentModel.ISupportInitialize)_minScoreNumericUpDown).BeginInit();
            ((System.ComponentModel.ISupportInitialize)_maxScoreNumericUpDown).BeginInit();
            _3Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)_thumbnail).BeginInit();
            _mlPanel.SuspendLayout();
            _pagesPanel.SuspendLayout();
            _pagesTopPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)_3PictureBox).BeginInit();
            ((System.ComponentModel.ISupportInitialize)_2PictureBox).BeginInit();
            ((System.ComponentModel.ISupportInitialize)_1PictureBox).BeginInit();
            _2Panel.SuspendLayout();
            flowLayoutPanel1.SuspendLayout();
            base.SuspendLayout();
            // 
            // _4Panel
            // 
            _4Panel.Controls.Add(trackGroupBox);
            _4Panel.Controls.Add(_statusCheckBox);
            _4Panel.Controls.Add(_scoreCheckBox);
            _4Panel.Controls.Add(_4Help);
            _4Panel.Controls.Add(_4Label);
            _4Panel.Controls.Add(_4PictureBox);
            _4Panel.Controls.Add(_minScoreNumericUpDown);
            _4Panel.Controls.Add(_maxScoreNumericUpDown);
            _4Panel.Controls.Add(label4);
            _4Panel.Controls.Add(label1);
            _4Panel.Location = new System.Drawing.Point(364, 231);
            _4Panel.Name = "_4Panel";
            _4Panel.Size = new System.Drawing.Size(326, 198);
            _4Panel.TabIndex = 6;
            // 
            // trackGroupBox
            // 
            trackGroupBox.Controls.Add(trackPFonlyfbRadioButton);
            trackGroupBox.Controls.Add(trackScoreOnlyfbRadioButton);
            trackGroupBox.Controls.Add(trackScoreAndPFfbRadioButton);
            trackGroupBox.Location = new System.Drawing.Point(6, 88);
            trackGroupBox.Name = "trackGroupBox";
            trackGroupBox.Size = new System.Drawing.Size(313, 100);
            trackGroupBox.TabIndex = 67;
            trackGroupBox.TabStop = false;
            trackGroupBox.Text = "Track";
            // 
            // trackPFonlyfbRadioButton
            // 
            trackPFonlyfbRadioButton.AutoSize = true;
            trackPFonlyfbRadioButton.Location = new System.Drawing.Point(6, 67);
            trackPFonlyfbRadioButton.Name = "trackPFonlyfbRadioButton";
            trackPFonlyfbRadioButton.Size = new System.Drawing.Size(126, 17);
            trackPFonlyfbRadioButton.TabIndex = 2;
            trackPFonlyfbRadioButton.Text = "Pass/fail status only";
            trackPFonlyfbRadioButton.UseVisualStyleBackColor = true;
            trackPFonlyfbRadioButton.CheckedChanged += trackPFonlyfbRadioButton_CheckedChanged;
            // 
            // trackScoreOnlyfbRadioButton
            // 
            trackScoreOnlyfbRadioButton.AutoSize = true;
            trackScoreOnlyfbRadioButton.Location = new System.Drawing.Point(6, 44);
            trackScoreOnlyfbRadioButton.Name = "trackScoreOnlyfbRadioButton";
            trackScoreOnlyfbRadioButton.Size = new System.Drawing.Size(78, 17);
            trackScoreOnlyfbRadioButton.TabIndex = 1;
            trackScoreOnlyfbRadioButton.Text = "Score only";
            trackScoreOnlyfbRadioButton.UseVisualStyleBackColor = true;
            trackScoreOnlyfbRadioButton.CheckedChanged += trackScoreOnlyfbRadioButton_CheckedChanged;
            // 
            // trackScoreAndPFfbRadioButton
            // 
            trackScoreAndPFfbRadioButton.AutoSize = true;
            trackScoreAndPFfbRadioButton.Checked = true;
            trackScoreAndPFfbRadioButton.Location = new System.Drawing.Point(6, 21);
            trackScoreAndPFfbRadioButton.Name = "trackScoreAndPFfbRadioButton";
            trackScoreAndPFfbRadioButton.Size = new System.Drawing.Size(156, 17);
            trackScoreAndPFfbRadioButton.TabIndex = 0;
            trackScoreAndPFfbRadioButton.TabStop = true;
            trackScoreAndPFfbRadioButton.Text = "Score and pass/fail status";
            trackScoreAndPFfbRadioButton.UseVisualStyleBackColor = true;
            trackScoreAndPFfbRadioButton.CheckedChanged += trackScoreAndPFfbRadioButton_CheckedChanged;
            // 
            // _statusCheckBox
            // 
            _statusCheckBox.AutoSize = true;
            _statusCheckBox.Location = new System.Drawing.Point(136, 61);
            _statusCheckBox.Name = "_statusCheckBox";
            _statusCheckBox.Size = new System.Drawing.Size(183, 17);
            _statusCheckBox.TabIndex = 4;
            _statusCheckBox.Text = "Track Objective pass/fail status";
            _statusCheckBox.UseVisualStyleBackColor = true;
            _statusCheckBox.Visible = false; 
            _statusCheckBox.CheckedChanged += _statusCheckBox_CheckedChanged;
            // 
            // _scoreCheckBox
            // 
            _scoreCheckBox.AutoSize = true;
            _scoreCheckBox.Location = new System.Drawing.Point(136, 35);
            _scoreCheckBox.Name = "_scoreCheckBox";
            _scoreCheckBox.Size = new System.Drawing.Size(133, 17);
            _scoreCheckBox.TabIndex = 3;
            _scoreCheckBox.Text = "Track Objective score";
            _scoreCheckBox.UseVisualStyleBackColor = true;
            _scoreCheckBox.Visible = false;
            _scoreCheckBox.CheckedChanged += _scoreCheckBox_CheckedChanged;
            // 
            // _4Help
            // 
            _4Help.AutoSize = true;
            _4Help.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            _4Help.Location = new System.Drawing.Point(133, 7);
            _4Help.Name = "_4Help";
            _4Help.Size = new System.Drawing.Size(36, 13);
            _4Help.TabIndex = 0;
            _4Help.TabStop = true;
            _4Help.Text = "(help)";
            _4Help.Visible = false;
            // 
            // _4Label
            // 
            _4Label.AutoSize = true;
            _4Label.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            _4Label.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            _4Label.Location = new System.Drawing.Point(28, 7);
            _4Label.Name = "_4Label";
            _4Label.Size = new System.Drawing.Size(99, 13);
            _4Label.TabIndex = 66;
            _4Label.Text = "Objective Options";
            // 
            // _4PictureBox
            // 
            _4PictureBox.BackColor = System.Drawing.SystemColors.Control;
            _4PictureBox.Image = Belnotro.Properties.Resources.step_04;
            _4PictureBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            _4PictureBox.Location = new System.Drawing.Point(6, 5);
            _4PictureBox.Name = "_4PictureBox";
            _4PictureBox.Size = new System.Drawing.Size(16, 16);
            _4PictureBox.TabIndex = 65;
            _4PictureBox.TabStop = false;
            // 
            // _minScoreNumericUpDown
            // 
            _minScoreNumericUpDown.Border = false;
            _minScoreNumericUpDown.BorderColor = System.Drawing.Color.Black;
            _minScoreNumericUpDown.BorderSize = 1;
            _minScoreNumericUpDown.Location = new System.Drawing.Point(71, 34);
            _minScoreNumericUpDown.Maximum = new decimal(new int[] { 99, 0, 0, 0 });
            _minScoreNumericUpDown.Name = "_minScoreNumericUpDown";
            _minScoreNumericUpDown.Size = new System.Drawing.Size(48, 22);
            _minScoreNumericUpDown.TabIndex = 1;
            _minScoreNumericUpDown.Value = new decimal(new int[] { 80, 0, 0, 0 });
            _minScoreNumericUpDown.Wrap = false;
            _minScoreNumericUpDown.ValueChanged += _minScoreNumericUpDown_ValueChanged;
            // 
            // _maxScoreNumericUpDown
            // 
            _maxScoreNumericUpDown.Border = false;
            _maxScoreNumericUpDown.BorderColor = System.Drawing.Color.Black;
            _maxScoreNumericUpDown.BorderSize = 1;
            _maxScoreNumericUpDown.Location = new System.Drawing.Point(71, 60);
            _maxScoreNumericUpDown.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
            _maxScoreNumericUpDown.Name = "_maxScoreNumericUpDown";
            _maxScoreNumericUpDown.Size = new System.Drawing.Size(48, 22);
            _maxScoreNumericUpDown.TabIndex = 2;
            _maxScoreNumericUpDown.Value = new decimal(new int[] { 100, 0, 0, 0 });
            _maxScoreNumericUpDown.Wrap = false;
            _maxScoreNumericUpDown.ValueChanged += _maxScoreNumericUpDown_ValueChanged;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            label4.Location = new System.Drawing.Point(3, 62);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(62, 13);
            label4.TabIndex = 49;
            label4.Text = "Max Score:";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            label1.Location = new System.Drawing.Point(3, 36);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(61, 13);
            label1.TabIndex = 48;
            label1.Text = "Min Score:";
            // 
            // _3Panel
            // 
            _3Panel.Controls.Add(_noPageLabel);
            _3Panel.Controls.Add(_thumbnail);
            _3Panel.Controls.Add(_mlPanel);
            _3Panel.Controls.Add(_deletePageButton);
            _3Panel.Controls.Add(_addPageButton);
            _3Panel.Controls.Add(_3Help);
            _3Panel.Controls.Add(_3Label);
            _3Panel.Controls.Add(_3PictureBox);
            _3Panel.Location = new System.Drawing.Point(2, 230);
            _3Panel.Name = "_3Panel";
            _3Panel.Size = new System.Drawing.Size(321, 199);
            _3Panel.TabIndex = 5;
            // 
            // _noPageLabel
            // 
            _noPageLabel.BackColor = System.Drawing.Color.White;
            _noPageLabel.ForeColor = System.Drawing.SystemColors.GrayText;
            _noPageLabel.Location = new System.Drawing.Point(10, 39);
            _noPageLabel.Name = "_noPageLabel";
            _noPageLabel.Padding = new Padding(0, 2, 0, 0);
            _noPageLabel.Size = new System.Drawing.Size(295, 70);
            _noPageLabel.TabIndex = 75;
            _noPageLabel.Text = NoObjectiveSelected;
            // 
            // _thumbnail
            // 
            _thumbnail.BackColor = System.Drawing.Color.White;
            _thumbnail.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            _thumbnail.Location = new System.Drawing.Point(50, 39);
            _thumbnail.Name = "_thumbnail";
            _thumbnail.Size = new System.Drawing.Size(54, 40);
            _thumbnail.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            _thumbnail.TabIndex = 0;
            _thumbnail.TabStop = false;
            _thumbnail.Visible = false;
            // 
            // _mlPanel
            // 
            _mlPanel.AutoScroll = true;
            _mlPanel.BackColor = System.Drawing.Color.White;
            _mlPanel.BorderStyle = BorderStyle.FixedSingle;
            _mlPanel.Controls.Add(_pagesPanel);
            _mlPanel.Controls.Add(_pagesTopPanel);
            _mlPanel.Location = new System.Drawing.Point(6, 37);
            _mlPanel.Name = "_mlPanel";
            _mlPanel.Size = new System.Drawing.Size(302, 117);
            _mlPanel.TabIndex = 1;
            // 
            // _pagesPanel
            // 
            _pagesPanel.AutoScroll = true;
            _pagesPanel.AutoSize = true;
            _pagesPanel.Controls.Add(_pagesTLPanel);
            _pagesPanel.Dock = DockStyle.Fill;
            _pagesPanel.Location = new Point(0, 45);
            _pagesPanel.Name = "_pagesPanel";
            _pagesPanel.Size = new Size(300, 70);
            _pagesPanel.TabIndex = 1;
            // 
            // _pagesTLPanel
            // 
            _pagesTLPanel.AutoSize = true;
            _pagesTLPanel.ColumnCount = 2;
            _pagesTLPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            _pagesTLPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 116F));
            _pagesTLPanel.Dock = DockStyle.Top;
            _pagesTLPanel.Location = new Point(0, 0);
            _pagesTLPanel.Name = "_pagesTLPanel";
            _pagesTLPanel.RowCount = 1;
            _pagesTLPanel.RowStyles.Add(new RowStyle());
            _pagesTLPanel.Size = new Size(300, 0);
            _pagesTLPanel.TabIndex = 0;
            // 
            // _pagesTopPanel
            // 
            _pagesTopPanel.AutoSize = true;
            _pagesTopPanel.ColumnCount = 2;
            _pagesTopPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            _pagesTopPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 116F));
            _pagesTopPanel.Controls.Add(_pageWeightLabel, 1, 0);
            _pagesTopPanel.Controls.Add(_thumbnailsLabel, 0, 0);
            _pagesTopPanel.Controls.Add(_digitsLabel, 1, 1);
            _pagesTopPanel.Dock = System.Windows.Forms.DockStyle.Top;
            _pagesTopPanel.Location = new System.Drawing.Point(0, 0);
            _pagesTopPanel.Name = "_pagesTopPanel";
            _pagesTopPanel.Padding = new System.Windows.Forms.Padding(0, 0, 17, 0);
            _pagesTopPanel.RowCount = 2;
            _pagesTopPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(SizeType.Absolute, 20F));
            _pagesTopPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(SizeType.Absolute, 25F));
            _pagesTopPanel.Size = new System.Drawing.Size(300, 45);
            _pagesTopPanel.TabIndex = 76;
            // 
            // _pageWeightLabel
            // 
            _pageWeightLabel.Font = new System.Drawing.Font("Segoe UI", 8.25F, ((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic)));
            _pageWeightLabel.Location = new Point(167, 0);
            _pageWeightLabel.Margin = new Padding(0);
            _pageWeightLabel.Name = "_pageWeightLabel";
            _pageWeightLabel.Padding = new Padding(4, 0, 0, 0);
            _pageWeightLabel.Size = new Size(110, 20);
            _pageWeightLabel.TabIndex = 0;
            _pageWeightLabel.Text = "Page Weight";
            _pageWeightLabel.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // _thumbnailsLabel
            // 
            _thumbnailsLabel.Dock = DockStyle.Fill;
            _thumbnailsLabel.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Italic, GraphicsUnit.Point, ((byte)(0)));
            _thumbnailsLabel.ForeColor = SystemColors.GrayText;
            _thumbnailsLabel.Location = new Point(3, 0);
            _thumbnailsLabel.Name = "_thumbnailsLabel";
            _pagesTopPanel.SetRowSpan(_thumbnailsLabel, 2);
            _thumbnailsLabel.Size = new Size(161, 45);
            _thumbnailsLabel.TabIndex = 1;
            _thumbnailsLabel.Text = ThumbnailLabel;
            // 
            // _digitsLabel
            // 
            _digitsLabel.Font = new Font("Segoe UI", 8.25F, FontStyle.Bold);
            _digitsLabel.Location = new Point(171, 20);
            _digitsLabel.Margin = new Padding(4, 0, 0, 0);
            _digitsLabel.Name = "_digitsLabel";
            _digitsLabel.Size = new Size(112, 20);
            _digitsLabel.TabIndex = 2;
            _digitsLabel.Text = "1      2      3      4      5";
            _digitsLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // _deletePageButton
            // 
            _deletePageButton.AutoSize = true;
            _deletePageButton.BackgroundImageLayout = ImageLayout.Center;
            _deletePageButton.Disabled = null;
            _deletePageButton.Down = null;
            _deletePageButton.ImeMode = ImeMode.NoControl;
            _deletePageButton.Location = new Point(92, 166);
            _deletePageButton.Name = "_deletePageButton";
            _deletePageButton.Off = null;
            _deletePageButton.Over = null;
            _deletePageButton.Size = new Size(98, 24);
            _deletePageButton.TabIndex = 3;
            _deletePageButton.Text = "Delete Selected";
            _deletePageButton.UseVisualStyleBackColor = true;
            _deletePageButton.Click += _deletePageButton_Click;
            // 
            // _addPageButton
            // 
            _addPageButton.AutoSize = true;
            _addPageButton.BackgroundImageLayout = ImageLayout.Center;
            _addPageButton.Disabled = null;
            _addPageButton.Down = null;
            _addPageButton.ImeMode = ImeMode.NoControl;
            _addPageButton.Location = new Point(6, 166);
            _addPageButton.Name = "_addPageButton";
            _addPageButton.Off = null;
            _addPageButton.Over = null;
            _addPageButton.Size = new Size(75, 24);
            _addPageButton.TabIndex = 2;
            _addPageButton.Text = "Add Pages";
            _addPageButton.UseVisualStyleBackColor = true;
            _addPageButton.Click += _addPageButton_Click;
            // 
            // _3Help
            // 
            _3Help.AutoSize = true;
            _3Help.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            _3Help.Location = new System.Drawing.Point(123, 7);
            _3Help.Name = "_3Help";
            _3Help.Size = new System.Drawing.Size(36, 13);
            _3Help.TabIndex = 0;
            _3Help.TabStop = true;
            _3Help.Text = "(help)";
            _3Help.Visible = false;
            // 
            // _3Label
            // 
            _3Label.AutoSize = true;
            _3Label.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            _3Label.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            _3Label.Location = new System.Drawing.Point(28, 7);
            _3Label.Name = "_3Label";
            _3Label.Size = new System.Drawing.Size(89, 13);
            _3Label.TabIndex = 63;
            _3Label.Text = "Objective Pages";
            // 
            // _3PictureBox
            // 
            _3PictureBox.BackColor = System.Drawing.SystemColors.Control;
            _3PictureBox.Image = Belnotro.Properties.Resources.step_03;
            _3PictureBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            _3PictureBox.Location = new System.Drawing.Point(6, 7);
            _3PictureBox.Name = "_3PictureBox";
            _3PictureBox.Size = new System.Drawing.Size(16, 16);
            _3PictureBox.TabIndex = 62;
            _3PictureBox.TabStop = false;
            // 
            // _noObjectiveLabel
            // 
            _noObjectiveLabel.BackColor = System.Drawing.Color.White;
            _noObjectiveLabel.ForeColor = System.Drawing.SystemColors.GrayText;
            _noObjectiveLabel.Location = new System.Drawing.Point(11, 87);
            _noObjectiveLabel.Name = "_noObjectiveLabel";
            _noObjectiveLabel.Size = new System.Drawing.Size(274, 67);
            _noObjectiveLabel.TabIndex = 92;
            _noObjectiveLabel.Text = "No Current Objectives. Use \"Add New\" button below.";
            // 
            // _okButton
            // 
            _okButton.BackgroundImageLayout = ImageLayout.Center;
            _okButton.Disabled = null;
            _okButton.Down = null;
            _okButton.ImeMode = ImeMode.NoControl;
            _okButton.Location = new Point(487, 7);
            _okButton.Name = "_okButton";
            _okButton.Off = null;
            _okButton.Over = null;
            _okButton.Size = new Size(62, 23);
            _okButton.TabIndex = 96;
            _okButton.Text = "OK";
            _okButton.UseVisualStyleBackColor = true;
            _okButton.Click += _okButton_Click;
            // 
            // _descriptionTextBox
            // 
            _descriptionTextBox.AutoSpellCheck = false;
            _descriptionTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            _descriptionTextBox.ContextMenuDefault = null;
            _descriptionTextBox.ContextMenuStripDefault = null;
            _descriptionTextBox.GetFocusOnContextMenu = false;
            _descriptionTextBox.Location = new System.Drawing.Point(83, 67);
            _descriptionTextBox.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            _descriptionTextBox.MaxLength = 250;
            _descriptionTextBox.MinimumSize = new System.Drawing.Size(10, 10);
            _descriptionTextBox.Multiline = true;
            _descriptionTextBox.Name = "_descriptionTextBox";
            _descriptionTextBox.ShowCutCopyPasteContextMenu = false;
            _descriptionTextBox.ShowCutCopyPasteContextMenuStrip = false;
            _descriptionTextBox.Size = new System.Drawing.Size(238, 50);
            _descriptionTextBox.TabIndex = 2;
            _descriptionTextBox.UnderlineYOffset = 0;
            _descriptionTextBox.TextChanged += _descriptionTextBox_TextChanged;
            // 
            // _nameTextBox
            // 
            _nameTextBox.AutoSpellCheck = false;
            _nameTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            _nameTextBox.ContextMenuDefault = null;
            _nameTextBox.ContextMenuStripDefault = null;
            _nameTextBox.GetFocusOnContextMenu = false;
            _nameTextBox.Location = new System.Drawing.Point(83, 35);
            _nameTextBox.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            _nameTextBox.MaxLength = 50;
            _nameTextBox.MinimumSize = new System.Drawing.Size(10, 10);
            _nameTextBox.Name = "_nameTextBox";
            _nameTextBox.ShowCutCopyPasteContextMenu = false;
            _nameTextBox.ShowCutCopyPasteContextMenuStrip = false;
            _nameTextBox.Size = new System.Drawing.Size(238, 22);
            _nameTextBox.TabIndex = 1;
            _nameTextBox.UnderlineYOffset = 0;
            _nameTextBox.TextChanged += _nameTextBox_TextChanged;
            // 
            // _2Help
            // 
            _2Help.AutoSize = true;
            _2Help.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            _2Help.Location = new System.Drawing.Point(125, 5);
            _2Help.Name = "_2Help";
            _2Help.Size = new System.Drawing.Size(36, 13);
            _2Help.TabIndex = 0;
            _2Help.TabStop = true;
            _2Help.Text = "(help)";
            _2Help.Visible = false;
            // 
            // _2Label
            // 
            _2Label.AutoSize = true;
            _2Label.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            _2Label.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            _2Label.Location = new System.Drawing.Point(28, 5);
            _2Label.Name = "_2Label";
            _2Label.Size = new System.Drawing.Size(91, 13);
            _2Label.TabIndex = 60;
            _2Label.Text = "Objective Detail ";
            // 
            // _2PictureBox
            // 
            _2PictureBox.BackColor = System.Drawing.SystemColors.Control;
            _2PictureBox.Image = Belnotro.Properties.Resources.step_02;
            _2PictureBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            _2PictureBox.Location = new System.Drawing.Point(6, 4);
            _2PictureBox.Name = "_2PictureBox";
            _2PictureBox.Size = new System.Drawing.Size(16, 16);
            _2PictureBox.TabIndex = 59;
            _2PictureBox.TabStop = false;
            // 
            // label3
            // 
            label3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            label3.Location = new System.Drawing.Point(3, 67);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(72, 15);
            label3.TabIndex = 44;
            label3.Text = "Description:";
            label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _topLabel
            // 
            _topLabel.BackColor = Belnotro.Properties.Settings.Default.InstructionBackColor;
            _topLabel.Dock = System.Windows.Forms.DockStyle.Top;
            _topLabel.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            _topLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            _topLabel.Location = new System.Drawing.Point(0, 0);
            _topLabel.Margin = new System.Windows.Forms.Padding(0);
            _topLabel.Name = "_topLabel";
            _topLabel.Padding = new System.Windows.Forms.Padding(5);
            _topLabel.Size = new System.Drawing.Size(696, 40);
            _topLabel.TabIndex = 91;
            _topLabel.Text = "Add new e-Learning Objectives. Edit Objective name and description. Associate Pages with each Objective and apply weights to Pages. Manage Objective options.";
            // 
            // _deleteObjectiveButton
            // 
            _deleteObjectiveButton.AutoSize = true;
            _deleteObjectiveButton.BackgroundImageLayout = ImageLayout.Center;
            _deleteObjectiveButton.Disabled = null;
            _deleteObjectiveButton.Down = null;
            _deleteObjectiveButton.ImeMode = ImeMode.NoControl;
            _deleteObjectiveButton.Location = new Point(94, 184);
            _deleteObjectiveButton.Name = "_deleteObjectiveButton";
            _deleteObjectiveButton.Off = null;
            _deleteObjectiveButton.Over = null;
            _deleteObjectiveButton.Size = new Size(98, 24);
            _deleteObjectiveButton.TabIndex = 3;
            _deleteObjectiveButton.Text = "Delete Selected";
            _deleteObjectiveButton.Click += _deleteObjectiveButton_Click;
            // 
            // _objectivesListBox
            // 
            _objectivesListBox.BorderStyle = BorderStyle.FixedSingle;
            _objectivesListBox.CheckOnClick = true;
            _objectivesListBox.Location = new Point(8, 85);
            _objectivesListBox.Name = "_objectivesListBox";
            _objectivesListBox.Size = new Size(302, 87);
            _objectivesListBox.TabIndex = 1;
            _objectivesListBox.SelectedIndexChanged += _objectivesListBox_SelectedIndexChanged;
            _objectivesListBox.ItemCheck += _objectivesListBox_ItemCheck;
            // 
            // _addObjectiveButton
            // 
            _addObjectiveButton.AutoSize = true;
            _addObjectiveButton.BackgroundImageLayout = ImageLayout.Center;
            _addObjectiveButton.Disabled = null;
            _addObjectiveButton.Down = null;
            _addObjectiveButton.ImeMode = ImeMode.NoControl;
            _addObjectiveButton.Location = new Point(8, 184);
            _addObjectiveButton.Name = "_addObjectiveButton";
            _addObjectiveButton.Off = null;
            _addObjectiveButton.Over = null;
            _addObjectiveButton.Size = new Size(75, 24);
            _addObjectiveButton.TabIndex = 2;
            _addObjectiveButton.Text = "Add New";
            _addObjectiveButton.Click += _addObjectiveButton_Click;
            // 
            // _1PictureBox
            // 
            _1PictureBox.BackColor = System.Drawing.SystemColors.Control;
            _1PictureBox.Image = Belnotro.Properties.Resources.step_01;
            _1PictureBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            _1PictureBox.Location = new System.Drawing.Point(8, 53);
            _1PictureBox.Name = "_1PictureBox";
            _1PictureBox.Size = new System.Drawing.Size(16, 16);
            _1PictureBox.TabIndex = 86;
            _1PictureBox.TabStop = false;
            // 
            // _1Help
            // 
            _1Help.AutoSize = true;
            _1Help.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            _1Help.Location = new System.Drawing.Point(156, 54);
            _1Help.Name = "_1Help";
            _1Help.Size = new System.Drawing.Size(36, 13);
            _1Help.TabIndex = 0;
            _1Help.TabStop = true;
            _1Help.Text = "(help)";
            _1Help.Visible = false;
            // 
            // _1Label
            // 
            _1Label.AutoSize = true;
            _1Label.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            _1Label.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            _1Label.Location = new System.Drawing.Point(30, 54);
            _1Label.Name = "_1Label";
            _1Label.Size = new System.Drawing.Size(120, 13);
            _1Label.TabIndex = 87;
            _1Label.Text = "Course Objectives List";
            // 
            // _2Panel
            // 
            _2Panel.Controls.Add(_descriptionTextBox);
            _2Panel.Controls.Add(_nameTextBox);
            _2Panel.Controls.Add(_2Help);
            _2Panel.Controls.Add(_2Label);
            _2Panel.Controls.Add(_2PictureBox);
            _2Panel.Controls.Add(label3);
            _2Panel.Controls.Add(label2);
            _2Panel.Location = new System.Drawing.Point(364, 49);
            _2Panel.Name = "_2Panel";
            _2Panel.Size = new System.Drawing.Size(326, 148);
            _2Panel.TabIndex = 4;
            // 
            // label2
            // 
            label2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            label2.Location = new System.Drawing.Point(3, 37);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(72, 15);
            label2.TabIndex = 42;
            label2.Text = "Name:";
            label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _cancelButton
            // 
            _cancelButton.BackgroundImageLayout = ImageLayout.Center;
            _cancelButton.Disabled = null;
            _cancelButton.Down = null;
            _cancelButton.ImeMode = ImeMode.NoControl;
            _cancelButton.Location = new Point(623, 7);
            _cancelButton.Name = "_cancelButton";
            _cancelButton.Off = null;
            _cancelButton.Over = null;
            _cancelButton.Size = new Size(62, 23);
            _cancelButton.TabIndex = 85;
            _cancelButton.Text = "Cancel";
            _cancelButton.UseVisualStyleBackColor = true;
            _cancelButton.Click += _cancelButton_Click;
            // 
            // _applyButton
            // 
            _applyButton.BackgroundImageLayout = ImageLayout.Center;
            _applyButton.Disabled = null;
            _applyButton.Down = null;
            _applyButton.ImeMode = ImeMode.NoControl;
            _applyButton.Location = new Point(555, 7);
            _applyButton.Name = "_applyButton";
            _applyButton.Off = null;
            _applyButton.Over = null;
            _applyButton.Size = new Size(62, 23);
            _applyButton.TabIndex = 84;
            _applyButton.Text = "Apply";
            _applyButton.UseVisualStyleBackColor = true;
            _applyButton.Click += _applyButton_Click;
            // 
            // fbSeparator3
            // 
            fbSeparator3.Color = System.Drawing.SystemColors.ControlDark;
            fbSeparator3.Location = new System.Drawing.Point(8, 429);
            fbSeparator3.Margin = new System.Windows.Forms.Padding(0);
            fbSeparator3.MinimumSize = new System.Drawing.Size(2, 2);
            fbSeparator3.Name = "fbSeparator3";
            fbSeparator3.Offset = 0;
            fbSeparator3.Orientation = System.Windows.Forms.Orientation.Horizontal;
            fbSeparator3.Size = new System.Drawing.Size(677, 13);
            fbSeparator3.TabIndex = 90;
            fbSeparator3.TabStop = false;
            // 
            // fbSeparator2
            // 
            fbSeparator2.Color = System.Drawing.SystemColors.ControlDark;
            fbSeparator2.Location = new System.Drawing.Point(8, 215);
            fbSeparator2.Margin = new System.Windows.Forms.Padding(0);
            fbSeparator2.MinimumSize = new System.Drawing.Size(2, 2);
            fbSeparator2.Name = "fbSeparator2";
            fbSeparator2.Offset = 0;
            fbSeparator2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            fbSeparator2.Size = new System.Drawing.Size(677, 13);
            fbSeparator2.TabIndex = 89;
            fbSeparator2.TabStop = false;
            // 
            // fbSeparator1
            // 
            fbSeparator1.Color = System.Drawing.SystemColors.ControlDark;
            fbSeparator1.Location = new System.Drawing.Point(333, 53);
            fbSeparator1.Margin = new System.Windows.Forms.Padding(0);
            fbSeparator1.MinimumSize = new System.Drawing.Size(2, 2);
            fbSeparator1.Name = "fbSeparator1";
            fbSeparator1.Offset = 0;
            fbSeparator1.Orientation = System.Windows.Forms.Orientation.Vertical;
            fbSeparator1.Size = new System.Drawing.Size(22, 144);
            fbSeparator1.TabIndex = 88;
            // 
            // _toolTip
            // 
            _toolTip.AutoPopDelay = 5000;
            _toolTip.InitialDelay = 500;
            _toolTip.ReshowDelay = 100;
            // 
            // _timer
            // 
            _timer.Interval = 500;
            _timer.Tick += _timer_Tick;
            // 
            // flowLayoutPanel1
            // 
            flowLayoutPanel1.BackColor = Color.Transparent;
            flowLayoutPanel1.Controls.Add(_cancelButton);
            flowLayoutPanel1.Controls.Add(_applyButton);
            flowLayoutPanel1.Controls.Add(_okButton);
            flowLayoutPanel1.Dock = DockStyle.Bottom;
            flowLayoutPanel1.FlowDirection = FlowDirection.RightToLeft;
            flowLayoutPanel1.Location = new Point(0, 453);
            flowLayoutPanel1.Name = "flowLayoutPanel1";
            flowLayoutPanel1.Padding = new Padding(8, 4, 0, 0);
            flowLayoutPanel1.Size = new Size(696, 35);
            flowLayoutPanel1.TabIndex = 97;
            // 
            // ObjectivesForm
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(696, 488);
            Controls.Add(flowLayoutPanel1);
            Controls.Add(_4Panel);
            Controls.Add(_3Panel);
            Controls.Add(_noObjectiveLabel);
            Controls.Add(_topLabel);
            Controls.Add(_deleteObjectiveButton);
            Controls.Add(_objectivesListBox);
            Controls.Add(_addObjectiveButton);
            Controls.Add(_1PictureBox);
            Controls.Add(_1Help);
            Controls.Add(_1Label);
            Controls.Add(_2Panel);
            Controls.Add(fbSeparator3);
            Controls.Add(fbSeparator2);
            Controls.Add(fbSeparator1);
            DataBindings.Add(new System.Windows.Forms.Binding("Font", Belnotro.Properties.Settings.Default, "SystemFont", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            Font = Belnotro.Properties.Settings.Default.SystemFont;
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            Name = "ObjectivesForm";
            Text = "e-Learning Objectives";
            _4Panel.ResumeLayout(false);
            _4Panel.PerformLayout();
            trackGroupBox.ResumeLayout(false);
            trackGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)_4PictureBox).EndInit();
            ((System.ComponentModel.ISupportInitialize)_minScoreNumericUpDown).EndInit();
            ((System.ComponentModel.ISupportInitialize)_maxScoreNumericUpDown).EndInit();
            _3Panel.ResumeLayout(false);
            _3Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)_thumbnail).EndInit();
            _mlPanel.ResumeLayout(false);
            _mlPanel.PerformLayout();
            _pagesPanel.ResumeLayout(false);
            _pagesPanel.PerformLayout();
            _pagesTopPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)_3PictureBox).EndInit();
            ((System.ComponentModel.ISupportInitialize)_2PictureBox).EndInit();
            ((System.ComponentModel.ISupportInitialize)_1PictureBox).EndInit();
            _2Panel.ResumeLayout(false);
            _2Panel.PerformLayout();
            flowLayoutPanel1.ResumeLayout(false);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private Panel _4Panel;
        private CheckBox _statusCheckBox;
        /// <summary>
        /// Both tracking checkboxes are hidden and act only as stores mirrored from the radio
        /// buttons.
        /// </summary>
        private CheckBox _scoreCheckBox;
        private LinkLabel _4Help;
        private Label _4Label;
        private PictureBox _4PictureBox;
        /// <summary>
        /// Range 0–99, so any value converts to a byte.
        /// </summary>
        private FBNumericUpDown _minScoreNumericUpDown;
        private FBNumericUpDown _maxScoreNumericUpDown;
        private Label label4;
        private Label label1;
        private Panel _3Panel;
        private FBButton _deletePageButton;
        private FBButton _addPageButton;
        private LinkLabel _3Help;
        private Label _3Label;
        private PictureBox _3PictureBox;
        private Panel _mlPanel;
        private TableLayoutPanel _pagesTopPanel;
        private Label _pageWeightLabel;
        private Label _thumbnailsLabel;
        private Label _noPageLabel;
        private Label _noObjectiveLabel;
        private FBButton _okButton;
        private LinkLabel _2Help;
        private Label _2Label;
        private PictureBox _2PictureBox;
        private Label _topLabel;
        private FBButton _deleteObjectiveButton;
        private PictureBox _1PictureBox;
        /// <summary>
        /// Items are ObjectiveFacade instances; CheckOnClick lets one click both select and check
        /// an item.
        /// </summary>
        private FBCheckedListBox _objectivesListBox;
        private LinkLabel _1Help;
        private FBButton _addObjectiveButton;
        private Label _1Label;
        private Panel _2Panel;
        private FBButton _cancelButton;
        private FBButton _applyButton;
        private FBSeparator fbSeparator3;
        private FBSeparator fbSeparator2;
        private Label label2;
        private FBSeparator fbSeparator1;
        private Label _digitsLabel;
        private PictureBox _thumbnail;
        private FBTextBox _descriptionTextBox;
        private FBTextBox _nameTextBox;
        private Label label3;
        private Panel _pagesPanel;
        /// <summary>
        /// Two columns (a stretching page-name column and a 116 px weight column), filled row by
        /// row by AddObjectiveMeasureLink.
        /// </summary>
        private TableLayoutPanel _pagesTLPanel;
        private ToolTip _toolTip;
        /// <summary>
        /// 500 ms one-shot delay between leaving a page name and hiding its thumbnail.
        /// </summary>
        private Timer _timer;
        private FlowLayoutPanel flowLayoutPanel1;
        private GroupBox trackGroupBox;
        private FBRadioButton trackPFonlyfbRadioButton;
        private FBRadioButton trackScoreOnlyfbRadioButton;
        /// <summary>
        /// Together with the other two radio buttons, this sets the score and status attribute
        /// links of the selected objective.
        /// </summary>
        private FBRadioButton trackScoreAndPFfbRadioButton;
        #endregion
    }
}
