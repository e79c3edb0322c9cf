using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Belnotro.ELC;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace Belnotro.ELC.Tests
{
    // Packager reads its files from the ELC folder beside Belnotro.dll; the paths it builds end in
    // a backslash, so these tests run with MONO_IOMAP=all as .ci/run sets it.
    public class PackagerTests
    {
        private static string NewCourse()
        {
            string course = Path.Combine(Path.GetTempPath(), "BelnotroElcTest-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(course, "img"));
            File.WriteAllText(Path.Combine(course, "index.html"), "<html><body>course</body></html>");
            File.WriteAllBytes(Path.Combine(course, "img", "a.png"), new byte[] { 1, 2, 3 });
            return course;
        }

        [Fact]
        public void Scorm12PackageHoldsManifestDriverAndCourse()
        {
            string course = NewCourse();
            string zip = course + ".zip";

            // Package reports success as a bool rather than throwing.
            Assert.True(new Packager().Package(Driver.SCORM_12, course, zip, "My Course", "COURSE-1", new Size(640, 480)));

            using (ZipFile package = new ZipFile(zip))
            {
                Assert.NotNull(package.GetEntry("scormdriver.js"));
                Assert.NotNull(package.GetEntry("scormlaunch.html"));
                Assert.NotNull(package.GetEntry("index.html"));

                XDocument manifest;
                using (Stream stream = package.GetInputStream(package.GetEntry("imsmanifest.xml")))
                {
                    manifest = XDocument.Load(stream);
                }
                XNamespace cp = "http://www.imsproject.org/xsd/imscp_rootv1p1p2";
                // The manifest identifier comes from the fourth argument and the organization
                // title from the third.
                Assert.Equal("COURSE-1", (string)manifest.Root.Attribute("identifier"));
                Assert.Equal("1.2", (string)manifest.Root.Descendants(cp + "schemaversion").Single());
                Assert.Equal("My Course", (string)manifest.Root.Descendants(cp + "organization").Single().Element(cp + "title"));
                XElement resource = manifest.Root.Descendants(cp + "resource").Single();
                // The resource launches scormlaunch.html, not the course's own index.html.
                Assert.Equal("scormlaunch.html", (string)resource.Attribute("href"));
                // File hrefs are relative to the course folder and use forward slashes, even
                // though the file was written with Path.Combine.
                Assert.Contains("img/a.png", resource.Elements(cp + "file").Select(f => (string)f.Attribute("href")));
            }
        }

        [Fact]
        public void MissingRequiredFieldWritesNoPackage()
        {
            string course = NewCourse();
            string zip = course + ".zip";

            // An empty title is refused. Package returns false and writes no zip at all.
            Assert.False(new Packager().Package(Driver.SCORM_12, course, zip, "", "COURSE-1", new Size(640, 480)));
            Assert.False(File.Exists(zip));
        }
    }
}
