/*
 * Searches Flickr photos through the FlickrNet client for one page of a ResultsCollection's
 * request, and stores the wrapped photos back in that collection. A blank or whitespace-only
 * search string returns at once and leaves the collection untouched. Photos are ranked by
 * relevance with all extras requested. Each photo with a positive FileSize has its thumbnail
 * fetched and is announced through ItemReady; each other photo raises ItemsFound with -1. The list
 * and total are written in a finally block, so a cancelled or failing search still sets both
 * together.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;

using Belnotro.Search.Interfaces;
using Belnotro.Search.Model;

using FlickrNet;

namespace Belnotro.Search.Control
{
    public class SearcherFlickr : ISearcher
    {
        private const string APIKEY = "YOUR_FLICKR_API_KEY";
        private const string _Name = "Flickr";
        
        public event ResultsItem.ItemsFoundEventHandler ItemsFound;
        public event ResultsItem.ItemReadyEventHandler ItemReady;

        #region ISearch Members

        public string Name
        {
            get { return _Name; }
        }

        /// <summary>
        /// Reports the service as reachable without any network call.
        /// </summary>
        public bool TestConnection()
        {
            return true;
        }

        public void Search(ResultsCollection resultsCollection, BackgroundWorker worker)
        {
            // Because of Trim(), a string of only spaces also skips the search, and the
            // collection's previous items and total stay as they were.
            if (resultsCollection.RequestedSearchString.Trim() == string.Empty)
                return;

            
            // Prepare the arguments for search
            List<ResultsItem> images = new List<ResultsItem>();
            long totalItems = 0;
            resultsCollection.TotalResults = 0;


            try
            {
                PhotoSearchOptions options = new PhotoSearchOptions();
                options.Text = resultsCollection.RequestedSearchString;
                options.PageSize = resultsCollection.ResultsPerPage;
                options.SortOrder = PhotoSearchSortOrder.Relevance;
                // Flickr numbers pages from 1 and the collection numbers them from 0, so
                // PageNumber 0 requests page 1 and PageNumber 3 requests page 4.
                options.Page = resultsCollection.PageNumber + 1;
                options.Extras = PhotoSearchExtras.All;

                Flickr flickRobot = new Flickr(APIKEY, "");
                PhotoCollection photos = flickRobot.PhotosSearch(options);

                if (photos != null)
                {
                    // If cancellation is seen after the request returns, the finally publishes an
                    // empty list and a total of 0.
                    if (worker != null && worker.CancellationPending)
                        return;

                    totalItems = photos.TotalItems;

                    if (resultsCollection.PageNumber == 0 && ItemsFound != null)
                        ItemsFound(this, new ResultsItem.ItemsFoundEventArgs(totalItems, Name));
                    
                    foreach (Photo photo in photos)
                    {
                        // Breaking on cancellation keeps the photos already wrapped, and they are
                        // published with the full Flickr total.
                        if (worker != null && worker.CancellationPending)
                            break;

                        ResultsImage resultsImage = new ResultsImage(photo);

                        if (resultsImage.FileSize > 0)
                        {
                            images.Add(resultsImage);

                            resultsImage.GetThumbnailImage();

                            if (ItemReady != null)
                                ItemReady(this, new ResultsItem.ItemReadyEventArgs(resultsImage));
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
                resultsCollection.ResultsItems = images;
                resultsCollection.TotalResults = totalItems;
            }
        }

        #endregion


    }
}
