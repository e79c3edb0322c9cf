using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Net;
using System.Text;
using System.Xml;

namespace Belnotro.Search.Control.GoogleAPI
{
    /// <summary>
    /// Google image search over HTTP. The address is the appSettings key
    /// "Search.Google.ImageSearchUrl", else Google's own; the answer is read as
    /// &lt;GoogleResponse totalResultsAvailable="…"&gt;&lt;Image …/&gt;…&lt;/GoogleResponse&gt;.
    /// </summary>
    public static class GoogleService
    {
        private const string DefaultServiceUrl = "http://www.google.com/images";

        public static string ServiceUrl
        {
            get
            {
                string url = ConfigurationManager.AppSettings["Search.Google.ImageSearchUrl"];
                // A missing or empty setting falls back to the built-in address.
                return string.IsNullOrEmpty(url) ? DefaultServiceUrl : url;
            }
        }

        /// <summary>
        /// query has its words joined by '+'. start is a zero-based offset; a count of 0 leaves the
        /// number of results to the service. Errors of the request reach the caller.
        /// </summary>
        public static GoogleResponse SearchImages(string query, int start, int count, bool filterSimilarResults, SafeSearchFiltering safeSearch)
        {
            StringBuilder url = new StringBuilder(ServiceUrl);
            // A configured address may already carry a query string, so the first parameter is
            // then joined with '&'.
            url.Append(ServiceUrl.Contains("?") ? "&" : "?");
            // Each '+'-separated word is escaped on its own and the words are rejoined with '+'.
            // For example, "red car+c#" becomes "q=red%20car+c%23".
            url.Append("q=").Append(string.Join("+", Array.ConvertAll(query.Split('+'), Uri.EscapeDataString)));
            url.Append("&start=").Append(start.ToString(CultureInfo.InvariantCulture));
            if (count > 0)
                url.Append("&num=").Append(count.ToString(CultureInfo.InvariantCulture));
            // The enum member's name is sent in lower case.
            url.Append("&safe=").Append(safeSearch.ToString().ToLowerInvariant());
            url.Append("&filter=").Append(filterSimilarResults ? "1" : "0");

            XmlDocument doc = new XmlDocument();
            using (WebClient client = new WebClient())
            {
                // Network errors and malformed XML throw here and reach the caller.
                doc.LoadXml(client.DownloadString(url.ToString()));
            }

            GoogleResponse response = new GoogleResponse();
            XmlElement root = doc.DocumentElement;
            response.TotalResultsAvailable = ReadLong(root, "totalResultsAvailable");
            // Image elements are found at any depth, in document order.
            foreach (XmlElement element in root.GetElementsByTagName("Image"))
            {
                GoogleImage image = new GoogleImage();
                image.ImageUrl = element.GetAttribute("imageUrl");
                image.ThumbnailUrl = element.GetAttribute("thumbnailUrl");
                image.FileName = element.GetAttribute("fileName");
                image.FileExtension = element.GetAttribute("fileExtension");
                image.ImageHeight = (int)ReadLong(element, "imageHeight");
                image.ImageWidth = (int)ReadLong(element, "imageWidth");
                image.ImageSize = ReadLong(element, "imageSize");
                response.Results.Add(image);
            }
            return response;
        }

        private static long ReadLong(XmlElement element, string attribute)
        {
            long value;
            // A missing or unparsable attribute leaves value at 0, so such a field reads as 0.
            long.TryParse(element.GetAttribute(attribute), NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
            return value;
        }
    }
}
