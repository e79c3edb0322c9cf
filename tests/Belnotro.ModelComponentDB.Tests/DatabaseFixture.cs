using System;
using System.IO;
using Belnotro.ModelComponentDB.Data;

namespace Belnotro.ModelComponentDB.Tests
{
    /// <summary>
    /// Sets up the program the way the Database Utility (020) does, with a new, empty user data
    /// folder: under Mono, LocalApplicationData (which FileManager.UserDataDirectory lies in) is
    /// XDG_DATA_HOME. The first check of the database then copies the seed from Datasource/ and
    /// upgrades it.
    /// </summary>
    public sealed class DatabaseFixture : IDisposable
    {
        public DatabaseFixture()
        {
            DataHome = Path.Combine(Path.GetTempPath(), "Belnotro.ModelComponentDB.Tests." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(DataHome);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", DataHome);

            ApplicationManagerBase.Current = new TestApplicationManager();

            DatabasePath = Path.Combine(FileManager.Current.UserDataDirectory, "FBModelsComponents.sdf");
            SeedPath = Path.Combine(Path.Combine(FileManager.Current.ExecutionDirectory, "Datasource"), "FBModelsComponents.sdf");
            ExistedBefore = File.Exists(DatabasePath);
            Information = Maintenance.CheckDatabaseVersion();
        }

        public string DataHome { get; private set; }

        public string DatabasePath { get; private set; }

        public string SeedPath { get; private set; }

        public bool ExistedBefore { get; private set; }

        /// <summary>What the first version check returned.</summary>
        public DatabaseInformation Information { get; private set; }

        public void Dispose()
        {
            try
            {
                Directory.Delete(DataHome, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
