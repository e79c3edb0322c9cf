/*
 * Pairs an integer value with the fixed metric name NumOperationsPerformed.
 */
namespace Belnotro.SessionTracking
{
	public class NumOperationsPerformedMetric : SessionMetric<int>
	{
		public NumOperationsPerformedMetric(int value)
			: base("NumOperationsPerformed", value)
		{
		}
	}
}
