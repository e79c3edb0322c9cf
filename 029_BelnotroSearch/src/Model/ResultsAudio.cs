using System;
using System.IO;

namespace Belnotro.Search.Model
{
    /// <summary>
    /// An audio file on this machine.
    /// </summary>
    public class ResultsAudio : ResultsItem
    {
        /// <summary>
        /// A sound has no picture, so the no-thumbnail image is shown.
        /// </summary>
        public ResultsAudio(FileInfo fileInfo) : base(fileInfo)
        {
            _thumbnailURL = string.Empty;
        }

        public override FileType Type
        {
            get { return FileType.Audio; }
        }

        /// <summary>
        /// Matches when any tag occurs in the file name, ignoring case.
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
