/*
 * Holds together one searcher, the BackgroundWorker that drives it, the ResultsCollection it fills
 * and a thread reference. It is a plain settable bundle with no logic of its own.
 */
using System.ComponentModel;
using System.Threading;
using Belnotro.Search.Interfaces;

namespace Belnotro.Search.Model
{
    public class SearcherContainer
    {
        private ISearcher _Searcher;
        private BackgroundWorker _Worker;
        private ResultsCollection _Results;
        /// <summary>
        /// This class only stores the thread; nothing here starts, joins or aborts it.
        /// </summary>
        private Thread _ThisThread;
        

        /// <summary>
        /// The parameterless constructor leaves all four references null until the setters run.
        /// </summary>
        public SearcherContainer()
        {
        }

        public SearcherContainer(ISearcher searcher, BackgroundWorker worker, ResultsCollection results)
        {
            _Searcher = searcher;
            _Worker = worker;
            _Results = results;
        }

        public ISearcher Searcher
        {
            get { return _Searcher; }
            set { _Searcher = value; }
        }

        public BackgroundWorker Worker
        {
            get { return _Worker; }
            set { _Worker = value; }
        }

        public ResultsCollection Results
        {
            get { return _Results; }
            set { _Results = value; }
        }

        public Thread ThisThread
        {
            get { return _ThisThread; }
            set { _ThisThread = value; }
        }

    }
}
