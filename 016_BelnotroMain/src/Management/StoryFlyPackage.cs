/*
 * Builds a story package as an uncompressed zip, written first to a temporary file.
 * InitializeWrite opens the temp file and the zip stream. Each InitializeEntry and CommitEntry
 * pair then writes one entry, and the m_entryInitialized flag allows only one open entry at a
 * time. CommitWrite closes the archive, checks the temp file with StoryService.ValidateStoryFile,
 * and only then copies it over the destination.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

using Belnotro.Domain.Interfaces;
using Belnotro.Services;

namespace Belnotro.Main.Management {
    /// <summary>
    /// File System implementation of the zip package;
    /// </summary>
    public sealed class StoryFlyPackage : StoryPackage {

        private FileStream m_fileStream;
        private ZipOutputStream m_zipStream;
        private FileInfo m_tempFile;
        private Uri m_outputFile;
        private ZipEntry m_zipEntry;
        private DateTime m_now;

        /// <summary>
        /// True between InitializeEntry and CommitEntry. While it is set, CommitWrite and a second
        /// InitializeEntry both throw.
        /// </summary>
        private bool m_entryInitialized = false;
        private ZipNameTransform m_fixName = new ZipNameTransform();

        /// <summary>Initializes a new instance of StoryFlyPackage</summary>
        public StoryFlyPackage(IStory story)
            : base(StoryPackageMode.Fly, story) {

        }

        /// <summary>
        /// Initialize the new Zip file
        /// </summary>
        /// <param name="path">File path for the new Zip File</param>
        protected override void InitializeWrite(Uri path)
        {
            m_outputFile = path;

            // GetTempFileName creates an empty file, which is why FileMode.Open succeeds here.
            m_tempFile = new FileInfo(Path.GetTempFileName());
            m_fileStream = new FileStream(m_tempFile.FullName, FileMode.Open);
            m_zipStream = new ZipOutputStream(m_fileStream);
            // Closing the zip stream leaves m_fileStream open, so CommitWrite flushes and closes
            // the file stream itself after finishing the archive.
            m_zipStream.IsStreamOwner = false;

            // Taken once, so every entry in the package gets the same timestamp.
            m_now = DateTime.Now;

            // Level 0 stores entries without compression.
            m_zipStream.SetLevel(0);
        }

        /// <summary>Save the package to non-volatile memory</summary>
        protected override void CommitWrite()
        {
            if (!m_entryInitialized)
            {
                m_zipStream.Finish();
                m_zipStream.Close();
                m_zipStream.Dispose();
                m_fileStream.Flush();
                m_fileStream.Close();
                m_fileStream.Dispose();
                using (Stream unused = File.OpenRead(m_tempFile.FullName))
                {
                    // A file that fails validation raises StoryFileCorruptException before the
                    // copy, leaving the destination untouched.
                    if (!StoryService.ValidateStoryFile(unused))
                    {
                        throw new StoryFileCorruptException("Failed to create story");
                    }
                    unused.Close();
                }

                // Overwrites any existing file at the destination path.
                File.Copy(m_tempFile.FullName, m_outputFile.LocalPath, true);
            }
            else
            {
                throw new System.Exception("Previous Entry not Committed");
            }
        }

        /// <summary>Initialize a new zip file entry</summary>
        /// <param name="relativePath">Path of the entry</param>
        protected override Stream InitializeEntry(string relativePath)
        {
            if (!m_entryInitialized)
            {
                m_zipEntry = new ZipEntry(m_fixName.TransformFile(relativePath));
                m_zipEntry.DateTime = m_now;
                m_zipStream.PutNextEntry(m_zipEntry);
                m_entryInitialized = true;
                return m_zipStream;
            }
            else
            {
                throw new System.Exception("Previous Entry not Committed");
            }
        }

        /// <summary>Write items to file</summary>
        protected override void CommitEntry(Stream stream)
        {
            // Only the stream that InitializeEntry returned is accepted; any other stream throws.
            if (m_zipStream.Equals(stream))
            {
                if (m_entryInitialized)
                {
                    m_entryInitialized = false;
                    m_zipStream.CloseEntry();
                    m_zipStream.Flush();
                }
                else
                {
                    throw new System.Exception("Entry not Initialized");
                }
            }
            else
            {
                throw new System.Exception("Invalid Stream");
            }
        }
    }
}
