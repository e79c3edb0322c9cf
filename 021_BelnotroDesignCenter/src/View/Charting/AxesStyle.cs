/*
 * Describes chart axis styles and palette choices for display in lists. ColorPaletteItem turns a
 * palette enum value into a label: two values get fixed text, and the rest have the "rcPalette"
 * prefix stripped from their name. AxesStyle is a serializable record whose ID, subtype list,
 * image file name and image are created lazily on first read. Equality and hashing go through ID
 * alone.
 */
namespace Belnotro.DesignCenter.View.Charting
{
	#region using

	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.IO;
	using System.Xml.Serialization;

	using RichChart;

	#endregion using

	public class ColorPaletteItem
	{
		public PaletteEnum Palette;
		private string name;

		#region construction	

		public ColorPaletteItem(PaletteEnum palette)
		{
			Palette = palette;
			if (Palette == PaletteEnum.rcPaletteLightHearted)
			{
				name = "Light Hearted";
			}
			else if (Palette == PaletteEnum.rcPaletteSystemDark)
			{
				name = "System Dark";
			}
			else
			{
				// ToString("G") yields the member name, so a value named rcPaletteX is shown as X.
				name = Palette.ToString("G").Replace("rcPalette", "");
			}			
		}

		#endregion construction

		public override string ToString()
		{
			return name;
		}
	}

	[Serializable]
	public class AxesStyle
	{
		#region members

		private string _Name = String.Empty;
		private string _Source = string.Empty;
		private string _ImageName = string.Empty;
		private Guid _ID = Guid.Empty;

		private AxesTypeEnum _Type;
		private List<SubTypeEnum> _SubTypes;

		private Image _Image;
		[XmlIgnore]
		public Image Image
		{
			get
			{
				if (_Image == null)
				{
					string imagePath = Path.Combine(ChartPaths.Img_AxesStyles, ImageName);
					// The image is loaded from ChartPaths.Img_AxesStyles plus ImageName and
					// cached. A missing file leaves it null, so the next read checks the disk
					// again.
					_Image = File.Exists(imagePath) ? Image.FromFile(imagePath) : null;
				}
				return _Image;
			}
			set 
			{ 
				_Image = value; 
			}
		}

		#endregion members
	
		#region properties

		public Guid ID
		{
			get
			{
				// An empty ID is replaced by a new Guid on first read and kept afterwards. Two
				// styles built with the parameterless constructor therefore get different
				// identities.
				if (_ID == Guid.Empty)
				{
					_ID = Guid.NewGuid();
				}
				return _ID;
			}
			set 
			{ 
				_ID = value; 
			}
		}

		public string Name
		{
			get { return _Name; }
			set { _Name = value; }
		}

		public string Source
		{
			get { return _Source; }
			set { _Source = value; }
		}

		public AxesTypeEnum Type
		{
			get { return _Type; }
			set { _Type = value; }
		}

		public List<SubTypeEnum> SubTypes
		{
			get 
			{
				if (_SubTypes == null)
				{
					_SubTypes = new List<SubTypeEnum>();
				}
				return _SubTypes;
			}
			set { _SubTypes = value; }
		}

		public string ImageName
		{
			get
			{
				if (String.IsNullOrEmpty(_ImageName))
				{
					// Example: Name "Crossed" with no image name set gives "crossed.png", which is
					// then cached.
					_ImageName = _Name.ToLower() + ".png";
				}
				return _ImageName;
			}
			set
			{
				_ImageName = value;
			}
		}

		#endregion properties
			
		#region construction
	
		public AxesStyle()
		{
		}

		public AxesStyle(Guid id, string name, string source, AxesTypeEnum type, List<SubTypeEnum> subtypes)
		{
			_ID = id;
			_Name = name;
			_Source = source;
			_SubTypes = subtypes;
			_Type = type;
		}

		#endregion construction

		#region overrides

		public override string ToString()
		{
			return this.Name;
		}

		public override bool Equals(object obj)
		{
			// Only an exact type match counts, so a subclass instance never equals an AxesStyle.
			// Reading ID here may assign a fresh Guid to either side.
			if (obj == null || GetType() != obj.GetType()) return false;
			return ID == ((AxesStyle)obj).ID;
		}

		public override int GetHashCode()
		{
			return ID.GetHashCode();
		}
		#endregion overrides
	}
}
