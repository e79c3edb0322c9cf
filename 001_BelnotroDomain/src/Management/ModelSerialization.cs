/*
 * Saves a component model with BinaryFormatter to a file or a stream, and reads it back from a
 * byte array, a path or a stream. Every read ends in Deserialize(Stream), which sets
 * DomainSerializationBinder on the formatter so that data naming a type outside the domain
 * assembly, Guid, Version, String or lists of them fails with SerializationException before that
 * type is built. Writing goes through Serialize(ComponentModel, Stream), and the path overload
 * creates the file first.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using FenriVel.Domain.Framework.Model.Domain.Model;

namespace Belnotro.Domain.Management
{
    public static class ModelSerialization
    {
        public static void Serialize(ComponentModel model, String path)
        {
            if (model == null) throw new ArgumentNullException("model");
            if (path == null) throw new ArgumentNullException("path");
            if (path.Trim().Length == 0) throw new ArgumentException("File path cannot be an empty string", "path");

            using (Stream stream = File.Create(path))
            {
                Serialize(model, stream);
                stream.Close();
            }
        }

        public static void Serialize(ComponentModel model, Stream stream)
        {
            if (model == null) throw new ArgumentNullException("model");
            if (stream == null) throw new ArgumentNullException("stream");

            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Serialize(stream, model);
        }

        public static ComponentModel Deserialize(byte[] modelData)
        {
            // An empty array returns null before any formatter is made; otherwise the bytes are
            // read through a MemoryStream that is disposed once the model is built.
            if (modelData.Length == 0) return null;

            ComponentModel model = null;

            using (MemoryStream stream = new MemoryStream(modelData))
            {
                model = Deserialize(stream);
            }

            return model;
        }

        public static ComponentModel Deserialize(String path)
        {
            if (path == null) throw new ArgumentNullException("path");
            if (path.Trim().Length == 0) throw new ArgumentException("File path cannot be an empty string", "path");

            ComponentModel model = null;

            // A missing file returns null rather than throwing FileNotFoundException, the same
            // result as a file holding some other object.
            if (File.Exists(path))
            {
                using (Stream stream = File.Open(path, FileMode.Open, FileAccess.Read))
                {
                    model = Deserialize(stream);
                    stream.Close();
                }
            }
            return model;
        }

        public static ComponentModel Deserialize(Stream stream)
        {
            if (stream == null) throw new ArgumentNullException("stream");

            ComponentModel model = null;

            if (stream != null)
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Binder = new DomainSerializationBinder();
                Object o = formatter.Deserialize(stream);
                // Null comes back when the root object is of another allowed type, for example an
                // Effect saved by EffectSerialization.
                model = o as ComponentModel;
            }

            return model;
        }

    }
}
