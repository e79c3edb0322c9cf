using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Belnotro.DesignCenter.PageEditor;
using Belnotro.DesignCenter.Utils.Flash;
using Belnotro.Domain.Facade;
using Belnotro.Domain.Interfaces;
using Belnotro.Domain.Management;
using Belnotro.ELC;
using Belnotro.FlashRecord;
using Belnotro.Main.Management;
using Belnotro.Main.Management.Domain;
using Belnotro.Main.Model.Domain.DTO;
using Belnotro.Main.Service.Domain;
using Belnotro.Main.View.ProjectView.OptionPanels;
using Belnotro.Main.View.ProjectView.PublishForms;
using Belnotro.UIComponents.View.CustomControls;

namespace Belnotro.Main.View.ProjectView
{
    /// <summary>
    /// Base of the publish forms: shows the option panels of one output format, loads them from
    /// the story attributes of that format's section and stores them on OK. Its static SaveAs asks
    /// for a file and a format, saves the story or writes the publication.
    /// </summary>
    public class PublishSettingsForm : FBForm
    {
        /// <summary>
        /// The output formats; each name is the section (attribute prefix) of its settings.
        /// </summary>
        public enum Format { WEB, FSP, MOV, SWF, ELC, YouTube }

        #region Static members

        private static Format sm_previewFormat = Format.FSP;
        private static readonly AspectRatio sm_aspectRatio = new AspectRatio(4, 3);

        /// <summary>Path of the file the last SaveAs wrote.</summary>
        public static string MsgPath = String.Empty;

        /// <summary>What the last SaveAs wrote, e.g. "Story" or "Video".</summary>
        public static string MsgTitle = String.Empty;

        /// <summary>Extension of the movie the last SaveAs wrote; empty for the other formats.</summary>
        public static string movieFileType = String.Empty;

        public static Format PreviewFormat
        {
            get { return sm_previewFormat; }
            set { sm_previewFormat = value; }
        }

        /// <summary>Stage proportions of the published story, fixed at 4:3.</summary>
        public static AspectRatio AspectRatio
        {
            get { return sm_aspectRatio; }
        }

        /// <summary>Reads a resolution written "WxH", e.g. "640x480".</summary>
        public static Size ParseResolution(string resolution)
        {
            int x = resolution.IndexOf('x');
            return new Size(int.Parse(resolution.Substring(0, x)), int.Parse(resolution.Substring(x + 1)));
        }

        /// <summary>
        /// The story attribute of that name (on the story itself, object 1), a new link holding
        /// the attribute's default when the story has none yet; null when no such attribute exists.
        /// </summary>
        internal static AttributeObjectLinkFacade GetStoryAttribute(string name)
        {
            IAttribute attribute = AttributeManager.GetAttribute(AttributeManager.StoryAttribute, name);
            if (attribute == null)
            {
                return null;
            }

            IAttributeObjectLink attributeObjectLink = AttributeObjectLinkManager.GetAttributeObjectLink(1, attribute);
            if (attributeObjectLink != null)
            {
                return new AttributeObjectLinkFacade(StoryFileManager.CurrentStory, attributeObjectLink);
            }

            return new AttributeObjectLinkFacade(StoryFileManager.CurrentStory, attribute, StoryFileManager.CurrentStory);
        }

        /// <summary>
        /// Asks where and as what to save the current story. A story file is saved as the new
        /// current story (saveAs true); any other format shows its publish form and writes the
        /// publication. False when cancelled or when writing fails.
        /// </summary>
        public static bool SaveAs(out bool saveAs)
        {
            saveAs = false;
            MsgPath = String.Empty;
            MsgTitle = String.Empty;
            movieFileType = String.Empty;

            if (!StoryFileManager.IsStoryLoaded)
            {
                return false;
            }

            string filename;
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.Filter = FileFilters.Values(FileFilter.Story)
                    + "|Web Presentation (*.html)|*.html"
                    + "|Full Screen Presentation (*.exe)|*.exe"
                    + "|Video (*.mp4)|*.mp4|Video (*.flv)|*.flv|Video (*.mpg)|*.mpg"
                    + "|Single Flash File (*.swf)|*.swf"
                    + "|E-Learning Course (*.zip)|*.zip";
                dlg.Title = "Save As";
                dlg.OverwritePrompt = true;
                dlg.InitialDirectory = StoryFileManager.DefaultPath;
                dlg.FileName = StoryFileManager.CurrentStory.FileNameWithoutExtension;
                dlg.RestoreDirectory = true;

                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    return false;
                }

                filename = dlg.FileName;
            }

