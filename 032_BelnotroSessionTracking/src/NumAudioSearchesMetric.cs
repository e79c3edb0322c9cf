/*
 * Pairs an integer value with the fixed metric name NumAudioSearches.
 */
namespace Belnotro.SessionTracking
{
	public class NumAudioSearchesMetric : SessionMetric<int>
	{
		public NumAudioSearchesMetric(int value)
			: base("NumAudioSearches", value)
		{
		}
	}
}
