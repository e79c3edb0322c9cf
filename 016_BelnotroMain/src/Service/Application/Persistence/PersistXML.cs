using System;
using System.IO;
using Belnotro.Main.Management;
using Belnotro.Main.Model.Domain;
using Belnotro.Main.Model.Domain.DTO;

namespace Belnotro.Main.Service.Application.Persistence
{
    /// <summary>
    /// Writes the course.xml of an export of the current story into the export's folder.
    /// </summary>
    public static class PersistXML
    {
        private const string CourseFileName = "course.xml";

        /// <summary>
        /// Writes course.xml for the export's nodes, with the export's root node as the start. An
        /// existing course.xml is replaced only when overwrite is true.
        /// </summary>
        public static void Save(ExportDTO export, bool overwrite)
        {
            if (export == null)
            {
                throw new ArgumentNullException("export");
            }

            string courseFile = Path.Combine(export.Path, CourseFileName);
            if (File.Exists(courseFile) && !overwrite)
            {
                return;
            }

            CourseXml courseXml = new CourseXml(StoryFileManager.CurrentStory);
            using (FileStream stream = new FileStream(courseFile, FileMode.Create, FileAccess.Write))
            {
                courseXml.Write(stream, export.NodeEdgeSets, export.RootNodeEdgeSet, true);
            }
        }
    }
}
