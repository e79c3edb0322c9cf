using System;
using System.Runtime.Serialization;

namespace Belnotro.ModelComponentDB
{
    /// <summary>
    /// Represents an error the database component of the Model Component
    /// </summary>
    [Serializable]
    public class ModelDatabaseException : Exception
    {
        /// <summary> 
        /// Initializes a new instance of the System.Exception class. 
        /// </summary> 
        public ModelDatabaseException()
            : base()
        {
        }

        /// <summary> 
        /// Initializes a new instance of the System.Exception class with a specified  
        /// error message.  
        /// </summary> 
        /// <param name="message">The message that describes the error.</param> 
        public ModelDatabaseException(string message)
            : base(message)
        {
        }

        /// <summary> 
        /// Initializes a new instance of the System.Exception class  
        /// with a specified error message and a reference to the inner exception 
        /// that is the cause of this exception. 
        /// </summary> 
        /// <param name="innerException">The exception that is the cause of the current exception.</param> 
        public ModelDatabaseException(Exception innerException)
            : base(innerException.Message, innerException)
        {
        }

        /// <summary> 
        /// Initializes a new instance of the System.Exception class  
        /// with a specified error message and a reference to the inner exception 
        /// that is the cause of this exception. 
        /// </summary> 
        /// <param name="message">The error message that explains the reason for the exception.</param> 
        /// <param name="innerException">The exception that is the cause of the current exception.</param> 
        public ModelDatabaseException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary> 
        /// Initializes a new instance of the System.Exception class with serialized data. 
        /// </summary> 
        /// <param name="info">Contains information about the exception.</param> 
        /// <param name="context">Provides context for exception.</param> 
        protected ModelDatabaseException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

    }
}
