/*
 * Fetches one page of image results through GoogleAPI.GoogleService.SearchImages and stores them
 * in a ResultsCollection. The request uses a zero-based start offset computed from the page
 * number, moderate safe-search filtering, and a query whose whitespace runs are turned into '+'.
 * Images with a positive FileSize are kept, have their thumbnail fetched and raise ItemReady;
 * other images raise ItemsFound with -1. Exceptions reach the caller rewrapped, and the finally
 * block stores the list and total before they do.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Net;
using System.Configuration;

using Belnotro.Search.Interfaces;
using Belnotro.Search.Model;

namespace Belnotro.Search.Control
{
    public class SearcherGoogle : ISearcher
    {
        /// <summary>
        /// This field is public and writable, so callers can change the name that Name reports and
        /// that ItemsFound events carry.
        /// </summary>
        public string _Name = "Google";

        public event ResultsItem.ItemsFoundEventHandler ItemsFound;
        public event ResultsItem.ItemReadyEventHandler ItemReady;

        public string Name
        {
            get { return _Name; }
        }

        /// <summary>
        /// Only resolves the host name through DNS (the appSettings key "Search.Google.TestHost",
        /// else www.google.com); no request is sent to the search service.
        /// </summary>
        public bool TestConnection()
        {
            try
            {
                // Any exception from the lookup, including an unknown host, gives false. The
                // resolved entry itself is never read.
                IPHostEntry entry = Dns.GetHostEntry(ConfigurationManager.AppSettings["Search.Google.TestHost"] ?? "www.google.com");
                return true;
            }
            catch
            {
                return false;
            }
        }

        #region ISearch Members

        public void Search(ResultsCollection resultsCollection, System.ComponentModel.BackgroundWorker worker)
        {
            if (resultsCollection.RequestedSearchString.Trim() == string.Empty)
            {
                return;
            }

            // Prepare the arguments for search
            int i = resultsCollection.PageNumber;
            List<ResultsItem> images = new List<ResultsItem>();
            long totalItems = 0;
            // The offset is zero-based: PageNumber 2 at 8 results per page gives start 16 and
            // count 8.
            int start = (int)(resultsCollection.ResultsPerPage) * i;
            int count = resultsCollection.ResultsPerPage;
            resultsCollection.TotalResults = 0;

            GoogleAPI.SafeSearchFiltering safeSearch = GoogleAPI.SafeSearchFiltering.Moderate;

            // Each run of whitespace becomes a single '+', so "red  car\tnight" is sent as
            // "red+car+night".
            string searchString = Regex.Replace(resultsCollection.RequestedSearchString, @"\s{1,}", "+");


            try
            {
                GoogleAPI.GoogleResponse images_full = GoogleAPI.GoogleService.SearchImages(searchString, start, count, false, safeSearch);

                if (images_full != null && images_full.Results != null)
                {                               
                    // Cancellation here returns before any total is read, and the finally then
                    // stores an empty list and 0.
                    if (worker != null && worker.CancellationPending)
                        return;

                    totalItems = images_full.TotalResultsAvailable;

                    // Only page 0 announces the number of results available.
                    if (resultsCollection.PageNumber == 0 && ItemsFound != null)
                        ItemsFound(this, new ResultsItem.ItemsFoundEventArgs(totalItems, Name));

                    foreach (GoogleAPI.GoogleImage googleImage in images_full.Results)
                    {
                        if (worker != null && worker.CancellationPending)
                            break;

                        ResultsImage resultsImage = new ResultsImage(googleImage);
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
            catch (Exception ex)
            {
                // The exception is rethrown as a plain Exception that holds only the original
                // message, so its original type and inner exception are not passed on.
                throw new Exception(ex.Message);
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
