using System;
using System.Data;
using System.Data.SqlServerCe;

namespace Belnotro.ModelComponentDB.Data
{
    /// <summary>
    /// Represents a database license record.
    /// </summary>
    /// <remarks>
    /// This marks the flight simulator products valid license therefore it should
    /// not need any properties or methods.
    /// </remarks>
    public sealed partial class LicenseDTO : IComparable<LicenseDTO>
    {
        #region Constants (1)

        /// <summary>
        /// Lists the selected columns for the SELECT statement, to be formatted into the query.
        /// </summary>
        private const string Columns = @"
	[LicenceId]";

        #endregion Constants

        #region Fields (3)

        private Guid m_id;
        /// <summary>
        /// Stays true when no row is found for the ID, so a missing licence looks like an unsaved
        /// new record.
        /// </summary>
        private bool m_isNewRecord = true;

        #endregion Fields

        #region Constructors (2)

        // Private Constructors (1) 

        private LicenseDTO()
        {
        }

        // Public Constructors (1) 

        /// <summary>
        /// Initializes a new instance of the <see cref="LicenseDTO"/> class from the given license ID.
        /// </summary>
        /// <param name="id">The license ID value.</param>
        public LicenseDTO(Guid id)
            : this(GetRecord(id), true)
        {
        }

        #endregion Constructors

        #region Properties (2)

        // Public Properties (1) 

        /// <summary>
        /// Gets the unique license record ID.
        /// </summary>
        /// <value>The license record ID.</value>
        public Guid Id
        {
            // Guid.Empty when the lookup found no row.
            get { return m_id; }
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

        #endregion Properties

        #region Methods (8)

        // Public Methods (1) 

        /// <summary>
        /// Saves the current instance of this object to the database.
        /// </summary>
        public void Save()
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
                    // The finally block still runs, so CloseConnection receives null here.
                    throw new InvalidConnectionException();
                }

                // Which statement runs depends only on whether the row was found at construction.
                // There is no dirty tracking.
                if (IsNewRecord)
                {
                    Insert(connection);
                }
                else
                {
                    Update(connection);
                }
            }
            finally
            {
                CeService.CloseConnection(connection);
            }
        }

        // Internal Methods (1) 

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return (Id.ToString());
        }

        // Private Methods (5) 

        /// <summary>
        /// Compares the current instance with another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this instance.</param>
        /// <returns>A value that indicates the relative order of the objects being compared. The return value has these meanings: Value Meaning Less than zero This instance is less than <paramref name="other"/>. Zero This instance is equal to <paramref name="other"/>. Greater than zero This instance is greater than <paramref name="other"/>. </returns>
        public int CompareTo(LicenseDTO other)
        {
            if (other != null)
            {
                // Ordering follows Guid.CompareTo on the IDs.
                return (Id.CompareTo(other.Id));
            }

            // A null argument sorts before any instance.
            return (1);
        }

        /// <summary>
        /// Returns the open reader itself, positioned on the row. The caller must dispose it, and
        /// because of CloseConnection, disposing it also closes the connection.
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

            using (SqlCeCommand command = connection.CreateCommand())
            {
                // Setup the command
                command.CommandType = CommandType.Text;
                // The column list is formatted into the SQL text. Only the ID goes in as a
                // parameter.
                command.CommandText = String.Format("SELECT {0} FROM [Licence] WHERE ([LicenceId] = @id)",
                    Columns);

                // Add the parameters
                command.Parameters.Add(CeService.CreateParameter("id", "@id", id, false));

                // Execute the SQL as a SqlCeDataReader
                SqlCeDataReader reader = command.ExecuteReader(CommandBehavior.CloseConnection |
                    CommandBehavior.SingleRow);

                while (reader.Read())
                {
                    // A return inside the loop means at most one row is ever read, in line with
                    // SingleRow.
                    return (reader);
                }
            }

            // With no row, the reader is not returned, and this path has no dispose call for it.
            return (null);
        }

        private LicenseDTO(IDataRecord record, bool disposeRecord)
        {
            if (record == null)
            {
                // A null record leaves the defaults: new record, empty ID.
                return;
            }

            try
            {
                // Record data found, we are not saving a new record
                m_isNewRecord = false;

                // Set the values from the database
                m_id = record.GetGuid(record.GetOrdinal("LicenceId"));
            }
            finally
            {
                // The public constructor passes true, which disposes the reader and, through
                // CloseConnection, its connection.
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

        #endregion Methods
    }
}
