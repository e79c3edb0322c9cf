using System;
using System.Collections.ObjectModel;

namespace Belnotro.Domain.Interfaces
{
    #region IBinary

    /// <summary>
    /// Represents a Binary Object
    /// </summary>
    public interface IBinary : ITimeStamp, IComparable<IBinary>, IDisposable
    {
        /// <summary>
        /// Binary Id
        /// </summary>
        /// <value>The binary id.</value>
        int BinaryId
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
        /// Gets the resource data.
        /// </summary>
        /// <value>The resource data.</value>
        BinaryReference BinaryData
        {
            // Content is held as a BinaryReference rather than raw bytes.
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
        /// Pages are IMeasure instances; these are the pages that use this binary.
        /// </summary>
        ReadOnlyCollection<IMeasure> Pages
        {
            get;
        }

        /// <summary>
        /// Removes this binary; the result reports whether it was deleted.
        /// </summary>
        bool Delete();
    }

    #endregion IBinary
}
