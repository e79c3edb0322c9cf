using System;

namespace Belnotro.Main.Model.Domain
{
    /// <summary>
    /// Raised when a node id given to an edge names no node of the story.
    /// </summary>
    [Serializable()]
    public class NodeNotFoundException : Exception
    {
        public NodeNotFoundException()
            : base("The node does not exist in the story.")
        {
        }

        protected NodeNotFoundException(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }
}
