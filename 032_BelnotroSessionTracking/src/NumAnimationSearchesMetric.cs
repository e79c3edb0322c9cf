/*
 * Pairs an integer value with the fixed metric name NumAnimationSearches.
 */
namespace Belnotro.SessionTracking
{
    public class NumAnimationSearchesMetric : SessionMetric<int>
    {
        public NumAnimationSearchesMetric(int value)
            : base("NumAnimationSearches", value)
        {
        }
    }
}
