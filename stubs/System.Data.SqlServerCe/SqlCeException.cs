// Stand-in for SQL Server Compact (System.Data.SqlServerCe): SqlCeException, SqlCeError and
// SqlCeErrorCollection, carrying the SQL CE native error numbers (25503 missing column, 25046 file
// not found, 25114 file exists; otherwise the SQLite result code).
using System.Collections;
using System.Data.Common;
using System.Runtime.Serialization;

namespace System.Data.SqlServerCe
{
    [Serializable]
    public sealed class SqlCeException : DbException
    {
        private readonly SqlCeErrorCollection m_errors = new SqlCeErrorCollection();

        internal SqlCeException(string message, int nativeError, Exception innerException)
            : base(message, innerException)
        {
            m_errors.Add(new SqlCeError(message, nativeError));
        }

        /// <summary>
        /// The error list is not restored here, so a deserialized exception has no errors and
        /// NativeError is 0, unlike SqlCeException.
        /// </summary>
        private SqlCeException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public SqlCeErrorCollection Errors
        {
            get { return m_errors; }
        }

        public int NativeError
        {
            get { return m_errors.Count > 0 ? m_errors[0].NativeError : 0; }
        }
    }

    [Serializable]
    public sealed class SqlCeError
    {
        internal SqlCeError(string message, int nativeError)
        {
            Message = message;
            NativeError = nativeError;
        }

        public string Message { get; private set; }

        public int NativeError { get; private set; }

        public override string ToString()
        {
            return string.Format("{0} ({1})", Message, NativeError);
        }
    }

    [Serializable]
    public sealed class SqlCeErrorCollection : ICollection
    {
        private readonly ArrayList m_errors = new ArrayList();

        internal void Add(SqlCeError error)
        {
            m_errors.Add(error);
        }

        public SqlCeError this[int index]
        {
            get { return (SqlCeError)m_errors[index]; }
        }

        public int Count
        {
            get { return m_errors.Count; }
        }

        object ICollection.SyncRoot
        {
            get { return this; }
        }

        bool ICollection.IsSynchronized
        {
            get { return false; }
        }

        public void CopyTo(Array array, int index)
        {
            m_errors.CopyTo(array, index);
        }

        public IEnumerator GetEnumerator()
        {
            return m_errors.GetEnumerator();
        }
    }
}
