using System;
using System.IO;

namespace Belnotro
{
    /// <summary>
    /// A reference to a block of binary content: either bytes held in memory or a file on disk
    /// that is referred to by its path (the file contents are not read until needed).
    /// </summary>
    [Serializable]
    public sealed class BinaryReference : IDisposable
    {
        #region Members

        private byte[] m_data;
        private string m_path;

        // Temporary file written by LockFile for content held in memory.
        [NonSerialized]
        private string m_lockedFile;

        #endregion

        #region Constructors

        /// <summary>
        /// Holds a copy of the specified bytes.
        /// </summary>
        public BinaryReference(byte[] data)
        {
            if (data == null) throw new ArgumentNullException("data");
            m_data = (byte[])data.Clone();
        }

        /// <summary>
        /// Copies the remaining content of the stream; the stream is neither closed nor disposed.
        /// </summary>
        public BinaryReference(Stream stream)
        {
            if (stream == null) throw new ArgumentNullException("stream");
            using (MemoryStream ms = new MemoryStream())
            {
                stream.CopyTo(ms);
                m_data = ms.ToArray();
            }
        }

        /// <summary>
        /// Refers to the file at the specified path.
        /// </summary>
        public BinaryReference(string path)
        {
            if (path == null) throw new ArgumentNullException("path");
            m_path = path;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Length of the content in bytes.
        /// </summary>
        public long Length
        {
            get { return m_data != null ? m_data.Length : new FileInfo(m_path).Length; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Opens a stream that reads the content; the caller disposes it.
        /// </summary>
        public Stream OpenReadOnlyStream()
        {
            if (m_data != null)
            {
                return new MemoryStream(m_data, false);
            }
            return new FileStream(m_path, FileMode.Open, FileAccess.Read, FileShare.Read);
        }

        /// <summary>
        /// Opens a stream on the content. For content held in memory, what is written to the
        /// stream becomes the content when the stream is closed.
        /// </summary>
        public Stream OpenStream(FileMode mode, FileAccess access)
        {
            if (m_data == null)
            {
                return new FileStream(m_path, mode, access);
            }
            ContentStream stream = new ContentStream(this);
            if (mode != FileMode.Create && mode != FileMode.Truncate && mode != FileMode.CreateNew)
            {
                stream.Write(m_data, 0, m_data.Length);
                if (mode != FileMode.Append)
                {
                    stream.Position = 0;
                }
            }
            return stream;
        }

        /// <summary>
        /// Writes the content to a new file; an existing file is not overwritten.
        /// </summary>
        public void CopyTo(string path)
        {
            CopyTo(path, false);
        }

        /// <summary>
        /// Writes the content to a file.
        /// </summary>
        public void CopyTo(string path, bool overwrite)
        {
            if (m_data == null)
            {
                File.Copy(m_path, path, overwrite);
                return;
            }
            using (FileStream fs = new FileStream(path, overwrite ? FileMode.Create : FileMode.CreateNew, FileAccess.Write))
            {
                fs.Write(m_data, 0, m_data.Length);
            }
        }

        /// <summary>
        /// Replaces the content with the content of another reference, so everything holding this
        /// reference sees the new content.
        /// </summary>
        public void Replace(BinaryReference data)
        {
            if (data == null) throw new ArgumentNullException("data");
            UnlockFile();
            m_data = data.m_data != null ? (byte[])data.m_data.Clone() : null;
            m_path = data.m_path;
        }

        /// <summary>
        /// Returns a new reference to the same content. Content held in memory is copied.
        /// </summary>
        public BinaryReference Clone()
        {
            return m_data != null ? new BinaryReference(m_data) : new BinaryReference(m_path);
        }

        /// <summary>
        /// Returns the path of a file holding the content, for tools that need a file. Every call
        /// must be matched by UnlockFile.
        /// </summary>
        public string LockFile()
        {
            if (m_data == null)
            {
                return m_path;
            }
            if (m_lockedFile == null)
            {
                m_lockedFile = Path.GetTempFileName();
                File.WriteAllBytes(m_lockedFile, m_data);
            }
            return m_lockedFile;
        }

        /// <summary>
        /// Releases the file returned by LockFile.
        /// </summary>
        public void UnlockFile()
        {
            if (m_lockedFile != null)
            {
                try
                {
                    File.Delete(m_lockedFile);
                }
                catch (IOException)
                {
                    // still in use by another process; the temp folder is cleared later
                }
                m_lockedFile = null;
            }
        }

        /// <summary>
        /// Two references are equal when their contents are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            BinaryReference other = obj as BinaryReference;
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            if (m_path != null && m_path == other.m_path) return true;
            if (Length != other.Length) return false;

            using (Stream a = OpenReadOnlyStream())
            using (Stream b = other.OpenReadOnlyStream())
            {
                byte[] bufferA = new byte[8192];
                byte[] bufferB = new byte[8192];
                int read;
                while ((read = a.Read(bufferA, 0, bufferA.Length)) > 0)
                {
                    int offset = 0;
                    while (offset < read)
                    {
                        int readB = b.Read(bufferB, offset, read - offset);
                        if (readB == 0) return false;
                        offset += readB;
                    }
                    for (int i = 0; i < read; i++)
                    {
                        if (bufferA[i] != bufferB[i]) return false;
                    }
                }
            }
            return true;
        }

        public override int GetHashCode()
        {
            return Length.GetHashCode();
        }

        public void Dispose()
        {
            UnlockFile();
        }

        #endregion

        #region ContentStream

        /// <summary>
        /// Memory stream whose bytes replace the content of its reference when it is closed.
        /// </summary>
        private sealed class ContentStream : MemoryStream
        {
            private BinaryReference m_owner;

            public ContentStream(BinaryReference owner)
            {
                m_owner = owner;
            }

            protected override void Dispose(bool disposing)
            {
                if (m_owner != null)
                {
                    m_owner.m_data = this.ToArray();
                    m_owner = null;
                }
                base.Dispose(disposing);
            }
        }

        #endregion
    }
}
