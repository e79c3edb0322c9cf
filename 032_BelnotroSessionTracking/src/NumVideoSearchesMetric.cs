/*
 * Pairs an integer value with the fixed metric name NumVideoSearches.
 */
namespace Belnotro.SessionTracking
{
	public class NumVideoSearchesMetric : SessionMetric<int>
	{
		public NumVideoSearchesMetric(int value)
			: base("NumVideoSearches", value)
		{
		}
	}
}
