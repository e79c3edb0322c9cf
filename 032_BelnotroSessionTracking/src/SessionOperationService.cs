/*
 * Counts user operations against the active user session and sends the collected machine and
 * session statistics to the client statistics service. One lazily created instance owns a
 * ConfigurationStatistics whose application session is the shared state every call reads or
 * updates. The expected order is Init to start the application session, a user session created
 * through AppSession.CreateUserSession, any number of PerformUserOp calls, then ReportStatistics
 * at shutdown, which closes the sessions and uploads. The static GetLicenseDetails helpers read
 * the cached user license and do not touch that state.
 */
using System;

using Belnotro.Domain.Interfaces;
using Belnotro.AppCloud.ClientStatistics;
using Belnotro.AppCloud.Services;
using Belnotro.AppCloud.Licensing;

namespace Belnotro.SessionTracking
{
	/// <summary>
	/// Provides the mechanism through which session statistics are
	/// communicated.
	/// </summary>
	public class SessionOperationService
	{
		/// <summary>
		/// Provides public access to commonly used operation names.
		/// </summary>
		public static class UserOps
		{
			/// <summary>
			/// PerformUserOp matches these exact, case-sensitive strings in its switch; a name not
			/// listed there changes no counter but is still logged as an operation.
			/// </summary>
			public const string OpenStory = "OpenStory";
			public const string PreviewStory = "PreviewStory";
			public const string SaveFlyStory = "SaveFlyStory";
			public const string SaveFullScreenStory = "SaveFullScreenStory";
			public const string SaveWebStory = "SaveWebStory";
			public const string SaveCourseStory = "SaveCourseStory";
			public const string SaveVideoStory = "SaveVideoStory";
			public const string ShareWebStory = "ShareWebStory";
			public const string ShareVideoStory = "ShareVideoStory";
			public const string ShareEmailStory = "ShareEmailStory";
			public const string DownloadStory = "DownloadStory";
			public const string DownloadTemplate = "DownloadTemplate";
			public const string ChangeLocalDirectory = "ChangeLocalDirectory";
			public const string EditOptions = "EditOptions";
			public const string AddComponent = "AddComponent";
			public const string SearchStories = "SearchStories";
			public const string SearchTemplates = "SearchTemplates";
			public const string SearchThemes = "SearchThemes";
			public const string SearchImages = "SearchImages";
			public const string SearchVideos = "SearchVideos";
			public const string SearchAudios = "SearchAudios";
			public const string SearchComponents = "SearchComponents";
			public const string SearchAnimations = "SearchAnimations";
			public const string RequestHelp = "RequestHelp";
		}

		private static SessionOperationService sm_instance; 
		/// <summary>
		/// Created on first read and reused afterwards, so every caller shares the same statistics.
		/// </summary>
		public static SessionOperationService Instance
		{
			get
			{
				if (sm_instance == null)
					sm_instance = new SessionOperationService();

				return sm_instance;
			}
		}

		/// <summary>
		/// Same result as the fuller overload, with the user and group ids discarded.
		/// </summary>
		public static void GetLicenseDetails(string username, out bool usingPaidLicense, out int numberDaysLeft)
		{
			int uid;
			int gid;

			GetLicenseDetails(username, out uid, out gid, out usingPaidLicense, out numberDaysLeft);
		}

		/// <summary>
		/// The user and group ids are always returned as -1; only the license type and expiry are
		/// used.
		/// </summary>
		public static void GetLicenseDetails(string username, out int userId, out int groupId, out bool usingPaidLicense, out int numberDaysLeft)
		{
			ClientLicense license = CachedLicenseManager.GetUserLicense(username);
			userId = -1;
			groupId = -1;
			usingPaidLicense = license.LicenseType == LicenseType.Paid;

			// Days truncates toward zero, so a remaining 2 days 5 hours gives 2, and since
			// TotalDays of about 2.21 exceeds 2 the result becomes 3; exactly 3 days stays 3, and
			// an expired span of -1.5 days stays -1 because -1.5 is not greater.
			TimeSpan ts = license.ExpirationDate - DateTime.UtcNow;
			numberDaysLeft = ts.Days;
			// account for partial days
			if (ts.TotalDays > numberDaysLeft)
				numberDaysLeft = numberDaysLeft + 1;
		}

