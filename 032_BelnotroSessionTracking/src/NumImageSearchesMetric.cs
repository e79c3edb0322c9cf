/*
 * Pairs an integer value with the fixed metric name NumImageSearches.
 */
namespace Belnotro.SessionTracking
{
	public class NumImageSearchesMetric : SessionMetric<int>
	{
		public NumImageSearchesMetric(int value)
			: base("NumImageSearches", value)
		{
		}
	}
}
