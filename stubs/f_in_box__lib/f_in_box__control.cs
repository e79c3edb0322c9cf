// Stand-in for F-IN-BOX's f_in_box__lib.f_in_box__control, the Flash player embedded in a
// WinForms control. No Flash player exists on these machines; this control paints a blank stage
// and plays the script side of the project's movies, so the project's own protocol with them
// runs to its end:
// - A movie is read at once (first offered to AxCode.OnLoadExternalResourceByFullPath, then read
//   from the local file its URL names; nothing is fetched from a network). Its stage size, frame
//   rate, background colour and main-timeline frame scripts come from the SWF file.
// - Loading a movie gives the control its window, shown or hidden; the movie's first frame then
//   makes the movie's load-complete call (CS_loadComplete) through OnFlashCall, and the frames'
//   fscommand calls are raised through OnFSCommand as the timeline plays at the movie's frame rate.
// - FlashMethod_CallFunction answers the calls of the project's movies with values computed from
//   their arguments (see CallFunction below); calls that start work in a movie are followed by the
//   movie's callback, raised through OnFlashCall after the call returns.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using StandIns;

namespace f_in_box__lib
{
	public class f_in_box__control : Control
	{
		public delegate void OnFlashCallEventHandler(object sender, string request);
		public delegate void OnFSCommandEventHandler(object sender, string command, string args);
		public delegate void OnIsInputKeyHandler(object sender, Keys keyData, ref bool InputKey);

		public event OnFlashCallEventHandler OnFlashCall;
		public event OnFSCommandEventHandler OnFSCommand;
		public event OnIsInputKeyHandler OnIsInputKey;

		private const string Undefined = "<undefined/>";
		private const string True = "<true/>";
		private const string False = "<false/>";

		private readonly AxCode _axCode = new AxCode();
		private readonly object _sync = new object();
		private readonly List<Action> _pending = new List<Action>();
		private readonly Stopwatch _clock = new Stopwatch();
		private readonly Dictionary<string, SizeF> _componentSizes = new Dictionary<string, SizeF>();
		// The page editor movie's page: each component's depth and group, and the selection.
		private readonly Dictionary<string, int> _depths = new Dictionary<string, int>();
		private readonly Dictionary<string, string> _groups = new Dictionary<string, string>();
		private readonly List<string> _selection = new List<string>();
		private string _movieUrl = string.Empty;
		private SwfMovie _movie;
		private int _generation;
		private int _frame;
		private bool _started;
		private bool _playing;
		private System.Threading.Timer _frameTimer;
		private int _stepQueued;
		private MediaProbe _video;
		private int _videoRequest;

