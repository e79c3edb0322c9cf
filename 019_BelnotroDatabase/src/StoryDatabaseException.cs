using System;
using System.Runtime.Serialization;

namespace Belnotro.Database
{
    /// <summary>
    /// Raised when a story database cannot be found, created, read, written or upgraded.
    /// </summary>
    [Serializable]
    public class StoryDatabaseException : Exception
    {
        public StoryDatabaseException()
        {
        }

        public StoryDatabaseException(string message)
            : base(message)
        {
        }

        public StoryDatabaseException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected StoryDatabaseException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
