/*
 * Records a "group into chapter" edit so it can be undone. The constructor captures the chapter
 * facade, the selected node ids and the chapter's head and tail edges, copying both collections.
 * Restore first builds the inverse UndoUngroupChapterCommand from those same values. It then finds
 * the chapter in the current story by the facade's NodeId and ungroups it through
 * StoryEditService. The inverse command is returned whether or not the chapter was found.
 */
using System;
using System.Collections.Generic;
using Belnotro.Domain.Facade;
using Belnotro.Domain.Interfaces;
using Belnotro.Main.Management;
using Belnotro.Main.Service.Application;

namespace Belnotro.Main.Framework.UndoRedo
{
    /// <summary>
    /// This class supports the "group into chapter" command
    /// </summary>
    public sealed class UndoGroupIntoChapterCommand : Belnotro.UndoRedo.UndoCommand
    {
        #region Construction

        public UndoGroupIntoChapterCommand(string actionText,
                                            SequenceFacade chapterFacade,
                                            int selectedNodeId,
                                            ICollection<int> selectedNodeIds,
                                            EdgeFacade edgeToHead,
                                            ICollection<EdgeFacade> edgesFromTails)
            : base(actionText)
        {
            if (chapterFacade == null)
            {
                throw new ArgumentNullException("chapterFacade");
            }

            m_chapterFacade = chapterFacade;
            m_selectedNodeId = selectedNodeId;
            // Copying keeps later changes to the caller's collection out of what is restored; a
            // null collection makes the List constructor throw.
            m_selectedNodeIds = new List<int>( selectedNodeIds );
            m_edgeToHead = edgeToHead;
            
            // A null edgesFromTails leaves the field null, and that null reaches both the inverse
            // command and UngroupSelectedChapter.
            if (edgesFromTails != null)
            {
                m_edgesFromTails = new List<EdgeFacade>(edgesFromTails);
            }
        }
        #endregion

        #region Operations

        public override Belnotro.UndoRedo.IUndo Restore()
        {
        	// It is built before the ungroup runs, from the captured values, so it is returned
        	// even when the ungroup is skipped.
        	Belnotro.UndoRedo.IUndo undoCommand = new UndoUngroupChapterCommand( base.Text, m_chapterFacade, m_selectedNodeId, m_selectedNodeIds, m_edgeToHead, m_edgesFromTails );

        	// If the node found is not an ISequence, the as-cast yields null and nothing is
        	// ungrouped.
        	ISequence chapter = StoryFileManager.CurrentStory.Nodes.FindById( m_chapterFacade.NodeId ) as ISequence;
        	
            // reuse the UngroupSelectedChapter command in StoryEditService:
            if (chapter != null)
            {
                StoryEditService.UngroupSelectedChapter(chapter, m_edgeToHead, m_edgesFromTails);
            }
            return undoCommand;
        }

        #region ReleaseManagedResources

        /// <summary>
        /// Restore must not run after this, because it reads m_chapterFacade.NodeId.
        /// </summary>
        protected override void ReleaseManagedResources()
        {
            if (m_chapterFacade != null)
            {
                m_chapterFacade = null;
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

            if (m_selectedNodeIds != null)
            {
                m_selectedNodeIds.Clear();
                m_selectedNodeIds = null;
            }
            // The base cleanup runs only after this class's own references are cleared.
            base.ReleaseManagedResources();
        }
        #endregion
        #endregion

        #region Fields

        private SequenceFacade m_chapterFacade;
        private int m_selectedNodeId;
        private List<int> m_selectedNodeIds;

        private EdgeFacade m_edgeToHead;
        private List<EdgeFacade> m_edgesFromTails;

        #endregion
    }
}
