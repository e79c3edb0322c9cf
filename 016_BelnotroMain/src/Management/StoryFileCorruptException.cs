using System;

namespace Belnotro.Main.Management
{
    /// <summary>
    /// Raised when a story file cannot be read or written as a story package.
    /// </summary>
    [Serializable()]
    public class StoryFileCorruptException : Exception
    {
        public StoryFileCorruptException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// The story file named could not be read; innerException tells why.
        /// </summary>
        public StoryFileCorruptException(string fileName, Exception innerException)
            : base(String.Format("The story file '{0}' is corrupt.", fileName), innerException)
        {
        }

        protected StoryFileCorruptException(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }
}
