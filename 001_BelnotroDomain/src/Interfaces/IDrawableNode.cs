using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using Belnotro.Domain.Management;

namespace Belnotro.Domain.Interfaces
{
    /// <summary>
    /// A drawable node
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Drawable")]
    public interface IDrawableNode : IDrawable
    {
        //--------------------------------------------------------------
        #region Properties

        /// <summary>
        /// Gets or sets the col.
        /// </summary>
        /// <value>The col.</value>
        float GridX
        {
            // Column of the node in the layout grid, kept as a float so fractional positions are
            // possible.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the row.
        /// </summary>
        /// <value>The row.</value>
        float GridY
        {
            // Row of the node in the layout grid, also a float.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the size.
        /// </summary>
        /// <value>The size.</value>
        SizeF GridSize
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the grid offset.
        /// </summary>
        /// <value>The grid offset.</value>
        float GridOffset
        {
            // Spacing added around the grid position when the node is placed.
            get;
            set;
        }

        /// <summary>
        /// gets or sets a value indicating the location of the mouse in the drawing area of the model
        /// </summary>
        HotSpot HotSpot
        {
            // Which hot spot the mouse is over; HotSpot.None means none of them.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is drag drop over.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance is drag drop over; otherwise, <c>false</c>.
        /// </value>
        bool IsBeginDraggedOver
        {
            // True while another item is dragged over this node, so it can be drawn as a drop
            // target.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is being dragged.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance is dragging; otherwise, <c>false</c>.
        /// </value>
        bool IsDragging
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the outer fill color
        /// </summary>
        Color OuterFillColor
        {
            get;
        }

        /// <summary>
        /// Gets the page rectangle.
        /// </summary>
        /// <value>The page rectangle.</value>
        RectangleF PageRectangle
        {
            // Bounds of the page in float units, while PageCenter gives an integer Point.
            get;
        }

        /// <summary>
        /// Gets the point at the center of the page
        /// </summary>
        Point PageCenter
        {
            get;
        }

        #endregion Properties

        //--------------------------------------------------------------

        #region Draw Methods

        void DrawSelectedBorder(Graphics graphics);

        /// <summary>
        /// Force a full redraw.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "Re")]
        void ReDraw();

        /// <summary>
        /// Updates the drawing text.
        /// </summary>
        void UpdateDrawingText();

        /// <summary>
        /// Gets or sets the view.
        /// </summary>
        /// <value>The view.</value>
        Image View
        {
            // Cached image of the node; ReDraw forces it to be rebuilt.
            get;
            set;
        }

        #endregion Draw Methods
    }
}
