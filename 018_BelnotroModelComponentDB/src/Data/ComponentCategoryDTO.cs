/*
 * Maps rows of the ComponentCategory table to objects and writes them back with parameterised SQL
 * Server Compact commands. A single row loads through the Guid constructor, which fetches a record
 * with the inherited GetRecord and disposes it once the base constructor has run. Lists load by
 * running a SELECT and building one object per reader row in CreateList, with the reader kept open
 * until the loop ends. Insert, Update and Delete hold the table-specific SQL, while the fields
 * they write are inherited. Two boolean properties read and write single bits of the inherited
 * PropertyFlag, so changing them changes what Insert and Update store.
 */
using System;
using System.ComponentModel.Design.Serialization;
using System.ComponentModel;
using System.Data.SqlServerCe;
using System.Diagnostics.CodeAnalysis;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Data;

namespace Belnotro.ModelComponentDB.Data
{
	/// <summary>
	/// Ordering is by Name only, so two categories with equal names compare as 0 even when their
	/// ids differ.
	/// </summary>
	public sealed class ComponentCategoryDTO : CategoryDTO, IComparable<ComponentCategoryDTO>
	{
		#region Static variables.

		/// <summary>
		/// Passed to GetRecord and Delete. The SQL strings below spell the table name out
		/// separately, so renaming the table means changing both.
		/// </summary>
		private const String CategoryTableName = "ComponentCategory";

		/// <summary>
		/// Key column used to fetch and delete one row. It must agree with the id column name given
		/// to the base constructor and with the WHERE clause in Update.
		/// </summary>
		private const string CategoryIdColumnName = "ComponentCategoryId";

		/// <summary>
		/// Buildtime snippet String for all columns. Modify as necessary.
		/// </summary>
		private const string Columns = @"
	[ComponentCategoryId],
	[ParentId],
	[Name],
	[Description],
	[DisplayOrder],
	[PropertyFlag]
";

		#endregion

		#region Constructors.

		/// <summary>
		/// Constructor.
		/// </summary>
		public ComponentCategoryDTO()
			: base()
		{
		}

		/// <summary>
		/// Loadtime constructor.
		/// </summary>
		public ComponentCategoryDTO(Guid id)
			: this(GetRecord(id, CategoryTableName, CategoryIdColumnName, Columns), true)
		{
		}

