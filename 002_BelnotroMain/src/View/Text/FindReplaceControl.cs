/*
 * A find-and-replace input panel that mirrors a find combo box, a replace combo box and a
 * match-case check box into the FindText, ReplaceText and MatchCase properties. It raises an
 * internal event when the user changes one of them. User edits reach the properties through the
 * Validated, SelectionChangeCommitted and CheckedChanged handlers, which update the property and
 * then fire the event. Code that sets a property writes the value back into its control while a
 * block flag is set, so no event fires for that change.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Runtime.CompilerServices;

using Belnotro.UIComponents.View.CustomControls;

namespace Belnotro.Main.View.Text {
    public partial class FindReplaceControl : UserControl {
        public FindReplaceControl() {
            InitializeComponent();
        }

        #region Events

        /// <summary>
        /// ReplaceMode is applied here once; changing it after the control has loaded does not show
        /// or hide the replace controls.
        /// </summary>
        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);

            m_replaceLabel.Visible = m_replaceMode;
            m_replaceComboBox.Visible = m_replaceMode;
        }

        private event EventHandler m_findTextChanged;
        internal event EventHandler FindTextChanged {
            add {
                lock (m_findTextChangedLock) {
                    m_findTextChanged += value;
                }
            }
            remove {
                lock (m_findTextChangedLock) {
                    m_findTextChanged -= value;
                }
            }
        }
        readonly object m_findTextChangedLock = new object();
        /// <summary>
        /// Copies the delegate under the lock and invokes it outside, so a handler that subscribes
        /// or unsubscribes does not wait on a lock held by this call. Nothing fires while
        /// m_findTextChangedBlock is true, and a null argument becomes EventArgs.Empty.
        /// </summary>
        private void OnFindTextChanged(EventArgs e) {
            if (m_findTextChangedBlock == false) {
                EventHandler handler;
                lock (m_findTextChangedLock) {
                    handler = m_findTextChanged;
                }
                if (handler != null) {
                    if (e == null) { e = EventArgs.Empty; }

                    handler(this, e);
                }
            }
        }

        private event EventHandler m_replaceTextChanged;
        internal event EventHandler ReplaceTextChanged {
            add {
                lock (m_replaceTextChangedLock) {
                    m_replaceTextChanged += value;
                }
            }
            remove {
                lock (m_replaceTextChangedLock) {
                    m_replaceTextChanged -= value;
                }
            }
        }
        readonly object m_replaceTextChangedLock = new object();
        /// <summary>
        /// Same pattern as OnFindTextChanged, guarded by m_replaceTextChangedBlock.
        /// </summary>
        private void OnReplaceTextChanged(EventArgs e) {
            if (m_replaceTextChangedBlock == false) {
                EventHandler handler;
                lock (m_replaceTextChangedLock) {
                    handler = m_replaceTextChanged;
                }
                if (handler != null) {
                    if (e == null) { e = EventArgs.Empty; }

                    handler(this, e);
                }
            }
        }

        private event EventHandler m_matchCaseChanged;
        internal event EventHandler MatchCaseChanged {
            add {
                lock (m_matchCaseChangedLock) {
                    m_matchCaseChanged += value;
                }
            } 
            remove {
                lock (m_matchCaseChangedLock) {
                    m_matchCaseChanged -= value;
                }
            }
        }
        readonly object m_matchCaseChangedLock = new object();
        /// <summary>
        /// Same pattern, guarded by m_matchCaseChangedBlock.
        /// </summary>
        private void OnMatchCaseChanged(EventArgs e) {
            if (m_matchCaseChangedBlock == false) {
                EventHandler handler;
                lock (m_matchCaseChangedLock) {
                    handler = m_matchCaseChanged;
                }
                if (handler != null) {
                    if (e == null) { e = EventArgs.Empty; }

                    handler(this, e);
                }
            }
        }

        #endregion

        #region DON'T HIDE ANY INHERITED PROPERTIES

        #region Properties used to determine how the control appears after render (or resize)

        /// <summary>
        /// m_replaceMode is read only in OnLoad, so set this before the control is shown.
        /// </summary>
        [DefaultValue(false)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [Description("Show Replace Controls")]
        [Category("Appearance")]
        public bool ReplaceMode {
            get { return m_replaceMode; }
            set { m_replaceMode = value; }
        }
        bool m_replaceMode = false;

        #endregion

        #region Backing variables for the public properties

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public String FindText {
            get { return m_findText; }
            // The first two assignments together leave m_findText equal to value, null included.
            // The combo box is rewritten only when its text differs, and the block flag keeps that
            // write from raising FindTextChanged.
            set {
                if (value == null && m_findText != null) { m_findText = null; }
                if (m_findText != value) { m_findText = value; }
                if (m_findText != m_findComboBox.Text) {
                    m_findTextChangedBlock = true;
                    m_findComboBox.Text = m_findText;
                    m_findTextChangedBlock = false;
                }
            }
        }
        String m_findText = null;

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public String ReplaceText {
            get { return m_replaceText; }
            // Same rules as FindText, applied to the replace combo box and ReplaceTextChanged.
            set {
                if (value == null && m_replaceText != null) { m_replaceText = null; }
                if (m_replaceText != value) { m_replaceText = value; }
                if (m_replaceText != m_replaceComboBox.Text) {
                    m_replaceTextChangedBlock = true;
                    m_replaceComboBox.Text = m_replaceText;
                    m_replaceTextChangedBlock = false;
                }
            }
        }
        String m_replaceText = null;

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public bool MatchCase {
            get { return m_matchCase; }
            // Writing the check box raises its CheckedChanged. By then m_matchCase already equals
            // Checked, so matchCaseCheckBox_CheckedChanged changes nothing and MatchCaseChanged is
            // not raised.
            set {
                if (m_matchCase != value) { m_matchCase = value; }
                if (m_matchCase != m_matchCaseCheckBox.Checked) {
                    m_matchCaseChangedBlock = true;
                    m_matchCaseCheckBox.Checked = m_matchCase;
                    m_matchCaseChangedBlock = false;
                }
            }
        }
        bool m_matchCase = false;

        #endregion

        #endregion

        #region External Access

        /// <summary>
        /// Clearing DataSource first makes a repeat call with the same collection rebind it. The
        /// first item is selected when there is one, and m_findText is set directly from the
        /// resulting text, so no FindTextChanged is raised for this load. The list must not be
        /// null, since its Count is read.
        /// </summary>
        public void SetFindList(StringCollection list) {
            m_findComboBox.DataSource = null;
            m_findComboBox.DataSource = list;
            if (list.Count > 0) { m_findComboBox.SelectedIndex = 0; }
            m_findText = m_findComboBox.Text;
        }

        /// <summary>
        /// Same as SetFindList for the replace combo box; ReplaceTextChanged is not raised.
        /// </summary>
        public void SetReplaceList(StringCollection list) {
            m_replaceComboBox.DataSource = null;
            m_replaceComboBox.DataSource = list;
            if (list.Count > 0) { m_replaceComboBox.SelectedIndex = 0; }
            m_replaceText = m_replaceComboBox.Text;
        }

        public void SetFindFocus() {
            m_findComboBox.Focus();
        }
        public void SetReplaceFocus() {
            m_replaceComboBox.Focus();
        }

        #endregion

        #region Private Logic

        // Update the text when:
        //1. A user changes the combo box selection
        //2. A user types text into the combo box
        //3. The combo box's dropdown is opened/closed and something else is selected
        private void UpdateFindText(Object sender, EventArgs e) {
            // Only Validated and SelectionChangeCommitted call this, so typed text reaches
            // FindText when the combo box is validated, not on each keystroke. Example: the combo
            // box shows "abc" and FindText is "ab". The setter stores "abc", sees that the combo
            // box already matches and leaves it alone, then FindTextChanged fires once.
            if (m_findComboBox.Text != null && m_findComboBox.Text != FindText) {
                FindText = m_findComboBox.Text;
                OnFindTextChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Same as UpdateFindText for the replace combo box.
        /// </summary>
        private void UpdateReplaceText(Object sender, EventArgs e) {
            if (m_replaceComboBox.Text != null && m_replaceComboBox.Text != ReplaceText) {
                ReplaceText = m_replaceComboBox.Text;
                OnReplaceTextChanged(EventArgs.Empty);
            }
        }

        #endregion

        #region User Events

        private void findComboBox_Validated(object sender, EventArgs e) {
            UpdateFindText(sender,e);
        }

        private void replaceComboBox_Validated(object sender, EventArgs e) {
            UpdateReplaceText(sender,e);
        }

        private void findComboBox_SelectionChangeCommitted(object sender, EventArgs e) {
            UpdateFindText(sender, e); 
        }

        private void replaceComboBox_SelectionChangeCommitted(object sender, EventArgs e) {
            UpdateReplaceText(sender,e);
        }

        private void matchCaseCheckBox_CheckedChanged(object sender, EventArgs e) {
            // If the blocking variable is set, we don't want to fire events, but we want to update the local variable
            if (m_matchCaseCheckBox.Checked != MatchCase) {
                // Going through the setter does not write the check box back, because the two
                // already match.
                MatchCase = m_matchCaseCheckBox.Checked;
                OnMatchCaseChanged(EventArgs.Empty);
            }
        }
        #endregion

        #region Binding Prevention Variables

        /// <summary>
        /// Each flag is true only while a property setter is pushing its value into the matching
        /// control. The On...Changed method for that property skips raising while its flag is set.
        /// </summary>
        bool m_findTextChangedBlock = false;
        bool m_replaceTextChangedBlock = false;
        bool m_matchCaseChangedBlock = false;

        #endregion
    }
}
