using System;

namespace Belnotro.Domain.Management
{
    /// <summary>
    /// The id and version of a component or effect as a page uses it. Two entries are equal when
    /// both id and version are equal.
    /// </summary>
    public sealed class ComponentInformation
    {
        private readonly Guid m_id;
        private readonly Version m_version;

        public ComponentInformation(Guid id, Version version)
        {
            m_id = id;
            m_version = version;
        }

        public Guid Id
        {
            get { return m_id; }
        }

        public Version Version
        {
            get { return m_version; }
        }

        public override bool Equals(object obj)
        {
            ComponentInformation other = obj as ComponentInformation;
            return other != null && m_id == other.m_id && Equals(m_version, other.m_version);
        }

        public override int GetHashCode()
        {
            return m_id.GetHashCode();
        }
    }
}
