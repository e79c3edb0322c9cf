/*
 * A Windows Forms text box that shows grey hint ("cue") text while it is empty and unfocused,
 * selects its text on entry, and can enrol itself with the RapidSpell check manager. Focus
 * messages seen in WndProc flip the _DrawCue flag before the native control handles them. The cue
 * is then painted either from OnPaint or, for single-line boxes painted natively, right after the
 * base handles WM_PAINT. Both paths share DrawCueText and the same checks: the flag is set, the
 * text is empty and the cue is non-empty.
 */
namespace Belnotro.UIComponents.View.CustomControls
{
    using Keyoti.RapidSpell;
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Drawing;

    public class FBTextBox : AYTTextBox
    {
        #region MEMBER VARIABLES

        /// <summary>
        /// Standard Win32 message numbers, compared against Message.Msg in WndProc.
        /// </summary>
        protected const int WM_SETFOCUS = 0x0007;
        protected const int WM_KILLFOCUS = 0x0008;
        protected const int WM_ERASEBKGND = 14;
        protected const int WM_PAINT = 0xF;

        protected bool m_autoSpellCheck;
        protected Font _CueTextFont;

        protected bool _focusSelect = true;
        /// <summary>
        /// True while the box lacks focus. WndProc sets it on focus loss and clears it on focus
        /// gain.
        /// </summary>
        protected bool _DrawCue = true;
        protected string _CueText = string.Empty;
        protected Color _CueTextColor = SystemColors.GrayText;

        #endregion

        public FBTextBox()
        {
            // Copies the font the control has at construction. A later change to Font leaves the
            // cue font as it was.
            this.CueTextFont = this.Font;
        }

        /// <summary>
        /// Gets or sets whether this text box should automatically spell check itself when spell checking is underway
        /// </summary>
        public bool AutoSpellCheck
        {
            get
            {
                return this.m_autoSpellCheck;
            }
            set
            {
                // Only a real change touches the manager, so setting the same value twice never
                // adds or removes the box twice.
                if (this.m_autoSpellCheck != value)
                {
                    this.m_autoSpellCheck = value;
                    if (this.m_autoSpellCheck)
                    {
                        RapidSpellCheckManager.Instance.AddTextComponent(this);
                    }
                    else
                    {
                        RapidSpellCheckManager.Instance.RemoveTextComponent(this);
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Deregisters only when auto spell check is on, which is the only case in which the
            // setter registered the box.
            if (this.m_autoSpellCheck)
            {
                RapidSpellCheckManager.Instance.RemoveDisposedTextComponent(this);
            }

            base.Dispose(disposing);
        }

        #region PROPERTIES

        [
        Category("Appearance"),
        Description("The CueText to display when there is nothing in the Text property."),
        EditorBrowsable(EditorBrowsableState.Always),
        Browsable(true)
        ]
        public string CueText
        {
            get { return this._CueText; }
            set
            {
                // Null or empty values are stored as given, and others are trimmed, so " Search "
                // becomes "Search".
                this._CueText = string.IsNullOrEmpty(value) ? value : value.Trim();
                // Forces a repaint so the new cue shows at once.
                this.Invalidate();
            }
        }

        [
        Category("Appearance"),
        Description("The ForeColor to use when displaying the CueText."),
        EditorBrowsable(EditorBrowsableState.Always),
        Browsable(true)
        ]
        public Color CueTextForeColor
        {
            get { return this._CueTextColor; }
            set
            {
                this._CueTextColor = value;
                this.Invalidate();
            }
        }

        [
        Category("Appearance"),
        Description("The Font to use when displaying the CueText."),
        EditorBrowsable(EditorBrowsableState.Always),
        Browsable(true)
        ]
        public Font CueTextFont
        {
            get { return this._CueTextFont; }
            set
            {
                this._CueTextFont = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Gets/Sets whether to select all text when focus is received
        /// </summary>
        [
        Category("Behavior"),
        Description("Automatically select the text when control receives the focus."),
        EditorBrowsable(EditorBrowsableState.Always),
        Browsable(true)
        ]
        public bool FocusSelect
        {
            get { return this._focusSelect; }
            set { this._focusSelect = value; }
        }

        #endregion

        protected override void OnEnter(EventArgs e)
        {
            // select the text of the text-box on get focus, if there any text in the text box
            if (this.TextLength > 0 && this._focusSelect)
            {
                this.SelectAll();
            }
            // The text is selected before the base handler runs, so handlers of the Enter event
            // already see the selection.
            base.OnEnter(e);
        }

        protected override void OnTextAlignChanged(EventArgs e)
        {
            base.OnTextAlignChanged(e);
            // Cue placement depends on TextAlign, so a change requires a redraw.
            this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // OnPaint runs only when the control paints itself (UserPaint). The native paint path
            // is handled in WndProc.
            if (this._DrawCue && this.TextLength == 0 && !string.IsNullOrEmpty(this._CueText))
            {
                this.DrawCueText(e.Graphics);
            }
        }

        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case WM_SETFOCUS:
                    // The flag is changed before base.WndProc, so any paint caused by the focus
                    // change already sees the new state.
                    this._DrawCue = false;
                    break;
                case WM_KILLFOCUS:
                    this._DrawCue = true;
                    break;
            }

            base.WndProc(ref m);

            // Draws after the native control has painted, so the cue is not overwritten. The
            // UserPaint check stops it from being drawn twice, since OnPaint covers that case.
            if (!this.Multiline && m.Msg == WM_PAINT && this._DrawCue && this.TextLength == 0 && !string.IsNullOrEmpty(this._CueText) && !GetStyle(ControlStyles.UserPaint))
            {
                this.DrawCueText();
            }
        }

        protected virtual void DrawCueText()
        {
            // Used from WndProc, where no Graphics is supplied. The Graphics is disposed as soon
            // as drawing ends.
            using (Graphics G = this.CreateGraphics())
            {
                this.DrawCueText(G);
            }
        }

        protected virtual void DrawCueText(Graphics g)
        {
            // EndEllipsis shortens a cue wider than the box with "...". NoPadding keeps the text
            // tight against the rectangle.
            TextFormatFlags flags = TextFormatFlags.EndEllipsis | TextFormatFlags.NoPadding;
            Rectangle ClientRect = this.ClientRectangle;

            switch (this.TextAlign)
            {
                case HorizontalAlignment.Center:
                    flags |= TextFormatFlags.HorizontalCenter;
                    // Every alignment moves the cue down by 1 pixel. Left alignment also moves it
                    // right by 1 pixel, in line with where typed text would start.
                    ClientRect.Offset(0, 1);
                    break;

                case HorizontalAlignment.Left:
                    flags |= TextFormatFlags.Left;
                    ClientRect.Offset(1, 1);
                    break;

                case HorizontalAlignment.Right:
                    flags |= TextFormatFlags.Right;
                    ClientRect.Offset(0, 1);
                    break;
            }

            using (SolidBrush backBrush = new SolidBrush(this.BackColor))
            {
                // Fills the shifted rectangle with BackColor first, so anything underneath is
                // covered before the cue is drawn.
                g.FillRectangle(backBrush, ClientRect);
            }
            TextRenderer.DrawText(g, this._CueText, this._CueTextFont, ClientRect, this._CueTextColor, this.BackColor, flags);
        }
    }
}
