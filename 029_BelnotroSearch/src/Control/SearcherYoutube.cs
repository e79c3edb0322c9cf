/*
 * Searches YouTube videos through the Google GData client and turns each feed entry into a
 * ResultsVideo stored in a ResultsCollection. Service hosts come from appSettings, with built-in
 * fallbacks. The static URL helpers build feed, thumbnail, watch and embed addresses from a
 * video's short id, which GetIDSimple takes from the end of an entry id. Search turns the page
 * number into a one-based start index and queries through GetFeed. For each entry it builds a
 * ResultsVideo, whose constructor calls GetIDSimple, GetDownloadUrl, GetDescription and
 * GetThumbnailUrl. Entries whose construction fails or whose FileSize is not positive raise
 * ItemsFound with -1 instead of ItemReady.
 */
using System;
using System.Text;
using System.Net;
using System.Xml;
using System.IO;
using System.Collections.Generic;
using System.Configuration;

using Google.GData.Client;

using Belnotro.Utils.Files;
using Belnotro.Media;
using Belnotro.Search.Model;
using Belnotro.Search.Interfaces;

namespace Belnotro.Search.Control
{
    public class SearcherYoutube : ISearcher
    {
        #region Enums
        /// <summary>
        /// Chooses which feed address GetFeed builds: a free-text query or a tag path.
        /// </summary>
        public enum YouTubeSearchType
        {
            Search = 0,
            Tag = 1
        }
        #endregion

        public event ResultsItem.ItemsFoundEventHandler ItemsFound;
        public event ResultsItem.ItemReadyEventHandler ItemReady;

        private string _Name = "YouTube";

        #region Constructors
        public SearcherYoutube()
        {
        }
        #endregion

        #region Service Addresses
        // Each address is an appSettings key, else the address YouTube has it at.

        private static string GDataAddress
        {
            get { return GetAddress("Search.YouTube.GDataAddress", "http://gdata.youtube.com"); }
        }

        private static string ImageAddress
        {
            get { return GetAddress("Search.YouTube.ImageAddress", "http://img.youtube.com"); }
        }

        private static string WwwAddress
        {
            get { return GetAddress("Search.YouTube.WwwAddress", "http://www.youtube.com"); }
        }

        private static string VideoAddress
        {
            get { return GetAddress("Search.YouTube.VideoAddress", "http://youtube.com"); }
        }

        /// <summary>
        /// A missing or empty setting falls back to the default. A configured value has trailing
        /// '/' characters removed, because every caller appends a path that begins with '/'.
        /// </summary>
        private static string GetAddress(string key, string defaultAddress)
        {
            string address = ConfigurationManager.AppSettings[key];
            return string.IsNullOrEmpty(address) ? defaultAddress : address.TrimEnd('/');
        }
        #endregion

        #region URI Generation Functions
        /// <summary>
        /// The search string is inserted as given, without URL encoding.
        /// </summary>
        private static string GetSearchUrl(string searchString)
        {
            return string.Format("{1}/feeds/videos?q={0}", searchString, GDataAddress);
        }

        /// <summary>
        /// Puts the term into the path as a category segment instead of into the q parameter.
        /// </summary>
        private static string GetSearchUrlByTag(string searchString)
        {
            // GDATA API Reference - http://code.google.com/intl/de/apis/youtube/2.0/reference.html#Searching_for_videos
            return string.Format("{1}/feeds/videos/-/{0}", searchString, GDataAddress);
        }
        #endregion

        #region Public Static Methods

        /// <summary>
        /// The thumbnail and full image differ only in the file name under the video's folder:
        /// 2.jpg here and 0.jpg in GetImageUrl.
        /// </summary>
        public static string GetThumbnailUrl(string simpleId)
        {
            return string.Format("{1}/vi/{0}/2.jpg", simpleId, ImageAddress);
        }

        public static string GetImageUrl(string simpleId)
        {
            return string.Format("{1}/vi/{0}/0.jpg", simpleId, ImageAddress);
        }

        public static string GetWatchUrl(string simpleId)
        {
            return string.Format("{1}/watch?v={0}", simpleId, WwwAddress);
        }

        public static string GetVideoUrl(string simpleId)
        {
            return string.Format("{1}/v/{0}", simpleId, WwwAddress);
        }

