/*
 * Maps one row of the ResourceType table, an integer id and a name, to an object for the UI's
 * resource type list. The constructor rejects invalid ids and names, and so does every row read
 * back through Get. Save inserts the row and Delete removes it, each inside a transaction, and
 * Delete first refuses when any resource still uses the type. Every database call gets its
 * connection from CeService and closes it in a finally block. ToString and CompareTo let the
 * objects be shown and sorted by name.
 */
using System;
using System.Collections.ObjectModel;
using System.Data.SqlServerCe;
using Belnotro.Domain.Management;

namespace Belnotro.ModelComponentDB.Data {
    /// <summary>
    /// ResourceTypeDTO is a helper that is used by the UI for the ResourceType combobox, Based on this contract,
    /// ResourceType is not injected into ResourceDTO and Resource objects, however it is a useful agent for to help
    /// with UI tasks.
    /// </summary>
    public class ResourceTypeDTO : IComparable<ResourceTypeDTO> {

        public int Id {
            get { return m_id; }
        }

        public string Name {
            get { return m_name; }
            set { m_name = value; }
        }

        /// <summary>
        /// Rules: id must be 1 or greater, and name must not be null or whitespace only. The name
        /// is checked trimmed but stored as given, so "  Audio " is kept with its spaces, and "   "
        /// throws ArgumentException.
        /// </summary>
        public ResourceTypeDTO(int id, string name) {
            //id can never be invalid
            if (id <= 0) { throw new ArgumentOutOfRangeException("id"); }
            if (null == name) { throw new ArgumentNullException("name", "Name cannot be null"); }
            if (name.Trim().Length == 0) { throw new ArgumentException("Name cannot be an empty string", "name"); }
            m_id = id;
            m_name = name;
        }

        /// <summary>
        /// Save always issues an INSERT, never an update, so calling it again after changing Name
        /// does not rewrite the existing row.
        /// </summary>
        public void Save() {
            SqlCeConnection conn = CeService.GetConnection();
            SqlCeTransaction tr = null;
            try {
                if (conn != null) {
                    CeService.OpenConnection(conn);
                }
                else {
                    throw new InvalidConnectionException();
                }
                // The command is enlisted in the transaction, and Commit is reached only if the
                // insert succeeds. On an exception, the finally block disposes the uncommitted
                // transaction and closes the connection.
                tr = conn.BeginTransaction();
                using (SqlCeCommand command = conn.CreateCommand()) {
                    command.Transaction = tr;
                    command.CommandType = System.Data.CommandType.Text;
                    command.CommandText = @"INSERT INTO ResourceType (ResourceTypeId, Name) VALUES (@id, @name)";
                    command.Parameters.Add(CeService.CreateParameter("ResourceTypeId", "@id", m_id, false));
                    command.Parameters.Add(CeService.CreateParameter("Name", "@name", m_name, false));

                    command.ExecuteNonQuery();
                }
                tr.Commit();
            }
            finally {
                if (tr != null) {
                    tr.Dispose();
                }
                CeService.CloseConnection(conn);
            }
        }

        public void Delete() {
            if (m_id == 0) { return; }
            SqlCeTransaction tr = null;

            //verify if there are any resources associated with this resource Type
            ReadOnlyCollection<ResourceDTO> resourceTypeList = ResourceDTO.GetList((ResourceType)m_id);
            if (resourceTypeList.Count > 0) {
                throw new OperationNotAllowedException("Unable to delete resource type with resources of this type availble.");
            }

            SqlCeConnection conn = CeService.GetConnection();
            try {
                if (conn != null) {
                    CeService.OpenConnection(conn);
                }
                else {
                    throw new InvalidConnectionException();
                }
                tr = conn.BeginTransaction();
                using (SqlCeCommand command = conn.CreateCommand()) {
                    command.Transaction = tr;
                    command.CommandType = System.Data.CommandType.Text;
                    command.CommandText = @"DELETE FROM ResourceType WHERE (ResourceTypeId = @id)";
                    command.Parameters.Add(CeService.CreateParameter("ResourceTypeId", "@id", m_id, false));

                    command.ExecuteNonQuery();
                }
                tr.Commit();
            }
            finally {
                if (tr != null) {
                    tr.Dispose();
                }
                CeService.CloseConnection(conn);
            }
        }

        #region Static Members

        /// <summary>
        /// A non-positive id throws before any query is made. If no row matches, Read returns false
        /// and the method returns null.
        /// </summary>
        public static ResourceTypeDTO Get(int id) {
            if (id <= 0) { throw new ArgumentOutOfRangeException("id"); }
            SqlCeConnection conn = CeService.GetConnection();
            try {
                if (conn != null) {
                    CeService.OpenConnection(conn);
                }
                else {
                    throw new InvalidConnectionException();
                }
                using (SqlCeCommand command = conn.CreateCommand()) {
                    command.CommandType = System.Data.CommandType.Text;
                    command.CommandText = @"SELECT ResourceTypeId, Name FROM ResourceType
                                            WHERE ResourceTypeId = @id";
                    command.Parameters.Add(CeService.CreateParameter("id", "@id", id, false));
                    ResourceTypeDTO result = null;
                    using (SqlCeDataReader rdr = command.ExecuteReader()) {
                        bool hasData = rdr.Read();
                        if (hasData) {
                            result = GetResourceTypeFromReader(rdr);
                        }
                        rdr.Close();
                        return result;
                    }
                }
            }
            finally {
                CeService.CloseConnection(conn);
            }
        }

        /// <summary>
        /// Reads by position, so it depends on the SELECT listing ResourceTypeId first and Name
        /// second. Because it goes through the constructor, a stored id of 0 or less or a blank
        /// name throws here.
        /// </summary>
        private static ResourceTypeDTO GetResourceTypeFromReader(SqlCeDataReader reader) {
            return new ResourceTypeDTO(reader.GetInt32(0), reader.GetString(1));
        }
        #endregion

        #region management methods
        /// <summary>
        /// Returns the Name for display in the combobox.
        /// </summary>
        public override string ToString() {
            return Name;
        }

        /// <summary>
        /// Sorts by Name with culture-sensitive string comparison, and a null other sorts before
        /// this one.
        /// </summary>
        public int CompareTo(ResourceTypeDTO other) {
            if (other != null) { return Name.CompareTo(other.Name); }
            return 1;
        }
        #endregion

        /// <summary>
        /// m_id has no setter, so the id is fixed after construction.
        /// </summary>
        private int m_id;
        private string m_name;
    }
}
