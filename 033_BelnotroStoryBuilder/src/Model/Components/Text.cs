/*
 * A text component whose Size follows its content and font. While AutoSize is on, changing
 * Content, Font or AutoSize, or raising the font's FontChanged event, calls UpdateSize. UpdateSize
 * measures the text with UtilService.MeasureFlashText, limited by MaxWidth. The Xml getter copies
 * the content and font fields into "FB…" component properties before returning the base XML. The
 * setter reads them back, holding off remeasuring until the font is fully restored.
 */
using System;
using System.IO;
using System.Xml;
using System.Drawing;

using Belnotro.Domain.Management;
using Belnotro.StoryBuilder.Service;
using Belnotro.Utils.UI;

namespace Belnotro.StoryBuilder.Model.Components
{
	public class Text : VisualComponent
	{
		/// <summary>
		/// True while the Xml setter restores font fields one by one. FontChanged then skips
		/// remeasuring, so a half-restored font is never measured.
		/// </summary>
		private bool m_isSelfUpdating;
		private string m_content;
		/// <summary>
		/// The constructor replaces this instance with a new Font that has the FontChanged handler
		/// attached.
		/// </summary>
		private Font m_font = new Font();
		private bool m_autoSize = true;
		/// <summary>
		/// Setting MaxWidth does not remeasure. The new width applies at the next UpdateSize.
		/// </summary>
		private int m_maxWidth = 600;

		public Text()
		{
			FenriVel.Domain.Framework.Model.Domain.Model.Component component = ComponentManager.Instance.GetComponent(DomainConstants.DefaultTextComponentId);
			if (component != null)
			{
				base.Xml = ControlXMLParser.GetComponentXml(component);
				m_font = new Font();
				m_font.FontChanged += new EventHandler(FontChanged);
			}
			else
				throw new FileNotFoundException("Text Component file not found.");
		}

		public Text(string content) : this()
		{
			this.Content = content;
		}

		private void FontChanged(Object sender, EventArgs e)
		{
			if (m_autoSize && !m_isSelfUpdating)
				UpdateSize();
		}

		public string Content
		{
			get
			{
				return m_content;
			}
			set
			{
				m_content = value;
				if (m_autoSize)
					UpdateSize();
			}
		}

		public Font Font
		{
			get
			{
				return m_font;
			}
			set
			{
				// Removing a newly created delegate works, because delegates compare equal by
				// target and method.
				m_font.FontChanged -= new EventHandler(FontChanged);
				// A null value is replaced by a fresh Font, so m_font is never null and the
				// handler always has a source.
				m_font = (value != null) ? value : new Font();
				m_font.FontChanged += new EventHandler(FontChanged);
				if (m_autoSize)
					UpdateSize();
			}
		}

		public bool AutoSize
		{
			get
			{
				return m_autoSize;
			}
			set
			{
				m_autoSize = value;
				if (m_autoSize)
					UpdateSize();
			}
		}

		public int MaxWidth
		{
			get
			{
				return m_maxWidth;
			}
			set
			{
				m_maxWidth = value;
			}
		}

		internal override System.Xml.XmlNode Xml
		{
			get
			{
				// Save Text Information.
				SetPropertyValue("FBText", (m_content ?? string.Empty).Replace("\r\n", "\r"));
				SetPropertyValue("FBFontFamily", m_font.FontFamily);
				SetPropertyValue("FBFontSize", m_font.Size.ToString());
				SetPropertyValue("FBFontColor", UIUtils.ColorToHex(m_font.Color));
				SetPropertyValue("FBFontBold", m_font.Bold.ToString().ToLower());
				SetPropertyValue("FBFontItalic", m_font.Italic.ToString().ToLower());
				SetPropertyValue("FBFontUnderline", m_font.Underline.ToString().ToLower());
				SetPropertyValue("FBTextAlign", m_font.Alignment.ToString().ToLower());
				return base.Xml;
			}
			set
			{
				base.Xml = value;
				// Set Text Information.
				m_isSelfUpdating = true;
				m_font.FontFamily = GetPropertyValue("FBFontFamily");
				// int.Parse throws if the stored size is missing or not an integer.
				m_font.Size = int.Parse(GetPropertyValue("FBFontSize"));
				m_font.Color = UIUtils.ColorFromHex(GetPropertyValue("FBFontColor"));
				m_font.Bold = "true".Equals(GetPropertyValue("FBFontBold"), StringComparison.CurrentCultureIgnoreCase);
				m_font.Italic = "true".Equals(GetPropertyValue("FBFontItalic"), StringComparison.CurrentCultureIgnoreCase);
				m_font.Underline = "true".Equals(GetPropertyValue("FBFontUnderline"), StringComparison.CurrentCultureIgnoreCase);
				m_font.Alignment = (FontAlignment)Enum.Parse(typeof(FontAlignment), GetPropertyValue("FBTextAlign"));
				m_isSelfUpdating = false;
				// Content is assigned after the flag is cleared. With AutoSize on, this triggers
				// one measurement using the fully restored font.
				this.Content = GetPropertyValue("FBText").Replace("\r", "\r\n");
			}
		}

		/// <summary>
		/// Updates the text size.
		/// </summary>
		public void UpdateSize()
		{
			this.Size = UtilService.MeasureFlashText(m_content, m_font, m_maxWidth);
		}
	}
}
