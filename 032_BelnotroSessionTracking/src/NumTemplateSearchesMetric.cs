/*
 * Pairs an integer value with the fixed metric name NumTemplateSearches.
 */
namespace Belnotro.SessionTracking
{
	public class NumTemplateSearchesMetric : SessionMetric<int>
	{
		public NumTemplateSearchesMetric(int value)
			: base("NumTemplateSearches", value)
		{
		}
	}
}
