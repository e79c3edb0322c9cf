// Stands in for the GData client library's Service and FeedQuery: a query for a feed URI with a
// start index and a count, sent as an HTTP GET whose Atom answer is read into an AtomFeed.
using System;
using System.Globalization;
using System.Net;
using System.Text;
using System.Xml;

namespace Google.GData.Client
{
    public class FeedQuery
    {
        public FeedQuery(string baseUri)
        {
            if (!string.IsNullOrEmpty(baseUri))
                Uri = new Uri(baseUri);
        }

        public Uri Uri { get; set; }

        /// <summary>1-based; 0 leaves it out of the request.</summary>
        public int StartIndex { get; set; }

        /// <summary>0 leaves it out of the request.</summary>
        public int NumberToRetrieve { get; set; }
    }

    public class Service
    {
        private readonly string serviceName;
        private readonly string applicationName;

        public Service(string serviceName, string applicationName)
        {
            this.serviceName = serviceName;
            this.applicationName = applicationName;
        }

        /// <summary>
        /// Adds start-index and max-results to the query's URI, fetches it and reads the Atom feed.
        /// HTTP and XML errors reach the caller.
        /// </summary>
        public AtomFeed Query(FeedQuery feedQuery)
        {
            StringBuilder uri = new StringBuilder(feedQuery.Uri.AbsoluteUri);
            char separator = feedQuery.Uri.Query.Length > 0 ? '&' : '?';
            if (feedQuery.StartIndex > 0)
            {
                uri.Append(separator).Append("start-index=").Append(feedQuery.StartIndex.ToString(CultureInfo.InvariantCulture));
                separator = '&';
            }
            if (feedQuery.NumberToRetrieve > 0)
            {
                uri.Append(separator).Append("max-results=").Append(feedQuery.NumberToRetrieve.ToString(CultureInfo.InvariantCulture));
            }

            XmlDocument doc = new XmlDocument();
            using (WebClient client = new WebClient())
            {
                client.Headers[HttpRequestHeader.UserAgent] = applicationName + " " + serviceName;
                doc.LoadXml(client.DownloadString(uri.ToString()));
            }
            return AtomFeed.Read(doc.DocumentElement);
        }
    }
}
