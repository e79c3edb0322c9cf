using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Belnotro.Domain.Facade;

namespace Belnotro.Main.Management.Draw
{
    /// <summary>
    /// The story map's clipboard: snapshots of the nodes last cut or copied, and whether they were
    /// cut. A cut's nodes stay in the story until the paste moves them; after that the clipboard
    /// is empty.
    /// </summary>
    public static class ClipboardManager
    {
        #region Fields

        private static readonly List<NodeFacade> sm_nodeFacades = new List<NodeFacade>();
        private static bool sm_wasSelectionCut;

        #endregion

        #region Events

        /// <summary>
        /// Raised when the clipboard's content changes.
        /// </summary>
        public static event EventHandler CollectionChanged;

        #endregion

        #region Properties

        public static ReadOnlyCollection<NodeFacade> NodeFacades
        {
            get { return sm_nodeFacades.AsReadOnly(); }
        }

        /// <summary>
        /// Whether the nodes on the clipboard were cut rather than copied.
        /// </summary>
        public static bool WasSelectionCut
        {
            get { return sm_wasSelectionCut; }
        }

        public static bool DoesStoryClipboardContainItems
        {
            get { return sm_nodeFacades.Count > 0; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Replaces the clipboard's content with the given node snapshots.
        /// </summary>
        public static void AddRange(IEnumerable<NodeFacade> nodeFacades, bool wasSelectionCut)
        {
            sm_nodeFacades.Clear();
            sm_nodeFacades.AddRange(nodeFacades);
            sm_wasSelectionCut = wasSelectionCut;
            OnCollectionChanged();
        }

        /// <summary>
        /// Whether the node with the given id is on the clipboard.
        /// </summary>
        public static bool Contains(int nodeId)
        {
            return sm_nodeFacades.Exists(v => v.NodeId == nodeId);
        }

        /// <summary>
        /// Tells the clipboard its cut nodes have been pasted: they are no longer where they were
        /// cut from, so the clipboard is emptied.
        /// </summary>
        public static void SelectionPasted()
        {
            if (sm_wasSelectionCut)
            {
                Clear();
            }
        }

        public static void Clear()
        {
            bool hadItems = sm_nodeFacades.Count > 0;
            sm_nodeFacades.Clear();
            sm_wasSelectionCut = false;
            if (hadItems)
            {
                OnCollectionChanged();
            }
        }

        private static void OnCollectionChanged()
        {
            if (CollectionChanged != null)
            {
                CollectionChanged(null, EventArgs.Empty);
            }
        }

        #endregion
    }
}
