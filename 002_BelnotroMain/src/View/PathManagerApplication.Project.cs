namespace Belnotro.Main.View {
    using System;
    using System.Drawing;
    using System.Collections.Generic;
    using System.IO;
    using System.Windows.Forms;
    using Microsoft.Win32;
    using System.Diagnostics;
    using System.ComponentModel;
    using System.ServiceModel;
    using System.Linq;
    using Belnotro.Domain;
    using Belnotro.Domain.Management;
    using Belnotro.Domain.Interfaces;
    using Belnotro.Main.Event;
    using Belnotro.Main.Management;
    using Belnotro.Main.Management.Domain;
    using Belnotro.Main.Management.Navigation;
    using Belnotro.Main.Management.Draw;
    using Belnotro.Main.Model.Domain;
    using Belnotro.Main.Service.Application;
    using Belnotro.Main.Service.Domain;
    using Belnotro.Main.View;
    using Belnotro.Main.View.NodeEdgeSetView.Graph;
    using Belnotro.Main.View.ProjectView;
    using Belnotro.Main.View.UserView;
    using Belnotro.SessionTracking;
    using Belnotro.DesignCenter.PageEditor;
    using Belnotro.DesignCenter.View;
    using Belnotro.UIComponents.View.CustomControls;

    using Belnotro.AppModel.Legacy;
    using Belnotro.AppModel;

    #region PathManagerApplication

    public partial class PathManagerApplication : Form, IEventListener {

        #region ProjectSetup

        // called when a project is open / saved and needs setup
        internal void ProjectSetup() {
            // Status is set first so the steps below see a project as open.
            ApplicationDelegate.ApplicationStatus = ApplicationStatus.ProjectOpen;

            // sync to global properties that may or may not be changed by user
            DesignControl.Manager.PageEditor.AspectRatio = PublishSettingsForm.AspectRatio;

            // reset controls that may have been selected in previous projects
            UpdatePublishMenuItems();

            // update the properties toolstrip to reflect new project
            NodeEdgeSetView.Builder.StoryPropertiesControl.Instance.SetStoryProperties();

            CheckForAttachedTutorial();
        }

        /// <summary>
        /// Some stories will have tutorial documents attached to them designed to help junior developers and initial
        /// story adopters with specific tutorial information directed at the developers.  They will be included as
        /// memory-stored files attached to the story.  If there is a tutorial attached, this will open it in a
        /// viewer of its choice.
        /// </summary>
        private void CheckForAttachedTutorial()
        {
            // A missing entry gives null, and then nothing is shown.
            BinaryReference tutorial = MemoryStorage.Current["Tutorial.pdf"];
            if (tutorial != null)
            {
                // GetTempFileName yields a unique name, and its bare name becomes a fresh
                // subfolder under the app's temporary directory, so every open gets its own folder
                // while the file itself keeps the fixed name "Tutorial.pdf".
                string temporaryTutorialPath =
                    Path.Combine(Path.Combine(FileManager.Current.TemporaryDirectory,
                    Path.GetFileNameWithoutExtension(Path.GetTempFileName())), "Tutorial.pdf");

                // Overwrite is allowed so that a file already at this path never blocks the copy.
                tutorial.CopyTo(temporaryTutorialPath, true);

                try
                {
                    // Process.Start on a document path opens it in whatever viewer the shell
                    // associates with .pdf; a Win32Exception means no viewer could be started.
                    Process.Start(temporaryTutorialPath);
                }
                catch (Win32Exception)
                {
                    Announcer.AnnounceExclamation("Sorry, but your PC must have Adobe Acrobat Reader to view this file.\nPlease see www.adobe.com.", "User Guide");
                }
            }
        }

        #endregion

        #region Editing/Drawing

        // Called right before opening a project or exiting Belnotro
        // Returns success or failure
        internal bool ProjectUnload() {
            Console.WriteLine("---- Project Unload ----");
            // preExitTasks can refuse, and then the current story stays open and false is returned
            // so callers stop.
            if (preExitTasks())
            {
                // Undo is cleared before the file closes so no undo step points at a closed story.
                ApplicationManagerBase.Current.UndoController.Clear();
                StoryFileManager.Close();
                ThemeManager.ResetTheme();

                NodeEdgeSetView.Builder.StoryPropertiesControl.Instance.Reset();

                EnableControls();

                Draw(DrawReason.ProjectChanged);

                return true;
            }
            return false;
        }

        #endregion

        #region File Operations

        // Called when 'File->Open' menu is clicked - updates title and such
        // This opens project defined in projectName.  If there isn't one, prompt
        // for one and try to open.
        internal void ProjectOpen(string projectName) {
            Console.WriteLine("---- Project Open ----");

            if (String.IsNullOrEmpty(projectName)) {
                projectName = StoryFileManager.GetFileNameToOpen();
                if (String.IsNullOrEmpty(projectName)) {
                    return;
                }
            }


            // Close current open project
            if (StoryFileManager.IsStoryLoaded) {
                var success = ProjectUnload();
                // Clear out the current Project
                if (!success) {
                    return;
                }
            }

            // The draw state is saved before opening so it can be put back once setup is done;
            // drawing is held off meanwhile so the graph is drawn once at the end, not at each
            // setup step.
            bool drawWasEnabled = ApplicationDelegate.DrawEnabled;

            this.Cursor = Cursors.WaitCursor;
            try {
                try
                {
                    // A failed open or a refused open operation falls back to a fresh default
                    // project, so the window is never left with no story.
                    bool success = StoryFileManager.Open(projectName);

                    if (!success)
                    {
                        ProjectNew();
                        return;
                    }

                    if (!SessionTracking.SessionOperationService.Instance.PerformUserOp("OpenStory", StoryFileManager.CurrentStory))
                    {
                        ProjectNew();
                        return;
                    }

                    // Outdated components or effects only prompt the user; the open carries on
                    // whatever the dialog returns.
                    if(StoryDataService.HasOutDatedComponents || StoryDataService.HasOutDatedEffects) {
                        UpdateSuggested fm = null;
                        try {
                            fm = new UpdateSuggested();
                            fm.ShowDialog();
                        }
                        catch {
                            if (fm != null) {
                                fm.Dispose();
                            }
                        }
                    }

                    // The recent list and title are updated before ProjectSetup, which reads the
                    // current story state.
                    setCoursesVisited(StoryFileManager.CurrentStoryFile);
                    StoryNameAndPath = StoryFileManager.CurrentStoryFile;

                    // Don't bother drawing until we are all set up
                    if (drawWasEnabled) {
                        ApplicationDelegate.DrawEnabled = false;
                    }

                    ProjectSetup();

                    INode node = NodeEdgeSetManager.GetPathStart(0);
                    if (node != null) {
                        // The path start is selected so that selection-based controls have a
                        // target right after opening.
                        StorySelectionManager.Add(node, true, true);
                    }


                    // Stage our theme files
                    ThemeManager.WriteThemeFiles();
                    EnableControls();
                }
                catch (StoryFileCorruptException fileCorrupt)
                {
                    FaultTracking.LogException(fileCorrupt, projectName);
                    MessageBox.Show(string.Format("The story you tried to open appears to be corrupt.\r\n'{0}'", projectName), "Story Open Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            finally {
                this.Cursor = Cursors.Default;
            }
            // Restore state of drawing, and draw if we need to
            ApplicationDelegate.DrawEnabled = drawWasEnabled;
            Draw(DrawReason.ProjectChanged);
            
            // The theme menu entry shows the theme preview with no text, and it and the clear item
            // are hidden when there is no preview image.
            currentThemeToolStripMenuItem.Image = ThemeManager.CurrentTheme.Preview;
            currentThemeToolStripMenuItem.Text = string.Empty;
            currentThemeToolStripMenuItem.Visible = currentThemeToolStripMenuItem.Image != null;
            clearThemeToolStripMenuItem.Visible = currentThemeToolStripMenuItem.Image != null;
        }

        // Called when 'File->Save' menu is clicked - no UI updates
        internal void ProjectSave() {

            // The path is kept to detect a save that wrote to a new file; the comparison ignores
            // case because Windows paths do.
            string lastStoryPath = StoryFileManager.CurrentStoryFile;

            // The cursor is saved and restored in finally, so a throwing save never leaves the
            // wait cursor showing.
            Cursor cursor = Cursor;
            try {
                Cursor = Cursors.WaitCursor;

                bool success = StoryFileManager.Save();
                if (success)
                {
                    // The user operation is recorded only after a save succeeds.
                    SessionOperationService.Instance.PerformUserOp("SaveFlyStory", StoryFileManager.CurrentStory);
                    if (!lastStoryPath.Equals(StoryFileManager.CurrentStoryFile, StringComparison.CurrentCultureIgnoreCase))
                    {
                        // had to save as due to catchup mode, new story file saved, need to
                        //  ensure everything is up to date
                        ResetProjectAfterSave();
                    }
                }
            }
            finally {
                Cursor = cursor;
            }
        }

        // Called when 'File->Save As' menu is clicked -
        // updates title
        internal void ProjectSaveAs() {
            string oldFilePath = StoryFileManager.CurrentStoryFile;

            bool saveAs;
            // if save was a success, then we might have a new file name/location
            // clear out undo queue for sure
            bool success = PublishSettingsForm.SaveAs(out saveAs);
            if (success)
            {
                // Builds the name and folder for the saved message, e.g. MsgPath
                // "C:\Out\Course.html" with extension "zip" gives file "Course.zip" in folder
                // "C:\Out".
                string file, filepath, extension;
                string folder = String.Empty;
                file = PublishSettingsForm.MsgPath;
                extension = PublishSettingsForm.movieFileType;
                // A path with no backslash is shown as it is, with an empty folder.
                if (file.LastIndexOf("\\") >= 0)
                {
                    folder = file.Substring(0, file.LastIndexOf("\\"));
                    file = file.Substring(file.LastIndexOf("\\") + 1);
                    if (extension != String.Empty)
                    {
                        if (file.Contains("."))
                        {
                            file = file.Substring(0, file.LastIndexOf(".") + 1) + extension;
                        }
                    }
                    // A name left ending in "." (a dotted name with an empty extension) loses the
                    // dot, e.g. "Course." becomes "Course".
                    if (file.EndsWith("."))
                    {
                        file = file.Substring(0, file.LastIndexOf("."));
                    }
                    
                }
                Announcer.Display("\"" + file + "\" has been saved in: \n" + folder
                                                        , PublishSettingsForm.MsgTitle + " Saved "
                                                        , MessageBoxButtons.OK, MessageBoxIcon.Information);

            }
            // if we created a file viewer or didn't overwrite the original and want to stay in edit mode
            // then resume edit mode
            if (!success || !saveAs)
            {
                return;
            }
            // we're in save as edit - things have changed - need to ready
            // editor to stay open on new (save as) file
            ApplicationManagerBase.Current.UndoController.Clear();

            if (!oldFilePath.Equals(StoryFileManager.CurrentStoryFile, StringComparison.CurrentCultureIgnoreCase))
            {
                // had to save as due to catchup mode, new story file saved, need to
                //  ensure everything is up to date
                ResetProjectAfterSave();
            }

            // update controls for edit mode
            EditManagerBase.Current.UpdateControlPanelControls();
        }

        /// <summary>
        /// ResetProjectAfterSave - 
        /// this is an internal function that is used after the name of Project has changed.
        /// it will open the current Project and run ProjectSetup() - that's what we normally
        /// do when a new project is opened.  this simply avoids the opening mechanisms and
        /// just works on our current project.
        /// </summary>
        internal void ResetProjectAfterSave() {
            Console.WriteLine("---- Reset Project After Save----");

            setCoursesVisited(StoryFileManager.CurrentStoryFile);
            StoryNameAndPath = StoryFileManager.CurrentStoryFile;

            // As in ProjectOpen, drawing is held off during setup; finally puts it back and draws
            // once even if setup throws.
            bool drawWasEnabled = ApplicationDelegate.DrawEnabled;

            // Don't bother drawing until we are all set up
            if (drawWasEnabled) {
                ApplicationDelegate.DrawEnabled = false;
            }

            try {
                PathManager.ProjectSetup();
            }
            finally {
                // Restore state of drawing, and draw if we need to
                ApplicationDelegate.DrawEnabled = drawWasEnabled;

                Draw(DrawReason.ProjectChanged);
            }
        }


        /// <summary>
        /// Called when 'File->New' menu is clicked -
        /// does UI updates
        /// </summary>
        internal void ProjectNew() {
            // A loaded story must unload first; if the user cancels or pre-exit tasks fail, the
            // new project is not created.
            if (StoryFileManager.IsStoryLoaded) {
                var success = ProjectUnload();
                // Clear out the current Project
                if (!success) {
                    return;
                }
            }

            Console.WriteLine("---- Project New ----");
            
            CreateDefaultProject();
        }

        #endregion

        #region Other Project UI

        // Creates a new project
        private void CreateDefaultProject() {
            // Setup only runs when a new story was made, but controls are refreshed either way.
            if(StoryFileManager.New()) {
                PathManager.ProjectSetup();
            }
            PathManager.EnableControls();

            // default story will have undo operations but it will cut the stack with clear
            // at the end so don't bother with any of those.
            ApplicationManagerBase.Current.UndoController.Pause();
            StoryEditService.CreateNewMeasure(UserPreferencesManager.DefaultSelectedModelId);
            // The page content loads asynchronously, so the timer polls until the model has
            // finished loading.
            m_createDefaultPageTimer.Start();
        }

        private void m_createDefaultPageTimer_Tick(object sender, EventArgs e)
        {
            // Each tick does nothing until loading ends; Stop comes first so the finishing work
            // runs once.
            if (!DesignControl.Manager.LoadingModel)
            {
                m_createDefaultPageTimer.Stop();

                // sync default model
                if (StoryDataService.CurrentStoryDataSet != null)
                {
                    StoryDataService.PersistDataSet();
                    // Accepting changes right after persisting means the new default story starts
                    // with no pending changes.
                    StoryDataService.CurrentStoryDataSet.AcceptChanges();
                    ApplicationDelegate.ApplicationStatus = ApplicationStatus.ProjectOpen;
                }

                ApplicationManagerBase.Current.UndoController.Resume();
                ApplicationDelegate.DrawEnabled = true;
                Draw(DrawReason.ProjectChanged);
                DesignControl.Manager.PageEditor.Focus();
                EnableControls();
            }
        }

        #endregion

        #region Form UI Updates

        // Updates the toolbar button labels and enabled status to reflect current selection
        internal void UpdatePublishMenuItems() {
            // Only ToolStripButton entries are unchecked; other item types are skipped.
            foreach (ToolStripItem item in buttonBarPublishContextMenuStrip.Items) {
                ToolStripButton button = item as ToolStripButton;
                if (button != null) {
                    button.Checked = false;
                }
            }
        }
        #endregion

        #region Course Tracking
        private void setCoursesVisited(string coursepath)
        {
            // this check is done for mac to stop the temp file from being added to the COURSES VISITED list and this essentially fixes the issue
            // as because of the way its coded, the title that is displayed in the COURSES VISITED is its temp file path
            if (!coursepath.Contains(FileManager.Current.TemporaryDirectory))
            {
                UserPreferencesManager.AddCourseVisited(coursepath);
                setCoursesVisitedMenu();
            }
        }

        public void setCoursesVisitedMenu()
        {
            // Clear out old menu first
            foreach (ToolStripItem item in courseVisitedItems)
            {
                menuStripItemFile.DropDownItems.Remove(item);
            }
            courseVisitedItems.Clear();

            // Then add new menus
            numCourseVisited = 0;
            foreach (CourseVisited cv in UserPreferencesManager.CoursesVisitedList)
            {
                numCourseVisited++;
                CourseVisitedToolStripItem menuItem = new CourseVisitedToolStripItem(cv);
                // The leading "&" makes the number the entry's access key, e.g. "&3 MyCourse" is
                // shown as "3 MyCourse" with 3 underlined.
                menuItem.Text = "&" + numCourseVisited + " ";
                menuItem.Text += menuItem.CourseVisited.DisplayName;
               
                // Only the first nine entries get a shortcut; any later entry is left without one.
                switch(numCourseVisited) {
                    case 1 :
                        // Each flag set adds up to a digit key plus Control: ShiftKey (0x10) and
                        // Space (0x20) make 0x30, which is the D0 key, and the low mouse-button
                        // flags add 1 to 7, with Back adding 8. So entries 1 to 9 get Ctrl+1 to
                        // Ctrl+9.
                        menuItem.ShortcutKeys = Keys.LButton|Keys.ShiftKey|Keys.Space|Keys.Control;
                        break;
                    case 2:
                        menuItem.ShortcutKeys = Keys.RButton | Keys.ShiftKey | Keys.Space | Keys.Control;
                        break;
                    case 3:
                        menuItem.ShortcutKeys = Keys.LButton | Keys.RButton | Keys.ShiftKey | Keys.Space | Keys.Control;
                        break;
                    case 4:
                        menuItem.ShortcutKeys = Keys.MButton | Keys.ShiftKey | Keys.Space | Keys.Control;
                        break;
                    case 5:
                        menuItem.ShortcutKeys = Keys.LButton | Keys.MButton | Keys.ShiftKey | Keys.Space | Keys.Control;
                        break;
                    case 6:
                        menuItem.ShortcutKeys = Keys.RButton | Keys.MButton | Keys.ShiftKey | Keys.Space | Keys.Control;
                        break;
                    case 7 :
                        menuItem.ShortcutKeys = Keys.LButton | Keys.RButton | Keys.MButton | Keys.ShiftKey | Keys.Space | Keys.Control;
                        break;
                    case 8:
                        menuItem.ShortcutKeys = Keys.Back | Keys.ShiftKey | Keys.Space | Keys.Control;
                        break;
                    case 9:
                        menuItem.ShortcutKeys = Keys.LButton | Keys.Back | Keys.ShiftKey | Keys.Space | Keys.Control;
                        break;
                }
                // The shortcut still fires, but the menu does not show the odd-looking key
                // combination next to the entry.
                menuItem.ShowShortcutKeys = false;

                // The lambda captures the loop's own menuItem, so each entry reopens its own
                // course file.
                menuItem.Click += delegate {
                    ProjectOpen(menuItem.CourseVisited.CourseFileName);
                    
                };

                // Add it to our list of Course items so we can remove all of them later
                courseVisitedItems.Add(menuItem);

                // Insert in sorted order
                int index = 11 + numCourseVisited;
                    menuStripItemFile.DropDownItems.Insert(index, menuItem);
                    // The entry right after a new course item gets a separator unless one is
                    // already there, so the list stays cut off from the items below it.
                    if (courseVisitedItems.Count > 0 && 
                        menuStripItemFile.DropDownItems[index + 1].GetType().ToString() != "System.Windows.Forms.ToolStripSeparator")
                    {
                        menuStripItemFile.DropDownItems.Insert(index+1, new System.Windows.Forms.ToolStripSeparator());
                    }
            }
        }

        #endregion

        #region Updates
        // Generic redraw UI 
        // Prefer to use MainForm to consilidate redraw code
        public override void Refresh() {
            base.Refresh();
        }
        #endregion

        #region Graph Drawing
        // Redraws the Graph UI
        internal static void Draw(DrawReason drawReason) {
            // Draw is static and does nothing until the window and its graph canvas exist.
            if (pathManagerApplication != null && pathManagerApplication.graphCanvasControl != null) {
                pathManagerApplication.graphCanvasControl.Draw(drawReason);
            }
        }



        #endregion

        #region Menu Helpers

        public FocusedArea FocusedArea {
            get {
                return _focused;
            }
        }

        private bool IsProEnabled {

            get {
                string username = Belnotro.Main.Management.Domain.UserPreferencesManager.CurrentUser;
                if (String.IsNullOrEmpty(username)) {
                    return false;
                }
                UserCredentials user = Belnotro.Main.Management.Domain.UserPreferencesManager.GetUser(username);
                if (user == null) {
                    return false;
                }
                return user.LicenseType == Belnotro.AppCloud.Licensing.LicenseType.Pro;
            }
        }

        internal void SetProVersionMenuItems(bool enableControls) {
            // Upgrade entries show only for users without a Pro license; a missing user or an
            // empty name counts as not Pro.
            menuStripSubItemHelpUpgrade.Enabled = !IsProEnabled;
            menuStripSubItemHelpUpgrade.Visible = !IsProEnabled;

            bool proEnabled = false;
            bool showRemoveAllUsersOption = false;
            menuStripSubItemHelpDisablePro.Enabled = proEnabled;
            menuStripSubItemHelpDisablePro.Visible = proEnabled;
            menuStripSubItemHelpRemoveAllUsers.Visible = showRemoveAllUsersOption;

            buttonBarDashboard.Enabled = true;
            buttonBarGetPro.Visible = !IsProEnabled;

            if (enableControls) {
                EnableControls();
            }
        }

        internal void EnableControls(Control control) {
            // The previous area is kept so the editing node is redrawn only when focus actually
            // moves to another area.
            FocusedArea lastFocusedArea = _focused;

            if (control is StoryMapDrawingControl) {
                focusedObjectText.Text = "Story";
                _focused = FocusedArea.Story;
            }
            else if (control is DesignControl) {
                focusedObjectText.Text = "Design Control";
                _focused = FocusedArea.DesignCenter;
            }
            else if (control is PageEditorControl || control is PageEditorLayoutControl) {
                focusedObjectText.Text = "Page Editor";
                _focused = FocusedArea.PageEditor;
            }
            else {
                focusedObjectText.Text = "Other";
                _focused = FocusedArea.Other;
            }

            if (lastFocusedArea != _focused) {
                // force re-draw of editing node if our focus has changed
                INode editingNode = EditManagerBase.Current.EditingNode;
                if (editingNode != null) {
                    ((IDrawableNode)editingNode).ReDraw();
                }
            }

        }
		
        private void enableSubMenus(ToolStripMenuItem Parent)
        {
            foreach (ToolStripItem Item in Parent.DropDownItems)
            { Item.Enabled = Parent.Enabled; }
        }

        internal void EnableControls() {
            // Menus may only be touched on the UI thread, so calls from other threads are sent
            // there.
            if (InvokeRequired) {
                this.Invoke(new EnableControlsCallback(EnableControls));
                return;
            }

            // coming back from the Graph canvas we'll have select nodes so this never gets hit
            // coming from the page editor, we'll still have selected nodes, but again, we won't be able to save/moveto 
            // this removes that issue

            enableControls(StoryFileManager.IsStoryLoaded && !ApplicationDelegate.IsInitializing);
        }


        private void enableControls(bool enabled) {
            // this code is getting called after exit processing somehow??
            if (Disposing || m_isClosing) {
                return;
            }
            // don't know why we need to do this, but some paths in the code seem to be bypassing
            SetupUserLoginInformation();

            bool isEditing = EditManagerBase.Current.IsEditingMeasure;

            // Close and PowerPoint depend only on a loaded story, not on start-up having finished.
            menuStripSubItemFileClose.Enabled = StoryFileManager.IsStoryLoaded;
            menuStripSubItemFilePowerPoint.Enabled = StoryFileManager.IsStoryLoaded;

            menuStripSubItemFileSave.Enabled = enabled;
            menuStripSubItemFileSaveAs.Enabled = enabled;
            menuStripSubItemFileShare.Enabled = enabled;

            menuStripItemEdit.Enabled = menuStripItemEdit.Visible = enabled;
            // enableSubMenus copies the parent's state to every child, so the specific Insert and
            // View items set below must come after it to override it.
            enableSubMenus(menuStripItemEdit);
            menuStripItemView.Enabled = menuStripItemView.Visible = enabled;
            enableSubMenus(menuStripItemView);
            menuStripItemInsert.Enabled = menuStripItemInsert.Visible = enabled;
            enableSubMenus(menuStripItemInsert);

            menuStripSubItemFilePreview.Enabled = menuStripSubItemFilePreview.Visible = enabled;
            menuStripSubItemToolsFormInformation.Enabled = enabled;
            menuStripSubItemToolsELearning.Enabled = enabled;
            menuStripSubItemToolsSpellCheck.Enabled = enabled;
            menuStripSubItemToolsAudio.Enabled = enabled;

            // Insert items need a page being edited; these settings replace the blanket state set
            // above.
            menuStripSubItemInsertAnimation.Enabled = isEditing;
            menuStripSubItemInsertAudio.Enabled = isEditing;
            menuStripSubItemInsertImage.Enabled = isEditing;
            menuStripSubItemInsertTextBox.Enabled = isEditing;
            menuStripSubItemInsertVideo.Enabled = isEditing;
            // This second setting of the Audio tool is the one that stays, so it follows editing
            // state.
            menuStripSubItemToolsAudio.Enabled = isEditing;
            menuStripSubItemToolsVideo.Enabled = isEditing;
            menuStripSubItemInsertShape.Enabled = isEditing;
            menuStripSubItemInsertButton.Enabled = isEditing;
            menuStripSubItemInsertComponent.Enabled = isEditing;
            menuStripSubItemViewPageProperties.Enabled = isEditing;

            buttonBarSave.Enabled = enabled;
            buttonBarShare.Enabled = enabled;
            buttonBarText.Enabled = isEditing;
            buttonBarShape.Enabled = isEditing;
            buttonBarButton.Enabled = isEditing;
            buttonBarAudio.Enabled = isEditing;


            buttonBarPreviewStory.Enabled = enabled;
            // Page preview also needs at least one selected node.
            buttonBarPreviewPages.Enabled = StorySelectionManager.Count > 0 ? enabled : false;

            buttonBarChart.Enabled = isEditing;

            // Edit and chapter items run last so their focus-based rules override the blanket Edit
            // submenu state.
            setEditMenuItems();
            setChapterMenuItems();
        }


        private void updatePreviewMenuItems() {
            // Page preview needs a loaded story and a selection.
            bool enableButtons = StorySelectionManager.Count > 0 && StoryFileManager.IsStoryLoaded;

            buttonBarPreviewContextMenuStrip.Items[Belnotro.Properties.ToolBarButtons.Default.PreviewPage].Enabled = enableButtons;
            menuStripSubItemPreviewPage.Enabled = enableButtons;

            PreviewButton_CheckedChanged(GetSelectedToolStripButton(buttonBarPreviewContextMenuStrip), null); // refresh which selection is highlighted
        }

        private void setEditMenuItems() {
            if (_focused == FocusedArea.Story) {
                menuStripSubItemEditCut.Enabled = StoryEditService.IsCutAllowed;
                menuStripSubItemEditCopy.Enabled = StoryEditService.IsCopyAllowed;
                menuStripSubItemEditPaste.Enabled = StoryEditService.IsPasteAllowed;
                menuStripSubItemEditDelete.Enabled = StoryEditService.IsDeleteAllowed;
                // Select All stays enabled even with nothing to select.
                menuStripSubItemEditSelectAll.Enabled = true; // always allowed - even if empty
                menuStripSubItemEditGroup.Text = "Group";
                menuStripSubItemEditGroup.Enabled = StoryEditService.IsGroupIntoChapterAllowed;
                menuStripSubItemEditUngroup.Enabled = StoryEditService.IsUpgroupChapterAllowed;
            }
            else if (_focused == FocusedArea.PageEditor) {
                menuStripSubItemEditCut.Enabled = DesignControl.Manager.IsCutAllowed;
                menuStripSubItemEditCopy.Enabled = DesignControl.Manager.IsCopyAllowed;
                menuStripSubItemEditPaste.Enabled = DesignControl.Manager.IsPasteAllowed;
                menuStripSubItemEditDelete.Enabled = DesignControl.Manager.IsDeleteAllowed;
                menuStripSubItemEditSelectAll.Enabled = true; // always allowed - even if no child
                // A non-null result is used as the menu label and enables grouping; null means
                // grouping is not possible.
                string groupTestResult = DesignControl.Manager.IsGroupAllowed;
                if (groupTestResult != null)
                {
                    menuStripSubItemEditGroup.Text = groupTestResult;
                    menuStripSubItemEditGroup.Enabled = true;
                }
                else
                {
                    menuStripSubItemEditGroup.Text = "Group";
                    menuStripSubItemEditGroup.Enabled = false;
                }

                menuStripSubItemEditUngroup.Enabled = DesignControl.Manager.IsUngroupAllowed;
            }
            else {
                menuStripSubItemEditCut.Enabled = false;
                menuStripSubItemEditCopy.Enabled = false;
                menuStripSubItemEditPaste.Enabled = false;
                menuStripSubItemEditDelete.Enabled = false;
                menuStripSubItemEditSelectAll.Enabled = false;
                menuStripSubItemEditGroup.Enabled = false;
                menuStripSubItemEditUngroup.Enabled = false;
            }
        }


        #endregion

        #region KeyPresses
        protected override void OnKeyUp(KeyEventArgs e) {
            if (e.KeyCode == Keys.ControlKey) {
                isControlKeyDown = false;
            }
            else if (e.KeyCode == Keys.ShiftKey) {
                isShiftKeyDown = false;
            }
            base.OnKeyUp(e);
        }

        protected override void OnKeyDown(KeyEventArgs e) {
            // The flag is cleared for each key-down and read by OnKeyPress, so it only ever covers
            // the current keystroke.
            _keypressHandled = false;
            // isControlKeyDown reflects the previous key-down, so Ctrl must already be held before
            // the letter key arrives.
            if (isControlKeyDown) {
                if (e.KeyCode == Keys.V) {
                    if (_focused == FocusedArea.Story) {
                        StoryEditService.Paste();
                        _keypressHandled = true;
                    }
                    else if (_focused == FocusedArea.PageEditor) {
                        // In the page editor the manager reports whether it acted, so a refused
                        // paste leaves the keystroke unhandled for other controls.
                        _keypressHandled = DesignControl.Manager.Paste();
                    }
                }
                else if (e.KeyCode == Keys.X) {
                    if (_focused == FocusedArea.Story) {
                        StoryEditService.Cut();
                        _keypressHandled = true;
                    }
                    else if (_focused == FocusedArea.PageEditor) {
                        _keypressHandled = DesignControl.Manager.Cut();
                    }
                }
                else if (e.KeyCode == Keys.C) {
                    if (_focused == FocusedArea.Story) {
                        StoryEditService.Copy();
                        _keypressHandled = true;
                    }
                    else if (_focused == FocusedArea.PageEditor) {
                        _keypressHandled = DesignControl.Manager.Copy();
                    }
                }
                else if (e.KeyCode == Keys.A) { // ctrl + a is select all
                    if (_focused == FocusedArea.Story) {
                        StorySelectionManager.SelectAll(); _keypressHandled = true;
                    }
                    else if (_focused == FocusedArea.PageEditor) {
                        DesignControl.Manager.SelectAll(); _keypressHandled = true;
                    }
                }
                else if (e.KeyCode == Keys.G) // ctrl + g is group
                {
                    // Ctrl+Shift+G ungroups and Ctrl+G groups; Shift state comes from an earlier
                    // key-down, as with Control.
                    if (isShiftKeyDown) {
                        if (_focused == FocusedArea.Story) {
                            StoryEditService.UngroupSelectedChapters();
                            _keypressHandled = true;
                        }
                        else if (_focused == FocusedArea.PageEditor) {
                            DesignControl.Manager.Ungroup(); _keypressHandled = true;
                        }
                    }
                    else {
                        if (_focused == FocusedArea.Story) {
                            StoryEditService.GroupSelectionIntoChapter();
                            _keypressHandled = true;
                        }
                        else if (_focused == FocusedArea.PageEditor) {
                            DesignControl.Manager.Group();
                            _keypressHandled = true;
                        }
                    }
                }
                // Control is cleared after any Ctrl combination, and set again below only if this
                // event still has Ctrl down.
                isControlKeyDown = false;
            }
            else if (e.KeyCode == Keys.Delete) {
                if (_focused == FocusedArea.Story) {
                    StoryEditService.Delete();
                    _keypressHandled = true;
                }
                else if (_focused == FocusedArea.PageEditor) {
                    _keypressHandled = DesignControl.Manager.Delete();
                }
            }

            // These are set after handling, so they affect the next keystroke, not this one.
            if (e.Control) {
                isControlKeyDown = true;
            }
            if (e.Shift) {
                isShiftKeyDown = true;
            }

            base.OnKeyDown(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e) {
            // The DesignMainControl keystroke handling is at a lower level
            //       than regular controls, so a key pressed getting handled
            //       in DesignControl gets handled again at a higher level.
            //       If the DMC setting handled flag is set, mark it handled here.
            //       Otherwise, non-intended keypress actions will occur.
            if (_keypressHandled) {
                e.Handled = true;
                _keypressHandled = false;
            }
            base.OnKeyPress(e);
        }

        #endregion

    }

    #endregion

}
