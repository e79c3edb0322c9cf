/*
 * Pairs an integer value with the fixed metric name NumStoryPages.
 */
namespace Belnotro.SessionTracking
{
	public class NumStoryPagesMetric : SessionMetric<int>
	{
		public NumStoryPagesMetric(int value)
			: base("NumStoryPages", value)
		{
		}
	}
}
