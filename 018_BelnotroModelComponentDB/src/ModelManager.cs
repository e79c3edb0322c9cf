/*
 * Loads component models from files or from the database, and imports model files into the
 * database. Files go through GetComponentModelFromFile, which deserializes them and brings page
 * XML and model versions up to the current major version. ImportPageModels checks each model's
 * referenced components and effects against the standard sets in the database and, unless in quiet
 * mode, asks about missing files and existing models. It saves the accepted models only after
 * every file has been examined. DefaultModelsCheck gathers files under the DefaultModels folder
 * beside the executable through CollectFiles, imports them quietly, then marks the default title
 * and blank models immutable.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using Belnotro.Domain.Interfaces;
using Belnotro.Domain.Management;
using FenriVel.Domain.Framework.Model.Domain.Model;
using Belnotro.ModelComponentDB.Data;
using Belnotro.ModelComponentDB.View;
using Belnotro.UIComponents.View.CustomControls;
using System.Windows.Forms;

namespace Belnotro.ModelComponentDB
{
    /// <summary>
    /// The only instance member is DefaultModelsCheck; the loading and import methods are static
    /// and keep no state between calls.
    /// </summary>
    public sealed class ModelManager : IModelManager
    {
        #region attributes, components, options, data members Section

        /// <summary>
        /// Folder name combined with the execution directory in DefaultModelsCheck to locate the
        /// shipped model files.
        /// </summary>
        private const string DefaultModelsFolderName = "DefaultModels";

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns the specified page model from the specified filePath.  
        /// Upgrades models if needed.
        /// </summary>
        /// <param name="filePath">The path of the page model being retrieved.</param>
        /// <returns>Returns a component model from a file.  If not successful, null is returned.</returns>
        public static ComponentModel GetComponentModelFromFile(string filePath)
        {
            // The file is deserialized before any version check, and a file that fails to load
            // returns null before reaching the upgrade paths below.
            ComponentModel componentModel;
            // Any exception from deserialization, such as an unreadable or malformed file, is
            // swallowed and reported to the caller only as a null result.
            try
            {
                componentModel = ModelSerialization.Deserialize( filePath );
            }
            catch (Exception)
            {
                return null;
            }
            if (componentModel == null)
            {
                return null;
            }
            #pragma warning disable 612,618
            // The page version is read from the PageXML itself and is checked separately from the
            // model's own ModelVersion, because the two can disagree.
            Version pageVersion = PageXMLParser.GetVersion(componentModel.PageXML);

            // Only an older major version triggers an upgrade. For example, with a current base of
            // 3.x, a page at 2.x is upgraded, while a page at 3.x or 4.x is left as is.
            if (DomainConstants.CurrentModelBaseVersion.Major > pageVersion.Major)
            {
                componentModel.PageXML = PageXMLParser.Upgrade(componentModel.PageXML);
                // The version is re-read after the upgrade so that the consistency check further
                // down sees the upgraded value rather than the old one.
                pageVersion = PageXMLParser.GetVersion(componentModel.PageXML);
            }
            #pragma warning restore 612,618

            // ModelVersion is raised by assignment alone, with no data conversion. A model at 2.x
            // becomes the current base version, while a newer major is never lowered.
            if (DomainConstants.CurrentModelBaseVersion.Major > componentModel.ModelVersion.Major)
            {
                componentModel.ModelVersion = DomainConstants.CurrentModelBaseVersion;
            }

            // This comparison rejects the model when the page upgrade did not reach the model's
            // major version. For example, if the page stays at 2.x while ModelVersion was set to
            // 3.x, the user sees a message and null is returned.
            if (pageVersion.Major != componentModel.ModelVersion.Major)
            {
                MessageBox.Show("There was a problem updating the model to the current version needed.");
                return null;
            }

            // An empty category is replaced so that a loaded model is always filed under the
            // general category.
            if (componentModel.CategoryId == Guid.Empty)
            {
                componentModel.CategoryId = DomainConstants.GeneralModelCategoryId;
            }

            return componentModel;
        }

        /// <summary>
        /// Returns the specified page model from the database.
        /// </summary>
        /// <param name="id">The id of the model being retrieved.</param>
        /// <returns>Returns a component model from the database.  If not successful, null is returned.</returns>
        public static ComponentModel GetComponentModel(Guid id)
        {
            // A null record means no stored model matches the id, and the caller receives null.
            ModelDTO modelDTO = ModelDTO.Get(id);

            if (modelDTO == null)
            {
                return null;
            }

            // The model is rebuilt from the stored record field by field, keeping the requested id
            // rather than taking one from the record.
            ComponentModel componentModel = new ComponentModel(id);
            componentModel.Creator = modelDTO.Creator;
            componentModel.Name = modelDTO.Name;
            componentModel.Description = modelDTO.Description;
            componentModel.PageXML = modelDTO.PageXML;
            componentModel.CategoryId = modelDTO.CategoryId;
            // Same empty-category fallback as in GetComponentModelFromFile, so models from either
            // source end up in a category.
            if (componentModel.CategoryId == Guid.Empty)
            {
                componentModel.CategoryId = DomainConstants.GeneralModelCategoryId;
            }
            // Each icon gets a new FBResource built from the matching icon record's name, link
            // flag and resource data.
            componentModel.LargeIcon = new FBResource();
            componentModel.LargeIcon.FullyQualifiedPath = modelDTO.LargeIconDTO.Name;
            componentModel.LargeIcon.LinkToFullQualifiedPathIfAvailable = modelDTO.LargeIconDTO.LinkToOriginalIfAvailable;
            componentModel.LargeIcon.Resource = modelDTO.LargeIconDTO.ResourceItem;
            componentModel.LargeIconTransparency = new FBResource();
            componentModel.LargeIconTransparency.FullyQualifiedPath = modelDTO.LargeIconTransparencyDTO.Name;
            componentModel.LargeIconTransparency.LinkToFullQualifiedPathIfAvailable = modelDTO.LargeIconTransparencyDTO.LinkToOriginalIfAvailable;
            componentModel.LargeIconTransparency.Resource = modelDTO.LargeIconTransparencyDTO.ResourceItem;
            componentModel.SmallIcon = new FBResource();
            componentModel.SmallIcon.FullyQualifiedPath = modelDTO.SmallIconDTO.Name;
            componentModel.SmallIcon.LinkToFullQualifiedPathIfAvailable = modelDTO.SmallIconDTO.LinkToOriginalIfAvailable;
            componentModel.SmallIcon.Resource = modelDTO.SmallIconDTO.ResourceItem;
            // Default resources are copied one by one in the record's order through
            // AddDefaultResource.
            foreach (ResourceDTO resourceDTO in modelDTO.DefaultResources)
            {
                FBResource fbResource = new FBResource();
                fbResource.FullyQualifiedPath = resourceDTO.Name;
                fbResource.LinkToFullQualifiedPathIfAvailable = resourceDTO.LinkToOriginalIfAvailable;
                fbResource.Resource = resourceDTO.ResourceItem;
                componentModel.AddDefaultResource(fbResource);
            }
            //Add components
            Component component = null;
            // Components are fetched again by id rather than built from the list entries. Any id
            // that yields null is skipped without error, so the model can end up with fewer
            // components than the record lists.
            foreach (ComponentDTO componentDTO in modelDTO.Components)
            {
                component = ComponentDTO.GetComponent(componentDTO.Id);
                if (component != null)
                {
                    componentModel.AddComponent(component);
                }
            }
            return componentModel;
        }

        /// <summary>
        /// Imports all models of which files are passed in.
        /// </summary>
        /// <param name="modelFiles">Collection of model filenames to be imported.</param>
        /// <returns>True if the import was attempted; false if the operation was canceled</returns>
        public static bool ImportPageModels(Collection<ImportModel> modelFiles)
        {
            // Interactive overload: all prompts and error messages are shown to the user.
            return ImportPageModels(modelFiles, false);
        }

        /// <summary>
        /// Imports all models of which files are passed in.
        /// </summary>
        /// <param name="modelFiles">Collection of model filenames to be imported.</param>
        /// <param name="quietMode">If true, do not prompt the user for action.</param>
        /// <returns>True if the import was attempted; false if the operation was canceled</returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        internal static bool ImportPageModels(Collection<ImportModel> modelFiles, bool quietMode)
        {
            // A null or empty collection counts as nothing imported.
            if (modelFiles == null || modelFiles.Count == 0)
            {
                return false;
            }

            // Holds the ImportModel entries that passed every check. Each one has its Model set
            // before it is added here, which the save loop below relies on.
            List<ImportModel> modelsToImport = new List<ImportModel>(modelFiles.Count);
            ComponentModel componentModel = null;
            //If a model exists and the user says to never ask again ignore future matches.
            DialogResult prompDialogResult = DialogResult.None;
            // Reset to true at the start of each file; any failed check for that file sets it to
            // false and keeps the model out of modelsToImport.
            bool doContinue = true;
            bool fileDoesNotExistAbort = false;

            //Load valid components.
            List<Guid> validComponents = new List<Guid>();
            // Only components stored with the Standard property flag count as known. Duplicate ids
            // from the query are kept once.
            foreach (ComponentDTO componentDTO in ComponentDTO.GetListByPropertyFlagsSet((int)ModelProperties.Standard))
            {
                if (!validComponents.Contains(componentDTO.Id))
                {
                    validComponents.Add(componentDTO.Id);
                }
            }

            //Load valid effects.
            List<Guid> validEffects = new List<Guid>();
            // Same as the component list, for effects with the Standard flag.
            foreach (EffectDTO effectsDTO in EffectDTO.GetListByPropertyFlagsSet((int)ModelProperties.Standard))
            {
                if (!validEffects.Contains(effectsDTO.Id))
                {
                    validEffects.Add(effectsDTO.Id);
                }
            }

            //Check for inconsistancies - create models list for saving.
            foreach (ImportModel importModel in modelFiles)
            {
                // Resets the per-file decision so that one rejected file does not carry its
                // rejection into the next.
                doContinue = true;
                if (!File.Exists(importModel.Filename))
                {
                    if (!quietMode)
                    {
                        #region Display file not found - skip/abort.
                        // Reuses prompDialogResult, so an OK here replaces an earlier Ignore
                        // answer from the exists dialog, and that dialog is shown again for later
                        // existing models.
                        prompDialogResult = Announcer.Display(string.Format("File {0} not found.\r\nOk - Continue.\r\nCancel - Abort importing.", importModel.Filename), "File Not Found", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
                        if (prompDialogResult == DialogResult.Cancel)
                        {
                            // Breaking out leaves modelsToImport unsaved, because the save block
                            // below is skipped when this flag is set.
                            fileDoesNotExistAbort = true;
                            break;
                        }
                        #endregion
                    }
                    // In quiet mode a missing file is skipped with no prompt.
                    continue; //skip this file.
                }
                else
                {
                    // A file that fails to load or upgrade returns null and is skipped with no
                    // further message beyond any shown by GetComponentModelFromFile.
                    componentModel = GetComponentModelFromFile(importModel.Filename);
                    if (componentModel != null)
                    {
                        //Check for components
                        List<Guid> pageComponentIDs = PageXMLParser.GetComponentIDs(componentModel.PageXML);
                        // Component ids that the model carries itself are removed from the page's
                        // list, so only components that must already exist in the database remain
                        // to be checked. Remove drops one occurrence per carried component, so a
                        // duplicated id in the page list is still checked once.
                        foreach (Component component in componentModel.Components)
                        {
                            if (pageComponentIDs.Contains(component.ID))
                            {
                                pageComponentIDs.Remove(component.ID);
                            }
                        }
                        // Example: the page references A, B and C, and the model carries B. A and
                        // C remain; if only A is among the standard components, C rejects the
                        // model. A message is shown for each unknown id.
                        foreach (Guid guid in pageComponentIDs)
                        {
                            if (!validComponents.Contains(guid))
                            {
                                if (!quietMode)
                                {
                                    MessageBox.Show(string.Format("Template: {0} uses a component created in a\r\nnewer version of Belnotro and will not be imported.\r\nPlease Update Belnotro and try again.", componentModel.Name), "Template Import Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                                // The rest of the checks still run for a rejected model, including
                                // the existing-model prompt below.
                                doContinue = false;
                            }
                        }

                        //Check for effects
                        List<Guid> pageEffectIDs = PageXMLParser.GetEffectIDs(componentModel.PageXML);
                        // Effects follow the same rule as components: those carried in the model
                        // are removed, and the rest must be among the standard effects.
                        foreach (Effect effect in componentModel.Effects)
                        {
                            if (pageEffectIDs.Contains(effect.ID))
                            {
                                pageEffectIDs.Remove(effect.ID);
                            }
                        }
                        foreach (Guid guid in pageEffectIDs)
                        {
                            if (!validEffects.Contains(guid))
                            {
                                if (!quietMode)
                                {
                                    MessageBox.Show(string.Format("Template: {0} uses a effect created in a\r\nnewer version of Belnotro and will not be imported.\r\nPlease Update Belnotro and try again.", componentModel.Name), "Template Import Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                                doContinue = false;
                            }
                        }

                        // In quiet mode the existing-model check is skipped entirely, so every
                        // model that passes the component and effect checks is queued.
                        if (!quietMode)
                        {
                            //Check for existing model.
                            ModelDTO existingModelDTO = ModelDTO.Get(componentModel.ID);
                            if (existingModelDTO != null)
                            {
                                // Once the user answers Ignore, the dialog is not shown again.
                                // Later existing models keep that answer and are queued, because
                                // Ignore is neither Cancel nor No.
                                if (prompDialogResult != DialogResult.Ignore)
                                {
                                    using (ItemExistsDialog exists = new ItemExistsDialog(ItemType.Template, existingModelDTO.Name))
                                    {
                                        exists.StartPosition = FormStartPosition.CenterParent;
                                        prompDialogResult = exists.ShowDialog();
                                    }
                                }

                                //evaluate dialogResult.
                                if (prompDialogResult == DialogResult.Cancel)
                                {
                                    // Returning here saves nothing, because all saving happens
                                    // after the loop.
                                    return false; //They decided to quit.
                                }
                                else if (prompDialogResult == DialogResult.No)
                                {
                                    doContinue = false; //Skip just this one
                                }
                            }
                        }
                        if (doContinue)
                        {
                            importModel.Model = componentModel;
                            modelsToImport.Add(importModel);
                        }
                    }
                }
            }

            //Save out of date models.
            if (!fileDoesNotExistAbort && modelsToImport.Count > 0)
            {
                //Load outdated components.
                Dictionary<Guid, ComponentDTO> validComponentsWithDTOs = new Dictionary<Guid, ComponentDTO>();
                // All components are loaded here, not only the Standard ones, keyed by id with the
                // first entry winning. Models are matched against what the database holds
                // regardless of flags.
                foreach (ComponentDTO componentDTO in ComponentDTO.GetList())
                {
                    if (!validComponentsWithDTOs.ContainsKey(componentDTO.Id))
                    {
                        validComponentsWithDTOs.Add(componentDTO.Id, componentDTO);
                    }
                }

                //Load outdated effects.
                Dictionary<Guid, EffectDTO> validEffectsWithDTOs = new Dictionary<Guid, EffectDTO>();
                // Same lookup for effects: every stored effect, keyed by id, with the first entry
                // winning.
                foreach (EffectDTO effectDTO in EffectDTO.GetList())
                {
                    if (!validEffectsWithDTOs.ContainsKey(effectDTO.Id))
                    {
                        validEffectsWithDTOs.Add(effectDTO.Id, effectDTO);
                    }
                }

                //Save valid models.
                List<ComponentDTO> outOfDateComponents = new List<ComponentDTO>();
                List<EffectDTO> outOfDateEffects = new List<EffectDTO>();
                ModelDTO modelDTO = null;
                foreach (ImportModel importModel in modelsToImport)
                {
                    // The record gets the category from the ImportModel, not from the loaded
                    // model. The ImportModel setter has already turned the special category into
                    // Guid.Empty.
                    modelDTO = new ModelDTO(importModel.Model, importModel.CategoryId);
                    modelDTO.PropertyFlag = (int)importModel.PropertyFlag;

                    //Find out of date components.
                    ComponentDTO tempComponentDTO = null;
                    // A component counts as out of date when the page uses a newer version than
                    // the database holds. For example, page version 2 against stored version 1
                    // adds that record once; ids not in the database are ignored here.
                    foreach (ComponentInformation componentInfo in PageXMLParser.GetComponentInformation(modelDTO.PageXML))
                    {
                        if (validComponentsWithDTOs.TryGetValue(componentInfo.Id, out tempComponentDTO))
                        {
                            if (componentInfo.Version > tempComponentDTO.ComponentVersion && !outOfDateComponents.Contains(tempComponentDTO))
                            {
                                outOfDateComponents.Add(tempComponentDTO);
                            }
                        }
                    }

                    //Find out of date effects.
                    EffectDTO tempEffectDTO = null;
                    foreach (ComponentInformation effectInfo in PageXMLParser.GetEffectInformation(modelDTO.PageXML))
                    {
                        if (validEffectsWithDTOs.TryGetValue(effectInfo.Id, out tempEffectDTO))
                        {
                            // Same version comparison for effects, against EffectVersion, with
                            // each stored effect listed at most once.
                            if (effectInfo.Version > tempEffectDTO.EffectVersion && !outOfDateEffects.Contains(tempEffectDTO))
                            {
                                outOfDateEffects.Add(tempEffectDTO);
                            }
                        }
                    }

                    // Each model is saved whether or not it referenced out-of-date items; the
                    // out-of-date lists only decide whether the notice below is shown.
                    modelDTO.Save();
                }

                //Notify the user about out of date components and effects.
                if (outOfDateComponents.Count > 0 || outOfDateEffects.Count > 0)
                {
                    // The dialog is shown once for the whole batch and is given neither of the
                    // collected lists.
                    using (OutOfDateDialog outOfDateDialog = new OutOfDateDialog())
                    {
                        outOfDateDialog.ShowDialog();
                    }
                }
                // True only when at least one model was saved; a run where every file was skipped
                // or rejected returns false.
                return true;
            }
            return false;
        }

        /// <summary>
        /// Imports the default models shipped with the application and marks the built-in models as immutable.
        /// </summary>
        public void DefaultModelsCheck()
        {
            // The folder is resolved beside the executable; if it does not exist, nothing is
            // imported and no model is marked immutable.
            string defaultModelsPath = Path.Combine(FileManager.Current.ExecutionDirectory, DefaultModelsFolderName);
            if (Directory.Exists(defaultModelsPath))
            {
                DirectoryInfo defaultModelsDirectory = new DirectoryInfo(defaultModelsPath);
                List<ImportModel> modelsToImport = new List<ImportModel>();
                List<DirectoryInfo> subDirectories = new List<DirectoryInfo>();
                subDirectories.AddRange(defaultModelsDirectory.GetDirectories());

                // Passing true makes CollectFiles descend into all subfolders, skipping any whose
                // name contains .svn.
                List<ImportModel> collectedModels = CollectFiles(defaultModelsDirectory, true);
                if (collectedModels.Count > 0)
                {
                    modelsToImport.AddRange(collectedModels);
                }
                foreach (DirectoryInfo subDirectory in subDirectories)
                {
                    collectedModels = CollectFiles(subDirectory, true);
                    if (collectedModels.Count > 0)
                    {
                        modelsToImport.AddRange(collectedModels);
                    }
                }

                if (modelsToImport.Count > 0)
                {
                    // Quiet mode means no dialogs appear for missing files, rejected models or
                    // existing models during this startup import.
                    ImportPageModels(new Collection<ImportModel>(modelsToImport), true);
                }

                //Built-in models cannot be changed.
                ModelDTO defaultTitleModelDTO = ModelDTO.Get(DomainConstants.DefaultTitleModelId);
                if (defaultTitleModelDTO != null)
                {
                    defaultTitleModelDTO.IsImmutable = true;
                    defaultTitleModelDTO.Save();
                }

                ModelDTO blankModelDTO = ModelDTO.Get(DomainConstants.BlankModelId);
                if (blankModelDTO != null)
                {
                    blankModelDTO.IsImmutable = true;
                    blankModelDTO.Save();
                }
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Collects the model files in the specified directory.
        /// </summary>
        /// <param name="sourceDirectory">The directory to search.</param>
        /// <param name="recursive">If true, sub directories are searched as well.</param>
        /// <returns>The models to import.</returns>
        private static List<ImportModel> CollectFiles(DirectoryInfo sourceDirectory, bool recursive)
        {
            // Version-control folders and everything beneath them are excluded, because the
            // recursion never enters them.
            if (sourceDirectory.Name.Contains(".svn"))
            {
                return new List<ImportModel>();
            }

            List<ImportModel> importModels = new List<ImportModel>();
            ModelProperties modelProperties = ModelProperties.Standard;
            Guid categoryId = Guid.Empty;
            int propertyFlag = (int)modelProperties;

            // Only files directly inside a folder named General, compared case-insensitively under
            // the current culture, get the general category. Files in other folders, including
            // subfolders of General, get Guid.Empty.
            if (sourceDirectory.Name.Equals("General", StringComparison.CurrentCultureIgnoreCase))
            {
                categoryId = DomainConstants.GeneralModelCategoryId;
            }

            // Every file is taken regardless of extension. Files that are not models fail later in
            // GetComponentModelFromFile and are skipped there.
            foreach (FileInfo fileInfo in sourceDirectory.GetFiles())
            {
                importModels.Add(new ImportModel(fileInfo.FullName, categoryId, propertyFlag));
            }

            if (recursive)
            {
                List<ImportModel> subDirectoryModels;
                foreach (DirectoryInfo subDirectory in sourceDirectory.GetDirectories())
                {
                    // Each subfolder works out its own category from its own name rather than
                    // inheriting the parent's.
                    subDirectoryModels = CollectFiles(subDirectory, recursive);
                    if (subDirectoryModels.Count > 0)
                    {
                        importModels.AddRange(subDirectoryModels);
                    }
                }
            }

            return importModels;
        }

        #endregion
    }
}
