namespace Belnotro.PowerPointConverter
{
	/// <summary>
	/// A media file of a slide: Path is the source file and, after export, the converted file;
	/// FileName is the source name without extension; ConvertTo is the target extension.
	/// </summary>
	public abstract class PptMedia : IPowerPointType
	{
		public string Path { get; set; }

		public string FileName { get; set; }

		public abstract string ConvertTo { get; }
	}
}
