/*
 * Pairs an integer value with the fixed metric name NumStoriesOpened.
 */
namespace Belnotro.SessionTracking
{
	public class NumStoriesOpenedMetric : SessionMetric<int>
	{
		public NumStoriesOpenedMetric(int value)
			: base("NumStoriesOpened", value)
		{
		}
	}
}
