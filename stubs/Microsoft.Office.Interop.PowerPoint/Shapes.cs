// Stand-in for the shape objects of the Office PowerPoint interop (Shapes, ShapeRange, Shape,
// LinkFormat, FillFormat, ColorFormat), read from a slide's shape tree in a .pptx. What only
// PowerPoint can render, a shape's picture for Export, is a blank image of the exported size; a
// picture shape draws its own image into it.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
	public class Shapes : IEnumerable<Shape>
	{
		private readonly List<Shape> m_shapes = new List<Shape>();

		internal Shapes(Sheet sheet)
		{
			OpenXmlElement tree = sheet != null ? sheet.Tree : null;
			if (tree != null)
			{
				foreach (OpenXmlElement element in tree.ChildElements)
				{
					// Shapes wrapped in mc:AlternateContent, or of any other element, are left out
					// here, where PowerPoint lists them with the rest.
					switch (element.LocalName)
					{
						case "sp":
						case "pic":
						case "grpSp":
						case "graphicFrame":
						case "cxnSp":
							m_shapes.Add(new Shape(sheet, element, m_shapes.Count + 1));
							break;
					}
				}
			}
		}

		public int Count
		{
			get { return m_shapes.Count; }
		}

		/// <summary>1-based, in z-order.</summary>
		public Shape this[int index]
		{
			get { return m_shapes[index - 1]; }
		}

		public MsoTriState HasTitle
		{
			get { return Title != null ? MsoTriState.msoTrue : MsoTriState.msoFalse; }
		}

		/// <summary>The title placeholder, or null.</summary>
		public Shape Title
		{
			get { return m_shapes.FirstOrDefault(s => s.PlaceholderType == "title" || s.PlaceholderType == "ctrTitle"); }
		}

		public ShapeRange Range(int index)
		{
			Shape shape = this[index];
			return new ShapeRange(new List<Shape> { shape }, shape.Fill);
		}

		public IEnumerator<Shape> GetEnumerator()
		{
			return m_shapes.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	public class ShapeRange
	{
		private readonly List<Shape> m_shapes;

		internal ShapeRange(List<Shape> shapes, FillFormat fill)
		{
			m_shapes = shapes;
			Fill = fill;
		}

		public Shape this[int index]
		{
			get { return m_shapes[index - 1]; }
		}

		public FillFormat Fill { get; private set; }

		public TextFrame TextFrame
		{
			get { return m_shapes[0].TextFrame; }
		}
	}

	public class Shape
	{
		private static readonly string[] sm_mediaElements = { "videoFile", "quickTimeFile", "audioFile", "wavAudioFile", "audioCd" };

		private readonly Sheet m_sheet;
		private readonly OpenXmlElement m_element;
		private readonly int m_z;
		private readonly RectangleF m_bounds;
		private TextFrame m_textFrame;

		internal Shape(Sheet sheet, OpenXmlElement element, int z)
		{
			m_sheet = sheet;
			m_element = element;
			m_z = z;
			OpenXmlElement transform = Transform(element);
			if (transform == null && Placeholder != null)
				transform = Transform(sheet.InheritedPlaceholder(PlaceholderType, Ooxml.Attr(Placeholder, "idx")));
			OpenXmlElement offset = Ooxml.Child(transform, "off");
			OpenXmlElement extent = Ooxml.Child(transform, "ext");
			m_bounds = new RectangleF(
				Ooxml.Emu(Ooxml.Attr(offset, "x"), 0), Ooxml.Emu(Ooxml.Attr(offset, "y"), 0),
				Ooxml.Emu(Ooxml.Attr(extent, "cx"), 0), Ooxml.Emu(Ooxml.Attr(extent, "cy"), 0));
		}

		/// <summary>A shape of a given size with no XML geometry (a background).</summary>
		internal Shape(Sheet sheet, OpenXmlElement element, int z, float width, float height)
		{
			m_sheet = sheet;
			m_element = element;
			m_z = z;
			m_bounds = new RectangleF(0, 0, width, height);
		}

		private static OpenXmlElement Transform(OpenXmlElement element)
		{
			if (element == null)
				return null;
			foreach (OpenXmlElement child in element.ChildElements)
			{
				if (child.LocalName == "xfrm")
					return child;
				if (child.LocalName == "spPr" || child.LocalName == "grpSpPr")
					return Ooxml.Child(child, "xfrm");
			}
			return null;
		}

		/// <summary>The nvPr of a shape element (inside nvSpPr, nvPicPr, ...).</summary>
		private static OpenXmlElement NonVisual(OpenXmlElement element)
		{
			OpenXmlElement properties = element == null ? null : element.ChildElements.FirstOrDefault(e => e.LocalName.StartsWith("nv", StringComparison.Ordinal));
			return Ooxml.Child(properties, "nvPr");
		}

		internal static OpenXmlElement PlaceholderOf(OpenXmlElement element)
		{
			return Ooxml.Child(NonVisual(element), "ph");
		}

		internal OpenXmlElement Placeholder
		{
			get { return PlaceholderOf(m_element); }
		}

		internal string PlaceholderType
		{
			get { return Placeholder == null ? null : Ooxml.Attr(Placeholder, "type") ?? "obj"; }
		}

		private OpenXmlElement Media
		{
			get
			{
				OpenXmlElement nonVisual = m_element.LocalName == "pic" ? NonVisual(m_element) : null;
				return nonVisual == null ? null : nonVisual.ChildElements.FirstOrDefault(e => sm_mediaElements.Contains(e.LocalName));
			}
		}

		public MsoShapeType Type
		{
			get
			{
				switch (m_element.LocalName)
				{
					case "pic":
						if (Media != null)
							return MsoShapeType.msoMedia;
						return Placeholder != null ? MsoShapeType.msoPlaceholder : MsoShapeType.msoPicture;
					case "grpSp":
						return MsoShapeType.msoGroup;
					case "cxnSp":
						return MsoShapeType.msoLine;
					case "graphicFrame":
						string uri = Ooxml.Attr(m_element.Descendants().FirstOrDefault(e => e.LocalName == "graphicData"), "uri") ?? string.Empty;
						if (uri.EndsWith("/table", StringComparison.Ordinal))
							return MsoShapeType.msoTable;
						return uri.EndsWith("/chart", StringComparison.Ordinal) ? MsoShapeType.msoChart : MsoShapeType.msoEmbeddedOLEObject;
					default:
						if (Placeholder != null)
							return MsoShapeType.msoPlaceholder;
						return Ooxml.Flag(Ooxml.Attr(Ooxml.Child(Ooxml.Child(m_element, "nvSpPr"), "cNvSpPr"), "txBox")) ? MsoShapeType.msoTextBox : MsoShapeType.msoAutoShape;
				}
			}
		}

		public PpMediaType MediaType
		{
			get
			{
				OpenXmlElement media = Media;
				if (media == null)
					throw new InvalidOperationException("The shape is not a media object.");
				return media.LocalName == "videoFile" || media.LocalName == "quickTimeFile" ? PpMediaType.ppMediaTypeMovie : PpMediaType.ppMediaTypeSound;
			}
		}

		/// <summary>Auto shapes and placeholders (sp elements) have a text frame, empty or not.</summary>
		public MsoTriState HasTextFrame
		{
			get { return m_element.LocalName == "sp" ? MsoTriState.msoTrue : MsoTriState.msoFalse; }
		}

		public TextFrame TextFrame
		{
			get
			{
				if (m_element == null || m_element.LocalName != "sp")
					throw new InvalidOperationException("The shape has no text frame.");
				return m_textFrame ?? (m_textFrame = new TextFrame(m_sheet, Ooxml.Child(m_element, "txBody"), PlaceholderType));
			}
		}

		public MsoAutoShapeType AutoShapeType
		{
			// Every shape that is not a group reports a rectangle in this stub; PowerPoint gives
			// the shape's actual geometry, such as an oval.
			get { return m_element.LocalName == "grpSp" ? MsoAutoShapeType.msoShapeMixed : MsoAutoShapeType.msoShapeRectangle; }
		}

		public string Name
		{
			get
			{
				OpenXmlElement properties = m_element == null ? null : m_element.ChildElements.FirstOrDefault(e => e.LocalName.StartsWith("nv", StringComparison.Ordinal));
				return Ooxml.Attr(Ooxml.Child(properties, "cNvPr"), "name") ?? string.Empty;
			}
		}

		public float Left
		{
			get { return m_bounds.X; }
		}

		public float Top
		{
			get { return m_bounds.Y; }
		}

		public float Width
		{
			get { return m_bounds.Width; }
		}

		public float Height
		{
			get { return m_bounds.Height; }
		}

		public int ZOrderPosition
		{
			get { return m_z; }
		}

		internal FillFormat Fill
		{
			get { return FillFormat.From(m_sheet, Ooxml.Child(m_element, "spPr")); }
		}

		public LinkFormat LinkFormat
		{
			get
			{
				OpenXmlElement media = Media;
				if (media == null)
					throw new InvalidOperationException("The shape is not linked.");
				string id = Ooxml.Attr(media, "link", Ooxml.RelationshipsNamespace) ?? Ooxml.Attr(media, "embed", Ooxml.RelationshipsNamespace);
				return new LinkFormat(MediaPath(id));
			}
		}

		/// <summary>
		/// A linked file's full path (relative links start at the presentation's folder). Media
		/// stored inside the file is copied out to a temporary folder under its own name.
		/// </summary>
		private string MediaPath(string id)
		{
			OpenXmlPart part = m_sheet.Part;
			ExternalRelationship external = part.ExternalRelationships.FirstOrDefault(r => r.Id == id);
			if (external != null)
			{
				Uri uri = external.Uri;
				return uri.IsAbsoluteUri ? uri.LocalPath : Path.GetFullPath(Path.Combine(m_sheet.Presentation.Directory, Uri.UnescapeDataString(uri.OriginalString)));
			}

			DataPartReferenceRelationship reference = part.DataPartReferenceRelationships.FirstOrDefault(r => r.Id == id);
			Uri partUri = reference != null ? reference.DataPart.Uri : part.GetPartById(id).Uri;
			string directory = Path.Combine(Path.GetTempPath(), "pptmedia-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(directory);
			string file = Path.Combine(directory, Path.GetFileName(partUri.OriginalString));
			using (Stream source = reference != null ? reference.DataPart.GetStream() : part.GetPartById(id).GetStream())
			using (Stream target = File.Create(file))
			{
				source.CopyTo(target);
			}
			return file;
		}

		/// <summary>
		/// Writes the shape's picture, scaled as the slide would be to ScaleWidth x ScaleHeight:
		/// blank (transparent where the format allows, else white); a picture shape's own image is
		/// drawn into it.
		/// </summary>
		public void Export(string PathName, PpShapeFormat Filter, int ScaleWidth, int ScaleHeight, PpExportMode ExportMode)
		{
			// ExportMode is ignored here, unlike PowerPoint, which uses it to decide how
			// ScaleWidth and ScaleHeight apply.
			PageSetup page = m_sheet.Presentation.PageSetup;
			int width = Math.Max(1, (int)Math.Round(ScaleWidth > 0 ? Width * ScaleWidth / page.SlideWidth : Width));
			int height = Math.Max(1, (int)Math.Round(ScaleHeight > 0 ? Height * ScaleHeight / page.SlideHeight : Height));
			using (var bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb))
			{
				using (Graphics graphics = Graphics.FromImage(bitmap))
				{
					graphics.Clear(Filter == PpShapeFormat.ppShapeFormatPNG ? System.Drawing.Color.Transparent : System.Drawing.Color.White);
					string embed = m_element != null && m_element.LocalName == "pic" ? Ooxml.Attr(m_element.Descendants().FirstOrDefault(e => e.LocalName == "blip"), "embed", Ooxml.RelationshipsNamespace) : null;
					if (embed != null)
					{
						using (Stream stream = m_sheet.Part.GetPartById(embed).GetStream())
						using (Image image = Image.FromStream(stream))
						{
							graphics.DrawImage(image, 0, 0, width, height);
						}
					}
				}
				bitmap.Save(PathName, Format(Filter));
			}
		}

		private static ImageFormat Format(PpShapeFormat filter)
		{
			switch (filter)
			{
				case PpShapeFormat.ppShapeFormatJPG:
					return ImageFormat.Jpeg;
				case PpShapeFormat.ppShapeFormatGIF:
					return ImageFormat.Gif;
				case PpShapeFormat.ppShapeFormatBMP:
					return ImageFormat.Bmp;
				default:
					return ImageFormat.Png;
			}
		}
	}

	public class LinkFormat
	{
		internal LinkFormat(string sourceFullName)
		{
			SourceFullName = sourceFullName;
		}

		public string SourceFullName { get; private set; }
	}

	public class ColorFormat
	{
		internal ColorFormat(int rgb)
		{
			RGB = rgb;
		}

		/// <summary>Win32 RGB: red in the low byte.</summary>
		public int RGB { get; private set; }
	}

	public class FillFormat
	{
		public MsoTriState Visible { get; private set; }

		public MsoFillType Type { get; private set; }

		public ColorFormat ForeColor { get; private set; }

		public ColorFormat BackColor { get; private set; }

		public MsoGradientStyle GradientStyle { get; private set; }

		internal static FillFormat Solid(int rgb)
		{
			return new FillFormat
			{
				Visible = MsoTriState.msoTrue,
				Type = MsoFillType.msoFillSolid,
				ForeColor = new ColorFormat(rgb),
				BackColor = new ColorFormat(Sheet.White),
				GradientStyle = MsoGradientStyle.msoGradientHorizontal
			};
		}

		/// <summary>
		/// The fill an element (spPr, bgPr) holds; none is a white solid fill. A linear gradient
		/// running across (near 0 or 180 degrees) is vertical, one running down is horizontal.
		/// </summary>
		internal static FillFormat From(Sheet sheet, OpenXmlElement properties)
		{
			// A shape with no fill element in spPr gets solid white in this stub; PowerPoint takes
			// such a fill from the shape's style and the theme.
			FillFormat fill = Solid(Sheet.White);
			if (properties == null)
				return fill;
			foreach (OpenXmlElement element in properties.ChildElements)
			{
				switch (element.LocalName)
				{
					case "noFill":
						fill.Visible = MsoTriState.msoFalse;
						return fill;
					case "solidFill":
						fill.ForeColor = new ColorFormat(sheet.Color(element, Sheet.White));
						return fill;
					case "gradFill":
						fill.Type = MsoFillType.msoFillGradient;
						List<OpenXmlElement> stops = element.Descendants().Where(e => e.LocalName == "gs").ToList();
						if (stops.Count > 0)
						{
							fill.ForeColor = new ColorFormat(sheet.Color(stops[0], Sheet.White));
							fill.BackColor = new ColorFormat(sheet.Color(stops[stops.Count - 1], Sheet.White));
						}
						OpenXmlElement linear = Ooxml.Child(element, "lin");
						if (linear == null)
						{
							fill.GradientStyle = MsoGradientStyle.msoGradientFromCenter;
						}
						else
						{
							long degrees = long.Parse(Ooxml.Attr(linear, "ang") ?? "0") / 60000 % 180;
							fill.GradientStyle = degrees < 45 || degrees > 135 ? MsoGradientStyle.msoGradientVertical : MsoGradientStyle.msoGradientHorizontal;
						}
						return fill;
					case "blipFill":
						fill.Type = MsoFillType.msoFillPicture;
						return fill;
					case "pattFill":
						fill.Type = MsoFillType.msoFillPatterned;
						fill.ForeColor = new ColorFormat(sheet.Color(Ooxml.Child(element, "fgClr"), 0));
						fill.BackColor = new ColorFormat(sheet.Color(Ooxml.Child(element, "bgClr"), Sheet.White));
						return fill;
				}
			}
			return fill;
		}
	}
}