            // The extension picks the format; anything that is not a publish extension is saved
            // as a story.
            PublishSettingsForm form;
            switch (Path.GetExtension(filename).ToLowerInvariant())
            {
                case ".html":
                    form = new WebStoryPublish(filename);
                    MsgTitle = "Web Presentation";
                    break;
                case ".exe":
                    form = new FullScreenPublish(filename, true);
                    MsgTitle = "Full Screen Presentation";
                    break;
                case ".mp4":
                case ".flv":
                case ".mpg":
                    form = new MoviePublish(filename);
                    MsgTitle = "Video";
                    break;
                case ".swf":
                    form = new SingleSwfPublish(filename);
                    MsgTitle = "Single Flash File";
                    break;
                case ".zip":
                    form = new ElearningPublish(filename);
                    MsgTitle = "E-Learning Course";
                    break;
                default:
                    form = null;
                    break;
            }

            if (form == null)
            {
                MsgTitle = "Story";
                MsgPath = filename;
                saveAs = StoryFileManager.SaveAs(filename, true);
                return saveAs;
            }

            using (form)
            {
                if (form.ShowDialog() != DialogResult.OK)
                {
                    return false;
                }

                return form.Publish();
            }
        }

        #endregion

        #region Instance members

        /// <summary>The file the publication is written to.</summary>
        protected string _filename;

        /// <summary>The option panels loaded and saved for the current format.</summary>
        protected List<OptionsBase> _panels = new List<OptionsBase>();

        protected Format currentFormat = Format.WEB;

        private readonly Dictionary<string, AttributeObjectLinkFacade> m_attributes = new Dictionary<string, AttributeObjectLinkFacade>();

        private FBButton m_okButton;
        private FBButton m_cancelButton;

        public PublishSettingsForm(string filename)
        {
            _filename = filename;

            this.m_okButton = new FBButton();
            this.m_cancelButton = new FBButton();
            this.SuspendLayout();
            // 
            // m_okButton
            // 
            this.m_okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.m_okButton.Location = new Point(130, 237);
            this.m_okButton.Name = "m_okButton";
            this.m_okButton.Size = new Size(75, 23);
            this.m_okButton.TabIndex = 200;
            this.m_okButton.Text = "OK";
            this.m_okButton.UseVisualStyleBackColor = true;
            this.m_okButton.Click += new EventHandler(m_okButton_Click);
            // 
            // m_cancelButton
            // 
            this.m_cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.m_cancelButton.DialogResult = DialogResult.Cancel;
            this.m_cancelButton.Location = new Point(211, 237);
            this.m_cancelButton.Name = "m_cancelButton";
            this.m_cancelButton.Size = new Size(75, 23);
            this.m_cancelButton.TabIndex = 201;
            this.m_cancelButton.Text = "Cancel";
            this.m_cancelButton.UseVisualStyleBackColor = true;
            // 
            // PublishSettingsForm
            // 
            this.AcceptButton = this.m_okButton;
            this.CancelButton = this.m_cancelButton;
            this.ClientSize = new Size(298, 272);
            this.Controls.Add(this.m_okButton);
            this.Controls.Add(this.m_cancelButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "PublishSettingsForm";
            this.Text = "Publish Settings";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The story attribute of that name, the same object on every call, so that Save stores
        /// whatever this form and its panels set on it.
        /// </summary>
        protected internal AttributeObjectLinkFacade GetAttribute(string name)
        {
            AttributeObjectLinkFacade attribute;
            if (!m_attributes.TryGetValue(name, out attribute))
            {
                attribute = GetStoryAttribute(name);
                if (attribute != null)
                {
                    m_attributes.Add(name, attribute);
                }
            }

            return attribute;
        }

        /// <summary>
        /// Has each panel write its values for the current format, then stores every attribute
        /// asked for on the story.
        /// </summary>
        protected void Save()
        {
            foreach (OptionsBase panel in _panels)
            {
                panel.Save(currentFormat.ToString());
            }

            AttributeService.UpdateAttributeObjectLinkRows(StoryFileManager.CurrentStory, new List<AttributeObjectLinkFacade>(m_attributes.Values).ToArray());
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            foreach (OptionsBase panel in _panels)
            {
                panel.Load(currentFormat.ToString());
            }
        }

        private void m_okButton_Click(object sender, EventArgs e)
        {
            bool valid = true;
            foreach (OptionsBase panel in _panels)
            {
                valid &= panel.ValidateSettings();
            }

            if (valid)
            {
                Save();
                this.DialogResult = DialogResult.OK;
            }
        }

        private bool IsOn(string name)
        {
            AttributeObjectLinkFacade attribute = GetAttribute(name);
            return attribute != null && attribute.Value == attribute.Attribute.Values[0];
        }

        /// <summary>
        /// Writes the story's runtime, pages and resources into the folder, with the image
        /// settings of the quality panel.
        /// </summary>
        private bool Export(string path)
        {
            EditManagerBase.Current.Save();
            List<INode> nodes = new List<INode>(NodeEdgeSetManager.GetNodesInLayoutOrder());
            ExportDTO export = new ExportDTO();
            export.SetNodes(nodes);
            export.RootNodeEdgeSet = NodeEdgeSetManager.GetPathStart(0);
            export.Path = path;

            AttributeObjectLinkFacade quality = GetAttribute("CompressImagesQuality");
            ResourceManager rm = (ResourceManager)ApplicationManagerBase.Current.ResourceManager;
            if (!rm.CopyResources(path, nodes, IsOn("ScaleImages"), 1, IsOn("CompressImages"), quality == null ? 100 : int.Parse(quality.Value)))
            {
                return false;
            }

            Service.Application.Persistence.PersistXML.Save(export, true);
            return true;
        }

        /// <summary>
        /// Writes the publication of the current format to _filename and sets MsgPath.
        /// </summary>
        internal bool Publish()
        {
            string directory = Path.GetDirectoryName(_filename);
            string name = Path.GetFileNameWithoutExtension(_filename);
            string tempPath = Path.Combine(FileManager.Current.RootTemporaryDirectory, Path.GetFileNameWithoutExtension(Path.GetRandomFileName()));
            bool success;

            Cursor.Current = Cursors.WaitCursor;
            try
            {
                switch (currentFormat)
                {
                    case Format.WEB:
                    case Format.FSP:
                        // The presentation is a folder named after the file, holding index.html
                        // (web) or Main.exe (full screen).
                        string folder = Path.Combine(directory, name);
                        success = Export(folder);
                        MsgPath = Path.Combine(folder, currentFormat == Format.WEB ? "index.html" : "Main.exe");
                        break;
                    case Format.SWF:
                        success = Export(tempPath) && SingleSwf.CreateSwf(tempPath, _filename, true, true);
                        MsgPath = _filename;
                        break;
                    case Format.ELC:
                        Size resolution = ParseResolution(GetAttribute("ELC_Resolution").Value);
                        success = Export(tempPath) && new Packager().Package(Driver.SCORM_12, tempPath, _filename, name, GetAttribute("ELC_Identifier").Value, resolution);
                        MsgPath = _filename;
                        break;
                    default:
                        success = Record();
                        break;
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

            return success;
        }

        /// <summary>
        /// Records the story as a movie with the settings of the movie panel. MoviePublish has
        /// already dropped the extension from _filename; the chosen type gives it back.
        /// </summary>
        private bool Record()
        {
            string section = currentFormat.ToString();
            // A section without a _Type (YouTube) records what the movie panel shows for it: a
            // 480x360 FLV at 25 frames a second.
            AttributeObjectLinkFacade type = GetAttribute(section + "_Type");
            movieFileType = type != null ? type.Value.ToLowerInvariant() : "flv";
            MsgPath = _filename + "." + movieFileType;

            using (StoryRecorder recorder = new StoryRecorder(StoryFileManager.CurrentStory))
            {
                recorder.OutputFile = MsgPath;
                // The movie panel names MPEG video MPG; the recorder writes it as M2V.
                recorder.OutputType = movieFileType == "mpg" ? RecordUtils.Outputs.M2V : (RecordUtils.Outputs)Enum.Parse(typeof(RecordUtils.Outputs), movieFileType, true);
                recorder.Resolution = type != null ? ParseResolution(GetAttribute(section + "_Resolution").Value) : new Size(480, 360);
                recorder.FPS = type != null ? int.Parse(GetAttribute(section + "_FPS").Value) : 25;
                recorder.ExtraTime = decimal.Parse(GetAttribute(section + "_PageTime").Value);
                recorder.Transition = (StoryRecorder.Transitions)Enum.Parse(typeof(StoryRecorder.Transitions), GetAttribute(section + "_TransitionType").Value);
                recorder.TransitionDuration = double.Parse(GetAttribute(section + "_TransitionDuration").Value);
                recorder.Direction = (StoryRecorder.TransitionDirection)Enum.Parse(typeof(StoryRecorder.TransitionDirection), GetAttribute(section + "_TransitionDirection").Value);
                return recorder.Record();
            }
        }

        #endregion
    }
}
