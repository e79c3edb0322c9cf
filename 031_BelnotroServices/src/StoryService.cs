using System;
using System.IO;
using System.Runtime.Serialization;
using Belnotro.Domain.Model;
using ICSharpCode.SharpZipLib.Zip;

namespace Belnotro.Services
{
	/// <summary>
	/// A library of structures, constants and general utility code specifically for processing our
	/// story (.soz) files.
	/// </summary>
	public static class StoryService
	{
		// The file format version of SQL CE 2.0 data files.
		public static readonly Version SqlCE20Version = new Version(2, 0, 0, 0);
		// The file format version of SQL CE 3.0 data files.
		public static readonly Version SqlCE30Version = new Version(3, 0, 0, 0);
		// The file format version of SQL CE 3.5 data files.
		public static readonly Version SqlCE35Version = new Version(3, 5, 0, 0);
		/// <summary>
		/// The file format version of the SQL CE data files used by the current version of Stories.
		/// </summary>
		public static readonly Version CurrentStorySdfVersion = SqlCE30Version;

		/// <summary>
		/// Unpacks a .soz zip file and returns a file list.
		/// </summary>
		/// <param name="dataStream">The data file stream.</param>
		/// <returns>A dictionary of zipped file paths and their streams.</returns>
		/// <remarks>
		/// The elements in the dictionary are <see cref="BinaryReference"/>s which can be treated
		/// much like a memory stream. These references are disposed elsewhere and do not close the
		/// underlying stream.
		/// </remarks>
		public static System.Collections.Generic.Dictionary<string, BinaryReference> GetStoryFiles(System.IO.Stream dataStream) 
		{
			if (dataStream == null)
			{
				throw new ArgumentNullException("dataStream");
			}

			// Create the dictionary for the files.
			System.Collections.Generic.Dictionary<string, BinaryReference> returnDictionary = new System.Collections.Generic.Dictionary<string, BinaryReference>();

			// Look through the stream for all the files that we expect and return the
			// stream for each required file it it is there.
			dataStream.Seek(0, SeekOrigin.Begin);
			// ZipFile reads the central directory from the stream, so the stream must stay open
			// and seekable while entries are read; each ZipFile leaves the caller's stream open,
			// so one collected after an earlier call cannot close it.
			ZipFile zipFile = new ZipFile(dataStream, true); //can throw invalid operation if non-valid set of magic numbers

			// Load all files.
			string filePath = null;
			BinaryReference file;
			foreach (ZipEntry entry in zipFile)
			{
				// Directory entries have no content and are left out of the dictionary.
				if (!entry.IsFile)
					continue;

				// Zip entry names always use forward slashes, so keys are converted to the system's
				// paths, the form Path.Combine gives for lookup.
				filePath = entry.Name.Replace('/', Path.DirectorySeparatorChar);
				
				// Convert the Zip's stream into an in-memory stream.
				using (Stream zipStream = zipFile.GetInputStream(entry))
				{
					// The entry is copied into the reference before the zip input stream is
					// disposed. When an archive holds the same path twice, only the first entry is
					// kept.
					file = new BinaryReference(zipStream);

					// Add entry to the dictionary.
					if (!returnDictionary.ContainsKey(filePath))
						returnDictionary.Add(filePath, file);
				}
			}

			// An archive with no file entries gives an empty dictionary, not null.
			return returnDictionary;
		}

		/// <summary>
		/// Reads the story description (story.xml) out of a .soz zip file.
		/// </summary>
		/// <param name="dataStream">The data file stream.</param>
		/// <returns>The story, or null when the stream is not a zip file or holds no story.xml.</returns>
		public static Story GetStory(System.IO.Stream dataStream)
		{
			if (dataStream == null)
			{
				throw new ArgumentNullException("dataStream");
			}

			if (!IsZipFile(dataStream))
			{
				return null;
			}

			dataStream.Seek(0, SeekOrigin.Begin);
			ZipFile zipFile = new ZipFile(dataStream, true); //can throw invalid operation if non-valid set of magic numbers
			using (Stream storyXml = GetZipEntryData(zipFile, Story.StoryXmlName))
			{
				if (storyXml == null)
				{
					return null;
				}
				DataContractSerializer serializer = new DataContractSerializer(typeof(Story));
				return (Story)serializer.ReadObject(storyXml);
			}
		}

		/// <summary>
		/// Checks if the Data File has valid format and contents.
		/// </summary>
		/// <param name="dataStream">The Story Data File stream.</param>
		/// <returns>True if it has valid file content.</returns>
		/// <permission cref="System.Security.Permissions.SecurityPermission">
		/// Requires SecurityPermissionAttribute.UnmanagedCode. Associated enumeration:
		/// System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode
		/// </permission>
		public static bool ValidateStoryFile(System.IO.Stream dataStream)
		{
			if (dataStream == null)
			{
				throw new ArgumentNullException("dataStream");
			}

			// Obtain the data from the zip file.
			dataStream.Seek(0, SeekOrigin.Begin);
			ZipFile zipFile = new ZipFile(dataStream, true); //can throw invalid operation if non-valid set of magic numbers
			// Passing true tests the compressed data and CRCs of every entry, not only the
			// headers. Corrupt content returns false instead of throwing.
			return zipFile.TestArchive(true); // Test compression and CRC check
		}