		public f_in_box__control()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer, true);
		}

		#region Properties

		public AxCode AxCode
		{
			get { return _axCode; }
		}

		public string Context { get; set; }
		public bool HandleKeys { get; set; }
		public bool StandardMenu { get; set; }
		public bool TransparentMode { get; set; }

		public FlashProperty_AlignMode FlashProperty_AlignMode { get; set; }
		public string FlashProperty_AllowScriptAccess { get; set; }
		public int FlashProperty_BackgroundColor { get; set; } = -1;
		public string FlashProperty_Base { get; set; } = string.Empty;
		/// <summary>The stage colour as hex digits (RRGGBB); empty for the movie's own colour.</summary>
		public string FlashProperty_BGColor { get; set; }
		public bool FlashProperty_DeviceFont { get; set; }
		public bool FlashProperty_EmbedMovie { get; set; }
		public string FlashProperty_FlashVars { get; set; }
		public int FlashProperty_FrameNum { get; set; } = -1;
		public bool FlashProperty_Loop { get; set; } = true;
		public bool FlashProperty_Menu { get; set; } = true;
		public string FlashProperty_MovieData { get; set; }
		/// <summary>Whether a newly loaded movie plays on from its first frame.</summary>
		public bool FlashProperty_Playing { get; set; } = true;
		public FlashProperty_Quality FlashProperty_Quality { get; set; } = FlashProperty_Quality.fipqHigh;
		public string FlashProperty_Quality2 { get; set; }
		public string FlashProperty_SAlign { get; set; }
		public string FlashProperty_Scale { get; set; }
		public FlashProperty_ScaleMode FlashProperty_ScaleMode { get; set; }
		public string FlashProperty_Stacking { get; set; }
		public string FlashProperty_SWRemote { get; set; }
		public string FlashProperty_WMode { get; set; }

		/// <summary>The URL of the movie last loaded; setting a URL loads it.</summary>
		public string FlashProperty_Movie
		{
			get { return _movieUrl; }
			set
			{
				if (string.IsNullOrEmpty(value))
					_movieUrl = value;
				else
					FlashMethod_LoadMovie(0, value);
			}
		}

		#endregion

		#region Loading

		/// <summary>Loads the movie at url (relative URLs are taken from FlashProperty_Base).</summary>
		public void FlashMethod_LoadMovie(int layer, string url)
		{
			_movieUrl = url;
			string fullUrl = ResolveUrl(url);
			byte[] data;
			using (var stream = new MemoryStream())
			{
				if (_axCode.LoadExternalResource(this, fullUrl, stream))
				{
					data = stream.ToArray();
				}
				else
				{
					string file = MediaProbe.LocalPath(fullUrl);
					data = file != null && File.Exists(file) ? File.ReadAllBytes(file) : null;
				}
			}
			Load(data);
		}

		public void LoadMovieFromStream(int layer, Stream stream)
		{
			Load(ReadAll(stream));
		}

		public void PutMovieFromStream(Stream stream)
		{
			Load(ReadAll(stream));
		}

		private static byte[] ReadAll(Stream stream)
		{
			if (stream == null)
				return null;
			using (var copy = new MemoryStream())
			{
				stream.CopyTo(copy);
				return copy.ToArray();
			}
		}

		private string ResolveUrl(string url)
		{
			Uri absolute;
			if (string.IsNullOrEmpty(FlashProperty_Base) || Uri.TryCreate(url, UriKind.Absolute, out absolute))
				return url;
			return FlashProperty_Base.TrimEnd('/') + "/" + url;
		}

		/// <summary>
		/// Replaces the current movie; data that is no SWF file leaves the player empty, with no
		/// load-complete call.
		/// </summary>
		private void Load(byte[] data)
		{
			// The player makes its window when a movie is loaded, whether the control is shown
			// or not, so a hidden player's movie runs too.
			if (!IsHandleCreated && !IsDisposed)
				CreateHandle();
			SwfMovie movie = SwfMovie.Read(data);
			lock (_sync)
			{
				int generation = ++_generation;
				_movie = movie;
				_frame = 0;
				_started = false;
				_playing = FlashProperty_Playing;
				_clock.Reset();
				_video = null;
				_componentSizes.Clear();
				_depths.Clear();
				_groups.Clear();
				_selection.Clear();
				_stepQueued = 0;
				if (_frameTimer != null)
				{
					_frameTimer.Dispose();
					_frameTimer = null;
				}
				if (movie != null)
				{
					// The first frame runs one frame interval after loading; later frames only
					// matter when they hold scripts.
					int interval = (int)Math.Max(10, 1000 / Math.Max(1, movie.FrameRate));
					int period = movie.HasActions && movie.Frames.Count > 1 ? interval : Timeout.Infinite;
					_frameTimer = new System.Threading.Timer(delegate { QueueStep(generation); }, null, interval, period);
				}
			}
			Post(delegate { Invalidate(); });
		}

		private void QueueStep(int generation)
		{
			// At most one frame waits for the window's thread at a time.
			if (Interlocked.Exchange(ref _stepQueued, 1) == 0)
				Post(delegate { Step(generation); });
		}

		/// <summary>Runs the current frame on the window's thread and moves to the next.</summary>
		private void Step(int generation)
		{
			Interlocked.Exchange(ref _stepQueued, 0);
			List<FrameAction> actions;
			bool first;
			lock (_sync)
			{
				if (generation != _generation || _movie == null || IsDisposed)
					return;
				first = !_started;
				_started = true;
				actions = _movie.Frames[_frame];
			}
			if (first)
				RaiseFlashCall(InvokeXml("CS_loadComplete"));
			foreach (FrameAction action in actions)
			{
				if (generation != _generation)
					return;
				switch (action.Kind)
				{
					case FrameActionKind.FSCommand:
						OnFSCommandEventHandler handler = OnFSCommand;
						if (handler != null)
							handler(this, action.Command, action.Args);
						break;
					case FrameActionKind.Stop:
						_playing = false;
						break;
					case FrameActionKind.Play:
						_playing = true;
						break;
				}
			}
			lock (_sync)
			{
				if (generation != _generation || _frameTimer == null)
					return;
				_frame++;
				bool atEnd = _frame >= _movie.Frames.Count;
				if (atEnd)
					_frame = 0;
				if (!_playing || (atEnd && !FlashProperty_Loop))
					_frameTimer.Change(Timeout.Infinite, Timeout.Infinite);
			}
		}

		#endregion

		#region Script calls

		/// <summary>
		/// Answers an ExternalInterface call (invoke XML) as the project's movies do:
		/// the page editor (AS_*; it keeps the page's depths and selection for the depth calls),
		/// the text measuring movie (getTextMetrics) and the FLV player
		/// (LoadMovie, Play, Pause, Rewind, GetCurrentTime, Length, VideoWidth, VideoHeight).
		/// Other calls return nothing. With no movie loaded the call fails, as in the player.
		/// </summary>
		public string FlashMethod_CallFunction(string request)
		{
			if (_movie == null)
				throw new COMException("No movie is loaded.", unchecked((int)0x80004005));

			var document = new XmlDocument();
			document.XmlResolver = null;
			document.LoadXml(request);
			string name = document.DocumentElement.GetAttribute("name");
			var args = new List<string>();
			XmlElement arguments = document.DocumentElement["arguments"];
			if (arguments != null)
			{
				foreach (XmlNode node in arguments.ChildNodes)
				{
					switch (node.Name)
					{
						case "true":
						case "false":
							args.Add(node.Name);
							break;
						case "null":
						case "undefined":
							args.Add(null);
							break;
						default:
							args.Add(node.InnerText);
							break;
					}
				}
			}

			switch (name)
			{
				case "AS_reconnect":
					// The movie keeps no socket to the host, so the host makes its calls here.
					return False;
				case "AS_createComponent":
					PostFlashCall("CS_createComponentComplete", Str(args[0]), True);
					return Undefined;
				case "AS_loadFont":
					PostFlashCall("CS_fontLoadComplete", True, Str(args[0]));
					return Undefined;
				case "AS_updateAppearance":
					SetComponentSize(args[0], args[3], args[4]);
					return Undefined;
				case "AS_updateKnownComponentProperty":
					if (args[1] == "width")
						SetComponentSize(args[0], args[2], null);
					else if (args[1] == "height")
						SetComponentSize(args[0], null, args[2]);
					else if (args[1] == "z")
						SetDepths(new[] { args[0] }, new[] { args[2] });
					else if (args[1] == "groupID")
					{
						lock (_sync)
							_groups[args[0]] = args[2] ?? string.Empty;
					}
					return Undefined;
				case "AS_updateComponentDepth":
					SetDepths(ArrayArgument(arguments, 0), ArrayArgument(arguments, 1));
					return Undefined;
				case "AS_destroyComponent":
					lock (_sync)
					{
						_depths.Remove(args[0]);
						_groups.Remove(args[0]);
						_selection.Remove(args[0]);
					}
					return Undefined;
				case "AS_replaceSelection":
				case "AS_deselectAll":
					lock (_sync)
					{
						_selection.Clear();
						if (args.Count > 0)
							_selection.Add(args[0]);
					}
					return Undefined;
				case "AS_addToSelection":
					lock (_sync)
					{
						if (!_selection.Contains(args[0]))
							_selection.Add(args[0]);
					}
					return Undefined;
				case "AS_removeFromSelection":
					lock (_sync)
						_selection.Remove(args[0]);
					return Undefined;
				case "AS_bringToFront":
				case "AS_bringForward":
				case "AS_sendToBack":
				case "AS_sendBackward":
					// The movie reports the new depths from within the call, as ExternalInterface
					// calls back before it returns: the page editor takes the change as an undo
					// step only while the call runs.
					string[][] depths = Reorder(name);
					if (depths[0].Length > 0)
						RaiseFlashCall(InvokeXml("CS_updateComponentDepth", Arr(depths[0]), Arr(depths[1])));
					return Undefined;
				case "AS_componentSnapshot":
					return Str(Snapshot(args[0], args[1] == "true"));
				case "AS_getCurrentTime":
				case "GetCurrentTime":
					return Num(CurrentTime);
				case "getTextMetrics":
					return Str(MeasureText(args));
				case "LoadMovie":
					LoadVideo(args[0]);
					return Undefined;
				case "Play":
					_clock.Start();
					return Undefined;
				case "Pause":
					_clock.Stop();
					return Undefined;
				case "Rewind":
					_clock.Reset();
					return Undefined;
				case "Length":
					return Num(_video != null ? _video.Duration : 0);
				case "VideoWidth":
					return Num(_video != null ? _video.Width : 0);
				case "VideoHeight":
					return Num(_video != null ? _video.Height : 0);
			}
			return Undefined;
		}

		/// <summary>Seconds played by the movie's media clock, at most the video's length.</summary>
		private double CurrentTime
		{
			get
			{
				double seconds = _clock.Elapsed.TotalSeconds;
				MediaProbe video = _video;
				return video != null && video.Duration > 0 ? Math.Min(seconds, video.Duration) : seconds;
			}
		}

		/// <summary>
		/// The FLV player's LoadMovie: reads the video's length and size in the background, then
		/// calls CS_VideoLoaded.
		/// </summary>
		private void LoadVideo(string url)
		{
			_clock.Reset();
			_video = null;
			int request = Interlocked.Increment(ref _videoRequest);
			string fullUrl = ResolveUrl(url);
			ThreadPool.QueueUserWorkItem(delegate
			{
				string file;
				string temporary = null;
				using (var stream = new MemoryStream())
				{
					if (_axCode.LoadExternalResource(this, fullUrl, stream))
					{
						temporary = Path.GetTempFileName();
						File.WriteAllBytes(temporary, stream.ToArray());
						file = temporary;
					}
					else
					{
						file = MediaProbe.LocalPath(fullUrl);
					}
				}
				MediaProbe video = MediaProbe.Read(file);
				if (temporary != null)
					File.Delete(temporary);
				if (video == null || request != _videoRequest)
					return;
				_video = video;
				PostFlashCall("CS_VideoLoaded");
			});
		}

		private void SetComponentSize(string id, string width, string height)
		{
			lock (_sync)
			{
				SizeF size;
				_componentSizes.TryGetValue(id, out size);
				float value;
				if (width != null && float.TryParse(width, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
					size.Width = value;
				if (height != null && float.TryParse(height, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
					size.Height = value;
				_componentSizes[id] = size;
			}
		}

		/// <summary>The items of the array argument at index (an AS array of strings).</summary>
		private static string[] ArrayArgument(XmlElement arguments, int index)
		{
			XmlNodeList items = arguments.ChildNodes[index].ChildNodes;
			var values = new string[items.Count];
			foreach (XmlElement item in items)
				values[int.Parse(item.GetAttribute("id"), CultureInfo.InvariantCulture)] = item.InnerText;
			return values;
		}

		private void SetDepths(string[] ids, string[] depths)
		{
			lock (_sync)
			{
				for (int i = 0; i < ids.Length && i < depths.Length; i++)
				{
					int depth;
					if (int.TryParse(depths[i], NumberStyles.Integer, CultureInfo.InvariantCulture, out depth))
						_depths[ids[i]] = depth;
				}
			}
		}

		/// <summary>
		/// Restacks the selected components among the components of their group: to the top or
		/// bottom, or one place up or down past an unselected one. The group's depths stay the same
		/// numbers, handed out again in the new order. Returns the ids whose depth changed and
		/// their new depths.
		/// </summary>
		private string[][] Reorder(string name)
		{
			var ids = new List<string>();
			var depths = new List<string>();
			lock (_sync)
			{
				var groups = new List<string>();
				foreach (string id in _selection)
				{
					string group;
					_groups.TryGetValue(id, out group);
					if (_depths.ContainsKey(id) && !groups.Contains(group ?? string.Empty))
						groups.Add(group ?? string.Empty);
				}
				foreach (string group in groups)
				{
					var order = new List<string>();
					foreach (string id in _depths.Keys)
					{
						string idGroup;
						_groups.TryGetValue(id, out idGroup);
						if ((idGroup ?? string.Empty) == group)
							order.Add(id);
					}
					order.Sort((a, b) => _depths[a].CompareTo(_depths[b]));
					var levels = order.ConvertAll(id => _depths[id]);
					switch (name)
					{
						case "AS_bringToFront":
							order = order.FindAll(id => !_selection.Contains(id)).Concat(order.FindAll(_selection.Contains)).ToList();
							break;
						case "AS_sendToBack":
							order = order.FindAll(_selection.Contains).Concat(order.FindAll(id => !_selection.Contains(id))).ToList();
							break;
						case "AS_bringForward":
							for (int i = order.Count - 2; i >= 0; i--)
								if (_selection.Contains(order[i]) && !_selection.Contains(order[i + 1]))
									Swap(order, i);
							break;
						case "AS_sendBackward":
							for (int i = 1; i < order.Count; i++)
								if (_selection.Contains(order[i]) && !_selection.Contains(order[i - 1]))
									Swap(order, i - 1);
							break;
					}
					for (int i = 0; i < order.Count; i++)
					{
						if (_depths[order[i]] != levels[i])
						{
							_depths[order[i]] = levels[i];
							ids.Add(order[i]);
							depths.Add(levels[i].ToString(CultureInfo.InvariantCulture));
						}
					}
				}
			}
			return new[] { ids.ToArray(), depths.ToArray() };
		}

		private static void Swap(List<string> order, int index)
		{
			string id = order[index];
			order[index] = order[index + 1];
			order[index + 1] = id;
		}

		/// <summary>A PNG (base64) of the component's blank stage area, at its last known size.</summary>
		private string Snapshot(string id, bool transparent)
		{
			SizeF size;
			lock (_sync)
				_componentSizes.TryGetValue(id, out size);
			using (var bitmap = new Bitmap(Math.Max(1, (int)Math.Ceiling(size.Width)), Math.Max(1, (int)Math.Ceiling(size.Height)), PixelFormat.Format32bppArgb))
			using (var stream = new MemoryStream())
			{
				if (!transparent)
				{
					using (Graphics graphics = Graphics.FromImage(bitmap))
						graphics.Clear(StageColor);
				}
				bitmap.Save(stream, ImageFormat.Png);
				return Convert.ToBase64String(stream.ToArray());
			}
		}

		/// <summary>
		/// getTextMetrics(family, bold, italic, size, text, maxWidth): the text's size in pixels,
		/// wrapped at maxWidth, as "WIDTHxHEIGHT", measured with GDI+.
		/// </summary>
		private static string MeasureText(IList<string> args)
		{
			FontStyle style = FontStyle.Regular;
			if (args[1] == "true")
				style |= FontStyle.Bold;
			if (args[2] == "true")
				style |= FontStyle.Italic;
			float size = float.Parse(args[3], CultureInfo.CurrentCulture);
			int maxWidth = int.Parse(args[5], CultureInfo.InvariantCulture);
			using (var bitmap = new Bitmap(1, 1))
			using (Graphics graphics = Graphics.FromImage(bitmap))
			using (var font = new Font(args[0], size, style, GraphicsUnit.Pixel))
			{
				SizeF measured = graphics.MeasureString(args[4] ?? string.Empty, font, maxWidth);
				return (int)Math.Ceiling(measured.Width) + "x" + (int)Math.Ceiling(measured.Height);
			}
		}

		private static string InvokeXml(string name, params string[] args)
		{
			return "<invoke name=\"" + name + "\" returntype=\"xml\"><arguments>" + string.Concat(args) + "</arguments></invoke>";
		}

		private static string Str(string value)
		{
			return "<string>" + SecurityElement.Escape(value ?? string.Empty) + "</string>";
		}

		private static string Arr(string[] values)
		{
			var items = new System.Text.StringBuilder("<array>");
			for (int i = 0; i < values.Length; i++)
				items.Append("<property id=\"" + i + "\">" + Str(values[i]) + "</property>");
			return items.Append("</array>").ToString();
		}

		private static string Num(double value)
		{
			return "<number>" + value.ToString("0.###", CultureInfo.InvariantCulture) + "</number>";
		}

		#endregion

		#region Raising events on the window's thread

		private void PostFlashCall(string name, params string[] args)
		{
			string request = InvokeXml(name, args);
			Post(delegate { RaiseFlashCall(request); });
		}

		private void RaiseFlashCall(string request)
		{
			OnFlashCallEventHandler handler = OnFlashCall;
			if (handler != null && !IsDisposed)
				handler(this, request);
		}

		/// <summary>
		/// Runs action later on the window's thread; until the control has a window, as a movie
		/// runs only in one, the action waits.
		/// </summary>
		private void Post(Action action)
		{
			if (IsDisposed)
				return;
			lock (_pending)
			{
				if (!IsHandleCreated)
				{
					_pending.Add(action);
					return;
				}
			}
			try
			{
				BeginInvoke(action);
			}
			catch (InvalidOperationException)
			{
			}
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			Action[] pending;
			lock (_pending)
			{
				pending = _pending.ToArray();
				_pending.Clear();
			}
			foreach (Action action in pending)
				BeginInvoke(action);
		}

		#endregion

		#region Stage

		private Color StageColor
		{
			get
			{
				int rgb;
				if (!string.IsNullOrEmpty(FlashProperty_BGColor) &&
					int.TryParse(FlashProperty_BGColor.TrimStart('#'), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out rgb))
					return Color.FromArgb(255, Color.FromArgb(rgb));
				SwfMovie movie = _movie;
				return movie != null && movie.Background.HasValue ? movie.Background.Value : Color.White;
			}
		}

		/// <summary>The stage as drawn: blank, in the stage colour, or clear in transparent mode.</summary>
		public Bitmap GetBitmap()
		{
			var bitmap = new Bitmap(Math.Max(1, Width), Math.Max(1, Height), PixelFormat.Format32bppArgb);
			if (!TransparentMode)
			{
				using (Graphics graphics = Graphics.FromImage(bitmap))
					graphics.Clear(StageColor);
			}
			return bitmap;
		}

		/// <summary>8 and 9 are the movie's width and height; 0 with no movie.</summary>
		public double FlashMethod_TGetPropertyAsNumber(string target, int property)
		{
			SwfMovie movie = _movie;
			if (movie == null)
				return 0;
			switch (property)
			{
				case 8:
					return movie.Width;
				case 9:
					return movie.Height;
			}
			return 0;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (!TransparentMode)
				e.Graphics.Clear(StageColor);
			base.OnPaint(e);
		}

		protected override bool IsInputKey(Keys keyData)
		{
			bool inputKey = base.IsInputKey(keyData);
			OnIsInputKeyHandler handler = OnIsInputKey;
			if (handler != null)
				handler(this, keyData, ref inputKey);
			return inputKey;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				lock (_sync)
				{
					_generation++;
					if (_frameTimer != null)
					{
						_frameTimer.Dispose();
						_frameTimer = null;
					}
				}
			}
			base.Dispose(disposing);
		}

		#endregion
	}
}
