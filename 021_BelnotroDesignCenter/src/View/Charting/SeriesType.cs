/*
 * Describes one kind of chart series: its type, display name, image file name, orientation,
 * allowed sub-types and matching styles. Most values are filled in on first read and then cached.
 * Equality rests on an ID that is generated on first read when none was set. Styles and Image are
 * left out of XML serialization and rebuilt from ChartManager and the series-type image folder.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;
using RichChart;
using System.Drawing;

namespace Belnotro.DesignCenter.View.Charting
{
    [Serializable()]
    public class SeriesType
    {

        /// <summary>
        /// Reading ID fixes a new GUID when none was set, so Equals and GetHashCode stay stable
        /// from then on.
        /// </summary>
        public Guid ID
        {
            get
            {
                if (_ID == Guid.Empty)
                {
                    _ID = Guid.NewGuid();
                }
                return _ID;
            }

            set { _ID = value; }
        }
        public string Name
        {
            get
            {
                // The fallback name is the enum member name with underscores as spaces, e.g. a
                // member A_B gives A B.
                if (String.IsNullOrEmpty(_Name))
                {
                    _Name = _Type.ToString("G").Replace("_", " ");
                }
                return _Name;
            }

            set { _Name = value; }
        }
        public string ImageName
        {
            get
            {
                // Built from the _Name field, lowercased with .png added, e.g. Stacked Bar gives
                // stacked bar.png.
                if (String.IsNullOrEmpty(_ImageName))
                {
                    _ImageName = _Name.ToLower() + ".png";
                }
                return _ImageName;
            }

            set { _ImageName = value; }
        }

        public SeriesTypeEnum Type
        {
            get { return this._Type; }
            set { this._Type = value; }
        }

        public OrientationEnum Orientation
        {
            get 
            {
                // Area, Column and Line series are horizontal; every other type is vertical.
                if (Type != SeriesTypeEnum.Area && Type != SeriesTypeEnum.Column && Type != SeriesTypeEnum.Line)
                {
                    return RichChart.OrientationEnum.Vertical;
                }
                else
                {
                    return RichChart.OrientationEnum.Horizontal;
                }
            }
        }

        public List<SubTypeEnum> SubTypes
        {
            get 
            {
                if (_SubTypes == null)
                {
                    _SubTypes = new List<SubTypeEnum>();
                }
                return _SubTypes;
            }
            set { this._SubTypes = value; }
        }

        [XmlIgnore()]
        public List<SeriesStyle> Styles
        {
            get
            {
                if (_Styles == null)
                {
                    // Filtered once from the global style list by type and cached, so a later
                    // change of Type does not refresh it.
                    _Styles = ChartManager.SeriesStyles.FindAll((ss) => {return ss.Type == _Type;});
                }
                return _Styles;
            }
            set { _Styles = value; }
        }

        [XmlIgnore()]
        public Image Image
        {
            get 
            {
                if (_Image == null)
                {
                    string imagePath = Path.Combine(ChartPaths.Img_SeriesTypes, ImageName);
                    // A missing file leaves the cache null, so the path is checked again on the
                    // next read.
                    _Image = File.Exists(imagePath) ? Image.FromFile(imagePath) : null;
                }
                return _Image;
            }
            set { this._Image = value; }
        }

        private Guid _ID = Guid.Empty;
        private string _Name = String.Empty;
        private string _ImageName = String.Empty;
        private SeriesTypeEnum _Type = SeriesTypeEnum.Bar;
        private List<SubTypeEnum> _SubTypes;
        private List<SeriesStyle> _Styles;
        private Image _Image;

        public SeriesType()
        {
        }

        public SeriesType(SeriesTypeEnum type)
        {
            _Type = type;
            _Name = type.ToString("G").Replace("_", " ");
            // Pie and doughnut series get only the Top sub-type; every other type gets Left,
            // Center and Right.
            if (type == SeriesTypeEnum.Doughnut || type == SeriesTypeEnum.Pie)
            {
                SubTypes.Add(SubTypeEnum.Top);
            }
            else
            {
                SubTypes.Add(SubTypeEnum.Left);
                SubTypes.Add(SubTypeEnum.Center);
                SubTypes.Add(SubTypeEnum.Right);
            }
        }

        #region Public Methods

        public List<SeriesStyle> GetStyles(SubTypeEnum subtype)
        {
            return Styles.FindAll(delegate(SeriesStyle ss) { return ss.SubTypes.Contains(subtype); });
        }

        public override string ToString()
        {
            return Name;
        }

        public override bool Equals(object obj)
        {
            // Instances of different runtime classes never compare equal, even with the same ID.
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }
            return ID == ((SeriesType)obj).ID;
        }

        public override int GetHashCode()
        {
            return ID.GetHashCode();
        }

        #endregion
    }
}
