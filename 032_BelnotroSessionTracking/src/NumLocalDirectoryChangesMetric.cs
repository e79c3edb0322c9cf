/*
 * Pairs an integer value with the fixed metric name NumLocalDirectoryChanges.
 */
namespace Belnotro.SessionTracking
{
	public class NumLocalDirectoryChangesMetric : SessionMetric<int>
	{
		public NumLocalDirectoryChangesMetric(int value)
			: base("NumLocalDirectoryChanges", value)
		{
		}
	}
}
