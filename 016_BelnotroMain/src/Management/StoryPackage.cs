/*
 * Writes a story and the runtime files it needs into a package through four abstract hooks:
 * InitializeWrite opens the target, each item gets a stream from InitializeEntry for a relative
 * path, is filled, and is handed back to CommitEntry, and CommitWrite finishes. Write runs under a
 * lock shared by all instances, resets per-package lists that stop fonts, components, effects and
 * transitions being written twice, then runs the writer for the mode given to the constructor. Fly
 * mode packages the story's own data; Video mode packages the runtime player with optimized
 * resources and each page's assets.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.Serialization;

using Belnotro.Domain.Facade;
using Belnotro.Domain.Interfaces;
using Belnotro.Domain.Management;
using Belnotro.Domain.Model;
using Belnotro.Main.Model.Domain;
using FenriVel.Domain.Framework.Model.Domain.Model;

using Belnotro.ModelComponentDB;
using System;
using System.Xml;

namespace Belnotro.Main.Management
{
    public abstract class StoryPackage
    {
        #region Constant Fields (2)

        private const int BufferSize = 4096;
        /// <summary>
        /// Folder inside the package for serialized .fpc third-party components written in Fly
        /// mode.
        /// </summary>
        private const string ThirdPartyComponentDirectoryName = "ThirdPartyComponents";

        #endregion

        #region Fields (5)

        /// <summary>
        /// Fonts handled in the current Write, recorded even when no font file was found so each
        /// font is looked up once per package.
        /// </summary>
        private List<string> m_fontNames = new List<string>();
        /// <summary>
        /// These lists are cleared at the start of each Write call, so an item is written once per
        /// package.
        /// </summary>
        private List<Guid> m_processedComponents = new List<Guid>();
        private List<Guid> m_processedEffects = new List<Guid>();
        private List<Guid> m_processedTransitions = new List<Guid>();

        /// <summary>
        /// Story being packaged; set only by the constructor and read by every writer below.
        /// </summary>
        private IStory m_story = null;
        private StoryPackageMode m_mode = StoryPackageMode.Fly;
        private StoryPackageParameters m_parameters = null;
        private DirectoryInfo m_runtimeSourceDirectory;

        #endregion

        #region Properties (3)

        /// <summary>
        /// Image scaling and compression settings read by WriteOptimizedResouces.
        /// </summary>
        public StoryPackageParameters Parameters
        {
            get
            {
                if (m_parameters == null)
                {
                    // Defaults come from the overridable CreateDefaultParameters and are built on
                    // first read.
                    m_parameters = this.CreateDefaultParameters();
                }
                return m_parameters;
            }
            set
            {
                // Validation runs before assignment, so an override that throws leaves the old
                // value in place; assigning null is stored, and the next get builds defaults
                // again.
                this.ValidateParameters(value);
                m_parameters = value;
            }
        }

        protected DirectoryInfo RuntimeSourceDirectory
        {
            get
            {
                if (m_runtimeSourceDirectory == null)
                {
                    // The Runtime folder under the execution directory, resolved once per package
                    // object and reused by every runtime, module and font copy.
                    m_runtimeSourceDirectory = new DirectoryInfo(Path.Combine(FileManager.Current.ExecutionDirectory, "Runtime"));
                }
                return m_runtimeSourceDirectory;
            }
        }

        #endregion

        #region Methods (34)

        // Public Methods (1) 

        public void Write(Uri outputPath)
        {
            // The lock object is static, so any two packages, not only calls on the same object,
            // write one at a time.
            lock (m_writeStoryLock)
            {
                m_fontNames.Clear();
                m_processedComponents.Clear();
                m_processedEffects.Clear();
                m_processedTransitions.Clear();

                // The subclass opens its output here before any entry is written; CommitWrite is
                // reached only when the mode writer returns without throwing.
                InitializeWrite(outputPath);

                switch (m_mode)
                {
                    case StoryPackageMode.Fly:
                        WriteFly();
                        break;
                    case StoryPackageMode.Video:
                        WriteVideo();
                        break;
                    case StoryPackageMode.PreviewDirectory:
                        WritePreviewDirectory();
                        break;
                    case StoryPackageMode.PreviewMemory:
                        WritePreviewMemory();
                        break;
                    default:
                        // A mode value the switch does not list throws with the mode's name as the
                        // message, before CommitWrite is called.
                        throw new NotImplementedException(string.Format("{0}", m_mode.ToString()));
                }

                CommitWrite();
            }
        }

        // Private Methods (29) 

        private void WriteFly()
        {
            // Story XML file.
            WriteStoryXml();

            // Story Database.
            WriteStoryDatabase();

            // Course XML.
            WriteCourseXml();

            // Story images.
            WriteStoryImages();

            // Story resources.
            WriteStoryResouces();

            // Optimized resources.
            WriteOptimizedResouces(false);

            // Theme files (.zip)
            WriteThemeFiles();

            // Process measure by measure.
            foreach (IMeasure measure in m_story.Pages)
            {
                // Write Runtime XML.
                WriteRuntimeXml(measure);

                // Write Third Party components.
                WriteThirdPartyComponents(measure);
            }
        }

        /// <summary>
        /// Unlike Fly, no story XML, database or course XML is written; the player files go in
        /// instead, and optimized resources go to the same resources folder as the originals.
        /// </summary>
        private void WriteVideo()
        {
            // Main runtime files.
            WriteMainRuntimeFiles();

            // Story resources.
            WriteStoryResouces();

            // Optimized resources.
            WriteOptimizedResouces(true);

            // Theme files (.zip)
            WriteThemeFiles();

            // Process measure by measure.
            foreach (IMeasure measure in m_story.Pages)
            {
                // Write Runtime XML.
                WriteRuntimeXml(measure);

                // Write page fonts.
                WritePageFonts(measure);

                // Write page components.
                WritePageComponents(measure);

                // Write page effects.
                WritePageEffects(measure);

                // Write page transition.
                WritePageTranstion(measure);
            }
        }

        private void WritePreviewDirectory()
        {
            throw new NotImplementedException();
        }

        private void WritePreviewMemory()
        {
            throw new NotImplementedException();
        }

        private void WriteMainRuntimeFiles()
        {
            // Only the top level of the Runtime folder is scanned: Main.swf matches without regard
            // to case, while the framework and rpc prefixes use StartsWith, which is
            // case-sensitive and culture-aware.
            string initialLoad = "Main.swf";
            string fx = "framework";
            string rpc = "rpc";
            Stream zos = null;

            foreach (FileInfo file in RuntimeSourceDirectory.GetFiles())
            {
                if (file.Name.Equals(initialLoad, StringComparison.InvariantCultureIgnoreCase)
                    || file.Name.StartsWith(fx)
                    || file.Name.StartsWith(rpc))
                {
                    zos = this.InitializeEntry(file.Name);
                    using (Stream fs = File.OpenRead(file.FullName))
                    {
                        Extensions.CopyTo(fs, zos);
                        fs.Flush();
                        fs.Close();
                    }
                    this.CommitEntry(zos);
                }
            }

            // Module files are copied after the root runtime files, into a modules folder.
            this.WriteModuleFolder();
        }

        private void WriteModuleFolder()
        {
            string moduleFolderName = "modules";

            Stream zos = null;
            // Flat copy of Runtime/modules to modules/ in the package; subfolders are not visited,
            // and a missing folder makes GetFiles throw DirectoryNotFoundException.
            DirectoryInfo modSourceDir = new DirectoryInfo(Path.Combine(this.RuntimeSourceDirectory.FullName, moduleFolderName));

            foreach (FileInfo file in modSourceDir.GetFiles())
            {
                zos = this.InitializeEntry(Path.Combine(moduleFolderName, file.Name));
                using (Stream fs = File.OpenRead(file.FullName))
                {
                    Extensions.CopyTo(fs, zos);
                    fs.Flush();
                    fs.Close();
                }
                this.CommitEntry(zos);
            }
        }

        private void WriteWebFiles()
        {
            // index.html
            string html = "index.html";
            string popup = "popup.html";
            Stream zos = null;
            FileInfo file = new FileInfo(Path.Combine(this.RuntimeSourceDirectory.FullName, html));
            zos = this.InitializeEntry(html);
            using (Stream fs = File.OpenRead(file.FullName))
            {
                Extensions.CopyTo(fs, zos);
                fs.Flush();
                fs.Close();
            }
            this.CommitEntry(zos);

            // popup.html
            file = new FileInfo(Path.Combine(this.RuntimeSourceDirectory.FullName, popup));
            zos = this.InitializeEntry(popup);
            using (Stream fs = File.OpenRead(file.FullName))
            {
                Extensions.CopyTo(fs, zos);
                fs.Flush();
                fs.Close();
            }
            this.CommitEntry(zos);

            this.WriteJavaScriptFolder();
        }

        private void WriteJavaScriptFolder()
        {
            string javascriptFolderName = "javascript";

            Stream zos = null;
            DirectoryInfo javascriptSourceDirectory = new DirectoryInfo(Path.Combine(this.RuntimeSourceDirectory.FullName, javascriptFolderName));

            foreach (FileInfo file in javascriptSourceDirectory.GetFiles())
            {
                zos = this.InitializeEntry(Path.Combine(javascriptFolderName, file.Name));
                using (Stream fs = File.OpenRead(file.FullName))
                {
                    Extensions.CopyTo(fs, zos);
                    fs.Flush();
                    fs.Close();
                }
                this.CommitEntry(zos);
            }
        }

        private void WriteStoryXml()
        {
            // Story.Xml
            Stream zos = this.InitializeEntry("story.xml");
            // The serializer is built for the Story type, so m_story must be a Story or a type the
            // serializer knows, otherwise WriteObject throws SerializationException.
            DataContractSerializer serializer = new DataContractSerializer(typeof(Story));
            serializer.WriteObject(zos, m_story);
            this.CommitEntry(zos);
        }

        private void WriteStoryDatabase()
        {
            // The file at DatabasePath is copied byte for byte to story.sdf at the package root.
            Stream zos = InitializeEntry("story.sdf");
            using (Stream fs = File.OpenRead(m_story.DatabasePath))
            {
                Extensions.CopyTo(fs, zos);
                fs.Flush();
                fs.Close();
            }
            this.CommitEntry(zos);
        }

        private void WriteCourseXml()
        {
            // course.xml
            Stream zos = this.InitializeEntry("course.xml");
            CourseXml courseXML = new CourseXml(m_story);
            // CourseXml writes straight into the entry stream, which is then handed back to
            // CommitEntry.
            courseXML.Write(zos, false);
            this.CommitEntry(zos);
        }

        private void WriteStoryImages()
        {
            IMeasure measure;
            // The first measure in layout order that has an image becomes the story image, always
            // named storyimage.jpeg; when no measure has one, StoryImage keeps whatever value it
            // already had.
            foreach (INode node in Belnotro.Main.Management.Domain.NodeEdgeSetManager.GetNodesInLayoutOrder())
            {
                measure = node as IMeasure;
                if (measure != null && measure.Image != null)
                {
                    // WriteFly serializes story.xml before this runs, so the StoryImage value in
                    // that XML is the one set before this write.
                    m_story.StoryImage = new StoryIcon("storyimage.jpeg", measure.Image);
                    break;
                }
            }

            if (m_story.StoryImage != null)
            {
                Stream zos = InitializeEntry(m_story.StoryImage.Name);
                using (Stream fs = m_story.StoryImage.ImageData.OpenReadOnlyStream())
                {
                    Extensions.CopyTo(fs, zos);
                }
                this.CommitEntry(zos);
            }

            // The thumbnail is only read here, never chosen, and is written under its own name
            // when present.
            if (m_story.StoryThumbnail != null)
            {
                Stream zos = InitializeEntry(m_story.StoryThumbnail.Name);
                using (Stream fs = m_story.StoryThumbnail.ImageData.OpenReadOnlyStream())
                {
                    Extensions.CopyTo(fs, zos);
                }
                this.CommitEntry(zos);
            }
        }

        private void WriteStoryResouces()
        {
            // Entry paths written so far; audio goes first, so a resource with the same name as an
            // audio track is skipped. Example: audio intro.mp3 and resource intro.mp3 give one
            // resources/intro.mp3 holding the audio.
            List<string> processed = new List<string>();
            string folderName = "resources";
            // The as cast yields null when AudioTracks is not an IEnumerable of IStoryAudio, and
            // the foreach then throws NullReferenceException; the same holds for Resources below.
            foreach (IStoryAudio audio in (m_story.AudioTracks as IEnumerable<IStoryAudio>))
            {
                string entryPath = Path.Combine(folderName, audio.Name);
                Stream zos = this.InitializeEntry(entryPath);
                processed.Add(entryPath);
                using (Stream fs = audio.Data.OpenReadOnlyStream())
                {
                    Extensions.CopyTo(fs, zos);
                }
                this.CommitEntry(zos);
            }

            foreach (IBinary binary in (m_story.Resources as IEnumerable<IBinary>))
            {
                string entryPath = Path.Combine(folderName, binary.Name);
                if (!processed.Contains(entryPath))
                {
                    processed.Add(entryPath);
                    Stream zos = InitializeEntry(entryPath);
                    using (Stream fs = binary.BinaryData.OpenReadOnlyStream())
                    {
                        Extensions.CopyTo(fs, zos);
                        fs.Close();
                    }
                    this.CommitEntry(zos);
                }
            }
        }

        private void WriteOptimizedResouces(bool overwriteResources)
        {
            List<string> processed = new List<string>();
            // Optimized copies come from ResourceOptimizer using the current Parameters; repeated
            // names inside that result are written once, first one wins.
            IEnumerable<BinaryFacade> resources = ResourceOptimizer.Optimize(m_story, this.Parameters.ScaleImages, this.Parameters.ScaleFactor, this.Parameters.CompressImages, this.Parameters.ImageQuality);
            string folderName = "resources";
            // Fly keeps originals in resources and puts optimized copies in optimizedResources;
            // Video passes true and writes them to resources, the same paths WriteStoryResouces
            // used, so handling of a repeated entry path is left to the InitializeEntry and
            // CommitEntry overrides.
            if (!overwriteResources)
            {
                folderName = "optimizedResources";
            }

            foreach (BinaryFacade binary in resources)
            {
                string entryPath = Path.Combine(folderName, binary.Name);
                if (!processed.Contains(entryPath))
                {
                    processed.Add(entryPath);
                    Stream zos = InitializeEntry(entryPath);
                    using (Stream fs = binary.BinaryData.OpenReadOnlyStream())
                    {
                        Extensions.CopyTo(fs, zos);
                        fs.Close();
                    }
                    this.CommitEntry(zos);
                }
            }
        }

        private void WriteRuntimeXml(IMeasure measure)
        {
            // Write Runtime XML to directory.
            string measureXml = measure.RuntimeXML;
            // Measures with null or empty runtime XML get no entry. Others go to xml/<NodeId>.xml,
            // for example xml/42.xml for node 42.
            if (!string.IsNullOrEmpty(measureXml))
            {
                string path = Path.Combine("xml", string.Format("{0}.xml", measure.NodeId));
                Stream zos = this.InitializeEntry(path);
                // The writer is flushed but not disposed, since disposing a StreamWriter closes
                // the underlying stream before CommitEntry gets it; the text uses StreamWriter's
                // default UTF-8 encoding without a byte order mark.
                StreamWriter writer = new StreamWriter(zos);
                writer.Write(measureXml);
                writer.Flush();
                this.CommitEntry(zos);
            }
        }

        private void WriteThirdPartyComponents(IMeasure measure)
        {
            // A component that is not built in and that GetComponent does not find is skipped, as
            // WritePageComponents does.
            List<Guid> componentIds = PageXMLParser.GetComponentIDs(measure.PageXML);

            foreach (Guid id in componentIds)
            {
                // Built-in components are left out here. An id is recorded only after its entry is
                // written, so a component GetComponent cannot find is looked up again for each
                // later measure that uses it.
                if (!m_processedComponents.Contains(id) && !ComponentManager.Current.IsDefaultComponent(id))
                {
                    Component component = ComponentManager.Current.GetComponent(id);
                    if (component != null)
                    {
                        // Entry name is the component's Name plus .fpc under ThirdPartyComponents,
                        // for example ThirdPartyComponents/Slider.fpc.
                        string path = Path.Combine(ThirdPartyComponentDirectoryName, string.Format("{0}.fpc", component.Name));
                        Stream zos = this.InitializeEntry(path);
                        ComponentSerialization.Serialize(component, zos);
                        this.CommitEntry(zos);
                        m_processedComponents.Add(id);
                    }
                }
            }
        }

        private void WriteThemeFiles()
        {
            // Every file MemoryStorage lists for skins is written under the same path it has in
            // storage.
            List<string> files = MemoryStorage.Current.GetFileNames("skins");
            foreach (string filePath in files)
            {
                Stream zos = this.InitializeEntry(filePath);
                using (Stream fs = MemoryStorage.Current[filePath].OpenReadOnlyStream())
                {
                    Extensions.CopyTo(fs, zos);
                }
                this.CommitEntry(zos);
            }
        }

        private void WritePageFonts(IMeasure measure)
        {
            List<string> fonts = PageXMLParser.GetFonts(measure.PageXML);

            foreach (string font in fonts)
            {
                if (!m_fontNames.Contains(font))
                {
                    // Example: font Arial is looked for at Runtime/fonts/Arial.swf and, if that
                    // file exists, written as fonts/Arial.swf in the package.
                    string fontSwfName = string.Format("{0}.swf", font);
                    string path = Path.Combine(Path.Combine(this.RuntimeSourceDirectory.FullName, "fonts"), fontSwfName);
                    if (File.Exists(path))
                    {
                        Stream zos = this.InitializeEntry(Path.Combine("fonts", fontSwfName));
                        using (Stream fs = File.OpenRead(path))
                        {
                            Extensions.CopyTo(fs, zos);
                            fs.Flush();
                            fs.Close();
                        }
                        this.CommitEntry(zos);
                    }
                    // Added even when the .swf was missing, so a font with no file is not checked
                    // again in this package.
                    m_fontNames.Add(font);
                }
            }
        }

        private void WritePageComponents(IMeasure measure)
        {
            List<Guid> componentIds = PageXMLParser.GetComponentIDs(measure.PageXML);

            foreach (Guid id in componentIds)
            {
                if (!m_processedComponents.Contains(id))
                {
                    Component component = ComponentManager.Current.GetComponent(id);
                    if (component != null)
                    {
                        // Dots in the class path become folders. Example: class path a.b.Widget
                        // with SWF name Widget.swf gives components\a\b\Widget\Widget.swf.
                        string classPath = component.ClassPath.Replace(".", "\\");
                        Stream zos = this.InitializeEntry(Path.Combine(Path.Combine("components", classPath), component.ComponentSWF.Name));
                        // The SWF bytes are written with a single Write of the whole resource
                        // array.
                        zos.Write(component.ComponentSWF.Resource, 0, component.ComponentSWF.Resource.Length);
                        this.CommitEntry(zos);
                        m_processedComponents.Add(id);
                    }
                }
            }
        }

        private void WritePageEffects(IMeasure measure)
        {
            List<Guid> effectIds = PageXMLParser.GetEffectIDs(measure.PageXML);

            foreach (Guid id in effectIds)
            {
                if (!m_processedEffects.Contains(id))
                {
                    Effect effect = ComponentManager.Current.GetEffect(id);
                    if (effect != null)
                    {
                        // Same path rule as components, under effects; ids are recorded per
                        // package in m_processedEffects.
                        string classPath = effect.ClassPath.Replace(".", "\\");
                        Stream zos = this.InitializeEntry(Path.Combine(Path.Combine("effects", classPath), effect.EffectSWF.Name));
                        zos.Write(effect.EffectSWF.Resource, 0, effect.EffectSWF.Resource.Length);
                        this.CommitEntry(zos);
                        m_processedEffects.Add(id);
                    }
                }
            }
        }

        private void WritePageTranstion(IMeasure measure)
        {
            // The transition is read from the measure's PageTransition attribute link; a missing
            // link or empty value means the page writes no transition.
            IAttributeObjectLink link = AttributeObjectLinkManager.GetAttributeObjectLink(measure.NodeId, "PageTransition");
            if (link != null && !string.IsNullOrEmpty(link.Value))
            {
                XmlDocument xml = new XmlDocument();
                // With no resolver, no external resources are fetched while the link's XML is
                // parsed.
                xml.XmlResolver = null;
                xml.LoadXml(link.Value);

                // The root element's baseID attribute must be present and hold a GUID string; a
                // missing attribute throws NullReferenceException and a malformed value throws
                // FormatException.
                Guid id = new Guid(xml.DocumentElement.Attributes["baseID"].Value);
                if (!m_processedTransitions.Contains(id))
                {
                    PageTransition transition = ApplicationManagerBase.Current.GetPageTransition(id);
                    if (transition != null)
                    {
                        string classPath = transition.ClassPath.Replace(".", "\\");
                        Stream zos = this.InitializeEntry(Path.Combine(Path.Combine("transitions", classPath), transition.PageTransitionSWF.Name));
                        zos.Write(transition.PageTransitionSWF.Resource, 0, transition.PageTransitionSWF.Resource.Length);
                        this.CommitEntry(zos);
                        // Records the transition's own ID, the value found when the dedup check
                        // runs for later pages.
                        m_processedTransitions.Add(transition.ID);
                    }
                }
            }
        }

        /// <summary>
        /// Subclass hooks: InitializeWrite opens the output for the Uri, InitializeEntry returns a
        /// writable stream for a relative path, CommitEntry receives that same stream once filled,
        /// and CommitWrite finishes the package after all entries.
        /// </summary>
        protected abstract void InitializeWrite(Uri path);
        protected abstract void CommitWrite();
        protected abstract Stream InitializeEntry(string relativePath);
        protected abstract void CommitEntry(Stream stream);

        /// <summary>
        /// The mode fixes which writer Write runs for every call on this object.
        /// </summary>
        protected StoryPackage(StoryPackageMode mode, IStory story)
        {
            m_mode = mode;
            m_story = story;
        }

        /// <summary>
        /// Called lazily by the Parameters getter when no parameters are set.
        /// </summary>
        protected virtual StoryPackageParameters CreateDefaultParameters()
        {
            return new StoryPackageParameters();
        }

        /// <summary>
        /// Called by the Parameters setter before storing; the base accepts any value, including
        /// null.
        /// </summary>
        protected virtual void ValidateParameters(StoryPackageParameters parameters)
        {
        }

        protected virtual void ProcessParameters()
        {
        }

        #endregion Methods

        /// <summary>
        /// Static, so it serializes Write across every StoryPackage instance in the process.
        /// </summary>
        private static readonly object m_writeStoryLock = new object();
    }

}
