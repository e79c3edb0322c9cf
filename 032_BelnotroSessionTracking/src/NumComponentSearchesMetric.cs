/*
 * Pairs an integer value with the fixed metric name NumComponentSearches.
 */
namespace Belnotro.SessionTracking
{
	public class NumComponentSearchesMetric : SessionMetric<int>
	{
		public NumComponentSearchesMetric(int value)
			: base("NumComponentSearches", value)
		{
		}
	}
}
