// Stand-in for Keyoti RapidSpell's AYTRichTextBox: a RichTextBox that checks its spelling as the user
// types (while CheckAsYouType is on), underlines the bad words and offers suggestions on
// right-click. The checking is done by AsYouTypeChecker.
using System;
using System.Windows.Forms;

namespace Keyoti.RapidSpell
{
    public class AYTRichTextBox : RichTextBox
    {
        private readonly AsYouTypeChecker m_checker;

        public AYTRichTextBox()
        {
            m_checker = new AsYouTypeChecker(this);
        }

        #region Properties

        /// <summary>Whether the text is checked on every change and its bad words underlined.</summary>
        public bool CheckAsYouType
        {
            get { return m_checker.CheckAsYouType; }
            set { m_checker.CheckAsYouType = value; }
        }

        /// <summary>The user dictionary file of the box's checker (see RapidSpellChecker).</summary>
        public string UserDictionaryFile
        {
            get { return m_checker.UserDictionaryFile; }
            set { m_checker.UserDictionaryFile = value; }
        }

        /// <summary>The bad words the last check found, in text order.</summary>
        public BadWord[] BadWords
        {
            get { return m_checker.BadWords; }
        }

        /// <summary>Menu shown on right-click away from a bad word.</summary>
        public ContextMenu ContextMenuDefault
        {
            get { return m_checker.ContextMenuDefault; }
            set { m_checker.ContextMenuDefault = value; }
        }

        /// <summary>Menu strip shown on right-click away from a bad word (before ContextMenuDefault).</summary>
        public ContextMenuStrip ContextMenuStripDefault
        {
            get { return m_checker.ContextMenuStripDefault; }
            set { m_checker.ContextMenuStripDefault = value; }
        }

        /// <summary>Whether a right-click gives the box the focus.</summary>
        public bool GetFocusOnContextMenu
        {
            get { return m_checker.GetFocusOnContextMenu; }
            set { m_checker.GetFocusOnContextMenu = value; }
        }

        /// <summary>Whether the right-click menu has Cut, Copy and Paste.</summary>
        public bool ShowCutCopyPasteContextMenu
        {
            get { return m_checker.ShowCutCopyPasteContextMenu; }
            set { m_checker.ShowCutCopyPasteContextMenu = value; }
        }

        /// <summary>Whether the right-click menu strip has Cut, Copy and Paste.</summary>
        public bool ShowCutCopyPasteContextMenuStrip
        {
            get { return m_checker.ShowCutCopyPasteContextMenuStrip; }
            set { m_checker.ShowCutCopyPasteContextMenuStrip = value; }
        }

        /// <summary>Pixels the underline is moved down from its usual place.</summary>
        public int UnderlineYOffset
        {
            get { return m_checker.UnderlineYOffset; }
            set { m_checker.UnderlineYOffset = value; }
        }

        /// <summary>
        /// Set by the designers; kept for them only: replacements always go through the selection,
        /// which keeps the box's formatting.
        /// </summary>
        public bool UseUndoCompatibleTextAccess { get; set; }

        #endregion

        #region Methods

        /// <summary>Checks the text again now (after words were added to the user dictionary).</summary>
        public void CheckText()
        {
            m_checker.CheckText();
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (m_checker != null && m_checker.CheckAsYouType)
                m_checker.CheckText();
        }

        protected override void WndProc(ref Message m)
        {
            if (m_checker != null && m_checker.PreProcessMessage(ref m))
                return;

            base.WndProc(ref m);

            if (m_checker != null)
                m_checker.PostProcessMessage(ref m);
        }

        #endregion
    }
}
