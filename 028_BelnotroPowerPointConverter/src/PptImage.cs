namespace Belnotro.PowerPointConverter
{
	/// <summary>
	/// A slide shape exported as an image file, with its place on the slide in points.
	/// </summary>
	public class PptImage : IPowerPointType
	{
		public string Path { get; set; }

		public int X { get; set; }

		public int Y { get; set; }

		public int Z { get; set; }

		public int Width { get; set; }

		public int Height { get; set; }
	}
}
