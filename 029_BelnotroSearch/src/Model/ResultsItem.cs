using System;
using System.Drawing;
using System.IO;
using System.Net;

namespace Belnotro.Search.Model
{
    /// <summary>
    /// One search result: a local file, a web image or video, or a community item. The thumbnail
    /// is fetched on the first call to GetThumbnailImage and kept.
    /// </summary>
    public abstract class ResultsItem
    {
        #region Enums and events

        /// <summary>
        /// The kind of result. The upper-case names are the same kinds under the names the
        /// Flybrary items switch on.
        /// </summary>
        public enum FileType
        {
            Image,
            Video,
            Animation,
            Audio,
            Component,
            Template,
            Story,
            Theme,
            IMAGES = Image,
            VIDEO = Video,
            ANIMATIONS = Animation,
            FLASHAUDIO = Audio,
            COMPONENTS = Component,
            TEMPLATES = Template,
            STORIES = Story,
            THEMES = Theme
        }

        /// <summary>
        /// Local: a file on this machine (also named LOCAL, and File once a download is saved).
        /// Web: found on the web or in the community (also named Remote).
        /// </summary>
        public enum ResourceLocationType
        {
            Local,
            Web,
            LOCAL = Local,
            File = Local,
            Remote = Web
        }

        public delegate void ItemsFoundEventHandler(object sender, ItemsFoundEventArgs e);

        public delegate void ItemReadyEventHandler(object sender, ItemReadyEventArgs e);

        /// <summary>
        /// A searcher's total, or -1 for each result it dropped.
        /// </summary>
        public class ItemsFoundEventArgs : EventArgs
        {
            private int _NumberItems;
            private string _SearcherName;

            public ItemsFoundEventArgs(long numberItems, string searcherName)
            {
                _NumberItems = (int)numberItems;
                _SearcherName = searcherName;
            }

            public int NumberItems
            {
                get { return _NumberItems; }
            }

            public string SearcherName
            {
                get { return _SearcherName; }
            }
        }

        public class ItemReadyEventArgs : EventArgs
        {
            private ResultsItem _Item;

            public ItemReadyEventArgs(ResultsItem item)
            {
                _Item = item;
            }

            public ResultsItem Item
            {
                get { return _Item; }
            }
        }

        #endregion

        protected ResourceLocationType _locationType = ResourceLocationType.Web;
        protected Guid _itemGuid = Guid.Empty;
        protected string _author = string.Empty;
        protected string _title = string.Empty;
        protected string _description = string.Empty;
        protected string _fileName = string.Empty;
        protected long _fileSize;
        protected int _height;
        protected int _width;
        protected string _URL = string.Empty;
        protected string _thumbnailURL = string.Empty;
        protected string _source = string.Empty;
        protected Image _thumbnailImage;
        protected bool _thumbnailReady;
        protected bool _usesNoThumbnailImage;

        protected ResultsItem()
        {
        }

        /// <summary>
        /// A local file: its path is both the URL and the thumbnail URL, the title is the name
        /// without its extension.
        /// </summary>
        protected ResultsItem(FileInfo fileInfo)
        {
            _locationType = ResourceLocationType.Local;
            _URL = fileInfo.FullName;
            _thumbnailURL = fileInfo.FullName;
            _fileName = fileInfo.Name;
            _title = Path.GetFileNameWithoutExtension(fileInfo.Name);
            _fileSize = fileInfo.Length;
            _source = "Local";
        }

        public abstract FileType Type { get; }

        #region Properties

        public ResourceLocationType LocationType
        {
            get { return _locationType; }
            set { _locationType = value; }
        }

        public Guid ItemGuid
        {
            get { return _itemGuid; }
        }

        public string Author
        {
            get { return _author; }
        }

        public string Title
        {
            get { return _title; }
        }

        public string Description
        {
            get { return _description; }
        }

        public string FileName
        {
            get { return _fileName; }
        }

        public long FileSize
        {
            get { return _fileSize; }
        }

        public int Height
        {
            get { return _height; }
        }

        public int Width
        {
            get { return _width; }
        }

        /// <summary>
        /// A local path or a web address.
        /// </summary>
        public string URL
        {
            get { return _URL; }
            set { _URL = value; }
        }

        public string ThumbnailURL
        {
            get { return _thumbnailURL; }
        }

        public string Source
        {
            get { return _source; }
        }

        #endregion

        /// <summary>
        /// Loads the thumbnail from ThumbnailURL on the first call. When there is none or it cannot
        /// be read, the no-thumbnail image is used instead.
        /// </summary>
        public Image GetThumbnailImage()
        {
            if (!_thumbnailReady)
            {
                _thumbnailReady = true;
                if (_thumbnailImage == null && !string.IsNullOrEmpty(_thumbnailURL))
                {
                    try
                    {
                        _thumbnailImage = LoadImage(_thumbnailURL);
                    }
                    catch
                    {
                        _thumbnailImage = null;
                    }
                }
            }

            if (_thumbnailImage == null)
            {
                _thumbnailImage = NoThumbnailImage;
                _usesNoThumbnailImage = true;
            }

            return _thumbnailImage;
        }

        /// <summary>
        /// The full image at URL, or null when it cannot be read as an image.
        /// </summary>
        public virtual Image GetImage()
        {
            try
            {
                return LoadImage(_URL);
            }
            catch
            {
                return null;
            }
        }

        protected virtual Image NoThumbnailImage
        {
            get { return Properties.Resources.missing_image; }
        }

        /// <summary>
        /// Reads an image from a local path or a web address into a bitmap that holds no file or
        /// stream open.
        /// </summary>
        protected static Image LoadImage(string location)
        {
            byte[] data;
            Uri uri;
            if (Uri.TryCreate(location, UriKind.Absolute, out uri) && !uri.IsFile)
            {
                using (WebClient client = new WebClient())
                {
                    data = client.DownloadData(uri);
                }
            }
            else
            {
                data = System.IO.File.ReadAllBytes(location);
            }

            using (MemoryStream stream = new MemoryStream(data))
            using (Image image = Image.FromStream(stream))
            {
                return new Bitmap(image);
            }
        }
    }
}
