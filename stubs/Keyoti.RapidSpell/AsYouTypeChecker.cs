// Stand-in part of Keyoti RapidSpell's check-as-you-type boxes: the work AYTTextBox and
// AYTRichTextBox share. It checks the box's text with its own RapidSpellChecker, underlines the
// bad words and shows a right-click menu of suggestions.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Keyoti.RapidSpell
{
    internal class AsYouTypeChecker
    {
        #region Members

        private const int WM_PAINT = 0x000F;
        private const int WM_CONTEXTMENU = 0x007B;

        private readonly TextBoxBase m_box;
        private readonly RapidSpellChecker m_engine = new RapidSpellChecker();
        private readonly List<BadWord> m_badWords = new List<BadWord>();
        private ContextMenuStrip m_menu;
        private bool m_checkAsYouType;

        #endregion

        internal AsYouTypeChecker(TextBoxBase box)
        {
            m_box = box;
            GetFocusOnContextMenu = true;
            ShowCutCopyPasteContextMenu = true;
            ShowCutCopyPasteContextMenuStrip = true;
        }

        #region Properties

        internal bool CheckAsYouType
        {
            get { return m_checkAsYouType; }
            set
            {
                m_checkAsYouType = value;
                CheckText();
            }
        }

        internal string UserDictionaryFile
        {
            get { return m_engine.UserDictionaryFile; }
            set { m_engine.UserDictionaryFile = value; }
        }

        internal BadWord[] BadWords
        {
            get { return m_badWords.ToArray(); }
        }

        internal ContextMenu ContextMenuDefault { get; set; }
        internal ContextMenuStrip ContextMenuStripDefault { get; set; }
        internal bool GetFocusOnContextMenu { get; set; }
        internal bool ShowCutCopyPasteContextMenu { get; set; }
        internal bool ShowCutCopyPasteContextMenuStrip { get; set; }
        internal int UnderlineYOffset { get; set; }

        #endregion

        #region Methods

        /// <summary>Finds the bad words of the box's text again (none while not checking).</summary>
        internal void CheckText()
        {
            m_badWords.Clear();
            if (m_checkAsYouType)
            {
                m_engine.Check(m_box.Text);
                BadWord badWord;
                while ((badWord = m_engine.NextBadWord()) != null)
                    m_badWords.Add(badWord);
            }

            m_box.Invalidate();
        }

        /// <summary>Called before the box's own WndProc; true when the message is dealt with.</summary>
        internal bool PreProcessMessage(ref Message m)
        {
            if (m.Msg != WM_CONTEXTMENU)
                return false;

            int lParam = unchecked((int)m.LParam.ToInt64());
            Point point = lParam == -1
                ? m_box.GetPositionFromCharIndex(m_box.SelectionStart)
                : m_box.PointToClient(new Point((short)(lParam & 0xFFFF), (short)((lParam >> 16) & 0xFFFF)));
            return ShowContextMenu(point);
        }

        /// <summary>Called after the box's own WndProc: underlines the bad words once painted.</summary>
        internal void PostProcessMessage(ref Message m)
        {
            if (m.Msg == WM_PAINT && m_badWords.Count > 0 && m_box.IsHandleCreated)
                DrawUnderlines();
        }

        private void DrawUnderlines()
        {
            using (Graphics g = m_box.CreateGraphics())
            using (Pen pen = new Pen(Color.Red))
            {
                foreach (BadWord badWord in m_badWords)
                {
                    Point start = m_box.GetPositionFromCharIndex(badWord.StartPosition);
                    if (start.Y < 0 || start.Y > m_box.ClientSize.Height)
                        continue;

                    int width = TextRenderer.MeasureText(g, badWord.Word, m_box.Font, Size.Empty, TextFormatFlags.NoPadding).Width;
                    int y = start.Y + m_box.Font.Height - 2 + UnderlineYOffset;
                    List<Point> wave = new List<Point>();
                    for (int x = start.X; x <= start.X + width; x += 2)
                        wave.Add(new Point(x, wave.Count % 2 == 0 ? y : y - 2));
                    if (wave.Count > 1)
                        g.DrawLines(pen, wave.ToArray());
                }
            }
        }

        /// <summary>
        /// Over a bad word: its suggestions and Add to Dictionary. Elsewhere: the default menu
        /// when set. Cut, Copy and Paste are added when either ShowCutCopyPaste property is set.
        /// False leaves the box's own menu to show.
        /// </summary>
        private bool ShowContextMenu(Point point)
        {
            int index = m_box.GetCharIndexFromPosition(point);
            BadWord badWord = m_badWords.Find(w => index >= w.StartPosition && index < w.EndPosition);
            bool cutCopyPaste = ShowCutCopyPasteContextMenu || ShowCutCopyPasteContextMenuStrip;

            if (GetFocusOnContextMenu)
                m_box.Focus();

            if (badWord == null)
            {
                if (ContextMenuStripDefault != null)
                {
                    ContextMenuStripDefault.Show(m_box, point);
                    return true;
                }
                if (ContextMenuDefault != null)
                {
                    ContextMenuDefault.Show(m_box, point);
                    return true;
                }
                if (!cutCopyPaste)
                    return false;
            }

            if (m_menu == null)
                m_menu = new ContextMenuStrip();
            m_menu.Items.Clear();

            if (badWord != null)
            {
                foreach (string suggestion in m_engine.FindSuggestions(badWord.Word))
                {
                    string replacement = suggestion;
                    m_menu.Items.Add(replacement, null, delegate { Replace(badWord, replacement); });
                }
                if (m_menu.Items.Count == 0)
                    m_menu.Items.Add("(no spelling suggestions)").Enabled = false;
                m_menu.Items.Add("Add to Dictionary", null, delegate
                {
                    m_engine.AddWord(badWord.Word);
                    CheckText();
                });
            }

            if (cutCopyPaste)
            {
                if (m_menu.Items.Count > 0)
                    m_menu.Items.Add(new ToolStripSeparator());
                m_menu.Items.Add("Cut", null, delegate { m_box.Cut(); }).Enabled = !m_box.ReadOnly && m_box.SelectionLength > 0;
                m_menu.Items.Add("Copy", null, delegate { m_box.Copy(); }).Enabled = m_box.SelectionLength > 0;
                m_menu.Items.Add("Paste", null, delegate { m_box.Paste(); }).Enabled = !m_box.ReadOnly;
            }

            m_menu.Show(m_box, point);
            return true;
        }

        private void Replace(BadWord badWord, string replacement)
        {
            m_box.Select(badWord.StartPosition, badWord.Word.Length);
            m_box.SelectedText = replacement;
        }

        #endregion
    }
}
