/*
 * Enumerates three button skin kinds: Normal, Custom and Swf, as named values.
 */
namespace Belnotro.ThemeEditor.Model
{
    public enum ButtonSkinType
    {
        Normal,
        Custom,
        Swf
    }
}
