/*
 * Main application window, created once through the static PathManager property, whose private
 * constructor registers itself as the single instance. Construction builds the controls, restores
 * window size, position and display settings from UserPreferencesManager, and hooks editor and
 * login events. init must then be called: it fills the button bar menus, subscribes to story,
 * selection, theme, hot spot and clipboard events, styles the menus, and restores splitter and
 * zoom settings. OnLoad starts a message listener and WndProc watches for a custom show message;
 * both bring the window forward through ShowMe. Manager events feed back into EnableControls and
 * into Draw with a reason for the redraw.
 */
#region Namespaces
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using System.Xml.XPath;
using Belnotro.DesignCenter.PageEditor;
using Belnotro.DesignCenter.View;
using Belnotro.Domain.Management;
using Belnotro.Main.Event;
using Belnotro.Main.Management;
using Belnotro.Main.Management.Domain;
using Belnotro.Main.Management.Draw;
using Belnotro.Main.Management.Edit;
using Belnotro.Main.Service.Application;
using Belnotro.Main.View.NodeEdgeSetView.Graph;
using Belnotro.Main.View.Text;
using Belnotro.UIComponents.View.CustomControls;
using Belnotro.Utils.UI;
using Belnotro.Main.Service.Domain;
using Belnotro.Utils.Win32;
using Belnotro.SessionTracking;
using System.Threading;
using Belnotro.AutoUpdate;
using Belnotro.Utils;
#endregion
namespace Belnotro.Main.View
{
    public partial class PathManagerApplication : System.Windows.Forms.Form, IEventListener
    {
        #region Constants

        private const string WebSite = @"http://account.product.example/";
        private const string DocWebSite = @"http://docs.product.example/";
        private const string DashboardUri = @"Users/DashboardUI.aspx";
        private const string HelpFile = @"Belnotro_Help_System.htm";
        private const string ShareWebMenuText = "Publish to Belnotro Web...";
        private const string ShareVideoMenuText = "Produce Video...";
        private const string ShareEmailMenuText = "E-mail the Story...";
        private const string UserGuideFileName = @"Belnotro_user_guide.pdf";
        private const string DocumentsFolderName = @"docs";
        private const string HelpFolderName = @"help";

        #endregion


        #region Static Initializers
        /// <summary>
        /// The single instance. The constructor assigns it, so the PathManager getter only reads it
        /// after the first construction.
        /// </summary>
        private static PathManagerApplication pathManagerApplication;
        /// <summary>
        /// Set true as the first step of the constructor and never cleared in this code, so
        /// PathManager constructs at most one form through this path.
        /// </summary>
        private static bool sm_isCreated;

        #endregion

        #region Member Variables
        /// <summary>
        /// DebugMode is derived from this field: a non-null console dialog means debug mode is on.
        /// </summary>
        private Belnotro.UIComponents.Dialogs.ConsoleForm _consoleDialog;
        /// <summary>
        /// Becomes true only as the last step of init, after menus, events, splitter and zoom are
        /// set up.
        /// </summary>
        private bool _pathManagerLoaded = false;
        private bool m_displayPatchNotes = false;
        /// <summary>
        /// Created and registered in OnLoad, outside design mode only; in the designer it stays
        /// null.
        /// </summary>
        private Belnotro.Utils.Messaging.XDListener _listener;
        /// <summary>
        /// Always non-null, because the StoryNameAndPath setter turns null into an empty string.
        /// </summary>
        private String _storyNameAndPath = string.Empty;
        private String _storyToDownload = string.Empty;  // for open from web
        private string _pendingModelImport = string.Empty;
        private String m_currentPowerPointLocation = DomainConstants.DefaultDocumentLocation;
        private readonly Uri m_TutorialsUri = new Uri("http://www.product.example/support/tutorials.aspx");
        private readonly Uri m_ForumsUri = new Uri("http://www.getSatisfaction.com/product");
        private ArrayList courseVisitedItems = new ArrayList();

