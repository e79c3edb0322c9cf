/*
 * Fills the preferences controls from UserPreferencesManager when the form is built and loaded,
 * and writes them back through ApplyChanges, which only the OK and Apply handlers call.
 * ApplyChanges also pushes the grid, theme and timeline values into Manager's live page editor,
 * redraws, saves, logs an "EditOptions" user operation and raises ToolBarVisibilityChanged. Some
 * controls act at once instead of waiting for OK or Apply: the recent-story-list checkbox and its
 * count spinner write CourseListSize straight to UserPreferencesManager, and the two load-default
 * buttons run their checks and refreshes when clicked. The checkbox and spinner handlers detach
 * each other while they update, so neither change bounces back into the other.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Belnotro.AppCloud;
using static Belnotro.DesignCenter.View.DesignControl;
using Belnotro.Main.View.NodeEdgeSetView.Graph;
using Belnotro.ModelComponentDB.Data;
using Belnotro.Main.Management.Domain;
using Belnotro.Main.Service.Domain;
using Belnotro.Utils;
using Belnotro.Domain.Management;
using Belnotro.UIComponents.View;
using Belnotro.UIComponents.View.CustomControls;
using Belnotro.SessionTracking;

namespace Belnotro.Main.View.UserView
{
    public partial class UserPreferencesForm : FBForm
    {
        #region events

        /// <summary>
        /// Raised only when the count spinner moves to a nonzero value, after the new size is
        /// already stored in CourseListSize.
        /// </summary>
        public event EventHandler UpDownCourseListSizeChanged;
        /// <summary>
        /// Raised at the end of every ApplyChanges call, whether or not the toolbar checkbox
        /// actually changed.
        /// </summary>
        public event EventHandler ToolBarVisibilityChanged;

        #endregion

        #region UI Methods

        /// <summary>
        /// Disposes the designer's component container before the base form releases its own
        /// resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region ctor

        /// <summary>
        /// InitializeComponent must run first because it creates the controls and wires their
        /// change handlers; the assignments below can therefore trigger those handlers while the
        /// form is still being built.
        /// </summary>
        public UserPreferencesForm()
        {
            InitializeComponent();
            #region General tab

            // initializes recently used story list checkbox
            storyShowRecentlyUsedStoryListCheckBox.Checked = UserPreferencesManager.CourseListSize > 0;
            // initializes max courses list
            storyDisplayCountListSizeNumericUpDown.Text = UserPreferencesManager.CourseListSize > 0
                    ? UserPreferencesManager.CourseListSize.ToString() : string.Empty;
            // initializes auto open course checkbox
            storyAutoOpenCourseCheckBox.Checked = UserPreferencesManager.AutoOpenCourse;
            // initiailize default publish folder
            defaultPublishPathTextBox.Text = UserPreferencesManager.PublishPath;

            #endregion
            #region View tab

            #region story map

            // initializes story map options
            storyMapRenderQuality.Value = UserPreferencesManager.StoryMapRenderQuality;

            #endregion
            #region load tab

            // initializes load model check box
            loadDefaultModelsOnStartupCheckBox.Checked = UserPreferencesManager.LoadDefaultModelsOnStartUp;
            // initializes load component check box
            loadDefaultComponentsOnStartUpCheckBox.Checked = UserPreferencesManager.LoadDefaultComponentsOnStartUp;

            #endregion
            #region help loading

            // Both radio buttons are set from the same stored value; if it is neither
            // OnlineThenLocal nor LocalOnly, both stay unchecked and ApplyChanges later leaves
            // HelpLoadContext unchanged.
            helpOnlineThenLocalRadioButton.Checked = UserPreferencesManager.HelpLoadContext
                                                     == HelpLoadContext.OnlineThenLocal;

            helpLocalOnlyRadioButton.Checked = UserPreferencesManager.HelpLoadContext
                                               == HelpLoadContext.LocalOnly;

            #endregion
            #region page editor

            // Grid settings come from the shared DisplaySettings; the stored spacing has to fit
            // the designer's spinner range of 1 to 10000.
            pageEditorGridColorPicker.Color = UserPreferencesManager.DisplaySettings.GridColor;
            pageEditorGridSpacingNumericUpDown.Value = UserPreferencesManager.DisplaySettings.GridSpacing;
            pageEditorShowGridCheckBox.Checked = UserPreferencesManager.DisplaySettings.ShowGrid;
            pageEditorShowThemeCheckBox.Checked = UserPreferencesManager.DisplaySettings.ShowThemes;
            pageEditorShowTimelineCheckBox.Checked = UserPreferencesManager.DisplaySettings.ShowTimeline;

            #endregion
            // Story map label options are read here but stored by ApplyChanges alongside the page
            // editor settings.
            storyMapEstimatedTimeCheckBox.Checked = UserPreferencesManager.DisplaySettings.DisplayEstimatedTime;
            storyMapLinksCheckBox.Checked = UserPreferencesManager.DisplaySettings.DisplayLinks;
            storyMapModelNameCheckBox.Checked = UserPreferencesManager.DisplaySettings.DisplayModelName;
            storyMapPageIdCheckBox.Checked = UserPreferencesManager.DisplaySettings.DisplayPageId;
            storyMapPageNameCheckBox.Checked = UserPreferencesManager.DisplaySettings.DisplayPageName;
            storyMapTransfersCheckBox.Checked = UserPreferencesManager.DisplaySettings.DisplayTransfers;
            // Sets the checkbox that ApplyChanges later writes back to ShowToolBar before raising
            // ToolBarVisibilityChanged.
            showToolBarCheckBox.Checked = UserPreferencesManager.DisplaySettings.ShowToolBar;

            #endregion
            #region Account tab
            #endregion
            #region Auto Update tab
            // Auto-update settings have their own tab page, which is never added to tabControl, so
            // these values are loaded and saved without being shown.
            autoUpdateCheckatStartup.Checked = UserPreferencesManager.AutoUpdateCheckOnStartUp;
            // The constructor sets the range to 0 through 10 again before assigning the stored
            // frequency, so that value has to fall inside it.
            autoUpdateFrequencyInDays.Maximum = 10;
            autoUpdateFrequencyInDays.Minimum = 0;
            autoUpdateFrequencyInDays.Value = UserPreferencesManager.AutoUpdateFrequencyInDays;
            // The last check date is only displayed, as DateTime text, and is never written back.
            autoUpdateDateLastCheckedDisplay.Text = UserPreferencesManager.AutoUpdateLastDateChecked.ToString();
            #endregion
            #region preview tab
            // initialize preview radio buttons
            if (UserPreferencesManager.DefaultPreviewFormat == PreviewFormat.FullScreen)
            {
                // Checking this button runs fullScreenRadioButton_CheckedChanged, which disables
                // the size spinners because the web browser option is not checked.
                fullScreenRadioButton.Checked = true;
            }
            else
            {
                // Every format other than FullScreen falls back to the web browser option, and the
                // size spinners stay enabled.
                webBrowserRadioButton.Checked = true;
            }

            // WebBrowser Size
            widthNumericUpDown.Value = UserPreferencesManager.WebBrowserSize.Width;
            // Width must fit 300 to 1024 and height 300 to 2000, the designer's spinner ranges.
            heightNumericUpDown.Value = UserPreferencesManager.WebBrowserSize.Height;

            // Default Model Drop Down
            List<ModelLightDTO> modelList = ModelLightDTO.GetList();
            // Counts the combo items ahead of the stored model; with no match it ends equal to
            // Items.Count and nothing is selected.
            int index = 0;
            foreach (ModelLightDTO model in modelList)
            {
                defaultSelectedModelIdComboBox.Items.Add(model);
            }

            // Walks the combo's Items rather than modelList because the combo is Sorted, so
            // positions can differ from the list order. Example: if the stored id is the second
            // item after sorting, the loop breaks with index 1.
            foreach (ModelLightDTO model in defaultSelectedModelIdComboBox.Items)
            {
                if (model.Id == UserPreferencesManager.DefaultSelectedModelId)
                {
                    break;
                }

                index++;
            }
            // Leaves the combo unselected when the stored id is missing; ApplyChanges then keeps
            // the old DefaultSelectedModelId.
            if (index < defaultSelectedModelIdComboBox.Items.Count)
            {
                defaultSelectedModelIdComboBox.SelectedIndex = index;
            }

            //Default Copy/Paste Offset
            copyPasteOffsetNumericUpDown.Value = UserPreferencesManager.DefaultCopyPasteOffset;

            #endregion
            #region csPublish tab
            #endregion
            #region History tab
            #endregion
        }

        #endregion
        #region BaseForm overrides

        /// <summary>
        /// Initialize the group combobox.
        /// </summary>
        /// <param name="e">
        /// </param>
        protected override void OnLoad(EventArgs e)
        {
            // Groups are loaded here, after the base load, rather than in the constructor; the
            // list is rebuilt each time OnLoad runs.
            base.OnLoad(e);

            // initialize the group combobox
            Group[] groups = GroupService.Groups.ToArray();
            groupComboBox.Items.Clear();
            // The "All" entry is a plain string, not a Group, so ApplyChanges reads it as no group
            // and stores Guid.Empty.
            groupComboBox.Items.Add("All");
            groupComboBox.Items.AddRange(groups);
            foreach (Group g in groups)
            {
                // ClientGuid is compared by Equals, so a group whose ClientGuid is null never
                // matches.
                if (UserPreferencesManager.DefaultGroupId.Equals(g.ClientGuid))
                {
                    groupComboBox.SelectedItem = g;
                    break;
                }
            }
            // When no group matches the stored id, the item at index 0 is selected instead.
            if (groupComboBox.SelectedItem == null)
            {
                groupComboBox.SelectedIndex = 0;
            }
        }

        #endregion
        #region component ui events

        private void checkBoxRecentlyUsedCourseList_CheckedChanged(object sender, EventArgs e)
        {
            var check = storyShowRecentlyUsedStoryListCheckBox.Checked;
            // Detaches the spinner handler so that writing Value or Text below does not call back
            // into numericUpDownCourseListSize_ValueChanged and re-check this box.
            storyDisplayCountListSizeNumericUpDown.ValueChanged -= numericUpDownCourseListSize_ValueChanged;
            if (!check)
            {
                // Unchecking stores 0 in the preferences right away, without waiting for OK or
                // Apply, and blanks the spinner text.
                UserPreferencesManager.CourseListSize = 0;
                storyDisplayCountListSizeNumericUpDown.Text = string.Empty;
            }
            else
            {
                // Re-checking after a size of 0 restores 4, which matches the designer's initial
                // spinner value; a size that is already nonzero is kept.
                if (UserPreferencesManager.CourseListSize == 0)
                {
                    UserPreferencesManager.CourseListSize = 4;
                }

                storyDisplayCountListSizeNumericUpDown.Value = UserPreferencesManager.CourseListSize;
                // Text is set explicitly because it was blanked when the box was unchecked, and
                // assigning an unchanged Value does not redraw it.
                storyDisplayCountListSizeNumericUpDown.Text = storyDisplayCountListSizeNumericUpDown.Value + string.Empty;
            }
            storyDisplayCountListSizeNumericUpDown.ValueChanged += numericUpDownCourseListSize_ValueChanged;
        }

        private void numericUpDownCourseListSize_ValueChanged(object sender, EventArgs e)
        {
            // Example: moving the spinner to 6 checks the box silently, stores 6 and raises
            // UpDownCourseListSizeChanged; moving it to 0 unchecks the box instead.
            var size = Convert.ToInt32(storyDisplayCountListSizeNumericUpDown.Value);
            if (size == 0)
            {
                // Here size is 0, so this unchecks the box; its handler is still attached and sets
                // CourseListSize to 0 and blanks the text, and no event is raised.
                storyShowRecentlyUsedStoryListCheckBox.Checked = size > 0;
            }
            else
            {
                // The checkbox handler is detached while the box is checked so that it does not
                // overwrite the size the user just chose.
                storyShowRecentlyUsedStoryListCheckBox.CheckedChanged -= checkBoxRecentlyUsedCourseList_CheckedChanged;
                storyShowRecentlyUsedStoryListCheckBox.Checked = true;
                storyShowRecentlyUsedStoryListCheckBox.CheckedChanged += checkBoxRecentlyUsedCourseList_CheckedChanged;
                UserPreferencesManager.CourseListSize = size;
                if (UpDownCourseListSizeChanged != null)
                {
                    UpDownCourseListSizeChanged(this, new EventArgs());
                }
            }
        }

        private void publishFolderBrowseButton_Click(object sender, EventArgs e)
        {
            using (var folderBrowserDialog = new FolderBrowserDialog())
            {
                folderBrowserDialog.ShowNewFolderButton = true;
                var folder = defaultPublishPathTextBox.Text;
                // An empty path box starts the dialog at DomainConstants.DefaultStoryLocation.
                if (string.IsNullOrEmpty(folder))
                {
                    folder = DomainConstants.DefaultStoryLocation;
                }
                folderBrowserDialog.SelectedPath = folder;
                if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                {
                    folder = folderBrowserDialog.SelectedPath;
                    // Only an OK result with a string that StringUtils.isValidString accepts
                    // replaces the text; it is saved to PublishPath only by ApplyChanges.
                    if (StringUtils.isValidString(folder))
                    {
                        defaultPublishPathTextBox.Text = folder;
                    }
                }
            }
        }

        private void storyMapRenderQuality_ValueChanged(object sender, EventArgs e)
        {
            // The trackbar runs from 0 to 5; levels 0 to 2 set how much the map updates live, and
            // 3 to 5 describe the same steps with the high-quality renderer. Any other value
            // leaves the label unchanged.
            switch (storyMapRenderQuality.Value)
            {
                case 0:
                    labelRenderDescription.Text = "The story map does not update in real time";
                    break;
                case 1:
                    labelRenderDescription.Text = "The story map updates for non-text changes";
                    break;
                case 2:
                    labelRenderDescription.Text = "The story map updates for all changes";
                    break;
                case 3:
                    labelRenderDescription.Text = "Story map is rendered in high quality for non-realtime updates";
                    break;
                case 4:
                    labelRenderDescription.Text = "High quality rendered is used for non-text changes";
                    break;
                case 5:
                    labelRenderDescription.Text = "High quality renderer is used for all changes";
                    break;
            }
        }

        #endregion
        #region load tab ui events

        /// <summary>
        /// force load the default models
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LoadDefaultModelsButton_Click(object sender, EventArgs e)
        {
            // Check models again
            ApplicationManagerBase.Current.ModelManager.DefaultModelsCheck();

            // Runs when the button is clicked, independent of OK or Apply, straight after the
            // default models check.
            ModelService.RefreshModels(Guid.Empty, true);
        }

        /// <summary>
        /// force load the default components
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LoadDefaultComponentsButton_Click(object sender, EventArgs e)
        {
            // Check components again
            ApplicationManagerBase.Current.ComponentManager.DefaultComponentsCheck();

            // Refresh DesignCenter
            Manager.RefreshContent();
        }

        #endregion
        #region event handlers

        /// <summary>
        /// applies all changes to the user preferences settings
        /// this applies for the Apply button and OK button when the form is validated.
        /// </summary>
        private void ApplyChanges()
        {
            #region story map

            // Story map and page editor values go into DisplaySettings first; they are persisted
            // by the Save call at the end.
            UserPreferencesManager.DisplaySettings.DisplayLinks = storyMapLinksCheckBox.Checked;
            UserPreferencesManager.DisplaySettings.DisplayTransfers = storyMapTransfersCheckBox.Checked;
            UserPreferencesManager.DisplaySettings.DisplayModelName = storyMapModelNameCheckBox.Checked;
            UserPreferencesManager.DisplaySettings.DisplayPageName = storyMapPageNameCheckBox.Checked;
            UserPreferencesManager.DisplaySettings.DisplayPageId = storyMapPageIdCheckBox.Checked;
            UserPreferencesManager.DisplaySettings.DisplayEstimatedTime = storyMapEstimatedTimeCheckBox.Checked;
            UserPreferencesManager.DisplaySettings.ShowThemes = pageEditorShowThemeCheckBox.Checked;
            UserPreferencesManager.DisplaySettings.ShowTimeline = pageEditorShowTimelineCheckBox.Checked;
            UserPreferencesManager.DisplaySettings.ShowGrid = pageEditorShowGridCheckBox.Checked;
            UserPreferencesManager.DisplaySettings.GridColor = pageEditorGridColorPicker.Color;
            UserPreferencesManager.DisplaySettings.GridSpacing = (int)pageEditorGridSpacingNumericUpDown.Value;

            #endregion

            UserPreferencesManager.PublishPath = defaultPublishPathTextBox.Text;
            UserPreferencesManager.AutoOpenCourse = storyAutoOpenCourseCheckBox.Checked;
            UserPreferencesManager.StoryMapRenderQuality = storyMapRenderQuality.Value;
            UserPreferencesManager.LoadDefaultModelsOnStartUp = loadDefaultModelsOnStartupCheckBox.Checked;
            UserPreferencesManager.LoadDefaultComponentsOnStartUp = loadDefaultComponentsOnStartUpCheckBox.Checked;
            // Any state in which the full-screen button is unchecked is stored as WebBrowser.
            UserPreferencesManager.DefaultPreviewFormat = fullScreenRadioButton.Checked
                                                              ? PreviewFormat.FullScreen
                                                              : PreviewFormat.WebBrowser;
            // Spinner decimals are converted to int; the designer ranges keep them within 300 to
            // 1024 wide and 300 to 2000 high.
            UserPreferencesManager.WebBrowserSize = new Size(Convert.ToInt32(widthNumericUpDown.Value), Convert.ToInt32(heightNumericUpDown.Value));

            // With no model selected, for example when no models are listed, the stored default
            // model id is left unchanged.
            if (defaultSelectedModelIdComboBox.SelectedItem != null)
            {
                UserPreferencesManager.DefaultSelectedModelId
                        = ((ModelLightDTO)defaultSelectedModelIdComboBox.SelectedItem).Id;
            }

            UserPreferencesManager.DefaultCopyPasteOffset = (int)copyPasteOffsetNumericUpDown.Value;

            // Need to check which is checked since there's no way add control to the group box yet.
            if (helpOnlineThenLocalRadioButton.Checked)
            {
                UserPreferencesManager.HelpLoadContext = HelpLoadContext.OnlineThenLocal;
            }
            else if (helpLocalOnlyRadioButton.Checked)
            {
                // When neither help button is checked, the stored HelpLoadContext is left as it
                // was.
                UserPreferencesManager.HelpLoadContext = HelpLoadContext.LocalOnly;
            }

            // Applies the same checkbox and grid values to the live Manager page editor so they
            // take effect without reopening it.
            Manager.TimelineVisible = pageEditorShowTimelineCheckBox.Checked;
            Manager.PageEditor.ShowGrid = pageEditorShowGridCheckBox.Checked;
            Manager.PageEditor.ShowTheme = pageEditorShowThemeCheckBox.Checked;
            Manager.PageEditor.GridColor = pageEditorGridColorPicker.Color;
            Manager.PageEditor.GridSpacing = (int)pageEditorGridSpacingNumericUpDown.Value;
            UserPreferencesManager.DisplaySettings.ShowToolBar = showToolBarCheckBox.Checked;
            UserPreferencesManager.AutoUpdateFrequencyInDays = (int)autoUpdateFrequencyInDays.Value;
            UserPreferencesManager.AutoUpdateCheckOnStartUp = autoUpdateCheckatStartup.Checked;
            // The "All" string and any group without a ClientGuid both fall through to Guid.Empty.
            var group = groupComboBox.SelectedItem as Group;
            if (group != null && group.ClientGuid != null)
            {
                UserPreferencesManager.DefaultGroupId = group.ClientGuid.Value;
            }
            else
            {
                UserPreferencesManager.DefaultGroupId = Guid.Empty;
            }
            // The redraw comes before Save and the user-operation log, so the map reflects the new
            // display settings before they are written out.
            PathManagerApplication.Draw(DrawReason.LifeState);
            UserPreferencesManager.Save();
            SessionOperationService.Instance.PerformUserOp("EditOptions", string.Empty);

            // If ToolBarVisibilityChanged is subscribed to, fire it
            if (ToolBarVisibilityChanged != null)
            {
                // Raised last, after the preferences have been saved, so subscribers read the
                // stored ShowToolBar value.
                ToolBarVisibilityChanged(this, System.EventArgs.Empty);
            }
        }

        #endregion
        #region FBForm overrides
        private void okButton_Click(object sender, EventArgs e)
        {
            // The OK button also carries DialogResult.OK, so the form closes after the changes are
            // applied.
            ApplyChanges();
        }

        private void applyButton_Click(object sender, EventArgs e)
        {
            // Applies the same changes as OK but leaves the form open.
            ApplyChanges();
        }

        #endregion
        private void fullScreenRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // Runs whenever the full-screen choice changes either way; the size spinners are
            // enabled only while the web browser preview is chosen.
            widthNumericUpDown.Enabled = heightNumericUpDown.Enabled = webBrowserRadioButton.Checked;
        }
    }
}
