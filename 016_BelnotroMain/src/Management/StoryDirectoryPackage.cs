/*
 * Writes a story package as a directory tree, one file per entry. InitializeWrite records the
 * output root, then InitializeEntry and CommitEntry must alternate so that only one entry stream
 * is open at a time. CommitWrite refuses to finish while an entry remains open.
 */
using System;
using System.IO;
using Belnotro.Domain.Interfaces;

namespace Belnotro.Main.Management
{
    public abstract class StoryDirectoryPackage : StoryPackage
    {
        private Uri m_outputPath;
        /// <summary>
        /// True between InitializeEntry and the matching CommitEntry.
        /// </summary>
        private bool m_entryInitialized;
        private FileStream m_entryFileStream;

        protected StoryDirectoryPackage(StoryPackageMode mode, IStory story) : base(mode, story) { }


        protected override void InitializeWrite(Uri path)
        {
            m_outputPath = path;

            // An existing directory is deleted along with its contents, and any failure of that
            // delete is ignored.
            if (!Directory.Exists(m_outputPath.LocalPath))
                Directory.CreateDirectory(m_outputPath.LocalPath);
            else
            {
                try { Directory.Delete(m_outputPath.LocalPath, true); }
                catch { }
            }
        }

        protected override void CommitWrite()
        {
            if (m_entryInitialized)
                throw new Exception("Previous Entry not Committed");
        }

        protected override Stream InitializeEntry(string relativePath)
        {
            if (!m_entryInitialized)
            {
                m_entryInitialized = true;

                // Creates the entry's parent folders under the root, so "img/a.png" needs
                // root/img.
                string dir = Path.Combine(m_outputPath.LocalPath, Path.GetDirectoryName(relativePath));
                if (!Directory.Exists(dir))
                    Directory.CreateDirectory(dir);

                // FileMode.Create truncates any file already at that path.
                m_entryFileStream = new FileStream(Path.Combine(m_outputPath.LocalPath, relativePath), FileMode.Create);

                return m_entryFileStream;
            }
            else
                throw new Exception("Previous Entry not Committed");
        }

        protected override void CommitEntry(Stream stream)
        {
            // Only the stream handed out by InitializeEntry may be committed, and any other stream
            // throws.
            if (m_entryFileStream.Equals(stream))
            {
                if (m_entryInitialized)
                {
                    m_entryInitialized = false;
                    m_entryFileStream.Close();
                    m_entryFileStream.Dispose();
                }
                else
                    throw new Exception("Entry not Initialized");
            }
            else
                throw new Exception("Invalid Stream");
        }
    }
}
