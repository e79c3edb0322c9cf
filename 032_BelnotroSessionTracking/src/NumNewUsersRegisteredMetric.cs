/*
 * Pairs an integer value with the fixed metric name NumNewUsersRegistered.
 */
namespace Belnotro.SessionTracking
{
	public class NumNewUsersRegisteredMetric : SessionMetric<int>
	{
		public NumNewUsersRegisteredMetric(int value)
			: base("NumNewUsersRegistered", value)
		{
		}
	}
}
