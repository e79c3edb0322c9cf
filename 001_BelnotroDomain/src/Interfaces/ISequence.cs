using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Belnotro.Domain.Interfaces
{
    #region ISequence

    /// <summary>
    /// Represents a Sequence Folder
    /// </summary>
    public interface ISequence : INode, INotifyPropertyChanged, IComparable<ISequence>
    {
        /// <summary>
        /// Chapter id, apart from the NodeId inherited from INode.
        /// </summary>
        int SequenceId { get; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is expanded.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance is expanded; otherwise, <c>false</c>.
        /// </value>
        bool IsExpanded
        {
            get;
            set;
        }
        /// <summary>
        /// Direct children only, pages or nested chapters.
        /// </summary>
        ReadOnlyCollection<INode> Children { get; }
    }

    #endregion ISequence
}
