/*
 * Pairs an integer value with the fixed metric name NumVideoStoriesSaved.
 */
namespace Belnotro.SessionTracking
{
	public class NumVideoStoriesSavedMetric : SessionMetric<int>
	{
		public NumVideoStoriesSavedMetric(int value)
			: base("NumVideoStoriesSaved", value)
		{
		}
	}
}
