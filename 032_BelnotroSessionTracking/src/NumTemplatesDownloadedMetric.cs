/*
 * Pairs an integer value with the fixed metric name NumTemplatesDownloaded.
 */
namespace Belnotro.SessionTracking
{
	public class NumTemplatesDownloadedMetric : SessionMetric<int>
	{
		public NumTemplatesDownloadedMetric(int value)
			: base("NumTemplatesDownloaded", value)
		{
		}
	}
}
