/*
 * Handles the main form's Edit, View, Preview, preferences and Help menu commands. Undo and redo
 * first look at the top command on the undo controller to find the node it belongs to. If that
 * node is not the one being edited, the handler selects it, redraws, records the direction in
 * _redo and starts _undoTimer instead of undoing at once. Cut, copy, paste, delete, select-all and
 * grouping are sent as synthetic keystrokes, so whichever control has focus handles them. Preview
 * handlers build node lists in layout order and pass them with a root node to
 * PreviewControl.Preview. Help methods find documents beside the executable and can try a remote
 * help page first.
 */
using System;
using System.Windows.Forms;
using Belnotro.Main.Event;
using Belnotro.Main.Management;
using Belnotro.Main.Management.Domain;
using Belnotro.Main.Management.Draw;
using Belnotro.Main.Service.Application;
using Belnotro.Main.View.ProjectView;
using Belnotro.Main.View.Text;
using Belnotro.Main.View.UserView;
using Belnotro.Properties;
using Belnotro.UIComponents.View.CustomControls;
using Belnotro.Utils.Win32;

namespace Belnotro.Main.View
{
    /// <summary>
    /// Application main form(window).
    /// </summary>
    public partial class PathManagerApplication : Form, IEventListener
    {
        #region Edit Menu Bar Handlers

