/*
 * Declares a delegate type for callbacks that take one ThemeZip and return nothing.
 */
namespace Belnotro.ThemeEditor
{
    public delegate void ThemeHandler(ThemeZip theme);
}
