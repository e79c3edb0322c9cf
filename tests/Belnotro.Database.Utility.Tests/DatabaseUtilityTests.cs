using System;
using System.IO;
using System.Reflection;
using Belnotro.CmdParser;
using Belnotro.Domain.Management;
using Belnotro.ModelComponentDB;
using Xunit;

namespace Belnotro.Database.Utility.Tests
{
    public class DatabaseUtilityTests
    {
        [Fact]
        public void LoadOnANewDataFolderCreatesTheDatabaseWithTheDefaultContent()
        {
            // Under Mono the user data folder lies in XDG_DATA_HOME.
            string dataHome = Path.Combine(Path.GetTempPath(), "Belnotro.Database.Utility.Tests." + Guid.NewGuid().ToString("N"));
            // The folder name is unique per run, so the database is always created fresh and never
            // found from an earlier run.
            Directory.CreateDirectory(dataHome);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataHome);
            try
            {
                // Main is non-public, so it is found by name through reflection. A rename fails
                // here at run time, not at compile time.
                MethodInfo main = typeof(Arguments).Assembly.GetType("Belnotro.Database.Utility.Program")
                    .GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
                // The string array is wrapped in an object array so it is passed as Main's single
                // argument. Passed bare, array covariance would spread its two strings as two
                // arguments.
                main.Invoke(null, new object[] { new[] { "-Load", "-Quiet" } });

                Assert.True(File.Exists(Path.Combine(FileManager.Current.UserDataDirectory, "FBModelsComponents.sdf")));
                // This proves the XDG_DATA_HOME setting above took effect.
                Assert.StartsWith(dataHome, FileManager.Current.UserDataDirectory);

                // The count is of every file under DefaultComponents, subfolders included, so the
                // test expects one loaded component per file.
                int defaults = Directory.GetFiles(Path.Combine(FileManager.Current.ExecutionDirectory, "DefaultComponents"), "*", SearchOption.AllDirectories).Length;
                var components = ApplicationManagerBase.Current.ComponentManager;
                Assert.Equal(defaults, components.Components.Count);
                Assert.True(components.IsDefaultComponent(DomainConstants.DefaultTextComponentId));
                Assert.NotNull(ModelManager.GetComponentModel(DomainConstants.DefaultTitleModelId));
            }
            finally
            {
                // An IOException during cleanup is swallowed so that a file still in use does not
                // fail a test that passed.
                try { Directory.Delete(dataHome, true); } catch (IOException) { }
            }
        }

        [Fact]
        public void ASwitchOutsideEverySetIsRefusedAndNothingIsSet()
        {
            Arguments a = new Arguments();
            // -Repair does not fit with the other switches. The message must name the switch that
            // was refused.
            ArgumentException ex = Assert.Throws<ArgumentException>(() => Parameters.CreateParameters(a, new[] { "-Load", "-Models", "false", "-Repair" }));
            Assert.Contains("-Repair", ex.Message);
            // Models still holds its initial value and Load is still false, so "-Models false" and
            // "-Load" were never applied. The whole command line is checked before any value is
            // set.
            Assert.True(a.Models);
            Assert.False(a.Load);
        }
    }
}
