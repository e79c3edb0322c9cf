using System;
using System.Collections.ObjectModel;
using System.Drawing;

namespace Belnotro.StoryBuilder.Model
{
	/// <summary>
	/// Defines a font style of text components.
	/// </summary>
	public class Font
	{
		public static ReadOnlyCollection<string> Fonts
		{
			// Read from FileManager.Current on every access.
			get { return FileManager.Current.FlashFonts; }
		}

		#region FontChanged Event
		public event EventHandler FontChanged;

		/// <summary>
		/// Raised only when family, alignment, size, bold, italic or underline actually changes.
		/// Color changes raise nothing.
		/// </summary>
		protected void OnFontChanged()
		{
			if (FontChanged != null)
			{
				FontChanged(this, EventArgs.Empty);
			}
		}
		#endregion


		/// <summary>
		/// Gets or sets the name of the font.
		/// </summary>
		public string FontFamily
		{
			get { return m_fontFamily; }
			set
			{
				// A null, empty, unchanged or unlisted name is ignored without error, and the list
				// match is case-sensitive.
				if (!string.IsNullOrEmpty(value) && !m_fontFamily.Equals(value) && Fonts.Contains(value))
				{
					m_fontFamily = value;
					OnFontChanged();
				}
			}
		}

		/// <summary>
		/// Gets or sets the alignment of the font.
		/// </summary>
		public FontAlignment Alignment
		{
			get { return m_alignment; }
			set
			{
				if(m_alignment != value)
				{
					m_alignment = value;
					OnFontChanged();
				}
			}
		}

		/// <summary>
		/// Gets or sets the size of the font.
		/// </summary>
		public int Size
		{
			get { return m_size; }
			set
			{
				// Checked before the change test, so values below 1 always throw.
				if (value < 1)
				{
					throw new ArgumentOutOfRangeException("value", "Font Size can not be less than 1.");
				}

				if (m_size != value)
				{
					m_size = value;
					OnFontChanged();
				}
			}
		}

		/// <summary>
		/// Gets or sets the color of the font.
		/// </summary>
		public Color Color
		{
			get { return m_color; }
			set { m_color = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether or not the font is in bold.
		/// </summary>
		public bool Bold
		{
			get { return m_bold; }
			set
			{
				if (m_bold != value)
				{
					m_bold = value;
					OnFontChanged();
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether or not the font is italic.
		/// </summary>
		public bool Italic
		{
			get { return m_italic; }
			set
			{
				if (m_italic != value)
				{
					m_italic = value;
					OnFontChanged();
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether or not the font is underlined.
		/// </summary>
		public bool Underline
		{
			get { return m_underline; }
			set
			{
				if (m_underline != value)
				{
					m_underline = value;
					OnFontChanged();
				}
			}
		}

		/// <summary>
		/// The default family is not checked against Fonts.
		/// </summary>
		string m_fontFamily = "Folio Medium";
		FontAlignment m_alignment;
		int m_size = 32;
		Color m_color = Color.Black;
		bool m_bold;
		bool m_italic;
		bool m_underline;
	}
}
