/*
 * Tracks which node holds the drag hotspot (one of its sides or its center) and which node held it
 * before, writes that value onto the nodes of the current story, and raises HotSpotChanged when it
 * moves. A private singleton, created lazily, holds the current hotspot and both node ids, and the
 * static methods forward to it. getHotSpotForPoint hit-tests the nodes from Object2DManager,
 * SetHotSpotNodeEdgeSet sets a hotspot directly, and ClearHotSpot removes it. Each of the three
 * resets the old node's HotSpot before marking the new one and passes both nodes in the event
 * arguments. A node id of 0 means no hotspot node.
 */
using System;
using System.Drawing;
using Belnotro.Domain.Interfaces;
using Belnotro.Domain.Management;
using Belnotro.Main.Event;
using Belnotro.Main.Management.Draw;
using Belnotro.Utils;

namespace Belnotro.Main.Management.Edit {
    public sealed class HotSpotManager {
        /// <summary>
        /// Guards only subscription changes and the read of the handler delegate, not the hotspot
        /// fields.
        /// </summary>
        private readonly Object hotSpotChangedLock = new Object();
        private static HotSpotManager sm_instance;
        private static Boolean sm_isCreated;

        private HotSpot _currentHotSpot;
        private int _hotSpotNodeId;
        private int _previousHotSpotNodeId;

        #region properties
        /// <summary>
        /// Same lazy pattern as the other managers: the constructor sets sm_isCreated, so the first
        /// access of any static member creates the instance.
        /// </summary>
        private static HotSpotManager Instance {
            get {
                if (!sm_isCreated) {                   
                        sm_instance = new HotSpotManager();                    
                }
                return sm_instance; 
            }
        }

        /// <summary>
        /// Handlers are stored on the instance's private event under the lock, so subscribing also
        /// creates the manager.
        /// </summary>
        public static event EventHandler<HotSpotManagerEventArgs> HotSpotChanged {
            add {
                lock (Instance.hotSpotChangedLock) {
                    Instance.hotSpotChanged += value;
                }
            }
            remove {
                lock (Instance.hotSpotChangedLock) {
                    Instance.hotSpotChanged -= value;
                }
            }
        }

        public static int HotSpotNodeId {
            get {
                return Instance._hotSpotNodeId;
            }
        }

        /// <summary>
        /// Looks up the current hotspot id in the current story; returns null when no story is
        /// loaded, otherwise whatever FindById gives for that id.
        /// </summary>
        public static INode HotSpotNodeEdgeSet {
            get {
                INode HotSpotNodeEdgeSet = null;
                if (StoryFileManager.CurrentStory != null) {
                    HotSpotNodeEdgeSet = StoryFileManager.CurrentStory.Nodes.FindById(Instance._hotSpotNodeId);
                }
                return HotSpotNodeEdgeSet;
            }
        }
        #endregion

        //
        // constructor
        //
        private HotSpotManager() {
            sm_instance = this;
            sm_isCreated = true;
        }

         /// <summary>
         /// Resets the fields only; nodes that still show a hotspot keep it, and no event is
         /// raised.
         /// </summary>
         private void reset() {
            this._currentHotSpot = HotSpot.None;
            this._hotSpotNodeId = 0;
            this._previousHotSpotNodeId = 0;
        }
        

        #region methods
        //
        //  Static Methods
        //
        public static void SetHotSpotNodeEdgeSet(int nodeId, HotSpot hotspot) {
            Instance.SetHotSpotNode(nodeId, hotspot);
        }

        public static void ClearHotSpot() {
            Instance.clearHotSpot();
        }

        public static HotSpot GetHotSpotForPoint(Point p) {
            return Instance.getHotSpotForPoint(p);
        }

        public static void Reset() {
            Instance.reset();
        }

        #region events code
        private event EventHandler<HotSpotManagerEventArgs> hotSpotChanged;
        
