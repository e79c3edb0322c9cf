using System;
using System.Drawing;
using System.IO;
using Belnotro.AppCloud;

namespace Belnotro.Search.Model
{
    /// <summary>
    /// A story: a community item found by the cloud search, or a story file on this machine.
    /// </summary>
    public class ResultsStory : ResultsItem
    {
        private Item _SearchItem;

        public ResultsStory(Item item)
            : base()
        {
            _SearchItem = item;
            _itemGuid = item.ItemGuid;
            _title = item.Name;
            _fileName = item.Name;
            _description = item.Description;
            _author = item.UploadedByUser != null ? item.UploadedByUser.Username : string.Empty;
            _fileSize = item.FileSize;
            _locationType = ResourceLocationType.Remote;
            if (item.DisplayConfiguration != null)
            {
                if (item.DisplayConfiguration.ImageUrl != null)
                    _thumbnailURL = item.DisplayConfiguration.ImageUrl.ToString();
                if (item.DisplayConfiguration.DownloadUrl != null)
                    _URL = item.DisplayConfiguration.DownloadUrl.ToString();
            }
            _source = "Belnotro Community";
        }

        /// <summary>
        /// A story file has no thumbnail of its own, so the no-thumbnail story image is shown.
        /// </summary>
        public ResultsStory(FileInfo fileInfo)
            : base(fileInfo)
        {
            _thumbnailURL = string.Empty;
        }

        public override FileType Type
        {
            get { return FileType.Story; }
        }

        /// <summary>
        /// The community item; null for a story file.
        /// </summary>
        public Item SearchItem
        {
            get { return _SearchItem; }
        }

        /// <summary>
        /// The story as the community knows it: the found item, or for a story file the
        /// description of one to share.
        /// </summary>
        public Story Story
        {
            get
            {
                Story story = _SearchItem as Story;
                if (story == null)
                {
                    story = new Story();
                    story.ItemGuid = _itemGuid;
                    story.ItemType = ItemType.Story;
                    story.Name = _title;
                    story.Description = _description;
                    story.FileSize = (int)_fileSize;
                }
                return story;
            }
        }

        /// <summary>
        /// The community's preview address; empty for a story file.
        /// </summary>
        public string PreviewURL
        {
            get
            {
                if (_SearchItem != null && _SearchItem.DisplayConfiguration != null && _SearchItem.DisplayConfiguration.PreviewUrl != null)
                    return _SearchItem.DisplayConfiguration.PreviewUrl.ToString();
                return string.Empty;
            }
        }

        /// <summary>
        /// True once GetThumbnailImage fell back to the no-thumbnail story image.
        /// </summary>
        public bool UsesNoThumbnailImage
        {
            get { return _usesNoThumbnailImage; }
        }

        protected override Image NoThumbnailImage
        {
            get { return Properties.Resources.flybrary_storyNoThumbnail; }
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
