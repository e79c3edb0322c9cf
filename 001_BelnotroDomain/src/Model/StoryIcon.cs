/*
 * Holds a named icon image as a BinaryReference, built either from a caller's stream or by
 * re-encoding an Image as JPEG. The Name and ImageData properties throw once the icon is disposed.
 * Disposal runs at most once under a lock on the instance; only an explicit Dispose releases the
 * image data, while the finalizer does not.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Belnotro.Domain.Model
{
    public sealed class StoryIcon : Belnotro.Domain.Interfaces.IStoryIcon, IDisposable
    {
        private string m_fileName;
        private BinaryReference m_imageData;
        /// <summary>
        /// Read and written only under lock(this), so disposal and the disposed checks see a
        /// consistent value.
        /// </summary>
        private bool m_isDisposed;

        public StoryIcon(string fileName, Stream imageData)
        {
            this.m_fileName = fileName;
            this.m_imageData = new BinaryReference(imageData);
        }

        /// <summary>
        /// The image is always stored as JPEG bytes, whatever format it arrives in.
        /// </summary>
        public StoryIcon(string fileName, Image image)
        {
            this.m_fileName = fileName;
            if (image == null)
            {
                throw new ArgumentNullException("image");
            }
            using (MemoryStream ms = new MemoryStream())
            {
                ImageFormat format = image.RawFormat;
                // PNG and in-memory bitmaps can carry transparency, which JPEG cannot hold, so
                // they are first drawn onto an opaque same-size canvas cleared to white;
                // transparent pixels therefore come out white.
                if ((format.Guid == ImageFormat.Png.Guid) || (format.Guid == ImageFormat.MemoryBmp.Guid))
                {
                    Bitmap outputImage = new Bitmap(image.Width, image.Height, PixelFormat.Format32bppPArgb);
                    using (Graphics g = Graphics.FromImage(outputImage))
                    {
                        g.Clear(Color.White);
                        g.DrawImageUnscaled(image, 0, 0);
                    }
                    outputImage.Save(ms, ImageFormat.Jpeg);
                    outputImage.Dispose();
                }
                else
                {
                    // Other formats, such as GIF or an existing JPEG, are encoded to JPEG
                    // directly.
                    image.Save(ms, ImageFormat.Jpeg);
                }
                // ToArray copies the buffer, so the bytes stay valid after the using block
                // disposes the stream.
                this.m_imageData = new BinaryReference(ms.ToArray());
            }
        }

        public string Name
        {
            get
            {
                this.CheckDisposed();
                return this.m_fileName;
            }
        }

        public BinaryReference ImageData
        {
            get
            {
                this.CheckDisposed();
                return this.m_imageData;
            }
        }

        private void CheckDisposed()
        {
            lock (this)
            {
                if (Disposed)
                {
                    throw new ObjectDisposedException("StoryIcon", "Object is already disposed");
                }
            }
        }

        private bool Disposed
        {
            get
            {
                lock (this)
                {
                    return m_isDisposed;
                }
            }
        }

        /// <summary>
        /// The flag makes repeat calls no-ops. When called from the finalizer (disposing false),
        /// managed release is skipped.
        /// </summary>
        private void Dispose(bool disposing)
        {
            lock (this)
            {
                if (!m_isDisposed)
                {
                    this.ReleaseUnmanagedResources();
                    if (disposing)
                    {
                        this.ReleaseManagedResources();
                    }
                    m_isDisposed = true;
                }
            }
        }
        public void Dispose()
        {
            Dispose(true);
            // Finalization is no longer needed once resources are released explicitly.
            GC.SuppressFinalize(this);
        }
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "For future use.")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Don't Throw Exceptions during dispose.")]
        private void ReleaseUnmanagedResources()
        {
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Don't Throw Exceptions during dispose.")]
        private void ReleaseManagedResources()
        {
            // Any exception from releasing the image data is swallowed, so Dispose itself does not
            // throw.
            try
            {
                if (null != m_imageData)
                    m_imageData.Dispose();
            }
            catch
            {
            }
        }

        ~StoryIcon()
        {
            Dispose(false);
        }
    }
}
