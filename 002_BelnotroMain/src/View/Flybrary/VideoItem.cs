/*
 * Represents a video in the media library, supplying its type, a context menu, tooltip text and
 * the preview, add, delete and properties actions. GetContextMenu builds a menu whose item Names
 * act as keys. AdjustContextMenu enables items by those keys, and ProcessMenuClick dispatches on
 * the same Names, so all three must stay in step. Double-clicking and the preview item both open
 * the video through the shared VideoPlayer instance. Deletion asks for confirmation, removes the
 * file at item.URL when the item is deletable, and only then calls the base class.
 */
using System;
using System.IO;
using System.Text;
using System.ComponentModel;
using System.Windows.Forms;

using Belnotro.Main.View.ProjectView;
using Belnotro.Search.Model;
using Belnotro.UIComponents.Dialogs;

namespace Belnotro.Main.View.Flybrary
{
    /// <summary>
    /// Media library entry for a video.
    /// </summary>
    [System.ComponentModel.DesignerCategory( "" )]
    public class VideoItem: MediaItem
    {
        /// <summary>
        /// Builds a fresh menu on each call. All four actions share the static
        /// MediaItem.MenuItemClicked handler, so the Name given to each item is the only thing
        /// ProcessMenuClick can use to tell them apart.
        /// </summary>
        public static ContextMenu GetContextMenu()
        {
            ContextMenu mnu = new ContextMenu();

            MenuItem mnuItem = null;
            mnuItem = new MenuItem();
            mnuItem.Name = "previewVideoItem";
            mnuItem.Text = "Preview Video";
            mnuItem.Click += new System.EventHandler( MediaItem.MenuItemClicked );
            mnu.MenuItems.Add( mnuItem );

            mnuItem = new MenuItem();
            mnuItem.Name = "addToPageItem";
            mnuItem.Text = "Add to Page";
            mnuItem.Click += new System.EventHandler( MediaItem.MenuItemClicked );
            mnu.MenuItems.Add( mnuItem );

            // A lone hyphen makes a separator line; it gets no Name and no Click handler, so it
            // never reaches ProcessMenuClick.
            mnu.MenuItems.Add( new MenuItem( "-" ) );

            mnuItem = new MenuItem();
            mnuItem.Name = "deleteVideoItem";
            mnuItem.Text = "Delete Video";
            mnuItem.Click += new System.EventHandler( MediaItem.MenuItemClicked );
            mnu.MenuItems.Add( mnuItem );

            mnuItem = new MenuItem();
            mnuItem.Name = "propertiesItem";
            mnuItem.Text = "Properties";
            mnuItem.Click += new System.EventHandler( MediaItem.MenuItemClicked );
            mnu.MenuItems.Add( mnuItem );

            return mnu;
        }



        public VideoItem()
            : base()
        {
            // Only this constructor creates the components container; the ResultsItem overload
            // leaves it null, and Dispose checks for that.
            InitializeComponent();
        }

        public VideoItem( ResultsItem resultsItem )
            : base( resultsItem )
        {
        }



        // The VideoItem is of type Video.
        public override SearchQuery.Type Type
        {
            get
            {
                return SearchQuery.Type.Video;
            }
        }



        public override void DoubleClickAction()
        {
            Preview();
        }



