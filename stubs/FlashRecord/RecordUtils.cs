using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace Belnotro.FlashRecord
{
	/// <summary>
	/// The movie export's file work, done by ffmpeg (found on the PATH): joins the recorded page
	/// movies, renders page transitions, loops, quietens and mixes the audio tracks (16-bit PCM
	/// WAV files).
	/// </summary>
	public static class RecordUtils
	{
		/// <summary>The movie formats a story is recorded to; the name is the file extension.</summary>
		public enum Outputs
		{
			FLV,
			MP4,
			M2V
		}

		private const string FFMPEG = "ffmpeg";

		/// <summary>Joins the movies in order into output, re-encoded at fps frames a second.</summary>
		public static bool JoinMovies(string output, string[] movies, int fps, Outputs type)
		{
			string list = Path.GetTempFileName();
			try
			{
				var lines = new StringBuilder();
				foreach (string movie in movies)
					lines.Append("file '").Append(Path.GetFullPath(movie).Replace("'", @"'\''")).Append("'\n");
				File.WriteAllText(list, lines.ToString());
				return Run("-f concat -safe 0 -i " + Quote(list) + " -an -r " + fps + " " + VideoEncoding(type) + " " + Quote(output), output, null);
			}
			finally
			{
				File.Delete(list);
			}
		}

		/// <summary>Mixes the second track into the first at full volume, for the first's length.</summary>
		public static bool MixAudio(string audio, string otherAudio, string output)
		{
			return Run("-i " + Quote(audio) + " -i " + Quote(otherAudio) +
				" -filter_complex amix=inputs=2:duration=first:dropout_transition=0:normalize=0 -c:a pcm_s16le " + Quote(output), output, null);
		}

		/// <summary>Plays the track loop more times after the first, at volume (1 is unchanged).</summary>
		public static bool EditAudio(string input, string output, int loop, double volume)
		{
			return Run("-stream_loop " + loop + " -i " + Quote(input) +
				" -af volume=" + volume.ToString(CultureInfo.InvariantCulture) + " -c:a pcm_s16le " + Quote(output), output, null);
		}

		/// <summary>
		/// Renders duration seconds of the animation at fps frames a second into a movie of the
		/// animated picture's size (the frame less the animation's margins).
		/// </summary>
		public static bool CreateTransition(string output, Outputs type, int fps, double duration, Belnotro.FlashPreview.Animation.Animation animation)
		{
			int frames = Math.Max(1, (int)Math.Round(duration * fps));
			int length = (int)(duration * 1000);
			Bitmap first = animation.GetFrame(0, length);
			var area = new Rectangle(animation.XOffset, animation.YOffset, first.Width - 2 * animation.XOffset, first.Height - 2 * animation.YOffset);

			return Run("-f rawvideo -pix_fmt bgra -s " + area.Width + "x" + area.Height + " -r " + fps + " -i - " + VideoEncoding(type) + " " + Quote(output), output,
				delegate(Stream input)
				{
					var row = new byte[area.Width * 4];
					for (int i = 0; i < frames; i++)
					{
						// The last frame shows the animation's end.
						int time = frames == 1 ? length : (int)((long)length * i / (frames - 1));
						Bitmap frame = animation.GetFrame(time, length);
						BitmapData data = frame.LockBits(area, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
						try
						{
							for (int y = 0; y < area.Height; y++)
							{
								Marshal.Copy(new IntPtr(data.Scan0.ToInt64() + (long)y * data.Stride), row, 0, row.Length);
								input.Write(row, 0, row.Length);
							}
						}
						finally
						{
							frame.UnlockBits(data);
						}
					}
				});
		}

		/// <summary>The video codec and container of a recorded movie of the given type.</summary>
		internal static string VideoEncoding(Outputs type)
		{
			switch (type)
			{
				case Outputs.MP4:
					return "-c:v mpeg4 -q:v 3 -pix_fmt yuv420p -f mp4";
				case Outputs.M2V:
					return "-c:v mpeg2video -q:v 3 -pix_fmt yuv420p -f mpeg2video";
				default:
					return "-c:v flv -q:v 3 -pix_fmt yuv420p -f flv";
			}
		}

		internal static string Quote(string path)
		{
			return "\"" + path + "\"";
		}

		/// <summary>
		/// Runs ffmpeg with the arguments (output overwritten), feeding its standard input from
		/// writeInput when given. True when ffmpeg succeeded and output holds data.
		/// </summary>
		internal static bool Run(string arguments, string output, Action<Stream> writeInput, Action<Process> started = null)
		{
			var info = new ProcessStartInfo(FFMPEG, "-y -v error " + arguments)
			{
				UseShellExecute = false,
				RedirectStandardInput = true,
				RedirectStandardError = true,
				CreateNoWindow = true
			};
			using (Process process = Process.Start(info))
			{
				var errors = new StringBuilder();
				process.ErrorDataReceived += (sender, e) => { if (e.Data != null) lock (errors) errors.AppendLine(e.Data); };
				process.BeginErrorReadLine();
				if (started != null)
					started(process);
				try
				{
					if (writeInput != null)
						writeInput(process.StandardInput.BaseStream);
					process.StandardInput.Close();
				}
				catch (IOException)
				{
					// ffmpeg stopped reading; its exit code tells why.
				}
				process.WaitForExit();
				if (process.ExitCode != 0)
				{
					Console.WriteLine("ffmpeg " + arguments + ": " + errors);
					return false;
				}
			}
			return File.Exists(output) && new FileInfo(output).Length > 0;
		}
	}
}
