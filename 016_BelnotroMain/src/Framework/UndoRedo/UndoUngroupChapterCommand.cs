/*
 * Holds an undo entry for ungrouping a chapter, which puts the chapter back together. Restore
 * first builds the inverse UndoGroupIntoChapterCommand from the same recorded values. It then
 * clears the selection, sets the start hot spot on the recorded node and re-selects every recorded
 * node id. Only after that does it regroup through StoryEditService with the chapter, its head
 * edge and its tail edges. The group call takes no node ids, so the selection must be rebuilt
 * before it runs.
 */
using System;
using System.Collections.Generic;

using Belnotro.Main.Service.Application;
using Belnotro.Main.Management.Domain;
using Belnotro.Domain.Facade;
using Belnotro.Main.Management.Draw;
using Belnotro.Main.Management.Edit;

namespace Belnotro.Main.Framework.UndoRedo
{
    public sealed class UndoUngroupChapterCommand : Belnotro.UndoRedo.UndoCommand
    {
        #region Fields

        private SequenceFacade m_chapterFacade;
        private int m_selectedNodeId;
        private List<int> m_selectedNodeIds;
        private EdgeFacade m_edgeToHead;
        private List<EdgeFacade> m_edgesFromTails;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the UndoUngroupChapterCommand class.
        /// </summary>
        /// <param name="actionText"></param>
        /// <param name="chapterFacade"></param>
        /// <param name="selectedNodeId"></param>
        /// <param name="selectedNodeIds"></param>
        /// <param name="edgeToHead"></param>
        /// <param name="edgesFromTails"></param>
        public UndoUngroupChapterCommand(string actionText, SequenceFacade chapterFacade, int selectedNodeId, ICollection<int> selectedNodeIds, EdgeFacade edgeToHead, ICollection<EdgeFacade> edgesFromTails)
            : base(actionText)
        {
            if (chapterFacade == null)
            {
                throw new ArgumentNullException("chapterFacade");
            }

            m_chapterFacade = chapterFacade;
            m_selectedNodeId = selectedNodeId;
            // The ids are copied into a new list, so later changes to the caller's collection do
            // not affect this entry. A null collection makes the List constructor throw
            // ArgumentNullException.
            m_selectedNodeIds = new List<int>(selectedNodeIds);
            m_edgeToHead = edgeToHead;
            // Tail edges are optional. When they are null, the field stays null and null is passed
            // to both the inverse command and the regroup call.
            if (edgesFromTails != null)
            {
                m_edgesFromTails = new List<EdgeFacade>(edgesFromTails);
            }
        }

        #endregion

        #region IUndo Members

        public override Belnotro.UndoRedo.IUndo Restore()
        {
            // The inverse is created before any state changes and receives the same field values.
            Belnotro.UndoRedo.IUndo undo = new UndoGroupIntoChapterCommand(Text, m_chapterFacade, m_selectedNodeId, m_selectedNodeIds, m_edgeToHead, m_edgesFromTails);

            // Clearing first means only the recorded ids end up selected when the group call runs.
            StorySelectionManager.Clear();
			HotSpotManager.SetHotSpotNodeEdgeSet(m_selectedNodeId, Belnotro.Domain.Management.HotSpot.Start);

            foreach (int id in m_selectedNodeIds)
            {
                StorySelectionManager.Add(id, false, false);
            }

            // Runs last, after the hot spot and selection are in place.
            StoryEditService.GroupSelectionIntoChapter(m_chapterFacade, m_edgeToHead, m_edgesFromTails);

            return undo;
        }

        #endregion

        #region Protected Methods
        /// <summary>
        /// Empties both lists and drops every reference before the base release runs.
        /// </summary>
        protected override void ReleaseManagedResources()
        {
            if (m_chapterFacade != null)
            {
                m_chapterFacade = null;
            }

            if (m_selectedNodeIds != null)
            {
                m_selectedNodeIds.Clear();
                m_selectedNodeIds = null;
            }

            if (m_edgeToHead != null)
            {
                m_edgeToHead = null;
            }

            if (m_edgesFromTails != null)
            {
                m_edgesFromTails.Clear();
                m_edgesFromTails = null;
            }

            base.ReleaseManagedResources();
        }
        #endregion
    }
}
