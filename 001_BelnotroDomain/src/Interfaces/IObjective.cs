/*
 * Defines an assessment objective with an id, name and description. It carries a score range from
 * MinScore to MaxScore, attribute links, weighted links to pages, the owning story, timestamps and
 * Delete.
 */
using System;
using System.Collections.ObjectModel;

namespace Belnotro.Domain.Interfaces
{
    #region IObjective

    /// <summary>
    /// Represents an Objective
    /// </summary>
    public interface IObjective : ITimeStamp, IComparable<IObjective>, IDisposable
    {
        int ObjectiveId { get; }
        string Name { get; set; }
        string Description { get; set; }
        /// <summary>
        /// Both score bounds are bytes, so each lies between 0 and 255.
        /// </summary>
        byte MinScore { get; set; }
        byte MaxScore { get; set; }

        /// <summary>
        /// Gets the attributes.
        /// </summary>
        /// <value>The attributes.</value>
        ReadOnlyCollection<IAttributeObjectLink> AttributeObjectLinks
        {
            get;
        }

        ReadOnlyCollection<IObjectiveMeasureLink> ObjectiveMeasureLinks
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

    #endregion IObjective
}
