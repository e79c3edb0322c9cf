using System.Drawing;

namespace Belnotro.PowerPointConverter
{
	/// <summary>
	/// The text of a slide shape with its font and place in points. Alignment is the
	/// FontAlignment value as text: "0" left, "1" center, "2" right.
	/// </summary>
	public class PptText : IPowerPointType
	{
		public string Font { get; set; }

		public bool Bold { get; set; }

		public bool Italic { get; set; }

		public bool Underline { get; set; }

		public int Size { get; set; }

		public string Alignment { get; set; }

		public string Paragraph { get; set; }

		public Color Color { get; set; }

		public int X { get; set; }

		public int Y { get; set; }

		public int Z { get; set; }

		public int Width { get; set; }

		public int Height { get; set; }
	}
}