        ToolStripMenuItem _webPreview;
        ToolStripMenuItem _fspPreview;
        ToolStripMenuItem _webPreviewMenu;
        ToolStripMenuItem _fspPreviewMenu;

        private bool m_isClosing = false;

        DateTime fadeInStartTime;
        bool fadeInStarted;
        bool fadeInComplete;

        DateTime popupHintTourStartTime;
        float popupHintTourInitialDuration;
        bool popupHintTourStarted;
        int popupHintIndex;

        private bool isControlKeyDown;
        private bool isShiftKeyDown;
        private bool _keypressHandled;
        private int numCourseVisited;
        private bool _redo;
        private PatchNotesForm m_patchNotesForm;

        #endregion

        #region Controls
        private Belnotro.Main.View.NodeEdgeSetView.Graph.GraphCanvasControl graphCanvasControl;
        private FBButton buttonPreviewDone;
        private ToolTip _toolTip;
        private ImageList imageListToolStripIcons;
        private MenuStrip menuStrip;
        private ToolStripMenuItem menuStripItemFile;
        private ToolStripMenuItem menuStripSubItemFileNew;
        private ToolStripMenuItem menuStripSubItemFileOpen;
        private ToolStripMenuItem menuStripSubItemFileClose;
        private ToolStripMenuItem menuStripSubItemFileSave;
        private ToolStripMenuItem menuStripSubItemFileSaveAs;
        private ToolStripMenuItem menuStripItemEdit;
        private ToolStripMenuItem menuStripSubItemEditUndo;
        private ToolStripMenuItem menuStripSubItemEditRedo;
        private ToolStripMenuItem menuStripSubItemEditCut;
        private ToolStripMenuItem menuStripSubItemEditCopy;
        private ToolStripMenuItem menuStripSubItemEditPaste;
        private ToolStripMenuItem menuStripSubItemEditDelete;
        private ToolStripMenuItem menuStripSubItemEditFind;
        private ToolStripMenuItem menuStripSubItemEditReplace;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem menuStripItemView;
        private ToolStripMenuItem menuStripSubItemViewNotes;
        private ToolStripMenuItem menuStripItemInsert;
        private ToolStripMenuItem menuStripSubItemInsertPage;
        private ToolStripMenuItem menuStripSubItemInsertImage;
        private ToolStripMenuItem menuStripSubItemInsertVideo;
        private ToolStripMenuItem menuStripSubItemInsertAnimation;
        private ToolStripMenuItem menuStripSubItemInsertTextBox;
        private ToolStripMenuItem menuStripSubItemInsertAudio;
        private ToolStripMenuItem menuStripSubItemInsertChapter;
        private ToolStripMenuItem menuStripItemTools;
        private ToolStripMenuItem menuStripSubItemToolsSpellCheck;
        private ToolStripMenuItem menuStripSubItemToolsAudio;
        private ToolStripMenuItem menuStripSubItemToolsOptions;
        private ToolStripMenuItem menuStripItemHelp;
        private ToolStripMenuItem menuStripSubItemHelpHelp;
        private ToolStripMenuItem menuStripSubItemHelpProduct;
        private ToolStripMenuItem menuStripSubItemHelpAccount;
        private TableLayoutPanel buttonBarPanel;
        private FlowLayoutPanel buttonBarRightPanel;
        private FlowLayoutPanel buttonBarCenterPanel;
        private FlowLayoutPanel buttonBarLeftPanel;
        private FBSplitButton buttonBarSave;
        private FBSplitButton buttonBarText;
        private FBSplitButton buttonBarShape;
        private FBSplitButton buttonBarButton;
        private FBSplitButton buttonBarAudio;
        private FBSplitButton buttonBarCommunity;
        private ToolStripMenuItem menuStripSubItemFileExit;
        private ToolStripMenuItem menuStripSubItemEditSelectAll;
        private ToolStripMenuItem menuStripSubItemToolsELearning;
        private FBContextMenuStrip buttonBarPublishContextMenuStrip;
        private FBContextMenuStrip buttonBarPrintContextMenuStrip;
        private FBContextMenuStrip buttonBarChapterContextMenuStrip;
        private FBContextMenuStrip buttonBarThemeContextMenuStrip;
        private FBContextMenuStrip buttonBarDrawingContextMenuStrip;
        private FBContextMenuStrip buttonBarButtonContextMenuStrip;
        private FBContextMenuStrip buttonBarPreviewContextMenuStrip;
        private FBSplitContainer splitContainerGraphicAndControlPanel;
        private ToolStripMenuItem menuStripSubItemHelpAbout;
        private ToolStripMenuItem clearThemeToolStripMenuItem;
        private ToolStripButton currentThemeToolStripMenuItem;
        private ToolStripMenuItem menuStripSubItemHelpUserGuide;
        private StatusStrip statusStrip;
        private ToolStripStatusLabel FocusedObjectLabel;
        private ToolStripStatusLabel focusedObjectText;
        private System.Windows.Forms.Timer _undoTimer;
        private ToolStripMenuItem menuStripSubItemToolsVideo;
        private ToolStripMenuItem menuStripSubItemHelpWelcomeScreen;
        private ToolStripMenuItem menuStripSubItemHelpViewPatchNotes;
        private ToolStripSeparator toolStripSeparator4;
        private Panel mainPanel;
        private Panel workPanel;
        private FBSplitButton buttonBarShare;
        private FBContextMenuStrip buttonBarShareContextMenuStrip;
        private ToolStripMenuItem menuStripSubItemFileShare;
        private ToolStripMenuItem menuStripSubItemFilePreview;
        private ToolStripMenuItem menuStripSubItemPreviewPage;
        private ToolStripMenuItem menuStripSubItemPreviewStory;
        private ToolStripMenuItem menuStripSubItemViewFlybrary;
        private ToolStripMenuItem menuStripSubItemFlybraryTemplates;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripMenuItem menuStripSubItemFlybraryImages;
        private ToolStripMenuItem menuStripSubItemFlybraryVideo;
        private ToolStripMenuItem menuStripSubItemFlybraryAudio;
        private ToolStripMenuItem menuStripSubItemFlybraryFlash;
        private ToolStripMenuItem menuStripSubItemFlybraryComponents;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem menuStripSubItemFlybraryThemes;
        private ToolStripMenuItem menuStripSubItemFlybraryStories;
        private ToolStripMenuItem menuStripSubItemViewPageProperties;
        private ToolStripMenuItem menuStripSubItemViewStoryProperties;
        private ToolStripSeparator toolStripMenuItem3;
        private ToolStripSeparator toolStripMenuItem4;
        private ToolStripMenuItem menuStripSubItemInsertShape;
        private ToolStripMenuItem menuStripSubItemShapeOval;
        private ToolStripMenuItem menuStripSubItemShapeRectangle;
        private ToolStripMenuItem menuStripSubItemShapeRoundedRectangle;
        private ToolStripMenuItem menuStripSubItemShapeTriangle;
        private ToolStripMenuItem menuStripSubItemShapeBlockArrow;
        private ToolStripMenuItem menuStripSubItemShapeLine;
        private ToolStripMenuItem menuStripSubItemShapeArrow;
        private ToolStripSeparator toolStripMenuItem5;
        private ToolStripMenuItem menuStripSubItemShapeCaptionBubble;
        private ToolStripMenuItem menuStripSubItemInsertButton;
        private ToolStripMenuItem menuStripSubItemButtonBasic;
        private ToolStripMenuItem menuStripSubItemButtonText;
        private ToolStripMenuItem menuStripSubItemButtonGraphic;
        private ToolStripMenuItem menuStripSubItemButtonInvisible;
        private ToolStripMenuItem menuStripSubItemFilePowerPoint;
        private ToolStripSeparator toolStripMenuItem6;
        private ToolStripMenuItem showDebugWindowToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem menuStripSubItemFileFlybrary;
        private FBSeparator toolBarSeparator1;
        private ToolStripMenuItem menuStripSubItemHelpUpdates;
        private ToolStripMenuItem menuStripSubItemHelpUpgrade;
        internal Belnotro.Main.View.NodeEdgeSetView.ControlPanel.ControlPanelControl ControlPanelControl;
        private ToolStripMenuItem menuStripSubItemHelpDisablePro;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem menuStripSubItemInsertTemplate;
        private ToolStripMenuItem menuStripSubItemInsertComponent;
        private ToolStripMenuItem menuStripSubItemInsertTheme;
        private System.Windows.Forms.Timer m_createDefaultPageTimer;
        private ToolStripMenuItem menuStripSubItemShareWeb;
        private ToolStripMenuItem menuStripSubItemShareVideo;
        private ToolStripMenuItem menuStripSubItemShareEmail;
        private ToolStripMenuItem menuStripSubItemToolsFormInformation;
        private ToolStripMenuItem menuStripItemLogin;
        private ToolStripMenuItem menuStripItemLogout;
        private ToolStripTextBox menuStripItemLoggedInUser;
        private FlowLayoutPanel flowLayoutPanel1;
        private FBSplitButton buttonBarGetPro;
        private FBSplitButton buttonBarChart;
        private FBSplitButton buttonBarDashboard;
        private FBSeparator toolBarSeparator2;
        private FBSplitButton buttonBarPreviewPages;
        private FBSplitButton buttonBarPreviewStory;
        private FBContextMenuStrip buttonBarCommunityContextMenuStrip;
        private ToolStripMenuItem menuStripSubItemHelpRemoveAllUsers;
        private ToolStripMenuItem menuStripSubItemHelpTutorials;
        private ToolStripSeparator menuStripSubItemEditSeparator3;
        private ToolStripMenuItem menuStripSubItemEditGroup;
        private ToolStripMenuItem menuStripSubItemEditUngroup;
        private System.Windows.Forms.Timer fadeInTimer;
        private System.Windows.Forms.Timer popupHintTourTimer;
        private ToolStripMenuItem menuStripSubItemHelpHints;
        #endregion

