namespace Belnotro.PowerPointConverter
{
	/// <summary>
	/// A movie of a slide, converted to FLV, with its place on the slide in points.
	/// </summary>
	public class PptVideo : PptMedia
	{
		public int X { get; set; }

		public int Y { get; set; }

		public int Z { get; set; }

		public int Width { get; set; }

		public int Height { get; set; }

		public override string ConvertTo
		{
			get { return "flv"; }
		}
	}
}
