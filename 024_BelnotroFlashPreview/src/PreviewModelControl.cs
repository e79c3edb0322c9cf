using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Belnotro.Domain.Interfaces;
using Belnotro.Domain.Management;
using FenriVel.Domain.Framework.Model.Domain.Model;

namespace Belnotro.FlashPreview
{
    /// <summary>
    /// Plays a template (a ComponentModel) in the story runtime as a one-page story. Setting
    /// PreviewModel turns the model's page into runtime XML and reads its length; Play writes the
    /// page with its components, effects, fonts and resources and a course.xml to a preview folder
    /// (StoryFile is that course.xml) and loads the runtime movie there. Ready is raised when the
    /// movie reports it has loaded.
    /// </summary>
    public class PreviewModelControl : UserControl
    {
        private const string PageFileName = "1.xml";

        private f_in_box__lib.f_in_box__control _flashControl;
        private ComponentModel m_previewModel;
        private string m_runtimeXml;
        private double m_timeLength;

        public event EventHandler Ready;

        public PreviewModelControl()
        {
            _flashControl = new f_in_box__lib.f_in_box__control();
            _flashControl.Dock = DockStyle.Fill;
            _flashControl.OnFlashCall += new f_in_box__lib.f_in_box__control.OnFlashCallEventHandler(_flashControl_OnFlashCall);
            Controls.Add(_flashControl);
        }

        /// <summary>The template played; null clears it.</summary>
        public ComponentModel PreviewModel
        {
            get { return m_previewModel; }
            set
            {
                m_previewModel = value;
                m_runtimeXml = null;
                m_timeLength = 0;
                if (value != null)
                {
                    m_runtimeXml = PageXMLParser.ConvertToRuntimeXML(ApplicationManagerBase.Current.ComponentManager, value.PageXML, out m_timeLength);
                }
            }
        }

        /// <summary>The time of the last component timing on the page, in seconds.</summary>
        public double TimeLength
        {
            get { return m_timeLength; }
        }

        /// <summary>The course.xml of the preview story that Play wrote last.</summary>
        public string StoryFile { get; set; }

        /// <summary>Whether the runtime movie reported it had loaded the last story played.</summary>
        public bool SuccessfullyLoaded { get; set; }

        public void Play()
        {
            SuccessfullyLoaded = false;
            if (m_previewModel == null)
            {
                return;
            }

            string directory = Path.Combine(FileManager.Current.TemporaryDirectory, "ModelPreview");
            if (Directory.Exists(directory))
            {
                Directory.Delete(directory, true);
            }
            string runtimeDirectory = Path.Combine(FileManager.Current.ExecutionDirectory, FileManager.RuntimeDirectoryName);
            IComponentManager componentManager = ApplicationManagerBase.Current.ComponentManager;

            Directory.CreateDirectory(Path.Combine(directory, FileManager.RuntimeXmlDirectoryName));
            File.WriteAllText(Path.Combine(Path.Combine(directory, FileManager.RuntimeXmlDirectoryName), PageFileName), m_runtimeXml);

            foreach (Guid id in PageXMLParser.GetComponentIDs(m_previewModel.PageXML))
            {
                Component component = componentManager.GetComponent(id);
                if (component != null)
                {
                    WriteFile(Path.Combine(directory, FileManager.ComponentSwfDirectoryName), component.ClassPath, component.ComponentSWF);
                }
            }
            foreach (Guid id in PageXMLParser.GetEffectIDs(m_previewModel.PageXML))
            {
                Effect effect = componentManager.GetEffect(id);
                if (effect != null)
                {
                    WriteFile(Path.Combine(directory, FileManager.EffectSwfDirectoryName), effect.ClassPath, effect.EffectSWF);
                }
            }
            foreach (FBResource resource in m_previewModel.DefaultResources)
            {
                WriteFile(Path.Combine(directory, FileManager.ResourcesDirectoryName), string.Empty, resource);
            }
            Directory.CreateDirectory(Path.Combine(directory, FileManager.FlashFontsDirectoryName));
            foreach (string font in PageXMLParser.GetFonts(m_previewModel.PageXML))
            {
                string fontFile = Path.Combine(Path.Combine(runtimeDirectory, FileManager.FlashFontsDirectoryName), font + ".swf");
                if (File.Exists(fontFile))
                {
                    File.Copy(fontFile, Path.Combine(Path.Combine(directory, FileManager.FlashFontsDirectoryName), font + ".swf"), true);
                }
            }

            StoryFile = Path.Combine(directory, "course.xml");
            WriteCourse(StoryFile, m_previewModel.Name);

            // The runtime movie reads the story from the folder it is based in.
            _flashControl.FlashProperty_Base = directory;
            _flashControl.FlashMethod_LoadMovie(0, Path.Combine(runtimeDirectory, "Main.swf"));
        }

        /// <summary>
        /// Writes resource under directory, in the folders its class path names (a.b.C gives a/b/C).
        /// </summary>
        private static void WriteFile(string directory, string classPath, FBResource resource)
        {
            if (resource == null || resource.Resource == null)
            {
                return;
            }
            string folder = Path.Combine(directory, classPath.Replace('.', Path.DirectorySeparatorChar));
            Directory.CreateDirectory(folder);
            File.WriteAllBytes(Path.Combine(folder, resource.Name), resource.Resource);
        }

        /// <summary>A course of the one page, which is its start.</summary>
        private static void WriteCourse(string file, string name)
        {
            XmlDocument course = new XmlDocument();
            course.LoadXml("<?xml version=\"1.0\"?><pathmanager><nodes/><edges/></pathmanager>");
            course.DocumentElement.SetAttribute("id", Guid.NewGuid().ToString());

            XmlElement node = course.CreateElement("node");
            node.SetAttribute("id", "1");
            node.SetAttribute("name", name);
            node.SetAttribute("type", "measure");
            node.SetAttribute("parentid", "0");
            node.SetAttribute("root", "True");
            node.SetAttribute("displayOrder", "1");
            XmlElement screen = course.CreateElement("screen");
            screen.SetAttribute("xml", PageFileName);
            node.AppendChild(screen);
            course.DocumentElement["nodes"].AppendChild(node);
            course.Save(file);
        }

        private void _flashControl_OnFlashCall(object sender, string request)
        {
            if (request.Contains("\"CS_loadComplete\""))
            {
                SuccessfullyLoaded = true;
                if (Ready != null)
                {
                    Ready(this, EventArgs.Empty);
                }
            }
        }
    }
}