        /// <summary>
        /// Picks the command by comparing sender with each menu item in turn. A sender that matches
        /// none of them falls through to GetComingText.
        /// </summary>
        private void editMenuItem_Click (object sender, EventArgs e)
        {
            UndoRedo.UndoController uc = ApplicationManagerBase.Current.UndoController;
            // Read once, before any branch. If the controller is already inside an undo or redo, a
            // click on Undo or Redo returns without doing anything.
            bool isInUndo = uc.InUndoRedo;
            Framework.UndoRedo.UndoResourceCommand rcmd = null;
            DesignCenter.Management.PageEditorUndoCommand pcmd = null;
            DesignCenter.Management.PageEditorCompoundUndo msg = null;
            // Starts as the node being edited. If no known command type is on top of the stack, it
            // stays equal to EditingNodeId, and the click goes straight to uc.Undo or uc.Redo.
            int editNodeId = EditManagerBase.Current.EditingNodeId;

            if (sender == this.menuStripSubItemEditUndo) {
                if (isInUndo) {
                    return;
                }
                // PeekUndo is checked against three types in order: page editor command, then
                // compound undo, then resource command. The first match supplies the node id.
                if ((pcmd = uc.PeekUndo () as DesignCenter.Management.PageEditorUndoCommand) != null) {
                    editNodeId = pcmd.NodeId;
                }
                else if ((msg = uc.PeekUndo () as DesignCenter.Management.PageEditorCompoundUndo) != null) {
                    editNodeId = msg.NodeId;
                }
                // A resource command is only looked for when neither page editor type matched, so
                // a page editor command always wins.
                if (pcmd == null && msg == null) {
                    if ((rcmd = uc.PeekUndo () as Framework.UndoRedo.UndoResourceCommand) != null) {
                        editNodeId = rcmd.NodeId;
                    }
                }
                // Example: node 5 is being edited and the top undo belongs to node 7. Node 7 is
                // selected and the graph is redrawn for the selection change. The undo itself is
                // not run in this branch; only the timer is started.
                if (editNodeId != EditManagerBase.Current.EditingNodeId) {
                    //
                    // Mash together a what-if editor
                    //
                    StorySelectionManager.Add (editNodeId, true, true);
                    Draw (Main.View.NodeEdgeSetView.Graph.DrawReason.SelectionChange);
                    // false records that the deferred action is an undo; the redo branch sets
                    // true.
                    _redo = false;
                    _undoTimer.Start ();
                }
                else {
                    //
                    // Actually undoing the things we're editing, this is what happens on success through the other if-then-else path
                    //
                    uc.Undo ();
                }
            }
            else if (sender == this.menuStripSubItemEditRedo) {
                // Mirrors the undo branch, but peeks the redo side of the controller.
                if (isInUndo) {
                    return;
                }
                // Same type order as undo: page editor command, then compound, then resource
                // command.
                if ((pcmd = uc.PeekRedo () as DesignCenter.Management.PageEditorUndoCommand) != null) {
                    editNodeId = pcmd.NodeId;
                }
                else if ((msg = uc.PeekRedo () as DesignCenter.Management.PageEditorCompoundUndo) != null) {
                    editNodeId = msg.NodeId;
                }
                if (pcmd == null && msg == null) {
                    if ((rcmd = uc.PeekRedo () as Framework.UndoRedo.UndoResourceCommand) != null) {
                        editNodeId = rcmd.NodeId;
                    }

                }
                // As with undo, a redo that belongs to another node first moves the selection
                // there and defers the redo to the timer.
                if (editNodeId != EditManagerBase.Current.EditingNodeId) {
                    //
                    // Mash together a what-if editor
                    //
                    StorySelectionManager.Add (editNodeId, true, true);
                    Draw (Main.View.NodeEdgeSetView.Graph.DrawReason.SelectionChange);
                    // true marks the deferred action as a redo for whoever reads _redo when the
                    // timer fires.
                    _redo = true;
                    _undoTimer.Start ();
                }
                else {
                    //
                    // Actually redoing the things we're editing, this is what happens on success through the other if-then-else path
                    //
                    uc.Redo ();
                }
            }
            else if (sender == this.menuStripSubItemEditCut) {
                // Cut is sent as Ctrl down, X down, X up, Ctrl up. Ctrl must be pressed before X
                // and released after it, or the focused control receives a plain X keystroke.
                User32.keybd_event ((byte)Keys.ControlKey, 0, User32.KEYEVENTF_EXTENDEDKEY | User32.KEYEVENTF_KEYDOWN, 0);
                User32.keybd_event ((byte)Keys.X, 0, User32.KEYEVENTF_EXTENDEDKEY | User32.KEYEVENTF_KEYDOWN, 0);
                User32.keybd_event ((byte)Keys.X, 0, User32.KEYEVENTF_EXTENDEDKEY | User32.KEYEVENTF_KEYUP, 0);
                User32.keybd_event ((byte)Keys.ControlKey, 0, User32.KEYEVENTF_EXTENDEDKEY | User32.KEYEVENTF_KEYUP, 0);
            }
            else if (sender == this.menuStripSubItemEditCopy) {
                // Copy uses the same Ctrl-wrapped sequence with C.
                User32.keybd_event ((byte)Keys.ControlKey, 0, User32.KEYEVENTF_EXTENDEDKEY | User32.KEYEVENTF_KEYDOWN, 0);
                User32.keybd_event ((byte)Keys.C, 0, User32.KEYEVENTF_EXTENDEDKEY | User32.KEYEVENTF_KEYDOWN, 0);
                User32.keybd_event ((byte)Keys.C, 0, User32.KEYEVENTF_EXTENDEDKEY | User32.KEYEVENTF_KEYUP, 0);
                User32.keybd_event ((byte)Keys.ControlKey, 0, User32.KEYEVENTF_EXTENDEDKEY | User32.KEYEVENTF_KEYUP, 0);
            }
            else if (sender == this.menuStripSubItemEditPaste) {
                // Paste uses the same Ctrl-wrapped sequence with V.
                User32.keybd_event ((byte)Keys.ControlKey, 0, User32.KEYEVENTF_EXTENDEDKEY | User32.KEYEVENTF_KEYDOWN, 0);
                User32.keybd_event ((byte)Keys.V, 0, User32.KEYEVENTF_EXTENDEDKEY | User32.KEYEVENTF_KEYDOWN, 0);
                User32.keybd_event ((byte)Keys.V, 0, User32.KEYEVENTF_EXTENDEDKEY | User32.KEYEVENTF_KEYUP, 0);
                User32.keybd_event ((byte)Keys.ControlKey, 0, User32.KEYEVENTF_EXTENDEDKEY | User32.KEYEVENTF_KEYUP, 0);
            }
            else if (sender == this.menuStripSubItemEditDelete) {
                // Delete is a single key with no modifier, so only a press and a release are sent.
                User32.keybd_event ((byte)Keys.Delete, 0, User32.KEYEVENTF_EXTENDEDKEY | User32.KEYEVENTF_KEYDOWN, 0);
                User32.keybd_event ((byte)Keys.Delete, 0, User32.KEYEVENTF_EXTENDEDKEY | User32.KEYEVENTF_KEYUP, 0);
            }
            else if (sender == this.menuStripSubItemEditSelectAll) {
                // Select all uses the Ctrl-wrapped sequence with A.
                User32.keybd_event ((byte)Keys.ControlKey, 0, User32.KEYEVENTF_EXTENDEDKEY | User32.KEYEVENTF_KEYDOWN, 0);
                User32.keybd_event ((byte)Keys.A, 0, User32.KEYEVENTF_EXTENDEDKEY | User32.KEYEVENTF_KEYDOWN, 0);
                User32.keybd_event ((byte)Keys.A, 0, User32.KEYEVENTF_EXTENDEDKEY | User32.KEYEVENTF_KEYUP, 0);
                User32.keybd_event ((byte)Keys.ControlKey, 0, User32.KEYEVENTF_EXTENDEDKEY | User32.KEYEVENTF_KEYUP, 0);
            }
            else if (sender == this.menuStripSubItemEditGroup) {
                // Group is sent as Ctrl+G.
                User32.keybd_event ((byte)Keys.ControlKey, 0, User32.KEYEVENTF_EXTENDEDKEY | User32.KEYEVENTF_KEYDOWN, 0);
                User32.keybd_event ((byte)Keys.G, 0, User32.KEYEVENTF_EXTENDEDKEY | User32.KEYEVENTF_KEYDOWN, 0);
                User32.keybd_event ((byte)Keys.G, 0, User32.KEYEVENTF_EXTENDEDKEY | User32.KEYEVENTF_KEYUP, 0);
                User32.keybd_event ((byte)Keys.ControlKey, 0, User32.KEYEVENTF_EXTENDEDKEY | User32.KEYEVENTF_KEYUP, 0);
            }
            else if (sender == this.menuStripSubItemEditUngroup) {
                // Ungroup is Ctrl+Shift+G. The modifiers are released in the reverse of the order
                // they were pressed.
                User32.keybd_event ((byte)Keys.ControlKey, 0, User32.KEYEVENTF_EXTENDEDKEY | User32.KEYEVENTF_KEYDOWN, 0);
                User32.keybd_event ((byte)Keys.ShiftKey, 0, User32.KEYEVENTF_EXTENDEDKEY | User32.KEYEVENTF_KEYDOWN, 0);
                User32.keybd_event ((byte)Keys.G, 0, User32.KEYEVENTF_EXTENDEDKEY | User32.KEYEVENTF_KEYDOWN, 0);
                User32.keybd_event ((byte)Keys.G, 0, User32.KEYEVENTF_EXTENDEDKEY | User32.KEYEVENTF_KEYUP, 0);
                User32.keybd_event ((byte)Keys.ShiftKey, 0, User32.KEYEVENTF_EXTENDEDKEY | User32.KEYEVENTF_KEYUP, 0);
                User32.keybd_event ((byte)Keys.ControlKey, 0, User32.KEYEVENTF_EXTENDEDKEY | User32.KEYEVENTF_KEYUP, 0);
            }
            else if (sender == this.menuStripSubItemEditFind) {
                // Edit -> Find
                var frm = FindReplaceForm.Instance;
                // FindReplaceForm.Instance is shared by Find and Replace. The mode is set before
                // Show, so the same window switches between find and replace.
                frm.ReplaceMode = false;
                frm.Show (this);
            }
            else if (sender == this.menuStripSubItemEditReplace) {
                // Same shared window as Find, opened in replace mode.
                var frm = FindReplaceForm.Instance;
                frm.ReplaceMode = true;
                frm.Show (this);
            }
            else {

                // Any other Edit menu sender ends here.
                this.GetComingText ();
            }

        }

