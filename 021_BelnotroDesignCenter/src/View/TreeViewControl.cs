/*
 * Edits a repeating set of property groups as a tree. The root stands for the component, each
 * child added by AddNode is a category holding a Panel of editor controls, and each grandchild is
 * one instance whose Tag is its PropertyGroup. Selecting an instance binds the category panel's
 * controls to that group and shows the panel in the group box below the tree. Context menus add or
 * delete instances within MinOccurs and MaxOccurs, and each change is sent to
 * DesignControl.Manager and mirrored in the paired TreeViewControl on the other tab. AddNode and
 * AddControl must run before AddProperties, which builds instances from the component's stored
 * groups.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Belnotro.DesignCenter.Model;

namespace Belnotro.DesignCenter.View
{
    public class TreeViewControl : FPControl
    {
        public TreeViewControl()
        {
            InitializeComponent();
            // The root node stays in the tree; Reset, RemoveGroup and AfterSelect use it as the
            // neutral selection that empties the group box.
            _root = new TreeNode();
            _treeView.Nodes.Add(_root);
        }

        public override string Label
        {
            get { return _groupBox.Text; }
            set { _groupBox.Text = value; }
        }

        public override ContentControl ContentControl
        {
            get
            {
                return base.ContentControl;
            }
            set
            {
                base.ContentControl = value;

                // Category nodes carry a Panel in Tag, so the new content control is passed to
                // every editor in every category.
                foreach (TreeNode node in _root.Nodes)
                    foreach (FPControl fpControl in ((Panel)node.Tag).Controls)
                        fpControl.ContentControl = value;
            }
        }

        public int MinOccurs
        {
            get { return _minOccurs; }
            set { _minOccurs = value; }
        }

        public int MaxOccurs
        {
            get { return _maxOccurs; }
            set { _maxOccurs = value; }
        }

        public override void Reset()
        {
            // Selection moves off any instance node before those nodes are removed below.
            _treeView.SelectedNode = _root;

            foreach (Panel panel in _groupBox.Controls)
            {
                foreach (FPControl fpControl in panel.Controls)
                    fpControl.Reset();
            }
            _groupBox.Controls.Clear();

            foreach (TreeNode node in _root.Nodes)
            {
                foreach (TreeNode child in node.Nodes)
                    child.ContextMenuStrip.Dispose();

                node.Nodes.Clear();
                if (node.ContextMenuStrip == null)
                    SetAddContextMenuStrip(node);
            }

            // Keys are copied first because assigning through the dictionary while enumerating its
            // Keys would throw; every category's numbering restarts at 1.
            List<string> keys = new List<string>(_labels.Count);
            foreach(string key in _labels.Keys)
                keys.Add(key);
            foreach (string key in keys)
                _labels[key] = 1;
        }

        public override void AddProperties(PropertyGroup group)
        {
            if (!string.IsNullOrEmpty(ComponentControl.Property))
            {
                // The first group named by the component's property is the container whose
                // subgroups become instances.
                _group = group.GetGroup(ComponentControl.Property)[0];
                _root.Text = _group.Component.ContentControl.Label;

                foreach (TreeNode node in _root.Nodes)
                {
                    TreeNode n;
                    foreach (PropertyGroup inGroup in _group.GetGroup(node.Name))
                    {
                        n = new TreeNode();
                        n.Name = inGroup.Name;
                        // Post-increment: the first instance of a category is labelled "<category>
                        // - 1" and the counter moves to 2.
                        n.Text = node.Text + " - "+ (_labels[node.Name]++);
                        SetDeleteContextMenuStrip(n);
                        n.Tag = inGroup;

                        node.Nodes.Add(n);
                    }
                    
                    // Tops up to MinOccurs by invoking the Add handler with the menu item it
                    // expects as sender; with MinOccurs 2 and one stored group, count is 1 and one
                    // group is created, while a negative count adds nothing.
                    int count = _minOccurs - node.Nodes.Count;
                    for(int i=0; i<count; i++)
                        addToolStripMenuItem_Click(node.ContextMenuStrip.Items[0], null);
                }
            }
        }

        public void AddNode(string name, string label)
        {
            TreeNode node = new TreeNode();
            node.Name = name;
            node.Text = label;
            SetAddContextMenuStrip(node);
            // Dictionary.Add throws on a duplicate name, so category names must be unique; they
            // also key the _root.Nodes lookups.
            _labels.Add(node.Name, 1);
            
            Panel panel = new Panel();
            panel.Dock = DockStyle.Top;
            panel.AutoSize = true;
            node.Tag = panel;

            _root.Nodes.Add(node);
        }

        public void AddControl(string nodeName, FPControl control)
        {
            // nodeName must match a category added with AddNode.
            Panel panel = _root.Nodes[nodeName].Tag as Panel;
            control.ContentControl = ContentControl;
            control.Dock = DockStyle.Top;

            control.MouseDown += new MouseEventHandler(ChildControl_MouseDown);
            control.PreviewKeyDown += new PreviewKeyDownEventHandler(Control_PreviewKeyDown);
            panel.Controls.Add(control);
            // With Dock Top, bringing each new control to the front docks it below the earlier
            // ones, so editors appear in the order added.
            control.BringToFront();
        }

        #region Details

        private void ChildControl_MouseDown(object sender, MouseEventArgs e)
        {
            OnMouseDown(e);
        }

        private void groupBox_MouseCaptureChanged(object sender, System.EventArgs e)
        {
            if (ContainsFocus && ContentControl != null)
            {
                ContentControl.Selected = true;
                ContentControl.Deactivate();
            }
            else
                Focus();
        }

        private void deleteToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            TreeNode node = ((ToolStripMenuItem)sender).Tag as TreeNode;

            ComponentControl.GetChildControl(node.Name);
            
            // Deletion is refused while the category holds no more than MinOccurs instances.
            if (node.Parent.Nodes.Count > _minOccurs)
            {
                _treeView.SelectedNode = node.Parent;
                
                // A count still at MaxOccurs before removal means the Add menu was removed, so it
                // is restored because a slot is freed.
                if(node.Parent.Nodes.Count == _maxOccurs)
                    SetAddContextMenuStrip(node.Parent);

                node.Remove();
                node.ContextMenuStrip.Dispose();
                PropertyGroup group = node.Tag as PropertyGroup;

                // The paired control on the other tab is cast to TreeViewControl and drops its
                // node for the same group; the manager and the container group are updated after
                // that.
                if (Tab == ControlBuilder.Tab.Content && ComponentControl.FormatControl != null)
                    ((TreeViewControl)ComponentControl.FormatControl).RemoveGroup(group);
                else if (Tab == ControlBuilder.Tab.Format && ComponentControl.ContentControl != null)
                    ((TreeViewControl)ComponentControl.ContentControl).RemoveGroup(group);

                DesignControl.Manager.SendDeleteGroup(group.Component.ID, group.ID);
                _group.RemoveGroup(group.ID);
            }
        }

        private void AddGroup(PropertyGroup group)
        {
            TreeNode root = _root.Nodes[group.Name];
            TreeNode node = new TreeNode();
            node.Name = root.Name;
            // Mirror nodes are numbered by position (count plus one) rather than by _labels;
            // properties and the manager message are handled by the tree that created the group.
            node.Text = root.Text + " - " + (root.Nodes.Count + 1);
            SetDeleteContextMenuStrip(node);
            node.Tag = group;

            root.Nodes.Add(node);
            _treeView.SelectedNode = root;
        }

        private void RemoveGroup(PropertyGroup group)
        {
            _treeView.SelectedNode = _root;
            foreach (TreeNode node in _root.Nodes[group.Name].Nodes)
            {
                // Groups are matched by ID, and the loop stops at the first match so enumeration
                // does not continue over the changed collection.
                if (group.ID.Equals(((PropertyGroup)node.Tag).ID))
                {
                    node.Remove();
                    break;
                }
            }
        }

        private void addToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            TreeNode parent = ((ToolStripMenuItem)sender).Tag as TreeNode;
            TreeNode node = new TreeNode();
            node.Name = parent.Name;
            // Numbers keep rising after deletes until Reset: adding 1 and 2, deleting 2, then
            // adding gives 3.
            node.Text = parent.Text + " - " + (_labels[parent.Name]++);
            SetDeleteContextMenuStrip(node);
            parent.Nodes.Add(node);

            // Each new instance gets a fresh Guid, and its properties are created for every child
            // component control of the category before the group is sent.
            PropertyGroup group = new PropertyGroup(_group.Component, parent.Name, System.Guid.NewGuid());
            _group.AddGroup(group);

            FPComponentControl componentControl = ComponentControl.GetChildControl(parent.Name) as FPComponentControl;
            foreach (FPComponentControl childControl in componentControl.Controls)
                FPComponentBase.CreateProperties(childControl, group);

            node.Tag = group;

            DesignControl.Manager.SendCreateGroup(_group.Component.ID, _group.ID, group);

            if (Tab == ControlBuilder.Tab.Content && ComponentControl.FormatControl != null)
                ((TreeViewControl)ComponentControl.FormatControl).AddGroup(group);
            else if (Tab == ControlBuilder.Tab.Format && ComponentControl.ContentControl != null)
                ((TreeViewControl)ComponentControl.ContentControl).AddGroup(group);

            // At MaxOccurs the Add menu is disposed and set to null, and delete and Reset restore
            // it; with MaxOccurs 3 the third add removes it.
            if (parent.Nodes.Count == _maxOccurs)
            {
                parent.ContextMenuStrip.Dispose();
                parent.ContextMenuStrip =  null;
            }


            // Selecting last lets AfterSelect bind the panel to the group, which needs Tag already
            // set.
            _treeView.SelectedNode = node;
        }

        private void SetAddContextMenuStrip(TreeNode node)
        {
            ToolStripMenuItem item = new ToolStripMenuItem();
            item.Text = "Add " + node.Text;
            item.Click += new System.EventHandler(addToolStripMenuItem_Click);

            ContextMenuStrip strip = new ContextMenuStrip();
            strip.Items.Add(item);
            strip.ShowImageMargin = false;
            // The item's Tag carries the node so the shared click handlers know which node was
            // clicked.
            item.Tag = node;

            node.ContextMenuStrip = strip;
        }

        private void SetDeleteContextMenuStrip(TreeNode node)
        {
            ToolStripMenuItem item = new ToolStripMenuItem();
            item.Text = "Delete";
            item.Click += new System.EventHandler(deleteToolStripMenuItem_Click);

            ContextMenuStrip strip = new ContextMenuStrip();
            strip.Items.Add(item);
            strip.ShowImageMargin = false;
            item.Tag = node;

            node.ContextMenuStrip = strip;
        }

        #endregion

        #region Events

        private void Control_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            OnPreviewKeyDown(e);
        }

        private void _treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // When the root or a category is selected, only the component label is shown, with an
            // empty group box.
            if (_root.Equals(e.Node) || _root.Nodes.Contains(e.Node))
            {
                _groupBox.Text = ComponentControl.Label;
                _groupBox.Controls.Clear();
                return;
            }

            Panel panel = e.Node.Parent.Tag as Panel;
            foreach (FPControl fpControl in panel.Controls)
                fpControl.SetProperties((PropertyGroup)e.Node.Tag);

            // The panel is swapped only when another category's panel is shown, with layout
            // suspended around the swap.
            if (_groupBox.Controls.Count > 0 && !panel.Equals(_groupBox.Controls[0]))
            {
                _groupBox.Text = ComponentControl.Label + " " + e.Node.Text;

                _groupBox.SuspendLayout();
                _groupBox.Controls.Clear();
                _groupBox.Controls.Add(panel);
                _groupBox.ResumeLayout(true);
            }
            else
            {
                _groupBox.Text = ComponentControl.Label + " " + e.Node.Text;
                _groupBox.Controls.Add(panel);
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer

        private void InitializeComponent()
        {
            this._groupBox = new System.Windows.Forms.GroupBox();
            this._treeView = new System.Windows.Forms.TreeView();
            this.SuspendLayout();
            // 
            // _groupBox
            // 
            this._groupBox.AutoSize = true;
            this._groupBox.Dock = System.Windows.Forms.DockStyle.Top;
            this._groupBox.Location = new System.Drawing.Point(0, 100);
            this._groupBox.MinimumSize = new System.Drawing.Size(0, 43);
            this._groupBox.Name = "_groupBox";
            this._groupBox.Padding = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this._groupBox.Size = new System.Drawing.Size(106, 43);
            this._groupBox.TabIndex = 0;
            this._groupBox.TabStop = false;
            this._groupBox.Text = "Properties";
            this._groupBox.MouseCaptureChanged += new System.EventHandler(this.groupBox_MouseCaptureChanged);
            this._groupBox.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Control_PreviewKeyDown);
            // 
            // _treeView
            // 
            this._treeView.Dock = System.Windows.Forms.DockStyle.Top;
            this._treeView.HideSelection = false;
            this._treeView.Location = new System.Drawing.Point(0, 0);
            this._treeView.Name = "_treeView";
            this._treeView.Size = new System.Drawing.Size(106, 100);
            this._treeView.TabIndex = 1;
            this._treeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this._treeView_AfterSelect);
            // 
            // TreeViewControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this._groupBox);
            this.Controls.Add(this._treeView);
            this.Name = "TreeViewControl";
            this.Size = new System.Drawing.Size(106, 143);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private IContainer components;
        private GroupBox _groupBox;
        private TreeView _treeView;
        /// <summary>
        /// Next label number per category name.
        /// </summary>
        private Dictionary<string, int> _labels = new Dictionary<string, int>();
        /// <summary>
        /// Container group set by AddProperties; instance groups are added to and removed from it.
        /// </summary>
        private PropertyGroup _group;
        private TreeNode _root;
        
        /// <summary>
        /// Both default to 1, that is, exactly one instance per category.
        /// </summary>
        private int _minOccurs = 1;
        private int _maxOccurs = 1;


        #endregion
    }
}
