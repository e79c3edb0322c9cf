/*
 * Pairs an integer value with the fixed metric name NumVideoStoriesShared.
 */
namespace Belnotro.SessionTracking
{
	public class NumVideoStoriesSharedMetric : SessionMetric<int>
	{
		public NumVideoStoriesSharedMetric(int value)
			: base("NumVideoStoriesShared", value)
		{
		}
	}
}
