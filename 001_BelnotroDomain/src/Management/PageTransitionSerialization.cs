/*
 * Writes and reads PageTransition objects with BinaryFormatter, using a file path, a byte array or
 * a stream. The path and byte-array overloads open a stream and pass it to the stream overloads,
 * which do the formatting. On reading, a DomainSerializationBinder is set on the formatter before
 * deserializing. Reading returns null for empty data, for a missing file, or for a stream whose
 * object is not a PageTransition.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using FenriVel.Domain.Framework.Model.Domain.Model;

namespace Belnotro.Domain.Management
{
    public static class PageTransitionSerialization
    {
        public static void Serialize(PageTransition pageTransition, String path)
        {
            if (pageTransition == null) throw new ArgumentNullException("pageTransition");
            if (path == null) throw new ArgumentNullException("path");
            // A path of only whitespace is rejected as well, since "  " trims to length 0.
            if (path.Trim().Length == 0) throw new ArgumentException("File path cannot be an empty string", "path");

            // File.Create replaces any existing file at the path, so an earlier transition there
            // is overwritten.
            using (Stream stream = File.Create(path))
            {
                Serialize(pageTransition, stream);
                stream.Close();
            }
        }

        public static void Serialize(PageTransition pageTransition, Stream stream)
        {
            if (pageTransition == null) throw new ArgumentNullException("pageTransition");
            if (stream == null) throw new ArgumentNullException("stream");

            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Serialize(stream, pageTransition);
        }

        public static PageTransition Deserialize(byte[] pageTransitionData)
        {
            // An empty array yields null without creating a stream or a formatter.
            if (pageTransitionData.Length == 0) return null;

            PageTransition pageTransition = null;

            using (MemoryStream stream = new MemoryStream(pageTransitionData))
            {
                pageTransition = Deserialize(stream);
            }

            return pageTransition;
        }

        public static PageTransition Deserialize(String path)
        {
            if (path == null) throw new ArgumentNullException("path");
            if (path.Trim().Length == 0) throw new ArgumentException("File path cannot be an empty string", "path");

            PageTransition pageTransition = null;

            // A missing file yields null rather than an exception.
            if (File.Exists(path))
            {
                using (Stream stream = File.Open(path, FileMode.Open, FileAccess.Read))
                {
                    pageTransition = Deserialize(stream);
                    stream.Close();
                }
            }
            return pageTransition;
        }

        public static PageTransition Deserialize(Stream stream)
        {
            if (stream == null) throw new ArgumentNullException("stream");

            PageTransition pageTransition = null;

            if (stream != null)
            {
                BinaryFormatter formatter = new BinaryFormatter();
                // The binder is set only when reading; writing uses the formatter's default type
                // handling.
                formatter.Binder = new DomainSerializationBinder();
                Object o = formatter.Deserialize(stream);
                // The "as" cast turns an object of any other type into null instead of throwing.
                pageTransition = o as PageTransition;
            }

            return pageTransition;
        }

    }
}
