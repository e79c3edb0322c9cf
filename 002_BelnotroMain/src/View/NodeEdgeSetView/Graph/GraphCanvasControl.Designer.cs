using System.Drawing;
using Belnotro.Main.View.NodeEdgeSetView.NavigationView;
using Belnotro.UIComponents.View.CustomControls;
using Belnotro.Utils.UI;

namespace Belnotro.Main.View.NodeEdgeSetView.Graph
{
    partial class GraphCanvasControl
    { 
        private System.ComponentModel.IContainer components = null;

        private FBSplitContainer splitContainerPageAndStory;
        private StoryMapDrawingControl storyMapDrawingControl;
        private NavigationBarControl pageEditorNavigationBar;


        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GraphCanvasControl));
            this.splitContainerPageAndStory = new Belnotro.UIComponents.View.CustomControls.FBSplitContainer();
            this.pageEditorNavigationBar = new Belnotro.Main.View.NodeEdgeSetView.NavigationView.NavigationBarControl();
            this.storyMapDrawingControl = new StoryMapDrawingControl();
            this.splitContainerPageAndStory.Panel1.SuspendLayout();
            this.splitContainerPageAndStory.Panel2.SuspendLayout();
            this.splitContainerPageAndStory.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainerPageAndStory
            // 
            this.splitContainerPageAndStory.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainerPageAndStory.Border = false;
            this.splitContainerPageAndStory.BorderColor = global::Belnotro.Properties.Settings.Default.ControlBorderColor;
            this.splitContainerPageAndStory.BorderSize = 0;
            resources.ApplyResources(this.splitContainerPageAndStory, "splitContainerPageAndStory");
            this.splitContainerPageAndStory.Name = "splitContainerPageAndStory";
            // 
            // splitContainerPageAndStory.Panel1
            // 
            this.splitContainerPageAndStory.Panel1.BackColor = global::Belnotro.Properties.Settings.Default.ApplicationBackground;
            this.splitContainerPageAndStory.Panel1.Controls.Add(this.pageEditorNavigationBar);
            // 
            // splitContainerPageAndStory.Panel2
            // 
            this.splitContainerPageAndStory.Panel2.BackColor = global::Belnotro.Properties.Settings.Default.ApplicationBackground;
            this.splitContainerPageAndStory.Panel2.Controls.Add(this.storyMapDrawingControl);
            this.splitContainerPageAndStory.Radius = 3F;
            this.splitContainerPageAndStory.RoundedBorder = true;
            this.splitContainerPageAndStory.Shadow = true;
            // 
            // pageEditorNavigationBar
            // 
            this.pageEditorNavigationBar.BackColor = System.Drawing.SystemColors.ControlDark;
            resources.ApplyResources(this.pageEditorNavigationBar, "pageEditorNavigationBar");
            this.pageEditorNavigationBar.MyProperty = "Page";
            this.pageEditorNavigationBar.Name = "pageEditorNavigationBar";
            this.pageEditorNavigationBar.ShowLabel = true;
            this.pageEditorNavigationBar.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pageEditorNavigationBar_MouseDown);
            // 
            // storyMapDrawingControl
            // 

            this.storyMapDrawingControl.AllowDrop = true;
            this.storyMapDrawingControl.BackColor = Belnotro.Properties.Settings.Default.ApplicationBackground;
            resources.ApplyResources(this.storyMapDrawingControl, "storyMapDrawingControl");
            this.storyMapDrawingControl.Name = "storyMapDrawingControl";
            // 
            // GraphCanvasControl
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.splitContainerPageAndStory);
            this.Name = "GraphCanvasControl";
            this.Load += new System.EventHandler(this.GraphCanvasControl_Load);
            this.splitContainerPageAndStory.Panel1.ResumeLayout(false);
            this.splitContainerPageAndStory.Panel2.ResumeLayout(false);
            this.splitContainerPageAndStory.ResumeLayout(false);
            this.ResumeLayout(false);

        }


        #endregion

    }
}
