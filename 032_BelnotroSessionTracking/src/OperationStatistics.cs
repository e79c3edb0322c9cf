/*
 * Records one performed operation as a read-only name and argument string, tagged with a fresh
 * Guid per instance so repeated identical operations stay distinct.
 */
using System;

namespace Belnotro.SessionTracking
{
	public class OperationStatistics
	{
		Guid id = Guid.NewGuid();
		string m_name = string.Empty;
		string m_arguments;

		public OperationStatistics(string name, string arguments)
		{
			m_name = name;
			m_arguments = arguments;
		}

		public Guid Id
		{
			get { return this.id; }
		}

		public string Name
		{
			get { return m_name; }
		}

		public string Arguments
		{
			get { return m_arguments; }
		}
	}
}
