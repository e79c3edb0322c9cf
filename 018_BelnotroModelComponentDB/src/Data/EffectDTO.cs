using System;
using System.IO;
using System.Data;
using System.Data.SqlServerCe;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Imaging;

using FenriVel.Domain.Framework.Model.Domain.Model;

using Belnotro.Domain.Management;


namespace Belnotro.ModelComponentDB.Data
{
	/// <summary>
	/// A custom effect which can be dropped onto the process flow
	/// </summary>
	public sealed class EffectDTO : IComparable<EffectDTO>
	{
		#region Declarations
	
		/// <summary>
		/// EffectId must stay the first column. The flag queries read the id with GetGuid(0) from a
		/// SELECT built on this list.
		/// </summary>
		private const string sm_columns =
			@"
	[EffectId]
	,[Author]
	,[Description]
	,[Name]
	,[Path]
	,[Label]
	,[ControlXML]
	,[EffectCategoryId]
	,[LicenseId]
	,[PropertyFlag]
	,[SwfApiVersion]
	,[EffectVersion]
	,[CreateDate]
	,[ModifyDate]";
	
		private Guid m_id;
		private string m_author;
		private string m_description;
		private string m_name;
		private string m_path;
		private string m_label;
		private string m_controlXML;
		private Guid? m_categoryId;
		private Guid? m_licenseId;
		
		private int m_propertyFlag;
		private Version m_swfApiVersion;
		private Version m_effectVersion;

		private ResourceDTO m_effectSWF;
		private ResourceDTO m_icon;
		private ResourceDTO m_logo;
        private List<ResourceDTO> m_resources;
		
		private DateTime m_createDate = DateTime.MinValue;
		private DateTime m_modifyDate = DateTime.MinValue;
		
		private bool m_isNewRecord = true;
		private bool m_isDirty = false;
		private bool m_syncResources = false;

		#endregion
		#region Constructor(s)
		
		/// <summary>
		/// Constructs an empty EffectDTO
		/// </summary>
		private EffectDTO()
		{
			m_id = Guid.NewGuid();
			this.EffectVersion = DomainConstants.CurrentEffectVersion;
		}
	
		/// <summary>
		/// Gets an EffectDTO by it's Id.
		/// </summary>
		/// <param name="id">The id of the EffectDTO</param>
		public EffectDTO(Guid id) : this(GetRecord(id), true)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:EffectDTO"/> class.
		/// </summary>
		/// <param name="effect">The effect.</param>
		public EffectDTO(Effect effect) : this(effect, null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="EffectDTO"/> class.
		/// </summary>
		/// <param name="effect">The effect.</param>
		/// <param name="categoryId">The category id.</param>
		public EffectDTO(Effect effect, Nullable<Guid> categoryId) : this(effect.ID)
		{
			if (effect == null)
			{
				throw new ArgumentNullException("effect", "Effect Cannot be null");
			}

			this.Id = effect.ID;
			this.Author = effect.Author;
			this.Name = effect.Name;

			this.Description = effect.Description;
			this.Path = effect.ClassPath;
			this.Label = effect.Label;
			this.ControlXML = effect.ControlXML;

			this.PropertyFlag = effect.PropertyFlag;
			this.SwfApiVersion = effect.SwfApiVersion;
			this.EffectVersion = effect.EffectVersion;
			

			// An explicit category wins unless it is empty or the special category, which the
			// CategoryId setter refuses. Otherwise the effect's default category is used. When
			// neither applies, any category loaded from the database is kept.
			if (categoryId.HasValue == true && categoryId.Value != Guid.Empty && categoryId.Value != DomainConstants.SpecialCategoryId)
			{
				this.CategoryId = categoryId.Value;
			}
			else if (effect.DefaultCategory != DefaultEffectCategory.None)
			{
				this.CategoryId = DefaultCategoryManager.GetDefaultEffectCategoryGuid(effect.DefaultCategory);
			}

			
			// CreateDate is copied only for an effect not yet stored, so re-importing never
			// rewrites an existing creation date.
			if (this.IsNewRecord)
			{
				this.CreateDate = effect.CreateDate;
			}

			License license = effect.License;

			// ImportResources replaces m_resources with a fresh list built from the effect's
			// files. The flags set afterwards make the next Save write the row and resync the
			// resource links.
			this.ImportResources(effect);

			m_isDirty = true;
			m_syncResources = true;
		}

	    /// <summary>
		/// Constructs an EffectDTO from an IDataRecord
		/// </summary>
		/// <param name="record">A record with data mathing the Effect tables columns</param>
		/// <param name="disposeRecord">set to true if the conatructor is to dispose of the passed record</param>
		private EffectDTO(IDataRecord record, bool disposeRecord)
		{
			// A null record leaves every field at its default, and m_isNewRecord stays true. Get
			// relies on this to report a missing effect as null.
			if (record == null) return;

			try
			{
				m_isNewRecord = false;

				m_id = record.GetGuid(record.GetOrdinal("EffectId"));
				m_author = record.GetString(record.GetOrdinal("Author"));

				if (!record.IsDBNull(record.GetOrdinal("Description")))
				{
					m_description = record.GetString(record.GetOrdinal("Description"));
				}

				m_name = record.GetString(record.GetOrdinal("Name"));
				m_path = record.GetString(record.GetOrdinal("Path"));
				m_label = record.GetString(record.GetOrdinal("Label"));
				// The ordinals are looked up by name, so this column-name spelling only has to
				// match case-insensitively.
				m_controlXML = record.GetString(record.GetOrdinal("ControlXml"));

				if (!record.IsDBNull(record.GetOrdinal("EffectCategoryId")))
				{
					m_categoryId = record.GetGuid(record.GetOrdinal("EffectCategoryId"));
				}

				if (!record.IsDBNull(record.GetOrdinal("LicenseId")))
				{
					m_licenseId = record.GetGuid(record.GetOrdinal("LicenseId"));
				}

				m_propertyFlag = record.GetInt32(record.GetOrdinal("PropertyFlag"));
				// Versions are stored as strings and parsed here. A value that Version cannot
				// parse throws, and the finally block still disposes the record.
				m_swfApiVersion = new Version(record.GetString(record.GetOrdinal("SwfAPIVersion")));
				m_effectVersion = new Version(record.GetString(record.GetOrdinal("EffectVersion")));
				m_createDate = record.GetDateTime(record.GetOrdinal("CreateDate"));
				m_modifyDate = record.GetDateTime(record.GetOrdinal("ModifyDate"));
			}
			finally
			{
				// Only the record owned by this constructor is disposed. CreateList passes false
				// because it keeps reading the same reader.
				if (disposeRecord == true && record is IDisposable)
				{
					((IDisposable)record).Dispose();
				}
			}
		}

		/// <summary>
		/// Creates an IDataReader which can be used to create an EffectDTO
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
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

			using (SqlCeCommand command = connection.CreateCommand())
			{
				command.CommandType = CommandType.Text;
				command.CommandText = string.Format(@"SELECT {0} FROM Effect WHERE (EffectId = @id)", sm_columns);
				command.Parameters.Add(CeService.CreateParameter("id", "@id", id, false));

				// CloseConnection ties the connection's lifetime to the returned reader, so the
				// connection is not closed here. Disposing the command at the end of the using
				// block leaves the open reader usable. The reader is returned positioned on its
				// single row. It is null when no row matches.
				SqlCeDataReader reader = command.ExecuteReader(CommandBehavior.SingleRow | CommandBehavior.CloseConnection);
				while (reader.Read())
				{
					return reader;
				}
				reader.Close();
				return null;
			}
		}
		#endregion			
		#region Properties

