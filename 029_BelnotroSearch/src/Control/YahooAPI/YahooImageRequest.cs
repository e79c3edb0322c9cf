using System;
using System.Configuration;
using System.Globalization;
using System.Net;
using System.Text;
using System.Xml;

namespace Belnotro.Search.Control.YahooAPI
{
    /// <summary>
    /// A request to the Yahoo! image search web service (V1). The address is the appSettings key
    /// "Search.Yahoo.ImageSearchUrl", else Yahoo's own; the answer is its ResultSet XML.
    /// </summary>
    public class YahooImageRequest
    {
        private const string DefaultServiceUrl = "http://search.yahooapis.com/ImageSearchService/V1/imageSearch";

        public string ApplicationId { get; set; }

        /// <summary>
        /// Zero-based offset of the first result.
        /// </summary>
        public int Start { get; set; }

        /// <summary>
        /// 0 leaves the number of results to the service.
        /// </summary>
        public int ResultCount { get; set; }

        public bool IsAdultOk { get; set; }

        public YahooSearchType SearchType { get; set; }

        public Coloration Coloration { get; set; }

        public string Query { get; set; }

        public static string ServiceUrl
        {
            get
            {
                string url = ConfigurationManager.AppSettings["Search.Yahoo.ImageSearchUrl"];
                return string.IsNullOrEmpty(url) ? DefaultServiceUrl : url;
            }
        }

        /// <summary>
        /// Sends the request; errors of the request reach the caller.
        /// </summary>
        public YahooImageResponse GetResponse()
        {
            StringBuilder url = new StringBuilder(ServiceUrl);
            url.Append(ServiceUrl.Contains("?") ? "&" : "?");
            // A null id or query is sent as an empty value. EscapeDataString percent-encodes, so
            // "a b&c" becomes "a%20b%26c".
            url.Append("appid=").Append(Uri.EscapeDataString(ApplicationId ?? string.Empty));
            url.Append("&query=").Append(Uri.EscapeDataString(Query ?? string.Empty));
            // Zero or a negative count leaves out the results parameter.
            if (ResultCount > 0)
                url.Append("&results=").Append(ResultCount.ToString(CultureInfo.InvariantCulture));
            // The service counts its results from 1.
            url.Append("&start=").Append((Start + 1).ToString(CultureInfo.InvariantCulture));
            url.Append("&adult_ok=").Append(IsAdultOk ? "1" : "0");
            // Invariant lower-casing keeps enum names the same under any current culture.
            url.Append("&type=").Append(SearchType.ToString().ToLowerInvariant());
            // BlackAndWhite goes out as "bw"; every other value goes out as its lower-cased name.
            url.Append("&coloration=").Append(Coloration == Coloration.BlackAndWhite ? "bw" : Coloration.ToString().ToLowerInvariant());

            XmlDocument doc = new XmlDocument();
            using (WebClient client = new WebClient())
            {
                // Network and XML errors are not caught here.
                doc.LoadXml(client.DownloadString(url.ToString()));
            }

            XmlElement resultSet = doc.DocumentElement;
            YahooImageResponse response = new YahooImageResponse();
            // Kept as text and not parsed.
            response.TotalResultsAvailable = resultSet.GetAttribute("totalResultsAvailable");
            foreach (XmlNode node in resultSet.ChildNodes)
            {
                XmlElement result = node as XmlElement;
                // Matching is by local name, so a namespace prefix does not matter. Text,
                // whitespace and comment nodes are skipped.
                if (result == null || result.LocalName != "Result")
                    continue;

                YahooImage image = new YahooImage();
                image.Title = Text(result, "Title");
                image.Summary = Text(result, "Summary");
                image.Url = Text(result, "Url");
                image.FileSize = Text(result, "FileSize");
                image.Height = Text(result, "Height");
                image.Width = Text(result, "Width");
                image.Publisher = Text(result, "Publisher");
                XmlElement thumbnail = Child(result, "Thumbnail");
                // Without a Thumbnail element, image.Thumbnail stays null.
                if (thumbnail != null)
                {
                    image.Thumbnail = new YahooThumbnail();
                    image.Thumbnail.Url = Text(thumbnail, "Url");
                }
                response.Images.Add(image);
            }
            return response;
        }

        /// <summary>
        /// Returns only the first direct child with that local name, ignoring namespace, or null.
        /// It does not search deeper.
        /// </summary>
        private static XmlElement Child(XmlElement parent, string localName)
        {
            foreach (XmlNode node in parent.ChildNodes)
            {
                XmlElement element = node as XmlElement;
                if (element != null && element.LocalName == localName)
                    return element;
            }
            return null;
        }

        private static string Text(XmlElement parent, string localName)
        {
            XmlElement element = Child(parent, localName);
            // Null means the element is missing. An element that is present but empty gives "".
            return element == null ? null : element.InnerText;
        }
    }
}
