// Stand-in for SQL Server Compact (System.Data.SqlServerCe): SqlCeTransaction, a SQLite transaction
// on the connection's file.
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeTransaction : DbTransaction
    {
        private readonly SqlCeConnection m_connection;
        private readonly IsolationLevel m_isolationLevel;
        private SqliteTransaction m_inner;

        internal SqlCeTransaction(SqlCeConnection connection, SqliteTransaction inner, IsolationLevel isolationLevel)
        {
            m_connection = connection;
            m_inner = inner;
            m_isolationLevel = isolationLevel;
        }

        internal SqliteTransaction Inner
        {
            get { return m_inner; }
        }

        public new SqlCeConnection Connection
        {
            get { return m_connection; }
        }

        protected override DbConnection DbConnection
        {
            get { return m_connection; }
        }

        public override IsolationLevel IsolationLevel
        {
            get { return m_isolationLevel; }
        }

        public override void Commit()
        {
            try
            {
                m_inner.Commit();
            }
            catch (SqliteException e)
            {
                throw CeConnectionOptions.Translate(e);
            }
        }

        public override void Rollback()
        {
            try
            {
                m_inner.Rollback();
            }
            catch (SqliteException e)
            {
                throw CeConnectionOptions.Translate(e);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // A transaction neither committed nor rolled back is rolled back here, as in SQL CE.
            if (disposing && m_inner != null)
            {
                m_inner.Dispose();
                m_inner = null;
            }
            base.Dispose(disposing);
        }
    }
}
