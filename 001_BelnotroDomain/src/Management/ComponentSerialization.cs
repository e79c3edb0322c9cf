/*
 * Saves a Component graph to a file or stream with BinaryFormatter, and reads one back from a byte
 * array, a file or a stream. The path and byte-array overloads check their input, open a stream
 * and hand it to the stream overloads, which do the formatting. Only the reading side sets a
 * binder on the formatter.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using FenriVel.Domain.Framework.Model.Domain.Model;

namespace Belnotro.Domain.Management
{
    public static class ComponentSerialization
    {
        public static void Serialize(Component component, String path)
        {
            if (component == null) throw new ArgumentNullException("component");
            if (path == null) throw new ArgumentNullException("path");
            if (path.Trim().Length == 0) throw new ArgumentException("File path cannot be an empty string", "path");

            // File.Create creates the file or overwrites it, so any existing file at this path is
            // replaced.
            using (Stream stream = File.Create(path))
            {
                Serialize(component, stream);
                stream.Close();
            }
        }

        public static void Serialize(Component component, Stream stream)
        {
            if (component == null) throw new ArgumentNullException("component");
            if (stream == null) throw new ArgumentNullException("stream");

            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Serialize(stream, component);
        }

        public static Component Deserialize(byte[] componentData)
        {
            // An empty array returns null without running the formatter.
            if (componentData.Length == 0) return null;

            Component component = null;

            using (MemoryStream stream = new MemoryStream(componentData))
            {
                component = Deserialize(stream);
            }

            return component;
        }

        public static Component Deserialize(String path)
        {
            if (path == null) throw new ArgumentNullException("path");
            if (path.Trim().Length == 0) throw new ArgumentException("File path cannot be an empty string", "path");

            Component component = null;

            // A missing file returns null instead of throwing, so callers must check the result.
            if (File.Exists(path))
            {
                using (Stream stream = File.Open(path, FileMode.Open, FileAccess.Read))
                {
                    component = Deserialize(stream);
                    stream.Close();
                }
            }
            return component;
        }

        public static Component Deserialize(Stream stream)
        {
            if (stream == null) throw new ArgumentNullException("stream");

            Component component = null;

            if (stream != null)
            {
                BinaryFormatter formatter = new BinaryFormatter();
                // The formatter asks the binder to resolve each serialized type name to a Type
                // before it creates objects.
                formatter.Binder = new DomainSerializationBinder();
                Object o = formatter.Deserialize(stream);
                // The as cast gives null when the stream's root object is not a Component, so a
                // wrong root type comes back as null, not as an exception.
                component = o as Component;
            }

            return component;
        }

    }
}
