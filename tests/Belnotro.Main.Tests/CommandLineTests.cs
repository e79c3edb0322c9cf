using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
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
            // A unique folder per run, so earlier output cannot satisfy the checks. It is removed
            // in finally.
            string folder = Path.Combine(Path.GetTempPath(), "Belnotro.Main.Tests.Export." + Guid.NewGuid().ToString("N"));
            try
            {
                // The switch reads these folders from its working directory, so copies of the
                // program's defaults are placed there.
                Copy(Path.Combine(program, "DefaultEffects"), Path.Combine(folder, "DefaultEffects"));
                Copy(Path.Combine(program, "DefaultComponents"), Path.Combine(folder, "DefaultComponents"));
                Copy(Path.Combine(program, "DefaultTransitions"), Path.Combine(folder, "DefaultTransitions"));

                Run(folder, "-ExportRuntimePlugins");

                // One entry is expected per file, named kind/ID.xml with the ID as 32 hex digits
                // ("N"). Every file in each folder is deserialized.
                List<string> expected = Ids("effects", Path.Combine(folder, "DefaultEffects"), f => EffectSerialization.Deserialize(f).ID)
                    .Concat(Ids("components", Path.Combine(folder, "DefaultComponents"), f => ComponentSerialization.Deserialize(f).ID))
                    .Concat(Ids("transitions", Path.Combine(folder, "DefaultTransitions"), f => PageTransitionSerialization.Deserialize(f).ID))
                    .OrderBy(v => v).ToList();
                // These checks guard against empty folders, which would make the list comparison
                // below pass trivially.
                Assert.Contains(expected, v => v.StartsWith("effects/"));
                Assert.Contains(expected, v => v.StartsWith("components/"));
                Assert.Contains(expected, v => v.StartsWith("transitions/"));

                // SharpZipLib writes the program's backslashes as slashes.
                using (ZipFile zip = new ZipFile(Path.Combine(folder, "belnotro.runtime.package.zip")))
                {
                    List<string> entries = zip.Cast<ZipEntry>().Select(v => v.Name).ToList();
                    // Only the .xml entries are compared, so the movies also written to the
                    // package do not matter.
                    Assert.Equal(expected, entries.Where(v => v.EndsWith(".xml")).OrderBy(v => v).ToList());
                    Assert.Contains("transitions/belnotro/transitions/Fade/Fade.swf", entries);
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void TemplateArgumentOpensThePreviewForANewUser()
        {
            // A new user: empty user data and temporary folders. The preview form, once shown, plays
            // the template: it writes the page and the movies of its components to ModelPreview.
            string program = AppDomain.CurrentDomain.BaseDirectory;
            string folder = Path.Combine(Path.GetTempPath(), "Belnotro.Main.Tests.Preview." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // The relative exe and template paths resolve against WorkingDirectory.
            ProcessStartInfo start = new ProcessStartInfo("mono", "BelnotroMain.exe DefaultModels/General/defaultTitle.fpt")
            {
                UseShellExecute = false,
                WorkingDirectory = program,
            };
            // User data and temporary files both go to the empty folder, which is where course.xml
            // is searched for.
            start.EnvironmentVariables["XDG_DATA_HOME"] = folder;
            start.EnvironmentVariables["TMPDIR"] = folder;
            try
            {
                using (Process process = Process.Start(start))
                {
                    string course = null;
                    // Up to 240 × 500 ms = 2 min, stopping early if course.xml appears or the
                    // process ends.
                    for (int i = 0; i < 240 && course == null && !process.HasExited; i++)
                    {
                        Thread.Sleep(500);
                        course = Directory.GetFiles(folder, "course.xml", SearchOption.AllDirectories).FirstOrDefault();
                    }
                    // The program must still be running with the preview open. It is killed rather
                    // than waited on.
                    Assert.False(process.HasExited, "BelnotroMain ended without showing the preview.");
                    process.Kill();
                    process.WaitForExit();
                    Assert.NotNull(course);

                    string preview = Path.GetDirectoryName(course);
                    // Every Component of the first page must name a movie that was copied to
                    // components.
                    List<string> swfs = XDocument.Load(Path.Combine(preview, "xml", "1.xml")).Descendants("Component")
                        .Select(c => (string)c.Attribute("swf")).ToList();
                    Assert.NotEmpty(swfs);
                    Assert.All(swfs, swf => Assert.True(File.Exists(Path.Combine(preview, "components", swf)), swf));
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void ConvertTemplateForWebWritesTheTemplateWithTheRuntimePackagesMovies()
        {
            string program = AppDomain.CurrentDomain.BaseDirectory;
            string folder = Path.Combine(Path.GetTempPath(), "Belnotro.Main.Tests.Web." + Guid.NewGuid().ToString("N"));
            try
            {
                foreach (string defaults in new[] { "DefaultEffects", "DefaultComponents", "DefaultTransitions" })
                {
                    Copy(Path.Combine(program, defaults), Path.Combine(folder, defaults));
                }
                string package = Path.Combine(folder, "belnotro.runtime.package.zip");
                string web = Path.Combine(folder, "web.zip");
                // The package is built first, from the copied defaults, and then passed to the
                // conversion.
                Run(folder, "-ExportRuntimePlugins");
                // Run from the program folder so the relative template path resolves. The output
                // paths are absolute and quoted.
                Run(program, string.Format("-ConvertTemplateForWeb DefaultModels/General/defaultTitle.fpt \"{0}\" \"{1}\"", web, package));

                using (ZipFile zip = new ZipFile(web))
                using (ZipFile runtime = new ZipFile(package))
                {
                    // The web zip holds only these entries. The movies are not in it but in the
                    // runtime package.
                    Assert.Equal(new[] { "model/largethumb.png", "model/model.fpt", "model/thumb.jpg", "xml/1.xml" },
                        zip.Cast<ZipEntry>().Select(v => v.Name).OrderBy(v => v));
                    List<string> swfs = XDocument.Load(zip.GetInputStream(zip.GetEntry("xml/1.xml"))).Descendants("Component")
                        .Select(c => (string)c.Attribute("swf")).ToList();
                    Assert.NotEmpty(swfs);
                    Assert.All(swfs, swf => Assert.NotNull(runtime.GetEntry("components/" + swf)));
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        private static void Run(string folder, string arguments)
        {
            // The exe path is quoted, while arguments are passed as given.
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BelnotroMain.exe") + "\" " + arguments)
            {
                UseShellExecute = false,
                WorkingDirectory = folder,
            };
            using (Process process = Process.Start(start))
            {
                // Waits up to 120000 ms = 2 min. The exit code is not checked.
                Assert.True(process.WaitForExit(120000), "BelnotroMain " + arguments + " did not end.");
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
                // The + 1 drops the separator after the source folder, so from must have no
                // trailing separator.
                string target = Path.Combine(to, file.Substring(from.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
        }
    }
}
