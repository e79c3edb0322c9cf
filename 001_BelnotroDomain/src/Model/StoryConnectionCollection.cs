/*
 * Holds a story's edges, rejecting null inserts and silently skipping any edge that Equals one
 * already present, so duplicates never raise; edges can also be looked up by EdgeId.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Belnotro.Domain.Interfaces;

namespace Belnotro.Domain.Model
{
    /// <summary>
    /// 
    /// </summary>
    /// <remarks>
    /// </remarks>
    public class StoryConnectionCollection : BaseCollection<IEdge>
    {
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        private IStory m_story;

        public StoryConnectionCollection(IStory story)
        {
            if (story == null)
            {
                throw new ArgumentNullException("story");
            }
            m_story = story;
        }

        /// <summary>
        /// Gets the <see cref="IEdge"/> with the specified id.
        /// </summary>
        /// <value></value>
        public IEdge FindById(Int32 id)
        {
            // Returns the first edge whose EdgeId matches, or null when none does.
            return this.FirstOrDefault(v => v.EdgeId == id);
        }

        public override void Insert(int index, IEdge item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            // The duplicate check scans the whole collection, so each insert costs time linear in
            // Count.
            if (!this.Any(v => v.Equals(item)))
            {
                base.Insert(index, item);
            }
        }

        public override IEdge this[int index] 
        {
            get
            {
                return base[index];
            }
            set
            {
                // Assigning an edge that Equals any existing element, including the one already at
                // index, leaves the slot unchanged.
                if(!this.Any(v => v.Equals(value)))
                {
                    base[index] = value;
                }
            }
        }
    }
}
