/*
 * Hosts eight media chooser panels (templates, components, images, video, audio, animations,
 * themes, stories) above one another in a results panel, under a shared search query control that
 * shows one of them at a time. The constructor builds the panels, and Initialize must run after
 * it: it subscribes to the group, story category and theme services, refreshes the panel queries,
 * starts a search on every panel and selects the Templates type. Events from the search control go
 * to whichever panel matches its current SearchType, through ActivePanel. Each panel except the
 * theme panel keeps a FileSystemWatcher in its Tag, so deleting or renaming its local folder
 * retargets the query and searches again. Dropping template, component or effect files on any
 * panel passes them to the matching import service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using Belnotro.Main.Service.Domain;
using Belnotro.Main.Management.Domain;
using Belnotro.ThemeEditor;
using Belnotro.Utils.UI;
using Belnotro.WpfControls;
using Belnotro.UIComponents.Model;
using Belnotro.UIComponents.View;
using Belnotro.UIComponents.View.CustomControls;

namespace Belnotro.Main.View.Flybrary
{
  public class FlybraryControl : UserControl
  {
    /// <summary>
    /// Cached width and height of one media item including its margins. It stays empty until
    /// MediaItemSize first computes it.
    /// </summary>
    private System.Drawing.Size mediaItemSize = new Size(0, 0);
    private MediaCollectionPanel templateChooserPanel;
    private MediaCollectionPanel componentChooserPanel;
    private MediaCollectionPanel imageChooserPanel;
    private MediaCollectionPanel videoChooserPanel;
    private MediaCollectionPanel audioChooserPanel;
    private MediaCollectionPanel animationChooserPanel;
    private MediaCollectionPanel themeChooserPanel;
    private MediaCollectionPanel storyChooserPanel;
    /// <summary>
    /// Stored delegates that the watcher handlers pass to Invoke when they must re-run on the UI
    /// thread.
    /// </summary>
    FileSystemEventHandler m_fileSystemEventHandler;
    RenamedEventHandler m_fileSystemRenameEventHandler;
    /// <summary>
    /// Builds the panels here, outside design mode, so the panel fields are set before Initialize
    /// or any search control event reads them.
    /// </summary>
    public FlybraryControl()
    {
      this.InitializeComponent();

      if (!UIUtils.DesignMode)
      {
        this.m_fileSystemEventHandler = LocalPath_Deleted;
        this.m_fileSystemRenameEventHandler = LocalPath_Renamed;

        InitChoosers();
      }
    }

    /// <summary>
    /// Refreshes the group locations, story categories and themes before BeginSearchOnAllTypes, so
    /// each first search uses the updated queries. Calling this twice subscribes the service
    /// handlers twice.
    /// </summary>
    public void Initialize()
    {
      if (!UIUtils.DesignMode)
      {
        GroupService.GroupsChanged += GroupService_GroupsChanged;
        StoryDataService.StoryCategoriesChanged += StoryDataService_StoryCategoriesChanged;
        ThemeService.ThemesLoaded += ThemeService_ThemesLoaded;

        UpdateGroups();
        UpdateStoryCategories();
        UpdateThemes();

        BeginSearchOnAllTypes();

        SelectSearchType("Templates");
      }
    }

    private void ChooserPanel_SizeChanged(object sender, EventArgs e)
    {
      SetPanelItemsPerPage(sender as PagedCollectionPanel);
    }

    /// <summary>
    /// Counts how many whole items fit across and adds one row to how many fit down, so a partly
    /// visible last row is also filled. For example, a 306 by 403 items area with 100 by 120 items
    /// gives 3 columns and 3 + 1 = 4 rows, so 12 items per page. A null panel, such as a sender
    /// that is not a PagedCollectionPanel, is ignored.
    /// </summary>
    private void SetPanelItemsPerPage(PagedCollectionPanel panel)
    {
      if (panel == null)
        return;

      Size itemsPanelSize = panel.ItemsPanelSize;
      int x = (int)(((double)itemsPanelSize.Width) / ((double)MediaItemSize.Width));
      int y = (int)(((double)itemsPanelSize.Height) / ((double)MediaItemSize.Height)) + 1;
      int itemsPerPage = x * y;
      panel.ItemsPerPage = itemsPerPage;
    }

    /// <summary>
    /// Measures a freshly constructed MediaItem once and caches the result. If that item has zero
    /// size and zero margins, the cache stays empty and the item is measured again on every read.
    /// </summary>
    private Size MediaItemSize
    {
      get
      {
        if (mediaItemSize.IsEmpty)
        {
          MediaItem item = new MediaItem();
          mediaItemSize = item.Size;
          mediaItemSize.Width += item.Margin.Left + item.Margin.Right;
          mediaItemSize.Height += item.Margin.Top + item.Margin.Bottom;
        }

        return mediaItemSize;
      }
    }

    #region Group changed

    private void GroupService_GroupsChanged(object sender, EventArgs e)
    {
      UpdateGroups();
    }

    /// <summary>
    /// Rebuilds the location lists in the template and story queries. When one of those panels is
    /// showing, the search control gets its query again, so the visible choices match the new
    /// groups.
    /// </summary>
    private void UpdateGroups()
    {
      SearchQuery.UpdateLocations(templateChooserPanel.Query, SearchQuery.Type.Templates);
      if (ActivePanel == templateChooserPanel)
        searchQueryControl.Query = templateChooserPanel.Query;
      
      SearchQuery.UpdateLocations(storyChooserPanel.Query, SearchQuery.Type.Stories);
      if (ActivePanel == storyChooserPanel)
        searchQueryControl.Query = storyChooserPanel.Query;
    }

    #endregion Group changed

    #region Story category changed

    private void StoryDataService_StoryCategoriesChanged(object sender, EventArgs e)
    {
      UpdateStoryCategories();
    }

    /// <summary>
    /// Only the story query carries story categories, so only it is refreshed here.
    /// </summary>
    private void UpdateStoryCategories()
    {
      SearchQuery.UpdateCategories(storyChooserPanel.Query, SearchQuery.Type.Stories);
      if (ActivePanel == storyChooserPanel)
        searchQueryControl.Query = storyChooserPanel.Query;
    }

    #endregion Story category changed

    #region Theme changed

    private void ThemeService_ThemesLoaded(object sender, EventArgs e)
    {
      UpdateThemes();
    }

    /// <summary>
    /// Unlike the group and category updates, this also searches the theme panel again, so its
    /// results reflect the newly loaded themes.
    /// </summary>
    private void UpdateThemes()
    {
      SearchQuery.UpdateCategories(themeChooserPanel.Query, SearchQuery.Type.Themes);
      if (ActivePanel == themeChooserPanel)
        searchQueryControl.Query = themeChooserPanel.Query;

      themeChooserPanel.Search();
    }

    #endregion Theme changed
    
    /// <summary>
    /// Finds the first FBImageRadioButton whose Text exactly equals the given name in the search
    /// control's "tableLayoutPanel1" and clicks it to switch the shown type. It returns whether
    /// that button was already checked before the click, and false if no button matches. If no
    /// control with that name exists, GetValue(0) on the empty result throws
    /// IndexOutOfRangeException.
    /// </summary>
    public bool SelectSearchType(string _searchType)
    {
      bool currentValueSameAsNew = false;
      TableLayoutPanel tblLayoutPanel1 = (TableLayoutPanel)(searchQueryControl.Controls.Find("tableLayoutPanel1", true)).GetValue(0);
      foreach (Control ctrl in tblLayoutPanel1.Controls)
      {
        if (ctrl.GetType() == typeof(FBImageRadioButton) && ctrl.Text == _searchType)
        {
          FBImageRadioButton rBtnCurrent = (FBImageRadioButton)ctrl;
          currentValueSameAsNew = rBtnCurrent.Checked;
          rBtnCurrent.PerformClick();
          break;
        }
      }
      return currentValueSameAsNew;
    }
    

    /// <summary>
    /// Panels with a search already running are skipped, so this never starts a second search on
    /// the same panel.
    /// </summary>
    private void BeginSearchOnAllTypes()
    {
      if (!templateChooserPanel.SearchInProgress)
        templateChooserPanel.Search();
      if (!componentChooserPanel.SearchInProgress)
        componentChooserPanel.Search();
      if (!imageChooserPanel.SearchInProgress)
        imageChooserPanel.Search();
      if (!videoChooserPanel.SearchInProgress)
        videoChooserPanel.Search();
      if (!audioChooserPanel.SearchInProgress)
        audioChooserPanel.Search();
      if (!animationChooserPanel.SearchInProgress)
        animationChooserPanel.Search();
      if (!themeChooserPanel.SearchInProgress)
        themeChooserPanel.Search();
      if (!storyChooserPanel.SearchInProgress)
        storyChooserPanel.Search();
    }

    #region Support drag/drop import

    private void InitChoosers()
    {
      InitTemplateChooser();
      InitComponentChooser();
      InitImageChooser();
      InitVideoChooser();
      InitAudioChooser();
      InitAnimationChooser();
      InitThemeChooser();
      InitStoryChooser();
    }

    /// <summary>
    /// Offers a copy effect only while the dragged data holds at least one file that IsPasteAllowed
    /// accepts. Otherwise the drop is refused.
    /// </summary>
    private void ChooserPanel_DragEnter(object sender, DragEventArgs e)
    {
      if (IsPasteAllowed(e.Data))
        e.Effect = DragDropEffects.Copy;
      else
        e.Effect = DragDropEffects.None;
    }

    /// <summary>
    /// Returns true as soon as any dropped path has a template, component or effect extension. The
    /// path is lower-cased first, so "Card.FPT" matches ".fpt". Data without a file list, or with
    /// none of these extensions, gives false.
    /// </summary>
    private bool IsPasteAllowed(IDataObject dataObject)
    {
      if (dataObject.GetDataPresent(DataFormats.FileDrop))
      {
        string[] paths = (string[])dataObject.GetData(DataFormats.FileDrop);

        string[] templateExtensions = new[] { ".fpt", ".fpm", ".fbm" };
        string[] componentsExtensions = new[] { ".fpc", ".fbc" };
        string[] effectsExtensions = new[] { ".fpe", ".fbe" };

        foreach (string path in paths)
        {
          string extension = Path.GetExtension(path.ToLower());
          foreach (string templateExtension in templateExtensions)
          {
            if (templateExtension == extension)
              return true;
          }
          foreach (string componentsExtension in componentsExtensions)
          {
            if (componentsExtension == extension)
              return true;
          }
          foreach (string effectsExtension in effectsExtensions)
          {
            if (effectsExtension == extension)
              return true;
          }
        }
      }

      return false;
    }

    /// <summary>
    /// Sorts dropped files into three lists by extension, keeping each path in its original case,
    /// and hands each list to its import service. Files with other extensions are left out. The
    /// import calls run even when a list is empty.
    /// </summary>
    private void ChooserPanel_DragDrop(object sender, DragEventArgs e)
    {
      if (e.Data.GetDataPresent(DataFormats.FileDrop))
      {
        string[] paths = (string[])e.Data.GetData(DataFormats.FileDrop);

        string[] templateExtensions = new[] { ".fpt", ".fpm", ".fbm" };
        string[] componentsExtensions = new[] { ".fpc", ".fbc" };
        string[] effectsExtensions = new[] { ".fpe", ".fbe" };

        List<string> templatePaths = new List<string>();
        List<string> componentPaths = new List<string>();
        List<string> effectPaths = new List<string>();

        foreach (string path in paths)
        {
          string extension = Path.GetExtension(path.ToLower());
          bool foundExtension = false;

          // A path is checked against the component and effect lists only when it did not match a
          // template extension, so it lands in at most one list.
          foreach (string templateExtension in templateExtensions)
          {
            if (templateExtension == extension)
            {
              templatePaths.Add(path);
              foundExtension = true;
            }
          }
          if (!foundExtension)
          {
            foreach (string componentsExtension in componentsExtensions)
            {
              if (componentsExtension == extension)
              {
                componentPaths.Add(path);
                foundExtension = true;
              }
            }
            if (!foundExtension)
            {
              foreach (string effectsExtension in effectsExtensions)
              {
                if (effectsExtension == extension)
                {
                  effectPaths.Add(path);
                }
              }
            }
          }
        }

        ModelService.ImportPageModels(templatePaths);
        ComponentService.ImportComponents(componentPaths);
        EffectService.ImportEffects(effectPaths);
      }
    }

    /// <summary>
    /// Only directory-name changes are watched. For a non-root folder, the watcher watches the
    /// parent with the folder name as its filter, so it fires when that folder itself is deleted or
    /// renamed: "C:\Media\Images" gives Path "C:\Media" and Filter "Images". A drive root is used
    /// as both path and filter. For a null or empty path, the watcher is returned with its handlers
    /// attached but events not enabled.
    /// </summary>
    private FileSystemWatcher CreateFileSystemWatcher(string path)
    {
      FileSystemWatcher fsw = new FileSystemWatcher();
      fsw.NotifyFilter = NotifyFilters.DirectoryName;

      fsw.Deleted += LocalPath_Deleted;
      fsw.Renamed += LocalPath_Renamed;

      if (!String.IsNullOrEmpty(path))
      {
        if (!path.Equals(Path.GetPathRoot(path), StringComparison.CurrentCultureIgnoreCase))
        {
          fsw.Path = Path.GetDirectoryName(path);
          fsw.Filter = Path.GetFileName(path);
        }
        else
          fsw.Path = fsw.Filter = path;

        fsw.EnableRaisingEvents = true;
      }

      return fsw;
    }

    /// <summary>
    /// FileSystemWatcher raises events off the UI thread. Invoke re-runs this handler synchronously
    /// on the UI thread with the same arguments, and the off-thread call then returns without
    /// touching any controls.
    /// </summary>
    private void LocalPath_Deleted(object sender, FileSystemEventArgs e)
    {
      if (this.InvokeRequired)
      {
        this.Invoke(this.m_fileSystemEventHandler, new object[] { sender, e });
        return;
      }

      FileSystemWatcher fsw = (sender as FileSystemWatcher);
      if (fsw != null)
      {
        // The panel that owns this watcher is found by comparing each results panel child's Tag
        // with the sender by reference.
        MediaCollectionPanel panel = (resultsPanel.Controls.Cast<Control>().FirstOrDefault(c => c.Tag == fsw) as MediaCollectionPanel);

        string newPath = e.FullPath;
        // Climbs from the deleted folder to its nearest ancestor that still exists and watches
        // that instead. Deleting "C:\Media\Images" when "C:\Media" still exists sets newPath to
        // "C:\Media", with Path "C:\" and Filter "Media".
        if (!newPath.Equals(Path.GetPathRoot(newPath), StringComparison.CurrentCultureIgnoreCase))
        {
          while (!String.IsNullOrEmpty(newPath) && !Directory.Exists(newPath))
            newPath = Path.GetDirectoryName(newPath);

          if (!newPath.Equals(Path.GetPathRoot(newPath), StringComparison.CurrentCultureIgnoreCase))
          {
            fsw.Path = Path.GetDirectoryName(newPath);
            fsw.Filter = Path.GetFileName(newPath);
          }
          else
            fsw.Path = fsw.Filter = newPath;

        }
        else if (panel != null)
        {
          newPath = panel.GetDefaultFolder();
          fsw.Path = Path.GetDirectoryName(newPath);
          fsw.Filter = Path.GetFileName(newPath);

        }

        // The new folder is copied into the search control only for the visible panel, and always
        // into the panel's own query.
        if (panel != null)
        {
          if (panel == ActivePanel)
            searchQueryControl.LocalPath = newPath;

          panel.Query.LocalPath = newPath;
          // Assigns the same query object back through the Query setter, so whatever the panel
          // does on assignment runs again for the changed local path.
          panel.Query = panel.Query;
          // A query whose location is named "Web" does not search again. A query with no location
          // does.
          if (panel.Query.Location == null || panel.Query.Location.Name != "Web")
            panel.Search();
        }
      }
    }

    /// <summary>
    /// Same UI-thread marshalling as LocalPath_Deleted, using the rename delegate.
    /// </summary>
    private void LocalPath_Renamed(object sender, RenamedEventArgs e)
    {
      if (this.InvokeRequired)
      {
        this.Invoke(this.m_fileSystemRenameEventHandler, new object[] { sender, e });
        return;
      }

      FileSystemWatcher fsw = (sender as FileSystemWatcher);
      if (fsw != null)
      {
        // e.Name is relative to the watched parent, so its last part is the folder's new name and
        // becomes the filter that keeps the renamed folder watched.
        fsw.Filter = Path.GetFileName(e.Name);
        MediaCollectionPanel panel = (resultsPanel.Controls.Cast<Control>().FirstOrDefault(c => c.Tag == fsw) as MediaCollectionPanel);

        if (panel != null)
        {
          if (panel == ActivePanel)
            searchQueryControl.LocalPath = e.FullPath;

          panel.Query.LocalPath = e.FullPath;
          panel.Query = panel.Query;
          if (panel.Query.Location == null || panel.Query.Location.Name != "Web")
            panel.Search();
        }
      }
    }

    #endregion Support drag/drop import

    #region Init chooser functions

    /// <summary>
    /// All panels start hidden; ActivateSearchType makes one visible. This panel's Name is
    /// "modelChooserPanel".
    /// </summary>
    private void InitTemplateChooser()
    {
      templateChooserPanel = new MediaCollectionPanel();
      templateChooserPanel.Name = "modelChooserPanel";
      templateChooserPanel.Visible = false;
      templateChooserPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      templateChooserPanel.MediaType = SearchQuery.Type.Templates;
      templateChooserPanel.CopyrightVisible = true;
      templateChooserPanel.SearchStatusChanged += new EventHandler(mediaCollectionPanel_SearchStatusChanged);

      //Support drag/drop templates
      templateChooserPanel.Tag = CreateFileSystemWatcher(templateChooserPanel.Query.LocalPath);
      templateChooserPanel.AllowDrop = true;
      templateChooserPanel.DragEnter += ChooserPanel_DragEnter;
      templateChooserPanel.DragDrop += ChooserPanel_DragDrop;
      templateChooserPanel.SizeChanged += ChooserPanel_SizeChanged;
      // SizeChanged covers only later resizes, so the page size is set once here as well.
      SetPanelItemsPerPage(templateChooserPanel);

      this.resultsPanel.Controls.Add(templateChooserPanel);
    }

    private void InitComponentChooser()
    {
      componentChooserPanel = new MediaCollectionPanel();
      componentChooserPanel.Name = "componentChooserPanel";
      componentChooserPanel.Visible = false;
      componentChooserPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      componentChooserPanel.MediaType = SearchQuery.Type.Components;
      componentChooserPanel.CopyrightVisible = true;
      componentChooserPanel.SearchStatusChanged += new EventHandler(mediaCollectionPanel_SearchStatusChanged);

      //Support drag/drop components
      componentChooserPanel.Tag = CreateFileSystemWatcher(componentChooserPanel.Query.LocalPath);
      componentChooserPanel.AllowDrop = true;
      componentChooserPanel.DragEnter += ChooserPanel_DragEnter;
      componentChooserPanel.DragDrop += ChooserPanel_DragDrop;
      componentChooserPanel.SizeChanged += ChooserPanel_SizeChanged;
      SetPanelItemsPerPage(componentChooserPanel);

      this.resultsPanel.Controls.Add(componentChooserPanel);
    }

    private void InitImageChooser()
    {
      imageChooserPanel = new MediaCollectionPanel();
      imageChooserPanel.Name = "imageChooserPanel";
      imageChooserPanel.Visible = false;
      imageChooserPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      imageChooserPanel.MediaType = SearchQuery.Type.Images;
      imageChooserPanel.CopyrightVisible = true;
      imageChooserPanel.SearchStatusChanged += new EventHandler(mediaCollectionPanel_SearchStatusChanged);

      //Support drag/drop images
      imageChooserPanel.Tag = CreateFileSystemWatcher(imageChooserPanel.Query.LocalPath);
      imageChooserPanel.AllowDrop = true;
      imageChooserPanel.DragEnter += ChooserPanel_DragEnter;
      imageChooserPanel.DragDrop += ChooserPanel_DragDrop;
      imageChooserPanel.SizeChanged += ChooserPanel_SizeChanged;
      SetPanelItemsPerPage(imageChooserPanel);

      this.resultsPanel.Controls.Add(imageChooserPanel);
    }

    private void InitVideoChooser()
    {
      videoChooserPanel = new MediaCollectionPanel();
      videoChooserPanel.Name = "videoChooserPanel";
      videoChooserPanel.Visible = false;
      videoChooserPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      videoChooserPanel.MediaType = SearchQuery.Type.Video;
      videoChooserPanel.CopyrightVisible = true;
      videoChooserPanel.SearchStatusChanged += new EventHandler(mediaCollectionPanel_SearchStatusChanged);

      //Support drag/drop videos
      videoChooserPanel.Tag = CreateFileSystemWatcher(videoChooserPanel.Query.LocalPath);
      videoChooserPanel.AllowDrop = true;
      videoChooserPanel.DragEnter += ChooserPanel_DragEnter;
      videoChooserPanel.DragDrop += ChooserPanel_DragDrop;
      videoChooserPanel.SizeChanged += ChooserPanel_SizeChanged;
      SetPanelItemsPerPage(videoChooserPanel);

      this.resultsPanel.Controls.Add(videoChooserPanel);
    }

    private void InitAudioChooser()
    {
      audioChooserPanel = new MediaCollectionPanel();
      audioChooserPanel.Name = "audioChooserPanel";
      audioChooserPanel.Visible = false;
      audioChooserPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      audioChooserPanel.MediaType = SearchQuery.Type.Audio;
      audioChooserPanel.CopyrightVisible = true;
      audioChooserPanel.SearchStatusChanged += new EventHandler(mediaCollectionPanel_SearchStatusChanged);

      //Support drag/drop audios
      audioChooserPanel.Tag = CreateFileSystemWatcher(audioChooserPanel.Query.LocalPath);
      audioChooserPanel.AllowDrop = true;
      audioChooserPanel.DragEnter += ChooserPanel_DragEnter;
      audioChooserPanel.DragDrop += ChooserPanel_DragDrop;
      audioChooserPanel.SizeChanged += ChooserPanel_SizeChanged;
      SetPanelItemsPerPage(audioChooserPanel);

      this.resultsPanel.Controls.Add(audioChooserPanel);
    }

    private void InitAnimationChooser()
    {
      animationChooserPanel = new MediaCollectionPanel();
      animationChooserPanel.Name = "animationChooserPanel";
      animationChooserPanel.Visible = false;
      animationChooserPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      animationChooserPanel.MediaType = SearchQuery.Type.Animations;
      animationChooserPanel.CopyrightVisible = true;
      animationChooserPanel.SearchStatusChanged += new EventHandler(mediaCollectionPanel_SearchStatusChanged);

      //Support drag/drop animations
      animationChooserPanel.Tag = CreateFileSystemWatcher(animationChooserPanel.Query.LocalPath);
      animationChooserPanel.AllowDrop = true;
      animationChooserPanel.DragEnter += ChooserPanel_DragEnter;
      animationChooserPanel.DragDrop += ChooserPanel_DragDrop;
      animationChooserPanel.SizeChanged += ChooserPanel_SizeChanged;
      SetPanelItemsPerPage(animationChooserPanel);

      this.resultsPanel.Controls.Add(animationChooserPanel);
    }

    /// <summary>
    /// Unlike the other choosers, this panel gets a fixed NoTheme entry and no watcher in its Tag.
    /// Folder deletions and renames never reach it, and local path changes do not retarget anything
    /// for it. File drops are still accepted.
    /// </summary>
    private void InitThemeChooser()
    {
      List<MediaItem> fixedItems = new List<MediaItem>();
      fixedItems.Add(ThemeItem.NoTheme);

      themeChooserPanel = new MediaCollectionPanel();
      themeChooserPanel.Name = "themeChooserPanel";
      themeChooserPanel.Visible = false;
      themeChooserPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      themeChooserPanel.MediaType = SearchQuery.Type.Themes;
      themeChooserPanel.CopyrightVisible = true;
      themeChooserPanel.SetFixedMediaItems(fixedItems);
      themeChooserPanel.SearchStatusChanged += new EventHandler(mediaCollectionPanel_SearchStatusChanged);

      themeChooserPanel.AllowDrop = true;
      themeChooserPanel.DragEnter += ChooserPanel_DragEnter;
      themeChooserPanel.DragDrop += ChooserPanel_DragDrop;
      themeChooserPanel.SizeChanged += ChooserPanel_SizeChanged;
      SetPanelItemsPerPage(themeChooserPanel);

      this.resultsPanel.Controls.Add(themeChooserPanel);
    }

    private void InitStoryChooser()
    {
      storyChooserPanel = new MediaCollectionPanel();
      storyChooserPanel.Name = "storyChooserPanel";
      storyChooserPanel.Visible = false;
      storyChooserPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      storyChooserPanel.MediaType = SearchQuery.Type.Stories;
      storyChooserPanel.CopyrightVisible = true;
      storyChooserPanel.SearchStatusChanged += new EventHandler(mediaCollectionPanel_SearchStatusChanged);

      //Support drag/drop stories
      storyChooserPanel.Tag = CreateFileSystemWatcher(storyChooserPanel.Query.LocalPath);
      storyChooserPanel.AllowDrop = true;
      storyChooserPanel.DragEnter += ChooserPanel_DragEnter;
      storyChooserPanel.DragDrop += ChooserPanel_DragDrop;
      storyChooserPanel.SizeChanged += ChooserPanel_SizeChanged;
      SetPanelItemsPerPage(storyChooserPanel);

      this.resultsPanel.Controls.Add(storyChooserPanel);
    }
    #endregion Init chooser functions

    #region Event Chooser Type

    internal void ActivateSearchKeyword()
    {
      if (searchQueryControl != null)
        searchQueryControl.Focus();
    }

    /// <summary>
    /// Hides every panel and then shows, focuses and links the search control to the one for
    /// searchType. Layout is suspended while visibility toggles. A type with no case leaves all
    /// panels hidden and shows no hint.
    /// </summary>
    private void ActivateSearchType(SearchQuery.Type searchType)
    {
      this.SuspendLayout();

      templateChooserPanel.Visible = false;
      componentChooserPanel.Visible = false;
      imageChooserPanel.Visible = false;
      videoChooserPanel.Visible = false;
      audioChooserPanel.Visible = false;
      animationChooserPanel.Visible = false;
      themeChooserPanel.Visible = false;
      storyChooserPanel.Visible = false;

      // Set only when the arrow hint for this type has not been viewed yet.
      bool b = false;
      // Held as a number: where WPF cannot be loaded (Mono), a SwoopingArrow type in this method
      // would stop it from compiling, and so the panel from being shown.
      int direction = (int)SwoopingArrow.Direction.Left;
      try
      {
        switch (searchType)
        {
          case SearchQuery.Type.Templates:
            searchQueryControl.DownloadIndicatorEnabled = templateChooserPanel.SearchInProgress;
            searchQueryControl.Query = templateChooserPanel.Query;
            templateChooserPanel.Visible = true;
            templateChooserPanel.Focus();

            // Hints are considered only after the fade-in has completed. The viewed flag is set at
            // once, so each type's arrow shows at most once: the first activation after fade-in.
            if (PathManagerApplication.PathManager.FadeInComplete)
            {
              b = !UserPreferencesManager.VisualHintsSettings.TemplatesArrowHintViewed;
              UserPreferencesManager.VisualHintsSettings.TemplatesArrowHintViewed = true;
              direction = (int)SwoopingArrow.Direction.Down;
            }
            break;

          case SearchQuery.Type.Images:
            searchQueryControl.DownloadIndicatorEnabled = imageChooserPanel.SearchInProgress;
            searchQueryControl.Query = imageChooserPanel.Query;
            imageChooserPanel.Visible = true;
            imageChooserPanel.Focus();

            if (PathManagerApplication.PathManager.FadeInComplete)
            {
              b = !UserPreferencesManager.VisualHintsSettings.ImagesArrowHintViewed;
              UserPreferencesManager.VisualHintsSettings.ImagesArrowHintViewed = true;
              direction = (int)SwoopingArrow.Direction.Left;
            }
            break;

          case SearchQuery.Type.Video:
            searchQueryControl.DownloadIndicatorEnabled = videoChooserPanel.SearchInProgress;
            searchQueryControl.Query = videoChooserPanel.Query;
            videoChooserPanel.Visible = true;
            videoChooserPanel.Focus();

            if (PathManagerApplication.PathManager.FadeInComplete)
            {
              b = !UserPreferencesManager.VisualHintsSettings.VideoArrowHintViewed;
              UserPreferencesManager.VisualHintsSettings.VideoArrowHintViewed = true;
              direction = (int)SwoopingArrow.Direction.Left;
            }
            break;

          case SearchQuery.Type.Audio:
            searchQueryControl.DownloadIndicatorEnabled = audioChooserPanel.SearchInProgress;
            searchQueryControl.Query = audioChooserPanel.Query;
            audioChooserPanel.Visible = true;
            audioChooserPanel.Focus();

            if (PathManagerApplication.PathManager.FadeInComplete)
            {
              b = !UserPreferencesManager.VisualHintsSettings.AudioArrowHintViewed;
              UserPreferencesManager.VisualHintsSettings.AudioArrowHintViewed = true;
              direction = (int)SwoopingArrow.Direction.Left;
            }
            break;

          case SearchQuery.Type.Animations:
            searchQueryControl.DownloadIndicatorEnabled = animationChooserPanel.SearchInProgress;
            searchQueryControl.Query = animationChooserPanel.Query;
            animationChooserPanel.Visible = true;
            animationChooserPanel.Focus();

            if (PathManagerApplication.PathManager.FadeInComplete)
            {
              b = !UserPreferencesManager.VisualHintsSettings.AnimationsArrowHintViewed;
              UserPreferencesManager.VisualHintsSettings.AnimationsArrowHintViewed = true;
              direction = (int)SwoopingArrow.Direction.Left;
            }
            break;

          case SearchQuery.Type.Components:
            searchQueryControl.DownloadIndicatorEnabled = componentChooserPanel.SearchInProgress;
            searchQueryControl.Query = componentChooserPanel.Query;
            componentChooserPanel.Visible = true;
            componentChooserPanel.Focus();

            if (PathManagerApplication.PathManager.FadeInComplete)
            {
              b = !UserPreferencesManager.VisualHintsSettings.ComponentsArrowHintViewed;
              UserPreferencesManager.VisualHintsSettings.ComponentsArrowHintViewed = true;
              direction = (int)SwoopingArrow.Direction.Left;
            }
            break;

          case SearchQuery.Type.Themes:
            searchQueryControl.DownloadIndicatorEnabled = themeChooserPanel.SearchInProgress;
            searchQueryControl.Query = themeChooserPanel.Query;
            themeChooserPanel.Visible = true;
            themeChooserPanel.Focus();

            if (PathManagerApplication.PathManager.FadeInComplete)
            {
              b = !UserPreferencesManager.VisualHintsSettings.ThemesArrowHintViewed;
              UserPreferencesManager.VisualHintsSettings.ThemesArrowHintViewed = true;
              direction = (int)SwoopingArrow.Direction.Down;
            }
            break;

          case SearchQuery.Type.Stories:
            searchQueryControl.DownloadIndicatorEnabled = storyChooserPanel.SearchInProgress;
            searchQueryControl.Query = storyChooserPanel.Query;
            storyChooserPanel.Visible = true;
            storyChooserPanel.Focus();

            if (PathManagerApplication.PathManager.FadeInComplete)
            {
              b = !UserPreferencesManager.VisualHintsSettings.StoriesArrowHintViewed;
              UserPreferencesManager.VisualHintsSettings.StoriesArrowHintViewed = true;
              direction = (int)SwoopingArrow.Direction.Down;
            }
            break;
        }
      }
      finally
      {
        this.ResumeLayout();
        if (b)
        {
          try
          {
            ShowArrowHint(direction);
          }
          catch (Exception ex)
          {
            FaultTracking.LogException(ex, "Error showing WPF Arrows");
          }
        }

        searchQueryControl.Focus();
      }
    }

    /// <summary>
    /// Turns the stored number back into a direction and passes it, with the computed position, to
    /// the arrow overlay.
    /// </summary>
    private void ShowArrowHint(int direction)
    {
      SwoopingArrow.Direction swoopDirection = (SwoopingArrow.Direction)direction;
      VisualHints.ShowArrowOverlay(swoopDirection, 1200, GetArrowHintPosition(swoopDirection), new System.Windows.Point(0, 0), true);
    }

    /// <summary>
    /// X sits 125 pixels right of the control panel's screen X. Down and Up arrows take Y 225
    /// pixels above the story map's vertical middle; other directions take Y 225 pixels below the
    /// page editor's middle. For example, a story map at Y 100 with height 600 gives 100 + 300 -
    /// 225 = 175. The result is converted to a WPF point.
    /// </summary>
    private System.Windows.Point GetArrowHintPosition(SwoopingArrow.Direction swoopDirection)
    {
      Point result = PathManagerApplication.PathManager.ControlPanelScreenLocation;
      Size controlPanelSize = PathManagerApplication.PathManager.ControlPanelSize;

      result.X += 125;

      if ((swoopDirection == SwoopingArrow.Direction.Down) || (swoopDirection == SwoopingArrow.Direction.Up))
      {
        Point entryPointScreenLocation = PathManagerApplication.PathManager.StoryMapScreenLocation;
        Size entryPointScreenSize = PathManagerApplication.PathManager.StoryMapScreenSize;

        result.Y = entryPointScreenLocation.Y + entryPointScreenSize.Height / 2 - 225;
      }
      else
      {
        Point entryPointScreenLocation = PathManagerApplication.PathManager.PageEditorScreenLocation;
        Size entryPointScreenSize = PathManagerApplication.PathManager.PageEditorScreenSize;

        result.Y = entryPointScreenLocation.Y + entryPointScreenSize.Height / 2 + 225;
      }

      return new System.Windows.Point(result.X, result.Y);
    }

    /// <summary>
    /// Only the visible panel drives the download indicator, so searches finishing on hidden panels
    /// do not toggle it.
    /// </summary>
    void mediaCollectionPanel_SearchStatusChanged(object sender, EventArgs e)
    {
      MediaCollectionPanel panel = (sender as MediaCollectionPanel);
      if (panel != null && panel.Visible)
        searchQueryControl.DownloadIndicatorEnabled = panel.SearchInProgress;
    }

    /// <summary>
    /// The wait cursor is restored in finally, even if activating the type throws.
    /// </summary>
    private void searchQueryControl_ViewedTypeChanged(object sender, EventArgs e)
    {
      Cursor = System.Windows.Forms.Cursors.WaitCursor;
      try
      {
        ActivateSearchType(searchQueryControl.SearchType);
      }
      finally
      {
        Cursor = System.Windows.Forms.Cursors.Default;
      }
    }

    /// <summary>
    /// Maps the search control's current type to its panel. Any other type gives null, which every
    /// caller checks before use.
    /// </summary>
    private MediaCollectionPanel ActivePanel
    {
      get
      {
        MediaCollectionPanel panel = null;
        switch (searchQueryControl.SearchType)
        {
          case SearchQuery.Type.Templates:
            panel = templateChooserPanel;
            break;

          case SearchQuery.Type.Images:
            panel = imageChooserPanel;
            break;

          case SearchQuery.Type.Video:
            panel = videoChooserPanel;
            break;

          case SearchQuery.Type.Audio:
            panel = audioChooserPanel;
            break;

          case SearchQuery.Type.Animations:
            panel = animationChooserPanel;
            break;

          case SearchQuery.Type.Components:
            panel = componentChooserPanel;
            break;

          case SearchQuery.Type.Themes:
            panel = themeChooserPanel;
            break;

          case SearchQuery.Type.Stories:
            panel = storyChooserPanel;
            break;
        }
        return panel;
      }
    }

    /// <summary>
    /// Moves the active panel's watcher to the newly chosen folder, using the same
    /// parent-and-filter split as CreateFileSystemWatcher. No search is started, and panels without
    /// a watcher are left alone.
    /// </summary>
    private void searchQueryControl_LocalPathChanged(object sender, EventArgs e)
    {
      MediaCollectionPanel panel = ActivePanel;

      if (panel == null) return;
      FileSystemWatcher fsw = (panel.Tag as FileSystemWatcher);
      if (fsw != null)
      {
        if (!searchQueryControl.LocalPath.Equals(System.IO.Path.GetPathRoot(searchQueryControl.LocalPath), System.StringComparison.CurrentCultureIgnoreCase))
        {
          fsw.Path = Path.GetDirectoryName(searchQueryControl.LocalPath);
          fsw.Filter = Path.GetFileName(searchQueryControl.LocalPath);
        }
        else
          fsw.Path = fsw.Filter = searchQueryControl.LocalPath;
      }
    }

    /// <summary>
    /// Hands the search control's query to the active panel first, so the search runs on what the
    /// user entered.
    /// </summary>
    private void searchQueryControl_SearchRequested(object sender, EventArgs e)
    {
      MediaCollectionPanel panel = ActivePanel;

      if (panel == null) return;
      panel.Query = searchQueryControl.Query;
      panel.Search();
    }

    private void searchQueryControl_CancelSearchRequested(object sender, EventArgs e)
    {
      MediaCollectionPanel panel = ActivePanel;

      if (panel == null) return;
      panel.CancelSearch();
    }

    /// <summary>
    /// Keeps the active panel's query in step with the search control without starting a search.
    /// </summary>
    private void searchQueryControl_QueryChanged(object sender, EventArgs e)
    {
      MediaCollectionPanel panel = ActivePanel;

      if (panel == null) return;
      panel.Query = searchQueryControl.Query;

    }

    #endregion Event Chooser Type

    private void resultsPanel_BackColorChanged(object sender, EventArgs e)
    {
      Color backColor = resultsPanel.BackColor;
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Disposes the designer container, then the base control.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing) { if (components != null) components.Dispose(); }
      base.Dispose(disposing);
    }

    /// <summary>
    /// resultsPanel is added before searchQueryControl, so the top-docked search control is laid
    /// out first and the filled results panel takes the remaining area below it.
    /// </summary>
    private void InitializeComponent()
    {
      this.resultsPanel = new System.Windows.Forms.Panel();
      this.searchQueryControl = new SearchQueryControl();
      this.SuspendLayout();
      // 
      // resultsPanel
      // 
      this.resultsPanel.AutoScroll = true;
      this.resultsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.resultsPanel.Location = new System.Drawing.Point(0, 103);
      this.resultsPanel.Margin = new System.Windows.Forms.Padding(0);
      this.resultsPanel.Name = "resultsPanel";
      this.resultsPanel.Size = new System.Drawing.Size(306, 403);
      this.resultsPanel.TabIndex = 4;
      this.resultsPanel.BackColorChanged += new System.EventHandler(this.resultsPanel_BackColorChanged);
      // 
      // searchQueryControl
      // 
      this.searchQueryControl.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
      this.searchQueryControl.Dock = System.Windows.Forms.DockStyle.Top;
      this.searchQueryControl.DownloadIndicatorEnabled = false;
      this.searchQueryControl.Location = new System.Drawing.Point(0, 0);
      this.searchQueryControl.Margin = new System.Windows.Forms.Padding(0);
      this.searchQueryControl.Name = "searchQueryControl";
      this.searchQueryControl.Size = new System.Drawing.Size(306, 103);
      this.searchQueryControl.TabIndex = 6;
      this.searchQueryControl.CancelSearchRequested += new System.EventHandler(this.searchQueryControl_CancelSearchRequested);
      this.searchQueryControl.SearchRequested += new System.EventHandler(this.searchQueryControl_SearchRequested);
      this.searchQueryControl.QueryChanged += new System.EventHandler(this.searchQueryControl_QueryChanged);
      this.searchQueryControl.LocalPathChanged += new System.EventHandler(this.searchQueryControl_LocalPathChanged);
      this.searchQueryControl.ViewedTypeChanged += new System.EventHandler(this.searchQueryControl_ViewedTypeChanged);
      // 
      // FlybraryControl
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      this.BackColor = System.Drawing.SystemColors.Control;
      this.Controls.Add(this.resultsPanel);
      this.Controls.Add(this.searchQueryControl);
      this.Margin = new System.Windows.Forms.Padding(0);
      this.Name = "FlybraryControl";
      this.Size = new System.Drawing.Size(306, 506);
      this.ResumeLayout(false);
    }

    private System.ComponentModel.IContainer components;
    /// <summary>
    /// Parent of every chooser panel. The watcher handlers search its children to find the panel
    /// that owns a watcher.
    /// </summary>
    private System.Windows.Forms.Panel resultsPanel;
    private SearchQueryControl searchQueryControl;

    #endregion Windows Form Designer generated code
  }
}