        /// <summary>
        /// Copies the delegate under the lock and invokes the copy outside it, so handlers run
        /// without holding the lock and a removal during the call cannot null the delegate. A null
        /// argument is replaced by HotSpotManagerEventArgs.Empty.
        /// </summary>
        private void OnHotSpotChanged(HotSpotManagerEventArgs e) {
            EventHandler<HotSpotManagerEventArgs> ReturnValue;
            lock (hotSpotChangedLock) {
                ReturnValue = hotSpotChanged;
            }
            if (ReturnValue != null) {
                if (e == null) { 
                    e = HotSpotManagerEventArgs.Empty; 
                }
                ReturnValue(this, e);
            }
        }
        #endregion
        #region instance methods
        private void SetHotSpotNode(int nodeId, HotSpot hotspot) {
            // Only 0 is rejected; any other id is looked up as given.
            if (nodeId == 0) {
                throw new ArgumentOutOfRangeException("nodeId", "NodeId must be Greater than Zero, use ClearHotSpot to reset.");
            }           
            if (hotspot == HotSpot.None) {
                throw new ArgumentException("Cannot set Hotspot equal to None please use ClearHotSpot().", "hotSpot");
            }

            
            Boolean dirtyFlag = false;
            // Looked up before the ids move, so it is the node being left.
            INode previousNodeEdgeSet = StoryFileManager.CurrentStory.Nodes.FindById(_hotSpotNodeId);
            INode currentNodeEdgeSet = null;

            // On a change of node, the old node loses its hotspot and dirtyFlag forces the next
            // block to run even if the side is unchanged. Example: hotspot Left on node 3, then a
            // call with (5, Left): previous becomes 3, node 3 gets None, node 5 gets Left, and an
            // event is raised.
            if (_hotSpotNodeId == 0 || this._hotSpotNodeId != nodeId) {
                this._previousHotSpotNodeId = _hotSpotNodeId;
                this._hotSpotNodeId = nodeId;
                if (previousNodeEdgeSet != null) {
                    previousNodeEdgeSet.HotSpot = HotSpot.None;
                }
                dirtyFlag = true;
            }
            // Runs on a change of node or on a new hotspot for the same node. CurrentStory must be
            // set and nodeId must exist, because the node found is used without a null check.
            if (dirtyFlag || _currentHotSpot != hotspot) {
                this._currentHotSpot = hotspot;
                currentNodeEdgeSet = StoryFileManager.CurrentStory.Nodes.FindById(_hotSpotNodeId);
                currentNodeEdgeSet.HotSpot = this._currentHotSpot;
                dirtyFlag = true;
            }
            // A call with the same node and hotspot that are already set changes nothing and
            // raises no event.
            if (dirtyFlag) {
                HotSpotManagerEventArgs args = new HotSpotManagerEventArgs();
                args.PreviousNodeEdgeSet = previousNodeEdgeSet;
                args.CurrentNodeEdgeSet = currentNodeEdgeSet;
                args.HotSpot = this._currentHotSpot;
                OnHotSpotChanged(args);
            }
        }

        private void clearHotSpot() {
            // Does nothing when no story is loaded or when the current id finds no node.
            if (StoryFileManager.CurrentStory != null) {
                INode previousNodeEdgeSet = StoryFileManager.CurrentStory.Nodes.FindById(this._previousHotSpotNodeId);
                INode currentNodeEdgeSet = StoryFileManager.CurrentStory.Nodes.FindById(this._hotSpotNodeId);
                this._currentHotSpot = HotSpot.None; 
                if (currentNodeEdgeSet != null) {
                    INode currentNodeEdgeSetToClear = StoryFileManager.CurrentStory.Nodes.FindById(this._hotSpotNodeId);
                    // The cleared node becomes the previous one, so the event reports it as
                    // PreviousNodeEdgeSet with a null CurrentNodeEdgeSet.
                    _previousHotSpotNodeId = _hotSpotNodeId;
                    _hotSpotNodeId = 0;
                    currentNodeEdgeSet = null;
                    if (currentNodeEdgeSetToClear.HotSpot != HotSpot.None) {
                        currentNodeEdgeSetToClear.HotSpot = HotSpot.None;
                    }
                    // Also resets the drag-over flag, which SetHotSpotNode leaves alone.
                    currentNodeEdgeSetToClear.IsBeginDraggedOver = false;

                    HotSpotManagerEventArgs args = new HotSpotManagerEventArgs();
                    args.PreviousNodeEdgeSet = StoryFileManager.CurrentStory.Nodes.FindById(this._previousHotSpotNodeId);
                    args.CurrentNodeEdgeSet = currentNodeEdgeSet;
                    args.HotSpot = this._currentHotSpot;
                    OnHotSpotChanged(args);                    
                }
            }
        }

