/*
 * Reacts to events on the main form: it follows story switches, builds the button-bar context
 * menus and drives the form's startup and shutdown. When a story is replaced, handlers move from
 * the old story's node collection to the new one, and node changes then trigger redraws and
 * control updates. All menu buttons come from one factory that routes their clicks to
 * buttonBar_Click. The preview-format choice lives in two pairs of menu items, which are kept in
 * agreement with each other and with UserPreferencesManager. Startup (OnShown) picks or creates a
 * story, then two timers run a fade-in and a timed popup-hint tour. Closing (OnClosing) offers to
 * save, releases resources and stores the window layout.
 */
using System;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using System.Threading;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Configuration;
using System.Windows.Forms;
using System.Windows.Documents;
using System.Windows.Media;

using Belnotro.UIComponents.View.CustomControls;
using System.ServiceModel;
using Belnotro.ServiceModel;
using Belnotro.Main.Service.Domain;
using Belnotro.Main.Service.Application;
using Belnotro.Main.Management.Domain;
using Belnotro.Main.Management;
using Belnotro.FontLibrary;
using Belnotro.Utils;
using Belnotro.Main.Service;
using Belnotro.Main.Event;
using Belnotro.Main.View.NodeEdgeSetView.Graph;
using Belnotro.DesignCenter.PageEditor;
using Belnotro.DesignCenter.View;
using Belnotro.Main.View.ProjectView;
using Belnotro.ThemeEditor;
using Belnotro.Utils.UI;
using Belnotro.WpfControls;
using HelpProvider = System.Windows.Forms.HelpProvider;
using HelpNavigator = System.Windows.Forms.HelpNavigator;
using DataFormats = System.Windows.DataFormats;
using Application = System.Windows.Application;
using MessageBox = System.Windows.Forms.MessageBox;
using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;
using MessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
using DialogResult = System.Windows.Forms.DialogResult;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;
using Image = System.Drawing.Image;
using Belnotro.UIComponents;
using Belnotro.Domain.Interfaces;
using Belnotro.Utils.Win32;

namespace Belnotro.Main.View
{
    public partial class PathManagerApplication : Form, IEventListener
    {
        #region Event Handlers

        /// <summary>
        /// Runs before the current story is replaced. It detaches this form from the outgoing
        /// story's node collection so that the old story stops driving redraws;
        /// StoryFileManager_StoryChanged attaches to the incoming one, so each story has one
        /// subscription at a time.
        /// </summary>
        private void StoryFileManager_StoryChanging(object sender, EventArgs e)
        {
            // CurrentStory is null before the first story is loaded, so there is nothing to
            // detach.
            if (StoryFileManager.CurrentStory != null)
            {
                // The new delegate compares equal to the one added in StoryChanged (same target
                // and method), so this removes that earlier subscription.
                StoryFileManager.CurrentStory.Nodes.CollectionChanged -= new System.Collections.Specialized.NotifyCollectionChangedEventHandler(Nodes_CollectionChanged);
                StoryFileManager.CurrentStory.Nodes.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(Nodes_PropertyChanged);
            }
        }

        /// <summary>
        /// Runs after the switch: the title is refreshed first, then the form subscribes to the new
        /// story's nodes. Without this the title would keep the old file name and node edits would
        /// not redraw.
        /// </summary>
        private void StoryFileManager_StoryChanged(object sender, EventArgs e)
        {
            SetAppTitle();

            if (StoryFileManager.CurrentStory != null)
            {
                StoryFileManager.CurrentStory.Nodes.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(Nodes_CollectionChanged);
                StoryFileManager.CurrentStory.Nodes.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(Nodes_PropertyChanged);
            }
        }
        
        /// <summary>
        /// Adding or removing nodes can change which commands apply, so controls are re-evaluated
        /// before a full redraw.
        /// </summary>
        void Nodes_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            EnableControls();
            Draw(DrawReason.Other);
        }
        
        /// <summary>
        /// A property change on an existing node only needs a redraw tagged GraphNodeChanged;
        /// control enabling is not re-run here.
        /// </summary>
        void Nodes_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {            
            Draw(DrawReason.GraphNodeChanged);
        }

        private void EditManager_EditingItemChanged(object sender, EventArgs e)
        {
            EnableControls();
        }

        /// <summary>
        /// Activates the current page model on the shared EditManagerBase.Current before enabling
        /// controls for this editor. The "as" cast passes null when the sender is some other
        /// control type.
        /// </summary>
        void PageEditor_Enter(object sender, EventArgs e)
        {
            EditManagerBase.Current.ActivateCurrentPageModel();
            PathManager.EnableControls(sender as PageEditorControl);
        }

