/*
 * Runs a media search across several sources at once, each on its own BackgroundWorker, and relays
 * the results to the caller through events. A Search call stores the query in the so_ fields, and
 * a per-type method maps the requested location to a list of SearchLocation values. RunSearch then
 * creates or reuses one SearcherContainer per location and starts its worker with that location as
 * the argument. Each worker, in bgw_DoWork, copies the stored query into its container's results,
 * runs the matching searcher and forwards its ItemsFound and ItemReady events as this object's
 * own. SearchComplete is raised once no worker is busy, and SearchCancelled when CancelSearch
 * stops the workers. SearchFileType must be set before Search, since it picks both the search
 * method and the type the workers request.
 */
namespace Belnotro.Main.View.Flybrary {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using Belnotro.Search.Control;
    using Belnotro.Search.Interfaces;
    using Belnotro.Search.Model;

    /// <summary>
    /// Holds one SearcherContainer per active location in _searchers, while _initializedSearchers
    /// flags each SearchLocation true exactly while it has a container there; every method that
    /// adds or removes a container updates both maps.
    /// </summary>
    public class MediaSearcher
    {
        
        /// <summary>
        /// The so_ fields keep the last query given to Search; Search compares them with the next
        /// query to decide whether existing searchers may be reused, and bgw_DoWork reads them on
        /// worker threads to fill each request.
        /// </summary>
        private string so_SearchString = string.Empty;
        
        /// <summary>
        /// Snapshot of SearchFileType taken at the last Search, so a change to the property alone
        /// counts as a new query on the next call.
        /// </summary>
        private Belnotro.Search.Model.ResultsCollection.SearchType so_SearchType;
        
        private SearchQueryCategory so_SearchCategory = new SearchQueryCategory(string.Empty, System.Guid.Empty);
        
        /// <summary>
        /// An empty Id means the per-type methods choose sources by Name, as they do for this
        /// starting value.
        /// </summary>
        private SearchQueryCategory so_SearchLocation = new SearchQueryCategory("Local Results", System.Guid.Empty);
        
        private System.EventHandler searchCompleteHandler;
        
        private System.EventHandler searchCancelledHandler;
        
        /// <summary>
        /// Also overwritten by searchThemes with the themes directory, so after a themes search it
        /// no longer holds the path the caller passed.
        /// </summary>
        private string so_SearchLocalPath = string.Empty;
        
        /// <summary>
        /// False for the plain Search overload, which also passes zero for page size and page
        /// number.
        /// </summary>
        private bool so_PageItems;
        
        private int so_PageNumber;
        
        private int so_ItemsPerPage;

        /// <summary>
        /// Backing field of SearchFileType; unlike so_SearchType it is read live, and the Belnotro
        /// branch of bgw_DoWork passes this value rather than the snapshot.
        /// </summary>
        private Belnotro.Search.Model.ResultsCollection.SearchType _searchType;

        /// <summary>
        /// Set by CancelSearch and cleared by RunSearch; bgw_DoWork checks it on the worker thread
        /// and skips the search when it is set.
        /// </summary>
        private bool searchCancelled;

        /// <summary>
        /// Has an entry for every SearchLocation from the constructor on, so indexing it never
        /// misses; a value is true exactly while that location has a container in _searchers.
        /// </summary>
        private System.Collections.Generic.Dictionary<MediaSearcher.SearchLocation, bool> _initializedSearchers;

        private System.Collections.Generic.Dictionary<MediaSearcher.SearchLocation, Belnotro.Search.Model.SearcherContainer> _searchers;

        private Belnotro.Search.Model.ResultsCollection _itemSearchCache;

        /// <summary>
        /// Backing delegates for ItemsFound and ItemReady; searcher events are re-raised through
        /// them with this object as sender.
        /// </summary>
        private Belnotro.Search.Model.ResultsItem.ItemsFoundEventHandler itemsFoundHandler;

        private Belnotro.Search.Model.ResultsItem.ItemReadyEventHandler itemReadyHandler;

        /// <summary>
        /// Default constructor
        /// </summary>
        public MediaSearcher()
        {
            this._searchers = new System.Collections.Generic.Dictionary<MediaSearcher.SearchLocation,SearcherContainer>();
            this._initializedSearchers = new System.Collections.Generic.Dictionary<MediaSearcher.SearchLocation,bool>();
            this._itemSearchCache = new ResultsCollection();
            // Seeding every enum value, None included, lets InitializeSearcher and UpdateSearchers
            // index the map without a KeyNotFoundException.
            foreach (MediaSearcher.SearchLocation location in Enum.GetValues(typeof(MediaSearcher.SearchLocation))) {
                this._initializedSearchers.Add(location, false);
            }
        }

