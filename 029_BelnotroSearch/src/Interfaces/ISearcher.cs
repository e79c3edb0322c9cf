/*
 * Contract each search backend meets: a display name, a reachability check, a paged Search that
 * fills a ResultsCollection, and two progress events.
 */
using System.ComponentModel;
using Belnotro.Search.Model;

namespace Belnotro.Search.Interfaces
{
    public interface ISearcher
    {
        string Name { get; }
        bool TestConnection();
        void Search(ResultsCollection resultsCollection, BackgroundWorker worker);

        event ResultsItem.ItemsFoundEventHandler ItemsFound;

        event ResultsItem.ItemReadyEventHandler ItemReady;

    }
}
