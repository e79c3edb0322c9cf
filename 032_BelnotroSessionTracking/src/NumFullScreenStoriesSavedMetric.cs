/*
 * Pairs an integer value with the fixed metric name NumFullScreenStoriesSaved.
 */
namespace Belnotro.SessionTracking
{
	public class NumFullScreenStoriesSavedMetric : SessionMetric<int>
	{
		public NumFullScreenStoriesSavedMetric(int value)
			: base("NumFullScreenStoriesSaved", value)
		{
		}
	}
}
