/*
 * Enumerates what a display item shows; FakeDisplayItem draws None as an empty 50x50 bordered box.
 */
namespace Belnotro.ThemeEditor.Model
{
    public enum DisplayItemType
    {
        None,
        Image,
        Swf
    }
}
