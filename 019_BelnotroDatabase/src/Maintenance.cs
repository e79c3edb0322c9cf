/*
 * Keeps story databases, which are SQL Server Compact files, at the schema version the program
 * expects, and shrinks them on request. CheckDatabaseVersion and CompactStoryDatabase build a
 * Maintenance object from a story path. The upgrade methods set a flag row in the
 * DatabaseInformation table that other instances can see, copy the file to a .VersionUpgrade.bak
 * backup, run embedded SQL scripts step by step, and restore that backup if it still exists when
 * they finish. Each script is read from an assembly resource and split on GO lines into commands,
 * which run on one open connection. The shared DatabaseInformation object then records and saves
 * the version reached.
 */
namespace Belnotro.Database
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Data;
    using System.Data.Common;
    using System.Data.SqlServerCe;
    using System.IO;
    using System.Reflection;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Windows.Forms;

    /// <summary>
    /// Holds the connection string and the mutable DatabaseInformation for one story. Each script
    /// step advances _information.Version, so later checks in the same run see the version reached
    /// so far.
    /// </summary>
    internal class Maintenance
    {
        #region Constants
        /// <summary>
        /// Prefix of the embedded resource names for upgrade scripts; GetDatabaseCommands appends a
        /// script file name to it.
        /// </summary>
        private const string ResourceNameSpace = "Belnotro.Database.SQLCe.";
        #endregion

        #region Fields

        /// <summary>
        /// Used both to open connections and, through SqlCeConnection.DataSource, to find the file
        /// on disk for backup, restore and compaction.
        /// </summary>
        private string _connectionString;
        /// <summary>
        /// Shared by every upgrade step: ToVersion writes the new version here and saves it, and
        /// the branching in the upgrade methods reads it back.
        /// </summary>
        private DatabaseInformation _information;

        #endregion

        internal static DatabaseInformation CheckDatabaseVersion(string storyPath)
        {
            // A missing file is reported as a StoryDatabaseException naming the path, before any
            // DatabaseInformation is built.
            if (!StoryData.VerifyStoryDatabaseFileExists(storyPath))
            {
                throw new StoryDatabaseException(string.Format("Story \"{0}\" not found", storyPath));
            }

            DatabaseInformation information = new DatabaseInformation(storyPath);
            string connectionString = StoryData.ConnectionString(storyPath);

            if (information.Version < new Version(2, 0, 0, 0))
            {
                Maintenance maintenance = new Maintenance(connectionString, information);
                return maintenance.UpgradeDatabase(true);
            }

            if (information.Version != DatabaseInformation.CurrentVersion)
            {
                Maintenance maintenance = new Maintenance(connectionString, information);
                return maintenance.UpgradeDatabase(false);
            }

            return information;
        }

        /// <summary>
        /// Opens a story database and compacts it
        /// </summary>
        /// <param name="storyPath">The path to the story file</param>
        internal static bool CompactStoryDatabase(string storyPath)
        {
            if (!StoryData.VerifyStoryDatabaseFileExists(storyPath))
            {
                throw new StoryDatabaseException(string.Format("Story \"{0}\" not found", storyPath));
            }

            DatabaseInformation information = new DatabaseInformation(storyPath);
            string connectionString = StoryData.ConnectionString(storyPath);
            Maintenance maintenance = new Maintenance(connectionString, information);

            // Returns true on success; a failure inside compaction surfaces as an exception, not
            // as false.
            return maintenance.CompactDatabase();
        }

        private Maintenance()
        {
        }

        /// <summary>
        /// Creates an instance of the Maintenance class used to update the database instance
        /// </summary>
        /// <param name="connectionString">connection string for the database</param>
        /// <param name="databaseInformation">database information to use with the update process</param>
        internal Maintenance(string connectionString, DatabaseInformation databaseInformation)
        {
            // An empty string is rejected the same way as null, both with an ArgumentNullException
            // that names no parameter.
            if (string.IsNullOrEmpty(connectionString))
            {
                throw new ArgumentNullException();
            }

            if (databaseInformation == null)
            {
                throw new ArgumentNullException();
            }

            _connectionString = connectionString;
            _information = databaseInformation;
        }

        #region Methods

        /// <summary>
        /// Compacts into a sibling file named after the data source plus ".Compacted", then puts it
        /// in place of the original. The connection object is only used to parse the data source
        /// out of the connection string, and it is disposed before the engine opens the file. If
        /// Compact throws, the original file is left as it was.
        /// </summary>
        internal bool CompactDatabase()
        {
            SqlCeEngine engine = null;
            SqlCeConnection connection = null;
            string path = null;
            string compactedPath = null;

            try
            {
                connection = new SqlCeConnection();
                connection.ConnectionString = _connectionString;
                path = Path.GetFullPath(connection.DataSource);
                compactedPath = Path.GetFullPath(string.Format("{0}.Compacted", connection.DataSource));
                connection.Dispose();

                engine = new SqlCeEngine(_connectionString);
                // The destination is passed as a full connection string that StoryData builds for
                // the compacted path.
                string destination = StoryData.ConnectionString(compactedPath);
                engine.Compact(destination);
                engine.Dispose();

                // The original is deleted only after Compact has returned, and the compacted file
                // is then moved to its name.
                File.Delete(path);
                File.Move(compactedPath, path);

                return true;
            }
            finally
            {
                // Disposes the engine when an earlier step threw; on success it was already
                // disposed above.
                if (engine != null)
                {
                    engine.Dispose();
                }
            }
        }

        /// <summary>
        /// Brings the database forward with a single call to the connection overload of
        /// UpgradeToCurrentVersion, using the same lock, backup and restore scheme as the public
        /// UpgradeToCurrentVersion. When the stored version is not below CurrentVersion, nothing is
        /// touched and _information is returned as is.
        /// </summary>
        private DatabaseInformation UpgradeDatabase(bool quietMode)
        {
            if (DatabaseInformation.CurrentVersion > _information.Version)
            {
                // quietMode set to true suppresses the message box.
                if (!quietMode)
                {
                    MessageBox.Show("Belnotro needs to update your story... this may take a few minutes.");
                }

                // The flag lives in the database file itself, so another process opening the same
                // story sees it. A set flag aborts the upgrade before any backup is made.
                if (UpdateInProgress())
                {
                    throw new StoryDatabaseException("\r\nBelnotro is currently updating your story.\r\nPlease wait until it is finished before opening\r\nanother instance of your story.");
                }

                // Set before the backup copy, so the backup also carries the flag;
                // ReleaseUpdateInProcess in the finally block clears it after any restore.
                SetUpdateInProcess();

                SqlCeConnection connection = null;
                string upgradeBackup = null;
                string path = null;  

                try
                {
                    connection = new SqlCeConnection();
                    connection.ConnectionString = _connectionString;

                    string directory = System.IO.Path.GetDirectoryName(connection.DataSource);
                    string filename = System.IO.Path.GetFileNameWithoutExtension(connection.DataSource);

                    // The backup sits beside the story as "<name>.VersionUpgrade.bak"; for
                    // example, story.sdf gives story.VersionUpgrade.bak. A leftover from an
                    // earlier run is removed first because File.Copy without the overwrite flag
                    // throws when the target exists.
                    upgradeBackup = Path.Combine(directory, filename + ".VersionUpgrade.bak");
                    path = connection.DataSource;

                    if (File.Exists(upgradeBackup))
                        File.Delete(upgradeBackup);

                    File.Copy(path, upgradeBackup);
                    System.Threading.Thread.Sleep(5000);

                    connection.Open();

                    UpgradeToCurrentVersion(connection);
                    // Deleting the backup marks success, because the finally block restores only
                    // while the backup file still exists.
                    File.Delete(upgradeBackup);

                    return _information;
                }
                finally
                {
                    if (connection != null)
                    {
                        connection.Close();
                    }

                    // If the upgradeBackup path exists it means we ran into an issue upgrading the database
                    // so let's restore the database to it's original state.
                    if (File.Exists(upgradeBackup))
                    {
                        // Reached only when the upgrade threw after the backup was made.
                        // File.Exists is false for a null path, so a failure before the path was
                        // set skips the restore. The current file is replaced by the backup, and
                        // the backup is then removed.
                        File.Delete(path);
                        System.Threading.Thread.Sleep(2000);
                        File.Copy(upgradeBackup, path);
                        System.Threading.Thread.Sleep(2000);
                        File.Delete(upgradeBackup);
                    }

                    // Runs last so that the flag copied back from the backup is cleared too. It
                    // opens its own connection, since the upgrade connection is closed by now.
                    ReleaseUpdateInProcess();
                }
            }
            else
            {
                return _information;
            }
        }

        #region To Current Version
        internal DatabaseInformation UpgradeToCurrentVersion()
        {
            if (_information.Version < DatabaseInformation.CurrentVersion)
            {
                if (UpdateInProgress())
                {
                    throw new StoryDatabaseException("\r\nBelnotro is currently updating your story.\r\nPlease wait until it is finished before opening\r\nanother instance of your story.");
                }

                SetUpdateInProcess();

                SqlCeConnection connection = null;
                string upgradeBackup = null;
                string path = null;  

                try
                {
                    connection = new SqlCeConnection();
                    connection.ConnectionString = _connectionString;

                    string directory = System.IO.Path.GetDirectoryName(connection.DataSource);
                    string filename = System.IO.Path.GetFileNameWithoutExtension(connection.DataSource);

                    upgradeBackup = Path.Combine(directory, filename + ".VersionUpgrade.bak");
                    path = connection.DataSource;

                    if (File.Exists(upgradeBackup))
                        File.Delete(upgradeBackup);

                    File.Copy(path, upgradeBackup);
                    System.Threading.Thread.Sleep(5000);

                    connection.Open();

                    if (_information.Version < new Version(1, 1, 0, 0))
                    {
                        UpgradeToCurrentVersion(connection);
                    }

                    if (_information.Version == new Version(1, 1, 0, 0))
                    {
                        //this goes to 2.0.0.0
                        ToVersion(connection, new Version(2, 0, 0, 0), "Story_v2-0-0-0.sql");
                    }

                    if (_information.Version < DatabaseInformation.CurrentVersion)
                    {
                        UpgradeToCurrentVersion(connection);
                    }

                    // The backup is removed only after every step succeeded, which keeps the
                    // finally block from restoring.
                    File.Delete(upgradeBackup);

                    return _information;
                }
                finally
                {
                    if (connection != null)
                    {
                        connection.Close();
                    }

                    // If the upgradeBackup path exists it means we ran into an issue upgrading the database
                    // so let's restore the database to it's original state.
                    if (File.Exists(upgradeBackup))
                    {
                        File.Delete(path);
                        System.Threading.Thread.Sleep(2000);
                        File.Copy(upgradeBackup, path);
                        System.Threading.Thread.Sleep(2000);
                        File.Delete(upgradeBackup);
                    }

                    ReleaseUpdateInProcess();
                }
            }
            else
            {
                return _information;
            }
        }

        /// <summary>
        /// Reads the UpdateInProcess flag of the DatabaseInformation row with Id 1 over a
        /// short-lived connection. The scalar's text form is parsed as a bool, so a bit value comes
        /// back as True or False.
        /// </summary>
        private bool UpdateInProgress()
        {
            SqlCeConnection connection = null;

            try
            {
                connection = new SqlCeConnection();
                connection.ConnectionString = _connectionString;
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

                        object _return = command.ExecuteScalar();

                        return bool.Parse(_return.ToString());
                    }
                }
                catch (SqlCeException)
                {
                    // Rethrown unchanged; the finally block still closes the connection.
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
        /// Sets the flag on row Id 1 over its own connection, so the change is written before the
        /// backup copy and before the upgrade connection opens.
        /// </summary>
        private void SetUpdateInProcess()
        {
            SqlCeConnection connection = null;

            try
            {
                connection = new SqlCeConnection();
                connection.ConnectionString = _connectionString;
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
        /// Clears the flag on row Id 1 over its own connection. It is called from the finally
        /// blocks, so it runs on both success and failure.
        /// </summary>
        private void ReleaseUpdateInProcess()
        {
            SqlCeConnection connection = null;

            try
            {
                connection = new SqlCeConnection();
                connection.ConnectionString = _connectionString;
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

        private void UpgradeToCurrentVersion(SqlCeConnection connection)
        {
            if (_information.Version < new Version(2, 0, 0, 0))
            {
                // Jump to version 1.1.0.0
                if (_information.Version == new Version(1, 0, 0, 1))
                {
                    ToVersion(connection, new Version(1, 1, 0, 0), "Story_v1-1-0-0.sql");
                }

                // Jump to version 1.0.0.1 then 1.1.0.0
                if (_information.Version == new Version(1, 0, 0, 0))
                {
                    ToVersion(connection, new Version(1, 0, 0, 1), "Story_v1-0-0-1.sql");
                    ToVersion(connection, new Version(1, 1, 0, 0), "Story_v1-1-0-0.sql");
                }

                // Jump to 1.0.0.0 then 1.0.0.1 then 1.1.0.0
                if (_information.Version < new Version(1, 0, 0, 0))
                {
                    ToVersion(connection, new Version(1, 0, 0, 0), "Story_v1-0-0-0.sql");
                    ToVersion(connection, new Version(1, 0, 0, 1), "Story_v1-0-0-1.sql");
                    ToVersion(connection, new Version(1, 1, 0, 0), "Story_v1-1-0-0.sql");
                }
            }
            else
                if (DatabaseInformation.CurrentVersion > _information.Version)
                {
                    if (_information.Version == new Version(2, 0, 0, 0))
                    {
                        ToVersion(connection, new Version(2, 1, 0, 0), "Story_v2-0-0-1.sql");
                    }
                }
        }

        /// <summary>
        /// Runs one script's commands in order on the given connection, then stamps _information
        /// with versionTo and saves it. The version moves only if every command succeeded. A
        /// SqlCeException prints the failing command text to the console and is wrapped in a
        /// StoryDatabaseException, leaving the version at its previous value. Commands that already
        /// ran are not undone here; the caller's backup restore covers them.
        /// </summary>
        private void ToVersion(SqlCeConnection connection, Version versionTo, string scriptName)
        {
            ReadOnlyCollection<string> commands = GetDatabaseCommands(scriptName);
            string currentCommand = string.Empty;

            try
            {
                foreach (string command in commands)
                {
                    if (command.Length > 0)
                    {
                        using (SqlCeCommand _command = connection.CreateCommand())
                        {
                            _command.CommandType = CommandType.Text;
                            _command.CommandText = command;
                            // Recorded before executing, so the catch block can print the command
                            // that failed.
                            currentCommand = command;
                            _command.ExecuteNonQuery();
                        }
                    }
                }

                _information.Version = versionTo;
                _information.Save();
            }
            catch (SqlCeException e)
            {
                Console.WriteLine(currentCommand);
                throw new StoryDatabaseException("Story Upgrade Failed", e);
            }
        }

        /// <summary>
        /// Loads an embedded script by file name and returns its commands. The reader and stream
        /// are closed in the finally block even when reading fails, and parsing starts only after
        /// both are released.
        /// </summary>
        private static ReadOnlyCollection<string> GetDatabaseCommands(string resource)
        {
            Stream stream = null;
            StreamReader sr = null;
            string script = null;

            try
            {
                // The resource name is the prefix plus the file name, for example
                // "Belnotro.Database.SQLCe.Story_v1-1-0-0.sql". If no resource has that name, a
                // null stream comes back and the StreamReader constructor throws.
                stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(ResourceNameSpace + resource);
                sr = new StreamReader(stream);

                script = sr.ReadToEnd();
            }
            finally
            {
                if (sr != null)
                {
                    sr.Close();
                    sr.Dispose();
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
        /// Splits a script into commands at batch separators. The pattern matches "GO" followed by
        /// CR LF, ignoring case, so the last batch, which has no line break after its GO, is
        /// handled by the EndsWith check below. For example, "CREATE TABLE A (X
        /// int)\r\nGO\r\nINSERT INTO A VALUES (1)\r\nGO" splits into "CREATE TABLE A (X int)\r\n"
        /// and "INSERT INTO A VALUES (1)\r\nGO". After trimming, the second loses its two GO
        /// characters and is trimmed again, giving two commands.
        /// </summary>
        private static ReadOnlyCollection<string> ParseScriptToCommands(string script)
        {
            List<string> commands = new List<string>();
            string[] rawCommands = Regex.Split(script, "GO\r\n", RegexOptions.IgnoreCase);
            string command = null;

            foreach (string rawCommand in rawCommands)
            {
                command = rawCommand.Trim();

                if (command.EndsWith("\r\nGO", StringComparison.InvariantCultureIgnoreCase))
                {
                    command = command.Substring(0, command.Length - 2);
                    command = command.Trim();
                }

                // Blank pieces, such as the text after a trailing GO and line break, are dropped,
                // so ToVersion only receives non-empty commands.
                if (command.Length > 0)
                {
                    commands.Add(command);
                }
            }

            return commands.AsReadOnly();
        }
        #endregion
        #endregion
    }
}
