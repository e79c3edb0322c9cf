namespace Belnotro.UIComponents.View.CustomControls
{
    using Keyoti.RapidSpell;
    using System;
    using System.Collections;

    public class CustomRapidSpellGUI : RapidSpellGUI
    {
        #region Members

        private Hashtable m_changeAlls = new Hashtable();

        #endregion

        #region Methods

        public override void Check()
        {
            base.Check();
        }

        /// <summary>
        /// Words recorded by a change all are replaced automatically; matching is by word text and
        /// spelling reason, not by the BadWord instance.
        /// </summary>
        protected override void Resume()
        {
            // theBadWord is still the word dealt with last; the one base.Resume shows is only known
            // once it has run, so suggestions are always looked up for it.
            findSuggestions = true;

            base.Resume();

            foreach (BadWord badword in m_changeAlls.Keys)
            {
                if (theBadWord != null && theBadWord.Word == badword.Word && theBadWord.Reason == BadWord.REASON_SPELLING)
                {
                    queryWordPane.Text = m_changeAlls[badword].ToString();
                    suggestionsList.SelectedIndex = -1;
                    // Applies the replacement and recurses into Resume to continue with the next
                    // bad word.
                    this.MakeChange();
                    this.Resume();
                }
            }
        }

        protected override void ChangeAll()
        {
            // Falls back to the text typed in the query pane when no suggestion is selected.
            String selected = suggestionsList.SelectedItem as String;

            if (selected == null)
                selected = queryWordPane.Text;

            // Hashtable.Add throws if this BadWord instance is already a key.
            m_changeAlls.Add(theBadWord, selected);

            base.ChangeAll();
        }

        #endregion Methods
    }
}
