namespace Belnotro.UIComponents.View.CustomControls
{
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Keyoti.RapidSpell;

    /// <summary>
    /// The program's one spell checking set-up: the spelling dialog (with CustomRapidSpellChecker
    /// and CustomRapidSpellGUI), the user dictionary, and the text boxes that check as the user
    /// types (FBTextBox and FBRichTextBox with AutoSpellCheck on). While suspended, as during a
    /// page load, the boxes do not check; Resume turns checking on again, which checks them anew.
    /// </summary>
    public class RapidSpellCheckManager
    {
        #region Singleton

        private static readonly RapidSpellCheckManager sm_instance = new RapidSpellCheckManager();

        public static RapidSpellCheckManager Instance
        {
            get { return sm_instance; }
        }

        private RapidSpellCheckManager()
        {
        }

        #endregion

        #region Members

        private readonly List<TextBoxBase> m_textComponents = new List<TextBoxBase>();
        private RapidSpellDialog m_rapidSpellDialog;
        private string m_userDictionaryFile;
        private bool m_suspended;

        #endregion

        #region Properties

        /// <summary>The spelling dialog, made on first use.</summary>
        public RapidSpellDialog RapidSpellDialog
        {
            get
            {
                if (m_rapidSpellDialog == null)
                {
                    m_rapidSpellDialog = new RapidSpellDialog();
                    CustomRapidSpellChecker checker = new CustomRapidSpellChecker();
                    checker.UserDictionaryFile = m_userDictionaryFile;
                    m_rapidSpellDialog.CheckerEngine = checker;
                    m_rapidSpellDialog.UserInterfaceFormProvider = new CustomRapidSpellFormProvider();
                }
                return m_rapidSpellDialog;
            }
        }

        /// <summary>
        /// The file of the user's own words, shared by the dialog and every text box: a word added
        /// in one is known to all.
        /// </summary>
        public string UserDictionaryFile
        {
            get { return m_userDictionaryFile; }
            set
            {
                m_userDictionaryFile = value;
                if (m_rapidSpellDialog != null)
                    ((RapidSpellChecker)m_rapidSpellDialog.CheckerEngine).UserDictionaryFile = value;

                foreach (TextBoxBase textComponent in m_textComponents)
                    SetUserDictionaryFile(textComponent, value);
            }
        }

        #endregion

        #region Methods

        /// <summary>Starts as-you-type checking of the box (at once unless suspended).</summary>
        public void AddTextComponent(TextBoxBase textComponent)
        {
            if (m_textComponents.Contains(textComponent))
                return;

            m_textComponents.Add(textComponent);
            SetUserDictionaryFile(textComponent, m_userDictionaryFile);
            SetCheckAsYouType(textComponent, !m_suspended);
        }

        /// <summary>Stops as-you-type checking of the box and forgets it.</summary>
        public void RemoveTextComponent(TextBoxBase textComponent)
        {
            if (m_textComponents.Remove(textComponent))
                SetCheckAsYouType(textComponent, false);
        }

        /// <summary>Forgets a box that is being disposed, without touching it.</summary>
        public void RemoveDisposedTextComponent(TextBoxBase textComponent)
        {
            m_textComponents.Remove(textComponent);
        }

        /// <summary>Checks every box again, as after its text was loaded or words were added.</summary>
        public void ForceCheckAll()
        {
            if (m_suspended)
                return;

            foreach (TextBoxBase textComponent in m_textComponents.ToArray())
            {
                if (textComponent.IsDisposed)
                    continue;

                AYTTextBox textBox = textComponent as AYTTextBox;
                if (textBox != null)
                    textBox.CheckText();
                else
                    ((AYTRichTextBox)textComponent).CheckText();
            }
        }

        /// <summary>Turns as-you-type checking off in every box until Resume.</summary>
        public void Suspend()
        {
            if (m_suspended)
                return;

            m_suspended = true;
            foreach (TextBoxBase textComponent in m_textComponents.ToArray())
                SetCheckAsYouType(textComponent, false);
        }

        /// <summary>Turns as-you-type checking back on in every box, checking each anew.</summary>
        public void Resume()
        {
            if (!m_suspended)
                return;

            m_suspended = false;
            foreach (TextBoxBase textComponent in m_textComponents.ToArray())
                SetCheckAsYouType(textComponent, true);
        }

        private static void SetCheckAsYouType(TextBoxBase textComponent, bool check)
        {
            if (textComponent.IsDisposed)
                return;

            AYTTextBox textBox = textComponent as AYTTextBox;
            if (textBox != null)
                textBox.CheckAsYouType = check;
            else
                ((AYTRichTextBox)textComponent).CheckAsYouType = check;
        }

        private static void SetUserDictionaryFile(TextBoxBase textComponent, string userDictionaryFile)
        {
            AYTTextBox textBox = textComponent as AYTTextBox;
            if (textBox != null)
                textBox.UserDictionaryFile = userDictionaryFile;
            else
                ((AYTRichTextBox)textComponent).UserDictionaryFile = userDictionaryFile;
        }

        #endregion
    }
}
