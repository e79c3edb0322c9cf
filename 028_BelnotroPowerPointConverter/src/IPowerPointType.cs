namespace Belnotro.PowerPointConverter
{
	/// <summary>
	/// Marks the items read from a slide (background, text, image, audio, video) before they
	/// become page components.
	/// </summary>
	public interface IPowerPointType
	{
	}
}
