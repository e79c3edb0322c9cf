/*
 * Pairs an integer value with the fixed metric name NumExistingUsersAdded.
 */
namespace Belnotro.SessionTracking
{
	public class NumExistingUsersAddedMetric : SessionMetric<int>
	{
		public NumExistingUsersAddedMetric(int value)
			: base("NumExistingUsersAdded", value)
		{
		}
	}
}
