using System;
using System.IO;
using Belnotro.Main.Management;
using Xunit;

namespace Belnotro.Main.Publish.Tests
{
    /// <summary>
    /// Joins the main program's parts as its start-up does (BelnotroMain.Startup): the application
    /// manager with its data check (the template database and the default templates), then an
    /// edit manager (TestEditManager, without the page editor). The user data folder is a new,
    /// empty one: under Mono, LocalApplicationData is XDG_DATA_HOME.
    /// </summary>
    public sealed class ProgramFixture : IDisposable
    {
        public ProgramFixture()
        {
            DataHome = Path.Combine(Path.GetTempPath(), "Belnotro.Main.Publish.Tests." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(DataHome);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", DataHome);

            ApplicationManager manager = new ApplicationManager();
            ApplicationManagerBase.Current = manager;
            manager.DataCheck();

            new TestEditManager();
        }

        public string DataHome { get; private set; }

        public void Dispose()
        {
            StoryFileManager.Close();
            try
            {
                Directory.Delete(DataHome, true);
            }
            catch (IOException)
            {
            }
        }
    }

    /// <summary>
    /// The program's parts are static, so all tests share one fixture and run one after another.
    /// </summary>
    [CollectionDefinition(ProgramCollection.Name)]
    public sealed class ProgramCollection : ICollectionFixture<ProgramFixture>
    {
        public const string Name = "Program";
    }
}
