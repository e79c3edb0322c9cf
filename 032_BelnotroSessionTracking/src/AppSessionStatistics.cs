using System;
using System.Collections.Generic;
using Belnotro.AppCloud.ClientStatistics;

namespace Belnotro.SessionTracking
{
	/// <summary>
	/// Statistics for a single application run, holding the user sessions that took place within
	/// it.
	/// </summary>
	public class AppSessionStatistics
	{
		bool isOpen;
		TimeSpan duration = TimeSpan.Zero;
		/// <summary>
		/// Local time; it is converted to UTC only when reported.
		/// </summary>
		DateTime startTime;
        // list of user sessions that occur during the application session
        List<UserSessionStatistics> userSessions = new List<UserSessionStatistics>();

		int numNewUsersRegistered;
		int numExistingUsersAdded;
        int numTrialUsersUpgraded;

        UserSessionStatistics activeUserSession;

		public AppSessionStatistics()
		{
		}

		public DateTime StartTime
		{
			get { return startTime; }
		}

		public TimeSpan Duration
		{
			get { return duration; }
		}

		public List<ISessionMetric> Metrics
		{
			get
			{
				List<ISessionMetric> metrics = new List<ISessionMetric>();
				metrics.Add(new NumNewUsersRegisteredMetric(this.NumNewUsersRegistered));
				metrics.Add(new NumExistingUsersAddedMetric(this.NumExistingUsersAdded));
				metrics.Add(new NumTrialUsersUpgradedMetric(this.NumTrialUsersUpgraded));
				return metrics;
			}
		 }

		/// <summary>
		/// Starts running the session.  To be called once at the start of the application.
		/// </summary>
		public void BeginSession()
		{
			// Calling this again restarts the clock without clearing the counters or user
			// sessions.
			this.startTime = DateTime.Now;
			this.isOpen = true;
		}

		/// <summary>
		/// Stops running the session.  To be called once at the application shutdown.
		/// </summary>
		public void EndSession()
		{
			// A repeated call does nothing, so the duration is fixed by the first call.
			if (!this.isOpen)
				return;

			// when closing the application, close any dangling user sessions.
			if (this.activeUserSession != null)
			{
				this.activeUserSession.EndSession();
				this.activeUserSession = null;
			}

			// Measured with local time, so a clock or daylight-saving change during the run skews
			// the duration.
			this.duration = DateTime.Now - this.startTime;
			this.isOpen = false;
		}

		/// <summary>
		/// Determines whether the current application session is open.
		/// </summary>
		/// <value><c>true</c> if this instance is open; otherwise, <c>false</c>.</value>
		public bool IsOpen
		{
			get { return this.isOpen; }
		}

		public int NumNewUsersRegistered
		{
			get { return numNewUsersRegistered; }
			set { numNewUsersRegistered = value; }
		}

		public int NumExistingUsersAdded
		{
			get { return numExistingUsersAdded; }
			set { numExistingUsersAdded = value; }
		}

		public int NumTrialUsersUpgraded
		{
			get { return numTrialUsersUpgraded; }
			set { numTrialUsersUpgraded = value; }
		}

		public List<UserSessionStatistics> UserSessions
		{
			get { return this.userSessions; }
		}

		/// <summary>
		/// Creates a new user session on an as-needed basis.  All operations performed
		/// in the application afterwards are assumed to be done by that user until
		/// the user is changed.
		/// </summary>
		/// <param name="userName">Name of the user.</param>
		public UserSessionStatistics CreateUserSession(string userName)
		{
			// Only one user session is active at a time; switching users closes the previous
			// session but keeps it in the list for reporting.
			if (this.activeUserSession != null)
			{
				this.activeUserSession.EndSession();
				this.activeUserSession = null;
			}

			UserSessionStatistics uss = new UserSessionStatistics(userName);
			this.activeUserSession = uss;
			this.userSessions.Add(uss);
			return uss;
		}

		public UserSessionStatistics ActiveUserSession
		{
			get { return this.activeUserSession; }
		}

		internal SessionTrackLog ToSessionTrackLog()
		{
			SessionTrackLog stl = new SessionTrackLog();
			stl.ExistingUserRegistrationCount = this.NumExistingUsersAdded;
			stl.NewUserRegistrationCount = this.NumNewUsersRegistered;
            stl.TrialUserUpgradedCount = this.NumTrialUsersUpgraded;
			// Sent as UTC so that machines in different time zones line up.
			stl.StartTime = this.StartTime.ToUniversalTime(); // send UTC time
			// Whole seconds, rounded to the nearest; for example 90.6 s is sent as 91.
			stl.Duration = Convert.ToInt32(this.Duration.TotalSeconds);

			List<UserSessionTrackLog> usl = new List<UserSessionTrackLog>();
			// Sessions are reported in the order they were created, including ones that have
			// ended.
			foreach (UserSessionStatistics uss in this.UserSessions)
			{
				usl.Add(uss.ToUserSessionTrackLog());
			}
			stl.UserSessionTrackLogs = usl.ToArray();

			return stl;
		}
	}
}
