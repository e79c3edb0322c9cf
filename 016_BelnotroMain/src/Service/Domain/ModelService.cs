/*
 * Keeps the stored model and category data in step with the app: it syncs categories, lists models
 * by category, downloads and imports templates, saves the page being edited as a new model, and
 * exports a template as a web zip package. Category syncing is serialized by one lock object, the
 * only shared state here. Downloading deserializes the template and upgrades its page XML to the
 * current major version before storing it. Saving the edit builds a model from the editing node's
 * page XML, icons, resources and non-default components. The web export resolves component ids
 * through a runtime package zip and writes a fixed set of zip entries in order.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Net;
using System.Linq;

using System.Xml;
using System.Xml.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Drawing.Text;


using FenriVel.Domain.Framework.Model.Domain.Model;
using ComponentModel = FenriVel.Domain.Framework.Model.Domain.Model.ComponentModel;

using Belnotro.AppCloud;
using Belnotro.ModelComponentDB.Data;
using Belnotro.ModelComponentDB.View;
using Belnotro.Main.Management.Domain;
using Belnotro.Domain;
using Belnotro.Domain.Interfaces;
using Belnotro.Domain.Management;
using Belnotro.ModelComponentDB;
using Belnotro.UIComponents.View.CustomControls;
using Belnotro.UIComponents.Dialogs;
using Belnotro.SessionTracking;

using ICSharpCode.SharpZipLib.Zip;
using Belnotro.Utils;
using Belnotro.Utils.Grafx;


namespace Belnotro.Main.Service.Domain
{
    /// <summary>
    /// This models service request legacy app data model domain
    /// </summary>

    public static class ModelService
    {
        /// <summary>
        /// Serializes concurrent UpdateModelCategories calls so two callers cannot interleave the
        /// look-up-then-create step for the same category id.
        /// </summary>
        private static readonly object m_UpdateModelCategoriesLock = new object();
        /// <summary>
        /// Upserts each category by its client Guid: it loads the stored category DTO or creates
        /// one, then overwrites name and description before saving. Nothing here removes stored
        /// categories that are missing from the list.
        /// </summary>
        public static void UpdateModelCategories(IEnumerable<Category> list)
        {
            lock (m_UpdateModelCategoriesLock)
            {

                ModelCategoryDTO fbCategory;
                Guid id;
                foreach (Category category in list)
                {
                    // ClientGuid is nullable, so both null and Guid.Empty are skipped, along with
                    // inactive categories.
                    if (category.IsActive && category.ClientGuid != null && category.ClientGuid != Guid.Empty)
                    {
                        id = category.ClientGuid.Value;
                        fbCategory = ModelCategoryDTO.Get(id);

                        if (fbCategory == null)
                            fbCategory = new ModelCategoryDTO(id);

                        fbCategory.Name = category.Name;
                        fbCategory.Description = category.Description;
                        // Every synced category is stored as top level with order 0 and marked
                        // default, whatever values it had before.
                        fbCategory.ParentId = null;
                        fbCategory.DisplayOrder = 0;
                        fbCategory.IsDefault = true;
                        fbCategory.Save();
                    }
                }
            }
        }


        /// <summary>
        /// Returns the models of a category, or with recursive set, those of all its descendant
        /// categories too. The special category always yields an empty list, and a null result from
        /// the helper becomes an empty list, so callers never get null.
        /// </summary>
        public static List<ModelLightDTO> LoadPageModels(Guid categoryId, bool recursive)
        {
            // validate the category id - we don't do anything for our special category
            if (categoryId == DomainConstants.SpecialCategoryId)
                return new List<ModelLightDTO>();

            // TickCount is in milliseconds, so the console line reports the load time in ms.
            int t = System.Environment.TickCount;

            var models = getModelsByCategoryId(categoryId, recursive);
            Console.WriteLine("Loaded Template in " + (System.Environment.TickCount - t));
            return models ?? new List<ModelLightDTO>();
        }
        /// <summary>
        /// Recursive depth-first collector. If category A holds models a1 and a2 and has child B
        /// holding b1, the result is [a1, a2, b1]: each category's own models come before those of
        /// its children, which follow in the order GetByParentId returns them.
        /// </summary>
        private static List<ModelLightDTO> getModelsByCategoryId(Guid categoryId, bool recursive)
        {
            var results = new List<ModelLightDTO>();
            // validate the category id
            if (categoryId == DomainConstants.SpecialCategoryId)
                return results;

            // Guid.Empty maps to a null id, so asking for the empty category queries models and
            // child categories that have no category or parent.
            Guid? id = null;
            if (categoryId != Guid.Empty)
                id = categoryId;

            // The non-recursive case returns the data layer's list directly instead of copying it
            // into results.
            if (!recursive)
                return ModelLightDTO.GetListByCategoryId(id);

            var models = ModelLightDTO.GetListByCategoryId(id);
            var categories = ModelCategoryDTO.GetByParentId(id);

            // add all of the current models
            if (models.Count > 0)
                results.AddRange(models);

            var temp = new List<ModelLightDTO>();
            // Each child recurses with recursive still true, so the depth of the recursion follows
            // the depth of the category tree.
            foreach (var category in categories)
            {
                // load the sub category models
                temp = getModelsByCategoryId(category.Id, recursive);

                if (temp.Count > 0)
                    results.AddRange(temp);
            }

            return results;
        }


        public static void DeleteModel(Guid itemGuid)
        {
        }

        /// <summary>
        /// Null is rejected before the Uri is built; a malformed string throws from the Uri
        /// constructor instead.
        /// </summary>
        public static bool DownloadModel(string url, string name)
        {
            if (url == null)
                throw new ArgumentNullException("url", "Url cannot be null");

            return DownloadModel(new System.Uri(url), name);
        }
        /// <summary>
        /// Downloads a serialized template, brings its page XML and model version up to the current
        /// major version, and saves it as a new ModelDTO with PropertyFlag 0. Returns true when the
        /// model is saved or a model with the same ID already exists. Returns false on a
        /// WebException, invalid serialized data or a version mismatch.
        /// </summary>
        public static bool DownloadModel(System.Uri url, string name)
        {
            if(url == null)
                throw new ArgumentNullException("url", "Url cannot be null");

            // status tells the finally block whether it must still close the progress form;
            // branches that close the form themselves set it to false so it is not closed twice.
            bool status = true;

            if (url == null)
                throw new ArgumentNullException("url", "Url cannot be null");


            // categoryId stays Empty unless a new model is saved, and the finally block calls
            // RefreshModels only in that case.
            Guid categoryId = Guid.Empty;
            try
            {
                ProgressForm.OpenProgressForm(string.Format("Downloading {0}...", name));

                WebClient web = new WebClient();
                byte[] data = null;

                try
                {
                    data = web.DownloadData(url);
                }
                catch (WebException ex)
                {
                    ProgressForm.CloseProgressForm();
                    status = false;
                    // The error is classified by its message text: a connection failure or a
                    // message containing "404" gets a dialog, and any other WebException only has
                    // its stack trace printed. Every WebException returns false; other exception
                    // types propagate after the finally block runs.
                    if (ex.Message.ToLower() == "unable to connect to the remote server")
                    {
                        MessageBox.Show("Unable to connect to the server where the pending imported template is located.", "Unable to connect",
                                   MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else if (ex.Message.Contains("404"))
                    {
                        MessageBox.Show("We are unable to locate the Template.", "Template not found",
                                  MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        StringUtils.PrintStackTrace(ex);
                    }
                    return false;
                }

                ModelDTO model = null;
                ComponentModel fbModel = null;

                Version pageVersion;
                try
                {
                    fbModel = ModelSerialization.Deserialize(data);
                    pageVersion = PageXMLParser.GetVersion(fbModel.PageXML);
                    // Only major versions are compared. With current version 3.0, a page at 2.x is
                    // upgraded, but a page at 3.1 is not. The version is read again after Upgrade
                    // so the match check below sees the upgraded value.
                    if (DomainConstants.CurrentModelBaseVersion.Major > pageVersion.Major)
                    {
                        fbModel.PageXML = PageXMLParser.Upgrade(fbModel.PageXML);
                        pageVersion = PageXMLParser.GetVersion(fbModel.PageXML);
                    }

                    // An older model major version is raised to the current one; a newer one is
                    // kept, and then fails the check below unless the page major version matches
                    // it.
                    if (DomainConstants.CurrentModelBaseVersion.Major > fbModel.ModelVersion.Major)
                        fbModel.ModelVersion = DomainConstants.CurrentModelBaseVersion;

                    //are the two versions matching
                    if (pageVersion.Major != fbModel.ModelVersion.Major)
                    {
                        // A mismatch discards the model, which makes the method return false
                        // further down.
                        MessageBox.Show("There was a problem updating the template to the current version needed.");
                        fbModel = null;
                    }

                    if (fbModel != null)
                    {
                        // The download is recorded as a user operation before the duplicate check,
                        // so it is logged even when the template already exists.
                        SessionOperationService.Instance.PerformUserOp("DownloadTemplate", fbModel.Name);

                        model = ModelDTO.Get(fbModel.ID);
                    }
                }
                catch (System.Runtime.Serialization.SerializationException)
                {
                    ProgressForm.CloseProgressForm();
                    status = false;
                    Announcer.AnnounceError(string.Format("File \"{0}\" is not a valid Template.", url.ToString()), "Invalid Model File");
                    return false;
                }

                // A model already stored under the same ID counts as success, and nothing is
                // saved.
                if (model != null)
                {
                    ProgressForm.CloseProgressForm();
                    status = false;
                    return true;
                }

                if (fbModel != null)
                {
                    // The new model's category is copied into categoryId so the finally block
                    // passes it to RefreshModels.
                    model = new ModelDTO(fbModel, null);
                    categoryId = model.CategoryId;
                    model.PropertyFlag = 0;
                    model.Save();
                }
                else
                {
                    return false;
                }
            }
            finally
            {
                if (status) ProgressForm.CloseProgressForm();
                if (categoryId != Guid.Empty) RefreshModels(categoryId, false);
            }
            return true;
        }
        /// <summary>
        /// Shows a multi-select open dialog that starts in the saved default folder and appends the
        /// chosen paths to the caller's list. Returns false when the dialog is cancelled or no file
        /// is chosen; otherwise it stores the first file's folder as the new default. The dialog is
        /// disposed in the finally block either way.
        /// </summary>
        private static bool getPageModels(ref List<String> fileNames)
        {
            bool status = true;

            OpenFileDialog dialog = new OpenFileDialog();

            try
            {
                dialog.InitialDirectory = UserPreferencesManager.DefaultModelLocation;
                dialog.RestoreDirectory = true;
                dialog.Filter = FileFilters.Values(FileFilter.Model);
                dialog.Title = "Import Template(s)";
                dialog.Multiselect = true;
                dialog.CheckFileExists = true;
                dialog.CheckPathExists = true;
                dialog.ValidateNames = true;

                DialogResult result = dialog.ShowDialog();
                fileNames.AddRange(dialog.FileNames);
                if (result == DialogResult.Cancel || fileNames.Count == 0)
                {
                    status = false;
                }
                else
                {
                    UserPreferencesManager.DefaultModelLocation = Path.GetDirectoryName(fileNames[0]);
                }
            }
            finally
            {
                if (dialog != null)
                    dialog.Dispose();
            }

            return status;
        }
        public static void ImportPageModels(List<string> fileNames)
        {
            ImportPageModels(fileNames, Guid.Empty);
        }
        /// <summary>
        /// Wraps each path in an ImportModel with the target category and passes the whole batch to
        /// ModelManager in one call, so a single success or failure message covers every file. A
        /// null or empty list, or the special category, returns silently.
        /// </summary>
        public static void ImportPageModels(List<string> modelFiles, Guid categoryId)
        {
            if (modelFiles == null || modelFiles.Count == 0)
                return;

            if (categoryId == DomainConstants.SpecialCategoryId)
                return;


            var importModels = new List<ImportModel>(modelFiles.Count);
            foreach (string filePath in modelFiles)
                importModels.Add(new ImportModel(filePath, categoryId, 0));

            bool status = ModelManager.ImportPageModels(new System.Collections.ObjectModel.Collection<ImportModel>(importModels));

            if(status)
            {
                MessageBox.Show("Template(s) imported successfully.", "Template Import");
                RefreshModels(categoryId, true);
                return;
            }

            MessageBox.Show("Template(s) not imported.", "Template Import");
        }

        /// <summary>
        /// Saves the page being edited as a new model. It saves the current edit, builds a fresh
        /// DTO from the editing node's page XML, image, resources and non-default components, and
        /// pre-fills the Save As dialog from any existing model. After the dialog it saves the DTO,
        /// points the measure at the new model and saves the edit again.
        /// </summary>
        public static void SaveEditingModelAs(ComponentModel currentModel)
        {
            if (currentModel == null) return;
            // The first Save runs before the IMeasure check, so the edit is saved even when the
            // method then returns because the node is not a measure.
            if (EditManagerBase.Current.EditingNode == null) return;
            EditManagerBase.Current.Save();
            var measure = EditManagerBase.Current.EditingNode as IMeasure;
            if (measure == null) return;

            var existingModelDTO = ModelDTO.Get(currentModel.ID);

            // A new DTO is filled instead of the existing one, so Save As does not overwrite the
            // stored model that currentModel refers to.
            var ownerModelDTO = new ModelDTO();

            var modelName = currentModel.Name;
            var userName = Environment.UserName;
            var modelDescription = string.Empty;
            var categoryId = DomainConstants.GeneralModelCategoryId;
            var modelKeywords = string.Empty;

            using (var saveDialog = new ModelSaveAsDialog())
            {
                ownerModelDTO.PageXML = measure.PageXML;
                ownerModelDTO.SetLargeIcon(measure.Image);

                if (ownerModelDTO.LargeIcon != null)
                {
                    // The small icon is the large icon scaled to exactly 75x56 with bicubic
                    // interpolation, without keeping the aspect ratio.
                    Image resized = new Bitmap(75, 56);
                    Graphics graphic = Graphics.FromImage(resized);
                    graphic.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    graphic.DrawImage(ownerModelDTO.LargeIcon, new Rectangle(0, 0, 75, 56));
                    ownerModelDTO.SetSmallIcon(resized);
                    if (resized != null) resized.Dispose();
                }

                ResourceDTO dtoResource = null;
                MemoryStream stream = null;
                Stream resourceStream = null;

                // Each resource is read fully into memory and stored as a byte array, with the
                // binary's name as its path.
                foreach (IBinary binary in measure.Resources)
                {
                    dtoResource = new ResourceDTO(ResourceType.ModelResource);
                    dtoResource.Path = binary.Name;
                    stream = new MemoryStream();
                    using (resourceStream = binary.BinaryData.OpenReadOnlyStream())
                    {
                        resourceStream.CopyTo(stream);
                        resourceStream.Close();
                    }

                    dtoResource.ResourceItem = stream.ToArray();

                    ownerModelDTO.AddResource(dtoResource);
                }

                // Component ids are taken from currentModel's page XML, while the XML saved to the
                // DTO comes from the measure.
                List<Guid> componentIds = PageXMLParser.GetComponentIDs(currentModel.PageXML);
                ComponentDTO componentDTO = null;


                IComponentManager manager = ApplicationManagerBase.Current.ComponentManager;

                foreach (Guid id in componentIds)
                {
                    // Default components are not bundled, and ids with no stored ComponentDTO are
                    // skipped.
                    if (!manager.IsDefaultComponent(id))
                    {
                        componentDTO = ComponentDTO.Get(id);
                        if (componentDTO != null)
                        {
                            ownerModelDTO.AddComponent(componentDTO);
                        }
                    }
                }

                //save the data to the new model.
                if (existingModelDTO != null)
                {
                    // Description, category and keywords are pre-filled from the existing model.
                    // The creator always starts as the current Windows user name.
                    modelDescription = existingModelDTO.Description;
                    categoryId = existingModelDTO.CategoryId;

                    //if somehow the category is empty, set it to General
                    if (categoryId == Guid.Empty)
                        categoryId = DomainConstants.GeneralModelCategoryId;

                    modelKeywords = existingModelDTO.KeywordsAsString;
                }
                // The dialog is shown again with the last entered values until the trimmed name is
                // non-empty. Cancelling returns without saving the new model, although the edit
                // saved at the start stays saved.
                do
                {
                    saveDialog.ModelName = modelName;
                    saveDialog.Description = modelDescription;
                    saveDialog.Creator = userName;
                    saveDialog.CategoryId = categoryId;
                    saveDialog.Keywords = modelKeywords;
                    saveDialog.StartPosition = FormStartPosition.CenterParent;

                    //if cancelled return.
                    if (saveDialog.ShowDialog() != DialogResult.OK)
                        return;

                    modelName = saveDialog.ModelName.Trim();
                    modelDescription = saveDialog.Description.Trim();
                    userName = saveDialog.Creator.Trim();
                    categoryId = saveDialog.CategoryId;
                    modelKeywords = saveDialog.Keywords.Trim();
                } while (string.IsNullOrEmpty(modelName));

                ownerModelDTO.Name = modelName;
                ownerModelDTO.Creator = userName;
                ownerModelDTO.Description = modelDescription;
                ownerModelDTO.CategoryId = categoryId;
                ownerModelDTO.KeywordsAsString = modelKeywords;
            }
            // The DTO is saved after the dialog has been disposed, using the values copied out of
            // it.
            ownerModelDTO.Save();
            RefreshModels(categoryId, true);

            // The measure now refers to the new model's id and XML, and the second Save persists
            // that link.
            measure.PageXML = ownerModelDTO.PageXML;
            measure.ModelId = ownerModelDTO.Id;

            EditManagerBase.Current.Save();
        }
        public static void RefreshModels(Guid categoryId, bool selectCategory)
        {
        }



        #region Web

        /// <summary>
        /// Resolves component and effect ids to an SWF name and class path by reading the XML
        /// manifest components\{id}.xml or effects\{id}.xml inside the runtime package zip. The N
        /// format writes the Guid as 32 hex digits with no hyphens. The constructor requires the
        /// package file to exist.
        /// </summary>
        internal class RuntimePackageComponentParser : IComponentParser
        {
            private string m_runtimePackagePath;
            internal RuntimePackageComponentParser(string runtimePackagePath)
            {
                if (runtimePackagePath == null) throw new ArgumentNullException("runtimePackagePath");
                if (!File.Exists(runtimePackagePath)) throw new FileNotFoundException(runtimePackagePath);
                m_runtimePackagePath = runtimePackagePath;
            }
            void IComponentParser.GetComponentProperties(Guid id, out string swfName, out string classPath)
            {
                string entryPath = string.Format(@"components\{0:N}.xml", id);
                ParseEntryManifest(entryPath, out swfName, out classPath);
            }
            void IComponentParser.GetEffectProperties(Guid id, out string swfName, out string classPath)
            {
                string entryPath = string.Format(@"effects\{0:N}.xml", id);
                ParseEntryManifest(entryPath, out swfName, out classPath);
            }
            private void ParseEntryManifest(string entryPath, out string swfName, out string classPath)
            {
                // The package is reopened for every lookup, with read, write and delete sharing so
                // other processes can keep using the file.
                using (Stream s = File.Open(m_runtimePackagePath, FileMode.Open, FileAccess.Read, FileShare.Read | FileShare.Write | FileShare.Delete))
                {
                    ZipFile zipFile = new ZipFile(s);
                    classPath = string.Empty;
                    swfName = string.Empty;
                    try
                    {
                        // CleanName turns the backslash path into zip entry form, and the search
                        // ignores case. When no entry is found, both outputs stay empty strings.
                        int entryIndex = zipFile.FindEntry(ZipEntry.CleanName(entryPath), true);
                        if (entryIndex >= 0)
                        {
                            using (Stream zs = zipFile.GetInputStream(entryIndex))
                            {
                                using (TextReader sr = new StreamReader(zs))
                                {
                                    XDocument doc = XDocument.Load(sr);
                                    classPath = doc.Root.Element("classPath").Value;
                                    swfName = doc.Root.Element("swfName").Value;
                                }
                            }
                        }
                    }
                    finally
                    {
                        zipFile.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Writes a zip whose entries come in a fixed order: model\model.fpt holds the serialized
        /// template, model\largethumb.png and model\thumb.jpg hold the thumbnails, each default
        /// resource goes under resources\ by name, and xml\1.xml holds the runtime page XML. Every
        /// entry is closed in a finally block, so the next PutNextEntry starts on a closed entry
        /// even after a write fails.
        /// </summary>
        public static void ExportTemplateForWeb(string templatePath, string destinationPath, string runtimePackagePath)
        {
            // deserialize the template object
            ComponentModel exportModel = ModelSerialization.Deserialize(templatePath);
            IComponentParser parser = new RuntimePackageComponentParser(runtimePackagePath);
            // create a zip output stream
            string exportFilePath = destinationPath;
            // FileMode.Create overwrites any existing file at the destination.
            using (FileStream zipFile = File.Open(exportFilePath, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                ZipOutputStream outputStream = new ZipOutputStream(zipFile);
                // write the files we need to the zip
                ZipEntry entry = new ZipEntry(@"model\model.fpt");
                outputStream.PutNextEntry(entry);
                try
                {
                    // write serialized template
                    ModelSerialization.Serialize(exportModel, outputStream);
                }
                finally
                {
                    outputStream.CloseEntry();
                }
                entry = new ZipEntry(@"model\largethumb.png");
                outputStream.PutNextEntry(entry);
                try
                {
                    // write the merged large transparent image
                    Image largeThumbnail = ImageUtils.MergeTransparency(exportModel.LargeIcon.Resource, exportModel.LargeIconTransparency.Resource);
                    MemoryStream thumbnailStream = new MemoryStream();
                    largeThumbnail.Save(thumbnailStream, ImageFormat.Png);
                    // move the position back to 0 so we copy all the data
                    thumbnailStream.Position = 0;
                    // copy the resource data to the zip stream
                    thumbnailStream.CopyTo(outputStream);
                }
                finally
                {
                    outputStream.CloseEntry();
                }
                entry = new ZipEntry(@"model\thumb.jpg");
                outputStream.PutNextEntry(entry);
                try
                {
                    // write the small image
                    Image smallImage = Image.FromStream(new MemoryStream(exportModel.SmallIcon.Resource));
                    MemoryStream smallImageStream = new MemoryStream();
                    smallImage.Save(smallImageStream, ImageFormat.Jpeg);
                    // move the position back to 0 so we copy all the data
                    smallImageStream.Position = 0;
                    // copy the resource data to the zip stream
                    smallImageStream.CopyTo(outputStream);
                }
                finally
                {
                    outputStream.CloseEntry();
                }
                try
                {
                    // write resource files to the zip archive
                    foreach (FBResource resource in exportModel.DefaultResources)
                    {
                        entry = new ZipEntry(@"resources\" + resource.Name);
                        outputStream.PutNextEntry(entry);
                        try
                        {
                            outputStream.Write(resource.Resource, 0, resource.Resource.Length);
                        }
                        finally
                        {
                            outputStream.CloseEntry();
                        }
                    }
                    double templateAspectRatio;
                    // write the template xml to the zip archive
                    XDocument exportXML = XDocument.Parse(PageXMLParser.ConvertToRuntimeXML(parser, exportModel.PageXML, out templateAspectRatio));
                    // make sure the declaration names an encoding
                    if (string.IsNullOrEmpty(exportXML.Declaration.Encoding))
                    {
                        // use utf 8 as it is .net's default encoding
                        exportXML.Declaration.Encoding = Encoding.UTF8.BodyName;
                    }
                    entry = new ZipEntry(@"xml\1.xml");
                    outputStream.PutNextEntry(entry);
                    // The encoding is taken from the declaration so the written bytes match what
                    // the declaration states; when the declaration named none, it was set above to
                    // UTF-8's body name.
                    Encoding xmlEncoding = Encoding.GetEncoding(exportXML.Declaration.Encoding);
                    XmlTextWriter textWriter = new XmlTextWriter(outputStream, xmlEncoding);
                    try
                    {
                        // save the xml;
                        exportXML.Save(textWriter);
                        // The writer is flushed, and the zip stream after it, so buffered XML text
                        // reaches this entry before CloseEntry.
                        textWriter.Flush();
                    }
                    finally
                    {
                        // need to flush before closing
                        outputStream.Flush();
                        outputStream.CloseEntry();
                    }
                }
                finally
                {
                    // Closing the zip output stream finishes the archive after the last entry.
                    outputStream.Flush();
                    outputStream.Close();
                }
            }
        }
        #endregion
    }

}
