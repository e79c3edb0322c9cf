/*
 * Represents a model component as a tile in the Flybrary results view, built from a search result
 * that wraps a ComponentDTO. It supplies the tile's context menu, tooltip text, rendered image,
 * drag-and-drop payload and pro-feature flag through overrides of MediaItem. Menu items are
 * matched by their Name in both AdjustContextMenu and ProcessMenuClick; anything unrecognized goes
 * to the base class. The tile image draws the component's icon, fitted into a 24x24 slot, over a
 * puzzle background, with the title below it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;

using Belnotro.DesignCenter.View;
using Belnotro.ModelComponentDB.Data;
using Belnotro.Properties;
using Belnotro.Search.Model;

namespace Belnotro.Main.View.Flybrary
{
  public class ComponentItem : MediaItem
  {
    #region Private Fields

    private IContainer components;

    /// <summary>
    /// Stays null when the wrapped result is not a ResultsComponent; GetDragDropData reads its Id.
    /// </summary>
    private ComponentDTO componentDTO;

    #endregion // Private Fields

    public ComponentItem()
    {
      InitializeComponent();
    }

    /// <summary>
    /// The Name values set here are the keys that AdjustContextMenu and ProcessMenuClick look up,
    /// so renaming an item means changing all three places.
    /// </summary>
    public static ContextMenu GetContextMenu()
    {
      ContextMenu context = new ContextMenu();
      MenuItem item = null;

      item = new MenuItem();
      item.Name = "addToPageItem";
      item.Text = "Add to Page";
      item.Click += new EventHandler(MenuItemClicked);
      context.MenuItems.Add(item);

      item = new MenuItem();
      item.Name = "propertiesItem";
      item.Text = "Properties";
      item.Click += new EventHandler(MenuItemClicked);
      context.MenuItems.Add(item);

      return context;
    }

    public ComponentItem(ResultsItem resultsItem)
      : base(resultsItem)
    {
      // The as cast yields null for other result types, and in that case the DTO is left unset.
      ResultsComponent item = (object)base.item as ResultsComponent;
      if (item != null)
      {
        componentDTO = item.Component;
      }
    }

    public override SearchQuery.Type Type
    {
      get { return SearchQuery.Type.Components; }
    }

    public override object GetDragDropData()
    {
      // The payload is a single-element Guid array under the custom format name, so drop targets
      // must accept that format and read an array.
      var data = new DataObject("FPComponentIDs", new Guid[] { componentDTO.Id });
      return data;
    }

    public override void AdjustContextMenu(ContextMenu contextMenu)
    {
      // Add to Page is enabled only while the current edit manager is editing a measure;
      // Properties is always enabled.
      contextMenu.MenuItems["addToPageItem"].Enabled =
        EditManagerBase.Current.IsEditingMeasure;
    }

    protected override void UpdateProStatus()
    {
      base.UpdateProStatus();

      // This runs after the base update, so any tooltip text the base set there is discarded.
      toolTipText = null;
    }

    protected override void ProcessMenuClick(MenuItem menuItem)
    {
      switch (menuItem.Name)
      {
        case "addToPageItem":
          AddToPage();
          break;

        case "propertiesItem":
          ShowProperties();
          break;

        default:
          base.ProcessMenuClick(menuItem);
          break;
      }
    }

    protected override string BuildToolTipText()
    {
      var toolTipText = new StringBuilder();

      AddLineOfText(toolTipText, "Name: " + LimitStringLength(item.Title, 80));
      // The Description line is always added, while the Author line is added only when the author
      // is non-blank.
      AddLineOfText(toolTipText, "Description: " + WrapString(item.Description, 80, 5));

      if (item.Author != null && item.Author.Trim() != string.Empty)
      {
        AddLineOfText(toolTipText, "Author: " + LimitStringLength(item.Author, 80));
      }

      AddLineOfText(toolTipText, "Size: " + GetFormattedSize(item.FileSize));

      return toolTipText.ToString();
    }

    protected override Image BuildVisual()
    {
      Image componentImage = TransparentCanvas;

      const int width = 24;
      const int height = 24;
      float visibleRatio = (float)height / width;

      Image thumbnail = ItemIcon;

      int thumbWidth = thumbnail.Width;
      int thumbHeight = thumbnail.Height;
      int thumbLeft = 0;
      int thumbTop = 0;
      float thumbRatio = (float)thumbHeight / thumbWidth;
      // Fits the icon into the 24x24 slot while keeping its aspect ratio, centering it on the
      // short axis. For example, a 48x32 icon has ratio 0.667, which is not above 1, so it becomes
      // 24x16 with thumbTop = (24 - 16) / 2 = 4.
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

      using (Graphics g = Graphics.FromImage(componentImage))
      {
        // The bottom 45 pixels are kept for the title, and the background is centered in the space
        // above them, then shifted down 5 pixels.
        int y = Height - 45;

        Bitmap backgroundImage = Resources.flybrary_componentPuzzle;

        int x = (Width - backgroundImage.Width) / 2;
        y = (y - backgroundImage.Height) / 2 + 5;

        g.DrawImageUnscaled(backgroundImage, x, y);

        // If either side already equals the slot size, the icon is drawn at its native size with
        // no scaling; otherwise the fitted rectangle is used.
        if (thumbnail.Width == width || thumbnail.Height == height)
        {
          // The 13 and 11 offsets place the icon at a fixed position inside the puzzle background.
          g.DrawImageUnscaled(ItemIcon, x + 13, y + 11);
        }
        else
        {
          g.DrawImage(ItemIcon, x + 13 + thumbLeft, y + 11 + thumbTop, thumbWidth, thumbHeight);
        }

        // Places the title 14 pixels into the reserved bottom band, so it starts at Height - 31.
        y = Height - 45 + 5;
        float trimWidth = Width - 12;
        y += 9;
        DrawTruncatedText(g, Settings.Default.ModelsFont, Brushes.Black,
                          trimWidth, y, item.Title, string.Empty, "...");
      }

      return componentImage;
    }

    protected override bool IsProFeature
    {
      get
      {
        // Returns true only when the result is a ResultsComponent whose DTO exists and requires
        // the pro version.
        ResultsComponent rc = base.item as ResultsComponent;
        if (rc != null)
        {
          ComponentDTO dto = rc.Component;
          if (dto != null)
          {
            return dto.ProVersionRequired;
          }
        }

        return false;
      }
    }

    private void ShowProperties()
    {
      using (SearchItemProperties searchItemProperties = new SearchItemProperties(item))
      {
        searchItemProperties.ShowDialog(this);
      }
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
