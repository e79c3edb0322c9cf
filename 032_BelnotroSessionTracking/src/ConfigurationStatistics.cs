/*
 * Collects per-machine license counts alongside the one application session it owns and turns them
 * into a single machine log for upload. The four user counts are plain integers that callers set,
 * while the install id is resolved from the cached machine license each time it is read.
 * ToMachineTrackLog reads every value at the moment it runs, so it reflects only what has been set
 * and closed by then.
 */
using System;
using Belnotro.AppCloud.ClientStatistics;
using Belnotro.AppCloud.Licensing;

namespace Belnotro.SessionTracking
{
	public class ConfigurationStatistics
	{
		int numValidLicensedUsersOnMachine;
		int numExpiredLicensedUsersOnMachine;
		int numValidTrialUsersOnMachine;
		int numExpiredTrialUsersOnMachine;

		AppSessionStatistics m_appSession;

		public ConfigurationStatistics()
		{
			m_appSession = new AppSessionStatistics();
		}

		/// <summary>
		/// Prefers the machine id from the cached license and, when a license exists, writes it
		/// back through MachineIdHelper if the stored id is empty or different, so reading this
		/// property can change stored state; with no license it returns the stored id.
		/// </summary>
		public Guid InstallId
		{
			get
			{
				Guid iid = Guid.Empty;

				ClientLicense license = CachedLicenseManager.GetMachineLicense();
				if (license != null)
				{
					iid = license.MachineId;

					// update local machine id property if set and different
					Guid machineId = MachineIdHelper.Get();
					if(machineId == Guid.Empty || machineId != iid) 
					{
						MachineIdHelper.Set(iid);
					}
				}
				else
				{
					// otherwise retrieve
					iid = MachineIdHelper.Get();
				}

				return iid;
			}
		}


		public int NumValidLicensedUsersOnMachine
		{
			get { return numValidLicensedUsersOnMachine; }
			set { numValidLicensedUsersOnMachine = value; }
		}

		public int NumExpiredLicensedUsersOnMachine
		{
			get { return numExpiredLicensedUsersOnMachine; }
			set { numExpiredLicensedUsersOnMachine = value; }
		}

		public int NumValidTrialUsersOnMachine
		{
			get { return numValidTrialUsersOnMachine; }
			set { numValidTrialUsersOnMachine = value; }
		}

		public int NumExpiredTrialUsersOnMachine
		{
			get { return numExpiredTrialUsersOnMachine; }
			set { numExpiredTrialUsersOnMachine = value; }
		}

		public AppSessionStatistics AppSession
		{
			get { return m_appSession; }
		}

		/// <summary>
		/// Wraps exactly one session log; the session's Duration stays zero unless EndSession ran
		/// first, which ReportStatistics does before calling this.
		/// </summary>
		internal MachineTrackLog ToMachineTrackLog()
		{
			MachineTrackLog ml = new MachineTrackLog();
			ml.CommunityClientMachineId = this.InstallId;
			ml.ValidTrialUserCount = this.NumValidTrialUsersOnMachine;
			ml.ExpiredTralUserCount = this.NumExpiredTrialUsersOnMachine;
			ml.ValidLicensedUserCount = this.NumValidLicensedUsersOnMachine;
			ml.ExpiredLicensedUserCount = this.NumExpiredLicensedUsersOnMachine;
			ml.SessionTrackLogs = new SessionTrackLog[1];
			ml.SessionTrackLogs[0] = AppSession.ToSessionTrackLog();
			return ml;
		}
	}
}
