/*
 * Holds the course visit history as a collection that keeps at most one entry per course file
 * name, compared without regard to case.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Serialization;
using Belnotro.Main.Management;
using Belnotro.Domain.Management;
using Belnotro.Domain.Model;
using Belnotro.Domain.Interfaces;

namespace Belnotro.Main.Model.Domain
{
    /// <summary>
    /// Represents course visits history.
    /// </summary>
    /// <remarks>This class is a subclass of Collection of CourseVisited class</remarks>
    [Serializable]
    public class CourseVisitedCollection : Collection<CourseVisited>
    {
        /// <summary>
        /// Internal constructor, so only this assembly can create the collection.
        /// </summary>
        internal CourseVisitedCollection()
        { 
        }

        /// <summary>
        /// Null throws ArgumentNullException; an item whose CourseFileName already exists, such as
        /// Course.xml when course.XML is stored, is dropped silently, so Add and Insert do nothing
        /// for it.
        /// </summary>
        protected override void InsertItem(int index, CourseVisited item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            if (!this.Any(v => v.CourseFileName.Equals(item.CourseFileName, StringComparison.InvariantCultureIgnoreCase)))
            {
                base.InsertItem(index, item);
            }
        }

        protected override void SetItem(int index, CourseVisited item)
        {
            // Replacing with null, or with a name already present anywhere, including at the same
            // index, is silently ignored and the old item stays.
            if (item != null)
            {
                if (!this.Any(v => v.CourseFileName.Equals(item.CourseFileName, StringComparison.InvariantCultureIgnoreCase)))
                {
                    base.SetItem(index, item);
                }
            }
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            base.ClearItems();
        }
    }
}
