#region Namespaces

using System;
using System.Data;
using System.Data.SqlServerCe;

#endregion

namespace Belnotro.Database
{
    /// <summary>
    /// The version row (Id 1) of a story database file.
    /// </summary>
    public class DatabaseInformation
    {

        #region Constants, enumerations

        /// <summary>
        /// This is parsed into CurrentVersion when the class is first used. A string that Version
        /// cannot parse makes that fail with TypeInitializationException.
        /// </summary>
        private const string sm_currentVersion = "2.1.0.0";

        #endregion

        #region Fields

        private readonly string m_storyPath;
        private int m_id = 0;
        /// <summary>
        /// Null only until Initialize, which the constructor always runs; Initialize either sets
        /// this or throws.
        /// </summary>
        private Version m_version = null;

        #endregion

        #region Public Members

        /// <summary>
        /// The version the story file is at. It can only move forward.
        /// </summary>
        public Version Version
        {
            get { return m_version; }
            internal set
            {
                if (value != m_version)
                {
                    if (value > m_version)
                    {
                        m_version = value;
                    }
                    else
                    {
                        throw new StoryDatabaseException("Cannot revert version numbers");
                    }
                }
            }
        }

        /// <summary>
        /// The version of the story database this build writes.
        /// </summary>
        public static readonly Version CurrentVersion = new Version(sm_currentVersion);

        #endregion

        #region Constructor

        /// <summary>
        /// Reads the version of the story database file at storyPath.
        /// </summary>
        public DatabaseInformation(string storyPath)
        {
            m_storyPath = storyPath;
            Initialize();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Writes the version back to the row it was read from.
        /// </summary>
        internal void Save()
        {
            SqlCeConnection connection = null;
            try
            {
                connection = new SqlCeConnection();
                connection.ConnectionString = StoryData.ConnectionString(m_storyPath);
                connection.Open();

                using (SqlCeCommand command = connection.CreateCommand())
                {
                    command.CommandType = CommandType.Text;
                    command.CommandText = @"
UPDATE [DatabaseInformation] SET
	[Version] = @version
WHERE ([Id] = @id)";
                    command.Parameters.Add(new SqlCeParameter("@version", m_version.ToString()));
                    // m_id is the id Initialize read, which is always 1. If that row is gone, the
                    // UPDATE matches nothing and raises no error. Unlike in Initialize, a
                    // SqlCeException here reaches the caller unwrapped.
                    command.Parameters.Add(new SqlCeParameter("@id", m_id));
                    command.ExecuteNonQuery();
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

        #endregion

        #region Private Methods

        private void Initialize()
        {
            // The file is checked first, so a missing file gets its own message rather than a
            // connection error.
            if (!StoryData.VerifyStoryDatabaseFileExists(m_storyPath))
            {
                throw new StoryDatabaseException(string.Format("Story \"{0}\" not found", m_storyPath));
            }

            SqlCeConnection connection = null;
            try
            {
                connection = new SqlCeConnection();
                connection.ConnectionString = StoryData.ConnectionString(m_storyPath);
                connection.Open();
                using (SqlCeCommand command = connection.CreateCommand())
                {
                    command.CommandType = CommandType.Text;
                    command.CommandText = @"
SELECT
	[Id]
	,[Version]
FROM [DatabaseInformation]
WHERE [Id] = 1";

                    using (SqlCeDataReader reader = command.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            m_id = reader.GetInt32(0);
                            // A malformed version string throws from Version's parser. The handler
                            // below catches only SqlCeException, so that exception passes through
                            // unwrapped.
                            m_version = new Version(reader.GetString(1));
                        }
                        else
                        {
                            throw new StoryDatabaseException("Cannot determine the story database version");
                        }
                    }
                }
            }
            catch (SqlCeException e)
            {
                // Callers see one exception type, with the SqlCeException kept as the inner
                // exception.
                throw new StoryDatabaseException("Cannot determine the story database version", e);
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

        #endregion

        #region Overridden methods

        public override string ToString()
        {
            return string.Format("Version: {0}", Version);
        }

        #endregion
    }
}
