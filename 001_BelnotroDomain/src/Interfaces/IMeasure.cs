/*
 * Defines a page as a specialised node that also acts as the story's page type elsewhere. On top
 * of INode it adds a measure id, a model reference held by both Guid and name, a read-only
 * duration, page and runtime markup, production notes, audio and an image. It also carries its
 * attached binary resources and its weighted links to objectives.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;

namespace Belnotro.Domain.Interfaces
{
    #region IMeasure

    /// <summary>
    /// Represents an Measure
    /// </summary>
    public interface IMeasure : INode, INotifyPropertyChanged, IComparable<IMeasure>
    {
        int MeasureId { get; }
        Guid ModelId { get; set; }
        string ModelName { get; set; }
        decimal Duration { get; }

        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "XML")]
        string PageXML { get; set; }
        
        /// <summary>
        /// Gets the runtime XML.
        /// </summary>
        /// <value>The runtime XML.</value>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "XML")]
        string RuntimeXML
        {
            get;
        }

        string ProductionNotes { get; set; }

        string Audio { get; set; }

        Image Image { get; set; }

        /// <summary>
        /// Resources is exposed read-only, so callers change attachments through AddResource,
        /// AddResources, RemoveResource, RemoveResources and ClearResources; both remove calls
        /// return a bool.
        /// </summary>
        ReadOnlyCollection<IBinary> Resources { get; }
        void AddResource(IBinary resource);
        void AddResources(System.Collections.Generic.IEnumerable<IBinary> resources);
        bool RemoveResource(IBinary resource);
        bool RemoveResources(System.Collections.Generic.IEnumerable<IBinary> resources);
        void ClearResources();

        ReadOnlyCollection<IObjectiveMeasureLink> ObjectiveMeasureLinks
        {
            get;
        }
    }

    #endregion IMeasure
}
