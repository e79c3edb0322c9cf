/*
 * Left, center or right alignment that Text saves from and loads into its font.
 */
namespace Belnotro.StoryBuilder
{
	public enum FontAlignment
	{
		Left,
		Center,
		Right
	}
}
