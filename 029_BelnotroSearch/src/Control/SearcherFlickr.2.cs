/*
 * Runs one page of a Flickr photo search and reports results through events as they are built.
 * Search reads the query, page and page size from the ResultsCollection and asks Flickr for public
 * photos with a fixed license filter. It wraps each photo that has a medium-size URL and a
 * positive content length in a ResultsImage, and fetches that image's thumbnail before raising
 * ItemReady. On the first page it raises ItemsFound with the total count, and each rejected photo
 * raises ItemsFound with -1. Whatever was gathered, even after a cancel or an error, is written
 * back to the collection in the finally block.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net;
using System.Configuration;
using Belnotro.Search.Interfaces;
using Belnotro.Search.Model;

namespace Belnotro.Search.Control
{
    public class SearcherFlickr : ISearcher
    {
        private string _Name = "Flickr";
        /// <summary>
        /// A single client is created by the field initializer, and every search on this instance
        /// goes through it.
        /// </summary>
        private FlickrNet.Flickr _flickr = new FlickrNet.Flickr(@"YOUR_FLICKR_API_KEY", @"YOUR_FLICKR_SHARED_SECRET");

        public SearcherFlickr()
        {
        }

        private FlickrNet.Flickr FlickrObject
        {
            get
            {
                return this._flickr;
            }
        }

        #region ISearcher

        public string Name
        {
            get { return _Name; }
        }

        

        /// <summary>
        /// Resolves the host of the appSettings key "Search.Flickr.TestHost", else www.flickr.com.
        /// </summary>
        public bool TestConnection()
        {
            // Only the DNS lookup is attempted, with no HTTP request; any exception from it yields
            // false.
            try
            {
                IPHostEntry hostEntry = Dns.GetHostEntry(ConfigurationManager.AppSettings["Search.Flickr.TestHost"] ?? "www.flickr.com");
                return true;
            }
            catch
            {
                return false;
            }
        }

        public void Search(ResultsCollection resultsCollection, BackgroundWorker worker)
        {
            // A blank or whitespace-only query returns before the try, so the collection's items
            // and total stay as they were.
            if (resultsCollection.RequestedSearchString.Trim() == string.Empty ) { return; }
            int iPage = resultsCollection.PageNumber;
            List<ResultsItem> searchResults = new List<ResultsItem>();
            long resultsTotalAvailable = 0;
            // While the request is in flight the collection reports zero results; the finally
            // block sets the final count.
            resultsCollection.TotalResults = 0;

            string searchString = resultsCollection.RequestedSearchString;
            FlickrNet.PhotoSearchOptions options = new FlickrNet.PhotoSearchOptions();
            options.Text = searchString;
            options.PerPage = resultsCollection.ResultsPerPage;
            // Flickr's pages count from 1, while the Yahoo searcher multiplies the page number by
            // the page size to get a start offset.
            options.Page = iPage + 1;
            options.PrivacyFilter = FlickrNet.PrivacyFilter.PublicPhotos;
            options.License = 4;

            try
            {
                FlickrNet.Photos result = FlickrObject.PhotosSearch(options);
                if (result != null && result.PhotoCollection != null)
                {
                    // Cancellation is checked after the blocking request; returning here still
                    // runs finally, which stores an empty list and a zero total.
                    if (worker != null && worker.CancellationPending)
                    {
                        return;
                    }

                    resultsTotalAvailable = result.TotalPhotos;
                    // The total is announced only for page 0, so fetching later pages does not
                    // raise it again.
                    if (resultsCollection.PageNumber == 0 && ItemsFound != null)
                    {
                        ItemsFound(this, new ResultsItem.ItemsFoundEventArgs(resultsTotalAvailable, this.Name));
                    }

                    foreach (FlickrNet.Photo photo in result.PhotoCollection)
                    {
                        if (worker != null && worker.CancellationPending)
                        {
                            // Stopping mid-page keeps the photos already added, and finally stores
                            // them.
                            break;
                        }

                        bool validPhoto = true;

                        // A throw while reading MediumUrl marks this photo invalid instead of
                        // ending the whole page.
                        try
                        {
                            validPhoto = !(string.IsNullOrEmpty(photo.MediumUrl));
                        }
                        catch
                        {
                            validPhoto = false;
                        }

                        if (validPhoto)
                        {
                            ResultsImage result2 = new ResultsImage(photo);

                            // FileSize comes from FileUtil.GetContentLengthFromUrl on the medium
                            // URL; a size of zero or less is treated as a dead link.
                            if (result2.FileSize > 0)
                            {
                                searchResults.Add(result2);
                                // The thumbnail is fetched before ItemReady is raised, on the
                                // thread that called Search.
                                result2.GetThumbnailImage();
                                if (ItemReady != null)
                                {
                                    ItemReady(this, new ResultsItem.ItemReadyEventArgs(result2));

                                }


                            }
                            else
                            {
                                validPhoto = false;
                            }
                        }

                        // This covers both an empty or unreadable medium URL and a zero content
                        // length.
                        if (!validPhoto)
                        {
                            if (ItemsFound != null)
                            {
                                // the item was dead, let's notify the UI and have it adjust the results found.
                                ItemsFound(this, new ResultsItem.ItemsFoundEventArgs(-1, this.Name));

                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Wraps the failure in a plain Exception with the same message and no inner
                // exception; the finally block runs before it propagates.
                throw new Exception(ex.Message);
            }
            finally
            {
                // Runs on every exit from the try, so partial results from a cancel or an
                // exception still reach the collection.
                resultsCollection.ResultsItems = searchResults;
                resultsCollection.TotalResults = resultsTotalAvailable;

            }
        }

        /// <summary>
        /// Raised with the page total on page 0, and with -1 for each dropped photo.
        /// </summary>
        public event ResultsItem.ItemsFoundEventHandler ItemsFound;

        /// <summary>
        /// Raised once per accepted photo, after its thumbnail fetch.
        /// </summary>
        public event ResultsItem.ItemReadyEventHandler ItemReady;

        #endregion ISearcher
    }
}
