using System;
using System.IO;
using Belnotro.AutoUpdate;
using Belnotro.AutoUpdate.Library;
using Xunit;

namespace Belnotro.AutoUpdate.Tests
{
    public class AutoUpgradeTests
    {
        // The files AutoUpgrade compares live in the program's folder.
        private static readonly string InstallDirectory = AppDomain.CurrentDomain.BaseDirectory;

        private static string WriteManifest(string name, string items)
        {
            // Each manifest gets its own new directory, so tests never read one another's
            // manifest.xml.
            string serverDirectory = Path.Combine(Path.GetTempPath(), "BelnotroUpgradeTest-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(serverDirectory);
            string manifest = Path.Combine(serverDirectory, name);
            File.WriteAllText(manifest, "<ArrayOfFileItem>" + items + "</ArrayOfFileItem>");
            // A file URI, which AutoUpgrade.Create takes as the manifest address.
            return new Uri(manifest).AbsoluteUri;
        }

        [Fact]
        public void Crc32OfKnownFileIsThePkzipCheckValue()
        {
            string file = Path.Combine(InstallDirectory, "crc-known.txt");
            File.WriteAllText(file, "123456789");

            // 0xCBF43926 is the standard CRC-32 check value for the ASCII text "123456789".
            Assert.Equal(0xCBF43926u, Crc32.ComputeCheckSum(File.ReadAllBytes(file)));
        }

        [Fact]
        public void UpgradeIsAvailableOnlyWhileTheInstalledCrcDiffers()
        {
            File.WriteAllText(Path.Combine(InstallDirectory, "upgrade-crc.txt"), "123456789");

            AutoUpgrade current = AutoUpgrade.Create(WriteManifest("manifest.xml",
                "<FileItem name=\"upgrade-crc.txt\" method=\"CRC\" action=\"Copy\" crc=\"cbf43926\" />"));
            AutoUpgrade newer = AutoUpgrade.Create(WriteManifest("manifest.xml",
                "<FileItem name=\"upgrade-crc.txt\" method=\"CRC\" action=\"Copy\" crc=\"1A2B3C4D\" />"));

            Assert.False(current.IsUpgradeAvailable(false));
            Assert.True(newer.IsUpgradeAvailable(false));
        }

        [Fact]
        public void OptionalFilesCountOnlyWhenAskedFor()
        {
            AutoUpgrade upgrade = AutoUpgrade.Create(WriteManifest("manifest.xml",
                "<FileItem name=\"not-installed-plugin.dll\" method=\"Version\" action=\"Copy\" version=\"1.0.0.0\" optional=\"true\" />"));

            Assert.False(upgrade.IsUpgradeAvailable(false));
            Assert.True(upgrade.IsUpgradeAvailable(true));
        }

        [Fact]
        public void UnreachableManifestMeansNoUpgrade()
        {
            // The directory is never created. Create still succeeds, and only the availability
            // check reports no upgrade.
            AutoUpgrade upgrade = AutoUpgrade.Create(new Uri(Path.Combine(Path.GetTempPath(), "no-such-dir-" + Guid.NewGuid().ToString("N"), "manifest.xml")).AbsoluteUri);

            Assert.False(upgrade.IsUpgradeAvailable(false));
        }

        [Fact]
        public void StartUpgradeStubPutsTheNewFilesInPlaceAndDeletesRetiredOnes()
        {
            string installed = Path.Combine(InstallDirectory, "upgrade-apply.txt");
            string retired = Path.Combine(InstallDirectory, "upgrade-retired.txt");
            File.WriteAllText(installed, "old");
            File.WriteAllText(retired, "old");
            string manifest = WriteManifest("manifest.xml",
                "<FileItem name=\"upgrade-apply.txt\" method=\"CRC\" action=\"Copy\" crc=\"00000000\" size=\"3\" />" +
                "<FileItem name=\"upgrade-retired.txt\" action=\"Delete\" />");
            // The new content is placed next to the manifest, resolved relative to its URI.
            File.WriteAllText(new Uri(new Uri(manifest), "upgrade-apply.txt").LocalPath, "new");

            AutoUpgrade upgrade = AutoUpgrade.Create(manifest);
            Assert.True(upgrade.IsUpgradeAvailable(false));
            upgrade.StartUpgradeStub();

            Assert.Equal("new", File.ReadAllText(installed));
            Assert.False(File.Exists(retired));
        }
    }
}
