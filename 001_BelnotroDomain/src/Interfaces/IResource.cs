using System;
using System.Collections.ObjectModel;

namespace Belnotro.Domain.Interfaces
{
    #region IResource

    /// <summary>
    /// Represents a managed resource.
    /// </summary>
    public interface IResource : ITimeStamp, IComparable<IResource>, IDisposable
    {
        /// <summary>
        /// Gets the resource id.
        /// </summary>
        /// <value>The resource id.</value>
        int ResourceId
        {
            // Identifies this resource entry, apart from BinaryId, which names the shared content.
            get;
        }

        /// <summary>
        /// Gets the page ID.
        /// </summary>
        /// <value>The page ID.</value>
        int MeasureId
        {
            // The page this entry is attached to.
            get;
        }

        /// <summary>
        /// Gets the type id.
        /// </summary>
        /// <value>The type id.</value>
        int ResourceTypeId
        {
            get;
        }

        /// <summary>
        /// Gets the binary.
        /// </summary>
        /// <value>The binary.</value>
        IBinary Binary
        {
            get;
        }

        /// <summary>
        /// Gets the binary id.
        /// </summary>
        /// <value>The binary id.</value>
        int BinaryId
        {
            // Id of the binary whose content this resource uses; Binary returns it.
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
        /// Gets the resource data.
        /// </summary>
        /// <value>The resource data.</value>
        BinaryReference BinaryData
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

        /// <summary>
        /// Pages using this resource; one binary can serve several pages.
        /// </summary>
        ReadOnlyCollection<IMeasure> Pages
        {
            get;
        }

        /// <summary>
        /// Removes the resource; the result reports whether it was deleted.
        /// </summary>
        bool Delete();
    }

    #endregion IResource
}
