namespace Belnotro.PowerPointConverter
{
	/// <summary>
	/// A sound of a slide, converted to MP3.
	/// </summary>
	public class PptAudio : PptMedia
	{
		public override string ConvertTo
		{
			get { return "mp3"; }
		}
	}
}
