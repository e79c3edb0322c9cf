/*
 * Shows where the page being edited sits among the pages in layout order, as "Page N of M" on a
 * label that fills the control, or just "Page" otherwise. Outside the designer, the constructor
 * subscribes to story and editing-item events. The story handlers move a node-collection handler
 * from the story current at StoryChanging to the one current at StoryChanged, so adding or
 * removing nodes refreshes the text. Clicking the label focuses the page editor, and OnPaint draws
 * a gradient background.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Belnotro.DesignCenter.View;
using Belnotro.Domain.Interfaces;
using Belnotro.Main.Management;
using Belnotro.Main.Management.Domain;
using Belnotro.UIComponents.View.CustomControls.Draw;
using Belnotro.Utils.UI;

namespace Belnotro.Main.View.NodeEdgeSetView.NavigationView
{
	public class NavigationBarControl : UserControl
	{
		private const string Page = "Page";
		private IContainer components;
		private Label m_nodeLabel;

		public NavigationBarControl()
		{
			this.InitializeComponent();
			// The subscriptions are skipped in design mode, so the designer never touches the
			// static managers.
			if (!UIUtils.DesignMode)
			{
				StoryFileManager.StoryChanging += StoryFileManager_StoryChanging;
				StoryFileManager.StoryChanged += StoryFileManager_StoryChanged;
				EditManagerBase.Current.EditingItemChanged += EditManager_EditingItemChanged;
			}
		}

		private void StoryFileManager_StoryChanged(object sender, EventArgs e)
		{
			if (StoryFileManager.CurrentStory != null)
			{
				StoryFileManager.CurrentStory.Nodes.CollectionChanged += Nodes_CollectionChanged;
			}
		}

		/// <summary>
		/// Detaching here means the previous story's node changes no longer refresh this label.
		/// </summary>
		private void StoryFileManager_StoryChanging(object sender, EventArgs e)
		{
			if (StoryFileManager.CurrentStory != null)
			{
				StoryFileManager.CurrentStory.Nodes.CollectionChanged -= Nodes_CollectionChanged;
			}
		}

		private void Nodes_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			SetLabel();
		}

		private void EditManager_EditingItemChanged(object sender, EventArgs e)
		{
			SetLabel();
		}

		/// <summary>
		/// The index is one-based, so an id matched at i = 2 of 5 pages gives "Page 3 of 5". A
		/// non-positive id, no story, or no match all fall through to the plain "Page".
		/// </summary>
		private void SetLabel()
		{
			int count = 0;
			int currentIndex = 0;
			int currentMeasureNodeId = EditManagerBase.Current.CurrentEditingMeasureNodeId;
			if (currentMeasureNodeId > 0 && StoryFileManager.CurrentStory != null)
			{
				bool found = false;
				ReadOnlyCollection<IMeasure> pages = NodeEdgeSetManager.GetPagesInLayoutOrder();

				count = pages.Count;
				for (int i = 0; i < pages.Count; i++)
				{
					if (pages[i].NodeId == currentMeasureNodeId)
					{
						currentIndex = i + 1;
						found = true;
						break;
					}
				}
				if (found)
				{
					m_nodeLabel.Text = $"{Page} {currentIndex} of {count}";
					return;
				}
			}
			m_nodeLabel.Text = Page;
		}

		/// <summary>
		/// Writes go straight to the label, and the next SetLabel call overwrites them.
		/// </summary>
		public string MyProperty
		{
			get
			{
				return m_nodeLabel.Text;
			}
			set
			{
				m_nodeLabel.Text = value;
			}
		}

		/// <summary>
		/// Hiding the label still leaves the painted background visible.
		/// </summary>
		public bool ShowLabel
		{
			get
			{
				return m_nodeLabel.Visible;
			}
			set
			{
				m_nodeLabel.Visible = value;
			}
		}

		/// <summary>
		/// The label fills the control, so clicks anywhere on the bar arrive here.
		/// </summary>
		private void nodeLabel_MouseDown(object sender, MouseEventArgs e)
		{
			if (DesignControl.Manager.PageEditorLayout != null)
			{
				DesignControl.Manager.PageEditorLayout.Focus();
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.Clear(SystemColors.GradientInactiveCaption);
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

			// The height passed is 8 more than the control's, so the shape's bottom edge lies
			// outside the painted area.
			var background = new RoundedRectangle(0, 0, this.Width - 1, this.Height + 8, 8);
			var bgGradient = new LinearGradientBrush(new Point(0, 0), new Point(0, this.Height), SystemColors.GradientActiveCaption, SystemColors.ActiveCaption);
			e.Graphics.FillPath(bgGradient, background.Path);

			// Both objects are created on every paint, so they are released on every paint.
			background.Dispose();
			bgGradient.Dispose();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_nodeLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// m_nodeLabel
			// 
			this.m_nodeLabel.BackColor = System.Drawing.Color.Transparent;
			this.m_nodeLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_nodeLabel.Font = new System.Drawing.Font("Segoe UI", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_nodeLabel.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.m_nodeLabel.Location = new System.Drawing.Point(0, 0);
			this.m_nodeLabel.Name = "m_nodeLabel";
			this.m_nodeLabel.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
			this.m_nodeLabel.Size = new System.Drawing.Size(756, 28);
			this.m_nodeLabel.TabIndex = 0;
			this.m_nodeLabel.Text = "Page";
			this.m_nodeLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.nodeLabel_MouseDown);
			// 
			// NavigationBarControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_nodeLabel);
			this.Font = new System.Drawing.Font("Segoe UI", 8.25F);
			this.Name = "NavigationBarControl";
			this.Size = new System.Drawing.Size(756, 28);
			this.ResumeLayout(false);

		}
	}
}
