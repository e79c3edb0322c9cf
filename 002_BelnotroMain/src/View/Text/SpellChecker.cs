/*
 * Runs a spell check that walks the story's pages in layout order, one page at a time, through a
 * shared RapidSpell dialog. Check takes a snapshot of the nodes and starts from the page being
 * edited. A background worker selects each page on the UI thread and waits for the design control
 * to finish loading. The completion handler then hands that page's text boxes to the dialog. When
 * the dialog finishes, or the page has no boxes, FindNext scans the stored text of the following
 * pages off-screen, wrapping round the list. It stops when it finds a bad word, which sends that
 * page back through the worker, or when the user declines to go on, which calls Reset.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using Keyoti.RapidSpell;
using Keyoti.RapidSpell.Event;
using System.Windows.Forms;
using Belnotro.UIComponents.View.CustomControls;
using System.Threading;
using Belnotro.Main.Management.Domain;
using Belnotro.DesignCenter.View;
using Belnotro.Domain.Management;
using Belnotro.Domain.Interfaces;
using Belnotro.Main.Management.Draw;
using Belnotro.Main.View.NodeEdgeSetView.Graph;
using Belnotro.Main.View;
using Belnotro.Domain;

namespace Belnotro.Main.View.Text
{
    class SpellChecker : Control, IDisposable
    {
        #region SpellChecker singleton

        /// <summary>
        /// Holds the one live instance, and is null before first use and after Reset.
        /// </summary>
        private static SpellChecker sm_instance;

        /// <summary>
        /// Creating the instance is not free: the constructor subscribes to the shared dialog and
        /// sets it up.
        /// </summary>
        internal static SpellChecker Instance
        {
            get
            {
                if (!IsCreated)
                {
                    sm_instance = new SpellChecker();
                }

                return sm_instance;
            }
        }

        internal static bool IsCreated
        {
            get
            {
                return sm_instance != null;
            }
        }

        /// <summary>
        /// Unsubscribes exactly the handlers added in InitializeRapidSpellDialog, so a later
        /// instance does not get doubled events from the shared dialog. It then disposes and clears
        /// the static instance, so the next Instance call builds a fresh one.
        /// </summary>
        internal void Reset()
        {
            RapidSpellDialog rapidSpellDialog= RapidSpellCheckManager.Instance.RapidSpellDialog;
            rapidSpellDialog.SpellCheckStartedTextBox -= rapidSpellDialog_SpellCheckStartedTextBox;
            rapidSpellDialog.SpellCheckFinishedTextBox -= rapidSpellDialog_SpellCheckFinishedTextBox;
            rapidSpellDialog.SpellCheckStarted -= rapidSpellDialog_SpellCheckStarted;
            rapidSpellDialog.SpellCheckFinished -= rapidSpellDialog_SpellCheckFinished;
            ((CustomRapidSpellChecker)(object)rapidSpellDialog.CheckerEngine).BadWordFound -= rapidSpellDialog_BadWordFound;

            if (sm_instance != null)
            {
                sm_instance.Dispose();
                sm_instance = null;
            }
        }

        #endregion

        #region variables

        /// <summary>
        /// Runs SpellCheck off the UI thread; its IsBusy flag is one of the guards against starting
        /// two checks at once.
        /// </summary>
        private BackgroundWorker m_loadPageWorker;
        /// <summary>
        /// Node ids use -1 for "none". The starting id is compared with the current id to tell when
        /// a full lap of the pages is done.
        /// </summary>
        int m_startingNodeId = -1;
        int m_currentNodeId = -1;
        /// <summary>
        /// Stays below zero until FindNext has moved off the first page, which is how it tells
        /// "finished the selected page" apart from "returned to start".
        /// </summary>
        int m_previousNodeId = -1;
        private bool m_isCheckInProgress = false;
        /// <summary>
        /// Set once the loaded page's boxes have been handed to the dialog, so FindNext does not
        /// scan that page's stored text a second time before moving on.
        /// </summary>
        private bool m_editingPageChecked = false;
        private List<TextBoxBase> m_textBoxes;
        /// <summary>
        /// Fields of the current page, kept so a text box reported by the dialog can be mapped back
        /// to its field.
        /// </summary>
        private List<TextField> m_textFields;
        private TextField m_textField;
        private TextBoxBase m_textBoxBase;
        private bool m_startNewSearch = false;
        /// <summary>
        /// Copied from the dialog's finish event; when true, FindNext stops walking and resets.
        /// </summary>
        private bool m_cancelled = false;
        /// <summary>
        /// Snapshot of the nodes in layout order, taken by Check. m_nodeIndex is the position in it
        /// that FindNext advances and wraps.
        /// </summary>
        private List<INode> m_nodes;
        private int m_nodeIndex;
        private bool m_isDisposed;
        #endregion

        #region constructor

        /// <summary>
        /// Parenting to the main application control ties this control to that UI thread, which
        /// SetEditingNodeId and IsDesignCenterLoading use through InvokeRequired and Invoke.
        /// </summary>
        private SpellChecker()
        {
            Parent = PathManagerApplication.PathManager;
            InitializeLoadPageWorker();
            InitializeRapidSpellDialog();
        }
        private void InitializeLoadPageWorker()
        {
            if (m_loadPageWorker == null)
            {
                m_loadPageWorker = new BackgroundWorker();
            }
            m_loadPageWorker.DoWork += loadPageWorker_DoWork;
            m_loadPageWorker.RunWorkerCompleted += loadPageWorker_RunWorkerCompleted;
        }
        
        private void InitializeRapidSpellDialog()
        {
            // Custom words go into the user dictionary file in the user data directory.
            RapidSpellCheckManager.Instance.UserDictionaryFile = Path.Combine(Belnotro.FileManager.Current.UserDataDirectory, "UserDictionary.txt");
            RapidSpellDialog rapidSpellDialog = RapidSpellCheckManager.Instance.RapidSpellDialog;
            // The dialog's own end-of-check box is turned off; FindNext shows its own Yes/No
            // prompts instead.
            rapidSpellDialog.ShowFinishedBoxAtEnd = false;
            rapidSpellDialog.Parent = PathManagerApplication.PathManager;
            rapidSpellDialog.UserInterfaceFormProvider.CreateUserInterfaceForm();
            rapidSpellDialog.FormBorderStyle = FormBorderStyle.FixedDialog;
            rapidSpellDialog.MinimizeBox = false;
            rapidSpellDialog.ShowInTaskbar = true;
            rapidSpellDialog.Icon = Belnotro.Properties.Resources.BelnotroIcon;
            // These subscriptions are the ones Reset removes.
            rapidSpellDialog.SpellCheckStartedTextBox += rapidSpellDialog_SpellCheckStartedTextBox;
            rapidSpellDialog.SpellCheckFinishedTextBox += rapidSpellDialog_SpellCheckFinishedTextBox;
            rapidSpellDialog.SpellCheckStarted += rapidSpellDialog_SpellCheckStarted;
            rapidSpellDialog.SpellCheckFinished += rapidSpellDialog_SpellCheckFinished;
            ((CustomRapidSpellChecker)(object)rapidSpellDialog.CheckerEngine).BadWordFound += rapidSpellDialog_BadWordFound;
        }

        /// <summary>
        /// When no load or check is running, a change of editing page since the last check forces a
        /// fresh start from that page.
        /// </summary>
        void rapidSpellDialog_Activated(object sender, EventArgs e)
        {
            if (!m_loadPageWorker.IsBusy && !m_isCheckInProgress)
            {
                if (m_currentNodeId != EditManagerBase.Current.EditingNodeId)
                {
                    m_startNewSearch = true;
                }
                if (m_startNewSearch)
                {
                    StartCheck();
                }
            }
        }

        /// <summary>
        /// Puts the lock back on a locked field that was unlocked to show a bad word.
        /// </summary>
        private void rapidSpellDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (m_textField != null && m_textField.IsLocked)
            {
                DesignControl.Manager.LockComponent(m_textField.ComponentId, true);
            }
        }

        private void rapidSpellDialog_SpellCheckStarted(object sender, Keyoti.RapidSpell.Event.SpellCheckEventArgs e)
        {
            m_isCheckInProgress = true;
        }

        /// <summary>
        /// The lists are cleared before FindNext, since they belong to the page just finished.
        /// </summary>
        private void rapidSpellDialog_SpellCheckFinished(object sender, Keyoti.RapidSpell.Event.SpellCheckEventArgs e)
        {
            m_cancelled = e.Cancelled;
            m_isCheckInProgress = false;
            m_textBoxes = null;
            m_textFields = null;
            FindNext();
        }

        /// <summary>
        /// Maps the box the dialog is starting on back to its TextField by reference. If no field
        /// matches, m_textField stays null.
        /// </summary>
        private void rapidSpellDialog_SpellCheckStartedTextBox(object sender, Keyoti.RapidSpell.Event.TextBoxSpellCheckEventArgs e)
        {
            RapidSpellDialog rapidSpellDialog = RapidSpellCheckManager.Instance.RapidSpellDialog;
            m_textBoxBase = rapidSpellDialog.TextBoxBasesToCheck[e.TextBoxIndex];
            m_textField = null;
            foreach (TextField currentTextField in m_textFields)
            {
                if (m_textBoxBase == currentTextField.TextBox)
                {
                    m_textField = currentTextField;                    
                }
            }
        }

        /// <summary>
        /// Only boxes nested inside a ContentControl count. For those, the page elements tab is
        /// brought up and the field's component is unlocked so the bad word can be shown and
        /// edited. SpellCheckFinishedTextBox locks it again when the field is locked.
        /// </summary>
        void rapidSpellDialog_BadWordFound(object sender, CancelEventArgs e)
        {
            if (m_textBoxBase != null)
            {
                Control parent = m_textBoxBase.Parent;
                while (parent != null)
                {
                    if (parent is ContentControl)
                    {
                        PathManagerApplication.PathManager.ControlPanelControl.SelectPageElementsTab();
                        DesignControl.Manager.LockComponent(m_textField.ComponentId, false);
                        break;
                    }
                    else
                    {
                        parent = parent.Parent;
                    }
                }
            }
        }

        /// <summary>
        /// Relocks a locked field and clears the current box and field once the dialog leaves a
        /// box.
        /// </summary>
        private void rapidSpellDialog_SpellCheckFinishedTextBox(object sender, Keyoti.RapidSpell.Event.TextBoxSpellCheckEventArgs e)
        {
            if (m_textField != null && m_textField.IsLocked)
            {
                DesignControl.Manager.LockComponent(m_textField.ComponentId, true);
            }
            m_textField = null;
            m_textBoxBase = null;
        }
        /// <summary>
        /// The argument is the node id passed to RunWorkerAsync.
        /// </summary>
        void loadPageWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            SpellCheck((int)e.Argument, worker, e);
        }

        /// <summary>
        /// An error shows its message and stops. Cancellation, or no page being edited, also stops
        /// the walk.
        /// </summary>
        private void loadPageWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message);
                return;
            }

            if (e.Cancelled)
            {
                return;
            }
            if (EditManagerBase.Current.EditingNodeId <= 0)
            {
                return;
            }

            RapidSpellDialog rapidSpellDialog = RapidSpellCheckManager.Instance.RapidSpellDialog;
            rapidSpellDialog.TextBoxBasesToCheck = new TextBoxBase[] { };
            
            // On a fresh search, the starting id becomes the page actually loaded, which can
            // differ from the id StartCheck requested.
            if(m_startNewSearch)
            {
                m_startNewSearch = false;
                m_startingNodeId = EditManagerBase.Current.EditingNodeId;
                rapidSpellDialog.TextBoxBasesToCheck = new TextBoxBase[] { };
            }
            m_textField = null;

            m_currentNodeId = EditManagerBase.Current.EditingNodeId;
            // Only IMeasure pages have text fields. Several fields can share one text box, so each
            // box is added once.
            if (EditManagerBase.Current.EditingNode is IMeasure)
            {
                m_textFields = new List<TextField>(DesignControl.Manager.GetTextFields());
                m_textBoxes = new List<TextBoxBase>();
                foreach (TextField textField in m_textFields)
                {
                    if (!m_textBoxes.Contains(textField.TextBox))
                    {
                        m_textBoxes.Add(textField.TextBox);
                    }
                }
            }
            else
            {
                m_textBoxes = new List<TextBoxBase>();
                m_textFields = new List<TextField>();
            }
            // If the editing node is not in the snapshot, IndexOf gives -1 and FindNext's
            // increment moves to the first node.
            m_nodeIndex = m_nodes.IndexOf(EditManagerBase.Current.EditingNode);
            rapidSpellDialog.TextBoxBasesToCheck = m_textBoxes.ToArray();

            m_editingPageChecked = true;
            // A page with no boxes goes straight on to FindNext.
            if (rapidSpellDialog.TextBoxBasesToCheck.Length > 0)
            {
                rapidSpellDialog.Check();
            }
            else
            {
                FindNext();                
            }
        }

        #endregion

        #region events
        
        //creates a check on RapidSpell, we have to make sure we are not creating two checks this way
        internal void Check()
        {
            // When idle, takes a fresh node snapshot and starts. Otherwise it resumes the dialog
            // if it still has boxes, or advances with FindNext only when no page is loading.
            if (!m_loadPageWorker.IsBusy && !m_isCheckInProgress)
            {
                m_nodes = new List<INode>(NodeEdgeSetManager.GetNodesInLayoutOrder());
                StartCheck();
            }
            else
            {
                RapidSpellDialog rapidSpellDialog = RapidSpellCheckManager.Instance.RapidSpellDialog;
                if (rapidSpellDialog.TextBoxBasesToCheck.Length > 0)
                {
                    rapidSpellDialog.Check();
                }
                else if (!m_loadPageWorker.IsBusy)
                {
                    FindNext();                    
                }
            }
        }

        /// <summary>
        /// Clears all walk state, then begins at the editing node. If there is none (id of zero or
        /// less), it begins at the start of path 0; when that is missing too, the original id is
        /// passed on.
        /// </summary>
        private void StartCheck()
        {
            // Re initialize variables
            m_startingNodeId = -1;
            m_currentNodeId = -1;
            m_previousNodeId = -1;

            // Re initialize lists and variables
            m_textFields = new List<TextField>();
            m_textBoxes = new List<TextBoxBase>();
            m_textField = null;

            int nodeId = EditManagerBase.Current.EditingNodeId;
            RapidSpellDialog rapidSpellDialog = RapidSpellCheckManager.Instance.RapidSpellDialog;
            rapidSpellDialog.TextBoxBasesToCheck = new TextBoxBase[] { };

            if (nodeId <= 0)
            {
                INode pathStart = NodeEdgeSetManager.GetPathStart(0);

                if (pathStart != null)
                {
                    nodeId = pathStart.NodeId;
                }
            }

            m_startingNodeId = nodeId;

            // RunWorkerAsync raises an exception on a busy worker; Check only reaches here when
            // IsBusy is false.
            m_loadPageWorker.RunWorkerAsync(nodeId);
        }

        /// <summary>
        /// Called from the worker thread. Invoke blocks until the UI thread has selected the node
        /// and redrawn with FullCheck.
        /// </summary>
        public void SetEditingNodeId(int nodeId)
        {
            if (InvokeRequired)
            {
                SetEditingNodeIdCallback d = new SetEditingNodeIdCallback(SetEditingNodeId);
                Invoke(d, new object[] { nodeId });
            }
            else
            {
                StorySelectionManager.Add(nodeId, true, true);
                PathManagerApplication.Draw(Main.View.NodeEdgeSetView.Graph.DrawReason.FullCheck);
            }
        }

        /// <summary>
        /// Marshals to the UI thread the same way and returns the design control's LoadingModel
        /// flag.
        /// </summary>
        public bool IsDesignCenterLoading()
        {
            if (InvokeRequired)
            {
                IsDesignCenterLoadingCallback d = new IsDesignCenterLoadingCallback(IsDesignCenterLoading);

                object retVal = Invoke(d);

                return (bool)retVal;
            }
            return DesignControl.Manager.LoadingModel;
        }
        #endregion

        #region spellchecking methods
        /// <summary>
        /// Selects the page, then polls every 200 ms until the design control has loaded it, so the
        /// completion handler reads the loaded page's fields. On cancellation it sets e.Cancel and
        /// leaves the loop. It always waits a further 200 ms before returning.
        /// </summary>
        private void SpellCheck(int nodeId, BackgroundWorker worker, DoWorkEventArgs e)
        {
            SetEditingNodeId(nodeId);

            while (IsDesignCenterLoading())
            {
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    Thread.Sleep(200);
                    break;
                }
                Thread.Sleep(200);
            }
            Thread.Sleep(200);
        }
            /// <summary>
            /// Walks forward from m_nodeIndex, checking each page's stored text. Example with nodes
            /// A, B, C and the check begun at B: after B, the first prompt asks about the rest. Yes
            /// scans C, then wraps to A, then B, where "Returned to starting point" is asked. Pages
            /// that are not IMeasure give no text and are passed over.
            /// </summary>
            private void FindNext()
        {
            RapidSpellDialog rapidSpellDialog = RapidSpellCheckManager.Instance.RapidSpellDialog;
            ICheckerEngine checkerEngine = rapidSpellDialog.CheckerEngine;
            bool badWordsFound = false;
            bool pauseBeforeClose = false;
            

            if (!m_cancelled)
            {
                do
                {
                    List<string> textValues = new List<string>();

                    // The page just checked through the dialog is skipped here; the first string
                    // with a bad word stops the scan.
                    if (!m_editingPageChecked)
                    {
                        IMeasure measure = m_nodes[m_nodeIndex] as IMeasure;
                        if (measure != null)
                        {
                            textValues.AddRange(DesignControl.Manager.GetPageTextFields(measure.PageXML));
                        }

                        BadWord badWord = null;
                        foreach (string text in textValues)
                        {
                            // The engine checks one string, and NextBadWord returns its first bad
                            // word or null.
                            checkerEngine.Check(text);
                            badWord = checkerEngine.NextBadWord();
                            if (badWord != null)
                            {
                                badWordsFound = true;
                                break;
                            }
                            badWord = null;
                        }
                    }
                    
                    if (!badWordsFound)
                    {
                        // No steps taken yet and still on the start page means only the selected
                        // page has been checked so far.
                        if (m_previousNodeId < 0 && m_startingNodeId == m_currentNodeId)
                        {
                            DialogResult result = MessageBox.Show(this, "Finished checking the selected Page. Would you like to check the rest of the Story?", "Spelling", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                            if (result == DialogResult.No)
                            {
                                pauseBeforeClose = true;
                                break;
                            }
                        }
                        else if (m_startingNodeId == m_currentNodeId)
                        {
                            DialogResult result = MessageBox.Show(this, "Returned to starting point. Check again?", "Finished", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                            if (result == DialogResult.No)
                            {
                                pauseBeforeClose = true;
                                break;
                            }
                        }

                        if (m_textField != null)
                        {
                            if (m_textField.IsLocked)
                            {
                                DesignControl.Manager.LockComponent(m_textField.ComponentId, true);
                            }
                            m_textField = null;
                        }

                        // Advance with wrap-around, record the previous and current ids for the
                        // lap tests above, and mark the new page as not yet checked.
                        m_nodeIndex++;
                        if (m_nodeIndex >= m_nodes.Count)
                        {
                            m_nodeIndex = 0;
                        }
                        // Save current and previous nodeIds
                        m_previousNodeId = m_currentNodeId;
                        m_currentNodeId = m_nodes[m_nodeIndex].NodeId;

                        m_editingPageChecked = false;
                    }
                } while (!badWordsFound);
            }
            else
            {
                pauseBeforeClose = true;
            }

            if (badWordsFound)
            {
                // The old boxes are cleared so a Check call during the load neither re-runs the
                // previous page nor calls FindNext while the worker is busy.
                rapidSpellDialog.TextBoxBasesToCheck = new TextBoxBase[] { };
                m_loadPageWorker.RunWorkerAsync(m_nodes[m_nodeIndex].NodeId);
            }
            else if (pauseBeforeClose)
            {
                // Reached when the user answers No or the dialog was cancelled.
                Reset();
            }
        }
        #endregion

        #region Disposal

        /// <summary>
        /// Throws ObjectDisposedException once Dispose has run.
        /// </summary>
        private void CheckDisposed()
        {
            lock (this)
            {
                if (Disposed)
                {
                    throw new ObjectDisposedException("SpellChecker", "Object is already disposed");
                }
            }
        }

        private bool Disposed
        {
            get
            {
                lock (this)
                {
                    return m_isDisposed;
                }
            }
        }

        /// <summary>
        /// Called by Reset. The lock and flag make Cleanup run once, and SuppressFinalize stops the
        /// finalizer from running it again.
        /// </summary>
        public void Dispose()
        {
            lock (this)
            {
                if (!m_isDisposed)
                {
                    Cleanup();

                    m_isDisposed = true;

                    GC.SuppressFinalize(this);
                }
            }
        }

        /// <summary>
        /// Any exception from disposing the worker is swallowed, so neither Dispose nor the
        /// finalizer fails.
        /// </summary>
        private void Cleanup()
        {

            try
            {
                m_loadPageWorker.Dispose();
            }
            catch
            { }
        }

        ~SpellChecker()
        {
            Cleanup();
        }

        /// <summary>
        /// Delegate types used with Invoke to rerun these methods on the UI thread.
        /// </summary>
        private delegate bool IsDesignCenterLoadingCallback();
        private delegate void SetEditingNodeIdCallback(int nodeId);

        #endregion
    }
}