        #region Properties
        private Belnotro.Main.Management.Domain.FocusedArea _focused;

        /// <summary>
        /// Gets the static PathManager instance or creates a new one if it doesn't exist.
        /// </summary>
        internal static PathManagerApplication PathManager
        {
            get
            {
                if (!sm_isCreated)
                {
                    // pathManagerApplication's constructor sets sm_isCreated to true, so
                    // the value of pathManagerApplication is always preserved.
                    pathManagerApplication = new PathManagerApplication();
                }
                return pathManagerApplication;
            }
        }
        /// <summary>
        /// Lets callers ask whether the form exists without creating it, which reading PathManager
        /// would do.
        /// </summary>
        internal static bool IsCreated
        {
            get
            {
                return sm_isCreated;
            }
        }


        #region Zoom Control
        /// <summary>
        /// Each of these getters reads the live child control on every call, so the values follow
        /// later layout and splitter changes.
        /// </summary>
        public Point PageEditorScreenLocation
        {
            get
            {
                return graphCanvasControl.PageEditorScreenLocation;
            }
        }
        public Size PageEditorScreenSize
        {
            get
            {
                return graphCanvasControl.PageEditorSize;
            }
        }
        public Point StoryMapScreenLocation
        {
            get
            {
                return graphCanvasControl.StoryMapScreenLocation;
            }
        }
        public Size StoryMapScreenSize
        {
            get
            {
                return graphCanvasControl.StoryMapSize;
            }
        }
        public Point ControlPanelScreenLocation
        {
            get
            {
                // The location is converted with the control panel's own PointToScreen.
                return ControlPanelControl.PointToScreen(ControlPanelControl.Location);
            }
        }
        public Size ControlPanelSize
        {
            get
            {
                return ControlPanelControl.Size;

            }
        }
        #endregion
        /// <summary>
        /// Runs on a login change: it refreshes login information first, then the title, then the
        /// pro menu items with true. SecurityService_VersionStateChanged does the same except for
        /// the login information.
        /// </summary>
        private void SecurityService_CurrentUserChanged(object sender, EventArgs e)
        {
            SetupUserLoginInformation();
            SetAppTitle();
            SetProVersionMenuItems(true);
        }
        /// <summary>
        /// Input is normalised on set: null becomes an empty string and any other value is trimmed,
        /// so " story.fly " is stored as "story.fly".
        /// </summary>
        public String StoryNameAndPath
        {
            get { return _storyNameAndPath; }
            set
            {
                if (value == null)
                    _storyNameAndPath = string.Empty;
                else
                    _storyNameAndPath = value.Trim();
            }
        }