        private void PageEditorLayout_Enter(object sender, EventArgs e)
        {
            PathManager.EnableControls(sender as PageEditorLayoutControl);
        }

        /// <summary>
        /// A double click also switches to the format tab before the controls are enabled for the
        /// editor.
        /// </summary>
        void PageEditor_DoubleClick(object sender, EventArgs e)
        {
            EditManagerBase.Current.SelectFormatTab();
            PathManager.EnableControls(sender as PageEditorControl);
        }

        private void DesignControl_Enter(object sender, EventArgs e)
        {
            EditManagerBase.Current.ActivateCurrentPageModel();
            PathManager.EnableControls(sender as DesignControl);
        }

        /// <summary>
        /// Copies the user and built-in theme directories from FileManager.Current, so ThemeService
        /// resolves themes against the locations FileManager reports.
        /// </summary>
        private void setThemes()
        {
            ThemeService.UserThemesDirectory = FileManager.Current.UserThemesDirectory;
            ThemeService.ThemeDirectory = FileManager.Current.ThemesDirectory;
        }
        #endregion
        #region context menu
        /// <summary>
        /// Fills the drawing shapes menu with check-on-click buttons. The ItemClicked handler
        /// unchecks every button in this strip whenever any item is clicked.
        /// </summary>
        private void SetDrawingButtonBarMenuItems()
        {
            buttonBarDrawingContextMenuStrip.ItemClicked += buttonBarDrawingContextMenuStrip_ItemClicked;
            buttonBarDrawingContextMenuStrip.Items.Add(
                CreateMenuItem("Oval", Properties.Resources.toolbar_oval, Properties.ToolBarButtons.Default.DrawingCircle, true));
            buttonBarDrawingContextMenuStrip.Items.Add(
                CreateMenuItem("Rectangle", Properties.Resources.toolbar_rectangle, Properties.ToolBarButtons.Default.DrawingSquare, true));
            buttonBarDrawingContextMenuStrip.Items.Add(
                CreateMenuItem("Triangle", Properties.Resources.toolbar_triangle, Properties.ToolBarButtons.Default.DrawingTriangle, true));
            buttonBarDrawingContextMenuStrip.Items.Add(
                CreateMenuItem("Block Arrow", Properties.Resources.toolbar_arrow, Properties.ToolBarButtons.Default.DrawingBlockArrow, true));
            buttonBarDrawingContextMenuStrip.Items.Add(new ToolStripSeparator());
            buttonBarDrawingContextMenuStrip.Items.Add(
                CreateMenuItem("Caption Bubble", Properties.Resources.toolbar_captionbubble, Properties.ToolBarButtons.Default.DrawingCaptionBubble, true));
        }

        /// <summary>
        /// Print menu. Storyboard starts checked, so GetSelectedToolStripButton would return it
        /// until another entry is checked. Print Preview uses the three-argument overload, so it
        /// does not toggle a check.
        /// </summary>
        private void SetPrintButtonBarMenuItems()
        {
            buttonBarPrintContextMenuStrip.Items.Add(
                CreateMenuItem("Narration Script", Properties.Resources.print_narration,
                Properties.ToolBarButtons.Default.PrintNarrationScript, true));
            buttonBarPrintContextMenuStrip.Items.Add(
                CreateMenuItem("Notes", Properties.Resources.print_notes,
                Properties.ToolBarButtons.Default.PrintNotes, true));
            buttonBarPrintContextMenuStrip.Items.Add(
                CreateMenuItem("Script", Properties.Resources.print_script,
                Properties.ToolBarButtons.Default.PrintScript, true));
            ToolStripButton toolStripButton = CreateMenuItem("Storyboard", Properties.Resources.print_storyboard,
                Properties.ToolBarButtons.Default.PrintStoryboard, true);
            toolStripButton.Checked = true;
            buttonBarPrintContextMenuStrip.Items.Add(toolStripButton);
            buttonBarPrintContextMenuStrip.Items.Add(new ToolStripSeparator());
            buttonBarPrintContextMenuStrip.Items.Add(
                CreateMenuItem("Print Preview", Properties.Resources.print_page,
                Properties.ToolBarButtons.Default.PrintPreview));
        }

