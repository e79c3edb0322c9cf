/*
 * Hosts a horizontal split view, with the page editor layout on top and the story map drawing
 * surface below. At load, the page editor layout is taken from the shared design-center manager,
 * wired for focus handling, and placed in the upper panel. The pane geometry properties work out
 * where each area sits on screen from the splitter distance, and the one-time hint popups use them
 * to center their tooltips. The splitter position is kept in user preferences as a fraction of the
 * height. Draw and zoom calls are passed straight to the story map control.
 */
using System;
using static Belnotro.Main.View.PathManagerApplication;
using System.Windows.Forms;
using System.Drawing;
using Belnotro.Utils.UI;

namespace Belnotro.Main.View.NodeEdgeSetView.Graph
{
    public partial class GraphCanvasControl : UserControl
    {

        #region instantiate
        private const string PageEditorPopupText = "Change your content here. Drag the bar across the timeline at the top to scrub the Page or change the time-in and time-out points.";
        private const string StoryMapPopupText = "Drag your Pages here. Drag above or below an existing Page to branch your Story.";

        public GraphCanvasControl()
        {
            InitializeComponent();

            // These override the designer colors; OnSystemColorsChanged repeats them so the panes
            // follow a system color change.
            splitContainerPageAndStory.BackColor = SystemColors.GradientInactiveCaption;
            splitContainerPageAndStory.Panel1.BackColor = SystemColors.AppWorkspace;
        }
        #endregion

        #region properties

        /// <summary>
        /// The container's top-left corner is also the top-left of the upper (page editor) pane,
        /// since the splitter divides the height.
        /// </summary>
        public Point PageEditorScreenLocation
        {
            get
            {
                return this.PointToScreen(splitContainerPageAndStory.Location);
            }
        }

        /// <summary>
        /// Full container width; the height is the splitter distance, which is the upper pane's
        /// height.
        /// </summary>
        public Size PageEditorSize
        {
            get
            {
                Size size = splitContainerPageAndStory.Size;
                size.Height = splitContainerPageAndStory.SplitterDistance;
                return size;
            }
        }

        /// <summary>
        /// Moves the container origin down by the splitter distance: location (0,0) with distance
        /// 300 gives client point (0,300) before screen conversion.
        /// </summary>
        public Point StoryMapScreenLocation
        {
            get
            {
                Point location = splitContainerPageAndStory.Location;
                location.Y += splitContainerPageAndStory.SplitterDistance;
                return this.PointToScreen(location);
            }
        }

        /// <summary>
        /// Height left below the splitter distance: height 800 with distance 300 gives 500,
        /// splitter bar included.
        /// </summary>
        public Size StoryMapSize
        {
            get
            {
                Size size = splitContainerPageAndStory.Size;
                size.Height -= splitContainerPageAndStory.SplitterDistance;
                return size;
            }
        }
        #endregion

        #region event handlers

        protected override void OnSystemColorsChanged(EventArgs e)
        {
            base.OnSystemColorsChanged(e);
            splitContainerPageAndStory.BackColor = SystemColors.GradientInactiveCaption;
            splitContainerPageAndStory.Panel1.BackColor = SystemColors.AppWorkspace;
        }

        private void GraphCanvasControl_Load(object sender, EventArgs e)
        {
            storyMapDrawingControl.Font = new Font(Belnotro.FontLibrary.Fonts.SEGOE_UI, 8.25f);

            // Skipped in design mode, or when the manager or its layout does not exist; the
            // splitter is still positioned below.
            if (!UIUtils.DesignMode && Belnotro.DesignCenter.View.DesignControl.Manager != null && Belnotro.DesignCenter.View.DesignControl.Manager.PageEditorLayout != null)
            {
                
                // Moves the shared layout into the upper panel, fills it, and brings it in front
                // of the navigation bar already added there.
                splitContainerPageAndStory.Panel1.Controls.Add(Belnotro.DesignCenter.View.DesignControl.Manager.PageEditorLayout);
                Belnotro.DesignCenter.View.DesignControl.Manager.PageEditorLayout.Dock = DockStyle.Fill;
                Belnotro.DesignCenter.View.DesignControl.Manager.PageEditorLayout.BringToFront();

                Belnotro.DesignCenter.View.DesignControl.Manager.PageEditorLayout.TabStop = true;

                // PageEditor
                Belnotro.DesignCenter.View.DesignControl.Manager.PageEditor.TabStop = true;

                // TimeLine
                Belnotro.DesignCenter.View.DesignControl.Manager.TimeLine.TabStop = true;

                // On Enter, path controls are re-enabled for the layout; on mouse down, the layout
                // takes focus.
                Belnotro.DesignCenter.View.DesignControl.Manager.PageEditorLayout.Enter += new EventHandler(PageEditorLayout_Enter);
                Belnotro.DesignCenter.View.DesignControl.Manager.PageEditorLayout.MouseDown += new MouseEventHandler(PageEditorLayout_MouseDown);
            }

            // Runs after the layout is attached, so the splitter distance is computed from the
            // control's height at load.
            SetHorizontalSplitter();
        }
        #endregion

