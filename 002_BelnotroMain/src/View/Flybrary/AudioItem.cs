using Belnotro.Search.Model;

namespace Belnotro.Main.View.Flybrary
{
    /// <summary>
    /// Media library entry for an audio file.
    /// </summary>
    [System.ComponentModel.DesignerCategory( "" )]
    public class AudioItem : LocalMediaItem
    {
        /// <summary>
        /// Static, so the menu can be built without an item; the kind string matches KindName.
        /// </summary>
        public static System.Windows.Forms.ContextMenu GetContextMenu()
        {
            return CreateContextMenu( "Audio" );
        }

        public AudioItem( ResultsItem resultsItem )
            : base( resultsItem )
        {
        }

        public override SearchQuery.Type Type
        {
            get
            {
                return SearchQuery.Type.Audio;
            }
        }

        protected override string KindName
        {
            get { return "Audio"; }
        }

        /// <summary>
        /// Description is "audio file", while KindName is just "Audio".
        /// </summary>
        protected override string KindDescription
        {
            get { return "audio file"; }
        }
    }
}
