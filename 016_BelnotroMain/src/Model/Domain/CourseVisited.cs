/*
 * Holds a visited course's file name and open date; DisplayName and ToString both return that file
 * name unchanged.
 */
using System;

using Belnotro.Domain.Interfaces;
using Belnotro.Domain.Management;
using Belnotro.Main.Service.Domain;

namespace Belnotro.Main.Model.Domain {
    public class CourseVisited {

        private string m_courseName;

        public CourseVisited() {

        }

        public string CourseFileName {
            get { return m_courseName; }
            set {  m_courseName = value; }
        }

        /// <summary>
        /// Read-only view of the same field that CourseFileName sets.
        /// </summary>
        public string DisplayName {
            get { return m_courseName; }
        }

        public DateTime OpenDate { get; set; }

        public override string ToString() {
            return this.CourseFileName;
        }

    }
}
