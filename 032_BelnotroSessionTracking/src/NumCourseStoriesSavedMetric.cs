/*
 * Pairs an integer value with the fixed metric name NumCourseStoriesSaved.
 */
namespace Belnotro.SessionTracking
{
	public class NumCourseStoriesSavedMetric : SessionMetric<int>
	{
		public NumCourseStoriesSavedMetric(int value)
			: base("NumCourseStoriesSaved", value)
		{
		}
	}
}
