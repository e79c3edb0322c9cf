// Stands in for the web search services Belnotro.Search calls (Google and Yahoo! image search,
// Flickr's photo search, YouTube's video feed, watch pages, thumbnails and video files), which
// cannot be had: an HttpListener on 127.0.0.1 that searches a folder of media files by their names
// and serves the files, answering in the forms the program's search classes read.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;

namespace Belnotro.Search.Server
{
    /// <summary>
    /// Serves, under http://127.0.0.1:port/:
    ///   /images?q=&amp;start=&amp;num=                        Google image search (GoogleResponse XML)
    ///   /ImageSearchService/V1/imageSearch?query=&amp;start=&amp;results=   Yahoo! image search (ResultSet XML)
    ///   /services/rest/?method=flickr.photos.search&amp;text=&amp;page=&amp;per_page=   Flickr (rsp XML)
    ///   /feeds/videos?q=&amp;start-index=&amp;max-results=, /feeds/videos/-/word   YouTube (Atom feed)
    ///   /watch?v=id (page naming the video's arguments), /get_video?video_id=id (the video),
    ///   /vi/id/N.jpg (the video's thumbnail), /files/id/name (any media file).
    /// A file matches when its name holds every word of the query, ignoring case; no words match
    /// nothing. Ids are the hex of the file's path under the media folder.
    /// </summary>
    public class SearchServer : IDisposable
    {
        private static readonly string[] ImageExtensions = { ".jpg", ".jpeg", ".gif", ".png", ".bmp" };
        private static readonly string[] VideoExtensions = { ".flv", ".avi", ".mpg", ".mpeg", ".wmv", ".mov", ".mp4" };

        private readonly string mediaFolder;
        private readonly HttpListener listener = new HttpListener();
        private Thread listenThread;

        public SearchServer(string mediaFolder, int port)
        {
            this.mediaFolder = Path.GetFullPath(mediaFolder);
            BaseAddress = string.Format(CultureInfo.InvariantCulture, "http://127.0.0.1:{0}/", port);
            listener.Prefixes.Add(BaseAddress);
        }

        public string BaseAddress { get; private set; }

        public void Start()
        {
            listener.Start();
            listenThread = new Thread(Listen);
            listenThread.IsBackground = true;
            listenThread.Start();
        }

        public void Dispose()
        {
            try
            {
                listener.Close();
            }
            catch (ObjectDisposedException)
            {
            }
        }