        /// <summary>
        /// Copies the StoryEditService permission flags into the Enabled state of the chapter
        /// toolbar menu and the Insert menu. Toolbar items are looked up by the key names in
        /// ToolBarButtons.Default. New Chapter and Insert Chapter share one flag.
        /// </summary>
        private void setChapterMenuItems ()
        {
            buttonBarChapterContextMenuStrip.Items[ToolBarButtons.Default.ChapterNew].Enabled = StoryEditService.IsNewChapterAllowed;
            buttonBarChapterContextMenuStrip.Items[ToolBarButtons.Default.ChapterGroup].Enabled = StoryEditService.IsGroupIntoChapterAllowed;
            buttonBarChapterContextMenuStrip.Items[ToolBarButtons.Default.ChapterUngroup].Enabled = StoryEditService.IsUpgroupChapterAllowed;
            this.menuStripSubItemInsertChapter.Enabled = StoryEditService.IsNewChapterAllowed;
            this.menuStripSubItemInsertPage.Enabled = StoryEditService.IsNewPageAllowed;
        }
        #endregion Edit Menu Bar Handlers

        #region View Menu Bar Handlers

        private void menuItemPublishSettings_Click (object sender, EventArgs e)
        {
        }

        private void menuItemObjectives_Click (object sender, EventArgs e)
        {
            // Pending edits are saved through EditManagerBase before the modal ObjectivesForm
            // opens. ShowDialog blocks until the form closes.
            EditManagerBase.Current.Save ();
            ObjectivesForm objectives = new ObjectivesForm ();
            objectives.ShowDialog (this);
        }

