/*
 * Exception for failed model validation, with the usual constructor set, including a serialization
 * constructor so instances can cross serialization boundaries.
 */
using System.Runtime.Serialization;
using System;

namespace Belnotro.Domain.Validation
{
  [Serializable]
  public class ModelValidationException : Exception
  {
    public ModelValidationException()
    { }

    public ModelValidationException(string message)
      : base(message)
    { }

    /// <summary>
    /// Copies the inner exception's message; a null argument throws NullReferenceException here.
    /// </summary>
    public ModelValidationException(Exception innerException) : base(innerException.Message, innerException) { }
    public ModelValidationException(string message, Exception innerException) : base(message, innerException) { }
    protected ModelValidationException(SerializationInfo info, StreamingContext context) : base(info, context) { }
  }

}
