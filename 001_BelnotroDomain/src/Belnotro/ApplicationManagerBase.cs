using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using FenriVel.Domain.Framework.Model.Domain.Model;

using Belnotro.Domain;
using Belnotro.Domain.Generic;
using Belnotro.Domain.Interfaces;
using Belnotro.Domain.Management;
using Belnotro.UndoRedo;
using System.Windows.Forms;

namespace Belnotro
{
	public abstract class ApplicationManagerBase : ApplicationContext
    {
        /// <summary>
        /// Occurs when the value of one or more of the story variables has changed.
        /// </summary>
        public virtual event EventHandler StoryVariablesChanged;

        /// <summary>
        /// Occurs when the value of one or more of the story content has changed.
        /// </summary>
        public abstract event EventHandler StoryContentChanged;

        /// <summary>
        /// Return the locally used value
        /// </summary>
        public static new ApplicationManagerBase Current
        {
            // Returns null when the current context is not an ApplicationManagerBase.
            get { return ApplicationContext.Current as ApplicationManagerBase; }
            set { ApplicationContext.Current = value; }
        }

        protected ApplicationManagerBase(IContextProvider provider)
            : base(provider)
        {
        }

        /// <summary>
        /// Returns the resource manager.
        /// </summary>        
        public abstract IResourceManager ResourceManager { get; }

        /// <summary>
        /// Returns the component manager
        /// </summary>        
        public abstract IComponentManager ComponentManager { get; }

        /// <summary>
        /// Returns the model manager
        /// </summary>        
        public abstract IModelManager ModelManager { get; }

        /// <summary>
        /// Returns the undo controller.
        /// </summary>
        public abstract UndoController UndoController { get; }

        /// <summary>
        /// Get the the list of variables available within the current story
        /// </summary>        
        public virtual IEnumerable<IStoryVariable> GetVariables()
        {
            // Subclasses that support story variables have to override this, because the base
            // implementation always throws.
            throw new NotImplementedException();
        }

        /// <summary>
        /// Get a list of the pages in the current story
        /// </summary>
        public abstract GenericItem<string, string>[] GetPagesFromCurrent();

        /// <summary>
        /// Get a list of the connections in the current story
        /// </summary>
        public abstract GenericItem<string, string>[] GetConnectionsFromCurrent();

        /// <summary>
        /// Gets or sets the current application status.
        /// </summary>
        public abstract ApplicationStatus Status
        {
            get;
            set;
        }

        /// <summary>
        /// Executes the specified command
        /// </summary>
        public abstract object SendCommand(SendCommand command, params object[] args);

        /// <summary>
        /// Gets the value of a specified property
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Property")]
        public abstract object GetValue(string property);

        /// <summary>
        /// Sets the value of a specified property
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Property")]
        public abstract void SetValue(string property, object value);

        /// <summary>
        /// Returns a value indicating whether support for development mode is supported and is enabled.
        /// </summary>
        public abstract Boolean DebugMode { get; }

        protected internal abstract void Initialize();
        protected internal abstract ApplicationManagerBase GetCurrent();

