/*
 * Classifies exceptions from WCF calls and can rebuild a typed exception from a fault carrying
 * ExceptionDetail.
 */
namespace Belnotro.ServiceModel
{
	using System;
	using System.ServiceModel;

	public static class FaultExceptionHelper
	{
		public static bool IsFault(Exception ex)
		{
			return (ex is FaultException);
		}

		public static bool IsSystemWrappedException<T>(Exception ex, out T unwrappedException) where T : Exception
		{
			FaultException<ExceptionDetail> fault = (ex as FaultException<ExceptionDetail>);
			unwrappedException = default(T);
			if (fault != null && fault.Detail.Type == typeof(T).FullName)
			{
				// If T has no (string, Exception) constructor, the exception is swallowed,
				// unwrappedException stays null, and the method still returns true.
				try
				{
					unwrappedException = (T)Activator.CreateInstance(typeof(T), fault.Detail.Message, ex);
				}
				catch { }
				return (true);
			}

			return (false);
		}
	}
}
