/*
 * Keeps the set of selected story node ids as a single shared object and keeps it in step with the
 * edit manager's editing node. Static members forward to that instance, which stores ids in a
 * dictionary used as a set and reads nodes back from the current story when callers ask for nodes
 * or facades. Selection changes raise CollectionChanged and editing changes raise
 * EditingNodeChanged, both with the instance as sender; batch operations pause events and raise
 * one CollectionChanged at the end. When editing moves on, the node edited before is dropped from
 * the selection at the following editing change, unless m_settingEditingNode is set then, as it is
 * while this class switches or disables editing itself.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Belnotro.Domain.Facade;
using Belnotro.Domain.Interfaces;
using Belnotro.Domain.Management;
using Belnotro.Main.Management.Domain;
using Belnotro.Main.Management.Edit;

namespace Belnotro.Main.Management.Draw
{
    /// <summary>
    /// Sealed with a private constructor, so the Instance property is the only way to get an
    /// object.
    /// </summary>
    public sealed class StorySelectionManager
    {
        #region Fields (5)

        private static StorySelectionManager sm_instance = null;
        /// <summary>
        /// This flag, not a null check on sm_instance, decides whether Instance builds the object;
        /// both are set at the very start of the constructor.
        /// </summary>
        private static bool sm_isCreated = false;

        /// <summary>
        /// Selected node ids; each key maps to itself, so only the keys matter. add(int, bool,
        /// bool) ignores ids of 0 or less, so 0 can stand for no node.
        /// </summary>
        private Dictionary<int, int> m_selectedNodeIds = null;
        /// <summary>
        /// Id the edit manager was last seen editing, or 0 when nothing is edited.
        /// </summary>
        private int m_currentEditingNodeId = 0;
        /// <summary>
        /// Node edited before m_currentEditingNodeId; setCurrentlyEditingNodeId removes it from the
        /// selection at the next editing change and then resets it.
        /// </summary>
        private int m_previousEditingNodeId = 0;
        /// <summary>
        /// Set while this class itself changes or disables editing, so setCurrentlyEditingNodeId
        /// keeps the previous editing node selected.
        /// </summary>
        private bool m_settingEditingNode = false;
        /// <summary>
        /// When true, add(int), remove and clear skip CollectionChanged so a batch can raise it
        /// once at the end.
        /// </summary>
        private bool m_pauseEvents = false;

        #endregion

        #region Properties (4)

        public static StorySelectionManager Instance
        {
            get
            {
                // The constructor subscribes to EditManagerBase.Current, so the edit manager must
                // exist the first time Instance is read.
                if (!sm_isCreated)
                {
                    sm_instance = new StorySelectionManager();
                }
                return sm_instance;
            }
        }

        public static ReadOnlyCollection<NodeFacade> SelectedNodeFacades
        {
            get
            {
                List<NodeFacade> nesfs = new List<NodeFacade>(Instance.count);
                NodeFacade nesf = null;
                // Nodes come from SelectedNodeEdgeSets, so they follow the story's node order; a
                // node that is neither IMeasure nor ISequence leaves nesf null and is skipped, and
                // Contains relies on NodeFacade equality to drop repeats.
                foreach (INode nes in SelectedNodeEdgeSets)
                {
                    if (nes is IMeasure)
                    {
                        nesf = new MeasureFacade(nes as IMeasure);
                    }
                    else if (nes is ISequence)
                    {
                        nesf = new SequenceFacade(nes as ISequence);
                    }

                    if (nesf != null && !nesfs.Contains(nesf))
                    {
                        nesfs.Add(nesf);
                    }
                    nesf = null;
                }
                return nesfs.AsReadOnly();
            }
        }

        public static ReadOnlyCollection<INode> SelectedNodeEdgeSets
        {
            get
            {
                List<INode> nes = new List<INode>(Instance.count);
                // With no current story the result is empty even when ids are selected, and
                // selected ids that match no node in the story are left out. Order is the story's
                // Nodes order, not the order in which nodes were selected.
                if (StoryFileManager.CurrentStory != null)
                {
                    foreach (INode n in StoryFileManager.CurrentStory.Nodes)
                    {
                        if (Instance.contains(n.NodeId))
                        {
                            nes.Add(n);
                        }
                    }
                }
                return nes.AsReadOnly();
            }
        }

        public static int Count
        {
            get
            {
                return Instance.count;
            }
        }

        #endregion

        #region Methods (24)

        // Public Methods (11) 

        public static bool Contains(INode nodeEdgeSet)
        {
            // A null node counts as not selected.
            if (nodeEdgeSet == null)
            {
                return false;
            }
            return Instance.contains(nodeEdgeSet.NodeId);
        }

        public static bool IsEdited(INode nodeEdgeSet)
        {
            if (nodeEdgeSet == null)
            {
                return false;
            }

            // Reads the edit manager directly rather than the cached id; when the two disagree it
            // resyncs, so this query can raise EditingNodeChanged and remove the previously edited
            // node from the selection.
            INode editingNode = EditManagerBase.Current.EditingNode;
            if (editingNode != null)
            {
                int id = editingNode.NodeId;
                if (id == nodeEdgeSet.NodeId)
                {
                    // Ensure sync with selection manager.
                    if (id != Instance.m_currentEditingNodeId)
                    {
                        Instance.setCurrentlyEditingNodeId();
                    }

                    return true;
                }
            }

            return false;
        }

        public static event EventHandler EditingNodeChanged
        {
            add
            {
                lock (sm_editingNodeChangedLock)
                {
                    sm_editingNodeChanged += value;
                }
            }
            remove
            {
                lock (sm_editingNodeChangedLock)
                {
                    sm_editingNodeChanged -= value;
                }
            }
        }
        private static event EventHandler sm_editingNodeChanged;
        private static void OnEditingNodeChanged(EventArgs e)
        {
            EventHandler eventHandler;
            // The delegate is copied under the lock and invoked outside it, so a handler can
            // subscribe or unsubscribe during the call without blocking; a handler removed after
            // the copy may still be called this once.
            lock (sm_editingNodeChangedLock)
            {
                eventHandler = sm_editingNodeChanged;
            }
            if (eventHandler != null)
            {
                if (e == null)
                {
                    e = EventArgs.Empty;
                }
                eventHandler(Instance, e);
            }
        }

        public static event EventHandler CollectionChanged
        {
            add
            {
                lock (sm_collectionChangedLock)
                {
                    sm_collectionChanged += value;
                }
            }
            remove
            {
                lock (sm_collectionChangedLock)
                {
                    sm_collectionChanged -= value;
                }
            }
        }
        private static event EventHandler sm_collectionChanged;
        /// <summary>
        /// Same copy-then-invoke pattern as OnEditingNodeChanged; every caller in this class passes
        /// null, which becomes EventArgs.Empty.
        /// </summary>
        private static void OnCollectionChanged(EventArgs e)
        {
            EventHandler eventHandler;
            lock (sm_collectionChangedLock)
            {
                eventHandler = sm_collectionChanged;
            }
            if (eventHandler != null)
            {
                if (e == null)
                {
                    e = EventArgs.Empty;
                }
                eventHandler(Instance, e);
            }
        }

        public static void SelectAll()
        {
            Instance.selectAll();
        }

        public static void Add(INode nes, bool setEditingNode, bool clearPreviousSelection)
        {
            // nes.NodeId is read before any check, so a null node throws NullReferenceException
            // here.
            Instance.add(nes.NodeId, setEditingNode, clearPreviousSelection);
        }

        public static void Add(int nodeId, bool setEditingNode, bool clearPreviousSelection)
        {
            Instance.add(nodeId, setEditingNode, clearPreviousSelection);
        }

        public static bool Remove(int nodeId)
        {
            // Returns false when the id was not selected; CollectionChanged is still raised unless
            // events are paused.
            return Instance.remove(nodeId);
        }

        public static void Reset()
        {
            Clear();
        }

        public static void Clear()
        {
            Instance.clear();
            // With m_settingEditingNode set, any setCurrentlyEditingNodeId run while editing is
            // disabled, such as through the EditingItemChanged handler, keeps the previously
            // edited node out of remove.
            Instance.m_settingEditingNode = true;
            EditManagerBase.Current.DisableEditing();
            Instance.m_settingEditingNode = false;
        }

        // Private Methods (13) 

        private StorySelectionManager()
        {
            // Set before anything else so that Instance, which OnEditingNodeChanged and
            // OnCollectionChanged use as sender, returns this object during construction instead
            // of building a second one.
            sm_instance = this;
            sm_isCreated = true;

            m_pauseEvents = false;

            m_selectedNodeIds = new Dictionary<int, int>();

            // Register for Edit Manager's change.
            EditManagerBase.Current.EditingItemChanged += new EventHandler(EditManager_EditingItemChanged);
            // Picks up a node already being edited; with a nonzero editing id this raises
            // EditingNodeChanged while the constructor runs.
            setCurrentlyEditingNodeId();
        }

        private void EditManager_EditingItemChanged(object sender, EventArgs e)
        {
            setCurrentlyEditingNodeId();
        }

        private void setCurrentlyEditingNodeId()
        {
            // Example: current 3, previous 0, editor reports 8, so the else branch sets previous 3
            // and current 8 and raises. Editor then reports 9: node 3 is removed from the
            // selection, previous becomes 8, current 9. Editor then reports 0: node 8 is removed,
            // previous becomes 9, current 0. A report equal to the current nonzero id changes
            // nothing.
            int editingNodeId = EditManagerBase.Current.EditingNodeId;

            if (editingNodeId == 0)
            {
                if (m_previousEditingNodeId != 0)
                {
                    if (!m_settingEditingNode)
                    {
                        remove(m_previousEditingNodeId);
                    }
                    m_previousEditingNodeId = 0;
                }

                if (m_currentEditingNodeId != 0)
                {
                    m_previousEditingNodeId = m_currentEditingNodeId;
                    m_currentEditingNodeId = 0;
                    OnEditingNodeChanged(new EventArgs());
                }
            }
            else if (m_currentEditingNodeId == 0 || m_currentEditingNodeId != editingNodeId)
            {
                if (m_previousEditingNodeId != 0)
                {
                    if (!m_settingEditingNode)
                    {
                        remove(m_previousEditingNodeId);
                    }
                    m_previousEditingNodeId = 0;
                }

                m_previousEditingNodeId = m_currentEditingNodeId;
                m_currentEditingNodeId = editingNodeId;

                OnEditingNodeChanged(new EventArgs());
            }
        }

        /// <summary>
        /// Extends the selection in one batch; events stay paused while nodes are added and at most
        /// one CollectionChanged follows.
        /// </summary>
        private void selectAll()
        {
            bool changed = false;

            m_pauseEvents = true;

            // An empty selection is filled with every node GetAllNodesAtZLevel returns for level
            // 0.
            if (this.count == 0)
            {
                // Get first Sequence Layer (Measures).
                List<INode> nodes = NodeEdgeSetManager.GetAllNodesAtZLevel(0);
                foreach (INode node in nodes)
                {
                    if (!this.contains(node.NodeId))
                    {
                        this.add(node.NodeId, false, false);
                        changed = true;
                    }
                }
            }
            else
            {
                // Collects the distinct ParentId values of the selected nodes to see whether they
                // all sit under one parent.
                List<int> layers = new List<int>();
                INode selectedNode = null;
                foreach (int key in m_selectedNodeIds.Keys)
                {
                    selectedNode = StoryFileManager.CurrentStory.Nodes.FindById(key);
                    if (!layers.Contains(selectedNode.ParentId))
                    {
                        layers.Add(selectedNode.ParentId);
                    }
                }

                // Only a selection whose nodes all share one ParentId is extended; a mixed
                // selection is left as it is and no event is raised.
                if (layers.Count == 1)
                {
                    // The shared ParentId value is what is passed as the level argument of
                    // GetAllNodesAtZLevel.
                    List<INode> nodes = NodeEdgeSetManager.GetAllNodesAtZLevel(layers[0]);
                    foreach (INode node in nodes)
                    {
                        if (!this.contains(node.NodeId))
                        {
                            this.add(node.NodeId, false, false);
                            changed = true;
                        }
                    }
                }
            }

            // Reset to false rather than to its earlier value, so events are live after selectAll
            // returns.
            m_pauseEvents = false;

            if (changed)
            {
                OnCollectionChanged(null);
            }
        }

        private void add(int nodeId, bool setEditingNodeId, bool clearPreviousSelection)
        {
            // Ids of 0 or less are ignored without raising anything.
            if (nodeId <= 0)
            {
                return;
            }

            bool changed = false;

            // Don't raise events till all done.
            bool tempPause = m_pauseEvents;
            // The caller's pause state is saved and restored below, so when selectAll has already
            // paused events this call stays quiet and selectAll raises the single event.
            m_pauseEvents = true;

            if (clearPreviousSelection)
            {
                // changed is set even when the selection was already empty, so clearing always
                // ends in a CollectionChanged unless events are paused by the caller.
                this.clear();
                changed = true;
            }

            if (!this.contains(nodeId))
            {
                this.add(nodeId);
                changed = true;
            }

            // Set editing node
            if (setEditingNodeId)
            {
                // Resync first so the checks below compare against the node the edit manager is
                // editing now, not a stale cached id.
                setCurrentlyEditingNodeId();
                if (m_currentEditingNodeId <= 0)
                {
                    // With m_settingEditingNode set, switching editing to nodeId keeps the node
                    // edited before it selected; the flag is cleared only after the resync that
                    // follows.
                    m_settingEditingNode = true;
                    EditManagerBase.Current.SetEditingNodeId(nodeId);
                    setCurrentlyEditingNodeId();
                    m_settingEditingNode = false;
                }
                else if (m_currentEditingNodeId != nodeId)
                {
                    m_settingEditingNode = true;
                    EditManagerBase.Current.SetEditingNodeId(nodeId);
                    setCurrentlyEditingNodeId();
                    m_settingEditingNode = false;
                }

                // The hot spot is moved to nodeId in edit mode only when there is no hot spot node
                // or it has HotSpot.None; an existing hot spot is left alone.
                if (HotSpotManager.HotSpotNodeEdgeSet == null || HotSpotManager.HotSpotNodeEdgeSet.HotSpot == HotSpot.None)
                {
                    HotSpotManager.SetHotSpotNodeEdgeSet(nodeId, HotSpot.EditMode);
                }
            }

            // Reset Pause event flag.
            m_pauseEvents = tempPause;

            // Now raise events.
            if (changed && !m_pauseEvents)
            {
                OnCollectionChanged(null);
            }
        }

        private void add(int nodeId)
        {
            // Dictionary.Add throws ArgumentException for a key already present, which is why
            // callers check contains first.
            m_selectedNodeIds.Add(nodeId, nodeId);
            if (!m_pauseEvents)
            {
                OnCollectionChanged(null);
            }
        }

        private bool remove(int nodeId)
        {
            bool result = m_selectedNodeIds.Remove(nodeId);
            if (!m_pauseEvents)
            {
                OnCollectionChanged(null);
            }
            return result;
        }

        private bool contains(int nodeId)
        {
            return m_selectedNodeIds.ContainsKey(nodeId);
        }

        /// <summary>
        /// Like remove, raises CollectionChanged whenever events are not paused, even if nothing
        /// was selected.
        /// </summary>
        private void clear()
        {
            m_selectedNodeIds.Clear();
            if (!m_pauseEvents)
            {
                OnCollectionChanged(null);
            }
        }

        private int count
        {
            get
            {
                return m_selectedNodeIds.Count;
            }
        }

        #endregion Methods

        /// <summary>
        /// One lock per event, so subscribing to one event never waits on the other.
        /// </summary>
        private static readonly object sm_editingNodeChangedLock = new object();
        private static readonly object sm_collectionChangedLock = new object();
    }
}
