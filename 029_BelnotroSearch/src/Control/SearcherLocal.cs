using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

using Belnotro.Domain.Management;
using Belnotro.ModelComponentDB.Data;
using Belnotro.Search.Interfaces;
using Belnotro.Search.Model;

namespace Belnotro.Search.Control
{
    /// <summary>
    /// Searches the user's own media: the files of the requested kind in a folder whose names hold
    /// a search word, and the templates and components of the local database. An empty search
    /// string finds every file of the kind.
    /// </summary>
    public class SearcherLocal : ISearcher
    {
        public event ResultsItem.ItemsFoundEventHandler ItemsFound;
        public event ResultsItem.ItemReadyEventHandler ItemReady;

        /// <summary>
        /// This is the name passed with ItemsFound.
        /// </summary>
        private string _Name = "Local";

        private delegate bool FileCriteria(string file, Guid categoryId, string[] searchTags);

        private delegate ResultsItem FileResult(FileInfo fileInfo);

        public SearcherLocal()
        {
        }

        #region ISearcher Members

        public string Name
        {
            get { return _Name; }
        }

        /// <summary>
        /// Local folders need no connection.
        /// </summary>
        public bool TestConnection()
        {
            return true;
        }

        /// <summary>
        /// With no folder given there is nothing to search; this only clears the results. The
        /// overload with a folder performs the search.
        /// </summary>
        public void Search(ResultsCollection resultsCollection, BackgroundWorker worker)
        {
            resultsCollection.ResultsItems = new List<ResultsItem>();
            resultsCollection.TotalResults = 0;
        }

        #endregion

        /// <summary>
        /// Fills the collection with one page of matches (all of them when paging is off). Page 0
        /// announces the total through ItemsFound; each result is announced through ItemReady
        /// once its thumbnail is loaded.
        /// </summary>
        public void Search(ResultsCollection resultsCollection, string localPath, BackgroundWorker worker)
        {
            List<ResultsItem> files = new List<ResultsItem>();
            long totalItems = 0;
            resultsCollection.TotalResults = 0;

            // Tags are split on spaces. A result matches when any one tag is found.
            string[] searchTags = resultsCollection.RequestedSearchString.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (searchTags.Length == 0)
            {
                // The empty tag occurs in every name.
                searchTags = new string[] { string.Empty };
            }

            try
            {
                List<object> matches = FindMatches(resultsCollection.RequestedSearchType, localPath, resultsCollection.RequestedSearchCategoryId, searchTags);

                // If cancelled after the scan, finally still runs and publishes an empty list with
                // a total of 0.
                if (worker != null && worker.CancellationPending)
                    return;

                totalItems = matches.Count;

                // Only the first page announces the total, so paging on does not repeat it.
                if (resultsCollection.PageNumber == 0 && ItemsFound != null)
                    ItemsFound(this, new ResultsItem.ItemsFoundEventArgs(totalItems, Name));

                int first = 0;
                int count = matches.Count;
                if (resultsCollection.PageResults && resultsCollection.ResultsPerPage > 0)
                {
                    // Both values are clamped to the match count. With 25 matches and 10 per page,
                    // page 2 gives first 20 and count 5. Page 5 gives first 25 and count 0, an
                    // empty page.
                    first = Math.Min(matches.Count, resultsCollection.PageNumber * resultsCollection.ResultsPerPage);
                    count = Math.Min(resultsCollection.ResultsPerPage, matches.Count - first);
                }

                for (int i = first; i < first + count; i++)
                {
                    // On cancellation the items built so far are kept, and finally publishes them
                    // with the full total.
                    if (worker != null && worker.CancellationPending)
                        break;

                    ResultsItem resultsItem = CreateResult(resultsCollection.RequestedSearchType, matches[i]);
                    files.Add(resultsItem);
                    // The thumbnail is loaded before ItemReady, so handlers can show it at once.
                    resultsItem.GetThumbnailImage();
                    if (ItemReady != null)
                        ItemReady(this, new ResultsItem.ItemReadyEventArgs(resultsItem));
                }
            }
            finally
            {
                // Runs on return, cancellation or exception alike, so the collection never keeps a
                // previous search's items. An exception still propagates after this.
                resultsCollection.ResultsItems = files;
                resultsCollection.TotalResults = totalItems;
            }
        }

