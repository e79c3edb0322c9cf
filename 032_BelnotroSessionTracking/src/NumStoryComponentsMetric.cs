/*
 * Pairs an integer value with the fixed metric name NumStoryComponents.
 */
namespace Belnotro.SessionTracking
{
	public class NumStoryComponentsMetric : SessionMetric<int>
	{
		public NumStoryComponentsMetric(int value)
			: base("NumStoryComponents", value)
		{
		}
	}
}
