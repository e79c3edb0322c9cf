/*
 * Routes clicks from the main window's menu items and toolbar buttons to project, design,
 * Flybrary-search, help and licensing operations. Both handlers compare the sender by reference
 * against known controls in a fixed order, act on the first match, and return. A sender that
 * matches nothing falls through to GetComingText at the end. The Shape and Button toolbar buttons
 * feed their checked dropdown item back into buttonBar_Click, so one dispatch table serves the
 * button and its menu. UpdateCommunityMenuItems rebuilds the community context menu, and
 * buttonBar_Click later identifies those items by name key or name prefix.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Media;
using System.Windows.Forms;
using Belnotro.DesignCenter.Management;
using Belnotro.Domain.Management;
using Belnotro.Main.Event;
using Belnotro.Main.Management;
using Belnotro.Main.Management.Domain;
using Belnotro.Main.Model;
using Belnotro.Main.Model.Domain;
using Belnotro.Main.Service.Application;
using Belnotro.Main.Service.Domain;
using Belnotro.Main.View.Common;
using Belnotro.Main.View.Notes;
using Belnotro.Main.View.ProjectView;
using Belnotro.Main.View.Text;
using Belnotro.Media;
using Belnotro.Properties;
using Belnotro.SessionTracking;
using Belnotro.StoryBuilder;
using Belnotro.UIComponents.View.CustomControls;
using Belnotro.Utils;

namespace Belnotro.Main.View
{
    public partial class PathManagerApplication
        : Form,
          IEventListener
    {
        #region MenuItem Event Handlers

        /// <summary>
        /// One handler is shared by many menu items. Because sender is typed object, each == below
        /// is a reference comparison with a specific control field. The first matching branch runs
        /// and returns, so putting a control in two branches would leave the later branch dead.
        /// Anything unmatched reaches the GetComingText call at the bottom.
        /// </summary>
        private void menuItem_Click(object sender, EventArgs e)
        {
            if (sender == menuStripSubItemFileNew)
            {
                ProjectNew();
                return;
            }

            if (sender == menuStripSubItemFileOpen)
            {
                ProjectOpen(string.Empty);
                return;
            }

            if (sender == menuStripSubItemFileClose)
            {
                ProjectUnload();
                return;
            }

            // The toolbar Save button is accepted here as well as in buttonBar_Click, so saving
            // works whichever of the two handlers the button is wired to.
            if (sender == menuStripSubItemFileSave || sender == buttonBarSave)
            {
                ProjectSave();
                return;
            }

            if (sender == menuStripSubItemFileFlybrary)
            {
                string extension = "";
                // getFlybraryObject yields the chosen file names, or null when nothing was chosen;
                // a null list ends the click with no import.
                List<string> fileNames = getFlybraryObject("Import to Flybrary");
                if (fileNames == null)
                {
                    return;
                }
                else
                {
                    // The extension is cut from the last dot of the first name only, keeping the
                    // dot: "C:\lib\intro.fpt" gives ".fpt". The whole list then goes to the single
                    // importer picked by that first name, so all files are treated as that one
                    // kind.
                    extension = fileNames[0].ToString().Substring(fileNames[0].ToString().LastIndexOf('.'));
                    // String switch matching is case-sensitive, so ".FPT" is not matched here and
                    // goes to the default error branch. Page-model, component and effect
                    // extensions each map to their own service.
                    switch (extension)
                    {
                        case ".fpt":
                        case ".fpm":
                        case ".fbm":
                            ModelService.ImportPageModels(fileNames);
                            break;
                        case ".fpc":
                        case ".fbc":
                            ComponentService.ImportComponents(fileNames);
                            break;
                        case ".fpe":
                        case ".fbe":
                            EffectService.ImportEffects(fileNames);
                            break;
                        default:
                            // error: invalid extension
                            Announcer.AnnounceError("Invalid File Extension.","Import to Flybrary");
                            break;
                    }
                }

                return;
            }

            if (sender == menuStripSubItemFileSaveAs)
            {
                ProjectSaveAs();
                return;
            }
            
            if (sender == menuStripSubItemShareWeb)
            {
                // Each Share entry opens the same CommunityPublishForm in a different ShareMode.
                // ShowDialog(this) makes it modal and owned by the main window, so the handler
                // waits here until the form closes.
                CommunityPublishForm communityShareForm = new CommunityPublishForm(CommunityPublishForm.ShareMode.Web);
                communityShareForm.ShowDialog(this);
                return;
            }
            
            if (sender == menuStripSubItemShareVideo)
            {
                CommunityPublishForm communityShareForm = new CommunityPublishForm(CommunityPublishForm.ShareMode.Video);
                communityShareForm.ShowDialog(this);
                return;
            }
            
            if (sender == menuStripSubItemShareEmail)
            {
                CommunityPublishForm communityShareForm = new CommunityPublishForm(CommunityPublishForm.ShareMode.Email);
                communityShareForm.ShowDialog(this);
                return;
            }

            if (sender == menuStripSubItemFilePowerPoint)
            {
                // The notice appears only while the preference is true. Its single OK button means
                // the only choice captured is the checkbox.
                if (Belnotro.Main.Management.Domain.UserPreferencesManager.ShowPowerPointNotice)
                {
                    InputForm popup = new InputForm();
                    popup.Width = 360;
                    popup.Text = "Convert Microsoft PowerPoint to Belnotro";
                    popup.Message = "Belnotro converts audio, video and text items from PowerPoint to Belnotro. All other PowerPoint items convert to images. \r\n\r\nThe following items do not convert:" +
                    "\r\n\r\n    •\t Animations and Transitions" +
                    "\r\n    •\t Slide names" +
                    "\r\n    •\t Cropped images" +
                    "\r\n    •\t Color key transparency" +
                    "\r\n    •\t Custom bullet graphics" +
                    "\r\n    •\t PowerPoint Background" +
                    "\r\n    •\t Custom Bullet graphics will be replaced with a \"•\" character\r\n";
                    popup.Buttons = new string[] { "OK" };
                    popup.CheckBoxText = "Do not show this message again.";
                    popup.InputVisible = false;
                    popup.CheckBoxVisible = true;
                    popup.CheckBoxChecked = false;
                    popup.ShowInputForm();
                    // The checkbox value is inverted into the preference. Ticking "Do not show
                    // this message again" stores false, so the notice is skipped on every later
                    // conversion.
                    Belnotro.Main.Management.Domain.UserPreferencesManager.ShowPowerPointNotice = !popup.CheckBoxChecked;
                }
                // The dialog starts in the folder remembered from the last conversion. Any result
                // other than Cancel is treated as acceptance.
                OpenFileDialog fileDialog = new OpenFileDialog();
                fileDialog.InitialDirectory = m_currentPowerPointLocation;
                fileDialog.Filter = FileFilters.Values(FileFilter.PowerPoint);
                DialogResult result = fileDialog.ShowDialog();
                if (result != DialogResult.Cancel)
                {
                    // The folder is remembered before the conversion is attempted, so a conversion
                    // that throws still updates the starting folder for next time.
                    m_currentPowerPointLocation = Path.GetDirectoryName(fileDialog.FileName);
                    // Exceptions from building or starting the converter are shown as a warning
                    // box carrying the exception message instead of escaping the click handler.
                    try
                    {
                        PPTConverterForm converter = new PPTConverterForm(fileDialog.FileName);
                        converter.Start(this);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, "Convert Microsoft PowerPoint to Belnotro", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                return;
            }
            
            if (sender == menuStripSubItemFileExit)
            {
                this.Close();
                return;
            }

            if (sender == menuStripSubItemViewNotes)
            {
                NoteEditor.ShowForm(this);
                return;
            }
            
            if (sender == menuStripSubItemViewPageProperties)
            {
                // The page editor is made visible first so the page properties have somewhere to
                // show, then the control panel switches to its Properties tab.
                Belnotro.DesignCenter.View.DesignControl.Manager.PageEditorVisible = true;
                Belnotro.DesignCenter.View.DesignControl.Manager.ShowPageProperties();
                ControlPanelControl.SelectPropertiesTab();
                return;
            }

            if (sender == menuStripSubItemViewStoryProperties)
            {
                // After starting the story edit, EnableControls is called; the page-properties
                // branch above does not do this.
                EditManagerBase.Current.EditStory();
                ControlPanelControl.SelectPropertiesTab();
                EnableControls();
                return;
            }
            
            if (sender == menuStripSubItemFlybraryTemplates)
            {
                // Each Flybrary menu entry selects the Flybrary tab before starting a search. It
                // passes a category string that must match one callActiveSearchType recognises,
                // and here the return value is ignored.
                ControlPanelControl.SelectFlybraryTab();
                ControlPanelControl.callActiveSearchType("Templates");
                return;
            }

            if (sender == menuStripSubItemFlybraryImages)
            {
                ControlPanelControl.SelectFlybraryTab();
                ControlPanelControl.callActiveSearchType("Images");
                return;
            }
            
            if (sender == menuStripSubItemFlybraryVideo)
            {
                ControlPanelControl.SelectFlybraryTab();
                ControlPanelControl.callActiveSearchType("Video");
                return;
            }
            
            if (sender == menuStripSubItemFlybraryAudio)
            {
                ControlPanelControl.SelectFlybraryTab();
                ControlPanelControl.callActiveSearchType("Audio");
                return;
            }
            
            if (sender == menuStripSubItemFlybraryFlash)
            {
                ControlPanelControl.SelectFlybraryTab();
                // The Flash menu item searches the "Animations" category, the same string the
                // Insert Animation item uses below.
                ControlPanelControl.callActiveSearchType("Animations");
                return;
            }
            
            if (sender == menuStripSubItemFlybraryComponents)
            {
                ControlPanelControl.SelectFlybraryTab();
                ControlPanelControl.callActiveSearchType("Components");
                return;
            }
            
            if (sender == menuStripSubItemFlybraryThemes)
            {
                ControlPanelControl.SelectFlybraryTab();
                ControlPanelControl.callActiveSearchType("Themes");
                return;
            }
            
            if (sender == menuStripSubItemFlybraryStories)
            {
                ControlPanelControl.SelectFlybraryTab();
                ControlPanelControl.callActiveSearchType("Stories");
                return;
            }

            if (sender == menuStripSubItemInsertChapter)
            {
                StoryEditService.InsertChapter();
                return;
            }

            if (sender == menuStripSubItemInsertPage)
            {
                // IsProjectLoaded(true) guards the insert, so with no project loaded the click
                // does nothing further. After a page is inserted, focus moves to the page editor
                // and the Templates search opens in the Flybrary tab.
                if (CurrentProject.IsProjectLoaded(true))
                {
                    StoryEditService.InsertPage();
                    Belnotro.DesignCenter.View.DesignControl.Manager.PageEditor.Focus();
                    ControlPanelControl.SelectFlybraryTab();
                    ControlPanelControl.callActiveSearchType("Templates");
                }
                return;
            }

            if (sender == menuStripSubItemShapeOval)
            {
                // Each shape item inserts a default component identified by a DomainConstants id.
                // The toolbar drawing menu in buttonBar_Click uses the same ids for the matching
                // shapes.
                Belnotro.DesignCenter.View.DesignControl.Manager.InsertComponent(Belnotro.Domain.Management.DomainConstants.DefaultOvalComponentId);
                return;
            }

            if (sender == menuStripSubItemShapeRectangle)
            {
                Belnotro.DesignCenter.View.DesignControl.Manager.InsertComponent(Belnotro.Domain.Management.DomainConstants.DefaultRectangleComponentId);
                return;
            }
            
            if (sender == menuStripSubItemShapeRoundedRectangle)
            {
                Belnotro.DesignCenter.View.DesignControl.Manager.InsertComponent(Belnotro.Domain.Management.DomainConstants.DefaultRoundedRectangleComponentId);
                return;
            }
            
            if (sender == menuStripSubItemShapeTriangle)
            {
                Belnotro.DesignCenter.View.DesignControl.Manager.InsertComponent(Belnotro.Domain.Management.DomainConstants.DefaultTriangleComponentId);
                return;
            }

            if (sender == menuStripSubItemShapeBlockArrow)
            {
                Belnotro.DesignCenter.View.DesignControl.Manager.InsertComponent(Belnotro.Domain.Management.DomainConstants.DefaultBlockArrowComponentId);
                return;
            }
            
            if (sender == menuStripSubItemShapeLine)
            {
                Belnotro.DesignCenter.View.DesignControl.Manager.InsertComponent(Belnotro.Domain.Management.DomainConstants.DefaultLineComponentId);
                return;
            }
            
            if (sender == menuStripSubItemShapeArrow)
            {
                Belnotro.DesignCenter.View.DesignControl.Manager.InsertComponent(Belnotro.Domain.Management.DomainConstants.DefaultArrowComponentId);
                return;
            }
            
            if (sender == menuStripSubItemShapeCaptionBubble)
            {
                Belnotro.DesignCenter.View.DesignControl.Manager.InsertComponent(Belnotro.Domain.Management.DomainConstants.DefaultCaptionBubbleComponentId);
                return;
            }

            // The four button kinds map to their own default component ids, shared with the
            // toolbar Button context menu.
            if (sender == menuStripSubItemButtonBasic)
            {
                Belnotro.DesignCenter.View.DesignControl.Manager.InsertComponent(Belnotro.Domain.Management.DomainConstants.DefaultButtonComponentId);
                return;
            }
            
            if (sender == menuStripSubItemButtonText)
            {
                Belnotro.DesignCenter.View.DesignControl.Manager.InsertComponent(Belnotro.Domain.Management.DomainConstants.DefaultTextButtonComponentId);
                return;
            }
            
            if (sender == menuStripSubItemButtonGraphic)
            {
                Belnotro.DesignCenter.View.DesignControl.Manager.InsertComponent(Belnotro.Domain.Management.DomainConstants.DefaultGraphicButtonComponentId);
                return;
            }
            
            if (sender == menuStripSubItemButtonInvisible)
            {
                Belnotro.DesignCenter.View.DesignControl.Manager.InsertComponent(Belnotro.Domain.Management.DomainConstants.DefaultInvisibleButtonComponentId);
                return;
            }
            
            if( sender == menuStripSubItemInsertTextBox )
            {
                Belnotro.DesignCenter.View.DesignControl.Manager.InsertText();
                return;
            }

            if (sender == menuStripSubItemInsertTemplate)
            {
                // The Insert-media items repeat the Flybrary search pattern, but they check
                // callActiveSearchType's result and play the system beep when it returns true.
                ControlPanelControl.SelectFlybraryTab();
                if( ControlPanelControl.callActiveSearchType("Templates") == true )
                { 
                    SystemSounds.Beep.Play(); ;
                }
                return;
            }

            if (sender == menuStripSubItemInsertImage)
            {
                ControlPanelControl.SelectFlybraryTab();
                if (ControlPanelControl.callActiveSearchType("Images") == true)
                {
                    SystemSounds.Beep.Play(); ;
                }
                return;
            }

            if (sender == menuStripSubItemInsertVideo)
            {
                ControlPanelControl.SelectFlybraryTab();
                if (ControlPanelControl.callActiveSearchType("Video") == true)
                {
                    SystemSounds.Beep.Play(); ;
                }
                return;
            }

            if (sender == menuStripSubItemInsertAudio)
            {
                ControlPanelControl.SelectFlybraryTab();
                if (ControlPanelControl.callActiveSearchType("Audio") == true)
                {
                    SystemSounds.Beep.Play(); ;
                }
                return;
            }

            if (sender == menuStripSubItemInsertAnimation)
            {
                ControlPanelControl.SelectFlybraryTab();
                if (ControlPanelControl.callActiveSearchType("Animations") == true)
                {
                    SystemSounds.Beep.Play(); ;
                }
                return;
            }

            if (sender == menuStripSubItemInsertComponent)
            {
                ControlPanelControl.SelectFlybraryTab();
                if (ControlPanelControl.callActiveSearchType("Components") == true)
                {
                    SystemSounds.Beep.Play(); ;
                }
                return;
            }

            if (sender == menuStripSubItemInsertTheme)
            {
                ControlPanelControl.SelectFlybraryTab();
                if (ControlPanelControl.callActiveSearchType("Themes") == true)
                {
                    SystemSounds.Beep.Play(); ;
                }
                return;
            }
            
            if (sender == menuStripSubItemToolsAudio)
            {
                Belnotro.DesignCenter.View.DesignControl.Manager.RecordAudio();
                return;
            }

            if (sender == menuStripSubItemToolsSpellCheck)
            {
                Belnotro.Main.View.Text.SpellChecker.Instance.Check();
                return;
            }

            if (sender == menuStripSubItemToolsFormInformation)
            {
                // The variables editor is created inline and shown modally, owned by the main
                // window.
                new VariablesEditor().ShowDialog(this);
                return;
            }

            if (sender == menuStripSubItemToolsOptions)
            {
                // Options forwards the same sender and arguments to the user-preferences handler,
                // so that handler must not rely on sender being its own menu item.
                menuItemUserPreferences_Click(sender, e);
                return;
            }

            if (sender == menuStripSubItemPreviewPage)
            {
                // PerformClick raises the toolbar button's Click event, so both preview menu items
                // run through whatever handles those buttons rather than calling preview code
                // directly.
                buttonBarPreviewPages.PerformClick();
                return;
            }

            if (sender == menuStripSubItemPreviewStory)
            {
                buttonBarPreviewStory.PerformClick();
                return;
            }

            if (sender == menuStripSubItemHelpHelp)
            {
                // Every Help action is gated by PerformUserOp with the operation "RequestHelp" and
                // sender.ToString() as its detail. The action runs only when that call returns
                // true.
                if (SessionOperationService.Instance.PerformUserOp("RequestHelp", sender.ToString()))
                {
                    helpOpenOnlineHelp();
                }
                return;
            }

            if (sender == menuStripSubItemHelpUserGuide)
            {
                if (SessionOperationService.Instance.PerformUserOp("RequestHelp", sender.ToString()))
                {
                    helpOpenUserGuide();
                }
                return;
            }
            
            if (sender == menuStripSubItemHelpHints)
            {
                if (SessionOperationService.Instance.PerformUserOp("RequestHelp", sender.ToString()))
                {
                    EnableVisualHints();
                }
                return;
            }
            
            if (sender == menuStripSubItemHelpTutorials)
            {
                if (SessionOperationService.Instance.PerformUserOp("RequestHelp", sender.ToString()))
                {
                    OpenUri(m_TutorialsUri);
                }
                return;
            }
            
            if (sender == menuStripSubItemHelpProduct)
            {
                if (SessionOperationService.Instance.PerformUserOp("RequestHelp", sender.ToString()))
                {
                    OpenUri(m_ForumsUri);
                }
                return;
            }
            
            if (sender == menuStripSubItemHelpAccount)
            {
                if (SessionOperationService.Instance.PerformUserOp("RequestHelp", sender.ToString()))
                {
                    // UriBuilder starts from WebSite and replaces only the path, keeping its
                    // scheme, host and port. The same profile path is built again for the
                    // community Account Settings item in buttonBar_Click.
                    UriBuilder builder = new UriBuilder(WebSite);
                    builder.Path = @"Users/MyProfile.aspx";
                    OpenUri(builder.Uri);
                }
                return;
            }
            
            if (sender == menuStripSubItemHelpAbout)
            {
                // The About form is created before the gate and disposed afterwards whether or not
                // it was shown.
                About form = new About();
                if (SessionOperationService.Instance.PerformUserOp("RequestHelp", sender.ToString()))
                {
                    form.ShowDialog(this);
                }
                form.Dispose();
                return;
            }
            
            if (sender == menuStripSubItemToolsELearning)
            {
                menuItemObjectives_Click(sender, e);
                return;
            }

            if (sender == menuStripSubItemHelpWelcomeScreen)
            {
                if (SessionOperationService.Instance.PerformUserOp("RequestHelp", sender.ToString()))
                {
                    // displayWelcomeScreen yields the welcome story to open or null; on null
                    // nothing opens and the handler simply returns.
                    string welcomePage = displayWelcomeScreen(this);
                    if (welcomePage != null)
                    {
                        OpenStory(welcomePage);
                        return;
                    }
                }
                return;
            }
            if (sender == menuStripSubItemHelpUpgrade)
            {
                if (SessionOperationService.Instance.PerformUserOp("RequestHelp", sender.ToString()))
                {
                    // License details for the current user are looked up and passed into the
                    // upgrade form. The using block disposes the form once its modal dialog
                    // closes. The same sequence appears twice in buttonBar_Click, and only this
                    // Help copy is gated by PerformUserOp.
                    string userName = UserPreferencesManager.CurrentUser;
                    bool isTrial;
                    int daysLeft;
                    SessionOperationService.GetLicenseDetails(userName, out isTrial, out daysLeft);
                    using (UpgradeForm form = new UpgradeForm(userName, daysLeft, isTrial))
                    {
                        form.ShowDialog(this);
                    }
                    return;
                }
                return;
            }
            

            if (sender == menuStripSubItemHelpDisablePro)
            {
                return;
            }
            
            if (sender == menuStripSubItemHelpRemoveAllUsers)
            {
                UserPreferencesManager.ClearAllUsers();
                return;
            }
            
            // Fallback for any sender not matched above, including items whose branches are
            // missing from this chain.
            GetComingText();
        }
        #endregion


        #region ToolBarButton Event Handlers

        /// <summary>
        /// Handles the toolbar buttons and the items of their context menus. item is the sender
        /// cast with as, so it is null for anything that is not a ToolStripItem. It is used only by
        /// the switch-user prefix test further down.
        /// </summary>
        private void buttonBar_Click(object sender, EventArgs e)
        {
            ToolStripItem item = sender as ToolStripItem;

            if(sender == buttonBarSave)
            {
                ProjectSave();
                return;
            }
            
            if (sender == buttonBarText)
            {
                Belnotro.DesignCenter.View.DesignControl.Manager.InsertText();
                return;
            }
            
            if (sender == buttonBarShape)
            {
                // When GetCheckedItem returns an item from the Shape dropdown, this handler calls
                // itself with that item as sender, so it reaches one of the drawing-menu branches
                // below. When it returns null, the dropdown opens so a shape can be chosen.
                ToolStripItem menu = GetCheckedItem(buttonBarShape);
                if (menu != null)
                {
                    buttonBar_Click(menu, e);
                    return;
                }
                else
                {
                    buttonBarShape.DropDownMenuStrip();
                }
                return;
            }
            
            if (sender == buttonBarButton)
            {
                // Same re-dispatch as Shape: a checked Button dropdown item is handled by the
                // buttonBarButtonContextMenuStrip branches below.
                ToolStripItem menu = GetCheckedItem(buttonBarButton);
                if (menu != null)
                {
                    buttonBar_Click(menu, e);
                    return;
                }
                else
                {
                    buttonBarButton.DropDownMenuStrip();
                }
                return;
            }
            
            // ToolStripItemCollection's string indexer looks items up by Name and yields null when
            // no item has that name. A key that is missing from the menu therefore makes its
            // branch never match, since sender is compared against null.
            if (sender == buttonBarPublishContextMenuStrip.Items[ToolBarButtons.Default.PublishFlashEXE])
            {
                GetComingText();
                return;
            }
            
            if (sender == buttonBarPublishContextMenuStrip.Items[ToolBarButtons.Default.PublishAutoPlayCDRom])
            {
                GetComingText();
                return;
            }
            
            // The Publish Settings entry can come from either the Publish or the Preview context
            // menu, and both lead to the same settings handler.
            if (sender == buttonBarPublishContextMenuStrip.Items[ToolBarButtons.Default.PublishSettings] || 
                sender == buttonBarPreviewContextMenuStrip.Items[ToolBarButtons.Default.PublishSettings])
            {
                menuItemPublishSettings_Click(sender, e);
                return;
            }
            
            if (sender == buttonBarChart)
            {
                Belnotro.DesignCenter.View.DesignControl.Manager.InsertComponent(Belnotro.Domain.Management.DomainConstants.DefaultChartComponentId);
                return;
            }
            
            if (sender == buttonBarDashboard)
            {
                // The dashboard address is WebSite with its path replaced by DashboardUri.
                UriBuilder builder = new UriBuilder(WebSite);
                builder.Path = DashboardUri;
                OpenUri(builder.Uri);
                return;
            }
            
            // Unlike the Help menu's Upgrade entry, the toolbar Get Pro button opens the upgrade
            // form without the PerformUserOp gate.
            if (sender == buttonBarGetPro)
            {
                string userName = UserPreferencesManager.CurrentUser;
                bool isTrial;
                int daysLeft;
                SessionOperationService.GetLicenseDetails(userName, out isTrial, out daysLeft);
                using (UpgradeForm form = new UpgradeForm(userName, daysLeft, isTrial))
                {
                    form.ShowDialog(this);
                }
                return;
            }

            if (sender == buttonBarPreviewStory)
            {
                previewStory_Click(sender, e);
                return;
            }
            
            if (sender == buttonBarPreviewPages)
            {
                previewSelection_Click(sender, e);
                return;
            }
            
            if (sender == buttonBarAudio)
            {
                Belnotro.DesignCenter.View.DesignControl.Manager.RecordAudio();
                return;
            }
            
            if (sender == buttonBarButtonContextMenuStrip.Items[ToolBarButtons.Default.ButtonBasic])
            {
                Belnotro.DesignCenter.View.DesignControl.Manager.InsertComponent(Belnotro.Domain.Management.DomainConstants.DefaultButtonComponentId);
                return;
            }
            
            
            if (sender == buttonBarButtonContextMenuStrip.Items[ToolBarButtons.Default.ButtonGraphic])
            {
                Belnotro.DesignCenter.View.DesignControl.Manager.InsertComponent(Belnotro.Domain.Management.DomainConstants.DefaultGraphicButtonComponentId);
                return;
            }
            
            
            if (sender == buttonBarButtonContextMenuStrip.Items[ToolBarButtons.Default.ButtonText])
            {
                Belnotro.DesignCenter.View.DesignControl.Manager.InsertComponent(Belnotro.Domain.Management.DomainConstants.DefaultTextButtonComponentId);
                return;
            }
            
            
            if (sender == buttonBarButtonContextMenuStrip.Items[ToolBarButtons.Default.ButtonInvisible])
            {
                Belnotro.DesignCenter.View.DesignControl.Manager.InsertComponent(Belnotro.Domain.Management.DomainConstants.DefaultInvisibleButtonComponentId);
                return;
            }
            
            if (sender == buttonBarDrawingContextMenuStrip.Items[ToolBarButtons.Default.DrawingCircle])
            {
                Belnotro.DesignCenter.View.DesignControl.Manager.InsertComponent(Belnotro.Domain.Management.DomainConstants.DefaultOvalComponentId);
                return;
            }
            
            if (sender == buttonBarDrawingContextMenuStrip.Items[ToolBarButtons.Default.DrawingCurvedSquare])
            {
                Belnotro.DesignCenter.View.DesignControl.Manager.InsertComponent(Belnotro.Domain.Management.DomainConstants.DefaultRoundedRectangleComponentId);
                return;
            }
            
            if (sender == buttonBarDrawingContextMenuStrip.Items[ToolBarButtons.Default.DrawingSquare])
            {
                Belnotro.DesignCenter.View.DesignControl.Manager.InsertComponent(Belnotro.Domain.Management.DomainConstants.DefaultRectangleComponentId);
                return;
            }
            
            if (sender == buttonBarDrawingContextMenuStrip.Items[ToolBarButtons.Default.DrawingTriangle])
            {
                Belnotro.DesignCenter.View.DesignControl.Manager.InsertComponent(Belnotro.Domain.Management.DomainConstants.DefaultTriangleComponentId);
                return;
            }
            
            // Right triangle and double arrow are reachable only from this drawing menu. The main
            // Shape menu in menuItem_Click has no entries for them.
            if (sender == buttonBarDrawingContextMenuStrip.Items[ToolBarButtons.Default.DrawingRightTriangle])
            {
                Belnotro.DesignCenter.View.DesignControl.Manager.InsertComponent(Belnotro.Domain.Management.DomainConstants.DefaultRightTriangleComponentId);
                return;
            }
            
            if (sender == buttonBarDrawingContextMenuStrip.Items[ToolBarButtons.Default.DrawingBlockArrow])
            {
                Belnotro.DesignCenter.View.DesignControl.Manager.InsertComponent(Belnotro.Domain.Management.DomainConstants.DefaultBlockArrowComponentId);
                return;
            }
            
            if (sender == buttonBarDrawingContextMenuStrip.Items[ToolBarButtons.Default.DrawingCaptionBubble])
            {
                Belnotro.DesignCenter.View.DesignControl.Manager.InsertComponent(Belnotro.Domain.Management.DomainConstants.DefaultCaptionBubbleComponentId);
                return;
            }
            
            if (sender == buttonBarDrawingContextMenuStrip.Items[ToolBarButtons.Default.DrawingLine])
            {
                Belnotro.DesignCenter.View.DesignControl.Manager.InsertComponent(Belnotro.Domain.Management.DomainConstants.DefaultLineComponentId);
                return;
            }
            
            if (sender == buttonBarDrawingContextMenuStrip.Items[ToolBarButtons.Default.DrawingArrow])
            {
                Belnotro.DesignCenter.View.DesignControl.Manager.InsertComponent(Belnotro.Domain.Management.DomainConstants.DefaultArrowComponentId);
                return;
            }
            
            if (sender == buttonBarDrawingContextMenuStrip.Items[ToolBarButtons.Default.DrawingDoubleArrow])
            {
                Belnotro.DesignCenter.View.DesignControl.Manager.InsertComponent(Belnotro.Domain.Management.DomainConstants.DefaultDoubleArrowComponentId);
                return;
            }

            // The chapter context menu creates, groups or ungroups chapters through
            // StoryEditService. Which pages or chapters are affected is decided by the service
            // from the current selection.
            if (sender == buttonBarChapterContextMenuStrip.Items[ToolBarButtons.Default.ChapterNew])
            {
                StoryEditService.CreateNewChapter();
                return;
            }

            if (sender == buttonBarChapterContextMenuStrip.Items[ToolBarButtons.Default.ChapterGroup])
            {
                StoryEditService.GroupSelectionIntoChapter();
                return;
            }

            if (sender == buttonBarChapterContextMenuStrip.Items[ToolBarButtons.Default.ChapterUngroup])
            {
                StoryEditService.UngroupSelectedChapters();
                return;
            }
            
            if (sender == buttonBarCommunityContextMenuStrip.Items[ToolBarButtons.Default.CommunityUpgrade])
            {
                string userName = UserPreferencesManager.CurrentUser;
                bool isTrial;
                int daysLeft;
                SessionOperationService.GetLicenseDetails(userName, out isTrial, out daysLeft);
                using (UpgradeForm form = new UpgradeForm(userName, daysLeft, isTrial))
                {
                    form.ShowDialog(this);
                }
                return;
            }
            
            // Switch-user items are matched by name prefix, not an exact key, because
            // UpdateCommunityMenuItems names each one CommunitySwitchUser + ":" + a suffix. This
            // test runs after the Upgrade branch and before Account Settings, so it sees every
            // item that earlier branches did not claim.
            if (item != null && item.Name != null &&
                item.Name.StartsWith(ToolBarButtons.Default.CommunitySwitchUser))
            {
                string user = item.Text;
                // The user is read from the item's Text, not from the name suffix. The "Other
                // User" entry is recognised by that text and passes null as the user to Login.
                if (user == "Other User")
                {
                    user = null;
                }
                SecurityService.Login(user, true, true);
                return;
            }
            
            // Account Settings opens the same profile page as the Help menu's Account entry,
            // without the PerformUserOp gate.
            if (sender == buttonBarCommunityContextMenuStrip.Items[ToolBarButtons.Default.CommunitySettings])
            {
                UriBuilder builder = new UriBuilder(WebSite);
                builder.Path = @"Users/MyProfile.aspx";
                OpenUri(builder.Uri);
                return;
            }
            // Fallback for toolbar senders not matched above, and the end point for the two
            // publish targets that call GetComingText explicitly.
            GetComingText();
        }
        
        
        /// <summary>
        /// The community menu is cleared and rebuilt from scratch on each call, so repeated calls
        /// never duplicate entries. It holds an upgrade entry and separator only when Pro is not
        /// enabled, one entry per stored user except the current one, then "Other User", a
        /// separator and Account Settings. With users A, B and C, current user B and Pro off, it
        /// ends up with seven items: Buy, separator, A, C, Other User, separator, Account Settings.
        /// </summary>
        private void UpdateCommunityMenuItems()
        {
            buttonBarCommunityContextMenuStrip.Items.Clear();
            if (!IsProEnabled)
            {
                buttonBarCommunityContextMenuStrip.Items.Add(
                    CreateMenuItem(
                        "Buy Belnotro...",
                        Resources.getpro_32x32,
                        ToolBarButtons.Default.CommunityUpgrade, false));
                buttonBarCommunityContextMenuStrip.Items.Add(new ToolStripSeparator());
            }
            string tag;
            // The loop runs over a new list filled from UserPreferencesManager.Users, not over
            // that collection itself.
            List<UserCredentials> users = new List<UserCredentials>(UserPreferencesManager.Users);
            foreach (UserCredentials user in users)
            {
                // The current user gets no entry. Each other user's item name carries the
                // switch-user prefix that buttonBar_Click matches.
                if (user.Username != UserPreferencesManager.CurrentUser)
                {
                    tag = ToolBarButtons.Default.CommunitySwitchUser + ":" + user.Username;
                    buttonBarCommunityContextMenuStrip.Items.Add(
                        CreateMenuItem(user.Username,
                                       Resources.toolbar_account,
                                       tag, false));
                }
            }
            
            // The "*Other*" suffix keeps this item's name distinct, but buttonBar_Click identifies
            // it by its "Other User" text, so that text and the check there must stay in step.
            tag = ToolBarButtons.Default.CommunitySwitchUser + ":*Other*";
            buttonBarCommunityContextMenuStrip.Items.Add(
                CreateMenuItem("Other User",
                               Resources.toolbar_account,
                               tag, false));
            buttonBarCommunityContextMenuStrip.Items.Add(new ToolStripSeparator());
            // Account Settings is always the last item, and its name key is the one
            // buttonBar_Click's CommunitySettings branch looks up.
            buttonBarCommunityContextMenuStrip.Items.Add(
                CreateMenuItem("Account Settings...",
                               Resources.account_settings,
                               ToolBarButtons.Default.CommunitySettings, false));
        }
        #endregion
    }
}