        /// <summary>
        /// Unpaged search: passes zero as the page number, which by itself makes the full Search
        /// clear all active searchers.
        /// </summary>
        public void Search(SearchQueryCategory queryLocation, string queryLocalPath, string queryTerm, SearchQueryCategory queryCategory) {
            this.Search(false, 0, 0, queryLocation, queryLocalPath, queryTerm, queryCategory);
        }

        /// <summary>
        /// Paged search; a nonzero pageNumber with an unchanged query keeps the existing containers
        /// and their workers, e.g. asking for page 2 after page 1 of the same term reuses them.
        /// </summary>
        public void Search(int itemsPerPage, int pageNumber, SearchQueryCategory queryLocation, string queryLocalPath, string queryTerm, SearchQueryCategory queryCategory) {
            this.Search(true, itemsPerPage, pageNumber, queryLocation, queryLocalPath, queryTerm, queryCategory);
        }
        
        /// <summary>
        /// Results arrive through ItemsFound and ItemReady and the end through SearchComplete, not
        /// through a return value; this method only starts the workers and returns.
        /// </summary>
        public void Search(
            bool pageResults, 
            int itemsPerPage, 
            int pageNumber, 
            SearchQueryCategory queryLocation, 
            string queryLocalPath,
            string queryTerm, 
            SearchQueryCategory queryCategory) {
            // Null locations and categories become empty-named ones with an empty Id, so the
            // comparison below and the per-type methods can read Name and Id without null checks.
            if((queryLocation == null)) {
                queryLocation = new SearchQueryCategory(string.Empty, System.Guid.Empty);
            }
            if((queryCategory == null)) {
                queryCategory = new SearchQueryCategory(string.Empty, System.Guid.Empty);
            }

            // A null queryTerm throws here. The trimmed text is what gets stored and sent to the
            // workers; the untrimmed queryTerm is only passed on to the per-type methods.
            string searchString = queryTerm.Trim();
            
            // Any change to term, location, local path, category or file type, or a request for
            // page zero, is a new search: every container is cancelled and dropped so the workers
            // start afresh. Example: the same query with pageNumber 0 and then 1 clears on the
            // first call only.
            if (so_SearchString != searchString
                || so_SearchLocation.Id != queryLocation.Id
                || so_SearchLocation.Name != queryLocation.Name
                || so_SearchLocalPath != queryLocalPath
                || so_SearchCategory.Id != queryCategory.Id 
                || so_SearchCategory.Name != queryCategory.Name
                || so_SearchType != SearchFileType
                || pageNumber == 0) {
                    this.ClearActiveSearchers();
            }
            
            // Stored only after the comparison above, so the next call compares against this
            // query.
            so_SearchString = searchString;
            so_SearchLocation = queryLocation;
            so_SearchLocalPath = queryLocalPath;
            so_SearchCategory = queryCategory;
            so_SearchType = SearchFileType;
            so_PageNumber = pageNumber;
            so_ItemsPerPage = itemsPerPage;
            so_PageItems = pageResults;

            // Each case builds its own location list and calls RunSearch; a type with no case here
            // starts no worker and raises no event.
            switch(this.SearchFileType) {
                case Belnotro.Search.Model.ResultsCollection.SearchType.Image:
                    this.searchImages(queryLocation, queryTerm, queryCategory);
                    break;
                case Belnotro.Search.Model.ResultsCollection.SearchType.Audio:
                    this.searchAudio(queryLocation, queryTerm, queryCategory);
                    break;
                case Belnotro.Search.Model.ResultsCollection.SearchType.Video:
                    this.searchVideos(queryLocation, queryTerm, queryCategory);
                    break;
                case Belnotro.Search.Model.ResultsCollection.SearchType.Animation:
                    this.searchAnimations(queryLocation, queryTerm, queryCategory);
                    break;
                case Belnotro.Search.Model.ResultsCollection.SearchType.Themes:
                    this.searchThemes(queryLocation, queryTerm, queryCategory);
                    break;
                case Belnotro.Search.Model.ResultsCollection.SearchType.Stories:
                    this.searchStories(queryLocation, queryTerm, queryCategory);
                    break;
                case Belnotro.Search.Model.ResultsCollection.SearchType.Templates:
                    this.searchTemplates(queryLocation, queryTerm, queryCategory);
                    break;
                case Belnotro.Search.Model.ResultsCollection.SearchType.Components:
                    this.searchComponents(queryLocation, queryTerm, queryCategory);
                    break;
            }
        }
                