		/// <summary>
		/// Get the stream data of the requested file in the zip.
		/// </summary>
		/// <param name="zipFile"></param>
		/// <param name="entryName"></param>
		/// <returns>A stream or null.</returns>
		private static System.IO.Stream GetZipEntryData(ZipFile zipFile, String entryName)
		{
			// Null is returned when the archive has no entry with this name.
			System.IO.Stream returnStream = null;
			ZipEntry entryToGet = zipFile.GetEntry(entryName);
			if (entryToGet != null)
			{
				returnStream = zipFile.GetInputStream(entryToGet);
			}
			return returnStream;
		}

		/// <summary>
		/// The Zip File magic number (see http://en.wikipedia.org/wiki/List_of_file_signatures).
		/// </summary>
		private const int ZipFileMagicNumber = 0x04034b50;
		/// <summary>
		/// End of central directory signature, which is where an empty archive with no entries
		/// begins.
		/// </summary>
		private const int EmptyZipFileMagicNumber = 0x06054b50;

		/// <summary>
		/// Tells whether the stream contains a Zip file
		/// </summary>
		/// <param name="dataStream">The stream to check.</param>
		public static bool IsZipFile(System.IO.Stream dataStream)
		{
			if (dataStream == null)
			{
				throw new ArgumentNullException("dataStream");
			}
			// Check the stream header to see if it contains a Zip file (based on magic number).
			int returnMagic = 0;
			// The reader is not disposed, so the caller's stream stays open; its position is left
			// after the first four bytes.
			System.IO.BinaryReader reader = new System.IO.BinaryReader(dataStream);
			try
			{
				dataStream.Seek(0, SeekOrigin.Begin);
				// BinaryReader reads little-endian, matching how zip signatures are stored.
				returnMagic = reader.ReadInt32();
			}
			catch (System.IO.EndOfStreamException)
			{
				// datastream is too small to be SQL CE, and cant be zip file
			}
			// Streams shorter than four bytes leave the value at 0, which matches neither
			// signature.
			return returnMagic == ZipFileMagicNumber || returnMagic == EmptyZipFileMagicNumber;
		}

		/// <summary>
		/// The SQL CE 2.0 magic number (see http://en.wikipedia.org/wiki/List_of_file_signatures).
		/// </summary>
		private const int sm_sqlCE20MagicNumber = 0x73616261;
		/// <summary>
		/// The SQL CE 3.0 magic number (see http://en.wikipedia.org/wiki/List_of_file_signatures).
		/// </summary>
		private const int sm_sqlCE30MagicNumber = 0x2DD714;
		/// <summary>
		/// The SQL CE 3.5 magic number (see http://en.wikipedia.org/wiki/List_of_file_signatures).
		/// </summary>
		private const int sm_sqlCE35MagicNumber = 0x357B9D;

		/// <summary>
		/// Determines the format of the supplied Sql Server Compact edition (.sdf) data file.
		/// </summary>
		/// <param name="dataStream">The data file stream.</param>
		/// <returns>A version number representing the data file's format. 
		/// If the format is unknown or unsupported an empty version object will be returned.
		/// </returns>
		public static System.Version GetSdfVersion(System.IO.Stream dataStream)
		{
			if (dataStream == null)
			{
				throw new ArgumentNullException("dataStream");
			}
			// The format version number is at offset 16 (10h).
			int returnMagic = 0;
			// The reader is not disposed, so the caller's stream stays open; its position is left
			// at offset 20 on success.
			System.IO.BinaryReader reader = new System.IO.BinaryReader(dataStream);
			try
			{
				// Streams shorter than 20 bytes leave the value at 0 and fall through to the empty
				// version.
				dataStream.Seek(16, SeekOrigin.Begin);
				returnMagic = reader.ReadInt32();
			}
			catch(System.IO.EndOfStreamException)
			{
				// datastream is too small to be SQL CE, and cant be zip file
			}

			// Only three known values are recognized; any other value means an unknown format.
			switch (returnMagic)
			{
				case sm_sqlCE30MagicNumber:
					return SqlCE30Version;
				case sm_sqlCE35MagicNumber:
					return SqlCE35Version;
			}
			if (returnMagic == sm_sqlCE20MagicNumber)
			{
				return SqlCE20Version;
			}

			// An empty Version (0.0) signals an unknown or unsupported format; callers compare
			// against it rather than checking for null.
			return new System.Version();
		}

		/// <summary>
		/// Tells whether the stream contains a SQL Server Compact 3.0 .sdf file.
		/// </summary>
		/// <param name="dataStream">The stream to check.</param>
		public static bool IsOldSdfFile(System.IO.Stream dataStream)
		{
			if (dataStream == null)
			{
				throw new ArgumentNullException("dataStream");
			}

			// The caller's stream position is moved by this check, so seek again before reading
			// the file.
			Version version = GetSdfVersion(dataStream);
			// Version compares by value, so any stream recognized as the 3.0 format matches.
			return version == SqlCE30Version;
		}
	}
}