        /// <summary>
        /// Each share entry gets two Click handlers: buttonBar_Click from CreateMenuItem and
        /// ShareButton_CheckedChanged added here. None of them use check-on-click.
        /// </summary>
        private void SetShareButtonBarMenuItems()
        {
            ToolStripButton tool;
            tool = CreateMenuItem(ShareWebMenuText, Properties.Resources.community_32, Properties.ToolBarButtons.Default.ShareMarketplace);
            tool.Click += ShareButton_CheckedChanged;
            buttonBarShareContextMenuStrip.Items.Add(tool);

            tool = CreateMenuItem(ShareVideoMenuText, Properties.Resources.publish_web, Properties.ToolBarButtons.Default.ShareWebsite);
            tool.Click += ShareButton_CheckedChanged;
            buttonBarShareContextMenuStrip.Items.Add(tool);

            tool = CreateMenuItem(ShareEmailMenuText, Properties.Resources.email_32, Properties.ToolBarButtons.Default.ShareEmail);
            tool.Click += ShareButton_CheckedChanged;
            buttonBarShareContextMenuStrip.Items.Add(tool);
        }
        private void PublishButton_CheckedChanged(object sender, EventArgs e)
        {
            
        }
        /// <summary>
        /// Chooses the dialog by the clicked item's Text, which is set from the same constants in
        /// SetShareButtonBarMenuItems. Text matching no case does nothing. Each dialog is modal and
        /// owned by this form.
        /// </summary>
        private void ShareButton_CheckedChanged(object sender, EventArgs e)
        {
            ToolStripButton selectedButton = sender as ToolStripButton;
            switch (selectedButton.Text)
            {
                case ShareWebMenuText:
                    CommunityPublishForm webForm = new CommunityPublishForm(CommunityPublishForm.ShareMode.Web);
                    webForm.ShowDialog(this);
                    break;
                case ShareVideoMenuText:
                    CommunityPublishForm videoForm = new CommunityPublishForm(CommunityPublishForm.ShareMode.Video);
                    videoForm.ShowDialog(this);
                    break;
                case ShareEmailMenuText:
                    CommunityPublishForm emailFrm = new CommunityPublishForm(CommunityPublishForm.ShareMode.Email);
                    emailFrm.ShowDialog(this);
                    break;
            }
        }
        /// <summary>
        /// Clears the check on every ToolStripButton in the strip; separators and other item types
        /// are skipped by the type test. The sender must be an FBContextMenuStrip for the cast to
        /// yield items.
        /// </summary>
        private void buttonBarDrawingContextMenuStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            foreach (ToolStripItem item in (sender as FBContextMenuStrip).Items)
            {
                if (item is ToolStripButton)
                {
                    ToolStripButton button = item as ToolStripButton;
                    button.Checked = false;
                }
            }
        }
        /// <summary>
        /// Subscribes to the shared item handler before filling the menu through
        /// UpdateCommunityMenuItems.
        /// </summary>
        private void SetCommunityButtonBarMenuItems()
        {
            buttonBarCommunityContextMenuStrip.ItemClicked += buttonBarContextMenuItem_Clicked;
            UpdateCommunityMenuItems();
        }

        /// <summary>
        /// Four check-on-click button types, all routed to the same ItemClicked handler as the
        /// community menu.
        /// </summary>
        private void SetButtonButtonBarMenuItems()
        {
            buttonBarButtonContextMenuStrip.ItemClicked += buttonBarContextMenuItem_Clicked;
            buttonBarButtonContextMenuStrip.Items.Add(
                CreateMenuItem("Basic Button", Properties.Resources.button_basic,
                Properties.ToolBarButtons.Default.ButtonBasic, true));
            buttonBarButtonContextMenuStrip.Items.Add(
                CreateMenuItem("Text Button", Properties.Resources.button_text,
                Properties.ToolBarButtons.Default.ButtonText, true));
            buttonBarButtonContextMenuStrip.Items.Add(
                CreateMenuItem("Graphic Button", Properties.Resources.button_graphic,
                Properties.ToolBarButtons.Default.ButtonGraphic, true));
            buttonBarButtonContextMenuStrip.Items.Add(
                CreateMenuItem("Invisible Button", Properties.Resources.button_invisible,
                Properties.ToolBarButtons.Default.ButtonInvisible, true));
        }

        /// <summary>
        /// Chapter commands are plain buttons without check-on-click; their clicks reach only
        /// buttonBar_Click.
        /// </summary>
        private void SetChapterButtonBarMenuItems()
        {
            buttonBarChapterContextMenuStrip.Items.Add(
                CreateMenuItem("New", Properties.Resources.chapter_new,
                Properties.ToolBarButtons.Default.ChapterNew));
            buttonBarChapterContextMenuStrip.Items.Add(
                CreateMenuItem("Group", Properties.Resources.chapter_group,
                Properties.ToolBarButtons.Default.ChapterGroup));
            buttonBarChapterContextMenuStrip.Items.Add(
                CreateMenuItem("Ungroup", Properties.Resources.chapter_ungroup,
                Properties.ToolBarButtons.Default.ChapterUngroup));
        }
        /// <summary>
        /// Builds two kinds of preview entries. Page(s) and Story are check buttons watched by
        /// PreviewButton_CheckedChanged. The format choice appears twice: _fspPreview/_webPreview
        /// in the File &gt; Preview submenu and _fspPreviewMenu/_webPreviewMenu in this strip. All
        /// four share previewType_Click.
        /// </summary>
        private void SetPreviewButtonBarMenuItems()
        {
            ToolStripButton toolStripButton = CreateMenuItem("Page(s)", Properties.Resources.preview_page,
                Properties.ToolBarButtons.Default.PreviewPage, true);
            toolStripButton.CheckedChanged += PreviewButton_CheckedChanged;
            buttonBarPreviewContextMenuStrip.Items.Add(toolStripButton);
            // Checked is set after the handler is attached, so PreviewButton_CheckedChanged also
            // runs for this initial selection.
            toolStripButton.Checked = true;

            toolStripButton = CreateMenuItem("Story", Properties.Resources.preview_story,
                Properties.ToolBarButtons.Default.PreviewStory, true);
            toolStripButton.CheckedChanged += PreviewButton_CheckedChanged;
            buttonBarPreviewContextMenuStrip.Items.Add(toolStripButton);
            buttonBarPreviewContextMenuStrip.Items.Add(new ToolStripSeparator());
            // add preview type submenus                        
            _webPreview = new ToolStripMenuItem("Web Browser...");
            _fspPreview = new ToolStripMenuItem("Full Screen");
            // The stored preference decides the initial check, so exactly one item of the pair is
            // checked.
            if (UserPreferencesManager.DefaultPreviewFormat == PreviewFormat.FullScreen)
            {
                _fspPreview.Checked = true;
            }
            else
            {
                _webPreview.Checked = true;
            }

            _webPreview.Click += previewType_Click;
            _fspPreview.Click += previewType_Click;

            menuStripSubItemFilePreview.DropDownItems.Add(new ToolStripSeparator());
            menuStripSubItemFilePreview.DropDownItems.Add(_fspPreview);
            menuStripSubItemFilePreview.DropDownItems.Add(_webPreview);
            // Re-reads the preference each time the File > Preview dropdown opens, so that pair
            // reflects the current setting.
            menuStripSubItemFilePreview.DropDown.Opening += menuStripSubItemFilePreviewDropDown_Opening;

            _webPreviewMenu = new ToolStripMenuItem("Web Browser");
            _fspPreviewMenu = new ToolStripMenuItem("Full Screen");
            // The button-bar pair copies the submenu pair so both start in agreement.
            _webPreviewMenu.Checked = _webPreview.Checked;
            _fspPreviewMenu.Checked = _fspPreview.Checked;
            _webPreviewMenu.Click += previewType_Click;
            _fspPreviewMenu.Click += previewType_Click;

            buttonBarPreviewContextMenuStrip.Items.Add(_fspPreviewMenu);
            buttonBarPreviewContextMenuStrip.Items.Add(_webPreviewMenu);
        }

        /// <summary>
        /// method gets called just before the preview button context menu opens;
        /// this is necessary to synch the two preview items in the context menu
        /// </summary>
        void menuStripSubItemFilePreviewDropDown_Opening(object sender, CancelEventArgs e)
        {
            // Only the submenu pair is refreshed here; the button-bar pair is kept in step by
            // previewType_Click.
            if (UserPreferencesManager.DefaultPreviewFormat == PreviewFormat.FullScreen)
            {
                _fspPreview.Checked = true;
                _webPreview.Checked = false;
            }
            else
            {
                _fspPreview.Checked = false;
                _webPreview.Checked = true;
            }
        }

        /// <summary>
        /// this method handles the setting of all the preview selection features
        /// the preview button context drop has 4 items with the first two in a
        /// submenu; for proper synching it just sets both menu items for each preview
        /// type to the same value
        /// </summary>
        void previewType_Click(object sender, EventArgs e)
        {
            // Clears all four items, checks the sender, then mirrors the sender's pair onto the
            // other pair. Example: clicking _webPreviewMenu leaves _webPreviewMenu true, then
            // _webPreview becomes true and _fspPreview false.
            _fspPreview.Checked = false;
            _webPreview.Checked = false;
            _webPreviewMenu.Checked = false;
            _fspPreviewMenu.Checked = false;
            ((ToolStripMenuItem)sender).Checked = true;
            if (sender == _fspPreviewMenu || sender == _webPreviewMenu)
            {
                _webPreview.Checked = _webPreviewMenu.Checked;
                _fspPreview.Checked = _fspPreviewMenu.Checked;
            }
            else
            {
                _webPreviewMenu.Checked = _webPreview.Checked;
                _fspPreviewMenu.Checked = _fspPreview.Checked;
            }
            // After mirroring, _webPreview holds the choice whichever pair was clicked. Web sets
            // both the publish preview format and the preference, then opens the browser options
            // dialog seeded with the stored size.
            if (_webPreview.Checked)
            {
                PublishSettingsForm.PreviewFormat = PublishSettingsForm.Format.WEB;
                UserPreferencesManager.DefaultPreviewFormat = PreviewFormat.WebBrowser;                
                WebBrowserOptions webBrowserOptions = new WebBrowserOptions();
                webBrowserOptions.BrowserSize = UserPreferencesManager.WebBrowserSize;
                // The stored browser size changes only on OK; cancelling keeps the web format but
                // the old size.
                if (webBrowserOptions.ShowDialog(this) == DialogResult.OK)
                {
                    UserPreferencesManager.WebBrowserSize = webBrowserOptions.BrowserSize;
                }
            }
            else
            {
                // Full screen needs no extra options, so no dialog is shown.
                PublishSettingsForm.PreviewFormat = PublishSettingsForm.Format.FSP;
                UserPreferencesManager.DefaultPreviewFormat = PreviewFormat.FullScreen;
            }
        }

        /// <summary>
        /// Proceeds only for a button that is enabled and has just become checked. It then looks up
        /// the checked entry of the publish strip and branches on that entry's Name.
        /// </summary>
        private void PreviewButton_CheckedChanged(object sender, EventArgs e)
        {
            ToolStripButton s = sender as ToolStripButton;
            if (s != null)
            {
                if (s.Enabled)
                {
                    if (s.Checked)
                    {
                        string suffix = string.Empty;
                        ToolStripButton selectedButton = GetSelectedToolStripButton(buttonBarPublishContextMenuStrip);
                        if (selectedButton != null)
                        {
                            if (selectedButton.Name.Equals(Properties.ToolBarButtons.Default.PublishFSP))
                            {
                                string projectName = buttonBarPublishContextMenuStrip.Items[Properties.ToolBarButtons.Default.PublishFSP].Text;
                            }
                            else if (selectedButton.Name.Equals(Properties.ToolBarButtons.Default.PublishMovie) || 
                                selectedButton.Name.Equals(Properties.ToolBarButtons.Default.PublishYouTube) ||
                                selectedButton.Name.Equals(Properties.ToolBarButtons.Default.PublishMyspace) ||
                                selectedButton.Name.Equals(Properties.ToolBarButtons.Default.PublishFacebook))
                            {
                            }
                            else
                            {
                                string projectName = buttonBarPublishContextMenuStrip.Items[Properties.ToolBarButtons.Default.PublishWEB].Text;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first checked ToolStripButton in item order, skipping items of other types;
        /// returns null when none is checked.
        /// </summary>
        private ToolStripButton GetSelectedToolStripButton(ContextMenuStrip menuStrip)
        {
            foreach (Object o in menuStrip.Items)
            {
                ToolStripButton button = o as ToolStripButton;
                if (button != null)
                {
                    if (button.Checked)
                    {
                        return button;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Shorthand for a button that does not toggle its check on click.
        /// </summary>
        private ToolStripButton CreateMenuItem(string text, Image image, string name)
        {
            return CreateMenuItem(text, image, name, false);
        }
        /// <summary>
        /// Common factory for every button-bar menu entry. Name becomes the key used by lookups
        /// such as Items[PublishFSP] and by the name comparisons above. Every entry also routes
        /// Click to buttonBar_Click.
        /// </summary>
        private ToolStripButton CreateMenuItem(string text, Image image, string name, bool checkOnClick)
        {
            ToolStripButton item = new ToolStripButton();
            item.AutoSize = true;
            item.Overflow = ToolStripItemOverflow.Never;
            item.Anchor = AnchorStyles.Left;
            item.Text = text;
            item.AutoToolTip = false;
            item.ToolTipText = "";
            item.Name = name;
            // A null image still gets ImageAndText, so both branches give the same display style
            // and only the image settings differ.
            if (image != null)
            {
                item.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                item.Image = image;
                item.ImageScaling = ToolStripItemImageScaling.SizeToFit;
            }
            else
            {
                item.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            }
            item.CheckOnClick = checkOnClick;
            item.Alignment = ToolStripItemAlignment.Left;
            item.Click += new EventHandler(buttonBar_Click);
            return item;
        }

        private void buttonBarThemeContextMenuStrip_ItemClicked(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Hides the current-theme entries and clears the theme in the domain. The editing object
        /// is then reloaded so the page redraws without the theme, and finally the dataset is
        /// persisted so the cleared state is saved.
        /// </summary>
        private void clearThemeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            currentThemeToolStripMenuItem.Image = null;
            currentThemeToolStripMenuItem.Visible = false;
            clearThemeToolStripMenuItem.Visible = false;
            // Set the current theme to null in the domain object and set the page model
            ThemeManager.ClearTheme();
            // Cause the current page to Redraw
            EditManagerBase.Current.ReloadEditingObject();
            StoryDataService.PersistDataSet();
        }
        #endregion

        /// <summary>
        /// Lets SetAppTitle pass itself to Control.Invoke.
        /// </summary>
        private delegate void SetAppTitleCallback();
		// Thread-safe set title
		private void SetAppTitle() 
		{
			// When called off the UI thread, Invoke runs SetAppTitle synchronously on the UI
			// thread, and that call takes the else branch.
			if (this.InvokeRequired)
			{
                SetAppTitleCallback setTitleCallback  = new SetAppTitleCallback(SetAppTitle); 
				this.Invoke(setTitleCallback);
			}
			else
			{
				string storyName = string.Empty;
				// With no loaded story, storyName stays empty and the title is the product name
				// alone.
				if (StoryFileManager.IsStoryLoaded)
					storyName = StoryFileManager.CurrentStory.FileNameWithoutExtension;
				
				this.Font = Properties.Settings.Default.SystemFont;
				string productName = string.Empty;
				// A Release configuration (compared case-insensitively) uses the short product
				// name; any other configuration uses the full name.
				if(ApplicationInformation.Configuration.Equals("Release", StringComparison.CurrentCultureIgnoreCase))
				{
				    productName = ApplicationInformation.ProductName;
				}
				else
				{
					productName = ApplicationInformation.ProductNameFull;
				}
				// Example: product name P and story file Intro give "P - Intro"; without a story
				// the title is just "P".
				this.Text = productName+(string.IsNullOrEmpty(storyName) ? string.Empty : " - " + storyName);
			}
		}
		
		#region IEventListener Members

        /// <summary>
        /// implement this method to take action when there is an event
        /// of interest
        /// </summary>
        public void ActionPerformed(IA_Event e)
        {
            // set directives for UserPreferencesEvent
            if (e is UserPreferencesEvent)
            {
                // Only Change events of this type rebuild the recently visited courses menu; all
                // other events are ignored.
                UserPreferencesEvent evt = e as UserPreferencesEvent;
                if (evt.UserPreferencesEventType == EventType.Change)
                {
                    setCoursesVisitedMenu();
                }                
            }
        }

        #endregion
        #region Overriden Form Methods

        /// <summary>
        /// Starts with the save offer; when preExitTasks returns false, closing is cancelled and
        /// none of the cleanup below runs. Otherwise the form marks itself closing, then releases
        /// the listener, closes the data service, deletes the temporary directory, and stores the
        /// splitters and preferences.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            if (!preExitTasks())
            {
                e.Cancel = true;
                return; 
            }
            
            m_isClosing = true;
            try
            {
                // Any exception from releasing the listener handle is caught here, so shutdown
                // continues.
                _listener.ReleaseHandle();
            }
            catch (Exception ex)
            {
                string s = ex.Message;
            }

            StoryDataService.Close();

            try
            {
                if (Directory.Exists(FileManager.Current.TemporaryDirectory))
                {
                    // Deletes the temporary directory recursively. A failure is only printed, so
                    // closing still goes ahead.
                    Directory.Delete(FileManager.Current.TemporaryDirectory, true);
                }
            }
            catch (Exception ex1)
            {
                StringUtils.PrintStackTrace(ex1);
            }

            graphCanvasControl.SaveHorizontalSplitter();

            // The splitter is stored as a fraction of the width, e.g. distance 300 of width 1200
            // gives 0.25. The width check avoids decimal division by zero, which would throw.
            if (splitContainerGraphicAndControlPanel.Width > 0)
            {
                UserPreferencesManager.VSplitter1 = (decimal)splitContainerGraphicAndControlPanel.SplitterDistance / (decimal)splitContainerGraphicAndControlPanel.Width;
            }

            // AppSize, AppPosition and AppMaximized are assigned after this call. Position and
            // size are also kept current during the session by OnMove and OnResize.
            UserPreferencesManager.Save();

            // Only normal-state bounds are recorded, so a maximized or minimized window does not
            // replace the restore size and position.
            if (WindowState == FormWindowState.Normal)
            {
                UserPreferencesManager.AppSize = this.Size;
                UserPreferencesManager.AppPosition = this.Location;
            }

            UserPreferencesManager.AppMaximized = (WindowState == FormWindowState.Maximized);
        }

        /// <summary>
        /// Tracks the window position while it is in the normal state and only after
        /// _pathManagerLoaded is set, so placement during startup is not stored.
        /// </summary>
        protected override void OnMove(EventArgs e)
        {
            base.OnMove(e);

            if (WindowState == FormWindowState.Normal)
            {
                if (_pathManagerLoaded)
                {
                    UserPreferencesManager.AppPosition = Location;
                }
            }
        }

        /// <summary>
        /// Same rule as OnMove, applied to the window size.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            if (WindowState == FormWindowState.Normal)
            {
                if (_pathManagerLoaded)
                {
                    UserPreferencesManager.AppSize = Size;
                }
            }
        }

        /// <summary>
        /// Skipped in design mode. The welcome screen appears only when no story path was given and
        /// the preference allows it; a null result means nothing was picked.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            if (!UIUtils.DesignMode)
            {
                if (StoryNameAndPath.IsEmpty() && UserPreferencesManager.ShowWelcomeScreen)
                {
                    string storyName = displayWelcomeScreen(null);
                    if (storyName != null)
                    {
                        StoryNameAndPath = storyName;
                    }
                }

                // Sets the control panel search to "Templates" and initializes its library before
                // any story is opened.
                ControlPanelControl.callActiveSearchType("Templates");
                ControlPanelControl.InitFlybrary();
                // Try to load a story if we do not have one
                if (!StoryFileManager.IsStoryLoaded)
                {
                    // Order of fallbacks: the given path, then the welcome-screen choice, then the
                    // last visited course when auto-open is on and one is recorded, and otherwise
                    // a new default project.
                    if (StoryNameAndPath.IsEmpty() && UserPreferencesManager.AutoOpenCourse && !UserPreferencesManager.LastCourseVisited.IsEmpty())
                    {
                        StoryNameAndPath = UserPreferencesManager.LastCourseVisited;
                    }

                    if (StoryNameAndPath.IsEmpty())
                    {
                        // TickCount is in milliseconds, so the difference logs how long default
                        // project creation took.
                        int tickCount = Environment.TickCount;
                        CreateDefaultProject();
                        Console.WriteLine("Took {0}ms for PathManager to Create Default Project",
                                          Environment.TickCount - tickCount);
                    }
                    else
                    {
                        ProjectOpen(StoryNameAndPath);
                    }
                }

                if (m_displayPatchNotes)
                {
                    DisplayPatchNotes();
                }
            }

            if (!UIUtils.DesignMode)
            {
                if (UserPreferencesManager.AppMaximized)
                {
                    WindowState = FormWindowState.Maximized;
                }

                // The start times are read from AppDomain data under "starttime" and
                // "GlobalStartTime"; each difference with the current TickCount is logged in
                // milliseconds.
                var startTime = (Int32)AppDomain.CurrentDomain.GetData("starttime");
                Console.WriteLine("Took {0}ms to display PathManager", Environment.TickCount - startTime);

                startTime = (Int32)AppDomain.CurrentDomain.GetData("GlobalStartTime");
                Console.WriteLine("Total Startup Time {0}ms", Environment.TickCount - startTime);
            }

            // Initialization is marked finished before the first draw and control update. The
            // fade-in timer is started last.
            ApplicationDelegate.IsInitializing = false;

            Draw(DrawReason.Other);
            EnableControls();
            fadeInTimer.Start();
        }

        /// <summary>
        /// The first tick only records the start time. From 1250 ms on, the form is shown at full
        /// opacity and the splash screen is hidden. The first time, the hint tour is also started
        /// with a 6000 ms delay. Later ticks restore opacity if it dropped below 1, and the timer
        /// stops once 20000 ms have passed.
        /// </summary>
        void fadeInTimer_Tick(object sender, EventArgs e)
        {
            if (!fadeInStarted)
            {
                fadeInStarted = true;
                fadeInStartTime = DateTime.Now;
            }
            else
            {
                var diff = DateTime.Now - fadeInStartTime;
                double diffInMillseconds = diff.TotalMilliseconds;
                if (diffInMillseconds >= 1250)
                {
                    if (!fadeInComplete || Opacity < 1)
                    {
                        Opacity = 1;
                        VisualHints.HideSplashScreen();
                        ShowMe();
                        if (!fadeInComplete)
                        {
                            StartPopupHintTour(6000);
                        }
                        fadeInComplete = true;
                    }
                    if (diffInMillseconds >= 20000)
                    {
                        fadeInTimer.Stop();
                    }
                }
            }
        }
        /// <summary>
        /// True once the fade-in has shown the form at full opacity.
        /// </summary>
        public bool FadeInComplete
        {
            get { return fadeInComplete; }
        }

        /// <summary>
        /// Turns every visual hint back on and replays the tour after only 100 ms.
        /// </summary>
        private void EnableVisualHints()
        {
            UserPreferencesManager.VisualHintsSettings.EnableAll();
            StartPopupHintTour(100);
        }

        /// <summary>
        /// Resets the tour to its first step. The timer's first tick only records a timestamp, so
        /// each delay counts from that tick.
        /// </summary>
        private void StartPopupHintTour(int initialDelay)
        {
            popupHintTourStarted = false;
            popupHintIndex = 0;
            popupHintTourInitialDuration = initialDelay;
            popupHintTourTimer.Start();
        }

        /// <summary>
        /// Steps through the tour. At each step the code waits its delay from the recorded
        /// timestamp, stops the timer, clears the started flag so the next tick takes a new
        /// timestamp, shows a hint, advances the index and restarts. Example with 6000: the library
        /// hint shows about 6000 ms after the first timestamp, the story map hint about 7000 ms
        /// after the next, and the page editor hint 7000 ms after that; index 3 stops the tour.
        /// </summary>
        private void popupHintTourTimer_Tick(object sender, EventArgs e)
        {
            if (!popupHintTourStarted)
            {
                popupHintTourStarted = true;
                popupHintTourStartTime = DateTime.Now;
            }
            else
            {
                var diff = DateTime.Now - popupHintTourStartTime;

                switch (popupHintIndex)
                {
                    case 0:
                        if ((diff.TotalMilliseconds >= popupHintTourInitialDuration))
                        {
                            popupHintTourTimer.Stop();
                            popupHintTourStarted = false;
                            // The library hint in step 0 is shown only while StoryMapHintViewed is
                            // false. Steps 1 and 2 have no such check here.
                            if (!UserPreferencesManager.VisualHintsSettings.StoryMapHintViewed)
                            {
                                ControlPanelControl.ShowFlybraryPopupHint();
                            }
                            popupHintIndex++;
                            popupHintTourTimer.Start();
                        }
                        break;
                    case 1:
                        if ((diff.TotalMilliseconds >= 7000))
                        {
                            popupHintTourTimer.Stop();
                            popupHintTourStarted = false;
                            graphCanvasControl.ShowStoryMapPopupHint();
                            popupHintIndex++;
                            popupHintTourTimer.Start();
                        }
                        break;
                    case 2:
                        if ((diff.TotalMilliseconds >= 7000))
                        {
                            popupHintTourTimer.Stop();
                            popupHintTourStarted = false;
                            graphCanvasControl.ShowPageEditorPopupHint();
                            popupHintIndex++;
                            popupHintTourTimer.Start();
                        }
                        break;
                    default:
                        popupHintTourTimer.Stop();
                        popupHintTourStarted = false;
                        break;
                }
                
            }            
        }

        /// <summary>
        /// Returns the result of StoryFileManager.OfferToSave; true lets OnClosing proceed, and
        /// false cancels the close.
        /// </summary>
        private bool preExitTasks()
        {
            if (StoryFileManager.OfferToSave())
            {
                return true;
            }
            return false;
        }

        #endregion
    }
}
