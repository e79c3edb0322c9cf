using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

using Belnotro.Search.Model;

namespace Belnotro.Main.View.Flybrary
{
    /// <summary>
    /// Media library entry for a file of the user's own (animation, audio or image): add to page,
    /// delete the file, properties. KindName names the kind in the menu and messages.
    /// </summary>
    [System.ComponentModel.DesignerCategory( "" )]
    public abstract class LocalMediaItem : MediaItem
    {
        /// <summary>
        /// The Name strings are the keys that AdjustContextMenu and ProcessMenuClick look up.
        /// </summary>
        protected static ContextMenu CreateContextMenu( string kindName )
        {
            ContextMenu mnu = new ContextMenu();

            MenuItem mnuItem = new MenuItem();
            mnuItem.Name = "addToPageItem";
            mnuItem.Text = "Add to Page";
            mnuItem.Click += new System.EventHandler( MediaItem.MenuItemClicked );
            mnu.MenuItems.Add( mnuItem );

            mnu.MenuItems.Add( new MenuItem( "-" ) );

            mnuItem = new MenuItem();
            mnuItem.Name = "deleteItem";
            mnuItem.Text = "Delete " + kindName;
            mnuItem.Click += new System.EventHandler( MediaItem.MenuItemClicked );
            mnu.MenuItems.Add( mnuItem );

            mnuItem = new MenuItem();
            mnuItem.Name = "propertiesItem";
            mnuItem.Text = "Properties";
            mnuItem.Click += new System.EventHandler( MediaItem.MenuItemClicked );
            mnu.MenuItems.Add( mnuItem );

            return mnu;
        }

        protected LocalMediaItem( ResultsItem resultsItem )
            : base( resultsItem )
        {
        }

        /// <summary>
        /// The kind as the menu and titles name it ("Animation"), and as a question names it
        /// ("animation").
        /// </summary>
        protected abstract string KindName { get; }

        protected abstract string KindDescription { get; }

        /// <summary>
        /// Deletes the local file after the user confirms; the entry leaves the library only when
        /// the file is gone.
        /// </summary>
        public override void Delete()
        {
            DialogResult answer =
               MessageBox.Show( "Delete selected " + KindDescription + "?\n" +
               "The file will be permanently deleted from your system.",
               "Delete " + KindName + " Confirmation",
               MessageBoxButtons.YesNo,
               MessageBoxIcon.Warning,
               MessageBoxDefaultButton.Button2 );

            if ( answer == DialogResult.No || !IsDeletable )
            {
                return;
            }

            try
            {
                File.Delete( item.URL );
            }
            catch
            {
                MessageBox.Show( KindName + " could not be deleted.",
                  KindName + " Deletion Unsuccessful",
                  MessageBoxButtons.OK,
                  MessageBoxIcon.Information );
                return;
            }

            base.Delete();
        }

        public override void AdjustContextMenu( ContextMenu contextMenu )
        {
            contextMenu.MenuItems[ "addToPageItem" ].Enabled = EditManagerBase.Current.IsEditingMeasure;
            contextMenu.MenuItems[ "deleteItem" ].Enabled = IsDeletable;
        }

        protected override void ProcessMenuClick( MenuItem menuItem )
        {
            switch ( menuItem.Name )
            {
            case "addToPageItem":
                AddToPage();
                break;

            case "deleteItem":
                Delete();
                break;

            case "propertiesItem":
                using ( SearchItemProperties dlg = new SearchItemProperties( item ) )
                {
                    dlg.ShowDialog( this );
                }
                break;

            default:
                base.ProcessMenuClick( menuItem );
                break;
            }
        }

        /// <summary>
        /// Whether the tooltip lists the dimensions when they are known (images).
        /// </summary>
        protected virtual bool ShowsDimensions
        {
            get { return false; }
        }

        /// <summary>
        /// Filename, author when known, dimensions when known and shown, then size.
        /// </summary>
        protected override string BuildToolTipText()
        {
            StringBuilder builder = new StringBuilder();

            AddLineOfText( builder, "Filename: " + LimitStringLength( item.FileName, 80 ) );

            if ( item.Author != null && item.Author.Trim() != string.Empty )
            {
                AddLineOfText( builder, "Author: " + LimitStringLength( item.Author, 80 ) );
            }

            if ( ShowsDimensions && item.Width > 0 && item.Height > 0 )
            {
                AddLineOfText( builder, "Dimensions: " + item.Width + " x " + item.Height );
            }

            AddLineOfText( builder, "Size: " + GetFormattedSize( item.FileSize ) );

            return builder.ToString();
        }
    }
}
