namespace Belnotro.PowerPointConverter
{
	/// <summary>
	/// The background image file of a slide; Z is its place in the page's z-order.
	/// </summary>
	public class PptBackGround : IPowerPointType
	{
		public string Path { get; set; }

		public int Z { get; set; }
	}
}
