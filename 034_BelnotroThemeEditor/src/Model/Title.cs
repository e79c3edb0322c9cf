namespace Belnotro.ThemeEditor.Model
{
    /// <summary>
    /// The fonts of the story title and its subtitle.
    /// </summary>
    public class Title
    {
        public FontInfo TitleFont;
        public FontInfo SubtitleFont;
    }
}
