/*
 * A result item for videos that reports FileType.Video and can be built in two ways. From a local
 * file, a scaled thumbnail is made at once. From a YouTube feed entry, the fields are filled from
 * SearcherYoutube's helpers. Its tag test matches the animation result's rule.
 */
using System;
using System.IO;
using System.Net.NetworkInformation;
using System.Xml.Serialization;

namespace Belnotro.Search.Model
{
    public class ResultsVideo : ResultsItem
    {
        public ResultsVideo(FileInfo fileInfo) : base(fileInfo)
        {
            // Set to ready before the attempt, so the item counts as ready even when the image
            // cannot be read and no thumbnail is made.
            _thumbnailReady = true;

            try
            {
                using (System.Drawing.Image image = Belnotro.Media.AVTools.GetImage(_URL))
                {
                    if (image != null)
                    {
                        int thumbnailWidth = 100;
                        int thumbnailHeight = 75;

                        float thumbAspect = (float)thumbnailHeight / (float)thumbnailWidth;
                        int w = image.Width;
                        int h = image.Height;
                        float aspect = (float)h / (float)w; 

                        // Fits the image into 100x75 and keeps its shape. 640x480 has aspect 0.75,
                        // which is not above 0.75, so it becomes 100x75. 480x640 has aspect about
                        // 1.33, so the height is capped at 75 and the width is 75/1.33, truncated
                        // to 56.
                        if (aspect > thumbAspect)
                        {
                            h = thumbnailHeight;
                            w = (int)(h / aspect);
                        }
                        else
                        {
                            w = thumbnailWidth;
                            h = (int)(w * aspect);
                        }

                        _thumbnailImage = new System.Drawing.Bitmap(image, w, h);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// GetDownloadUrl fetches the watch page during construction. The file name is the title
        /// with spaces replaced by '_' plus .flv, so "My Clip" becomes "My_Clip.flv". The author is
        /// the first listed author, or empty when there is none.
        /// </summary>
        public ResultsVideo(Google.GData.Client.AtomEntry entry)
        {
            string simpleId = Control.SearcherYoutube.GetIDSimple(entry.Id.AbsoluteUri);

            _URL = Control.SearcherYoutube.GetDownloadUrl(simpleId);
            _author = entry.Authors.Count > 0 ? entry.Authors[0].Name : string.Empty;
            _description = Control.SearcherYoutube.GetDescription(entry);
            _fileName = entry.Title.Text.Replace(" ", "_") + ".flv";
            _locationType = ResourceLocationType.Web;
            _thumbnailURL = Control.SearcherYoutube.GetThumbnailUrl(simpleId);
            _title = entry.Title.Text;
            _fileSize = Utils.Files.FileUtil.GetContentLengthFromUrl(_URL);
            _source = "YouTube";
        }

        public override FileType Type
        {
            get { return FileType.Video; }
        }

        /// <summary>
        /// Returns true when any tag appears in the file name, ignoring case; the rule is the same
        /// as in the animation version.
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
