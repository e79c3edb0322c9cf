/*
 * Pairs an integer value with the fixed metric name NumStorySearches.
 */
namespace Belnotro.SessionTracking
{
	public class NumStorySearchesMetric : SessionMetric<int>
	{
		public NumStorySearchesMetric(int value)
			: base("NumStorySearches", value)
		{
		}
	}
}
