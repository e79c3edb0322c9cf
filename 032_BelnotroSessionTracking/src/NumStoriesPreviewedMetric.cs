/*
 * Pairs an integer value with the fixed metric name NumStoriesPreviewed.
 */
namespace Belnotro.SessionTracking
{
	public class NumStoriesPreviewedMetric : SessionMetric<int>
	{
		public NumStoriesPreviewedMetric(int value)
			: base("NumStoriesPreviewed", value)
		{
		}
	}
}
