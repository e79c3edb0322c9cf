// Stand-in for SQL Server Compact (System.Data.SqlServerCe): SqlCeConnection, opening the .sdf file
// named by the SQL CE connection string as a SQLite database through Mono.Data.Sqlite. Like SQL CE,
// Open never creates a missing file (SqlCeEngine.CreateDatabase does).
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeConnection : DbConnection
    {
        private string m_connectionString = string.Empty;
        private SqliteConnection m_inner;

        public SqlCeConnection()
        {
        }

        public SqlCeConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        /// <summary>The open SQLite connection, or null.</summary>
        internal SqliteConnection Inner
        {
            get { return m_inner; }
        }

        public override string ConnectionString
        {
            get { return m_connectionString; }
            set
            {
                if (State != ConnectionState.Closed)
                {
                    throw new InvalidOperationException("The connection string cannot be changed while the connection is open.");
                }
                m_connectionString = value ?? string.Empty;
            }
        }

        public override string DataSource
        {
            get { return new CeConnectionOptions(m_connectionString).DataSource ?? string.Empty; }
        }

        public override string Database
        {
            get { return DataSource; }
        }

        public override string ServerVersion
        {
            get { return "3.0 (SQLite)"; }
        }

        public override ConnectionState State
        {
            get { return m_inner == null ? ConnectionState.Closed : m_inner.State; }
        }

        public override void Open()
        {
            if (State == ConnectionState.Open)
            {
                throw new InvalidOperationException("The connection is already open.");
            }

            CeConnectionOptions options = new CeConnectionOptions(m_connectionString);
            string path = options.FullPath;
            if (!File.Exists(path))
            {
                throw new SqlCeException(string.Format("The database file cannot be found. Check the path to the database. [ Data Source = {0} ]", path), CeConnectionOptions.FileNotFound, null);
            }

            SqliteConnection inner = new SqliteConnection(options.ToSqlite(true));
            try
            {
                inner.Open();
                options.Apply(inner);
            }
            catch (SqliteException e)
            {
                inner.Dispose();
                throw CeConnectionOptions.Translate(e);
            }

            if (m_inner != null)
            {
                m_inner.Dispose();
            }
            m_inner = inner;
        }

        public override void Close()
        {
            if (m_inner != null)
            {
                m_inner.Close();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && m_inner != null)
            {
                m_inner.Dispose();
                m_inner = null;
            }
            base.Dispose(disposing);
        }

        public override void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException("SQL Server Compact has one database per file.");
        }

        public new SqlCeCommand CreateCommand()
        {
            return new SqlCeCommand(null, this);
        }

        protected override DbCommand CreateDbCommand()
        {
            return CreateCommand();
        }

        public new SqlCeTransaction BeginTransaction()
        {
            return BeginTransaction(IsolationLevel.ReadCommitted);
        }

        public new SqlCeTransaction BeginTransaction(IsolationLevel isolationLevel)
        {
            if (State != ConnectionState.Open)
            {
                throw new InvalidOperationException("BeginTransaction requires an open connection.");
            }
            try
            {
                return new SqlCeTransaction(this, m_inner.BeginTransaction(), isolationLevel);
            }
            catch (SqliteException e)
            {
                throw CeConnectionOptions.Translate(e);
            }
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            return BeginTransaction(isolationLevel);
        }
    }
}
