// Part of the stand-ins for the Flash player hosts (F-IN-BOX's f_in_box__control, the Shockwave
// Flash ActiveX control) and the FlashRecord movie recorder, which link this file: reads from an
// SWF file what a blank stage needs (stage size, frame rate, frame count, background colour) and
// the frame scripts of the main timeline that a movie with nothing drawn still runs (fscommand,
// stop, play). Uncompressed (FWS) and zlib-compressed (CWS) files are read.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace StandIns
{
	internal enum FrameActionKind { FSCommand, Stop, Play }

	internal sealed class FrameAction
	{
		public FrameActionKind Kind;
		public string Command;
		public string Args;
	}

	internal sealed class SwfMovie
	{
		private const int TagEnd = 0, TagShowFrame = 1, TagSetBackgroundColor = 9, TagDoAction = 12;

		public int Width;
		public int Height;
		public double FrameRate;
		public int FrameCount;
		public Color? Background;
		/// <summary>The actions of each frame of the main timeline, in order.</summary>
		public readonly List<List<FrameAction>> Frames = new List<List<FrameAction>>();

		public bool HasActions
		{
			get { return Frames.Exists(f => f.Count > 0); }
		}

		/// <summary>Null when the data is not an SWF file this reader knows.</summary>
		public static SwfMovie Read(byte[] data)
		{
			if (data == null || data.Length < 8)
				return null;
			string signature = Encoding.ASCII.GetString(data, 0, 3);
			byte[] body;
			if (signature == "FWS")
			{
				body = new byte[data.Length - 8];
				Array.Copy(data, 8, body, 0, body.Length);
			}
			else if (signature == "CWS" && data.Length > 10)
			{
				// The zlib stream starts after the 8-byte header; its own 2-byte header is skipped.
				using (var input = new DeflateStream(new MemoryStream(data, 10, data.Length - 10), CompressionMode.Decompress))
				using (var output = new MemoryStream())
				{
					try { input.CopyTo(output); }
					catch (InvalidDataException) { }
					body = output.ToArray();
				}
			}
			else
			{
				return null;
			}

			var movie = new SwfMovie();
			try
			{
				movie.ReadBody(body);
			}
			catch (IndexOutOfRangeException)
			{
				// A truncated file keeps what was read up to its end.
			}
			if (movie.Frames.Count == 0 || movie.Frames[movie.Frames.Count - 1].Count > 0)
				movie.Frames.Add(new List<FrameAction>());
			return movie;
		}

		private void ReadBody(byte[] b)
		{
			// Frame size: a RECT in twips (1/20 px) of 4 signed values of nbits bits each.
			int nbits = b[0] >> 3;
			int bit = 5;
			int[] rect = new int[4];
			for (int i = 0; i < 4; i++)
			{
				int value = 0;
				for (int n = 0; n < nbits; n++, bit++)
					value = (value << 1) | ((b[bit >> 3] >> (7 - (bit & 7))) & 1);
				if (nbits > 0 && (value & (1 << (nbits - 1))) != 0)
					value -= 1 << nbits;
				rect[i] = value;
			}
			Width = (rect[1] - rect[0]) / 20;
			Height = (rect[3] - rect[2]) / 20;
			int pos = (bit + 7) >> 3;
			FrameRate = b[pos + 1] + b[pos] / 256.0;
			FrameCount = b[pos + 2] | (b[pos + 3] << 8);
			pos += 4;

			var frame = new List<FrameAction>();
			while (pos + 2 <= b.Length)
			{
				int header = b[pos] | (b[pos + 1] << 8);
				pos += 2;
				int code = header >> 6;
				int length = header & 0x3F;
				if (length == 0x3F)
				{
					length = BitConverter.ToInt32(b, pos);
					pos += 4;
				}
				if (code == TagEnd)
					break;
				switch (code)
				{
					case TagShowFrame:
						Frames.Add(frame);
						frame = new List<FrameAction>();
						break;
					case TagSetBackgroundColor:
						Background = Color.FromArgb(b[pos], b[pos + 1], b[pos + 2]);
						break;
					case TagDoAction:
						ReadActions(b, pos, pos + length, frame);
						break;
				}
				pos += length;
			}
			if (frame.Count > 0)
				Frames.Add(frame);
		}

		private static void ReadActions(byte[] b, int pos, int end, List<FrameAction> frame)
		{
			while (pos < end)
			{
				int code = b[pos++];
				if (code == 0)
					break;
				int length = 0;
				if (code >= 0x80)
				{
					length = b[pos] | (b[pos + 1] << 8);
					pos += 2;
				}
				switch (code)
				{
					case 0x06:
						frame.Add(new FrameAction { Kind = FrameActionKind.Play });
						break;
					case 0x07:
						frame.Add(new FrameAction { Kind = FrameActionKind.Stop });
						break;
					case 0x83:
						// ActionGetURL: fscommand(command, args) is compiled to the URL
						// "FSCommand:command" with args as the target.
						int p = pos;
						string url = ReadString(b, ref p);
						string target = ReadString(b, ref p);
						if (url.StartsWith("FSCommand:", StringComparison.OrdinalIgnoreCase))
							frame.Add(new FrameAction { Kind = FrameActionKind.FSCommand, Command = url.Substring(10), Args = target });
						break;
				}
				pos += length;
			}
		}

		private static string ReadString(byte[] b, ref int pos)
		{
			int start = pos;
			while (b[pos] != 0)
				pos++;
			return Encoding.UTF8.GetString(b, start, pos++ - start);
		}
	}
}
