/*
 * Declares a connection from one story node to another: it holds from and to node ids with
 * settable setters, the matching INode objects, an edge type id, attribute links, the owning
 * story, timestamps and a bool-returning Delete.
 */
using System;
using System.Collections.ObjectModel;

namespace Belnotro.Domain.Interfaces
{
    #region IEdge

    public interface IEdge : ITimeStamp, IDrawableEdge, IComparable<IEdge>, IDisposable
    {
        int EdgeId { get; }
        string Name { get; }
        int NodeIdFrom { get; set; }
        int NodeIdTo { get; set; }
        int EdgeTypeId { get; set; }
        INode NodeFrom { get; }
        INode NodeTo { get; }

        ReadOnlyCollection<IAttributeObjectLink> AttributeObjectLinks
        {
            get;
        }

        /// <summary>
        /// Story
        /// </summary>
        IStory Story
        {
            get;
        }

        bool Delete();
    }

    #endregion IEdge
}
