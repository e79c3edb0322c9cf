/*
 * Declares a serializable exception type that adds no members beyond the standard Exception
 * constructors.
 */
using System;
using System.Runtime.Serialization;

namespace Belnotro.Main.Model.Domain
{
    [Serializable]
    public class NotValidParentException : Exception
    {
        public NotValidParentException() : base() {}
        public NotValidParentException(string message): base(message) {}
        /// <summary>
        /// The inner exception's message becomes this exception's message, so innerException must
        /// not be null.
        /// </summary>
        public NotValidParentException(Exception innerException): base(innerException.Message, innerException) {}
        public NotValidParentException(string message, Exception innerException) : base(message, innerException) {}
        
        /// <summary>
        /// Lets the runtime rebuild the exception during deserialization.
        /// </summary>
        protected NotValidParentException(SerializationInfo info, StreamingContext context): base(info, context) {}

    }
}