        public static string GetVideoUrlFromDownloadUrl(string downloadUrl)
        {
            // from something like http://youtube.com/get_video?video_id=aniMVrAk1AM&l=25.27&t=OEgsToPDskK5RRLitF9rkC8NsyQFWrdF
            // we want something like http://www.youtube.com/v/aniMVrAk1AM
            string simplified = downloadUrl.Substring(downloadUrl.IndexOf('=') + 1);
            // If no '&' follows the id, IndexOf returns -1 and Substring throws
            // ArgumentOutOfRangeException.
            simplified = simplified.Substring(0, simplified.IndexOf('&'));

            return GetVideoUrl(simplified);
        }

        public static string GetGDataUrl(string simpleId)
        {
            return string.Format("{1}/feeds/videos/{0}", simpleId, GDataAddress);
        }

        /// <summary>
        /// Keeps the text after the last '/'. An id with no '/' is returned whole, because
        /// LastIndexOf gives -1.
        /// </summary>
        public static string GetIDSimple(string googleID)
        {
            int i = googleID.LastIndexOf("/");
            return googleID.Substring(i + 1);
        }

        /// <summary>
        /// The markup holds three {0} placeholders, and the final string.Format fills each with id.
        /// The address is joined in before formatting. The player size is fixed at 425x355.
        /// </summary>
        public static string RenderVideoEmbeddedHTML(string id)
        {
            StringBuilder builder = new StringBuilder("");
            builder.Append("<div id=\"video{0}\">");
            builder.Append("<object width=\"425\" height=\"355\">");
            builder.Append("<param name=\"movie\" value=\"" + WwwAddress + "/v/{0}&rel=1\"></param>");
            builder.Append("<param name=\"wmode\" value=\"transparent\"></param>");
            builder.Append("<embed src=\"" + WwwAddress + "/v/{0}&rel=1\"");
            builder.Append("   type=\"application/x-shockwave-flash\"");
            builder.Append("   wmode=\"transparent\"");
            builder.Append("   width=\"425\"");
            builder.Append("   height=\"355\">");
            builder.Append("</embed>");
            builder.Append("</object>");
            builder.Append("</div>");

            return string.Format(builder.ToString(), id);
        }
        #endregion

        #region Public Static Methods

        /// <summary>
        /// Downloads the watch page and reads it line by line until a line contains "var swfArgs".
        /// It then parses that line's object literal into key/value pairs to rebuild a get_video
        /// address. If no line matches, the last line read is parsed instead.
        /// </summary>
        public static string GetDownloadUrl(string videoId)
        {
            string url = string.Format("{1}/watch?v={0}", videoId, WwwAddress);
            WebClient client = new WebClient();
            Stream strm = client.OpenRead(url);
            StreamReader rdr = new StreamReader(strm);
            string line = string.Empty;

            while (!rdr.EndOfStream)
            {
                line = rdr.ReadLine().Trim();

                if (line.Contains("var swfArgs"))
                {
                    break;
                }
            }
            rdr.Close();
            strm.Close();

            Dictionary<string, string> dict = new Dictionary<string, string>();

            // For example, 'var swfArgs = {"video_id": "abc", "l": "25", "t": "xyz"};' becomes
            // 'video_id: abc, l: 25, t: xyz' once quotes, braces and semicolons are removed.
            // Splitting on ',' and then ':' gives three pairs.
            string vals = line.Substring(line.IndexOf('=') + 1).Trim();

            vals = vals.Replace("\"", "");
            vals = vals.Replace("{", "");
            vals = vals.Replace("}", "");
            vals = vals.Replace(";", "");

            string[] parts = vals.Split(',');

            foreach (string val in parts)
            {
                string[] keyvals = val.Split(':');
                // Dictionary.Add throws on a repeated key, and a part with no ':' makes keyvals[1]
                // throw IndexOutOfRangeException.
                dict.Add(keyvals[0].Trim(), keyvals[1].Trim());
            }

            // video_id, l and t must all be present, or the indexer throws KeyNotFoundException.
            string ret = string.Format("{3}/get_video?video_id={0}&l={1}&t={2}", dict["video_id"], dict["l"], dict["t"], VideoAddress);

            return ret;
        }
        #endregion

        #region ISearch Members

