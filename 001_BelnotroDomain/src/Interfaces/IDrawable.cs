using System.Diagnostics.CodeAnalysis;
using System.Drawing;

namespace Belnotro.Domain.Interfaces
{
    /// <summary>
    /// An object of the story map that lays itself out and draws itself. Nodes are placed from a
    /// point, edges from an array of points.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Drawable")]
    public interface IDrawable : IObject2D
    {
        void Draw(Graphics g, object[] flags);

        void Setup(PointF[] p);

        void Setup(PointF p, bool useDefaultSize);

        void Setup(PointF p, bool useDefaultSize, bool centerLeftPageOnPointY);

        void Setup(PointF p, bool useDefaultSize, bool centerLeftPageOnPointY, SizeF size);

        void Offset(PointF point);
    }
}
