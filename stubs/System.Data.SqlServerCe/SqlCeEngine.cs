// Stand-in for SQL Server Compact (System.Data.SqlServerCe): SqlCeEngine, creating a database file
// (CreateDatabase) and compacting one into a new file or in place (Compact, SQLite VACUUM).
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeEngine : IDisposable
    {
        public SqlCeEngine()
        {
        }

        public SqlCeEngine(string connectionString)
        {
            LocalConnectionString = connectionString;
        }

        public string LocalConnectionString { get; set; }

        /// <summary>
        /// Creates the empty database file that LocalConnectionString names. An existing file is
        /// refused, as SQL CE does.
        /// </summary>
        public void CreateDatabase()
        {
            CeConnectionOptions options = new CeConnectionOptions(LocalConnectionString);
            string path = options.FullPath;
            if (File.Exists(path))
            {
                throw new SqlCeException(string.Format("File already exists. Try using a different database name. [ File name = {0} ]", path), CeConnectionOptions.FileAlreadyExists, null);
            }

            try
            {
                using (SqliteConnection connection = new SqliteConnection(options.ToSqlite(false)))
                {
                    connection.Open();
                    using (SqliteCommand command = connection.CreateCommand())
                    {
                        if (options.AutoshrinkThreshold < 100)
                        {
                            command.CommandText = "PRAGMA auto_vacuum = FULL";
                            command.ExecuteNonQuery();
                        }
                        // Writing the header makes the file a database before any table exists.
                        command.CommandText = "PRAGMA user_version = 0";
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch (SqliteException e)
            {
                throw CeConnectionOptions.Translate(e);
            }
        }

        /// <summary>
        /// Writes a compacted copy of the database to the file that destinationConnectionString
        /// names (which must not exist yet), leaving the source as it is; with no destination the
        /// source is compacted in place.
        /// </summary>
        public void Compact(string destinationConnectionString)
        {
            CeConnectionOptions source = new CeConnectionOptions(LocalConnectionString);
            string destination = null;
            if (!string.IsNullOrEmpty(destinationConnectionString))
            {
                destination = new CeConnectionOptions(destinationConnectionString).FullPath;
                if (File.Exists(destination))
                {
                    throw new SqlCeException(string.Format("File already exists. Try using a different database name. [ File name = {0} ]", destination), CeConnectionOptions.FileAlreadyExists, null);
                }
            }

            using (SqlCeConnection connection = new SqlCeConnection(LocalConnectionString))
            {
                connection.Open();
                try
                {
                    using (SqliteCommand command = connection.Inner.CreateCommand())
                    {
                        if (destination == null)
                        {
                            command.CommandText = "VACUUM";
                        }
                        else
                        {
                            command.CommandText = "VACUUM INTO @destination";
                            command.Parameters.Add(new SqliteParameter("@destination", destination));
                        }
                        command.ExecuteNonQuery();
                    }
                }
                catch (SqliteException e)
                {
                    throw CeConnectionOptions.Translate(e);
                }
            }
        }

        public void Dispose()
        {
        }
    }
}
