// Part of the stand-in for the Office PowerPoint interop: reading helpers over the .pptx XML
// (a slide, notes page or master with its layout, master and theme).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
	internal static class Ooxml
	{
		public const string RelationshipsNamespace = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";

		public static OpenXmlElement Child(OpenXmlElement element, string localName)
		{
			return element == null ? null : element.ChildElements.FirstOrDefault(e => e.LocalName == localName);
		}

		public static string Attr(OpenXmlElement element, string localName, string namespaceUri = "")
		{
			if (element == null)
				return null;
			foreach (OpenXmlAttribute attribute in element.GetAttributes())
			{
				if (attribute.LocalName == localName && attribute.NamespaceUri == namespaceUri)
					return attribute.Value;
			}
			return null;
		}

		/// <summary>EMU to points, or the fallback when the value is absent.</summary>
		public static float Emu(string value, float fallback)
		{
			return value == null ? fallback : long.Parse(value, CultureInfo.InvariantCulture) / 12700f;
		}

		public static bool Flag(string value)
		{
			return value == "1" || value == "true";
		}

		/// <summary>Win32 RGB (red in the low byte) from hex RRGGBB.</summary>
		public static int Rgb(string hex)
		{
			int value = int.Parse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
			return ((value >> 16) & 0xFF) | (value & 0xFF00) | ((value & 0xFF) << 16);
		}
	}

	/// <summary>One slide, notes page or master: its XML, its layout and master, and its theme.</summary>
	internal class Sheet
	{
		public const int White = 0xFFFFFF;

		private static readonly Dictionary<string, string> sm_colorMap = new Dictionary<string, string>
		{
			{ "bg1", "lt1" }, { "tx1", "dk1" }, { "bg2", "lt2" }, { "tx2", "dk2" }
		};

		public Sheet(Presentation presentation, OpenXmlPart part, SlideMasterPart masterPart)
		{
			Presentation = presentation;
			Part = part;
			MasterPart = masterPart;
		}

		public Presentation Presentation { get; private set; }

		public OpenXmlPart Part { get; private set; }

		public SlideMasterPart MasterPart { get; private set; }

		public OpenXmlElement Tree
		{
			get { return Part == null ? null : Ooxml.Child(Ooxml.Child(Part.RootElement, "cSld"), "spTree"); }
		}

		public OpenXmlElement BackgroundElement
		{
			get { return Part == null ? null : Ooxml.Child(Ooxml.Child(Part.RootElement, "cSld"), "bg"); }
		}

		private OpenXmlElement Theme
		{
			get { return MasterPart != null && MasterPart.ThemePart != null ? MasterPart.ThemePart.RootElement : null; }
		}

		/// <summary>The sheet's background, else the master's; none is a white solid fill.</summary>
		public ShapeRange Background()
		{
			OpenXmlElement background = BackgroundElement;
			if (background == null && MasterPart != null)
				background = Ooxml.Child(Ooxml.Child(MasterPart.RootElement, "cSld"), "bg");

			FillFormat fill;
			OpenXmlElement reference = Ooxml.Child(background, "bgRef");
			if (reference != null)
				fill = FillFormat.Solid(Color(reference, White));
			else
				fill = FillFormat.From(this, Ooxml.Child(background, "bgPr"));

			var shape = new Shape(this, background, 1, Presentation.PageSetup.SlideWidth, Presentation.PageSetup.SlideHeight);
			return new ShapeRange(new List<Shape> { shape }, fill);
		}

		/// <summary>The colour an element holds (srgbClr, sysClr or a theme's schemeClr).</summary>
		public int Color(OpenXmlElement parent, int fallback)
		{
			if (parent == null)
				return fallback;
			foreach (OpenXmlElement color in parent.ChildElements)
			{
				switch (color.LocalName)
				{
					case "srgbClr":
						return Ooxml.Rgb(Ooxml.Attr(color, "val"));
					case "sysClr":
						return Ooxml.Rgb(Ooxml.Attr(color, "lastClr") ?? "000000");
					case "schemeClr":
						return SchemeColor(Ooxml.Attr(color, "val"), fallback);
				}
			}
			return fallback;
		}

		/// <summary>A colour of the theme's scheme (tx1, bg1, accent1, ...).</summary>
		public int SchemeColor(string name, int fallback)
		{
			string mapped;
			if (sm_colorMap.TryGetValue(name, out mapped))
				name = mapped;
			OpenXmlElement scheme = Theme == null ? null : Theme.Descendants().FirstOrDefault(e => e.LocalName == "clrScheme");
			return Color(Ooxml.Child(scheme, name), fallback);
		}

		/// <summary>A typeface, with the theme's +mj-/+mn- font references resolved.</summary>
		public string Font(string typeface)
		{
			if (typeface == null || !typeface.StartsWith("+", StringComparison.Ordinal))
				return typeface;
			string which = typeface.StartsWith("+mj", StringComparison.Ordinal) ? "majorFont" : "minorFont";
			OpenXmlElement font = Theme == null ? null : Theme.Descendants().FirstOrDefault(e => e.LocalName == which);
			return Ooxml.Attr(Ooxml.Child(font, "latin"), "typeface") ?? "Arial";
		}

		/// <summary>The text style of the master for a placeholder type: title, body or other.</summary>
		public OpenXmlElement MasterTextStyle(string placeholderType)
		{
			if (MasterPart == null)
				return null;
			string name = placeholderType == null ? "otherStyle" : Normalize(placeholderType) == "title" ? "titleStyle" : Normalize(placeholderType) == "body" ? "bodyStyle" : "otherStyle";
			return Ooxml.Child(Ooxml.Child(MasterPart.RootElement, "txStyles"), name);
		}

		/// <summary>
		/// The layout's, else the master's, placeholder a slide placeholder inherits its place from:
		/// the layout's by index (or type), the master's by type.
		/// </summary>
		public OpenXmlElement InheritedPlaceholder(string type, string index)
		{
			var slide = Part as SlidePart;
			if (slide != null && slide.SlideLayoutPart != null)
			{
				OpenXmlElement found = FindPlaceholder(slide.SlideLayoutPart.RootElement, type, index);
				if (found != null)
					return found;
			}
			return MasterPart == null || MasterPart == Part ? null : FindPlaceholder(MasterPart.RootElement, type, null);
		}

		private static OpenXmlElement FindPlaceholder(OpenXmlElement root, string type, string index)
		{
			OpenXmlElement tree = Ooxml.Child(Ooxml.Child(root, "cSld"), "spTree");
			if (tree == null)
				return null;
			foreach (OpenXmlElement shape in tree.ChildElements)
			{
				OpenXmlElement placeholder = Shape.PlaceholderOf(shape);
				if (placeholder == null)
					continue;
				if (index != null ? Ooxml.Attr(placeholder, "idx") == index : Normalize(Ooxml.Attr(placeholder, "type")) == Normalize(type))
					return shape;
			}
			return index != null ? FindPlaceholder(root, type, null) : null;
		}

		private static string Normalize(string type)
		{
			switch (type)
			{
				case null:
				case "obj":
				case "body":
				case "subTitle":
					return "body";
				case "ctrTitle":
					return "title";
				default:
					return type;
			}
		}
	}
}
