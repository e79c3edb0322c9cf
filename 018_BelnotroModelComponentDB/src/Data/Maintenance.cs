/*
 * Checks and migrates the SQL Server Compact model database, and can compact it.
 * CheckDatabaseVersion is the entry point: when the stored version differs from
 * DatabaseInformation.CurrentVersion, it runs UpgradeDatabase over CeService.ConnectionString.
 * UpgradeDatabase blocks concurrent upgrades with an UpdateInProcess flag row, backs up the
 * database file, and runs a fixed chain of embedded SQL scripts on one open connection. Each
 * script is split into batches on GO lines, and the stored version is saved after every script
 * that completes. If the upgrade throws, the backup is copied back over the live file before the
 * flag is cleared.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.SqlServerCe;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;

namespace Belnotro.ModelComponentDB.Data
{
    /// <summary>
    /// Supports the verification and migration of the model database.
    /// </summary>
    internal class Maintenance
    {
        /// <summary>
        /// Prefix that turns a script file name into the full manifest resource name looked up in
        /// GetDatabaseCommands.
        /// </summary>
        private const string ResourceNameSpace = "Belnotro.ModelComponentDB.SQLCe.";

        /// <summary>
        /// Connection string for the database file being maintained; every helper opens its own
        /// SqlCeConnection from it, except the migration scripts, which share the one connection
        /// opened in UpgradeDatabase.
        /// </summary>
        private string m_connectionString;
        /// <summary>
        /// Holds the version the code believes is stored. UpdateInProgress and ToVersion advance it
        /// as steps succeed, and UpgradeDatabase returns this same object to the caller.
        /// </summary>
        private DatabaseInformation m_information;


        //_______________________ ct() ____________________________________________

        private Maintenance() { }


        /// <summary>
        /// check database version and fix if necessary
        /// </summary>
        /// <returns></returns>
        public static DatabaseInformation CheckDatabaseVersion()
        {
            // A fresh DatabaseInformation supplies the stored Version that is compared against
            // CurrentVersion.
            DatabaseInformation dbInfo = new DatabaseInformation();
            // Any mismatch goes to UpgradeDatabase, but that method only acts when the stored
            // version is lower; a database newer than CurrentVersion comes back unchanged.
            if (dbInfo.Version != DatabaseInformation.CurrentVersion)
            {
                Maintenance maintenance = new Maintenance(CeService.ConnectionString, dbInfo);
                return maintenance.UpgradeDatabase();
            }
            return dbInfo;
        }

        /// <summary>
        /// No caller of this method appears here, which is why the uncalled-code analysis warning
        /// is suppressed.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static bool CompactModelComponentDatabase()
        {
            DatabaseInformation dbInfo = new DatabaseInformation();
            // Compaction does not check or change the version; the DatabaseInformation is only
            // needed because the constructor rejects null.
            Maintenance maintenance = new Maintenance(CeService.ConnectionString, dbInfo);
            return maintenance.CompactDatabase();
        }

 		/// <summary>
		/// Initializes a new instance of the <see cref="Maintenance"/> class.
		/// </summary>
		/// <param name="connectionString">The connection string.</param>
		/// <param name="databaseInformation">The database information.</param>
		internal Maintenance(String connectionString, DatabaseInformation databaseInformation)
		{
			// IsNullOrEmpty means an empty string also raises ArgumentNullException, not only
			// null.
			if (String.IsNullOrEmpty(connectionString))
            {
                throw new ArgumentNullException("connectionString");
            }

			if (databaseInformation == null)
            {
                throw new ArgumentNullException("databaseInformation");
            }

			m_connectionString = connectionString;
			m_information = databaseInformation;
		}

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Boolean CompactDatabase()
        {
            // Compacts into a sibling file and swaps it in. For a data source of "models.sdf", the
            // temporary file is "models.sdf.tmp" in the same directory. The method returns true on
            // success and lets any exception propagate.
            SqlCeEngine engine = null;
            SqlCeConnection connection = null;

            String dbFilePath = null;
            String tempFilePath = null;

            try
            {
                // This connection is used only to parse the connection string and read DataSource
                // as a path; it is never opened.
                connection = new SqlCeConnection();

                connection.ConnectionString = m_connectionString;
                dbFilePath = Path.GetFullPath(connection.DataSource);
                tempFilePath = Path.GetFullPath(connection.DataSource + ".tmp");

                connection.Dispose();

                engine = new SqlCeEngine(m_connectionString);
                String tempConnectionString = CeService.BuildNewConnectionString(tempFilePath);
                // Compact writes a compacted copy to the temporary database and leaves the
                // original file untouched.
                engine.Compact(tempConnectionString);

                // The engine is disposed before the file operations so the original database file
                // can be deleted.
                engine.Dispose();

                // Delete then Move replaces the original file. If Move fails after Delete, only
                // the .tmp file remains.
                System.IO.File.Delete(dbFilePath);
                System.IO.File.Move(tempFilePath, dbFilePath);
            }
            finally
            {
                if (engine != null)
                {
                    engine.Dispose();
                }
            }

            return true;
        }

        /// <summary>
        /// Runs only when the stored version is below CurrentVersion. The order matters: check the
        /// flag, set the flag, back up the file, migrate, and then restore or discard the backup.
        /// The flag is set before the copy, so a restored backup also carries UpdateInProcess = 1,
        /// which ReleaseUpdateInProcess then clears.
        /// </summary>
        private DatabaseInformation UpgradeDatabase()
        {
            if (DatabaseInformation.CurrentVersion > m_information.Version)
            {
                if (UpdateInProgress())
                {
                    throw new ModelDatabaseException(
						"\r\n" + 
						"Belnotro is currently updating your model database.\r\n" + 
						"Please wait until it is finished before starting\r\n" + 
						"another instance of Belnotro."); 
                }

                // From here until the finally block, other instances that call UpdateInProgress
                // see true and refuse to start.
                SetUpdateInProcess();

                SqlCeConnection connection = null;
                String sourceDataFile = null;
                String destinationDataFile = null;    
        
                try
                {
                    connection = new SqlCeConnection();
                    connection.ConnectionString = m_connectionString;

                    String filenameSansExt = Path.GetFileNameWithoutExtension(connection.DataSource);

					// The backup is named after the database file without its extension and goes
					// in the user data directory. For "models.sdf" it becomes
					// "models.VersionUpgrade.bak". A leftover backup from an earlier run is
					// deleted first so File.Copy does not fail on an existing file.
					sourceDataFile = Path.Combine(FileManager.Current.UserDataDirectory, filenameSansExt + ".VersionUpgrade.bak");
                    destinationDataFile = connection.DataSource;

                    if (System.IO.File.Exists(sourceDataFile))
                    {
                        System.IO.File.Delete(sourceDataFile);
                    }

                    System.IO.File.Copy(destinationDataFile, sourceDataFile);
                    // The copy and the five-second pause both happen before the connection is
                    // opened, so the backup reflects the file with the flag already set.
                    System.Threading.Thread.Sleep(5000);

                    connection.Open();
                    // Each script step saves the new version as it finishes, so a failure partway
                    // leaves the stored version at the last completed step, until the restore
                    // below replaces the file.
                    UpgradeToCurrentVersion(connection);

                    // Deleting the backup on success is what tells the finally block not to
                    // restore.
                    System.IO.File.Delete(sourceDataFile);
                    return m_information;
                }
                finally
                {
                    // The connection is closed before any file work, so the live database file can
                    // be deleted and replaced.
                    if (connection != null)
                    {
                        connection.Close();
                    }

                    // The backup exists here only when the try block did not reach its delete,
                    // which means the migration threw. When the failure happens before the paths
                    // are assigned, sourceDataFile is null and File.Exists returns false, so
                    // nothing is restored.
                    if (System.IO.File.Exists(sourceDataFile))
                    {
                        // The live file is deleted and the backup copied back in its place, with
                        // two-second pauses between the file operations. The backup is then
                        // removed.
                        System.IO.File.Delete(destinationDataFile);
                        System.Threading.Thread.Sleep(2000);

                        System.IO.File.Copy(sourceDataFile, destinationDataFile);
                        System.Threading.Thread.Sleep(2000);

                        System.IO.File.Delete(sourceDataFile);
                    }

                    // This clears the flag whether the upgrade succeeded or the original file was
                    // restored. If it throws, that exception replaces any exception already in
                    // flight.
                    ReleaseUpdateInProcess();
                }
            }
            else
            {
                return m_information;
            }
        }

        /// <summary>
        /// Checks whether an update of the database is in process.
        /// </summary>
        /// <returns></returns>
        private Boolean UpdateInProgress()
        {
            // Returns the UpdateInProcess bit from the single DatabaseInformation row with Id 1.
            // The scalar result is turned into text and parsed with Boolean.Parse, so a null
            // result would throw here.
            SqlCeConnection connection = null;
            try
            {
                connection = new SqlCeConnection();

                connection.ConnectionString = m_connectionString;
                connection.Open();

                try
                {
                    using (SqlCeCommand command = connection.CreateCommand())
                    {
                        command.CommandType = CommandType.Text;
                        command.CommandText = @"
SELECT
	[UpdateInProcess]
FROM [DatabaseInformation]
WHERE [Id] = 1";

                        Object result = command.ExecuteScalar();
                        return Boolean.Parse(result.ToString());
                    }
                }
                catch (SqlCeException exception)
                {
                    // Only native error 25503 (missing column) is handled. Any other
                    // SqlCeException is rethrown unchanged by the throw below.
                    foreach (SqlCeError error in exception.Errors)
                    {
                        // 25503 is result of using a missing column
                        if (25503 == error.NativeError)
                        {
                            using (SqlCeCommand modifyCommand = 
                                connection.CreateCommand())
                            {
                                modifyCommand.CommandType = CommandType.Text;
                                modifyCommand.CommandText = @"
ALTER TABLE [DatabaseInformation]
	ADD COLUMN [UpdateInProcess] bit default 0 NOT NULL";

                                modifyCommand.ExecuteNonQuery();
                            }

                            using (SqlCeCommand updateCommand = 
                                connection.CreateCommand())
                            {
                                updateCommand.CommandType = CommandType.Text;
                                updateCommand.CommandText = @"
UPDATE [DatabaseInformation] SET
	[Version] = '1.0.0.1'
WHERE [Id] = 1";
                                updateCommand.ExecuteNonQuery();
                            }

                            // The in-memory version is kept in step with the row just updated. The
                            // recursive call re-reads the flag, which now exists and is 0. The
                            // call runs inside this method's still-open connection and opens a
                            // second one of its own.
                            m_information.Version = new Version(1, 0, 0, 1);
                            return UpdateInProgress();
                        }
                    }
                    throw;
                }
            }
            finally
            {
                if (connection != null)
                {
                    connection.Close();
                }
            }
        }

        /// <summary>
        /// Sets the update in process.
        /// </summary>
        private void SetUpdateInProcess()
        {
            // Sets the flag on the row with Id 1 using a short-lived connection of its own,
            // separate from the one used for migration.
            SqlCeConnection connection = null;

            try
            {
                connection = new SqlCeConnection();

                connection.ConnectionString = m_connectionString;
                connection.Open();

                using (SqlCeCommand command = connection.CreateCommand())
                {
                    command.CommandType = CommandType.Text;
                    command.CommandText = @"
UPDATE [DatabaseInformation] SET
	[UpdateInProcess] = 1
WHERE [Id] = 1";

                    command.ExecuteNonQuery();
                }

            }
            finally
            {
                if (connection != null)
                {
                    connection.Close();
                }
            }
        }

        /// <summary>
        /// Releases the update in process.
        /// </summary>
        private void ReleaseUpdateInProcess()
        {
            // Mirror of SetUpdateInProcess, writing 0 to the flag so later instances can start or
            // upgrade.
            SqlCeConnection connection = null;

            try
            {
                connection = new SqlCeConnection();

                connection.ConnectionString = m_connectionString;
                connection.Open();

                using (SqlCeCommand command = connection.CreateCommand())
                {
                    command.CommandType = CommandType.Text;
                    command.CommandText = @"
UPDATE [DatabaseInformation] SET
	[UpdateInProcess] = 0
WHERE [Id] = 1";

                    command.ExecuteNonQuery();
                }

            }
            finally
            {
                if (connection != null)
                {
                    connection.Close();
                }
            }
        }

        /// <summary>
        /// bit of a workaround to make the sql versioning work better
        /// </summary>
        /// <param name="connection"></param>
        private void UpgradeToCurrentVersion(SqlCeConnection connection)
        {
            if (DatabaseInformation.CurrentVersion != m_information.Version)
            {
                if (m_information.Version == new Version(1, 4, 0, 3))
                {
                    ToVersion(connection, new Version(1, 4, 0, 4), "ModelsComponents v1-4-0-4.sql");
                }
                else if (m_information.Version == new Version(1, 4, 0, 2))
                {
                    ToVersion(connection, new Version(1, 4, 0, 3), "ModelsComponents v1-4-0-3.sql");
                    ToVersion(connection, new Version(1, 4, 0, 4), "ModelsComponents v1-4-0-4.sql");
                }
                else if (m_information.Version == new Version(1, 4, 0, 1))
                {
                    ToVersion(connection, new Version(1, 4, 0, 2), "ModelsComponents v1-4-0-2.sql");
                    ToVersion(connection, new Version(1, 4, 0, 3), "ModelsComponents v1-4-0-3.sql");
                    ToVersion(connection, new Version(1, 4, 0, 4), "ModelsComponents v1-4-0-4.sql");
                }
                else if (m_information.Version == new Version(1, 4, 0, 0))
                {
                    ToVersion(connection, new Version(1, 4, 0, 1), "ModelsComponents v1-4-0-1.sql");
                    ToVersion(connection, new Version(1, 4, 0, 2), "ModelsComponents v1-4-0-2.sql");
                    ToVersion(connection, new Version(1, 4, 0, 3), "ModelsComponents v1-4-0-3.sql");
                    ToVersion(connection, new Version(1, 4, 0, 4), "ModelsComponents v1-4-0-4.sql");
                }
                else if (m_information.Version == new Version(1, 3, 0, 2))
                {
                    ToVersion(connection, new Version(1, 4, 0, 0), "ModelsComponents v1-4-0-0.sql");
                    ToVersion(connection, new Version(1, 4, 0, 1), "ModelsComponents v1-4-0-1.sql");
                    ToVersion(connection, new Version(1, 4, 0, 2), "ModelsComponents v1-4-0-2.sql");
                    ToVersion(connection, new Version(1, 4, 0, 3), "ModelsComponents v1-4-0-3.sql");
                    ToVersion(connection, new Version(1, 4, 0, 4), "ModelsComponents v1-4-0-4.sql");
                }
                else if (m_information.Version == new Version(1, 3, 0, 1))
                {
                    ToVersion(connection, new Version(1, 3, 0, 2), "ModelsComponents v1-3-0-2.sql");
                    ToVersion(connection, new Version(1, 4, 0, 0), "ModelsComponents v1-4-0-0.sql");
                    ToVersion(connection, new Version(1, 4, 0, 1), "ModelsComponents v1-4-0-1.sql");
                    ToVersion(connection, new Version(1, 4, 0, 2), "ModelsComponents v1-4-0-2.sql");
                    ToVersion(connection, new Version(1, 4, 0, 3), "ModelsComponents v1-4-0-3.sql");
                    ToVersion(connection, new Version(1, 4, 0, 4), "ModelsComponents v1-4-0-4.sql");
                }
                else if (m_information.Version == new Version(1, 3, 0, 0))
                {
                    ToVersion(connection, new Version(1, 3, 0, 1), "ModelsComponents v1-3-0-1.sql");
                    ToVersion(connection, new Version(1, 3, 0, 2), "ModelsComponents v1-3-0-2.sql");
                    ToVersion(connection, new Version(1, 4, 0, 0), "ModelsComponents v1-4-0-0.sql");
                    ToVersion(connection, new Version(1, 4, 0, 1), "ModelsComponents v1-4-0-1.sql");
                    ToVersion(connection, new Version(1, 4, 0, 2), "ModelsComponents v1-4-0-2.sql");
                    ToVersion(connection, new Version(1, 4, 0, 3), "ModelsComponents v1-4-0-3.sql");
                    ToVersion(connection, new Version(1, 4, 0, 4), "ModelsComponents v1-4-0-4.sql");
                }
                else if (m_information.Version == new Version(1, 2, 3, 0))
                {
                    ToVersion(connection, new Version(1, 3, 0, 0), "ModelsComponents v1-3-0-0.sql");
                    ToVersion(connection, new Version(1, 3, 0, 1), "ModelsComponents v1-3-0-1.sql");
                    ToVersion(connection, new Version(1, 3, 0, 2), "ModelsComponents v1-3-0-2.sql");
                    ToVersion(connection, new Version(1, 4, 0, 0), "ModelsComponents v1-4-0-0.sql");
                    ToVersion(connection, new Version(1, 4, 0, 1), "ModelsComponents v1-4-0-1.sql");
                    ToVersion(connection, new Version(1, 4, 0, 2), "ModelsComponents v1-4-0-2.sql");
                    ToVersion(connection, new Version(1, 4, 0, 3), "ModelsComponents v1-4-0-3.sql");
                    ToVersion(connection, new Version(1, 4, 0, 4), "ModelsComponents v1-4-0-4.sql");
                }
                else if (m_information.Version == new Version(1, 2, 0, 0)
                    || m_information.Version == new Version(1, 2, 1, 0)
                    || m_information.Version == new Version(1, 2, 2, 0))
                {
                    ToVersion(connection, new Version(1, 2, 3, 0), "ModelsComponents v1-2-3-0.sql");
                    ToVersion(connection, new Version(1, 3, 0, 0), "ModelsComponents v1-3-0-0.sql");
                    ToVersion(connection, new Version(1, 3, 0, 1), "ModelsComponents v1-3-0-1.sql");
                    ToVersion(connection, new Version(1, 3, 0, 2), "ModelsComponents v1-3-0-2.sql");
                    ToVersion(connection, new Version(1, 4, 0, 0), "ModelsComponents v1-4-0-0.sql");
                    ToVersion(connection, new Version(1, 4, 0, 1), "ModelsComponents v1-4-0-1.sql");
                    ToVersion(connection, new Version(1, 4, 0, 2), "ModelsComponents v1-4-0-2.sql");
                    ToVersion(connection, new Version(1, 4, 0, 3), "ModelsComponents v1-4-0-3.sql");
                    ToVersion(connection, new Version(1, 4, 0, 4), "ModelsComponents v1-4-0-4.sql");
                }
                else if (m_information.Version == new Version(1, 1, 1, 0))
                {
                    ToVersion(connection, new Version(1, 2, 0, 0), "ModelsComponents v1-2-0-0.sql");
                    ToVersion(connection, new Version(1, 2, 3, 0), "ModelsComponents v1-2-3-0.sql");
                    ToVersion(connection, new Version(1, 3, 0, 0), "ModelsComponents v1-3-0-0.sql");
                    ToVersion(connection, new Version(1, 3, 0, 1), "ModelsComponents v1-3-0-1.sql");
                    ToVersion(connection, new Version(1, 3, 0, 2), "ModelsComponents v1-3-0-2.sql");
                    ToVersion(connection, new Version(1, 4, 0, 0), "ModelsComponents v1-4-0-0.sql");
                    ToVersion(connection, new Version(1, 4, 0, 1), "ModelsComponents v1-4-0-1.sql");
                    ToVersion(connection, new Version(1, 4, 0, 2), "ModelsComponents v1-4-0-2.sql");
                    ToVersion(connection, new Version(1, 4, 0, 3), "ModelsComponents v1-4-0-3.sql");
                    ToVersion(connection, new Version(1, 4, 0, 4), "ModelsComponents v1-4-0-4.sql");
                }
                else if (m_information.Version < new Version(1, 1, 1, 0))
                {
                    ToVersion(connection, new Version(1, 1, 1, 0), "ModelsComponents v1-1-0-0.sql");
                    ToVersion(connection, new Version(1, 2, 0, 0), "ModelsComponents v1-2-0-0.sql");
                    ToVersion(connection, new Version(1, 2, 3, 0), "ModelsComponents v1-2-3-0.sql");
                    ToVersion(connection, new Version(1, 3, 0, 0), "ModelsComponents v1-3-0-0.sql");
                    ToVersion(connection, new Version(1, 3, 0, 1), "ModelsComponents v1-3-0-1.sql");
                    ToVersion(connection, new Version(1, 3, 0, 2), "ModelsComponents v1-3-0-2.sql");
                    ToVersion(connection, new Version(1, 4, 0, 0), "ModelsComponents v1-4-0-0.sql");
                    ToVersion(connection, new Version(1, 4, 0, 1), "ModelsComponents v1-4-0-1.sql");
                    ToVersion(connection, new Version(1, 4, 0, 2), "ModelsComponents v1-4-0-2.sql");
                    ToVersion(connection, new Version(1, 4, 0, 3), "ModelsComponents v1-4-0-3.sql");
                    ToVersion(connection, new Version(1, 4, 0, 4), "ModelsComponents v1-4-0-4.sql");
                }
            }
        }

        /// <summary>
        /// Runs every non-empty batch of the named script on the given connection in order. It
        /// records versionTo and saves it only after all batches succeed. A SqlCeException is
        /// wrapped in a ModelDatabaseException after the failing batch text is written to the
        /// console. Other exception types pass through unwrapped.
        /// </summary>
        private void ToVersion(SqlCeConnection connection, Version versionTo, String scriptName)
        {
            ReadOnlyCollection<String> commands = GetDatabaseCommands(scriptName);
            String currentSql = String.Empty;

            try
            {
                foreach (String sql in commands)
                {
                    if (sql.Length > 0)
                    {
                        using (SqlCeCommand command = connection.CreateCommand())
                        {
                            command.CommandType = CommandType.Text;
                            command.CommandText = sql;
                            // currentSql is updated just before execution, so when a batch fails,
                            // the console output shows that exact batch.
                            currentSql = sql;
                            command.ExecuteNonQuery();
                        }
                    }
                }

                // Version and Save run after the whole script. A failed script therefore leaves
                // both the in-memory and the stored version at the previous step.
                m_information.Version = versionTo;
                m_information.Save();
            }
            catch (SqlCeException exception)
            {
                Console.WriteLine(currentSql);
                throw new ModelDatabaseException("Database Upgrade Failed", exception);
            }
        }

        /// <summary>
        /// Reads the whole embedded script as text and hands it to ParseScriptToCommands. The
        /// reader and stream are closed in finally even when reading fails.
        /// </summary>
        private static ReadOnlyCollection<String> GetDatabaseCommands(String resource)
        {
            Stream stream = null;
            StreamReader reader = null;
            String script = null;

            try
            {
                // The resource name is the namespace prefix plus the script name, for example
                // "Belnotro.ModelComponentDB.SQLCe.ModelsComponents v1-4-0-4.sql". A name with no
                // matching embedded resource gives a null stream, and the StreamReader constructor
                // throws on it.
                stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(ResourceNameSpace + resource);
                reader = new StreamReader(stream);
                script = reader.ReadToEnd();
            }
            finally
            {
                // The reader is closed before the stream it wraps. The stream is then closed and
                // disposed again, and the null checks cover a failure before either was assigned.
                if (reader != null)
                {
                    reader.Close();
                    reader.Dispose();
                }

                if (stream != null)
                {
                    stream.Close();
                    stream.Dispose();
                }
            }

            return ParseScriptToCommands(script);
        }

        /// <summary>
        /// Splits a script into batches at each "GO" followed by CRLF, ignoring case. Each piece is
        /// trimmed, and empty pieces are dropped. For example, "A\r\nGO\r\nB\r\nGO" splits into
        /// "A\r\n" and "B\r\nGO". The second piece loses its trailing GO through the EndsWith
        /// check, giving the commands "A" and "B".
        /// </summary>
        private static ReadOnlyCollection<String> ParseScriptToCommands(String script)
        {
            List<String> commands = new List<String>();
            // The split matches the text "GO" before any CRLF, whether or not it stands on a line
            // of its own. Scripts with LF-only line endings are not split by this pattern.
            String[] cmds = Regex.Split(script, "GO\r\n", RegexOptions.IgnoreCase);
            String cmd = null;

            foreach (String sql in cmds)
            {
                cmd = sql.Trim();
                if (cmd.EndsWith("\r\nGO", StringComparison.InvariantCultureIgnoreCase))
                {
                    // Removing two characters drops only the "GO"; the CRLF before it is then
                    // removed by the Trim that follows.
                    cmd = cmd.Substring(0, cmd.Length - 2);
                    cmd = cmd.Trim();
                }

                if (cmd.Length > 0)
                {
                    commands.Add(cmd);
                }
            }

            // Returns a read-only view over the list of non-empty batches; an all-blank script
            // yields an empty collection, and ToVersion then only saves the new version.
            return commands.AsReadOnly();
        }
    }
}