		/// <summary>
		/// Both load paths end here. The Guid constructor passes true because it owns the record
		/// GetRecord returned. CreateList passes false because its record is the live reader, and
		/// disposing that would end its read loop after the first row.
		/// </summary>
		private ComponentCategoryDTO(IDataRecord record, bool disposeRecord)
			: base(record, false, "ComponentCategoryId")
		{
			if (record != null)
			{
				if (disposeRecord)
				{
					// A record that does not implement IDisposable is simply not disposed.
					IDisposable disposable = record as IDisposable;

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
				// Bit 0 of PropertyFlag. For example, 0x40000001 reads as immutable and 0x40000000
				// does not.
				return (PropertyFlag & 0x00000001) > 0;
			}
			set
			{
				if (value == false)
				{
					// Clear the flag.
					if ((PropertyFlag & 0x00000001) > 0)
					{
						// XOR toggles the bit, so it runs only when the bit is set. Without the
						// check, clearing a flag that is already clear would set it. For example,
						// 0x40000001 becomes 0x40000000.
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

		/// <summary>
		/// If true then this category is disabled.
		/// </summary>
		public bool IsDisabled
		{
			get
			{
				// Bit 0x40000000 of PropertyFlag, separate from the immutable bit. A flag of
				// 0x40000001 reads as both disabled and immutable.
				return (PropertyFlag & 0x40000000) > 0;
			}
			set
			{
				if (value == false)
				{
					// Clear the flag.
					if ((PropertyFlag & 0x40000000) > 0)
					{
						// Same guarded XOR as in IsImmutable. For example, 0x40000001 becomes
						// 0x00000001, so the immutable bit is left untouched.
						this.PropertyFlag ^= 0x40000000;
					}
				}
				else
				{
					// set the flag.
					this.PropertyFlag |= 0x40000000;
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
			// Hands this class's table and key column to the inherited two-argument Delete.
			Delete(CategoryTableName, CategoryIdColumnName);
		}

		/// <summary>
		///T-SQL INSERT command.
		/// 
		/// WARNING: This method is crafted by a computer program... Caveat compilor!
		/// </summary>
		/// <param name="command">A prepared command with open connection.</param>
		protected override void Insert(SqlCeCommand command)
		{
			// The command comes from the caller and may still hold parameters from an earlier
			// statement. They are cleared so their names cannot clash with the ones added below.
			command.Parameters.Clear();
			command.CommandType = System.Data.CommandType.Text;

			command.CommandText = @"
INSERT INTO [ComponentCategory]
(
	[ComponentCategoryId]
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


			// Each parameter name must match a placeholder in CommandText. The last argument is
			// true only for ParentId, Description and DisplayOrder.
			command.Parameters.Add(CeService.CreateParameter("Id", "@id", Id, false));
			command.Parameters.Add(CeService.CreateParameter("ParentId", "@parentId", ParentId, true));
			command.Parameters.Add(CeService.CreateParameter("Name", "@name", Name, false));
			command.Parameters.Add(CeService.CreateParameter("Description", "@description", Description, true));
			command.Parameters.Add(CeService.CreateParameter("DisplayOrder", "@displayOrder", DisplayOrder, true));
			command.Parameters.Add(CeService.CreateParameter("PropertyFlag", "@propertyFlag", PropertyFlag, false));


			// The affected row count is ignored, so a failed insert shows up only as an exception
			// from ExecuteNonQuery.
			command.ExecuteNonQuery();
		}

		/// <summary>
		/// T-SQL UPDATE command.
		/// 
		/// WARNING: This method is crafted by a computer program... Caveat compilor!
		/// </summary>
		/// <param name="command">A prepared command with open connection.</param>
		protected override void Update(SqlCeCommand command)
		{
			command.Parameters.Clear();
			command.CommandType = System.Data.CommandType.Text;

			// Id appears only in the WHERE clause, so an update never changes the key. If no row
			// has this Id, nothing changes and no error is raised here.
			command.CommandText = @"
UPDATE [ComponentCategory] SET
	[ParentId] = @parentId
	,[Name] = @name
	,[Description] = @description
	,[DisplayOrder] = @displayOrder
	,[PropertyFlag] = @propertyFlag
WHERE
	([ComponentCategoryId] = @id)";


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

		public static ComponentCategoryDTO Get(Guid id)
		{
			// Guid.Empty is treated as no id and returns null without querying.
			if (id == Guid.Empty)
			{
				return null;
			}

			ComponentCategoryDTO obj = new ComponentCategoryDTO(id);

			// If IsNewRecord is still true after loading, this is taken to mean no row matched, so
			// callers get null instead of a blank object.
			if (obj.IsNewRecord)
			{
				return null;
			}
			
			return obj;
		}

		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		public static ReadOnlyCollection<ComponentCategoryDTO> GetList()
		{
			SqlCeConnection connection = CeService.GetConnection();

			try
			{
				// A null connection raises InvalidConnectionException. The finally block still
				// runs and passes that null to CloseConnection.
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
					command.CommandText = @"
SELECT
	[ComponentCategoryId],
	[ParentId],
	[Name],
	[Description],
	[DisplayOrder],
	[PropertyFlag]
FROM [ComponentCategory]
ORDER BY [Name]";

					// The list is built completely while the reader is open. The reader's using
					// block disposes it before the finally block closes the connection.
					using (SqlCeDataReader reader = command.ExecuteReader())
					{
						// AsReadOnly stops callers from adding or removing items. The objects
						// inside can still be changed through their setters.
						return CreateList(reader).AsReadOnly();
					}
				}
			}
			finally
			{
				CeService.CloseConnection(connection);
			}
		}

		public static ReadOnlyCollection<ComponentCategoryDTO> GetByParentId(Guid? parentId)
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

					// In SQL a comparison with NULL never matches, so a missing parentId is
					// written as IS NULL and not bound. For example, null gives WHERE [ParentId]
					// IS NULL, while a value gives WHERE [ParentId] = @parentId.
					string valueSet = "IS NULL";

					if (parentId.HasValue)
					{
						valueSet = "= @parentId";
						command.Parameters.Add(CeService.CreateParameter("parentId", "@parentId", parentId, true));
					}

					// Only one of the two fixed strings above is formatted into the SQL. The id
					// value itself goes in only as a parameter.
					command.CommandText = String.Format(
@"
SELECT
	[ComponentCategoryId],
	[ParentId],
	[Name],
	[Description],
	[DisplayOrder],
	[PropertyFlag]
FROM [ComponentCategory]
WHERE [ParentId] {0}
ORDER BY [Name]", valueSet);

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

		private static List<ComponentCategoryDTO> CreateList(SqlCeDataReader reader)
		{
			List<ComponentCategoryDTO> list = new List<ComponentCategoryDTO>();

			ComponentCategoryDTO obj = null;

			while (reader.Read())
			{
				// Passing false leaves the reader open so the loop can move on to the next row.
				obj = new ComponentCategoryDTO(reader, false);

				// Contains uses the type's Equals and scans the whole list, so building the list
				// takes time quadratic in the row count. A row whose object equals one already
				// added is dropped, and the first one is kept.
				if (list.Contains(obj) == false)
				{
					list.Add(obj);
				}
			}

			return list;
		}


		#endregion

		#region IComparable<ComponentCategoryDTO> Members

		public int CompareTo(ComponentCategoryDTO other)
		{
			// A null other sorts before this object, giving a positive result. Otherwise the
			// result is the current-culture comparison of the two names.
			return (other != null) ? this.Name.CompareTo(other.Name) : 1;
		}

		#endregion
	}
}