		/// <summary>
		/// Gets the Id of the Effect.
		/// </summary>
		/// <value>A System.Guid value corresponding to the Id of the Effect.</value>
		public Guid Id
		{
			get { return m_id; }
			private set { m_id = value; }
		}
	    
		/// <summary>
		/// Gets or sets the author of the Effect.
		/// </summary>
		/// <value>A value corresponding to the author of the Effect.</value>
		/// <exception cref="ArgumentNullException">The value specified for a set operation is null.</exception>
		/// <exception cref="ArgumentException">The value specified for a set operation is an empty string.</exception>
		public string Author
		{
			get { return m_author; }
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value", "Author cannot be null.");
				}

				string localValue = value.Trim();

				if (localValue.Length == 0)
				{
					throw new ArgumentException("Author cannot be an empty string.", "value");
				}

				// if != operator.......BAD!
				if (m_author == null || m_author.Equals(localValue, StringComparison.CurrentCulture) == false)
				{
					m_author = localValue;
					m_isDirty = true;
				}
			}
		}
		
		/// <summary>
		/// Gets or sets the Description of the Effect.
		/// </summary>
		/// <value>A value corresponding to the Description of the Effect.</value>
		public string Description
		{
			get { return m_description; }
			set
			{
				if (value == null)
				{
					if (m_description != null)
					{
						m_description = null;
						m_isDirty = true;
					}
				}
				else if (m_description == null || value != m_description)
				{
					m_description = value.Trim();
					m_isDirty = true;
				}
			}
		}

		/// <summary>
		/// Gets or sets the Name of the Effect.
		/// </summary>
		/// <value>A value corresponding to the Name of the Effect.</value>
		/// <exception cref="ArgumentNullException">The value specified for a set operation is null.</exception>
		/// <exception cref="ArgumentException">The value specified for a set operation is an empty string.</exception>
		public string Name
		{
			get { return m_name; }
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value", "Name cannot be null.");
				}

				string localValue = value.Trim();

				if (localValue.Length == 0)
				{
					throw new ArgumentException("Name cannot be an empty string.", "value");
				}

				// if != operator.......BAD!
				if (m_name == null || m_name.Equals(localValue) == false)
				{
					m_name = localValue;
					m_isDirty = true;
				}
			}
		}

		/// <summary>
		/// Gets or sets the Path of the Effect.
		/// </summary>
		/// <value>A value corresponding to the Path of the Effect.</value>
		/// <exception cref="ArgumentNullException">The value specified for a set operation is null.</exception>
		/// <exception cref="ArgumentException">The value specified for a set operation is an empty string.</exception>
		public string Path
		{
			get { return m_path; }
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value", "Path cannot be null.");
				}

				string localValue = value.Trim();

				if (localValue.Length == 0)
				{
					throw new ArgumentException("Path cannot be an empty string.", "value");
				}

				// if != operator.......BAD!
				if (m_path == null || m_path.Equals(localValue, StringComparison.CurrentCultureIgnoreCase) == false)
				{
					m_path = localValue;
					m_isDirty = true;
				}
			}
		}

		/// <summary>
		/// Gets or sets the ControlXML of the Effect.
		/// </summary>
		/// <value>A value corresponding to the ControlXML of the Effect.</value>
		/// <exception cref="ArgumentNullException">The value specified for a set operation is null.</exception>
		/// <exception cref="ArgumentException">The value specified for a set operation is an empty string.</exception>		
		public string ControlXML
		{
			get { return m_controlXML; }
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value", "ControlXml cannot be null.");
				}

				string localValue = value.Trim();

				if (localValue.Length == 0)
				{
					throw new ArgumentException("ControlXML cannot be an empty string.", "value");
				}

				// if != operator.......BAD!
				if (m_controlXML == null || m_controlXML.Equals(localValue, StringComparison.CurrentCulture) == false)
				{
					m_controlXML = localValue;
					m_isDirty = true;
				}
			}
		}

		/// <summary>
		/// Gets or sets the label of the Effect.
		/// </summary>
		/// <value>A value corresponding to the label of the Effect.</value>
		/// <exception cref="ArgumentNullException">The value specified for a set operation is null.</exception>
		/// <exception cref="ArgumentException">The value specified for a set operation is an empty string.</exception>
		public string Label
		{
			get
			{
				return m_label;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value", "Label cannot be null.");
				}

				if (value.Trim().Length == 0)
				{
					throw new ArgumentException("Label cannot be an empty string.", "value");
				}

				if (m_label != value)
				{
					m_label = value.Trim();
					m_isDirty = true;
				}
			}
		}	    

		/// <summary>
		/// Gets or sets the Category of the Effect.
		/// </summary>
		/// <value>The id of the Category to which this Effect belongs.</value>
		public Guid CategoryId
		{
			get
			{
				// A missing category is reported as Guid.Empty, and setting Guid.Empty stores
				// null. Empty and null therefore mean the same thing on both sides.
				return m_categoryId.GetValueOrDefault(Guid.Empty);
			}
			set
			{
				// if == operator.......I AM using a NULLABLE!
				if (value == Guid.Empty && m_categoryId.HasValue == true)
				{
					m_categoryId = null;
					m_isDirty = true;
				}
				// cannot manually set to SpecialCategory
				else if (value == DomainConstants.SpecialCategoryId)
				{
					throw new ArgumentException("Cannot set CategoryId to the SpecialCategoryId");
				}
				else if (value != Guid.Empty && (m_categoryId == null || m_categoryId != value))
				{
					m_categoryId = value;
					m_isDirty = true;
				}
			}
		}

		/// <summary>
		/// Gets or sets the license of the Effect.
		/// </summary>
		/// <value>The id of the license of the Effect.</value>
		public Guid? LicenseId
		{
			get
			{
				return m_licenseId;
			}
			set
			{
				m_licenseId = value;
				m_isDirty = true;
			}
		}
        	
		/// <summary>
		/// Gets or sets the property flag of the Effect.  This flag specifies certain characteristics.
		/// </summary>
		/// <value>An integer value used to specify certain characteristics of the Effect.</value>
		/// <exception cref="ArgumentOutOfRangeException">The value specified for a set operation is negative.</exception>
		public int PropertyFlag
		{
			get { return m_propertyFlag; }
			set
			{
				if (value < 0)
				{
					throw new ArgumentOutOfRangeException("value", "Property Flag must be greater than or equal to zero.");
				}
				// if != operator.......BAD!
				if (m_propertyFlag != value)
				{
					m_propertyFlag = value;
					m_isDirty = true;
				}
			}
		}

		/// <summary>
		/// Gets the SWF API version of the Effect.
		/// </summary>
		/// <value>A value corresponding to the SWF API version of the Effect.</value>
		public Version SwfApiVersion
		{
			get
			{
				// The getter fills in the default on first read, so the value written by Insert
				// and Update depends on whether something read this property beforehand.
				if (m_swfApiVersion == null)
				{
					m_swfApiVersion = DomainConstants.CurrentEffectSwfApiVersion;
				}
				return m_swfApiVersion;
			}
			private set
			{
				if (value != null)
				{
					if (m_swfApiVersion == null)
					{
						m_swfApiVersion = DomainConstants.CurrentEffectSwfApiVersion;
					}
					// The version only moves forward. A lower value than the current one is
					// ignored, and an unset field starts at the current SWF API version. For
					// example, with a current version of 2.0, setting 1.5 leaves 2.0 and setting
					// 3.0 stores 3.0.
					if (value >= m_swfApiVersion)
					{
						m_swfApiVersion = value;
					}
				}
			}
		}

		/// <summary>
		/// Gets the version of the Effect.
		/// </summary>
		/// <value>A value corresponding to the version of the Effect.</value>
		public Version EffectVersion
		{
			get
			{
				if (m_effectVersion == null)
				{
					m_effectVersion = new Version(0,0,0,0);
				}
				return m_effectVersion;
			}
			private set
			{
				if (value != null)
				{
					if (m_effectVersion == null)
					{
						m_effectVersion = new Version(0, 0, 0, 0);
					}
					// The version only moves forward from 0.0.0.0. A lower value is silently
					// ignored. The private constructor seeds the current effect version, so a new
					// effect can never go below it.
					if (value >= m_effectVersion)
					{
						m_effectVersion = value;
					}
				}
			}
		}
		/// <summary>
		/// Gets or sets the SWF of the Effect.
		/// </summary>
		/// <value>A ResourceDTO corresponding to the SWF of the Effect.</value>
		/// <exception cref="ArgumentNullException">The value specified for a set operation is null.</exception>
		public ResourceDTO EffectSWF
		{
			get
			{
				if (m_effectSWF == null)
				{
					m_effectSWF = GetResource(ResourceType.EffectSWF);
				}
				
				// A cached resource is returned only when it has content and the right type.
				// Otherwise the cache is cleared so the next read queries again.
				if (m_effectSWF != null && m_effectSWF.ResourceItem != null 
					&& m_effectSWF.ResourceType == ResourceType.EffectSWF)
				{
					return m_effectSWF;
				}
				else
				{
					m_effectSWF = null;
					return m_effectSWF;
				}
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value", "Effect SWF cannot be null.");
				}

				if (value.ResourceType != ResourceType.EffectSWF)
				{
					throw new ArgumentException("Unable to set Effect SWF to resource that is not a EffectSWF resource type.", "value");
				}

				if (value.ResourceItem == null)
				{
					throw new ArgumentException("Unable to set Effect SWF to resource DTO with null resource item.", "value");
				}

				m_effectSWF = value;
				m_syncResources = true;
				m_isDirty = true;

				// The previous SWF entry is removed before the new one is added, so the list holds
				// at most one SWF resource.
				ResourceDTO current = GetResource(ResourceType.EffectSWF);
				if (current != null)
				{
					m_resources.Remove(current);
				}

				AddResourceBase(m_effectSWF);
			}
		}

		/// <summary>
		/// Gets or sets the Icon of the Effect.
		/// </summary>
		/// <value>An Image value corresponding to the Icon of the Effect.</value>
		public Image Icon
		{
			get
			{
				if (this.IconDTO == null)
				{
					this.IconDTO = this.GetIcon(ResourceType.EffectSmallIcon);
				}
				
				if (this.IconDTO != null && this.IconDTO.ResourceItem != null 
					&& this.IconDTO.ResourceType == ResourceType.EffectSmallIcon)
				{
					// A new Bitmap is built on every read from the stored bytes. The caller owns
					// the returned image.
					Bitmap icon = new Bitmap(new MemoryStream(this.IconDTO.ResourceItem));
					return icon;
				}
				else
				{
					this.IconDTO = null;
					return null;
				}
			}
			set
			{
				SetIcon(value);
			}
		}

		/// <summary>
		/// Gets or sets the icon resource of the Effect.
		/// </summary>
		/// <value>An icon ResourceDTO value corresponding to the icon of the Effect.</value>
		public ResourceDTO IconDTO
		{
			get
			{
				if (m_icon == null)
				{
					m_icon = GetResource(ResourceType.EffectSmallIcon);
				}
				
				if (m_icon != null && m_icon.ResourceItem != null 
					&& m_icon.ResourceType == ResourceType.EffectSmallIcon)
				{
					return m_icon;
				}
				else
				{
					m_icon = null;
					return m_icon;
				}
			}
			set
			{
				if (value == null)
				{
					// Passing null removes the icon from the list. Removing a missing entry is a
					// no-op in List.Remove, which returns false.
					m_resources.Remove(ResourceDTO.GetResource(ResourceType.EffectSmallIcon, m_resources));
					m_icon = null;
					m_syncResources = true;
					return;
				}
				
				if (value.ResourceType != ResourceType.EffectSmallIcon)
				{
					throw new ArgumentException("Unable to set Effect Icon to resource that is not a EffectIcon resource type.", "value");
				}
				
				if (value.ResourceItem == null)
				{
					throw new ArgumentNullException("value", "Unable to set Effect Icon to resource DTO with null resource item.");
				}
				
				m_icon = value;
				m_syncResources = true;
				m_isDirty = true;

				ResourceDTO current = GetResource(ResourceType.EffectSmallIcon);
				if (current != null)
				{
					m_resources.Remove(current);
				}

				AddResourceBase(m_icon);
			}
		}

		/// <summary>
		/// Gets or sets the logo resource of the Effect.
		/// </summary>
		/// <value>A logo ResourceDTO value corresponding to the logo of the Effect.</value>
		public ResourceDTO LogoDTO
		{
			get
			{
				if (m_logo == null)
				{
					m_logo = GetResource(ResourceType.EffectLogo);
				}

				if (m_logo != null && m_logo.ResourceItem != null 
					&& m_logo.ResourceType == ResourceType.EffectLogo)
				{
					return m_logo;
				}
				else
				{
					m_logo = null;
					return m_logo;
				}
			}
			set
			{
				if (value == null)
				{
					m_resources.Remove(ResourceDTO.GetResource(ResourceType.EffectLogo, m_resources));
					m_logo = null;
					m_syncResources = true;
					return;
				}
				
				if (value.ResourceType != ResourceType.EffectLogo)
				{
					throw new ArgumentException("Unable to set Effect Logo to resource that is not a EffectLogo resource type.");
				}
				
				if (value.ResourceItem == null)
				{
					throw new ArgumentException("Unable to set Effect Logo to resource DTO with null resource item.");
				}
				
				m_logo = value;
				m_syncResources = true;
				m_isDirty = true;

				ResourceDTO current = GetResource(ResourceType.EffectLogo);
				if (current != null)
				{
					m_resources.Remove(current);
				}

				AddResourceBase(m_logo);
			}
		}

		internal bool IsNewRecord
		{
			get { return m_isNewRecord; }
		}
			    
		private ResourceDTO GetIcon(ResourceType resourceType)
		{
			if (m_resources == null || m_resources.Count == 0)
			{
				m_resources = this.GetResources();
			}

			return GetIcon(resourceType, m_resources);
		}

		private static ResourceDTO GetIcon(ResourceType resourceType, List<ResourceDTO> resources)
		{
			return ResourceDTO.GetResource(resourceType, resources);
		}

		private static ResourceDTO GetIcon(ResourceType resourceType, Guid componentId)
		{
			List<ResourceDTO> resources = new List<ResourceDTO>(ResourceDTO.GetListByEffectId(componentId));
			
			return ResourceDTO.GetResource(resourceType, resources);
		}

		/// <summary>
		/// Sets the icon of the Effect.
		/// </summary>
		/// <param name="image">The image containing the icon</param>
		public void SetIcon(Image image)
		{
			if (image == null)
			{
				// A null image is replaced by a blank 75 x 56 bitmap, so an icon resource always
				// gets PNG bytes.
				image = new Bitmap(75, 56);
			}

			// This looks up the icon stored in the database for this id rather than the in-memory
			// list. An existing resource is updated in place so it keeps its id.
			ResourceDTO iconResource = GetIcon(ResourceType.EffectSmallIcon, this.Id);

			// if an icon corresponding a ResourceDTO of type Icon does not already exist for this effect, then create one
			if (iconResource == null)
			{
				iconResource = new ResourceDTO(ResourceType.EffectSmallIcon);
				iconResource.Path = "SmallIcon.png";
			}

			using (MemoryStream stream = new MemoryStream())
			{
				image.Save(stream, ImageFormat.Png);
				iconResource.ResourceItem = stream.ToArray();
			}

			if (this.m_resources == null)
			{
				this.m_resources = GetResources();
			}

			// Any icon already in memory is swapped for this one, so only one small-icon resource
			// is synchronized.
			this.m_icon = iconResource;
			this.m_resources.Remove(ResourceDTO.GetResource(ResourceType.EffectSmallIcon, this.m_resources));
			this.m_resources.Add(iconResource);
			this.m_syncResources = true;
			this.m_isDirty = true;
		}

		/// <summary>
		/// Gets the default resources of the Effect.
		/// </summary>
		/// <value>An array of ResourceDTOs corresponding to the default resources of the Effect.</value>
		public ReadOnlyCollection<ResourceDTO> DefaultResources
		{
			get
			{
				// An empty list is treated as not loaded and read from the database again. A list
				// that was deliberately emptied will therefore be refilled.
				if (m_resources == null || m_resources.Count == 0)
				{
					m_resources = this.GetResources();
				}

				List<ResourceDTO> defaultResources = new List<ResourceDTO>(m_resources.Count);
				foreach (ResourceDTO resource in m_resources)
				{
					if (resource.ResourceType == ResourceType.EffectDefaultResource)
					{
						defaultResources.Add(resource);
					}
				}
				return defaultResources.AsReadOnly();
			}
		}

		/// <summary>
		/// Gets the date the Effect was created
		/// </summary>
		/// <value>A DateTime value corresponding to the date the Effect was created</value>
		public DateTime CreateDate
		{
			get { return m_createDate; }
			private set { m_createDate = value; }
		}

		/// <summary>
		/// Gets the modification date
		/// </summary>
		/// <value>A DateTime value corresponding to the date the Effect was modified</value>
		public DateTime ModifyDate
		{
			get { return m_modifyDate; }
		}

		/// <summary>
		/// Gets or sets whether the Effect is immutable.
		/// </summary>
		/// <value>A value indicating whether or not the Effect is immutable.</value>
		public bool IsImmutable
		{
			get
			{
				// Bit 0x1 marks the effect immutable, 0x2 marks it default and 0x4 shows it on the
				// menu. The setters go through PropertyFlag, so changing a bit marks the effect
				// dirty.
				return ((this.PropertyFlag & 0x1) > 0);
			}
			set
			{
				if (value == false)  // turn off immutable bit
				{
					if ((this.PropertyFlag & 0x1) > 0)  // is_immutable bit enabled
					{
						// XOR clears the bit only because the check above guarantees it is set.
						// Without that check, XOR would turn the bit on.
						this.PropertyFlag ^= 0x1;	// toggle off the immutable bit
					}
				}
				else  // turn on the immutable bit
				{
					this.PropertyFlag |= 0x1;	// toggle on the immutable bit
				}
			}
		}

		/// <summary>
		/// Gets or sets whether the Effect is default.
		/// </summary>
		/// <value>A value indicating whether or not the Effect is default.</value>
		public bool IsDefault
		{
			get
			{
				return ((this.PropertyFlag & 0x2) > 0);
			}
			set
			{
				if (value == false)  // turn off default bit
				{
					if ((this.PropertyFlag & 0x2) > 0)  // is_default bit enabled
					{
						this.PropertyFlag ^= 0x2;	// toggle off the default bit
					}
				}
				else  // turn on the default bit
				{
					this.PropertyFlag |= 0x2;	// toggle on the default bit
				}
			}
		}
		
		/// <summary>
		/// Gets or sets whether the Effect is shown on the menu
		/// </summary>
		/// <value>A value indicating whether or not the Effect is to be shown on the menu.</value>
		public bool IsShownOnMenu
		{
			get
			{
				return ((this.PropertyFlag & 0x4) > 0);
			}
			set
			{
				if (value == false)  // turn off the show bit
				{
					if ((this.PropertyFlag & 0x4) > 0)  // is_shown bit enabled
					{
						this.PropertyFlag ^= 0x4;	// toggle off the is shown bit
					}
				}
				else  // turn on the is shown bit
				{
					this.PropertyFlag |= 0x4;	// toggle on the is shown bit
				}
			}
		}

		#endregion		
		#region Method(s)

		/// <summary>
		/// Returns a string representing the instance of EffectDTO.
		/// </summary>
		/// <returns>A string representation of EffectDTO.</returns>
		public override string ToString()
		{
			return this.Name;
		}

		/// <summary>
		/// Determines whether the specified object is equal to the current EffectDTO.
		/// </summary>
		/// <param name="obj">The object to compare with the current EffectDTO.</param>
		/// <returns>true if the specified object is equal to the current EffectDTO; otherwise, false.</returns>
		public override bool Equals(object obj)
		{
			EffectDTO effect = obj as EffectDTO;
			if (effect != null)
			{
				// Equality is by Id alone. CreateList uses this to drop duplicate rows with the
				// same EffectId.
				if (effect.Id.Equals(this.Id))
				{
					return true;
				}
			}
			return false;
		}

        /// <summary>
        /// Serves as a hash function for a particular type - <see cref="GetHashCode"/>
        /// </summary>
        /// <returns>A hash code for the current <see cref="T:EffectDTO"/>.</returns>
		public override int GetHashCode()
		{
			return m_id.GetHashCode();
		}

        /// <summary>
        /// Returns an integer that indicates whether the current instance precedes, follows, or occurs in the same position in the sort order as the specified effect object.
        /// </summary>
        /// <param name="other"><see cref="EffectDTO"/> to be compared to the current instance of <see cref="EffectDTO"/>.</param>
        /// <returns>An integer that indicates whether the name of this instance sorts before, after, or the same as the name of the other effect.</returns>
		/// <seealso cref="IComparable&lt;T&gt;"/>
		public int CompareTo(EffectDTO other)
		{
			if (other != null)
			{
				// Sorting is by Name with the current culture. Any effect sorts after null.
				return this.Name.CompareTo(other.Name);
			}
			return 1;
		}
	        
		/// <summary>
		/// Saves the Effect to the repository.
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

				// The row and its resource links are written in one transaction. If any step
				// throws, nothing is committed, and the connection is closed in the finally block
				// either way.
				transaction = connection.BeginTransaction();

				using (SqlCeCommand command = connection.CreateCommand())
				{
					command.Transaction = transaction;
					command.CommandType = CommandType.Text;

					this.Save(command);
				}
				transaction.Commit();
			}
			finally
			{
				if (transaction != null)
				{
					transaction.Dispose();
				}
				CeService.CloseConnection(connection);
			}			
		}
	    
		/// <summary>
		/// Deletes the Effect from the repository.
		/// </summary>
		public void Delete()
		{
			// An empty id has never been stored, so there is nothing to delete.
			if (m_id == Guid.Empty)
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

				using (SqlCeCommand command = connection.CreateCommand())
				{
					command.Transaction = transaction;
					command.CommandType = CommandType.Text;

					// The resource list is read before the links are removed, because afterwards
					// the link table can no longer find them.
					List<ResourceDTO> resources = this.GetResources();
					
					// Cleanup EffectResource table
					LinkerDTO.DeleteEffectResourceByEffect(command, m_id);

					// Delete Effect
					command.Parameters.Clear();
					command.CommandText = @"DELETE FROM Effect WHERE (EffectId = @effectId)";
					command.Parameters.Add(CeService.CreateParameter("EffectId", "@effectId", m_id, false));
					command.ExecuteNonQuery();					

					// Cleanup unused resources
					foreach (ResourceDTO resource in resources)
					{
						// A resource is deleted only when no other effect or owner still uses it,
						// since resources can be shared.
						if (resource.IsBeingUsed(m_id, DTOType.Effect) == false)
						{
							resource.Delete(command);
						}
					}
					transaction.Commit();
				}
			}
			finally
			{
				if (transaction != null)
				{
					transaction.Dispose();
				}
				CeService.CloseConnection(connection);
			}
		}

		/// <summary>
		/// Adds a default resource for the Effect.
		/// </summary>
		/// <param name="resource">a resource to associate with the Effect</param>
		/// <exception cref="ArgumentNullException">The value specified for a set operation is null.</exception>
		/// <exception cref="OperationNotAllowedException">The resource specified is not a default resource.</exception>
		public void AddResource(ResourceDTO resource)
		{
			if (resource == null)
			{
				throw new ArgumentNullException("resource");
			}
			if (resource.ResourceType != ResourceType.EffectDefaultResource)
			{
				throw new OperationNotAllowedException("Unable to add a non default resource");
			}

			AddResourceBase(resource);
		}

		/// <summary>
		/// Removes a default resource for the Effect.
		/// </summary>
		/// <param name="resource">a resource to remove from the Effect</param>
		/// <exception cref="ArgumentNullException">The value specified for a set operation is null.</exception>
		/// <exception cref="OperationNotAllowedException">The resource specified is not a default resource.</exception>
		public void RemoveResource(ResourceDTO resource)
		{
			if (resource == null)
			{
				throw new ArgumentNullException("resource");
			}
			if (resource.ResourceType != ResourceType.EffectDefaultResource)
			{
				throw new OperationNotAllowedException("Unable to remove a non default resource");
			}

			// Only the in-memory list changes here. The stored link and resource are removed by
			// SyncResources on the next Save.
			m_resources.Remove(resource);
			m_syncResources = true;
		}

		#endregion		
		#region Static Method(s)
		/// <summary>
		/// Returns the specified Effect.
		/// </summary>
		/// <param name="id">The Id of the Effect.</param>
		/// <returns>An Effect.</returns>
		public static Effect GetEffect(Guid id)
		{
			if (id == Guid.Empty)
			{
				return null;
			}

			EffectDTO dto = Get(id);

			return NewEffect(dto);
		}

		/// <summary>
		/// Gets an array of Effect.
		/// </summary>
		/// <returns>An array of Effect.</returns>
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		public static List<Effect> GetEffectList()
		{
			List<Effect> returnArray = new List<Effect>();
			Effect effect = null;

			foreach (EffectDTO effectDTO in GetList())
			{
				effect = NewEffect(effectDTO);
				if (effect != null)
				{
					returnArray.Add(effect);
				}
			}
			return returnArray;
		}

		/// <summary>
		/// Convenience method for creating an <see cref="T:Effect"/> from a <see cref="EffectDTO"/>.
		/// </summary>
		/// <param name="effectDTO">A <see cref="EffectDTO"/>.</param>
		/// <returns></returns>
		private static Effect NewEffect(EffectDTO effectDTO)
		{
			if (effectDTO == null)
			{
				return null;
			}

			Effect effect = new Effect(effectDTO.Id, effectDTO.CreateDate);
			effect.Author = effectDTO.Author;
			effect.Description = effectDTO.Description;
			effect.Name = effectDTO.Name;
			effect.ClassPath = effectDTO.Path;
			effect.Label = effectDTO.Label;
			effect.ModifyDate = effectDTO.ModifyDate;

			// An effect with no valid SWF resource cannot be converted and is reported as null.
			if (effectDTO.EffectSWF == null)
			{
				return null;
			}
			effect.EffectSWF = effectDTO.EffectSWF.ToFBResource();
			effect.ControlXML = effectDTO.ControlXML;

			if (effectDTO.IconDTO != null)
			{
				effect.Icon = effectDTO.IconDTO.ToFBResource();				
			}

			if (effectDTO.LogoDTO != null)
			{
				effect.Logo = effectDTO.LogoDTO.ToFBResource();
			}

			List<ResourceDTO> resources = new List<ResourceDTO>(effectDTO.DefaultResources);
			List<FBResource> prcResources = new List<FBResource>(resources.Count);
			foreach (ResourceDTO resource in resources)
			{
				prcResources.Add(resource.ToFBResource());
			}
			
			effect.DefaultResources = prcResources;

			return effect;
		}

		/// <summary>
		/// Gets the specified EffectDTO.
		/// </summary>
		/// <param name="id">The Id of the EffectDTO.</param>
		/// <returns>An EffectDTO.</returns>
		public static EffectDTO Get(Guid id)
		{
			if (id == Guid.Empty)
			{
				return null;
			}

			EffectDTO effect = new EffectDTO(id);
			// The id constructor leaves IsNewRecord true when no row was found. That is how a
			// missing effect is turned into null.
			if (effect.IsNewRecord == true)
			{
				return null;
			}

			return effect;
		}

		/// <summary>
		/// Gets an array of effects used by a given model
		/// </summary>
		/// <param name="modelId">The Id of the model</param>
		/// <returns>An array of effects</returns>
		public static List<EffectDTO> GetListByModelId(Guid modelId)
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
					command.CommandText = @"SELECT EffectId FROM ModelEffect
                                          WHERE (ModelId = @modelId)";
					command.Parameters.Add(CeService.CreateParameter("ModelId", "@modelId", modelId, false));

					List<EffectDTO> dtos = new List<EffectDTO>();
					using (SqlCeDataReader reader = command.ExecuteReader())
					{
						while (reader.Read())
						{
							// Get returns null for an id with no Effect row, so this list can
							// contain null entries.
							dtos.Add(EffectDTO.Get(reader.GetGuid(0)));
						}
						reader.Close();
					}
					return dtos;
				}
			}
			finally
			{
				CeService.CloseConnection(connection);
			}
		}

		/// <summary>
		/// Gets an array of effects in a category.
		/// </summary>
		/// <param name="categoryId">The EffectCategoryId of the category.</param>
		/// <returns>An array of EffectDTOs.</returns>
		public static List<EffectDTO> GetListByCategoryId(Nullable<Guid> categoryId)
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
					// SQL needs IS NULL to match a missing category, because = NULL matches
					// nothing. Only the non-null case binds a parameter.
					string test = "IS NULL";

					if (categoryId.HasValue == true)
					{
						test = "= @categoryId";
						command.Parameters.Add(CeService.CreateParameter("EffectCategoryId", "@categoryId", categoryId, false));
					}
					command.CommandText = string.Format(@"SELECT {0} FROM Effect WHERE (EffectCategoryId {1})", sm_columns, test);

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
		/// Gets an array of effects that contain the specified property flags.
		/// </summary>
		/// <param name="propertyFlag">The flags the effects will contain.</param>
		/// <returns>An array of EffectDTOs.</returns>
		public static List<EffectDTO> GetListByPropertyFlagsSet(int propertyFlag)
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
					// A row matches only when every bit of @propertyFlag is already set in its
					// PropertyFlag, because OR-ing in those bits then leaves the value unchanged.
					// For example, with flag 0x5 a stored 0x7 matches (0x7 | 0x5 = 0x7) but 0x6
					// does not (0x6 | 0x5 = 0x7). A flag of 0 matches every row.
					command.CommandText = string.Format(@"SELECT {0} FROM Effect WHERE (PropertyFlag = (PropertyFlag | @propertyFlag))", sm_columns);
					command.Parameters.Add(CeService.CreateParameter("PropertyFlag", "@propertyFlag", propertyFlag, false));

					List<EffectDTO> dtos = new List<EffectDTO>();
					using (SqlCeDataReader reader = command.ExecuteReader())
					{
						while (reader.Read())
						{
							// This selects every column but reads only column 0, which is EffectId
							// because sm_columns lists it first. Each id is then loaded again
							// through Get, so it costs one more query per row.
							dtos.Add(EffectDTO.Get(reader.GetGuid(0)));
						}
						reader.Close();
					}
					return dtos;
				}
			}
			finally
			{
				CeService.CloseConnection(connection);
			}
		}

		/// <summary>
		/// Gets an array of effects that do not contain the specified property flags.
		/// </summary>
		/// <param name="propertyFlag">The flags the effects will not contain.</param>
		/// <returns>An array of effects.</returns>
		public static List<EffectDTO> GetListByPropertyFlagsNotSet(int propertyFlag)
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
					// A row matches only when none of the bits in @propertyFlag are set. For
					// example, with flag 0x3 a stored 0x4 matches (0x4 & 0x3 = 0) but 0x6 does not
					// (0x6 & 0x3 = 0x2). A flag of 0 matches every row.
					command.CommandText = string.Format(@"SELECT {0} FROM Effect WHERE ((PropertyFlag & @propertyFlag) = 0)", sm_columns);
					command.Parameters.Add(CeService.CreateParameter("PropertyFlag", "@propertyFlag", propertyFlag, false));

					List<EffectDTO> dtos = new List<EffectDTO>();
					using (SqlCeDataReader reader = command.ExecuteReader())
					{
						while (reader.Read())
						{
							// Column 0 is EffectId because sm_columns lists it first. Each
							// matching row is reloaded by id through Get.
							dtos.Add(EffectDTO.Get(reader.GetGuid(0)));
						}
						reader.Close();
					}
					return dtos;
				}
			}
			finally
			{
				CeService.CloseConnection(connection);
			}
		}

		/// <summary>
		/// Gets an array of Effects.
		/// </summary>
		/// <returns>An array of Effects.</returns>
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		public static List<EffectDTO> GetList()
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
					command.CommandText = string.Format(@"SELECT {0} FROM Effect", sm_columns);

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

		#endregion
		#region Other Method(s)
	    
		internal void Save(SqlCeCommand command)
		{
			if (this.IsNewRecord)
			{
				// One timestamp feeds both dates, so a new record has equal create and modify
				// times unless either was already set.
				DateTime now = DateTime.Now;

				// A CreateDate copied from the imported effect is kept. Only an unset date is
				// filled in.
				if (m_createDate == DateTime.MinValue)
				{
					m_createDate = now;
				}

				if (m_modifyDate == DateTime.MinValue)
				{
					m_modifyDate = now;
				}

				this.Insert(command);
				m_isDirty = false;
			}
			else if (m_isDirty == true)
			{
				// An update stamps a new modify time and leaves CreateDate unchanged, since Update
				// does not write that column.
				m_modifyDate = DateTime.Now;
				this.Update(command);
				m_isDirty = false;
			}

			// The resources are synced after the row is written so that the EffectResource links
			// point at an existing EffectId.
			if (m_syncResources == true)
			{
				this.SyncResources(command);
				m_syncResources = false;
			}
		}

		private void ImportResources(Effect effect)
		{
			// The list is rebuilt from the imported effect. Anything stored before but not
			// re-added here is deleted by SyncResources.
			m_resources = new List<ResourceDTO>();

			if (effect.EffectSWF != null)
			{
				this.AddResourceBase(GetNonDefaultResource(effect.EffectSWF, ResourceType.EffectSWF));
			}

			if (effect.Icon != null)
			{
				this.AddResourceBase(GetNonDefaultResource(effect.Icon, ResourceType.EffectSmallIcon));
			}

			if (effect.Logo != null)
			{
				this.AddResourceBase(GetNonDefaultResource(effect.Logo, ResourceType.EffectLogo));
			}

			List<FBResource> defaultResources = effect.DefaultResources;
			// Default resources are matched to stored ones by name, so a re-import updates them in
			// place instead of duplicating them.
			foreach (FBResource defaultResource in defaultResources)
			{
				this.AddResourceBase(GetDefaultResource(defaultResource));
			}
		}

		private void Insert(SqlCeCommand command)
		{
			command.Parameters.Clear();
			command.CommandText = @"
INSERT INTO Effect
(	Author
	,Description
	,Name
	,Path
	,Label
	,ControlXML
	,EffectCategoryId
	,LicenseId
	,PropertyFlag
	,SwfApiVersion
	,EffectVersion
	,CreateDate
	,ModifyDate
	,EffectId
)
VALUES
(
	@author
	,@description
	,@name
	,@path
	,@label
	,@controlXML
	,@effectCategoryId
	,@licenseId
	,@properyFlag
	,@swfApiVersion
	,@effectVersion
	,@createDate
	,@modifyDate
	,@effectId
)";

			command.Parameters.Add(CeService.CreateParameter("Author", "@author", m_author, false));
			command.Parameters.Add(CeService.CreateParameter("Description", "@description", m_description, true));
			command.Parameters.Add(CeService.CreateParameter("Name", "@name", m_name, false));
			command.Parameters.Add(CeService.CreateParameter("Path", "@path", m_path, false));
			command.Parameters.Add(CeService.CreateParameter("Label", "@label", m_label, false));
			command.Parameters.Add(CeService.CreateParameter("ControlXML", "@controlXML", m_controlXML, false));
			command.Parameters.Add(CeService.CreateParameter("EffectCategoryId", "@effectCategoryId", m_categoryId, true));
			command.Parameters.Add(CeService.CreateParameter("LicenseId", "@licenseId", m_licenseId, true));
			// The parameter name @properyFlag is spelled to match the placeholder in the SQL text.
			// Both must change together.
			command.Parameters.Add(CeService.CreateParameter("PropertyFlag", "@properyFlag", m_propertyFlag, false));
			command.Parameters.Add(CeService.CreateParameter("SwfApiVersion", "@swfApiVersion", m_swfApiVersion.ToString(), false));
			command.Parameters.Add(CeService.CreateParameter("EffectVersion", "@effectVersion", m_effectVersion.ToString(), false));
			// The parameter is named @CreateDate while the SQL uses @createDate. Binding relies on
			// the provider matching names case-insensitively.
			command.Parameters.Add(CeService.CreateParameter("CreateDate", "@CreateDate", m_createDate, false));
			command.Parameters.Add(CeService.CreateParameter("ModifyDate", "@modifyDate", m_modifyDate, false));
			command.Parameters.Add(CeService.CreateParameter("EffectId", "@effectId", m_id, false));
			
			command.ExecuteNonQuery();
		}

		private void Update(SqlCeCommand command)
		{
			command.Parameters.Clear();
			command.CommandText = @"
UPDATE Effect SET
	Author = @author
	,Description = @description
	,Name = @name
	,Path = @path
	,Label = @label
	,ControlXML = @controlXML
	,EffectCategoryId = @effectCategoryId
	,LicenseId = @licenseId
	,PropertyFlag = @properyFlag
	,SwfApiVersion = @swfApiVersion
	,EffectVersion = @effectVersion
	,ModifyDate = @modifyDate
WHERE (EffectId = @effectId)";

			command.Parameters.Add(CeService.CreateParameter("Author", "@author", m_author, false));
			command.Parameters.Add(CeService.CreateParameter("Description", "@description", m_description, true));
			command.Parameters.Add(CeService.CreateParameter("Name", "@name", m_name, false));
			command.Parameters.Add(CeService.CreateParameter("Path", "@path", m_path, false));
			command.Parameters.Add(CeService.CreateParameter("Label", "@label", m_label, false));
			command.Parameters.Add(CeService.CreateParameter("ControlXML", "@controlXML", m_controlXML, false));
			command.Parameters.Add(CeService.CreateParameter("EffectCategoryId", "@effectCategoryId", m_categoryId, true));
			command.Parameters.Add(CeService.CreateParameter("LicenseId", "@licenseId", m_licenseId, true));
			command.Parameters.Add(CeService.CreateParameter("PropertyFlag", "@properyFlag", m_propertyFlag, false));
			command.Parameters.Add(CeService.CreateParameter("SwfApiVersion", "@swfApiVersion", m_swfApiVersion.ToString(), false));
			command.Parameters.Add(CeService.CreateParameter("EffectVersion", "@effectVersion", m_effectVersion.ToString(), false));
			command.Parameters.Add(CeService.CreateParameter("ModifyDate", "@modifyDate", m_modifyDate, false));
			command.Parameters.Add(CeService.CreateParameter("EffectId", "@effectId", m_id, false));

			command.ExecuteNonQuery();
		}

		
		private void SyncResources(SqlCeCommand command)
		{
			if (m_resources == null) return;

			// These are the links currently stored. Any of them not found by Equals in the
			// in-memory list is unlinked and deleted.
			List<ResourceDTO> resources = GetResources();

			// if a resource previously defined is not a part of the effect's resources, then delete the original
			foreach (ResourceDTO resource in resources)
			{
				if (m_resources.Contains(resource) == false)
				{
					LinkerDTO.DeleteEffectResource(command, Id, resource.Id);
					if (resource.IsBeingUsed(Id, DTOType.Effect) == false)
					{
						resource.Delete(command);
					}
				}
			}

			// Every resource in memory is saved and linked again, so the link save has to tolerate
			// links that already exist.
			foreach (ResourceDTO resource in m_resources)
			{
				resource.Save(command);
				LinkerDTO.SaveEffectResource(command, Id, resource.Id);
			}
		}

		private ResourceDTO GetNonDefaultResource(FBResource effectResource, ResourceType resourceType)
		{
			// An existing stored resource of this type is reused and overwritten, so it keeps its
			// id and link instead of a new one being added.
			ResourceDTO returnResource = ResourceDTO.GetResource(resourceType, GetResources());
			if (returnResource == null)
			{
				returnResource = new ResourceDTO(effectResource, resourceType);
			}
			else
			{
				returnResource.Path = effectResource.FullyQualifiedPath;
				returnResource.LinkToOriginalIfAvailable = effectResource.LinkToFullQualifiedPathIfAvailable;
				returnResource.ResourceItem = effectResource.Resource;
			}
			return returnResource;
		}

		private ResourceDTO GetDefaultResource(FBResource effectResource)
		{
			if (effectResource == null)
			{
				throw new ArgumentNullException("effectResource");
			}

			ResourceDTO returnResource = null;
			
			// see if a resource with this name already exists
			foreach (ResourceDTO resource in this.GetResources())
			{
				if ((resource.ResourceType == ResourceType.EffectDefaultResource) && (resource.Name == effectResource.Name))
				{
					returnResource = resource;
					break;
				}
			}

			// if a resource with the same name does not already exist create a new one
			if (returnResource == null)
			{
				returnResource = new ResourceDTO(effectResource, ResourceType.EffectDefaultResource);
			}
			else
			{
				returnResource.Path = effectResource.FullyQualifiedPath;
				returnResource.LinkToOriginalIfAvailable = effectResource.LinkToFullQualifiedPathIfAvailable;
				returnResource.ResourceItem = effectResource.Resource;
			}
			return returnResource;
		}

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

				using (SqlCeCommand command = connection.CreateCommand())
				{
					command.CommandType = CommandType.Text;
					command.CommandText = @"SELECT ResourceId FROM EffectResource
                                            WHERE EffectId = @effectId";
					command.Parameters.Add(CeService.CreateParameter("EffectId", "@effectId", m_id, false));

					List<ResourceDTO> dtos = new List<ResourceDTO>();
					using (SqlCeDataReader reader = command.ExecuteReader())
					{
						while (reader.Read())
						{
							// The resources are loaded on the same open connection while the
							// reader is still active.
							dtos.Add(ResourceDTO.Get(reader.GetGuid(0), connection));
						}
						reader.Close();
					}
					return dtos;
				}
			}
			finally
			{
				CeService.CloseConnection(connection);
			}
		}

		private ResourceDTO GetResource(ResourceType resourceType)
		{
			// Unlike the getters that test Count, an empty but non-null list is trusted here and
			// not reloaded.
			if (m_resources == null)
			{
				m_resources = this.GetResources();
			}

			return ResourceDTO.GetResource(resourceType, m_resources);
		}

		private void AddResourceBase(ResourceDTO resource)
		{
			if (resource == null)
			{
				throw new ArgumentNullException("resource");
			}

			if (m_resources == null)
			{
				m_resources = this.GetResources();
			}

			// Duplicates are not checked. Callers that replace a resource remove the old entry
			// first.
			m_resources.Add(resource);
			m_syncResources = true;
			m_isDirty = true;
		}

		private static List<EffectDTO> CreateList(SqlCeDataReader reader)
		{
			List<EffectDTO> list = new List<EffectDTO>();
			EffectDTO dto = null;

			while (reader.Read())
			{
				dto = new EffectDTO(reader, false);
				// Rows are de-duplicated by EffectId through Equals. Contains is a linear scan, so
				// building the list is quadratic in the row count.
				if (list.Contains(dto) == false)
				{
					list.Add(dto);
				}
			}

			reader.Close();

			return list;
		}
		#endregion
	}
}
