/*
 * Defines the exception raised when a service cannot be found, with the usual constructors and a
 * protected one for serialization.
 */
using System;
using System.Runtime.Serialization;

namespace Belnotro.AppCloud
{
    [Serializable()]
    public class ServiceNotFoundException : Exception, ISerializable
    {
        public ServiceNotFoundException()
            : base()
        {
        }

        public ServiceNotFoundException(String message)
            : base(message)
        {
        }

        /// <summary>
        /// Takes the inner exception's message as its own, so innerException must not be null; its
        /// Message is read before the base constructor runs.
        /// </summary>
        public ServiceNotFoundException(Exception innerException)
            : base(innerException.Message, innerException)
        {
        }
		
		public ServiceNotFoundException(String message, Exception innerException)
			: base(message, innerException)
		{
		}

        protected ServiceNotFoundException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
