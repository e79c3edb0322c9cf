/*
 * Builds a story directory package fixed to Video mode, passing StoryPackageMode.Video and the
 * story to the base constructor.
 */
using Belnotro.Domain.Interfaces;

namespace Belnotro.Main.Management
{
	public sealed class StoryVideoPackage : StoryDirectoryPackage
	{
		#region Constructors

		public StoryVideoPackage(IStory story)
			: base(StoryPackageMode.Video, story)
		{
        }
		#endregion Construction
	}
}