		private ConfigurationStatistics m_configStatistics;

		private SessionOperationService()
		{
			m_configStatistics = new ConfigurationStatistics();
		}

		/// <summary>
		/// Must run before PerformUserOp, which ignores every operation while the application
		/// session is not open.
		/// </summary>
		public void Init()
		{
			m_configStatistics.AppSession.BeginSession();
		}

		/// <summary>
		/// Records nothing unless the application session is open and an open active user session
		/// exists, yet returns true in every case, so the result cannot tell whether the operation
		/// was counted.
		/// </summary>
		public bool PerformUserOp(string opName, object opArgs)
		{
			if (AppSession.IsOpen && AppSession.ActiveUserSession != null && AppSession.ActiveUserSession.IsOpen)
			{
				// Holds the argument logged with the operation: opArgs itself when it is a string,
				// replaced by the story name in the save and share cases, and null otherwise.
				string opNameArg = opArgs as string; // init for most ops

				switch (opName)
				{
					case UserOps.OpenStory:
						AppSession.ActiveUserSession.NumStoriesOpened += 1;
						break;
					case UserOps.PreviewStory:
						AppSession.ActiveUserSession.NumStoriesPreviewed += 1;
						break;
					// Each save and share case does the same work on a different list: when opArgs
					// is an IStory it adds a StoryStatistics with the page count and new-story
					// flag and logs the story name; any other argument adds no entry.
					case UserOps.SaveFlyStory:
						{
							IStory story = opArgs as IStory;
							if (story != null)
							{
								// A story counts as new when its SourcePath is null or empty, as
								// IsNewStory checks.
								StoryStatistics sstat = new StoryStatistics(this.IsNewStory(story));
								sstat.NumPages = story.PageCount; // record the number of pages

								AppSession.ActiveUserSession.SavedFlyStories.Add(sstat);
								opNameArg = story.StoryName;
							}
						}
						break;
					case UserOps.SaveFullScreenStory:
						{
							IStory story = opArgs as IStory;
							if (story != null)
							{
								StoryStatistics sstat = new StoryStatistics(this.IsNewStory(story));
								sstat.NumPages = story.PageCount; // record the number of pages
								AppSession.ActiveUserSession.SavedFullScreenStories.Add(sstat);
								opNameArg = story.StoryName;
							}
						}
						break;
					case UserOps.SaveWebStory:
						{
							IStory story = opArgs as IStory;
							if (story != null)
							{
								StoryStatistics sstat = new StoryStatistics(this.IsNewStory(story));
								sstat.NumPages = story.PageCount; // record the number of pages
								AppSession.ActiveUserSession.SavedWebStories.Add(sstat);
								opNameArg = story.StoryName;
							}
						}
						break;
					case UserOps.SaveCourseStory:
						{
							IStory story = opArgs as IStory;
							if (story != null)
							{
								StoryStatistics sstat = new StoryStatistics(this.IsNewStory(story));
								sstat.NumPages = story.PageCount; // record the number of pages
								AppSession.ActiveUserSession.SavedCourseStories.Add(sstat);
								opNameArg = story.StoryName;
							}
						}
						break;
					case UserOps.SaveVideoStory:
						{
							IStory story = opArgs as IStory;
							if (story != null)
							{
								StoryStatistics sstat = new StoryStatistics(this.IsNewStory(story));
								sstat.NumPages = story.PageCount; // record the number of pages
								AppSession.ActiveUserSession.SavedVideoStories.Add(sstat);
								opNameArg = story.StoryName;
							}
						}
						break;
					case UserOps.ShareWebStory:
						{
							IStory story = opArgs as IStory;
							if (story != null)
							{
								StoryStatistics sstat = new StoryStatistics(this.IsNewStory(story));
								sstat.NumPages = story.PageCount; // record the number of pages
								AppSession.ActiveUserSession.SharedWebStories.Add(sstat);
								opNameArg = story.StoryName;
							}
						}
						break;
					case UserOps.ShareVideoStory:
						{
							IStory story = opArgs as IStory;
							if (story != null)
							{
								StoryStatistics sstat = new StoryStatistics(this.IsNewStory(story));
								sstat.NumPages = story.PageCount; // record the number of pages
								AppSession.ActiveUserSession.SharedVideoStories.Add(sstat);
								opNameArg = story.StoryName;
							}
						}
						break;
					case UserOps.ShareEmailStory:
						{
							IStory story = opArgs as IStory;
							if (story != null)
							{
								StoryStatistics sstat = new StoryStatistics(this.IsNewStory(story));
								sstat.NumPages = story.PageCount; // record the number of pages
								AppSession.ActiveUserSession.SharedEmailStories.Add(sstat);
								opNameArg = story.StoryName;
							}
						}
						break;
					case UserOps.DownloadStory:
						AppSession.ActiveUserSession.NumStoriesDownloaded += 1;
						break;
					case UserOps.DownloadTemplate:
						AppSession.ActiveUserSession.NumTemplatesDownloaded += 1;
						break;
					case UserOps.ChangeLocalDirectory:
						AppSession.ActiveUserSession.NumLocalDirectoryChanges += 1;
						break;
					case UserOps.EditOptions:
						AppSession.ActiveUserSession.NumOptionsEdits += 1;
						break;
					case UserOps.AddComponent:
						AppSession.ActiveUserSession.NumComponentsAdded += 1;
						break;
					case UserOps.SearchStories:
						AppSession.ActiveUserSession.NumStorySearches += 1;
						break;
					case UserOps.SearchTemplates:
						AppSession.ActiveUserSession.NumTemplateSearches += 1;
						break;
					case UserOps.SearchThemes:
						AppSession.ActiveUserSession.NumThemeSearches += 1;
						break;
					case UserOps.SearchImages:
						AppSession.ActiveUserSession.NumImageSearches += 1;
						break;
					case UserOps.SearchVideos:
						AppSession.ActiveUserSession.NumVideoSearches += 1;
						break;
					case UserOps.SearchAudios:
						AppSession.ActiveUserSession.NumAudioSearches += 1;
						break;
					case UserOps.SearchComponents:
						AppSession.ActiveUserSession.NumComponentSearches += 1;
						break;
					case UserOps.SearchAnimations:
						AppSession.ActiveUserSession.NumAnimationSearches += 1;
						break;
					case UserOps.RequestHelp:
						AppSession.ActiveUserSession.NumHelpRequests += 1;
						break;
				}

				// Null here means opArgs was neither a string nor an IStory, so an empty argument
				// is logged instead.
				if (opNameArg == null)
					opNameArg = string.Empty;

				// always record the operation itself
				OperationStatistics os = new OperationStatistics(opName, opNameArg);
				// Added for every operation passing the session check, including names the switch
				// does not recognise.
				AppSession.ActiveUserSession.OperationsPerformed.Add(os);
			}

			return true;
		}

		public ConfigurationStatistics Configuration
		{
			get { return m_configStatistics; }
		}

		/// <summary>
		/// Shortcut to the session inside Configuration; both properties reach the same object.
		/// </summary>
		public AppSessionStatistics AppSession
		{
			get { return m_configStatistics.AppSession; }
		}

		/// <summary>
		/// Meant for shutdown: it closes the sessions before building the log, so Duration is
		/// filled in and any active user session is ended first.
		/// </summary>
		public void ReportStatistics()
		{
			// EndSession does nothing when the session is already closed, so a second call resends
			// the same data with the earlier duration.
			m_configStatistics.AppSession.EndSession();

			try
			{
				ClientStatisticsRequest request = new ClientStatisticsRequest(m_configStatistics.ToMachineTrackLog());

				ClientStatisticsService service = new ClientStatisticsService();
				service.LogStatistics(request);
			}
			catch (Exception ex)
			{
				// Failures while building or sending the request are logged and swallowed, so the
				// statistics are lost but the caller sees no exception.
				Belnotro.FaultTracking.LogException(ex);
			}
		}

		private bool IsNewStory(IStory story)
		{
			return string.IsNullOrEmpty(story.SourcePath);
		}
	}
}
