/*
 * Wraps a single BuilderControl and exposes it through the EditManagerBase contract, so callers
 * can change or query what is being edited without touching the control. The constructor stores
 * the instance both as Current and in a static field, which GetCurrent and the static ControlPanel
 * property read, so an instance must be constructed before either is used. The builder's
 * ItemChanging and ItemChanged events are passed up to the base class's On methods, and a story
 * change reinitializes the builder. Node selection goes through SetEditingNodeEdgeSet, which picks
 * measure or sequence editing by the node's runtime type and falls back to story editing for null.
 */
namespace Belnotro.Main.Management
{
    using System;
    using System.ComponentModel;
    using Belnotro.Domain.Interfaces;
    using Belnotro.Main;
    using Belnotro.Main.View.NodeEdgeSetView.Builder;
    using Belnotro.Main.View.NodeEdgeSetView.ControlPanel;
    using System.Windows.Forms;

    internal sealed class EditManager : EditManagerBase
    {
        private static EditManager sm_editManager;
        private static bool sm_isInitialized;

        private BuilderControl m_builderControl;

        /// <summary>
        /// Each construction replaces the static instance, so the most recently created manager is
        /// the one that GetCurrent and ControlPanel return.
        /// </summary>
        internal EditManager()
        {
            Current = this;
            sm_editManager = this;

            m_builderControl = new BuilderControl();

            m_builderControl.ItemChanging += new CancelEventHandler(BuilderControl_ItemChanging);
            m_builderControl.ItemChanged += new EventHandler(BuilderControl_ItemChanged);
            StoryFileManager.StoryChanged += new EventHandler(StoryFileManager_StoryChanged);
        }

        private void StoryFileManager_StoryChanged(object sender, EventArgs e)
        {
            m_builderControl.Init();
        }
        #region Main Interface
        protected internal override void Initialize()
        {
            sm_isInitialized = true;
        }
        /// <summary>
        /// Only sets the flag on the first call; the returned instance comes from the constructor,
        /// so this is null until an EditManager has been created.
        /// </summary>
        protected internal override EditManagerBase GetCurrent()
        {
            if (!sm_isInitialized)
                Initialize();

            return sm_editManager;
        }
        #endregion

        public override void init()
        {
        }

        internal void BuilderControl_ItemChanging(object sender, CancelEventArgs e)
        {
            base.OnEditingItemChanging(e);
        }

        internal void BuilderControl_ItemChanged(object sender, EventArgs e)
        {
            base.OnEditingItemChanged(e);
        }

        /// <summary>
        /// Static, but reads through the last constructed instance, so it requires that an
        /// EditManager has already been constructed.
        /// </summary>
        internal static ControlPanelControl ControlPanel
        {
            get
            {
                return sm_editManager.m_builderControl.ControlPanel;
            }
            set
            {
                sm_editManager.m_builderControl.ControlPanel = value;
            }
        }

        #region EditManager Members

        public override int EditingNodeId
        {
            get
            {
                if (m_builderControl.EditingNodeEdgeSet != null)
                    return m_builderControl.EditingNodeEdgeSet.NodeId;

                // 0 is returned when nothing is being edited, so callers see 0 as meaning no node.
                return 0;
            }
        }

        public override INode EditingNode { get { return m_builderControl.EditingNodeEdgeSet; } }

        public override void EditStory()
        {
            m_builderControl.EditStory();
        }

        public override void SetEditingNodeId(int nodeId)
        {
            // The id is looked up in the current story only; an unknown id throws rather than
            // clearing the editor, and a found node is loaded without forcing a reload.
            INode node = StoryFileManager.CurrentStory.Nodes.FindById(nodeId);

            if (node == null)
                throw new ArgumentOutOfRangeException("nodeId", string.Format("Node with Id: {0} not found.", nodeId));

            SetEditingNodeEdgeSet(node, false);
        }

        public void SetEditingNodeEdgeSet(INode node)
        {
            SetEditingNodeEdgeSet(node, false);
        }

        /// <summary>
        /// Dispatch is by runtime type: a measure is checked first and receives forceReload, a
        /// sequence ignores it, a node that is neither leaves the editor unchanged, and null
        /// switches to editing the whole story.
        /// </summary>
        public void SetEditingNodeEdgeSet(INode node, bool forceReload)
        {
            if (node != null)
            {
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    if (node as IMeasure != null)
                    {
                        m_builderControl.EditMeasure(node, forceReload);
                        return;
                    }

                    if (node as ISequence != null)
                    {
                        m_builderControl.EditSequence(node);
                        return;
                    }
                }
                finally
                {
                    // Runs even on the early returns and on exceptions, so the wait cursor is
                    // always put back.
                    Cursor.Current = Cursors.Default;
                }
            }
            else
                m_builderControl.EditStory();
        }

        public override void ReloadEditingObject()
        {
            // Re-dispatches the current node with forceReload set; if nothing is being edited,
            // EditingNode is null and this falls through to story editing.
            SetEditingNodeEdgeSet(EditingNode, true);
        }

        public override void DisableEditing()
        {
            m_builderControl.DisableEditing();
        }

        public override void ActivateCurrentPageModel()
        {
            m_builderControl.ActivateCurrentPageModel();
        }

        public override void SelectFormatTab()
        {
            m_builderControl.SelectFormatTab();
        }
        public override void SelectContentTab()
        {
            m_builderControl.SelectContentTab();
        }
        public override void UpdateControlPanelControls()
        {
            m_builderControl.UpdateControlPanelControls();
        }
        public override bool IsEditingMeasure
        {
            get
            {
                return m_builderControl.IsEditingMeasure;
            }
        }

        public override void Save()
        {
            m_builderControl.Save();
        }

        public override object EditingControl
        {
            get
            {
                return m_builderControl.EditingControl;
            }
        }

        public override int CurrentEditingMeasureNodeId
        {
            get
            {
                return m_builderControl.CurrentEditingMeasureNodeId;
            }
        }

        #endregion
    }
}
