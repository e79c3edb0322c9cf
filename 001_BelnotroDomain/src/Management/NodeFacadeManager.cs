using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Belnotro.Domain.Facade;
using System.Collections.ObjectModel;

namespace Belnotro.Domain.Management
{
    /// <summary>
    /// 
    /// </summary>
    /// <remarks>
    /// </remarks>
    public static class NodeFacadeManager
    {
        public static Boolean HasMultipleRootNodes(ICollection<NodeFacade> nodes)
        {
            return GetRootNodes(nodes).Count > 1;
        }

        /// <summary>
        /// A selected node is a root when its incoming edge's source is not in the selection, or
        /// when it has no incoming edge at all. Example: for A-&gt;B and B-&gt;C with {A, B, C}
        /// selected, only A is returned; with {B, C} selected, B is returned. Throws on a null or
        /// empty selection.
        /// </summary>
        public static ReadOnlyCollection<NodeFacade> GetRootNodes(ICollection<NodeFacade> nodes)
        {
            if (nodes == null)
            {
                throw new ArgumentNullException("nodes");
            }

            // 0 nodes is SO wrong
            if (nodes.Count == 0)
            {
                throw new ArgumentException("Selection List is empty.", "nodes");
            }

            //List of 'roots' in the list of seletected nodes.
            List<NodeFacade> tempRootList = new List<NodeFacade>();
            NodeFacade rootNode = null;
            Int32 attemptedRootNodeId;
            Int32 attemptedChildNodeId;

            // Go through all the nodes in selection list.  Ignore any node
            // which has a parent in the list.

            //Potential Root in SelectionList
            foreach (NodeFacade attemptedRootNode in nodes)
            {
                attemptedRootNodeId = attemptedRootNode.NodeId;
                rootNode = attemptedRootNode;

                //If there is an Edge with NodeTo = PotentialRootNode
                if (attemptedRootNode.EdgeTo != null)
                {
                    // Named "child", but this holds the parent id taken from the incoming edge.
                    attemptedChildNodeId = attemptedRootNode.EdgeTo.NodeIdFrom;

                    //We need to see if the parent is in the list.
                    foreach (NodeFacade node in nodes)
                    {
                        //Don't compare to yourself.
                        //Found the Node in the Selection List
                        if ((node.NodeId != attemptedRootNodeId) && (node.NodeId == attemptedChildNodeId))
                        {
                            rootNode = null;
                            break;
                        }
                    }
                }

                //Add NodeRoot to List
                if ((rootNode != null) && !tempRootList.Contains(rootNode))
                {
                    tempRootList.Add(rootNode);
                }

                //Reset so that we don't add the same node again			
                rootNode = null;
            }

            //Change List into ReadOnly List
            ReadOnlyCollection<NodeFacade> rootList = tempRootList.AsReadOnly();

            return rootList;
        }

        public static Boolean HasMultipleTailNodes(ICollection<NodeFacade> nodes)
        {
            return GetTailNodes(nodes).Count > 1;
        }

        /// <summary>
        /// Gets the tail nodes.
        /// </summary>
        /// <param name="nodes">The nodes.</param>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
        internal static ReadOnlyCollection<NodeFacade> GetTailNodes(ICollection<NodeFacade> nodes)
        {
            if (nodes == null)
            {
                throw new ArgumentNullException("nodes");
            }

            // 0 nodes is SO wrong
            if (nodes.Count == 0)
            {
                throw new ArgumentException("Selection List is empty.", "nodes");
            }

            //List of 'tails' in the list of seletected nodes.
            List<NodeFacade> tempRootList = new List<NodeFacade>();

            if (HasMultipleRootNodes(nodes))
            {
                // A plain Exception is raised here, which is why the reserved-type warning is
                // suppressed on this method.
                throw new Exception("Selection has more than 1 root.");
            }

            NodeFacade rootNode = null;
            Int32 attemptedRootNodeId;
            Int32 attemptedChildNodeId;

            // Go through all the nodes in selection list.  Ignore any node
            // which has children in the list.

            //Attempted tail in SelectionList
            foreach (NodeFacade attemptedRootNode in nodes)
            {
                attemptedRootNodeId = attemptedRootNode.NodeId;

                //* it's a tail until we find out it has children
                rootNode = attemptedRootNode;
                attemptedChildNodeId = 0;

                //For every Edge going out of the AttemptedTail
                foreach (EdgeFacade edge in attemptedRootNode.EdgesFrom)
                {
                    attemptedChildNodeId = edge.NodeIdTo;

                    //We need to see if the child is in the list.
                    foreach (NodeFacade node in nodes)
                    {
                        //Don't compare to yourself.
                        //Found the Node in the Selection List
                        if ((node.NodeId != attemptedRootNodeId) && (node.NodeId == attemptedChildNodeId))
                        {
                            rootNode = null;
                            break;
                        }
                    }
                }

                //Add NodeRoot to List
                if ((rootNode != null) && !tempRootList.Contains(rootNode))
                {
                    tempRootList.Add(rootNode);
                }

                //Reset so that we don't add the same node again			
                rootNode = null;
            }

            //Change List into ReadOnly List
            ReadOnlyCollection<NodeFacade> rootList = tempRootList.AsReadOnly();

            return rootList;
        }
    }
}
