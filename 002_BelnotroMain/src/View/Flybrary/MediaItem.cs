using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text;
using System.Windows.Forms;
using System.Net.Mime;
using System.IO;

using Belnotro.Main.Service.Domain;
using static Belnotro.DesignCenter.View.DesignControl;
using Belnotro.Search.Model;
using Belnotro.Services;

namespace Belnotro.Main.View.Flybrary
{
    public class MediaItem : UserControl
    {
        /// <summary>
        /// Any file type without its own subclass falls back to a plain MediaItem.
        /// </summary>
        public static MediaItem CreateItem( ResultsItem resultsItem )
        {
            switch ( resultsItem.Type )
            {
                case ResultsItem.FileType.ANIMATIONS: return new AnimationItem( resultsItem );
                case ResultsItem.FileType.FLASHAUDIO: return new AudioItem( resultsItem );
                case ResultsItem.FileType.COMPONENTS: return new ComponentItem( resultsItem );
                case ResultsItem.FileType.IMAGES: return new ImageItem( resultsItem );
                case ResultsItem.FileType.STORIES: return new StoryItem( resultsItem );
                case ResultsItem.FileType.TEMPLATES: return new TemplateItem( resultsItem );
                case ResultsItem.FileType.THEMES: return new ThemeItem( resultsItem );
                case ResultsItem.FileType.VIDEO: return new VideoItem( resultsItem );
                default: return new MediaItem( resultsItem );
            }
        }

        /// <summary>
        /// Types without a specific menu get an empty ContextMenu rather than null.
        /// </summary>
        public static ContextMenu GetContextMenuForType( SearchQuery.Type itemType )
        {
            switch ( itemType )
            {
                case ( SearchQuery.Type.Animations ): return AnimationItem.GetContextMenu();
                case ( SearchQuery.Type.Audio ): return AudioItem.GetContextMenu();
                case ( SearchQuery.Type.Components ): return ComponentItem.GetContextMenu();
                case ( SearchQuery.Type.Images ): return ImageItem.GetContextMenu();
                case ( SearchQuery.Type.Stories ): return StoryItem.GetContextMenu();
                case ( SearchQuery.Type.Templates ): return TemplateItem.GetContextMenu();
                case ( SearchQuery.Type.Themes ): return ThemeItem.GetContextMenu();
                case ( SearchQuery.Type.Video ): return VideoItem.GetContextMenu();
                default: return new ContextMenu();
            }
        }

        // Allows us to find the correct object for the
        //  selected context menu
        // Done this way to make the individual item check
        //  agnostic - they don't have to know or care that
        //  they are on this particular control 
        // They can just create their Menu and this method
        //  will tease out the object for which the menu was clicked
        // Needed because the Tag for the MenuItem is always
        //  the currently selected MediaItem; not the ContextMenu
        //  child class itself
        private static MediaItem GetSelectedItemFromMenuItem( MenuItem menuItem )
        {
            if ( menuItem == null )
            {
                return null;
            }

            // Get context menu holding this MenuItem
            Menu parentObject = menuItem.Parent;
            MenuItem parentMenu = parentObject as MenuItem;
            
            // If the parent has a parent then this is
            //  a submenu, so continue the loop up
            while ( parentMenu != null )
            {
                parentObject = parentMenu.Parent;
                parentMenu = parentObject as MenuItem;
            }

            // If the top-level parent isn't a ContextMenu
            //  then something is wrong
            if ( parentObject == null )
            {
                return null;
            }

            // Get MediaItem that holds the MenuItem
            return parentObject.Tag as MediaItem;
        }

        // Generic clicked method to be implemented by children
        protected static void MenuItemClicked( object sender, EventArgs e )
        {
            // Get the item 
            MenuItem menuItem = ( sender as MenuItem );
            if ( menuItem == null )
            {
                throw new Exception( "Incorrect object type passed to MenuItemClicked() method." );
            }

            MediaItem selectedItem = MediaItem.GetSelectedItemFromMenuItem( menuItem );
            if ( selectedItem != null )
            {
                // Call the virtual method for processing based on item
                selectedItem.ProcessMenuClick( menuItem );
            }
        }

        private bool itemEnabled = true;

        protected ResultsItem item;

        #region Constructors

