using System;
using System.Runtime.Serialization;

namespace Belnotro.Domain.Model
{
    /// <summary>
    /// A story variable. Variables are equal when their ids are equal, so a renamed copy still
    /// matches its original.
    /// </summary>
    [DataContract]
    public sealed class StoryVariable : IStoryVariable
    {
        [DataMember(Name = "Id", Order = 0)]
        private Guid m_id;

        [DataMember(Name = "Name", Order = 1)]
        private string m_name;

        private bool m_isDefault;

        public StoryVariable(Guid id, string name)
        {
            m_id = id;
            m_name = name;
        }

        public StoryVariable(string name)
            : this(Guid.NewGuid(), name)
        {
        }

        public Guid Id
        {
            get { return m_id; }
        }

        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        /// <summary>
        /// Set for the variables loaded from the default list.
        /// </summary>
        public bool IsDefault
        {
            get { return m_isDefault; }
            internal set { m_isDefault = value; }
        }

        public IStoryVariable Clone()
        {
            StoryVariable clone = new StoryVariable(m_id, m_name);
            clone.m_isDefault = m_isDefault;
            return clone;
        }

        public override bool Equals(object obj)
        {
            IStoryVariable other = obj as IStoryVariable;
            return other != null && other.Id == m_id;
        }

        public override int GetHashCode()
        {
            return m_id.GetHashCode();
        }

        public override string ToString()
        {
            return m_name;
        }
    }
}
