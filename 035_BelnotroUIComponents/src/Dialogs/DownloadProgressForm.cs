/*
 * Downloads one URL to a local file with WebClient while a small borderless dialog shows progress.
 * The URL and target path come from the constructor or the properties, and ShowDownload starts the
 * transfer before opening the form modally. WebClient's progress event updates the bar and the
 * size label, and its completion event sets the result text, raises DownloadComplete and closes
 * the form. The Cancel button sets the canceled flag, stops the client, waits until it is idle,
 * deletes the file at the target path and closes. Each StartDownload resets Canceled to false.
 */
using System;
using System.Windows.Forms;
using System.Net;
using System.Runtime.CompilerServices;
using Belnotro.UIComponents.View.CustomControls;
using System.IO;

namespace Belnotro.UIComponents.Dialogs
{
    /// <summary>
    /// Has the same shape as EventHandler; subscribers get this form as sender and an empty
    /// EventArgs.
    /// </summary>
    public delegate void DownloadCompleteEventHandler(object sender, EventArgs e);

    public partial class DownloadProgressForm : FBForm
    {
        #region Member Fields

        private string _DownloadURL = string.Empty;
        private string _SaveTo = string.Empty;
        /// <summary>
        /// Replaced by a new client on each StartDownload and null until the first one, which
        /// CancelDownload checks before touching it.
        /// </summary>
        private WebClient myClient;
        /// <summary>
        /// Becomes true after the Cancel button or a failed download; callers read it through
        /// Canceled once the dialog has closed.
        /// </summary>
        private bool _canceled = false;

        #endregion

        #region Events

        /// <summary>
        /// The add and remove accessors lock the form instance, so handlers can subscribe from
        /// several threads without racing on downloadComplete.
        /// </summary>
        public event DownloadCompleteEventHandler DownloadComplete
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { downloadComplete += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { downloadComplete -= value; }
        }
        private DownloadCompleteEventHandler downloadComplete;

        #endregion

        #region Interfaces

        public string DownloadURL
        {
            get { return _DownloadURL; }
            set { _DownloadURL = value; }
        }

        public string SaveTo
        {
            get { return _SaveTo; }
            set { _SaveTo = value; }
        }

        public string Title
        {
            get { return this.Text; }
            set { this.Text = value; }
        }

        public string Message
        {
            get { return this.messageLabel.Text; }
            set { this.messageLabel.Text = value; }
        }

        public bool Canceled
        {
            get { return this._canceled; }
        }

        #endregion

        #region Construction

        public DownloadProgressForm()
        {
            InitializeComponent();
        }

        /// <summary> 
        /// Form constructor with initialization parameters
        /// </summary>
        /// <param name="downloadUrl">What to download</param>
        /// <param name="saveToPath">Where to save the downloaded file (if exists it will be overwritten)</param> 
        /// <param name="title">Dialog title</param> 
        /// <param name="message">Dialog message</param> 
        public DownloadProgressForm(string downloadUrl, string saveToPath, string title, string message)
        {
            InitializeComponent();
            this.Text = title;
            this.messageLabel.Text = message;
            _DownloadURL = downloadUrl;
            _SaveTo = saveToPath;

            // Keeps the message to at most 58 characters: a 60-character message becomes its first
            // 55 characters plus "...", which is 58, while exactly 58 is left as is.
            if (this.messageLabel.Text.Length > 58)
            {
                this.messageLabel.Text = this.messageLabel.Text.Substring(0, 55) + "...";
            }
        }

        public void ShowDownload()
        {
            // The download must start first because ShowDialog blocks until the form closes, and
            // the completion callback is what closes it.
            this.StartDownload();
            this.ShowDialog();
        }

        public void ShowDownload(IWin32Window owner)
        {
            this.StartDownload();
            this.ShowDialog(owner);
        }

        /// <summary>
        /// Invokes the file download
        /// </summary>
        public void StartDownload()
        {
            this._canceled = false;

            // If either value is empty, nothing starts and no completion event fires, so a shown
            // dialog stays open until Cancel closes it. A non-absolute URL makes the Uri
            // constructor throw.
            if (!string.IsNullOrEmpty(_DownloadURL) && !string.IsNullOrEmpty(_SaveTo))
            {
                // Matches ProgressPercentage, which WebClient reports in the range 0 to 100.
                this.downloadProgressBar.Maximum = 100;
                this.myClient = new WebClient();
                Uri url = new Uri(_DownloadURL);
                string dest = _SaveTo;
                this.myClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler(DownloadProgressCallback);
                this.myClient.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(DownloadFileCompletedCallback);
                myClient.DownloadFileAsync(url, dest);
            }
        }

        private void DownloadProgressCallback(object sender, DownloadProgressChangedEventArgs e)
        {
            this.downloadProgressBar.Value = e.ProgressPercentage;
            // Bytes are turned into whole KB by integer division, so 1,536,000 bytes gives 1500,
            // shown as "1,500" by the grouping format.
            string bytesIn = string.Format("{0:0,0}", e.BytesReceived / 1024);
            string totalBytes = string.Format("{0:0,0}", e.TotalBytesToReceive / 1024);
            this.detailsLabel.Text = string.Format("Received {0} KB ({1}%) of {2} KB", bytesIn, e.ProgressPercentage, totalBytes);
            // Pumps pending window messages so the new bar value and label text get painted right
            // away.
            System.Windows.Forms.Application.DoEvents();
        }

        /// <summary>
        /// Runs after success, failure and cancel alike. A failed download sets Canceled, and
        /// DownloadComplete is raised in every case so subscribers can read Canceled to tell the
        /// cases apart.
        /// </summary>
        private void DownloadFileCompletedCallback(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                this._canceled = true;
                this.detailsLabel.Text = "Failed!";
            }
            else
            {
                this.detailsLabel.Text = "Complete!";
            }

            if (downloadComplete != null)
            {
                downloadComplete(this, new EventArgs());
            }

            // Closing the form ends the modal ShowDialog call in ShowDownload.
            this.Close();
        }

        private void CancelDownload()
        {
            this._canceled = true;
            this.detailsLabel.Text = "Canceling...";

            if (this.myClient != null)
            {
                // CancelAsync only asks the client to stop, so the loop below polls IsBusy every
                // 10 ms until it has finished. The file is deleted only after that.
                if (myClient.IsBusy)
                {
                    myClient.CancelAsync();
                }

                while (myClient.IsBusy)
                {
                    System.Threading.Thread.Sleep(10);
                }

                if (File.Exists(_SaveTo))
                {
                    File.Delete(_SaveTo);
                }
            }
        }

        #endregion

        #region Event Handlers

        private void cancelButton_Click(object sender, EventArgs e)
        {
            // The download is stopped and the file removed before the form closes, so the caller
            // sees Canceled as true once ShowDialog returns.
            this.CancelDownload();
            this.Close();
        }

        #endregion

    }
}
