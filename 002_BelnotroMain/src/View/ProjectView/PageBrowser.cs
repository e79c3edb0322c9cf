/*
 * Lets the user tick pages in a modal tree of the project's node graph and returns the ticked
 * measures. GetPages builds the tree from the first root of id 0, then blocks in ShowDialog. OK
 * collects every checked IMeasure into _pages; Cancel collects nothing, so an empty array comes
 * back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Belnotro.Domain.Interfaces;
using Belnotro.UIComponents.View.CustomControls;

namespace Belnotro.Main.View.ProjectView {
    public partial class PageBrowser : FBForm {
        public PageBrowser() {
            InitializeComponent();
        }

        #region Public Methods

        /// <summary>
        /// Clearing first keeps a second call from returning pages or skipping nodes left over from
        /// the first. If id 0 has no roots, the tree stays empty.
        /// </summary>
        public IMeasure[] GetPages () {
            _treeView.Nodes.Clear();
            _pages.Clear();
            _builtNodeIds.Clear();

            List<INode> roots = Management.Domain.NodeEdgeSetManager.GetRootNodes(0);
            if (roots.Count > 0) {
                _rootNode = roots[0];
                this.BuildNode (_rootNode, _treeView.Nodes);
            }

            this.ShowDialog (PathManagerApplication.PathManager);

            return _pages.ToArray();
        }

        #endregion

        #region Component Events

        private void _okButton_Click (object sender, EventArgs e) {
            foreach (TreeNode page in _treeView.Nodes) {
                SetPages (page);
            }

            this.Close();
        }

        private void _cancelButton_Click (object sender, EventArgs e) {
            this.Close();
        }

        private void _treeView_AfterCheck (object sender, TreeViewEventArgs e) {
            // Setting a child's Checked raises AfterCheck for that child too, so a nested sequence
            // passes the state on to its own children in turn.
            if (e.Node.Tag is ISequence) {
                foreach (TreeNode page in e.Node.Nodes) {
                    page.Checked = e.Node.Checked;
                }
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Edges from a node add their targets to the same collection, so a chain A→B→C appears as
        /// three siblings. Only a sequence opens a new level, filled from the first root under its
        /// own id. Edges back to the top root are not followed.
        /// </summary>
        private void BuildNode (INode node, TreeNodeCollection nodes) {
            // Each node is shown once; nodes already in the tree are not added or followed again.
            if (!_builtNodeIds.Add (node.NodeId)) {
                return;
            }

            TreeNode t = new TreeNode (node.ToString());
            t.Tag = node;

            if (node is ISequence) {
                t.ImageIndex = t.SelectedImageIndex = 0;

                List<INode> roots = Management.Domain.NodeEdgeSetManager.GetRootNodes(node.NodeId);
                if (roots.Count > 0) {
                    this.BuildNode (roots[0], t.Nodes);
                }
            }
            else {
                t.ImageIndex = t.SelectedImageIndex = 1;
            }

            nodes.Add (t);

            foreach (IEdge edge in node.EdgesFrom) {
                INode toNode = edge.NodeTo;
                if (toNode.NodeId != _rootNode.NodeId) {
                    this.BuildNode (toNode, nodes);
                }
            }
        }

        /// <summary>
        /// A checked sequence is not added itself, but the recursion still reaches its children,
        /// which are collected when they are checked and are IMeasure.
        /// </summary>
        private void SetPages (TreeNode treeNode) {
            INode node = treeNode.Tag as INode;
            if (treeNode.Checked && node is IMeasure) {
                _pages.Add ((IMeasure)node);
            }

            foreach (TreeNode child in treeNode.Nodes) {
                this.SetPages (child);
            }
        }

        #endregion

        #region Private Properties

        private INode _rootNode = null;

        #endregion

        #region Private Variables

        private List<IMeasure> _pages = new List<IMeasure>();

        private HashSet<int> _builtNodeIds = new HashSet<int>();

        #endregion
    }
}
