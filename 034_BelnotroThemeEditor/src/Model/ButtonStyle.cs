/*
 * Stores a button's states, font, border and slice margins for XML serialization, with Name
 * written as an attribute.
 */
using System.Xml.Serialization;

namespace Belnotro.ThemeEditor.Model {
    public class ButtonStyle {

        public ButtonStates States {
            get {
                return states;
            }
            set {
                // Every assigned states object is renamed "Style", unlike the "style" name of the
                // default.
                states = value;
                states.Name = "Style";
            }
        }
        public FontInfo Font;
        public Border Border;
        public Scale9 Scale9;
        [XmlAttribute]
        public string Name;

        ButtonStates states = new ButtonStates("style");
    }
}