        /// <summary>
        /// Only records the request in m_displayPatchNotes; calling this shows nothing by itself.
        /// </summary>
        public void DisplayNotesOnLoad(bool displayNotes)
        {
            m_displayPatchNotes = displayNotes;
        }

        public bool DebugMode
        {
            get { return _consoleDialog != null; }
        }

        #endregion Properties

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="PathManager"/> class.
        /// </summary>
        private PathManagerApplication()
        {
            // Both static fields are set before anything else. Without this order, reading
            // PathManager later in this constructor would start a second construction instead of
            // returning this object.
            pathManagerApplication = this;
            sm_isCreated = true;

            ApplicationDelegate.IsInitializing = true;

            // A new edit manager is installed as the shared current one. init later subscribes to
            // EditingItemChanged on this same object, so it must exist before init runs.
            EditManagerBase.Current = new Belnotro.Main.Management.EditManager();

            // TickCount is read just before InitializeComponent; the difference, in milliseconds,
            // is written to the console afterwards.
            int tick = System.Environment.TickCount;
            InitializeComponent();

            // Turn off DebugWindow by default
            this.showDebugWindowToolStripMenuItem.Visible = false;
            // The status strip is both disabled and hidden, so it takes no input and no space at
            // startup.
            this.statusStrip.Enabled = false;
            this.statusStrip.Visible = false;
            UpdateColors();

            SpellChecker sc = SpellChecker.Instance;

            // These minimums also bound the splitter position restored in init, which is clamped
            // between Panel1MinSize (120) and Width minus Panel2MinSize (255).
            splitContainerGraphicAndControlPanel.Panel1MinSize = 120;
            splitContainerGraphicAndControlPanel.Panel2MinSize = 255;

            System.Console.WriteLine("Took {0}ms for PathManager to InitializeComponent()",
                System.Environment.TickCount - tick);

            this.AutoSize = false;

            // Set the main form size according to what we saved last time, 
            // and specify manual positioning.
            this.Size  = UserPreferencesManager.AppSize;
            // With Manual start position the form keeps the saved Location instead of one chosen
            // by the window manager.
            this.StartPosition = FormStartPosition.Manual;
            this.Location = UserPreferencesManager.AppPosition;

            // Hook up the EventHandlers
            ModelImage.FormToInvokeFrom = PathManager;
            // Everything below touches live managers and services, so none of it runs in the
            // designer.
            if (!UIUtils.DesignMode)
            {
                // Saved display settings are copied only when preferences have loaded; otherwise
                // the page editor, timeline and tool bar keep their current values.
                if (UserPreferencesManager.IsLoaded)
                {
                    DesignControl.Manager.TimelineVisible = UserPreferencesManager.DisplaySettings.ShowTimeline;
                    DesignControl.Manager.PageEditor.ShowTheme = UserPreferencesManager.DisplaySettings.ShowThemes;
                    DesignControl.Manager.PageEditor.ShowGrid = UserPreferencesManager.DisplaySettings.ShowGrid;
                    DesignControl.Manager.PageEditor.GridColor = UserPreferencesManager.DisplaySettings.GridColor;
                    DesignControl.Manager.PageEditor.GridSpacing = UserPreferencesManager.DisplaySettings.GridSpacing;
                    buttonBarPanel.Visible = UserPreferencesManager.DisplaySettings.ShowToolBar;
                }
                // Focus handlers are attached to the design control, the page editor and its
                // layout, and a double-click handler to the page editor.
                DesignControl.Manager.Enter += new EventHandler(DesignControl_Enter);
                DesignControl.Manager.PageEditor.Enter += new EventHandler(PageEditor_Enter);
                DesignControl.Manager.PageEditor.DoubleClick += new EventHandler(PageEditor_DoubleClick);
                DesignControl.Manager.PageEditorLayout.Enter += new EventHandler(PageEditorLayout_Enter);

                SecurityService.CurrentUserChanged+=new EventHandler(SecurityService_CurrentUserChanged);
            }
        }
        #endregion


