// Stand-in for SQL Server Compact (System.Data.SqlServerCe): the translation between SQL CE and
// SQLite that the other classes of this replacement share. It reads the SQL CE connection-string
// keywords and turns SQLite errors into SqlCeException with the SQL CE native error numbers the
// callers test.
using System.Data.Common;
using System.Globalization;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// The SQL CE connection-string keywords as they map onto SQLite:
    /// Data Source is the file, kept under the name the caller gives it;
    /// Password is read but not applied (the SQLite library on the machine has no encryption);
    /// Max Database Size (MB) becomes PRAGMA max_page_count;
    /// Autoshrink Threshold below 100 makes a new file shrink itself (PRAGMA auto_vacuum = FULL),
    /// 100 leaves autoshrink off. Other keywords are ignored.
    /// The SQL CE column types (uniqueidentifier, nvarchar, ntext, image, bit, datetime, tinyint,
    /// int) are accepted by SQLite as they are written, and Mono.Data.Sqlite reads them back as
    /// Guid, String, String, Byte[], Boolean, DateTime, Byte and Int32.
    /// </summary>
    internal sealed class CeConnectionOptions
    {
        /// <summary>SQL CE native error: the database file cannot be found.</summary>
        internal const int FileNotFound = 25046;
        /// <summary>SQL CE native error: the file already exists.</summary>
        internal const int FileAlreadyExists = 25114;
        /// <summary>SQL CE native error: the column name is not valid (a missing column).</summary>
        internal const int ColumnNotValid = 25503;

        internal string DataSource { get; private set; }
        internal string Password { get; private set; }
        internal int MaxDatabaseSize { get; private set; }
        internal int AutoshrinkThreshold { get; private set; }

        internal CeConnectionOptions(string connectionString)
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder.ConnectionString = connectionString ?? string.Empty;
            DataSource = Read(builder, "Data Source");
            Password = Read(builder, "Password");
            string size = Read(builder, "Max Database Size");
            MaxDatabaseSize = string.IsNullOrEmpty(size) ? 0 : int.Parse(size, CultureInfo.InvariantCulture);
            string threshold = Read(builder, "Autoshrink Threshold");
            AutoshrinkThreshold = string.IsNullOrEmpty(threshold) ? 60 : int.Parse(threshold, CultureInfo.InvariantCulture);
        }

        private static string Read(DbConnectionStringBuilder builder, string keyword)
        {
            object value;
            return builder.TryGetValue(keyword, out value) ? Convert.ToString(value, CultureInfo.InvariantCulture).Trim() : null;
        }

        internal string FullPath
        {
            get
            {
                if (string.IsNullOrEmpty(DataSource))
                {
                    throw new InvalidOperationException("The ConnectionString property has not been initialized.");
                }
                return Path.GetFullPath(DataSource);
            }
        }

        /// <summary>The SQLite connection string for the same file.</summary>
        internal string ToSqlite(bool failIfMissing)
        {
            SqliteConnectionStringBuilder builder = new SqliteConnectionStringBuilder();
            builder.DataSource = FullPath;
            builder.FailIfMissing = failIfMissing;
            builder.Pooling = false;
            return builder.ConnectionString;
        }

        /// <summary>Applies Max Database Size to an open SQLite connection.</summary>
        internal void Apply(SqliteConnection connection)
        {
            if (MaxDatabaseSize > 0)
            {
                using (SqliteCommand command = connection.CreateCommand())
                {
                    command.CommandText = "PRAGMA page_size";
                    long pageSize = Convert.ToInt64(command.ExecuteScalar(), CultureInfo.InvariantCulture);
                    long pages = MaxDatabaseSize * 1024L * 1024L / pageSize;
                    command.CommandText = "PRAGMA max_page_count = " + pages.ToString(CultureInfo.InvariantCulture);
                    command.ExecuteNonQuery();
                }
            }
        }

        internal static SqlCeException Translate(SqliteException e)
        {
            int nativeError = (int)e.ErrorCode;
            if (e.Message.IndexOf("no such column", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                nativeError = ColumnNotValid;
            }
            return new SqlCeException(e.Message, nativeError, e);
        }
    }
}
