/*
 * Defines the base node of a story graph. It holds an id and type, a name and description, and a
 * parent sequence chosen through ParentId. It also carries a screen location and display order,
 * outgoing edges, one incoming edge, attribute links, sibling queries, the owning story and
 * Delete.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;

namespace Belnotro.Domain.Interfaces
{
    #region INode

    /// <summary>
    /// Represents a basic node
    /// </summary>
    public interface INode : ITimeStamp, INotifyPropertyChanged, IDrawableNode, IComparable<INode>, IDisposable
    {
        int NodeId { get; }
        int NodeTypeId { get; }
        string Name { get; set; }
        string Description { get; set; }
        int ParentId { get; set; }
        bool IsRoot { get; }
        Point Location { get; set; }
        int DisplayOrder { get; set; }
        ISequence Parent { get; }
        ReadOnlyCollection<IEdge> EdgesFrom { get; }
        /// <summary>
        /// EdgesFrom is a collection but EdgeTo is a single edge, so this contract exposes only one
        /// incoming edge per node.
        /// </summary>
        IEdge EdgeTo { get; }

        ReadOnlyCollection<IAttributeObjectLink> AttributeObjectLinks
        {
            get;
        }

        bool IsSibling(INode node);

        ReadOnlyCollection<INode> Siblings
        {
            get;
        }

        bool HasSiblings
        {
            get;
        }

        bool HasCommonParentNode(INode node);

        /// <summary>
        /// Story
        /// </summary>
        IStory Story
        {
            get;
        }

        bool Delete();
    }

    #endregion INode
}
