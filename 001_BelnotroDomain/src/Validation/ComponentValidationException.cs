using System;

namespace Belnotro.Domain.Validation
{
	/// <summary>
	/// Exception that is thrown when component validation fails.
	/// </summary>
	[Serializable()]
	public class ComponentValidationException : Exception
	{
		/// <summary>
		/// Initializes a new instance of the ComponentValidationException class.
		/// </summary>
		public ComponentValidationException()
		{
		}

		/// <summary>
		/// Initializes a new instance of the ComponentValidationException class.
		/// </summary>
		/// <param name="message">The message that describes the error.</param>
		public ComponentValidationException(string message) : base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance of the ComponentValidationException class.
		/// </summary>
		/// <param name="innerException">The exception that is the cause of the current exception. </param>
		public ComponentValidationException(Exception innerException) : base(innerException.Message, innerException)
		{
		}

		/// <summary>
		/// Initializes a new instance of the ComponentValidationException class.
		/// </summary>
		/// <param name="message">The message that describes the error.</param>
		/// <param name="innerException">The exception that is the cause of the current exception. </param>
		public ComponentValidationException(string message, Exception innerException) : base(message, innerException)
		{
		}
		/// <summary>
		/// Initializes a new instance of the ComponentValidationException class with serialized data.
		/// </summary>
		/// <param name="info">The object that holds the serialized object data.</param>
		/// <param name="context">The contextual information about the source or destination.</param>
		protected ComponentValidationException(
			System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context) :
			base(info, context)
		{
		}
	}
}
