/*
 * Pairs an integer value with the fixed metric name NumTrialUsersUpgraded.
 */
namespace Belnotro.SessionTracking
{
	public class NumTrialUsersUpgradedMetric : SessionMetric<int>
	{
		public NumTrialUsersUpgradedMetric(int value)
			: base("NumTrialUsersUpgraded", value)
		{
		}
	}
}
