/*
 * Carries the inputs for an export: a root node, the nodes to include, and a path and name, all
 * set by callers without validation.
 */
using System;
using System.Collections.Generic;
using Belnotro.Domain.Interfaces;

namespace Belnotro.Main.Model.Domain.DTO {
    public sealed class ExportDTO {

        private INode _rootNodeEdgeSet;
        private List<INode> _nodeEdgeSets = new List<INode>();
        private String _path;
        private String _name;

        public ExportDTO() {

        }

        /// <summary>
        /// Returns the live list, so callers can change it directly as well as through SetNodes.
        /// </summary>
        public List<INode> NodeEdgeSets {
            get {
                return _nodeEdgeSets;
            }
        }
        /// <summary>
        /// Replaces the list's contents rather than the list itself, so earlier references see the
        /// new nodes; a null collection makes AddRange throw after the list is already cleared.
        /// </summary>
        public void SetNodes(ICollection<INode> nodes) {
            _nodeEdgeSets.Clear();
            _nodeEdgeSets.AddRange(nodes);
        }

        public INode RootNodeEdgeSet {
            get {
                return _rootNodeEdgeSet;
            }
            set {
                _rootNodeEdgeSet = value;
            }
        }

        public String Path {
            get {              
                return _path;
            }
            set {
                _path = value;
            }
        }

        public String Name {
            get {              
                return _name;
            }
            set {
                _name = value;
            }
        }

    }
}
