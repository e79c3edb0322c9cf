/*
 * Static helpers over the current story's node graph, where nodes link through outgoing edges and
 * siblings share a parent id and a 1-based display order. Root finding treats a node as a start
 * when no edge from the given nodes points to it. The selection helpers walk outgoing edges from
 * those roots, staying inside the selected set, to collect groups or tail nodes. The display-order
 * helpers clamp positions to 1..n+1 for a group of n siblings and shift or renumber the other
 * siblings so the numbers stay consecutive. Lookups that read StoryFileManager.CurrentStory fall
 * back to null or empty results when no story is loaded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;

using Belnotro.Domain.Facade;
using Belnotro.Domain.Interfaces;
using Belnotro.Domain.Management;
using Belnotro.Domain.Model;
using Belnotro.Main.Management.Domain;
using Belnotro.Main.Management.Draw;
using Belnotro.Main.Model.Domain;
using Belnotro.Main.Service.Domain;

namespace Belnotro.Main.Management.Domain
{
    public static class NodeEdgeSetManager
    {
        #region Event Handlers

        /// <summary>
        /// The event argument is not read, and with no story loaded nothing is raised.
        /// </summary>
        public static void OnCollectionChanged(EventArgs e)
        {
            if (StoryFileManager.CurrentStory != null)
            {
                StoryFileManager.CurrentStory.Nodes.ForceCollectionChanged();
            }
        }

        #endregion Event Handlers

        /// <summary>
        /// Also true when no story is loaded, because GetPathStart then returns null.
        /// </summary>
        public static bool IsFloorEmpty(int parentId)
        {
            return GetPathStart(parentId) == null;
        }

        /// <summary>
        /// Retreives the root of the NES collection.
        /// </summary>
        /// <returns>a nes</returns>
        public static List<INode> GetRootNodesFromSelectedNodes()
        {
            List<INode> rootNodes = null;

            if (StorySelectionManager.Count > 0)
            {
                List<INode> nodes = new List<INode>(StorySelectionManager.Count);
                nodes.AddRange(StorySelectionManager.SelectedNodeEdgeSets);
                rootNodes = GetRootNodes(nodes);
            }

            // rootNodes stays null only when nothing is selected, and the caller then gets a new
            // empty list instead.
            if (rootNodes == null)
            {
                return new List<INode>();
            }
            return rootNodes;
        }

        private static List<INode> GetNodesWithinSelection(INode startingNode, List<INode> selectedObjects)
        {
            List<INode> result = new List<INode>();
            GetNodesWithinSelection(startingNode, result, selectedObjects);

            return result;
        }

        /// <summary>
        /// Depth-first walk along outgoing edges that enters only nodes in selectedObjects; the
        /// starting node itself is added without that check. nodesVisited doubles as the result and
        /// stops cycles from recursing forever, so each reachable node appears once, in visiting
        /// order. Example: with A-&gt;B-&gt;C and A-&gt;D, where A, B and D are selected, the
        /// result is A, B, D, and C is left out.
        /// </summary>
        private static void GetNodesWithinSelection(INode nes, List<INode> nodesVisited, List<INode> selectedObjects)
        {
            if (nes == null || nodesVisited.Contains(nes))
            {
                return;
            }

            nodesVisited.Add(nes);

            INode nextNode;
            foreach (IEdge edge in nes.EdgesFrom)
            {
                nextNode = edge.NodeTo;
                if (nextNode != null && selectedObjects.Contains(nextNode))
                {
                    GetNodesWithinSelection(nextNode, nodesVisited, selectedObjects);
                }
            }
        }

        /// <summary>
        /// Returns one list per root of the current selection, each holding the selected nodes
        /// reachable from that root. Each root gets its own visited list, so a node reachable from
        /// two roots appears in both lists.
        /// </summary>
        public static List<List<INode>> GetSelectedRootNodeCollections()
        {
            List<INode> rootNodes = GetRootNodesFromSelectedNodes();
            if (rootNodes != null && rootNodes.Count > 0)
            {
                List<List<INode>> nodesCollection = new List<List<INode>>(rootNodes.Count);
                List<INode> selectedList = new List<INode>();
                selectedList.AddRange(StorySelectionManager.SelectedNodeEdgeSets);

                List<INode> nodes;
                foreach (INode startingNode in rootNodes)
                {
                    nodes = GetNodesWithinSelection(startingNode, selectedList);
                    nodesCollection.Add(nodes);
                }
                return nodesCollection;
            }
            return new List<List<INode>>();
        }

        public static INode GetPathStart(int parentId)
        {
            if (StoryFileManager.CurrentStory != null)
            {
                return StoryFileManager.CurrentStory.Nodes.GetPathStart(parentId);
            }

            return null;
        }

        /// <summary>
        /// Keeps only the measures, in layout order, from the nodes under parent id 0.
        /// </summary>
        public static ReadOnlyCollection<IMeasure> GetPagesInLayoutOrder()
        {
            List<IMeasure> measures = new List<IMeasure>();

            IMeasure m;
            foreach (INode node in GetNodesInLayoutOrder())
            {
                m = node as IMeasure;
                if (m != null)
                {
                    measures.Add(m);
                }
            }
            return measures.AsReadOnly();
        }

        [Obsolete("Use InLayoutOrder(IEnumerable<INode> selection) on IStory.Nodes Collection")]
        public static ReadOnlyCollection<INode> GetSelectedNodesInLayoutOrder(ICollection<INode> selection)
        {
            IStory story = StoryFileManager.CurrentStory;
            if (story != null)
            {
                return story.Nodes.InLayoutOrder(selection);
            }
            return new List<INode>().AsReadOnly();
        }

        [Obsolete("Use InLayoutOrder() on IStory.Nodes Collection")]
        public static ReadOnlyCollection<INode> GetNodesInLayoutOrder()
        {
            return GetNodesInLayoutOrder(0);
        }

        [Obsolete("Use InLayoutOrder(int parentId) on IStory.Nodes Collection")]
        public static ReadOnlyCollection<INode> GetNodesInLayoutOrder(int parentId)
        {
            IStory story = StoryFileManager.CurrentStory;
            if (story != null)
            {
                return story.Nodes.InLayoutOrder(parentId);
            }
            return new List<INode>().AsReadOnly();
        }

        /// <summary>
        /// Collects every story node whose ParentId equals parentId, in collection order, then
        /// sorts them by display order; with no story the empty list is still sorted and returned.
        /// </summary>
        public static List<INode> GetAllNodesAtZLevel(int parentId)
        {
            List<INode> nodes = new List<INode>();
            if (StoryFileManager.CurrentStory != null)
            {
                foreach (INode n in StoryFileManager.CurrentStory.Nodes)
                {
                    if (n.ParentId == parentId) nodes.Add(n);
                }
            }

            nodes.Sort(NodeComparer.CompareByDisplayOrder);

            return nodes;
        }

        /// <summary>
        /// Finds the last nodes of a single-rooted selection. A single node is its own tail. Throws
        /// on null, on empty, and when the selection has no root (a loop) or more than one.
        /// </summary>
        public static List<INode> GetTailNodes(List<INode> selectedNodes)
        {
            if (selectedNodes == null)
            {
                throw new ArgumentNullException("selectedNodes", "Selection List is null");
            }

            if (selectedNodes.Count == 0)
            {
                throw new ArgumentException("Selection List is empty.", "selectedNodes");
            }

            // A single node is returned as a new one-element list without looking at its edges.
            if (selectedNodes.Count == 1)
            {
                return selectedNodes.GetRange(0, 1);
            }

            List<INode> rootNodes = GetRootNodes(selectedNodes);
            // Zero roots also raise this. Since only edges from the selected nodes count, that
            // needs every selected node to have an incoming edge from a selected node.
            if (rootNodes.Count != 1)
            {
                throw new Exception("Selection has more than 1 root.");
            }

            INode root = rootNodes[0];
            List<INode> tails = new List<INode>();
            List<INode> visited = new List<INode>();

            GetTailNodes(root, selectedNodes, tails, visited);

            return tails;
        }

        /// <summary>
        /// A visited node is a tail when it has no outgoing edges or when none of its edges lead to
        /// a selected node. An edge to an already visited selected node still counts as a
        /// continuation, so that node is not a tail. Example: for the selection A, B, C with
        /// A-&gt;B, A-&gt;C and B-&gt;C, B is not a tail because its edge leads to C, and C is the
        /// only tail, added once thanks to the visited list.
        /// </summary>
        private static void GetTailNodes(INode currentNode, List<INode> selectedNodes, List<INode> tailNodes, List<INode> visitedNodes)
        {
            if (currentNode == null)
            {
                return;
            }

            if (visitedNodes.Contains(currentNode) || !selectedNodes.Contains(currentNode))
            {
                return;
            }

            visitedNodes.Add(currentNode);

            if (currentNode.EdgesFrom.Count == 0)
            {
                tailNodes.Add(currentNode);
                return;
            }

            INode nextNode;
            bool terminalNode = true;
            foreach (IEdge edge in currentNode.EdgesFrom)
            {
                nextNode = edge.NodeTo;

                if (nextNode != null && selectedNodes.Contains(nextNode))
                {
                    GetTailNodes(nextNode, selectedNodes, tailNodes, visitedNodes);
                    terminalNode = false;
                }
            }
            if (terminalNode)
            {
                tailNodes.Add(currentNode);
            }
        }

        /// <summary>
        /// Roots among all nodes on one parent level, in display order.
        /// </summary>
        public static List<INode> GetRootNodes(int parentId)
        {
            return GetRootNodes(GetAllNodesAtZLevel(parentId));
        }

        /// <summary>
        /// A node counts as a root when no outgoing edge of the given nodes points to it, or when
        /// it has an edge to itself. Edges from nodes outside the list are never considered, so a
        /// listed node whose only predecessor is unlisted is a root. Example: for [A, B, C] with
        /// A-&gt;B and B-&gt;C, only A is a root; for [B, C] alone, B is a root. Nodes and edges
        /// are collected once each, by Contains equality, into one mixed list that the helpers scan
        /// by type, and roots keep the input order.
        /// </summary>
        public static List<INode> GetRootNodes(List<INode> nodes)
        {
            List<INode> roots = new List<INode>();
            ArrayList processedNodeAndEdges = new ArrayList();

            foreach (INode n in nodes)
            {
                if (!processedNodeAndEdges.Contains(n)) processedNodeAndEdges.Add(n);
                foreach (IEdge e in n.EdgesFrom)
                    if (!processedNodeAndEdges.Contains(e)) processedNodeAndEdges.Add(e);
            }

            INode n1;
            foreach (object o in processedNodeAndEdges)
            {
                n1 = o as INode;
                if (n1 != null)
                {
                    int nodeId = n1.NodeId;
                    if (!hasPreceedingEdges(processedNodeAndEdges.ToArray(), nodeId)
                        || !hasPreceedingEdgeAttachedToFromNode(processedNodeAndEdges.ToArray(), nodeId)) roots.Add(n1);
                }
            }

            return roots;
        }

        /// <summary>
        /// True when some collected edge points at nodeId and no collected node with that id has an
        /// edge to itself; false when no edge points at it. The self-loop test compares both the
        /// edge target and the owning node's id with nodeId.
        /// </summary>
        private static bool hasPreceedingEdges(object[] nodesAndEdges, int nodeId)
        {
            IEdge edge;
            foreach (object o in nodesAndEdges)
            {
                edge = o as IEdge;
                if (edge != null)
                {
                    if (edge.NodeIdTo == nodeId)
                    {
                        INode node;
                        foreach (object o1 in nodesAndEdges)
                        {
                            node = o1 as INode;
                            if (node != null)
                            {
                                foreach (IEdge edge1 in node.EdgesFrom) if (edge1.NodeIdTo == nodeId && node.NodeId == nodeId) return false;
                            }
                        }
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// True when an edge pointing at nodeId, matched by EdgeId, is among the outgoing edges of
        /// one of the collected nodes.
        /// </summary>
        private static bool hasPreceedingEdgeAttachedToFromNode(object[] nodesAndEdges, int nodeId)
        {
            IEdge edge;
            foreach (object o in nodesAndEdges)
            {
                edge = o as IEdge;
                if (edge != null)
                {
                    if (edge.NodeIdTo == nodeId)
                    {
                        int edgeId = edge.EdgeId;
                        INode node;
                        foreach (object o1 in nodesAndEdges)
                        {
                            node = o1 as INode;
                            if (node != null)
                            {
                                foreach (IEdge edge1 in node.EdgesFrom) if (edge1.EdgeId == edgeId) return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns a two-element array: index 0 holds start's direct successors, each once, and
        /// index 1 holds every other story node except start and those successors. Example: with
        /// story nodes A, B, C, D and edges A-&gt;B, A-&gt;B and A-&gt;C, passing A gives [B, C]
        /// and [D]. For a null start both entries are the same empty list instance, so adding to
        /// one changes the other.
        /// </summary>
        public static List<INode>[] GetNodesFromAndOthers(INode start)
        {
            List<INode>[] nodes = new List<INode>[2];
            if (start != null)
            {
                List<INode> from = new List<INode>();
                INode node;
                foreach (IEdge edge in start.EdgesFrom)
                {
                    node = edge.NodeTo;
                    if (node != null && !from.Contains(node))
                    {
                        from.Add(node);
                    }
                }

                List<INode> others = new List<INode>();
                // With no story loaded the second list is empty, while the successors are still
                // collected.
                if (StoryFileManager.CurrentStory != null)
                {
                    others.AddRange(StoryFileManager.CurrentStory.Nodes);
                }
                others.Remove(start);
                foreach (INode n in from)
                {
                    if (from.Contains(n))
                    {
                        others.Remove(n);
                    }
                }

                nodes[0] = from;
                nodes[1] = others;
                return nodes;
            }

            nodes[0] = nodes[1] = new List<INode>(0);
            return nodes;
        }

        /// <summary>
        /// Sets the control's range to 1 through the sibling count plus one, clamps the node's own
        /// DisplayOrder into that range, writing it back to the node, and then shows it in the
        /// control. Example: a node with 3 siblings and order 7 gets range 1..4, its order becomes
        /// 4 and the control shows 4. Without siblings the order is forced to 1. Clamping before
        /// assigning Value matters because NumericUpDown throws when Value is set outside
        /// Minimum..Maximum.
        /// </summary>
        public static int SetupNumericUpDownForDisplayOrder(NumericUpDown numericUpDown, INode node)
        {
            numericUpDown.Minimum = 1;
            if (node.HasSiblings)
            {
                numericUpDown.Maximum = node.Siblings.Count + 1;
            }
            else
            {
                numericUpDown.Maximum = 1;
                if (node.DisplayOrder != 1)
                {
                    node.DisplayOrder = 1;
                }
            }

            if (node.DisplayOrder < numericUpDown.Minimum)
            {
                node.DisplayOrder = (int)numericUpDown.Minimum;
            }
            else if (node.DisplayOrder > numericUpDown.Maximum)
            {
                node.DisplayOrder = (int)numericUpDown.Maximum;
            }

            if (numericUpDown.Value != node.DisplayOrder)
            {
                numericUpDown.Value = node.DisplayOrder;
            }

            return node.DisplayOrder;
        }

        /// <summary>
        /// Append a Node to end of display order.
        /// 
        /// !!!Do not use for active nodes!!!!!
        /// Behavior for active nodes results in a ThreadLocking Situation.
        /// </summary>
        /// <param name="node">INode</param>
        public static void AddToDisplayOrder(INode node)
        {
            // The node goes after its n siblings at n + 1, which is 1 when it has none; the
            // siblings keep their numbers.
            int displayOrder = node.Siblings.Count;
            int newDisplayOrder = 1;
            if (displayOrder > 0)
            {
                newDisplayOrder = displayOrder + 1;
            }

            node.DisplayOrder = newDisplayOrder;
        }

        /// <summary>
        /// Insert a Node at a desired display order in the (1,n) group of siblings. If
        /// the position is greater than n + 1, it will place it at the end.  But if
        /// place is less than 1, it will put it at the start. If placed before any node: all other
        /// sibling nodes are incremented by 1. Node must be part of CurrentStory.Nodes collection.
        /// 
        /// !!!Do not use for active nodes!!!!!
        /// Behavior for active nodes results in a ThreadLocking Situation.
        /// </summary>
        /// <param name="node">INode</param>
        /// <param name="position">int</param>
        public static void InsertAtDisplayOrder(INode node, int position)
        {
            if (node == null)
            {
                return;
            }

            List<INode> siblings = new List<INode>(node.Siblings);
            int maxDisplayOrder = siblings.Count + 1;
            int currentDisplayOrder = 0;
            int newDisplayOrder = 0;

            if (position > maxDisplayOrder)
            {
                node.DisplayOrder = maxDisplayOrder;
                newDisplayOrder = maxDisplayOrder;
            }
            else if (position < 1)
            {
                node.DisplayOrder = 1;
                newDisplayOrder = 1;
            }
            else
            {
                node.DisplayOrder = position;
                newDisplayOrder = position;
            }

            // Siblings at or after the new position move up one to make room, and at the last
            // position nothing moves. Example: siblings at 1, 2, 3 and position 2 give the node 2
            // and the siblings 1, 3, 4.
            if (newDisplayOrder != maxDisplayOrder)
            {
                foreach (INode n in siblings)
                {
                    currentDisplayOrder = n.DisplayOrder;
                    if (currentDisplayOrder >= newDisplayOrder)
                    {
                        n.DisplayOrder++;
                    }
                }
            }
        }

        /// <summary>
        /// Removes a Node from a group of siblings and updates
        /// the display order of the rest of the group.
        /// 
        /// !!!Do not use for active nodes!!!!!
        /// Behavior for active nodes results in a ThreadLocking Situation.
        /// </summary>
        /// <param name="node">INode</param>
        public static void RemoveFromDisplayOrder(INode node)
        {
            // Siblings at or after the removed position move down one, and the node's own
            // DisplayOrder is left as it was. Example: removing the node at 2 from 1, 2, 3, 4
            // turns the siblings 1, 3, 4 into 1, 2, 3.
            int removeDisplayOrder = node.DisplayOrder;

            int currentDisplayOrder = 0;
            foreach (INode n in node.Siblings)
            {
                currentDisplayOrder = n.DisplayOrder;
                if (currentDisplayOrder >= removeDisplayOrder)
                {
                    n.DisplayOrder--;
                }
            }
        }

        /// <summary>
        /// Places nodeDrag just before nodeDrop and renumbers the whole sibling group 1-based by
        /// list index, matching the 1-based order used by the other methods.
        /// </summary>
        public static void MoveNodeOrder(INode nodeDrop, INode nodeDrag)
        {
            // The temporary order makes the sort put nodeDrag just before nodeDrop, unless nodeDrop
            // is first: the order cannot go below 1, and the move below puts nodeDrag in place.
            nodeDrag.DisplayOrder = nodeDrop.DisplayOrder - 1;

            List<INode> siblings = new List<INode>();
            // The group is taken from nodeDrop's parent level, namely nodeDrop, nodeDrag and
            // nodeDrop's siblings, and is sorted again below because nodeDrag's order has just
            // changed.
            foreach (INode n in GetAllNodesAtZLevel(nodeDrop.ParentId))
            {
                if (n == nodeDrop || n == nodeDrag || n.IsSibling(nodeDrop))
                {
                    siblings.Add(n);
                }
            }
            siblings.Sort(NodeComparer.CompareByDisplayOrder);

            int dropIndex = siblings.IndexOf(nodeDrop);
            nodeDrop.DisplayOrder = dropIndex + 1;

            int dragIndex = siblings.IndexOf(nodeDrag);
            // If the sort left nodeDrag anywhere but right before nodeDrop, for example when its
            // temporary order ties with another sibling's, it is removed and reinserted at
            // nodeDrop's index, which pushes nodeDrop one place later.
            if (dragIndex != (dropIndex - 1))
            {
                siblings.RemoveAt(dragIndex);
                dragIndex = siblings.IndexOf(nodeDrop);
                siblings.Insert(dragIndex, nodeDrag);
            }

            nodeDrag.DisplayOrder = dragIndex + 1;

            INode sibling;
            // Every other sibling gets its list index plus one, so the group ends up numbered 1..n
            // with no gaps or repeats.
            for (int i = 0; i < siblings.Count; i++)
            {
                sibling = siblings[i];
                if (sibling != nodeDrag)
                {
                    sibling.DisplayOrder = i + 1;
                }
            }
        }

        /// <summary>
        /// Updating the disply order of a node. This will place it in the order
        /// specified, but it will shift the other nodes according to its behavior.
        /// If the order is less than one, it will update it to 1 and if the order
        /// is greater than the number of nodes in the group of siblings, it will
        /// update it to the number of nodes.
        /// </summary>
        /// <param name="node">Node whose order is bein updated.</param>
        /// <param name="desiredDisplayOrder">Order where node will be placed.</param>
        /// <returns>The display order that the node was ultimately set to.</returns>
        public static int UpdateDisplayOrder(INode node, int desiredDisplayOrder)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node", "INode cannot be null");
            }

            // The membership check is skipped when no story is loaded.
            if (StoryFileManager.CurrentStory != null
                && !StoryFileManager.CurrentStory.Nodes.Contains(node))
            {
                throw new ArgumentOutOfRangeException("node", "INode not in CurrentStory Nodes Collection.");
            }

            List<INode> siblings = new List<INode>(node.Siblings);
            int originalDisplayOrder = node.DisplayOrder;
            int maxDisplayOrder = siblings.Count + 1;

            if (desiredDisplayOrder > maxDisplayOrder)
            {
                desiredDisplayOrder = maxDisplayOrder;
            }
            else if (desiredDisplayOrder < 1)
            {
                desiredDisplayOrder = 1;
            }

            bool movingUp = (node.DisplayOrder < desiredDisplayOrder);
            int diff = desiredDisplayOrder - originalDisplayOrder;
            int newDisplayOrder = originalDisplayOrder + diff;

            if (diff == 0)
            {
                return desiredDisplayOrder;
            }

            // End of group
            if (originalDisplayOrder == maxDisplayOrder)
            {
                if (movingUp)
                {
                    return originalDisplayOrder;
                }
            }

            // Start of group
            if ((originalDisplayOrder == 1) && (movingUp == false))
            {
                return originalDisplayOrder;
            }

            int currentDisplayOrder = 0;
            if (siblings.Count > 0)
            {
                node.DisplayOrder = newDisplayOrder;

                // Only siblings between the old and new positions shift, one step toward the gap
                // the node left. Example: with A1 B2 C3 D4, moving A to 3 sets A to 3 and B, C to
                // 1, 2, leaving D at 4; moving D to 2 instead sets D to 2 and B, C to 3, 4.
                foreach (INode sibling in siblings)
                {
                    currentDisplayOrder = sibling.DisplayOrder;
                    if ((movingUp && currentDisplayOrder > originalDisplayOrder)
                        || !movingUp && currentDisplayOrder < originalDisplayOrder)
                    {
                        if (movingUp && (currentDisplayOrder <= newDisplayOrder))
                        {
                            sibling.DisplayOrder -= 1;
                        }
                        else if (movingUp == false && currentDisplayOrder >= newDisplayOrder)
                        {
                            sibling.DisplayOrder += 1;
                        }
                    }
                }
            }
            else
            {
                // A node with no siblings whose stored order is not already 1 is reset to 1.
                node.DisplayOrder = 1;
            }

            return node.DisplayOrder;
        }
    }
}
