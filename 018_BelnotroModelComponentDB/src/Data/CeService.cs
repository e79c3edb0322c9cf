using System;
using System.Data.SqlServerCe;
using System.Data;
using System.IO;

namespace Belnotro.ModelComponentDB.Data {
	/// <summary>
	/// SQL Server CE Helper Class
	/// </summary>
	internal static class CeService {
		/*FileName for the sql server compact edition database*/
		private const string sm_filename ="FBModelsComponents.sdf";
		/*Password for the database file*/
		private const string sm_password = "<DATABASE_PASSWORD>";
		/* global constant name for this application’s name for the datasource tables folder*/
		private const string sm_dataSourceDirectory="Datasource";
		/// <summary>
		/// designates whether or not this session has successfully passed the verification that the current database is of the correct version to work with this DLL version and open it correctly
		/// </summary>
		private static bool sm_isVersionChecked = false;

		/// <summary>
		/// The path is resolved lazily on first use. Throws ModelDatabaseException if the file is
		/// missing and cannot be copied from the Datasource folder.
		/// </summary>
		internal static string ConnectionString {
			get {
                if (string.IsNullOrEmpty(sm_path) && !VerifyDatabaseFileExists()) { throw new ModelDatabaseException("Database file not found"); }
				return BuildNewConnectionString(sm_path);
			}
		}

		internal static string BuildNewConnectionString(string path) {
			string fullPath = Path.GetFullPath(path);
			// The size limit is in megabytes. Autoshrink starts once free space passes 30 percent
			// of the file.
			return string.Format(
				"Data Source =\"{0}\"; Password =\"{1}\"; Max Database Size = 1024; Autoshrink Threshold = 30",
				fullPath, sm_password);
		}

		internal static SqlCeConnection GetConnection() {
			var conn = new SqlCeConnection();
			// sm_databaseChecked is never set to true in this class, so the file check runs on
			// every call, while the version check runs only once per session.
			if (!sm_databaseChecked) {
                if (!VerifyDatabaseFileExists()) { throw new ModelDatabaseException("Database file not found"); }
				if (!sm_isVersionChecked) {
					Maintenance.CheckDatabaseVersion();
					sm_isVersionChecked = true;
				}
			}
			conn.ConnectionString = ConnectionString;
			return conn;
		}

		/// <summary>
		/// verifies that the database file exists asn tries to create it if it doesn't; 
		/// </summary>
		/// <returns>true if file exists</returns>
		internal static bool VerifyDatabaseFileExists() {
			// An existing path is trusted only while its file is still present. Otherwise the path
			// is rebuilt from the user data directory.
			if (string.IsNullOrEmpty(sm_path) || !File.Exists(sm_path)) {
				sm_path = FileManager.Current.UserDataDirectory;
				if (!Directory.Exists(sm_path)) { Directory.CreateDirectory(sm_path); }
				// The filename is appended only if the user data path does not already contain it,
				// compared case-insensitively.
				if (sm_path.IndexOf(sm_filename, StringComparison.CurrentCultureIgnoreCase) < 0) {/*the destination path will probably not contain the filename, unless it was defined that way */
					sm_path = Path.Combine(sm_path, sm_filename);
				}
				if (!File.Exists(sm_path)) {//copy the file from the Datasource folder
					string mySourceFile = FileManager.Current.ExecutionDirectory;
					mySourceFile = Path.Combine(mySourceFile, sm_dataSourceDirectory);
					mySourceFile = Path.Combine(mySourceFile, sm_filename);
					// Seeds a first-run database from the copy shipped under Datasource. File.Copy
					// throws if that source is missing.
					File.Copy(mySourceFile, sm_path);
				}
				//test (the copy hasn't created the file in the target location)
				if (!File.Exists(sm_path)) { return false; }
			}
			return true;
		}

		/// <summary>
		/// Opens the connection unless it's already open.
		/// </summary>
		/// <param name="connection">Connection to open.</param>
		internal static void OpenConnection(SqlCeConnection connection) {
			// Open or Connecting states are left unchanged, so calling this twice is harmless.
			switch (connection.State) {
				case ConnectionState.Closed:
				case ConnectionState.Broken:
					connection.Open();
					break;
			}
		}

		internal static void CloseConnection(SqlCeConnection connection) {
			connection.Close();
		}

		internal static SqlCeParameter CreateParameter(string name, string paramName, object value, bool isNullable) {
			// Null becomes DBNull for nullable columns. For non-nullable ones it throws, naming
			// the column in the exception rather than the SQL parameter.
			if (!isNullable && value == null) {
				throw new ArgumentNullException(name);
			}
			if (value == null) {
				value = DBNull.Value;
			}
			return new SqlCeParameter(paramName, value);
		}

		#region helper variables
		private static string sm_path;
		private static bool sm_databaseChecked = false;
		#endregion
	}
}
