/*
 * Describes chart series styles and the subtypes they offer. SeriesSubTypeItem wraps one
 * SubTypeEnum value so that lists can show it under a readable label. SeriesStyle keeps a named
 * series setup: series type, orientation, allowed subtypes, 3D angle and depth, keywords,
 * description and sort order. Its list properties and ID fill themselves in on first read. It
 * builds preview image file names from a subtype, and it compares styles by value through Equals
 * and GetHashCode.
 */
using System;
using System.Collections.Generic;

using RichChart;

namespace Belnotro.DesignCenter.View.Charting
{
    /// <summary>
    /// Wraps a SubTypeEnum so that list controls can call ToString to get a display label.
    /// </summary>
    public class SeriesSubTypeItem
    {
        public SubTypeEnum Type;

        public SeriesSubTypeItem()
        {

        } // end constructor

        public SeriesSubTypeItem(SubTypeEnum type)
        {
            Type = type;
        }

        public override string ToString()
        {
            // A SubTypeEnum value outside the four cases below gives an empty label.
            string val = string.Empty;

            switch (Type)
            {
                // The plain subtype is shown to users as "Cluster".
                case SubTypeEnum.rcSubTypePlain:
                    val = "Cluster";
                    break;

                case SubTypeEnum.rcSubTypePie:
                    val = "Pie";
                    break;

                case SubTypeEnum.rcSubTypeStacked:
                    val = "Stacked";
                    break;

                case SubTypeEnum.rcSubTypePercent:
                    val = "Stacked 100%";
                    break;
            } // end switch

            return val;
        } // end method ToString
    } // end class SeriesSubTypeItem

    [Serializable()]
    public class SeriesStyle
    {
        #region Globals

        /// <summary>
        /// Every instance gets a fresh Guid; the constructor that takes an id replaces it
        /// afterwards.
        /// </summary>
        Guid _ID = Guid.NewGuid();
        string _Name = string.Empty;
        string _Source = string.Empty;
        SeriesTypeEnum _Type = SeriesTypeEnum.Bar;
        OrientationEnum _Orientation;
        List<SubTypeEnum> _SubTypes;
        int _ThreeDAngle;
        int _ThreeDDepth;
        List<string> _Keywords;
        string _Description = string.Empty;
        int _SortOrder;

        #endregion Globals

        #region Constructors

        public SeriesStyle()
        {
        } // end constructor

        /// <summary>
        /// The subtype and keyword lists are kept by reference, so later changes the caller makes
        /// to them show up in this style.
        /// </summary>
        public SeriesStyle(string name, string source, SeriesTypeEnum type, OrientationEnum orientation, List<SubTypeEnum> subtypes, int threeDAngle, int threeDDepth, List<string> keywords, string description, int sortOrder)
        {
            _Name = name;
            _Source = source;
            _Type = type;
            _Orientation = orientation;
            _SubTypes = subtypes;
            _ThreeDAngle = threeDAngle;
            _ThreeDDepth = threeDDepth;
            _Keywords = keywords;
            _Description = description;
            _SortOrder = sortOrder;
        } // end constructor

        /// <summary>
        /// Runs the main constructor first, then puts the given id in place of the generated one.
        /// </summary>
        public SeriesStyle(Guid id, string name, string source, SeriesTypeEnum type, OrientationEnum orientation, List<SubTypeEnum> subtypes, int threeDAngle, int threeDDepth, List<string> keywords, string description, int sortOrder)
            : this(name, source, type, orientation, subtypes, threeDAngle, threeDDepth, keywords, description, sortOrder)
        {
            _ID = id;
        } // end constructor

        #endregion Constructors

        #region Properties

        public Guid ID
        {
            get
            {
                // An ID set to Guid.Empty is swapped for a new Guid on the next read, so this
                // getter never returns Guid.Empty.
                if (_ID == Guid.Empty)
                {
                    _ID = Guid.NewGuid();
                } // end if

                return _ID;
            } // end get
            set { _ID = value; }
        }

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public string Source
        {
            get { return _Source; }
            set { _Source = value; }
        }

        public SeriesTypeEnum Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        public OrientationEnum Orientation
        {
            get { return _Orientation; }
            set { _Orientation = value; }
        }

        public List<SubTypeEnum> SubTypes
        {
            get
            {
                // A null list is replaced by an empty one on read, so callers can add to SubTypes
                // without a null check; Keywords works the same way.
                if (_SubTypes == null)
                {
                    _SubTypes = new List<SubTypeEnum>();
                } // end if

                return _SubTypes;
            } // end get
            set { _SubTypes = value; }
        }

        public int ThreeDAngle
        {
            get { return _ThreeDAngle; }
            set { _ThreeDAngle = value; }
        }

        public int ThreeDDepth
        {
            get { return _ThreeDDepth; }
            set { _ThreeDDepth = value; }
        }

        public List<string> Keywords
        {
            get
            {
                if (_Keywords == null)
                {
                    _Keywords = new List<string>();
                } // end if

                return _Keywords;
            } // end get
            set { _Keywords = value; }
        }

        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        public int SortOrder
        {
            get { return _SortOrder; }
            set { _SortOrder = value; }
        }

        #endregion Properties

        #region Methods

        public string GetImageName(SubTypeEnum subtype)
        {
            // The name is built from the subtype name without its "rcSubType" prefix, the series
            // type with underscores turned into spaces, and Name as written. For example,
            // rcSubTypeStacked, Bar and "Classic" give "stacked.bar.Classic.png".
            string val = string.Format("{0}.{1}.{2}.png", Enum.Format(typeof(SubTypeEnum), subtype, "G").Replace("rcSubType", "").ToLower(), Enum.Format(typeof(SeriesTypeEnum), Type, "G").Replace("_", " ").ToLower(), Name);
            
            return val;
        } // end method GetImageName

        public override string ToString()
        {
            return Name;
        } // end method ToString

        public override bool Equals(object  obj)
        {
            // The types must match exactly, so an instance of a derived class never equals a
            // SeriesStyle.
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            } // end if

            SeriesStyle s = (SeriesStyle)obj;

            // ID, SubTypes, Keywords and Description are left out, so two styles with different
            // IDs can still be equal.
            return Name.Equals(s.Name) && Orientation == s.Orientation && SortOrder == s.SortOrder && Source.Equals(s.Source) && ThreeDAngle == s.ThreeDAngle && ThreeDDepth == s.ThreeDDepth && Type == s.Type;
        } // end method Equals

        public override int GetHashCode()
        {
            // Type is one of the fields Equals compares, so equal styles always get equal hash
            // codes, but every style of the same series type lands in the same bucket.
            return Type.GetHashCode();
        } // end method GetHashCode

        #endregion Methods        
    } // end class SeriesStyle
} // end namespace
