using Belnotro.Search.Model;

namespace Belnotro.Main.View.Flybrary
{
    /// <summary>
    /// Media library entry for an image.
    /// </summary>
    [System.ComponentModel.DesignerCategory( "" )]
    public class ImageItem : LocalMediaItem
    {
        /// <summary>
        /// Static, so the menu can be built without an item; the kind string matches KindName.
        /// </summary>
        public static System.Windows.Forms.ContextMenu GetContextMenu()
        {
            return CreateContextMenu( "Image" );
        }

        public ImageItem( ResultsItem resultsItem )
            : base( resultsItem )
        {
        }

        public override SearchQuery.Type Type
        {
            get
            {
                return SearchQuery.Type.Images;
            }
        }

        protected override string KindName
        {
            get { return "Image"; }
        }

        protected override string KindDescription
        {
            get { return "image"; }
        }

        /// <summary>
        /// Images are the only kind here that turn this on.
        /// </summary>
        protected override bool ShowsDimensions
        {
            get { return true; }
        }
    }
}
