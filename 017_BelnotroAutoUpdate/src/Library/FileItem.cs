/*
 * Holds one file entry that XmlSerializer maps to and from XML. Name, method, action, crc,
 * version, optional and size are attributes, and the description is the element text. Method picks
 * how a file is compared and Action how it is applied. The name, description and version setters
 * trim whitespace and keep null as null.
 */
using System.Xml.Serialization;

namespace Belnotro.AutoUpdate.Library
{
	public sealed class FileItem
	{
		private string _name = null;
		private string _description = "";
		private CompareMethod _method;
		private UpgradeAction _action; // how do we apply this update
		private string _crc = null;  // could be null (if method is CRC not null)
		private string _version = null; // could be null (if method is version not null)
		private bool _optional = false;
		private long _fileSize = 0L; // file size in bytes, if known

		// parameterless constructor for auto xml serialization
		public FileItem()
		{
		}

		[XmlAttribute("name")]
		public string Name
		{
			get
			{
				return _name;
			}

			// Null is stored as is, since calling Trim on it would throw.
			set
			{
				if (value != null)
				{
					_name = value.Trim();
				}
				else
				{
					_name = value;
				}
			}
		}

		[XmlText()]
		public string Description
		{
			get
			{
				return _description;
			}

			set
			{
				if (value != null)
				{
					_description = value.Trim();
				}
				else
				{
					_description = value;
				}
			}
		}

		[XmlAttribute("method")]
		public CompareMethod Method
		{
			get
			{
				return _method;
			}

			set
			{
				_method = value;
			}
		}

		[XmlAttribute("action")]
		public UpgradeAction Action
		{
			get
			{
				return _action;
			}

			set
			{
				_action = value;
			}
		}

		/// <summary>
		/// Stored exactly as given, with no trimming, unlike Name and Version.
		/// </summary>
		[XmlAttribute("crc")]
		public string CRC
		{
			get
			{
				return _crc;
			}

			set
			{
				_crc = value;
			}
		}

		[XmlAttribute("version")]
		public string Version
		{
			get
			{
				return _version;
			}

			set
			{
				if (value != null)
				{
					_version = value.Trim();
				}
				else
				{
					_version = value;
				}
			}
		}

		[XmlAttribute("optional")]
		public bool Optional
		{
			get
			{
				return _optional;
			}

			set
			{
				_optional = value;
			}
		}

		/// <summary>
		/// Zero, the default, also stands for a size that is not known.
		/// </summary>
		[XmlAttribute("size")]
		public long Size
		{
			get
			{
				return _fileSize;
			}

			set
			{
				_fileSize = value;
			}
		}

		/// <summary>
		/// XmlSerializer writes these by member name, so the method attribute holds text such as
		/// CRC, not a number.
		/// </summary>
		public enum CompareMethod
		{
			CRC = 0,
			Version = 1,
			Date = 2
		}

		public enum UpgradeAction
		{
			Copy = 0,
			Full = 1,
			Delete = 2
		}
	}
}
