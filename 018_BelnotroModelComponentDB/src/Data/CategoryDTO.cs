using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using Belnotro.Domain.Management;

namespace Belnotro.ModelComponentDB.Data
{
    /// <summary>
    /// Provides an object model that represents an <see cref="ImportCategory"/> object.
    /// </summary>
    /// <remarks>This object models a record from the Category table in the database.</remarks>
    public abstract class CategoryDTO
    {
        #region Fields (6)

        /// <summary>
        /// The default constructor fills this with a new Guid. The record constructor leaves it
        /// empty if the record is null.
        /// </summary>
        private Guid m_id;
        private Guid? m_parentId;
        private string m_name;
        private string m_description;
        private int m_displayOrder;
        private int m_propertyFlag;
        private bool m_isDirty;
        private bool m_isNewRecord = true;

        #endregion Fields

        #region Constructors (2)

        // Protected Constructors (2) 

        /// <summary>
        /// Initializes a new instance of the <see cref="CategoryDTO"/> class.
        /// </summary>
        protected CategoryDTO()
        {
            // Create a new ID for this category
            m_id = Guid.NewGuid();
        }

        /// <summary>
        /// The ID column name is passed in because subclasses map different tables. ParentId,
        /// Description and DisplayOrder may be DB null, but Name and PropertyFlag must not be.
        /// </summary>
        protected CategoryDTO(IDataRecord record, bool disposeRecord, string categoryIdColumnName)
        {
            if (record == null)
            {
                // A null record leaves the instance as a new record with an empty ID, which Save
                // then ignores.
                return;
            }

            try
            {
                // Record data found, we are not saving a new record
                m_isNewRecord = false;

                // Set the values from the database
                m_id = record.GetGuid(record.GetOrdinal(categoryIdColumnName));

                if (!record.IsDBNull(record.GetOrdinal("ParentId")))
                {
                    m_parentId = record.GetGuid(record.GetOrdinal("ParentId"));
                }

                m_name = record.GetString(record.GetOrdinal("Name"));

                if (!record.IsDBNull(record.GetOrdinal("Description")))
                {
                    m_description = record.GetString(record.GetOrdinal("Description"));
                }

                if (!record.IsDBNull(record.GetOrdinal("DisplayOrder")))
                {
                    m_displayOrder = record.GetInt32(record.GetOrdinal("DisplayOrder"));
                }

                m_propertyFlag = record.GetInt32(record.GetOrdinal("PropertyFlag"));
            }
            finally
            {
                if (disposeRecord)
                {
                    IDisposable disp = record as IDisposable;

                    if (disp != null)
                    {
                        disp.Dispose();
                    }
                }
            }
        }

        #endregion Constructors

        #region Properties (7)

        // Public Properties (6) 

        public Guid Id
        {
            get { return m_id; }
            protected set { m_id = value; }
        }

        /// <summary>
        /// Gets or sets the parent category
        /// </summary>
        /// <value>The parent ID.</value>
        public Guid? ParentId
        {
            get
            {
                return (m_parentId);
            }
            set
            {
                // Lifted Guid? comparison: changing null to a value, or a value to null, counts as
                // a change.
                if (m_parentId != value)
                {
                    m_parentId = value;
                    m_isDirty = true;
                }
            }
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        /// <exception cref="System.ArgumentNullException">If the Name is set to null (Nothing in Visual Basic).</exception>
        /// <exception cref="System.ArgumentException">If the Name is set to an empty string.</exception>
        public string Name
        {
            get
            {
                return (m_name);
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "Name cannot be null.");
                }

                // Leading and trailing whitespace is removed before both the empty check and the
                // change check. For example, "  Smoke " is stored as "Smoke".
                string requestedName = value.Trim();

                if (requestedName.Length == 0)
                {
                    throw new ArgumentException("Name cannot be an empty string.", "value");
                }

                // A culture-sensitive comparison that respects case, so a change in case alone
                // marks the record dirty.
                if (m_name == null || !m_name.Equals(requestedName, StringComparison.CurrentCulture))
                {
                    m_name = requestedName;
                    m_isDirty = true;
                }
            }
        }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        public string Description
        {
            get
            {
                return (m_description);
            }
            set
            {
                string requestedDescription;

                if (value != null)
                {
                    requestedDescription = value.Trim();
                }
                else
                {
                    // Null is stored as null. Only non-null strings are trimmed.
                    requestedDescription = value;
                }

                // While the stored description is null, any assignment marks the record dirty,
                // even assigning null again.
                if (m_description == null || !m_description.Equals(requestedDescription,
                    StringComparison.CurrentCulture))
                {
                    m_description = requestedDescription;
                    m_isDirty = true;
                }
            }
        }

        /// <summary>
        /// Gets or sets the display order.
        /// </summary>
        /// <value>The display order.</value>
        public int DisplayOrder
        {
            get { return m_displayOrder; }
            set
            {
                if (value < 0)
                {
                    // Negative values are clamped instead of rejected. For example, -5 is stored
                    // as 0.
                    value = 0;
                }

                if (m_displayOrder != value)
                {
                    m_displayOrder = value;
                    m_isDirty = true;
                }
            }
        }

