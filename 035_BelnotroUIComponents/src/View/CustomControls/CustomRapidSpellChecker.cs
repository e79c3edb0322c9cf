using System.ComponentModel;
using Keyoti.RapidSpell;

namespace Belnotro.UIComponents.View.CustomControls
{
    /// <summary>
    /// Overrides RapidSpellChecker to allow interception of bad words.
    /// </summary>
    public class CustomRapidSpellChecker : RapidSpellChecker
    {
        #region Custom events
        private readonly object m_badWordFoundLock = new object();
        /// <summary>
        /// The base class's constructor does all setup; this class only adds the BadWordFound
        /// event.
        /// </summary>
        public CustomRapidSpellChecker():base() {} // Default c-tor, adds nothing.

        private event CancelEventHandler m_badWordFound;

        /// <summary>
        /// Raised when a bad word is found.
        /// </summary>
        public event CancelEventHandler BadWordFound
        {
            add
            {
                lock (m_badWordFoundLock)
                    m_badWordFound += value;
            }
            remove
            {
                lock (m_badWordFoundLock)
                    m_badWordFound -= value;
            }
        }

        protected void OnBadWordFound(CancelEventArgs e)
        {
            CancelEventHandler hnd;
            // Copy the delegate under the lock and invoke the copy outside it, so handlers run
            // without holding the lock and a concurrent remove cannot clear the list between the
            // null check and the call.
            lock (m_badWordFoundLock)
                hnd = m_badWordFound;

            if (hnd != null)
            {
                // Callers may pass null; handlers always receive a non-null argument.
                if (e == null)
                    e = new CancelEventArgs();

                hnd(this, e);
            }
        }
        #endregion Custom events

        #region Overrides

        /// <summary>
        /// Overrides NextBadWord in the RapidSpellChecker.  Intercepts calls to RapidSpellChecker's
        /// NextBadWord and calls the BadWordFound event.  If the event is cancelled by a listener,
        /// will recursively call CustomRapidSpellChecker.NextBadWord().  Even though listeners can
        /// cancel using this event, will return a non-null value from NextBadWord only if at least
        /// one listener does not cancel the event.  Will return null once the end of the badword
        /// list is reached.
        /// </summary>
        public override BadWord NextBadWord()
        {
            BadWord bw = base.NextBadWord();
            if (bw == null)
                return null;

            // A fresh argument for each word, so a Cancel set for one word never carries over to
            // the next.
            CancelEventArgs e = new CancelEventArgs();
            OnBadWordFound(e);
            // Each cancelled word adds one recursive call, so a long run of cancelled words
            // deepens the stack accordingly.
            if (e.Cancel)
                return NextBadWord();

            return bw;
        }
        #endregion Overrides
    }
}
