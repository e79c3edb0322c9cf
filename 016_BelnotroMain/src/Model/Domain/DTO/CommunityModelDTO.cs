/*
 * Builds a model DTO from a community Item by copying its name, description, links, uploader,
 * date, rating, category and keywords, then starts an asynchronous download of the icon. When the
 * download completes, the bytes become a Bitmap that SmallIcon returns, and OnModelChanged lets
 * listeners refresh. SmallIcon stays null until then, or for good if the download or the decode
 * fails.
 */
using System;
using Belnotro.Domain.Interfaces;
using System.Net;
using System.IO;
using System.Drawing;
using Belnotro.Utils;
using Belnotro.Main.Management;
using Belnotro.AppCloud;
using Belnotro.ModelComponentDB.Data;

namespace Belnotro.Main.Model.Domain.DTO {
    public sealed class CommunityModelDTO : ModelLightDTO {
        private Image _icon;
        private Boolean _downloaded;
        public string ImageUrl;
        public string ModelUrl;
        public string PreviewUrl;
        public int FileSize;

        /// <summary>
        /// Setting Downloaded always raises OnModelChanged, even when the value does not change.
        /// </summary>
        public Boolean Downloaded {
            get {
                return _downloaded;
            }
            set {
                _downloaded = value;
                OnModelChanged();                
            }
        }

        /// <summary>
        /// ImageUrl and PreviewUrl are converted without a null check, so the Item must supply
        /// both; a missing DownloadUrl gives an empty ModelUrl.
        /// </summary>
        public CommunityModelDTO(Item item) {
            this.Id = item.ItemGuid;
            this.NameInner = item.Name;
            this.AutoSave = false;
            this.DescriptionInner = item.Description;

            this.ImageUrl = item.DisplayConfiguration.ImageUrl.ToString();              
            if (item.DisplayConfiguration.DownloadUrl != null) {
                this.ModelUrl = item.DisplayConfiguration.DownloadUrl.ToString();  
            } else {
                this.ModelUrl = string.Empty;  
            }            
            this.PreviewUrl = item.DisplayConfiguration.PreviewUrl.ToString();  
            this.FileSize = item.FileSize;

            this.Creator = item.UploadedByUser.Username;                    
            this.CreateDate = item.CreateDate;            
            // The cast to int drops any fractional part of the average rating, so 3.8 would become
            // 3.
            this.Rating = (int)item.AverageRating;

            // An empty category guid leaves CategoryId as it was.
            if (item.CategoryGuid != Guid.Empty) {
                this.CategoryId = item.CategoryGuid;
            }

            this.KeywordsAsString = item.KeywordText;
            

            // The constructor returns before the download finishes; the WebException catch covers
            // only errors raised while the download starts.
            WebClient client = new WebClient();
            client.DownloadDataCompleted += new DownloadDataCompletedEventHandler(client_DownloadDataCompleted);
            try {
                client.DownloadDataAsync(new Uri(ImageUrl));
            } catch (WebException) {
                //
                //  This is fine if we cannot get your icon, we'll have to display no icon
                //
            }
        }

        /// <summary>
        /// Runs when the download ends; an error result leaves the icon unset, and an
        /// ArgumentException from Bitmap means the bytes were not a usable image.
        /// </summary>
        void client_DownloadDataCompleted(object sender, DownloadDataCompletedEventArgs e) {
            try {
                if (e.Error != null) {
                    return;
                }
                byte[] data = e.Result;
                if (data != null) {
                    MemoryStream imageStream = new MemoryStream(data);

                    this._icon = new Bitmap(imageStream);

                    OnModelChanged();   
                }
            } catch (WebException) {
                //
                // If we can't get the icon, that's to bad
                //
            } catch (ArgumentException) {
                //
                // The downloaded data is not a usable image, so no icon is shown
                //
            }
        }

        public override Image SmallIcon {
            get {
                return _icon;
            }
            set {
                _icon = value;
            }
        }
    }  
}
