/*
 * Represents a story search result as a Flybrary tile, for both stories stored on disk and stories
 * held in the online community. The context menu, enabled states, drag payload and actions all
 * branch on IsLocal. Remote stories can be previewed on the web, downloaded, or have their link
 * emailed. Local stories can be mailed as an attachment, copied to a folder or deleted. Adding a
 * remote story to a page first downloads it; Download then rewrites the item's URL and location
 * type to local, and the later steps rely on that. The tile image shows a framed thumbnail, the
 * file name, the size, and overlays for web and private stories.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Text;
using System.Windows.Forms;

using Belnotro.DesignCenter.View;
using Belnotro.FlashPreview;
using Belnotro.Main.Management;
using Belnotro.Main.View.ProjectView;
using Belnotro.Properties;
using Belnotro.Search.Model;
using Belnotro.Services;
using Belnotro.UIComponents.Dialogs;
using Belnotro.UIComponents.View.CustomControls;
using Belnotro.Utils;

namespace Belnotro.Main.View.Flybrary
{
  public class StoryItem  : MediaItem
  {
    #region Private Fields

    private IContainer components;

    #endregion // Private Fields

    #region Private Methods

    /// <summary>
    /// Downloads this story to a local file.
    /// </summary>
    /// <returns>True if this story was downloaded.</returns>
    private bool Download()
    {
      // This flag stays true unless the download finishes, and while it is true the finally block
      // deletes the partly written file.
      bool success = true;
      string destinationPath = string.Empty;
      // Returns null when no destination stream is obtained, and the method then stops without
      // showing progress.
      Stream destinationStream = StoryFileManager.GetFileStreamToSave(item.Title,
        out destinationPath);

      if (destinationStream == null)
      {
        return false;
      }

      // Wraps the file stream so the download can report its progress.
      ProgressStream progressStream = new ProgressStream(destinationStream);

      // Download the ITEM here.
      try
      {
        ProgressForm.OpenProgressForm(string.Format("Downloading {0}...", item.Title));
        ProgressForm.ProgressBarMaxValue = (int)(item.FileSize * .5);

        // Pre-sizes the destination stream to the item's reported size before the data is written.
        progressStream.SetLength(item.FileSize);
        StoryFileManager.DownloadStory(item.ItemGuid, progressStream);

        // After a successful download the item is re-pointed at the local file, so later actions
        // (AddToPage, MailTo, copy) treat it as local.
        item.LocationType = Belnotro.Search.Model.ResultsItem.ResourceLocationType.Local;
        item.URL          = destinationPath;

        success = false;
      }
      catch (FileNotFoundException)
      {
        ProgressForm.CloseProgressForm();
        MessageBox.Show("Unable to locate the story in the community");
        return false;
      }
      catch (Exception ex)
      {
        // Both catch blocks show the same message and return false; only unexpected exceptions are
        // logged. The finally block still runs and deletes the destination file.
        ProgressForm.CloseProgressForm();
        MessageBox.Show("Unable to locate the story in the community");
        FaultTracking.LogException(ex);
        return false;
      }
      finally
      {
        ProgressForm.CloseProgressForm();

        // Closing the wrapper here finishes the file before any deletion is tried.
        progressStream.Close();

        if (success)
        {
          File.Delete(destinationPath);
        }
      }

      return true;
    }

    private void Share()
    {
      // Casts the item to ResultsStory, so this assumes a story result.
      using (CommunityPublishForm form =
        new CommunityPublishForm(((ResultsStory)item).Story, item.URL))
      {
        form.ShowDialog();
      }
    }

    private void Preview()
    {
      // Remote stories play from their web preview URL in the web preview window; local stories
      // play from the file path in item.URL.
      if (item.LocationType == Belnotro.Search.Model.ResultsItem.ResourceLocationType.Remote)
      {
        WebPreviewForm.Instance.Play(((ResultsStory)item).PreviewURL, item.Title, true);
        return;
      }

      StoryPreviewForm.Instance.Play(item.URL);
    }

    private void ShowProperties()
    {
      using (SearchItemProperties searchItemProperties = new SearchItemProperties(item))
      {
        // Relabels the first field of the shared properties dialog, since story tiles show a file
        // name there.
        searchItemProperties.label1.Text = "Filename:";
        searchItemProperties.ShowDialog(this);
      }
    }

    private void MailLinkTo()
    {
      string subject = string.Format("A Belnotro Story for You");
      string messageBody = string.Format("Check out this Belnotro Story!\n\n");
      // The link emailed is the story's web preview URL, appended after the message text.
      messageBody += ((ResultsStory)item).PreviewURL;

      MapiMailMessage message = new MapiMailMessage(subject, messageBody);
      message.ShowDialog();
    }

    private void MailTo()
    {
      // Mailing is only possible for a local story with a file to attach; for null or remote items
      // the method does nothing.
      if (item == null || item.LocationType == Belnotro.Search.Model.ResultsItem.ResourceLocationType.Remote)
      {
        return;
      }

      string subject     = string.Format("A Belnotro Story for You");
      string messageBody = string.Format("Check out this Belnotro Story I created!");

      MapiMailMessage message = new MapiMailMessage(subject, messageBody);

      if (File.Exists(item.URL))
      {
        message.Files.Add(item.URL);
      }

      // If the file no longer exists, nothing is attached and an error is shown instead of an
      // empty mail.
      if (message.Files.Count > 0)
      {
        message.ShowDialog();
      }
      else
      {
        MessageBox.Show("Error exporting story for emailing.");
      }
    }

    private void CopyToDestinationPath(string destinationPath)
    {
      if (item == null || item.LocationType == Belnotro.Search.Model.ResultsItem.ResourceLocationType.Remote)
      {
        return;
      }

      // The copy keeps the item's original file name inside the chosen folder.
      string copiedFileName = Path.Combine(destinationPath, item.FileName);

      if (File.Exists(copiedFileName))
      {
        // Asks before overwriting; any answer other than No goes on to copy with overwrite set to
        // true.
        DialogResult userResponse = Announcer.Display(
          string.Format("File {0} exists. Replace?", copiedFileName),
          "File Exists",
          MessageBoxButtons.YesNo,
          MessageBoxIcon.Question);

        if (userResponse == DialogResult.No)
        {
          return;
        }
      }

      try
      {
        // Only authorization and IO failures are caught and reported, and the method then returns
        // normally.
        File.Copy(item.URL, copiedFileName, true);
      }
      catch (UnauthorizedAccessException)
      {
        Announcer.Display("Unable to copy file due to lack of authorization.", "File Copy Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
      catch (IOException)
      {
        Announcer.Display("Unable to copy file.", "File Copy Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }

    /// <summary>
    /// Returns an empty string when the dialog is cancelled, which the "otherFolderItem" case
    /// checks before copying.
    /// </summary>
    private static string SelectFolder()
    {
      string folder = string.Empty;

      using (FolderBrowserDialog folderDialog = new FolderBrowserDialog())
      {
        folderDialog.RootFolder = Environment.SpecialFolder.MyComputer;
        folderDialog.Description = "Please select a directory below:";
        folderDialog.ShowNewFolderButton = true;

        DialogResult dialogResult = folderDialog.ShowDialog();

        if (dialogResult == DialogResult.OK)
        {
          folder = folderDialog.SelectedPath;
        }
      }

      return folder;
    }

    #endregion // Private Methods

    #region Public Methods

    public override void Delete()
    {
      // Use hourglass cursor.
      Cursor.Current = Cursors.WaitCursor;

      try
      {
        // The confirmation text depends on whether the story lives on disk or on the web.
        string confirmationString;
        if (IsLocal)
        {
          confirmationString = "Delete selected story?\nThe story will be permanently deleted from your system.";
        }
        else
        {
          confirmationString = "Delete selected story?\nThe story will be permanently deleted from the Belnotro Web.";
        }

        // Button2 makes No the default button, so pressing Enter cancels the delete.
        DialogResult deleteDialog = MessageBox.Show(
          confirmationString,
          "Delete Story Confirmation",
          MessageBoxButtons.YesNo,
          MessageBoxIcon.Warning,
          MessageBoxDefaultButton.Button2);

        if (deleteDialog == DialogResult.No)
        {
          return;
        }

        // Every failure branch returns inside the try, so the cursor is still restored but
        // base.Delete is skipped; it runs only after a successful delete.
        if (IsLocal)
        {
          if (IsDeletable)
          {
            try
            {
              File.Delete(item.URL);
            }
            catch
            {
              MessageBox.Show("Story could not be deleted.",
                              "Story Deletion Unsuccessful",
                              MessageBoxButtons.OK,
                              MessageBoxIcon.Information,
                              MessageBoxDefaultButton.Button1);
              return;
            }
          }
          else
          {
            MessageBox.Show("Story could not be deleted.",
                            "Story Deletion Unsuccessful",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Information,
                            MessageBoxDefaultButton.Button1);
            return;
          }
        }
        else
        {
          if (IsDeletable)
          {
            StoryFileManager.DeleteStory(item.ItemGuid);
          }
          else
          {
            MessageBox.Show("Story could not be deleted.",
                            "Story Deletion Unsuccessful",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Information,
                            MessageBoxDefaultButton.Button1);
            return;
          }
        }

        MessageBox.Show("Story successfully deleted.",
                        "Story Deletion Confirmation",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information,
                        MessageBoxDefaultButton.Button1);
      }
      finally
      {
        // Restore cursor.
        Cursor.Current = Cursors.Default;
      }

      base.Delete();
    }

    #endregion // Public Methods

    #region Properties

    public override SearchQuery.Type Type
    {
      get { return SearchQuery.Type.Stories; }
    }

    #endregion // Properties

    #region ComponentButton Memebers

    public StoryItem()
    {
      InitializeComponent();
    }

    public StoryItem(ResultsItem resultsItem)
      : base(resultsItem)
    {
    }

    /// <summary>
    /// Each Name here is the key that AdjustContextMenu and ProcessMenuClick use. The "-" entry is
    /// a separator, and "Send Story To:" is a submenu that has no click handler of its own.
    /// </summary>
    public static ContextMenu GetContextMenu()
    {
      ContextMenu context = new ContextMenu();
      MenuItem item = null;
      MenuItem sendToItem = null;

      item = new MenuItem();
      item.Name = "openStoryItem";
      item.Text = "Open Story";
      item.Click += new EventHandler(MenuItemClicked);
      context.MenuItems.Add(item);

      item = new MenuItem();
      item.Name = "downloadStoryItem";
      item.Text = "Download Story";
      item.Click += new EventHandler(MenuItemClicked);
      context.MenuItems.Add(item);

      context.MenuItems.Add(new MenuItem("-"));

      item = new MenuItem();
      item.Name = "shareStoryItem";
      item.Text = "Share Story";
      item.Click += new EventHandler(MenuItemClicked);
      context.MenuItems.Add(item);

      item = new MenuItem();
      item.Name = "emailLinkToStoryItem";
      item.Text = "Email Link to Story";
      item.Click += new EventHandler(MenuItemClicked);
      context.MenuItems.Add(item);

      sendToItem = new MenuItem();
      sendToItem.Checked = false;
      sendToItem.Name = "sendStoryToItem";
      sendToItem.Text = "Send Story To:";

      item = new MenuItem();
      item.Name = "mailRecipientItem";
      item.Text = "Mail Recipient";
      item.Click += new EventHandler(MenuItemClicked);
      sendToItem.MenuItems.Add(item);

      item = new MenuItem();
      item.Name = "desktopItem";
      item.Text = "Desktop";
      item.Click += new EventHandler(MenuItemClicked);
      sendToItem.MenuItems.Add(item);

      item = new MenuItem();
      item.Name = "myDocumentsItem";
      item.Text = "My Documents";
      item.Click += new EventHandler(MenuItemClicked);
      sendToItem.MenuItems.Add(item);

      item = new MenuItem();
      item.Name = "otherFolderItem";
      item.Text = "Other Folder...";
      item.Click += new EventHandler(MenuItemClicked);
      sendToItem.MenuItems.Add(item);

      context.MenuItems.Add(sendToItem);

      item = new MenuItem();
      item.Name = "deleteStoryItem";
      item.Text = "Delete Story";
      item.Click += new EventHandler(MenuItemClicked);
      context.MenuItems.Add(item);

      item = new MenuItem();
      item.Name = "propertiesItem";
      item.Text = "Properties";
      item.Click += new EventHandler(MenuItemClicked);
      context.MenuItems.Add(item);

      return context;
    }

    public override void DoubleClickAction()
    {
      Preview();
    }

    /// <summary>
    /// Overridden method to have the container control adjust the dynamic context menu as needed.
    /// </summary>
    public override void AdjustContextMenu(ContextMenu contextMenu)
    {
      // Download and email-link apply only to remote stories, while send-to applies only to local
      // ones. Share is set enabled for local stories but is always hidden.
      contextMenu.MenuItems["downloadStoryItem"].Enabled = !IsLocal;
      contextMenu.MenuItems["emailLinkToStoryItem"].Enabled = !IsLocal;
      contextMenu.MenuItems["shareStoryItem"].Enabled = IsLocal;
      contextMenu.MenuItems["sendStoryToItem"].Enabled = IsLocal;
      contextMenu.MenuItems["deleteStoryItem"].Enabled = IsDeletable;
      contextMenu.MenuItems["shareStoryItem"].Visible = false;
    }

    /// <summary>
    /// Returns true only for local stories.
    /// </summary>
    public override bool IsDeletable
    {
      get
      {
        if (IsLocal)
        {
          return true;
        }

        return false;
      }
    }

    public override object GetDragDropData()
    {
      // Local stories are dragged as a standard file drop of their path. Remote ones use the
      // custom "WebStoryDrop" format, which carries the result object. If item is null, an empty
      // DataObject is returned.
      DataObject data = new DataObject();
      if (IsLocal)
      {
        data = new DataObject(DataFormats.FileDrop, new string[] { item.URL });
      }
      else if (item != null)
      {
        data = new DataObject("WebStoryDrop", item);
      }

      return data;
    }

    /// <summary>
    /// Dispatches on the menu item's Name; any name not matched here goes to the base class.
    /// </summary>
    protected override void ProcessMenuClick(MenuItem menuItem)
    {
      switch (menuItem.Name)
      {
        case "openStoryItem":     AddToPage(); break;
        case "downloadStoryItem": Download();  break;
        case "shareStoryItem":    Share();     break;
        case "emailLinkToStoryItem": MailLinkTo(); break;
        case "mailRecipientItem": MailTo(); break;
        case "desktopItem":
          // The desktop and My Documents choices resolve the special-folder path and pass it to
          // CopyToDestinationPath, which itself ignores remote items.
          DirectoryInfo desktop = new DirectoryInfo(
            Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
          CopyToDestinationPath(desktop.FullName);
          break;
        case "myDocumentsItem":
          DirectoryInfo myDocuments = new DirectoryInfo(
            Environment.GetFolderPath(Environment.SpecialFolder.Personal));
          CopyToDestinationPath(myDocuments.FullName);
          break;
        case "otherFolderItem":
          string folder = SelectFolder();
          if (folder != string.Empty)
          {
            CopyToDestinationPath(folder);
          }
          break;

        case "propertiesItem": ShowProperties(); break;
        case "deleteStoryItem": Delete(); break;
        default: base.ProcessMenuClick(menuItem); break;
      }
    }

    protected override string BuildToolTipText()
    {
      StringBuilder toolTipText = new StringBuilder();

      // Unlike ComponentItem, the file name is shown rather than the title, and Description is
      // added only when it is non-blank.
      AddLineOfText(toolTipText, "Filename: " + LimitStringLength(item.FileName, 80));
      if (item.Description != null && item.Description.Trim() != string.Empty)
      {
        AddLineOfText(toolTipText, "Description: " + WrapString(item.Description, 80, 5));
      }
      if (item.Author != null && item.Author.Trim() != string.Empty)
      {
        AddLineOfText(toolTipText, "Author: " + LimitStringLength(item.Author, 80));
      }
      AddLineOfText(toolTipText, "Size: " + GetFormattedSize(item.FileSize));

      return toolTipText.ToString();
    }

    protected override void AddToPage()
    {
      DataObject data = new DataObject();
      // A remote story is downloaded first, so the FileDrop below uses the local path that
      // Download wrote into item.URL. If the download fails, nothing is pasted.
      if (!IsLocal)
      {
        if (!Download())
        {
          return;
        }
      }
      data = new DataObject(DataFormats.FileDrop, new string[] { item.URL });

      DesignControl.Manager.Paste(data);
    }

    #endregion // ComponentButton Memebers

    protected override Image BuildVisual()
    {
      // Assumes the item is a ResultsStory; later lines read container without a null check.
      ResultsStory container = (object)item as ResultsStory;

      Image visual = TransparentCanvas;

      const int width = 72;
      const int height = 54;
      float visibleRatio = (float)height / width;

      Image thumbnail = ItemIcon;

      int thumbWidth = thumbnail.Width;
      int thumbHeight = thumbnail.Height;
      int thumbLeft = 0;
      int thumbTop = 0;
      float thumbRatio = (float)thumbHeight / (float)thumbWidth;
      // Fits the thumbnail into 72x54, which has a ratio of 0.75, keeping its aspect. For example,
      // a 100x100 image has ratio 1, which is above 0.75, so it becomes 54x54 with thumbLeft = (72
      // - 54) / 2 = 9.
      if (thumbRatio > visibleRatio)
      {
        thumbHeight = height;
        thumbWidth = (int)(thumbHeight / thumbRatio);
        thumbLeft = (width - thumbWidth) / 2;
      }
      else
      {
        thumbWidth = width;
        thumbHeight = (int)(thumbWidth * thumbRatio);
        thumbTop = (height - thumbHeight) / 2;
      }

      using (Image componentImage = new Bitmap(width, height))
      {
        using (Graphics g = Graphics.FromImage(componentImage))
        {
          using (Pen whitePen = new Pen(Color.FromArgb(255, 152, 150, 144)))
          {
            // Real thumbnails get a white background and a one-pixel gray border. The placeholder
            // image is drawn on a transparent background with no border.
            if (!container.UsesNoThumbnailImage)
            {
              g.Clear(Color.White);
            }
            else
            {
              g.Clear(Color.Transparent);
            }
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            g.DrawImage(thumbnail, thumbLeft, thumbTop, thumbWidth, thumbHeight);
            if (!container.UsesNoThumbnailImage)
            {
              g.DrawRectangle(whitePen, thumbLeft, thumbTop, thumbWidth - 1, thumbHeight - 1);
            }
          }
        }

        using (Graphics g = Graphics.FromImage(visual))
        {
          const int fontSpacing = 13;
          int y = Height - 48;

          Bitmap backgroundImage = Resources.flybrary_storyResult;

          int x = (Width - backgroundImage.Width) / 2;
          y = (y - backgroundImage.Height) / 2 + 5;

          // The thumbnail is drawn first and the background frame after it, so the frame is
          // painted over the thumbnail's edges.
          g.DrawImageUnscaled(componentImage, x + 8, y + 13);
          g.DrawImageUnscaled(backgroundImage, x, y);

          // The bottom 48 pixels hold two text lines: the file name without its extension, then
          // the formatted size in gray one font spacing (13 pixels) lower.
          y = Height - 48 + 8;
          string name = RemoveFileExtension(item.FileName);
          float trimWidth = Width - 12;
          y += 1;
          DrawTruncatedText(g, Settings.Default.ModelsFont, Brushes.Black,
            trimWidth, y, name, string.Empty, "...");
          y += fontSpacing;
          DrawTruncatedText(g, Settings.Default.ModelsFont, Brushes.Gray,
            trimWidth, y, GetFormattedSize(item.FileSize), string.Empty, "...");

          // Overlays are placed from the right edge leftward. Each one moves visualX left by its
          // own width, plus a 4-pixel gap before the next one.
          int visualX = Width - 4;
          int visualY = 2;

          if (!IsLocal)
          {
            Image webStoryVisual = Resources.flybrary_webresultOverlay;
            visualX -= webStoryVisual.Width;
            g.DrawImageUnscaled(webStoryVisual, visualX, visualY);
            visualX -= 4;
          }

          if (container.SearchItem != null)
          {
            // The private overlay appears only when a search item is attached and its status
            // equals the private access state.
            if (container.SearchItem.Status ==
              (int)ItemBinderConstants.AccessStates.Private)
            {
              Image privateStoryOverlay = Resources.flybrary_privateResult;
              visualX -= privateStoryOverlay.Width;
              g.DrawImageUnscaled(privateStoryOverlay, visualX, visualY);
              visualX -= 4;
            }
          }
        }
      }

      return visual;
    }

    #region Component Designer generated code

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      components = new Container();
    }

    #endregion // Component Designer generated code
  }
}
