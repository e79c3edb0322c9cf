// Stand-in for SQL Server Compact (System.Data.SqlServerCe): SqlCeDataReader over a SQLite reader.
// Values of uniqueidentifier columns come back as Guid, whether SQLite holds them as 16 bytes or
// as text.
using System.Collections;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeDataReader : DbDataReader
    {
        private readonly SqliteCommand m_command;
        private readonly SqliteDataReader m_inner;

        internal SqlCeDataReader(SqliteCommand command, SqliteDataReader inner)
        {
            m_command = command;
            m_inner = inner;
        }

        public override int Depth
        {
            get { return m_inner.Depth; }
        }

        public override int FieldCount
        {
            get { return m_inner.FieldCount; }
        }

        public override bool HasRows
        {
            get { return m_inner.HasRows; }
        }

        public override bool IsClosed
        {
            get { return m_inner.IsClosed; }
        }

        public override int RecordsAffected
        {
            get { return m_inner.RecordsAffected; }
        }

        public override object this[int ordinal]
        {
            get { return GetValue(ordinal); }
        }

        public override object this[string name]
        {
            get { return GetValue(GetOrdinal(name)); }
        }

        public override bool Read()
        {
            try
            {
                return m_inner.Read();
            }
            catch (SqliteException e)
            {
                throw CeConnectionOptions.Translate(e);
            }
        }

        public override bool NextResult()
        {
            try
            {
                return m_inner.NextResult();
            }
            catch (SqliteException e)
            {
                throw CeConnectionOptions.Translate(e);
            }
        }

        public override void Close()
        {
            m_inner.Close();
            m_command.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Close();
            }
            base.Dispose(disposing);
        }

        public override DataTable GetSchemaTable()
        {
            return m_inner.GetSchemaTable();
        }

        public override string GetName(int ordinal)
        {
            return m_inner.GetName(ordinal);
        }

        public override int GetOrdinal(string name)
        {
            return m_inner.GetOrdinal(name);
        }

        public override string GetDataTypeName(int ordinal)
        {
            return m_inner.GetDataTypeName(ordinal);
        }

        public override Type GetFieldType(int ordinal)
        {
            return IsGuidColumn(ordinal) ? typeof(Guid) : m_inner.GetFieldType(ordinal);
        }

        public override object GetValue(int ordinal)
        {
            object value = m_inner.GetValue(ordinal);
            if (value is DBNull || value is Guid || !IsGuidColumn(ordinal))
            {
                return value;
            }
            return ToGuid(value);
        }

        public override int GetValues(object[] values)
        {
            int count = Math.Min(values.Length, FieldCount);
            for (int i = 0; i < count; i++)
            {
                values[i] = GetValue(i);
            }
            return count;
        }

        public override bool IsDBNull(int ordinal)
        {
            return m_inner.IsDBNull(ordinal);
        }

        /// <summary>
        /// GetGuid converts a value from any column, Guid, 16 bytes or text, whereas
        /// SqlCeDataReader throws InvalidCastException unless the column is uniqueidentifier.
        /// </summary>
        public override Guid GetGuid(int ordinal)
        {
            object value = m_inner.GetValue(ordinal);
            return value is Guid ? (Guid)value : ToGuid(value);
        }

        public override bool GetBoolean(int ordinal)
        {
            return m_inner.GetBoolean(ordinal);
        }

        public override byte GetByte(int ordinal)
        {
            return m_inner.GetByte(ordinal);
        }

        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
        {
            return m_inner.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length);
        }

        public override char GetChar(int ordinal)
        {
            return m_inner.GetChar(ordinal);
        }

        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length)
        {
            return m_inner.GetChars(ordinal, dataOffset, buffer, bufferOffset, length);
        }

        public override DateTime GetDateTime(int ordinal)
        {
            return m_inner.GetDateTime(ordinal);
        }

        public override decimal GetDecimal(int ordinal)
        {
            return m_inner.GetDecimal(ordinal);
        }

        public override double GetDouble(int ordinal)
        {
            return m_inner.GetDouble(ordinal);
        }

        public override float GetFloat(int ordinal)
        {
            return m_inner.GetFloat(ordinal);
        }

        public override short GetInt16(int ordinal)
        {
            return m_inner.GetInt16(ordinal);
        }

        public override int GetInt32(int ordinal)
        {
            return m_inner.GetInt32(ordinal);
        }

        public override long GetInt64(int ordinal)
        {
            return m_inner.GetInt64(ordinal);
        }

        public override string GetString(int ordinal)
        {
            return m_inner.GetString(ordinal);
        }

        public override IEnumerator GetEnumerator()
        {
            return new DbEnumerator(this);
        }

        private bool IsGuidColumn(int ordinal)
        {
            return string.Equals(m_inner.GetDataTypeName(ordinal), "uniqueidentifier", StringComparison.OrdinalIgnoreCase);
        }

        private static Guid ToGuid(object value)
        {
            byte[] bytes = value as byte[];
            return bytes != null ? new Guid(bytes) : new Guid(Convert.ToString(value));
        }
    }
}