        /// <summary>
        /// Setting this to true hides the story map pane, so the page editor panel takes the full
        /// height.
        /// </summary>
        internal bool ViewControlsCollapsed
        {
            get { return splitContainerPageAndStory.Panel2Collapsed; }
            set { splitContainerPageAndStory.Panel2Collapsed = value; }
        }

        internal void SetHorizontalSplitter()
        {
            // The stored value counts only as a fraction strictly between 0 and 1: 0.6 with height
            // 500 gives distance 300.
            if (Belnotro.Main.Management.Domain.UserPreferencesManager.HSplitter1 < 1 &&
                Belnotro.Main.Management.Domain.UserPreferencesManager.HSplitter1 > 0)
            {
                splitContainerPageAndStory.SplitterDistance = (int)(splitContainerPageAndStory.Height * Belnotro.Main.Management.Domain.UserPreferencesManager.HSplitter1);
            }
            else
            {
                // Any other value, 0 included, moves the splitter as low as allowed, leaving the
                // story map at its minimum size.
                splitContainerPageAndStory.SplitterDistance = splitContainerPageAndStory.Height - splitContainerPageAndStory.Panel2MinSize;
            }

        }

        internal void SaveHorizontalSplitter()
        {
            // Stored as a decimal ratio, e.g. 300/500 = 0.6, which SetHorizontalSplitter reads
            // back. It is skipped at zero height so no division by zero occurs.
            if (splitContainerPageAndStory.Height > 0)
                Belnotro.Main.Management.Domain.UserPreferencesManager.HSplitter1 = (decimal)splitContainerPageAndStory.SplitterDistance / (decimal)splitContainerPageAndStory.Height;
        }

        internal void Draw(DrawReason drawReason)
        {
            // Both this and ZoomFitToWindow only forward to the story map control.
            storyMapDrawingControl.Draw(drawReason);
        }

        internal void ZoomFitToWindow()
        {
            storyMapDrawingControl.SetFitToWindow();
        }

        #region private event handlers

        private void PageEditorLayout_MouseDown(object sender, MouseEventArgs e)
        {
            // Clicking inside the layout gives it keyboard focus, which can raise its Enter
            // handler.
            if (DesignCenter.View.DesignControl.Manager != null)
                DesignCenter.View.DesignControl.Manager.PageEditorLayout.Focus();
        }

        private void PageEditorLayout_Enter(object sender, EventArgs e)
        {
                PathManager.EnableControls(Belnotro.DesignCenter.View.DesignControl.Manager.PageEditorLayout);
        }

        private void pageEditorNavigationBar_MouseDown(object sender, MouseEventArgs e)
        {
            // A click on the navigation bar moves focus to the page editor layout when one is
            // attached.
            if (DesignCenter.View.DesignControl.Manager != null && Belnotro.DesignCenter.View.DesignControl.Manager.PageEditorLayout != null)
            {
                Belnotro.DesignCenter.View.DesignControl.Manager.PageEditorLayout.Focus();
            }
        }
        #endregion

        #region visual hints

        public void ShowPageEditorPopupHint()
        {
            // Shown at most once: only after the fade-in finishes, and the viewed flag is set
            // right after display, so later calls do nothing.
            if (PathManager.FadeInComplete &&
                !Belnotro.Main.Management.Domain.UserPreferencesManager.VisualHintsSettings.PageEditorHintViewed)
            {
                Point p = PageEditorScreenLocation;
                Size s = PageEditorSize;

                // push the visual hint towards the middle of the page editor area
                p.X += s.Width / 2;
                // Center of the pane: origin (100,50) with size 800x300 gives (500,200).
                p.Y += s.Height / 2;

                WpfControls.VisualHints.ShowTooltipOverlay(null, PageEditorPopupText, 5000, 250, new System.Windows.Point(p.X, p.Y), new System.Windows.Point(0, 0), true);
                Belnotro.Main.Management.Domain.UserPreferencesManager.VisualHintsSettings.PageEditorHintViewed = true;
            }

        }

        public void ShowStoryMapPopupHint()
        {
            // Same once-only rule as the page editor hint, here using the area below the splitter.
            if (PathManager.FadeInComplete &&
                !Belnotro.Main.Management.Domain.UserPreferencesManager.VisualHintsSettings.StoryMapHintViewed)
            {
                Point p = StoryMapScreenLocation;
                Size s = StoryMapSize;

                // push the visual hint towards the middle of the story map area
                p.X += s.Width / 2;
                p.Y += s.Height / 2;

                WpfControls.VisualHints.ShowTooltipOverlay(null, StoryMapPopupText, 5000, 250, new System.Windows.Point(p.X, p.Y), new System.Windows.Point(0, 0), true);
                Belnotro.Main.Management.Domain.UserPreferencesManager.VisualHintsSettings.StoryMapHintViewed = true;
            }
        }

        #endregion

    }
}
