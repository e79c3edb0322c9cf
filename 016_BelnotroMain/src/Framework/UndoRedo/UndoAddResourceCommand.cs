/*
 * Undoes the adding of a resource to a measure node. The resource with the added one's name is
 * removed, and the resource it replaced, if there was one, is rebuilt and attached again. A delete
 * command carrying the same pair in swapped roles is returned as the redo step.
 */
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
    public sealed class UndoAddResourceCommand : UndoResourceCommand
    {
        private BinaryFacade m_originalResource;
        private BinaryFacade m_newResource;

        public UndoAddResourceCommand(string actionText, int nodeId, BinaryFacade originalResource, BinaryFacade newResource)
            : base(actionText, nodeId)
        {
            if (newResource == null)
            {
                throw new ArgumentNullException("newResource");
            }

            m_originalResource = originalResource;
            m_newResource = newResource;
        }

        public override IUndo Restore()
        {
            // The redo is built before any change, so it is returned even when the node is missing
            // or is not a measure.
            IUndo redoOperation = new UndoDeleteResourceCommand(Text, NodeId, m_newResource, m_originalResource);

            IMeasure measure = StoryFileManager.CurrentStory.Nodes.FindById(NodeId) as IMeasure;
            if (measure != null)
            {
                List<IBinary> resources = new List<IBinary>(measure.Resources);
                // Names match ignoring case with invariant culture, and only the first match in a
                // snapshot of the resources is removed.
                IBinary resourceToRemove = resources.FirstOrDefault(v => v.Name.Equals(m_newResource.Name, StringComparison.InvariantCultureIgnoreCase));
                if (resourceToRemove != null)
                {
                    measure.RemoveResource(resourceToRemove);
                }

                // A null original means the add created a new resource, so undo only removes it.
                if (m_originalResource != null)
                {
                    IBinary binary = Binary.Create(StoryFileManager.CurrentStory, m_originalResource);
                    if (binary != null)
                    {
                        measure.AddResource(binary);
                        ResourceChangedEventArgs rcea = new ResourceChangedEventArgs(binary.Name);
                        ApplicationManagerBase.Current.ResourceManager.OnResourceChanged(rcea);
                    }
                }
            }

            return redoOperation;
        }

        /// <summary>
        /// Drops both facade references before the base class releases its own.
        /// </summary>
        protected override void ReleaseManagedResources()
        {
            if (m_newResource != null)
            {
                m_newResource = null;
            }
            if (m_originalResource != null)
            {
                m_originalResource = null;
            }

            base.ReleaseManagedResources();
        }
    }
}
