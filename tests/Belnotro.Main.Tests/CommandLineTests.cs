using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Belnotro.Domain.Management;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace Belnotro.Main.Tests
{
    public class CommandLineTests
    {
        [Fact]
        public void ExportRuntimePluginsWritesAnEntryPerDefaultEffectComponentAndTransition()
        {
            // The switch reads the default folders of the current directory: the program's own
            // effects, components and transitions.
            string program = AppDomain.CurrentDomain.BaseDirectory;
            string folder = Path.Combine(Path.GetTempPath(), "Belnotro.Main.Tests.Export." + Guid.NewGuid().ToString("N"));
            try
            {
                Copy(Path.Combine(program, "DefaultEffects"), Path.Combine(folder, "DefaultEffects"));
                Copy(Path.Combine(program, "DefaultComponents"), Path.Combine(folder, "DefaultComponents"));
                Copy(Path.Combine(program, "DefaultTransitions"), Path.Combine(folder, "DefaultTransitions"));

                ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(program, "BelnotroMain.exe") + "\" -ExportRuntimePlugins")
                {
                    UseShellExecute = false,
                    WorkingDirectory = folder,
                };
                using (Process process = Process.Start(start))
                {
                    Assert.True(process.WaitForExit(120000), "BelnotroMain -ExportRuntimePlugins did not end.");
                }

                List<string> expected = Ids("effects", Path.Combine(folder, "DefaultEffects"), f => EffectSerialization.Deserialize(f).ID)
                    .Concat(Ids("components", Path.Combine(folder, "DefaultComponents"), f => ComponentSerialization.Deserialize(f).ID))
                    .Concat(Ids("transitions", Path.Combine(folder, "DefaultTransitions"), f => PageTransitionSerialization.Deserialize(f).ID))
                    .OrderBy(v => v).ToList();
                Assert.Contains(expected, v => v.StartsWith("effects/"));
                Assert.Contains(expected, v => v.StartsWith("components/"));
                Assert.Contains(expected, v => v.StartsWith("transitions/"));

                // SharpZipLib writes the program's backslashes as slashes.
                using (ZipFile zip = new ZipFile(Path.Combine(folder, "belnotro.runtime.package.zip")))
                {
                    List<string> entries = zip.Cast<ZipEntry>().Select(v => v.Name).ToList();
                    Assert.Equal(expected, entries.Where(v => v.EndsWith(".xml")).OrderBy(v => v).ToList());
                    Assert.Contains("transitions/belnotro/transitions/Fade/Fade.swf", entries);
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        private static IEnumerable<string> Ids(string kind, string folder, Func<string, Guid> id)
        {
            return Directory.GetFiles(folder, "*", SearchOption.AllDirectories)
                .Select(f => kind + "/" + id(f).ToString("N") + ".xml");
        }

        private static void Copy(string from, string to)
        {
            foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                string target = Path.Combine(to, file.Substring(from.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
        }
    }
}
