/*
 * Pairs an integer value with the fixed metric name NumStoriesDownloaded.
 */
namespace Belnotro.SessionTracking
{
	public class NumStoriesDownloadedMetric : SessionMetric<int>
	{
		public NumStoriesDownloadedMetric(int value)
			: base("NumStoriesDownloaded", value)
		{
		}
	}
}
