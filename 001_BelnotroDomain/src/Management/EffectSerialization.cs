/*
 * Saves an effect as a BinaryFormatter stream to a file or any stream, and reads one back from
 * bytes, a file path or a stream. The byte and path overloads only open a stream and pass it to
 * Deserialize(Stream), which builds the objects through DomainSerializationBinder, so a type other
 * than the domain's own, Guid, Version, String or lists of these throws SerializationException.
 * Reading returns null when the bytes are empty, the file is missing or the stored object is not
 * an Effect.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using FenriVel.Domain.Framework.Model.Domain.Model;

namespace Belnotro.Domain.Management
{
    public static class EffectSerialization
    {
        public static void Serialize(Effect effect, String path)
        {
            if (effect == null) throw new ArgumentNullException("effect");
            if (path == null) throw new ArgumentNullException("path");
            // A path of only spaces, such as "   ", trims to length 0 and is rejected here before
            // any file is created.
            if (path.Trim().Length == 0) throw new ArgumentException("File path cannot be an empty string", "path");

            // File.Create replaces an existing file, so an effect already saved at this path is
            // overwritten.
            using (Stream stream = File.Create(path))
            {
                Serialize(effect, stream);
                stream.Close();
            }
        }

        public static void Serialize(Effect effect, Stream stream)
        {
            if (effect == null) throw new ArgumentNullException("effect");
            if (stream == null) throw new ArgumentNullException("stream");

            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Serialize(stream, effect);
        }

        public static Effect Deserialize(byte[] effectData)
        {
            if (effectData.Length == 0) return null;

            Effect effect = null;

            using (MemoryStream stream = new MemoryStream(effectData))
            {
                effect = Deserialize(stream);
            }

            return effect;
        }

        public static Effect Deserialize(String path)
        {
            if (path == null) throw new ArgumentNullException("path");
            if (path.Trim().Length == 0) throw new ArgumentException("File path cannot be an empty string", "path");

            Effect effect = null;

            if (File.Exists(path))
            {
                using (Stream stream = File.Open(path, FileMode.Open, FileAccess.Read))
                {
                    effect = Deserialize(stream);
                    stream.Close();
                }
            }
            return effect;
        }

        public static Effect Deserialize(Stream stream)
        {
            if (stream == null) throw new ArgumentNullException("stream");

            Effect effect = null;

            if (stream != null)
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Binder = new DomainSerializationBinder();
                Object o = formatter.Deserialize(stream);
                // The as cast turns any other allowed stored type, such as a ComponentModel, into
                // null instead of an InvalidCastException.
                effect = o as Effect;
            }

            return effect;
        }

    }
}
