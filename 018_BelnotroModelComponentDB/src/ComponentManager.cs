using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows.Forms;
using FenriVel.Domain.Framework.Model.Domain.Model;
using Belnotro.Domain.Interfaces;
using Belnotro.Domain.Management;
using Belnotro.Domain.Validation;
using Belnotro.ModelComponentDB.Data;
using Belnotro.ModelComponentDB.View;
using Belnotro.UIComponents.View.CustomControls;

namespace Belnotro.ModelComponentDB {
    /// <summary>
    /// This class is responsible for managing access to a collection of Components; use this class to retrieve Available Components
    /// This manager is for handling the Component grouping
    /// </summary>
    public sealed class ComponentManager: IComponentManager {
        /// <summary>
        /// The location that contains the default component extractions placed relative to the executable
        /// </summary>
        public const string DefaultComponentsFolderName = "DefaultComponents";

        /// <summary>
        /// This is a static shortcut for accessing this manager from anywhere in the program
        /// </summary>
        public static IComponentManager Current {
            get { return ApplicationContext.Current.GetComponentManager(); }
            set { ApplicationContext.Current.SetComponentManager(value); }
        }

        /// <summary>
        /// Imports a list of component objects into the database. If a name is already in the database the names will be automatically incremented.
        /// </summary>
        /// <param name="componentFiles">This is the filename of the new component being added to the database</param>
        /// <returns>true if all the components were successfully associated with the specified category</returns>
        public static bool ImportComponents(Collection<ImportComponent> componentFiles) {
            // Defaults to interactive mode, so a missing file or an older version prompts the user
            // before anything is saved.
            return ImportComponents(componentFiles, false);
        }
        /// <summary>
        /// Imports a list of component objects into the database. If a name is already in the database the names will be automatically incremented.
        /// </summary>
        /// <param name="componentFiles">This is the filename of the new component being added to the database</param>
        /// <param name="quietMode">whether or not the importing process will take place in a silent mode (suppressing messages)</param>
        /// <returns>true if all the components were successfully associated with the specified category</returns>
        internal static bool ImportComponents(Collection<ImportComponent> componentFiles, bool quietMode) {
            // A null or empty list counts as a failed import, not as a trivially successful one.
            if(componentFiles == null || componentFiles.Count==0) {
                return false;
            }
            // Deserializing and prompting come first, and saving happens only in a second pass. A
            // Cancel in the first pass therefore leaves the database untouched.
            List<ImportComponent> deserializedComponents = new List<ImportComponent>(componentFiles.Count);
            Component newComponent = null;
            DialogResult result = DialogResult.None;
            bool import = true; //for each element, import this flag will be reset back to this initial state
            bool abortImport = false;
            foreach(ImportComponent iComponent in componentFiles) {
                import = true;
                if (!File.Exists(iComponent.Filename)) {
                    // In quiet mode a missing file is skipped with no prompt, and the run cannot
                    // be aborted this way.
                    if (quietMode) {continue;}
                    result = Announcer.Display(string.Format("File {0} not found.\r\nOk - Continue.\r\nCancel - Abort importing.", iComponent.Filename
                        ), "File Not Found", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                    if (result == DialogResult.Cancel) {
                        // Cancelling here stops collecting files, and the save loop below is
                        // skipped for all of them.
                        abortImport = true;
                        break; //do not continue with the Importing process
                    }else{continue;}
                }
                newComponent =  ComponentSerialization.Deserialize(iComponent.Filename);
                // Files that cannot be deserialized are skipped silently, even outside quiet mode.
                if (newComponent==null) {continue;}
                if (!quietMode) {
                    // The version comparison only runs outside quiet mode. Quiet imports, such as
                    // the default components, always overwrite what is already stored.
                    ComponentDTO existingComp = ComponentDTO.Get(newComponent.ID);
                    // The dialog appears only when the incoming version is older than the stored
                    // one. Equal or newer versions replace the stored copy without asking. Once
                    // the dialog has returned Ignore, later older versions are imported with no
                    // further prompt.
                    if (existingComp != null && newComponent.ComponentVersion < existingComp.ComponentVersion && result != DialogResult.Ignore) {
                        using(ItemExistsDialog itemDialog = new ItemExistsDialog(ItemType.Component, existingComp.Name)) {
                            itemDialog.StartPosition= FormStartPosition.CenterParent;
                            result = itemDialog.ShowDialog();
                        }
                        // Unlike the file-not-found Cancel, this returns at once, so nothing from
                        // this batch is saved, including files already accepted.
                        if (result == DialogResult.Cancel) { return false; } //terminate everything
                        if (result == DialogResult.No) { import = false; }
                    }
                }

                if (!import) { continue;} //go to the next component
                iComponent.Component = newComponent;
                deserializedComponents.Add(iComponent);
            }
            if(!abortImport){
                foreach(ImportComponent component in deserializedComponents) {
                    try{
                        ComponentDTO compDTO = new ComponentDTO(component.Component, component.CategoryId);
                        compDTO.Save();
                    }catch(ComponentValidationException ex) {
                        if(!quietMode)
                            MessageBox.Show(ex.Message, "Error Importing Component", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                return true;
            }
            return false;
        }

        private EffectManager m_effectManager;
        public ComponentManager() {
            m_effectManager = new EffectManager();
        }

        public EffectManager EffectManager {
            get { return m_effectManager; }
        }

        /// <summary>
        /// Gets a copy of a component file associated with the specified unique ID
        /// </summary>
        /// <param name="id">This is the globally unique ID of the component being returned by this function call</param>
        /// <returns>a Component object or null if unavailable</returns>
        public Component GetComponent(Guid id) {
            if (id==Guid.Empty) { return null; }
            // An id under the old sound-effect constant is redirected to the audio component id,
            // so callers asking for the old id still get a component.
            if (id.Equals(DomainConstants.DefaultSoundEffectComponentId)) { id = DomainConstants.DefaultAudioComponentId; } //renamed SoundEffect to Audio component
            Component comp= ComponentDTO.GetComponent(id);
            if (comp != null && comp.ComponentSWF != null) {
                // The dotted class path becomes a folder path under "components". For example,
                // "a.b.C" becomes "components\a\b\C".
                string path = Path.Combine( "components", comp.ClassPath.Replace('.', '\\'));
                // Registers the component's SWF bytes in memory storage under that path plus the
                // SWF name. This happens on every call, so each fetch refreshes the entry.
                MemoryStorage.Current[Path.Combine(path, comp.ComponentSWF.Name)] = new BinaryReference(comp.ComponentSWF.Resource);
            }
            return comp;
        }

        /// <summary>
        /// This is a Readonly list containing all the Available Components accessible by this manager
        /// </summary>
        public ReadOnlyCollection<Component> Components {
            get { return ComponentDTO.GetComponentList(); }
        }

        private List<Guid> m_defaultComponentIds;
        public bool IsDefaultComponent(Guid id) {
            // The list is filled lazily, and an empty list is refilled on every call. If no
            // defaults exist, each check queries the database again.
            if (m_defaultComponentIds == null || m_defaultComponentIds.Count == 0) { FillDefaultComponentIdList(); }
            return m_defaultComponentIds.Contains(id);
        }
        private void FillDefaultComponentIdList() {
            var defaultList = ComponentDTO.GetListByPropertyFlagsSet((int)ComponentPropertyFlags.IsDefault);
            m_defaultComponentIds = new List<Guid>(defaultList.Count);
            foreach(var d in defaultList) {
                m_defaultComponentIds.Add(d.Id);
            }
        }

        /// <summary>
        /// Gets a copy of an effect file associated with the specified unique ID. Effects are single uses and cannot be used by more than one model at a time.
        /// </summary>
        /// <param name="id">This is the globally unique ID of the effect being returned by this function call</param>
        /// <returns>a Effect object or null if unavailable</returns>
        public Effect GetEffect(Guid id) {
            return EffectManager.GetEffect(id);
        }

        /// <summary>
        /// This is a Read only list containing all the Available Effects accessible by this manager
        /// </summary>
        public ReadOnlyCollection<Effect> Effects {
            get {
                return EffectManager.Effects;
            }
        }

        public void DefaultComponentsCheck() {
            // The DefaultComponents folder sits next to the executable. If it is missing, the
            // import is skipped, but menu flags, default ids and effects are still refreshed.
            var destination = Path.Combine(FileManager.Current.ExecutionDirectory, DefaultComponentsFolderName);
            //set all default components after the import
            if (Directory.Exists(destination)) {
                var source = new DirectoryInfo(destination);
                List<ImportComponent> extractedFiles = new List<ImportComponent>();
                List<DirectoryInfo> dirList = new List<DirectoryInfo>();
                // Top-level subdirectories are scanned separately here, and also again by the
                // recursive CollectFiles on the source. Their files can be listed twice, and the
                // second save of the same file overwrites the first.
                dirList.AddRange(source.GetDirectories());
                List<ImportComponent> tempList = CollectFiles(source, true);
                if (tempList.Count > 0) {
                    extractedFiles.AddRange(tempList);
                }
                foreach (DirectoryInfo dir in dirList) {
                    tempList = CollectFiles(dir, true);
                    if (tempList.Count > 0) {
                        extractedFiles.AddRange(tempList);
                    }
                }
                if (extractedFiles.Count > 0) {
                    // Quiet mode: no prompts, and stored components are replaced without a version
                    // check.
                    ComponentManager.ImportComponents(new Collection<ImportComponent>(extractedFiles), true);
                }
            }
            
            //assign default values
            {
                var defaultComponents = ComponentDTO.GetListByPropertyFlagsSet((int)ComponentPropertyFlags.IsDefault);
                // Only default components on the menu id list get IsShownOnMenu set and are saved.
                // Other defaults are left as they are.
                foreach(ComponentDTO component in defaultComponents) {
                    if(DomainConstants.ComponentsShownOnMenus.Contains(component.Id)) {
                        component.IsShownOnMenu = true;
                        component.Save();
                    }
                }
            }
            // Rebuilt after the import, so IsDefaultComponent reflects the newly installed
            // defaults.
            FillDefaultComponentIdList();
            EffectManager.DefaultEffectsCheck();
        }

        /// <summary>
        /// collects all sub files from the specified directory, ignoring the .SVN files
        /// </summary>
        /// <param name="sourceDirectory">should be a valid directory</param>
        /// <param name="recursive">whether or not to collect filers recursively</param>
        /// <returns>a list of import component objects</returns>
        private static List<ImportComponent> CollectFiles(DirectoryInfo sourceDirectory, bool recursive) {
            // Any directory whose name contains ".svn" is skipped along with everything under it.
            if (sourceDirectory.Name.Contains(".svn")) { return new List<ImportComponent>(); /*do not recourse into the .svn folders*/}
            List<ImportComponent> extractedFiles = new List<ImportComponent>();
            foreach (FileInfo file in sourceDirectory.GetFiles()) {
                // Every file is queued, whatever its extension. Files that fail to deserialize are
                // dropped later during import.
                extractedFiles.Add(new ImportComponent(file.FullName, Guid.Empty));
            }
            if (recursive) {
                foreach (DirectoryInfo dir in sourceDirectory.GetDirectories()) {
                    List<ImportComponent> tempList = CollectFiles(dir, recursive);
                    if (tempList.Count > 0) extractedFiles.AddRange(tempList);
                }
            }
            return extractedFiles;
        }

    }
}
