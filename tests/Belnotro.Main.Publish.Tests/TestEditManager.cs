using Belnotro.Domain.Interfaces;
using Belnotro.Main.Management;

namespace Belnotro.Main.Publish.Tests
{
    /// <summary>
    /// The edit manager without the main window's page editor: it only remembers which node is
    /// being edited. The program's own EditManager hosts the Flash page editor.
    /// </summary>
    internal sealed class TestEditManager : EditManagerBase
    {
        private INode m_editingNode;

        public TestEditManager()
        {
            // Setting Current at construction makes this the edit manager for every caller.
            Current = this;
        }

        protected override void Initialize()
        {
        }

        protected override EditManagerBase GetCurrent()
        {
            return this;
        }

        public override int EditingNodeId
        {
            // 0 stands for no node being edited.
            get { return m_editingNode == null ? 0 : m_editingNode.NodeId; }
        }

        public override INode EditingNode
        {
            get { return m_editingNode; }
        }

        public override void SetEditingNodeId(int nodeId)
        {
            m_editingNode = StoryFileManager.CurrentStory.Nodes.FindById(nodeId);
        }

        public override void DisableEditing()
        {
            m_editingNode = null;
        }

        public override bool IsEditingMeasure
        {
            get { return m_editingNode is IMeasure; }
        }

        public override int CurrentEditingMeasureNodeId
        {
            // 0 unless the edited node is a page (IMeasure).
            get { return IsEditingMeasure ? m_editingNode.NodeId : 0; }
        }

        public override object EditingControl
        {
            // There is no editor control here.
            get { return null; }
        }

        public override void init() { }
        public override void EditStory() { }
        public override void ActivateCurrentPageModel() { }
        public override void Save() { }
        public override void ReloadEditingObject() { }
        public override void SelectFormatTab() { }
        public override void SelectContentTab() { }
        public override void UpdateControlPanelControls() { }
    }
}
