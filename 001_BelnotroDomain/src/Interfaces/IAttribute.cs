using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;

namespace Belnotro.Domain.Interfaces
{
    #region IAttribute

    /// <summary>
    /// Holds information about a defined attribute
    /// </summary>
    /// <remarks>Suppression of CA1711 since CollectionBase is deprecated</remarks>
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    public interface IAttribute : IComparable<IAttribute>, IDisposable
    {
        /// <summary>
        /// Gets the attribute id.
        /// </summary>
        /// <value>The attribute id.</value>
        int AttributeId
        {
            // Identifies the attribute; AttributeId on each link refers back to this value.
            get;
        }

        /// <summary>
        /// Gets the association.
        /// </summary>
        /// <value>The association.</value>
        string Association
        {
            get;
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name.</value>
        string Name
        {
            get;
        }

        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <value>The type.</value>
        string Type
        {
            get;
        }

        /// <summary>
        /// Gets the default value.
        /// </summary>
        /// <value>The default value.</value>
        string DefaultValue
        {
            get;
        }

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>The description.</value>
        string Description
        {
            get;
        }

        /// <summary>
        /// Gets the question.
        /// </summary>
        /// <value>The question.</value>
        string Question
        {
            get;
        }

        /// <summary>
        /// Gets the values.
        /// </summary>
        /// <value>The values.</value>
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        string[] Values
        {
            // Returned as an array, so a caller holds the same instance the implementation
            // returns.
            get;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="IAttribute"/> is visible.
        /// </summary>
        /// <value><c>true</c> if visible; otherwise, <c>false</c>.</value>
        bool Visible
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="IAttribute"/> is output.
        /// </summary>
        /// <value><c>true</c> if output; otherwise, <c>false</c>.</value>
        bool Output
        {
            get;
            set;
        }

        /// <summary>
        /// Attribute AttributeObjectLinks
        /// </summary>
        ReadOnlyCollection<IAttributeObjectLink> AttributeObjectLinks
        {
            // Read-only view; links are changed through the link objects themselves, not through
            // this collection.
            get;
        }
    }

    #endregion IAttribute

    #region IAttributeObjectLink

    /// <summary>
    /// Represents an Attribute-Object Link
    /// </summary>
    public interface IAttributeObjectLink : ITimeStamp, IComparable<IAttributeObjectLink>, IDisposable
    {
        /// <summary>
        /// Gets the attribute link id.
        /// </summary>
        /// <value>The attribute link id.</value>
        int AttributeObjectLinkId
        {
            get;
        }

        /// <summary>
        /// Gets the attribute id.
        /// </summary>
        /// <value>The attribute id.</value>
        int AttributeId
        {
            get;
        }

        /// <summary>
        /// Gets the attribute.
        /// </summary>
        /// <value>The attribute.</value>
        IAttribute Attribute
        {
            get;
        }

        /// <summary>
        /// Gets the domain object id.
        /// </summary>
        /// <value>The domain object id.</value>
        int DomainObjectId
        {
            get;
        }

        /// <summary>
        /// Gets the domain object.
        /// </summary>
        /// <value>The domain object.</value>
        object DomainObject
        {
            get;
        }

        /// <summary>
        /// Gets the project id.
        /// </summary>
        /// <value>The project id.</value>
        int ProjectId
        {
            get;
        }

        /// <summary>
        /// Gets the node id.
        /// </summary>
        /// <value>The node id.</value>
        int NodeId
        {
            get;
        }

        /// <summary>
        /// Gets the node.
        /// </summary>
        /// <value>The node.</value>
        INode Node
        {
            get;
        }

        /// <summary>
        /// Gets the objective id.
        /// </summary>
        /// <value>The objective id.</value>
        int ObjectiveId
        {
            get;
        }

        /// <summary>
        /// The objective this link points at, paired with ObjectiveId.
        /// </summary>
        IObjective Objective
        {
            get;
        }

        /// <summary>
        /// Id of the edge this link belongs to, when the link is attached to an edge.
        /// </summary>
        int EdgeId
        {
            get;
        }

        /// <summary>
        /// The edge matching EdgeId.
        /// </summary>
        IEdge Edge
        {
            get;
        }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        string Value
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the conditional operator.
        /// </summary>
        /// <value>The comparison.</value>
        string ConditionalOperator
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the relational operator.
        /// </summary>
        /// <value>The condition.</value>
        string RelationalOperator
        {
            // Held as a string, so the operator text is stored as given and never checked as a
            // type.
            get;
            set;
        }

        /// <summary>
        /// Story
        /// </summary>
        IStory Story
        {
            get;
        }

        /// <summary>
        /// Removes this link; the result reports whether the delete happened.
        /// </summary>
        bool Delete();
    }

    #endregion IAttributeObjectLink
}
