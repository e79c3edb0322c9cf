using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Belnotro.Domain.Management;
using Belnotro.ModelComponentDB.Data;
using Belnotro.UIComponents.View.CustomControls;
using Belnotro.ModelComponentDB.View;
using FenriVel.Domain.Framework.Model.Domain.Model;

namespace Belnotro.ModelComponentDB
{
    /// <summary>
    /// Keeps two lazy caches: the full effect list read from the database, and the IDs of effects
    /// whose property flags include Factory. Each cache is reloaded only when it is null or empty.
    /// </summary>
    public sealed class EffectManager
    {
        #region Constants

        public const string DefaultEffectsFolderName = "DefaultEffects";

        #endregion

        #region Fields (6)

        private List<Guid> m_defaultEffectIds;
        private List<FenriVel.Domain.Framework.Model.Domain.Model.Effect> m_defaultEffects
            = new List<FenriVel.Domain.Framework.Model.Domain.Model.Effect>();

        #endregion Fields

        #region Constructors (1)

        public EffectManager()
        {
        }

        #endregion Constructors

        #region Properties (1)

        /// <summary>
        /// Gets a read-only collection of all the Effects that are in the database.
        /// </summary>
        public ReadOnlyCollection<FenriVel.Domain.Framework.Model.Domain.Model.Effect> Effects
        {
            // An empty list counts as not loaded. With no effects in the database, every read
            // queries the database again.
            get
            {
                // get list of all default effects
                if (m_defaultEffects == null || m_defaultEffects.Count == 0)
                {
                    // This replaces the list instead of filling it. A wrapper returned earlier
                    // keeps showing the old list.
                    m_defaultEffects = EffectDTO.GetEffectList();
                }

                // The wrapper is a live view, so a later ResetEffects on this instance empties
                // what callers already hold.
                return (m_defaultEffects.AsReadOnly());
            }
        }

        #endregion Properties

        #region Methods (8)

        // Public Methods (5) 

        /// <summary>
        /// Imports a list of Effects.
        /// </summary>
        /// <param name="effectFiles">A list of ImportEffect instances that should contain
        /// the paths and filenames of the files to import.</param>
        /// <returns>true when the operation completes successfully; otherwise, false.</returns>
        public static bool ImportEffects(Collection<ImportEffect> effectFiles)
        {
            return (ImportEffects(effectFiles, false));
        }

        /// <summary>
        /// Checks to see if a certain Effect (identified by a given ID) is a default Effect. A default Effect is
        /// an Effect that was imported from the installation file and will therefore be overwritten (updated) when ever this
        /// method is called. Default Effects are shared among user accounts.
        /// </summary>
        /// <param name="id">The ID value to check.</param>
        /// <returns>true if the Effect with the given ID is a default Effect; otherwise, false.</returns>
        public bool IsDefaultEffect(Guid id)
        {
            // Get list of "default" effect ids only if not already loaded
            if (m_defaultEffectIds == null || m_defaultEffectIds.Count == 0)
            {
                // An empty ID list means "not loaded", so with no factory effects stored, each
                // call runs the query again.
                FillDefaultEffectIdList();
            }

            return (m_defaultEffectIds.Contains(id));
        }

        /// <summary>
        /// Checks the folder of default Effect files that are installed with the application and
        /// imports them if they do not exist in the database already or the version
        /// of the existing Effect is less than the version of the default Effect file.
        /// </summary>
        public void DefaultEffectsCheck()
        {
            // The folder is found relative to the application's execution directory, not the
            // user's data.
            string defaultEffectsDirectory =
                Path.Combine(FileManager.Current.ExecutionDirectory,
                DefaultEffectsFolderName);

            if (Directory.Exists(defaultEffectsDirectory))
            {
                DirectoryInfo directory = new DirectoryInfo(defaultEffectsDirectory);

                List<ImportEffect> importEffectList = new List<ImportEffect>();

                List<DirectoryInfo> directoryList = new List<DirectoryInfo>();

                // Only the first level of subfolders is listed here. CollectFiles goes deeper on
                // its own because it is called with recursive set to true.
                directoryList.AddRange(directory.GetDirectories());

                // Add top level files to list
                List<ImportEffect> theseFiles = CollectFiles(directory,
                    true);

                if (theseFiles.Count > 0)
                {
                    importEffectList.AddRange(theseFiles);
                }

                // Add files from every directory in directory list
                foreach (DirectoryInfo thisDirectory in directoryList)
                {
                    theseFiles = CollectFiles(thisDirectory, true);

                    // Add the collected ImportEffect objects to the resource
                    //  import list
                    if (theseFiles.Count > 0)
                    {
                        importEffectList.AddRange(theseFiles);
                    }
                }

                if (importEffectList.Count > 0)
                {
                    // Quiet mode skips the "already exists" prompt, so every collected default
                    // file is saved again. The files in the folder therefore always overwrite the
                    // database copies.
                    ImportEffects(new Collection<ImportEffect>(importEffectList), true);
                }
            }

            // This runs even when the folder is missing, so IsDefaultEffect still reflects what
            // the database holds.
            FillDefaultEffectIdList();
        }

