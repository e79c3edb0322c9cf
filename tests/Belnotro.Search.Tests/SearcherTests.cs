using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Belnotro.Search.Control;
using Belnotro.Search.Interfaces;
using Belnotro.Search.Model;
using Belnotro.Search.Server;
using Xunit;

namespace Belnotro.Search.Tests
{
    /// <summary>
    /// A media folder with two car images, a tree image, two car videos and a text file, served by
    /// the search server on the port app.config names.
    /// </summary>
    public sealed class SearchServerFixture : IDisposable
    {
        /// <summary>
        /// Must match the port app.config gives the searchers; changing only one leaves them
        /// calling a port nothing listens on.
        /// </summary>
        public const int Port = 18752;

        public SearchServerFixture()
        {
            MediaFolder = Path.Combine(Path.GetTempPath(), "BelnotroSearchMedia" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(MediaFolder);
            SearcherTests.WriteImage(Path.Combine(MediaFolder, "red car.png"), ImageFormat.Png);
            SearcherTests.WriteImage(Path.Combine(MediaFolder, "blue car.jpg"), ImageFormat.Jpeg);
            SearcherTests.WriteImage(Path.Combine(MediaFolder, "tree.png"), ImageFormat.Png);
            // Only the name and a nonzero size of these files matter to the tests.
            File.WriteAllBytes(Path.Combine(MediaFolder, "car race.flv"), new byte[] { 70, 76, 86, 1 });
            File.WriteAllBytes(Path.Combine(MediaFolder, "old car.mp4"), new byte[] { 0, 0, 0, 24 });
            // Named with "car" so the tests show the text file is excluded by its type, not its
            // name.
            File.WriteAllText(Path.Combine(MediaFolder, "car notes.txt"), "not media");

            Server = new SearchServer(MediaFolder, Port);
            Server.Start();
        }

        public string MediaFolder { get; private set; }

        public SearchServer Server { get; private set; }

        public void Dispose()
        {
            // The server is stopped before its media folder is removed.
            Server.Dispose();
            Directory.Delete(MediaFolder, true);
        }
    }

    public class SearcherTests : IClassFixture<SearchServerFixture>
    {
        internal static void WriteImage(string path, ImageFormat format)
        {
            using (Bitmap bitmap = new Bitmap(8, 6))
            {
                bitmap.Save(path, format);
            }
        }

        /// <summary>
        /// Runs a searcher the way MediaSearcher does: its connection test gates the search.
        /// </summary>
        private static ResultsCollection Run(ISearcher searcher, ResultsCollection.SearchType type, string query)
        {
            ResultsCollection results = new ResultsCollection();
            results.RequestedSearchString = query;
            results.RequestedSearchType = type;
            // MediaSearcher only searches once this returns true.
            Assert.True(searcher.TestConnection());
            searcher.Search(results, null);
            return results;
        }

        [Fact]
        public void SearcherLocal_finds_the_images_of_a_folder_and_not_its_text_file()
        {
            string folder = Path.Combine(Path.GetTempPath(), "BelnotroSearchLocal" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                // The upper-case extension must still count as an image; "sun notes.txt" matches
                // the query but must not.
                WriteImage(Path.Combine(folder, "Sunset.PNG"), ImageFormat.Png);
                WriteImage(Path.Combine(folder, "sunrise.jpg"), ImageFormat.Jpeg);
                File.WriteAllText(Path.Combine(folder, "sun notes.txt"), "not an image");

                ResultsCollection results = new ResultsCollection();
                results.RequestedSearchString = "sun";
                results.RequestedSearchType = ResultsCollection.SearchType.Graphics;
                SearcherLocal searcher = new SearcherLocal();
                searcher.Search(results, folder, null);

                // An ordinal, case-sensitive sort would put "Sunset.PNG" first.
                Assert.Equal(new[] { "sunrise.jpg", "Sunset.PNG" }, results.ResultsItems.Select(r => r.FileName).ToArray());
                Assert.Equal(2, results.TotalResults);
                Assert.All(results.ResultsItems, r => Assert.Equal(ResultsItem.FileType.IMAGES, r.Type));
                Assert.All(results.ResultsItems, r => Assert.Equal(ResultsItem.ResourceLocationType.LOCAL, r.LocationType));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Theory]
        [InlineData("google")]
        [InlineData("flickr")]
        public void Web_image_search_returns_the_server_images_whose_names_match(string service)
        {
            ISearcher searcher = service == "google" ? (ISearcher)new SearcherGoogle() : new SearcherFlickr();
            int ready = 0;
            searcher.ItemReady += (sender, e) => ready++;

            ResultsCollection results = Run(searcher, ResultsCollection.SearchType.Image, "car");

            // Titles are the file names without their extension; sorted because the result order
            // is not asserted.
            Assert.Equal(new[] { "blue car", "red car" }, results.ResultsItems.Select(r => r.Title).OrderBy(t => t).ToArray());
            Assert.Equal(2, results.TotalResults);
            // ItemReady fires once per result.
            Assert.Equal(2, ready);
            Assert.All(results.ResultsItems, r => Assert.True(r.FileSize > 0));
            Assert.All(results.ResultsItems, r => Assert.Equal(ResultsItem.ResourceLocationType.Web, r.LocationType));
        }

        [Fact]
        public void SearcherGoogle_pages_by_a_zero_based_offset()
        {
            ResultsCollection results = new ResultsCollection();
            results.RequestedSearchString = "car";
            results.ResultsPerPage = 1;
            // With one result per page, PageNumber 1 gives offset 1 x 1 = 1, skipping "blue car"
            // and returning the second match.
            results.PageNumber = 1;
            new SearcherGoogle().Search(results, null);

            Assert.Equal("red car.png", results.ResultsItems.Single().FileName);
            // TotalResults counts every match, not just the page returned.
            Assert.Equal(2, results.TotalResults);
        }

        [Fact]
        public void SearcherFlickr_second_page_holds_the_second_photo()
        {
            ResultsCollection results = new ResultsCollection();
            results.RequestedSearchString = "car";
            results.ResultsPerPage = 1;
            results.PageNumber = 1;
            new SearcherFlickr().Search(results, null);

            Assert.Equal("red car", results.ResultsItems.Single().Title);
        }

        [Fact]
        public void SearcherYoutube_returns_the_server_videos_whose_names_match()
        {
            ResultsCollection results = Run(new SearcherYoutube(), ResultsCollection.SearchType.Video, "car");

            Assert.Equal(new[] { "car race", "old car" }, results.ResultsItems.Select(r => r.Title).OrderBy(t => t).ToArray());
            Assert.Equal(2, results.TotalResults);
            Assert.All(results.ResultsItems, r => Assert.True(r.FileSize > 0));
            // The space in "car race" becomes an underscore in the file name.
            Assert.Contains(results.ResultsItems, r => r.FileName == "car_race.flv");
        }

        [Theory]
        [InlineData("google")]
        [InlineData("youtube")]
        public void An_empty_query_returns_nothing(string service)
        {
            ISearcher searcher = service == "google" ? (ISearcher)new SearcherGoogle() : new SearcherYoutube();
            // A query of spaces only counts as empty.
            ResultsCollection results = Run(searcher, ResultsCollection.SearchType.Image, "   ");

            Assert.Empty(results.ResultsItems);
            Assert.Equal(0, results.TotalResults);
        }
    }
}
