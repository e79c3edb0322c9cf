/*
 * Pairs an integer value with the fixed metric name NumWebStoriesShared.
 */
namespace Belnotro.SessionTracking
{
	public class NumWebStoriesSharedMetric : SessionMetric<int>
	{
		public NumWebStoriesSharedMetric(int value)
			: base("NumWebStoriesShared", value)
		{
		}
	}
}
