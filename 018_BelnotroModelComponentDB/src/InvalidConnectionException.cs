using System;
using System.Runtime.Serialization;

namespace Belnotro.ModelComponentDB
{
    /// <summary>
    /// Represents an Exception that occurs when the connection to the database is in an invalid state.
    /// </summary>
    [Serializable]
    public class InvalidConnectionException : ModelDatabaseException
    {
        /// <summary>
        /// The parameterless constructor uses this text, so an instance thrown without arguments
        /// still carries a readable message. The constructor taking only an inner exception copies
        /// that exception's Message, so it needs a non-null argument. Otherwise it throws
        /// NullReferenceException while building the exception.
        /// </summary>
        private const string DefaultMessage = "Unable to get valid database connection.";

        /// <summary> 
        /// Initializes a new instance of the <see cref="InvalidConnectionException"/> class. 
        /// </summary> 
        public InvalidConnectionException()
            : base(DefaultMessage)
        {
        }

        /// <summary> 
        /// Initializes a new instance of the <see cref="InvalidConnectionException"/> class with a specified  
        /// error message.
        /// </summary> 
        /// <param name="message">The message that describes the error.</param> 
        public InvalidConnectionException(string message)
            : base(message)
        {
        }

        /// <summary> 
        /// Initializes a new instance of the <see cref="InvalidConnectionException"/> class  
        /// with a specified error message and a  
        /// that is the cause of this exception. 
        /// </summary> 
        /// <param name="innerException">The exception that is the cause of the current exception.</param> 
        public InvalidConnectionException(Exception innerException)
            : base(innerException.Message, innerException)
        {
        }

        /// <summary> 
        /// Initializes a new instance of the <see cref="InvalidConnectionException"/> class  
        /// with a specified error message and a  
        /// that is the cause of this exception. 
        /// </summary> 
        /// <param name="message">The error message that explains the reason for the exception.</param> 
        /// <param name="innerException">The exception that is the cause of the current exception.</param> 
        public InvalidConnectionException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary> 
        /// Initializes a new instance of the <see cref="InvalidConnectionException"/> class  with serialized data. 
        /// </summary> 
        /// <param name="info">Contains information about the exception.</param> 
        /// <param name="context">Provides context for exception.</param>  
        protected InvalidConnectionException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
