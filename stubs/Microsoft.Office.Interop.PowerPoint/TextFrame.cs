// Stand-in for the text objects of the Office PowerPoint interop (TextFrame, TextRange, Font,
// ParagraphFormat, BulletFormat), read from a shape's text body in a .pptx. Formatting follows
// the file's inheritance: the presentation's default text style, the master's title, body or
// other style for placeholders, the text body's list style, then the paragraph and the run.
// Paragraphs end with '\r' and line breaks are '\v', as in PowerPoint. A property over a range
// whose characters differ is mixed (msoTriStateMixed, an empty name, a size of 0).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using DocumentFormat.OpenXml;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
	internal class RunFormat
	{
		public string Name = "Arial";
		public float Size = 18;
		public bool Bold;
		public bool Italic;
		public bool Underline;
		public int Rgb;

		public RunFormat Copy()
		{
			return (RunFormat)MemberwiseClone();
		}

		public void Apply(Sheet sheet, OpenXmlElement properties)
		{
			if (properties == null)
				return;
			string value = Ooxml.Attr(properties, "sz");
			if (value != null)
				Size = int.Parse(value, CultureInfo.InvariantCulture) / 100f;
			if ((value = Ooxml.Attr(properties, "b")) != null)
				Bold = Ooxml.Flag(value);
			if ((value = Ooxml.Attr(properties, "i")) != null)
				Italic = Ooxml.Flag(value);
			if ((value = Ooxml.Attr(properties, "u")) != null)
				Underline = value != "none";
			string typeface = Ooxml.Attr(Ooxml.Child(properties, "latin"), "typeface");
			if (!string.IsNullOrEmpty(typeface))
				Name = sheet.Font(typeface);
			OpenXmlElement fill = Ooxml.Child(properties, "solidFill");
			if (fill != null)
				Rgb = sheet.Color(fill, Rgb);
		}
	}

	internal class ParagraphFormatData
	{
		public int Level;
		public PpParagraphAlignment Alignment = PpParagraphAlignment.ppAlignLeft;
		public PpBulletType Bullet = PpBulletType.ppBulletNone;
		public string Scheme = "arabicPeriod";
		public int StartAt = 1;
		public int Number;

		private static readonly string[] sm_schemes =
		{
			"alphaLcPeriod", "alphaUcPeriod", "arabicParenR", "arabicPeriod", "romanLcParenBoth", "romanLcParenR",
			"romanLcPeriod", "romanUcPeriod", "alphaLcParenBoth", "alphaLcParenR", "alphaUcParenBoth", "alphaUcParenR",
			"arabicParenBoth", "arabicPlain", "romanUcParenBoth", "romanUcParenR"
		};

		public PpNumberedBulletStyle Style
		{
			get
			{
				int index = Array.IndexOf(sm_schemes, Scheme);
				return index < 0 ? PpNumberedBulletStyle.ppBulletArabicPeriod : (PpNumberedBulletStyle)index;
			}
		}

		public void Apply(OpenXmlElement properties)
		{
			if (properties == null)
				return;
			switch (Ooxml.Attr(properties, "algn"))
			{
				case "l": Alignment = PpParagraphAlignment.ppAlignLeft; break;
				case "ctr": Alignment = PpParagraphAlignment.ppAlignCenter; break;
				case "r": Alignment = PpParagraphAlignment.ppAlignRight; break;
				case "just": Alignment = PpParagraphAlignment.ppAlignJustify; break;
				case "dist": Alignment = PpParagraphAlignment.ppAlignDistribute; break;
			}
			foreach (OpenXmlElement element in properties.ChildElements)
			{
				switch (element.LocalName)
				{
					case "buNone":
						Bullet = PpBulletType.ppBulletNone;
						break;
					case "buChar":
					case "buBlip":
						Bullet = PpBulletType.ppBulletUnnumbered;
						break;
					case "buAutoNum":
						Bullet = PpBulletType.ppBulletNumbered;
						Scheme = Ooxml.Attr(element, "type");
						string startAt = Ooxml.Attr(element, "startAt");
						StartAt = startAt == null ? 1 : int.Parse(startAt, CultureInfo.InvariantCulture);
						break;
				}
			}
		}
	}

	internal struct Character
	{
		public char Value;
		public RunFormat Run;
		public ParagraphFormatData Paragraph;
	}

	public class TextFrame
	{
		internal readonly List<Character> Characters = new List<Character>();
		internal readonly RunFormat DefaultRun;

		internal TextFrame(Sheet sheet, OpenXmlElement body, string placeholderType)
		{
			DefaultRun = new RunFormat();
			DefaultRun.Name = sheet.Font("+mn-lt");
			DefaultRun.Rgb = sheet.SchemeColor("tx1", 0);
			if (body == null)
				return;

			var styles = new List<OpenXmlElement> { sheet.Presentation.DefaultTextStyle };
			if (placeholderType != null)
				styles.Add(sheet.MasterTextStyle(placeholderType));
			styles.Add(Ooxml.Child(body, "lstStyle"));

			ParagraphFormatData previous = null;
			foreach (OpenXmlElement paragraph in body.ChildElements.Where(e => e.LocalName == "p"))
			{
				OpenXmlElement own = Ooxml.Child(paragraph, "pPr");
				var format = new ParagraphFormatData();
				string level = Ooxml.Attr(own, "lvl");
				format.Level = level == null ? 0 : int.Parse(level, CultureInfo.InvariantCulture);
				RunFormat run = DefaultRun.Copy();
				string levelName = string.Format(CultureInfo.InvariantCulture, "lvl{0}pPr", format.Level + 1);
				foreach (OpenXmlElement style in styles)
				{
					OpenXmlElement levelStyle = Ooxml.Child(style, levelName);
					format.Apply(levelStyle);
					run.Apply(sheet, Ooxml.Child(levelStyle, "defRPr"));
				}
				format.Apply(own);
				run.Apply(sheet, Ooxml.Child(own, "defRPr"));

				// Numbering runs on over paragraphs of one level and scheme.
				if (format.Bullet == PpBulletType.ppBulletNumbered)
				{
					bool continues = previous != null && previous.Bullet == PpBulletType.ppBulletNumbered && previous.Level == format.Level && previous.Scheme == format.Scheme;
					format.Number = continues ? previous.Number + 1 : format.StartAt;
				}

				if (previous != null)
				{
					// The paragraph mark takes the format of the character before it.
					Character last = Characters.Count > 0 ? Characters[Characters.Count - 1] : new Character { Run = run, Paragraph = previous };
					Characters.Add(new Character { Value = '\r', Run = last.Run, Paragraph = previous });
				}

				foreach (OpenXmlElement element in paragraph.ChildElements)
				{
					if (element.LocalName != "r" && element.LocalName != "br" && element.LocalName != "fld")
						continue;
					RunFormat elementRun = run.Copy();
					elementRun.Apply(sheet, Ooxml.Child(element, "rPr"));
					string text = element.LocalName == "br" ? "\v" : (Ooxml.Child(element, "t") != null ? Ooxml.Child(element, "t").InnerText : string.Empty);
					foreach (char c in text)
						Characters.Add(new Character { Value = c, Run = elementRun, Paragraph = format });
				}
				previous = format;
			}
		}

		public TextRange TextRange
		{
			get { return new TextRange(this, 0, Characters.Count); }
		}
	}

	public class TextRange
	{
		private readonly TextFrame m_frame;
		private readonly int m_start;
		private int m_length;

		internal TextRange(TextFrame frame, int start, int length)
		{
			m_frame = frame;
			m_start = start;
			m_length = length;
		}

		private IEnumerable<Character> Range
		{
			get
			{
				if (m_length > 0)
					return m_frame.Characters.Skip(m_start).Take(m_length);
				// An empty range has the format of the character at (or before) its place.
				int count = m_frame.Characters.Count;
				return count == 0 ? Enumerable.Empty<Character>() : new[] { m_frame.Characters[Math.Min(m_start, count - 1)] };
			}
		}

		public string Text
		{
			get
			{
				var text = new StringBuilder();
				foreach (Character c in m_frame.Characters.Skip(m_start).Take(m_length))
					text.Append(c.Value);
				return text.ToString();
			}
			set
			{
				Character first = Range.DefaultIfEmpty(new Character { Run = m_frame.DefaultRun, Paragraph = new ParagraphFormatData() }).First();
				m_frame.Characters.RemoveRange(m_start, m_length);
				string text = value ?? string.Empty;
				m_frame.Characters.InsertRange(m_start, text.Select(c => new Character { Value = c, Run = first.Run, Paragraph = first.Paragraph }));
				m_length = text.Length;
			}
		}

		public Font Font
		{
			get
			{
				List<RunFormat> runs = Range.Select(c => c.Run).ToList();
				if (runs.Count == 0)
					runs.Add(m_frame.DefaultRun);
				return new Font(runs);
			}
		}

		public ParagraphFormat ParagraphFormat
		{
			get
			{
				List<ParagraphFormatData> paragraphs = Range.Select(c => c.Paragraph).Distinct().ToList();
				if (paragraphs.Count == 0)
					paragraphs.Add(new ParagraphFormatData());
				return new ParagraphFormat(paragraphs);
			}
		}

		/// <summary>1-based level of the range's first paragraph.</summary>
		public int IndentLevel
		{
			get { return ParagraphFormat.First.Level + 1; }
		}

		/// <summary>Start is 1-based; the range is cut at the end of the text.</summary>
		public TextRange Characters(int Start, int Length)
		{
			int count = m_length;
			int start = Math.Min(Math.Max(Start - 1, 0), count);
			return new TextRange(m_frame, m_start + start, Math.Max(0, Math.Min(Length, count - start)));
		}
	}

	public class Font
	{
		private readonly List<RunFormat> m_runs;

		internal Font(List<RunFormat> runs)
		{
			m_runs = runs;
		}

		private bool Same<T>(Func<RunFormat, T> value)
		{
			T first = value(m_runs[0]);
			return m_runs.All(r => Equals(value(r), first));
		}

		private MsoTriState State(Func<RunFormat, bool> value)
		{
			if (!Same(value))
				return MsoTriState.msoTriStateMixed;
			return value(m_runs[0]) ? MsoTriState.msoTrue : MsoTriState.msoFalse;
		}

		public string Name
		{
			get { return Same(r => r.Name) ? m_runs[0].Name : string.Empty; }
		}

		public float Size
		{
			get { return Same(r => r.Size) ? m_runs[0].Size : 0; }
		}

		public MsoTriState Bold
		{
			get { return State(r => r.Bold); }
		}

		public MsoTriState Italic
		{
			get { return State(r => r.Italic); }
		}

		public MsoTriState Underline
		{
			get { return State(r => r.Underline); }
		}

		/// <summary>The colour of the first character.</summary>
		public ColorFormat Color
		{
			get { return new ColorFormat(m_runs[0].Rgb); }
		}
	}

	public class ParagraphFormat
	{
		private readonly List<ParagraphFormatData> m_paragraphs;

		internal ParagraphFormat(List<ParagraphFormatData> paragraphs)
		{
			m_paragraphs = paragraphs;
		}

		internal ParagraphFormatData First
		{
			get { return m_paragraphs[0]; }
		}

		public PpParagraphAlignment Alignment
		{
			get { return m_paragraphs.All(p => p.Alignment == First.Alignment) ? First.Alignment : PpParagraphAlignment.ppAlignmentMixed; }
		}

		public BulletFormat Bullet
		{
			get { return new BulletFormat(m_paragraphs); }
		}
	}

	public class BulletFormat
	{
		private readonly List<ParagraphFormatData> m_paragraphs;

		internal BulletFormat(List<ParagraphFormatData> paragraphs)
		{
			m_paragraphs = paragraphs;
		}

		public MsoTriState Visible
		{
			get
			{
				bool first = m_paragraphs[0].Bullet != PpBulletType.ppBulletNone;
				if (m_paragraphs.Any(p => (p.Bullet != PpBulletType.ppBulletNone) != first))
					return MsoTriState.msoTriStateMixed;
				return first ? MsoTriState.msoTrue : MsoTriState.msoFalse;
			}
		}

		public PpBulletType Type
		{
			get { return m_paragraphs.All(p => p.Bullet == m_paragraphs[0].Bullet) ? m_paragraphs[0].Bullet : PpBulletType.ppBulletMixed; }
		}

		public PpNumberedBulletStyle Style
		{
			get { return m_paragraphs.All(p => p.Style == m_paragraphs[0].Style) ? m_paragraphs[0].Style : PpNumberedBulletStyle.ppBulletStyleMixed; }
		}

		/// <summary>The number of the first paragraph.</summary>
		public int Number
		{
			get { return m_paragraphs[0].Number; }
		}
	}
}
