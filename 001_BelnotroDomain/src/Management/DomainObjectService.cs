using System;
using Belnotro.Domain.Interfaces;

namespace Belnotro.Domain.Management
{
    /// <summary>
    /// Turns the id stored with an attribute link into the story object it names, and back. The
    /// attribute's association says which kind of object the id names.
    /// </summary>
    public static class DomainObjectService
    {
        /// <summary>
        /// Id stored for a story link.
        /// </summary>
        private const int StoryObjectId = 1;

        /// <summary>
        /// Returns the object with the specified id: the story itself, a node (page or chapter), a
        /// connection or an objective. Returns null when no such object exists.
        /// </summary>
        public static object GetDomainObject(IStory story, int id, string association)
        {
            if (AttributeAssociationManager.IsProjectAssociation(association))
            {
                return story;
            }
            if (AttributeAssociationManager.IsNodeAssociation(association) ||
                AttributeAssociationManager.IsMeasureAssociation(association) ||
                AttributeAssociationManager.IsSequenceAssociation(association))
            {
                return story.Nodes.FindById(id);
            }
            if (AttributeAssociationManager.IsEdgeAssociation(association))
            {
                return story.Connections.FindById(id);
            }
            if (AttributeAssociationManager.IsObjectiveAssociation(association))
            {
                return ObjectiveManager.GetObjective(id);
            }
            return null;
        }

        /// <summary>
        /// Returns the id stored for the object: the node, connection or objective id, 1 for the
        /// story, and 0 for any other object.
        /// </summary>
        public static int GetDomainObjectId(object domainObject)
        {
            if (domainObject is INode)
            {
                return ((INode)domainObject).NodeId;
            }
            if (domainObject is IEdge)
            {
                return ((IEdge)domainObject).EdgeId;
            }
            if (domainObject is IStory)
            {
                return StoryObjectId;
            }
            if (domainObject is IObjective)
            {
                return ((IObjective)domainObject).ObjectiveId;
            }
            return 0;
        }
    }
}