        /// <summary>
        /// Builds the feed address for the chosen search type, falling back to free-text search for
        /// any other value. It then asks for itemsPerPage entries beginning at the feed start index
        /// start; Search passes a one-based value.
        /// </summary>
        public AtomFeed GetFeed(string searchString, int start, int itemsPerPage, YouTubeSearchType searchType)
        {
            string uriString = string.Empty;

            switch (searchType)
            {
                case YouTubeSearchType.Search:
                    uriString = GetSearchUrl(searchString);
                    break;

                case YouTubeSearchType.Tag:
                    uriString = GetSearchUrlByTag(searchString);
                    break;

                default:
                    uriString = GetSearchUrl(searchString);
                    break;
            }

            FeedQuery query = new FeedQuery("");
            Service service = new Service("YouTube", "BelnotroSearch");

            query.Uri = new Uri(uriString);
            query.StartIndex = start;
            query.NumberToRetrieve = itemsPerPage;

            try
            {
                AtomFeed feed = service.Query(query);

                return feed;
            }
            catch (Exception ex)
            {
                // Query failures are rethrown as a plain Exception that carries only the message.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Uses ceiling division: 95 results at 20 per page gives 4 full pages plus one partial
        /// page, 5 in all. An ItemsPerPage of 0 throws DivideByZeroException.
        /// </summary>
        public static int GetPageCount(AtomFeed feed)
        {
            int totalResults = feed.TotalResults;
            int resultsPerPage = feed.ItemsPerPage;

            int pageCount = totalResults / resultsPerPage;

            if (totalResults % resultsPerPage != 0)
            {
                pageCount++;
            }

            return pageCount;
        }

        /// <summary>
        /// Returns the text of the first media:description inside the first media:group extension
        /// element, or an empty string when there is no media:group. A group without a description
        /// makes childList[0] null, so reading InnerText throws.
        /// </summary>
        public static string GetDescription(AtomEntry entry)
        {
            string ret = "";

            foreach (System.Xml.XmlElement element in entry.ExtensionElements)
            {
                if (element.Name == "media:group")
                {
                    XmlNodeList childList = element.GetElementsByTagName("media:description");
                    ret = childList[0].InnerText;
                    break;
                }
            }

            return ret;
        }

        #endregion

        #region ISearcher Members

        public string Name
        {
            get { return _Name; }
        }

        /// <summary>
        /// Sends a plain request to the videos feed and closes a successful response at once. Any
        /// exception, including an HTTP error status, gives false.
        /// </summary>
        public bool TestConnection()
        {
            Uri uri = new Uri(GDataAddress + "/feeds/videos");
            WebRequest request = WebRequest.Create(uri);
            bool ret = false;

            try
            {
                WebResponse response = request.GetResponse();
                response.Close();
                ret = true;
            }
            catch
            {
                ret = false;
            }
            finally
            {
                request = null;
            }

            return ret;
        }

        public void Search(ResultsCollection resultsCollection, System.ComponentModel.BackgroundWorker worker)
        {
            if (resultsCollection.RequestedSearchString.Trim() == string.Empty)
            {
                return;
            }

            List<ResultsItem> videos = new List<ResultsItem>();
            long totalItems = 0;

            resultsCollection.TotalResults = 0;

            string searchString = resultsCollection.RequestedSearchString;
            int resultsPerPage = resultsCollection.ResultsPerPage;
            // The start index is one-based: PageNumber 0 gives 1, and PageNumber 2 at 10 per page
            // gives 21.
            int start = (resultsCollection.PageNumber * resultsPerPage) + 1;

            try
            {
                AtomFeed feed = GetFeed(searchString, start, resultsPerPage, YouTubeSearchType.Search);

                if (feed != null && feed.Entries != null)
                {
                    if (worker != null && worker.CancellationPending)
                        return;

                    totalItems = feed.TotalResults;

                    if (resultsCollection.PageNumber == 0 && ItemsFound != null)
                        ItemsFound(this, new ResultsItem.ItemsFoundEventArgs(totalItems, Name));

                    // Declared outside the loop and reassigned for each entry. Because show
                    // controls its use, a value left over from an earlier entry is never added
                    // when the constructor throws.
                    ResultsVideo resultsVideo = null;

                    foreach (AtomEntry entry in feed.Entries)
                    {
                        if (worker != null && worker.CancellationPending)
                            break;
                     
                        bool show = false;
                                            
                        // Building a ResultsVideo downloads the watch page and can throw. Any
                        // failure is swallowed and the entry is treated as not shown.
                        try
                        {
                            resultsVideo = new ResultsVideo(entry);
                            if (resultsVideo.FileSize > 0)
                                show = true;
                        }
                        catch
                        {
                        }

                        if (show)
                        {
                            videos.Add(resultsVideo);
                            resultsVideo.GetThumbnailImage();
                            if (ItemReady != null)
                                ItemReady(this, new ResultsItem.ItemReadyEventArgs(resultsVideo));
                        }
                        else
                        {
                            if (ItemsFound != null)
                                ItemsFound(this, new ResultsItem.ItemsFoundEventArgs(-1, Name));
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                resultsCollection.ResultsItems = videos;
                resultsCollection.TotalResults = totalItems;
            }
        }

        #endregion
    }
}
