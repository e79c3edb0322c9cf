/*
 * Builds image search results from local files, Flickr photos, Google images and Yahoo images.
 * Each constructor maps the source's fields onto ResultsItem's protected fields and tags the
 * source name. The Flickr constructor asks FileUtil for the content length at the medium URL,
 * while the Google and Yahoo constructors take sizes from the source data. A static helper matches
 * file names against search terms.
 */
using System;
using System.IO;
using Belnotro.Utils.Files;
using Belnotro.Search.Control.GoogleAPI;
using Belnotro.Search.Control.YahooAPI;

namespace Belnotro.Search.Model
{
    public class ResultsImage : ResultsItem
    {
        public ResultsImage(FileInfo fileInfo)
            : base(fileInfo)
        {
        }

        public ResultsImage(FlickrNet.Photo photo)
            : base()
        {
            base._locationType = ResourceLocationType.Web;
            base._author = photo.OwnerName;
            base._title = photo.Title;
            base._thumbnailURL = photo.SquareThumbnailUrl;
            base._URL = photo.MediumUrl;
            base._fileName = System.IO.Path.GetFileName(_URL);
            base._fileSize = FileUtil.GetContentLengthFromUrl(_URL);
            base._source = "Flickr";

        }

        public ResultsImage(GoogleImage googleImage)
            : base()
        {
            base._description = googleImage.FileName;
            // The name and extension are joined with a dot, so photo and jpg give photo.jpg.
            base._fileName = String.Format("{0}.{1}", googleImage.FileName, googleImage.FileExtension);
            base._height = googleImage.ImageHeight;
            base._locationType = ResourceLocationType.Web;
            base._thumbnailURL = googleImage.ThumbnailUrl;
            base._title = googleImage.FileName;
            base._URL = googleImage.ImageUrl;
            base._width = googleImage.ImageWidth;
            base._fileSize = googleImage.ImageSize;
            base._source = "Google";
        }

        public ResultsImage(YahooImage yahooImage)
            : base()
        {
            base._author        = yahooImage.Publisher;
            base._description   = yahooImage.Summary;
            base._fileName      = yahooImage.Title;
            // TryParse writes into the field, then the ternary parses again and overwrites it;
            // unparsable text such as an empty string gives 0, which the Yahoo searcher treats as
            // a dead image.
            base._fileSize      = long.TryParse(yahooImage.FileSize, out base._fileSize) ? long.Parse(yahooImage.FileSize) : 0;
            // Height and width follow the same pattern, defaulting to 0 when the text is not an
            // integer.
            base._height        = int.TryParse(yahooImage.Height, out base._height) ? int.Parse(yahooImage.Height) : 0;
            base._locationType  = ResourceLocationType.Web;
            base._thumbnailURL  = yahooImage.Thumbnail.Url;
            base._title         = yahooImage.Title;
            base._URL           = yahooImage.Url;
            base._width         = int.TryParse(yahooImage.Width, out base._width) ? int.Parse(yahooImage.Width) : 0;
            base._source        = "Yahoo!";
            
        }


        public override FileType Type
        {
            get { return ResultsItem.FileType.Image; }
        }

        /// <summary>
        /// Returns true as soon as any term occurs in the file's name, not its directory, ignoring
        /// case under the current culture; an empty term array gives false. For C:\img\Red_Car.png
        /// and the term car, IndexOf finds 4 and the method returns true, while an empty-string
        /// term matches every file.
        /// </summary>
        public static bool FileMeetsCategoryAndSearchTermCriteria(string file, Guid categoryId, string[] searchTags)
        {
                foreach (string s in searchTags)
                {
                    if (Path.GetFileName(file).IndexOf(s, StringComparison.CurrentCultureIgnoreCase) > -1)
                    {
                        return true;
                    }
                }
                return false;
        }

    }
}
