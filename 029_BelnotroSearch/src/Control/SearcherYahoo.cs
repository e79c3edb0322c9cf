/*
 * Runs one page of a Yahoo image search and reports results through the same events as the other
 * searchers. Search builds a YahooImageRequest from the collection's query, page and page size,
 * with adult content off, all-words matching and any coloration. It then wraps each returned image
 * in a ResultsImage. Images with a positive file size get their thumbnail fetched and are
 * announced by ItemReady; the rest raise ItemsFound with -1, and page 0 also raises ItemsFound
 * with the reported total. Items gathered so far and the total are stored on the collection in the
 * finally block.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Configuration;
using System.ComponentModel;
using Belnotro.Search.Interfaces;
using Belnotro.Search.Model;
using Belnotro.Search.Control.YahooAPI;

namespace Belnotro.Search.Control
{
    public class SearcherYahoo : ISearcher
    {
        private string _Name = "Yahoo!";


        public SearcherYahoo()
        {
        }

        #region ISearcher

        public string Name
        {
            get { return _Name; }
        }

        /// <summary>
        /// Resolves the host of the appSettings key "Search.Yahoo.TestHost", else www.yahoo.com.
        /// </summary>
        public bool TestConnection()
        {
            try
            {
                // Only the DNS lookup is tried; any exception returns false.
                IPHostEntry hostEntry = Dns.GetHostEntry(ConfigurationManager.AppSettings["Search.Yahoo.TestHost"] ?? "www.yahoo.com");
                return true;
            }
            catch
            {
                return false;
            }
        }

        public void Search(ResultsCollection resultsCollection, BackgroundWorker worker)
        {

            // A blank query returns before the try, leaving the collection's items and total
            // untouched.
            if (resultsCollection.RequestedSearchString.Trim() == string.Empty)
            { return; }

            int iPage = resultsCollection.PageNumber;
            List<ResultsItem> searchResults = new List<ResultsItem>();
            long resultsTotalAvailable = 0;
            resultsCollection.TotalResults = 0;

            YahooImageRequest request = new YahooImageRequest();
            request.ApplicationId = "YOUR_YAHOO_APP_ID";
            // The start offset is page times page size: page 2 with 20 per page asks for results
            // from offset 40.
            request.Start = resultsCollection.ResultsPerPage * iPage;
            request.ResultCount = resultsCollection.ResultsPerPage;
            request.IsAdultOk = false;
            request.SearchType = YahooSearchType.All;
            request.Coloration = Coloration.Any;
            request.Query = resultsCollection.RequestedSearchString;


            try
            {
                YahooImageResponse response = request.GetResponse();

                if (response != null && response.Images != null)
                {

                    // Checked after the blocking request; returning still runs finally, which
                    // stores an empty list and a zero total.
                    if (worker != null && worker.CancellationPending)
                    {
                        return;
                    }

                    // long.Parse throws on a null or non-numeric total; the catch rethrows it, and
                    // finally stores an empty list with a zero total.
                    resultsTotalAvailable = long.Parse(response.TotalResultsAvailable);
                    if (resultsCollection.PageNumber == 0 && ItemsFound != null)
                    {
                        ItemsFound(this, new ResultsItem.ItemsFoundEventArgs(resultsTotalAvailable, this.Name));
                    }

                    foreach (YahooImage yahooImage in response.Images)
                    {
                        if (worker != null && worker.CancellationPending)
                        {
                            break;
                        }
                        ResultsImage result = new ResultsImage(yahooImage);
                        // FileSize is parsed from the size Yahoo reports, so an unparsable value
                        // gives 0 and the image is dropped here.
                        if (result.FileSize > 0)
                        {
                            searchResults.Add(result);
                            result.GetThumbnailImage();
                            if (ItemReady != null)
                            {
                                ItemReady(this, new ResultsItem.ItemReadyEventArgs(result));

                            }
                        }
                        else if (ItemsFound != null)
                        {
                            // the item was dead, let's notify the UI and have it adjust the results found.
                            ItemsFound(this, new ResultsItem.ItemsFoundEventArgs(-1, this.Name));

                        }

                    }
                }

            }
            catch (Exception ex)
            {
                // Rethrows as a plain Exception with only the message; finally runs before it
                // leaves.
                throw new Exception(ex.Message);
            }
            finally
            {
                resultsCollection.ResultsItems = searchResults;
                resultsCollection.TotalResults = resultsTotalAvailable;
            }

        }





        public event ResultsItem.ItemsFoundEventHandler ItemsFound;

        public event ResultsItem.ItemReadyEventHandler ItemReady;


        #endregion 

    }
}
