// Stand-in for the XDMessaging library (cross-process messages between instances of the program),
// which no registry serves: messages are files dropped into a folder per listener under %TEMP%.
using System;
using System.Diagnostics;
using System.IO;

namespace Belnotro.Utils.Messaging
{
	/// <summary>
	/// Sends a message to every listener, in this or another process of the same user, that has
	/// registered the channel. Each listener has its own folder under
	/// %TEMP%\XDMessaging\&lt;channel&gt;, named after its process; the message is dropped into each of
	/// them as a file.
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
				// A listener whose process has ended without releasing its folder gets nothing.
				if (!IsRunning(Path.GetFileName(listenerDirectory)))
				{
					Directory.Delete(listenerDirectory, true);
					continue;
				}

				// Written under a temporary name and then renamed, so a listener never reads a
				// half-written file.
				string name = Guid.NewGuid().ToString("N");
				string temporaryFile = Path.Combine(listenerDirectory, name + ".tmp");
				File.WriteAllText(temporaryFile, channel + "\n" + message);
				File.Move(temporaryFile, Path.Combine(listenerDirectory, name + MessageExtension));
			}
		}

		/// <summary>
		/// Whether the process named at the start of a listener folder's name (XDListener's id)
		/// still runs.
		/// </summary>
		private static bool IsRunning(string listenerId)
		{
			int processId;
			if (!int.TryParse(listenerId.Split('-')[0], out processId))
				return false;
			try
			{
				Process.GetProcessById(processId).Dispose();
				return true;
			}
			catch (ArgumentException)
			{
				return false;
			}
		}
	}
}