        /// <summary>
        /// The matching files in name order, or for templates and components the matching entries
        /// of the local database.
        /// </summary>
        private static List<object> FindMatches(ResultsCollection.SearchType searchType, string localPath, Guid categoryId, string[] searchTags)
        {
            List<object> matches = new List<object>();

            // Templates and components come from the local database and ignore localPath.
            switch (searchType)
            {
                case ResultsCollection.SearchType.Templates:
                    foreach (ModelLightDTO model in ModelLightDTO.GetList())
                    {
                        // Guid.Empty means any category.
                        if ((categoryId == Guid.Empty || model.CategoryId == categoryId) && TextHasTag(searchTags, model.Name, model.Description))
                            matches.Add(model);
                    }
                    return matches;

                case ResultsCollection.SearchType.Components:
                    foreach (ComponentDTO component in ComponentDTO.GetList())
                    {
                        if ((categoryId == Guid.Empty || component.CategoryId == categoryId) && TextHasTag(searchTags, component.Name, component.Description))
                            matches.Add(component);
                    }
                    return matches;
            }

            // A missing or nonexistent folder yields no matches rather than an error.
            if (string.IsNullOrEmpty(localPath) || !Directory.Exists(localPath))
                return matches;

            List<string> extensions = GetExtensions(searchType);
            FileCriteria criteria = GetCriteria(searchType);

            // Themes lie in a folder per category; with no category chosen all of them are searched.
            string[] fileNames = Directory.GetFiles(localPath, "*", searchType == ResultsCollection.SearchType.Themes ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);
            // A fixed name order keeps page boundaries the same from one call to the next.
            Array.Sort(fileNames, StringComparer.CurrentCultureIgnoreCase);
            foreach (string file in fileNames)
            {
                // Extensions are compared in lower case, the form GetExtensions returns.
                if (extensions.Contains(Path.GetExtension(file).ToLowerInvariant()) && criteria(file, categoryId, searchTags))
                    matches.Add(new FileInfo(file));
            }
            return matches;
        }

        private static ResultsItem CreateResult(ResultsCollection.SearchType searchType, object match)
        {
            switch (searchType)
            {
                case ResultsCollection.SearchType.Templates:
                    return new ResultsTemplate((ModelLightDTO)match);
                case ResultsCollection.SearchType.Components:
                    return new ResultsComponent((ComponentDTO)match);
                case ResultsCollection.SearchType.Video:
                    return new ResultsVideo((FileInfo)match);
                case ResultsCollection.SearchType.Animation:
                    return new ResultsAnimation((FileInfo)match);
                case ResultsCollection.SearchType.Audio:
                    return new ResultsAudio((FileInfo)match);
                case ResultsCollection.SearchType.Stories:
                    return new ResultsStory((FileInfo)match);
                case ResultsCollection.SearchType.Themes:
                    return new ResultsTheme((FileInfo)match);
                default:
                    // Images and any kind not listed are treated as image files. GetCriteria and
                    // GetExtensions default the same way, so the three switches must stay in step.
                    return new ResultsImage((FileInfo)match);
            }
        }

        private static FileCriteria GetCriteria(ResultsCollection.SearchType searchType)
        {
            switch (searchType)
            {
                case ResultsCollection.SearchType.Video:
                    return ResultsVideo.FileMeetsCategoryAndSearchTermCriteria;
                case ResultsCollection.SearchType.Animation:
                    return ResultsAnimation.FileMeetsCategoryAndSearchTermCriteria;
                case ResultsCollection.SearchType.Audio:
                    return ResultsAudio.FileMeetsCategoryAndSearchTermCriteria;
                case ResultsCollection.SearchType.Stories:
                    return ResultsStory.FileMeetsCategoryAndSearchTermCriteria;
                case ResultsCollection.SearchType.Themes:
                    return ResultsTheme.FileMeetsCategoryAndSearchTermCriteria;
                default:
                    return ResultsImage.FileMeetsCategoryAndSearchTermCriteria;
            }
        }

        /// <summary>
        /// The extensions, with their dot and in lower case, of the program's file filter for the
        /// kind, e.g. ".jpg" and ".png" for images.
        /// </summary>
        private static List<string> GetExtensions(ResultsCollection.SearchType searchType)
        {
            FileFilter filter;
            switch (searchType)
            {
                case ResultsCollection.SearchType.Video:
                    filter = FileFilter.Video;
                    break;
                case ResultsCollection.SearchType.Animation:
                    filter = FileFilter.Flash;
                    break;
                case ResultsCollection.SearchType.Audio:
                    filter = FileFilter.Audio;
                    break;
                case ResultsCollection.SearchType.Stories:
                    filter = FileFilter.Story;
                    break;
                case ResultsCollection.SearchType.Themes:
                    filter = FileFilter.Theme;
                    break;
                default:
                    filter = FileFilter.Image;
                    break;
            }

            // A filter reads "Description|*.a;*.b".
            List<string> extensions = new List<string>();
            string values = FileFilters.Values(filter);
            // Without a '|', IndexOf gives -1 and the whole string is taken as patterns. For
            // example, "Images|*.jpg; *.png" yields ".jpg" and ".png".
            string patterns = values.Substring(values.IndexOf('|') + 1);
            foreach (string pattern in patterns.Split(';'))
            {
                extensions.Add(pattern.Trim().TrimStart('*').ToLowerInvariant());
            }
            return extensions;
        }

        /// <summary>
        /// True when any tag occurs in any of the texts, ignoring case under the current culture.
        /// </summary>
        private static bool TextHasTag(string[] searchTags, params string[] texts)
        {
            foreach (string tag in searchTags)
            {
                foreach (string text in texts)
                {
                    // Null texts are skipped. The empty tag matches every non-null text, since
                    // IndexOf of an empty string is 0.
                    if (text != null && text.IndexOf(tag, StringComparison.CurrentCultureIgnoreCase) > -1)
                        return true;
                }
            }
            return false;
        }
    }
}
