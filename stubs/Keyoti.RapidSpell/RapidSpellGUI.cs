// Stand-in for Keyoti RapidSpell's RapidSpellGUI: the spelling dialog form. It walks the
// RapidSpellDialog's text boxes with the dialog's checker engine, selects each bad word in its box
// and offers Change, Change All, Ignore, Ignore All, Add to Dictionary and Cancel.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Keyoti.RapidSpell
{
    public class RapidSpellGUI : Form, IUserInterfaceForm
    {
        #region Members

        /// <summary>Whether Resume fills suggestionsList for the bad word it finds.</summary>
        protected bool findSuggestions = true;

        /// <summary>The bad word shown, or null when none is.</summary>
        protected BadWord theBadWord;

        /// <summary>Shows the bad word; the user may type the replacement here.</summary>
        protected TextBox queryWordPane;

        protected ListBox suggestionsList;

        private int m_textBoxIndex = -1;
        private TextBoxBase m_textBox;
        private bool m_running;
        private readonly HashSet<string> m_ignoreAll = new HashSet<string>();
        private readonly Dictionary<string, string> m_changeAll = new Dictionary<string, string>();

        #endregion

        public RapidSpellGUI()
        {
            Text = "Spelling";
            ClientSize = new Size(400, 230);
            StartPosition = FormStartPosition.CenterParent;

            Label queryLabel = new Label { Text = "Not in dictionary:", Location = new Point(10, 10), AutoSize = true };
            queryWordPane = new TextBox { Location = new Point(10, 28), Size = new Size(260, 20) };
            queryWordPane.TextChanged += queryWordPane_TextChanged;
            Label suggestionsLabel = new Label { Text = "Suggestions:", Location = new Point(10, 56), AutoSize = true };
            suggestionsList = new ListBox { Location = new Point(10, 74), Size = new Size(260, 146), IntegralHeight = false };
            suggestionsList.DoubleClick += delegate { MakeChange(); Resume(); };
            Controls.AddRange(new Control[] { queryLabel, queryWordPane, suggestionsLabel, suggestionsList });

            AddButton("&Ignore", 28, delegate { Resume(); });
            AddButton("I&gnore All", 56, delegate { m_ignoreAll.Add(theBadWord.Word); Resume(); });
            AddButton("&Add", 84, delegate { Dialog.CheckerEngine.AddWord(theBadWord.Word); Resume(); });
            AddButton("&Change", 112, delegate { MakeChange(); Resume(); });
            AddButton("Change A&ll", 140, delegate { ChangeAll(); });
            Button cancel = AddButton("Cancel", 196, delegate { Close(); });
            CancelButton = cancel;
        }

        #region IUserInterfaceForm

        public RapidSpellDialog Dialog { get; set; }

        /// <summary>
        /// Starts a check of the dialog's text boxes from the first, and shows the first bad word.
        /// </summary>
        public virtual void Check()
        {
            m_ignoreAll.Clear();
            m_changeAll.Clear();
            m_textBoxIndex = -1;
            m_textBox = null;
            m_running = true;
            Dialog.OnSpellCheckStarted();

            Resume();

            // Shown only while there is a bad word to show.
            if (m_running)
            {
                if (!Visible)
                    Show(Dialog.OwnerForm);
                Activate();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Finds the next bad word, moving on through the text boxes, and shows it. Words marked
        /// Ignore All are passed over and words marked Change All are changed. At the end of the
        /// last box the check finishes.
        /// </summary>
        protected virtual void Resume()
        {
            if (!m_running)
                return;

            ICheckerEngine engine = Dialog.CheckerEngine;
            while (true)
            {
                theBadWord = null;
                if (m_textBox == null)
                {
                    m_textBoxIndex++;
                    if (m_textBoxIndex >= Dialog.TextBoxBasesToCheck.Length)
                    {
                        Finish(false);
                        return;
                    }

                    m_textBox = Dialog.TextBoxBasesToCheck[m_textBoxIndex];
                    Dialog.OnSpellCheckStartedTextBox(m_textBoxIndex);
                    engine.Check(m_textBox.Text);
                }

                BadWord badWord = engine.NextBadWord();
                if (badWord == null)
                {
                    Dialog.OnSpellCheckFinishedTextBox(m_textBoxIndex);
                    m_textBox = null;
                    continue;
                }

                theBadWord = badWord;
                if (m_ignoreAll.Contains(badWord.Word))
                    continue;

                string replacement;
                if (m_changeAll.TryGetValue(badWord.Word, out replacement))
                {
                    Replace(replacement);
                    continue;
                }

                break;
            }

            m_textBox.Select(theBadWord.StartPosition, theBadWord.Word.Length);
            m_textBox.ScrollToCaret();
            queryWordPane.Text = theBadWord.Word;
            suggestionsList.Items.Clear();
            if (findSuggestions)
            {
                foreach (string suggestion in engine.FindSuggestions(theBadWord.Word))
                    suggestionsList.Items.Add(suggestion);
                if (suggestionsList.Items.Count > 0)
                    suggestionsList.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Replaces the bad word shown with the selected suggestion, or with the text of
        /// queryWordPane when none is selected.
        /// </summary>
        protected void MakeChange()
        {
            if (theBadWord == null || m_textBox == null)
                return;

            Replace(Replacement);
        }

        /// <summary>
        /// Changes the bad word shown, and every later one like it in this check, to the
        /// replacement, then goes on.
        /// </summary>
        protected virtual void ChangeAll()
        {
            if (theBadWord == null)
                return;

            m_changeAll[theBadWord.Word] = Replacement;
            MakeChange();
            Resume();
        }

        private string Replacement
        {
            get { return suggestionsList.SelectedItem as string ?? queryWordPane.Text; }
        }

        private void Replace(string replacement)
        {
            m_textBox.Select(theBadWord.StartPosition, theBadWord.Word.Length);
            m_textBox.SelectedText = replacement;
            Dialog.CheckerEngine.Check(m_textBox.Text, theBadWord.StartPosition + replacement.Length);
        }

        private void Finish(bool cancelled)
        {
            m_running = false;
            theBadWord = null;
            if (m_textBox != null)
            {
                Dialog.OnSpellCheckFinishedTextBox(m_textBoxIndex);
                m_textBox = null;
            }

            Hide();
            if (!cancelled && Dialog.ShowFinishedBoxAtEnd)
                MessageBox.Show(Dialog.OwnerForm, "The spelling check is complete.", "Spelling");

            Dialog.OnSpellCheckFinished(cancelled);
        }

        private Button AddButton(string text, int top, EventHandler click)
        {
            Button button = new Button { Text = text, Location = new Point(285, top), Size = new Size(105, 24) };
            button.Click += click;
            Controls.Add(button);
            return button;
        }

        private void queryWordPane_TextChanged(object sender, EventArgs e)
        {
            // Typing a replacement takes the place of the selected suggestion.
            if (queryWordPane.Focused)
                suggestionsList.SelectedIndex = -1;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Closing by the user cancels the check; the form is kept for the next check.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                if (m_running)
                    Finish(true);
                else
                    Hide();
            }

            base.OnFormClosing(e);
        }

        #endregion
    }
}