        /// <summary>
        /// Gets an Effect with the given ID from the database.
        /// </summary>
        /// <param name="id">The ID of the Effect to get.</param>
        /// <returns>The Effect if one is found with the given ID;
        /// otherwise, null (Nothing in Visual Basic).</returns>
        public FenriVel.Domain.Framework.Model.Domain.Model.Effect GetEffect(Guid id)
        {
            // Guid.Empty is never looked up, so it always returns null.
            if (id == Guid.Empty)
            {
                return (null);
            }

            // get list of all default effects
            if (m_defaultEffects == null || m_defaultEffects.Count == 0)
            {
                m_defaultEffects = EffectDTO.GetEffectList();
            }

            foreach (FenriVel.Domain.Framework.Model.Domain.Model.Effect effect in m_defaultEffects)
            {
                if (effect.ID.Equals(id))
                {
                    return (effect);
                }
            }

            return (null);
        }

        /// <summary>
        /// Only clears the cache. The next Effects or GetEffect call reloads it from the database.
        /// </summary>
        internal void ResetEffects()
        {
            if (m_defaultEffects != null)
            {
                m_defaultEffects.Clear();
            }
        }

        // Internal Methods (1) 

        /// <summary>
        /// Imports a list of Effects.
        /// </summary>
        /// <param name="effectFiles">A list of ImportEffect instances that should contain
        /// the paths and filenames of the files to import.</param>
        /// <param name="quietMode">true to import effect files without prompting for conflict resolution;
        /// otherwise, false.</param>
        /// <returns>
        /// <c>true</c> when the operation completes successfully; otherwise, <c>false</c>.
        /// </returns>
        internal static bool ImportEffects(Collection<ImportEffect> effectFiles, bool quietMode)
        {
            // Debug builds stop here. Release builds fall through to the null check and return
            // false.
            Debug.Assert(effectFiles != null);

            if (effectFiles == null ||
                effectFiles.Count == 0)
            {
                return (false);
            }

            // Create a list of confirmed Effect files to import
            List<ImportEffect> confirmedList = new List<ImportEffect>(effectFiles.Count);

            // Loop through all the Effect files passed in the collection
            FenriVel.Domain.Framework.Model.Domain.Model.Effect effectModel = null;

            // This holds across the whole loop. Once the dialog returns Ignore, later conflicts
            // are no longer prompted and those effects are imported.
            DialogResult userChose = DialogResult.None;

            bool addToConfirm = true;

            bool userCanceledImport = false;

            // Validate files
            foreach (ImportEffect importEffect in effectFiles)
            {
                // Make sure the file exists
                addToConfirm = true;
                // Validation comes before any save. Cancelling partway through therefore writes
                // nothing.
                if (!File.Exists(importEffect.Filename))
                {
                    if (quietMode)
                    {
                        // In quiet mode, we can't notify the user of the file missing error.
                        // Skip this file and continue
                        continue;
                    }

                    DialogResult response = Announcer.Display(String.Format("File {0} not found.\r\nOk - Continue.\r\nCancel - Abort importing.",
                        importEffect.Filename), "File Not Found", MessageBoxButtons.OKCancel,
                        MessageBoxIcon.Warning);

                    if (response == DialogResult.Cancel)
                    {
                        userCanceledImport = true;
                        break;
                    }

                    // OK skips only the missing file. The loop goes on to the next one.
                    continue;
                }

                // Get Effect data
                effectModel = EffectSerialization.Deserialize(importEffect.Filename);

                // Validate Effect object
                if (effectModel != null)
                {
                    // Quiet mode never checks the database, so existing records are written over
                    // without asking.
                    if (!quietMode)
                    {
                        // Check if the effect exists
                        EffectDTO effectDto = EffectDTO.Get(effectModel.ID);
                        if (effectDto != null)
                        {
                            if (userChose != DialogResult.Ignore)
                            {
                                // Bring up dialog that the component exists
                                using (ItemExistsDialog dialog =
                                    new ItemExistsDialog(ItemType.Effect,
                                    effectDto.Name))
                                {
                                    dialog.StartPosition = FormStartPosition.CenterParent;
                                    // Show the dialog to the user
                                    userChose = dialog.ShowDialog();
                                }

                                // Handle user response
                                if (userChose == DialogResult.Cancel)
                                {
                                    // Cancel in the conflict dialog aborts the whole batch before
                                    // any effect has been saved.
                                    return (false);
                                }
                                else if (userChose == DialogResult.No)
                                {
                                    // No skips only this effect. The next conflict shows the
                                    // dialog again.
                                    addToConfirm = false;
                                }
                            }
                        }
                    }

                    // A file that deserializes to null is dropped without any message, even
                    // outside quiet mode.
                    if (addToConfirm)
                    {
                        // Add the confirmed effect to the list
                        importEffect.Effect = effectModel;
                        confirmedList.Add(importEffect);
                    }
                }
            }

            // Import the confirmed Effects in the list
            if (!userCanceledImport)
            {
                // Saves run one by one without a shared transaction. A failure partway leaves the
                // earlier effects stored.
                foreach (ImportEffect importEffect in confirmedList)
                {
                    // Add the Effect and return the Effect instance
                    EffectDTO dto = new EffectDTO(importEffect.Effect,
                        importEffect.CategoryId);
                    // Set the property flag
                    dto.PropertyFlag = importEffect.PropertyFlag;
                    // Each DTO is built as a new object, and the conflict check in this method
                    // looks only at the effect ID before it gets here.
                    dto.Save();
                }

                // Reset the Effect list in the manager so the list will refresh
                // with the next call
                (ApplicationManagerBase.Current.ComponentManager as ComponentManager).EffectManager.ResetEffects();

                return (true);
            }

            return (false);
        }

