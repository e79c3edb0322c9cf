/*
 * Reference-counts opens of SqlCe connections so nested callers can share one. OpenConnection
 * raises a connection's count, opening it only when closed or broken; CloseConnection lowers it
 * and really closes the connection at zero, so calls must be paired.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;

namespace Belnotro.Database
{
    /// <summary>
    /// Service that is used for opening and closing connections to sqlce database
    /// </summary>
    internal sealed class CeService
    {
        /// <summary>
        /// Number of unmatched OpenConnection calls per connection; an entry exists only while its
        /// count is above zero.
        /// </summary>
        private Dictionary<SqlCeConnection, Int32> _openCounters;

        internal CeService()
        {
            _openCounters = new Dictionary<SqlCeConnection, int>();
        }

        /// <summary>
        /// Opens connection to Sql CE database is it is not already opened
        /// </summary>
        internal void OpenConnection(SqlCeConnection connection)
        {
            if (connection.State == ConnectionState.Closed || connection.State == ConnectionState.Broken)
            {
                connection.Open();
            }
            
            // Counted even when the connection was already open, e.g. two opens give 2 and need
            // two closes.
            if (_openCounters.ContainsKey(connection))
            {
                _openCounters[connection] = _openCounters[connection] + 1;
            }
            else
            {
                _openCounters.Add(connection, 1);
            }
        }

        /// <summary>
        /// Closes SqlCe connection
        /// </summary>
        internal void CloseConnection(SqlCeConnection connection)
        {
            if (connection != null)
            {
                if (_openCounters.ContainsKey(connection))
                {
                    _openCounters[connection] = _openCounters[connection] - 1;
                    
                    if (_openCounters[connection] == 0)
                    {
                        connection.Close();
                        _openCounters.Remove(connection);
                    }
                }
                else
                {
                    // A connection never opened through this service is closed at once.
                    connection.Close();
                }
            }
        }
    }
}
