/*
 * Handles the main window's menus and toolbar for this form: edit, tools and help menus,
 * check-state handling for button-bar menus, a debug console, and custom painting and colors. On
 * startup a welcome screen can offer a community story, which is downloaded into the default story
 * folder and returned as a file path. Several auxiliary windows (debug console, patch notes) each
 * keep a single instance in a field, which their close or dispose handlers reset to null. Undo and
 * redo can be deferred by a timer until the design model stops loading, and the update check runs
 * through two dialogs before the app closes for the upgrade.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Belnotro.AutoUpdate;
using Belnotro.AutoUpdate.Library;
using Belnotro.Domain;
using Belnotro.Domain.Management;
using Belnotro.ELC;
using Belnotro.FlashPreview;
using Belnotro.FontLibrary;
using Belnotro.Main.Event;
using Belnotro.Main.Management;
using Belnotro.Main.Management.Domain;
using Belnotro.Main.Service.Domain;
using Belnotro.Main.View.Common;
using Belnotro.PowerPointConverter;
using Belnotro.SessionTracking;
using Belnotro.ThemeEditor;
using Belnotro.UIComponents;
using Belnotro.UIComponents.Dialogs;
using Belnotro.UIComponents.View.CustomControls;
using Belnotro.Utils;
using Belnotro.Utils.Win32;
using Belnotro.WpfControls;
using FlashDetectorLib;
using Belnotro.FlashRecord;
using System.Diagnostics;
using Belnotro.Main.View.NodeEdgeSetView.ControlPanel;

#endregion Using Directives

namespace Belnotro.Main.View
{
    public partial class PathManagerApplication : System.Windows.Forms.Form, IEventListener
    {
        #region Menu Events

        /// <summary>
        /// Returns the first item in the split button's context menu that is checked, whether it is
        /// a ToolStripMenuItem or a ToolStripButton. Items of any other kind are ignored. Returns
        /// null when there is no context menu or nothing is checked.
        /// </summary>
        private System.Windows.Forms.ToolStripItem GetCheckedItem(Belnotro.UIComponents.View.CustomControls.FBSplitButton splitButton)
        {
            if (splitButton.ContextMenuStrip != null)
            {
                foreach (ToolStripItem menuItem in splitButton.ContextMenuStrip.Items)
                {
                    if ((menuItem is ToolStripMenuItem && ((ToolStripMenuItem)menuItem).Checked)
                        || (menuItem is ToolStripButton && (((ToolStripButton)menuItem).Checked)))
                    {
                        return menuItem;
                    }
                }
            }

            return null;
        }

        private void GetComingText()
        {
        }

        /// <summary>
        /// Picks an overload by testing the runtime type name for "ToolStripButton". Any other item
        /// is cast to ToolStripMenuItem, and the sender is cast to FBContextMenuStrip.
        /// </summary>
        private void buttonBarContextMenuItem_Clicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem.GetType().ToString().Contains("ToolStripButton"))
                buttonBarMenuItem_Clicked((ToolStripButton)e.ClickedItem, (FBContextMenuStrip)sender);
            else
            buttonBarMenuItem_Clicked((ToolStripMenuItem)e.ClickedItem, (FBContextMenuStrip)sender);
        }

        /// <summary>
        /// Acts only when the clicked item uses CheckOnClick. It then sets Checked to false on
        /// every CheckOnClick menu item in the menu, including the clicked one itself. Items
        /// without CheckOnClick and non-menu items are left untouched.
        /// </summary>
        private static void buttonBarMenuItem_Clicked(ToolStripMenuItem clickedItem, FBContextMenuStrip menu)
        {
            if (clickedItem.CheckOnClick)
            {
                ToolStripMenuItem sitem;

                foreach (ToolStripItem item in menu.Items)
                {
                    if (item is ToolStripMenuItem)
                    {
                        sitem = item as ToolStripMenuItem;
                        if (sitem.CheckOnClick)
                        {
                            if (sitem != clickedItem)
                            {
                                if (sitem.Checked)
                                {
                                    sitem.Checked = false;
                                }
                            }
                            else
                            {
                                sitem.Checked = false;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same handling as the menu-item overload, but applied to ToolStripButton items: only
        /// CheckOnClick buttons are affected, and each one, the clicked button included, ends with
        /// Checked set to false.
        /// </summary>
        private static void buttonBarMenuItem_Clicked(ToolStripButton clickedItem, FBContextMenuStrip menu)
        {
            if (clickedItem.CheckOnClick)
            {
                ToolStripButton sitem;

                foreach (ToolStripItem item in menu.Items)
                {
                    if (item is ToolStripButton)
                    {
                        sitem = (ToolStripButton)item;
                        if (sitem.CheckOnClick)
                        {
                            if (sitem != clickedItem)
                            {
                                if (sitem.Checked)
                                {
                                    sitem.Checked = false;
                                }
                            }
                            else
                            {
                                sitem.Checked = false;
                            }
                        }
                    }
                }
            }
        }

        private void showDebugWindowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Keeps a single console window open at a time. Clicking again while it is open does
            // nothing, because the field is still set.
            if (this._consoleDialog == null)
            {
                this._consoleDialog = new Belnotro.UIComponents.Dialogs.ConsoleForm(BelnotroMain.ConsoleOut);
                this._consoleDialog.FormClosed += new FormClosedEventHandler(_consoleDialog_FormClosed);
                this._consoleDialog.Show();
            }
        }

        /// <summary>
        /// Clearing the field on close lets the next menu click create a fresh console instead of
        /// reusing a closed form.
        /// </summary>
        void _consoleDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            this._consoleDialog = null;
        }

        /// <summary>
        /// Refreshes the Undo and Redo items each time the Edit menu opens, so their state always
        /// matches the controller at that moment.
        /// </summary>
        private void menuStripItemEdit_DropDownOpening(object sender, EventArgs e)
        {
            Belnotro.UndoRedo.UndoController controller = ApplicationManager.Current.UndoController;

            menuStripSubItemEditUndo.Enabled = controller.CanUndo;
            menuStripSubItemEditRedo.Enabled = controller.CanRedo;

            menuStripSubItemEditUndo.Text = "&Undo";
            // Appends the controller's trimmed action text after the mnemonic label; for example,
            // an UndoText of " Move shape " gives "&Undo Move shape".
            if (menuStripSubItemEditUndo.Enabled && controller.UndoText.Length > 0)
                menuStripSubItemEditUndo.Text = string.Format("{0} {1}", menuStripSubItemEditUndo.Text, controller.UndoText.Trim());

            menuStripSubItemEditRedo.Text = "&Redo";
            if (menuStripSubItemEditRedo.Enabled && controller.RedoText.Length > 0)
                menuStripSubItemEditRedo.Text = string.Format("{0} {1}", menuStripSubItemEditRedo.Text, controller.RedoText.Trim());

            setEditMenuItems();
        }

        /// <summary>
        /// Polls until the design manager is no longer loading a model. Only then does it stop the
        /// timer and run a single undo or redo. The _redo flag is reset after a redo, so the
        /// default action is undo.
        /// </summary>
        void _undoTimer_Tick(object sender, EventArgs e)
        {
            Belnotro.UndoRedo.UndoController controller = ApplicationManager.Current.UndoController;
            if (!Belnotro.DesignCenter.View.DesignControl.Manager.LoadingModel)
            {
                _undoTimer.Stop();
                if (_redo)
                {
                    controller.Redo();
                    _redo = false;
                }
                else
                {
                    controller.Undo();
                }
            }
        }

        /// <summary>
        /// Wraps showWelcomeScreen so that any failure is logged, the splash screen is brought back
        /// if possible, and the form's Opacity is set to 1. It returns null whenever no story path
        /// was produced.
        /// </summary>
        private string displayWelcomeScreen(IWin32Window owner)
        {
            try
            {
                return showWelcomeScreen(owner);
            }
            catch (Exception ex)
            {
                // This inner try keeps a failure to reshow the splash screen from hiding the
                // original exception, which is still logged afterwards.
                try
                {
                    Belnotro.WpfControls.VisualHints.ReshowSplashScreen();
                }
                catch (Exception innerEx)
                {
                    FaultTracking.LogException(innerEx, "Error Reshowing Splash Screen");
                }

                FaultTracking.LogException(ex, "Error Showing Welcome Screen");

                this.Opacity = 1;
            }

            return null;
        }

        /// <summary>
        /// Mono loads the types of WelcomeScreenForm's WPF fields when a method using the form is
        /// compiled, so the form is used here, where displayWelcomeScreen's catch sees that fail.
        /// </summary>
        private string showWelcomeScreen(IWin32Window owner)
        {
            using (WelcomeScreenForm welcomeScreen = new WelcomeScreenForm())
            {
                welcomeScreen.StartPosition = FormStartPosition.Manual;

                // Centers the dialog on the point given by CalculateAppCenter; for example, a
                // center of (800,450) and a 400x300 dialog give Left 600 and Top 300.
                Point position = UIService.CalculateAppCenter();
                welcomeScreen.Left = position.X - (welcomeScreen.Width / 2);
                welcomeScreen.Top = position.Y - (welcomeScreen.Height / 2);

                // The splash screen is paused while the modal dialog is up and is reshown on both
                // the OK path and the cancel path.
                Belnotro.WpfControls.VisualHints.PauseSplashScreen();

                if (welcomeScreen.ShowDialog(owner) == System.Windows.Forms.DialogResult.OK)
                {
                    StorySummary item = welcomeScreen.SelectedStory;

                    Belnotro.WpfControls.VisualHints.ReshowSplashScreen();

                    return DownloadStory(item.Name, item.ItemGuid, item.FileSize);
                }

                Belnotro.WpfControls.VisualHints.ReshowSplashScreen();
            }

            return null;
        }

        /// <summary>
        /// Downloads a community story into the default story folder and returns the file path, or
        /// null on failure. A file that already exists is returned without downloading.
        /// </summary>
        private string DownloadStory(string storyName, Guid itemGuid, int fileSize)
        {
            // Stays true until the download finishes, so the finally block deletes any partial
            // file left by a failed download.
            bool attemptedDownload = true;
            string destFilePath = Path.Combine(StoryFileManager.DefaultPath, storyName + ".fly");

            // Rejects story names that resolve outside the default folder; for example, with
            // DefaultPath C:\Stories, the name "..\Other" resolves to C:\Other.fly and is refused.
            if (!IsPathInsideFolder(StoryFileManager.DefaultPath, destFilePath))
            {
                MessageBox.Show("Unable to locate the story in the community");
                return null;
            }

            if (File.Exists(destFilePath))
            {
                return destFilePath;
            }
            else
            {
                // CreateNew fails if the file appears between the existence check and this call.
                // The call sits outside the try, so its exceptions reach the caller rather than
                // the handlers below.
                Stream file = File.Open(destFilePath, FileMode.CreateNew);

                if (file == null)
                {
                    return null;
                }
                else
                {
                    Belnotro.Services.ProgressStream stream = new Belnotro.Services.ProgressStream(file);
                    try
                    {
                        // Sets the stream's length to the reported file size before the download
                        // writes into it.
                        stream.SetLength(fileSize);

                        StoryFileManager.DownloadStory(itemGuid, stream);

                        attemptedDownload = false;
                    }
                    catch (FileNotFoundException)
                    {
                        MessageBox.Show("Unable to locate the story in the community");
                        return null;
                    }
                    catch (System.Security.Authentication.AuthenticationException)
                    {
                        // Authentication failures return null without showing a message.
                        return null;
                    }
                    catch (IOException)
                    {
                        MessageBox.Show("Error downloading story from the community.\r\nPlease check your internet connection and try again", "Error downloading story");
                        return null;
                    }
                    catch (System.ServiceModel.CommunicationException)
                    {
                        MessageBox.Show("Unable to connect to the community.\r\nPlease check your internet connection and try again.", "Unable to contact community");
                        return null;
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Unable to locate the story in the community");
                        FaultTracking.LogException(ex);
                        return null;
                    }
                    finally
                    {
                        stream.Close();

                        if (attemptedDownload)
                        {
                            File.Delete(destFilePath);
                        }
                    }
                return destFilePath;
                }
            }
        }

        /// <summary>
        /// Reports whether path resolves to a location under baseFolder, comparing
        /// case-insensitively. An empty or null base means the current directory. A trailing
        /// separator is added to the base, so C:\Stories2\a.fly does not count as inside
        /// C:\Stories.
        /// </summary>
        private static bool IsPathInsideFolder(string baseFolder, string path)
        {
            string baseFull = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(path);
            return full.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Wraps the file name in a file-drop DataObject and passes it to the design manager's
        /// Paste, as if the file had been dropped.
        /// </summary>
        private void OpenStory(string storyFilename)
        {
            DataObject data = new DataObject(DataFormats.FileDrop, new string[] { storyFilename });
            Belnotro.DesignCenter.View.DesignControl.Manager.Paste(data);
        }

        private void menuStripSubItemToolsVideo_Click(object sender, EventArgs e)
        {
            Belnotro.DesignCenter.View.DesignControl.Manager.EditVideo();
        }


        #endregion Menu Events

        private void DisplayPatchNotes()
        {
            // Keeps one modeless patch-notes window, owned by this form. The Disposed handler
            // clears the field so a later call creates a new one.
            if (this.m_patchNotesForm == null)
            {
                this.m_patchNotesForm = new PatchNotesForm();
                this.m_patchNotesForm.StartPosition = FormStartPosition.CenterParent;
                this.m_patchNotesForm.Disposed += new EventHandler(m_patchNotesForm_Disposed);
                this.m_patchNotesForm.Show(this);
            }
            else
            {
                // Restores a minimized window through the Win32 ShowWindow call.
                if (this.m_patchNotesForm.WindowState == FormWindowState.Minimized)
                    User32.ShowWindow(this.m_patchNotesForm.Handle, User32.SW_RESTORE);

                bool topMost = this.m_patchNotesForm.TopMost;

                // Briefly setting TopMost to true brings the window to the front. Restoring the
                // saved value leaves its topmost setting as it was.
                this.m_patchNotesForm.TopMost = true;
                this.m_patchNotesForm.TopMost = topMost;
            }
        }

        private void m_patchNotesForm_Disposed(object sender, EventArgs e)
        {
            this.m_patchNotesForm = null;
        }

        /// <summary>
        /// Show Patch Notes Dialog
        /// </summary>
        private void menuStripSubItemHelpViewPatchNotes_Click(object sender, EventArgs e)
        {
            // The session service can veto the action, in which case nothing is shown.
            if (!SessionOperationService.Instance.PerformUserOp("RequestHelp", sender.ToString()))
                return;

            DisplayPatchNotes();
        }

        private void menuStripSubItemHelpUpdates_Click(object sender, EventArgs e)
        {
            if (!SessionOperationService.Instance.PerformUserOp("RequestHelp", ((ToolStripItem)sender).Text))
                return;

            bool update = false;

            // An update URL that is empty or only whitespace skips the update check entirely.
            string updateUrl = BelnotroMain.UpdateUrl.Trim();

            if (!string.IsNullOrEmpty(updateUrl))
            {
                AutoUpgrade au = null;

                try
                {
                    string manifestUrl = Path.Combine(updateUrl, "manifest.xml");

                    using (CheckingForUpdatesDialog dialog = new CheckingForUpdatesDialog(manifestUrl))
                    {
                        try
                        {
                            // A Yes result from the checking dialog means an upgrade is available,
                            // and its AutoUpgrade object is kept for starting the stub later.
                            update = dialog.ShowDialog() == DialogResult.Yes;
                            au = dialog.AutoUpgrade;
                        }
                        catch { }
                    }

                    if (update)
                    {
                        using (UpgradeAvailableDialog dialog2 = new UpgradeAvailableDialog())
                        {
                            try
                            {
                                if (dialog2.ShowDialog() == DialogResult.Yes)
                                {
                                    // The upgrade starts and the form closes only if ProjectUnload
                                    // returns true after the user confirms.
                                    if (ProjectUnload())
                                    {
                                        au.StartUpgradeStub();

                                        Close();
                                    }
                                }
                            }
                            catch { }
                        }
                    }
                }
                catch { }
            }
        }                

        void mainPanel_Paint(object sender, PaintEventArgs e)
        {
            // Draws a vertical gradient from InactiveCaption to GradientInactiveCaption, with the
            // height of the button bar, across the panel's width. The rest of the panel keeps the
            // cleared color.
            Brush gradientBrush = new System.Drawing.Drawing2D.LinearGradientBrush(new Point(0, 0), new Point(0, buttonBarPanel.Height), SystemColors.InactiveCaption, SystemColors.GradientInactiveCaption);

            e.Graphics.Clear(SystemColors.GradientInactiveCaption);
            e.Graphics.FillRectangle(gradientBrush, 0, 0, mainPanel.Width, buttonBarPanel.Height);

            gradientBrush.Dispose();
        }

        void menuStrip_Paint(object sender, PaintEventArgs e)
        {
            // Both gradient colors are the same, so the menu strip's Bounds rectangle is filled
            // with a single solid color.
            Brush gradientBrush = new System.Drawing.Drawing2D.LinearGradientBrush(new Point(0, 0), new Point(menuStrip.Width, 0), SystemColors.GradientInactiveCaption, SystemColors.GradientInactiveCaption);

            e.Graphics.Clear(SystemColors.GradientInactiveCaption);
            e.Graphics.FillRectangle(gradientBrush, menuStrip.Bounds);

            gradientBrush.Dispose();
        }

        private void UpdateColors()
        {
            // The chained assignment gives all four controls the same system color.
            this.splitContainerGraphicAndControlPanel.BackColor = this.splitContainerGraphicAndControlPanel.Panel2.BackColor = this.menuStrip.BackColor = this.ControlPanelControl.BackColor = SystemColors.GradientInactiveCaption;
        }


        /// <summary>
        /// Re-applies the colors when the system theme changes. The paint handlers read
        /// SystemColors each time they paint, so they follow the change as well.
        /// </summary>
        protected override void OnSystemColorsChanged(EventArgs e)
        {
            base.OnSystemColorsChanged(e);

            UpdateColors();
        }

        private void menuStripItemTools_DropDownOpening(object sender, EventArgs e)
        {
            this.menuStripSubItemToolsVideo.Enabled = Belnotro.DesignCenter.View.DesignControl.Manager.PageContainsComponent(DomainConstants.DefaultVideoComponentId);
        }

        private void SetupUserLoginInformation()
        {
            // Skips the update while the form is disposing or closing, so controls that are being
            // torn down are not touched.
            if (this.Disposing || m_isClosing)
            {
                return;
            }

            // All three login-related menu items are hidden, and the current user's name goes into
            // the community button's text and tooltip instead.
            this.menuStripItemLoggedInUser.Visible = false;
            this.menuStripItemLogin.Visible = false;
            this.menuStripItemLogout.Visible = false;

            this.buttonBarCommunity.Text = UserPreferencesManager.CurrentUser;
            this._toolTip.SetToolTip(this.buttonBarCommunity, UserPreferencesManager.CurrentUser);
        }

        private void buttonBarCommunityContextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            // Rebuilds the community menu items each time the menu opens.
            UpdateCommunityMenuItems();
        }

        /// <summary>
        /// Opens a uri in the default browser
        /// </summary>
        private void OpenUri(Uri uri)
        {
            try
            {
                // The URL string is handed to the shell to open. Only FileNotFoundException and
                // Win32Exception are logged here; any other exception propagates.
                Process.Start(uri.ToString());
            }
            catch (FileNotFoundException ex)
            {
                FaultTracking.LogException(ex);
                StringUtils.PrintStackTrace(ex);
            }
            catch (System.ComponentModel.Win32Exception ex)
            {
                FaultTracking.LogException(ex);
                StringUtils.PrintStackTrace(ex);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container before the base form cleans up.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
