// Stand-in for the XDMessaging library (cross-process messages between instances of the program),
// which no registry serves: messages are files dropped into a folder per listener under %TEMP%.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace Belnotro.Utils.Messaging
{
	/// <summary>
	/// Receives what XDBroadcast sends on the registered channels. MessageReceived is raised on the
	/// thread that created the listener when it has a synchronization context (the UI thread),
	/// otherwise on a worker thread.
	/// </summary>
	public class XDListener
	{
		private readonly SynchronizationContext m_context = SynchronizationContext.Current;
		private readonly string m_id = Process.GetCurrentProcess().Id + "-" + Guid.NewGuid().ToString("N");
		private readonly List<FileSystemWatcher> m_watchers = new List<FileSystemWatcher>();

		public event EventHandler<XDMessageEventArgs> MessageReceived;

		public void RegisterChannel(string channel)
		{
			string directory = Path.Combine(XDBroadcast.GetChannelDirectory(channel), m_id);
			Directory.CreateDirectory(directory);

			FileSystemWatcher watcher = new FileSystemWatcher(directory, "*" + XDBroadcast.MessageExtension);
			watcher.Renamed += (sender, e) => Receive(e.FullPath);
			watcher.Created += (sender, e) => Receive(e.FullPath);
			watcher.EnableRaisingEvents = true;
			lock (m_watchers)
			{
				m_watchers.Add(watcher);
			}
		}

		/// <summary>
		/// Stops listening on every channel and removes this listener's folders.
		/// </summary>
		public void ReleaseHandle()
		{
			lock (m_watchers)
			{
				foreach (FileSystemWatcher watcher in m_watchers)
				{
					watcher.EnableRaisingEvents = false;
					watcher.Dispose();
					Directory.Delete(watcher.Path, true);
				}
				m_watchers.Clear();
			}
		}

		private void Receive(string file)
		{
			// One file may raise both events; only the handler whose move succeeds takes it.
			string taken = file + ".taken";
			try
			{
				File.Move(file, taken);
			}
			catch (IOException)
			{
				return;
			}
			string content = File.ReadAllText(taken);
			File.Delete(taken);

			int split = content.IndexOf('\n');
			XDMessageEventArgs args = new XDMessageEventArgs(new DataGram(content.Substring(0, split), content.Substring(split + 1)));
			if (m_context != null)
				m_context.Post(state => OnMessageReceived(args), null);
			else
				OnMessageReceived(args);
		}

		private void OnMessageReceived(XDMessageEventArgs args)
		{
			EventHandler<XDMessageEventArgs> handler = MessageReceived;
			if (handler != null)
				handler(this, args);
		}
	}
}
