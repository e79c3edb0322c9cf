using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Belnotro.AppCloud.Services;
using Belnotro.Main.Management;
using Belnotro.Main.View.Common;
using Belnotro.Main.View.ProjectView.PublishForms;
using Belnotro.UIComponents.View.CustomControls;
using Belnotro.Utils;

namespace Belnotro.Main.View.ProjectView
{
    /// <summary>
    /// Shares a story: uploads its file to the Belnotro community (Web), records it as a video
    /// (Video) or attaches its file to an e-mail (Email). Opened for the current story with a
    /// mode, or from the Flybrary for a story item and its file.
    /// </summary>
    public class CommunityPublishForm : FBForm
    {
        public enum ShareMode { Web, Video, Email }

        #region Private Fields

        private IContainer components = null;
        private Label label1;
        private Label label2;
        private FBTextBox m_titleTextBox;
        private TextBox m_descriptionTextBox;
        private FBRadioButton m_webRadioButton;
        private FBRadioButton m_videoRadioButton;
        private FBRadioButton m_emailRadioButton;
        private FBButton m_shareButton;
        private FBButton m_cancelButton;

        private Belnotro.AppCloud.Story m_story;
        private string m_file;

        #endregion Private Fields

        #region Constructors

        /// <summary>
        /// Shares the current story, in the given way.
        /// </summary>
        public CommunityPublishForm(ShareMode mode)
        {
            InitializeComponent();

            m_story = new Belnotro.AppCloud.Story();
            // With no story loaded the story stays blank, and Web and E-mail then share nothing
            // because GetStoryFile returns null.
            if (StoryFileManager.IsStoryLoaded)
            {
                m_story.ItemGuid = StoryFileManager.CurrentStory.StoryId;
                m_story.Name = StoryFileManager.CurrentStory.FileNameWithoutExtension;
                m_story.Description = StoryFileManager.CurrentStory.Description;
                m_story.CategoryGuid = StoryFileManager.CurrentStory.CategoryId;
                m_story.KeywordText = StoryFileManager.CurrentStory.Keywords;
            }

            m_webRadioButton.Checked = mode == ShareMode.Web;
            m_videoRadioButton.Checked = mode == ShareMode.Video;
            m_emailRadioButton.Checked = mode == ShareMode.Email;
            ShowStory();
        }

        /// <summary>
        /// Shares the story saved in file (a Flybrary story), on the web or by e-mail.
        /// </summary>
        public CommunityPublishForm(Belnotro.AppCloud.Story story, string file)
        {
            InitializeComponent();

            m_story = story;
            m_file = file;
            m_webRadioButton.Checked = true;
            // Only the current story can be recorded.
            m_videoRadioButton.Enabled = false;
            ShowStory();
        }

        #endregion Constructors

        #region Private Methods

        private void ShowStory()
        {
            m_titleTextBox.Text = m_story.Name ?? String.Empty;
            m_descriptionTextBox.Text = m_story.Description ?? String.Empty;
        }

        /// <summary>
        /// The file of the story to share. The current story is saved first, so that what is
        /// shared is what the user sees; null when it is not saved.
        /// </summary>
        private string GetStoryFile()
        {
            if (m_file != null)
            {
                return m_file;
            }

            // Save is not tried when no story is loaded. On a failed save, nothing is shared and
            // the form stays open.
            if (!StoryFileManager.IsStoryLoaded || !StoryFileManager.Save())
            {
                return null;
            }

            return StoryFileManager.CurrentStoryFile;
        }

        private bool ShareOnWeb(string file)
        {
            // The stream stays open across both uploads. FileSize is an int, and the cast keeps
            // only the low 32 bits for files of 2 GiB or more.
            using (Stream fileStream = File.OpenRead(file))
            {
                IItemShareService itemShareService = Belnotro.AppCloud.Instance.ServiceManager.CreateItemShareService();

                m_story.ItemType = Belnotro.AppCloud.ItemType.Story;
                m_story.Status = 1;
                m_story.FileSize = (int)fileStream.Length;

                // The information record is sent first; the file upload is keyed by the item
                // identifier it returns.
                m_story = (Belnotro.AppCloud.Story)itemShareService.UploadItemInformation(m_story);
                ItemStreamMessage message = new ItemStreamMessage();
                // The identifier is taken from the record the service returned, which replaces
                // m_story.
                message.ItemGuid = m_story.ItemGuid;
                message.ItemStream = fileStream;
                itemShareService.UploadItem(message);
            }

            Announcer.AnnounceInformation("\"" + m_story.Name + "\" has been shared on the Belnotro community.", "Share");
            return true;
        }

        private bool ShareAsVideo()
        {
            string filename;
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.Filter = "Video (*.flv)|*.flv";
                dlg.FileName = m_story.Name;
                dlg.OverwritePrompt = true;
                if (dlg.ShowDialog(this) != DialogResult.OK)
                {
                    return false;
                }

                filename = dlg.FileName;
            }

            using (MoviePublish form = new MoviePublish(filename, PublishSettingsForm.Format.YouTube))
            {
                // Publish runs only after the settings dialog returned OK.
                if (form.ShowDialog(this) != DialogResult.OK || !form.Publish())
                {
                    return false;
                }
            }

            Announcer.AnnounceInformation("\"" + PublishSettingsForm.MsgPath + "\" has been saved.", "Share");
            return true;
        }

