namespace Belnotro.Database
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlServerCe;
    using System.IO;
    using System.Reflection;
    using System.Text;
    using System.Text.RegularExpressions;

    /// <summary>
    /// The story database of the open story: the StoryDataSet and the story file (.sdf) it is
    /// filled from and persisted to. One instance at a time, made on first use of Instance.
    /// </summary>
    public sealed class StoryData
    {
        #region Constants
        /// <summary>
        /// Name of the embedded resource holding the creation script; it must match the resource's
        /// namespace-qualified name in this assembly, or GetManifestResourceStream returns null.
        /// </summary>
        private const string CreateScriptResource = "Belnotro.Database.SQLCe.Story.sql";
        #endregion

        #region Fields

        private static StoryData sm_instance;
        private static readonly object sm_lock = new object();

        private readonly CeService m_ceService = new CeService();
        private SqlCeConnection m_connection;
        private string m_storyDatabaseFile;
        private DatabaseInformation m_information;
        private StoryDataSet m_storyDataSet;

        #endregion

        private StoryData()
        {
        }

        #region Static Members

        /// <summary>
        /// True once Instance has been used and until Reset.
        /// </summary>
        public static bool IsCreated
        {
            // This is read without the lock, so the answer can be stale while another thread is
            // inside Instance or Reset.
            get { return sm_instance != null; }
        }

        public static StoryData Instance
        {
            get
            {
                // The lock makes concurrent first uses create a single instance. Reset takes the
                // same lock.
                lock (sm_lock)
                {
                    if (sm_instance == null)
                    {
                        sm_instance = new StoryData();
                    }
                    return sm_instance;
                }
            }
        }

        /// <summary>
        /// Releases the current story database; the next use of Instance starts afresh.
        /// </summary>
        public static void Reset()
        {
            lock (sm_lock)
            {
                if (sm_instance != null)
                {
                    // Release clears the data set, so code still holding the old instance gets
                    // StoryDatabaseException from its data methods afterwards.
                    sm_instance.Release();
                    sm_instance = null;
                }
            }
        }

        public static string ConnectionString(string storyPath)
        {
            // The full path ties a relative storyPath to the working directory at this call. The
            // quotes keep a path with spaces or semicolons as one Data Source value.
            return string.Format("Data Source = \"{0}\"", Path.GetFullPath(storyPath));
        }

        public static bool VerifyStoryDatabaseFileExists(string storyPath)
        {
            // A null or empty path counts as missing rather than throwing.
            return !string.IsNullOrEmpty(storyPath) && File.Exists(storyPath);
        }

        /// <summary>
        /// Creates an empty story database at the current version as fileName in directory and
        /// returns its path.
        /// </summary>
        public static string CreateNewStoryDatabase(string directory, string fileName)
        {
            if (!Directory.Exists(directory))
            {
                // CreateDirectory also creates any missing parent directories.
                Directory.CreateDirectory(directory);
            }

            string path = Path.Combine(directory, fileName);
            string connectionString = ConnectionString(path);

            try
            {
                using (SqlCeEngine engine = new SqlCeEngine(connectionString))
                {
                    // CreateDatabase fails when a file already exists at path, and that failure
                    // surfaces as StoryDatabaseException below.
                    engine.CreateDatabase();
                }

                using (SqlCeConnection connection = new SqlCeConnection(connectionString))
                {
                    connection.Open();
                    // All script commands run in one transaction, so a failing command leaves no
                    // partial schema, though the empty file made by CreateDatabase remains.
                    using (SqlCeTransaction transaction = connection.BeginTransaction())
                    {
                        foreach (string sql in ReadScript(CreateScriptResource))
                        {
                            using (SqlCeCommand command = connection.CreateCommand())
                            {
                                command.Transaction = transaction;
                                command.CommandType = CommandType.Text;
                                command.CommandText = sql;
                                command.ExecuteNonQuery();
                            }
                        }
                        transaction.Commit();
                    }
                }
            }
            catch (SqlCeException e)
            {
                throw new StoryDatabaseException(string.Format("Story \"{0}\" could not be created", path), e);
            }

            return path;
        }

        /// <summary>
        /// The commands of an embedded script, split on "GO" lines as Maintenance splits them.
        /// </summary>
        private static IEnumerable<string> ReadScript(string resource)
        {
            string script;
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resource))
            using (StreamReader reader = new StreamReader(stream))
            {
                script = reader.ReadToEnd();
            }

            // Splits on "GO" followed by CRLF, in any case, and drops the separators. The script's
            // separator lines must keep CRLF line ends to be found.
            foreach (string rawCommand in Regex.Split(script, "GO\r\n", RegexOptions.IgnoreCase))
            {
                string command = rawCommand.Trim();
                // Trimming and skipping empty pieces drops the blanks before the first and after
                // the last separator.
                if (command.Length > 0)
                {
                    yield return command;
                }
            }
        }

        #endregion

        #region Instance Members

        /// <summary>
        /// Opens the story database file, upgrading it when it is of an older version, and gives
        /// it an empty StoryDataSet. Returns false when the file does not exist.
        /// </summary>
        public bool SetStoryDatabase(string storyDatabaseFile)
        {
            if (!VerifyStoryDatabaseFileExists(storyDatabaseFile))
            {
                return false;
            }

            // The version check runs before Release, so a file that fails it leaves the currently
            // open story in place.
            DatabaseInformation information = Maintenance.CheckDatabaseVersion(storyDatabaseFile);

            Release();
            m_information = information;
            m_storyDatabaseFile = storyDatabaseFile;
            // The connection is only built here; each data method opens and closes it through
            // CeService.
            m_connection = new SqlCeConnection(ConnectionString(storyDatabaseFile));
            m_storyDataSet = new StoryDataSet();
            return true;
        }

        public string StoryDatabaseFile
        {
            get { return m_storyDatabaseFile; }
        }

        /// <summary>
        /// The version of the story file, 0.0.0.0 while none is set.
        /// </summary>
        public Version DatabaseVersion
        {
            get { return m_information == null ? new Version(0, 0, 0, 0) : m_information.Version; }
        }

        public StoryDataSet StoryDataSet
        {
            get { return m_storyDataSet; }
        }

        /// <summary>
        /// Reads every table of the story file into the StoryDataSet, replacing what it held.
        /// </summary>
        public void FillDataSet()
        {
            CheckStoryDatabase();
            try
            {
                m_ceService.OpenConnection(m_connection);
                // Constraints stay off while tables are filled one by one in data set order, so a
                // child row read before its parent is not rejected.
                m_storyDataSet.EnforceConstraints = false;
                m_storyDataSet.Clear();
                foreach (DataTable table in m_storyDataSet.Tables)
                {
                    using (SqlCeDataAdapter adapter = new SqlCeDataAdapter(SelectCommand(table)))
                    {
                        adapter.Fill(table);
                    }
                }
                // Turning constraints back on checks the whole set. A violation throws
                // ConstraintException, which is not wrapped as StoryDatabaseException.
                m_storyDataSet.EnforceConstraints = true;
            }
            catch (SqlCeException e)
            {
                throw new StoryDatabaseException(string.Format("Story \"{0}\" could not be read", m_storyDatabaseFile), e);
            }
            finally
            {
                m_ceService.CloseConnection(m_connection);
            }
        }

        /// <summary>
        /// Writes the changes of the StoryDataSet to the story file in one transaction: deletions
        /// first (child tables before their parents), then new and changed rows (parents first).
        /// </summary>
        public void PersistDataSet()
        {
            CheckStoryDatabase();
            // With nothing to write, no connection or transaction is opened.
            if (!m_storyDataSet.HasChanges())
            {
                return;
            }

            SqlCeTransaction transaction = null;
            List<SqlCeDataAdapter> adapters = new List<SqlCeDataAdapter>();
            try
            {
                m_ceService.OpenConnection(m_connection);
                transaction = m_connection.BeginTransaction();

                foreach (DataTable table in m_storyDataSet.Tables)
                {
                    SqlCeCommand select = SelectCommand(table);
                    // The select, which the builder also runs to learn the table's keys, joins the
                    // transaction like the generated commands.
                    select.Transaction = transaction;
                    SqlCeDataAdapter adapter = new SqlCeDataAdapter(select);
                    SqlCeCommandBuilder builder = new SqlCeCommandBuilder(adapter);
                    // OverwriteChanges makes updates and deletes match rows on the primary key
                    // alone, so the last write wins. The builder needs the table's key among the
                    // selected columns to generate them.
                    builder.ConflictOption = ConflictOption.OverwriteChanges;
                    adapter.InsertCommand = (SqlCeCommand)builder.GetInsertCommand();
                    adapter.UpdateCommand = (SqlCeCommand)builder.GetUpdateCommand();
                    adapter.DeleteCommand = (SqlCeCommand)builder.GetDeleteCommand();
                    adapter.InsertCommand.Transaction = transaction;
                    adapter.UpdateCommand.Transaction = transaction;
                    adapter.DeleteCommand.Transaction = transaction;
                    // Row states stay unchanged until the commit, so a rollback leaves every
                    // change pending for another attempt.
                    adapter.AcceptChangesDuringUpdate = false;
                    adapters.Add(adapter);
                }

                // Deletions run in reverse table order, which removes child rows before the
                // parents they reference. This relies on StoryDataSet listing parent tables before
                // their children.
                for (int i = adapters.Count - 1; i >= 0; i--)
                {
                    DataRow[] deleted = m_storyDataSet.Tables[i].Select(null, null, DataViewRowState.Deleted);
                    if (deleted.Length > 0)
                    {
                        adapters[i].Update(deleted);
                    }
                }

                // Inserts and updates run in table order, so a parent row exists before the
                // children that reference it.
                for (int i = 0; i < adapters.Count; i++)
                {
                    DataRow[] changed = m_storyDataSet.Tables[i].Select(null, null, DataViewRowState.Added | DataViewRowState.ModifiedCurrent);
                    if (changed.Length > 0)
                    {
                        adapters[i].Update(changed);
                    }
                }

                transaction.Commit();
                // Changes are accepted only after the commit has succeeded.
                m_storyDataSet.AcceptChanges();
            }
            catch (SqlCeException e)
            {
                throw new StoryDatabaseException(string.Format("Story \"{0}\" could not be written", m_storyDatabaseFile), e);
            }
            catch (DBConcurrencyException e)
            {
                // DBConcurrencyException arises when an update or delete affects no row, e.g. a
                // row no longer in the file.
                throw new StoryDatabaseException(string.Format("Story \"{0}\" could not be written", m_storyDatabaseFile), e);
            }
            finally
            {
                foreach (SqlCeDataAdapter adapter in adapters)
                {
                    adapter.Dispose();
                }
                // Disposing an uncommitted transaction rolls it back.
                if (transaction != null)
                {
                    transaction.Dispose();
                }
                m_ceService.CloseConnection(m_connection);
            }
        }

        /// <summary>
        /// Runs the upgrade scripts that bring the story file to DatabaseInformation.CurrentVersion.
        /// </summary>
        public void UpgradeToCurrentVersion()
        {
            CheckStoryDatabase();
            // Maintenance works on its own connection string, not on m_connection. The data set is
            // not refilled afterwards.
            Maintenance maintenance = new Maintenance(ConnectionString(m_storyDatabaseFile), m_information);
            m_information = maintenance.UpgradeToCurrentVersion();
        }

        /// <summary>
        /// The serialized components that story files before version 2.0 keep in their database,
        /// by component id.
        /// </summary>
        public Dictionary<Guid, byte[]> GetLegacyComponents()
        {
            CheckStoryDatabase();
            Dictionary<Guid, byte[]> components = new Dictionary<Guid, byte[]>();
            try
            {
                m_ceService.OpenConnection(m_connection);
                using (SqlCeCommand command = m_connection.CreateCommand())
                {
                    command.CommandType = CommandType.Text;
                    command.CommandText = @"
SELECT
	[component_id]
	,[data]
FROM [Component]";
                    using (SqlCeDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // A component id met twice keeps the last row's data.
                            components[reader.GetGuid(0)] = (byte[])reader.GetValue(1);
                        }
                    }
                }
            }
            catch (SqlCeException e)
            {
                throw new StoryDatabaseException(string.Format("Components of story \"{0}\" could not be read", m_storyDatabaseFile), e);
            }
            finally
            {
                m_ceService.CloseConnection(m_connection);
            }
            return components;
        }

        /// <summary>
        /// The bytes that story files before version 2.0 keep in the database for a Binary row;
        /// null when the row holds none.
        /// </summary>
        public BinaryReference GetBinaryDataFromBinaryRow(int binaryId)
        {
            CheckStoryDatabase();
            try
            {
                m_ceService.OpenConnection(m_connection);
                using (SqlCeCommand command = m_connection.CreateCommand())
                {
                    command.CommandType = CommandType.Text;
                    command.CommandText = @"
SELECT
	[data]
FROM [Binary]
WHERE [id] = @id";
                    command.Parameters.Add(new SqlCeParameter("@id", binaryId));
                    // No matching row (null) and a NULL data column (DBNull) both give null here.
                    byte[] data = command.ExecuteScalar() as byte[];
                    return data == null ? null : new BinaryReference(data);
                }
            }
            catch (SqlCeException e)
            {
                throw new StoryDatabaseException(string.Format("Binary {0} of story \"{1}\" could not be read", binaryId, m_storyDatabaseFile), e);
            }
            finally
            {
                m_ceService.CloseConnection(m_connection);
            }
        }

        /// <summary>
        /// "SELECT [c1], [c2], ... FROM [Table]" on this story's connection, for the columns of a
        /// StoryDataSet table.
        /// </summary>
        private SqlCeCommand SelectCommand(DataTable table)
        {
            StringBuilder columns = new StringBuilder();
            foreach (DataColumn column in table.Columns)
            {
                // Columns come from the data set schema in its order, each bracketed so names with
                // spaces or keywords still parse. For example, columns id and data of table Binary
                // give "SELECT [id], [data] FROM [Binary]".
                if (columns.Length > 0)
                {
                    columns.Append(", ");
                }
                columns.Append('[').Append(column.ColumnName).Append(']');
            }

            SqlCeCommand command = m_connection.CreateCommand();
            command.CommandType = CommandType.Text;
            command.CommandText = string.Format("SELECT {0} FROM [{1}]", columns, table.TableName);
            return command;
        }

        private void CheckStoryDatabase()
        {
            // m_storyDataSet is null before the first successful SetStoryDatabase and after
            // Release.
            if (m_storyDataSet == null)
            {
                throw new StoryDatabaseException("No story database has been set");
            }
        }

        private void Release()
        {
            // The file name and version information are kept; only the connection and data set are
            // dropped.
            if (m_connection != null)
            {
                m_connection.Dispose();
                m_connection = null;
            }
            if (m_storyDataSet != null)
            {
                m_storyDataSet.Dispose();
                m_storyDataSet = null;
            }
        }

        #endregion
    }
}