        /// <summary>
        /// Returns the page transition with the specified ID.
        /// </summary>
        /// <param name="id">ID of the page transition for which to find.</param>
        public virtual PageTransition GetPageTransition(Guid id)
        {
            // The base class has no transitions to look up, so any caller reaching this version
            // gets an exception.
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns a read-only collection of page transitions available to the user.
        /// </summary>
        public virtual ReadOnlyCollection<PageTransition> PageTransitions
        {
            get { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Loads the temporary preview files necessary to preview a story
        /// </summary>
        protected virtual void LoadPreviewFiles(MemoryStorage storage)
        {
            // Staging is refused once the context is disposed.
            CheckDisposed();

            // Preview files are staged only once per process: if the global store already holds
            // "main.swf", the runtime is treated as loaded and nothing below runs again, even if
            // components or effects have changed since.
            if (!MemoryStorage.Global.Exists("main.swf"))
            {
                DirectoryInfo sourceDirectory = new DirectoryInfo(Path.Combine(FileManager.Current.ExecutionDirectory, "Runtime"));

                // load all the component dlls used
                const string componentsFolder = "components";
                foreach (FenriVel.Domain.Framework.Model.Domain.Model.Component component in ComponentManager.Components)
                {
                    // A class path such as "a.b.C" becomes the folder path "a\b\C" under the
                    // components folder, so the resulting key is "components\a\b\C\" followed by
                    // the file name.
                    string classPath = component.ClassPath.Replace(".", "\\");
                    classPath = Path.Combine(componentsFolder, classPath);
                    // Assigning by key replaces any entry already stored under the same path, so
                    // two components that resolve to the same path leave only the last one.
                    storage[Path.Combine(classPath, component.ComponentSWF.Name)] = new BinaryReference(component.ComponentSWF.Resource);
                }

                // load all the effect dlls used
                const string effectsFolder = "effects";
                foreach (FenriVel.Domain.Framework.Model.Domain.Model.Effect effect in ComponentManager.Effects)
                {
                    // Same layout as components, rooted at "effects", so an effect and a component
                    // with the same class path never share a key.
                    string classPath = effect.ClassPath.Replace(".", "\\");
                    classPath = Path.Combine(effectsFolder, classPath);
                    storage[Path.Combine(classPath, effect.EffectSWF.Name)] = new BinaryReference(effect.EffectSWF.Resource);
                }

                // load all the transitions dlls used
                const string transitionsFolder = "transitions";
                // PageTransitions throws NotSupportedException in this base class, so a subclass
                // has to override it before preview files can be loaded.
                foreach (PageTransition transition in PageTransitions)
                {
                    string classPath = transition.ClassPath.Replace(".", "\\");
                    classPath = Path.Combine(transitionsFolder, classPath);
                    storage[Path.Combine(classPath, transition.PageTransitionSWF.Name)] = new BinaryReference(transition.PageTransitionSWF.Resource);
                }

                // The runtime folder is copied into the global store, while component, effect and
                // transition files go into the storage passed in. A caller passing a different
                // storage gets only the runtime files in the global one.
                LoadFiles(sourceDirectory, MemoryStorage.Global, string.Empty, true);
            }
        }

        /// <summary>
        /// Copies every file under sourceDirectory into storage, with keys relative to the root. An
        /// empty path maps files to their bare names at the top level.
        /// </summary>
        private static void LoadFiles(DirectoryInfo sourceDirectory, MemoryStorage storage, string path, bool recursive)
        {
            // Any directory whose name contains ".svn" is skipped along with everything below it,
            // so version control metadata is never staged.
            if (sourceDirectory.Name.Contains(".svn"))
            {
                return;
            }
            foreach (FileInfo fileInfo in sourceDirectory.GetFiles())
            {
                // Files named "placeholder.txt" are left out in any letter case. Only that file
                // name is matched, anywhere in the tree.
                if (!fileInfo.Name.Equals("placeholder.txt", StringComparison.CurrentCultureIgnoreCase))
                {
                    // The reference holds the full file path, not the file contents.
                    storage[Path.Combine(path, fileInfo.Name)] = new BinaryReference(fileInfo.FullName);
                }
            }
            if (recursive)
            {
                foreach (DirectoryInfo subDirectory in sourceDirectory.GetDirectories())
                {
                    // The key path grows by one folder name per level of recursion, mirroring the
                    // source tree.
                    LoadFiles(subDirectory, storage, Path.Combine(path, subDirectory.Name), recursive);
                }
            }
        }


        /// <summary>
        /// Saves the currently edited model to a specified file.
        /// </summary>
        public abstract void SaveEditingModelAs();

        /// <summary>
        /// Determines whether the specified object is valid for a paste operation.
        /// </summary>
        /// <exception cref="ArgumentNullException"><paramref name="dataObject"/> is null.</exception>
        public abstract bool IsPasteAllowed(IDataObject dataObject);
    }
}
