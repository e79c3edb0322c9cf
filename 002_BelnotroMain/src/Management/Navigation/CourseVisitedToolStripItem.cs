/*
 * Tool strip menu item that holds one CourseVisited object, set by the constructor and read or
 * replaced through the CourseVisited property.
 */
using System.Windows.Forms;
using Belnotro.Main.Model.Domain;

namespace Belnotro.Main.Management.Navigation
{
    class CourseVisitedToolStripItem : ToolStripMenuItem
    {
        private CourseVisited cv;

        public CourseVisitedToolStripItem(CourseVisited cv)
        {
            CourseVisited = cv;
        }

        public CourseVisited CourseVisited
        {
            get { return cv; }
            set { cv = value; }
        }
    }
}
