using System;
using System.Data;
using System.Data.SqlServerCe;

namespace Belnotro.ModelComponentDB.Data
{
    /// <summary>
    /// The statements Save runs for a license record.
    /// </summary>
    public sealed partial class LicenseDTO
    {
        /// <summary>
        /// Writes the license row under its ID; afterwards the instance is no longer a new record.
        /// </summary>
        private void Insert(SqlCeConnection connection)
        {
            using (SqlCeCommand command = connection.CreateCommand())
            {
                command.CommandType = CommandType.Text;
                command.CommandText = "INSERT INTO [Licence] ([LicenceId]) VALUES (@id)";
                command.Parameters.Add(CeService.CreateParameter("LicenceId", "@id", m_id, false));
                command.ExecuteNonQuery();
            }
            m_isNewRecord = false;
        }

        /// <summary>
        /// The row holds nothing but its ID, so a stored license has no column to update.
        /// </summary>
        private void Update(SqlCeConnection connection)
        {
        }
    }
}
