namespace Belnotro.Main.Management
{
    using System;
    using System.IO;

    using Belnotro.Domain.Management;
    using Belnotro.SessionTracking;

    public sealed partial class ApplicationManager
    {
        /// <summary>
        /// Name of the folder beside the program that holds the page transitions offered to the
        /// user.
        /// </summary>
        private const string DefaultTransitionsDirectoryName = "DefaultTransitions";

        /// <summary>
        /// Follows the current story, loads the page transitions and starts the session
        /// statistics with the licences found on this machine.
        /// </summary>
        protected override void Initialize()
        {
            StoryFileManager.StoryChanging += new EventHandler(StoryFileManager_StoryChanging);
            StoryFileManager.StoryChanged += new EventHandler(StoryFileManager_StoryChanged);

            LoadPageTransitions();

            SessionOperationService.Instance.Init();
            ExamineUserAccounts();
        }

        /// <summary>
        /// Reads every page transition file of the DefaultTransitions folder. A file that cannot
        /// be read is left out.
        /// </summary>
        private void LoadPageTransitions()
        {
            _pageTransitions.Clear();

            string directory = Path.Combine(FileManager.Current.ExecutionDirectory, DefaultTransitionsDirectoryName);
            if (!Directory.Exists(directory))
            {
                return;
            }

            foreach (string transitionFile in Directory.GetFiles(directory))
            {
                try
                {
                    _pageTransitions.Add(PageTransitionSerialization.Deserialize(transitionFile));
                }
                catch (Exception ex)
                {
                    FaultTracking.LogException(ex, "Unable to load page transition " + transitionFile);
                }
            }
        }
    }
}
