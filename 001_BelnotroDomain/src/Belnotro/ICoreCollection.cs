using System.Collections.Generic;
using System.Collections.Specialized;

namespace Belnotro
{
    /// <summary>
    /// A collection of story items that reports its changes.
    /// </summary>
    public interface ICoreCollection<T> : IEnumerable<T>, INotifyCollectionChanged
    {
        int Count { get; }

        T this[int index] { get; }

        void Add(T item);

        bool Remove(T item);

        bool Contains(T item);

        void Clear();
    }

    /// <summary>
    /// A core collection whose change events can be held back while a batch of changes is made.
    /// </summary>
    public interface ISuspendibleCoreCollection<T> : ICoreCollection<T>
    {
        /// <summary>
        /// Stops raising CollectionChanged until ResumeEvents is called.
        /// </summary>
        void SuspendEvents();

        /// <summary>
        /// Raises CollectionChanged again; one Reset event reports the changes made while the
        /// events were suspended.
        /// </summary>
        void ResumeEvents();
    }

    public static class CoreCollectionExtensions
    {
        /// <summary>
        /// Returns the collection as one whose change events can be suspended. Suspending them
        /// suspends them for every listener of the collection.
        /// </summary>
        public static ISuspendibleCoreCollection<T> AsSuspendible<T>(this ICoreCollection<T> collection)
        {
            return (ISuspendibleCoreCollection<T>)collection;
        }
    }
}
