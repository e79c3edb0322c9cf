// Stand-in for Keyoti RapidSpell's RapidSpellDialog: the spelling dialog component. It holds the
// text boxes to check, the checker engine and the look of the dialog form, and raises the check
// events; the form the UserInterfaceFormProvider makes (RapidSpellGUI by default) does the walk.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Keyoti.RapidSpell.Event;

namespace Keyoti.RapidSpell
{
    public class RapidSpellDialog : Component
    {
        #region Members

        private IUserInterfaceForm m_form;
        private TextBoxBase[] m_textBoxBasesToCheck = new TextBoxBase[] { };

        #endregion

        public RapidSpellDialog()
        {
            CheckerEngine = new RapidSpellChecker();
            UserInterfaceFormProvider = new DefaultFormProvider();
            ShowFinishedBoxAtEnd = true;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
        }

        #region Events

        public event SpellCheckEventHandler SpellCheckStarted;
        public event SpellCheckEventHandler SpellCheckFinished;
        public event TextBoxSpellCheckEventHandler SpellCheckStartedTextBox;
        public event TextBoxSpellCheckEventHandler SpellCheckFinishedTextBox;

        internal void OnSpellCheckStarted()
        {
            SpellCheckEventHandler handler = SpellCheckStarted;
            if (handler != null)
                handler(this, new SpellCheckEventArgs(false));
        }

        internal void OnSpellCheckFinished(bool cancelled)
        {
            SpellCheckEventHandler handler = SpellCheckFinished;
            if (handler != null)
                handler(this, new SpellCheckEventArgs(cancelled));
        }

        internal void OnSpellCheckStartedTextBox(int textBoxIndex)
        {
            TextBoxSpellCheckEventHandler handler = SpellCheckStartedTextBox;
            if (handler != null)
                handler(this, new TextBoxSpellCheckEventArgs(textBoxIndex));
        }

        internal void OnSpellCheckFinishedTextBox(int textBoxIndex)
        {
            TextBoxSpellCheckEventHandler handler = SpellCheckFinishedTextBox;
            if (handler != null)
                handler(this, new TextBoxSpellCheckEventArgs(textBoxIndex));
        }

        #endregion

        #region Properties

        /// <summary>The boxes the next Check walks, in order.</summary>
        public TextBoxBase[] TextBoxBasesToCheck
        {
            get { return m_textBoxBasesToCheck; }
            set { m_textBoxBasesToCheck = value ?? new TextBoxBase[] { }; }
        }

        public ICheckerEngine CheckerEngine { get; set; }

        public IUserInterfaceFormProvider UserInterfaceFormProvider { get; set; }

        /// <summary>Whether a message box tells the user the check is complete.</summary>
        public bool ShowFinishedBoxAtEnd { get; set; }

        /// <summary>The control whose form owns the dialog form.</summary>
        public Control Parent { get; set; }

        // Applied to the dialog form each time it is shown.
        public FormBorderStyle FormBorderStyle { get; set; }
        public bool MinimizeBox { get; set; }
        public bool ShowInTaskbar { get; set; }
        public Icon Icon { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Checks TextBoxBasesToCheck in the dialog form, showing each bad word in turn.
        /// </summary>
        public void Check()
        {
            Form form = m_form as Form;
            if (m_form == null || (form != null && form.IsDisposed))
            {
                m_form = UserInterfaceFormProvider.CreateUserInterfaceForm();
                m_form.Dialog = this;
                form = m_form as Form;
            }

            if (form != null)
            {
                form.FormBorderStyle = FormBorderStyle;
                form.MinimizeBox = MinimizeBox;
                form.ShowInTaskbar = ShowInTaskbar;
                if (Icon != null)
                    form.Icon = Icon;
            }

            m_form.Check();
        }

        /// <summary>The form that owns the dialog form, from Parent.</summary>
        internal Form OwnerForm
        {
            get
            {
                if (Parent == null)
                    return null;
                return Parent as Form ?? Parent.FindForm();
            }
        }

        #endregion

        private class DefaultFormProvider : IUserInterfaceFormProvider
        {
            public IUserInterfaceForm CreateUserInterfaceForm()
            {
                return new RapidSpellGUI();
            }
        }
    }
}