        public override void Delete()
        {
            // The finally block puts the default cursor back on every exit, including the early
            // returns for a No answer or a failed delete.
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // Ask the user if they really want to do this.
                DialogResult answer =
                   MessageBox.Show( "Delete selected video?\n" +
                   "The video file will be permanently deleted from your system.",
                   "Delete Video Confirmation",
                   MessageBoxButtons.YesNo,
                   MessageBoxIcon.Warning,
                   MessageBoxDefaultButton.Button2 );

                // Don't delete if 'no' was clicked.
                if ( answer == DialogResult.No )
                {
                    // Button2 is the default button, so pressing Enter answers No and returns here
                    // without calling base.Delete.
                    return;
                }

                // Delete that into file if is designated as deletable.
                // The user should already be warned about this at first
                // in the code above.
                if ( IsDeletable )
                {
                    try
                    {
                        // Exceptions from File.Delete, such as a file in use or denied access, are
                        // caught below.
                        File.Delete( item.URL );
                    }
                    catch
                    {
                        MessageBox.Show( "Video could not be deleted.",
                          "Video Deletion Unsuccessful",
                          MessageBoxButtons.OK,
                          MessageBoxIcon.Information,
                          MessageBoxDefaultButton.Button1 );
                        // Returning here skips base.Delete, so the base class runs only when the
                        // file removal succeeded or was not attempted because the item is not
                        // deletable.
                        return;
                    }
                }

                // Tell the user that the video was successfully deleted.
                MessageBox.Show( "Video successfully deleted.",
                  "Video Deletion Confirmation",
                  MessageBoxButtons.OK,
                  MessageBoxIcon.Information,
                  MessageBoxDefaultButton.Button1 );
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

            // Runs after the finally block has restored the cursor, and only when neither earlier
            // return was taken.
            base.Delete();
        }

        /// <summary>
        /// The string indexer finds items by the Names set in GetContextMenu, so the menu passed in
        /// must be one built there. Add to Page is enabled only while a measure is being edited.
        /// </summary>
        public override void AdjustContextMenu( ContextMenu contextMenu )
        {
            // Update the "Add to Page" enabled flag.
            contextMenu.MenuItems[ "addToPageItem" ].Enabled = EditManagerBase.Current.IsEditingMeasure;

            // Update the Delete Video enabled flag.
            contextMenu.MenuItems[ "deleteVideoItem" ].Enabled = IsDeletable;
        }

        /// <summary>
        /// Fire the appropriate action based on the MenuItem that was selected.
        /// </summary>
        /// <param name="menuItem">MenuItem that was fired.</param>
        protected override void ProcessMenuClick( MenuItem menuItem )
        {
            // Cases match the Names given in GetContextMenu; any other Name is passed on to
            // base.ProcessMenuClick.
            switch ( menuItem.Name )
            {
            case "previewVideoItem":
                Preview();
                break;

            case "addToPageItem":
                AddToPage();
                break;

            case "deleteVideoItem":
                Delete();
                break;

            case "propertiesItem":
                ShowProperties();
                break;

            default:
                base.ProcessMenuClick( menuItem );
                break;
            }
        }

        /// <summary>
        /// This is a support method for MediaItem.InitToolTip.
        /// Builds the tooltip text for this object.
        /// </summary>
        /// <returns></returns>
        protected override string BuildToolTipText()
        {
            StringBuilder builder = new StringBuilder();

            AddLineOfText( builder, "Filename: " + LimitStringLength( item.FileName, 80 ) );

            // An author that is null, empty or whitespace only, such as "  ", which trims to an
            // empty string, leaves out the Author line. The Filename and Size lines are always
            // added.
            if ( item.Author != null && item.Author.Trim() != string.Empty )
            {
                AddLineOfText( builder, "Author: " + LimitStringLength( item.Author, 80 ) );
            }

            AddLineOfText( builder, "Size: " + GetFormattedSize( item.FileSize ) );

            return builder.ToString();
        }

        #region Menu Actions

        /// <summary>
        /// Preview the video in the video player.
        /// </summary>
        private void Preview()
        {
            // This is the same action a double-click triggers; item.URL is passed as the location
            // to play and FileName goes alongside it.
            VideoPlayer.Instance.Play( item.URL, item.FileName );
        }

        private void ShowProperties()
        {
            // The using block disposes the dialog once ShowDialog returns. label1 is relabeled
            // before the dialog opens so it reads "Filename:" for video entries.
            using ( SearchItemProperties dlg = new SearchItemProperties( item ) )
            {
                dlg.label1.Text = "Filename:";
                dlg.ShowDialog( this );
            }
        }
        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose( bool disposing )
        {
            if ( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