        /// <summary>
        /// Workers stay in _searchers after this; the next RunSearch sees searchCancelled and
        /// clears them.
        /// </summary>
        public void CancelSearch() {
            foreach (Belnotro.Search.Model.SearcherContainer searcher in this._searchers.Values) {
                // The completed handler is detached before CancelAsync so these workers, when they
                // do finish, cannot raise SearchComplete after SearchCancelled.
                searcher.Worker.RunWorkerCompleted -= new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgw_RunWorkerCompleted);
                // CancelAsync only sets CancellationPending; the worker stays busy until its
                // DoWork returns, and only code that checks the worker stops early.
                searcher.Worker.CancelAsync();
            }

            this.searchCancelled = true;

            // Raised synchronously on the calling thread, before any worker has actually stopped.
            this.OnSearchCancelled();
        }

        /// <summary>
        /// Synchronized accessors lock on this instance, so subscriptions from several threads do
        /// not lose each other's handlers.
        /// </summary>
        public event Belnotro.Search.Model.ResultsItem.ItemsFoundEventHandler ItemsFound
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.itemsFoundHandler = ((Belnotro.Search.Model.ResultsItem.ItemsFoundEventHandler)(System.Delegate.Combine(this.itemsFoundHandler, value)));
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.itemsFoundHandler = ((Belnotro.Search.Model.ResultsItem.ItemsFoundEventHandler)(System.Delegate.Remove(this.itemsFoundHandler, value)));
            }
        }

        /// <summary>
        /// Same locking as ItemsFound; subscribers run on whatever thread the searcher raises
        /// ItemReady on.
        /// </summary>
        public event Belnotro.Search.Model.ResultsItem.ItemReadyEventHandler ItemReady
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.itemReadyHandler = ((Belnotro.Search.Model.ResultsItem.ItemReadyEventHandler)(System.Delegate.Combine(this.itemReadyHandler, value)));
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.itemReadyHandler = ((Belnotro.Search.Model.ResultsItem.ItemReadyEventHandler)(System.Delegate.Remove(this.itemReadyHandler, value)));
            }
        }
        
        /// <summary>
        /// User interface event that will be sent when a search has been completed
        /// </summary>
        public event System.EventHandler SearchComplete
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.searchCompleteHandler = ((System.EventHandler)(System.Delegate.Combine(this.searchCompleteHandler, value)));
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.searchCompleteHandler = ((System.EventHandler)(System.Delegate.Remove(this.searchCompleteHandler, value)));
            }
        }
        
        /// <summary>
        /// User interface event that will be sent when a search has been cancelled before completion
        /// </summary>
        public event System.EventHandler SearchCancelled
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.searchCancelledHandler = ((System.EventHandler)(System.Delegate.Combine(this.searchCancelledHandler, value)));
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.searchCancelledHandler = ((System.EventHandler)(System.Delegate.Remove(this.searchCancelledHandler, value)));
            }
        }
        
        /// <summary>
        /// The type of search to perform (audio, video, etc)
        /// </summary>
        public Belnotro.Search.Model.ResultsCollection.SearchType SearchFileType {
            get {
                return this._searchType;
            }
            // Setting the value starts or stops nothing; it takes effect at the next Search, which
            // compares it with so_SearchType.
            set {
                this._searchType = value;
            }
        }

        /// <summary>
        /// Cancels and forgets every container, resetting each flag so InitializeSearcher builds a
        /// fresh container and worker next time. Writing to _initializedSearchers inside the loop
        /// is allowed because the loop enumerates the keys of _searchers, a different dictionary.
        /// </summary>
        private void ClearActiveSearchers() {
            foreach (MediaSearcher.SearchLocation searcher in this._searchers.Keys) {
                this._initializedSearchers[searcher] = false;
                // A dropped worker is cancelled and loses the completed handler, so a late finish
                // never raises SearchComplete for the searchers that replace it.
                this._searchers[searcher].Worker.RunWorkerCompleted -= new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgw_RunWorkerCompleted);
                this._searchers[searcher].Worker.CancelAsync();
            }
            // Cleared after the loop, since removing entries while enumerating Keys would throw
            // InvalidOperationException.
            this._searchers.Clear();
        }

        /// <summary>
        /// Initializes a search provider for use
        /// </summary>
        /// <param name="searcherType">The search provider to initialize</param>
        private void InitializeSearcher(MediaSearcher.SearchLocation searcherType) {
            // Does nothing for a location already flagged, so calling it twice never adds a
            // duplicate key to _searchers.
            if (this._initializedSearchers[searcherType] == false) {
                Belnotro.Search.Interfaces.ISearcher newSearcher = null;
                Belnotro.Search.Model.SearcherContainer newSearcherContainer;
                switch(searcherType) {
                    case MediaSearcher.SearchLocation.Flickr:
                        newSearcher = new Belnotro.Search.Control.SearcherFlickr();
                        break;

                    case MediaSearcher.SearchLocation.Belnotro:
                        newSearcher = new Belnotro.Search.Control.SearcherBelnotro();
                        break;
                    
                    case MediaSearcher.SearchLocation.Google:
                        newSearcher = new Belnotro.Search.Control.SearcherGoogle();
                        break;
                    
                    case MediaSearcher.SearchLocation.Local:
                        newSearcher = new Belnotro.Search.Control.SearcherLocal();
                        break;
                    
                    case MediaSearcher.SearchLocation.Yahoo:
                        newSearcher = new Belnotro.Search.Control.SearcherYahoo();
                        break;

                    case MediaSearcher.SearchLocation.YouTube:
                        newSearcher = new Belnotro.Search.Control.SearcherYoutube();
                        break;
                }

                // Each location gets its own worker and results collection, so parallel searches
                // never share result storage.
                newSearcherContainer = new SearcherContainer(newSearcher, new BackgroundWorker(), new ResultsCollection());
                newSearcherContainer.Worker.WorkerReportsProgress = true;
                // Needed because CancelSearch and ClearActiveSearchers call CancelAsync, which
                // throws InvalidOperationException on a worker that does not support cancellation.
                newSearcherContainer.Worker.WorkerSupportsCancellation = true;
                newSearcherContainer.Worker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgw_DoWork);
                // Both handlers are attached once per container; CancelSearch and
                // ClearActiveSearchers detach only the completed handler.
                newSearcherContainer.Worker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgw_RunWorkerCompleted);
                this._searchers.Add(searcherType, newSearcherContainer);
                // Set only after the Add succeeds, keeping the flag in step with _searchers.
                this._initializedSearchers[searcherType] = true;
            }
        }

        
        /// <summary>
        /// An empty Id picks sources by Name: "Local Results" gives Local, "All" gives Local and
        /// Belnotro, and any other name gives Belnotro; a non-empty Id gives Belnotro.
        /// </summary>
        private void searchTemplates(SearchQueryCategory queryLocation, string queryTerm, SearchQueryCategory queryCategory) {
            // Build our list of sources to retrieve templates from
            List<MediaSearcher.SearchLocation> selectedSearchLocations = new System.Collections.Generic.List<MediaSearcher.SearchLocation>();
            if(queryLocation.Id == System.Guid.Empty) {
                switch(queryLocation.Name) {
                    case "Local Results":
                        selectedSearchLocations.Add(MediaSearcher.SearchLocation.Local);
                        break;
                    case "All":
                        selectedSearchLocations.Add(MediaSearcher.SearchLocation.Local);
                        selectedSearchLocations.Add(MediaSearcher.SearchLocation.Belnotro);
                        break;
                    default:
                        selectedSearchLocations.Add(MediaSearcher.SearchLocation.Belnotro);
                        break;
                }
            }
            else {
                selectedSearchLocations.Add(MediaSearcher.SearchLocation.Belnotro);
            }

            // Run the search against the selected sources
            this.RunSearch(ResultsCollection.SearchType.Templates, selectedSearchLocations, queryTerm);
        }

        /// <summary>
        /// Same scheme as searchTemplates, except that "Belnotro Web" selects Belnotro alone and an
        /// unmatched name falls back to Local.
        /// </summary>
        private void searchComponents(SearchQueryCategory queryLocation, string queryTerm, SearchQueryCategory queryCategory) {
            // Build our list of sources to retrieve components from
            List<MediaSearcher.SearchLocation> selectedSearchLocations = new System.Collections.Generic.List<MediaSearcher.SearchLocation>();
            if(queryLocation.Id == System.Guid.Empty) {
                switch(queryLocation.Name) {
                    case "Local Results":
                        selectedSearchLocations.Add(MediaSearcher.SearchLocation.Local);
                        break;
                    case "Belnotro Web":
                        selectedSearchLocations.Add(MediaSearcher.SearchLocation.Belnotro);
                        break;
                    case "All":
                        selectedSearchLocations.Add(MediaSearcher.SearchLocation.Local);
                        selectedSearchLocations.Add(MediaSearcher.SearchLocation.Belnotro);
                        break;
                    default:
                        selectedSearchLocations.Add(MediaSearcher.SearchLocation.Local);
                        break;
                }
            }
            else {
                selectedSearchLocations.Add(MediaSearcher.SearchLocation.Belnotro);
            }

            // Run the search against the selected sources
            this.RunSearch(ResultsCollection.SearchType.Components, selectedSearchLocations, queryTerm);
        }

        /// <summary>
        /// Flickr
        /// Google
        /// Local
        /// </summary>
        private void searchImages(SearchQueryCategory queryLocation, string queryTerm, SearchQueryCategory queryCategory) {
            // Build our list of sources to retrieve images from
            List<MediaSearcher.SearchLocation> selectedSearchLocations = new System.Collections.Generic.List<MediaSearcher.SearchLocation>();
            // Only an empty Id selects sources here; with any other Id the list stays empty, so
            // RunSearch drops every container, starts no worker and no SearchComplete follows.
            // Example: Name "Web" gives Google and Flickr, and an unmatched name gives Local,
            // Google and Flickr.
            if(queryLocation.Id == System.Guid.Empty) {
                switch(queryLocation.Name) {
                    case "Local Results":
                        selectedSearchLocations.Add(MediaSearcher.SearchLocation.Local);
                        break;
                    case "Web":
                        selectedSearchLocations.Add(MediaSearcher.SearchLocation.Google);
                        selectedSearchLocations.Add(MediaSearcher.SearchLocation.Flickr);
                        break;
                    default:
                        selectedSearchLocations.Add(MediaSearcher.SearchLocation.Local);
                        selectedSearchLocations.Add(MediaSearcher.SearchLocation.Google);
                        selectedSearchLocations.Add(MediaSearcher.SearchLocation.Flickr);
                        break;
                }
            }

            // Run the search against the selected sources
            this.RunSearch(ResultsCollection.SearchType.Image, selectedSearchLocations, queryTerm);
        }

        /// <summary>
        /// YouTube
        /// </summary>
        private void searchVideos(SearchQueryCategory queryLocation, string queryTerm, SearchQueryCategory queryCategory) {
            // Build our list of sources to retrieve videos from
            List<MediaSearcher.SearchLocation> selectedSearchLocations = new System.Collections.Generic.List<MediaSearcher.SearchLocation>();
            // "Web" gives YouTube only, an unmatched name gives Local and YouTube, and a non-empty
            // Id gives Belnotro.
            if(queryLocation.Id == System.Guid.Empty) {
                switch(queryLocation.Name) {
                    case "Local Results":
                        selectedSearchLocations.Add(MediaSearcher.SearchLocation.Local);
                        break;
                    case "Web":
                        selectedSearchLocations.Add(MediaSearcher.SearchLocation.YouTube);
                        break;
                    default:
                        selectedSearchLocations.Add(MediaSearcher.SearchLocation.Local);
                        selectedSearchLocations.Add(MediaSearcher.SearchLocation.YouTube);
                        break;
                }
            }
            else {
                selectedSearchLocations.Add(MediaSearcher.SearchLocation.Belnotro);
            }

            // Run the search against the selected sources
            this.RunSearch(ResultsCollection.SearchType.Video, selectedSearchLocations, queryTerm);
        }
        /// <summary>
        /// "Web" selects nothing, so no worker starts and no SearchComplete is raised; any other
        /// name gives Local, and a non-empty Id gives Belnotro.
        /// </summary>
        private void searchAudio(SearchQueryCategory queryLocation, string queryTerm, SearchQueryCategory queryCategory) {
            // Build our list of sources to retrieve audio from
            List<MediaSearcher.SearchLocation> selectedSearchLocations = new System.Collections.Generic.List<MediaSearcher.SearchLocation>();
            if(queryLocation.Id == System.Guid.Empty) {
                switch(queryLocation.Name) {
                    case "Web":
                        break;
                    case "Local Results":
                        selectedSearchLocations.Add(MediaSearcher.SearchLocation.Local);
                        break;
                    default:
                        selectedSearchLocations.Add(MediaSearcher.SearchLocation.Local);
                        break;
                }
            }
            else {
                selectedSearchLocations.Add(MediaSearcher.SearchLocation.Belnotro);
            }

            // Run the search against the selected sources
            this.RunSearch(ResultsCollection.SearchType.Audio, selectedSearchLocations, queryTerm);
        }
        /// <summary>
        /// Same location mapping as searchAudio.
        /// </summary>
        private void searchAnimations(SearchQueryCategory queryLocation, string queryTerm, SearchQueryCategory queryCategory) {
            // Build our list of sources to retrieve animations from
            List<MediaSearcher.SearchLocation> selectedSearchLocations = new System.Collections.Generic.List<MediaSearcher.SearchLocation>();
            if(queryLocation.Id == System.Guid.Empty) {
                switch(queryLocation.Name) {
                    case "Web":
                        break;
                    case "Local Results":
                        selectedSearchLocations.Add(MediaSearcher.SearchLocation.Local);
                        break;
                    default:
                        selectedSearchLocations.Add(MediaSearcher.SearchLocation.Local);
                        break;
                }
            }
            else {
                selectedSearchLocations.Add(MediaSearcher.SearchLocation.Belnotro);
            }

            // Run the search against the selected sources
            this.RunSearch(ResultsCollection.SearchType.Animation, selectedSearchLocations, queryTerm);
        }

        private void searchThemes(SearchQueryCategory queryLocation, string queryTerm, SearchQueryCategory queryCategory) {
            // The themes search points the local searcher at the themes directory regardless of
            // the caller's path; because so_SearchLocalPath now differs from what the caller
            // passed, the next Search call clears the searchers unless it passes this same path.
            this.so_SearchLocalPath = FileManager.Current.ThemesDirectory;

            // A named category narrows the path to a subfolder, e.g. a category named Nature gives
            // the themes directory combined with Nature; queryCategory is not null here because
            // Search replaces null.
            if(queryCategory != null && queryCategory.Id == System.Guid.Empty && queryCategory.Name != SearchQuery.CategoryNames.All) {
                this.so_SearchLocalPath = System.IO.Path.Combine(this.so_SearchLocalPath, queryCategory.Name);
            }

            // Build our list of sources to retrieve themes from
            List<MediaSearcher.SearchLocation> selectedSearchLocations = new System.Collections.Generic.List<MediaSearcher.SearchLocation>();
            // Same location mapping as searchAudio.
            if(queryLocation.Id == System.Guid.Empty) {
                switch(queryLocation.Name) {
                    case "Web":
                        break;
                    case "Local Results":
                        selectedSearchLocations.Add(MediaSearcher.SearchLocation.Local);
                        break;
                    default:
                        selectedSearchLocations.Add(MediaSearcher.SearchLocation.Local);
                        break;
                }
            }
            else {
                selectedSearchLocations.Add(MediaSearcher.SearchLocation.Belnotro);
            }

            // Run the search against the selected sources
            this.RunSearch(ResultsCollection.SearchType.Themes, selectedSearchLocations, queryTerm);
        }
        
        /// <summary>
        /// Same location mapping as searchTemplates.
        /// </summary>
        private void searchStories(SearchQueryCategory queryLocation, string queryTerm, SearchQueryCategory queryCategory) {
            // Build our list of sources to retrieve stories from
            List<MediaSearcher.SearchLocation> selectedSearchLocations = new System.Collections.Generic.List<MediaSearcher.SearchLocation>();
            if(queryLocation.Id == System.Guid.Empty) {
                switch(queryLocation.Name) {
                    case "Local Results":
                        selectedSearchLocations.Add(MediaSearcher.SearchLocation.Local);
                        break;
                    case "All":
                        selectedSearchLocations.Add(MediaSearcher.SearchLocation.Local);
                        selectedSearchLocations.Add(MediaSearcher.SearchLocation.Belnotro);
                        break;
                    default:
                        selectedSearchLocations.Add(MediaSearcher.SearchLocation.Belnotro);
                        break;
                }
            }
            else {
                selectedSearchLocations.Add(MediaSearcher.SearchLocation.Belnotro);
            }

            // Run the search against the selected sources
            this.RunSearch(ResultsCollection.SearchType.Stories, selectedSearchLocations, queryTerm);
        }
        /// <summary>
        /// Runs on a thread-pool thread once per started worker, with the worker's SearchLocation
        /// as e.Argument; it produces no result value, only the filled Results of that container
        /// and the forwarded events.
        /// </summary>
        private void bgw_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e) {
            // A search cancelled before this worker got going returns without contacting any
            // source.
            if(searchCancelled) {
                return;
            }

            MediaSearcher.SearchLocation searchLocation = (MediaSearcher.SearchLocation)e.Argument;
            // When TestConnection returns false the worker finishes without searching, and it
            // still counts toward SearchComplete through RunWorkerCompleted.
            if(this._searchers[searchLocation].Searcher.TestConnection()) {
                ResultsCollection localResults = this._searchers[searchLocation].Results;
                Belnotro.Search.Interfaces.ISearcher activeSearcher = this._searchers[searchLocation].Searcher;
                System.ComponentModel.BackgroundWorker activeWorker = this._searchers[searchLocation].Worker;

                // Initialize the search parameters
                localResults.RequestedSearchString = this.so_SearchString;
                localResults.RequestedSearchCategoryId = this.so_SearchCategory.Id;
                // Overwrites the type RunSearch wrote with the snapshot taken by Search.
                localResults.RequestedSearchType = this.so_SearchType;
                localResults.RequestedSearchLocationId = this.so_SearchLocation.Id;

                // Paging reaches the searcher only here: UpdateSearchers zeroes ResultsPerPage,
                // and RunSearch sets only the request fields.
                localResults.ResultsPerPage = this.so_ItemsPerPage;
                localResults.PageNumber = this.so_PageNumber;
                localResults.PageResults = this.so_PageItems;

                string name = activeSearcher.Name;
                try {
                    // Subscribed per run and removed in finally, so repeated searches with the
                    // same searcher do not stack handlers and each event is forwarded once.
                    activeSearcher.ItemsFound += new Belnotro.Search.Model.ResultsItem.ItemsFoundEventHandler(this.searcher_ItemsFound);
                    activeSearcher.ItemReady += new Belnotro.Search.Model.ResultsItem.ItemReadyEventHandler(this.searcher_ItemReady);
                    switch (searchLocation) {
                        // Local and Belnotro take extra arguments, the local path and the live
                        // search type, so they are called through their concrete types; the other
                        // sources use the ISearcher call.
                        case MediaSearcher.SearchLocation.Local:
                            ((SearcherLocal)(activeSearcher)).Search(localResults, this.so_SearchLocalPath, activeWorker);
                            break;
                        case MediaSearcher.SearchLocation.Belnotro:
                            // Exceptions from the Belnotro search stop here, so PreviousPageNumber
                            // is still updated for that source.
                            try {
                                ((SearcherBelnotro)(activeSearcher)).Search(this._searchType, localResults, activeWorker);
                            }
                            catch {}
                            break;
                        default:
                            activeSearcher.Search(localResults, activeWorker);
                            break;
                    }
                    // Reached only when the search returned without throwing; it records the page
                    // just searched.
                    localResults.PreviousPageNumber = localResults.PageNumber;
                }
                catch {}
                finally {
                    // Runs whether or not the search threw; any exception has already been
                    // swallowed by the empty catch, so the worker completes without an error
                    // result.
                    activeSearcher.ItemsFound -= new Belnotro.Search.Model.ResultsItem.ItemsFoundEventHandler(this.searcher_ItemsFound);
                    activeSearcher.ItemReady -= new Belnotro.Search.Model.ResultsItem.ItemReadyEventHandler(searcher_ItemReady);
                }
            }
        }

        /// <summary>
        /// Re-raises with this MediaSearcher as sender, so the sender alone does not tell
        /// subscribers which source found the items; handlers run on the thread that raised the
        /// searcher's event.
        /// </summary>
        private void searcher_ItemsFound(object sender, Belnotro.Search.Model.ResultsItem.ItemsFoundEventArgs e) {
            if (this.itemsFoundHandler != null) {
                this.itemsFoundHandler(this, e);
            }
        }

        /// <summary>
        /// Same forwarding as searcher_ItemsFound, for the ItemReady event.
        /// </summary>
        private void searcher_ItemReady(object sender, ResultsItem.ItemReadyEventArgs e) {
            if (this.itemReadyHandler != null) {
                this.itemReadyHandler(this, e);
            }
        }

        /// <summary>
        /// Called for every worker that still has this handler; only a completion that finds no
        /// worker busy raises SearchComplete. Example: with Google and Flickr running, Google
        /// finishing first sees Flickr busy and does nothing, then Flickr finishing raises the
        /// event.
        /// </summary>
        private void bgw_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e) {
            if (this.WorkersBusy == false) {
                this.OnSearchComplete();
            }
        }
        
        /// <summary>
        /// Called when a search has been completed
        /// </summary>
        protected virtual void OnSearchComplete() {
            // With no subscribers the delegate is null, and the check avoids a
            // NullReferenceException.
            if ((this.searchCompleteHandler != null)) {
                this.searchCompleteHandler(this, System.EventArgs.Empty);
            }
        }
        
        /// <summary>
        /// Called when a search has been cancelled before completion
        /// </summary>
        protected virtual void OnSearchCancelled() {
            // Same null guard as OnSearchComplete.
            if ((this.searchCancelledHandler != null)) {
                this.searchCancelledHandler(this, System.EventArgs.Empty);
            }
        }

        /// <summary>
        /// Brings _searchers in line with the requested locations: kept containers keep their
        /// worker but have their results emptied, others are dropped, and missing ones are created.
        /// </summary>
        private void UpdateSearchers(System.Collections.Generic.List<MediaSearcher.SearchLocation> searchLocations) {
            // Remove or clear inactive searchers
            List<MediaSearcher.SearchLocation> toRemove = new System.Collections.Generic.List<MediaSearcher.SearchLocation>();

            foreach (System.Collections.Generic.KeyValuePair<MediaSearcher.SearchLocation, Belnotro.Search.Model.SearcherContainer> containerObject in this._searchers) {
                if(searchLocations.Contains(containerObject.Key)) {
                    SearcherContainer sc = containerObject.Value;
                    // Resets the kept results to empty values; RunSearch and bgw_DoWork write the
                    // request and paging fields again before the searcher reads them, and
                    // PageNumber and PreviousPageNumber are left as they were.
                    sc.Results.ResultsPerPage = 0;
                    sc.Results.ResultsItems.Clear();
                    sc.Results.RequestedSearchString = string.Empty;
                    sc.Results.RequestedSearchCategoryId = System.Guid.Empty;
                    sc.Results.RequestedSearchType = ResultsCollection.SearchType.Image;
                    sc.Results.RequestedSearchLocationId = System.Guid.Empty;
                    
                    sc.Results.TotalResults = 0;
                }
                else {
                    // Collected first because removing from _searchers inside the foreach would
                    // throw InvalidOperationException.
                    toRemove.Add(containerObject.Key);
                }
            }

            foreach(MediaSearcher.SearchLocation location in toRemove) {
                // Any worker dropped here was idle at RunSearch's WorkersBusy check, since busy
                // ones were cancelled and cleared before this call.
                this._initializedSearchers[location] = false;
                this._searchers.Remove(location);
            }

            // Add new searchers
            foreach(MediaSearcher.SearchLocation location in searchLocations) {
                // InitializeSearcher repeats this check, so the test here only saves a call.
                if(!this._initializedSearchers[location]) {
                    this.InitializeSearcher(location);
                }
            }
        }

        /// <summary>
        /// Order matters: cancel any running search, drop its containers, clear the cancel flag,
        /// then build and start the new set; starting before the flag is cleared would make each
        /// new DoWork return at once.
        /// </summary>
        private void RunSearch(ResultsCollection.SearchType searchType, List<MediaSearcher.SearchLocation> searchLocations, string queryTerm) {
            // A busy search is cancelled, which raises SearchCancelled to subscribers before the
            // new search starts.
            if (this.WorkersBusy) {
                this.CancelSearch();
            }

            // Also catches a cancel made by an earlier CancelSearch call, so cancelled workers are
            // not reused.
            if(this.searchCancelled) {
                this.ClearActiveSearchers();
            }

            this.searchCancelled = false;

            // Setup the active searchers
            this.UpdateSearchers(searchLocations);

            // Initialize the search parameters
            foreach (System.Collections.Generic.KeyValuePair<MediaSearcher.SearchLocation, Belnotro.Search.Model.SearcherContainer> containerObject in this._searchers) {
                // RunWorkerAsync throws InvalidOperationException on a busy worker, so busy ones
                // are skipped and keep their current run.
                if (containerObject.Value.Worker.IsBusy == false) {
                    containerObject.Value.Results.RequestedSearchString = this.so_SearchString;
                    containerObject.Value.Results.RequestedSearchCategoryId = this.so_SearchCategory.Id;
                    containerObject.Value.Results.RequestedSearchType = this.so_SearchType;
                    containerObject.Value.Results.RequestedSearchLocationId = this.so_SearchLocation.Id;
                    // Written after so_SearchType, so the type passed by the per-type method is
                    // what stands until bgw_DoWork writes so_SearchType again.
                    containerObject.Value.Results.RequestedSearchType = searchType;

                    // The key is passed as the argument so bgw_DoWork, shared by all workers,
                    // knows which container it serves.
                    containerObject.Value.Worker.RunWorkerAsync(containerObject.Key);
                }
            }
        }

        /// <summary>
        /// True if any container's worker is busy; with no containers it is false.
        /// </summary>
        private bool WorkersBusy {
            get {
                bool busy = false;
                foreach (Belnotro.Search.Model.SearcherContainer containerObject in _searchers.Values) {
                    if (containerObject.Worker.IsBusy) {
                        busy = true;
                        break;
                    }
                }
                return busy;
            }
        }

        /// <summary>
        /// Keys for both maps; None has no case in InitializeSearcher and no per-type method adds
        /// it.
        /// </summary>
        private enum SearchLocation {
            Flickr,
            Belnotro,
            Google,
            Local,
            Yahoo,
            YouTube,
            None
        }
    }
}
