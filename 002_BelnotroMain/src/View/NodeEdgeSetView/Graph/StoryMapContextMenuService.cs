/*
 * Builds the WinForms context menu for the story-map graph and sends clicks on its items to story
 * editing actions. BuildNodeEdgeMenu refills the given item collection with a preview item bound
 * to the clicked node, an optional Save As item, then cut, copy, paste, delete and page and
 * chapter items. Their enabled state is read from StoryEditService flags at build time. The edit
 * items share one click handler, which chooses the action by matching the clicked item's text
 * against the resource strings kept in static fields. One shared instance is handed out by
 * GetInstance.
 */
using System;
using System.Collections.Generic;
using Belnotro.Domain.Interfaces;
using System.Windows.Forms;
using Belnotro.Main.Management.Draw;
using Belnotro.Main.Service.Application;

namespace Belnotro.Main.View.NodeEdgeSetView.Graph
{
	/// <summary>
	/// Methods for building context menu for Node Edge graph
	/// </summary>
	public sealed class StoryMapContextMenuService
	{
		//Singleton Support
		static StoryMapContextMenuService sm_instance;
		/// <summary>
		/// Set only by the constructor; GetInstance tests this flag instead of checking sm_instance
		/// for null.
		/// </summary>
		static bool sm_isCreated;

		/// <summary>
		/// Returns the singleton instance of StoryMapContextMenuService
		/// </summary>
		public static StoryMapContextMenuService GetInstance()
		{
			// The first call creates the instance, and later calls return that same object.
			if (!sm_isCreated)
			{
				sm_instance = new StoryMapContextMenuService();
			}

			return sm_instance;
		}


		private StoryMapContextMenuService()
		{
			// The constructor stores itself in sm_instance, so creation through GetInstance leaves
			// the field and the flag consistent.
			sm_instance = this;
			sm_isCreated = true;
		}

		/// <summary>
		/// Static, so it holds the node of the most recent menu build and is overwritten each time
		/// a menu is built.
		/// </summary>
		private static INode _selectedNodeEdgeSet;

		/// <summary>
		/// Build context menu for NodeEdge graph
		/// </summary>
		public void BuildNodeEdgeMenu(Object sender, INode selectedNodeEdgeSet, ToolStripItemCollection menuItems)
		{
			// Clearing first lets the same collection be rebuilt on every opening without stacking
			// duplicate items.
			menuItems.Clear();
			
			_selectedNodeEdgeSet = selectedNodeEdgeSet;

			ToolStripMenuItem menuItem = null;

			List<INode> _selectedNodeEdgeSets = new List<INode>();
			_selectedNodeEdgeSets.AddRange(StorySelectionManager.SelectedNodeEdgeSets);

			// The preview item is always added, so the menu layout stays fixed; it is disabled
			// when no node was clicked.
			menuItem = new ToolStripMenuItem(PREVIEW);
			if (_selectedNodeEdgeSet != null)
			{
				// The node travels in Tag so the preview click handler can tell which node to
				// show.
				menuItem.Tag = _selectedNodeEdgeSet;
				menuItem.Click += new EventHandler(Belnotro.Main.View.PathManagerApplication.PathManager.previewPage_Click);
				menuItem.Enabled = true;
			}
			else
			{
				menuItem.Enabled = false;
			}
			menuItems.Add(menuItem);

			// Save As appears only while a node is being edited and the clicked node is an
			// IMeasure. Its separator is added with it, so no separator is left empty.
			if (EditManagerBase.Current.EditingNode != null && _selectedNodeEdgeSet != null  && _selectedNodeEdgeSet is IMeasure)
			{
				menuItems.Add(new ToolStripSeparator());
				menuItem = new ToolStripMenuItem(SAVEAS);
				menuItem.Click += new EventHandler(contentMenuBuild_Clicked);
				menuItems.Add(menuItem);
			}

			menuItems.Add(new ToolStripSeparator());
			menuItem = new ToolStripMenuItem(CUT);
			menuItem.Click += new EventHandler(contentMenuBuild_Clicked);
			// Enabled flags are read once, when the menu is built, and are not refreshed while it
			// stays open.
			menuItem.Enabled = StoryEditService.IsCutAllowed;
			menuItems.Add(menuItem);

			menuItem = new ToolStripMenuItem(COPY);
			menuItem.Click += new EventHandler(contentMenuBuild_Clicked);
			menuItem.Enabled = StoryEditService.IsCopyAllowed;
			menuItems.Add(menuItem);
			menuItem = new ToolStripMenuItem(PASTE);
			menuItem.Click += new EventHandler(contentMenuBuild_Clicked);
			menuItem.Enabled = StoryEditService.IsPasteAllowed;
			menuItems.Add(menuItem);
			menuItem = new ToolStripMenuItem(DELETE);
			menuItem.Click += new EventHandler(contentMenuBuild_Clicked);
			menuItem.Enabled = StoryEditService.IsDeleteAllowed;
			menuItems.Add(menuItem);

			//ChapterGeneration
			menuItems.Add(new ToolStripSeparator());
			menuItem = new ToolStripMenuItem(INSERTBLANKPAGE);
			menuItem.Click += new EventHandler(contentMenuBuild_Clicked);
			menuItem.Enabled = StoryEditService.IsNewPageAllowed;
			menuItems.Add(menuItem);

			menuItem = new ToolStripMenuItem(CHAPTERNEW);
			menuItem.Click += new EventHandler(contentMenuBuild_Clicked);
			menuItem.Enabled = StoryEditService.IsNewChapterAllowed;
			menuItems.Add(menuItem);
			menuItem = new ToolStripMenuItem(CHAPTERGROUP);
			menuItem.Click += new EventHandler(contentMenuBuild_Clicked);
			menuItem.Enabled = StoryEditService.IsGroupIntoChapterAllowed;
			menuItems.Add(menuItem);
			menuItem = new ToolStripMenuItem(CHAPTERUNGROUP);
			menuItem.Click += new EventHandler(contentMenuBuild_Clicked);
			menuItem.Enabled = StoryEditService.IsUpgroupChapterAllowed;
			menuItems.Add(menuItem);

		}

