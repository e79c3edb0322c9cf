/*
 * Defines a plain data record for a story (name, description, file size, identifier and thumbnail
 * location) and an observable collection of such records, so bound WPF lists update when items are
 * added or removed.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace Belnotro.WpfControls
{
    public class StorySummaries : ObservableCollection<StorySummary>
    {
        public void Populate()
        {
        }
    }

    public class StorySummary
    {
        string name;
        string description;
        int fileSize;
        Guid itemGuid;
        Uri thumbnailUri;

        public string Name
        {
            get { return name; }
            set { name = value;}
        }

        public string Description
        {
            get { return description; }
            set { description = value;}
        }

        public int FileSize
        {
            get { return fileSize; }
            set { fileSize = value;}
        }

        public Guid ItemGuid
        {
            get { return itemGuid; }
            set { itemGuid = value;}
        }

        public Uri ThumbnailUri
        {
            get { return thumbnailUri; }
            set { thumbnailUri = value;}
        }

        /// <summary>
        /// Returns Name, so any control that shows the item as text without a template displays the
        /// story's name; a null Name yields null.
        /// </summary>
        public override string ToString()
        {
            return this.Name;
        }
    }
}
