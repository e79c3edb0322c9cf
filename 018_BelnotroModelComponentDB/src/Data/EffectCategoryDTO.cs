/*
 * Loads and saves rows of the EffectCategory table. A Guid constructor reads one record through
 * the inherited GetRecord and disposes it, and the list methods build one object per reader row
 * through CreateList. Insert, Update and Delete hold the table-specific SQL for the inherited
 * fields, and IsImmutable reads and writes bit 0 of PropertyFlag. The list SELECTs have no ORDER
 * BY, so rows arrive in whatever order the database engine returns them.
 */
using System;
using System.ComponentModel;
using System.Data.SqlServerCe;
using System.Diagnostics.CodeAnalysis;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Data;

namespace Belnotro.ModelComponentDB.Data
{
	/// <summary>
	/// CompareTo compares by Name alone, which lets callers sort the unordered lists this class
	/// returns.
	/// </summary>
	public sealed class EffectCategoryDTO : CategoryDTO, IComparable<EffectCategoryDTO>
	{
		#region Static variables.

		/// <summary>
		/// Used only by GetRecord and Delete. The SQL text below names the table directly.
		/// </summary>
		private const String CategoryTableName = "EffectCategory";

		/// <summary>
		/// Must match the id column given to the base constructor and the WHERE clause in Update.
		/// </summary>
		private const string CategoryIdColumnName = "EffectCategoryId";

		/// <summary>
		/// Column list handed to GetRecord by the Guid constructor. It names the same six columns
		/// the list queries select.
		/// </summary>
		private const string Columns = @"
	[EffectCategoryId],
	[ParentId],
	[Name],
	[Description],
	[DisplayOrder],
	[PropertyFlag]
";

		#endregion

		#region Constructors.

		// Constructor.
		public EffectCategoryDTO()
			: base()
		{
		}

		/// <summary>
		/// Loadtime constructor.
		/// </summary>
		public EffectCategoryDTO(Guid id)
			: this(GetRecord(id, CategoryTableName, CategoryIdColumnName, Columns), true)
		{
		}

		/// <summary>
		/// The disposeRecord argument marks ownership. It is true for a record fetched by GetRecord
		/// and false for a shared reader, whose disposal would stop CreateList after its first row.
		/// </summary>
		private EffectCategoryDTO(IDataRecord record, bool disposeRecord)
			: base(record, false, "EffectCategoryId")
		{
			if (record != null)
			{
				if (disposeRecord)
				{
					IDisposable disposable = record as IDisposable;

					// Records without IDisposable are left as they are.
					if (disposable != null)
					{
						disposable.Dispose();
					}
				}
			}
		}

		#endregion

		#region Properties.

		/// <summary>
		/// If true then the data referenced by this
		/// row cannot be modified in any way.
		/// </summary>
		public bool IsImmutable
		{
			get
			{
				// For example, a flag of 0x00000003 reads as immutable and 0x00000002 does not.
				return (PropertyFlag & 0x00000001) > 0;
			}
			set
			{
				if (value == false)
				{
					// Clear the flag.
					if ((PropertyFlag & 0x00000001) > 0)
					{
						// The bit is toggled only when it is set, so clearing it twice never turns
						// it back on. For example, 0x00000003 becomes 0x00000002.
						this.PropertyFlag ^= 0x00000001;
					}
				}
				else
				{
					// set the flag.
					this.PropertyFlag |= 0x00000001;
				}
			}
		}

		#endregion

		#region Override to CategoryDTO.

		/// <summary>
		/// Delete this item.
		/// </summary>
		public override  void Delete()
		{
			// The inherited two-argument Delete does the work, given this table and its key
			// column.
			Delete(CategoryTableName, CategoryIdColumnName);
		}

		protected override void Insert(SqlCeCommand command)
		{
			// Clears any parameters left on the caller's command so the names added below are the
			// only ones present.
			command.Parameters.Clear();
			command.CommandType = System.Data.CommandType.Text;

			command.CommandText = @"
INSERT INTO [EffectCategory]
(
	[EffectCategoryId]
	,[ParentId]
	,[Name]
	,[Description]
	,[DisplayOrder]
	,[PropertyFlag]
)
VALUES
(
	@id
	,@parentId
	,@name
	,@description
	,@displayOrder
	,@propertyFlag
)";

			// Parameter names must match the placeholders above. The last argument is true only
			// for ParentId, Description and DisplayOrder.
			command.Parameters.Add(CeService.CreateParameter("Id", "@id", Id, false));
			command.Parameters.Add(CeService.CreateParameter("ParentId", "@parentId", ParentId, true));
			command.Parameters.Add(CeService.CreateParameter("Name", "@name", Name, false));
			command.Parameters.Add(CeService.CreateParameter("Description", "@description", Description, true));
			command.Parameters.Add(CeService.CreateParameter("DisplayOrder", "@displayOrder", DisplayOrder, true));
			command.Parameters.Add(CeService.CreateParameter("PropertyFlag", "@propertyFlag", PropertyFlag, false));


			command.ExecuteNonQuery();
		}

