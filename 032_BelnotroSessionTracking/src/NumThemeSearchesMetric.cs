/*
 * Pairs an integer value with the fixed metric name NumThemeSearches.
 */
namespace Belnotro.SessionTracking
{
	public class NumThemeSearchesMetric : SessionMetric<int>
	{
		public NumThemeSearchesMetric(int value)
			: base("NumThemeSearches", value)
		{
		}
	}
}
