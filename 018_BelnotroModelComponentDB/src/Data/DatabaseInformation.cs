/*
 * Reads and updates the single row of a SQL Server Compact table named DatabaseInformation, which
 * holds a version string and an optional application identifier. The constructor loads the row
 * with Id 1 straight away, so creating an instance throws unless the database file exists and that
 * row is present. The version can only move forward through its internal setter, and Save writes
 * the in-memory version and identifier back to the row that was loaded. SetApplicationId updates
 * only the identifier column, using CeService's connection helpers, while Save and Initialize
 * build their own connections from CeService.ConnectionString.
 */
#region Namespaces

using System;
using System.Data;
using System.Data.SqlServerCe;

#endregion

namespace Belnotro.ModelComponentDB.Data
{
    /// <summary>
    /// Provides methods to work with the model database
    /// </summary>
    public class DatabaseInformation
    {

        #region Constants, enumerations

        /// <summary>
        /// Parsed into CurrentVersion when the type is first used, so it must stay a valid dotted
        /// version string.
        /// </summary>
        private const string sm_currentVersion = "1.4.0.4";

        #endregion

        #region Fields

        /// <summary>
        /// Stays 0 until Initialize reads the row, and is then used as the WHERE key by Save and
        /// SetApplicationId.
        /// </summary>
        private int m_id = 0;
        /// <summary>
        /// Null only before loading; after successful construction it holds the parsed Version
        /// column.
        /// </summary>
        private Version m_version = null;
        private Nullable<Guid> m_applicationId = null;

        #endregion

        #region Public Members

        /// <summary>
        /// Exposes the current database version
        /// </summary>
        public System.Version Version
        {
            get { return m_version; }
            internal set {
                if (value != m_version)
                {
                    if (value > m_version)
                    {
                        m_version = value;
                    }
                    else
                    {
                        throw new ModelDatabaseException("Cannot revert version numbers");
                    }
                }
            }
        }

        /// <summary>
        /// Exposes the application's unique identifier
        /// </summary>
        public Nullable<Guid> ApplicationId
        {
            // Null when the ApplicationId column holds DBNull.
            get { return m_applicationId; }
        }

        /// <summary>
        /// Static database information
        /// </summary>
        public static readonly Version CurrentVersion = new Version(sm_currentVersion);

        #endregion

        #region Constructor

        /// <summary>
        /// Creates a new instance
        /// </summary>
        public DatabaseInformation()
        {
            Initialize();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Stores the application's unique identifier in the database
        /// </summary>
        /// <param name="applicationId"></param>
        public void SetApplicationId(Guid applicationId)
        {
            // A null connection raises InvalidConnectionException inside the try, so
            // CloseConnection in the finally block still runs and receives null.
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
                    command.CommandText = @"
UPDATE DatabaseInformation SET
	ApplicationId = @applicationId
WHERE (Id = @id)";
                    command.Parameters.Add(CeService.CreateParameter("ApplicationId", "@applicationId", applicationId, true));
                    command.Parameters.Add(CeService.CreateParameter("Id", "@id", m_id, false));
                    command.ExecuteNonQuery();
                    // Set only after ExecuteNonQuery returns, so a failed update leaves the stored
                    // field unchanged. An update that matches no row still sets it.
                    m_applicationId = applicationId;
                }
            }
            finally
            {
                CeService.CloseConnection(connection);
            }
        }

        /// <summary>
        /// Writes both columns. The version goes in as text, in the same form that Initialize later
        /// reads back with GetString and parses.
        /// </summary>
        internal void Save()
        {
            SqlCeConnection connection = null;
            try
            {
                connection = new SqlCeConnection();
                connection.ConnectionString = CeService.ConnectionString;
                connection.Open();

                using (SqlCeCommand command = connection.CreateCommand())
                {
                    command.CommandType = CommandType.Text;
                    command.CommandText = @"
UPDATE DatabaseInformation SET
	Version = @version
	,ApplicationId = @applicationId
WHERE (Id = @id)";

                    command.Parameters.Add(CeService.CreateParameter("Version", "@version", m_version.ToString(), false));
                    command.Parameters.Add(CeService.CreateParameter("ApplicationId", "@applicationId", m_applicationId, true));
                    command.Parameters.Add(CeService.CreateParameter("Id", "@id", m_id, false));
                    command.ExecuteNonQuery();
                }
            }
            finally
            {
                // The connection is null if constructing it threw. It is closed only when open but
                // always disposed.
                if (connection != null)
                {
                    if (connection.State == ConnectionState.Open)
                    {
                        connection.Close();
                    }
                    connection.Dispose();
                }
            }
        }

        #endregion

        #region Private Methods

        private void Initialize()
        {
            // A missing file throws before any connection is attempted.
            if (CeService.VerifyDatabaseFileExists())
            {
                SqlCeConnection connection = null;
                try
                {
                    connection = new SqlCeConnection();
                    connection.ConnectionString = CeService.ConnectionString;
                    connection.Open();
                    using (SqlCeCommand command = connection.CreateCommand())
                    {
                        command.CommandType = CommandType.Text;
                        // Only the row with Id 1 is requested, so ORDER BY cannot change which row
                        // is read.
                        command.CommandText = @"
SELECT
	Id
	,Version
	,ApplicationId
FROM DatabaseInformation
WHERE Id = 1
ORDER BY Id";

                        using (SqlCeDataReader reader = command.ExecuteReader())
                        {
                            // Only the first row is read, and having no row at all counts as an
                            // unusable database.
                            bool hasRows = reader.Read();
                            if (hasRows)
                            {
                                m_id = reader.GetInt32(0);
                                m_version = new Version(reader.GetString(1));
                                object rawApplicationId = reader.GetValue(2);
                                if (rawApplicationId != DBNull.Value)
                                {
                                    // The cast requires the column to hold a Guid; any other
                                    // stored type throws InvalidCastException.
                                    m_applicationId = (Guid)rawApplicationId;
                                }
                            }
                            else
                            {
                                throw new ModelDatabaseException("Cannot determine Current Model Database version");
                            }
                            reader.Close();
                        }
                    }
                }
                finally
                {
                    if (connection != null)
                    {
                        if (connection.State == ConnectionState.Open)
                        {
                            connection.Close();
                        }
                        connection.Dispose();
                    }
                }
            }
            else
            {
                throw new ModelDatabaseException("Database file not found");
            }
        }

        #endregion

        #region Overridden methods

        public override string ToString()
        {
            return string.Format("Version: {0} - ApplicationId {1}", Version, (ApplicationId == null) ? "Undefined" : ApplicationId.ToString());
        }

        #endregion
    }
}
