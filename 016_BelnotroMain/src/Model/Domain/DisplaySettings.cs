using System;
using System.Drawing;
using System.Xml.Serialization;

namespace Belnotro.Main.Model.Domain
{
    /// <summary>
    /// The user's display choices for the main window: the toolbar, the page editor's grid, themes
    /// and timeline, and what the story map shows. Kept in the user preferences file.
    /// </summary>
    [Serializable]
    public sealed class DisplaySettings
    {
        #region Fields

        /// <summary>
        /// XmlSerializer builds the object through these initializers and then sets only the
        /// elements it finds. A setting missing from an older preferences file therefore keeps its
        /// default here.
        /// </summary>
        private bool m_showToolBar = true;
        private bool m_showThemes = true;
        private bool m_showTimeline = true;
        private bool m_showGrid = false;
        private Color m_gridColor = Color.Gainsboro;
        private int m_gridSpacing = 10;
        private bool m_displayPageName = true;
        private bool m_displayPageId = false;
        private bool m_displayModelName = false;
        private bool m_displayEstimatedTime = false;
        private bool m_displayLinks = true;
        private bool m_displayTransfers = true;

        #endregion

        #region Page editor

        public bool ShowToolBar
        {
            get { return m_showToolBar; }
            set { m_showToolBar = value; }
        }

        public bool ShowThemes
        {
            get { return m_showThemes; }
            set { m_showThemes = value; }
        }

        public bool ShowTimeline
        {
            get { return m_showTimeline; }
            set { m_showTimeline = value; }
        }

        public bool ShowGrid
        {
            get { return m_showGrid; }
            set { m_showGrid = value; }
        }

        /// <summary>
        /// XmlSerializer cannot round-trip a Color, so this property is skipped and GridColorArgb
        /// carries the value.
        /// </summary>
        [XmlIgnore()]
        public Color GridColor
        {
            get { return m_gridColor; }
            set { m_gridColor = value; }
        }

        /// <summary>
        /// GridColor as the preferences file holds it (a colour's ARGB value).
        /// </summary>
        [XmlElement("GridColor")]
        public int GridColorArgb
        {
            // For example, Gainsboro is ARGB FFDCDCDC and is written as -2302756. Reading it back
            // gives a colour with the same ARGB but no name, so it is not == Color.Gainsboro.
            // Compare with ToArgb instead.
            get { return m_gridColor.ToArgb(); }
            set { m_gridColor = Color.FromArgb(value); }
        }

        /// <summary>
        /// Any int is stored; nothing here keeps the spacing positive.
        /// </summary>
        public int GridSpacing
        {
            get { return m_gridSpacing; }
            set { m_gridSpacing = value; }
        }

        #endregion

        #region Story map

        public bool DisplayPageName
        {
            get { return m_displayPageName; }
            set { m_displayPageName = value; }
        }

        public bool DisplayPageId
        {
            get { return m_displayPageId; }
            set { m_displayPageId = value; }
        }

        public bool DisplayModelName
        {
            get { return m_displayModelName; }
            set { m_displayModelName = value; }
        }

        public bool DisplayEstimatedTime
        {
            get { return m_displayEstimatedTime; }
            set { m_displayEstimatedTime = value; }
        }

        public bool DisplayLinks
        {
            get { return m_displayLinks; }
            set { m_displayLinks = value; }
        }

        public bool DisplayTransfers
        {
            get { return m_displayTransfers; }
            set { m_displayTransfers = value; }
        }

        #endregion
    }
}
