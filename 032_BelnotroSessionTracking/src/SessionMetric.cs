/*
 * Base for named metrics holding one typed value, exposed untyped through ISessionMetric; setting
 * Value casts back to T.
 */
namespace Belnotro.SessionTracking
{
	public abstract class SessionMetric<T> : ISessionMetric
	{
		string m_name;
		T m_value;

		public SessionMetric(string name, T value)
		{
			m_name = name;
			m_value = value;
		}

		#region ISessionMetric Members

		public string Name
		{
			get { return m_name; }
		}

		public object Value
		{
			get { return m_value; }
			// A value of another type throws InvalidCastException, and null throws when T is a
			// value type such as int.
			set { m_value = (T)value; }
		}

		#endregion
	}
}
