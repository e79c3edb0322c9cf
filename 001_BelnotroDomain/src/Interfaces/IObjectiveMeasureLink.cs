/*
 * Defines a link joining one objective to one page, carrying both ids and objects, a settable byte
 * weight, the owning story and Delete.
 */
using System;

namespace Belnotro.Domain.Interfaces
{
    #region IObjectiveMeasureLink

    public interface IObjectiveMeasureLink : ITimeStamp, IComparable<IObjectiveMeasureLink>, IDisposable
    {
        int ObjectiveMeasureLinkId { get; }
        int MeasureId { get; }
        IMeasure Measure { get; }
        int ObjectiveId { get; }
        IObjective Objective { get; }
        byte Weight { get; set; }

        /// <summary>
        /// Story
        /// </summary>
        IStory Story
        {
            get;
        }

        bool Delete();
    }

    #endregion IObjectiveMeasureLink
}
