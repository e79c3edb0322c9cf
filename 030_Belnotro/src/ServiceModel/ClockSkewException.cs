namespace Belnotro.ServiceModel
{
	using System;

	/// <summary>
	/// Thrown when the service rejects a message's security header because this computer's clock
	/// differs too much from the service's.
	/// </summary>
	[Serializable]
	public class ClockSkewException : Exception
	{
		public ClockSkewException(string message)
			: base(message)
		{
		}
	}
}
