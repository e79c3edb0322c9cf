// Stand-in for the XDMessaging library (cross-process messages between instances of the program),
// which no registry serves: messages are files dropped into a folder per listener under %TEMP%.
using System;
using System.IO;

namespace Belnotro.Utils.Messaging
{
	/// <summary>
	/// Sends a message to every listener, in this or another process of the same user, that has
	/// registered the channel. Each listener has its own folder under
	/// %TEMP%\XDMessaging\&lt;channel&gt;; the message is dropped into each of them as a file.
	/// </summary>
	public static class XDBroadcast
	{
		internal const string MessageExtension = ".xdmsg";

		internal static string GetChannelDirectory(string channel)
		{
			return Path.Combine(Path.Combine(Path.GetTempPath(), "XDMessaging"), channel.ToLowerInvariant());
		}

		public static void SendToChannel(string channel, string message)
		{
			string channelDirectory = GetChannelDirectory(channel);
			if (!Directory.Exists(channelDirectory))
				return;

			foreach (string listenerDirectory in Directory.GetDirectories(channelDirectory))
			{
				// Written under a temporary name and then renamed, so a listener never reads a
				// half-written file.
				string name = Guid.NewGuid().ToString("N");
				string temporaryFile = Path.Combine(listenerDirectory, name + ".tmp");
				File.WriteAllText(temporaryFile, channel + "\n" + message);
				File.Move(temporaryFile, Path.Combine(listenerDirectory, name + MessageExtension));
			}
		}
	}
}