		protected override void Update(SqlCeCommand command)
		{
			command.Parameters.Clear();
			command.CommandType = System.Data.CommandType.Text;

			// The key is used only to find the row and is never rewritten. An unmatched Id updates
			// nothing, and the row count is not checked.
			command.CommandText = @"
UPDATE [EffectCategory] SET
	[ParentId] = @parentId
	,[Name] = @name
	,[Description] = @description
	,[DisplayOrder] = @displayOrder
	,[PropertyFlag] = @propertyFlag
WHERE
	([EffectCategoryId] = @id)";


			command.Parameters.Add(CeService.CreateParameter("Id", "@id", Id, false));
			command.Parameters.Add(CeService.CreateParameter("ParentId", "@parentId", ParentId, true));
			command.Parameters.Add(CeService.CreateParameter("Name", "@name", Name, false));
			command.Parameters.Add(CeService.CreateParameter("Description", "@description", Description, true));
			command.Parameters.Add(CeService.CreateParameter("DisplayOrder", "@displayOrder", DisplayOrder, true));
			command.Parameters.Add(CeService.CreateParameter("PropertyFlag", "@propertyFlag", PropertyFlag, false));


			command.ExecuteNonQuery();
		}


		#endregion

		#region Static methods.

		public static EffectCategoryDTO Get(Guid id)
		{
			// Guid.Empty returns null without a database call.
			if (id == Guid.Empty)
			{
				return null;
			}

			EffectCategoryDTO obj = new EffectCategoryDTO(id);

			// No matching row leaves the object marked as new, and that is reported as null.
			if (obj.IsNewRecord)
			{
				return null;
			}

			return obj;
		}

		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		public static ReadOnlyCollection<EffectCategoryDTO> GetList()
		{
			SqlCeConnection connection = CeService.GetConnection();

			try
			{
				if (connection != null)
				{
					// A null connection throws InvalidConnectionException, and the finally block
					// still hands that null to CloseConnection.
					CeService.OpenConnection(connection);
				}
				else
				{
					throw new InvalidConnectionException();
				}

				using (SqlCeCommand command = connection.CreateCommand())
				{
					command.CommandType = CommandType.Text;
					// Without ORDER BY this query does not define the order of the returned
					// collection.
					command.CommandText = @"SELECT EffectCategoryId, ParentId, Name, Description,
                                            DisplayOrder, PropertyFlag
                                            FROM EffectCategory";

					using (SqlCeDataReader reader = command.ExecuteReader())
					{
						return CreateList(reader).AsReadOnly();
					}
				}
			}
			finally
			{
				CeService.CloseConnection(connection);
			}
		}

		public static ReadOnlyCollection<EffectCategoryDTO> GetByParentId(Guid? parentId)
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

					// A null parentId must become IS NULL, because = NULL never matches in SQL.
					// For example, null selects rows with no parent.
					string valueSet = "IS NULL";

					if (parentId.HasValue)
					{
						valueSet = "= @parentId";
						command.Parameters.Add(CeService.CreateParameter("parentId", "@parentId", parentId, true));
					}

					// Only a fixed string is formatted in, and any id value is bound through
					// @parentId.
					command.CommandText = string.Format(@"SELECT EffectCategoryId, ParentId, Name, Description,
                                            DisplayOrder, PropertyFlag
                                        FROM EffectCategory
                                        WHERE ParentId {0}", valueSet);

					using (SqlCeDataReader reader = command.ExecuteReader())
					{
						return CreateList(reader).AsReadOnly();
					}
				}
			}
			finally
			{
				CeService.CloseConnection(connection);
			}
		}

		private static List<EffectCategoryDTO> CreateList(SqlCeDataReader reader)
		{
			List<EffectCategoryDTO> list = new List<EffectCategoryDTO>();

			EffectCategoryDTO obj = null;

			while (reader.Read())
			{
				// The reader stays open here because the loop still needs it.
				obj = new EffectCategoryDTO(reader, false);

				// Equals decides duplicates, and the first occurrence is kept. Each Contains call
				// scans the list so far.
				if (list.Contains(obj) == false)
				{
					list.Add(obj);
				}
			}

			return list;
		}

		#endregion

		#region IComparable<EffectCategoryDTO> Members

		public int CompareTo(EffectCategoryDTO other)
		{
			// A null other gives 1, so null sorts first. Otherwise the names are compared using
			// the current culture.
			return (other != null) ? this.Name.CompareTo(other.Name) : 1;
		}

		#endregion
	}
}
