/*
 * Pairs an integer value with the fixed metric name NumComponentsAdded.
 */
namespace Belnotro.SessionTracking
{
	public class NumComponentsAddedMetric : SessionMetric<int>
	{
		public NumComponentsAddedMetric(int value)
			: base("NumComponentsAdded", value)
		{
		}
	}
}
