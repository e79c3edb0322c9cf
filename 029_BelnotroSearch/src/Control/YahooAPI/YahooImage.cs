namespace Belnotro.Search.Control.YahooAPI
{
    /// <summary>
    /// One image found by Yahoo!; sizes are kept as the service wrote them.
    /// </summary>
    public class YahooImage
    {
        public string Title { get; set; }

        public string Summary { get; set; }

        public string Url { get; set; }

        public string FileSize { get; set; }

        public string Height { get; set; }

        public string Width { get; set; }

        public string Publisher { get; set; }

        public YahooThumbnail Thumbnail { get; set; }
    }

    public class YahooThumbnail
    {
        public string Url { get; set; }
    }
}
