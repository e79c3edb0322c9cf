/*
 * Defines a general data-layer exception and a subclass for expired data; both only forward the
 * four standard Exception constructor shapes, including the serialization one, to their base.
 */
namespace Belnotro.AppCloud
{
	using System;
	using System.Runtime.Serialization;

	public class DataException : Exception
	{
		public DataException()
			: base()
		{
		}
		
		public DataException(String message)
			: base(message)
		{
		}
		
		public DataException(String message, Exception innerException)
			: base(message, innerException)
		{
		}
		
		public DataException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	/// <summary>
	/// Derives from DataException, so any handler that catches DataException also catches
	/// expired-data failures.
	/// </summary>
	public class DataExpiredException : DataException
	{
		public DataExpiredException()
			: base()
		{
		}

		public DataExpiredException(String message)
			: base(message)
		{
		}
		
		public DataExpiredException(String message, Exception innerException)
			: base(message, innerException)
		{
		}
		
		public DataExpiredException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