        private bool ShareByEmail(string file)
        {
            MapiMailMessage message = new MapiMailMessage("A Belnotro Story for You", "Check out this Belnotro Story I created!");
            message.Files.Add(file);
            message.ShowDialog();
            // Returns true whatever the user does in the mail window.
            return true;
        }

        #endregion Private Methods

        #region Event Handlers

        private void m_shareButton_Click(object sender, EventArgs e)
        {
            // The edited, trimmed title and description are stored before any share, so the upload
            // and the video file name use them.
            m_story.Name = m_titleTextBox.Text.Trim();
            m_story.Description = m_descriptionTextBox.Text.Trim();

            bool shared = false;
            try
            {
                // Video needs no story file and is checked first; Web and E-mail both go through
                // GetStoryFile.
                if (m_videoRadioButton.Checked)
                {
                    shared = ShareAsVideo();
                }
                else
                {
                    string file = GetStoryFile();
                    if (file != null)
                    {
                        shared = m_webRadioButton.Checked ? ShareOnWeb(file) : ShareByEmail(file);
                    }
                }
            }
            catch (Exception ex)
            {
                // After an exception shared stays false, so the form stays open for another try.
                ServiceExceptionHandler.HandleException(ex);
            }

            if (shared)
            {
                // Only a successful share closes the form with OK; Cancel closes it through its
                // own DialogResult.
                this.DialogResult = DialogResult.OK;
            }
        }

        #endregion Event Handlers

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.m_titleTextBox = new FBTextBox();
            this.m_descriptionTextBox = new TextBox();
            this.m_webRadioButton = new FBRadioButton();
            this.m_videoRadioButton = new FBRadioButton();
            this.m_emailRadioButton = new FBRadioButton();
            this.m_shareButton = new FBButton();
            this.m_cancelButton = new FBButton();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Text = "Title:";
            // 
            // m_titleTextBox
            // 
            this.m_titleTextBox.Location = new Point(90, 12);
            this.m_titleTextBox.MaxLength = 50;
            this.m_titleTextBox.Name = "m_titleTextBox";
            this.m_titleTextBox.Size = new Size(262, 20);
            this.m_titleTextBox.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 41);
            this.label2.Name = "label2";
            this.label2.Text = "Description:";
            // 
            // m_descriptionTextBox
            // 
            this.m_descriptionTextBox.Location = new Point(90, 38);
            this.m_descriptionTextBox.MaxLength = 2000;
            this.m_descriptionTextBox.Multiline = true;
            this.m_descriptionTextBox.Name = "m_descriptionTextBox";
            this.m_descriptionTextBox.ScrollBars = ScrollBars.Vertical;
            this.m_descriptionTextBox.Size = new Size(262, 60);
            this.m_descriptionTextBox.TabIndex = 1;
            // 
            // m_webRadioButton
            // 
            this.m_webRadioButton.AutoSize = true;
            this.m_webRadioButton.Location = new Point(90, 106);
            this.m_webRadioButton.Name = "m_webRadioButton";
            this.m_webRadioButton.TabIndex = 2;
            this.m_webRadioButton.Text = "Web";
            // 
            // m_videoRadioButton
            // 
            this.m_videoRadioButton.AutoSize = true;
            this.m_videoRadioButton.Location = new Point(170, 106);
            this.m_videoRadioButton.Name = "m_videoRadioButton";
            this.m_videoRadioButton.TabIndex = 3;
            this.m_videoRadioButton.Text = "Video";
            // 
            // m_emailRadioButton
            // 
            this.m_emailRadioButton.AutoSize = true;
            this.m_emailRadioButton.Location = new Point(250, 106);
            this.m_emailRadioButton.Name = "m_emailRadioButton";
            this.m_emailRadioButton.TabIndex = 4;
            this.m_emailRadioButton.Text = "E-mail";
            // 
            // m_shareButton
            // 
            this.m_shareButton.Location = new Point(196, 136);
            this.m_shareButton.Name = "m_shareButton";
            this.m_shareButton.Size = new Size(75, 23);
            this.m_shareButton.TabIndex = 5;
            this.m_shareButton.Text = "Share";
            this.m_shareButton.UseVisualStyleBackColor = true;
            this.m_shareButton.Click += new EventHandler(this.m_shareButton_Click);
            // 
            // m_cancelButton
            // 
            this.m_cancelButton.DialogResult = DialogResult.Cancel;
            this.m_cancelButton.Location = new Point(277, 136);
            this.m_cancelButton.Name = "m_cancelButton";
            this.m_cancelButton.Size = new Size(75, 23);
            this.m_cancelButton.TabIndex = 6;
            this.m_cancelButton.Text = "Cancel";
            this.m_cancelButton.UseVisualStyleBackColor = true;
            // 
            // CommunityPublishForm
            // 
            this.AcceptButton = this.m_shareButton;
            this.CancelButton = this.m_cancelButton;
            this.ClientSize = new Size(364, 171);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.m_titleTextBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.m_descriptionTextBox);
            this.Controls.Add(this.m_webRadioButton);
            this.Controls.Add(this.m_videoRadioButton);
            this.Controls.Add(this.m_emailRadioButton);
            this.Controls.Add(this.m_shareButton);
            this.Controls.Add(this.m_cancelButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "CommunityPublishForm";
            this.Text = "Share Story";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
