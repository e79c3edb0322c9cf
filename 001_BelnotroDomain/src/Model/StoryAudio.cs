using System.Runtime.Serialization;
using Belnotro.Domain.Interfaces;

namespace Belnotro.Domain.Model
{
    /// <summary>
    /// A background audio track. Only the name is kept in story.xml; the data is the package
    /// entry resources\Name, attached again when the story is opened.
    /// </summary>
    [DataContract]
    public sealed class StoryAudio : IStoryAudio
    {
        [DataMember(Name = "Name", Order = 0)]
        private string m_name;

        private BinaryReference m_data;

        public StoryAudio(string name, BinaryReference data)
        {
            m_name = name;
            m_data = data;
        }

        public string Name
        {
            get { return m_name; }
        }

        public BinaryReference Data
        {
            get { return m_data; }
        }
    }
}