        #region Event Handlers

        /// <summary>
        /// base.OnLoad runs first, then, outside design mode, the form is made fully transparent
        /// and the cross-process listener is started.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!UIUtils.DesignMode)
            {
                // FadeIn this app
                Opacity = 0.0;
                // The listener receives messages on the "BelnoTroOpenStory" channel, which is how
                // a file opened in another instance reaches this window.
                _listener = new Belnotro.Utils.Messaging.XDListener();
                _listener.MessageReceived += listener_MessageReceived;
                _listener.RegisterChannel("BelnoTroOpenStory");
            }
        }

        /// <summary>
        /// Unknown channels fall through the switch and are ignored.
        /// </summary>
        void listener_MessageReceived(object sender, Belnotro.Utils.Messaging.XDMessageEventArgs e)
        {
            // The channel name is compared in lower case, so "BelnoTroOpenStory" as registered
            // matches the "belnotroopenstory" case.
            switch (e.DataGram.Channel.ToLowerInvariant())
            {
                case "belnotroopenstory":
                    {
                        String message = e.DataGram.Message;

                        // The window is brought forward for every message on this channel, even
                        // when the message is null or names no story file.
                        ShowMe();

                        if (message != null)
                        {
                            // Only a path ending in .fly or .fbs, compared case-insensitively, is
                            // opened. For example "Trip.FLY" is opened, while "notes.txt" only
                            // raises the window.
                            if (message.EndsWith(@".fly", StringComparison.CurrentCultureIgnoreCase) ||
                                message.EndsWith(@".fbs", StringComparison.CurrentCultureIgnoreCase))
                            {
                                this.ProjectOpen(message);
                            }
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Default message handling runs first; the show request is handled afterwards and is
        /// ignored in design mode.
        /// </summary>
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            base.WndProc(ref m);
            if (!Belnotro.Utils.UI.UIUtils.DesignMode)
            {
                if (m.Msg == BelnotroNativeMethods.WM_SHOWME)
                {
                    ShowMe();
                }
            }
        }

        private void ShowMe()
        {
            // A minimized window is restored through the native call first, because changing
            // TopMost alone does not un-minimize it.
            if (WindowState == FormWindowState.Minimized)
            {
                Belnotro.Utils.Win32.User32.ShowWindow(this.Handle, 9);
            }

            // get our current "TopMost" value
            bool top = TopMost;

            // make our form jump to the top of everything
            TopMost = true;

            // set it back to whatever it was
            TopMost = top;
        }

        /// <summary>
        /// Must run after construction. The menu content is built first, event subscriptions
        /// follow, and layout restoration runs last before _pathManagerLoaded is set.
        /// </summary>
        public void init()
        {
            setCoursesVisitedMenu();

            // Each of these fills the drop-down of one button bar split button.
            SetDrawingButtonBarMenuItems();
            SetCommunityButtonBarMenuItems();
            SetButtonButtonBarMenuItems();
            SetChapterButtonBarMenuItems();
            SetPreviewButtonBarMenuItems();
            SetPrintButtonBarMenuItems();
            SetShareButtonBarMenuItems();

            setThemes();

            // Subscriptions are added on every call, so calling init twice would attach every
            // handler twice.
            EditManagerBase.Current.EditingItemChanged += EditManager_EditingItemChanged;

            StoryFileManager.StoryChanged += StoryFileManager_StoryChanged;

            StoryFileManager.StoryChanging += StoryFileManager_StoryChanging;
            
            StorySelectionManager.CollectionChanged += StorySelectionManager_CollectionChanged;

            ThemeManager.ThemeChanged += new EventHandler(ThemeManager_ThemeChanged);

            HotSpotManager.HotSpotChanged += HotSpotManager_HotSpotChanged;

            ClipboardManager.CollectionChanged += ClipboardManager_CollectionChanged;

            SecurityService.VersionStateChanged += SecurityService_VersionStateChanged;

            // Pro menu items are refreshed here with false; the login and version handlers later
            // refresh them with true.
            this.SetProVersionMenuItems(false);
            this.EnableControls();

            // Styles the menu bar. Top-level drop-downs hide the image margin and size to their
            // content, and each item gets a left margin of 3 pixels.
            foreach (ToolStripItem tsi in this.menuStrip.Items)
            {
                ToolStripMenuItem tsmi = tsi as ToolStripMenuItem;
                if (tsmi != null)
                {
                    ToolStripDropDownMenu tsddm = tsmi.DropDown as ToolStripDropDownMenu;
                    tsddm.ShowImageMargin = false;
                    tsddm.AutoSize = true;

                    foreach (ToolStripItem tsi2 in tsmi.DropDownItems)
                    {
                        tsi2.Margin = new Padding(3, 0, 0, 0);
                        // Second-level drop-downs also hide the image margin. Only those under the
                        // File menu keep a check margin.
                        if (tsi2 is ToolStripMenuItem && (tsi2 as ToolStripMenuItem).DropDown != null)
                        {
                            ((tsi2 as ToolStripMenuItem).DropDown as ToolStripDropDownMenu).ShowImageMargin = false;
                            if (tsmi == menuStripItemFile)
                            {
                                ((tsi2 as ToolStripMenuItem).DropDown as ToolStripDropDownMenu).ShowCheckMargin = true;
                            }
                            else
                            {
                                ((tsi2 as ToolStripMenuItem).DropDown as ToolStripDropDownMenu).ShowCheckMargin = false;
                            }
                        }
                    }
                }
            }

            if (!UIUtils.DesignMode)
            {
                // The horizontal splitter inside the graph canvas is set before the vertical one
                // is restored below.
                this.graphCanvasControl.SetHorizontalSplitter();
                
                // VSplitter1 is used only when it lies strictly between 0 and 1, as a fraction of
                // the container width; any other value means no usable saved position.
                if (UserPreferencesManager.VSplitter1 > 0 && UserPreferencesManager.VSplitter1 < 1)
                {
                    // With width 1000 and fraction 0.6 the distance is 600. Fraction 0.1 gives
                    // 100, which is raised to the minimum of 120. Fraction 0.8 gives 800, which is
                    // capped at 1000 - 255 = 745.
                    int separatorDistance = (int)((decimal)splitContainerGraphicAndControlPanel.Width * UserPreferencesManager.VSplitter1);
                    int minSize = splitContainerGraphicAndControlPanel.Panel1MinSize;
                    int maxSize = splitContainerGraphicAndControlPanel.Width - splitContainerGraphicAndControlPanel.Panel2MinSize;
                    if (separatorDistance < minSize)
                    {
                        splitContainerGraphicAndControlPanel.SplitterDistance = splitContainerGraphicAndControlPanel.Panel1MinSize;
                    }
                    else if (separatorDistance > maxSize)
                    {
                        splitContainerGraphicAndControlPanel.SplitterDistance = maxSize;
                    }
                    else
                    {
                        splitContainerGraphicAndControlPanel.SplitterDistance = separatorDistance;
                    }
                }
                else
                {
                    // Without a usable saved fraction, the right panel is given exactly its
                    // minimum width, e.g. 745 for a width of 1000.
                    splitContainerGraphicAndControlPanel.SplitterDistance = splitContainerGraphicAndControlPanel.Width - splitContainerGraphicAndControlPanel.Panel2MinSize;
                }
                setUpZoomControl();
            }

            // Marks the end of init; it is reached only if every step above succeeded.
            _pathManagerLoaded = true;
        }

        private void SecurityService_VersionStateChanged(object sender, EventArgs e)
        {
            SetAppTitle();
            SetProVersionMenuItems(true);
        }

        /// <summary>
        /// A stored zoom of -1 means fit to view. Any other value turns off default fitting and
        /// requests that exact percentage, for both the story map and the page editor.
        /// </summary>
        private void setUpZoomControl()
        {
            if (UserPreferencesManager.StoryMapZoom != -1m)
            {
                AIGraphDrawAssistant.ZoomControl.DefaultToFit = false;
                AIGraphDrawAssistant.ZoomControl.SetRequestedZoomPercentage(UserPreferencesManager.StoryMapZoom);
            }
            if (UserPreferencesManager.PageEditorZoom != -1m)
            {
                PageEditorLayoutControl.ZoomControl.DefaultToFit = false;
                PageEditorLayoutControl.ZoomControl.SetRequestedZoomPercentage(UserPreferencesManager.PageEditorZoom);
            }
            // The handlers are attached only after the saved zoom has been applied. They write
            // each later change back to preferences, storing -1 while FitAll is on and the current
            // percentage otherwise, so the next start restores the same state.
            AIGraphDrawAssistant.ZoomControl.ZoomPercentageChanged += delegate(Object o, EventArgs e)
            {
                if (AIGraphDrawAssistant.ZoomControl.FitAll)
                {
                    UserPreferencesManager.StoryMapZoom = -1m;
                }
                else
                {
                    UserPreferencesManager.StoryMapZoom = AIGraphDrawAssistant.ZoomControl.ZoomPercentage;
                }
            };
            PageEditorLayoutControl.ZoomControl.ZoomPercentageChanged += delegate(Object o, EventArgs e)
            {
                if (PageEditorLayoutControl.ZoomControl.FitAll)
                {
                    UserPreferencesManager.PageEditorZoom = -1m;
                }
                else
                {
                    UserPreferencesManager.PageEditorZoom = PageEditorLayoutControl.ZoomControl.ZoomPercentage;
                }
            };
        }

        /// <summary>
        /// A clipboard change can change which edit commands are allowed, so controls are
        /// re-enabled before the graph is redrawn.
        /// </summary>
        void ClipboardManager_CollectionChanged(object sender, EventArgs e)
        {
            EnableControls();
            Draw(DrawReason.GraphChange);
        }

        /// <summary>
        /// A hot spot change only refreshes control enablement; nothing is redrawn here.
        /// </summary>
        void HotSpotManager_HotSpotChanged(object sender, HotSpotManagerEventArgs e)
        {
            EnableControls();
        }

        /// <summary>
        /// The theme is reloaded into the page editor before the edit manager saves, and only then
        /// is the background redrawn.
        /// </summary>
        void ThemeManager_ThemeChanged(object sender, EventArgs e)
        {
            DesignControl.Manager.PageEditor.ReloadTheme();

            EditManagerBase.Current.Save();

            Draw(DrawReason.BackgroundChange);
        }

        /// <summary>
        /// Preview menu items depend on the current selection, so they are refreshed before the
        /// selection redraw.
        /// </summary>
        void StorySelectionManager_CollectionChanged(object sender, EventArgs e)
        {
            updatePreviewMenuItems();

            Draw(DrawReason.SelectionChange);
        }
        #endregion

    } // class PathManagerApplication
} // namespace Belnotro.Main.View
