/*
 * Defines a serializable exception that carries an optional message and inner exception, with the
 * usual constructor set plus a protected constructor for rebuilding an instance from serialized
 * data.
 */
using System;

namespace Belnotro.Main.Model.Domain
{
    [Serializable()]
    public class EdgeContraintException : Exception
    {
        public EdgeContraintException()
        {

        }

        public EdgeContraintException(string message) : base(message)
        {

        }

        /// <summary>
        /// Reuses the wrapped exception's message as this one's; innerException must not be null,
        /// because its Message is read before the base constructor runs.
        /// </summary>
        public EdgeContraintException(Exception innerException)
            : base(innerException.Message, innerException)
        {

        }

        public EdgeContraintException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Used by runtime serialization to restore an instance; the base constructor reads the
        /// stored message and inner exception back from info.
        /// </summary>
        protected EdgeContraintException(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {

        }
    }
}