        private void Listen()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(state => Handle((HttpListenerContext)state), context);
            }
        }

        private void Handle(HttpListenerContext context)
        {
            HttpListenerResponse response = context.Response;
            try
            {
                Route(context.Request, response);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(context.Request.Url + ": " + ex.Message);
                try
                {
                    response.StatusCode = 500;
                }
                catch (InvalidOperationException)
                {
                }
            }
            finally
            {
                try
                {
                    response.Close();
                }
                catch (Exception)
                {
                }
            }
        }

        private void Route(HttpListenerRequest request, HttpListenerResponse response)
        {
            string path = request.Url.AbsolutePath.TrimEnd('/');
            NameValueCollection query = ParseQuery(request.Url.Query);
            string host = "http://" + request.Url.Authority;

            if (Is(path, "/images"))
            {
                WriteXml(response, GoogleAnswer(host, query), "text/xml");
            }
            else if (Is(path, "/ImageSearchService/V1/imageSearch"))
            {
                WriteXml(response, YahooAnswer(host, query), "text/xml");
            }
            else if (Is(path, "/services/rest"))
            {
                WriteXml(response, FlickrAnswer(host, query), "text/xml");
            }
            else if (Is(path, "/feeds/videos"))
            {
                WriteXml(response, FeedAnswer(host, query["q"], query), "application/atom+xml");
            }
            else if (path.StartsWith("/feeds/videos/-/", StringComparison.OrdinalIgnoreCase))
            {
                WriteXml(response, FeedAnswer(host, Uri.UnescapeDataString(path.Substring("/feeds/videos/-/".Length)), query), "application/atom+xml");
            }
            else if (Is(path, "/watch"))
            {
                string file = FileForId(query["v"]);
                if (file == null || !IsVideo(file))
                {
                    response.StatusCode = 404;
                    return;
                }
                // The video's arguments, on one line, as the watch page gives them to its player.
                string page = "<html><head><title>" + Path.GetFileNameWithoutExtension(file) + "</title>\n<script>\n"
                    + "var swfArgs = {\"video_id\": \"" + query["v"] + "\", \"l\": \"0\", \"t\": \""
                    + new FileInfo(file).Length.ToString("x", CultureInfo.InvariantCulture) + "\"};\n"
                    + "</script></head><body></body></html>\n";
                WriteBytes(request, response, Encoding.UTF8.GetBytes(page), "text/html; charset=utf-8");
            }
            else if (Is(path, "/get_video"))
            {
                WriteFile(request, response, FileForId(query["video_id"]));
            }
            else if (path.StartsWith("/vi/", StringComparison.OrdinalIgnoreCase))
            {
                string[] parts = path.Split('/');
                string file = parts.Length == 4 ? FileForId(parts[2]) : null;
                byte[] thumbnail = file == null ? null : VideoThumbnail(file);
                if (thumbnail == null)
                {
                    response.StatusCode = 404;
                    return;
                }
                WriteBytes(request, response, thumbnail, "image/jpeg");
            }
            else if (path.StartsWith("/files/", StringComparison.OrdinalIgnoreCase))
            {
                WriteFile(request, response, FileForId(path.Substring("/files/".Length).Split('/')[0]));
            }
            else
            {
                response.StatusCode = 404;
            }
        }

        #region Answers

        /// <summary>
        /// &lt;GoogleResponse totalResultsAvailable&gt; with an &lt;Image&gt; per match; start is a
        /// zero-based offset, num defaults to 10.
        /// </summary>
        private XmlDocument GoogleAnswer(string host, NameValueCollection query)
        {
            List<string> matches = Find(query["q"], ImageExtensions);
            int start = Math.Max(0, Number(query["start"], 0));
            int count = Number(query["num"], 10);

            XmlDocument doc = new XmlDocument();
            XmlElement root = Add(doc, doc, "GoogleResponse", null);
            root.SetAttribute("totalResultsAvailable", matches.Count.ToString(CultureInfo.InvariantCulture));
            foreach (string file in Page(matches, start, count))
            {
                Size size = ImageSize(file);
                XmlElement image = Add(doc, root, "Image", null);
                image.SetAttribute("imageUrl", FileUrl(host, file));
                image.SetAttribute("thumbnailUrl", FileUrl(host, file));
                image.SetAttribute("fileName", Path.GetFileNameWithoutExtension(file));
                image.SetAttribute("fileExtension", Path.GetExtension(file).TrimStart('.'));
                image.SetAttribute("imageHeight", size.Height.ToString(CultureInfo.InvariantCulture));
                image.SetAttribute("imageWidth", size.Width.ToString(CultureInfo.InvariantCulture));
                image.SetAttribute("imageSize", new FileInfo(file).Length.ToString(CultureInfo.InvariantCulture));
            }
            return doc;
        }

        /// <summary>
        /// The image search web service's ResultSet; start counts from 1, results defaults to 10.
        /// </summary>
        private XmlDocument YahooAnswer(string host, NameValueCollection query)
        {
            const string ns = "urn:yahoo:srchmi";
            List<string> matches = Find(query["query"], ImageExtensions);
            int start = Math.Max(1, Number(query["start"], 1));
            int count = Number(query["results"], 10);
            List<string> page = Page(matches, start - 1, count);

            XmlDocument doc = new XmlDocument();
            XmlElement root = Add(doc, doc, "ResultSet", null, ns);
            root.SetAttribute("totalResultsAvailable", matches.Count.ToString(CultureInfo.InvariantCulture));
            root.SetAttribute("totalResultsReturned", page.Count.ToString(CultureInfo.InvariantCulture));
            root.SetAttribute("firstResultPosition", start.ToString(CultureInfo.InvariantCulture));
            foreach (string file in page)
            {
                Size size = ImageSize(file);
                XmlElement result = Add(doc, root, "Result", null, ns);
                Add(doc, result, "Title", Path.GetFileName(file), ns);
                Add(doc, result, "Summary", string.Empty, ns);
                Add(doc, result, "Url", FileUrl(host, file), ns);
                Add(doc, result, "FileSize", new FileInfo(file).Length.ToString(CultureInfo.InvariantCulture), ns);
                Add(doc, result, "FileFormat", Path.GetExtension(file).TrimStart('.').ToLowerInvariant(), ns);
                Add(doc, result, "Height", size.Height.ToString(CultureInfo.InvariantCulture), ns);
                Add(doc, result, "Width", size.Width.ToString(CultureInfo.InvariantCulture), ns);
                XmlElement thumbnail = Add(doc, result, "Thumbnail", null, ns);
                Add(doc, thumbnail, "Url", FileUrl(host, file), ns);
                Add(doc, result, "Publisher", Owner(file), ns);
            }
            return doc;
        }

        /// <summary>
        /// flickr.photos.search's &lt;rsp stat="ok"&gt;&lt;photos&gt;; page counts from 1, per_page
        /// defaults to 100. The photos carry the owner_name, url_sq and url_m extras.
        /// </summary>
        private XmlDocument FlickrAnswer(string host, NameValueCollection query)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement rsp = Add(doc, doc, "rsp", null);
            if (query["method"] != "flickr.photos.search")
            {
                rsp.SetAttribute("stat", "fail");
                XmlElement err = Add(doc, rsp, "err", null);
                err.SetAttribute("code", "112");
                err.SetAttribute("msg", "Method \"" + query["method"] + "\" not found");
                return doc;
            }

            List<string> matches = Find(query["text"], ImageExtensions);
            int page = Math.Max(1, Number(query["page"], 1));
            // A per_page of any positive size is taken here, while the Flickr API caps it at 500.
            int perPage = Math.Max(1, Number(query["per_page"], 100));

            rsp.SetAttribute("stat", "ok");
            XmlElement photos = Add(doc, rsp, "photos", null);
            photos.SetAttribute("page", page.ToString(CultureInfo.InvariantCulture));
            photos.SetAttribute("pages", ((matches.Count + perPage - 1) / perPage).ToString(CultureInfo.InvariantCulture));
            photos.SetAttribute("perpage", perPage.ToString(CultureInfo.InvariantCulture));
            photos.SetAttribute("total", matches.Count.ToString(CultureInfo.InvariantCulture));
            foreach (string file in Page(matches, (page - 1) * perPage, perPage))
            {
                XmlElement photo = Add(doc, photos, "photo", null);
                photo.SetAttribute("id", Id(file));
                photo.SetAttribute("title", Path.GetFileNameWithoutExtension(file));
                photo.SetAttribute("ownername", Owner(file));
                photo.SetAttribute("url_sq", FileUrl(host, file));
                photo.SetAttribute("url_m", FileUrl(host, file));
            }
            return doc;
        }

        /// <summary>
        /// The video feed: openSearch totals and an entry per matching video, with its id under
        /// /feeds/videos/, its title, author and media:group. start-index counts from 1,
        /// max-results defaults to 25.
        /// </summary>
        private XmlDocument FeedAnswer(string host, string words, NameValueCollection query)
        {
            const string atom = "http://www.w3.org/2005/Atom";
            const string openSearch = "http://a9.com/-/spec/opensearchrss/1.0/";
            const string media = "http://search.yahoo.com/mrss/";

            List<string> matches = Find(words, VideoExtensions);
            int start = Math.Max(1, Number(query["start-index"], 1));
            // Any max-results is taken here, while the YouTube feed refuses values above 50.
            int count = Number(query["max-results"], 25);

            XmlDocument doc = new XmlDocument();
            XmlElement feed = Add(doc, doc, "feed", null, atom);
            feed.SetAttribute("xmlns:openSearch", openSearch);
            feed.SetAttribute("xmlns:media", media);
            Add(doc, feed, "id", host + "/feeds/videos", atom);
            Add(doc, feed, "title", "Videos matching: " + words, atom);
            Add(doc, feed, "openSearch:totalResults", matches.Count.ToString(CultureInfo.InvariantCulture), openSearch);
            Add(doc, feed, "openSearch:startIndex", start.ToString(CultureInfo.InvariantCulture), openSearch);
            Add(doc, feed, "openSearch:itemsPerPage", count.ToString(CultureInfo.InvariantCulture), openSearch);
            foreach (string file in Page(matches, start - 1, count))
            {
                string title = Path.GetFileNameWithoutExtension(file);
                XmlElement entry = Add(doc, feed, "entry", null, atom);
                Add(doc, entry, "id", host + "/feeds/videos/" + Id(file), atom);
                Add(doc, entry, "title", title, atom).SetAttribute("type", "text");
                XmlElement author = Add(doc, entry, "author", null, atom);
                Add(doc, author, "name", Owner(file), atom);
                XmlElement group = Add(doc, entry, "media:group", null, media);
                Add(doc, group, "media:title", title, media);
                Add(doc, group, "media:description", string.Empty, media);
                Add(doc, group, "media:thumbnail", null, media).SetAttribute("url", host + "/vi/" + Id(file) + "/2.jpg");
            }
            return doc;
        }

        #endregion

        #region Media folder

        /// <summary>
        /// The files under the media folder with one of the extensions whose name holds every word,
        /// in name order.
        /// </summary>
        private List<string> Find(string words, string[] extensions)
        {
            List<string> matches = new List<string>();
            string[] terms = (words ?? string.Empty).Split(new[] { ' ', '+', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (terms.Length == 0 || !Directory.Exists(mediaFolder))
                return matches;

            foreach (string file in Directory.GetFiles(mediaFolder, "*", SearchOption.AllDirectories))
            {
                if (Array.IndexOf(extensions, Path.GetExtension(file).ToLowerInvariant()) < 0)
                    continue;

                string name = Path.GetFileNameWithoutExtension(file);
                bool all = true;
                foreach (string term in terms)
                {
                    if (name.IndexOf(term, StringComparison.OrdinalIgnoreCase) < 0)
                    {
                        all = false;
                        break;
                    }
                }
                if (all)
                    matches.Add(file);
            }
            matches.Sort(StringComparer.OrdinalIgnoreCase);
            return matches;
        }

        private static List<string> Page(List<string> matches, int first, int count)
        {
            if (first >= matches.Count || count <= 0)
                return new List<string>();
            return matches.GetRange(first, Math.Min(count, matches.Count - first));
        }

        private string Id(string file)
        {
            string relative = file.Substring(mediaFolder.Length).TrimStart(Path.DirectorySeparatorChar);
            StringBuilder id = new StringBuilder();
            foreach (byte b in Encoding.UTF8.GetBytes(relative))
                id.Append(b.ToString("x2", CultureInfo.InvariantCulture));
            return id.ToString();
        }

        /// <summary>
        /// The file an id names, or null when it names none under the media folder.
        /// </summary>
        private string FileForId(string id)
        {
            if (string.IsNullOrEmpty(id) || id.Length % 2 != 0)
                return null;

            byte[] bytes = new byte[id.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                if (!byte.TryParse(id.Substring(i * 2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out bytes[i]))
                    return null;
            }

            string file = Path.GetFullPath(Path.Combine(mediaFolder, Encoding.UTF8.GetString(bytes)));
            if (!file.StartsWith(mediaFolder + Path.DirectorySeparatorChar, StringComparison.Ordinal) || !File.Exists(file))
                return null;
            return file;
        }

        private string FileUrl(string host, string file)
        {
            // As the services' addresses, it ends in the file's name, which the searchers take
            // as the result's file name.
            return host + "/files/" + Id(file) + "/" + Uri.EscapeDataString(Path.GetFileName(file));
        }

        /// <summary>
        /// The folder a file lies in stands for its owner.
        /// </summary>
        private static string Owner(string file)
        {
            return Path.GetFileName(Path.GetDirectoryName(file));
        }

        private static bool IsVideo(string file)
        {
            return Array.IndexOf(VideoExtensions, Path.GetExtension(file).ToLowerInvariant()) >= 0;
        }

        private static Size ImageSize(string file)
        {
            try
            {
                using (Image image = Image.FromFile(file))
                {
                    return image.Size;
                }
            }
            catch (Exception)
            {
                return Size.Empty;
            }
        }

        /// <summary>
        /// An image beside the video with the same name, else the video's first frame through
        /// ffmpeg; null when neither can be had.
        /// </summary>
        private static byte[] VideoThumbnail(string file)
        {
            string stem = Path.Combine(Path.GetDirectoryName(file), Path.GetFileNameWithoutExtension(file));
            foreach (string extension in ImageExtensions)
            {
                if (File.Exists(stem + extension))
                    return File.ReadAllBytes(stem + extension);
            }

            try
            {
                ProcessStartInfo start = new ProcessStartInfo("ffmpeg", "-v quiet -i \"" + file + "\" -frames:v 1 -f image2 -c:v mjpeg pipe:1");
                start.UseShellExecute = false;
                start.RedirectStandardOutput = true;
                start.RedirectStandardInput = true;
                using (Process process = Process.Start(start))
                using (MemoryStream frame = new MemoryStream())
                {
                    process.StandardInput.Close();
                    process.StandardOutput.BaseStream.CopyTo(frame);
                    process.WaitForExit();
                    return process.ExitCode == 0 && frame.Length > 0 ? frame.ToArray() : null;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        #endregion

        #region HTTP

        private static bool Is(string path, string expected)
        {
            return string.Equals(path, expected, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The query string's values, with '+' read as a space.
        /// </summary>
        private static NameValueCollection ParseQuery(string queryString)
        {
            NameValueCollection values = new NameValueCollection();
            foreach (string pair in queryString.TrimStart('?').Split('&'))
            {
                if (pair.Length == 0)
                    continue;
                int equals = pair.IndexOf('=');
                string name = equals < 0 ? pair : pair.Substring(0, equals);
                string value = equals < 0 ? string.Empty : pair.Substring(equals + 1);
                values[Uri.UnescapeDataString(name.Replace('+', ' '))] = Uri.UnescapeDataString(value.Replace('+', ' '));
            }
            return values;
        }

        private static int Number(string value, int defaultValue)
        {
            int number;
            return int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out number) ? number : defaultValue;
        }

        private static XmlElement Add(XmlDocument doc, XmlNode parent, string name, string text, string ns = null)
        {
            XmlElement element = ns == null ? doc.CreateElement(name) : doc.CreateElement(name, ns);
            if (text != null)
                element.InnerText = text;
            parent.AppendChild(element);
            return element;
        }

        private static void WriteXml(HttpListenerResponse response, XmlDocument doc, string contentType)
        {
            byte[] body = new UTF8Encoding(false).GetBytes(doc.OuterXml);
            response.ContentType = contentType + "; charset=utf-8";
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
        }

        private static void WriteBytes(HttpListenerRequest request, HttpListenerResponse response, byte[] body, string contentType)
        {
            response.ContentType = contentType;
            response.ContentLength64 = body.Length;
            if (request.HttpMethod != "HEAD")
                response.OutputStream.Write(body, 0, body.Length);
        }

        /// <summary>
        /// The file's bytes (only its length for HEAD), or 404 when there is no file.
        /// </summary>
        private static void WriteFile(HttpListenerRequest request, HttpListenerResponse response, string file)
        {
            if (file == null)
            {
                response.StatusCode = 404;
                return;
            }

            string extension = Path.GetExtension(file).ToLowerInvariant();
            string contentType;
            switch (extension)
            {
                case ".jpg":
                case ".jpeg":
                    contentType = "image/jpeg";
                    break;
                case ".png":
                case ".gif":
                case ".bmp":
                    contentType = "image/" + extension.Substring(1);
                    break;
                case ".flv":
                    contentType = "video/x-flv";
                    break;
                case ".mp4":
                    contentType = "video/mp4";
                    break;
                default:
                    contentType = "application/octet-stream";
                    break;
            }

            response.ContentType = contentType;
            response.ContentLength64 = new FileInfo(file).Length;
            if (request.HttpMethod == "HEAD")
                return;

            using (FileStream stream = File.OpenRead(file))
            {
                stream.CopyTo(response.OutputStream);
            }
        }

        #endregion
    }
}
