/*
 * Signals failures in the story data service layer. It offers the standard constructors plus the
 * serialization constructor; the inner-exception-only constructor copies the inner exception's
 * message, so it needs a non-null argument.
 */
using System;
using System.Runtime.Serialization;

using Belnotro.Utils;

namespace Belnotro.Main.Service.Domain {
	[Serializable]
	public class StoryDataServiceException : Exception
	{
		public StoryDataServiceException()
			: base()
		{
		}

		public StoryDataServiceException(string message)
			: base(message)
		{
		}

		public StoryDataServiceException(Exception innerException)
			: base(innerException.Message, innerException)
		{
		}

		public StoryDataServiceException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		protected StoryDataServiceException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
