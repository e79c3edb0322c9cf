/*
 * Describes one chart axes type, identified for equality by its AxesTypeEnum value rather than its
 * ID. Name, ImageName, Styles and Image are each derived on first read and cached. The name comes
 * from the enum, the image file name from the name, the image from that file under
 * ChartPaths.Img_AxesTypes, and the styles from the ChartManager.AxesStyles entries of the same
 * type. Styles and Image are excluded from XML serialization, so only ID, Name, Type and ImageName
 * travel.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml.Serialization;

namespace Belnotro.DesignCenter.View.Charting
{
    [Serializable]
    public class AxesType
    {
        #region Private Class Data

        private AxesTypeEnum _Type;
        private List<AxesStyle> _Styles;

        private Image _Image;

        private Guid _ID = Guid.Empty;
        private string _Name = string.Empty;
        private string _ImageName = string.Empty;

        #endregion

        #region Public Properties

        public Guid ID
        {
            get
            {
                if (_ID == Guid.Empty) _ID = Guid.NewGuid();
                return _ID;
            }
            set { _ID = value; }
        }
        public string Name
        {
            get
            {
                // Format "G" gives the member name, or the number for an undefined value. The
                // result is cached, so changing Type afterwards does not rename the instance.
                if (String.IsNullOrEmpty(_Name))
                    _Name = _Type.ToString("G");
                return _Name;
            }
            set { _Name = value; }
        }

        public AxesTypeEnum Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        [XmlIgnore]
        public List<AxesStyle> Styles
        {
            get
            {
                // Filtered once with the Type current at first read; later Type changes leave the
                // cached list as it is.
                if (_Styles == null)
                    _Styles = ChartManager.AxesStyles.FindAll(
                        delegate(AxesStyle a)
                        {
                            return a.Type == _Type;
                        }
                        );
                return _Styles;
            }
            set { _Styles = value; }
        }

        public string ImageName
        {
            get {
                // For example, a Name of "XY" yields "xy.png".
                if (String.IsNullOrEmpty(_ImageName))
                    _ImageName = Name.ToLower() + ".png";

                return _ImageName; 
            }
            set { _ImageName = value; }
        }

        [XmlIgnore]
        public Image Image
        {
            get 
            {
                if (_Image == null)
                {
                    string s = Path.Combine(ChartPaths.Img_AxesTypes, ImageName);

                    // A missing file leaves the field null, so every later read checks the disk
                    // again.
                    _Image = File.Exists(s) ? Image.FromFile(s) : null;
                }

                return _Image; 
            }
            set { _Image = value; }
        }

        #endregion

        #region Public Methods

        public AxesType()
        {
        }

        public AxesType(AxesTypeEnum type)
        {
            _Type = type;
        }

        public AxesType(Guid id, AxesTypeEnum type)
            : this(type)
        {
            _ID = id;
        }

        #endregion

        #region Public Methods

        public override bool Equals(object obj)
        {
            if (obj == null || GetType() != obj.GetType())
                return false;

            // Only Type is compared, so instances with different IDs or names but the same Type
            // are equal and hash alike.
            return _Type == ((AxesType)obj).Type;
        }
        public override int GetHashCode()
        {
            return _Type.GetHashCode();
        }

        public override string ToString()
        {
            return Name;
        }

 
        #endregion
    }
}
