using System.Drawing;
using Belnotro.Domain.Management;

namespace Belnotro.Domain.Interfaces
{
    /// <summary>
    /// An object placed on the story map: its bounds and what a point over it hits.
    /// </summary>
    public interface IObject2D
    {
        RectangleF BoundingRectangle { get; }

        /// <summary>
        /// A new Region on every call; the caller disposes it.
        /// </summary>
        Region BoundingRegion { get; }

        bool IsVisible(PointF p);

        NodeSelectionType GetSelectionType(PointF p);
    }
}
