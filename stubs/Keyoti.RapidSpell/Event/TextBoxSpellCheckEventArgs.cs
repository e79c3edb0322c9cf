// Stand-in for Keyoti RapidSpell's Event.TextBoxSpellCheckEventArgs: raised by RapidSpellDialog
// when it starts and ends checking one of its text boxes.
using System;

namespace Keyoti.RapidSpell.Event
{
    public delegate void TextBoxSpellCheckEventHandler(object sender, TextBoxSpellCheckEventArgs e);

    public class TextBoxSpellCheckEventArgs : EventArgs
    {
        public TextBoxSpellCheckEventArgs(int textBoxIndex)
        {
            TextBoxIndex = textBoxIndex;
        }

        /// <summary>Index of the box in RapidSpellDialog.TextBoxBasesToCheck.</summary>
        public int TextBoxIndex { get; private set; }
    }
}
