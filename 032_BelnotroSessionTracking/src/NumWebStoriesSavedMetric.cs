/*
 * Pairs an integer value with the fixed metric name NumWebStoriesSaved.
 */
namespace Belnotro.SessionTracking
{
	public class NumWebStoriesSavedMetric : SessionMetric<int>
	{
		public NumWebStoriesSavedMetric(int value)
			: base("NumWebStoriesSaved", value)
		{
		}
	}
}
