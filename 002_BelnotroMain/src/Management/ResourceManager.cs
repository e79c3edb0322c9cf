/*
 * Manages the binary resources of the current story: it adds files or binary references as named
 * resources, removes them from the page being edited, checks whether a name exists, and copies
 * pages and assets into a runtime folder. The explicit interface members normalise names with
 * StringUtils.ConvertToCompliancy and feed into private AddResource overloads. Those settle name
 * clashes either by adding a counter suffix or by asking the user to rename, replace or cancel.
 * They then raise ResourceChanged through the application's current resource manager and record an
 * undo command unless the undo controller is replaying or paused. ResourceChanged handlers are
 * stored and read under one lock shared by add, remove and raise.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FenriVel.Domain.Framework.Model.Domain.Model;
using Belnotro.Domain;
using Belnotro.Domain.Facade;
using Belnotro.Domain.Interfaces;
using Belnotro.Main.Framework.UndoRedo;
using Belnotro.Main.Model.Domain;
using Belnotro.Main.Service.Application;
using Belnotro.ModelComponentDB.Data;
using Belnotro.UIComponents.View.CustomControls;
using Belnotro.UndoRedo;
using Belnotro.Utils;
using Belnotro.Utils.Files;
using Belnotro.Utils.UI.Messages;

namespace Belnotro.Main.Management
{
    using Belnotro.Domain.Interfaces;

    /// <summary>
    /// The Belnotro resource manager.
    /// </summary>
    /// <remarks>
    /// A resource is a standard Belnotro binary component that is a resource
    /// of the current story.
    /// </remarks>
    public sealed class ResourceManager : IResourceManager
    {
        /// <summary>
        /// Captions for the clash dialog in the prompting AddResource. The string returned by
        /// ShowInputForm is compared with RenameButtonText and ReplaceButtonText, and any other
        /// answer counts as cancel.
        /// </summary>
        private const string RenameButtonText = "Rename";
        private const string ReplaceButtonText = "Replace";
        private const string CancelButtonText = "Cancel";
        /// <summary>
        /// Guards each read and write of resourceChanged, so subscribing, unsubscribing and the
        /// snapshot taken in OnResourceChanged never interleave.
        /// </summary>
        private readonly object m_resourceChangedLock = new object();
        /// <summary>
        /// Backing delegate for the explicitly implemented ResourceChanged event; in this class it
        /// is touched only inside the lock.
        /// </summary>
        private event EventHandler<ResourceChangedEventArgs> resourceChanged;

        /// <summary>
        /// Initializes a new instance of the <see cref="ResourceManager"/> class.
        /// </summary>
        public ResourceManager()
        {
        }

#region IResourceManager Members
        /// <summary>
        /// Occurs when resource changed.
        /// </summary>
        event EventHandler<ResourceChangedEventArgs> IResourceManager.ResourceChanged
        {
            // Explicit accessors let the same lock object cover subscription here and the read in
            // OnResourceChanged.
            add
            {
                lock (m_resourceChangedLock)
                {
                    resourceChanged += value;
                }
            }

            remove
            {
                lock (m_resourceChangedLock)
                {
                    resourceChanged -= value;
                }
            }
        }

        /// <summary>
        /// Raises the <see cref="E:Belnotro.Domain.Interfaces.IResourceManager.ResourceChanged"/> event.
        /// </summary>
        /// <param name="e">Contains the event data.</param>
        void IResourceManager.OnResourceChanged(ResourceChangedEventArgs e)
        {
            // Forwards to the private raiser; the add paths in this class reach it through
            // ApplicationManagerBase.Current.ResourceManager rather than calling it directly.
            OnResourceChanged(e);
        }

        /// <summary>
        /// Raises the <see cref="E:Belnotro.Domain.Interfaces.IResourceManager.ResourceChanged"/> event.
        /// </summary>
        /// <param name="e">Contains the event data.</param>
        private void OnResourceChanged(ResourceChangedEventArgs e)
        {
            // Copy to a temporary variable to be thread-safe.
            EventHandler<ResourceChangedEventArgs> value = null;

            // Only the delegate read is locked. Handlers run after the lock is released, so a
            // handler may subscribe or unsubscribe without blocking, and one removed just after
            // the snapshot may still be called once.
            lock (m_resourceChangedLock)
            {
                value = resourceChanged;
            }

            if (value != null)
            {
                // Always pass a non-null value
                if (e == null)
                {
                    e = ResourceChangedEventArgs.Empty;
                }

                // Handlers run synchronously on the calling thread, with this manager as sender.
                value.Invoke(this, e);
            }
        }

        /// <summary>
        /// Adds the resource.
        /// </summary>
        /// <param name="filename">The filename.</param>
        string IResourceManager.AddResource(string filename)
        {
            // Same as passing autoRename false: if a different binary already has the same name,
            // the user is prompted.
            return AddResource(filename, false);
        }

        /// <summary>
        /// Adds the resource.
        /// </summary>
        /// <param name="filename">The filename.</param>
        /// <param name="autoRename">if set to <c>true</c> [auto rename] will rename the resource to prevent overwrite.</param>
        string IResourceManager.AddResource(string filename, bool autoRename)
        {
            return AddResource(filename, autoRename);
        }

        /// <summary>
        /// Adds the resource.
        /// </summary>
        /// <param name="filename">The filename.</param>
        /// <param name="autoRename">if set to <c>true</c> [auto rename] will rename the resource to prevent overwrite.</param>
        /// <returns>The new resource name</returns>
        private string AddResource(string filename, bool autoRename)
        {
            if (filename == null)
            {
                throw new ArgumentNullException("filename");
            }

            // Trimming comes before the empty check, so a name made only of spaces is rejected as
            // empty.
            filename = filename.Trim();
            if (filename.Length == 0)
            {
                throw new ArgumentException("Filename cannot be an empty string", "filename");
            }

            // The resource name is only the file-name part of the path, made compliant, while the
            // BinaryReference keeps the full path. For a path ending in \img\logo.png, the name is
            // derived from logo.png.
            string resourceName = StringUtils.ConvertToCompliancy(Path.GetFileName(filename));
            BinaryReference binaryData = new BinaryReference(filename);
            return AddResource(resourceName, binaryData, autoRename);
        }

        /// <summary>
        /// Adds the resource.
        /// </summary>
        /// <param name="resourceName">Name of the resource.</param>
        /// <param name="binaryData">The binary data.</param>
        string IResourceManager.AddResource(string resourceName, BinaryReference binaryData)
        {
            // Same as passing autoRename false; the measure currently being edited receives the
            // resource.
            return AddResource(resourceName, binaryData, false);
        }

        /// <summary>
        /// Adds the resource.
        /// </summary>
        /// <param name="resourceName">Name of the resource.</param>
        /// <param name="binaryData">The binary data.</param>
        /// <param name="autoRename">if set to <c>true</c> [auto rename].</param>
        string IResourceManager.AddResource(string resourceName, BinaryReference binaryData, bool autoRename)
        {
            return AddResource(resourceName, binaryData, autoRename);
        }

        /// <summary>
        /// Adds the resource.
        /// </summary>
        /// <param name="resourceName">Name of the resource.</param>
        /// <param name="binaryData">The binary data.</param>
        /// <param name="autoRename">if set to <c>true</c> [auto rename].</param>
        /// <returns>The new resource name.</returns>
        private string AddResource(string resourceName, BinaryReference binaryData, bool autoRename)
        {
            IBinary resource = null;
            // The target page is whatever node the edit manager is editing. If that is not an
            // IMeasure, nothing is added and an empty string is returned.
            IMeasure activeMeasure = EditManagerBase.Current.EditingNode as IMeasure;

            if (resourceName == null)
            {
                throw new ArgumentNullException("resourceName");
            }

            resourceName = resourceName.Trim();
            if (resourceName.Length == 0)
            {
                throw new ArgumentException("Resource Name cannot be an empty string", "resourceName");
            }

            // Path.GetFileName strips any directory part, so a resourceName given as a path still
            // yields only its last segment.
            string convertedResourceName = StringUtils.ConvertToCompliancy(Path.GetFileName(resourceName));
            if (activeMeasure != null)
            {
                resource = AddResource(activeMeasure, convertedResourceName, binaryData, autoRename);
            }

            if (resource != null)
            {
                return resource.Name;
            }

            // An empty string means nothing was added: either no measure is being edited or the
            // user cancelled the rename prompt.
            return string.Empty;
        }

        /// <summary>
        /// Adds the resource.
        /// </summary>
        /// <param name="story">The story.</param>
        /// <param name="resourceName">The filename.</param>
        /// <param name="binaryData">The binary data.</param>
        /// <param name="autoRename">if set to <c>true</c> [auto rename] will rename to prevent overwrite.</param>
        IBinary IResourceManager.AddResource(IStory story, string resourceName, BinaryReference binaryData, bool autoRename)
        {
            // With no page, any undo command is recorded with node id -1, and no page's resource
            // list is updated; ResourceChanged is still raised when a resource is created.
            if (autoRename)
            {
                return AddResourceAutoRename(story, null, resourceName, binaryData);
            }

            return AddResource(story, null, resourceName, binaryData);
        }

        /// <summary>
        /// Adds the resource to the page and story.
        /// </summary>
        /// <param name="page">The page.</param>
        /// <param name="resourceName">Name of the resource.</param>
        /// <param name="binaryData">The binary data.</param>
        IBinary IResourceManager.AddResource(IMeasure page, string resourceName, BinaryReference binaryData, bool autoRename)
        {
            return AddResource(page, resourceName, binaryData, autoRename);
        }

        /// <summary>
        /// Adds the resource to the page and story.
        /// </summary>
        /// <param name="page">The page.</param>
        /// <param name="resourceName">Name of the resource.</param>
        /// <param name="binaryData">The binary data.</param>
        private IBinary AddResource(IMeasure page, string resourceName, BinaryReference binaryData, bool autoRename)
        {
            // Unlike the story-only overload, a page is required here because the result is also
            // registered on it.
            if (page == null)
            {
                throw new ArgumentNullException("page");
            }

            IBinary resource = null;
            if (autoRename)
            {
                resource = AddResourceAutoRename(page.Story, page, resourceName, binaryData);
            }
            else
            {
                resource = AddResource(page.Story, page, resourceName, binaryData);
            }

            // A null result comes only from a cancelled clash prompt, and the page is then left
            // untouched. An existing matching resource that is returned is still passed to
            // page.AddResource.
            if (resource != null)
            {
                page.AddResource(resource);
            }

            return resource;
        }

        /// <summary>
        /// Adds the resource with a rename.
        /// </summary>
        /// <param name="page">The page.</param>
        /// <param name="story">The story.</param>
        /// <param name="resourceName">Name of the resource.</param>
        /// <param name="binaryData">The binary data.</param>
        private IBinary AddResourceAutoRename(IStory story, IMeasure page, string resourceName, BinaryReference binaryData)
        {
            IBinary resource = null;
            IBinary newResource = null;
            string resourceBaseName;
            string resourceFileExtension;
            string resourceNewName;
            int append;
            // Stays null: a freshly created resource has no previous state, so the undo command
            // receives null as its before-state.
            BinaryFacade resourceState = null;

            // Validation runs in this order: name null, name empty after trim and conversion, data
            // null, story null. The first failing check decides the exception.
            if (resourceName == null)
            {
                throw new ArgumentNullException("resourceName");
            }

            // Unlike the prompting overload, a non-compliant name is converted here rather than
            // rejected.
            resourceName = StringUtils.ConvertToCompliancy(resourceName.Trim());

            if (resourceName.Length == 0)
            {
                // Unlike the other overloads, an empty name here throws
                // ArgumentOutOfRangeException.
                throw new ArgumentOutOfRangeException("resourceName", "Resource Name cannot be an empty string.");
            }

            if (binaryData == null)
            {
                throw new ArgumentNullException("binaryData");
            }

            if (story == null)
            {
                throw new ArgumentNullException("story");
            }

            // If the story already holds this name (ignoring case) with equal binary data, that
            // resource is reused, and no event or undo entry is produced.
            resource = story.Resources.FirstOrDefault(v => v.Name.Equals(resourceName, StringComparison.InvariantCultureIgnoreCase) && v.BinaryData.Equals(binaryData));
            if (resource != null)
            {
                return resource;
            }

            newResource = null;
            // Name parts for building candidate names: for logo.png the base is logo and the
            // extension is .png.
            resourceBaseName = Path.GetFileNameWithoutExtension(resourceName);
            resourceFileExtension = Path.GetExtension(resourceName);
            resourceNewName = resourceName;
            append = 1;
            // Example: if logo.png and logo_(1).png exist with other data, the candidates tried
            // are logo.png, logo_(1).png and logo_(2).png, and the first free one is created. The
            // counter is always applied to the base name, so suffixes never stack.
            while (newResource == null)
            {
                // The lambda reads resourceNewName on each pass, so every iteration tests the
                // current candidate.
                resource = story.Resources.FirstOrDefault(v => v.Name.Equals(resourceNewName, StringComparison.InvariantCultureIgnoreCase));
                if (resource != null)
                {
                    // A same-named resource is reused here only when it holds this very
                    // BinaryReference object; otherwise the next suffix is tried.
                    if (resource.BinaryData == binaryData)
                    {
                        return resource;
                    }
                    else
                    {
                        resourceNewName = resourceBaseName + "_(" + append + ")" + resourceFileExtension;
                        append++;
                    }
                }
                else
                {
                    // The first candidate name not found in the story ends the loop.
                    newResource = new Binary(story, resourceNewName, binaryData);
                }
            }

            // Wraps the new resource for use as the after-state of the undo command.
            BinaryFacade resourceNewState = new BinaryFacade(newResource);

            ResourceChangedEventArgs resourceChangedArgs = new ResourceChangedEventArgs(resourceNewName);
            // Raised through ApplicationManagerBase.Current.ResourceManager, so it reaches the
            // handlers registered on that instance. The event carries the final name, which may
            // include a suffix.
            ApplicationManagerBase.Current.ResourceManager.OnResourceChanged(resourceChangedArgs);

            UndoController undoController = ApplicationManagerBase.Current.UndoController;
            // No undo entry is recorded while an undo or redo is being replayed or while recording
            // is paused, so replaying does not push new commands.
            if (!undoController.InUndoRedo && !undoController.Paused)
            {
                // -1 marks a resource that was added to the story without a page.
                int nodeId = -1;
                if (page != null)
                {
                    nodeId = page.NodeId;
                }

                IUndo undo = new UndoAddResourceCommand("Add Resource", nodeId, resourceState, resourceNewState);
                undoController.Do(undo);
            }

            return newResource;
        }

        /// <summary>
        /// Adds the resource.
        /// </summary>
        /// <param name="page">The page.</param>
        /// <param name="story">The story.</param>
        /// <param name="resourceName">Name of the resource.</param>
        /// <param name="binaryData">The binary data.</param>
        private IBinary AddResource(IStory story, IMeasure page, string resourceName, BinaryReference binaryData)
        {
            IBinary resource = null;
            IBinary newResource = null;
            bool replaceResource;
            UserMessage message;
            string resourceNewName;
            bool resourceExists;
            BinaryFacade resourceState = null;
            BinaryFacade undoableResourceState;

            if (resourceName == null)
            {
                throw new ArgumentNullException("resourceName");
            }

            resourceName = resourceName.Trim();

            if (resourceName.Length == 0)
            {
                throw new ArgumentException("Resource Name cannot be an empty string", "resourceName");
            }

            // A name containing invalid file-name characters, or one that fails
            // IsCompliantFileName, throws here instead of being converted as in the auto-rename
            // path.
            if (FileUtil.ContainsInvalidFileNameChars(resourceName))
            {
                throw new ArgumentException("Resource Name contains invalid charaters.", "resourceName");
            }

            if(!StringUtils.IsCompliantFileName(resourceName))
            {
                throw new ArgumentException("Resource Name is non-compliant.");
            }

            if (binaryData == null)
            {
                new ArgumentNullException("binaryData");
            }

            if (story == null)
            {
                throw new ArgumentNullException("story");
            }

            // Same reuse rule as the auto-rename path: a resource with the same name and equal
            // data is returned with no prompt, event or undo entry.
            resource = story.Resources.FirstOrDefault(v => v.Name.Equals(resourceName, StringComparison.InvariantCultureIgnoreCase) && v.BinaryData.Equals(binaryData));
            if (resource != null)
            {
                return resource;
            }

            newResource = null;
            replaceResource = false;
            resourceNewName = resourceName;
            // The prompt's text and title come from the message catalogue entry SourceNewName.
            message = MessageHelper.GetMessage("SourceNewName");
            resourceExists = story.Resources.Any(v => v.Name.Equals(resourceNewName, StringComparison.InvariantCultureIgnoreCase));
            // Repeats until the user picks a free name, chooses replace or cancels. Example:
            // adding logo.png when logo.png exists shows the form. Typing Logo.PNG still clashes
            // because matching ignores case, so the form reappears with that name filled in.
            while (resourceExists)
            {
                InputForm ifrm = new InputForm(message.Text,
                                               message.Title,
                                               resourceNewName,
                                               RenameButtonText,
                                               ReplaceButtonText,
                                               CancelButtonText);

                string ar = ifrm.ShowInputForm();
                if (ar.Equals(RenameButtonText))
                {
                    // The typed text becomes the new candidate after ConvertToCompliancy, and the
                    // loop rechecks it against the story.
                    resourceNewName = StringUtils.ConvertToCompliancy(ifrm.InputText);
                }
                else if (ar.Equals(ReplaceButtonText))
                {
                    replaceResource = true;
                    // Break leaves resourceExists true, and replaceResource then selects the
                    // replace branch below.
                    break;
                }
                else
                {
                    // Cancel, or any unrecognised answer: nothing is added, no event or undo entry
                    // is produced, and callers receive null.
                    return null;
                }

                resourceExists = story.Resources.Any(v => v.Name.Equals(resourceNewName, StringComparison.InvariantCultureIgnoreCase));
            }

            if (replaceResource)
            {
                // Replace keeps the existing Binary object and swaps its data in place. A
                // BinaryFacade over it is built before Replace and passed as the undo
                // before-state.
                resource = story.Resources.FirstOrDefault(v => v.Name.Equals(resourceNewName, StringComparison.InvariantCultureIgnoreCase));
                resourceState = new BinaryFacade(resource);
                newResource = resource;
                newResource.BinaryData.Replace(binaryData);
            }
            else if (!resourceExists)
            {
                // Reached when the loop ended on a free name; resourceNewName may differ from the
                // requested name if the user renamed.
                newResource = new Binary(story, resourceNewName, binaryData);
            }

            undoableResourceState = new BinaryFacade(newResource);

            ResourceChangedEventArgs resourceChangedArgs = new ResourceChangedEventArgs(resourceNewName);
            // The event carries the name actually used, whether it was typed, replaced or the
            // original.
            ApplicationManagerBase.Current.ResourceManager.OnResourceChanged(resourceChangedArgs);

            UndoController undoController = ApplicationManagerBase.Current.UndoController;
            // Same undo rule as the auto-rename path. For a replace the command gets both before
            // and after states; for a new resource the before-state is null.
            if (!undoController.InUndoRedo && !undoController.Paused)
            {
                int nodeId = -1;
                if (page != null)
                {
                    nodeId = page.NodeId;
                }

                IUndo undo = new UndoAddResourceCommand("Add Resource", nodeId, resourceState, undoableResourceState);
                undoController.Do(undo);
            }

            return newResource;
        }

        /// <summary>
        /// Deletes the resource.
        /// </summary>
        /// <param name="resourceName">Name of the resource.</param>
        /// <returns>
        /// A value indicating whether the resource was removed.
        /// </returns>
        bool IResourceManager.DeleteResource(string resourceName)
        {
            bool result = true;
            // The name is trimmed and made compliant the same way names are when added, so the
            // lookup matches resources stored under their converted names.
            string resourceToRemove = StringUtils.ConvertToCompliancy(resourceName.Trim());
            // Only the page being edited is searched. If no measure is being edited, or the name
            // is not on that page, nothing changes and true is returned.
            IMeasure activeMeasure = EditManagerBase.Current.EditingNode as IMeasure;

            if (activeMeasure != null)
            {
                IMeasure page = activeMeasure;
                if (page != null)
                {
                    // The lookup ignores case and is limited to this page's Resources.
                    IBinary resourceToDelete = page.Resources.FirstOrDefault(v => v.Name.Equals(resourceToRemove, StringComparison.InvariantCultureIgnoreCase));
                    if (resourceToDelete != null)
                    {
                        UndoController undoController = ApplicationManagerBase.Current.UndoController;

                        BinaryFacade undoableResource = new BinaryFacade(resourceToDelete);

                        // The undo command is recorded before the removal, so the finally block
                        // can roll it back when RemoveResource reports false. If RemoveResource
                        // throws, result keeps its earlier value of true, no rollback runs, and
                        // the exception propagates.
                        if (!undoController.InUndoRedo && !undoController.Paused)
                        {
                            // The undo label uses the name as passed in, before trimming or
                            // conversion.
                            IUndo undo = new UndoDeleteResourceCommand(string.Format("Delete {0}", resourceName), page.NodeId, undoableResource, null);
                            undoController.Do(undo);
                        }

                        try
                        {
                            result = page.RemoveResource(resourceToDelete);
                        }
                        finally
                        {
                            if (!result)
                            {
                                undoController.RollbackUndo();
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Determines whether [has resource] [the specified resource name].
        /// </summary>
        /// <param name="resourceName">Name of the resource.</param>
        /// <returns>
        /// 	<c>true</c> if [has resource] [the specified resource name]; otherwise, <c>false</c>.
        /// </returns>
        bool IResourceManager.HasResource(string resourceName)
        {
            if (resourceName == null)
            {
                throw new ArgumentNullException("resourceName");
            }

            // Same normalisation as adding by file name: trim, keep only the file-name part, and
            // make it compliant. A full path therefore finds the resource stored under its file
            // name.
            string resourceToFind = StringUtils.ConvertToCompliancy(Path.GetFileName(resourceName.Trim()));
            // Checks the whole current story, not just the edited page, unlike DeleteResource.
            return StoryFileManager.CurrentStory.Resources.Any(var => var.Name.Equals(resourceToFind, StringComparison.InvariantCultureIgnoreCase));
        }

        public bool CopyResources(string path, List<INode> nodes)
        {
            // Defaults: no resizing, factor 1, no compression, quality 100.
            return CopyResources(path, nodes, false, 1, false, 100);
        }
        /// <summary>
        /// Exports pages and assets into the runtime folder at path. It prepares subfolders, writes
        /// one XML file per measure, copies audio, page resources, component and effect files,
        /// syncs fonts, and then writes optimized story resources. Any exception is printed and
        /// turned into false; true means every step completed.
        /// </summary>
        public bool CopyResources(string path, List<INode> nodes, bool resize, double imageResizeFactor, bool compress, int quality)
        {
            try
            {
                FileInfo fi = new FileInfo(path);
                // Main.swf serves as the marker of an already created runtime folder; without it
                // the runtime directory is created first.
                if (!System.IO.File.Exists(path + "\\Main.swf"))
                {
                    FileManager.Current.CreateRuntimeDirectory(path);
                }
                string resourcesPath = Path.Combine(path, "resources");
                string componentsPath = Path.Combine(path, "components");
                string effectsPath = Path.Combine(path, "effects");
                string xmlPath = Path.Combine(path, "xml");
                string skinsPath = Path.Combine(path, "skins");
                // The resources, components and effects folders are kept across exports and only
                // created when missing. The xml and skins folders are deleted and rebuilt each
                // time, so page and theme files from an earlier export do not remain.
                if (!Directory.Exists(resourcesPath))
                {
                    Directory.CreateDirectory(resourcesPath);
                }
                if (!Directory.Exists(componentsPath))
                {
                    Directory.CreateDirectory(componentsPath);
                }
                DirectoryInfo componentsDirectory = new DirectoryInfo(componentsPath);
                if (!Directory.Exists(effectsPath))
                {
                    Directory.CreateDirectory(effectsPath);
                }
                DirectoryInfo effectsDirectory = new DirectoryInfo(effectsPath);
                if (Directory.Exists(xmlPath))
                {
                    Directory.Delete(xmlPath, true);
                }
                Directory.CreateDirectory(xmlPath);
                if (Directory.Exists(skinsPath))
                {
                    Directory.Delete(skinsPath, true);
                }
                Directory.CreateDirectory(skinsPath);
                // Theme files are written into the freshly rebuilt skins folder.
                Belnotro.Main.Management.Domain.ThemeManager.WriteThemeFiles(skinsPath);
                // Any existing course.xml at the root is removed.
                if (File.Exists(Path.Combine(path, "course.xml")))
                {
                    File.Delete(Path.Combine(path, "course.xml"));
                }

                // Collects the font names needed at runtime, starting with the theme's master font
                // and skipping duplicates. This list later decides which font files stay in the
                // fonts folder.
                List<string> fontList = new List<string>();
                if (Belnotro.Main.Management.Domain.ThemeManager.MasterFont != null)
                {
                    fontList.Add(Belnotro.Main.Management.Domain.ThemeManager.MasterFont);
                }
                foreach (var item in nodes)
                {
                    INode node = item;
                    // Only measures are exported; other node types are skipped.
                    if (node is IMeasure)
                    {
                        IMeasure measure = (IMeasure)node;
                        string xml = measure.RuntimeXML;
                        // A measure with empty RuntimeXML writes no page file and adds no fonts,
                        // but its audio, resources, components and effects below are still copied.
                        if (!string.IsNullOrEmpty(xml))
                        {
                            // Each page file is named by node id; for example, node 42 becomes
                            // xml\42.xml.
                            string pagePath = Path.Combine(xmlPath, string.Format("{0}.xml", node.NodeId));
                            FileStream fs = File.Create(pagePath);
                            StreamWriter sw = new StreamWriter(fs);
                            sw.Write(xml);
                            sw.Close();
                            // Fonts are read from PageXML, not from the RuntimeXML just written.
                            foreach (string iteratorFont in Belnotro.Domain.Management.PageXMLParser.GetFonts(measure.PageXML))
                            {
                                if (!fontList.Contains(iteratorFont))
                                {
                                    fontList.Add(iteratorFont);
                                }
                            }
                        }
                        // The story's audio tracks are copied again, with overwrite, for each
                        // measure in nodes.
                        foreach (IStoryAudio item2 in StoryFileManager.CurrentStory.AudioTracks)
                        {
                            string resourcePath = Path.Combine(resourcesPath, item2.Name);
                            item2.Data.CopyTo(resourcePath, true);
                        }
                        foreach (IBinary item2 in measure.Resources)
                        {
                            string resourcePath = Path.Combine(resourcesPath, item2.Name);
                            // Page resources already present in the resources folder are not
                            // copied again, so a resource shared by several pages is written once,
                            // and a file left from an earlier export is kept.
                            if (!File.Exists(resourcePath))
                                item2.BinaryData.CopyTo(resourcePath, true);
                        }
                        // Each component GUID referenced by the page is looked up, and unknown
                        // ones are skipped. Its dotted ClassPath becomes nested folders, so a.b.C
                        // becomes a\b\C under components, and its SWF bytes are written there with
                        // WriteAllBytes, replacing any earlier copy.
                        foreach (Guid compID in Belnotro.Domain.Management.PageXMLParser.GetComponentIDs(measure.PageXML))
                        {
                            Component component = ComponentDTO.GetComponent(compID);
                            if (component != null)
                            {

                                string compPath = component.ClassPath.Replace(".", "\\");
                                if (!Directory.Exists(compPath))
                                {
                                    componentsDirectory.CreateSubdirectory(compPath);
                                }
                                if (!File.Exists(compPath))
                                {
                                    compPath = Path.Combine(componentsPath, compPath);
                                    File.WriteAllBytes(Path.Combine(compPath, component.ComponentSWF.Name), component.ComponentSWF.Resource);
                                }
                            }
                        }
                        // Effects follow the same lookup and folder scheme, under the effects
                        // folder.
                        foreach (Guid effectID in Belnotro.Domain.Management.PageXMLParser.GetEffectIDs(measure.PageXML))
                        {
                            Effect effect = EffectDTO.GetEffect(effectID);
                            if (effect != null)
                            {
                                string effectPath = effect.ClassPath.Replace(".", "\\");
                                if (!Directory.Exists(effectPath))
                                {
                                    effectsDirectory.CreateSubdirectory(effectPath);
                                }
                                if (!File.Exists(effectPath))
                                {
                                    effectPath = Path.Combine(effectsPath, effectPath);
                                    File.WriteAllBytes(Path.Combine(effectPath, effect.EffectSWF.Name), effect.EffectSWF.Resource);
                                }
                            }
                        }
                    }
                }
                string fontsRuntimePath = Path.Combine(path, "fonts");
                // If the fonts folder does not exist, Directory.GetFiles throws and the catch
                // returns false.
                string[] fontsRuntime = Directory.GetFiles(fontsRuntimePath);
                foreach (string item in fontsRuntime)
                {
                    // Removes font files whose name without extension is not in fontList, so only
                    // fonts used by the theme or by the exported pages remain.
                    if (!fontList.Contains(Path.GetFileNameWithoutExtension(item)))
                    {
                        File.Delete(item);
                    }
                }
                // Needed fonts that are missing are copied as name.swf from
                // FileManager.Current.FlashFontsDirectory. A font that is absent there too
                // triggers one warning per font, and the export continues.
                foreach (string iteratorFont in fontList)
                {
                    string destFontPath = Path.Combine(fontsRuntimePath, iteratorFont + ".swf");
                    string sourceFontPath = Path.Combine(FileManager.Current.FlashFontsDirectory, iteratorFont + ".swf");
                    if (!File.Exists(destFontPath))
                    {
                        if (File.Exists(sourceFontPath))
                        {
                            File.Copy(sourceFontPath, destFontPath, true);
                        }
                        else
                        {
                            Announcer.AnnounceExclamation(
                                string.Format("{0} is not in your Belnotro fonts folder. Missing fonts will not display.\r\nContact the story's creator to obtain the missing font(s).\r\nDetails about Belnotro and font licences are available in the forums at forum.example.", iteratorFont), "Fonts Missing");
                        }
                    }
                }
                // With a story loaded, every resource returned by ResourceOptimizer.Optimize is
                // written to the resources folder with overwrite, replacing same-named copies made
                // above with the optimized versions.
                if (StoryFileManager.IsStoryLoaded)
                {
                    foreach (BinaryFacade resource in Belnotro.Domain.Management.ResourceOptimizer.Optimize(StoryFileManager.CurrentStory, resize, imageResizeFactor, compress, quality))
                    {
                        resource.BinaryData.CopyTo(
                            Path.Combine(resourcesPath, resource.Name)
                            , true);
                    }

                }
                // The editor SWFs are removed at the end; File.Delete does not throw when the file
                // is absent.
                File.Delete(Path.Combine(path, "PageEditor.swf"));
                File.Delete(Path.Combine(path, "TimeLine.swf"));
                return true;
            }
            catch (Exception error)
            {
                // Errors are only logged through PrintStackTrace. Callers learn of failure through
                // the false return, and anything already written to disk stays in place.
                StringUtils.PrintStackTrace(error);
                return false;
            }
        }

#endregion
    }
}
