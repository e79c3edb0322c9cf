namespace Belnotro.ModelComponentDB.Data
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Data;
	using System.Data.SqlServerCe;
	using System.Diagnostics.CodeAnalysis;
	using System.IO;
	using Belnotro.Domain.Management;
	using FBComponent=FenriVel.Domain.Framework.Model.Domain.Model.ComponentResource;
	using FBResource=FenriVel.Domain.Framework.Model.Domain.Model.FBResource;

	/// <summary>
	/// Data transfer object of a resource.
	/// </summary>
	public sealed class ResourceDTO : IComparable<ResourceDTO>
	{
		#region Constant(s)

		/// <summary>
		/// The columns in order: id, type, path, link flag, content, property flag.
		/// </summary>
		private const string sm_columns =
			"\r\n\t[ResourceId]" +
			"\r\n\t,[ResourceTypeId]" +
			"\r\n\t,[Path]" +
			"\r\n\t,[LinkToOriginalIfAvailable]" +
			"\r\n\t,[Resource]" +
			"\r\n\t,[PropertyFlag]";

		#endregion Constant(s)

		#region Field(s)

		private Guid m_id;
		private ResourceType m_resourceType;
		private string m_path;
		private bool m_linkToOriginalIfAvailable;
		private byte[] m_resourceItem; // Object in the DB
		private int m_propertyFlag;
		private bool m_isDirty; // Indicates that we have to save modifications

		/// <summary>
		/// Only the record constructor sets this to false. Rows loaded through the column
		/// constructor still report that they are new.
		/// </summary>
		private bool m_isNewRecord = true;

		#endregion Field(s)

		#region Constructor(s)

		private ResourceDTO()
		{
			this.m_id = Guid.NewGuid();
		}

		public ResourceDTO(ResourceType resourceType) : this()
		{
			// Save also rejects None, so a resource can never be stored with that type.
			if (resourceType == ResourceType.None)
			{
				throw new ArgumentOutOfRangeException("resourceType",
					"Resource cannot be of type None");
			}

			this.ResourceType = resourceType;
		}

		/// <summary>
		/// The Path and ResourceItem setters throw if the resource has a null or blank path or null
		/// content.
		/// </summary>
		public ResourceDTO(FBResource resource, ResourceType resourceType) :
			this(resourceType)
		{
			if (resource == null)
			{
				throw new ArgumentNullException("resource");
			}

			this.Path = resource.FullyQualifiedPath;
			this.LinkToOriginalIfAvailable =
				resource.LinkToFullQualifiedPathIfAvailable;
			this.ResourceItem = resource.Resource;
		}

		/// <summary>
		/// Row constructor. It writes the fields directly so no setter marks the object dirty, and
		/// a loaded row stays clean until a property changes. m_isNewRecord stays true here.
		/// </summary>
		private ResourceDTO(Guid id, int resourceTypeId, string path,
			bool linkToOriginalIfAvailable, byte[] resourceItem,
			int propertyFlag)
		{
			this.m_id = id;
			this.m_resourceType = (ResourceType) resourceTypeId;
			this.m_path = path;
			this.m_linkToOriginalIfAvailable = linkToOriginalIfAvailable;
			this.m_resourceItem = resourceItem;
			this.m_propertyFlag = propertyFlag;
		}

		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		private ResourceDTO(IDataRecord record, bool disposeRecord)
		{
			if (record == null)
			{
				return;
			}

			try
			{
				this.m_isNewRecord = false;
				this.m_id = record.GetGuid(record.GetOrdinal("ResourceId"));
				this.m_resourceType = (ResourceType) record.GetInt32(
					record.GetOrdinal("ResourceTypeId"));
				this.m_path = record.GetString(
					record.GetOrdinal("Path"));
				this.m_linkToOriginalIfAvailable = record.GetBoolean(
					record.GetOrdinal("LinkToOriginalIfAvailable"));
				this.m_propertyFlag = record.GetInt32(
					record.GetOrdinal("PropertyFlag"));
			}
			finally
			{
				if (disposeRecord)
				{
					IDisposable disposer = record as IDisposable;
					if (disposer != null)
					{
						disposer.Dispose();
					}
				}
			}
		}

		#endregion Constructor(s)

		#region Method(s)

		#region Private Method(s)

		/// <summary>
		/// Gets the current data in the database.
		/// </summary>
		/// <param name="id">Id of a resource that will be used to
		/// retrieve data associated with it.</param>
		/// <param name="connection">A connection object to be used for
		/// transaction.</param>
		/// <returns>
		/// A record object filled with the database's
		/// current data.
		/// </returns>
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		private static IDataRecord GetRecord(Guid id, SqlCeConnection connection)
		{
			// Opens its own connection only when none is passed in. A passed connection must
			// already be open.
			if (connection == null)
			{
				connection = CeService.GetConnection();

				if (connection != null)
				{
					CeService.OpenConnection(connection);
				}
				else
				{
					throw new InvalidConnectionException();
				}
			}

			using (SqlCeCommand command = connection.CreateCommand())
			{
				command.CommandType = CommandType.Text;
				command.CommandText = String.Format(
					"SELECT {0} FROM [Resource] WHERE ([ResourceId] = @id)",
					sm_columns);

				command.Parameters.Add(CeService.CreateParameter(
					"id", "@id", id, false));

				// CloseConnection closes the connection once the returned reader is closed. The
				// using block disposes only the command, so the reader is still open when it
				// returns. Returns the reader on the first row, or null when no row matches.
				SqlCeDataReader reader = command.ExecuteReader(
					CommandBehavior.SingleRow | CommandBehavior.CloseConnection);
				while (reader.Read())
				{
					return reader;
				}
			}

			return null;
		}

		#endregion Private Method(s)

		#region MS-Specific Generated Method(s)

		/// <summary>
		/// Returns the name of the resource.
		/// </summary>
		/// <returns>
		/// The file name of the resource path.
		/// </returns>
		public override string ToString()
		{
			return this.Name;
		}

		/// <summary>
		/// Determines whether the specified <see cref="T:System.Object"></see>
		/// is equal to the current <see cref="T:System.Object"></see>.
		/// </summary>
		/// <param name="obj">The <see cref="T:System.Object"></see> to compare
		/// with the current <see cref="T:System.Object"></see>.</param>
		/// <returns>
		/// true if the specified <see cref="T:System.Object"></see>
		/// is equal to the current <see cref="T:System.Object"></see>;
		/// otherwise, false.
		/// </returns>
		public override bool Equals(object obj)
		{
			// Two DTOs are equal only when their ids match. Path and content are not compared, and
			// this keeps Equals in line with GetHashCode.
			ResourceDTO model = obj as ResourceDTO;

			if (model != null)
			{
				if (model.Id.Equals(this.Id))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Serves as a hash function for a particular type.
		/// </summary>
		/// <returns>
		/// A hash code for the current <see cref="T:System.Object"></see>.
		/// </returns>
		public override int GetHashCode()
		{
			return this.m_id.GetHashCode();
		}

		#endregion MS-Specific Generated Method(s)

		#endregion Method(s)

		#region Database Access Method(s)

		#region DTO Methods

		/// <summary>
		/// Create new <see cref="FBComponent"/> from realted data.
		/// </summary>
		/// <returns>A new <see cref="FBComponent"/> object.</returns>
		public FBComponent ToComponentResource()
		{
			return new FBComponent()
			{
				FullyQualifiedPath = this.m_path,
				LinkToFullQualifiedPathIfAvailable = this.m_linkToOriginalIfAvailable,
				Resource = this.m_resourceItem
			};
		}

		/// <summary>
		/// Create new <see cref="FBResource"/> from realted data.
		/// </summary>
		/// <returns>A new <see cref="FBResource"/> object.</returns>
		public FenriVel.Domain.Framework.Model.Domain.Model.FBResource ToFBResource()
		{
			// The path and content are passed to the constructor and then set again in the
			// initializer. The initializer values are the ones that remain.
			return new FenriVel.Domain.Framework.Model.Domain.Model.FBResource(
				this.m_path, this.m_resourceItem)
			{
				FullyQualifiedPath = this.m_path,
				LinkToFullQualifiedPathIfAvailable = this.m_linkToOriginalIfAvailable,
				Resource = this.m_resourceItem
			};
		}

		#endregion DTO Methods

		#region ADO.NET Methods

		#region Public Methods

		/// <summary>
		/// Saves the custom resource to the database.
		/// </summary>
		public void Save()
		{
			if (this.ResourceType == ResourceType.None)
			{
				throw new ModelDatabaseException(
					"Resource cannot be of type None.");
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

				// The insert or update runs in one transaction. If it throws, Commit is skipped
				// and disposing the transaction rolls it back. The connection is closed in every
				// case.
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
		/// Saves the custom resource to the database.
		/// </summary>
		/// <param name="command">SQL command, which will execute as part of
		/// a transaction.</param>
		internal void Save(SqlCeCommand command)
		{
			if (command == null)
			{
				throw new ArgumentNullException("command");
			}

			// The caller owns the connection and any transaction on the command. This overload
			// neither opens nor commits.
			if (command.Connection.State != ConnectionState.Open)
			{
				throw new ArgumentException(
					"Invalid database connection state.", "command");
			}

			// An id that is missing from the table always inserts, even when nothing was changed.
			// Only a row that already exists is skipped when it is not dirty. DoesExists opens its
			// own connection through Get(Guid), outside the command's transaction.
			if (!DoesExists(this.m_id))
			{
				this.Insert(command);
				this.m_isDirty = false;
			}
			else if (this.m_isDirty)
			{
				this.Update(command);
				this.m_isDirty = false;
			}
		}

		/// <summary>
		/// Inserts a new record into the database.
		/// </summary>
		/// <param name="command">SQL command that will run the update.</param>
		private void Insert(SqlCeCommand command)
		{
			// The same command may be used again for several saves, so earlier parameters are
			// cleared first.
			command.Parameters.Clear();
			command.CommandText =
			"\r\nINSERT INTO Resource " +
			"\r\n(" +
			"\r\n\tResourceId" +
			"\r\n\t,ResourceTypeId" +
			"\r\n\t,Path" +
			"\r\n\t,LinkToOriginalIfAvailable" +
			"\r\n\t,Resource" +
			"\r\n\t,PropertyFlag" +
			"\r\n)" +
			"\r\nVALUES" +
			"\r\n(" +
			"\r\n\t@resourceId" +
			"\r\n\t,@resourceTypeId" +
			"\r\n\t,@path" +
			"\r\n\t,@linkToOriginalIfAvaiable" +
			"\r\n\t,@resource" +
			"\r\n\t,@propertyFlag" +
			"\r\n)";

			command.Parameters.Add(CeService.CreateParameter("ResourceId",
				"@resourceId", this.m_id, false));
			command.Parameters.Add(CeService.CreateParameter("ResourceTypeId",
				"@resourceTypeId", (int) this.m_resourceType, false));
			command.Parameters.Add(CeService.CreateParameter("Path",
				"@path", this.m_path, false));
			command.Parameters.Add(CeService.CreateParameter("LinkToOriginalIfAvailable",
				"@linkToOriginalIfAvaiable", this.m_linkToOriginalIfAvailable, false));
			command.Parameters.Add(CeService.CreateParameter("Resource",
				"@resource", this.m_resourceItem, false));
			command.Parameters.Add(CeService.CreateParameter("PropertyFlag",
				"@propertyFlag", this.m_propertyFlag, false));

			command.ExecuteNonQuery();
		}

		/// <summary>
		/// Update an existing record in the database.
		/// </summary>
		/// <param name="command">SQL command that will run the update.</param>
		private void Update(SqlCeCommand command)
		{
			command.Parameters.Clear();
			command.CommandText =
				"\r\nUPDATE Resource SET              " +
				"\r\n\tResourceTypeId = @resourceTypeId" +
				"\r\n\t,Path = @path" +
				"\r\n\t,LinkToOriginalIfAvailable = @linkToOriginalIfAvaiable" +
				"\r\n\t,Resource = @resource" +
				"\r\n\t,PropertyFlag = @propertyFlag" +
				"\r\nWHERE (ResourceId = @resourceId)";

			command.Parameters.Add(CeService.CreateParameter("ResourceTypeId",
				"@resourceTypeId", (int) this.m_resourceType, false));
			command.Parameters.Add(CeService.CreateParameter("Path",
				"@path", this.m_path, false));
			command.Parameters.Add(CeService.CreateParameter("LinkToOriginalIfAvailable",
				"@linkToOriginalIfAvaiable", this.m_linkToOriginalIfAvailable, false));
			command.Parameters.Add(CeService.CreateParameter("Resource",
				"@resource", this.m_resourceItem, false));
			// Parameters are matched by name, so their order here does not have to follow the SQL
			// text.
			command.Parameters.Add(CeService.CreateParameter("ResourceId",
				"@resourceId", this.m_id, false));
			command.Parameters.Add(CeService.CreateParameter("PropertyFlag",
				"@propertyFlag", this.m_propertyFlag, false));

			command.ExecuteNonQuery();
		}

		/// <summary>
		/// Deletes the current record from the database.
		/// </summary>
		public void Delete()
		{
			// An empty id can never have been stored, so there is nothing to delete.
			if (this.m_id == Guid.Empty)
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

					this.Delete(command);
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
		/// Deletes the current record from the database.
		/// </summary>
		/// <param name="command">SQL command, which will execute as part of
		/// a transaction.</param>
		internal void Delete(SqlCeCommand command)
		{
			if (this.m_id == Guid.Empty)
			{
				return;
			}

			if (command == null)
			{
				throw new ArgumentNullException("command");
			}

			if (command.Connection.State != ConnectionState.Open)
			{
				throw new ArgumentException(
					"Invalid database connection state.", "command");
			}

			// Removes only the Resource row. Link rows in ComponentResource, ModelResource or
			// EffectResource are not touched here.
			command.Parameters.Clear();
			command.CommandText = "DELETE FROM Resource WHERE ResourceId = @resourceId";

			command.Parameters.Add(CeService.CreateParameter("ResourceId",
				"@resourceId", this.m_id, false));

			command.ExecuteNonQuery();
		}

		private List<ComponentDTO> GetComponents()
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
					command.CommandText =
						@"SELECT ComponentId FROM ComponentResource
                                            WHERE (ResourceId = @resourceId)";

					command.Parameters.Add(CeService.CreateParameter("ResourceId",
						"@resourceId", this.m_id, false));

					List<ComponentDTO> list = new List<ComponentDTO>();
					using (SqlCeDataReader reader = command.ExecuteReader())
					{
						while (reader.Read())
						{
							list.Add(ComponentDTO.Get(reader.GetGuid(0)));
						}

						reader.Close();
					}

					return list;
				}
			}
			finally
			{
				CeService.CloseConnection(connection);
			}
		}

		private List<ModelDTO> GetModels()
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
					command.CommandText =
						@"SELECT ModelId FROM ModelResource
                                            WHERE(ResourceId = @resourceId)";

					command.Parameters.Add(CeService.CreateParameter("ResourceId",
						"@resourceId", this.m_id, false));

					List<ModelDTO> list = new List<ModelDTO>();
					using (SqlCeDataReader reader = command.ExecuteReader())
					{
						while (reader.Read())
						{
							list.Add(ModelDTO.Get(reader.GetGuid(0)));
						}

						reader.Close();
					}

					return list;
				}
			}
			finally
			{
				CeService.CloseConnection(connection);
			}
		}
		#endregion Public Methods

		#region Static Methods

		#region Get Methods

		/// <summary>
		/// Get a resource from the database.
		/// </summary>
		/// <param name="id">Id of the resource to retrieve.</param>
		/// <returns>A ResourceDTO that was retrieved from the database
		/// whthin the passed in GUID. If the GUID was empty returns null.
		/// </returns>
		public static ResourceDTO Get(Guid id)
		{
			if (id == Guid.Empty)
			{
				return null;
			}

			ResourceDTO resource = null;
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

				resource = Get(id, connection);
			}
			finally
			{
				CeService.CloseConnection(connection);
			}

			return resource;
		}

		/// <summary>
		/// Get a resource from the database.
		/// </summary>
		/// <param name="id">Id of the resource to retrieve.</param>
		/// <param name="connection">Connection to DB.</param>
		/// <returns>A ResourceDTO that was retrieved from the database
		/// whthin the passed in GUID. If the GUID was empty returns null.
		/// </returns>
		internal static ResourceDTO Get(Guid id, SqlCeConnection connection)
		{
			if (id == Guid.Empty)
			{
				return null;
			}

			if (connection == null)
			{
				throw new ArgumentNullException("connection");
			}

			using (SqlCeCommand command = connection.CreateCommand())
			{
				command.CommandType = CommandType.Text;
				command.CommandText =
					@"SELECT ResourceId, ResourceTypeId, Path, 
                    LinkToOriginalIfAvailable, Resource, PropertyFlag
                    FROM Resource WHERE (ResourceId = @id)";

				command.Parameters.Add(CeService.CreateParameter("id",
					"@id", id, false));

				ResourceDTO resource = null;
				using (SqlCeDataReader reader = command.ExecuteReader())
				{
					// SingleRow is not requested, but ResourceId is expected to be unique, so only
					// the first row is used.
					bool success = reader.Read();
					if (success)
					{
						resource = GetResourceFromReader(reader);
					}

					reader.Close();
					return resource;
				}
			}
		}

		/// <summary>
		/// Returns the first resource in the list with the given type, or null when there is none.
		/// The list is searched in memory, and null entries are not allowed.
		/// </summary>
		internal static ResourceDTO GetResource(ResourceType resourceType,
			List<ResourceDTO> resources)
		{
			if (resourceType == ResourceType.None)
			{
				return null;
			}

			if (resources != null)
			{
				foreach (ResourceDTO resource in resources)
				{
					if (resource.ResourceType == resourceType)
					{
						return resource;
					}
				}
			}

			return null;
		}
		#endregion Get Methods

		#region GetList Methods

		/// <summary>
		/// Gets a list of resources based on their type.
		/// </summary>
		/// <param name="resourceType">The resource type for the list.
		/// </param>
		/// <returns>A list of resources whose resource type matches
		/// the parameter. If the <c>resourceType</c> is <c>None</c>,
		/// returns an empty list.</returns>
		public static ReadOnlyCollection<ResourceDTO> GetList(
			ResourceType resourceType)
		{
			if (resourceType == ResourceType.None)
			{
				// No row is ever saved with type None, so the database is not queried.
				return new List<ResourceDTO>().AsReadOnly();
			}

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
					command.CommandText =
						@"SELECT ResourceId, ResourceTypeId, Path, 
                                            LinkToOriginalIfAvailable, Resource, PropertyFlag
                                            FROM Resource
                                            WHERE (ResourceTypeId = @typeId)";

					command.Parameters.Add(CeService.CreateParameter("ResourceTypeId",
						"@typeId", (int) resourceType, false));

					using (SqlCeDataReader reader = command.ExecuteReader())
					{
						return CreateResourceList(reader).AsReadOnly();
					}
				}
			}
			finally
			{
				CeService.CloseConnection(connection);
			}
		}

		/// <summary>
		/// Gets a list of all resources in the database.
		/// </summary>
		/// <returns>A list of all resources in the database.
		/// </returns>
		public static ReadOnlyCollection<ResourceDTO> GetList()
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
					command.CommandText =
						@"SELECT ResourceId, ResourceTypeId, Path, 
                                            LinkToOriginalIfAvailable, Resource, PropertyFlag
                                            FROM Resource";

					using (SqlCeDataReader reader = command.ExecuteReader())
					{
						return CreateResourceList(reader).AsReadOnly();
					}
				}
			}
			finally
			{
				CeService.CloseConnection(connection);
			}
		}

		internal static ReadOnlyCollection<ResourceDTO> GetListByModelId(Guid modelId)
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
					command.CommandText =
						@"SELECT ResourceId FROM ModelResource
                                            WHERE (ModelId = @modelId)";
				
					command.Parameters.Add(CeService.CreateParameter("ModelId",
						"@modelId", modelId, false));

					List<ResourceDTO> resources = new List<ResourceDTO>();
					ResourceDTO resource = null;
					using (SqlCeDataReader reader = command.ExecuteReader())
					{
						while (reader.Read())
						{
							// Each id is loaded with a second command on the same open connection
							// while this reader is still reading. Ids that have no Resource row
							// are dropped without notice.
							resource = Get(reader.GetGuid(0), connection);
							if (resource != null)
							{
								resources.Add(resource);
							}
						}

						reader.Close();
					}

					return resources.AsReadOnly();
				}
			}
			finally
			{
				CeService.CloseConnection(connection);
			}
		}

		internal static ReadOnlyCollection<ResourceDTO> GetListByComponentId(
			Guid componentId)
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
					command.CommandText =
						@"SELECT ResourceId FROM ComponentResource
                                            WHERE (ComponentId = @componentId)";
				
					command.Parameters.Add(CeService.CreateParameter("ComponentId",
						"@componentId", componentId, false));

					List<ResourceDTO> resources = new List<ResourceDTO>();
					ResourceDTO resource = null;
					using (SqlCeDataReader reader = command.ExecuteReader())
					{
						while (reader.Read())
						{
							resource = Get(reader.GetGuid(0), connection);
							if (resource != null)
							{
								resources.Add(resource);
							}
						}

						reader.Close();
					}

					return resources.AsReadOnly();
				}
			}
			finally
			{
				CeService.CloseConnection(connection);
			}
		}

		internal static ReadOnlyCollection<ResourceDTO> GetListByEffectId(
			Guid effectId)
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
					command.CommandText =
						@"SELECT ResourceId FROM EffectResource
                                            WHERE (EffectId = @effectId)";
				
					command.Parameters.Add(CeService.CreateParameter("EffectId",
						"@effectId", effectId, false));

					List<ResourceDTO> resources = new List<ResourceDTO>();
					ResourceDTO resource = null;
					using (SqlCeDataReader reader = command.ExecuteReader())
					{
						while (reader.Read())
						{
							resource = Get(reader.GetGuid(0), connection);
							if (resource != null)
							{
								resources.Add(resource);
							}
						}

						reader.Close();
					}

					return resources.AsReadOnly();
				}
			}
			finally
			{
				CeService.CloseConnection(connection);
			}
		}
		#endregion GetList Methods

		#region IsBeingUsed Method(s)

		/// <summary>
		/// Reports whether any component or model other than the one being ignored still links to
		/// this resource. Example: one component link plus typeToIgnore Model returns true, because
		/// only a Model id can be ignored at that point. Effect links are not counted.
		/// </summary>
		internal bool IsBeingUsed(Guid idToIgnore, DTOType typeToIgnore)
		{
			List<ComponentDTO> components = this.GetComponents();
			
			// Two or more component links can never all be the ignored item, so the resource is in
			// use.
			if (components.Count > 1)
			{
				return true;
			}

			if ((components.Count == 1) &&
				(typeToIgnore != DTOType.Component))
			{
				return true;
			}
			
			if ((components.Count == 1) &&
				(typeToIgnore == DTOType.Component) &&
				(components[0].Id != idToIgnore))
			{
				return true;
			}

			// Models are read only when no component link remains after the ignored item is taken
			// out.
			List<ModelDTO> models = this.GetModels();
			
			if (models.Count > 1)
			{
				return true;
			}

			if ((models.Count == 1) &&
				(typeToIgnore != DTOType.Model))
			{
				return true;
			}
			
			if ((models.Count == 1) &&
				(typeToIgnore == DTOType.Model) &&
				(models[0].Id != idToIgnore))
			{
				return true;
			}

			return false;
		}
		#endregion IsBeingUsed Method(s)

		#region Misc. Helper Method(s)

		/// <summary>
		/// Determines whether the record already exists in the database.
		/// </summary>
		/// <param name="id">Id of the record to check.</param>
		/// <returns>True if a record already exists in the database with
		/// the passed in id.</returns>
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		private static bool DoesExists(Guid id)
		{
			// Every constructor except the record constructor gives a fresh id, so an empty id
			// means no row.
			if (id == Guid.Empty)
			{
				return false;
			}

			if (Get(id) == null)
			{
				return false;
			}

			return true;
		}

		private static List<ResourceDTO> CreateResourceList(SqlCeDataReader reader)
		{
			List<ResourceDTO> resources = new List<ResourceDTO>();

			while (reader.Read())
			{
				resources.Add(GetResourceFromReader(reader));
			}

			reader.Close();
			return resources;
		}

		private static ResourceDTO GetResourceFromReader(SqlCeDataReader reader)
		{
			// Reads by column position, so the SELECT column order must stay Id, type, path, link
			// flag, content, property flag. GetString and the byte[] cast throw if Path or
			// Resource is DBNull.
			return new ResourceDTO(
				reader.GetGuid(0),
				reader.GetInt32(1),
				reader.GetString(2),
				reader.GetBoolean(3),
				(byte[]) reader.GetValue(4),
				reader.GetInt32(5)
			);
		}
		#endregion Misc. Helper Method(s)
		#endregion Static Methods

		#endregion ADO.NET Methods

		#endregion Database Access Method(s)

		#region Propert(ies)

		/// <summary>
		/// Gets the id.
		/// </summary>
		/// <value>The id of the item.</value>
		public Guid Id
		{
			get { return this.m_id; }
		}

		/// <summary>
		/// Gets or sets the resource type.
		/// </summary>
		/// <value>The resource type.</value>
		public ResourceType ResourceType
		{
			get { return this.m_resourceType; }
			private set
			{
				if (this.m_resourceType != value)
				{
					this.m_resourceType = value;
					this.m_isDirty = true;
				}
			}
		}

		/// <summary>
		/// Gets the resourec name.
		/// </summary>
		/// <value>The resource name.</value>
		public string Name
		{
			get
			{
				// Example: a path of "C:\media\logo.png" gives "logo.png". A path that ends with a
				// separator gives an empty name.
				if (this.m_path != null)
				{
					return System.IO.Path.GetFileName(this.m_path);
				}
				else
				{
					return String.Empty;
				}
			}
		}

		/// <summary>
		/// Gets or sets the path.
		/// </summary>
		/// <value>The path.</value>
		/// <exception cref="ArgumentNullException">Path cannot be
		/// <c>null</c>.</exception>
		/// <exception cref="ArgumentException">Path cannot be an
		/// empty string.</exception>
		public string Path
		{
			get { return this.m_path; }
			[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
				MessageId = "0", Justification = "Throw the exception.")]
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value",
						"Path cannot be null.");
				}

				// Surrounding white space is trimmed, so "  a.png " is stored as "a.png". A value
				// made only of spaces is rejected.
				string newValue = value.Trim();
				if (newValue.Length == 0)
				{
					throw new ArgumentException(
						"Path cannot be an empty string.", "value");
				}

				// Use a complete case insensitive comparison operation here.
				if (this.m_path == null ||
					!this.m_path.Equals(newValue, StringComparison.CurrentCultureIgnoreCase))
				{
					this.m_path = newValue;
					this.m_isDirty = true;
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether 
		/// [link to original if available].
		/// </summary>
		/// <value>
		/// 	<c>true</c> if [link to original if available]; otherwise,
		/// <c>false</c>.
		/// </value>
		public bool LinkToOriginalIfAvailable
		{
			get { return this.m_linkToOriginalIfAvailable; }
			set
			{
				if (this.m_linkToOriginalIfAvailable != value)
				{
					this.m_linkToOriginalIfAvailable = value;
					this.m_isDirty = true;
				}
			}
		}

		/// <summary>
		/// Gets or sets the resoure item.
		/// </summary>
		/// <value>The resource item.</value>
		/// <exception cref="ArgumentNullException">Thrown if set to null.
		/// </exception>
		[SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
		public byte[] ResourceItem
		{
			get { return this.m_resourceItem; }
			[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
				MessageId = "0", Justification = "Throwing the exception.")]
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value",
						"ResourceDTO.ResourceItem cannot be null");
				}

				// This compares references, not contents. Assigning a new array with the same
				// bytes still marks the object dirty, and changing the current array in place does
				// not.
				if (this.m_resourceItem != value)
				{
					this.m_resourceItem = value;
					this.m_isDirty = true;
				}
			}
		}

		public int PropertyFlag
		{
			get { return this.m_propertyFlag; }
			set
			{
				// Negative values are rejected, so a stored flag is always zero or more when it is
				// set through this property.
				if (value < 0)
				{
					throw new ArgumentOutOfRangeException("value",
						"Property Flag must be greater than or equal to zero.");
				}
				else if (this.m_propertyFlag != value)
				{
					this.m_propertyFlag = value;
					this.m_isDirty = true;
				}
			}
		}

		#region Helper Propert(ies)
		
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal bool IsNewRecord
		{
			get { return this.m_isNewRecord; }
		}
		#endregion Helper Propert(ies)

		#endregion Propert(ies)

		#region IComparable Member(s)

		/// <summary>
		/// Compares two ResourceDTO objects based on their
		/// real names and resturns a value that indicates the
		/// comparison results.
		/// </summary>
		/// <param name="other">An ResourceDTO object to compare
		/// to the current instance.</param>
		/// <returns>A signed number indicating the relative values of this
		/// instance and the other parameter.
		/// </returns>
		public int CompareTo(ResourceDTO other)
		{
			// Orders by file name, using culture-sensitive comparison. Any instance sorts after
			// null.
			if (other != null)
			{
				return this.Name.CompareTo(other.Name);
			}
			else
			{
				return 1;
			}
		}
		#endregion  IComparable Member(s)
	}
}
