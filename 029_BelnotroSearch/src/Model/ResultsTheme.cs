using System;
using System.Drawing;
using System.IO;
using System.IO.Compression;

namespace Belnotro.Search.Model
{
    /// <summary>
    /// A theme file on this machine: a zip whose "Preview.jpg" entry is both its thumbnail and its
    /// image.
    /// </summary>
    public class ResultsTheme : ResultsItem
    {
        private const string PreviewEntryName = "Preview.jpg";

        /// <summary>
        /// No theme: the tile that clears the theme.
        /// </summary>
        public ResultsTheme() : base()
        {
            _locationType = ResourceLocationType.Local;
        }

        public ResultsTheme(FileInfo fileInfo) : base(fileInfo)
        {
            _thumbnailURL = string.Empty;
            _thumbnailImage = GetImage();
            _thumbnailReady = true;
        }

        public override FileType Type
        {
            get { return FileType.Theme; }
        }

        /// <summary>
        /// The theme's preview, or null when the file holds none.
        /// </summary>
        public override Image GetImage()
        {
            try
            {
                using (ZipArchive archive = ZipFile.OpenRead(_URL))
                {
                    ZipArchiveEntry entry = archive.GetEntry(PreviewEntryName);
                    if (entry == null)
                        return null;

                    using (Stream entryStream = entry.Open())
                    using (MemoryStream stream = new MemoryStream())
                    {
                        entryStream.CopyTo(stream);
                        stream.Position = 0;
                        using (Image image = Image.FromStream(stream))
                        {
                            return new Bitmap(image);
                        }
                    }
                }
            }
            catch
            {
                return null;
            }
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
