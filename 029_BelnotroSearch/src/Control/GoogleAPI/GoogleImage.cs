namespace Belnotro.Search.Control.GoogleAPI
{
    /// <summary>
    /// One image found by Google: its address, its thumbnail's address, its name split from its
    /// extension, its size in pixels and in bytes.
    /// </summary>
    public class GoogleImage
    {
        public string ImageUrl { get; set; }

        public string ThumbnailUrl { get; set; }

        public string FileName { get; set; }

        public string FileExtension { get; set; }

        public int ImageHeight { get; set; }

        public int ImageWidth { get; set; }

        public long ImageSize { get; set; }
    }
}