        #endregion View Menu Bar Handlers

        #region Preview Menu and Button Bar Handlers

        /// <summary>
        /// Goes through the toolbar button's own click handling by calling PerformClick, so it acts
        /// as if the user had pressed the button.
        /// </summary>
        internal void PreviewPage ()
        {
            buttonBarPreviewPages.PerformClick ();
        }

        /// <summary>
        /// The sender must be a ToolStripMenuItem whose Tag holds an INode, or the casts throw.
        /// Without a current story, nothing happens.
        /// </summary>
        internal void previewPage_Click (object sender, EventArgs e)
        {
            var story = StoryFileManager.CurrentStory;
            if (story != null) {
                var node = (Domain.Interfaces.INode)((ToolStripMenuItem)sender).Tag;
                // A measure is previewed on its own, as a one-item list with itself as the root.
                if (node is Domain.Interfaces.IMeasure) {
                    var m = (Domain.Interfaces.IMeasure)node;
                    Main.View.PreviewView.PreviewControl.Preview (new System.Collections.Generic.List<Belnotro.Domain.Interfaces.INode> { (Belnotro.Domain.Interfaces.INode)m }, (Belnotro.Domain.Interfaces.INode)m);
                }
                else if (node is Domain.Interfaces.ISequence) {
                    var c = (Domain.Interfaces.ISequence)node;

                    var selectedChapter = new System.Collections.Generic.List<Belnotro.Domain.Interfaces.INode> ();
                    selectedChapter.Add ((Belnotro.Domain.Interfaces.INode)c);
                    // The list holds the chapter first, followed by its nodes in layout order.
                    selectedChapter.AddRange (story.Nodes.InLayoutOrder (((Domain.Interfaces.INode)c).NodeId));

                    // Follows path starts down through nested sequences until it reaches something
                    // that is not a sequence with children. Example: a chapter whose start is a
                    // sub-chapter that starts with a page stops at that page. A null at any step
                    // means there are no pages.
                    var first = story.Nodes.GetPathStart (((Domain.Interfaces.INode)c).NodeId);
                    while (first != null && first is Domain.Interfaces.ISequence && ((Domain.Interfaces.ISequence)first).Children.Count > 0) {
                        first = story.Nodes.GetPathStart (first.NodeId);
                    }

                    // Only a null result stops the preview. A chain that ends in an empty sequence
                    // still goes on to Preview.
                    if (first == null) {
                        Announcer.Display ("Chapter does not contain any pages.", "Bad Preview", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return;
                    }

                    Main.View.PreviewView.PreviewControl.Preview (selectedChapter, (Belnotro.Domain.Interfaces.INode)c);
                }
            }
        }

        /// <summary>
        /// Needs a current story and at least one selected node. Selected nodes come back in layout
        /// order, and their roots are worked out from that list.
        /// </summary>
        private void previewSelection_Click (object sender, EventArgs e)
        {
            var story = StoryFileManager.CurrentStory;
            if (story != null && StorySelectionManager.Count > 0) {
                var selectedNodes = new System.Collections.Generic.List<Belnotro.Domain.Interfaces.INode> (Management.Domain.NodeEdgeSetManager.GetSelectedNodesInLayoutOrder (StorySelectionManager.SelectedNodeEdgeSets));
                var rootNodes = Management.Domain.NodeEdgeSetManager.GetRootNodes (selectedNodes);
                // Example: two pages selected with no edge between them give two roots, so a
                // message is shown and no preview runs.
                if (rootNodes.Count != 1) {
                    Announcer.Display ("Cannot preview unconnected pages.", "Bad Preview", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                var selection = new System.Collections.Generic.List<Belnotro.Domain.Interfaces.INode> ();
                foreach (var node in selectedNodes) {
                    selection.Add (node);
                    // Each sequence that has children is followed at once by its own nodes in
                    // layout order, so chapter contents appear right after the chapter.
                    if (node is Domain.Interfaces.ISequence && ((Domain.Interfaces.ISequence)node).Children.Count > 0) {
                        selection.AddRange (story.Nodes.InLayoutOrder (node.NodeId));
                    }
                }
                Main.View.PreviewView.PreviewControl.Preview (selection, rootNodes [0]);
            }
        }

        private void previewStory_Click (object sender, EventArgs e)
        {
            // Passes no node list and no root node.
            Main.View.PreviewView.PreviewControl.Preview (null, null);
        }

        #endregion Preview Menu and Button Bar Handlers

        #region Menu Bar Handlers

        /// <summary>
        /// Returns the chosen paths, or null when the dialog is cancelled or nothing was chosen.
        /// The dialog is disposed in finally, even if ShowDialog throws.
        /// </summary>
        private System.Collections.Generic.List<string> getFlybraryObject (string title)
        {
            var files = new System.Collections.Generic.List<string> ();
            var openFile = new OpenFileDialog ();
            try {
                openFile.InitialDirectory = UserPreferencesManager.DefaultDocumentLocation;
                openFile.RestoreDirectory = true;
                // The filter has three entries: templates, components and effects. The templates
                // entry also matches *.fbm, which its label does not show.
                openFile.Filter = "Templates (*.fpt; *.fpm)|*.fpt; *.fpm; *.fbm " +
                            "|Components (*.fpc)|*.fpc|Effects (*.fpe)|*.fpe";

                openFile.Title = title;
                openFile.Multiselect = true;
                openFile.CheckFileExists = true;
                openFile.CheckPathExists = true;
                openFile.ValidateNames = true;

                var drlt = openFile.ShowDialog (this);
                // FileNames is copied before the result is checked, so the null return covers both
                // Cancel and an empty selection.
                files.AddRange (openFile.FileNames);
                if (drlt == DialogResult.Cancel || files.Count == 0)
                    return null;

                // Only the folder of the first selected file is stored as the next starting
                // location.
                UserPreferencesManager.DefaultDocumentLocation = System.IO.Path.GetDirectoryName (files [0]);

            }
            finally {
                if (openFile != null) {
                    openFile.Dispose ();
                }
            }
            return files;
        }

        private void menuItemUserPreferences_Click (object sender, EventArgs e)
        {
            // Both preference events are wired only while the modal dialog is open. The finally
            // block unwires them and disposes the dialog, so the form keeps no subscription to it
            // afterwards.
            var dialog = new UserPreferencesForm ();
            try {
                dialog.UpDownCourseListSizeChanged += userPreferencesForm_UpDownCourseListSizeChanged;
                dialog.ToolBarVisibilityChanged += userPreferencesForm_ToolBarVisibilityChanged;

                dialog.StartPosition = FormStartPosition.CenterParent;
                dialog.ShowDialog (this);
            }
            finally {
                dialog.UpDownCourseListSizeChanged -= userPreferencesForm_UpDownCourseListSizeChanged;
                dialog.ToolBarVisibilityChanged -= userPreferencesForm_ToolBarVisibilityChanged;
                dialog.Dispose ();
                // Because of this bug (4.0, VS11?): http://stackoverflow.com/questions/20772473/focus-issue-after-showing-modal-dialog 
                // We'll set focus on ourselves after showing the dialog
                this.Focus ();
            }
        }

        private void userPreferencesForm_ToolBarVisibilityChanged (object sender, EventArgs e)
        {
            // Reads the stored preference instead of the event arguments, so the toolbar always
            // matches what was saved.
            buttonBarPanel.Visible = Management.Domain.UserPreferencesManager.DisplaySettings.ShowToolBar;
        }

        private void userPreferencesForm_UpDownCourseListSizeChanged (object sender, EventArgs e)
        {
            // Rebuilds the visited-courses menu after the list size preference changes.
            setCoursesVisitedMenu ();
        }


        #endregion Menu Bar Handlers



        #region Help Menu Bar Handlers

        /// <summary>
        /// Both paths are rebuilt on each read from the current execution directory and a fixed
        /// folder name.
        /// </summary>
        public static string ApplicationDocumentsDirectory
        {
            get  {
                return System.IO.Path.Combine (Belnotro.FileManager.Current.ExecutionDirectory, DocumentsFolderName);
            }
        }

        public static string ApplicationHelpDirectory
        {
            get {
                return System.IO.Path.Combine (Belnotro.FileManager.Current.ExecutionDirectory, HelpFolderName);
            }
        }

        private void helpOpenUserGuide ()
        {
            // The guide is opened through the shell by file path. Any exception from Process.Start
            // gives an exclamation message, and a missing file gives an error message.
            var documentFile = System.IO.Path.Combine (PathManagerApplication.ApplicationDocumentsDirectory, UserGuideFileName);
            if (System.IO.File.Exists (documentFile) == true) {
                try {
                    // Start the User Guide Document
                    System.Diagnostics.Process.Start (documentFile);
                }
                catch (Exception) {
                    UIComponents.View.CustomControls.Announcer.AnnounceExclamation ("Sorry, but your PC must have Adobe Acrobat Reader to view this file.\nPlease see www.adobe.com.", "User Guide");
                }
            }
            else {
                UIComponents.View.CustomControls.Announcer.AnnounceError ("User Guide document not found.",
                    "User Guide");
            }
        }

        private void helpOpenOnlineHelp ()
        {
            bool local = true; // Open the local (product specific) help content by default
            // Remote help is tried only when the preference is OnlineThenLocal; every other setting
            // goes straight to the local file.
            if (UserPreferencesManager.HelpLoadContext == HelpLoadContext.OnlineThenLocal && UserPreferencesManager.HelpLoadContext != HelpLoadContext.LocalOnly) {
                // Load the remote help file, if able
                UriBuilder urlBuilder = new UriBuilder (DocWebSite);
                // Setting Path replaces any path already in DocWebSite with help/ followed by the
                // help file name.
                urlBuilder.Path = string.Format ("help/{0}", HelpFile);
                System.Net.HttpWebRequest request = null;
                System.Net.HttpWebResponse response = null;
                request = System.Net.WebRequest.Create (urlBuilder.Uri) as System.Net.HttpWebRequest;
                if (request != null) {
                    try {
                        // GetResponse throws WebException for error statuses such as 404. The
                        // catch keeps that exception's Response so the status can still be
                        // checked. With no response at all, response stays null and the local file
                        // is used.
                        response = request.GetResponse () as System.Net.HttpWebResponse;
                    }
                    catch (System.Net.WebException webException) {
                        response = webException.Response as System.Net.HttpWebResponse;
                    }
                    if (response != null) {
                        int statusCode = (int)response.StatusCode;
                        // Example: 200 opens the remote page and skips the local file, while 404
                        // or 500 leaves local true.
                        if (statusCode >= 200 && statusCode <= 299) { // This just means the web item exists and a response was received.
                            local = false;
                            OpenUri (urlBuilder.Uri); // Open the remote help web page
                        }
                    }
                }
            }
            //If we still want to run the local help file.
            if (local == true) {
                // Local fallback. A Win32Exception from starting the file is logged and its stack
                // trace printed, with no message shown to the user.
                var helpFile = System.IO.Path.Combine (ApplicationHelpDirectory, HelpFile);
                if (System.IO.File.Exists (helpFile) == true) {
                    try {
                        // Start the help file here.
                        System.Diagnostics.Process.Start (helpFile);
                    }
                    catch (System.ComponentModel.Win32Exception win32Exception) {
                        FaultTracking.LogException (win32Exception);
                        Utils.StringUtils.PrintStackTrace (win32Exception);
                    }
                }
                else {
                    // A missing local help file is only written to the console, so the user sees
                    // nothing.
                    Console.WriteLine ("The Help file \"" + helpFile + "\" not found: ");
                }
            }
        }

        #endregion Help Menu Bar Handlers

    }
}
