// Stand-in for SQL Server Compact (System.Data.SqlServerCe): SqlCeCommand, running the SQL text on
// the connection's SQLite file with its @name parameters bound as they are.
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeCommand : DbCommand
    {
        private readonly SqlCeParameterCollection m_parameters = new SqlCeParameterCollection();
        private SqlCeConnection m_connection;
        private SqlCeTransaction m_transaction;
        private string m_commandText = string.Empty;
        private CommandType m_commandType = CommandType.Text;

        public SqlCeCommand()
        {
        }

        public SqlCeCommand(string commandText)
        {
            CommandText = commandText;
        }

        public SqlCeCommand(string commandText, SqlCeConnection connection)
        {
            CommandText = commandText;
            m_connection = connection;
        }

        public override string CommandText
        {
            get { return m_commandText; }
            set { m_commandText = value ?? string.Empty; }
        }

        public override int CommandTimeout { get; set; }

        /// <summary>Text, or TableDirect (the command text is a table name).</summary>
        public override CommandType CommandType
        {
            get { return m_commandType; }
            set
            {
                if (value == CommandType.StoredProcedure)
                {
                    throw new ArgumentException("SQL Server Compact does not support stored procedures.");
                }
                m_commandType = value;
            }
        }

        public new SqlCeConnection Connection
        {
            get { return m_connection; }
            set { m_connection = value; }
        }

        protected override DbConnection DbConnection
        {
            get { return m_connection; }
            set { m_connection = (SqlCeConnection)value; }
        }

        public new SqlCeTransaction Transaction
        {
            get { return m_transaction; }
            set { m_transaction = value; }
        }

        protected override DbTransaction DbTransaction
        {
            get { return m_transaction; }
            set { m_transaction = (SqlCeTransaction)value; }
        }

        public new SqlCeParameterCollection Parameters
        {
            get { return m_parameters; }
        }

        protected override DbParameterCollection DbParameterCollection
        {
            get { return m_parameters; }
        }

        public override bool DesignTimeVisible { get; set; }

        public override UpdateRowSource UpdatedRowSource { get; set; }

        public new SqlCeParameter CreateParameter()
        {
            return new SqlCeParameter();
        }

        protected override DbParameter CreateDbParameter()
        {
            return CreateParameter();
        }

        public override void Cancel()
        {
        }

        /// <summary>
        /// Prepare does nothing in this stub; SqlCeCommand prepares the command on the data source
        /// before it runs.
        /// </summary>
        public override void Prepare()
        {
        }

        public override int ExecuteNonQuery()
        {
            using (SqliteCommand command = CreateInner())
            {
                try
                {
                    return command.ExecuteNonQuery();
                }
                catch (SqliteException e)
                {
                    throw CeConnectionOptions.Translate(e);
                }
            }
        }

        public override object ExecuteScalar()
        {
            using (SqlCeDataReader reader = ExecuteReader())
            {
                return reader.Read() ? reader.GetValue(0) : null;
            }
        }

        public new SqlCeDataReader ExecuteReader()
        {
            return ExecuteReader(CommandBehavior.Default);
        }

        public new SqlCeDataReader ExecuteReader(CommandBehavior behavior)
        {
            SqliteCommand command = CreateInner();
            try
            {
                return new SqlCeDataReader(command, command.ExecuteReader(behavior));
            }
            catch (SqliteException e)
            {
                command.Dispose();
                throw CeConnectionOptions.Translate(e);
            }
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            return ExecuteReader(behavior);
        }

        /// <summary>The SQLite command for the current text, connection, transaction and parameters.</summary>
        private SqliteCommand CreateInner()
        {
            if (m_connection == null || m_connection.State != ConnectionState.Open)
            {
                throw new InvalidOperationException("The command requires an open connection.");
            }

            SqliteCommand command = m_connection.Inner.CreateCommand();
            command.CommandText = m_commandType == CommandType.TableDirect
                ? string.Format("SELECT * FROM [{0}]", m_commandText)
                : m_commandText;
            if (m_transaction != null && m_transaction.Inner != null)
            {
                command.Transaction = m_transaction.Inner;
            }
            foreach (SqlCeParameter parameter in m_parameters)
            {
                command.Parameters.Add(parameter.ToSqlite());
            }
            return command;
        }
    }
}
