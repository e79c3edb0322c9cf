/*
 * Hosts a three-tab side panel: the Page Elements and Properties tabs show whatever control
 * callers pass in, and the Flybrary tab holds a fixed FlybraryControl. Switching tabs shows a
 * one-time tooltip hint per tab and records it as seen in the user's visual-hint preferences. The
 * hint is placed using the panel location and size that PathManager reports. On Load outside
 * design mode the panel registers itself with EditManager, and focusing or clicking it asks
 * PathManager to enable controls for it.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using System.Windows.Media;
using Belnotro.Main.Management;
using Belnotro.Main.Management.Domain;
using Belnotro.Utils.UI;

namespace Belnotro.Main.View.NodeEdgeSetView.ControlPanel
{
	/// <summary>
	/// Summary description for ControlPanelControl.
	/// </summary>
	public class ControlPanelControl : System.Windows.Forms.UserControl
	{
		#region "Private Fields"

		/// <summary>
		/// Current child of the Page Elements tab, kept so SetContentControl can skip reinstalling
		/// the same control.
		/// </summary>
		private Control _contentControl;
		private Control _formatControl;
		private const string PageElementsPopupText = "Change and manage all the elements on your Page. You can lock, expand or make items invisible on the Page Editor from here.";
		private const string PropertiesPopupText = "Change the properties of a Page element. To get back to media, Templates or Stories, click the Flybrary tab above.";
		private const string FlybraryPopupText = "This is the place to search and store media files, Belnotro Templates and Stories. Drag and drop these files on the Page Editor or Story Map to edit.";
		
		#endregion
		
		#region "Component Properties"
		
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TabPage contentTab;
		/// <summary>
		/// Tab indices follow the order pages are added in InitializeComponent: 0 Page Elements, 1
		/// Properties, 2 Flybrary. The Select*Tab methods and the SelectedIndexChanged handler rely
		/// on that order.
		/// </summary>
		private Belnotro.UIComponents.View.CustomControls.FBTabControl designPaneTabControl;
		private System.Windows.Forms.TabPage formatTab;
		private System.Windows.Forms.TabPage testTab;
        private Belnotro.Main.View.Flybrary.FlybraryControl newFlybraryControl;

		#endregion

		#region "Constructor/Dispose"
		
		public ControlPanelControl()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.MouseDown += new MouseEventHandler(ControlPanelControl_MouseDown);
			this.Enter += new EventHandler(ControlPanelControl_Enter);
			this.TabStop = true;
            // Must come after InitializeComponent, which creates designPaneTabControl. The panel
            // opens on the Flybrary tab instead of the designer's index 0.
            this.SelectFlybraryTab();
		}

		private void ControlPanelControl_Load(object sender, EventArgs e)
		{
			// Only a running application registers this instance as EditManager.ControlPanel.
			if( !UIUtils.DesignMode )
				EditManager.ControlPanel = this;
		}
		
		public void SelectPropertiesTab()
		{
			designPaneTabControl.SelectedIndex = 1;
		}
		
		public void SelectPageElementsTab()
		{
			designPaneTabControl.SelectedIndex = 0;
		}

        public void SelectFlybraryTab()
		{
			designPaneTabControl.SelectedIndex = 2;
		}
		
		public void InitFlybrary()
		{
            newFlybraryControl.Initialize();
		}

        /// <summary>
        /// Screen point near the top middle of the panel, taken from PathManager's reported
        /// location and size. For location (100, 200) and size 312×530: X = 100 + 156 − 10 = 246, Y
        /// = 200 + 530/4 = 332, using integer division.
        /// </summary>
        private System.Windows.Point PopupHintPosition
        {
            get
            {
                System.Drawing.Point controlLocation = PathManagerApplication.PathManager.ControlPanelScreenLocation;
                System.Drawing.Size controlSize = PathManagerApplication.PathManager.ControlPanelSize;
                controlLocation.X += (controlSize.Width / 2) - 10;
                controlLocation.Y += (controlSize.Height) / 4;

                return new System.Windows.Point(controlLocation.X,
                                                            controlLocation.Y);
            }
        }
		
		private void designPaneTabControl_SelectedIndexChanged(object sender, EventArgs e)
		{
			if( designPaneTabControl.SelectedIndex == 0 )
			{
                // A hint waits until PathManager's fade-in is complete and is shown at most once,
                // because its preference flag is set right after it is shown.
                if (PathManagerApplication.PathManager.FadeInComplete &&
                    !UserPreferencesManager.VisualHintsSettings.PageElementsHintViewed)
                {
                    Belnotro.WpfControls.VisualHints.ShowTooltipOverlay(null, PageElementsPopupText,
                      5000, 250, PopupHintPosition, new System.Windows.Point(0, 0), true);

                    UserPreferencesManager.VisualHintsSettings.PageElementsHintViewed = true;
                }
			}
			else if( designPaneTabControl.SelectedIndex == 1 )
			{
                if (PathManagerApplication.PathManager.FadeInComplete &&
                    !UserPreferencesManager.VisualHintsSettings.PropertiesHintViewed)
                {
                    Belnotro.WpfControls.VisualHints.ShowTooltipOverlay(null, PropertiesPopupText,
                    5000, 250, PopupHintPosition, new System.Windows.Point(0, 0), true);

                    UserPreferencesManager.VisualHintsSettings.PropertiesHintViewed = true;
                }
			}
			else if( designPaneTabControl.SelectedIndex == 2 )
			{
                // The Flybrary flag is set here whether or not the hint was actually displayed.
                // The search keyword is activated on every switch to this tab.
                this.ShowFlybraryPopupHint();
                UserPreferencesManager.VisualHintsSettings.FlybraryHintViewed = true;
                this.newFlybraryControl.ActivateSearchKeyword();
			}
		}

        /// <summary>
        /// Uses the same fade-in and viewed checks as the other hints but does not set
        /// FlybraryHintViewed itself.
        /// </summary>
        public void ShowFlybraryPopupHint()
        {
            if (PathManagerApplication.PathManager.FadeInComplete &&
                    !UserPreferencesManager.VisualHintsSettings.FlybraryHintViewed)
            {
               Belnotro.WpfControls.VisualHints.ShowTooltipOverlay(null, FlybraryPopupText,
              5000, 250, PopupHintPosition, new System.Windows.Point(0, 0), true);
            }
        }
		
		#endregion

		#region "Mouse Event Handlers"
		
		/// <summary>
		/// Entering by focus and mouse-down, both wired in the constructor, make the same
		/// EnableControls call.
		/// </summary>
		void ControlPanelControl_Enter(object sender, EventArgs e)
		{
			PathManagerApplication.PathManager.EnableControls(this);
		}
		
		private void ControlPanelControl_MouseDown(object sender, MouseEventArgs e)
		{
			PathManagerApplication.PathManager.EnableControls(this);
		}
		
		#endregion
		
		#region "Public Methods and Properties"
		
		public void SetContentControl( Control contentControl )
		{
			// Passing the control already shown returns without touching layout. Null always goes
			// on to clear the tab and leaves it empty.
			if ( contentControl != null && contentControl.Equals( _contentControl ) )
				return;
			
			// Layout is suspended so that the clear and the add produce one layout pass at
			// ResumeLayout(true).
			contentTab.SuspendLayout();
			contentTab.Controls.Clear();
			
			_contentControl = contentControl;
			if( _contentControl != null )
			{
				_contentControl.Dock = DockStyle.Fill;
				contentTab.Controls.Add( _contentControl );
			}
			
			contentTab.ResumeLayout( true );
		}
		
		/// <summary>
		/// Same steps as SetContentControl, applied to the Properties tab.
		/// </summary>
		public void SetFormatControl( Control formatControl )
		{
			if ( formatControl != null && formatControl.Equals( _formatControl ) )
				return;
			
			formatTab.SuspendLayout();
			formatTab.Controls.Clear();
			
			_formatControl = formatControl;
			if( _formatControl != null )
			{
				_formatControl.Dock = DockStyle.Fill;
				formatTab.Controls.Add( _formatControl );
			}
			
			formatTab.ResumeLayout( true );
		}

        /// <summary>
        /// Returns the Flybrary control's result for the given search type unchanged.
        /// </summary>
        public bool callActiveSearchType(string _searchType)
        {
            return newFlybraryControl.SelectSearchType(_searchType);
        }

		#endregion

		#region "Main Method"
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
				if (components != null) 
				{
					components.Dispose();
				}
			base.Dispose( disposing );
		}
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.designPaneTabControl = new Belnotro.UIComponents.View.CustomControls.FBTabControl();
            this.contentTab = new System.Windows.Forms.TabPage();
            this.formatTab = new System.Windows.Forms.TabPage();
            this.testTab = new System.Windows.Forms.TabPage();
            this.newFlybraryControl = new Belnotro.Main.View.Flybrary.FlybraryControl();
            this.designPaneTabControl.SuspendLayout();
            this.testTab.SuspendLayout();
            this.SuspendLayout();
            //
            // designPaneTabControl
            //
            this.designPaneTabControl.Controls.Add(this.contentTab);
            this.designPaneTabControl.Controls.Add(this.formatTab);
            this.designPaneTabControl.Controls.Add(this.testTab);
            this.designPaneTabControl.DataBindings.Add(new System.Windows.Forms.Binding("Font", global::Belnotro.Properties.Settings.Default, "SystemFont", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.designPaneTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.designPaneTabControl.Font = global::Belnotro.Properties.Settings.Default.SystemFont;
            this.designPaneTabControl.ItemSize = new System.Drawing.Size(86, 18);
            this.designPaneTabControl.Location = new System.Drawing.Point(0, 0);
            this.designPaneTabControl.Margin = new System.Windows.Forms.Padding(0);
            this.designPaneTabControl.Name = "designPaneTabControl";
            this.designPaneTabControl.Padding = new System.Drawing.Point(0, 0);
            this.designPaneTabControl.SelectedIndex = 0;
            this.designPaneTabControl.Size = new System.Drawing.Size(312, 530);
            this.designPaneTabControl.TabIndex = 1;
            this.designPaneTabControl.SelectedIndexChanged += new System.EventHandler(this.designPaneTabControl_SelectedIndexChanged);
            //
            // contentTab
            //
            this.contentTab.BackColor = global::Belnotro.Properties.Settings.Default.ApplicationBackground;
            this.contentTab.Location = new System.Drawing.Point(4, 22);
            this.contentTab.Margin = new System.Windows.Forms.Padding(0);
            this.contentTab.Name = "contentTab";
            this.contentTab.Size = new System.Drawing.Size(304, 504);
            this.contentTab.TabIndex = 1;
            this.contentTab.Text = "Page Elements";
            this.contentTab.UseVisualStyleBackColor = true;
            //
            // formatTab
            //
            this.formatTab.BackColor = global::Belnotro.Properties.Settings.Default.ApplicationBackground;
            this.formatTab.Location = new System.Drawing.Point(4, 22);
            this.formatTab.Margin = new System.Windows.Forms.Padding(0);
            this.formatTab.Name = "formatTab";
            this.formatTab.Size = new System.Drawing.Size(304, 504);
            this.formatTab.TabIndex = 2;
            this.formatTab.Text = "Properties";
            this.formatTab.UseVisualStyleBackColor = true;
            //
            // testTab
            //
            this.testTab.BackColor = global::Belnotro.Properties.Settings.Default.ApplicationBackground;
            this.testTab.Controls.Add(this.newFlybraryControl);
            this.testTab.Location = new System.Drawing.Point(4, 22);
            this.testTab.Name = "testTab";
            this.testTab.Size = new System.Drawing.Size(304, 504);
            this.testTab.TabIndex = 6;
            this.testTab.Text = "Flybrary";
            this.testTab.UseVisualStyleBackColor = true;
            //
            // newFlybraryControl
            //
            this.newFlybraryControl.BackColor = System.Drawing.Color.FromArgb(213, 218, 227);
            this.newFlybraryControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.newFlybraryControl.Location = new System.Drawing.Point(0, 0);
            this.newFlybraryControl.Margin = new System.Windows.Forms.Padding(0);
            this.newFlybraryControl.Name = "newFlybraryControl";
            this.newFlybraryControl.Size = new System.Drawing.Size(304, 504);
            this.newFlybraryControl.TabIndex = 0;
            //
            // ControlPanelControl
            //
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(213, 218, 227);
            this.Controls.Add(this.designPaneTabControl);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ControlPanelControl";
            this.Size = new System.Drawing.Size(312, 530);
            this.Load += new System.EventHandler(this.ControlPanelControl_Load);
            this.designPaneTabControl.ResumeLayout(false);
            this.testTab.ResumeLayout(false);
            this.ResumeLayout(false);
		}//InitializeComponent
		#endregion
#endregion
	}
}
