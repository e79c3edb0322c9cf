using System;
using Belnotro.Main.Management;
using static Belnotro.Main.View.PathManagerApplication;

namespace Belnotro.Main.Service.Application
{
	/// <summary>
	/// Helper that checks whether a project is loaded and, when asked, creates a new one
	/// and sets up the path manager for it.
	/// </summary>
	[Obsolete("This will be removed in a future build")]
	public static class CurrentProject
	{
		[Obsolete("This will be removed in a future build. Fix accordingly.")]
		public static bool IsProjectLoaded(bool createIfNotLoaded)
		{
			bool projectLoaded = StoryFileManager.IsStoryLoaded;
			// When creation is requested, the result is true even if StoryFileManager.New fails,
			// and controls are enabled either way; the path manager is set up only for a project
			// that was created.
			if (createIfNotLoaded && !projectLoaded)
			{
				if (StoryFileManager.New())
				{
					PathManager.ProjectSetup();
				}
				PathManager.EnableControls();
				return true;
			}
			else
			{
				return projectLoaded;
			}

		}
	}
}
