/*
 * Groups the state of one dragged image: the image, its point, a hot spot, an INode and two flags.
 */
using Belnotro.Domain.Interfaces;
using Belnotro.Domain.Management;

namespace Belnotro.Main.View.NodeEdgeSetView.Graph
{
    /// <summary>
    /// As a struct, each copy holds its own fields, so changing a copy leaves the original
    /// unchanged.
    /// </summary>
    struct StoryMapDraggedImageParam
    {
        internal System.Drawing.Image draggedImage;
        internal System.Drawing.Point location;
        internal bool drawConnection;
        internal HotSpot hotSpot;
        internal bool isLiveNodeEdgeSet;
        internal INode nodeEdgeSet;
    }
}
