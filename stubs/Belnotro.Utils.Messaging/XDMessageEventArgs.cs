// Stand-in for the XDMessaging library (cross-process messages between instances of the program),
// which no registry serves: messages are files dropped into a folder per listener under %TEMP%.
using System;

namespace Belnotro.Utils.Messaging
{
	public class XDMessageEventArgs : EventArgs
	{
		public XDMessageEventArgs(DataGram dataGram)
		{
			DataGram = dataGram;
		}

		public DataGram DataGram { get; private set; }
	}
}
