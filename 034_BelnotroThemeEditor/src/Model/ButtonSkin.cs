using System.Xml.Serialization;

namespace Belnotro.ThemeEditor.Model
{
    /// <summary>
    /// How one named button looks: the theme's button style (Normal), its own state images
    /// (Custom) or a Flash movie (Swf).
    /// </summary>
    public class ButtonSkin
    {
        [XmlAttribute]
        public string Name;
        [XmlAttribute]
        public ButtonSkinType Type;
        public Swf Swf;

        ButtonStates states;
        public ButtonStates States
        {
            get { return states; }
            set
            {
                states = value;
                // The state images are named after the button.
                if (states != null && Name != null)
                    states.Name = Name;
            }
        }

        public ButtonSkin(string name)
        {
            Name = name;
            States = new ButtonStates(name);
        }

        public ButtonSkin()
        {
        }
    }
}
