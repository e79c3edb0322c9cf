using Belnotro.Search.Model;

namespace Belnotro.Main.View.Flybrary
{
    /// <summary>
    /// Media library entry for an animation.
    /// </summary>
    [System.ComponentModel.DesignerCategory( "" )]
    public class AnimationItem : LocalMediaItem
    {
        /// <summary>
        /// Static, so the menu can be built without an item; the kind string matches KindName.
        /// </summary>
        public static System.Windows.Forms.ContextMenu GetContextMenu()
        {
            return CreateContextMenu( "Animation" );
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

        protected override string KindName
        {
            get { return "Animation"; }
        }

        /// <summary>
        /// Lower-case form of the kind, distinct from the capitalised KindName.
        /// </summary>
        protected override string KindDescription
        {
            get { return "animation"; }
        }
    }
}
