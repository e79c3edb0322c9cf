using System;
using System.IO;
using System.Net;

namespace Belnotro.Utils.Files
{
	public class FileUtil
	{
		/// <summary>
		/// The characters Windows refuses in a file name: the control characters and " &lt; &gt; | :
		/// * ? \ /. The set is fixed so that a name checked on another platform is still valid on
		/// Windows.
		/// </summary>
		private static readonly char[] InvalidFileNameChars = BuildInvalidFileNameChars();

		private static char[] BuildInvalidFileNameChars()
		{
			char[] chars = new char[32 + 9];
			for (int i = 0; i < 32; i++)
				chars[i] = (char)i;
			"\"<>|:*?\\/".CopyTo(0, chars, 32, 9);
			return chars;
		}

		public static bool ContainsInvalidFileNameChars(string name)
		{
			return name.IndexOfAny(InvalidFileNameChars) >= 0;
		}

		/// <summary>
		/// Removes every invalid file name character, for example "Q&amp;A: part 1?" gives "Q&amp;A part 1".
		/// </summary>
		public static string StripIllegalFileNameCharatcers(string name)
		{
			return string.Join(string.Empty, name.Split(InvalidFileNameChars));
		}

		public static bool ByteArrayEquals(byte[] first, byte[] second)
		{
			if (first == second)
				return true;
			if (first == null || second == null || first.Length != second.Length)
				return false;
			for (int i = 0; i < first.Length; i++)
			{
				if (first[i] != second[i])
					return false;
			}
			return true;
		}

		/// <summary>
		/// True when both files exist and hold the same bytes.
		/// </summary>
		public static bool FilesEqual(string firstPath, string secondPath)
		{
			FileInfo first = new FileInfo(firstPath);
			FileInfo second = new FileInfo(secondPath);
			if (!first.Exists || !second.Exists || first.Length != second.Length)
				return false;

			using (FileStream firstStream = first.OpenRead())
			using (FileStream secondStream = second.OpenRead())
			{
				int value;
				while ((value = firstStream.ReadByte()) != -1)
				{
					if (value != secondStream.ReadByte())
						return false;
				}
			}
			return true;
		}

		/// <summary>
		/// The size the server reports for the URL, asked with a HEAD request. Any failure gives 0.
		/// </summary>
		public static long GetContentLengthFromUrl(string url)
		{
			try
			{
				HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
				request.Method = "HEAD";
				using (WebResponse response = request.GetResponse())
				{
					return response.ContentLength;
				}
			}
			catch (Exception)
			{
				return 0;
			}
		}
	}
}