        public MediaItem() : base()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            UpdateProStatus();
            SecurityService.VersionStateChanged += new EventHandler( SecurityService_VersionStateChanged );
        }

        public MediaItem( ResultsItem resultsItem ) : base()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            this.item = resultsItem;

            UpdateProStatus();
            SecurityService.VersionStateChanged += new EventHandler( SecurityService_VersionStateChanged );
        }

        #endregion Constructors

        #region Properties

        public ResultsItem ResultsItem
        {
            get
            {
                return this.item;
            }
        }

        public ResultsItem.FileType ItemType
        {
            get
            {
                return this.item.Type;
            }
        }

        public virtual SearchQuery.Type Type
        {
            get
            {
                return SearchQuery.Type.Images;
            }
        }

        public virtual bool IsLocal
        {
            get
            {
                return ( ( this.item != null ) && ( this.item.LocationType == ResultsItem.ResourceLocationType.LOCAL ) );
            }
        }

        /// <summary>
        /// This touches the disk on every read, so the answer follows the file's current existence.
        /// </summary>
        public virtual bool IsDeletable
        {
            get
            {
                return ( IsLocal && ( this.item != null ) && File.Exists( this.item.URL ) );
            }
        }

        public event EventHandler SelectedChanged;
        public bool Selected
        {
            get
            {
                return selectedStatus;
            }

            // SelectedChanged fires only on a real change, so setting the same value again neither
            // swaps the image nor notifies listeners.
            set
            {
                if ( selectedStatus != value )
                {
                    // Kind of hacky - allows us to only change the selection
                    //  status internally, but still supports a public setter...
                    selectedStatus = value;
                    if ( selectedStatus )
                    {
                        this.BackgroundImage = selectedImage;
                    }
                    else
                    {
                        this.BackgroundImage = unselectedImage;
                    }

                    // Notify listeners of change
                    OnSelectedChanged();
                }
            }
        }

        protected bool selectedStatus;
        protected Image unselectedImage;
        protected Image selectedImage;

        /// <summary>
        /// The text is built once and cached. If BuildToolTipText returns null, it is rebuilt on
        /// every read. Later changes to the item are not reflected until toolTipText is cleared.
        /// </summary>
        public string ToolTipText
        {
            get
            {
                // Only build the string once - otherwise the rebuilding
                //  the strings when the tooltips are required can 
                //  significantly lag the UI
                if ( toolTipText == null )
                {
                    toolTipText = this.BuildToolTipText();
                }

                return toolTipText;
            }
        }

        protected string toolTipText;

        #endregion Properties

        /// <summary>
        /// Local items are offered as a standard file drop with one path. Online items use the
        /// custom "WebFileDrop" format holding [FileName, URL], plus the ResultsItem itself stored
        /// under its own type name.
        /// </summary>
        public virtual object GetDragDropData()
        {
            // Local items can be shared as files
            DataObject dataObject = new DataObject();
            if ( this.IsLocal )
            {
                string[] filesDragged = { item.URL };
                dataObject = new DataObject( DataFormats.FileDrop, filesDragged );
            }
            // Online items are not local files - set the filename and URL
            //  so that the rest of the system knows that we are trying to
            //  add an online item
            else
            {
                string[] returnList = { item.FileName, item.URL };
                dataObject = new DataObject( "WebFileDrop", returnList );
                dataObject.SetData( item );
            }

            return dataObject;
        }

        public virtual void AdjustContextMenu( ContextMenu contextMenu )
        {
            // Empty by default
            //  Child classes can override to modify context menu
        }

        // Called if the item is double clicked
        // Child classes can override the behavior
        public virtual void DoubleClickAction()
        {
            AddToPage();
        }

        public event EventHandler Deleted;

        public virtual void Delete()
        {
            // Child classes will do something
            OnDeleted();
        }

        public bool ItemEnabled
        {
            get
            {
                return itemEnabled;
            }

            // The context menu is swapped through backupContextMenu. While the tile is disabled,
            // the ContextMenu setter stores assignments in the backup instead, and re-enabling
            // puts the backup back as the active menu.
            set
            {
                if ( itemEnabled == value )
                {
                    return;
                }
                itemEnabled = value;

                // Keep a backup of the context menu while the item is disabled
                if ( itemEnabled == true )
                {
                    this.ContextMenu = backupContextMenu;
                }
                else
                {
                    backupContextMenu = base.ContextMenu;
                    base.ContextMenu = null;
                }

                // If we already built the visuals then we
                //  need to update the display
                if ( selectedImage != null )
                {
                    AssembleVisuals();
                }
            }
        }
        /// <summary>
        /// While the tile is disabled, a menu assigned here is held back and only applied once
        /// ItemEnabled becomes true again.
        /// </summary>
        public override ContextMenu ContextMenu
        {
            get
            {
                return base.ContextMenu;
            }

            set
            {
                if ( itemEnabled == true )
                {
                    base.ContextMenu = value;
                }
                else
                {
                    backupContextMenu = value;
                }
            }
        }

        private ContextMenu backupContextMenu = null;
      
        /// <summary>
        /// This is a virtual call made from both constructors. Overrides therefore run before a
        /// derived constructor's body, and for the parameterless constructor they run with item
        /// still null.
        /// </summary>
        protected virtual void UpdateProStatus()
        {
            ItemEnabled = true;

            AssembleVisuals();

            if ( selectedStatus )
            {
                this.BackgroundImage = selectedImage;
            }
            else
            {
                this.BackgroundImage = unselectedImage;
            }
        }

        /// <summary>
        /// Pasting goes through the same data object as a drag, so overriding GetDragDropData
        /// changes both insertion paths.
        /// </summary>
        protected virtual void AddToPage()
        {
            // Add the GetDragDropData, because it allows us to override
            //  without having to build a non-static version of the add to 
            //  page method
            Manager.Paste( (IDataObject)GetDragDropData() );
        }

        protected void OnDeleted()
        {
            if ( Deleted != null )
            {
                Deleted( this, EventArgs.Empty );
            }
        }

        protected void OnSelectedChanged()
        {
            // Let listeners know that the status changed
            if ( SelectedChanged != null )
            {
                SelectedChanged( this, EventArgs.Empty );
            }
        }

        // Generic clicked method to be implemented by children
        protected virtual void ProcessMenuClick( MenuItem menuItem )
        {
            // This should be overridden in child classes
            throw new Exception( "Unrecognized menu item name passed to ProcessMenuClick() method." );
        }

        /// <summary>
        /// A disabled tile never becomes Selected on a click. The mouse event is still passed on to
        /// the base class.
        /// </summary>
        protected override void OnMouseDown( MouseEventArgs e )
        {
            if ( itemEnabled == true )
            {
                this.Selected = true;
            }
            // If this item is disabled then don't allow
            //  it to get selected
            // This should prevent clicking and dragging

            base.OnMouseDown( e );
        }

        protected virtual string BuildToolTipText()
        {
            return string.Empty;
        }

        /// <summary>
        /// Units are powers of 1024 and integer division rounds down. The comparisons are strict,
        /// so exactly 1024 shows as "1024 bytes" and 1536 shows as "1 KB". Values up to 1 GB + 1
        /// stay in MB.
        /// </summary>
        protected static string GetFormattedSize( long size )
        {
            string returnValue;
            if ( size > 1024 * 1024 * 1024 )
            {
                returnValue = string.Format( "{0} GB", size / ( 1024 * 1024 * 1024 ) );
            }
            else if ( size > 1024 * 1024 )
            {
                returnValue = string.Format( "{0} MB", size / ( 1024 * 1024 ) );
            }
            else if ( size > 1024 )
            {
                returnValue = string.Format( "{0} KB", size / 1024 );
            }
            else
            {
                returnValue = string.Format( "{0} bytes", size );
            }

            return returnValue;
        }

        protected static void AddLineOfText( StringBuilder sb, string appendString )
        {
            if ( sb.Length > 0 )
            {
                sb.AppendLine();
            }

            sb.Append( appendString );
        }

        /// <summary>
        /// Words of maxLength or more are split into chunks of maxLength, each followed by a
        /// newline. For example, "abcdefgh" with maxLength 3 gives "abc", "def", "gh". Shorter
        /// words are packed while the line stays under maxLength. Later lines are indented with
        /// numberPrependSpaces spaces.
        /// </summary>
        protected static string WrapString( string origString,
                                            int maxLength,
                                            int numberPrependSpaces )
        {
            if ( ( origString == null ) ||
                 ( origString.Length == 0 ) )
            {
                return string.Empty;
            }

            // Build the prepend string
            string prependString = string.Empty;
            if ( numberPrependSpaces > 0 )
            {
                prependString = new string( ' ', numberPrependSpaces );
            }

            StringBuilder parsedString = new StringBuilder();
            // Consecutive spaces produce empty chunks. Those are carried through as extra spaces
            // rather than dropped.
            string[] stringChunks = origString.Split( new char[] {' '} );

            int crntLineLength = 0;
            int cutCharIndex = 0;
            int cutLength = 1;
            int wordIndex = 0;
            while ( wordIndex < stringChunks.Length )
            {
                // Reset for each word
                string crntWord = stringChunks[ wordIndex ];
                crntLineLength = 0;

                // See if we need to cut this word
                int wordLength = crntWord.Length;
                if ( wordLength >= maxLength )
                {
                    // If so, iterate through and cut it into max size pieces
                    //  start on new lines as necessary
                    for ( cutCharIndex = 0; cutCharIndex < wordLength && cutLength != 0; cutCharIndex += cutLength )
                    {
                        cutLength = Math.Min( wordLength - cutCharIndex, maxLength );
                        parsedString.Append(  crntWord.Substring( cutCharIndex, cutLength ) );
                        parsedString.Append( Environment.NewLine );
                    }

                    // Continue on to the next word
                    wordIndex++;
                }
                else
                {
                    // Add as many words as fit to the current line
                    while ( ( ( crntLineLength + wordLength ) < maxLength ) && ( wordIndex < stringChunks.Length ) )
                    {
                        // Just in case we ended up with extra spaces in the string...
                        parsedString.Append( crntWord );
                        crntLineLength += wordLength;

                        // Add the spaces back in between
                        wordIndex++;
                        if ( wordIndex < stringChunks.Length )
                        {
                            parsedString.Append( " " );
                            crntLineLength++;
                            crntWord = stringChunks[ wordIndex ];
                            wordLength = crntWord.Length;
                        }
                    }
                }

                // If we have another chunk to add, we need to prepend the correct number of spaces
                //  to the next line...
                if ( wordIndex < ( stringChunks.Length - 1 ) )
                {
                    parsedString.Append( Environment.NewLine + prependString );
                }
            }

            return parsedString.ToString();
        }

        /// <summary>
        /// The result is never longer than maxLength, with the ellipsis counted: "Sunflower" with
        /// maxLength 6 gives "Sun...". A maxLength below 5 disables truncation entirely.
        /// </summary>
        protected static string LimitStringLength( string origString,
                                                  int maxLength )
        {
            if ( ( origString == null ) || ( origString.Length == 0 ) )
            {
                return string.Empty;
            }

            // Check if the string is already under the limit - if so, 
            //  just return it
            if ( ( origString.Length <= maxLength ) || ( maxLength < 5 ) )
            {
                return origString;
            }

            // If the string needs to be cut, just return a truncated version
            return origString.Substring( 0, maxLength - 3 ) + "...";
        }

        /// <summary>
        /// This shortens textToTruncate one character at a time until the whole string fits
        /// maxWidth. After the first cut, substitutionText is inserted before textToAppend. The
        /// result is centered on the tile's width, not on maxWidth, and the return value tells
        /// whether anything was cut.
        /// </summary>
        protected bool DrawTruncatedText( Graphics g,
                                          Font font,
                                          Brush brush,
                                          float maxWidth,
                                          float positionY,
                                          string textToTruncate,
                                          string textToAppend,
                                          string substitutionText )
        {
            if ( textToTruncate == null ) { textToTruncate = string.Empty; }
            if ( textToAppend == null ) { textToAppend = string.Empty; }
            if ( substitutionText == null ) { substitutionText = string.Empty; }

            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            string drawString = string.Empty;
            SizeF textSize = new SizeF(0, 0);
            bool truncationOccured = false;
            bool workFinished = false;

            while (workFinished == false)
            {
                if (truncationOccured)
                {
                    drawString = textToTruncate + substitutionText + textToAppend;
                }
                else
                {
                    drawString = textToTruncate + textToAppend;
                }

                textSize = g.MeasureString(drawString, font);

                if (textSize.Width <= maxWidth)
                {
                    workFinished = true;
                }
                else
                { // Drop the off the last letter
                    // Each pass measures the string again with GDI+, so long names cost one
                    // MeasureString call per removed character.
                    textToTruncate = textToTruncate.Substring(0, textToTruncate.Length - 1);
                    truncationOccured = true;
                }
            }

            float xPosition;

            xPosition = (this.Width - textSize.Width) / 2;

            g.DrawString(drawString,
                         font,
                         brush,
                         xPosition,
                         positionY);

            return truncationOccured;
        }

        /// <summary>
        /// Only the text after the last dot counts. extensionLength includes the dot, so 1 to 5
        /// extension characters are stripped: "photo.jpeg" gives "photo". "notes." and names
        /// without a dot come back unchanged, as does a tail containing a quote.
        /// </summary>
        protected static string RemoveFileExtension( string origString )
        {
            if ( ( origString == null ) || ( origString.Length == 0 ) )
            {
                return string.Empty;
            }

            int extensionStart = origString.LastIndexOf( '.' );
            if ( extensionStart < 0 )
            {
                return origString;
            }

            int extensionLength = origString.Length - extensionStart;
            if ( ( extensionLength <= 1 ) ||
                 ( extensionLength > 6 ) )
            {
                return origString;
            }

            string possibleExtension = origString.Substring( extensionStart + 1 );
            if ( ( possibleExtension.Contains( "\"" ) ) || 
                 ( possibleExtension.Contains( "'" ) ) )
            {
                return origString;
            }

            return origString.Substring( 0, extensionStart );
        }

        protected virtual Image BuildVisual()
        {
            // Every figure below is relative to the tile size that AssembleVisuals set. With an 80
            // x 100 tile, the preview area is 66 x 55 (maxAspectRatio about 0.83). The file name
            // is drawn at y = 5 + 55 + 1 = 61 and the size line at y = 74.
            Image tempCanvas = this.TransparentCanvas;

            // Calculate how big we have to show our image..
            //  this is tough, because the images have inherently
            //  varying aspect ratios. We want them to look
            //  reasonable in the tiles, but we also don't
            //  want to have too much empty space
            int maxWidth  = this.Width  - 14; // Image Margins on both sides
            int maxHeight = this.Height - 45; // Caption Height

            float maxAspectRatio = ( (float) maxHeight ) / ( (float) maxWidth );

            Image curImage = this.ItemIcon;

            int curWidth  = curImage.Width;
            int curHeight = curImage.Height;
            int curX = 0;
            int curY = 0;
            float curAspectRatio = ( (float) curHeight ) / ( (float) curWidth );

            // Scale the image width and height so
            //  that we never exceed the bounds
            if ( curAspectRatio > maxAspectRatio )
            {
                // If our height is greater than the max height, we've got to
                //  rescale to fit it in smaller?
                if ( curHeight > maxHeight )
                {
                    curHeight = maxHeight;
                    curWidth = (int)( curHeight / curAspectRatio );
                }
            }
            else if ( curWidth > maxWidth )
            {
                curWidth = maxWidth;
                curHeight = (int)( curWidth * curAspectRatio );
            }
            // Otherwise, we just trim to the desired sizes

            // Center the image
            curX = ( maxWidth - curWidth ) / 2;
            curY = ( maxHeight - curHeight ) / 2;

            // Draw the image...
            using ( Image image = new Bitmap( maxWidth, maxHeight ) )
            {
                using ( Graphics bg_image = Graphics.FromImage( image ) )
                {
                    // White background color, gray border line
                    using ( Pen borderPen = new Pen( Color.FromArgb( 255, 152, 150, 144 ) ) )
                    {
                        // The area outside the scaled picture stays transparent, so the frame
                        // shows through. Only the picture's own rectangle gets a white fill and a
                        // one-pixel border.
                        bg_image.Clear( Color.Transparent );
                        // X, Y start points....
                        bg_image.FillRectangle( Brushes.White,
                                                    curX,
                                                    curY,
                                                    curWidth,
                                                    curHeight );
                        bg_image.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                        bg_image.DrawImage( curImage,
                                            curX,
                                            curY,
                                            curWidth,
                                            curHeight );
                        bg_image.DrawRectangle( borderPen,
                                                curX,
                                                curY,
                                                curWidth-1,
                                                curHeight-1 );
                    }
                }

                // Draw overlays on top of background...
                using ( Graphics bg = Graphics.FromImage( tempCanvas ) )
                {
                    int yPosition = 5;
                    int xPosition = 7;
                    bg.DrawImageUnscaled( image, xPosition, yPosition );
                    yPosition += image.Height;

                    // Dynamically figure out how much space we have in our control
                    //  to draw our text - if there isn't enough space we need to truncate
                    //  it
                    string filename = RemoveFileExtension( item.FileName );
                    
                    float maxStringWidth = this.Width - 12;

                    yPosition++;
                    DrawTruncatedText( bg, 
                                       Belnotro.Properties.Settings.Default.ModelsFont,
                                       Brushes.Black, 
                                       maxStringWidth, 
                                       yPosition, 
                                       filename, 
                                       string.Empty, 
                                       "...");

                    yPosition += 13;
                    DrawTruncatedText( bg,
                                       Belnotro.Properties.Settings.Default.ModelsFont,
                                       Brushes.Gray,
                                       maxStringWidth,
                                       yPosition,
                                       GetFormattedSize( item.FileSize),
                                       string.Empty,
                                       "...");

                    // Overlays are placed from the right edge leftward. xPosition moves past each
                    // overlay, so any further marker is drawn to the left of the web marker.
                    xPosition = this.Width - 4;
                    yPosition = 2;

                    // Add in an identifier for the items that are not local
                    if ( !IsLocal )
                    {
                        Image webImage = global::Belnotro.Properties.Resources.flybrary_webresultOverlay;
                        xPosition -= webImage.Width;
                        bg.DrawImageUnscaled( webImage, xPosition, yPosition );
                        xPosition -= 4; // A little cushion between the pindown and result graphic
                    }
                }
            }

            return tempCanvas;
        }

        /// <summary>
        /// The fallback is a shared resource image. It is used when there is no item or no
        /// thumbnail, so BuildVisual always has an icon to scale.
        /// </summary>
        protected virtual Image ItemIcon
        {
            get
            {
                Image icon;
                if ( this.item != null )
                {
                    icon = this.item.GetThumbnailImage();
                    if ( icon == null )
                    {
                        icon = global::Belnotro.Properties.Resources.flybrary_noTheme; // Default to a gray box
                    }
                }
                else
                {
                    icon = global::Belnotro.Properties.Resources.flybrary_noTheme; // Default to a gray box
                }

                return icon;
            }
        }

        /// <summary>
        /// This returns a new bitmap on every read, and the caller owns it and must dispose it.
        /// </summary>
        protected Image TransparentCanvas
        {
            get
            {

                Image tempCanvas = new Bitmap( this.Width, this.Height );
                using ( Graphics bg = Graphics.FromImage( tempCanvas ) )
                {
                    // Clear the item and draw it again
                    bg.Clear( Color.Transparent );
                }

                return tempCanvas;
            }
        }

        protected virtual void AssembleVisuals()
        {
            this.BackgroundImageLayout = ImageLayout.None;

            // Building the visuals is so dependent on the sizes of the images
            //  that we handle the set speerately for each sub class
            selectedImage = Belnotro.Properties.Resources.flybrary_contentFrame_selected;
            unselectedImage = Belnotro.Properties.Resources.flybrary_contentFrame_unselected;

            // Coming from the backgrounds now..
            this.Width = selectedImage.Width;
            this.Height = selectedImage.Height;

            // With no item, only the plain frame bitmaps are kept and the tile's size still
            // follows the frame. BuildVisual is never reached, and it dereferences item.
            if ( item == null )
            {
                return;
            }

            // The same composed preview and caption go onto both frame copies. Switching Selected
            // then only swaps BackgroundImage and never redraws.
            using ( Image selectedCanvas = new Bitmap( selectedImage ) )
            {
                using ( Image unselectedCanvas = new Bitmap( unselectedImage ) )
                {
                    using ( Image tempCanvas = this.BuildVisual() )
                    {
                        using ( Graphics bg = Graphics.FromImage( selectedCanvas ) )
                        {
                            bg.DrawImageUnscaled( tempCanvas, 0, 0 );
                        }

                        using ( Graphics bg = Graphics.FromImage( unselectedCanvas ) )
                        {
                            bg.DrawImageUnscaled( tempCanvas, 0, 0 );
                        }
                    }

                    // We don't want to cover the active images in white
                    if ( this.ItemEnabled )
                    {
                        // These are copies, so selectedImage and unselectedImage outlive the using
                        // blocks that dispose selectedCanvas and unselectedCanvas.
                        selectedImage = new Bitmap( selectedCanvas );
                        unselectedImage = new Bitmap( unselectedCanvas );
                    }
                    else
                    {
                        // A disabled tile gets washed-out frames: each color channel is scaled by
                        // 0.4 and then 0.45 is added, so a mid-gray channel of 0.5 becomes 0.5 *
                        // 0.4 + 0.45 = 0.65. Alpha is left unchanged, so transparent areas stay
                        // transparent.
                        selectedImage = AdjustImage( selectedCanvas, 1.45f, .4f, 1.0f );
                        unselectedImage = AdjustImage( unselectedCanvas, 1.45f, .4f, 1.0f );
                    }
                }
            }
        }

        protected virtual bool IsProFeature
        {
            get
            {
                return false;
            }
        }

        private Image AdjustImage( Image sourceImage, float brightness, float contrast, float gamma )
        {
            ImageAttributes adjustedAttributes = this.GetAdjustmentAttributes( brightness, contrast, gamma );

            Image newImage = new Bitmap( sourceImage );
            using ( Graphics bg = Graphics.FromImage( newImage ) )
            {
                bg.DrawImage( sourceImage,
                                    new Rectangle( 0, 0, newImage.Width, newImage.Height ), //Set the size of the drawn image. It should be the size of the source image.
                                    0,  // x-coordinate of the portion of the source image to draw. 
                                    0,  // y-coordinate of the portion of the source image to draw. 
                                    sourceImage.Width,  // width of the portion of the source image to draw. 
                                    sourceImage.Height, // height of the portion of the source image to draw. 
                                    GraphicsUnit.Pixel, adjustedAttributes);
            }

            return newImage;
        }

        /// <summary>
        /// These are GDI+ row vectors: the first four rows scale the R, G, B and A channels, and
        /// the last row adds brightness - 1 to each color channel. Values above 1 brighten and
        /// values below 1 darken, on the 0 to 1 channel scale.
        /// </summary>
        private ImageAttributes GetAdjustmentAttributes( float brightness, float contrast, float gamma )
        {
            // Calculate & draw adjusted image
            float[][] colorMatrixElements = {
                                            new float[] {contrast , 0,        0,        0, 0},        // red contribution
                                            new float[] {0,        contrast , 0,        0, 0},        // green contribution
                                            new float[] {0,        0,        contrast , 0, 0},        // blue contribution
                                            new float[] {0,        0,        0,        1, 0},        // alpha contribution
                                            new float[] {brightness-1f, brightness-1f, brightness-1f, 0, 1}}; // red, green, blue and alpha translations           

            //Set brightness & contrast
          ImageAttributes adjustedAttributes = new ImageAttributes();
            adjustedAttributes.ClearColorMatrix();
            adjustedAttributes.SetColorMatrix( new ColorMatrix( colorMatrixElements ), ColorMatrixFlag.Default, ColorAdjustType.Bitmap );
            adjustedAttributes.SetGamma( gamma, ColorAdjustType.Bitmap );

            return adjustedAttributes;
        }

        /// <summary>
        /// This rebuilds the visuals and resets ItemEnabled to true whenever the version state
        /// changes. The handler runs on whatever thread raises the event.
        /// </summary>
        void SecurityService_VersionStateChanged( object sender, EventArgs e )
        {
            this.UpdateProStatus();
        }

        /// <summary>
        /// The static VersionStateChanged event holds a reference to this tile until it is removed
        /// here.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if ( disposing )
            {
                SecurityService.VersionStateChanged  -= new EventHandler(SecurityService_VersionStateChanged);
            }
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // MediaItem
            // 
            this.BackColor = System.Drawing.Color.Transparent;
            this.DoubleBuffered = true;
            this.Margin = new System.Windows.Forms.Padding( 0 );
            this.Name = "MediaItem";
            this.Size = new System.Drawing.Size( 80, 100 );
            this.ResumeLayout( false );

        }

        // Instance variables
        private System.ComponentModel.IContainer components;
    }
}
