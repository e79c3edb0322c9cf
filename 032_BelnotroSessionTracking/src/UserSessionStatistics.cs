/*
 * Collects usage counts for one user's session and turns them into a log record for upload. Some
 * counts are plain integers that callers set directly. Others are the Count of lists of story or
 * operation records that callers fill through the list properties. The constructor starts the
 * session clock, and EndSession fixes the duration. ToUserSessionTrackLog then reads Metrics,
 * which snapshots every count as a named ISessionMetric, and builds a UserSessionTrackLog.
 * EndSession should run before the conversion; otherwise the logged duration is zero, or whatever
 * an earlier EndSession left.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belnotro.AppCloud.ClientStatistics;

namespace Belnotro.SessionTracking {
    #region UserSessionStatistics

    /// <summary>
    /// Holds the counters and session timing, so one instance spans one user session from
    /// construction to EndSession.
    /// </summary>
    public class UserSessionStatistics {
        #region enclosed members
        /// <summary>
        /// Set by BeginSession and cleared by EndSession; EndSession checks it so that only the
        /// first end after a begin computes the duration.
        /// </summary>
        private bool isOpen;
        private DateTime startTime;
        private int numTemplatesDownloaded;
        private int numStoriesDownloaded;
        private int numStoriesOpened;
        private int numStoriesPreviewed;
        private int numComponentsAdded;
        private int numStorySearches;
        private int numTemplateSearches;
        private int numThemeSearches;
        private int numImageSearches;
        private int numVideoSearches;
        private int numAudioSearches;
        private int numComponentSearches;
        private int numAnimationSearches;
        private int numLocalDirectoryChanges;
        private int numHelpRequests;
        private int numOptionsEdits;

        /// <summary>
        /// Stays zero until EndSession runs, so a log built from a session that was never ended
        /// reports a duration of 0 seconds.
        /// </summary>
        private TimeSpan duration = TimeSpan.Zero;

        /// <summary>
        /// Defaults to true, so a session counts as a trial unless a caller sets it to false; the
        /// value is copied into IsTrialSession when logged.
        /// </summary>
        private bool isFreeTrial = true;

        private string userName = string.Empty;

        /// <summary>
        /// Each saved-story list is the only source of its matching NumXxxSaved count, so the
        /// number of records added here is the number reported.
        /// </summary>
        private List<StoryStatistics> savedFlyStories = new List<StoryStatistics>();
        private List<StoryStatistics> savedFullScreenStories = new List<StoryStatistics>();
        private List<StoryStatistics> savedWebStories = new List<StoryStatistics>();
        private List<StoryStatistics> savedCourseStories = new List<StoryStatistics>();
        private List<StoryStatistics> savedVideoStories = new List<StoryStatistics>();

        /// <summary>
        /// Shared-story counts are derived from these lists in the same way as the saved ones.
        /// </summary>
        private List<StoryStatistics> sharedWebStories = new List<StoryStatistics>();
        private List<StoryStatistics> sharedVideoStories = new List<StoryStatistics>();
        private List<StoryStatistics> sharedEmailStories = new List<StoryStatistics>();

        /// <summary>
        /// Its Count becomes the NumOperationsPerformed metric.
        /// </summary>
        private List<OperationStatistics> operationsPerformed = new List<OperationStatistics>();
        #endregion

        #region constructors
        /// <summary>
        /// Starts timing immediately, so StartTime is the construction time unless BeginSession is
        /// called again later.
        /// </summary>
        public UserSessionStatistics(string userName) {
            this.userName = userName;
            BeginSession();
        }
        #endregion


        #region public members
        public DateTime StartTime {
            get { return startTime; }
        }

        public TimeSpan Duration {
            get { return duration; }
        }

        /// <summary>
        /// Uses local time, and ToUserSessionTrackLog converts it to UTC. Calling this again
        /// reopens the session with a new start, but Duration keeps its old value until the next
        /// EndSession.
        /// </summary>
        public void BeginSession() {
            startTime = DateTime.Now;
            isOpen = true;
        }

        /// <summary>
        /// Duration is the wall-clock time since the last BeginSession. For example, a start at
        /// 10:00:00 and an end at 10:02:30 give 150 seconds.
        /// </summary>
        public void EndSession() {
            // A second call on a closed session returns here, so repeated ends do not lengthen the
            // recorded duration.
            if(!isOpen) {
                return;
            }
            this.duration = DateTime.Now - startTime;
            isOpen = false;
        }

        public bool IsOpen {
            get { return isOpen; }
        }

        public bool IsFreeTrial {
            get { return isFreeTrial; }
            set { isFreeTrial = value; }
        }

        public string UserName {
            get { return userName; }            
        }

        /// <summary>
        /// Builds a new list on every read, so each call is a snapshot of the current counts in a
        /// fixed order; changing it does not affect the statistics. Each metric object supplies the
        /// name used as MetricTypeKey in the log.
        /// </summary>
        public List<ISessionMetric> Metrics {
            get {
                List<ISessionMetric> metrics = new List<ISessionMetric>();
                metrics.Add(new NumTemplatesDownloadedMetric(NumTemplatesDownloaded));
                metrics.Add(new NumStoriesDownloadedMetric(NumStoriesDownloaded));
                metrics.Add(new NumStoriesOpenedMetric(NumStoriesOpened));
                metrics.Add(new NumStoriesPreviewedMetric(NumStoriesPreviewed));
                metrics.Add(new NumFlyStoriesSavedMetric(NumFlyStoriesSaved));
                metrics.Add(new NumFullScreenStoriesSavedMetric(NumFullScreenStoriesSaved));
                metrics.Add(new NumWebStoriesSavedMetric(NumWebStoriesSaved));
                metrics.Add(new NumCourseStoriesSavedMetric(NumCourseStoriesSaved));
                metrics.Add(new NumVideoStoriesSavedMetric(NumVideoStoriesSaved));
                metrics.Add(new NumWebStoriesSharedMetric(NumWebStoriesShared));
                metrics.Add(new NumVideoStoriesSharedMetric(NumVideoStoriesShared));
                metrics.Add(new NumEmailStoriesSharedMetric(NumEmailStoriesShared));
                metrics.Add(new NumComponentsAddedMetric(NumComponentsAdded));
                metrics.Add(new NumStorySearchesMetric(NumStorySearches));
                metrics.Add(new NumTemplateSearchesMetric(NumTemplateSearches));
                metrics.Add(new NumThemeSearchesMetric(NumThemeSearches));
                metrics.Add(new NumImageSearchesMetric(NumImageSearches));
                metrics.Add(new NumVideoSearchesMetric(NumVideoSearches));
                metrics.Add(new NumAudioSearchesMetric(NumAudioSearches));
                metrics.Add(new NumComponentSearchesMetric(NumComponentSearches));
                metrics.Add(new NumAnimationSearchesMetric(NumAnimationSearches));
                metrics.Add(new NumLocalDirectoryChangesMetric(NumLocalDirectoryChanges));
                metrics.Add(new NumOperationsPerformedMetric(NumOperationsPerformed));
                metrics.Add(new NumHelpRequestsMetric(NumHelpRequests));
                metrics.Add(new NumOptionsEditsMetric(NumOptionsEdits));
                return metrics;
            }
        }

        public int NumTemplatesDownloaded {
            get { return numTemplatesDownloaded; }
            set { numTemplatesDownloaded = value; }
        }

        public int NumStoriesDownloaded {
            get { return numStoriesDownloaded; }
            set { numStoriesDownloaded = value; }
        }

        public int NumStoriesOpened {
            get { return numStoriesOpened; }
            set { numStoriesOpened = value; }
        }

        /// <summary>
        /// These counts are read-only because they come from the record lists; to change one, add
        /// or remove records in the matching list.
        /// </summary>
        public int NumFlyStoriesSaved {
            get { return savedFlyStories.Count; }
        }

        public int NumFullScreenStoriesSaved {
            get { return savedFullScreenStories.Count; }
        }

        public int NumWebStoriesSaved {
            get { return savedWebStories.Count; }
        }

        public int NumCourseStoriesSaved {
            get { return savedCourseStories.Count; }
        }

        public int NumVideoStoriesSaved {
            get { return savedVideoStories.Count; }
        }

        public int NumWebStoriesShared {
            get { return sharedWebStories.Count; }
        }

        public int NumVideoStoriesShared {
            get { return sharedVideoStories.Count; }
        }

        public int NumEmailStoriesShared {
            get { return sharedEmailStories.Count; }
        }

        public int NumStoriesPreviewed {
            get { return numStoriesPreviewed; }
            set { numStoriesPreviewed = value; }
        }

        public int NumComponentsAdded {
            get { return numComponentsAdded; }
            set { numComponentsAdded = value; }
        }

        public int NumStorySearches {
            get { return numStorySearches; }
            set { numStorySearches = value; }
        }

        public int NumTemplateSearches {
            get { return numTemplateSearches; }
            set { numTemplateSearches = value; }
        }

        public int NumThemeSearches {
            get { return numThemeSearches; }
            set { numThemeSearches = value; }
        }

        public int NumImageSearches {
            get { return numImageSearches; }
            set { numImageSearches = value; }
        }

        public int NumVideoSearches {
            get { return numVideoSearches; }
            set { numVideoSearches = value; }
        }

        public int NumAudioSearches {
            get { return numAudioSearches; }
            set { numAudioSearches = value; }
        }

        public int NumComponentSearches {
            get { return numComponentSearches; }
            set { numComponentSearches = value; }
        }

        public int NumAnimationSearches {
            get { return numAnimationSearches; }
            set { numAnimationSearches = value; }
        }

        public int NumLocalDirectoryChanges {
            get { return numLocalDirectoryChanges; }
            set { numLocalDirectoryChanges = value; }
        }

        public int NumHelpRequests {
            get { return numHelpRequests; }
            set { numHelpRequests = value; }
        }

        public int NumOptionsEdits {
            get { return numOptionsEdits; }
            set { numOptionsEdits = value; }
        }

        /// <summary>
        /// Derived from the OperationsPerformed list, in the same way as the story counts.
        /// </summary>
        public int NumOperationsPerformed {
            get { return operationsPerformed.Count; }
        }

        /// <summary>
        /// Returns the live list rather than a copy, so callers add saved-story records through it
        /// and the matching count changes at once.
        /// </summary>
        public List<StoryStatistics> SavedFlyStories {
            get { return savedFlyStories; }
        }

        public List<StoryStatistics> SavedFullScreenStories {
            get { return savedFullScreenStories; }
        }

        public List<StoryStatistics> SavedWebStories {
            get { return savedWebStories; }
        }

        public List<StoryStatistics> SavedCourseStories {
            get { return savedCourseStories; }
        }

        public List<StoryStatistics> SavedVideoStories {
            get { return savedVideoStories; }
        }

        public List<StoryStatistics> SharedWebStories {
            get { return sharedWebStories; }
        }

        public List<StoryStatistics> SharedVideoStories {
            get { return sharedVideoStories; }
        }

        public List<StoryStatistics> SharedEmailStories {
            get { return sharedEmailStories; }
        }

        /// <summary>
        /// Also the live list; operations added here are counted in NumOperationsPerformed.
        /// </summary>
        public List<OperationStatistics> OperationsPerformed {
            get { return operationsPerformed; }
        }
        #endregion


        #region internal members
        /// <summary>
        /// Copies the session fields and one metric entry per item from Metrics into the upload
        /// record. The Metrics snapshot is taken at call time, so counts changed afterwards are not
        /// reflected.
        /// </summary>
        internal UserSessionTrackLog ToUserSessionTrackLog() {
            UserSessionTrackLog sessionLog = new UserSessionTrackLog();
            // ToUniversalTime converts the local StartTime to UTC, so the log carries a
            // zone-independent timestamp.
            sessionLog.StartTime = this.StartTime.ToUniversalTime();
            // Convert.ToInt32 on a double rounds to the nearest whole second, with halves going to
            // the even value: 150.4 s gives 150, 90.5 s gives 90 and 91.5 s gives 92.
            sessionLog.Duration = System.Convert.ToInt32(this.Duration.TotalSeconds);
            sessionLog.Username = this.UserName;
            sessionLog.IsTrialSession = IsFreeTrial;            

            List<UserSessionMetricTrackLog> metricLogs = new List<UserSessionMetricTrackLog>();
            foreach(ISessionMetric metric in this.Metrics) {
                UserSessionMetricTrackLog metricLog = new UserSessionMetricTrackLog();
                metricLog.MetricTypeKey = metric.Name;
                // This cast unboxes, so it throws InvalidCastException if a metric's Value holds
                // anything other than a boxed int.
                metricLog.CountValue = (int)metric.Value;
                metricLogs.Add(metricLog);
            }
            // Converted to an array because the log record exposes the metric logs as an array
            // property.
            sessionLog.UserSessionMetricTrackLogs = metricLogs.ToArray();
            return sessionLog;
        }
        #endregion
    }
    #endregion

    #region NumFlyStoriesSaved
    /// <summary>
    /// Passes the fixed key "NumFlyStoriesSaved" and the count to the base metric; this key is what
    /// appears as MetricTypeKey in the log.
    /// </summary>
    public class NumFlyStoriesSavedMetric : SessionMetric<int> {
        public NumFlyStoriesSavedMetric(int value) : base("NumFlyStoriesSaved", value) {}
    }
    #endregion

    #region NumHelpRequestsMetric
    /// <summary>
    /// Like the metric above, it pairs the fixed key "NumHelpRequests" with the count passed in.
    /// </summary>
    public class NumHelpRequestsMetric : SessionMetric<int> {
        public NumHelpRequestsMetric(int value) : base("NumHelpRequests", value) {}
    }
    #endregion
}
