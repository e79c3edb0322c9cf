// Stand-in for SQL Server Compact (System.Data.SqlServerCe): SqlCeParameter and
// SqlCeParameterCollection, handed to SQLite by name with their values (null as DBNull).
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// This stub never infers DbType from Value; it stays Object until set, unlike SqlCeParameter,
    /// which infers it from the value's .NET type.
    /// </summary>
    public sealed class SqlCeParameter : DbParameter
    {
        private DbType m_dbType = DbType.Object;
        private bool m_dbTypeSet;
        private string m_parameterName = string.Empty;
        private string m_sourceColumn = string.Empty;

        public SqlCeParameter()
        {
            Direction = ParameterDirection.Input;
            SourceVersion = DataRowVersion.Current;
        }

        public SqlCeParameter(string parameterName, object value)
            : this()
        {
            ParameterName = parameterName;
            Value = value;
        }

        public override DbType DbType
        {
            get { return m_dbType; }
            set
            {
                m_dbType = value;
                m_dbTypeSet = true;
            }
        }

        public override ParameterDirection Direction { get; set; }

        public override bool IsNullable { get; set; }

        public override string ParameterName
        {
            get { return m_parameterName; }
            set { m_parameterName = value ?? string.Empty; }
        }

        public override int Size { get; set; }

        public override string SourceColumn
        {
            get { return m_sourceColumn; }
            set { m_sourceColumn = value ?? string.Empty; }
        }

        public override bool SourceColumnNullMapping { get; set; }

        public override DataRowVersion SourceVersion { get; set; }

        public override object Value { get; set; }

        public override void ResetDbType()
        {
            m_dbType = DbType.Object;
            m_dbTypeSet = false;
        }

        /// <summary>The SQLite parameter of the same name and value. SQLite binds @name as it is.</summary>
        internal SqliteParameter ToSqlite()
        {
            SqliteParameter parameter = new SqliteParameter();
            parameter.ParameterName = m_parameterName.Length == 0 || m_parameterName[0] == '@' ? m_parameterName : "@" + m_parameterName;
            if (m_dbTypeSet)
            {
                parameter.DbType = m_dbType;
            }
            parameter.Value = Value ?? DBNull.Value;
            return parameter;
        }
    }

    public sealed class SqlCeParameterCollection : DbParameterCollection
    {
        private readonly List<SqlCeParameter> m_items = new List<SqlCeParameter>();
        private readonly object m_syncRoot = new object();

        public SqlCeParameter Add(SqlCeParameter value)
        {
            m_items.Add(value);
            return value;
        }

        public SqlCeParameter Add(string parameterName, object value)
        {
            return Add(new SqlCeParameter(parameterName, value));
        }

        public new SqlCeParameter this[int index]
        {
            get { return m_items[index]; }
            set { m_items[index] = value; }
        }

        public new SqlCeParameter this[string parameterName]
        {
            get { return m_items[IndexOfChecked(parameterName)]; }
            set { m_items[IndexOfChecked(parameterName)] = value; }
        }

        public override int Add(object value)
        {
            m_items.Add((SqlCeParameter)value);
            return m_items.Count - 1;
        }

        public override void AddRange(Array values)
        {
            foreach (object value in values)
            {
                Add(value);
            }
        }

        public override void Clear()
        {
            m_items.Clear();
        }

        public override bool Contains(object value)
        {
            return m_items.Contains((SqlCeParameter)value);
        }

        public override bool Contains(string value)
        {
            return IndexOf(value) >= 0;
        }

        public override void CopyTo(Array array, int index)
        {
            ((ICollection)m_items).CopyTo(array, index);
        }

        public override int Count
        {
            get { return m_items.Count; }
        }

        public override IEnumerator GetEnumerator()
        {
            return m_items.GetEnumerator();
        }

        protected override DbParameter GetParameter(int index)
        {
            return m_items[index];
        }

        protected override DbParameter GetParameter(string parameterName)
        {
            return m_items[IndexOfChecked(parameterName)];
        }

        public override int IndexOf(object value)
        {
            return m_items.IndexOf((SqlCeParameter)value);
        }

        public override int IndexOf(string parameterName)
        {
            return m_items.FindIndex(p => string.Equals(p.ParameterName, parameterName, StringComparison.OrdinalIgnoreCase));
        }

        public override void Insert(int index, object value)
        {
            m_items.Insert(index, (SqlCeParameter)value);
        }

        public override bool IsFixedSize
        {
            get { return false; }
        }

        public override bool IsReadOnly
        {
            get { return false; }
        }

        public override bool IsSynchronized
        {
            get { return false; }
        }

        public override void Remove(object value)
        {
            m_items.Remove((SqlCeParameter)value);
        }

        public override void RemoveAt(int index)
        {
            m_items.RemoveAt(index);
        }

        public override void RemoveAt(string parameterName)
        {
            m_items.RemoveAt(IndexOfChecked(parameterName));
        }

        protected override void SetParameter(int index, DbParameter value)
        {
            m_items[index] = (SqlCeParameter)value;
        }

        protected override void SetParameter(string parameterName, DbParameter value)
        {
            m_items[IndexOfChecked(parameterName)] = (SqlCeParameter)value;
        }

        public override object SyncRoot
        {
            get { return m_syncRoot; }
        }

        private int IndexOfChecked(string parameterName)
        {
            int index = IndexOf(parameterName);
            if (index < 0)
            {
                throw new IndexOutOfRangeException(string.Format("A parameter named '{0}' is not in the collection.", parameterName));
            }
            return index;
        }
    }
}
