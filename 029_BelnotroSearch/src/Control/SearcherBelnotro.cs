/*
 * Queries the app's own item service for templates or stories that match a ResultsCollection's
 * request, and writes the matches back into that collection. The typed Search overload copies the
 * query, category, group, page size and page index into an ItemSearchRequest and calls the service
 * once. It then walks the returned items: each item with a positive FileSize is added, has its
 * thumbnail fetched and is announced through ItemReady, and each other item raises ItemsFound with
 * -1. The total is announced through ItemsFound only for page 0. The list and total are assigned
 * in a finally block, so they are published even when the loop stops early.
 */
using System.ComponentModel;
using System.Collections.Generic;

using Belnotro.AppCloud;
using Belnotro.AppCloud.Services;
using Belnotro.Search.Interfaces;
using Belnotro.Search.Model;

namespace Belnotro.Search.Control
{
    public class SearcherBelnotro : ISearcher
    {
        public event ResultsItem.ItemsFoundEventHandler ItemsFound;
        public event ResultsItem.ItemReadyEventHandler ItemReady;

        /// <summary>
        /// Returned by Name and sent with every ItemsFound event this class raises.
        /// </summary>
        private string _Name = "Belnotro Community";

        public SearcherBelnotro()
        {
        }

        /// <summary>
        /// Asks the AppCloud service manager for a new item search service on each call.
        /// </summary>
        private Belnotro.AppCloud.Services.IItemSearchService GetSearchClient()
        {
            return Belnotro.AppCloud.Instance.ServiceManager.CreateItemSearchService();
        }

        #region ISearcher Members

        public string Name
        {
            get { return _Name; }
        }

        /// <summary>
        /// Reports the source as reachable without contacting any service.
        /// </summary>
        public bool TestConnection()
        {
            return true;
        }

        /// <summary>
        /// This overload sends no query; it only resets the collection to an empty result list with
        /// a total of zero.
        /// </summary>
        public void Search(ResultsCollection resultsCollection, BackgroundWorker worker)
        {
            resultsCollection.ResultsItems = new List<ResultsItem>();
            resultsCollection.TotalResults = 0;
        }

        /// <summary>
        /// Runs one page of a typed search. The Template and Story cases repeat the same steps and
        /// differ only in ItemType and in the wrapper class used for results.
        /// </summary>
        public void Search(ResultsCollection.SearchType searchType, ResultsCollection resultsCollection, BackgroundWorker worker)
        {
            List<ResultsItem> files = new List<ResultsItem>();
            long totalItems = 0;
        
            switch (searchType)
            {
                // A Component search sends no request and leaves before either finally block, so
                // the collection keeps its existing items and total.
                case ResultsCollection.SearchType.Component:
                    break;

                case ResultsCollection.SearchType.Template:
                    ItemSearchRequest templateRequest = new ItemSearchRequest();
                    templateRequest.ItemType = ItemType.Template;
                    templateRequest.Query = resultsCollection.RequestedSearchString;
                    templateRequest.CategoryId = resultsCollection.RequestedSearchCategoryId;
                    templateRequest.GroupId = resultsCollection.RequestedSearchLocationId;
                    // Results are ordered by name on the service side. The page index is passed
                    // through unchanged, so collection page 0 is sent as CurrentPageIndex 0.
                    templateRequest.OrderBy = "Name";
                    templateRequest.CountPerPage = resultsCollection.ResultsPerPage;
                    templateRequest.CurrentPageIndex = resultsCollection.PageNumber;

                    // There is no catch, so a service failure reaches the caller. The finally
                    // still runs first and stores whatever was gathered, which is an empty list
                    // and a total of 0 if nothing was read.
                    try
                    {
                        ItemSearchService templateService = new ItemSearchService();
                        SearchResultOf_Item templateResults = templateService.Search(templateRequest);
                        if (templateResults != null && templateResults.Items != null)
                        {
                            // Cancelled before any item is read: returning here still runs the
                            // finally, which writes an empty list and a total of 0.
                            if (worker != null && worker.CancellationPending)
                                return;

                            totalItems = templateResults.TotalResults;

                            // The grand total is announced only on the first page, so listeners
                            // hear it once per search and not once per page.
                            if (resultsCollection.PageNumber == 0 && ItemsFound != null)
                                ItemsFound(this, new ResultsItem.ItemsFoundEventArgs(totalItems, Name));

                            foreach (AppCloud.Item item in templateResults.Items)
                            {
                                // Cancelled partway through the page: the loop stops, and the
                                // finally publishes the items gathered so far along with the full
                                // service total.
                                if (worker != null && worker.CancellationPending)
                                    break;

                                ResultsTemplate resultsItem = new ResultsTemplate(item);
                                // Only items with a positive size are kept. For a page of 10 where
                                // 2 items report size 0, 8 items are added and ItemsFound fires
                                // twice with -1.
                                if (resultsItem.FileSize > 0)
                                {
                                    files.Add(resultsItem);
                                    // The thumbnail is fetched before ItemReady fires, so handlers
                                    // get an item whose thumbnail request has already run.
                                    resultsItem.GetThumbnailImage();
                                    if (ItemReady != null)
                                        ItemReady(this, new ResultsItem.ItemReadyEventArgs(resultsItem));
                                }
                                else
                                {
                                    if (ItemsFound != null)
                                        ItemsFound(this, new ResultsItem.ItemsFoundEventArgs(-1, Name));
                                }
                            }
                        }
                    }
                    finally
                    {
                        resultsCollection.ResultsItems = files;
                        resultsCollection.TotalResults = totalItems;
                    }
                    break;

                // Same steps as the Template case, but with ItemType.Story and ResultsStory
                // wrappers.
                case ResultsCollection.SearchType.Story:
                    ItemSearchRequest storyRequest = new ItemSearchRequest();
                    storyRequest.ItemType = ItemType.Story;
                    storyRequest.Query = resultsCollection.RequestedSearchString;
                    storyRequest.CategoryId = resultsCollection.RequestedSearchCategoryId;
                    storyRequest.GroupId = resultsCollection.RequestedSearchLocationId;
                    storyRequest.OrderBy = "Name";
                    storyRequest.CountPerPage = resultsCollection.ResultsPerPage;
                    storyRequest.CurrentPageIndex = resultsCollection.PageNumber;

                    try
                    {
                        ItemSearchService storyService = new ItemSearchService();
                        SearchResultOf_Item storyResults = storyService.Search(storyRequest);
                        if (storyResults != null && storyResults.Items != null)
                        {
                            if (worker != null && worker.CancellationPending)
                                return;

                            totalItems = storyResults.TotalResults;

                            if (resultsCollection.PageNumber == 0 && ItemsFound != null)
                                ItemsFound(this, new ResultsItem.ItemsFoundEventArgs(totalItems, Name));

                            foreach (AppCloud.Item item in storyResults.Items)
                            {
                                if (worker != null && worker.CancellationPending)
                                    break;

                                ResultsStory resultsItem = new ResultsStory(item);
                                if (resultsItem.FileSize > 0)
                                {
                                    files.Add(resultsItem);
                                    resultsItem.GetThumbnailImage();
                                    if (ItemReady != null)
                                        ItemReady(this, new ResultsItem.ItemReadyEventArgs(resultsItem));
                                }
                                else
                                {
                                    if (ItemsFound != null)
                                        ItemsFound(this, new ResultsItem.ItemsFoundEventArgs(-1, Name));
                                }
                            }
                        }
                    }
                    finally
                    {
                        resultsCollection.ResultsItems = files;
                        resultsCollection.TotalResults = totalItems;
                    }
                    break;
            }
        }

        #endregion
    }
}
