using System;
using Belnotro.AppCloud;
using Belnotro.ModelComponentDB.Data;

namespace Belnotro.Search.Model
{
    /// <summary>
    /// A page template: a community item found by the cloud search, or a model of the local
    /// template database.
    /// </summary>
    public class ResultsTemplate : ResultsItem
    {
        private Item _SearchItem;
        private Guid _ModelId;

        /// <summary>
        /// The model id is the community item's id, so a template already downloaded is found
        /// locally under it.
        /// </summary>
        public ResultsTemplate(Item item)
            : base()
        {
            _SearchItem = item;
            _ModelId = item.ItemGuid;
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
        /// A local model; its small icon is the thumbnail.
        /// </summary>
        public ResultsTemplate(ModelLightDTO model)
            : base()
        {
            _ModelId = model.Id;
            _itemGuid = model.Id;
            _title = model.Name;
            _fileName = model.Name;
            _description = model.Description;
            _author = model.Creator;
            _locationType = ResourceLocationType.Local;
            _thumbnailImage = model.SmallIcon;
            _thumbnailReady = true;
            _source = "Local";
        }

        public override FileType Type
        {
            get { return FileType.Template; }
        }

        /// <summary>
        /// The community item; null for a local model.
        /// </summary>
        public Item SearchItem
        {
            get { return _SearchItem; }
        }

        public Guid ModelId
        {
            get { return _ModelId; }
        }
    }
}
