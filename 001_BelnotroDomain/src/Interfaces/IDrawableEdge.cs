using System.Diagnostics.CodeAnalysis;

namespace Belnotro.Domain.Interfaces
{
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Drawable")]
    public interface IDrawableEdge : IDrawable
    {
        IObject2D GetObject2D();
    }
}
