using System.Xml.Serialization;

namespace Belnotro.ThemeEditor.Model
{
    /// <summary>
    /// The caption bar: font, border, background, number of lines and width in percent.
    /// </summary>
    public class Captions
    {
        public FontInfo Font = new FontInfo();
        public Border Border = new Border();

        Background background = new Background("Captions");
        public Background Background
        {
            get { return background; }
            set
            {
                background = value;
                // Like Theme.Background, the name that decides the image file is kept.
                if (background != null)
                    background.Name = "Captions";
            }
        }

        [XmlAttribute]
        public int Lines = 1;
        [XmlAttribute]
        public int Width = 100;
    }
}
