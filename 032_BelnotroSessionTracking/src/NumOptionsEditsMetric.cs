/*
 * Pairs an integer value with the fixed metric name NumOptionsEdits.
 */
namespace Belnotro.SessionTracking
{
	public class NumOptionsEditsMetric : SessionMetric<int>
	{
		public NumOptionsEditsMetric(int value)
			: base("NumOptionsEdits", value)
		{
		}
	}
}
