// Stands in for the FlickrNet library's Flickr class: only PhotosSearch, which calls the Flickr REST
// method flickr.photos.search over HTTP and reads its XML answer.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Net;
using System.Text;
using System.Xml;

namespace FlickrNet
{
    public class Flickr
    {
        private const string DefaultRestUrl = "http://api.flickr.com/services/rest/";

        private readonly string apiKey;

        /// <summary>
        /// The shared secret only signs authenticated calls; a search needs none.
        /// </summary>
        public Flickr(string apiKey, string sharedSecret)
        {
            this.apiKey = apiKey;
        }

        /// <summary>
        /// The REST endpoint: the appSettings key "FlickrNet.RestUrl", else Flickr's own.
        /// </summary>
        public static string RestUrl
        {
            get
            {
                string url = ConfigurationManager.AppSettings["FlickrNet.RestUrl"];
                return string.IsNullOrEmpty(url) ? DefaultRestUrl : url;
            }
        }

        /// <summary>
        /// Asks for the owner name and the square and medium URLs with each photo. Throws
        /// FlickrApiException when the answer is not stat="ok".
        /// </summary>
        public Photos PhotosSearch(PhotoSearchOptions options)
        {
            StringBuilder query = new StringBuilder(RestUrl);
            query.Append(RestUrl.Contains("?") ? "&" : "?");
            query.Append("method=flickr.photos.search");
            query.Append("&api_key=").Append(Uri.EscapeDataString(apiKey ?? string.Empty));
            if (!string.IsNullOrEmpty(options.Text))
                query.Append("&text=").Append(Uri.EscapeDataString(options.Text));
            if (options.PerPage > 0)
                query.Append("&per_page=").Append(options.PerPage.ToString(CultureInfo.InvariantCulture));
            if (options.Page > 0)
                query.Append("&page=").Append(options.Page.ToString(CultureInfo.InvariantCulture));
            if (options.PrivacyFilter != PrivacyFilter.None)
                query.Append("&privacy_filter=").Append(((int)options.PrivacyFilter).ToString(CultureInfo.InvariantCulture));
            if (options.License >= 0)
                query.Append("&license=").Append(options.License.ToString(CultureInfo.InvariantCulture));
            // Always asks for these three extras and, below, reads only the title, owner name and
            // these two URLs of each photo, while the FlickrNet library sends the extras chosen in
            // the search options and reads many more photo fields, such as the id, owner and
            // server.
            query.Append("&extras=owner_name,url_sq,url_m");

            XmlDocument doc = new XmlDocument();
            using (WebClient client = new WebClient())
            {
                doc.LoadXml(client.DownloadString(query.ToString()));
            }

            XmlElement rsp = doc.DocumentElement;
            if (rsp == null || rsp.GetAttribute("stat") != "ok")
            {
                XmlElement err = rsp == null ? null : rsp["err"];
                throw new FlickrApiException(err == null ? "Flickr answered with an error." : err.GetAttribute("msg"));
            }

            Photos photos = new Photos();
            XmlElement photosElement = rsp["photos"];
            if (photosElement == null)
                return photos;

            int total;
            int.TryParse(photosElement.GetAttribute("total"), NumberStyles.Integer, CultureInfo.InvariantCulture, out total);
            photos.TotalPhotos = total;

            List<Photo> list = new List<Photo>();
            foreach (XmlElement p in photosElement.GetElementsByTagName("photo"))
            {
                Photo photo = new Photo();
                photo.Title = p.GetAttribute("title");
                photo.OwnerName = p.GetAttribute("ownername");
                photo.SquareThumbnailUrl = p.GetAttribute("url_sq");
                photo.MediumUrl = p.GetAttribute("url_m");
                list.Add(photo);
            }
            photos.PhotoCollection = list.ToArray();
            return photos;
        }
    }

    public class FlickrApiException : Exception
    {
        public FlickrApiException(string message) : base(message)
        {
        }
    }
}