        /// <summary>
        /// Gets or sets the property flag.
        /// </summary>
        /// <value>The property flag.</value>
        /// <exception cref="ArgumentOutOfRangeException">If the given value is less than zero.</exception>
        public int PropertyFlag
        {
            get { return m_propertyFlag; }
            set
            {
                if (value < 0)
                {
                    // Unlike DisplayOrder, a negative flag throws, and the stored value is left
                    // unchanged.
                    throw new ArgumentOutOfRangeException("value", "Property Flag cannot be less than zero.");
                }

                if (m_propertyFlag != value)
                {
                    m_propertyFlag = value;
                    m_isDirty = true;
                }
            }
        }

        // Internal Properties (1) 

        /// <summary>
        /// Gets a value indicating whether this instance is a new record in the database.
        /// </summary>
        /// <value><c>true</c> if this instance is a new database record; otherwise, <c>false</c>.</value>
        internal bool IsNewRecord
        {
            get { return (m_isNewRecord); }
        }

        // Protected Properties (1) 

        /// <summary>
        /// Gets or sets a value indicating whether this instance member values
        /// have changed, and therefore need to be saved.
        /// </summary>
        /// <value><c>true</c> if this instance is dirty; otherwise, <c>false</c>.</value>
        protected bool IsDirty
        {
            get { return m_isDirty; }
            set { m_isDirty = value; }
        }

        // Protected Internal Properties (1) 

        protected internal void SetIsNewRecord(bool value)
        {
            // Lets subclasses mark an instance as already stored after building it some other way
            // than from a record.
            m_isNewRecord = value;
        }

        #endregion Properties

        #region Methods (9)

        // Public Methods (3) 

        /// <summary>
        /// Deletes the record in the database.
        /// </summary>
        public abstract void Delete();

        /// <summary>
        /// Determines whether the specified <see cref="System.Object"/> is equal to this instance.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>
        /// 	<c>true</c> if the specified <see cref="System.Object"/> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Reference equality. Two DTOs for the same row are not equal.
            return (base.Equals(obj));
        }

        public override int GetHashCode()
        {
            return (base.GetHashCode());
        }

        /// <summary>
        /// Saves the current instance of this object to the database.
        /// </summary>
        public void Save()
        {
            // If there was no ID set, then we assume that it is not valid
            if (Id == Guid.Empty)
            {
                // Records built from a null record have an empty ID and are never written.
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
                    throw (new InvalidConnectionException());
                }

                transaction = connection.BeginTransaction();

                using (SqlCeCommand command = connection.CreateCommand())
                {
                    command.Transaction = transaction;

                    // Setup the command
                    command.CommandType = CommandType.Text;

                    // A new record is always inserted, even with no changes. An existing one is
                    // updated only when dirty.
                    if (IsNewRecord)
                    {
                        Insert(command);
                        IsDirty = false;
                    }
                    else if (IsDirty)
                    {
                        Update(command);
                        IsDirty = false;
                    }
                }
                // If Insert or Update throws, Commit is skipped and the transaction is disposed
                // without being committed.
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
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return (Name);
        }

        // Protected Methods (6) 

        protected void Delete(string categoryTableName, string categoryIdColumnName)
        {
            SqlCeTransaction transaction = null;

            // First, check to see if we are allowed to delete this category
            List<ComponentDTO> inUseDtoList = ComponentDTO.GetListByCategoryId(Id);

            if (inUseDtoList.Count > 0)
            {
                // There are components that are assicated with the given category,
                // we cannot delete it.
                throw new OperationNotAllowedException(String.Format("Unable to delete a {0} that is in use.",
                    categoryTableName));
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
                    throw (new InvalidConnectionException());
                }

                transaction = connection.BeginTransaction();

                using (SqlCeCommand command = connection.CreateCommand())
                {
                    command.Transaction = transaction;

                    // Setup the command
                    command.CommandType = CommandType.Text;

                    // Build the delete statement
                    command.CommandText = String.Format("DELETE FROM {0} WHERE {1} = @id",
                        categoryTableName, categoryIdColumnName);

                    // Add parameters
                    command.Parameters.Add(CeService.CreateParameter("id", "@id", Id, false));

                    command.ExecuteNonQuery();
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
        /// Returns the open reader positioned on the row, or null when there is none. The caller
        /// owns the reader, and disposing it closes the connection.
        /// </summary>
        protected static IDataRecord GetRecord(Guid id, string categoryTableName,
            string categoryIdColumnName, string columns)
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
                // Setup the command
                command.CommandType = CommandType.Text;
                command.CommandText = String.Format("SELECT {0} FROM {1} WHERE {2} = @id",
                    columns, categoryTableName, categoryIdColumnName);

                // Add the parameters
                command.Parameters.Add(CeService.CreateParameter("id", "@id", id, false));

                // Execute the SQL as a SqlCeDataReader
                SqlCeDataReader reader = command.ExecuteReader(CommandBehavior.CloseConnection |
                    CommandBehavior.SingleRow);

                // Returns from inside the loop, so only the first row is used.
                while (reader.Read())
                {
                    return (reader);
                }

                reader.Dispose();
            }

            return (null);
        }

        protected abstract void Insert(SqlCeCommand command);

        protected abstract void Update(SqlCeCommand command);

        #endregion Methods
    }
}
