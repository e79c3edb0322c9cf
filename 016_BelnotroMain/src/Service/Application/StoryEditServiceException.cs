/*
 * Defines a serializable exception for failures while saving a story, offering the usual
 * constructor set plus one that wraps another exception.
 */
using System;

namespace Belnotro.Main.Service.Application {

    /// <summary>
    /// Exception thrown when there are problems saving a story.
    /// </summary>
    [System.Serializable]
    public class StoryEditServiceException : Exception{
        public StoryEditServiceException(){}
        public StoryEditServiceException(string message) : base(message){}
        /// <summary>
        /// Copies the wrapped exception's message as its own, so callers can wrap without writing
        /// text; a null argument throws when reading Message.
        /// </summary>
        public StoryEditServiceException(Exception innerException) : base(innerException.Message, innerException){}
        public StoryEditServiceException(string message, Exception innerException) : base(message, innerException){}
        /// <summary>
        /// Runs during deserialization and restores the message and inner exception through the
        /// base constructor.
        /// </summary>
        protected StoryEditServiceException (System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context) : base (info, context){}
    }
}
