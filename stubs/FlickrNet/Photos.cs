// Stands in for the FlickrNet library's search classes: the options, the result page and the photo,
// with only the members Belnotro.Search uses.
namespace FlickrNet
{
    public enum PrivacyFilter
    {
        None = 0,
        PublicPhotos = 1
    }

    public class PhotoSearchOptions
    {
        private int license = -1;

        public string Text { get; set; }

        public int PerPage { get; set; }

        /// <summary>Flickr's pages start at 1; 0 leaves the page to Flickr (the first).</summary>
        public int Page { get; set; }

        public PrivacyFilter PrivacyFilter { get; set; }

        /// <summary>A Flickr licence id; -1 (the default) asks for any licence.</summary>
        public int License
        {
            get { return license; }
            set { license = value; }
        }
    }

    public class Photos
    {
        public Photo[] PhotoCollection { get; set; }

        public int TotalPhotos { get; set; }
    }

    public class Photo
    {
        public string Title { get; set; }

        public string OwnerName { get; set; }

        public string SquareThumbnailUrl { get; set; }

        public string MediumUrl { get; set; }
    }
}
