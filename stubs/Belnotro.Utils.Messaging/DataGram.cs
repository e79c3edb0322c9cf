// Stand-in for the XDMessaging library (cross-process messages between instances of the program),
// which no registry serves: messages are files dropped into a folder per listener under %TEMP%.
namespace Belnotro.Utils.Messaging
{
	/// <summary>
	/// One message as it arrives: the channel it was sent on and its text.
	/// </summary>
	public class DataGram
	{
		public DataGram(string channel, string message)
		{
			Channel = channel;
			Message = message;
		}

		public string Channel { get; private set; }

		public string Message { get; private set; }
	}
}
