// Stand-in for AxWMPLib.AxWindowsMediaPlayer, the Windows Forms wrapper of the Windows Media Player
// ActiveX control. No media player exists on these machines: this control paints a black video
// area and keeps the player's state for the file it is given (a local path or file URL; nothing is
// fetched from a network). The file's duration and picture size come from ffprobe; the position
// runs on a clock while playing, up to the duration. A file that cannot be read raises MediaError
// when played.
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using StandIns;

namespace AxWMPLib
{
	public delegate void _WMPOCXEvents_BufferingEventHandler(object sender, _WMPOCXEvents_BufferingEvent e);

	public delegate void _WMPOCXEvents_MediaErrorEventHandler(object sender, _WMPOCXEvents_MediaErrorEvent e);

	public class _WMPOCXEvents_BufferingEvent
	{
		public bool start;

		public _WMPOCXEvents_BufferingEvent(bool start)
		{
			this.start = start;
		}
	}

	public class _WMPOCXEvents_MediaErrorEvent
	{
		public object pMediaObject;

		public _WMPOCXEvents_MediaErrorEvent(object pMediaObject)
		{
			this.pMediaObject = pMediaObject;
		}
	}

	public class AxWindowsMediaPlayer : Control, ISupportInitialize
	{
		private readonly Stopwatch _clock = new Stopwatch();
		private readonly WMPControls _controls;
		private readonly WMPSettings _settings = new WMPSettings();
		private WMPMedia _media = new WMPMedia(null);
		private string _url = string.Empty;
		private string _status = "Ready";

		/// <summary>Raised only for streamed media, which the stand-in does not open.</summary>
		public event _WMPOCXEvents_BufferingEventHandler Buffering;
		public event _WMPOCXEvents_MediaErrorEventHandler MediaError;

		public AxWindowsMediaPlayer()
		{
			_controls = new WMPControls(this);
			BackColor = Color.Black;
		}

		public AxHost.State OcxState { get; set; }

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		/// <summary>Opens the media at the URL, stopped at its start.</summary>
		public string URL
		{
			get { return _url; }
			set
			{
				_url = value ?? string.Empty;
				_clock.Reset();
				_status = "Ready";
				_media = new WMPMedia(MediaProbe.Read(MediaProbe.LocalPath(_url)));
			}
		}

		public WMPControls Ctlcontrols
		{
			get { return _controls; }
		}

		public WMPMedia currentMedia
		{
			get { return _media; }
		}

		public WMPSettings settings
		{
			get { return _settings; }
		}

		/// <summary>"Ready" once opened, then "Playing", "Paused" or "Stopped" (also at the end).</summary>
		public string status
		{
			get { return _status == "Playing" && Position >= _media.duration ? "Stopped" : _status; }
		}

		/// <summary>Seconds from the start, at most the duration.</summary>
		internal double Position
		{
			get { return Math.Min(_clock.Elapsed.TotalSeconds, _media.duration); }
		}

		internal void Play()
		{
			if (!_media.Opened)
			{
				_WMPOCXEvents_MediaErrorEventHandler handler = MediaError;
				if (handler != null)
					BeginInvokeOrRun(delegate { handler(this, new _WMPOCXEvents_MediaErrorEvent(_media)); });
				return;
			}
			_clock.Start();
			_status = "Playing";
		}

		internal void Pause()
		{
			_clock.Stop();
			if (_status == "Playing")
				_status = "Paused";
		}

		internal void Stop()
		{
			_clock.Reset();
			_status = "Stopped";
		}

		private void BeginInvokeOrRun(MethodInvoker action)
		{
			if (IsHandleCreated)
				BeginInvoke(action);
			else
				action();
		}
	}

	public class WMPControls
	{
		private readonly AxWindowsMediaPlayer _player;

		internal WMPControls(AxWindowsMediaPlayer player)
		{
			_player = player;
		}

		public double currentPosition
		{
			get { return _player.Position; }
		}

		public void play()
		{
			_player.Play();
		}

		public void pause()
		{
			_player.Pause();
		}

		public void stop()
		{
			_player.Stop();
		}
	}

	public class WMPMedia
	{
		private readonly MediaProbe _probe;

		internal WMPMedia(MediaProbe probe)
		{
			_probe = probe;
		}

		internal bool Opened
		{
			get { return _probe != null; }
		}

		/// <summary>Seconds; 0 when the media could not be read.</summary>
		public double duration
		{
			get { return _probe != null ? _probe.Duration : 0; }
		}

		public int imageSourceWidth
		{
			get { return _probe != null ? _probe.Width : 0; }
		}

		public int imageSourceHeight
		{
			get { return _probe != null ? _probe.Height : 0; }
		}
	}

	public class WMPSettings
	{
		private int _volume = 50;

		/// <summary>0 to 100; kept for the media, the stand-in plays no sound.</summary>
		public int volume
		{
			get { return _volume; }
			set { _volume = Math.Max(0, Math.Min(100, value)); }
		}
	}
}
