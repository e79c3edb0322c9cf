/*
 * Output targets: Fsp copies Main.exe, and Web copies the browser runtime files.
 */
namespace Belnotro.StoryBuilder
{
	public enum PublishFormat
	{
		Fsp,
		Web
	}
}