        // Private Methods (2) 

        private static List<ImportEffect> CollectFiles(DirectoryInfo sourceDirectory, bool recursive)
        {
            // Check for source control files
            if (sourceDirectory.Name.Contains(".svn"))
            {
                // Source-control folders and everything below them are skipped.
                return (new List<ImportEffect>());
            }

            // Local variables
            List<ImportEffect> collector = new List<ImportEffect>();

            // Look for default category based on directory name
            Guid defaultCategory = Guid.Empty;

            // Every file collected here is tagged FactoryShared, whatever its folder.
            EffectProperties factoryPropertyFlags = EffectProperties.FactoryShared;

            int propertyFlag = (int)factoryPropertyFlags;

            // Get the array of all defined Default Effect Categories
            string[] categoryNameArray = Enum.GetNames(typeof(DefaultEffectCategory));

            // Look for the category name in the directory name
            foreach (string categoryName in categoryNameArray)
            {
                // Folder names match enum names ignoring case under the current culture. A folder
                // with no match keeps Guid.Empty as its category.
                if (sourceDirectory.Name.Equals(categoryName,
                    StringComparison.CurrentCultureIgnoreCase))
                {
                    defaultCategory = DefaultCategoryManager.GetDefaultEffectCategoryGuid(
                        (DefaultEffectCategory)Enum.Parse(typeof(DefaultEffectCategory), categoryName,
                        true));
                    break;
                }
            }

            // Don't include files if they can't be assigned a default category
            if (defaultCategory != DomainConstants.SpecialCategoryId)
            {
                // Add files in the given directory to the list
                FileInfo[] fileArray = sourceDirectory.GetFiles();

                foreach (FileInfo linkObject in fileArray)
                {
                    collector.Add(new ImportEffect(linkObject.FullName,
                        defaultCategory, propertyFlag));
                }

                if (recursive)
                {
                    // Add files from subdirectories
                    DirectoryInfo[] directoryList = sourceDirectory.GetDirectories();

                    foreach (DirectoryInfo thisDirectory in directoryList)
                    {
                        // Each subfolder works out its own category from its own name, not from
                        // its parent's.
                        List<ImportEffect> thisCollection = CollectFiles(thisDirectory, recursive);

                        if (thisCollection.Count > 0)
                        {
                            collector.AddRange(thisCollection);
                        }
                    }
                }
            }

            return (collector);
        }

        private void FillDefaultEffectIdList()
        {
            // Selects records whose flags include Factory, so FactoryShared records count only if
            // that value contains the Factory bits.
            List<EffectDTO> defaultEffectList =
                EffectDTO.GetListByPropertyFlagsSet((int)EffectProperties.Factory);

            // The list is always rebuilt, so this also serves as a refresh.
            m_defaultEffectIds = new List<Guid>(defaultEffectList.Count);

            foreach (EffectDTO dto in defaultEffectList)
            {
                m_defaultEffectIds.Add(dto.Id);
            }
        }

        #endregion Methods
    }
}
