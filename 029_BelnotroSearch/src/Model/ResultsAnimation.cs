/*
 * A result item for animation files, built from a local FileInfo; it reports FileType.Animation
 * and offers a test that matches search tags against the file name.
 */
using System;
using System.IO;

namespace Belnotro.Search.Model
{
    public class ResultsAnimation : ResultsItem
    {
        public ResultsAnimation(FileInfo fileInfo) : base(fileInfo)
        {
        }

        public override FileType Type
        {
            get { return FileType.Animation; }
        }

        /// <summary>
        /// Returns true when any tag occurs in the file's name (the directory is excluded),
        /// ignoring case under the current culture. An empty tag array gives false, and an empty
        /// tag matches any name.
        /// </summary>
        public static bool FileMeetsCategoryAndSearchTermCriteria(string file, Guid categoryId, string[] searchTags)
        {
            foreach (string tag in searchTags)
            {
                if (Path.GetFileName(file).IndexOf(tag, StringComparison.CurrentCultureIgnoreCase) > -1)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
