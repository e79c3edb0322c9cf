/*
 * Holds a story's nodes, ignoring any node that is already present (compared with Equals), and
 * lists them in layout order. The layout order starts at the root node whose ParentId matches a
 * given id and follows outgoing edges depth first, visiting targets in display order. Each node is
 * emitted before its successors, and a sequence node is followed straight away by the nodes of its
 * own inner path, found by using its NodeId as the parent id. A visited list shared across one
 * traversal stops cycles, and an optional selection limits which nodes appear.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Belnotro.Domain.Interfaces;

namespace Belnotro.Domain.Model
{
    public class StoryNodeCollection: BaseCollection<INode>
    {
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        IStory m_story;

        public StoryNodeCollection(IStory story)
            : base()
        {
            // A story is required, and null throws ArgumentNullException.
            if (story == null) throw new ArgumentNullException("story");
            this.m_story = story;
        }

        public override void Insert(int index, INode item)
        {
            if (item == null) throw new System.ArgumentNullException("item");
            // A node already in the collection is silently ignored, so Count does not change and
            // no exception is raised.
            if (!this.Any((v) => v.Equals(item)))
            {
                base.Insert(index, item);
            }
        }
        public override INode this[int index]
        {
            get
            {
                return base[index];
            }
            set
            {
                // If the value is already anywhere in the collection, including at this index, the
                // assignment does nothing.
                if (!this.Any((v) => v.Equals(value)))
                {
                    base[index] = value;
                }
            }
        }

        public override void Clear()
        {
            base.Clear();
        }

        public override void RemoveAt(int index)
        {
            base.RemoveAt(index);
        }

        public void ForceCollectionChanged()
        {
            this.OnCollectionChanged(null);
        }

        public INode FindById(int id)
        {
            // Returns the first node with that id, or null.
            return this.FirstOrDefault((v) => v.NodeId == id);
        }

        public INode GetPathStart(int parentId) 
        {
            // The path start is a root node whose ParentId equals the given id; 0 selects the
            // story's top-level path.
            return this.FirstOrDefault((v) => v.ParentId == parentId && v.IsRoot);
        }

        public ReadOnlyCollection<INode> InLayoutOrder() 
        {
            return InLayoutOrder(0);
        }
        public ReadOnlyCollection<INode> InLayoutOrder(IEnumerable<INode> selection)
        {
            // Only the top-level path, with parent id 0, is walked. An empty selection means every
            // node is included.
            List<INode> nodesVisited = null;
            INode pathStart = this.GetPathStart(0);
            if (pathStart != null)
            {
                nodesVisited = InLayoutOrder(pathStart, new List<INode>(), selection);
            }
            if (nodesVisited == null) nodesVisited = new List<INode>();
            return nodesVisited.AsReadOnly();
        }

        /// <remarks> Used by stack managers to arrange pages on the screen </remarks>
        public ReadOnlyCollection<INode> InLayoutOrder(int parentId)
        {
            // No selection is applied here. When called for a sequence, the caller filters the
            // returned nodes itself.
            List<INode> nodesVisited = null;
            INode pathStart = this.GetPathStart(parentId);
            if (pathStart != null)
            {
                nodesVisited = InLayoutOrder(pathStart, new List<INode>(), null);
            }
            if (nodesVisited == null) nodesVisited = new List<INode>();
            return nodesVisited.AsReadOnly();
        }

        private List<INode> InLayoutOrder(INode initialNode, List<INode> nodesVisited, IEnumerable<INode> selection)
        {
            List<INode> preOrderTraversalNodes = new List<INode>();
            List<INode> subNodes = null;
            if (nodesVisited == null) nodesVisited = new List<INode>();
            if (selection == null) selection = new List<INode>();

            // A node already reached in this traversal yields an empty list. This prevents loops
            // and leaves a node shared by several branches at its first position only.
            if (initialNode == null || nodesVisited.Contains(initialNode)) return preOrderTraversalNodes;
            nodesVisited.Add(initialNode); // this prevents loops on the nodes

            if (preOrderTraversalNodes.Contains(initialNode) == false)
            {
                // An empty selection includes every node; otherwise only selected nodes are added,
                // though unselected ones are still walked through.
                if (selection.Any() == false || selection.Contains(initialNode))
                {
                    preOrderTraversalNodes.Add(initialNode);
                }
                // pre-order traversal look ahead for includes, because we have to access the child nodes
                // of the include, for adding objects in the correct zIndex
                if (initialNode is ISequence)
                {
                    // The sequence's inner path is walked with its own fresh visited list, and
                    // nested sequences recurse the same way. A sequence S with the inner path A to
                    // B emits S, A, B before S's successors.
                    foreach (INode subNodesNode in InLayoutOrder(initialNode.NodeId))
                    {
                        if (preOrderTraversalNodes.Contains(subNodesNode) == false)
                        {
                            if (selection.Any() == false || selection.Contains(subNodesNode))
                            {
                                preOrderTraversalNodes.Add(subNodesNode);
                            }
                        }
                    }
                }
            }

            IReadOnlyCollection<IEdge> edges = initialNode.EdgesFrom;
            if (edges.Count > 0)
            {
                List<INode> directRelatedNodes = new List<INode>(edges.Count);

                foreach (IEdge edge in edges)
                {
                    INode node = edge.NodeTo;
                    // Several edges leading to the same node are visited only once.
                    if (directRelatedNodes.Contains(node) == false)
                    {
                        directRelatedNodes.Add(node);
                    }
                }

                directRelatedNodes.Sort(NodeComparer.CompareByDisplayOrder);
                foreach (INode node in directRelatedNodes)
                {
                    // The visited list is shared between branches. Given edges R to Y (order 1), R
                    // to X (order 2) and Y to X, the result is R, Y, X, because X is already
                    // visited when its own branch comes up.
                    subNodes = this.InLayoutOrder(node, nodesVisited, selection);
                    if (subNodes != null)
                    {
                        foreach (INode subNodesNode in subNodes)
                        {
                            if (preOrderTraversalNodes.Contains(subNodesNode) == false)
                            {
                                if (selection.Any() == false || selection.Contains(subNodesNode))
                                {
                                    preOrderTraversalNodes.Add(subNodesNode);
                                }
                            }
                        }
                    }
                }
            }

            // nested include pages supposedly render from the first page to 
            // the last page, so position page1 above page2, etc
            return preOrderTraversalNodes;
        }
    }
}
