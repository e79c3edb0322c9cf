/*
 * Describes one saved or shared story, holding a new-story flag, a page count defaulting to 1 and
 * a name defaulting to empty. Metrics builds a fresh list on each read holding only the page-count
 * metric.
 */
using System.Collections.Generic;

namespace Belnotro.SessionTracking
{
	public class StoryStatistics
	{
		bool m_newlyCreated;
		int m_numPages = 1;
		string m_name = string.Empty;

		public StoryStatistics(bool newlyCreated)
		{
			m_newlyCreated = newlyCreated;
		}

		public string Name
		{
			get { return m_name; }
			set { m_name = value; }
		}

		public bool NewlyCreated
		{
			get { return m_newlyCreated; }
			set { m_newlyCreated = value; }
		}

		public List<ISessionMetric> Metrics
		{
			get
			{
				List<ISessionMetric> metrics = new List<ISessionMetric>();
				metrics.Add(new NumStoryPagesMetric(this.NumPages));
				return metrics;
			}
		}

		public int NumPages
		{
			get { return m_numPages; }
			set { m_numPages = value; }
		}
	}
}
