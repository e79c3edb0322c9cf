using System.Collections.Generic;

namespace Belnotro.Search.Control.GoogleAPI
{
    /// <summary>
    /// One page of a Google image search.
    /// </summary>
    public class GoogleResponse
    {
        private List<GoogleImage> _Results = new List<GoogleImage>();

        public List<GoogleImage> Results
        {
            get { return _Results; }
        }

        /// <summary>
        /// All matches, not only those on this page.
        /// </summary>
        public long TotalResultsAvailable { get; set; }
    }
}
