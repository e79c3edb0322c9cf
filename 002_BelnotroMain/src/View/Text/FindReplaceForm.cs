/*
 * A single-instance dialog that steps through text matches one at a time across the text fields of
 * story nodes, highlighting each match and optionally replacing it. Find Next and Replace clicks
 * refresh the shared histories, then either restart through StartSearch or continue with FindNext.
 * A restart, or a move to another page, runs loadPageWorker: it switches the editing node on the
 * UI thread and waits for the design model to finish loading. Its completion handler then resets
 * the per-page cursor from that node's text fields and calls FindNext. FindNext walks the matches
 * within a field, then the fields, then the nodes in layout order, wrapping around and asking the
 * user whether to go on. Match case and both histories are static, so they carry over to the next
 * instance.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Forms;
using Belnotro.Main.Management.Draw;
using Belnotro.UIComponents.View.CustomControls;
using Belnotro.Domain.Management;
using Belnotro.Main.Management.Domain;
using Belnotro.Domain.Interfaces;
using System.Text;
using System.Runtime.Remoting.Messaging;
using System.Threading;
using Belnotro.Main.View.NodeEdgeSetView.Graph;
using System.ComponentModel;
using Belnotro.DesignCenter.View;

namespace Belnotro.Main.View.Text
{
	public partial class FindReplaceForm : FBForm
	{
		/// <summary>
		/// Cached form returned by Instance; OnClosing clears it so the next access builds a fresh
		/// form.
		/// </summary>
		private static FindReplaceForm sm_instance;
		/// <summary>
		/// True from the constructor until a close completes; Instance creates a new form only
		/// while this is false.
		/// </summary>
		internal static bool IsCreated { get { return sm_isCreated; } }

		private static bool sm_isCreated = false;
		private delegate bool IsDesignCenterLoadingCallback();
		private delegate void SetEditingNodeIdCallback(int nodeId);

		/// <summary>
		/// Shared match-case setting, pushed into both controls by SetData and kept in step by the
		/// MatchCaseChanged handlers.
		/// </summary>
		private static bool sm_matchCase = true;
		/// <summary>
		/// Most-recent-first histories shared by every instance; the constructor creates them only
		/// if they are still null.
		/// </summary>
		private static StringCollection sm_findHistory;
		private static StringCollection sm_replaceHistory;

		/// <summary>
		/// Set when a close is requested while the worker is busy, so the completion handler
		/// finishes the close.
		/// </summary>
		private bool m_close = false;
		private bool m_isReplaceMode = false;

		private string m_findText;
		private string m_replaceText;
		/// <summary>
		/// When true, the next Find Next or Replace restarts through StartSearch instead of
		/// continuing with FindNext.
		/// </summary>
		private bool m_startNewSearch;
		/// <summary>
		/// Per-page cursor: which field is current, its match positions, and the offset where the
		/// next scan of that field begins.
		/// </summary>
		private int m_currentTextFieldIndex;
		private TextField m_currentTextField;
		private TextField m_previousTextField;
		private int m_currentTextFieldMatchIndex = 0;
		private int m_nextStartPostition = 0;
		/// <summary>
		/// m_startingNodeId marks where the search began so a wrap back to it can be detected;
		/// m_previousNodeId stays -1 until the search first leaves that page.
		/// </summary>
		private int m_startingNodeId = -1;
		private int m_currentNodeId = -1;
		private int m_previousNodeId = -1;
		private List<TextField> m_currentTextFields = new List<TextField>();
		private List<int> m_currentTextFieldMatches = new List<int>();
		/// <summary>
		/// Snapshot of the nodes in layout order, taken when the form is built; m_nodeIndex walks
		/// it and wraps to 0.
		/// </summary>
		private List<INode> m_nodes = new List<INode>(NodeEdgeSetManager.GetNodesInLayoutOrder());
		private int m_nodeIndex = 0;
		private BackgroundWorker loadPageWorker;


		/// <summary>
		/// Gets the active window
		/// </summary>
		public static FindReplaceForm Instance
		{
			get
			{
				// The constructor sets sm_isCreated, so only the first access after a close
				// creates a form.
				if (!sm_isCreated)
				{
					sm_instance = new FindReplaceForm();
				}
				return sm_instance;
			}
		}


		/// <summary>
		/// Returns the ascending start positions of every occurrence of match in search from
		/// startPosition. It is culture-aware, and case-insensitive when matchCase is false. Each
		/// scan resumes one past the last hit, so overlaps count: "aa" in "aaa" gives 0 and 1.
		/// </summary>
		private static int[] FindAll(string match, string search, int startPosition, bool matchCase)
		{
			int position = -1;
			int count = 0;
			StringComparison comparison = StringComparison.CurrentCulture;
			if (!matchCase)
			{
				comparison = StringComparison.CurrentCultureIgnoreCase;
			}
			List<int> foundPositions = new List<int>();
			do
			{
				position = search.IndexOf(match, startPosition, comparison);
				if (position > -1)
				{
					startPosition = position + 1;
					count++;
					foundPositions.Add(position);
				}
			} while ((position > -1) && (startPosition < search.Length));
			return foundPositions.ToArray();
		}

		#region Construction
		private FindReplaceForm()
		{
			// Raised before building the controls so IsCreated reports the form as existing from
			// here on.
			sm_isCreated = true;
			InitializeComponent();
			InitializeLoadPageWorker();
			// Histories are only created when null so entries from earlier instances survive.
			if (sm_findHistory == null)
			{
				sm_findHistory = new StringCollection();
			}
			if (sm_replaceHistory == null)
			{
				sm_replaceHistory = new StringCollection();
			}
		}

		private void InitializeLoadPageWorker()
		{
			// Cancellation support lets OnClosing ask a running page load to stop.
			loadPageWorker.WorkerSupportsCancellation = true;
			loadPageWorker.DoWork += new DoWorkEventHandler(loadPageWorker_DoWork);
			loadPageWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(loadPageWorker_RunWorkerCompleted);
		}

		void loadPageWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			BackgroundWorker worker = sender as BackgroundWorker;
			// The argument is the node id passed to RunWorkerAsync by StartSearch or FindNext.
			LoadNewPage((int)e.Argument, worker, e);
		}

		void loadPageWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// A pending close takes priority over any error or cancellation, so the form always
			// closes once the load ends.
			if (m_close)
			{
				base.Close();
			}
			else if (e.Error != null)
			{
				MessageBox.Show(e.Error.Message);
			}
			else if (e.Cancelled)
			{
			}
			else
			{
				// No editing node means there is nothing to search, so the search stops here
				// without calling FindNext.
				if (EditManagerBase.Current.EditingNodeId <= 0)
				{
					return;
				}

				if (m_startNewSearch)
				{
					// The first page loaded for a new search becomes the wrap-around reference for
					// FindNext's prompts.
					m_startNewSearch = false;
					m_startingNodeId = EditManagerBase.Current.EditingNodeId;
				}

				// Resets the cursor to the first field of the freshly loaded page.
				m_nextStartPostition = 0;
				m_currentTextField = null;
				m_currentTextFieldIndex = 0;
				m_currentTextFieldMatchIndex = 0;
				m_currentTextFieldMatches = new List<int>();
				m_currentNodeId = EditManagerBase.Current.EditingNodeId;
				// Only IMeasure nodes supply text fields; any other node gets an empty list, so
				// FindNext moves straight on to the next node.
				if (EditManagerBase.Current.EditingNode is IMeasure)
				{
					m_currentTextFields = new List<TextField>(DesignControl.Manager.GetTextFields());
					if (m_currentTextFields.Count > 0)
					{
						m_currentTextField = m_currentTextFields[m_currentTextFieldIndex];
						// Matches are precomputed only for the first field; when there are some,
						// FindNext takes its rescan branch for that field, and otherwise it steps
						// to the next field.
						m_currentTextFieldMatches = new List<int>(FindAll(m_findText, m_currentTextFields[m_currentTextFieldIndex].OriginalValue, m_nextStartPostition, FindReplaceForm.sm_matchCase));
					}
				}
				else
				{
					m_currentTextFields = new List<TextField>();
				}
				// IndexOf gives -1 for a node missing from the snapshot; FindNext's increment then
				// resumes at index 0.
				m_nodeIndex = m_nodes.IndexOf(EditManagerBase.Current.EditingNode);
				FindNext();
			}
		}

		void loadPageWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
		}
		#endregion

		#region Properties
		/// <summary>
		/// Chooses which tab OnShown selects, so set it before the form is shown.
		/// </summary>
		public bool ReplaceMode
		{
			get
			{
				return m_isReplaceMode;
			}
			set
			{
				if (m_isReplaceMode != value)
				{
					m_isReplaceMode = value;
				}
			}
		}
		#endregion

		#region Overrides
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Records the page open when the dialog loads; the completion handler replaces it when
			// a new search actually starts.
			m_startingNodeId = EditManagerBase.Current.EditingNodeId;
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);

			if (m_isReplaceMode)
			{
				m_tabControl.SelectedTab = m_replaceTabPage;
			}
			else
			{
				m_findControl.SetFindFocus();
			}

			SetData();
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			// While a page is loading the close is cancelled and deferred; the completion handler
			// calls Close again once m_close is set.
			if (loadPageWorker.IsBusy)
			{
				m_close = true;
				loadPageWorker.CancelAsync();
				e.Cancel = true;
			}
			else
			{
				// Releases the singleton and relocks the component that HighlightCurrentFind
				// unlocked for the current match.
				sm_instance = null;
				sm_isCreated = false;
				if ((m_currentTextField != null) && (m_currentTextField.IsLocked))
				{
					DesignControl.Manager.LockComponent(m_currentTextField.ComponentId, true);
				}
			}
			base.OnClosing(e);
		}
		#endregion

		#region History
		private void UpdateFindHistory()
		{
			string oldFindText = m_findText;
			// Takes the search text from whichever tab is active; empty text becomes null and
			// leaves the history and m_startNewSearch untouched.
			if (m_tabControl.SelectedTab == m_findTabPage)
			{
				if (string.IsNullOrEmpty(m_findControl.FindText))
				{
					m_findText = null;
				}
				else
				{
					m_findText = m_findControl.FindText;
				}
			}
			else
			{
				if (string.IsNullOrEmpty(m_replaceControl.FindText))
				{
					m_findText = null;
				}
				else
				{
					m_findText = m_replaceControl.FindText;
				}
			}

			if (m_findText == null)
			{
				return;
			}

			// A different search text invalidates the current cursor and forces a restart.
			if (!m_findText.Equals(oldFindText, StringComparison.CurrentCulture))
			{
				m_startNewSearch = true;
			}

			// Moves the text to the front of the history. For example, ["b","a"] with "a" finds
			// index 1, removes it and reinserts it to give ["a","b"]. Index 0 is left alone, and
			// -1 is simply inserted.
			int searchHistoryIndex = sm_findHistory.IndexOf(m_findText);
			if (searchHistoryIndex > 0)
			{
				sm_findHistory.RemoveAt(searchHistoryIndex);
			}

			if (searchHistoryIndex != 0)
			{
				sm_findHistory.Insert(0, m_findText);
			}

			m_findControl.SetFindList(sm_findHistory);
			m_replaceControl.SetFindList(sm_findHistory);

		}

		private void UpdateReplaceHistory()
		{
			// A null replacement clears m_replaceText; an empty string is kept and recorded as a
			// valid replacement.
			if (m_replaceControl.ReplaceText != null)
			{
				m_replaceText = m_replaceControl.ReplaceText;
				int searchHistoryIndex = sm_replaceHistory.IndexOf(m_replaceText);
				if (searchHistoryIndex > 0)
				{
					sm_replaceHistory.RemoveAt(searchHistoryIndex);
				}

				if (searchHistoryIndex != 0)
				{
					sm_replaceHistory.Insert(0, m_replaceText);
				}

				m_replaceControl.SetReplaceList(sm_replaceHistory);
			}
			else
			{
				m_replaceText = null;
			}
		}

		#endregion

		#region Find and Replace
		public void SetEditingNodeId(int nodeId)
		{
			// Called from the worker thread; Invoke blocks until the UI thread has selected the
			// node and redrawn.
			if (InvokeRequired)
			{
				SetEditingNodeIdCallback d = new SetEditingNodeIdCallback(SetEditingNodeId);
				this.Invoke(d, new object[] { nodeId });
			}
			else
			{
				StorySelectionManager.Add(nodeId, true, true);
				PathManagerApplication.Draw(DrawReason.FindReplace);
			}
		}

		public bool IsDesignCenterLoading()
		{
			// Same marshalling as SetEditingNodeId, so the worker can poll the model's loading
			// flag.
			if (InvokeRequired)
			{
				IsDesignCenterLoadingCallback d = new IsDesignCenterLoadingCallback(IsDesignCenterLoading);
				return (bool)this.Invoke(d);
			}
			return DesignControl.Manager.LoadingModel;
		}

		/// <summary>
        /// Call on a background thread to load a new page, cannot modify any form controls
        /// </summary>
        /// <param name="nodeId">The page to edit</param>
		private void LoadNewPage(int nodeId, BackgroundWorker worker, DoWorkEventArgs e)
		{
			SetEditingNodeId(nodeId);

			// Polls every 200 ms until the model finishes loading or cancellation is requested,
			// which marks the result as cancelled.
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

			// An extra 200 ms pause after loading, before the completion handler reads the page's
			// text fields.
			Thread.Sleep(200);
		}


		/// <summary>
		/// Return to the first text field
		/// </summary>
		private void StartSearch()
		{
			// Clears every cursor and node marker, including the starting node, which the
			// completion handler sets again because m_startNewSearch is still true.
			m_startingNodeId = -1;
			m_currentNodeId = -1;
			m_previousNodeId = -1;
			m_currentTextFields = new List<TextField>();
			m_currentTextFieldIndex = 0;
			m_currentTextField = null;
			m_previousTextField = null;
			m_currentTextFieldMatches = new List<int>();
			m_currentTextFieldMatchIndex = 0;
			m_nextStartPostition = 0;
			int nodeId = EditManagerBase.Current.EditingNodeId;
			// With no editing node, the search starts from the path start; if that is also
			// missing, the id is passed on unchanged.
			if (nodeId <= 0)
			{
				INode node = NodeEdgeSetManager.GetPathStart(0);
				if (node != null)
				{
					nodeId = node.NodeId;
				}
			}
			loadPageWorker.RunWorkerAsync(nodeId);
		}

		/// <summary>
		/// Turn on the text field border for the current find
		/// </summary>
		private void HighlightCurrentFind()
		{
			if (m_currentTextField != null)
			{
				// Locked components are unlocked so the match can be selected; they are relocked
				// on leaving the component, leaving the page or closing.
				if ((m_currentTextField.IsLocked))
				{
					DesignControl.Manager.LockComponent(m_currentTextField.ComponentId, false);
				}
				DesignControl.Manager.SelectText(m_currentTextField);
			}
		}

		private void ReplaceCurrentFind()
		{
			if (m_currentTextField != null)
			{
				if ((m_currentTextField.IsLocked))
				{
					DesignControl.Manager.LockComponent(m_currentTextField.ComponentId, false);
				}
				// Replaces only the span [StartIndex, StartIndex+Length). For example, "cat cat"
				// with StartIndex 4, Length 3 and "dog" gives "cat dog", and the next scan starts
				// at 7. This way the inserted text is not rescanned.
				StringBuilder sb = new StringBuilder(m_currentTextField.OriginalValue);
				string oldValue = m_currentTextField.OriginalValue.Substring(m_currentTextField.StartIndex, m_currentTextField.Length);
				sb.Replace(oldValue, m_replaceText, m_currentTextField.StartIndex, m_currentTextField.Length);
				m_currentTextField.NewValue = sb.ToString();
				m_nextStartPostition = m_currentTextField.StartIndex + m_replaceText.Length;
				DesignControl.Manager.ReplaceText(m_currentTextField);
			}
		}


		private void FindNext()
		{
			bool newMatchFound = false;
			bool closeWindow = false;
			do
			{
				// The current field still has matches: rescan it from the resume offset, taking
				// any replacement into account.
				if (m_currentTextFieldMatches.Count > 0)
				{
					TextField currentTextField = DesignControl.Manager.UpdateTextField(m_currentTextField);
					// If the field no longer holds what this form last wrote, it was edited
					// elsewhere, so its new text is adopted and the scan restarts from 0.
					if (currentTextField.OriginalValue != m_currentTextField.NewValue)
					{ // then it has been changed somewhere else, redo the find and replace
						m_currentTextField.OriginalValue = currentTextField.OriginalValue;
						m_currentTextField.NewValue = m_currentTextField.OriginalValue;
						m_nextStartPostition = 0;
					}
					m_currentTextField.OriginalValue = m_currentTextField.NewValue;
					// The list entry is the same object as m_currentTextField. For example, "abab"
					// searching "ab" yields 0, then 2 from offset 1, then nothing from offset 3,
					// which moves on to the next field.
					m_currentTextFieldMatches = new List<int>(FindAll(m_findText, m_currentTextFields[m_currentTextFieldIndex].OriginalValue, m_nextStartPostition, FindReplaceForm.sm_matchCase));
					m_currentTextFieldMatchIndex = 0;

					if (m_currentTextFieldMatches.Count <= 0)
					{
						m_currentTextFieldIndex++;
					}
					else
					{
						m_currentTextField.StartIndex = m_currentTextFieldMatches[m_currentTextFieldMatchIndex];
						m_currentTextField.Length = m_findText.Length;
						m_nextStartPostition = (m_currentTextFieldMatches[m_currentTextFieldMatchIndex] + 1);

						newMatchFound = true;
					}
				}
				else
				{
					m_currentTextFieldIndex++;
				}

				// No match in this field: advance to the next field, or past the last field to the
				// next node.
				if (!newMatchFound)
				{
					if (m_currentTextFieldIndex < m_currentTextFields.Count)
					{
						m_nextStartPostition = 0;
						m_previousTextField = m_currentTextField;
						m_currentTextField = m_currentTextFields[m_currentTextFieldIndex];
						m_currentTextField.NewValue = m_currentTextField.OriginalValue;
						// A locked component is relocked as soon as the search leaves it for
						// another component.
						if ((m_previousTextField != null) && (m_currentTextField.ComponentId != m_previousTextField.ComponentId) && (m_previousTextField.IsLocked))
						{
							DesignControl.Manager.LockComponent(m_previousTextField.ComponentId, true);
						}
						m_currentTextFieldMatches = new List<int>(FindAll(m_findText, m_currentTextFields[m_currentTextFieldIndex].OriginalValue, m_nextStartPostition, FindReplaceForm.sm_matchCase));
						m_currentTextFieldMatchIndex = 0;
					}
					else
					{
						// The first prompt appears on finishing the starting page before any page
						// change; the second appears each time the search wraps back to the
						// starting node.
						if ((m_previousNodeId < 0) && (m_startingNodeId == m_currentNodeId))
						{
							DialogResult result = MessageBox.Show(this, "Finished searching initial page. Continue searching rest of story?", "Finished", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
							if (result == DialogResult.No)
							{
								closeWindow = true;
								break;
							}
						}
						else if (m_startingNodeId == m_currentNodeId)
						{
							DialogResult result = MessageBox.Show(this, "Returned to starting point. Search Again?", "Finished", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
							if (result == DialogResult.No)
							{
								closeWindow = true;
								break;
							}
						}

						if (m_previousTextField != null)
						{
							if ((m_previousTextField.IsLocked))
							{
								DesignControl.Manager.LockComponent(m_previousTextField.ComponentId, true);
							}
							m_previousTextField = null;
						}
						// Advances through the layout-order snapshot, wrapping to the first node
						// after the last.
						m_nodeIndex++;
						if (m_nodeIndex >= m_nodes.Count)
						{
							m_nodeIndex = 0;
						}
						m_previousNodeId = m_currentNodeId;
						// open new page and set up variables
						loadPageWorker.RunWorkerAsync(m_nodes[m_nodeIndex].NodeId);
						// FindNext resumes from the worker's completion handler once the new page
						// has loaded.
						break; // wait for new page to load
					}
				}
			} while (!newMatchFound);

			if (newMatchFound)
			{
				HighlightCurrentFind();
			}
			else if (closeWindow)
			{
				// The worker is idle here, so OnClosing lets this close through and relocks the
				// current field.
				base.Close();
			}
		}
		#endregion
		
		#region Event Handlers

		private void SetData()
		{
			// Handlers are detached while values are pushed in, so programmatic changes don't fire
			// them, and detaching first avoids double subscription.
			m_findControl.FindTextChanged -= new EventHandler(FindControl_FindTextChanged);
			m_findControl.MatchCaseChanged -= new EventHandler(FindControl_MatchCaseChanged);
			m_replaceControl.FindTextChanged -= new EventHandler(ReplaceControl_FindTextChanged);
			m_replaceControl.ReplaceTextChanged -= new EventHandler(ReplaceControl_ReplaceTextChanged);
			m_replaceControl.MatchCaseChanged -= new EventHandler(ReplaceControl_MatchCaseChanged);

			m_findControl.SetFindList(sm_findHistory);
			m_replaceControl.SetFindList(sm_findHistory);
			m_replaceControl.SetReplaceList(sm_replaceHistory);

			m_findControl.MatchCase = sm_matchCase;
			m_replaceControl.MatchCase = sm_matchCase;

			m_findText = m_findControl.FindText;
			m_replaceText = m_replaceControl.ReplaceText;
			// Any search after the form is shown begins with a fresh StartSearch.
			m_startNewSearch = true;

			m_findControl.FindTextChanged += new EventHandler(FindControl_FindTextChanged);
			m_findControl.MatchCaseChanged += new EventHandler(FindControl_MatchCaseChanged);
			m_replaceControl.FindTextChanged += new EventHandler(ReplaceControl_FindTextChanged);
			m_replaceControl.ReplaceTextChanged += new EventHandler(ReplaceControl_ReplaceTextChanged);
			m_replaceControl.MatchCaseChanged += new EventHandler(ReplaceControl_MatchCaseChanged);
			SetReplaceButtons();
		}

		private void SetReplaceButtons()
		{
			bool findTab = (m_tabControl.SelectedTab == m_findTabPage);
			if (findTab)
			{
				m_findControl.SetFindFocus();
			}
			else
			{
				m_replaceControl.SetReplaceFocus();
			}
			// Replace is offered only on the Replace tab; Replace All stays hidden on both.
			m_replaceButton.Visible = !findTab;
			m_replaceAllButton.Visible = false;
		}

		private void FindControl_FindTextChanged(object sender, EventArgs e)
		{
			// Mirrors the text only when the change comes from the active tab, so the mirrored
			// assignment does not bounce back.
			if (m_tabControl.SelectedTab == m_findTabPage)
			{
				m_replaceControl.FindText = m_findControl.FindText;
			}
		}

		private void ReplaceControl_FindTextChanged(object sender, EventArgs e)
		{
			if (m_tabControl.SelectedTab == m_replaceTabPage)
			{
				m_findControl.FindText = m_replaceControl.FindText;
			}
		}

		private void ReplaceControl_ReplaceTextChanged(object sender, EventArgs e)
		{
		}

		private void FindControl_MatchCaseChanged(object sender, EventArgs e)
		{
			// Updates the shared setting only for changes on the active tab and copies it to the
			// other control.
			if (m_tabControl.SelectedTab == m_findTabPage)
			{
				sm_matchCase = m_findControl.MatchCase;
				m_replaceControl.MatchCase = FindReplaceForm.sm_matchCase;
			}
		}

		private void ReplaceControl_MatchCaseChanged(object sender, EventArgs e)
		{
			if (m_tabControl.SelectedTab == m_replaceTabPage)
			{
				sm_matchCase = m_replaceControl.MatchCase;
				m_findControl.MatchCase = FindReplaceForm.sm_matchCase;
			}
		}

		private void closeButton_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void findNextButton_Click(object sender, EventArgs e)
		{
			// Clicks are ignored while a page loads, because the cursor state is being rebuilt.
			if (!loadPageWorker.IsBusy)
			{
				UpdateFindHistory();

				if (!string.IsNullOrEmpty(m_findText))
				{
					// If the user moved to another page since the last match, the old cursor no
					// longer applies, so the search restarts.
					if (m_currentNodeId != EditManagerBase.Current.EditingNodeId)
					{
						m_startNewSearch = true;
					}

					if (m_startNewSearch)
					{
						StartSearch();
					}
					else
					{
						FindNext();
					}
				}
			}
		}

		private void findAllButton_Click(object sender, EventArgs e)
		{
			// Only records the search text in the history.
			if (!loadPageWorker.IsBusy)
			{
				UpdateFindHistory();
			}
		}

		private void replaceButton_Click(object sender, EventArgs e)
		{
			if (!loadPageWorker.IsBusy)
			{
				// The current match is replaced before moving on, so the next scan starts just
				// past the inserted text.
				if ((!string.IsNullOrEmpty(m_findText)) && (m_replaceText != null))
				{
					UpdateFindHistory();
					UpdateReplaceHistory();

					ReplaceCurrentFind();

					if (m_currentNodeId != EditManagerBase.Current.EditingNodeId)
					{
						m_startNewSearch = true;
					}

					if (m_startNewSearch)
					{
						StartSearch();
					}
					else
					{
						FindNext();
					}
				}
			}
		}

		private void replaceAllButton_Click(object sender, EventArgs e)
		{
			// Only records the replacement text in the history.
			if (!loadPageWorker.IsBusy)
			{
				UpdateReplaceHistory();
			}
		}

		private void m_tabControl_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Refreshes focus and Replace button visibility for the newly selected tab.
			SetReplaceButtons();
		}
		#endregion
	}
}
