/*
 * Builds a zipped course package from a course directory, using XML package sets read from an ELC
 * folder beside the executable. Package registers the course fields, LoadDriver merges the
 * driver's set and then default.xml into one PackageSet, and SaveAsZip checks required fields,
 * builds an lms course document with GenerateXml and passes both to CreateZip. CreateZip first
 * runs each configured file action, either an XSLT transform of the course document or a plain
 * copy, and then adds every course file; CreateZipEntry skips any entry name already written.
 * Fields, the merged set and the written names are held in instance fields, and only the written
 * names are cleared after each zip.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Xml.Xsl;
using ICSharpCode.SharpZipLib.Checksum;
using ICSharpCode.SharpZipLib.Zip;

namespace Belnotro.ELC
{
    public class Packager
    {
        /// <summary>
        /// Null until the first LoadSet; later sets are merged into this object rather than
        /// replacing it.
        /// </summary>
        private PackageSet m_currentPackageSet = null;
        /// <summary>
        /// Folder holding the driver, default, stylesheet and copied files: the ELC subfolder of
        /// the execution directory, ending in a backslash.
        /// </summary>
        private string m_packageFilePath = System.IO.Path.Combine(FileManager.Current.ExecutionDirectory, "ELC") + @"\";

        /// <summary>
        /// Maps a PackageFile.Action value to the method CreateZip invokes; keys compare
        /// case-sensitively and an action not in the map makes the lookup throw
        /// KeyNotFoundException.
        /// </summary>
        private Dictionary<string, ZipAction> m_methods = new Dictionary<string, ZipAction>();
        /// <summary>
        /// Field name to value; every entry becomes an attribute on the lms root element, and
        /// requirements and defaults are checked against it.
        /// </summary>
        private Dictionary<string, string> m_fields = new Dictionary<string, string>();
        /// <summary>
        /// Entry names already written to the current zip, used as a set and cleared when CreateZip
        /// finishes.
        /// </summary>
        private Dictionary<string, string> m_filenames = new Dictionary<string, string>();

        /// <summary>
        /// Registers the two actions a package set can name in a File's Action attribute.
        /// </summary>
        public Packager()
        {
            m_methods.Add("Transform", new ZipAction(ZipTransform));
            m_methods.Add("Copy", new ZipAction(ZipCopy));
        }

        /// <summary>
        /// Returns true only when SaveAsZip reports Ok, so a missing course directory or an empty
        /// required field gives false.
        /// </summary>
        public bool Package(
            Driver driver, 
            string courseDir, 
            string zipFile, 
            string title, 
            string identifier, 
            Size resolution)
        {
            // Any other driver falls through to return false without loading a set.
            switch (driver)
            {
                case Driver.SCORM_12:
                    RegisterField("title", title);
                    RegisterField("scormid", identifier);
                    RegisterField("organizationid", "Belnotro");
                    // Invariant culture keeps the attribute text independent of the machine's
                    // locale.
                    RegisterField("width", resolution.Width.ToString(CultureInfo.InvariantCulture));
                    RegisterField("height", resolution.Height.ToString(CultureInfo.InvariantCulture));

                    // Loads SCORM_1.2.driver and then default.xml from the ELC folder into the
                    // merged set.
                    LoadDriver("SCORM_1.2");

                    Result resultCode;
                    // Only the result code is checked here, not the returned path or field name.
                    SaveAsZip(courseDir, out resultCode, zipFile);
                    return (resultCode == Result.Ok);
            }
            return false;
        }

        /// <summary>
        /// Adds or replaces the value, so the latest registration of a name wins.
        /// </summary>
        private void RegisterField(string name, string value)
        {
            if (!m_fields.ContainsKey(name))
            {
                m_fields.Add(name, value);
            }
            else 
            {
                m_fields[name] = value;
            }
        }

        /// <summary>
        /// The driver set's Driver attribute is captured before default.xml is loaded, because
        /// LoadSet overwrites the merged set's Driver with each new set's value.
        /// </summary>
        private string LoadDriver(string driver)
        {
            LoadSet(driver + ".driver");
            driver = m_currentPackageSet.Driver;

            LoadSet("default.xml");
            return driver;
        }

        /// <summary>
        /// The first set read becomes the current set as it is; each later set appends its Files,
        /// Requirements and Overrides to it.
        /// </summary>
        private void LoadSet(string set)
        {
            PackageSet packageSet = LoadPackageSet(System.IO.Path.Combine(m_packageFilePath, set));

            if (m_currentPackageSet == null)
            {
                m_currentPackageSet = packageSet;
            }
            else
            {
                // Driver entries stay ahead of default.xml entries, so driver actions run first in
                // CreateZip, and when two actions write the same entry name the driver's entry is
                // kept.
                m_currentPackageSet.Files = Merge(m_currentPackageSet.Files, packageSet.Files);
                m_currentPackageSet.Requirements = Merge(m_currentPackageSet.Requirements, packageSet.Requirements);
                m_currentPackageSet.Overrides = Merge(m_currentPackageSet.Overrides, packageSet.Overrides);
            }
            // Taken from the newest set even when that set leaves the attribute out and the value
            // is null.
            m_currentPackageSet.Driver = packageSet.Driver;

            if (packageSet.Defaults != null)
            foreach (PackageDefault packageDefault in packageSet.Defaults)
            {
                // A default fills only a field that Package registered and left null or empty: an
                // empty title takes the default's value, a non-empty title is kept, and
                // unregistered names are not added.
                if (m_fields.ContainsKey(packageDefault.FieldName) && string.IsNullOrEmpty(m_fields[packageDefault.FieldName]))
                {
                    m_fields[packageDefault.FieldName] = packageDefault.FieldValue;
                }
            }
        }

        /// <summary>
        /// Appends added to current. Either list may be missing from its set: a missing current
        /// takes added as it is, and a missing added leaves current unchanged.
        /// </summary>
        private static System.Collections.ArrayList Merge(System.Collections.ArrayList current, System.Collections.ArrayList added)
        {
            if (current == null)
            {
                return added;
            }
            if (added != null)
            {
                // AddRange extends current in place, so the first set's list object keeps growing
                // with each merge.
                current.AddRange(added);
            }
            return current;
        }

        /// <summary>
        /// Returns null when the file does not exist.
        /// </summary>
        internal static PackageSet LoadPackageSet(string fileName)
        {
            PackageSet packageSet = null;
            if (File.Exists(fileName))
            {
                using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(PackageSet));
                    // A malformed file makes Deserialize throw InvalidOperationException.
                    packageSet = (PackageSet)serializer.Deserialize(stream);
                    stream.Close();
                }
            }
            return packageSet;
        }

        // Builds the course xml document for a given set of course files
        private XmlDocument GenerateXml(string directory)
        {
            XmlDocument xmlDoc = new XmlDocument();
            // The result has the shape lms with field, usewindow and override attributes, holding
            // one File element per course file.
            XmlElement rootElement = xmlDoc.CreateElement("lms");
            xmlDoc.AppendChild(rootElement);

            foreach (string key in m_fields.Keys)
            {
                rootElement.SetAttribute(key, m_fields[key]);
            }
            // Set after the fields, so a field named usewindow is replaced with true, and before
            // the overrides, so an override can still change it.
            rootElement.SetAttribute("usewindow", "true");

            if (m_currentPackageSet.Overrides != null)
            foreach (PackageOverride packageOverride in m_currentPackageSet.Overrides)
            {
                // SetAttribute replaces an existing attribute, so a later override with the same
                // tag name wins over fields and earlier overrides.
                rootElement.SetAttribute(packageOverride.TagName, packageOverride.TagValue);
            }

            // The search is recursive, so files in subfolders also get File elements.
            foreach (string filename in Directory.GetFiles(directory, "*", System.IO.SearchOption.AllDirectories))
            {
                // Removes the directory prefix and its separator: with directory C:\course,
                // C:\course\img\a.png gives img\a.png and then img/a.png; the directory must be
                // passed without a trailing separator, or each name loses its first character.
                string pathname = filename.Substring(directory.Length + 1);
                // this way the zip file work on IIS
                pathname = pathname.Replace(@"\", "/");
                XmlElement childElement = xmlDoc.CreateElement("File");
                childElement.SetAttribute("href", pathname);
                rootElement.AppendChild(childElement);
            }
            return xmlDoc;
        }        

        // Save an individual coursefile as a zip package
        private string SaveAsZip(string inputFilesDirectory, out Result result, string outputFile)
        {
            // Checked before the requirements, so a missing directory is reported even when fields
            // are also empty.
            if (!Directory.Exists(inputFilesDirectory))
            {
                result = Result.DirectoryNotFound;
                return string.Empty;
            }
            //Validate our fields
            if (m_currentPackageSet.Requirements != null)
            foreach (PackageRequirement req in m_currentPackageSet.Requirements)
            {
                // A required field that was never registered makes this indexer throw
                // KeyNotFoundException instead of returning RequiredField.
                if (string.IsNullOrEmpty(m_fields[req.FieldName]))
                {
                    result = Result.RequiredField;
                    return req.FieldName;
                }
            }
            // Create the course xml for this course
            XmlDocument xml = GenerateXml(inputFilesDirectory);
            
            // The merged set supplies the file actions, and the course document is the input to
            // each transform.
            CreateZip(m_currentPackageSet, xml, inputFilesDirectory, outputFile);
            result = Result.Ok;
            return outputFile;
        }

        // Create a ZIP file
        private void CreateZip(PackageSet files, XmlDocument xml, string courseDirectory, string outputFile)
        {
            // File.Create overwrites any existing file at outputFile.
            using (ZipOutputStream outputStream = new ZipOutputStream(File.Create(outputFile)))
            {
                // Level 9 is the strongest deflate compression SharpZipLib offers.
                outputStream.SetLevel(9);

                if (files.Files != null)
                foreach (PackageFile packageFile in files.Files)
                {
                    // For a Transform, OldFileName is the stylesheet and ZipFileName the entry
                    // name; these entries are written before the course files, so they are kept
                    // when names clash.
                    m_methods[packageFile.Action].Invoke(xml, packageFile.OldFileName, packageFile.ZipFileName, outputStream);
                }

                // add all the course files
                foreach (string filename in Directory.GetFiles(courseDirectory, "*", System.IO.SearchOption.AllDirectories))
                {
                    // Course entries use forward-slash separators, matching the hrefs in the
                    // course xml.
                    string localName = filename.Substring(courseDirectory.Length + 1).Replace(@"\", "/");
                    using (FileStream stream = File.OpenRead(filename))
                    {
                        CreateZipEntry(stream, localName, outputStream);
                    }
                }
                // finish and close
                outputStream.Finish();
                outputStream.Close();
            }
            // Clearing here lets the same Packager write another zip without its entries being
            // skipped as duplicates.
            m_filenames.Clear();
        }

        /// <summary>
        /// Copies a file from the ELC folder into the zip under zipfilename; the course xml is not
        /// read.
        /// </summary>
        private void ZipCopy(IXPathNavigable xml, string filename, string zipfilename, ZipOutputStream outputStream)
        {
            using (FileStream stream = File.OpenRead(System.IO.Path.Combine(m_packageFilePath, filename)))
            {
                CreateZipEntry(stream, zipfilename, outputStream);
            }
        }

        /// <summary>
        /// Applies the stylesheet named by schema, resolved in the ELC folder, to the course xml
        /// and stores the output as entry filename.
        /// </summary>
        private void ZipTransform(IXPathNavigable xml, string schema, string filename, ZipOutputStream outputStream)
        {
            XslCompiledTransform transform = new XslCompiledTransform();
            transform.Load(System.IO.Path.Combine(m_packageFilePath, schema));

            using (MemoryStream memoryStream = new MemoryStream())
            {
                XmlTextWriter xwriter = new XmlTextWriter(memoryStream, System.Text.Encoding.ASCII);
                xwriter.Formatting = Formatting.Indented;
                transform.Transform(xml, xwriter);
                // Rewinds so CreateZipEntry copies the transform output from its start.
                memoryStream.Position = 0;
                this.CreateZipEntry(memoryStream, filename, outputStream);
            }
        }

        /// <summary>
        /// Writes one entry stamped with the local time, copying inputStream through
        /// Extensions.CopyTo; a name already written to this zip is skipped and the stream is not
        /// read.
        /// </summary>
        private void CreateZipEntry(Stream inputStream, string filename, ZipOutputStream outputStream)
        {
            // dont allow entries with duplicate filenames
            if (!m_filenames.ContainsKey(filename))
            {
                // Names compare case-sensitively, so a.txt and A.txt both get entries.
                m_filenames.Add(filename, filename);
                //http://support.microsoft.com/kb/835732
                ZipEntry zipEntry = new ZipEntry(filename);
                zipEntry.DateTime = DateTime.Now;
                outputStream.PutNextEntry(zipEntry);
                Extensions.CopyTo(inputStream, outputStream);
                outputStream.CloseEntry();
                outputStream.Flush();
            }
        }
    }
}
