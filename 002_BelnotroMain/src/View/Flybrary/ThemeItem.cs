/*
 * Provides the library tile for a theme search result, plus a special "no theme" tile that clears
 * the current theme instead of applying one. The NoTheme property builds that special tile over an
 * empty ResultsTheme with the noTheme flag set, and double-click, drag data, tooltip, menu
 * enabling and menu handling all branch on that flag. The shared context menu from GetContextMenu
 * sends clicks through MediaItem.MenuItemClicked to ProcessMenuClick, which picks the action by
 * menu item name. BuildVisual paints a scaled thumbnail and a truncated title onto the transparent
 * canvas.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;
using Belnotro.Main.Management.Domain;
using Belnotro.Main.Service.Domain;
using Belnotro.Search.Model;
using Belnotro.UIComponents.Dialogs;
using SearchItemProperties = Belnotro.Main.View.Flybrary.SearchItemProperties;
using Belnotro.Properties;

namespace Belnotro.Main.View.Flybrary
{
    public class ThemeItem : MediaItem
    {
        /// <summary>
        /// Marks the special tile that clears the theme; it is set only by the NoTheme property
        /// initializer.
        /// </summary>
        private bool noTheme;

        #region Properties

        /// <summary>
        /// Each read builds a new instance, so callers do not share one tile.
        /// </summary>
        public static ThemeItem NoTheme {
            get {
                return new ThemeItem(new ResultsTheme()) {noTheme = true};
            }
        }

        #endregion

        #region Static Methods

        /// <summary>
        /// The item names here are the keys that AdjustContextMenu and ProcessMenuClick look up, so
        /// renaming one here means renaming it there too.
        /// </summary>
        public static ContextMenu GetContextMenu()
        {
            var contextMenu = new ContextMenu();

            MenuItem menuItem = null;
            menuItem = new MenuItem();
            menuItem.Name = "applyThemeItem";
            menuItem.Text = "Apply Theme";
            menuItem.Click += MediaItem.MenuItemClicked;
            contextMenu.MenuItems.Add(menuItem);

            menuItem = new MenuItem();
            menuItem.Name = "propertiesItem";
            menuItem.Text = "Properties";
            menuItem.Click += MediaItem.MenuItemClicked;
            contextMenu.MenuItems.Add(menuItem);

            return contextMenu;
        }

        #endregion

        #region Constructor(s)

        public ThemeItem() {
            InitializeComponent();
        }

        public ThemeItem(ResultsItem resultsItem) : base(resultsItem) {
        }

        #endregion

        #region Public Methods

        public override SearchQuery.Type Type {
            get { return SearchQuery.Type.Themes; }
        }

        /// <summary>
        /// The no-theme tile has no image to preview, so double-click does nothing for it.
        /// </summary>
        public override void DoubleClickAction() {
            if (noTheme) {
                return;
            }

            Preview();
        }

        /// <summary>
        /// The drop format name tells the target whether to clear or apply; the payload is only the
        /// title.
        /// </summary>
        public override object GetDragDropData() {
            DataObject dataObject;

            if(noTheme) {
                dataObject = new DataObject("ClearThemeDropItem", item.Title);
            } else {
                dataObject = new DataObject("ThemeDropItem", item.Title);
            }

            return dataObject;
        }

        public override void AdjustContextMenu(ContextMenu contextMenu) {
            // Applying is possible only while a measure is being edited, and the empty tile has no
            // properties to show.
            contextMenu.MenuItems["applyThemeItem"].Enabled = EditManagerBase.Current.IsEditingMeasure;
            contextMenu.MenuItems["propertiesItem"].Enabled = !noTheme;
        }

        #endregion

        #region Protected/Private Methods

        protected override void ProcessMenuClick(MenuItem menuItem) {
            string menuItemName = menuItem.Name;

            switch (menuItemName) {
                case "applyThemeItem":
                    // Clearing runs in order: drop the theme, reload the edited object so it shows
                    // the change, then persist the data set.
                    if(noTheme) {
                        ThemeManager.ClearTheme();
                        EditManagerBase.Current.ReloadEditingObject();
                        StoryDataService.PersistDataSet();
                    }
                    else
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
            var sb = new StringBuilder();

            if(noTheme) {
                MediaItem.AddLineOfText(sb, "Description: Clears the current theme.");
                return sb.ToString();
            }

            MediaItem.AddLineOfText(sb, "Name: " + MediaItem.LimitStringLength(item.Title, 80));

            // The Trim check also skips descriptions that are only whitespace.
            if (!String.IsNullOrEmpty(item.Description) && item.Description.Trim() != String.Empty)
            {
                MediaItem.AddLineOfText(sb, "Description: " + MediaItem.WrapString(item.Description, 80, 5));
            } 
            
            if (!String.IsNullOrEmpty(item.Author) && item.Author.Trim() != String.Empty)
            {
                MediaItem.AddLineOfText(sb, "Author: " + MediaItem.LimitStringLength(item.Author, 80));
            } 
            
            MediaItem.AddLineOfText(sb, "Size: " + MediaItem.GetFormattedSize(item.FileSize));

            return sb.ToString();
        }

        protected override Image BuildVisual()
        {
            Image baseImage = TransparentCanvas;

            // availableHeight comes from the control's width and availableWidth from its height;
            // the bitmap below is availableHeight wide and availableWidth tall, and the
            // comparisons use these names consistently.
            int availableHeight = this.Width - 14;
            int availableWidth = this.Height - 45;

            float normalAspect = (float) availableWidth/(float) availableHeight;

            Image thumbnail = ItemIcon;
            int thumbImageWidth = thumbnail.Width;
            int thumbImageHeight = thumbnail.Height;

            int imageLeft = 0;
            int imageTop = 0;

            // Worked case: Width 114 and Height 145 give a 100 by 100 box and normalAspect 1. A
            // 200-wide, 100-high thumbnail has imageAspect 0.5, so the else branch fits width 100,
            // height 50 and imageTop (100 - 50) / 2 = 25, centring it vertically.
            float imageAspect = (float) thumbImageHeight/(float) thumbImageWidth;

            // Scale dimensions based on aspect ratios

            if(imageAspect > normalAspect) {
                thumbImageHeight = availableWidth;
                thumbImageWidth = (int) (thumbImageHeight/imageAspect);
                imageLeft = (availableHeight - thumbImageWidth) / 2;
            }
            else {
                thumbImageWidth = availableHeight;
                thumbImageHeight = (int) (thumbImageWidth*imageAspect);
                imageTop = (availableWidth - thumbImageHeight) / 2;
            }

            using (Image shrunkImage = new Bitmap(availableHeight, availableWidth))
            {                
                using (Graphics graphics = Graphics.FromImage(shrunkImage))
                using (Pen pen = new Pen(Color.FromArgb(255, 152, 150, 144)))
                {
                    graphics.Clear(Color.Transparent);
                    // The white fill sits behind the thumbnail, so transparent areas of the icon
                    // show white inside the frame.
                    graphics.FillRectangle(Brushes.White, imageLeft, imageTop, thumbImageWidth, thumbImageHeight);
                    graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    graphics.DrawImage(thumbnail, imageLeft, imageTop, thumbImageWidth, thumbImageHeight);
                    // Subtracting one keeps the right and bottom border lines inside the thumbnail
                    // area.
                    graphics.DrawRectangle(pen, imageLeft, imageTop, thumbImageWidth - 1, thumbImageHeight - 1);
                }
                                
                using (Graphics graphics = Graphics.FromImage(baseImage))
                {
                    // Layout is a 5-pixel top margin, the thumbnail at x 7, an 8-pixel gap, then
                    // the title drawn from that vertical position.
                    int vertPosition = 5;
                    graphics.DrawImageUnscaled(shrunkImage, 7, vertPosition);
                    vertPosition += shrunkImage.Height;

                    float totalTextWidth = this.Width - 12;
                    vertPosition += 8;
                    // The title is clipped to the width minus margins and ends in an ellipsis when
                    // it does not fit.
                    DrawTruncatedText(graphics, Belnotro.Properties.Settings.Default.ModelsFont, Brushes.Black, totalTextWidth, vertPosition, item.Title,
                                       String.Empty, "...");
                }
            }
        
            return baseImage;
        }

        /// <summary>
        /// Any exception from loading or showing the image is swallowed, so a failed preview leaves
        /// the tile as it was.
        /// </summary>
        private void Preview() {
            try {
                ThemeViewer.Instance.View(this.item.GetImage(), this.item.Title);
            }
            catch {}
        }

        private void ShowProperties()
        {
            // The using block disposes the dialog after it closes; the tile is passed as the owner
            // of the modal window.
            using (var frmProperties = new SearchItemProperties(item)) {
                frmProperties.ShowDialog(this);
            }
        }

        /// <summary>
        /// Disposes the designer container before the base class releases its own resources.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
