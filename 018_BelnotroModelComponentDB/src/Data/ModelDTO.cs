/*
 * Maps one row of the SQL Server Compact [Model] table, with its linked resources and components,
 * to an editable object and writes changes back in a single transaction. An instance is built
 * either from an id or from an imported ComponentModel. From an id, the row is read through
 * GetRecord, its PageXML is upgraded to the current major version, and the object is saved again
 * if it is dirty afterwards. From a ComponentModel, the imported values and resources are laid
 * over any stored row with the same ID. The resource, component and effect lists load lazily from
 * the database, and mutators edit those in-memory lists while raising IsDirty, DirtyResources or
 * m_syncComponents. InnerSave then inserts or updates the row and, only for the raised flags,
 * brings the link tables in line with the in-memory lists.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

using FenriVel.Domain.Framework.Model.Domain.Model;
using Belnotro.Domain.Management;
using Belnotro.Domain.Validation;
using Belnotro.Utils.Grafx;
using System.Collections.ObjectModel;

namespace Belnotro.ModelComponentDB.Data
{
    /// <summary>
    /// Sortable by name through CompareTo. The row and its links are written through the InnerSave
    /// override, which Save and the record constructor call.
    /// </summary>
    public sealed class ModelDTO : BaseModelDTO, IComparable<ModelDTO>
    {
        #region [ Data Fields ]

        /// <summary>
        /// Column list spliced into the SELECT in GetRecord. The record constructor reads PageXML
        /// by name and hands the same record to the base constructor, so every column either of
        /// them reads must appear here. Insert and Update list the columns separately.
        /// </summary>
        private const string sm_columns =
@"
	[ModelId]
	,[Creator]
	,[Name]
	,[Description]
	,[PageXML]
	,[ModelCategoryId]
	,[LicenseId]
	,[Rating]
	,[IsFavorite]
	,[PropertyFlag]
	,[ModelVersion]
	,[Keywords]
	,[CreateDate]
	,[ModifyDate]";

        #endregion

        #region [ Members ]

        /// <summary>
        /// Raw page XML. The record constructor assigns it directly and bypasses the PageXML
        /// setter, so loading neither raises IsDirty nor overwrites ModelVersion. Later assignments
        /// go through the setter.
        /// </summary>
        private String m_pageXML;

        // DefaultResources
        // - Small Icon (Resource Type 1) will be stored in SmallIcon; optional on model
        // - Large Icon (Resource Type 2) and Large Icon Transparency (Resource Type 3) will be stored depending on optional model
        // - Spot Web File (Resource Type 4) WILL NOT BE ADDED TO DEFAULT MODEL; NOT ALLOWED
        // - Spot Resource (Resource Type 5) MUST BE ADDED BEFORE SAVING
        // - Spot Resource Record (Resource Type 6) WILL NOT BE ADDED TO DEFAULT MODEL; NOT ALLOWED
        // - Custom Resource (Resource Type 7) - ADD BEFORE SAVING
        private ResourceDTO m_largeIcon;
        /// <summary>
        /// Cached transparency half of the large icon. The getters treat it and m_largeIcon as a
        /// pair: if either is null, both are reloaded from the resource list together.
        /// </summary>
        private ResourceDTO m_largeIconTranparency;
        /// <summary>
        /// In-memory resource list for this model, icons included. Most readers treat null or empty
        /// as not loaded and fetch it from the database. SyncResources makes the stored links match
        /// this list.
        /// </summary>
        private List<ResourceDTO> m_resources;

        /// <summary>
        /// In-memory component list, loaded lazily like m_resources. SyncComponents makes the
        /// stored links match it while m_syncComponents is set.
        /// </summary>
        private List<ComponentDTO> m_components;

        /// <summary>
        /// Effects are only read in this class; nothing here edits or saves them.
        /// </summary>
        private List<EffectDTO> m_effects;

        /// <summary>
        /// Raised by component edits and by the import constructor. InnerSave runs SyncComponents
        /// only while this is true, then clears it.
        /// </summary>
        private Boolean m_syncComponents;

        #endregion

        #region [ Construction ]

        /// <summary>
        /// Blank instance. InnerSave writes nothing while Id is Guid.Empty.
        /// </summary>
        public ModelDTO()
            : base()
        {
        }

        /// <summary>
        /// Loads the row for id through GetRecord and hands the reader to the record constructor,
        /// which disposes it. When no row exists, GetRecord returns null and that null is what the
        /// record constructor receives.
        /// </summary>
        public ModelDTO(Guid id)
            : this(ModelDTO.GetRecord(id), true)
        {
        }

        /// <summary>
        /// Chaining to the id constructor first loads any stored row with the same ID. An import
        /// onto an existing model therefore keeps that row's identity, and its stored resources can
        /// be reused, while its fields are overwritten below.
        /// </summary>
        public ModelDTO(ComponentModel componentModel, Guid? categoryId)
            : this(componentModel.ID)
        {
            Id = componentModel.ID;
            CreatorInner = componentModel.Creator;
            NameInner = componentModel.Name;
            DescriptionInner = componentModel.Description;
            PropertyFlag = componentModel.PropertyFlag;
            ModelVersion = componentModel.ModelVersion;
            foreach (var keyword in componentModel.Keywords)
                AddKeyword(keyword);
            // The imported CreateDate is taken only for a row not yet in the database; an existing
            // row keeps its original date.
            if (IsNewRecord)
                CreateDate = componentModel.CreateDate;

            ModelCategoryDTO modelCategory = null;
            // The caller's category is used unless it is null, Guid.Empty or the special category;
            // otherwise the import's own CategoryId is tried. Example: categoryId null with
            // componentModel.CategoryId naming a stored category selects that stored category.
            if (categoryId.HasValue && categoryId.Value != Guid.Empty && categoryId.Value != DomainConstants.SpecialCategoryId)
                modelCategory = new ModelCategoryDTO(categoryId.Value);
            else
                modelCategory = new ModelCategoryDTO(componentModel.CategoryId);

            // A category that the database did not return (still a new record) falls back to
            // DomainConstants.GeneralModelCategoryId.
            if (modelCategory != null && !modelCategory.IsNewRecord)
                CategoryId = modelCategory.Id;
            else
                CategoryId = DomainConstants.GeneralModelCategoryId;

            // Goes through the setter, which rejects null or blank XML and takes ModelVersion from
            // the XML, replacing the value copied above.
            PageXML = componentModel.PageXML;

            var license = componentModel.License;

            // Replaces any list already held. The capacity is the import's default resources plus
            // three slots: small icon, large icon and large icon transparency. Stored resources
            // are still matched by name inside GetDefaultResource, so their DTOs are reused.
            m_resources = new List<ResourceDTO>(componentModel.DefaultResources.Count + 3);
            ImportResources(componentModel.DefaultResources);
            ImportComponents(componentModel.Components);
            // The FBResource icon setters use m_resources without loading it, so they must run
            // after the list is created above. They replace any icon entry of the same type in the
            // list.
            if (componentModel.SmallIcon != null)
                this.SetSmallIcon(componentModel.SmallIcon);
            if (componentModel.LargeIcon != null)
                this.SetLargeIcon(componentModel.LargeIcon, componentModel.LargeIconTransparency);

            // All three flags are raised so the next save rewrites the row and reconciles both
            // resource and component links, even when the imported data matches what is stored.
            IsDirty = true;
            DirtyResources = true;
            m_syncComponents = true;
        }

        /// <summary>
        /// Shared loading path. The base constructor receives false and this constructor handles
        /// disposal itself, after reading PageXML.
        /// </summary>
        private ModelDTO(IDataRecord record, bool disposeRecord)
            : base(record, false)
        {
            if (record != null)
            {
                try
                {
                    // Read before the finally block disposes the record. GetString throws if the
                    // column holds DBNull.
                    m_pageXML = record.GetString(record.GetOrdinal("PageXML"));
                }
                finally
                {
                    // Disposing the reader from GetRecord also closes its connection, because it
                    // was opened with CommandBehavior.CloseConnection.
                    if (disposeRecord && record is IDisposable)
                        (record as IDisposable).Dispose();
                }
            }

            if (!String.IsNullOrEmpty(PageXML))
            {
                // Stored XML from an older major version is upgraded and its version read again.
                // Example: XML at major 1 with the current base at major 2 goes through Upgrade.
                // The setter then raises IsDirty if the text changed and sets ModelVersion from
                // the upgraded XML.
                var version = PageXMLParser.GetVersion(PageXML);
                if (version.Major < DomainConstants.CurrentModelBaseVersion.Major)
                {
                    PageXML = PageXMLParser.Upgrade(PageXML);
                    version = PageXMLParser.GetVersion(PageXML);
                }

                // A stored ModelVersion whose major is below the current one is raised to the full
                // current base version.
                if (ModelVersion.Major < DomainConstants.CurrentModelBaseVersion.Major)
                    ModelVersion = DomainConstants.CurrentModelBaseVersion;

                // After these steps the XML major and the ModelVersion major must agree. XML from
                // a newer major than the stored ModelVersion, for instance, aborts loading with
                // ModelValidationException.
                if (version.Major != ModelVersion.Major)
                    throw new ModelValidationException("PageXML Major Version not equal to ModelVersion.Major");
            }

            // Writes an upgraded model back at once so the stored row matches what was loaded.
            if (IsDirty)
                this.InnerSave();
        }

        /// <summary>
        /// Returns an open reader positioned on the row, or null. The caller owns the reader and
        /// must dispose it to release the connection. The loop body runs at most once and acts as
        /// an if. When there is no row, the reader is disposed, which also closes the connection.
        /// </summary>
        private static IDataRecord GetRecord(Guid id)
        {
            SqlCeConnection connection = CeService.GetConnection();
            if (connection != null)
                CeService.OpenConnection(connection);
            else
                throw new InvalidConnectionException();

            using (SqlCeCommand command = connection.CreateCommand())
            {
                command.CommandType = CommandType.Text;
                command.CommandText = String.Format(
@"SELECT {0} FROM [Model] WHERE ([ModelId] = @id)", ModelDTO.sm_columns);
                command.Parameters.Add(CeService.CreateParameter("id", "@id", id, false));
                var reader = command.ExecuteReader(CommandBehavior.SingleRow | CommandBehavior.CloseConnection);
                while (reader.Read())
                    return reader;
                reader.Dispose();
            }

            return null;
        }

        #endregion

        #region [ Properties ]

        public String Creator
        {
            get
            {
                return this.CreatorInner;
            }
            set
            {
                this.CreatorInner = value;
            }
        }

        public String Name
        {
            get
            {
                return this.NameInner;
            }
            set
            {
                this.NameInner = value;
            }
        }

        public String Description
        {
            get
            {
                return this.DescriptionInner;
            }
            set
            {
                this.DescriptionInner = value;
            }
        }

        /// <summary>
        /// The setter rejects null and whitespace-only text. IsDirty is raised only when the text
        /// changes, but ModelVersion is read again from the XML on every assignment.
        /// </summary>
        public String PageXML
        {
            get
            {
                return m_pageXML;
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value", "PageXml cannot be null.");
                if (value.Trim().Length == 0)
                    throw new ArgumentException("PageXml cannot be an empty string.", "value");

                if (m_pageXML != value)
                {
                    m_pageXML = value;
                    IsDirty = true;
                }

                ModelVersion = PageXMLParser.GetVersion(m_pageXML);
            }
        }

        #region [ Resource Types ]

        /// <summary>
        /// Loads SmallIconDTO lazily and decodes its bytes into a new Bitmap on every read, so each
        /// caller gets a separate image. The MemoryStream is left open, as GDI+ needs for a bitmap
        /// created from a stream. An entry without bytes or of the wrong type is dropped, so the
        /// next read looks it up again.
        /// </summary>
        public override Image SmallIcon
        {
            get
            {
                if (this.SmallIconDTO == null)
                    this.SmallIconDTO = this.GetIcon(ResourceType.SmallIcon);

                if (this.SmallIconDTO != null &&
                    this.SmallIconDTO.ResourceItem != null &&
                    this.SmallIconDTO.ResourceType == ResourceType.SmallIcon)
                {
                    var bitmap = new Bitmap(new MemoryStream(this.SmallIconDTO.ResourceItem));
                    return bitmap;
                }

                this.SmallIconDTO = null;
                return null;
            }
            // Setting null stores a blank 75 by 56 bitmap rather than removing the icon; see
            // SetSmallIcon.
            set
            {
                this.SetSmallIcon(value);
            }
        }

        /// <summary>
        /// Returns the cached color half of the large icon. Both halves are reloaded whenever
        /// either cache is empty, so the pair is always read together.
        /// </summary>
        public ResourceDTO LargeIconDTO
        {
            get
            {
                if (m_largeIcon == null || m_largeIconTranparency == null)
                {
                    m_largeIcon = this.GetIcon(ResourceType.LargeIcon);
                    m_largeIconTranparency = this.GetIcon(ResourceType.LargeIconTransparency);
                }

                return m_largeIcon;
            }
            // Null clears the cached half. A value is accepted only if it has bytes and the
            // LargeIcon type; anything else is ignored without error. Only IsDirty is raised, and
            // m_resources is not changed.
            set
            {
                if (value == null)
                {
                    m_largeIcon = null;
                    IsDirty = true;
                }
                else if ((value.ResourceItem != null) && (value.ResourceType == ResourceType.LargeIcon))
                {
                    m_largeIcon = value;
                    IsDirty = true;
                }
            }
        }

        public ResourceDTO LargeIconTransparencyDTO
        {
            get
            {
                if (m_largeIcon == null || m_largeIconTranparency == null)
                {
                    m_largeIcon = this.GetIcon(ResourceType.LargeIcon);
                    m_largeIconTranparency = this.GetIcon(ResourceType.LargeIconTransparency);
                }

                return m_largeIconTranparency;
            }
            // Same rules as the LargeIconDTO setter, for the LargeIconTransparency type.
            set
            {
                if (value == null)
                {
                    m_largeIconTranparency = null;
                    IsDirty = true;
                }
                else if ((value.ResourceItem != null) && (value.ResourceType == ResourceType.LargeIconTransparency))
                {
                    m_largeIconTranparency = value;
                    IsDirty = true;
                }
            }
        }

        /// <summary>
        /// Rebuilds the displayed large icon by merging the color bytes with the transparency bytes
        /// through ImageUtils.MergeTransparency, the reverse of the split in SetLargeIcon. If
        /// either half is missing, has no bytes or has the wrong type, both caches are cleared and
        /// null is returned, so the next read reloads them.
        /// </summary>
        public Image LargeIcon
        {
            get
            {
                // Do what you need to do if not set
                if (m_largeIcon == null || m_largeIconTranparency == null)
                {
                    m_largeIcon = this.GetIcon(ResourceType.LargeIcon);
                    m_largeIconTranparency = this.GetIcon(ResourceType.LargeIconTransparency);
                }

                // Grab the instance
                if (m_largeIcon != null && m_largeIcon.ResourceItem != null && m_largeIcon.ResourceType == ResourceType.LargeIcon &&
                    m_largeIconTranparency != null && m_largeIconTranparency.ResourceItem != null && m_largeIconTranparency.ResourceType == ResourceType.LargeIconTransparency)
                {
                    var bitmap = ImageUtils.MergeTransparency(
                        m_largeIcon.ResourceItem, m_largeIconTranparency.ResourceItem);

                    return bitmap;
                }

                m_largeIcon = null;
                m_largeIconTranparency = null;
                return null;
            }
        }

        #endregion

        /// <summary>
        /// Returns a new read-only list holding only DefaultResource entries, so icons are filtered
        /// out and the result is detached from m_resources. An empty in-memory list counts as not
        /// loaded and is read again from the database.
        /// </summary>
        public ReadOnlyCollection<ResourceDTO> DefaultResources
        {
            get
            {
                if (m_resources == null || m_resources.Count == 0)
                    m_resources = this.GetModelResources();

                var resources = new List<ResourceDTO>(m_resources.Count);
                foreach (var resource in m_resources)
                {
                    if (resource.ResourceType == ResourceType.DefaultResource)
                        resources.Add(resource);
                }

                return resources.AsReadOnly();
            }
        }

        /// <summary>
        /// The read-only wrapper sits over the live list, so later AddComponent or RemoveComponent
        /// calls show through it. An empty list is read again on each access.
        /// </summary>
        public ReadOnlyCollection<ComponentDTO> Components
        {
            get
            {
                if (m_components == null || m_components.Count == 0)
                    m_components = this.GetModelComponents();

                return m_components.AsReadOnly();
            }
        }

        /// <summary>
        /// Same lazy loading as Components.
        /// </summary>
        public ReadOnlyCollection<EffectDTO> Effects
        {
            get
            {
                if (m_effects == null || m_effects.Count == 0)
                    m_effects = this.GetModelEffects();

                return m_effects.AsReadOnly();
            }
        }

        #endregion

        #region [ Methods ]

        /// <summary>
        /// Orders by name with string.CompareTo, which is culture-sensitive. A null other counts as
        /// smaller, so nulls sort first. This instance's name must not be null.
        /// </summary>
        public int CompareTo(ModelDTO other)
        {
            if (other != null)
                return this.NameInner.CompareTo(other.NameInner);

            return 1;
        }

        /// <summary>
        /// Public entry point to InnerSave; nothing is written while Id is Guid.Empty.
        /// </summary>
        public void Save()
        {
            this.InnerSave();
        }

        /// <summary>
        /// Removes the model row and its resource and component links in one transaction. Component
        /// rows are kept. An empty Id makes this a no-op.
        /// </summary>
        public void Delete()
        {
            if (Id == Guid.Empty)
                return;

            SqlCeConnection connection = CeService.GetConnection();
            SqlCeTransaction transaction = null;

            try
            {
                if (connection != null)
                    CeService.OpenConnection(connection);
                else
                    throw new InvalidConnectionException();

                transaction = connection.BeginTransaction();

                using (SqlCeCommand command = connection.CreateCommand())
                {
                    command.Transaction = transaction;
                    command.CommandType = CommandType.Text;

                    // Captured before the links are deleted, so the cleanup after the commit still
                    // knows which resources belonged to this model.
                    var resources = this.GetModelResources();

                    LinkerDTO.DeleteModelResourceByModel(command, Id);
                    LinkerDTO.DeleteModelComponentByModel(command, Id);

                    command.Parameters.Clear();
                    command.CommandText = "DELETE FROM Model WHERE (ModelId = @modelId)";
                    command.Parameters.Add(CeService.CreateParameter("ModelId", "@modelId", Id, false));
                    command.ExecuteNonQuery();

                    // The commit comes before the resource cleanup, so the model stays deleted
                    // even if removing a resource afterwards fails.
                    transaction.Commit();

                    // Once removed, make sure no other models are using this resource - if they aren't, then delete it
                    foreach (var resource in resources)
                    {
                        // A resource is deleted only if no other record uses it. Delete is called
                        // without the command, so these deletes are not part of the committed
                        // transaction.
                        if (!resource.IsBeingUsed(Id, DTOType.Model))
                            resource.Delete();
                    }
                }
            }
            finally
            {
                // An uncommitted transaction is disposed here, which rolls it back; the connection
                // is closed on success and on failure.
                if (transaction != null)
                    transaction.Dispose();

                CeService.CloseConnection(connection);
            }
        }

        /// <summary>
        /// Encodes the image as PNG into a SmallIcon resource and puts it into m_resources in place
        /// of any earlier small icon. Null becomes a blank 75 by 56 bitmap, so an icon entry is
        /// always written. The icon stored for this Id is reused when present, keeping its row;
        /// otherwise a new resource named SmallIcon.png is made.
        /// </summary>
        public void SetSmallIcon(Image image)
        {
            if (image == null)
                image = new Bitmap(75, 56);

            var resource = ModelDTO.GetIcon(ResourceType.SmallIcon, Id);
            if (resource == null)
            {
                resource = new ResourceDTO(ResourceType.SmallIcon);
                resource.Path = "SmallIcon.png";
            }

            // Pipe image into memory stream
            var stream = new MemoryStream();
            try
            {
                image.Save(stream, ImageFormat.Png);
                resource.ResourceItem = stream.ToArray();
            }
            finally
            {
                stream.Dispose();
            }

            // Add it to the resource list
            if (m_resources == null)
                m_resources = this.GetModelResources();
            SmallIconDTO = resource;
            // Removes the entry GetResource finds for the SmallIcon type before appending, so the
            // new icon replaces the old one instead of joining it. The list is loaded above only
            // when null, unlike the loaders that also reload an empty list.
            m_resources.Remove(ResourceDTO.GetResource(ResourceType.SmallIcon, m_resources));
            m_resources.Add(resource);
            DirtyResources = true;

            IsDirty = true;
        }

        /// <summary>
        /// Splits the image into a color part and a transparency part with
        /// ImageUtils.SplitTransparency and stores them as two resources, replacing any earlier
        /// pair in m_resources. Null becomes a blank 160 by 120 bitmap. Stored resources for this
        /// Id are reused, and missing ones get the default names LargeIcon.png and
        /// LargeIconTransparency.png.
        /// </summary>
        public void SetLargeIcon(Image image)
        {
            if (image == null)
                image = new Bitmap(160, 120);

            var resource = ModelDTO.GetIcon(ResourceType.LargeIcon, Id);
            var resourceTransparency = ModelDTO.GetIcon(ResourceType.LargeIconTransparency, Id);
            if (resource == null)
            {
                resource = new ResourceDTO(ResourceType.LargeIcon);
                resource.Path = "LargeIcon.png";
            }
            if (resourceTransparency == null)
            {
                resourceTransparency = new ResourceDTO(ResourceType.LargeIconTransparency);
                resourceTransparency.Path = "LargeIconTransparency.png";
            }

            byte[] resourceInfo;
            byte[] transparencyInfo;
            // new Bitmap(image) gives SplitTransparency a Bitmap copy, whatever Image subclass was
            // passed in.
            ImageUtils.SplitTransparency(new Bitmap(image), out resourceInfo, out transparencyInfo);

            resource.ResourceItem = resourceInfo;
            resourceTransparency.ResourceItem = transparencyInfo;

            // Add to the resource list
            if (m_resources == null)
                m_resources = this.GetModelResources();
            // Both caches are set together, so LargeIcon can merge them without a reload.
            m_largeIcon = resource;
            m_largeIconTranparency = resourceTransparency;
            m_resources.Remove(ResourceDTO.GetResource(ResourceType.LargeIcon, m_resources));
            m_resources.Add(resource);
            m_resources.Remove(ResourceDTO.GetResource(ResourceType.LargeIconTransparency, m_resources));
            m_resources.Add(resourceTransparency);
            DirtyResources = true;

            IsDirty = true;
        }

        /// <summary>
        /// Only DefaultResource entries may be added here, because icons go through their setters,
        /// which replace rather than append. The stored list is loaded first so existing resources
        /// are not unlinked by the next SyncResources. Duplicates are not checked.
        /// </summary>
        public void AddResource(ResourceDTO resource)
        {
            if (resource == null)
                throw new ArgumentNullException("resource");
            if (resource.ResourceType != ResourceType.DefaultResource)
                throw new OperationNotAllowedException("Unable to add a non default resource");

            if (m_resources == null || m_resources.Count == 0)
                m_resources = this.GetModelResources();

            m_resources.Add(resource);
            DirtyResources = true;

            IsDirty = true;
        }

        /// <summary>
        /// Removal uses List.Remove, so it depends on ResourceDTO equality. A resource not in the
        /// list changes nothing but still marks the model dirty. On the next save, a removed
        /// resource is unlinked and deleted if nothing else uses it.
        /// </summary>
        public void RemoveResource(ResourceDTO resource)
        {
            if (resource == null)
                throw new ArgumentNullException("resource");
            if (resource.ResourceType != ResourceType.DefaultResource)
                throw new OperationNotAllowedException("Unable to remove a non default resource");

            if (m_resources == null || m_resources.Count == 0)
                m_resources = this.GetModelResources();

            m_resources.Remove(resource);
            DirtyResources = true;

            IsDirty = true;
        }

        /// <summary>
        /// Appends without a duplicate check; the next save stores the component and links it.
        /// </summary>
        public void AddComponent(ComponentDTO component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (m_components == null || m_components.Count == 0)
                m_components = this.GetModelComponents();

            m_components.Add(component);
            m_syncComponents = true;
            IsDirty = true;
        }

        /// <summary>
        /// A removed component is only unlinked on save; its row remains.
        /// </summary>
        public void RemoveComponent(ComponentDTO component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (m_components == null || m_components.Count == 0)
                m_components = ComponentDTO.GetListByModelId(Id);

            m_components.Remove(component);
            m_syncComponents = true;
            IsDirty = true;
        }

        /// <summary>
        /// Returns null for Guid.Empty and for an instance still marked IsNewRecord after loading.
        /// Loading may itself save when the stored XML needed an upgrade.
        /// </summary>
        public static ModelDTO Get(Guid id)
        {
            if (id == Guid.Empty)
                return null;

            ModelDTO item = new ModelDTO(id);
            return item.IsNewRecord ? null : item;
        }

        #region [ Indirect Method ] - Legacy/Traditional doesn't have the capability of reading files and such...

        /// <summary>
        /// Import path for the small icon, called by the import constructor. It refreshes the
        /// stored small icon's link flag, path and bytes from the imported resource, or builds a
        /// new resource from it. m_resources is used without being loaded, so it must already be
        /// non-null.
        /// </summary>
        internal void SetSmallIcon(FBResource smallIcon)
        {
            var resource = ModelDTO.GetIcon(ResourceType.SmallIcon, Id);
            if (resource != null)
            {
                resource.LinkToOriginalIfAvailable = smallIcon.LinkToFullQualifiedPathIfAvailable;
                resource.Path = smallIcon.FullyQualifiedPath;
                resource.ResourceItem = smallIcon.Resource;
            }
            else
            {
                resource = new ResourceDTO(smallIcon, ResourceType.SmallIcon);
            }

            SmallIconDTO = resource;
            m_resources.Remove(ResourceDTO.GetResource(ResourceType.SmallIcon, m_resources));
            m_resources.Add(SmallIconDTO);
            DirtyResources = true;

            IsDirty = true;
        }

        /// <summary>
        /// Import path for the large icon pair. largeIcon must not be null; largeIconTransparency
        /// may be. Like SetSmallIcon(FBResource), it needs m_resources to exist.
        /// </summary>
        internal void SetLargeIcon(FBResource largeIcon, FBResource largeIconTransparency)
        {
            var resource = ModelDTO.GetIcon(ResourceType.LargeIcon, Id);
            var resourceTransparency = ModelDTO.GetIcon(ResourceType.LargeIconTransparency, Id);
            if (resource == null)
            {
                resource = new ResourceDTO(largeIcon, ResourceType.LargeIcon);
            }
            else
            {
                resource.LinkToOriginalIfAvailable = largeIcon.LinkToFullQualifiedPathIfAvailable;
                resource.Path = largeIcon.FullyQualifiedPath;
                resource.ResourceItem = largeIcon.Resource;
            }

            // Four cases for the transparency half. Nothing stored and nothing given: an empty new
            // resource. Nothing stored but one given: built from it. Both present: the stored one
            // is overwritten. Stored but nothing given: its bytes are cleared. An empty half takes
            // the color half's link flag and the default name.
            if (resourceTransparency == null)
            {
                if (largeIconTransparency != null)
                {
                    resourceTransparency = new ResourceDTO(largeIconTransparency, ResourceType.LargeIconTransparency);
                }
                else
                {
                    resourceTransparency = new ResourceDTO(ResourceType.LargeIconTransparency);
                    resourceTransparency.Path = "LargeIconTransparency.png";
                    resourceTransparency.LinkToOriginalIfAvailable = resource.LinkToOriginalIfAvailable;
                }
            }
            else if (largeIconTransparency != null)
            {
                resourceTransparency.LinkToOriginalIfAvailable = largeIconTransparency.LinkToFullQualifiedPathIfAvailable;
                resourceTransparency.Path = largeIconTransparency.FullyQualifiedPath;
                resourceTransparency.ResourceItem = largeIconTransparency.Resource;
            }
            else
            {
                resourceTransparency.LinkToOriginalIfAvailable = resource.LinkToOriginalIfAvailable;
                resourceTransparency.Path = "LargeIconTransparency.png";
                resourceTransparency.ResourceItem = null;
            }

            // Check for a non transparency indicator - if we have one, build a transparency re-route file
            if (resourceTransparency.ResourceItem == null)
            {
                // With no transparency bytes, the imported icon bytes are decoded and split,
                // replacing the color half as well. Example: a model imported with one large PNG
                // and no transparency file ends up with the same split pair that
                // SetLargeIcon(Image) would make.
                byte[] resourceInfo;
                byte[] transparencyInfo;

                var bitmap = new Bitmap(new MemoryStream(largeIcon.Resource));
                ImageUtils.SplitTransparency(bitmap, out resourceInfo, out transparencyInfo);

                resource.ResourceItem = resourceInfo;
                resourceTransparency.ResourceItem = transparencyInfo;
            }

            // Put into the caches and the list the same way as in SetLargeIcon(Image).
            m_largeIcon = resource;
            m_largeIconTranparency = resourceTransparency;
            m_resources.Remove(ResourceDTO.GetResource(ResourceType.LargeIcon, m_resources));
            m_resources.Add(m_largeIcon);
            m_resources.Remove(ResourceDTO.GetResource(ResourceType.LargeIconTransparency, m_resources));
            m_resources.Add(m_largeIconTranparency);
            DirtyResources = true;

            IsDirty = true;
        }

        /// <summary>
        /// Matches an imported resource to a stored one by Name, taking the first match. It
        /// refreshes that resource's path, link flag and bytes so its existing row is updated
        /// instead of duplicated; with no match, a new DefaultResource is built. The stored list is
        /// read from the database on each call, not taken from m_resources.
        /// </summary>
        private ResourceDTO GetDefaultResource(FBResource fbResource)
        {
            if (fbResource == null)
                throw new ArgumentNullException("fbResource");

            ResourceDTO resource = null;

            var resources = this.GetModelResources();
            foreach (ResourceDTO item in resources)
            {
                if (item.Name == fbResource.Name)
                {
                    resource = item;
                    break;
                }
            }

            if (resource == null)
            {
                resource = new ResourceDTO(fbResource, ResourceType.DefaultResource);
            }
            else
            {
                resource.Path = fbResource.FullyQualifiedPath;
                resource.LinkToOriginalIfAvailable = fbResource.LinkToFullQualifiedPathIfAvailable;
                resource.ResourceItem = fbResource.Resource;
            }

            return resource;
        }

        /// <summary>
        /// Looks for a component with the same ID in the full component list. A stored version
        /// lower than the imported one is replaced by a new DTO built from the import; an equal or
        /// higher stored version is reused as is. With no match, a new DTO is built from the
        /// import.
        /// </summary>
        private static ComponentDTO GetComponentDTO(Component component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            ComponentDTO result = null;
            var components = ComponentDTO.GetList();
            foreach (ComponentDTO item in components)
            {
                if (item.Id == component.ID)
                {
                    // Check to see if our version is older...
                    if (item.ComponentVersion < component.ComponentVersion)
                    {
                        result = new ComponentDTO(component);
                        break;
                    }
                    
                    result = item;
                    break;
                }
            }

            if (result == null)
                result = new ComponentDTO(component);

            return result;
        }

        #endregion

        #endregion

        #region [ Base Class Methods ]

        /// <summary>
        /// Writes everything pending in one transaction: the row is inserted or updated, then
        /// resource links are reconciled if DirtyResources is set and component links if
        /// m_syncComponents is set. An empty Id makes this a no-op. A new record is inserted even
        /// when IsDirty is false, and a clean existing record skips the row update but still syncs
        /// any raised lists.
        /// </summary>
        protected override void InnerSave()
        {
            if (Id == Guid.Empty)
                return;

            SqlCeConnection connection = CeService.GetConnection();
            SqlCeTransaction transaction = null;

            try
            {
                if (connection != null)
                    CeService.OpenConnection(connection);
                else
                    throw new InvalidConnectionException();

                transaction = connection.BeginTransaction();

                using (SqlCeCommand command = connection.CreateCommand())
                {
                    command.Transaction = transaction;
                    command.CommandType = CommandType.Text;

                    if (IsNewRecord)
                    {
                        var now = DateTime.Now;

                        // The import may already have set CreateDate; only an unset date is
                        // replaced. Both dates use local time.
                        if (CreateDate == DateTime.MinValue)
                            CreateDate = now;
                        ModifyDate = now;

                        this.Insert(command);
                        IsDirty = false;
                        // After the insert the object counts as stored, so the next save issues an
                        // Update.
                        this.SetIsNewRecord(false);
                    }
                    else if (IsDirty)
                    {
                        ModifyDate = DateTime.Now;

                        this.Update(command);
                        IsDirty = false;
                    }

                    if (DirtyResources == true)
                    {
                        this.SyncResources(command);
                        DirtyResources = false;
                    }

                    if (m_syncComponents == true)
                    {
                        this.SyncComponents(command);
                        m_syncComponents = false;
                    }
                }

                // The commit happens only after the row and both syncs succeed. An exception
                // before it leaves the transaction uncommitted for the finally block to dispose.
                transaction.Commit();
            }
            finally
            {
                if (transaction != null)
                    transaction.Dispose();

                CeService.CloseConnection(connection);
            }
        }

        #endregion

        #region [ Helper Functions ]

        /// <summary>
        /// Appends one ResourceDTO per imported resource, reusing stored ones found by name. The
        /// list is created here only when null; the import constructor creates it beforehand.
        /// </summary>
        private void ImportResources(List<FBResource> componentModelResources)
        {
            if (m_resources == null)
                m_resources = new List<ResourceDTO>(componentModelResources.Count);

            ResourceDTO resource;

            foreach (var componentModelResource in componentModelResources)
            {
                resource = this.GetDefaultResource(componentModelResource);
                if (resource != null)
                    m_resources.Add(resource);
            }
        }

        /// <summary>
        /// Appends one ComponentDTO per imported component, chosen by the version rule in
        /// GetComponentDTO. A non-null list is appended to rather than replaced.
        /// </summary>
        private void ImportComponents(List<Component> componentModelComponents)
        {
            if (m_components == null)
                m_components = new List<ComponentDTO>(componentModelComponents.Count);

            ComponentDTO component;

            foreach (var componentModelComponent in componentModelComponents)
            {
                component = GetComponentDTO(componentModelComponent);
                if (component != null)
                    m_components.Add(component);
            }
        }

        /// <summary>
        /// Writes every column, CreateDate included. ModelVersion is stored in its string form and
        /// the keywords as KeywordsAsString. Only Description, ModelCategoryId and LicenseId pass
        /// true as the last CreateParameter argument.
        /// </summary>
        private void Insert(SqlCeCommand command)
        {
// NOTE: this function must keep in line with ModelDTO_i.553.sql
            command.Parameters.Clear();
            command.CommandText =
@"
INSERT INTO [Model]
(
	[ModelId]
	,[Creator]
	,[Name]
	,[Description]
	,[PageXML]
	,[ModelCategoryId]
	,[LicenseId]
	,[Rating]
	,[IsFavorite]
	,[PropertyFlag]
	,[ModelVersion]
	,[Keywords]
	,[CreateDate]
	,[ModifyDate]
)
VALUES
(
	@id
	,@creator
	,@name
	,@description
	,@pageXML
	,@modelCategoryId
	,@licenseId
	,@rating
	,@isFavorite
	,@propertyFlag
	,@modelVersion
	,@keywords
	,@createDate
	,@modifyDate
)";

            command.Parameters.Add(CeService.CreateParameter("ModelId", "@id", this.Id, false));
            command.Parameters.Add(CeService.CreateParameter("Creator", "@creator", this.Creator, false));
            command.Parameters.Add(CeService.CreateParameter("Name", "@name", this.Name, false));
            command.Parameters.Add(CeService.CreateParameter("Description", "@description", this.Description, true));
            command.Parameters.Add(CeService.CreateParameter("PageXML", "@pageXML", m_pageXML, false));
            command.Parameters.Add(CeService.CreateParameter("ModelCategoryId", "@modelCategoryId", this.CategoryId, true));
            command.Parameters.Add(CeService.CreateParameter("LicenseId", "@licenseId", this.LicenseId, true));
            command.Parameters.Add(CeService.CreateParameter("Rating", "@rating", this.Rating, false));
            command.Parameters.Add(CeService.CreateParameter("IsFavorite", "@isFavorite", this.IsFavorite, false));
            command.Parameters.Add(CeService.CreateParameter("PropertyFlag", "@propertyFlag", this.PropertyFlag, false));
            command.Parameters.Add(CeService.CreateParameter("ModelVersion", "@modelVersion", this.ModelVersion.ToString(), false));
            command.Parameters.Add(CeService.CreateParameter("Keywords", "@keywords", this.KeywordsAsString, false));
            command.Parameters.Add(CeService.CreateParameter("CreateDate", "@createDate", this.CreateDate, false));
            command.Parameters.Add(CeService.CreateParameter("ModifyDate", "@modifyDate", this.ModifyDate, false));

            command.ExecuteNonQuery();
        }

        /// <summary>
        /// Sends the same values as Insert except CreateDate, which is never changed after the
        /// insert. The row is matched by ModelId.
        /// </summary>
        private void Update(SqlCeCommand command)
        {
// NOTE: this function must keep in line with ModelDTO_i.553.sql
            command.Parameters.Clear();
            command.CommandText =
@"
UPDATE [Model] SET
	[Creator] = @creator
	,[Name] = @name
	,[Description] = @description
	,[PageXML] = @pageXML
	,[ModelCategoryId] = @modelCategoryId
	,[LicenseId] = @licenseId
	,[Rating] = @rating
	,[IsFavorite] = @isFavorite
	,[PropertyFlag] = @propertyFlag
	,[ModelVersion] = @modelVersion
	,[Keywords] = @keywords
	,[ModifyDate] = @modifyDate
WHERE
	([ModelId] = @id)";

            command.Parameters.Add(CeService.CreateParameter("ModelId", "@id", this.Id, false));
            command.Parameters.Add(CeService.CreateParameter("Creator", "@creator", this.Creator, false));
            command.Parameters.Add(CeService.CreateParameter("Name", "@name", this.Name, false));
            command.Parameters.Add(CeService.CreateParameter("Description", "@description", this.Description, true));
            command.Parameters.Add(CeService.CreateParameter("PageXML", "@pageXML", m_pageXML, false));
            command.Parameters.Add(CeService.CreateParameter("ModelCategoryId", "@modelCategoryId", this.CategoryId, true));
            command.Parameters.Add(CeService.CreateParameter("LicenseId", "@licenseId", this.LicenseId, true));
            command.Parameters.Add(CeService.CreateParameter("Rating", "@rating", this.Rating, false));
            command.Parameters.Add(CeService.CreateParameter("IsFavorite", "@isFavorite", this.IsFavorite, false));
            command.Parameters.Add(CeService.CreateParameter("PropertyFlag", "@propertyFlag", this.PropertyFlag, false));
            command.Parameters.Add(CeService.CreateParameter("ModelVersion", "@modelVersion", this.ModelVersion.ToString(), false));
            command.Parameters.Add(CeService.CreateParameter("Keywords", "@keywords", this.KeywordsAsString, false));
            command.Parameters.Add(CeService.CreateParameter("ModifyDate", "@modifyDate", this.ModifyDate, false));

            command.ExecuteNonQuery();
        }

        #region [ GetList Methods ]

        /// <summary>
        /// Each call queries the database and returns a fresh list, so edits to it do not reach
        /// later loads. GetModelComponents and GetModelEffects work the same way.
        /// </summary>
        private List<ResourceDTO> GetModelResources()
        {
            return new List<ResourceDTO>(ResourceDTO.GetListByModelId(Id));
        }

        private List<ComponentDTO> GetModelComponents()
        {
            return new List<ComponentDTO>(ComponentDTO.GetListByModelId(Id));
        }

        private List<EffectDTO> GetModelEffects()
        {
            return new List<EffectDTO>(EffectDTO.GetListByModelId(Id));
        }

        #endregion

        #region [ Synchroninzation Methods ]

        /// <summary>
        /// Deletes the link for anything no longer in the list, and the resource row when no other
        /// record uses it, then saves and relinks every current entry.
        /// </summary>
        private void SyncResources(SqlCeCommand command)
        {
            // Null means the list was never loaded or set, so the stored links are left as they
            // are.
            if (m_resources == null)
                return;

            // Stored entries are compared with the in-memory list by Contains, so matching relies
            // on ResourceDTO equality.
            var modelResources = this.GetModelResources();

            foreach (var resource in modelResources)
            {
                if (!m_resources.Contains(resource))
                {
                    LinkerDTO.DeleteModelResource(command, Id, resource.Id);
                    if (!resource.IsBeingUsed(Id, DTOType.Model))
                        resource.Delete(command);
                }
            }

            // Every current entry is saved and linked again on each sync, whether it changed or
            // not.
            foreach (var resource in m_resources)
            {
                resource.Save(command);
                LinkerDTO.SaveModelResource(command, Id, resource.Id);
            }
        }

        /// <summary>
        /// A null component list returns early, so stored component links are left as they are.
        /// Removed components lose only their link. The component row itself is kept.
        /// </summary>
        private void SyncComponents(SqlCeCommand command)
        {
            if (m_components == null)
                return;

            var modelComponents = this.GetModelComponents();

            // Stored entries are compared by Contains, so matching relies on ComponentDTO
            // equality.
            foreach (var component in modelComponents)
            {
                if (!m_components.Contains(component))
                    LinkerDTO.DeleteModelComponent(command, Id, component.Id);
            }

            // Each current component is saved and relinked on each sync, which also stores a newer
            // definition chosen by GetComponentDTO.
            foreach (var component in m_components)
            {
                component.Save(command);
                LinkerDTO.SaveModelComponent(command, Id, component.Id);
            }
        }

        #endregion

        /// <summary>
        /// Finds an icon of the given type in m_resources, loading the list first when it is null
        /// or empty. The icon getters use this for their lazy lookups.
        /// </summary>
        private ResourceDTO GetIcon(ResourceType type)
        {
            if (m_resources == null || m_resources.Count == 0)
                m_resources = this.GetModelResources();

            return BaseModelDTO.GetIcon(type, m_resources);
        }

        #endregion
    }
}
