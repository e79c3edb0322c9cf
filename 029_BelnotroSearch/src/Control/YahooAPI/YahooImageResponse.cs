using System.Collections.Generic;

namespace Belnotro.Search.Control.YahooAPI
{
    /// <summary>
    /// One page of a Yahoo! image search.
    /// </summary>
    public class YahooImageResponse
    {
        private List<YahooImage> _Images = new List<YahooImage>();

        public List<YahooImage> Images
        {
            get { return _Images; }
        }

        /// <summary>
        /// All matches, as the service wrote the number.
        /// </summary>
        public string TotalResultsAvailable { get; set; }
    }
}
