// Part of the stand-ins for the media and Flash player hosts (AxWMPLib's Windows Media Player; the
// f_in_box__lib and AxShockwaveFlashObjects players link this file): finds the local file a URL
// names, and reads a media file's duration and picture size with ffprobe (Debian's ffmpeg package).
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;

namespace StandIns
{
	internal sealed class MediaProbe
	{
		public double Duration;
		public int Width;
		public int Height;

		/// <summary>Null when the file is missing or ffprobe cannot read it.</summary>
		public static MediaProbe Read(string file)
		{
			if (string.IsNullOrEmpty(file) || !File.Exists(file))
				return null;
			var info = new ProcessStartInfo("ffprobe",
				"-v error -select_streams v:0 -show_entries stream=width,height:format=duration -of default=noprint_wrappers=1 \"" + file + "\"")
			{
				UseShellExecute = false,
				RedirectStandardOutput = true,
				RedirectStandardError = true,
				CreateNoWindow = true
			};
			try
			{
				using (Process process = Process.Start(info))
				{
					process.ErrorDataReceived += delegate { };
					process.BeginErrorReadLine();
					string output = process.StandardOutput.ReadToEnd();
					process.WaitForExit();
					if (process.ExitCode != 0)
						return null;
					var probe = new MediaProbe();
					foreach (string line in output.Split('\n'))
					{
						string[] pair = line.Trim().Split(new[] { '=' }, 2);
						if (pair.Length < 2)
							continue;
						switch (pair[0])
						{
							case "duration":
								double.TryParse(pair[1], NumberStyles.Float, CultureInfo.InvariantCulture, out probe.Duration);
								break;
							case "width":
								int.TryParse(pair[1], out probe.Width);
								break;
							case "height":
								int.TryParse(pair[1], out probe.Height);
								break;
						}
					}
					return probe;
				}
			}
			catch (System.ComponentModel.Win32Exception)
			{
				// ffprobe is not installed.
				return null;
			}
		}

		/// <summary>
		/// The local file a URL or path names, without query or fragment; null for other schemes
		/// (nothing is fetched from a network).
		/// </summary>
		public static string LocalPath(string url)
		{
			if (string.IsNullOrEmpty(url))
				return null;
			Uri uri;
			if (Uri.TryCreate(url, UriKind.Absolute, out uri))
				return uri.IsFile ? uri.LocalPath : null;
			int end = url.IndexOfAny(new[] { '?', '#' });
			return end < 0 ? url : url.Substring(0, end);
		}
	}
}
