using System;
using System.Diagnostics.CodeAnalysis;

namespace Belnotro.Domain.Generic
{
    /// <summary>
    /// Represents a specific key - value pair.
    /// </summary>
    /// <typeparam name="K">Key</typeparam>
    /// <typeparam name="V">Value</typeparam>
    [Serializable]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "K")]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "V")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "T")]
    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
    public class GenericItem<K, V> : EventArgs, IComparable
    {
        private K m_key;
        private V m_value;

        /// <summary>
        /// Defaults to the enum's zero value when the two-argument constructor is used.
        /// </summary>
        private Equalities m_equality;

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        /// <param name="key">The key to use.</param>
        /// <param name="value">The value for the key.</param>
        public GenericItem(K key, V value)
        {
            m_key = key;
            m_value = value;
        }

        /// <summary>
        /// Creates a new instance
        /// </summary>
        /// <param name="key">The key to use.</param>
        /// <param name="value">The value for the key.</param>
        /// <param name="equality">How this item will evaluate equality with the object parameter in Equals().</param>
        public GenericItem(K key, V value, Equalities equality)
        {
            m_key = key;
            m_value = value;
            m_equality = equality;
        }

        /// <summary>Gets or sets the key for this element.</summary>
        public K Key
        {
            get { return m_key; }
            set { m_key = value; }
        }

        /// <summary>Gets or sets the value for this element.</summary>
        public V Value
        {
            get { return m_value; }
            set { m_value = value; }
        }

        /// <summary>Gets or sets the equality flag.</summary>
        public Equalities Equality
        {
            get { return m_equality; }
            set { m_equality = value; }
        }

        /// <summary>
        /// Calculates equality equals something else.
        /// </summary>
        public override bool Equals(Object obj)
        {
            if (obj == null)
            {
                return false;
            }

            // In KeyValue mode both key and value must be non-null on both items; two items with
            // null keys are never equal.
            if (m_equality == Equalities.KeyValue)
            {
                GenericItem<K, V> item = (obj as GenericItem<K, V>);

                return ((item != null)
                    && (m_key != null)
                    && (m_value != null)
                    && (item.m_key != null)
                    && (item.m_value != null)
                    && (m_key.Equals(item.m_key))
                    && (m_value.Equals(item.m_value)));
            }
            else if (m_equality == Equalities.Key)
            {
                return ((m_key != null)
                    && (m_key.Equals(obj)));
            }
            else
            {
                return ((m_value != null)
                    && (m_value.Equals(obj)));
            }
        }
        /// <summary>
        /// Returns a string that represents the object.
        /// </summary>
        public override string ToString()
        {
            return (m_key != null ? m_key.ToString() : "");
        }

        /// <summary>
        /// Provides a comparison of <see cref="GenericItem{K, V}"/> objects based on the toString value of the item key.
        /// </summary>
        /// <param name="obj">The object to compare with.</param>
        /// <returns></returns>
        public int CompareTo(object obj)
        {
            if (m_key != null && obj != null)
            {
                // Ordering is by string form, e.g. keys 10 and 9 sort as "10" before "9".
                return m_key.ToString().CompareTo(obj.ToString());
            }

            // A null key or null argument compares as equal rather than ordering first.
            return 0;
        }

        /// <summary>
        /// Hash code
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Derived from the same fields that Equals compares in the current equality mode.
            int keyHash = (m_key != null ? m_key.GetHashCode() : 0);
            int valueHash = (m_value != null ? m_value.GetHashCode() : 0);

            if (m_equality == Equalities.KeyValue)
            {
                return unchecked((keyHash * 31) + valueHash);
            }
            else if (m_equality == Equalities.Key)
            {
                return keyHash;
            }
            else
            {
                return valueHash;
            }
        }
    }
}
