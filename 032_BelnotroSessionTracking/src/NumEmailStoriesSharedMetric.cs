/*
 * Pairs an integer value with the fixed metric name NumEmailStoriesShared.
 */
namespace Belnotro.SessionTracking
{
	public class NumEmailStoriesSharedMetric : SessionMetric<int>
	{
		public NumEmailStoriesSharedMetric(int value)
			: base("NumEmailStoriesShared", value)
		{
		}
	}
}