        private HotSpot getHotSpotForPoint(Point p) {
            Boolean dirtyFlag = false;
            HotSpot _hotSpot = HotSpot.None;
            INode _nodeEdgeSet = null;
            NodeSelectionType selectionType;

            // Scans the nodes in Object2DManager's order and stops at the first whose selection
            // type maps to a hotspot, so where nodes overlap the earliest one wins.
            foreach (INode nodeEdgeSet in Object2DManager.NodeEdgeSets) {
                selectionType = nodeEdgeSet.GetSelectionType(p);
                switch (selectionType) {
                    case NodeSelectionType.Left:
                        _hotSpot = HotSpot.Left;
                        break;
                    case NodeSelectionType.Right:
                        _hotSpot = HotSpot.Right;
                        break;
                    case NodeSelectionType.Up:
                        _hotSpot = HotSpot.Up;
                        break;
                    case NodeSelectionType.Down:
                        _hotSpot = HotSpot.Down;
                        break;
                    case NodeSelectionType.Inside:
                        _hotSpot = HotSpot.Center;
                        break;
                    default:
                        _hotSpot = HotSpot.None;
                        break;
                }
                
                if (_hotSpot != HotSpot.None) {
                    _nodeEdgeSet = nodeEdgeSet;
                    dirtyFlag = true;
                    break;
                }
            }
            if (!dirtyFlag) {
                // A point outside every node clears through the static ClearHotSpot, which comes
                // back to this object through Instance.
                ClearHotSpot();
            } else {
                // Updates only when there was no hotspot node, the node differs, or the side
                // differs on the same node; otherwise nothing changes and no event fires. Example:
                // the pointer moves from Left to Inside on node 7: the node matches but Center
                // differs from Left, so node 7 gets Center and the event reports node 7 as both
                // previous and current.
                if (this._hotSpotNodeId == 0 || _nodeEdgeSet.NodeId != this._hotSpotNodeId || (_nodeEdgeSet.NodeId == this._hotSpotNodeId && _hotSpot != this._currentHotSpot)) {
                    try {
                        this._currentHotSpot = _hotSpot;
                        this._previousHotSpotNodeId = _hotSpotNodeId;
                        this._hotSpotNodeId = _nodeEdgeSet.NodeId;

                        INode previousNodeToClear = StoryFileManager.CurrentStory.Nodes.FindById(_previousHotSpotNodeId);
                        // Skips clearing when the node stays the same, because that node is set
                        // again just below.
                        if (previousNodeToClear != null && _previousHotSpotNodeId != _hotSpotNodeId) {
                            previousNodeToClear.HotSpot = HotSpot.None;
                        }

                        INode nodeToSetHotSpot = StoryFileManager.CurrentStory.Nodes.FindById(_hotSpotNodeId);
                        nodeToSetHotSpot.HotSpot = this._currentHotSpot;

                        HotSpotManagerEventArgs args = new HotSpotManagerEventArgs();
                        args.PreviousNodeEdgeSet = StoryFileManager.CurrentStory.Nodes.FindById(this._previousHotSpotNodeId);
                        args.CurrentNodeEdgeSet = nodeToSetHotSpot;
                        args.HotSpot = this._currentHotSpot;
                        OnHotSpotChanged(args);                       
                    
                    } catch (Exception e) {
                        StringUtils.PrintStackTrace(e);
                    }
                }
            }

            // Returns the stored hotspot, which is None after a clear.
            return this._currentHotSpot;
        }
        #endregion
        #endregion
    }
}
