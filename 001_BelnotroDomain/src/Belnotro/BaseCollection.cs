using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Belnotro
{
    /// <summary>
    /// Base of the story collections. Every change goes through the virtual Insert, indexer,
    /// RemoveAt and Clear members, so a subclass can check or refuse items in one place. The
    /// collection raises CollectionChanged for its own changes and passes on the PropertyChanged
    /// events of its items, with the item as sender.
    /// </summary>
    public abstract class BaseCollection<T> : ISuspendibleCoreCollection<T>, IList<T>, INotifyPropertyChanged
    {
        #region Members

        private readonly List<T> m_items = new List<T>();
        private bool m_eventsSuspended;
        private bool m_changedWhileSuspended;

        #endregion

        #region Events

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Virtual members

        public virtual void Insert(int index, T item)
        {
            m_items.Insert(index, item);
            Attach(item);
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, index));
        }

        public virtual T this[int index]
        {
            get { return m_items[index]; }
            set
            {
                T oldItem = m_items[index];
                Detach(oldItem);
                m_items[index] = value;
                Attach(value);
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, value, oldItem, index));
            }
        }

        public virtual void RemoveAt(int index)
        {
            T oldItem = m_items[index];
            m_items.RemoveAt(index);
            Detach(oldItem);
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, oldItem, index));
        }

        public virtual void Clear()
        {
            foreach (T item in m_items)
            {
                Detach(item);
            }
            m_items.Clear();
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        /// <summary>
        /// Raises CollectionChanged, unless the events are suspended.
        /// </summary>
        protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (m_eventsSuspended)
            {
                m_changedWhileSuspended = true;
                return;
            }
            NotifyCollectionChangedEventHandler handler = CollectionChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        #endregion

        #region Collection members

        public int Count
        {
            get { return m_items.Count; }
        }

        bool ICollection<T>.IsReadOnly
        {
            get { return false; }
        }

        public void Add(T item)
        {
            Insert(m_items.Count, item);
        }

        public void AddRange(IEnumerable<T> items)
        {
            foreach (T item in items)
            {
                Add(item);
            }
        }

        /// <summary>
        /// Removes the item through RemoveAt; returns false when the item is not in the collection.
        /// </summary>
        public bool Remove(T item)
        {
            int index = m_items.IndexOf(item);
            if (index < 0)
            {
                return false;
            }
            RemoveAt(index);
            return true;
        }

        public bool Contains(T item)
        {
            return m_items.Contains(item);
        }

        public int IndexOf(T item)
        {
            return m_items.IndexOf(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            m_items.CopyTo(array, arrayIndex);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return m_items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_items.GetEnumerator();
        }

        #endregion

        #region Suspending events

        public void SuspendEvents()
        {
            m_eventsSuspended = true;
        }

        public void ResumeEvents()
        {
            m_eventsSuspended = false;
            if (m_changedWhileSuspended)
            {
                m_changedWhileSuspended = false;
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }

        #endregion

        #region Item events

        private void Attach(T item)
        {
            INotifyPropertyChanged notifier = item as INotifyPropertyChanged;
            if (notifier != null)
            {
                notifier.PropertyChanged += Item_PropertyChanged;
            }
        }

        private void Detach(T item)
        {
            INotifyPropertyChanged notifier = item as INotifyPropertyChanged;
            if (notifier != null)
            {
                notifier.PropertyChanged -= Item_PropertyChanged;
            }
        }

        private void Item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        #endregion
    }
}
