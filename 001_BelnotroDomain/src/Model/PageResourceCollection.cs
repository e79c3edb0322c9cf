using System;
using System.Linq;
using Belnotro.Domain.Interfaces;

namespace Belnotro.Domain.Model
{
    /// <summary>
    /// 
    /// </summary>
    /// <remarks>
    /// </remarks>
    public class PageResourceCollection : BaseCollection<IResource>
    {
        private IMeasure m_page;

        /// <summary>
        /// Initializes a new instance of the <see cref="PageResourceCollection"/> class.
        /// </summary>
        private PageResourceCollection()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PageResourceCollection"/> class.
        /// </summary>
        /// <param name="page">The page.</param>
        public PageResourceCollection(IMeasure page)
        {
            if (page == null)
            {
                throw new ArgumentNullException("page");
            }
            m_page = page;
        }

        /// <summary>
        /// Insert a resource at index.
        /// </summary>
        /// <param name="index"></param>
        /// <param name="item"></param>.
        public override void Insert(Int32 index, IResource item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            // Resources must carry this page's MeasureId; a mismatch throws.
            if (item.MeasureId != m_page.MeasureId)
            {
                throw new ArgumentException("Resource does not belong to page");
            }

            // A duplicate by name (ignoring case) or by BinaryId is silently skipped. Example:
            // "Logo" and "logo" cannot both be added.
            if (!this.Any(v => v.Name.Equals(item.Name, StringComparison.InvariantCultureIgnoreCase) || v.BinaryId == item.BinaryId))
            {
                base.Insert(index, item);
            }
        }

        public override IResource this[int index]
        {
            set
            {
                // A null assignment is ignored, not stored.
                if (value != null)
                {
                    if (value.MeasureId != m_page.MeasureId)
                    {
                        throw new ArgumentException("Resource does not belong to page");
                    }

                    // The existing item at this index also counts, so renaming that item to its
                    // own name is ignored.
                    if (!this.Any(v => v.Name.Equals(value.Name, StringComparison.InvariantCultureIgnoreCase) || v.BinaryId == value.BinaryId))
                    {
                        base[index] = value;
                    }
                }
            }

            get
            {
                return base[index];
            }
        }

        /// <summary>
        /// Removes the item at index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <remarks>
        /// </remarks>
        public override void RemoveAt(Int32 index)
        {
            if (index < 0 || index >= Count)
            {
                throw new ArgumentOutOfRangeException("index");
            }
            base.RemoveAt(index);
        }

        /// <summary>
        /// Removes all items in the collection.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
        }
    }
}
