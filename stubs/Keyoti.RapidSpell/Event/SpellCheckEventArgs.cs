// Stand-in for Keyoti RapidSpell's Event.SpellCheckEventArgs: raised by RapidSpellDialog when a
// check run starts and when it ends.
using System;

namespace Keyoti.RapidSpell.Event
{
    public delegate void SpellCheckEventHandler(object sender, SpellCheckEventArgs e);

    public class SpellCheckEventArgs : EventArgs
    {
        public SpellCheckEventArgs(bool cancelled)
        {
            Cancelled = cancelled;
        }

        /// <summary>True when the user closed the dialog before the end of the check.</summary>
        public bool Cancelled { get; private set; }
    }
}
