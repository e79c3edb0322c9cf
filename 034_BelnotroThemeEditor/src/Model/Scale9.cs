/*
 * Holds four integer margins that XmlSerializer writes as the attributes Right, Left, Top and
 * Bottom; the empty constructor is what the serializer uses to create instances.
 */
using System.Xml.Serialization;

namespace Belnotro.ThemeEditor.Model
{
    public class Scale9
    {
        [XmlAttribute] public int Right;
        [XmlAttribute] public int Left;
        [XmlAttribute] public int Top;
        [XmlAttribute] public int Bottom;

        public Scale9(int left, int right, int top, int bottom)
        {
            Right = right;
            Left = left;
            Top = top;
            Bottom = bottom;
        }

        /// <summary>
        /// Casting truncates toward zero, so 2.9 becomes 2 and -2.9 becomes -2.
        /// </summary>
        public Scale9(double left, double right, double top, double bottom)
        {
            Right = (int) right;
            Left = (int) left;
            Top = (int) top;
            Bottom = (int) bottom;
        }

        public Scale9()
        {
        }
    }
}
