using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

using Belnotro.Search.Model;

namespace Belnotro.Main.View.Flybrary
{
    /// <summary>
    /// Media library entry for an animation.
    /// </summary>
    [System.ComponentModel.DesignerCategory( "" )]
    public class AnimationItem : MediaItem
    {
        /// <summary>
        /// The Name strings are the keys that AdjustContextMenu and ProcessMenuClick look up.
        /// </summary>
        public static ContextMenu GetContextMenu()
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
            mnuItem.Text = "Delete Animation";
            mnuItem.Click += new System.EventHandler( MediaItem.MenuItemClicked );
            mnu.MenuItems.Add( mnuItem );

            mnuItem = new MenuItem();
            mnuItem.Name = "propertiesItem";
            mnuItem.Text = "Properties";
            mnuItem.Click += new System.EventHandler( MediaItem.MenuItemClicked );
            mnu.MenuItems.Add( mnuItem );

            return mnu;
        }

        public AnimationItem( ResultsItem resultsItem )
            : base( resultsItem )
        {
        }

        public override SearchQuery.Type Type
        {
            get
            {
                return SearchQuery.Type.Animations;
            }
        }

        /// <summary>
        /// Deletes the local file after the user confirms; the entry leaves the library only when
        /// the file is gone.
        /// </summary>
        public override void Delete()
        {
            DialogResult answer =
               MessageBox.Show( "Delete selected animation?\n" +
               "The file will be permanently deleted from your system.",
               "Delete Animation Confirmation",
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
                MessageBox.Show( "Animation could not be deleted.",
                  "Animation Deletion Unsuccessful",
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
        /// Filename, author when known, then size.
        /// </summary>
        protected override string BuildToolTipText()
        {
            StringBuilder builder = new StringBuilder();

            AddLineOfText( builder, "Filename: " + LimitStringLength( item.FileName, 80 ) );

            if ( item.Author != null && item.Author.Trim() != string.Empty )
            {
                AddLineOfText( builder, "Author: " + LimitStringLength( item.Author, 80 ) );
            }

            AddLineOfText( builder, "Size: " + GetFormattedSize( item.FileSize ) );

            return builder.ToString();
        }
    }
}
