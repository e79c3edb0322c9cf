using System;
using System.Collections.Generic;
using System.Linq;

using Belnotro.Domain.Facade;
using Belnotro.Domain.Interfaces;
using Belnotro.Main.Management;
using Belnotro.Main.Model.Domain;
using Belnotro.UndoRedo;

namespace Belnotro.Main.Framework.UndoRedo
{
    public sealed class UndoDeleteResourceCommand : UndoResourceCommand
    {
        private BinaryFacade m_deletedResource;
        private BinaryFacade m_replacementResource;

        /// <summary>
        /// replacementResource may be null, meaning nothing took the deleted resource's place on
        /// the page.
        /// </summary>
        public UndoDeleteResourceCommand(string actionText, int nodeId, BinaryFacade deletedResource, BinaryFacade replacementResource)
            : base(actionText, nodeId)
        {
            if (deletedResource == null)
            {
                throw new ArgumentNullException("deletedResource");
            }

            m_deletedResource = deletedResource;
            m_replacementResource = replacementResource;
        }

        /// <summary>
        /// Removes the replacement resource, if there was one, and puts the deleted resource back
        /// on the page. The returned redo command removes it again. When the node is no longer a
        /// page, nothing changes but the redo is still returned.
        /// </summary>
        public override IUndo Restore()
        {
            IUndo redoOperation = new UndoAddResourceCommand(Text, NodeId, m_replacementResource, m_deletedResource);

            IMeasure measure = StoryFileManager.CurrentStory.Nodes.FindById(NodeId) as IMeasure;
            if (measure != null)
            {
                if (m_replacementResource != null)
                {
                    List<IBinary> resources = new List<IBinary>(measure.Resources);
                    IBinary resourceToRemove = resources.FirstOrDefault(v => v.Name.Equals(m_replacementResource.Name, StringComparison.InvariantCultureIgnoreCase));
                    if (resourceToRemove != null)
                    {
                        measure.RemoveResource(resourceToRemove);
                    }
                }

                IBinary binary = Binary.Create(StoryFileManager.CurrentStory, m_deletedResource);
                if (binary != null)
                {
                    measure.AddResource(binary);
                    ResourceChangedEventArgs rcea = new ResourceChangedEventArgs(binary.Name);
                    ApplicationManagerBase.Current.ResourceManager.OnResourceChanged(rcea);
                }
            }

            return redoOperation;
        }

        protected override void ReleaseManagedResources()
        {
            m_deletedResource = null;
            m_replacementResource = null;

            base.ReleaseManagedResources();
        }
    }
}
