/*
 * Enumerates four background modes, Stretch through Scale9, as named values.
 */
namespace Belnotro.ThemeEditor.Model
{
    public enum BackgroundType
    {
        Stretch,
        Normal,
        Tile,
        Scale9
    }
}
