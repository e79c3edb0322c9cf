using System;
using System.Collections.Generic;

namespace Belnotro.Search.Model
{
    /// <summary>
    /// One searcher's request (search string, category, kind, page) and the results it found.
    /// </summary>
    public class ResultsCollection
    {
        /// <summary>
        /// The kind searched for. The other names are the same kinds under the names the callers
        /// use: Graphics is Image, Flash is Animation, Slideshow and Story are Stories, Theme is
        /// Themes, Template is Templates, Component is Components.
        /// </summary>
        public enum SearchType
        {
            Image,
            Audio,
            Video,
            Animation,
            Themes,
            Stories,
            Templates,
            Components,
            Graphics = Image,
            Flash = Animation,
            Slideshow = Stories,
            Story = Stories,
            Theme = Themes,
            Template = Templates,
            Component = Components
        }

        private string _RequestedSearchString = string.Empty;
        private Guid _RequestedSearchCategoryId = Guid.Empty;
        private Guid _RequestedSearchLocationId = Guid.Empty;
        private SearchType _RequestedSearchType = SearchType.Image;
        private int _ResultsPerPage;
        private int _PageNumber;
        private int _PreviousPageNumber;
        private bool _PageResults;
        private List<ResultsItem> _ResultsItems = new List<ResultsItem>();
        private long _TotalResults;

        public ResultsCollection()
        {
        }

        public string RequestedSearchString
        {
            get { return _RequestedSearchString; }
            set { _RequestedSearchString = value; }
        }

        public Guid RequestedSearchCategoryId
        {
            get { return _RequestedSearchCategoryId; }
            set { _RequestedSearchCategoryId = value; }
        }

        /// <summary>
        /// The community group searched; Guid.Empty for none.
        /// </summary>
        public Guid RequestedSearchLocationId
        {
            get { return _RequestedSearchLocationId; }
            set { _RequestedSearchLocationId = value; }
        }

        public SearchType RequestedSearchType
        {
            get { return _RequestedSearchType; }
            set { _RequestedSearchType = value; }
        }

        /// <summary>
        /// Results on one page; used only while PageResults is set.
        /// </summary>
        public int ResultsPerPage
        {
            get { return _ResultsPerPage; }
            set { _ResultsPerPage = value; }
        }

        /// <summary>
        /// Zero-based.
        /// </summary>
        public int PageNumber
        {
            get { return _PageNumber; }
            set { _PageNumber = value; }
        }

        public int PreviousPageNumber
        {
            get { return _PreviousPageNumber; }
            set { _PreviousPageNumber = value; }
        }

        public bool PageResults
        {
            get { return _PageResults; }
            set { _PageResults = value; }
        }

        public List<ResultsItem> ResultsItems
        {
            get { return _ResultsItems; }
            set { _ResultsItems = value; }
        }

        /// <summary>
        /// All matches the searcher knows of, not only those on this page.
        /// </summary>
        public long TotalResults
        {
            get { return _TotalResults; }
            set { _TotalResults = value; }
        }
    }
}
