// Stand-in for FlashRecord.RecordControl, a control that plays a Flash movie and records its
// frames and sound to a movie file. No Flash player exists on these machines: the stand-in's movie
// is the blank stage of the SWF file it is given (in the movie's background colour). Play records
// MinimumTime of it at the control's size and FramesPerSecond into OutputFile through ffmpeg, as a
// movie of the given Type, writes the same length of silence to AudioWriter, then raises
// WriteComplete. A file that is no movie records nothing.
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Belnotro.FlashRecord;
using Belnotro.Utils.Audio;
using StandIns;

namespace FlashRecord
{
	public class RecordControl : Control
	{
		// The recorder's sound capture format: 44.1 kHz, 16-bit, stereo.
		private const int SampleRate = 44100;
		private const int BytesPerSample = 4;

		private readonly object _sync = new object();
		private int _recording;
		private Process _encoder;

		public event EventHandler Converting;
		public event EventHandler WriteComplete;
		public event EventHandler Canceled;

		public int FramesPerSecond { get; set; } = 12;
		public RecordUtils.Outputs Type { get; set; }
		public string OutputFile { get; set; }
		/// <summary>Milliseconds the movie is recorded for.</summary>
		public int MinimumTime { get; set; }
		public WaveWriter AudioWriter { get; set; }
		public Bitmap FirstFrame { get; private set; }
		public Bitmap LastFrame { get; private set; }
		/// <summary>The page the movie asked to go to next; -1 for none (the blank movie asks for none).</summary>
		public int NextPageId { get; private set; } = -1;

		public void Play(string movieFile)
		{
			Stop();
			int recording = ++_recording;
			SwfMovie movie = File.Exists(movieFile) ? SwfMovie.Read(File.ReadAllBytes(movieFile)) : null;
			if (movie == null)
			{
				BeginInvoke(new MethodInvoker(delegate { Raise(WriteComplete, recording); }));
				return;
			}

			Color stage = movie.Background ?? Color.White;
			Size size = Size;
			int fps = Math.Max(1, FramesPerSecond);
			int frames = Math.Max(1, (int)Math.Ceiling(MinimumTime * fps / 1000.0));
			string output = OutputFile;
			string arguments = "-f lavfi -i color=c=0x" + (stage.ToArgb() & 0xFFFFFF).ToString("X6") + ":s=" + size.Width + "x" + size.Height + ":r=" + fps +
				" -frames:v " + frames + " " + RecordUtils.VideoEncoding(Type) + " " + RecordUtils.Quote(output);
			FirstFrame = Blank(size, stage);
			LastFrame = Blank(size, stage);
			BackColor = stage;

			Raise(Converting, recording);
			ThreadPool.QueueUserWorkItem(delegate
			{
				RecordUtils.Run(arguments, output, null, delegate(Process process) { lock (_sync) _encoder = process; });
				lock (_sync)
					_encoder = null;
				BeginInvoke(new MethodInvoker(delegate
				{
					if (recording != _recording)
						return;
					if (AudioWriter != null)
						AudioWriter.Write(new byte[(long)frames * SampleRate / fps * BytesPerSample]);
					Raise(WriteComplete, recording);
				}));
			});
		}

		/// <summary>Ends a recording under way; it then completes no more.</summary>
		public void Stop()
		{
			_recording++;
			lock (_sync)
			{
				if (_encoder != null && !_encoder.HasExited)
					_encoder.Kill();
			}
		}

		private void Raise(EventHandler handler, int recording)
		{
			if (handler != null && recording == _recording)
				handler(this, EventArgs.Empty);
		}

		private static Bitmap Blank(Size size, Color color)
		{
			var bitmap = new Bitmap(Math.Max(1, size.Width), Math.Max(1, size.Height));
			using (Graphics graphics = Graphics.FromImage(bitmap))
				graphics.Clear(color);
			return bitmap;
		}
	}
}