		internal void contentMenuBuild_Clicked(Object sender, EventArgs e)
		{
			contentMenuBuildClicked(sender, e);
		}


		//Handle Node/Edge context menu
		private void contentMenuBuildClicked(Object sender, EventArgs e)
		{
			// The handler expects a ToolStripItem sender; any other sender throws an
			// InvalidCastException at this cast.
			ToolStripItem _menuItem = (ToolStripItem)sender;
			string menuItemText = ((ToolStripItem)sender).Text;

			// Dispatch works by label text. For example, an item whose Text equals CUT reaches
			// StoryEditService.Cut(). If two resource strings were equal, the earlier branch in
			// this chain would take the click.
			if (SAVEAS.Equals(menuItemText))
			{
				Belnotro.ApplicationManagerBase.Current.SaveEditingModelAs();
			}
			else if (COPY.Equals(menuItemText))
			{
                StoryEditService.Copy();
			}
			else if (CUT.Equals(menuItemText))
			{
                StoryEditService.Cut();
			}
			else if (PASTE.Equals(menuItemText))
			{
				try{
				// Owner can be null for an item that is not on a strip, hence the checks. The
				// finally block restores the default cursor even if Paste throws.
				if (_menuItem.Owner != null) _menuItem.Owner.Cursor = Cursors.WaitCursor;
                StoryEditService.Paste();
				}
				finally{
					if (_menuItem.Owner != null)_menuItem.Owner.Cursor = Cursors.Default;
				}
			}
			else if (DELETE.Equals(menuItemText))
			{
				try{
				// The wait cursor follows the same pattern as paste, and it is reset in finally.
				if (_menuItem.Owner != null) _menuItem.Owner.Cursor = Cursors.WaitCursor;
                StoryEditService.Delete();
				}
				finally{
					if (_menuItem.Owner != null)_menuItem.Owner.Cursor = Cursors.Default;
				}
			}
			else if (CHAPTERNEW.Equals(menuItemText))
			{
                StoryEditService.CreateNewChapter();
			}
			else if (CHAPTERGROUP.Equals(menuItemText))
			{
                StoryEditService.GroupSelectionIntoChapter();
			}
			else if (CHAPTERUNGROUP.Equals(menuItemText))
			{
                StoryEditService.UngroupSelectedChapters();
			}
			else if (INSERTBLANKPAGE.Equals(menuItemText))
			{
                StoryEditService.InsertPage();
			}
		}
        /// <summary>
        /// These static fields are read from resources once, when the class is initialized. Menu
        /// building and click dispatch both use them, so the labels and the handler always compare
        /// the same strings.
        /// </summary>
        private static String PREVIEW = Belnotro.Properties.NodeEdgeContextMenu.PREVIEW;
        private static String CTRL_ENTER = Belnotro.Properties.NodeEdgeContextMenu.CTRL_ENTER;
        private static String SAVEAS = Belnotro.Properties.NodeEdgeContextMenu.SAVEAS;
        private static String CUT = Belnotro.Properties.NodeEdgeContextMenu.CUT;
        private static String COPY = Belnotro.Properties.NodeEdgeContextMenu.COPY;
        private static String PASTE = Belnotro.Properties.NodeEdgeContextMenu.PASTE;
        private static String DELETE = Belnotro.Properties.NodeEdgeContextMenu.DELETE;
        
        private static String CHAPTERNEW = Belnotro.Properties.NodeEdgeContextMenu.CHAPTERNEW;
        private static String CHAPTERGROUP = Belnotro.Properties.NodeEdgeContextMenu.CHAPTERGROUP;
        private static String CHAPTERUNGROUP = Belnotro.Properties.NodeEdgeContextMenu.CHAPTERUNGROUP;
        private static String INSERTBLANKPAGE = Belnotro.Properties.NodeEdgeContextMenu.INSERTBLANKPAGE;

	}
}
