/*
 * Holds an undo entry for replacing the stored data of one story binary. Restore looks up the
 * binary row by id and writes the original data back into MemoryStorage under the resources folder
 * plus the row's name. It then tells the resource manager which resource changed and returns a
 * command with the two data sets swapped, so applying that command puts the new data back.
 */
using System;
using System.IO;

using Belnotro.Domain.Interfaces;
using Belnotro.Main.Service.Domain;
using Belnotro.Database;
using Belnotro.Domain.Management;

namespace Belnotro.Main.Framework.UndoRedo
{
    public class UndoReplaceBinaryCommand : UndoBinaryCommand
    {
        #region Fields

        private int m_binaryId;
        private BinaryReference m_originalBinaryData;
        private BinaryReference m_newBinaryData;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the UndoReplaceBinaryCommand class.
        /// </summary>
        /// <param name="actionText"></param>
        /// <param name="nodeId">Node ID</param>
        /// <param name="binaryId">Binary ID</param>
        /// <param name="originalBinaryData">the original binary data</param>
        /// <param name="newBinaryData">the new binary data</param>
        public UndoReplaceBinaryCommand(string actionText, int nodeId, int binaryId, BinaryReference originalBinaryData, BinaryReference newBinaryData)
		: base(actionText, nodeId)
        {
            if (originalBinaryData == null)
            {
                throw new ArgumentNullException("originalBinaryData");
            }

            if (newBinaryData == null)
            {
                throw new ArgumentNullException("newBinaryData");
            }

            // Binary ids must be positive; zero or a negative id is rejected before any field is
            // set.
            if (binaryId <= 0)
            {
                throw new ArgumentOutOfRangeException("binaryId");
            }

            m_binaryId = binaryId;
            m_originalBinaryData = originalBinaryData;
            m_newBinaryData = newBinaryData;
        }
        #endregion

        #region IUndo Members

        public override Belnotro.UndoRedo.IUndo Restore()
        {
            // The inverse is built with original and new data swapped. Restoring it therefore goes
            // back to the new data.
            Belnotro.UndoRedo.IUndo undo = new UndoReplaceBinaryCommand(Text, NodeId, m_binaryId, m_newBinaryData, m_originalBinaryData);

            StoryDataSet.BinaryRow binaryRow = null;
            binaryRow = StoryDataService.FindBinaryRow(m_binaryId);
            // When no row has this id, nothing is written and no change is announced, but the
            // inverse command is still returned.
            if (binaryRow != null)
            {
                // The key is "resources" joined to the row name with the platform path separator.
                MemoryStorage.Current[Path.Combine("resources", binaryRow.name)] = m_originalBinaryData;
                ResourceChangedEventArgs args = new ResourceChangedEventArgs(binaryRow.name);
                // The change is announced after the storage entry is replaced, so listeners read
                // the restored data.
                ApplicationManagerBase.Current.ResourceManager.OnResourceChanged(args);
            }
            return undo;
        }

        #endregion

        #region Protected Methods
        /// <summary>
        /// Drops both binary references before the base class releases its own resources.
        /// </summary>
        protected override void ReleaseManagedResources()
        {
            if (m_newBinaryData != null)
            {
                m_newBinaryData = null;
            }
            if (m_originalBinaryData != null)
            {
                m_originalBinaryData = null;
            }

            base.ReleaseManagedResources();
        }
        #endregion
    }
}
