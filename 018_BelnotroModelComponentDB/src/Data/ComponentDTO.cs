/*
 * Stores component records in a SQL Server Compact database and converts them to and from the
 * domain Component type. A DTO is filled either from a database row, through GetRecord and the
 * private record constructor, or from a domain Component, whose SWF, icon, logo and default
 * resources are copied into the shared m_resources list. Property setters trim and validate input
 * and raise m_isDirty, while resource changes raise m_syncResources. Save then inserts or updates
 * the row and relinks resources inside one transaction. Resource lists are read lazily from the
 * ComponentResource link table on first use, and the static list methods build DTOs from query
 * results.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Data.SqlServerCe;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Imaging;
using FenriVel.Domain.Framework.Model.Domain.Model;
using Belnotro.Domain.Management;
using Belnotro.Domain.Validation;

namespace Belnotro.ModelComponentDB.Data
{
	/// <summary>
	/// Equality and hashing use only Id, while ordering uses Name. Two DTOs can therefore tie when
	/// sorted yet differ under Equals, and two DTOs that are equal under Equals can sort apart if
	/// their names differ.
	/// </summary>
	public sealed class ComponentDTO: IComparable<ComponentDTO>
	{
		/// <summary>
		/// Column list shared by every SELECT here, so the record constructor can find each field
		/// by name. It must stay in step with the names passed to GetOrdinal in that constructor.
		/// </summary>
		private const string Columns = @"
	[ComponentId]
	,[Author]
	,[Description]
	,[Name]
	,[Path]
	,[Label]
	,[ControlXML]
	,[ComponentCategoryId]
	,[LicenseId]
	,[PropertyFlag]
	,[SwfApiVersion]
	,[ComponentVersion]
	,[CreateDate]
	,[ModifyDate]";

        /// <summary>
        /// Default field values mark a value as unset. MinValue dates are replaced with the current
        /// time on first insert, and null versions fall back to a default inside their property
        /// getters.
        /// </summary>
        private Guid m_id;
		private string m_author = null;
		private string m_description = null;
		private string m_name = null;
		private string m_path = null;
		private string m_label = null;
		private string m_controlXML = null;
		private Guid m_categoryId = System.Guid.Empty;
		private Guid? m_licenseId = null;
		private int m_propertyFlag = 0;
		private Version m_swfApiVersion = null;
		private Version m_componentVersion = null;
		private DateTime m_createDate = DateTime.MinValue;
		private DateTime m_modifyDate = DateTime.MinValue;
        
		/// <summary>
		/// Cached picks from m_resources for the SWF, icon and logo. Each getter fills its field
		/// lazily and resets it to null when the cached entry has no data or the wrong type.
		/// </summary>
		private ResourceDTO m_componentSWF = null;
		private ResourceDTO m_icon = null;
		private ResourceDTO m_logo = null;
		/// <summary>
		/// Working list of every linked resource. Null means it has not been loaded yet, and
		/// GetResources fills it from the database on first need. SyncResources compares it with
		/// the stored links when saving.
		/// </summary>
		private List<ResourceDTO> m_resources = null;
        
        /// <summary>
        /// m_isNewRecord starts true and is cleared only when a database row is read; it makes Save
        /// choose INSERT over UPDATE. m_isDirty asks for an UPDATE of an existing row, and
        /// m_syncResources asks for the resource links to be rewritten.
        /// </summary>
        private bool m_isNewRecord = true;
		private bool m_isDirty = false;
		private bool m_syncResources = false;

		/// <summary>
		/// Gives a fresh DTO a new random Id and the current component version. The record
		/// constructor does not chain here, so rows read from the database take these values from
		/// their columns instead.
		/// </summary>
		private ComponentDTO()
		{
			this.Id = System.Guid.NewGuid();
			this.ComponentVersion = DomainConstants.CurrentComponentVersion;
		}

		/// <summary>
		/// Loads the row for id. When no row matches, GetRecord returns null and the record
		/// constructor returns early. IsNewRecord then stays true, Id stays Guid.Empty and every
		/// other field keeps its default, and Get relies on this to report a missing row.
		/// </summary>
		public ComponentDTO(Guid id) : this(GetRecord(id), true)
		{
		}
		
		public ComponentDTO(Component component): this(component, null)
		{
		}

		/// <summary>
		/// Chains to the Guid constructor first, so an existing row with the same ID is read, and
		/// IsNewRecord then tells whether the next Save inserts or updates. The values below
		/// overwrite the loaded fields through the validating setters.
		/// </summary>
		public ComponentDTO(Component component, Guid? categoryId): this(component.ID)
		{
			if(component == null)
			{
				throw new ArgumentNullException("component", "Component Cannot be null");
			}

			this.Id = component.ID;
			this.Author = component.Author;
			this.Name = component.Name;
			this.Description = component.Description;
			this.Path = component.ClassPath;
			this.Label = component.Label;
			this.ControlXML = component.ControlXML;
			this.PropertyFlag = component.PropertyFlag;
			// Both version setters accept only a value at least as high as the stored one.
			// Importing an older component therefore keeps the newer version already loaded from
			// the database.
			this.SwfApiVersion = component.SwfApiVersion;
			this.ComponentVersion = component.ComponentVersion;

			// A supplied category wins unless it is null, empty or the special category. Otherwise
			// the domain component's default category is mapped to a Guid. Either way the category
			// row must already exist, or the constructor throws.
			ComponentCategoryDTO categoryDTO = null;
			if(categoryId != null && !categoryId.Equals(System.Guid.Empty) && 
				!categoryId.Equals(DomainConstants.SpecialCategoryId))
			{
				categoryDTO = new ComponentCategoryDTO(categoryId.Value);
			}
			else
			{
				categoryDTO = new ComponentCategoryDTO(DefaultCategoryManager.GetDefaultComponentCategoryGuid(component.DefaultCategory));
			}

			// A category DTO whose row was not found reports IsNewRecord. That case is treated as
			// an invalid category rather than as a reason to create a new category.
			if(categoryDTO != null && !categoryDTO.IsNewRecord)
			{
				this.CategoryId = categoryDTO.Id;
			}
			else
			{
				throw new ComponentValidationException(string.Format("Component \"{0}\" has a invalid Category Id.[{1}]", 
					component.Name, DefaultCategoryManager.GetDefaultComponentCategoryGuid(component.DefaultCategory)));
			}

			// Only a component that is not yet stored takes the domain creation date. An existing
			// row keeps the date read from the database.
			if(this.IsNewRecord)
			{
				this.CreateDate = component.CreateDate;
			}

			License license = component.License;
			// Rebuilds m_resources from the domain component, reusing stored resources of the same
			// type or name so that their Ids survive.
			this.ImportResources(component);

			// Set unconditionally, so the next Save always writes the row and relinks the
			// resources, even when no value differed from the stored one.
			this.m_isDirty = true;
			this.m_syncResources = true;
		}
        
		/// <summary>
		/// Reads one row by column name. A null record means no row was found and leaves the DTO as
		/// a new, empty record. Only Description, ComponentCategoryId and LicenseId are checked for
		/// DBNull; the other columns are read directly. Fields are assigned without going through
		/// the setters, so nothing is marked dirty.
		/// </summary>
		private ComponentDTO(IDataRecord record, bool disposeRecord)
		{
			if(record == null)
			{
				return;
			}

			try
			{
				this.m_isNewRecord = false;
				this.m_id = record.GetGuid(record.GetOrdinal("ComponentId"));
				this.m_author = record.GetString(record.GetOrdinal("Author"));
                
				if(!record.IsDBNull(record.GetOrdinal("Description")))
				{
					this.m_description = record.GetString(record.GetOrdinal("Description"));
				}

				this.m_name = record.GetString(record.GetOrdinal("Name"));
				this.m_path = record.GetString(record.GetOrdinal("Path"));
				this.m_label = record.GetString(record.GetOrdinal("Label"));
				this.m_controlXML = record.GetString(record.GetOrdinal("ControlXml"));

				if(!record.IsDBNull(record.GetOrdinal("ComponentCategoryId")))
				{
					this.m_categoryId = record.GetGuid(record.GetOrdinal("ComponentCategoryId"));
				}

				if(!record.IsDBNull(record.GetOrdinal("LicenseId")))
				{
					this.m_licenseId = record.GetGuid(record.GetOrdinal("LicenseId"));
				}

				this.m_propertyFlag = record.GetInt32(record.GetOrdinal("PropertyFlag"));
				// Versions are stored as text and parsed back with Version's string constructor,
				// which matches the ToString values written by Insert and Update.
				this.m_swfApiVersion = new Version(record.GetString(record.GetOrdinal("SwfAPIVersion")));
				this.m_componentVersion = new Version(record.GetString(record.GetOrdinal("ComponentVersion")));
				this.m_createDate = record.GetDateTime(record.GetOrdinal("CreateDate"));
				this.m_modifyDate = record.GetDateTime(record.GetOrdinal("ModifyDate"));
			}
			finally
			{
				// Only the single-row load passes true. CreateList passes false because its reader
				// is still being advanced, and that reader is disposed by its caller's using
				// block.
				if(disposeRecord)
				{
					IDisposable disposable = record as IDisposable;
					if(disposable != null)
					{
						disposable.Dispose();
					}
				}
			}
		}

		/// <summary>
		/// Returns the open reader positioned on the matching row, or null when there is no such
		/// row. The reader is opened with CloseConnection, so disposing it in the record
		/// constructor also closes the connection. On the empty path the reader is disposed here.
		/// </summary>
		private static IDataRecord GetRecord(Guid id)
		{
            SqlCeConnection connection = CeService.GetConnection();
		    if (connection != null)
		    {
		        CeService.OpenConnection(connection);
		    }
		    else
		    {
                throw new InvalidConnectionException();
		    }

		    using(SqlCeCommand command = connection.CreateCommand())
			{
				command.CommandType = CommandType.Text;
				command.CommandText = string.Format("SELECT {0} FROM Component WHERE (ComponentId = @id)", Columns);
				command.Parameters.Add(CeService.CreateParameter("id", "@id", id, false));
				SqlCeDataReader reader = command.ExecuteReader(CommandBehavior.SingleRow | CommandBehavior.CloseConnection);
				// The loop body runs at most once: the first successful Read returns the reader
				// with that row current.
				while(reader.Read())
				{
					return reader;
				}
				reader.Dispose();
				return null;
			}
		}

		#region Properties
        
        public Guid Id
		{
			get
			{
				return this.m_id;
			}
			private set
			{
				this.m_id = value;
			}
		}
        
		/// <summary>
		/// The trimmed value is stored. A value that trims to the stored text does not mark the DTO
		/// dirty: for example, " abc " assigned when m_author is "abc" leaves m_isDirty unchanged.
		/// </summary>
		public string Author
		{
			get
			{
				return this.m_author;
			}
			set
			{
				if(value == null)
				{
					throw new ArgumentNullException("value", "Author cannot be null.");
				}

				string trimmed = value.Trim();
				if(trimmed.Length == 0)
				{
					throw new ArgumentException("Author cannot be an empty string.", "value");
				}

				if(this.m_author == null || !this.m_author.Equals(trimmed, StringComparison.CurrentCulture))
				{
					this.m_author = trimmed;
					this.m_isDirty = true;
				}
			}
		}

		/// <summary>
		/// Unlike the required text fields, null is accepted and stored. Assigning null while the
		/// stored value is already null still marks the DTO dirty, because the comparison only runs
		/// when the stored value is non-null.
		/// </summary>
		public string Description
		{
			get
			{
				return this.m_description;
			}
			set
			{
				string trimmed = null;
				if(value != null)
				{
					trimmed = value.Trim();
				}
				else
				{
					trimmed = value;
				}

				if(this.m_description == null || !this.m_description.Equals(trimmed, StringComparison.CurrentCulture))
				{
					this.m_description = trimmed;
					this.m_isDirty = true;
				}
			}
		}

		public string Name
		{
			get
			{
				return this.m_name;
			}
			set
			{
				if(value == null)
				{
					throw new ArgumentNullException("value", "Name cannot be null.");
				}

				string trimmed = value.Trim();
				if(trimmed.Length == 0)
				{
					throw new ArgumentException("Name cannot be an empty string.", "value");
				}

				// Name uses the default ordinal equality, so a change of letter case alone marks
				// the DTO dirty.
				if(this.m_name == null || !this.m_name.Equals(trimmed) )
				{
					this.m_name = trimmed;
					this.m_isDirty = true;
				}
			}
		}

		public string Path
		{
			get
			{
				return this.m_path;
			}
			set
			{
				if(value == null)
				{
					throw new ArgumentNullException("value", "Path cannot be null.");
				}

				string trimmed = value.Trim();
				if(trimmed.Length == 0)
				{
					throw new ArgumentException("Path cannot be an empty string.", "value");
				}

				// Path compares ignoring case. Changing only the letter case therefore neither
				// stores the new text nor marks the DTO dirty.
				if(this.m_path == null || !this.m_path.Equals(trimmed, StringComparison.CurrentCultureIgnoreCase) )
				{
					this.m_path = trimmed;
					this.m_isDirty = true;
				}
			}
		}
        
		public string ControlXML
		{
			get
			{
				return this.m_controlXML;
			}
			set
			{
				if(value == null)
				{
					throw new ArgumentNullException("value", "ControlXml cannot be null.");
				}

				string trimmed = value.Trim();
				if(trimmed.Length == 0)
				{
					throw new ArgumentException("ControlXML cannot be an empty string.", "value" );
				}

				if(this.m_controlXML == null || !this.m_controlXML.Equals(trimmed, StringComparison.CurrentCulture) )
				{
					this.m_controlXML = trimmed;
					this.m_isDirty = true;
				}
			}
		}

		public string Label
		{
			get
			{
				return this.m_label;
			}
			set
			{
				if(value == null)
				{
					throw new ArgumentNullException("value", "Label cannot be null.");
				}

				if(value.Trim().Length == 0)
				{
					throw new ArgumentException("Label cannot be an empty string.", "value" );
				}
				if(this.m_label != value)
				{
					this.m_label = value.Trim();
					this.m_isDirty = true;
				}
			}
		}
        
		/// <summary>
		/// Rejects the empty Guid and the special category, the same two values the domain
		/// constructor treats as having no category. Whether the category row exists is not checked
		/// here.
		/// </summary>
		public Guid CategoryId
		{
			get
			{
				return this.m_categoryId;
			}
			set
			{
				if(value == Guid.Empty)
				{
					throw new ArgumentException("CategoryId cannot be Empty Guid");
				}

				if(value == DomainConstants.SpecialCategoryId)
				{
					throw new ArgumentException("Cannot set CategoryId to the SpecialCategoryId");
				}

				if(this.m_categoryId != value)
				{
					this.m_categoryId = value;
					this.m_isDirty = true;
				}
			}
		}

		/// <summary>
		/// Accepts null to mean no license. Every assignment marks the DTO dirty, even when it
		/// repeats the current value.
		/// </summary>
		public Guid? LicenseId
		{
			get
			{
				return this.m_licenseId;
			}
			set
			{
				this.m_licenseId = value;
				this.m_isDirty = true;
			}
		}

		/// <summary>
		/// Bit field read by IsImmutable (1), IsDefault (2), IsShownOnMenu (4) and
		/// ProVersionRequired (8). Negative values are refused, so the sign bit is never set.
		/// </summary>
		public int PropertyFlag
		{
			get
			{
				return this.m_propertyFlag;
			}
			set
			{
				if(value < 0)
				{
					throw new ArgumentOutOfRangeException("value", "Property Flag must be greater than or equal to zero.");
				}

				if(this.m_propertyFlag != value)
				{
					this.m_propertyFlag = value;
					this.m_isDirty = true;
				}
			}
		}

		/// <summary>
		/// The getter fills a missing value with the current SWF API version. The private setter
		/// ignores null and any version lower than the stored one, and it treats a null stored
		/// value as the current version. For example, if the current version were 2.0, assigning
		/// 1.5 to a new DTO would keep 2.0.
		/// </summary>
		public Version SwfApiVersion
		{
			get
			{
				if(this.m_swfApiVersion == null)
				{
					this.m_swfApiVersion = DomainConstants.CurrentComponentSwfApiVersion;
				}
				return this.m_swfApiVersion;
			}
			private set
			{
				if(value != null)
				{
					if(this.m_swfApiVersion == null)
					{
						this.m_swfApiVersion = DomainConstants.CurrentComponentSwfApiVersion;
					}
					if(value >= this.m_swfApiVersion)
					{
						this.m_swfApiVersion = value;
					}
				}
			}
		}
        
		public Version ComponentVersion
		{
			get
			{
				if(this.m_componentVersion == null)
				{
					this.m_componentVersion = new Version(0, 0, 0, 0);
				}
				return this.m_componentVersion;
			}
			private set
			{
				if(value != null)
				{
					if(this.m_componentVersion == null)
					{
						this.m_componentVersion = new Version(0, 0, 0, 0);
					}
					if(value >= this.m_componentVersion)
					{
						this.m_componentVersion = value;
					}
				}
			}
		}
        
		/// <summary>
		/// Looks up the SWF in m_resources once and caches it. A cached entry with no data or of
		/// another type is cleared and null is returned, so the next read searches the list again.
		/// </summary>
		public ResourceDTO ComponentSWF
		{
			get
			{
				if(this.m_componentSWF == null)
				{
					this.m_componentSWF = this.GetResource(ResourceType.ComponentSWF);
				}
				if(this.m_componentSWF != null && this.m_componentSWF.ResourceItem != null && this.m_componentSWF.ResourceType == ResourceType.ComponentSWF)
				{
					return this.m_componentSWF;
				}
				this.m_componentSWF = null;
				return this.m_componentSWF;
			}
			// Loads m_resources first if needed, then swaps any stored SWF entry for the new one.
			// The old SWF is replaced rather than kept beside the new one when SyncResources runs.
			set
			{
				if(value == null)
				{
					throw new ArgumentNullException("value", "Component SWF cannot be null.");
				}
				if(value.ResourceType != ResourceType.ComponentSWF)
				{
					throw new ArgumentException("Unable to set Component SWF to resource that is not a ComponentSWF resource type.", "value");
				}
				if(value.ResourceItem == null)
				{
					throw new ArgumentException("Unable to set Component SWF to resource DTO with null resource item.", "value");
				}

				this.m_componentSWF = value;
				this.m_syncResources = true;
				this.m_isDirty = true;

				if (this.m_resources == null)
				{
					this.m_resources = this.GetResources();
				}
				ResourceDTO oldResourceDTO = ResourceDTO.GetResource(ResourceType.ComponentSWF, this.m_resources);
				if (oldResourceDTO != null)
				{
					this.m_resources.Remove( oldResourceDTO );
				}
				this.AddResourceBase(this.m_componentSWF);
			}
		}

		/// <summary>
		/// Decodes the icon bytes into a new Bitmap on every read, and callers own the returned
		/// image. The MemoryStream is left open because a Bitmap built from a stream keeps reading
		/// from it.
		/// </summary>
		public Image Icon
		{
			get
			{
				if(this.IconDTO == null)
				{
					// This assignment goes through the IconDTO setter. A read can therefore set
					// m_syncResources, and the setter's validation applies to whatever resource
					// was found.
					this.IconDTO = this.GetIcon(ResourceType.ComponentIconBig);
				}
                if ((this.IconDTO != null) && (this.IconDTO.ResourceItem != null) && (this.IconDTO.ResourceType == ResourceType.ComponentIconBig))
				{
                    Bitmap imageFromDTO = new Bitmap(new MemoryStream(this.IconDTO.ResourceItem));
                    
                    return imageFromDTO;
				}
				this.IconDTO = null;
				return null;
			}
			set
			{
				this.SetIcon(value);
			}
		}

		/// <summary>
		/// Null removes the stored big icon from m_resources and schedules a resync without marking
		/// the row dirty. A non-null value must be a big-icon resource with data, and it replaces
		/// the old entry. Unlike the SWF setter, this setter uses m_resources as it is, so the list
		/// must already be loaded.
		/// </summary>
		public ResourceDTO IconDTO
		{
			get
			{
				if(this.m_icon == null)
				{
					this.m_icon = this.GetResource(ResourceType.ComponentIconBig);
				}
				if(this.m_icon != null && this.m_icon.ResourceItem != null && this.m_icon.ResourceType == ResourceType.ComponentIconBig)
				{
					return this.m_icon;
				}
				this.m_icon = null;
				return this.m_icon;
			}
			set
			{
				if(value == null)
				{
					this.m_resources.Remove( ResourceDTO.GetResource(ResourceType.ComponentIconBig, this.m_resources) );
					this.m_icon = null;
					this.m_syncResources = true;
					return;
				}
				if(value.ResourceType != ResourceType.ComponentIconBig)
				{
					throw new ArgumentException("Unable to set Component Icon to resource that is not a ComponentIcon resource type.", "value");
				}
				if(value.ResourceItem == null)
				{
					throw new ArgumentNullException("value", "Unable to set Component Icon to resource DTO with null resource item.");
				}

				this.m_icon = value;
				this.m_syncResources = true;
				this.m_isDirty = true;

				ResourceDTO oldResourceDTO = ResourceDTO.GetResource(ResourceType.ComponentIconBig, this.m_resources);
				if (oldResourceDTO != null)
				{
					this.m_resources.Remove( oldResourceDTO );
				}
				this.AddResourceBase(this.m_icon);
			}
		}

		/// <summary>
		/// Follows the same caching and replacement rules as IconDTO, applied to the logo resource
		/// type.
		/// </summary>
		public ResourceDTO LogoDTO
		{
			get
			{
				if(this.m_logo == null)
				{
					this.m_logo = this.GetResource(ResourceType.ComponentLogo);
				}
				if(this.m_logo != null && this.m_logo.ResourceItem != null && this.m_logo.ResourceType == ResourceType.ComponentLogo)
				{
					return this.m_logo;
				}
				this.m_logo = null;
				return this.m_logo;
			}
			set
			{
				if(value == null)
				{
					this.m_resources.Remove( ResourceDTO.GetResource(ResourceType.ComponentLogo, this.m_resources) );
					this.m_logo = null;
					this.m_syncResources = true;
					return;
				}
				if(value.ResourceType != ResourceType.ComponentLogo)
				{
					throw new ArgumentException("Unable to set Component Logo to resource that is not a ComponentLogo resource type.");
				}
				if(value.ResourceItem == null)
				{
					throw new ArgumentException("Unable to set Component Logo to resource DTO with null resource item.");
				}

				this.m_logo = value;
				this.m_syncResources = true;
				this.m_isDirty = true;

				ResourceDTO oldResourceDTO = ResourceDTO.GetResource(ResourceType.ComponentLogo, this.m_resources);
				if (oldResourceDTO != null)
				{
					this.m_resources.Remove( oldResourceDTO );
				}
				this.AddResourceBase(this.m_logo);
			}
		}
		
		/// <summary>
		/// True until a row has been read. Get maps true to not found, and Save maps true to
		/// INSERT.
		/// </summary>
		internal bool IsNewRecord
		{
			get
			{
				return m_isNewRecord;
			}
		}

		#region IconGetting Helpers

		/// <summary>
		/// Reloads m_resources when it is null or empty, then searches it for the given type.
		/// </summary>
		private ResourceDTO GetIcon(ResourceType resourceType)
		{
			if (this.m_resources == null || this.m_resources.Count == 0)
			{
				this.m_resources = this.GetResources();
			}
			return GetIcon(resourceType, this.m_resources);
		}
		
		private static ResourceDTO GetIcon(ResourceType resourceType, List<ResourceDTO> resources)
		{
			return ResourceDTO.GetResource(resourceType, resources);
		}
		
		/// <summary>
		/// Reads the component's resources straight from the database and ignores m_resources, so
		/// unsaved changes to the list are not seen.
		/// </summary>
		private static ResourceDTO GetIcon(ResourceType resourceType, Guid componentId)
		{
			List<ResourceDTO> resources = new List<ResourceDTO>(ResourceDTO.GetListByComponentId(componentId));
			return ResourceDTO.GetResource(resourceType, resources);
		}

		#endregion

		/// <summary>
		/// Null is replaced by a blank 75 by 56 bitmap, so an icon is always written. The image is
		/// saved as PNG bytes into the stored big-icon resource when one exists, keeping its Id, or
		/// into a new resource named SmallIcon.png. That DTO then replaces any big icon in
		/// m_resources.
		/// </summary>
		public void SetIcon(Image image)
		{
			if(image == null)
			{
                image = new Bitmap(75,56);
                
            }
			// Looked up in the database rather than in m_resources, so a stored icon is reused
			// even before the list has been loaded.
			ResourceDTO iconDTO = GetIcon(ResourceType.ComponentIconBig, this.Id);
			if(iconDTO == null)
			{
                iconDTO = new ResourceDTO(ResourceType.ComponentIconBig);
                iconDTO.Path = "SmallIcon.png";
            }
            
            MemoryStream stream = new MemoryStream();
            try
            {
                image.Save(stream, ImageFormat.Png);
                // ToArray copies the PNG bytes out, so the stream can be disposed straight
                // afterwards.
                iconDTO.ResourceItem = stream.ToArray();
            }
            finally
            {
                stream.Dispose();
            }
			
			if (this.m_resources == null)
			{
				this.m_resources = this.GetResources();
			}
            
			this.m_icon = iconDTO;
			// Removing the old entry before adding the new one keeps a single big icon in the
			// list. When no big icon is present, Remove is given null and removes nothing.
			this.m_resources.Remove( ResourceDTO.GetResource(ResourceType.ComponentIconBig, this.m_resources) );
			this.m_resources.Add(iconDTO);
			this.m_syncResources = true;
			this.m_isDirty = true;
		}

		/// <summary>
		/// Returns a snapshot filtered to DefaultResource entries, so later edits to m_resources
		/// are not seen in a copy already returned. An empty list is reloaded from the database on
		/// each read.
		/// </summary>
		public ReadOnlyCollection<ResourceDTO> DefaultResources
		{
			get
			{
				if (this.m_resources == null || this.m_resources.Count == 0)
				{
					this.m_resources = this.GetResources();
				}

				List<ResourceDTO> tmp = new List<ResourceDTO>(this.m_resources.Count);
				foreach(ResourceDTO resource in this.m_resources)
				{
					if(resource.ResourceType == ResourceType.DefaultResource)
					{
						tmp.Add(resource);
					}
				}

				return tmp.AsReadOnly();
			}
		}

		public DateTime CreateDate
		{
			get
			{
				return this.m_createDate;
			}
			private set
			{
				this.m_createDate = value;
			}
		}

		/// <summary>
		/// Has no setter. Save sets it to the current time on every update, and on insert when it
		/// is still unset.
		/// </summary>
		public DateTime ModifyDate
		{
			get
			{
				return this.m_modifyDate;
			}
		}

		/// <summary>
		/// Bit 1 of PropertyFlag. Clearing applies XOR only after checking that the bit is set, so
		/// clearing an already clear bit changes nothing. Setting ORs the bit in through the
		/// PropertyFlag setter, which marks the DTO dirty only on a real change. For example, flag
		/// 5 with IsImmutable set to false becomes 4.
		/// </summary>
		public bool IsImmutable
		{
			get
			{
				return (this.PropertyFlag & 1) > 0;
			}
			set
			{
				if (value == false)
				{
					if ((this.PropertyFlag & 1) > 0)
					{
						this.PropertyFlag = this.PropertyFlag ^ 1;
					}
				}
				else
				{
					this.PropertyFlag = this.PropertyFlag | 1;
				}
			}
		}
        
		/// <summary>
		/// Bit 2, following the same pattern. For example, flag 1 with IsDefault set to true
		/// becomes 3.
		/// </summary>
		public bool IsDefault
		{
			get
			{
				return (this.PropertyFlag & 2) > 0;
			}
			set
			{
				if (value == false)
				{
					if ((this.PropertyFlag & 2) > 0)
					{
						this.PropertyFlag = this.PropertyFlag ^ 2;
					}
				}
				else
				{
					this.PropertyFlag = this.PropertyFlag | 2;
				}
			}
		}

		/// <summary>
		/// Bit 8, following the same pattern. For example, flag 12 with ProVersionRequired set to
		/// false becomes 4.
		/// </summary>
		public bool ProVersionRequired
		{
			get
			{
				return (this.PropertyFlag & 8) > 0;
			}
			set
			{
				if (value == false)
				{
					if ((this.PropertyFlag & 8) > 0)
					{
						this.PropertyFlag = this.PropertyFlag ^ 8;
					}
				}
				else
				{
					this.PropertyFlag = this.PropertyFlag | 8;
				}
			}
		}

		/// <summary>
		/// Bit 4, following the same pattern as the other flag properties.
		/// </summary>
		public bool IsShownOnMenu
		{
			get
			{
				return ( ( this.PropertyFlag & 4) > 0 );
			}
			set
			{
				if (value == false)
				{
					if ((this.PropertyFlag & 4) > 0)
					{
						this.PropertyFlag = this.PropertyFlag ^ 4;
					}
				}
				else
				{
					this.PropertyFlag = this.PropertyFlag | 4;
				}
			}
		}

		#endregion
        
		/// <summary>
		/// Returns null for a DTO whose row was not found, because Name is then unset.
		/// </summary>
		public override string ToString()
		{
			return this.Name;
		}

		/// <summary>
		/// Two DTOs are equal when their Ids match, whatever their other fields hold. CreateList
		/// uses this to skip a second row with an Id already in the list.
		/// </summary>
		public override bool Equals(object obj)
		{
			ComponentDTO dto = obj as ComponentDTO;
			if(dto != null)
			{
				if(dto.Id.Equals(this.Id))
				{
					return true;
				}
			}
			return false;
		}

		public override int GetHashCode()
		{
			return this.Id.GetHashCode();
		}

		/// <summary>
		/// Orders by Name using culture-sensitive string comparison. A null other sorts first, so
		/// this instance compares greater than it.
		/// </summary>
		public int CompareTo(ComponentDTO other)
		{
			if(other != null)
			{
				return this.Name.CompareTo(other.Name);
			}
			return 1;
		}

		/// <summary>
		/// Runs Save(command) in one transaction on a new connection. If anything throws, Commit is
		/// skipped and the uncommitted transaction is disposed; the connection is closed either
		/// way.
		/// </summary>
		public void Save()
		{
            SqlCeConnection connection = CeService.GetConnection();
			SqlCeTransaction transaction = null;
			try
			{
                if (connection != null)
                {
                    CeService.OpenConnection(connection);
                }
                else
                {
                    throw new InvalidConnectionException();
                }

				transaction = connection.BeginTransaction();

				using(SqlCeCommand command = connection.CreateCommand())
				{
					command.Transaction = transaction;
					command.CommandType = CommandType.Text;
					this.Save(command);
				}
				transaction.Commit();
			}
			finally
			{
				if(transaction != null)
				{
					transaction.Dispose();
				}
				CeService.CloseConnection(connection);
			}
		}

		/// <summary>
		/// Does nothing for an unset Id. Otherwise, in one transaction, it removes the link rows
		/// and the component row, then deletes each formerly linked resource that IsBeingUsed
		/// reports no other record uses.
		/// </summary>
		public void Delete()
		{
			if(m_id == Guid.Empty)
			{
				return;
			}
            SqlCeConnection connection = CeService.GetConnection();
			SqlCeTransaction transaction = null;
			try
			{
                if (connection != null)
                {
                    CeService.OpenConnection(connection);
                }
                else
                {
                    throw new InvalidConnectionException();
                }

				transaction = connection.BeginTransaction();

				using(SqlCeCommand command = connection.CreateCommand())
				{
					command.Transaction = transaction;
					command.CommandType = CommandType.Text;

					// Resources must be read before the links are deleted, because GetResources
					// finds them through ComponentResource. That read uses its own connection, not
					// this transaction.
					List<ResourceDTO> componentResources = this.GetResources();
					LinkerDTO.DeleteComponentResourceByComponent(command, m_id);

					// The shared command still holds parameters from the link deletion, so they
					// are cleared before the component DELETE.
					command.Parameters.Clear();
					command.CommandText = "DELETE FROM Component WHERE (ComponentId = @componentId)";
					command.Parameters.Add( CeService.CreateParameter("ComponentId", "@componentId", m_id, false) );

					command.ExecuteNonQuery();

					foreach(ResourceDTO resource in componentResources)
					{
						if( !resource.IsBeingUsed(m_id, DTOType.Component) )
						{
							resource.Delete(command);
						}
					}
					transaction.Commit();
				}
			}
			finally
			{
				if(transaction != null)
				{
					transaction.Dispose();
				}
				CeService.CloseConnection(connection);
			}
		}
    
		#region Resource functions

		/// <summary>
		/// Only default resources can be added here; the SWF, icon and logo go through their own
		/// properties. As with AddResourceBase, m_resources must already be loaded.
		/// </summary>
		public void AddResource(ResourceDTO resource)
		{
			if(resource == null)
			{
				throw new ArgumentNullException("resource");
			}
			if(resource.ResourceType != ResourceType.DefaultResource)
			{
				throw new OperationNotAllowedException("Unable to add a non default resource");
			}

			this.AddResourceBase(resource);
		}

		/// <summary>
		/// Removes the resource using the ResourceDTO's own equality and schedules a resync, which
		/// unlinks it on the next Save. The row is not marked dirty.
		/// </summary>
		public void RemoveResource(ResourceDTO resource)
		{
			if(resource == null)
			{
				throw new ArgumentNullException("resource");
			}
			if(resource.ResourceType != ResourceType.DefaultResource)
			{
				throw new OperationNotAllowedException("Unable to remove a non default resource");
			}

            this.m_resources.Remove(resource);
            this.m_syncResources = true;
		}

		#endregion

		#region "Get and Save Functions"

		/// <summary>
		/// Returns null for an empty Id or a missing row; otherwise returns a domain Component
		/// built from the DTO.
		/// </summary>
		public static Component GetComponent(Guid id)
		{
			if(id == Guid.Empty)
			{
				return null;
			}

			ComponentDTO compDTO = Get(id);
			return GetComponent(compDTO);
		}

		/// <summary>
		/// Copies the stored fields and converts each present resource with ToComponentResource.
		/// Reading ComponentSWF, IconDTO and LogoDTO here loads m_resources from the database on
		/// first use.
		/// </summary>
		private static Component GetComponent(ComponentDTO compDTO)
		{
			if(compDTO == null)
			{
				return null;
			}

			Component component = new Component(compDTO.Id, compDTO.CreateDate);
			component.Author = compDTO.Author;
			component.Description = compDTO.Description;
			component.Name = compDTO.Name;
			component.ClassPath = compDTO.Path;
			component.Label = compDTO.Label;
			component.ModifyDate = compDTO.ModifyDate;
            component.PropertyFlag = compDTO.PropertyFlag;
            component.ComponentVersion = compDTO.ComponentVersion;
            component.SwfApiVersion = compDTO.SwfApiVersion;

			if(compDTO.ComponentSWF != null)
			{
				component.ComponentSWF = compDTO.ComponentSWF.ToComponentResource();
			}

            component.ControlXML = compDTO.ControlXML;

			if(compDTO.IconDTO != null)
			{
				component.Icon = compDTO.IconDTO.ToComponentResource();
			}

			if(compDTO.LogoDTO != null)
			{
				component.Logo = compDTO.LogoDTO.ToComponentResource();
			}

			List<ResourceDTO> resourceDTOList = new List<ResourceDTO>( compDTO.DefaultResources );
			List<ComponentResource> resourceList = new List<ComponentResource>(resourceDTOList.Count);

			foreach(ResourceDTO resource in resourceDTOList)
			{
				resourceList.Add( resource.ToComponentResource() );
			}

			component.DefaultResources = resourceList;

			return component;
		}

		/// <summary>
		/// A missing row leaves IsNewRecord true, which is reported as null instead of returning an
		/// empty DTO.
		/// </summary>
		public static ComponentDTO Get(Guid id)
		{
			if(id == Guid.Empty)
			{
				return null;
			}

			ComponentDTO dto = new ComponentDTO(id);
			if (dto.IsNewRecord)
			{
				return null;
			}
			return dto;
		}

		/// <summary>
		/// Reads only the Ids from ModelComponent, then loads each component with Get. Get opens
		/// its own connection per component while this reader stays open.
		/// </summary>
		public static List<ComponentDTO> GetListByModelId(Guid modelId)
		{
            SqlCeConnection connection = CeService.GetConnection();
			try
			{
                if (connection != null)
                {
                    CeService.OpenConnection(connection);
                }
                else
                {
                    throw new InvalidConnectionException();
                }

				using(SqlCeCommand command = connection.CreateCommand())
				{
					command.CommandType = CommandType.Text;
					command.CommandText = @"SELECT ComponentId FROM ModelComponent
                                          WHERE (ModelId = @modelId)";
					command.Parameters.Add( CeService.CreateParameter("ModelId", "@modelId", modelId, false));

					List<ComponentDTO> componentList = new List<ComponentDTO>();
					using(SqlCeDataReader reader = command.ExecuteReader())
					{
						while(reader.Read())
						{
							componentList.Add(Get(reader.GetGuid(0)));
						}
						reader.Close();
					}
					return componentList;
				}
			}
			finally
			{
				CeService.CloseConnection(connection);
			}
		}

		/// <summary>
		/// Null selects components with no category through IS NULL, since comparing with = NULL
		/// matches nothing in SQL. Otherwise the id is bound as a parameter. Results come back
		/// ordered by Name.
		/// </summary>
		public static List<ComponentDTO> GetListByCategoryId(Guid? categoryId)
		{
            SqlCeConnection connection = CeService.GetConnection();
			try
			{
                if (connection != null)
                {
                    CeService.OpenConnection(connection);
                }
                else
                {
                    throw new InvalidConnectionException();
                }

				using(SqlCeCommand command = connection.CreateCommand())
				{
					command.CommandType = CommandType.Text;
					string categoryClause = "IS NULL";
					if(categoryId != null)
					{
						categoryClause = "= @categoryId";
						command.Parameters.Add( CeService.CreateParameter("ComponentCategoryId", "@categoryId", categoryId, false));
					}
					command.CommandText = string.Format("SELECT {0} FROM Component WHERE (ComponentCategoryId {1}) ORDER BY Name", Columns, categoryClause);
					using(SqlCeDataReader reader = command.ExecuteReader())
					{
						return CreateList(reader);
					}
				}
			}
			finally
			{
				CeService.CloseConnection(connection);
			}
		}

        /// <summary>
        /// Keeps rows where ORing in the mask changes nothing, which means every requested bit is
        /// set. For example, mask 6 matches flag 7 (7|6=7) but not flag 5 (5|6=7). Column 0 is
        /// ComponentId, and each row is reloaded through Get rather than CreateList.
        /// </summary>
        public static List<ComponentDTO> GetListByPropertyFlagsSet(int propertyFlag)
        {
            SqlCeConnection connection = CeService.GetConnection();
            try
            {
                if (connection != null)
                {
                    CeService.OpenConnection(connection);
                }
                else
                {
                    throw new InvalidConnectionException();
                }

                using (SqlCeCommand command = connection.CreateCommand())
                {
                    command.CommandType = CommandType.Text;
                    command.CommandText = string.Format("SELECT {0} FROM Component WHERE (PropertyFlag = (PropertyFlag | @propertyFlag))", Columns);
                    command.Parameters.Add(CeService.CreateParameter("PropertyFlag", "@propertyFlag", propertyFlag, false));
                    List<ComponentDTO> componentList = new List<ComponentDTO>();
                    using (SqlCeDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            componentList.Add(Get(reader.GetGuid(0)));
                        }
                        reader.Close();
                    }
                    return componentList;
                }
            }
            finally
            {
                CeService.CloseConnection(connection);
            }
        }

        /// <summary>
        /// Keeps rows with none of the mask bits set. For example, mask 6 matches flag 9
        /// (9&amp;6=0) but not flag 4 (4&amp;6=4).
        /// </summary>
        public static List<ComponentDTO> GetListByPropertyFlagsNotSet(int propertyFlag)
        {
            SqlCeConnection connection = CeService.GetConnection();
            try
            {
                if (connection != null)
                {
                    CeService.OpenConnection(connection);
                }
                else
                {
                    throw new InvalidConnectionException();
                }

                using (SqlCeCommand command = connection.CreateCommand())
                {
                    command.CommandType = CommandType.Text;
                    command.CommandText = string.Format("SELECT {0} FROM Component WHERE ((PropertyFlag & @propertyFlag) = 0)", Columns);
                    command.Parameters.Add(CeService.CreateParameter("PropertyFlag", "@propertyFlag", propertyFlag, false));
                    List<ComponentDTO> componentList = new List<ComponentDTO>();
                    using (SqlCeDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            componentList.Add(Get(reader.GetGuid(0)));
                        }
                        reader.Close();
                    }
                    return componentList;
                }
            }
            finally
            {
                CeService.CloseConnection(connection);
            }
        }

		/// <summary>
		/// Converts every listed DTO to a domain Component. GetList has already dropped duplicate
		/// Ids and the default sound effect component.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		public static ReadOnlyCollection<Component> GetComponentList()
		{
			List<Component> cList = new List<Component>();
			Component comp = null;

			foreach(ComponentDTO compDTO in GetList())
			{
				comp = GetComponent(compDTO);
				if(comp != null)
				{
					cList.Add(comp);
				}
			}
			return cList.AsReadOnly();
		}

		/// <summary>
		/// Returns all components ordered by Name, built directly from the reader by CreateList.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		public static List<ComponentDTO> GetList()
		{
            SqlCeConnection connection = CeService.GetConnection();
			try
			{
                if (connection != null)
                {
                    CeService.OpenConnection(connection);
                }
                else
                {
                    throw new InvalidConnectionException();
                }

				using(SqlCeCommand command = connection.CreateCommand())
				{
					command.CommandType = CommandType.Text;
					command.CommandText = string.Format("SELECT {0} FROM Component ORDER BY Name", Columns);
					using (SqlCeDataReader reader = command.ExecuteReader())
					{								
						return CreateList(reader);
					}
				}
			}
			finally
			{
				CeService.CloseConnection(connection);
			}        
		}

		/// <summary>
		/// Runs on the caller's command and transaction. A new record is inserted, with any missing
		/// dates set to the same current time. An existing record is updated only when dirty, with
		/// ModifyDate refreshed. Resource links are rewritten after the row is written, when
		/// flagged.
		/// </summary>
		internal void Save(SqlCeCommand command)
		{
			if(this.IsNewRecord)
			{
				DateTime now = DateTime.Now;
				if(m_createDate == DateTime.MinValue)
				{
					m_createDate = now;
				}

				if(m_modifyDate == DateTime.MinValue)
				{
					m_modifyDate = now;
				}
				
				this.Insert(command);
				this.m_isDirty = false;
			}
			else if(this.m_isDirty)
			{
				m_modifyDate = DateTime.Now;
				this.Update(command);
				this.m_isDirty = false;
			}

			if(this.m_syncResources)
			{
				this.SyncResources(command);
				this.m_syncResources = false;
			}
		}

		/// <summary>
		/// Starts m_resources from an empty list, so stored resources the domain component no
		/// longer has are left out, and SyncResources unlinks them on save. Each imported item
		/// reuses a stored resource of the same type, or for default resources the same name, so
		/// its Id is kept.
		/// </summary>
		private void ImportResources(FenriVel.Domain.Framework.Model.Domain.Model.Component component)
		{
			this.m_resources = new List<ResourceDTO>();
			if(component.ComponentSWF != null)
			{
				this.AddResourceBase( GetNonDefaultResource(component.ComponentSWF, ResourceType.ComponentSWF) );
			}

			if(component.Icon != null)
			{
				this.AddResourceBase( GetNonDefaultResource(component.Icon, ResourceType.ComponentIconBig) );
			}
			if(component.Logo != null)
			{
				this.AddResourceBase( GetNonDefaultResource(component.Logo, ResourceType.ComponentLogo) );
			}
			List<ComponentResource> resourceList = component.DefaultResources;
			foreach(ComponentResource resource in resourceList)
			{
				this.AddResourceBase( GetDefaultResource(resource) );
			}
		}

		/// <summary>
		/// Writes every column from the fields, passing Description, category and license with the
		/// nullable flag set. Versions are written as their ToString text, which the record
		/// constructor parses back.
		/// </summary>
		private void Insert(SqlCeCommand command)
		{
			command.Parameters.Clear();
			command.CommandText = @"
INSERT INTO Component
(
	[ComponentId]
	,[Author]
	,[Description]
	,[Name]
	,[Path]
	,[Label]
	,[ControlXML]
	,[ComponentCategoryId]
	,[LicenseId]
	,[PropertyFlag]
	,[SwfApiVersion]
	,[ComponentVersion]
	,[CreateDate]
	,[ModifyDate]	
)
VALUES
(
	@componentId
	,@author
	,@description
	,@name
	,@path
	,@label
	,@controlXML
	,@componentCategoryId
	,@licenseId
	,@properyFlag
	,@swfApiVersion
	,@componentVersion
	,@createDate
	,@modifyDate	
)";
			command.Parameters.Add( CeService.CreateParameter("Author", "@author", m_author, false) );
			command.Parameters.Add( CeService.CreateParameter("Description", "@description", m_description, true) );
			command.Parameters.Add( CeService.CreateParameter("Name", "@name", m_name, false) );
			command.Parameters.Add( CeService.CreateParameter("Path", "@path", m_path, false) );
			command.Parameters.Add( CeService.CreateParameter("Label", "@label", m_label, false) );
			command.Parameters.Add( CeService.CreateParameter("ControlXML", "@controlXML", m_controlXML, false) );
			command.Parameters.Add( CeService.CreateParameter("ComponentCategoryId", "@componentCategoryId", m_categoryId, true) );
			command.Parameters.Add( CeService.CreateParameter("LicenseId", "@licenseId", m_licenseId, true) );
            command.Parameters.Add(CeService.CreateParameter("PropertyFlag", "@properyFlag", m_propertyFlag, false));
			command.Parameters.Add( CeService.CreateParameter("SwfApiVersion", "@swfApiVersion", m_swfApiVersion.ToString(), false) );
			command.Parameters.Add( CeService.CreateParameter("ComponentVersion", "@componentVersion", m_componentVersion.ToString(), false) );
			command.Parameters.Add( CeService.CreateParameter("CreateDate", "@CreateDate", m_createDate, false) );
			command.Parameters.Add( CeService.CreateParameter("ModifyDate", "@modifyDate", m_modifyDate, false) );
			command.Parameters.Add( CeService.CreateParameter("ComponentId", "@componentId", m_id, false) );
			command.ExecuteNonQuery();
		}

		/// <summary>
		/// Sets the same columns as Insert except CreateDate, so an update never rewrites the
		/// creation date.
		/// </summary>
		private void Update(SqlCeCommand command)
		{
			command.Parameters.Clear();
			command.CommandText = @"
UPDATE Component SET
	[Author] = @author
	,[Description] = @description
	,[Name] = @name
	,[Path] = @path
	,[Label] = @label
	,[ControlXML] = @controlXML
	,[ComponentCategoryId] = @componentCategoryId
	,[LicenseId] = @licenseId
	,[PropertyFlag] = @properyFlag
	,[SwfApiVersion] = @swfApiVersion
	,[ComponentVersion] = @componentVersion
	,[ModifyDate] = @modifyDate
WHERE ([ComponentId] = @componentId)";
			command.Parameters.Add( CeService.CreateParameter("Author", "@author", m_author, false) );
			command.Parameters.Add( CeService.CreateParameter("Description", "@description", m_description, true) );
			command.Parameters.Add( CeService.CreateParameter("Name", "@name", m_name, false) );
			command.Parameters.Add( CeService.CreateParameter("Path", "@path", m_path, false) );
			command.Parameters.Add( CeService.CreateParameter("Label", "@label", m_label, false) );
			command.Parameters.Add( CeService.CreateParameter("ControlXML", "@controlXML", m_controlXML, false) );
			command.Parameters.Add( CeService.CreateParameter("ComponentCategoryId", "@componentCategoryId", m_categoryId, true) );
			command.Parameters.Add( CeService.CreateParameter("LicenseId", "@licenseId", m_licenseId, true) );
            command.Parameters.Add(CeService.CreateParameter("PropertyFlag", "@properyFlag", m_propertyFlag, false));
			command.Parameters.Add( CeService.CreateParameter("SwfApiVersion", "@swfApiVersion", m_swfApiVersion.ToString(), false) );
			command.Parameters.Add( CeService.CreateParameter("ComponentVersion", "@componentVersion", m_componentVersion.ToString(), false) );
			command.Parameters.Add( CeService.CreateParameter("ModifyDate", "@modifyDate", m_modifyDate, false) );
			command.Parameters.Add( CeService.CreateParameter("ComponentId", "@componentId", m_id, false) );
			command.ExecuteNonQuery();
		}

		/// <summary>
		/// Stored resources missing from the current list are unlinked, and deleted when no other
		/// record uses them. Every current resource is then saved and linked again, so the link
		/// save must tolerate an existing link.
		/// </summary>
		private void SyncResources(SqlCeCommand command)
		{
			// Null means resources were never loaded or imported, so there is nothing to compare
			// and the stored links stay as they are.
			if(this.m_resources == null)
			{
				return;
			}
			// Reads the stored links on a separate connection, outside the caller's transaction.
			// The Contains check depends on ResourceDTO equality.
			List<ResourceDTO> oldResources = this.GetResources();
			foreach(ResourceDTO oldResource in oldResources)
			{
				if( !this.m_resources.Contains(oldResource) )
				{
					LinkerDTO.DeleteComponentResource(command, this.Id, oldResource.Id);
					if( !oldResource.IsBeingUsed(this.Id, DTOType.Component) )
						oldResource.Delete(command);
				}
			}
			foreach(ResourceDTO resource in this.m_resources)
			{
				resource.Save(command);
				LinkerDTO.SaveComponentResource(command, this.Id, resource.Id);
			}
		}

		/// <summary>
		/// Reuses the stored resource of this type, so its Id and link survive, and refreshes its
		/// path, link flag and bytes from the domain resource. A new ResourceDTO is made only when
		/// none is stored. Each call reads the database again through GetResources.
		/// </summary>
		private ResourceDTO GetNonDefaultResource(ComponentResource componentResource, ResourceType resourceType)
		{
			ResourceDTO resource = ResourceDTO.GetResource(resourceType, this.GetResources());
			if (resource == null)
			{
				resource = new ResourceDTO(componentResource, resourceType);
			}
			else
			{
				resource.Path = componentResource.FullyQualifiedPath;
                resource.LinkToOriginalIfAvailable = componentResource.LinkToFullQualifiedPathIfAvailable;
				resource.ResourceItem = componentResource.Resource;
			}
			return resource;
		}
		
		/// <summary>
		/// Matches default resources by Name among the stored default entries. The first match is
		/// refreshed from the domain resource; if there is none, a new one is created.
		/// </summary>
		private ResourceDTO GetDefaultResource(ComponentResource componentResource)
		{
			if(componentResource == null)
			{
                throw new System.ArgumentNullException("componentResource");
			}

			ResourceDTO resource = null;
			foreach(ResourceDTO dto in this.GetResources())
			{
				if(dto.ResourceType == ResourceType.DefaultResource && dto.Name == componentResource.Name)
				{
					resource = dto;
					break;
				}
			}

			if(resource == null)
			{
				resource = new ResourceDTO(componentResource, ResourceType.DefaultResource);
			}
			else
			{
				resource.Path = componentResource.FullyQualifiedPath;
				resource.LinkToOriginalIfAvailable = componentResource.LinkToFullQualifiedPathIfAvailable;
				resource.ResourceItem = componentResource.Resource;
			}

			return resource;
		}

		/// <summary>
		/// Loads each linked resource with ResourceDTO.Get on the same open connection. For a
		/// component that has never been saved, the query finds no links and the list is empty.
		/// </summary>
		private List<ResourceDTO> GetResources()
		{
            SqlCeConnection connection = CeService.GetConnection();
			try
			{
				if (connection != null)
				{
					CeService.OpenConnection(connection);
				}
				else
				{
					throw new InvalidConnectionException();
				}

				using(SqlCeCommand command = connection.CreateCommand())
				{
					command.CommandType = CommandType.Text;
					command.CommandText = @"SELECT ResourceId FROM ComponentResource
                                            WHERE ComponentId = @componentId";
					command.Parameters.Add(CeService.CreateParameter("ComponentId", "@componentId", this.m_id, false));
					    List<ResourceDTO> resourceList = new List<ResourceDTO>();
					    using(SqlCeDataReader reader = command.ExecuteReader())
					    {
						    while(reader.Read())
						    {
							    resourceList.Add(ResourceDTO.Get(reader.GetGuid(0), connection));
						    }

                            reader.Close();
					    }
					return resourceList;
				}
			}
			finally
			{
                CeService.CloseConnection(connection);
			}
		}

		/// <summary>
		/// Loads m_resources only when it is null. An already loaded empty list is searched as it
		/// is, unlike GetIcon, which reloads an empty list.
		/// </summary>
		private ResourceDTO GetResource(ResourceType resourceType)
		{
			if (this.m_resources == null)
			{
				this.m_resources = this.GetResources();
			}
			return ResourceDTO.GetResource(resourceType, this.m_resources);
		}

		/// <summary>
		/// Builds one DTO per row without disposing the shared reader. A second row whose Id is
		/// already listed is skipped, and the default sound effect component is never returned.
		/// </summary>
		private static List<ComponentDTO> CreateList(SqlCeDataReader reader)
		{
			List<ComponentDTO> list = new List<ComponentDTO>();
			ComponentDTO thing = null;
			while(reader.Read())
			{
				thing = new ComponentDTO(reader, false);
				if(!list.Contains(thing))
				{
					if(!thing.Id.Equals(DomainConstants.DefaultSoundEffectComponentId))
					{
						list.Add(thing);
					}
				}
			}
			return list;
		}

		/// <summary>
		/// Appends without checking for duplicates and requires m_resources to be non-null. Any
		/// type checks are done by the callers before this point.
		/// </summary>
		private void AddResourceBase(ResourceDTO resource)
		{
			if(resource == null)
			{
				throw new ArgumentNullException("resource");
			}
			this.m_resources.Add(resource);
			this.m_syncResources = true;
			this.m_isDirty = true;
		}
		#endregion
	}
}
