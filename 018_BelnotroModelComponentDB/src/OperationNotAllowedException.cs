/*
 * Signals that a model-database operation is refused, as a serializable subtype of
 * ModelDatabaseException. Each constructor passes straight to the base; the one that takes only an
 * inner exception reuses that exception's message.
 */
using System;
using System.Runtime.Serialization;

namespace Belnotro.ModelComponentDB
{
    [Serializable]
    public class OperationNotAllowedException : ModelDatabaseException
    {
        public OperationNotAllowedException()
        {
            // NOOP
        }

        public OperationNotAllowedException(String message)
            : base(message)
        {
            // NOOP
        }

        /// <summary>
        /// innerException must not be null, since its Message is read before the base constructor
        /// runs.
        /// </summary>
        public OperationNotAllowedException(Exception innerException)
            : base(innerException.Message, innerException)
        {
            // NOOP
        }

        public OperationNotAllowedException(String message, Exception innerException)
            : base(message, innerException)
        {
            // NOOP
        }

        protected OperationNotAllowedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // NOOP
        }
    }
}
