// Stand-in for MapiMailMessage, which hands a mail (subject, body, attached files) to the user's
// mail program through Simple MAPI on Windows. There is no MAPI here: ShowDialog passes the mail
// to the desktop's mail program with xdg-email, and does nothing when that is not installed.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

namespace Belnotro.Utils
{
	public class MapiMailMessage
	{
		private readonly string m_subject;
		private readonly string m_body;
		private readonly List<string> m_files = new List<string>();

		public MapiMailMessage(string subject, string body)
		{
			m_subject = subject;
			m_body = body;
		}

		/// <summary>The paths of the files to attach.</summary>
		public List<string> Files
		{
			get { return m_files; }
		}

		/// <summary>Opens the mail program's compose window with this mail.</summary>
		public void ShowDialog()
		{
			StringBuilder arguments = new StringBuilder();
			arguments.Append("--utf8 --subject ").Append(Quote(m_subject));
			arguments.Append(" --body ").Append(Quote(m_body));
			foreach (string file in m_files)
			{
				arguments.Append(" --attach ").Append(Quote(file));
			}

			try
			{
				using (Process.Start(new ProcessStartInfo("xdg-email", arguments.ToString()) { UseShellExecute = false }))
				{
				}
			}
			catch (Exception)
			{
				// No mail program to hand the mail to.
			}
		}

		private static string Quote(string value)
		{
			return "\"" + (value ?? string.Empty).Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
		}
	}
}
