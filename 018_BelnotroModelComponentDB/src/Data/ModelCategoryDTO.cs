/*
 * Reads and writes rows of the ModelCategory table in the component database, and exposes the
 * category's PropertyFlag bits as boolean properties. A single category is loaded through the Guid
 * constructor or Get, and lists come from GetList or GetByParentId, which build one object per
 * reader row through CreateList. Changes go back through the base class, which calls the Insert
 * and Update overrides on a prepared command. Every query gets its connection from CeService,
 * opens it, and closes it in a finally block. The first connection in a session also checks that
 * the database file exists and checks its version.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using FenriVel.Domain.Framework.Model.Domain.Model;

namespace Belnotro.ModelComponentDB.Data {
    public sealed class ModelCategoryDTO : CategoryDTO, IComparable<ModelCategoryDTO> {
        #region database-specific constants
        private const string CategoryTableName = "ModelCategory";
        private const string CategoryIdColumnName = "ModelCategoryId";
        private const string Columns = @"
	[ModelCategoryId],
	[ParentId],
	[Name],
	[Description],
	[DisplayOrder],
	[PropertyFlag]
";
        #endregion
        #region constructors


        public ModelCategoryDTO() {
        }

        /// <summary>
        /// Loads the row and then disposes the record. When no row exists, the object stays a new
        /// record under that id, which Save writes, and Get checks for that.
        /// </summary>
        public ModelCategoryDTO(Guid id) : this(GetRecord(id, CategoryTableName, CategoryIdColumnName, Columns), true) {
            if (IsNewRecord) {
                Id = id;
            }
        }

        /// <summary>
        /// disposeRecord is true only from the Guid constructor, which owns the record it fetched.
        /// CreateList passes false because the reader belongs to the calling method's using block,
        /// and disposing it here would end the row loop after the first row.
        /// </summary>
        private ModelCategoryDTO(IDataRecord record, bool disposeRecord)
            : base(record, false, CategoryIdColumnName) {
            if (record != null) {
                if (disposeRecord) {
                    // IDataRecord does not itself extend IDisposable, so the record is disposed
                    // only when its runtime type supports it.
                    IDisposable disposableRecord = record as IDisposable;
                    if (disposableRecord != null) {
                        disposableRecord.Dispose();
                    }
                }
            }
        }
        #endregion
        #region special methods
        #region flag getters
        public bool IsImmutable {
            // The bit is tested with AND, and PropertyFlag keeps any other bits that are set.
            get {return (PropertyFlag & (int)CategoryPropertyFlags.IsImmutable) > 0;}
            set {
                // XOR is used only after checking that the bit is set, because XOR on an unset bit
                // would set it. For a flag value of 4, clearing from 5 gives 1, and without the
                // check, clearing from 1 would give 5.
                if (!value) {
                    if ((PropertyFlag & (int)CategoryPropertyFlags.IsImmutable) > 0) {
                        PropertyFlag ^= (int)CategoryPropertyFlags.IsImmutable;
                    }
                } else { PropertyFlag |= (int)CategoryPropertyFlags.IsImmutable; }
            }
        }

        public bool IsDefault {
            get {return (PropertyFlag & (int)CategoryPropertyFlags.IsDefault) > 0;}
            // Setting to true ORs the bit in, so setting it twice does nothing more. Setting to
            // false clears it with the same guarded XOR as IsImmutable.
            set {
                if (!value) {
                    if ((PropertyFlag & (int)CategoryPropertyFlags.IsDefault) > 0) {
                        PropertyFlag ^= (int)CategoryPropertyFlags.IsDefault;
                    }
                } else { PropertyFlag |= (int)CategoryPropertyFlags.IsDefault; }
            }
        }

        public bool IsDisabled {
            get { return (PropertyFlag & (int)CategoryPropertyFlags.IsDisabled) > 0; }
            // Same set and clear rules as the other flag properties, applied to the IsDisabled
            // bit.
            set {
                if (!value) {
                    if ((PropertyFlag & (int)CategoryPropertyFlags.IsDisabled) > 0) {
                        PropertyFlag ^= (int)CategoryPropertyFlags.IsDisabled;
                    }
                } else { PropertyFlag |= (int)CategoryPropertyFlags.IsDisabled; }
            }
        }
        #endregion
        #endregion

        #region inherited classes

        /// <summary>
        /// Hands this table's name and key column to the base Delete, which builds the statement.
        /// </summary>
        public override void Delete() {
            Delete(CategoryTableName, CategoryIdColumnName);
        }

        /// <summary>
        /// The parameters are cleared first so that only the six below are bound, whatever the
        /// command carried before. Nullable values go to the database as DBNull, while a null Name
        /// throws ArgumentNullException named "Name" before anything is executed.
        /// </summary>
        protected override void Insert(SqlCeCommand command) {
            command.Parameters.Clear();
            command.CommandType = CommandType.Text;
            command.CommandText =
                @"
INSERT INTO [ModelCategory]
(
	[ModelCategoryId]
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

            command.Parameters.Add(CeService.CreateParameter("Id", "@id", Id, false));
            command.Parameters.Add(CeService.CreateParameter("ParentId", "@parentId", ParentId, true));
            command.Parameters.Add(CeService.CreateParameter("Name", "@name", Name, false));
            command.Parameters.Add(CeService.CreateParameter("Description", "@description", Description, true));
            command.Parameters.Add(CeService.CreateParameter("DisplayOrder", "@displayOrder", DisplayOrder, true));
            command.Parameters.Add(CeService.CreateParameter("PropertyFlag", "@propertyFlag", PropertyFlag, false));

            command.ExecuteNonQuery();
        }

        /// <summary>
        /// Every column except the key is overwritten, and the key appears only in the WHERE
        /// clause. If no row has this id, the statement affects no rows and raises no error.
        /// </summary>
        protected override void Update(SqlCeCommand command) {
            command.Parameters.Clear();
            command.CommandType = CommandType.Text;
            command.CommandText =
                @"
UPDATE [ModelCategory] SET
	[ParentId] = @parentId
	,[Name] = @name
	,[Description] = @description
	,[DisplayOrder] = @displayOrder
	,[PropertyFlag] = @propertyFlag
WHERE
	([ModelCategoryId] = @id)";

            command.Parameters.Add(CeService.CreateParameter("Id", "@id", Id, false));
            command.Parameters.Add(CeService.CreateParameter("ParentId", "@parentId", ParentId, true));
            command.Parameters.Add(CeService.CreateParameter("Name", "@name", Name, false));
            command.Parameters.Add(CeService.CreateParameter("Description", "@description", Description, true));
            command.Parameters.Add(CeService.CreateParameter("DisplayOrder", "@displayOrder", DisplayOrder, true));
            command.Parameters.Add(CeService.CreateParameter("PropertyFlag", "@propertyFlag", PropertyFlag, false));

            command.ExecuteNonQuery();
        }
        #endregion


        #region static
        /// <summary>
        /// An empty Guid returns null without touching the database. Any other id is loaded, and a
        /// result that is still a new record means no row matched, so null is returned.
        /// </summary>
        public static ModelCategoryDTO Get(Guid id) {
            if (id == Guid.Empty) {
                return null;
            }

            ModelCategoryDTO returnModelCategory = new ModelCategoryDTO(id);
            if (returnModelCategory.IsNewRecord) {
                return null;
            }
            return returnModelCategory;
        }



        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        public static List<ModelCategoryDTO> GetList() {
            // GetConnection runs the file and version checks only until they first succeed. The
            // finally block closes the connection even when the query throws, after the reader has
            // already been disposed by its using block.
            SqlCeConnection conn = CeService.GetConnection();
            try {
                if (conn != null) {
                    CeService.OpenConnection(conn);
                } else {
                    throw new InvalidConnectionException();
                }


                using (SqlCeCommand command = conn.CreateCommand()) {
                    command.CommandType = CommandType.Text;
                    command.CommandText =
                        @"
SELECT
	[ModelCategoryId]
	,[ParentId]
	,[Name]
	,[Description]
	,[DisplayOrder]
	,[PropertyFlag]
FROM [ModelCategory]
ORDER BY [Name]";
                    using (SqlCeDataReader rdr = command.ExecuteReader()) {
                        return CreateList(rdr);
                    }
                }
            } finally {
                CeService.CloseConnection(conn);
            }
        }




        /// <summary>
        /// Gets the subcategory for the specified category.
        /// </summary>
        /// <param name="parentId">Unique identifier of the tree view node that is the logical parent of subcategory to get.</param>
        public static List<ModelCategoryDTO> GetByParentId(Guid? parentId) {
            SqlCeConnection conn = CeService.GetConnection();
            try {
                if (conn != null) {
                    CeService.OpenConnection(conn);
                } else {
                    throw new InvalidConnectionException();
                }

                using (SqlCeCommand command = conn.CreateCommand()) {
                    command.CommandType = CommandType.Text;
                    // A null parentId must become "IS NULL", because "= NULL" matches no row in
                    // SQL. In that case the top-level categories are returned. Only one of two
                    // fixed fragments goes into the SQL text, and the id itself is passed as a
                    // parameter.
                    string pValue = "IS NULL";
                    if (parentId.HasValue) {
                        pValue = "= @parentId";
                        command.Parameters.Add(CeService.CreateParameter("parentId", "@parentId", parentId, true));
                    }
                    command.CommandText =
                        string.Format(@"
SELECT
	[ModelCategoryId]
	,[ParentId]
	,[Name]
	,[Description]
	,[DisplayOrder]
	,[PropertyFlag]
FROM [ModelCategory]
WHERE [ParentId] {0}", pValue);
                    using (SqlCeDataReader rdr = command.ExecuteReader()) {
                        return CreateList(rdr);
                    }
                }
            } finally {
                CeService.CloseConnection(conn);
            }
        }

        /// <summary>
        /// Each row is turned into an object without disposing the shared reader. Contains uses the
        /// type's equality, so a row is skipped only if it counts as Equal to one already added.
        /// </summary>
        private static List<ModelCategoryDTO> CreateList(SqlCeDataReader reader) {
            List<ModelCategoryDTO> returnList = new List<ModelCategoryDTO>();
            ModelCategoryDTO cat = null;

            while (reader.Read()) {
                cat = new ModelCategoryDTO(reader, false);
                if (!returnList.Contains(cat)) {
                    returnList.Add(cat);
                }
            }
            return returnList;
        }
        #endregion
        #region IComparable<ModelCategoryDTO> Members

        /// <summary>
        /// Ordering is by Name using string.CompareTo, which is culture-sensitive. A null other
        /// returns 1, so null sorts before every category.
        /// </summary>
        public int CompareTo(ModelCategoryDTO other) {
            if (other != null) {
                return Name.CompareTo(other.Name);
            }
            return 1;
        }
        #endregion
    }
}
