/*
 * Shows media search results of one media type as pageable, selectable, draggable items and keeps
 * them in step with the local folder being searched. Setting MediaType picks the searcher file
 * type, labels, extension filter and a default Query. Search then starts page 0 on the
 * MediaSearcher, and OnAdditionalItemsRequested fetches later pages of 40. The searcher's events
 * arrive on other threads and are moved to the window thread through cached delegates before they
 * add items, tally totals or clear the in-progress flag. A FileSystemWatcher on the query's local
 * folder feeds a one-second timer that reruns the search after changes, while deletions remove the
 * matching item directly.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Belnotro.Domain.Management;
using Belnotro.Main.Management.Domain;
using static Belnotro.Search.Model.ResultsCollection;
using Belnotro.SessionTracking;
using Belnotro.Search.Model;
using System.IO;

namespace Belnotro.Main.View.Flybrary
{
	public class MediaCollectionPanel : PagedCollectionPanel
	{
		/// <summary>
		/// Page size handed to the searcher in paged mode.
		/// </summary>
		private const int itemsPerSearchPage = 40;
		/// <summary>
		/// Pixels the pointer may move on either axis after a left press before a drag starts.
		/// </summary>
		private const int MouseMoveTolerance = 10;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Timer m_fileChangeTimer;

		/// <summary>
		/// The watcher is switched off before it is disposed, so no change events reach the panel
		/// while it tears down. components owns the refresh timer, so disposing it releases the
		/// timer too.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && m_fileSystemWatcher != null)
			{
				m_fileSystemWatcher.EnableRaisingEvents = false;
				m_fileSystemWatcher.Dispose();
			}
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The timer's 1000 ms interval is the quiet period used to batch file changes into one
		/// search.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.m_fileChangeTimer = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// m_fileChangeTimer
			// 
			this.m_fileChangeTimer.Interval = 1000;
			this.m_fileChangeTimer.Tick += new System.EventHandler(this.m_fileChangeTimer_Tick);
			// 
			// MediaCollectionPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.Name = "MediaCollectionPanel";
			this.ResumeLayout(false);

		}

		#region Private Members
		/// <summary>
		/// Extension list of the current media type, tested with a substring Contains. It stays
		/// empty until MediaType is set, and while it is empty only extension-less renames trigger
		/// a refresh.
		/// </summary>
		private string m_fileFilter = string.Empty;

		private SearchQuery.Type mediaType = SearchQuery.Type.Templates;
		private MediaSearcher mediaSearcher = new MediaSearcher();
		private SearchQuery searchQuery = new SearchQuery();
		/// <summary>
		/// Names of searchers that have reported a non-negative item count in the current search.
		/// The base class's UnknownNumberAdders holds those that reported a negative one.
		/// </summary>
		private List<string> knownNumberAdders = new List<string>();
		private System.IO.FileSystemWatcher m_fileSystemWatcher;
		/// <summary>
		/// These delegates are built once in the constructor and reused by every Invoke that moves
		/// a searcher callback onto the window thread.
		/// </summary>
		private SetFixedMediaItemsDelegate setFixedMediaItemsDelegate;
		private ItemsFoundDelegate itemsFoundDelegate;
		private SearchCompleteDelegate searchCompleteDelegate;
		private ItemReadyDelegate itemReadyDelegate;
		private SearchCancelledDelegate searchCancelledDelegate;
		/// <summary>
		/// Together with initMouseX and initMouseY, this marks a left press on an item and the
		/// start point from which a drag is measured.
		/// </summary>
		private bool mouseDown;
		private int initMouseX;
		private int initMouseY;
		private System.Windows.Forms.ContextMenu contextMenu;
		/// <summary>
		/// True from ContinueSearch until the searcher reports completion or cancellation; while it
		/// is set, requests for more pages are ignored.
		/// </summary>
		private bool searchInProgress;
		private int searchPageNumber = 0;
		private MediaItem selectedItem;
		#endregion

		#region Constructor
		public MediaCollectionPanel()
		{
			InitializeComponent();

			toolTipProvider.IsBalloon = true;
			toolTipProvider.UseFading = true;

			// Event handlers:
			this.setFixedMediaItemsDelegate = new SetFixedMediaItemsDelegate(this.SetFixedMediaItemsMethod);
			this.itemsFoundDelegate = new ItemsFoundDelegate(this.ItemsFoundMethod);
			this.searchCompleteDelegate = new SearchCompleteDelegate(this.SearchCompleteMethod);
			this.itemReadyDelegate = new ItemReadyDelegate(this.ItemReadyMethod);
			this.searchCancelledDelegate = new SearchCancelledDelegate(this.SearchCancelledMethod);

			this.mediaSearcher.ItemsFound += new ResultsItem.ItemsFoundEventHandler(this.mediaSearcher_ItemsFound);
			this.mediaSearcher.ItemReady += new Belnotro.Search.Model.ResultsItem.ItemReadyEventHandler(this.mediaSearcher_ItemReady);
			this.mediaSearcher.SearchComplete += new EventHandler(this.mediaSearcher_SearchComplete);
			this.mediaSearcher.SearchCancelled += new EventHandler(this.mediaSearcher_SearchCancelled);

			// The watcher is configured here but not enabled. Raising starts only when the Query
			// setter receives a local path of an existing folder. 16384 is the internal buffer
			// size in bytes.
			m_fileSystemWatcher = new System.IO.FileSystemWatcher();
			m_fileSystemWatcher.InternalBufferSize = 16384;
			m_fileSystemWatcher.IncludeSubdirectories = true;
			m_fileSystemWatcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.LastWrite;
			m_fileSystemWatcher.Changed += m_fileSystemWatcher_Changed;
			m_fileSystemWatcher.Deleted += m_fileSystemWatcher_Deleted;
			m_fileSystemWatcher.Renamed += m_fileSystemWatcher_Renamed;
			m_fileSystemWatcher.Error += m_fileSystemWatcher_Error;
		}
		#endregion

		#region Properties

        /// <summary>
        /// Maps the media type to its preferred folder from user preferences. Themes, and any type
        /// not listed, fall through to the document folder.
        /// </summary>
        internal string GetDefaultFolder()
		{
			switch (mediaType)
			{
				case SearchQuery.Type.Animations:
					return UserPreferencesManager.DefaultFlashLocation;
				case SearchQuery.Type.Audio:
					return UserPreferencesManager.DefaultAudioLocation;
				case SearchQuery.Type.Components:
					return UserPreferencesManager.DefaultComponentLocation;
				case SearchQuery.Type.Images:
					return UserPreferencesManager.DefaultGraphicLocation;
				case SearchQuery.Type.Stories:
					return UserPreferencesManager.DefaultStoryLocation;
				case SearchQuery.Type.Templates:
					return UserPreferencesManager.DefaultModelLocation;
				case SearchQuery.Type.Themes:
					break;
				case SearchQuery.Type.Video:
					return UserPreferencesManager.DefaultVideoLocation;
			}
			return UserPreferencesManager.DefaultDocumentLocation; 
		}

		/// <summary>
		/// On a watcher error, raising is turned off and the watcher is repointed at the default
		/// folder. It stays off until the Query setter next assigns a different existing folder.
		/// </summary>
		void m_fileSystemWatcher_Error(object sender, System.IO.ErrorEventArgs e)
		{
			m_fileSystemWatcher.EnableRaisingEvents = false;
			m_fileSystemWatcher.Path = GetDefaultFolder();
		}

		/// <summary>
		/// Stopping first makes the timer one-shot, so each burst of changes yields a single
		/// Search.
		/// </summary>
		void m_fileChangeTimer_Tick(object sender, EventArgs e)
		{
			m_fileChangeTimer.Stop();
			Search();
		}

		private delegate void VoidNoArgsDelegate();

		/// <summary>
		/// Watcher events arrive on pool threads, so this re-invokes itself on the window thread,
		/// where the Forms timer is driven. Stop then Start restarts the full second: changes at
		/// 0.0 s, 0.4 s and 0.9 s give one search at about 1.9 s.
		/// </summary>
		void ResetTimer()
		{
			if (InvokeRequired)
			{
				Invoke(new VoidNoArgsDelegate(ResetTimer));
				return;
			}

			m_fileChangeTimer.Stop();
			m_fileChangeTimer.Start();
		}

		/// <summary>
		/// Outside a "Web" location, a rename causes a refresh when the new name has no extension,
		/// as with a folder, or has an extension found in m_fileFilter, compared in lower case.
		/// </summary>
		void m_fileSystemWatcher_Renamed(object sender, System.IO.RenamedEventArgs e)
		{
			if (Query.Location == null || Query.Location.Name != "Web")
			{
				string ext = System.IO.Path.GetExtension(e.Name);

				if (ext == string.Empty || m_fileFilter.Contains(ext.ToLower()))
				{
					ResetTimer();
				} 
			}
		}

		void m_fileSystemWatcher_Changed(object sender, System.IO.FileSystemEventArgs e)
		{
			FileSystemWatcher src = (sender as FileSystemWatcher);

			// When the watched folder is a drive root, only paths that split into fewer than four
			// backslash parts count. Watching C:\, a change to C:\a\b.png (3 parts) restarts the
			// timer, but C:\a\b\c.png (4 parts) is ignored. For any other folder, changes count at
			// any depth.
			if (src != null && (!src.Path.Equals(Path.GetPathRoot(src.Path), StringComparison.CurrentCultureIgnoreCase)
				|| e.FullPath.Split('\\').Length < 4))  //special case for root
			{
				if (Query.Location == null || Query.Location.Name != "Web")
				{
					string ext = System.IO.Path.GetExtension(e.Name);
					// Unlike renames, a change needs a non-empty extension that appears in the
					// filter.
					if (!string.IsNullOrEmpty(ext) && m_fileFilter.Contains(ext.ToLower()))
					{
						ResetTimer();
					}
				}
			}
		}

		/// <summary>
		/// Deletions skip the search. The first local item whose result URL equals the deleted full
		/// path, ignoring case, is taken off the panel, and nothing else is reloaded.
		/// </summary>
		void m_fileSystemWatcher_Deleted(object sender, System.IO.FileSystemEventArgs e)
		{
			if (Query.Location == null || Query.Location.Name != "Web")
			{
				string ext = System.IO.Path.GetExtension(e.Name);

				if (!string.IsNullOrEmpty(ext) && m_fileFilter.Contains(ext.ToLower()))
				{
					MediaItem target =
						items.Cast<MediaItem>()
						.FirstOrDefault(
							c => c.IsLocal && c.ResultsItem != null && e.FullPath.Equals(c.ResultsItem.URL, StringComparison.CurrentCultureIgnoreCase)
						);

					if (target != null)
					{
						RemoveItem(target);
					}
				} 
			}
		}


		public SearchQuery.Type MediaType
		{
			get
			{
				return mediaType;
			}
			set
			{
				// Setting the type resets Query to that type's default, which may also repoint the
				// file watcher. It also builds a fresh context menu and wires Popup on it.
				mediaType = value;
				Query = SearchQuery.GetDefaultForType(mediaType);

				contextMenu = MediaItem.GetContextMenuForType(mediaType);
				contextMenu.Popup += new EventHandler(contextMenu_Popup);

				// Each case sets the searcher's file type and the singular and plural item labels,
				// and most also set the extension filter.
				switch (mediaType)
				{
					case SearchQuery.Type.Animations:
						this.mediaSearcher.SearchFileType = SearchType.Flash;
						ItemTypeSingularLabel = "Animation";
						ItemTypePluralLabel = "Animations";
						m_fileFilter = FileFilters.Values(FileFilter.Flash);
						break;
					case SearchQuery.Type.Audio:
						this.mediaSearcher.SearchFileType = SearchType.Audio;
						ItemTypeSingularLabel = "Audio file";
						ItemTypePluralLabel = "Audio files";
						m_fileFilter = FileFilters.Values(FileFilter.Audio);
						break;
					case SearchQuery.Type.Components:
						this.mediaSearcher.SearchFileType = SearchType.Components;
						ItemTypeSingularLabel = "Component";
						ItemTypePluralLabel = "Components";
						m_fileFilter = FileFilters.Values(FileFilter.Widget);
						break;
					case SearchQuery.Type.Images:
						this.mediaSearcher.SearchFileType = SearchType.Graphics;
						ItemTypeSingularLabel = "Image";
						ItemTypePluralLabel = "Images";
						m_fileFilter = FileFilters.Values(FileFilter.Image);
						break;
					case SearchQuery.Type.Stories:
						this.mediaSearcher.SearchFileType = SearchType.Slideshow;
						ItemTypeSingularLabel = "Story";
						ItemTypePluralLabel = "Stories";
						m_fileFilter = FileFilters.Values(FileFilter.Story);
						break;
					case SearchQuery.Type.Templates:
						this.mediaSearcher.SearchFileType = SearchType.Templates;
						ItemTypeSingularLabel = "Template";
						ItemTypePluralLabel = "Templates";
						m_fileFilter = FileFilters.Values(FileFilter.Model);
						break;
					case SearchQuery.Type.Themes:
						this.mediaSearcher.SearchFileType = SearchType.Theme;
						ItemTypeSingularLabel = "Theme";
						ItemTypePluralLabel = "Themes";
						break;
					case SearchQuery.Type.Video:
						this.mediaSearcher.SearchFileType = SearchType.Video;
						ItemTypeSingularLabel = "Video";
						ItemTypePluralLabel = "Videos";
						m_fileFilter = FileFilters.Values(FileFilter.Video);
						break;
				}
			}
		}

		public SearchQuery Query
		{
			get
			{
				return searchQuery;
			}
			set
			{
				// The watcher follows the query only when the new local path differs and exists as
				// a directory. Otherwise the watcher keeps its old folder, yet the query is still
				// stored, null included.
				if (value != null && m_fileSystemWatcher.Path != value.LocalPath && Directory.Exists(value.LocalPath))
				{
					m_fileSystemWatcher.Path = value.LocalPath;
					m_fileSystemWatcher.EnableRaisingEvents = true;
				}
				searchQuery = value;
			}
		}
		#endregion

		private delegate void SetFixedMediaItemsDelegate(List<MediaItem> fixedMediaItems);

		/// <summary>
		/// May be called from any thread. The list is passed through Invoke, so the item controls
		/// are wired and handed to SetFixedItems on the window thread.
		/// </summary>
		public void SetFixedMediaItems(List<MediaItem> fixedMediaItems)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(setFixedMediaItemsDelegate, new object[] { fixedMediaItems });
				return;
			}
			SetFixedMediaItemsMethod(fixedMediaItems);
		}

		private void SetFixedMediaItemsMethod(List<MediaItem> fixedMediaItems)
		{
			List<Control> controls = new List<Control>();
			foreach (MediaItem item in fixedMediaItems)
			{
				this.PrepareItem(item);
				controls.Add(item);
			}
			this.SetFixedItems(controls);
		}

		/// <summary>
		/// Restarts the search from scratch. The session check runs first, and a refusal leaves the
		/// panel and any running search untouched. Otherwise the last local path is remembered, a
		/// running search is cancelled, the counters and page number reset, and page 0 is
		/// requested.
		/// </summary>
		public void Search()
		{
			bool operationSucceeded = true;
			// Each type reports its own operation name, with the keywords, to the session service,
			// which can veto the search.
			switch (mediaType)
			{
				case SearchQuery.Type.Animations:
					operationSucceeded = SessionOperationService.Instance.PerformUserOp("SearchAnimations", searchQuery.Keywords);
					break;
				case SearchQuery.Type.Audio:
					operationSucceeded = SessionOperationService.Instance.PerformUserOp("SearchAudios", searchQuery.Keywords);
					break;
				case SearchQuery.Type.Components:
					operationSucceeded = SessionOperationService.Instance.PerformUserOp("SearchComponents", searchQuery.Keywords);
					break;
				case SearchQuery.Type.Images:
					operationSucceeded = SessionOperationService.Instance.PerformUserOp("SearchImages", searchQuery.Keywords);
					break;
				case SearchQuery.Type.Stories:
					operationSucceeded = SessionOperationService.Instance.PerformUserOp("SearchStories", searchQuery.Keywords);
					break;
				case SearchQuery.Type.Templates:
					operationSucceeded = SessionOperationService.Instance.PerformUserOp("SearchTemplates", searchQuery.Keywords);
					break;
				case SearchQuery.Type.Themes:
					operationSucceeded = SessionOperationService.Instance.PerformUserOp("SearchThemes", searchQuery.Keywords);
					break;
				case SearchQuery.Type.Video:
					operationSucceeded = SessionOperationService.Instance.PerformUserOp("SearchVideos", searchQuery.Keywords);
					break;
			}
			if (operationSucceeded == false)
			{
				return;
			}

			// Results come on the search's threads, and a panel without a handle answers
			// InvokeRequired false on any thread. The handle is made here, on the window thread once
			// the Flybrary has its own (as Mono would not move it in later), so that they reach the
			// panel there even before it is shown.
			if (!this.IsHandleCreated)
			{
				this.CreateHandle();
			}

			searchQuery.IsVirgin = false;

            // Only Animations, Audio, Images, Stories and Video remember a last-searched path.
            // They do so only when the location is "All" or "Local Results" and the local path is
            // not empty.
            if (!string.IsNullOrEmpty(this.searchQuery.LocalPath) && this.searchQuery.Location != null)
			{
                if (this.searchQuery.Location.Name.Equals("All") ||
                    this.searchQuery.Location.Name.Equals("Local Results"))
				{
					switch (this.mediaType)
					{
						case SearchQuery.Type.Animations:
							UserPreferencesManager.LastSearchedAnimationPath = this.searchQuery.LocalPath;
							break;
						case SearchQuery.Type.Audio:
							UserPreferencesManager.LastSearchedAudioPath = this.searchQuery.LocalPath;
							break;
						case SearchQuery.Type.Images:
							UserPreferencesManager.LastSearchedImagePath = this.searchQuery.LocalPath;
							break;
						case SearchQuery.Type.Stories:
							UserPreferencesManager.LastSearchedStoryPath = this.searchQuery.LocalPath;
							break;
						case SearchQuery.Type.Video:
							UserPreferencesManager.LastSearchedVideoPath = this.searchQuery.LocalPath;
							break;
					}
				}
			}

			// An active search is cancelled before the list and counters are cleared, so the new
			// search starts from an empty list, a zero total and page 0.
			if (this.searchInProgress)
			{
				this.CancelSearch();
			}
			this.ClearItems();
			this.NumberItemsTotal = 0;
			this.searchPageNumber = 0;
			this.knownNumberAdders.Clear();
			this.UnknownNumberAdders.Clear();
			this.ItemsPaged = true;
			this.ContinueSearch();
		}

		public void CancelSearch()
		{
			this.mediaSearcher.CancelSearch();
		}

		#region Search Status Changed
		/// <summary>
		/// The setter changes only the flag and, unlike the search callbacks, raises no
		/// SearchStatusChanged.
		/// </summary>
		public bool SearchInProgress
		{
			get
			{
				return searchInProgress;
			}
			set
			{
				searchInProgress = value;
			}
		}

		public event EventHandler SearchStatusChanged;

		protected void OnSearchStatusChanged()
		{
			if (SearchStatusChanged != null)
			{
				SearchStatusChanged(this, EventArgs.Empty);
			}
		}
		#endregion Search Status Changed

		/// <summary>
		/// More pages are fetched only between searches; a request during a running search is
		/// dropped, not queued. Otherwise the page number rises by one, for example from 0 to 1,
		/// and the same query is sent again.
		/// </summary>
		protected override void OnAdditionalItemsRequested()
		{
			base.OnAdditionalItemsRequested();

			if (this.searchInProgress)
			{
				return;
			}

			this.searchPageNumber++;
			this.ContinueSearch();
		}

		/// <summary>
		/// Flags the search as running and notifies listeners before calling the searcher. With
		/// ItemsPaged it asks for one page of 40 at searchPageNumber; without it, the unpaged
		/// overload is used.
		/// </summary>
		private void ContinueSearch()
		{
			this.searchInProgress = true;
			this.OnSearchStatusChanged();

			if (ItemsPaged == true)
			{
				this.mediaSearcher.Search(itemsPerSearchPage, this.searchPageNumber, this.searchQuery.Location, this.searchQuery.LocalPath, this.searchQuery.Keywords, this.searchQuery.Category);
			}
			else
			{
				this.mediaSearcher.Search(this.searchQuery.Location, this.searchQuery.LocalPath, this.searchQuery.Keywords, this.searchQuery.Category);
			}
		}

		/// <summary>
		/// Keeps at most one item selected by deselecting the previous item before selecting the
		/// new one. The equality check also makes a re-entry a no-op if setting Selected raises
		/// SelectedChanged back into mediaItem_SelectedChanged.
		/// </summary>
		private MediaItem SelectedItem
		{
			get
			{
				return selectedItem;
			}
			set
			{
				if (selectedItem != value)
				{
					if (selectedItem != null)
					{
						selectedItem.Selected = false;
					}
					selectedItem = value;
					if (selectedItem != null)
					{
						selectedItem.Selected = true;
					}
				}
			}
		}

		protected override void ClearItemsMethod()
		{
			// The reference is dropped without touching Selected, since the base class is clearing
			// the items themselves.
			selectedItem = null;
			base.ClearItemsMethod();
		}

		protected override void OnItemsPanelBackgroundMouseDown(MouseEventArgs e)
		{
			this.SelectedItem = null;
		}

		/// <summary>
		/// Wires an item to the panel's shared context menu, tooltip and handlers. Both search
		/// results and fixed items pass through here before they are added.
		/// </summary>
		private void PrepareItem(MediaItem mediaItem)
		{
			mediaItem.ContextMenu = contextMenu;
			toolTipProvider.SetToolTip(mediaItem, mediaItem.ToolTipText);
			mediaItem.SelectedChanged += new System.EventHandler(mediaItem_SelectedChanged);
			mediaItem.DoubleClick += new System.EventHandler(mediaItem_DoubleClick);
			mediaItem.MouseDown += new System.Windows.Forms.MouseEventHandler(mediaItem_MouseDown);
			mediaItem.MouseMove += new System.Windows.Forms.MouseEventHandler(mediaItem_MouseMove);
			mediaItem.MouseUp += new System.Windows.Forms.MouseEventHandler(mediaItem_MouseUp);
			mediaItem.MouseLeave += new System.EventHandler(mediaItem_MouseLeave);
			mediaItem.Deleted += new EventHandler(mediaItem_Deleted);
		}

		private void contextMenu_Popup(object sender, EventArgs e)
		{
			// The menu's Tag carries the selected item, possibly null, so menu actions can find
			// their target; a selected item may then adjust the entries.
			contextMenu.Tag = selectedItem;
			if (selectedItem != null)
			{
				selectedItem.AdjustContextMenu(contextMenu);
			}
		}

		#region MediaSearcher Event Handlers

		private delegate void ItemsFoundDelegate(int totalNumberItems, string searcherName);

		/// <summary>
		/// Searcher events come from the search threads. Invoke blocks that thread until the window
		/// thread has run the handler.
		/// </summary>
		private void mediaSearcher_ItemsFound(object sender, ResultsItem.ItemsFoundEventArgs e)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(itemsFoundDelegate, new object[] { e.NumberItems, e.SearcherName });
				return;
			}
			ItemsFoundMethod(e.NumberItems, e.SearcherName);
		}

		/// <summary>
		/// Builds the total from per-searcher reports. A negative count marks a searcher whose
		/// total is unknown, listed in UnknownNumberAdders unless it already reported a real count.
		/// Otherwise the count is added and the searcher moves to the known list. For example,
		/// searcher A reporting -1 then 25, with B reporting 15, leaves a total of 40 and no
		/// unknown searchers.
		/// </summary>
		private void ItemsFoundMethod(int totalNumberItems, string searcherName)
		{
			if (totalNumberItems < 0 && !knownNumberAdders.Contains(searcherName))
			{
				if (!UnknownNumberAdders.Contains(searcherName))
				{
					this.UnknownNumberAdders.Add(searcherName);
					this.UpdateSummaryAndNavigationLabels();
				}
			}
			else
			{
				if (!this.knownNumberAdders.Contains(searcherName))
				{
					this.NumberItemsTotal += totalNumberItems;
					this.knownNumberAdders.Add(searcherName);
				}
				else
				{
					this.NumberItemsTotal += totalNumberItems;
				}
				if (this.UnknownNumberAdders.Contains(searcherName))
				{
					this.UnknownNumberAdders.Remove(searcherName);
				}
				this.UpdateSummaryAndNavigationLabels();
			}
		}

		private delegate void SearchCompleteDelegate();

		private void mediaSearcher_SearchComplete(object sender, EventArgs e)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(searchCompleteDelegate);
				return;
			}
			SearchCompleteMethod();
		}

		/// <summary>
		/// Clearing the flag lets OnAdditionalItemsRequested fetch further pages again.
		/// </summary>
		private void SearchCompleteMethod()
		{
			this.searchInProgress = false;
			this.OnSearchStatusChanged();
		}

		private delegate void ItemReadyDelegate(ResultsItem item);

		private void mediaSearcher_ItemReady(object sender, ResultsItem.ItemReadyEventArgs e)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(itemReadyDelegate, new object[] { e.Item });
				return;
			}
			ItemReadyMethod(e.Item);
		}

		/// <summary>
		/// The thumbnail is requested before the control is built, here on the window thread; the
		/// new control is then wired and appended to the list.
		/// </summary>
		private void ItemReadyMethod(ResultsItem item)
		{
			item.GetThumbnailImage();
			MediaItem mediaItem = MediaItem.CreateItem(item);
			PrepareItem(mediaItem);
			AddItem(mediaItem);
		}

		private delegate void SearchCancelledDelegate();

		private void mediaSearcher_SearchCancelled(object sender, EventArgs e)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(searchCancelledDelegate);
				return;
			}
			SearchCancelledMethod();
		}

		/// <summary>
		/// After a cancel, the total is pinned to the items actually loaded and both searcher lists
		/// are emptied, so the labels reflect only what is on screen.
		/// </summary>
		private void SearchCancelledMethod()
		{
			this.searchInProgress = false;
			this.knownNumberAdders.Clear();
			this.UnknownNumberAdders.Clear();
			this.NumberItemsTotal = this.NumberItemsLoaded;
			this.UpdateSummaryAndNavigationLabels();
			this.OnSearchStatusChanged();
		}

		#endregion MediaSearcher Event Handlers

		#region MediaItem Event Handlers
		/// <summary>
		/// Pressing a disabled item clears the selection. A right press opens the context menu at
		/// the click point; a left press records where a possible drag starts.
		/// </summary>
		private void mediaItem_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			MediaItem mediaItem = sender as MediaItem;
			if (mediaItem == null)
			{
				return;
			}
			if (!mediaItem.ItemEnabled)
			{
				this.SelectedItem = null;
				return;
			}
			if ((e.Button & System.Windows.Forms.MouseButtons.Right) == System.Windows.Forms.MouseButtons.Right)
			{
				contextMenu.Show(mediaItem, new System.Drawing.Point(e.X, e.Y));
			}
			else if ((e.Button & System.Windows.Forms.MouseButtons.Left) == System.Windows.Forms.MouseButtons.Left)
			{
				this.mouseDown = true;
				initMouseX = e.X;
				initMouseY = e.Y;
			}
		}
		/// <summary>
		/// A drag starts once the pointer moves more than 10 pixels on either axis from the press.
		/// From (5,5), a move to (16,5) starts it, but (15,14) does not. The item supplies the
		/// payload, and copy, move and link are offered.
		/// </summary>
		private void mediaItem_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (this.mouseDown)
			{
				if ((Math.Abs(e.X - initMouseX) > MouseMoveTolerance) || (Math.Abs(e.Y - initMouseY) > MouseMoveTolerance))
				{
					MediaItem mediaItem = sender as MediaItem;
					if (mediaItem != null && mediaItem.ItemEnabled)
					{
						DoDragDrop(mediaItem.GetDragDropData(), DragDropEffects.Copy | DragDropEffects.Move | DragDropEffects.Link);
					}
				}
			}
		}
		/// <summary>
		/// Only releasing the left button ends the press. Leaving the item ends it too, so no drag
		/// begins after the pointer re-enters.
		/// </summary>
		private void mediaItem_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if ((e.Button & System.Windows.Forms.MouseButtons.Left) == System.Windows.Forms.MouseButtons.Left)
			{
				this.mouseDown = false;
			}
		}
		private void mediaItem_MouseLeave(object sender, System.EventArgs e)
		{
			this.mouseDown = false;
		}
		/// <summary>
		/// Disabled items ignore double-clicks; enabled ones run their own action.
		/// </summary>
		private void mediaItem_DoubleClick(object sender, System.EventArgs e)
		{
			MediaItem mediaItem = sender as MediaItem;
			if (mediaItem == null)
			{
				return;
			}
			if (!mediaItem.ItemEnabled)
			{
				return;
			}
			mediaItem.DoubleClickAction();
		}
		/// <summary>
		/// Only a change to selected is mirrored here; deselecting the previous item is done by the
		/// SelectedItem setter itself.
		/// </summary>
		private void mediaItem_SelectedChanged(object sender, System.EventArgs e)
		{
			MediaItem mediaItem = sender as MediaItem;
			if (mediaItem == null)
			{
				return;
			}

			if (mediaItem.Selected)
			{
				SelectedItem = mediaItem;
			}
		}
		/// <summary>
		/// An item that reports it was deleted is taken off the panel, provided the sender is a
		/// Control.
		/// </summary>
		private void mediaItem_Deleted(object sender, EventArgs e)
		{
			Control control = sender as Control;
			if (control != null)
			{
				this.RemoveItem(control);
			}
		}
		#endregion MediaItem Event Handlers
	}
}
