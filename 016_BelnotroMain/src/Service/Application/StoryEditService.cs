namespace Belnotro.Main.Service.Application
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    using Belnotro.Domain.Interfaces;
    using Belnotro.Domain.Management;
    using Belnotro.Domain.Facade;
    using Belnotro.Main.Framework.UndoRedo;
    using Belnotro.Main.Management;
    using Belnotro.Main.Management.Domain;
    using Belnotro.Main.Management.Edit;
    using Belnotro.Main.Management.Draw;
    using Belnotro.Main.Model.Domain;
    using Belnotro.Main.Service.Domain;
    using Graph = Belnotro.Main.View.NodeEdgeSetView.Graph;
    using Belnotro.ModelComponentDB.Data;
    using Belnotro.UIComponents.View.CustomControls;
    using Belnotro.UndoRedo;
    using Belnotro.Utils;

    /// <summary>
    /// Edit service for Storywriter
    /// </summary>
    public static class StoryEditService
    {
        #region Methods
        /// <summary>
        /// Create a new empty measure with the blank model id
        /// </summary>
        /// <returns>int the Id of the new measure</returns>
        public static int InsertPage()
        {
            // Delegates to the Guid overload, so the result is -1 when no story is open, 0 when
            // nothing was built (for example a NoEdit hotspot on a non-empty story), otherwise the
            // id of the new page.
            return InsertPage(DomainConstants.BlankModelId);
        }

        /// <summary>
        /// Makes sure the hotspot is usable for an insert before CreateNewMeasure reads it. It does
        /// nothing on an empty top floor (parent id 0), since a first page is then built as a root
        /// without an anchor. A Replace hotspot is turned into Down so the insert attaches after
        /// the node instead of replacing it, and a missing hotspot is rebuilt from the graph below.
        /// </summary>
        private static void SetDefaultHotSpot()
        {
            if (!NodeEdgeSetManager.IsFloorEmpty(0))
            {
                // Reads the hotspot node through HotSpotManager; the HotSpot value checked next is
                // the direction stored on that node.
                INode hotSpotNodeEdgeSet = HotSpotManager.HotSpotNodeEdgeSet;

                if (hotSpotNodeEdgeSet != null)
                {
                    if (hotSpotNodeEdgeSet.HotSpot == HotSpot.Replace)
                    {
                        HotSpotManager.SetHotSpotNodeEdgeSet(hotSpotNodeEdgeSet.NodeId, HotSpot.Down);
                    }
                }
                else
                {
                    //if there is no hotspot then reset hotspot to mostRightNode
                    List<INode> rootnodes = new List<INode>();
                    // Collects every top-floor node (parent id 0), not only the head of the chain;
                    // GetTailNodes below narrows these down to the nodes at the end of the chain.
                    foreach (INode node in Object2DManager.NodeEdgeSets)
                    {
                        if (node.ParentId == 0)
                        {
                            rootnodes.Add(node);
                        }
                    }

                    // Fallback when no node has parent id 0 in Object2DManager.NodeEdgeSets: the
                    // nodes on Z level 0 are used instead, so GetTailNodes still gets a set to
                    // work on.
                    if (rootnodes.Count == 0)
                    {
                        rootnodes.AddRange(NodeEdgeSetManager.GetAllNodesAtZLevel(0));
                    }

                    // Passes a copy of the list, so whatever GetTailNodes does to its argument
                    // leaves rootnodes unchanged.
                    List<INode> tailNodes = NodeEdgeSetManager.GetTailNodes(new List<INode>(rootnodes));

                    // With exactly one tail, the hotspot goes Down on it, so the next page is
                    // appended at the end of the single chain.
                    if (tailNodes.Count == 1)
                    {
                        HotSpotManager.SetHotSpotNodeEdgeSet(tailNodes[0].NodeId, HotSpot.Down);
                    }
                    else
                    {
                        // With zero or several tails, this scan picks a node by page position. A
                        // node replaces the current pick only when its centre is both at least as
                        // far right and at least as high (smaller Y) as the pick, so the result
                        // depends on enumeration order. Example: centres (10,50), (30,40), (40,60)
                        // in that order pick (10,50), then (30,40); (40,60) is rejected because 60
                        // > 40, so the pick is (30,40) and not the rightmost node.
                        INode mostRightNode = null;
                        var maxXCoordinate = 0;
                        var minYCoordinate = int.MaxValue;
                        //get point of most right node
                        foreach (var node in Object2DManager.NodeEdgeSets)
                        {
                            // Point.IsEmpty is true only for (0,0), so nodes whose PageCenter was
                            // never set are left out of the scan.
                            if (!node.PageCenter.IsEmpty)
                            {
                                var center = node.PageCenter;
                                if (center.X >= maxXCoordinate && center.Y <= minYCoordinate)
                                {
                                    maxXCoordinate = center.X;
                                    minYCoordinate = center.Y;
                                    mostRightNode = node;
                                }
                            }
                        }

                        // If every node had an empty centre, or none passed the test, no hotspot
                        // is set and CreateNewMeasure later runs on the NoEdit path.
                        if (mostRightNode != null)
                        {
                            HotSpotManager.SetHotSpotNodeEdgeSet(mostRightNode.NodeId, HotSpot.Down);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Create a measure with specific modelId.
        /// </summary>
        /// <param name="modelId">guid the guid on of the model</param>
        /// <returns>int the Id of the new measure</returns>
        public static int InsertPage(Guid modelId)
        {
            // SetDefaultHotSpot has to run first, because CreateNewMeasure(Guid) takes its anchor
            // from HotSpotManager; with no story open, -1 tells the caller that nothing was
            // attempted.
            if (StoryFileManager.CurrentStory != null)
            {
                SetDefaultHotSpot();
                return CreateNewMeasure(modelId);
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// insert a new measure at the current position
        /// </summary>
        /// <param name="modelId">guid key of the model from model table</param>
        /// <returns>int new nodeId</returns>
        public static int CreateNewMeasure(Guid modelId)
        {
            // The anchor may be null; the facade overload then treats the hotspot as NoEdit and
            // only builds a root page on an empty top floor.
            INode selectedNodeEdgeSet = HotSpotManager.HotSpotNodeEdgeSet;

            return CreateNewMeasure(modelId, selectedNodeEdgeSet);
        }

        /// <summary>
        /// insert a new measure at the specified relative position
        /// </summary>
        /// <param name="modelId">guid key of the model from model table</param>
        /// <param name="selectedNodeEdgeSet">INodeEdgeSet object the specified relative position</param>
        /// <returns>int new nodeId</returns>
        public static int CreateNewMeasure(Guid modelId, INode selectedNodeEdgeSet)
        {
            // Wraps the model id in a fresh facade whose other fields keep their defaults (node id
            // 0, no EdgeTo), so BuildMeasure loads page XML, name and image from the model.
            return CreateNewMeasure(new MeasureFacade
                                        {
                                            ModelId = modelId
                                        }, selectedNodeEdgeSet);
        }

        /// <summary>
        /// insert a new measure at the specified relative position
        /// with the facade set
        /// </summary>
        /// <param name="facade">MeasureFacade facade to set the measure to</param>
        /// <param name="selectedNodeEdgeSet">INodeEdgeSet object the specified relative position</param>
        internal static int CreateNewMeasure(MeasureFacade facade, INode selectedNodeEdgeSet)
        {
            // Inserts or replaces one page relative to the anchor's HotSpot. Replace swaps the
            // template of a page in place or fills an empty expanded chapter. NoEdit builds a root
            // page only on an empty top floor or during replay. Left puts the page in front of the
            // anchor, and Down, DownLeft and DownRight put it after the anchor. The result is the
            // new node id, or 0 when nothing was built. Facades carrying an EdgeTo and a NodeId
            // come from paste cloning or undo replay.
            var nodeId = 0;

            // IsNewPageAllowed is bypassed during undo/redo, so a replay can rebuild a page
            // whatever the current capability state.
            if (!IsNewPageAllowed && !inUndoRedo)
            {
                return nodeId;
            }

            // Both argument checks run before drawing is switched off or an undo compound is
            // opened, so a rejected call leaves no state to restore.
            if (facade == null)
            {
                throw new ArgumentNullException("facade", "Template Id cannot be an empty guid.");
            }

            if (facade.ModelId == Guid.Empty)
            {
                throw new ArgumentNullException("modelId", "Template Id cannot be an empty guid.");
            }

            // The previous DrawEnabled value is restored in the finally block and not forced to
            // true, so nested calls (such as CloneNodeFacade pasting many pages) leave drawing off
            // until the outermost call finishes.
            var drawEnabled = ApplicationDelegate.DrawEnabled;
            if (drawEnabled)
            {
                ApplicationDelegate.DrawEnabled = false;
            }

            // TheDeletedNodeFacade is set only on the Replace path, and its presence later selects
            // UndoReplaceNodeCommand over UndoInsertNodeCommand. TheNewMeasure stays null whenever
            // nothing was built, and that null drives the rollback and the 0 result.
            NodeFacade TheDeletedNodeFacade = null;
            INode TheNewMeasure = null;

            // Records whether this call opened the compound, so the finally block closes only a
            // compound it owns and never one opened by an outer caller.
            bool commandCompoundStatus = false;

            // UpdateLayout asks for a full layout refresh through OnCollectionChanged; the Replace
            // path switches it to ObjectsUpdated, where only the changed node is redrawn.
            Graph.DrawReason drawReason = Graph.DrawReason.UpdateLayout;

            HotSpot hotSpot = HotSpot.NoEdit;
            // With no anchor the hotspot stays NoEdit; otherwise the direction is read from the
            // anchor, which is cast to the concrete Node type.
            if (selectedNodeEdgeSet != null)
            {
                hotSpot = ((Node)selectedNodeEdgeSet).HotSpot;
            }

            try
            {
                if (hotSpot != HotSpot.Replace)
                {
                    if (!inUndoRedo && !isUndoRedoPaused)
                    {
                        // The compound opens before any node or edge is touched, so the edge
                        // rewiring and display-order changes below fall into the same undo step as
                        // the insert command recorded at the end.
                        undoController.BeginCompoundDo(new StoryCompoundUndo("Insert Page"));
                        commandCompoundStatus = true;
                    }

                    if (hotSpot != HotSpot.NoEdit)
                    {
                        // The new page joins the anchor's floor by sharing its parent id; ParentId
                        // is set on the facade before BuildMeasure so the Measure is created on
                        // that floor.
                        facade.ParentId = selectedNodeEdgeSet.ParentId;

                        if (hotSpot == HotSpot.Left)
                        {
                            if (!inUndoRedo && !isUndoRedoPaused)
                            {
                                //Undo/Redo updates the display order by itself.
                                facade.DisplayOrder = selectedNodeEdgeSet.DisplayOrder;
                                // The anchor will become the sole successor of the new page
                                // through the edge built further down, so it takes order 1 among
                                // that page's successors, while the new page inherits the anchor's
                                // old slot among its siblings.
                                selectedNodeEdgeSet.DisplayOrder = 1;
                            }
                        }

                        // BuildMeasure assigns the real node id; every edge change below needs
                        // that id, so the page must exist before any rewiring.
                        TheNewMeasure = BuildMeasure(facade);

                        if (hotSpot == HotSpot.Left)
                        {
                            // For Left on a non-root anchor, the anchor's incoming edge is pointed
                            // at the new page, so X→A becomes X→New and the edge built later adds
                            // New→A. A root has no EdgeTo, so it is skipped.
                            if (!selectedNodeEdgeSet.IsRoot)
                            {
                                ReassignEdgesToNode(selectedNodeEdgeSet, TheNewMeasure);
                            }
                        }

                        // Decides whether Down splices the new page into the chain or starts a new
                        // branch. With at most one successor, the anchor's outgoing edges move to
                        // the new page: A→B becomes A→New→B. With two or more successors, the page
                        // is added as an extra branch and positioned by updateDisplayOrder.
                        bool reassignFrom = false;
                        if (hotSpot == HotSpot.Down)
                        {
                            if (!inUndoRedo)
                            {
                                if (selectedNodeEdgeSet.EdgesFrom.Count <= 1)
                                {
                                    reassignFrom = true;
                                }
                            }
                            else
                            {
                                // During replay the restored DisplayOrder tells whether the page
                                // was the spliced one: only a page recorded at order 1 takes over
                                // the anchor's outgoing edges.
                                if (TheNewMeasure.DisplayOrder == 1 &&
                                     selectedNodeEdgeSet.EdgesFrom.Count <= 1)
                                {
                                    reassignFrom = true;
                                }
                            }
                        }

                        if (reassignFrom)
                        {
                            ReassignEdgesFromNode(selectedNodeEdgeSet, TheNewMeasure);
                        }

                        var createEdge = true;
                        // An incoming edge carried by the facade (from a copied or recorded page)
                        // is rebuilt with its ends forced to anchor→new page. Left is excluded
                        // because there the new page comes before the anchor.
                        if (facade.EdgeTo != null && hotSpot != HotSpot.Left)
                        {
                            if (facade.EdgeTo.NodeIdTo != TheNewMeasure.NodeId)
                            {
                                facade.EdgeTo.NodeIdTo = TheNewMeasure.NodeId;
                            }

                            if (facade.EdgeTo.NodeIdFrom != selectedNodeEdgeSet.NodeId)
                            {
                                facade.EdgeTo.NodeIdFrom = selectedNodeEdgeSet.NodeId;
                            }

                            BuildEdge(StoryFileManager.CurrentStory, facade.EdgeTo);
                        }

                        if (createEdge)
                        {
                            // BuildEdge reuses an existing edge between the same two nodes and
                            // only sets its type to NextEdge, so when the facade's EdgeTo already
                            // created anchor→new page, this call does not add a second edge.
                            if (hotSpot != HotSpot.Left)
                            {
                                BuildEdge(selectedNodeEdgeSet, TheNewMeasure.NodeId, EdgeType.NextEdge);
                            }
                            else
                            {
                                // For Left the link runs from the new page to the anchor,
                                // completing X→New→A together with the reassignment above.
                                BuildEdge(TheNewMeasure, selectedNodeEdgeSet.NodeId, EdgeType.NextEdge);
                            }
                        }

                        if (hotSpot != HotSpot.Left)
                        {
                            // Places the new page among the anchor's successors according to the
                            // current hotspot direction; Left needs no ordering because its
                            // display order was set above.
                            updateDisplayOrder(selectedNodeEdgeSet, TheNewMeasure);
                        }
                    }
                    else
                    {
                        //NodeEdgeSets are not null or Empty, create single/root Measure.
                        if (NodeEdgeSetManager.IsFloorEmpty(0))
                        {
                            facade.ParentId = 0;
                            TheNewMeasure = BuildMeasure(facade);
                        }
                        else if (inUndoRedo)
                        {
                            facade.ParentId = 0;
                            TheNewMeasure = BuildMeasure(facade);
                        }
                    }
                }
                else//hotSpot == HotSpot.Replace
                {
                    if (!inUndoRedo && !isUndoRedoPaused)
                    {
                        // Replace gets its own compound label, so the history shows "Replace Page"
                        // rather than "Insert Page".
                        undoController.BeginCompoundDo(new StoryCompoundUndo("Replace Page"));
                        commandCompoundStatus = true;
                    }

                    if (selectedNodeEdgeSet is IMeasure)
                    {
                        IMeasure measure = selectedNodeEdgeSet as IMeasure;

                        bool replace_measure = false;

                        // The user is asked first; the wording depends on whether the template
                        // changes or the page is reset to its own template. During replay the
                        // answer is taken as yes, so undo/redo never prompts.
                        if (!inUndoRedo)
                        {
                            if (measure.ModelId != facade.ModelId)
                            {
                                replace_measure = Announcer.Question("Replace Page with the new Template?", "Belnotro");
                            }
                            else
                            {
                                replace_measure = Announcer.Question("Reset Page to original values?", "Belnotro");
                            }
                        }
                        else
                        {
                            replace_measure = true;
                        }

                        if (replace_measure)
                        {
                            Cursor.Current = Cursors.WaitCursor;

                            try
                            {
                                //editing window may have locked original image
                                //need to refresh image so we are sure not locked.
                                EditManagerBase.Current.DisableEditing();

                                // create a deleted node facade for undo operation
                                TheDeletedNodeFacade = new MeasureFacade(measure);

                                // The model is loaded by the facade's ModelId, and
                                // ReplaceMeasureType rewrites the existing node in place, so the
                                // node id, its edges and its position stay the same.
                                ModelDTO modelDTO = ModelDTO.Get(facade.ModelId);

                                //replace the old one with the new one.
                                ReplaceMeasureType(measure, modelDTO);

                                // The replaced node stands in as the "new" measure, so the common
                                // code below persists, selects and redraws it. Clearing View makes
                                // the node build a fresh view on ReDraw.
                                TheNewMeasure = selectedNodeEdgeSet;

                                ((IDrawableNode)selectedNodeEdgeSet).View = null;

                                drawReason = Graph.DrawReason.ObjectsUpdated;
                            }
                            finally
                            {
                                Cursor.Current = Cursors.Default;
                            }
                        }
                        else
                        {
                            // Declining restores drawing at once; TheNewMeasure stays null, so the
                            // finally block rolls back the empty compound and the method returns
                            // 0.
                            ApplicationDelegate.DrawEnabled = drawEnabled;
                        }
                    }
                    else
                    {
                        // A Replace hotspot on a chapter adds a first page inside it, but only
                        // when the chapter is expanded and has no children; an expanded chapter
                        // that already has children gets nothing.
                        if ((selectedNodeEdgeSet as ISequence).IsExpanded)
                        {
                            if (NodeEdgeSetManager.IsFloorEmpty(selectedNodeEdgeSet.NodeId))
                            {
                                facade.ParentId = selectedNodeEdgeSet.NodeId;
                                TheNewMeasure = BuildMeasure(facade);
                            }
                        }
                        else
                        {
                            Announcer.AnnounceStop("You cannot add a Page to a collapsed Chapter.", "Belnotro");
                        }
                    }
                }

                // perform undo & redo action
                if (!inUndoRedo && !isUndoRedoPaused)
                {
                    // Snapshots taken before and after the replacement let the undo command swap
                    // the page's properties back; a plain insert only needs the new page's facade,
                    // so undo can delete it.
                    if (TheDeletedNodeFacade != null && TheNewMeasure != null)
                    {
                        NodeFacade newNodeFacade = new MeasureFacade(TheNewMeasure as IMeasure);
                        UndoReplaceNodeCommand undoReplaceMeasure = new UndoReplaceNodeCommand("Replace Page", TheDeletedNodeFacade, newNodeFacade);
                        undoController.Do(undoReplaceMeasure);
                    }
                    else if (TheNewMeasure != null)
                    {
                        NodeFacade newNodeFacade = new MeasureFacade(TheNewMeasure as IMeasure);

                        UndoInsertNodeCommand undoCommand = new UndoInsertNodeCommand("Insert Page",
                            newNodeFacade);
                        undoController.Do(undoCommand);
                    }
                }
            }
            finally
            {
                if (!inUndoRedo && !isUndoRedoPaused)
                {
                    if (commandCompoundStatus)
                    {
                        // EndCompoundDo reports whether an undo entry was produced; when nothing
                        // was built that entry would be empty, so RollbackUndo is called on it.
                        var undoCreated = undoController.EndCompoundDo();
                        if (undoCreated && TheNewMeasure == null)
                        {
                            undoController.RollbackUndo();
                        }
                    }
                }

                // Drawing is restored before the collection change is raised, so the layout
                // refresh below can actually draw.
                ApplicationDelegate.DrawEnabled = drawEnabled;

                if (TheNewMeasure != null)
                {
                    //need to persist before draw so that view 
                    //will not be removed from the draw surface
                    StoryDataService.PersistDataSet();

                    // Fixes Delete/Undo Problem
                    HotSpotManager.ClearHotSpot();
                    // Clearing the hotspot first and then selecting the new page leaves the page
                    // as the current selection after the insert.
                    StorySelectionManager.Add(TheNewMeasure, true, true);

                    // An insert changes the graph shape and needs a full layout pass; a
                    // replacement only changed one node's contents, so redrawing that node is
                    // enough.
                    if (drawReason == Graph.DrawReason.UpdateLayout)
                    {
                        NodeEdgeSetManager.OnCollectionChanged(null);
                    }
                    else
                    {
                        // Just need to redraw it.
                        ((IDrawableNode)TheNewMeasure).ReDraw();
                    }
                    // nodeId stays 0 on every path that built nothing, which callers such as
                    // CloneNodeFacade pass on to FindById.
                    nodeId = TheNewMeasure.NodeId;
                }
            }

            return nodeId;
        }

        /// <summary>
        /// create multiple measures at specific relative position
        /// </summary>
        /// <param name="facades">List of measure facades to Insert</param>
        public static void CreateNewMeasures(List<MeasureFacade> facades)
        {
            // Like InsertPage, it fixes the hotspot first and does nothing when no story is open.
            if (StoryFileManager.CurrentStory != null)
            {
                SetDefaultHotSpot();

                INode selectedNodeEdgeSet = HotSpotManager.HotSpotNodeEdgeSet;

                CreateNewMeasures(facades, selectedNodeEdgeSet);
            }
        }

        /// <summary>
        /// Inserts the facades one after another as a chain. After each page is built, it becomes
        /// the anchor and gets a Down hotspot. Example: anchor A with A→B and hotspot Down, facades
        /// f1, f2, f3: f1 takes over A's edge (p1→B, A→p1), f2 then takes p1's edge, and so on,
        /// ending with A→p1→p2→p3→B.
        /// </summary>
        public static void CreateNewMeasures(List<MeasureFacade> facades, 
            INode selectedNodeEdgeSet)
        {
            if (!IsNewPageAllowed && !inUndoRedo)
            {
                if (facades != null || facades.Count < 1)
                {
                    return;
                }
            }

            if (!inUndoRedo && !isUndoRedoPaused)
            {
                // One compound covers the whole batch, labelled in the plural when more than one
                // facade is given, so undo removes all the pages in one step.
                undoController.BeginCompoundDo(new StoryCompoundUndo(facades.Count > 1 ? "Insert Pages" : "Insert Page"));
            }

            var drawEnabled = ApplicationDelegate.DrawEnabled;
            if (drawEnabled)
            {
                ApplicationDelegate.DrawEnabled = false;
            }

            INode theNewMeasure = null;

            int insertCount = 0;
            try
            {
                foreach (MeasureFacade measureFacade in facades)
                {
                    INode tmpNewMeasure = null;

                    // The direction is read again on every pass because the anchor changes to the
                    // page just built.
                    HotSpot hotSpot = HotSpot.NoEdit;
                    if (selectedNodeEdgeSet != null)
                    {
                        hotSpot = ((Node)selectedNodeEdgeSet).HotSpot;
                    }

                    // A Replace hotspot builds nothing for the facade; insertCount then falls
                    // short of facades.Count and the whole compound is rolled back.
                    if (hotSpot != HotSpot.Replace)
                    {
                        if (hotSpot != HotSpot.NoEdit)
                        {
                            // Each page lands on the anchor's floor; after the first pass the
                            // anchor is the previous new page, so the whole batch stays on one
                            // floor.
                            measureFacade.ParentId = selectedNodeEdgeSet.ParentId;

                            if (hotSpot == HotSpot.Left)
                            {
                                if (!inUndoRedo && !isUndoRedoPaused)
                                {
                                    //Undo/Redo updates the display order by itself.
                                    measureFacade.DisplayOrder = selectedNodeEdgeSet.DisplayOrder;
                                    // As in the single insert, the anchor gets order 1 because it
                                    // becomes the new page's only successor; replays restore
                                    // orders themselves.
                                    selectedNodeEdgeSet.DisplayOrder = 1;
                                }
                            }

                            tmpNewMeasure = BuildMeasure(measureFacade);

                            if (hotSpot == HotSpot.Left)
                            {
                                if (!selectedNodeEdgeSet.IsRoot)
                                {
                                    ReassignEdgesToNode(selectedNodeEdgeSet, tmpNewMeasure);
                                }
                            }

                            bool reassignFrom = false;
                            if (hotSpot == HotSpot.Down)
                            {
                                if (!inUndoRedo)
                                {
                                    if (selectedNodeEdgeSet.EdgesFrom.Count <= 1)
                                    {
                                        reassignFrom = true;
                                    }
                                }
                                else
                                {
                                    if (tmpNewMeasure.DisplayOrder == 1 &&
                                         selectedNodeEdgeSet.EdgesFrom.Count <= 1)
                                    {
                                        reassignFrom = true;
                                    }
                                }
                            }

                            if (reassignFrom)
                            {
                                // Splices the page between the anchor and its single successor,
                                // which is what makes the batch form one continuous chain.
                                ReassignEdgesFromNode(selectedNodeEdgeSet, tmpNewMeasure);
                            }

                            var createEdge = true;
                            if (measureFacade.EdgeTo != null && 
                                hotSpot != HotSpot.Left)
                            {
                                if (measureFacade.EdgeTo.NodeIdTo != tmpNewMeasure.NodeId)
                                {
                                    measureFacade.EdgeTo.NodeIdTo = tmpNewMeasure.NodeId;
                                }

                                if (measureFacade.EdgeTo.NodeIdFrom != selectedNodeEdgeSet.NodeId)
                                {
                                    measureFacade.EdgeTo.NodeIdFrom = tmpNewMeasure.NodeId;
                                }
                            }

                            if (createEdge)
                            {
                                if (hotSpot != HotSpot.Left)
                                {
                                    // BuildEdge returns an existing edge between the same pair
                                    // instead of adding one, so each anchor→page link exists once.
                                    BuildEdge(selectedNodeEdgeSet, tmpNewMeasure.NodeId, EdgeType.NextEdge);
                                }
                                else
                                {
                                    BuildEdge(tmpNewMeasure, selectedNodeEdgeSet.NodeId, EdgeType.NextEdge);
                                }
                            }

                            if (hotSpot != HotSpot.Left)
                            {
                                updateDisplayOrder(selectedNodeEdgeSet, tmpNewMeasure);
                            }
                        }
                        else
                        {
                            //NodeEdgeSets are not null or Empty, create single/root Measure.
                            if (NodeEdgeSetManager.IsFloorEmpty(0))
                            {
                                measureFacade.ParentId = 0;
                                tmpNewMeasure = BuildMeasure(measureFacade);
                            }
                            else if (inUndoRedo)
                            {
                                measureFacade.ParentId = 0;
                                tmpNewMeasure = BuildMeasure(measureFacade);
                            }
                        }
                    }

                    // perform undo & redo action
                    if (!inUndoRedo && !isUndoRedoPaused && (tmpNewMeasure != null))
                    {
                        NodeFacade newNodeFacade = new MeasureFacade(tmpNewMeasure as IMeasure);

                        UndoInsertNodeCommand undoCommand = new UndoInsertNodeCommand("Insert Page",
                            newNodeFacade);
                        undoController.Do(undoCommand);

                        insertCount++;
                        // Moving the anchor and setting a Down hotspot on the new page makes the
                        // next facade attach after it rather than beside the original anchor.
                        selectedNodeEdgeSet = tmpNewMeasure;
                        HotSpotManager.SetHotSpotNodeEdgeSet(tmpNewMeasure.NodeId, HotSpot.Down);

                        if (theNewMeasure == null)
                        {
                            theNewMeasure = tmpNewMeasure;
                        }
                    }
                }
            }
            finally
            {
                if (!inUndoRedo && !isUndoRedoPaused)
                {
                    var undoCreated = undoController.EndCompoundDo();
                    // The batch is all or nothing for the undo history: when any facade produced
                    // no page, RollbackUndo is called on the closed compound.
                    if (undoCreated && insertCount != facades.Count)
                    {
                        undoController.RollbackUndo();
                    }
                }

                if (theNewMeasure != null)
                {
                    //need to persist before draw so that view 
                    //will not be removed from the draw surface
                    StoryDataService.PersistDataSet();

                    // Fixes Delete/Undo Problem
                    HotSpotManager.ClearHotSpot();
                    StorySelectionManager.Add(theNewMeasure, true, true);

                    // Drawing is restored before OnCollectionChanged so the refresh draws the new
                    // pages; the later assignment restores it as well when nothing was built.
                    ApplicationDelegate.DrawEnabled = drawEnabled;
                    NodeEdgeSetManager.OnCollectionChanged(null);
                }

                ApplicationDelegate.DrawEnabled = drawEnabled;
            }
        }


        #region Group into chapter, Ungroup chapter

        public static void GroupSelectionIntoChapter()
        {
            // Passing nulls means a fresh chapter facade is created and the edge snapshots are
            // taken from the live graph.
            GroupSelectionIntoChapter(null, null, null);
        }

        /// <summary>
        /// Wraps a continuous selected run in a new chapter that takes the run's place in the
        /// chain. The edge into the run's root is pointed at the chapter, the edges leaving the
        /// run's tails start from the chapter instead, and every selected node is moved inside it.
        /// Example: X→A→B→Y with A and B selected becomes X→C→Y, with A→B inside C. Edge snapshots
        /// are taken before rewiring so the undo command can restore the old links.
        /// </summary>
        public static void GroupSelectionIntoChapter(SequenceFacade chapterFacade, EdgeFacade edgeToHead, ICollection<EdgeFacade> edgesFromTails)
        {
            // The capability check is skipped during replay, because the undo controller calls
            // this with recorded facades.
            if (!IsGroupIntoChapterAllowed && !inUndoRedo)
            {
                return;
            }

            // Without a hotspot, the first root of the selection becomes the anchor with a Down
            // hotspot, so removeNonContinuousItems has a run to keep.
            INode selectedNodeEdgeSet = HotSpotManager.HotSpotNodeEdgeSet;

            if (selectedNodeEdgeSet == null)
            {
                var rootNodeCollections = NodeEdgeSetManager.GetRootNodesFromSelectedNodes();
                if (rootNodeCollections != null && rootNodeCollections.Count >= 1)
                {
                    selectedNodeEdgeSet = rootNodeCollections[0];
                    HotSpotManager.SetHotSpotNodeEdgeSet(selectedNodeEdgeSet.NodeId, HotSpot.Down);
                }
            }

            // removeNonContinuousItems may ask whether to drop selected nodes that are not
            // connected to the anchor's run; answering No cancels the grouping.
            var removeNonContinuous = removeNonContinuousItems(selectedNodeEdgeSet);
            if (!removeNonContinuous)
            {
                return;
            }

            if (StorySelectionManager.Count == 0)
            {
                return;
            }

            // The anchor's id is stored in the undo command so undo can restore the hotspot.
            int hotSpotNodeId = selectedNodeEdgeSet.NodeId;

            NodeFacade copiedNodeFacade = null;
            var copiedNodeFacades = new Collection<NodeFacade>();


            // Snapshots of the selected pages and chapters; only their node ids are passed to the
            // undo command, and the Contains test keeps facades that compare equal from being
            // added twice.
            foreach (INode node in StorySelectionManager.SelectedNodeEdgeSets)
            {
                //skip if null
                if (node == null || node == null)
                {
                    continue;
                }

                if (node is IMeasure)
                {
                    copiedNodeFacade = new MeasureFacade(node as IMeasure);
                }
                else if (node is ISequence)
                {
                    copiedNodeFacade = new SequenceFacade(node as ISequence);
                }

                if (copiedNodeFacade != null)
                {
                    //if the node facade is already in the list dont add it again to th
                    //copiedNodeFacades collection.
                    if (!copiedNodeFacades.Contains(copiedNodeFacade))
                    {
                        copiedNodeFacades.Add(copiedNodeFacade);
                    }
                }
            }

            var drawEnabled = ApplicationDelegate.DrawEnabled;
            if (drawEnabled)
            {
                ApplicationDelegate.DrawEnabled = false;
            }

            INode nodeEdgeSetGroupIntoChapter = null;

            // The selection is copied into a list because StorySelectionManager.Clear below
            // empties the live selection while these nodes still have to be rewired and moved.
            var selectedNodes = new List<INode>();
            selectedNodes.AddRange(StorySelectionManager.SelectedNodeEdgeSets);

            //if multiple root nodes, return
            List<INode> rootNodesNow = NodeEdgeSetManager.GetRootNodes(selectedNodes);
            // The run must have exactly one head to be replaced by a single chapter. This check
            // sits outside the try block, so drawing is restored by hand before returning.
            if (rootNodesNow.Count != 1)
            {
                MessageBox.Show("Multiple Root Nodes Found for Selection.",
                                "Cannot Group Selection into Chapter",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Hand);
                ApplicationDelegate.DrawEnabled = drawEnabled;
                return;
            }

            try
            {
                INode parentRootNodeSelectedOn = rootNodesNow[0];

                //get tail nodes
                var selectedTailNodes = NodeEdgeSetManager.GetTailNodes(selectedNodes);

                // The head's slot among its siblings is kept so the chapter can take it over after
                // the head moves inside.
                int onDisplayOrder = parentRootNodeSelectedOn.DisplayOrder;

                //clear selection
                StorySelectionManager.Clear();

                //create new chapter, get the edges, move nodes to newChapter
                if (chapterFacade == null)
                {
                    // A new chapter is placed on the head's floor; a facade supplied by the caller
                    // keeps its own ParentId.
                    chapterFacade = new SequenceFacade();
                    chapterFacade.ParentId = parentRootNodeSelectedOn.ParentId;
                }

                if (edgesFromTails == null)
                {
                    edgesFromTails = new Collection<EdgeFacade>();
                }

                // The head's incoming edge is snapshotted before ReassignEdgesToNode changes it;
                // when that edge exists, this snapshot replaces any edgeToHead passed in.
                if (parentRootNodeSelectedOn.EdgeTo != null)
                {
                    edgeToHead = new EdgeFacade(parentRootNodeSelectedOn.EdgeTo);
                }

                EdgeFacade tmpEdge = null;
                // Outgoing edges of every tail are snapshotted before ReassignEdgesFromNode moves
                // their source to the chapter, so undo can put them back on the tails.
                foreach (var tailNode in selectedTailNodes)
                {
                    foreach (var edge in tailNode.EdgesFrom)
                    {
                        tmpEdge = new EdgeFacade(edge);
                        if (tmpEdge != null)
                        {
                            edgesFromTails.Add(tmpEdge);
                        }
                    }
                }

                // false means no default page is built, because the selected nodes become the
                // chapter's content.
                nodeEdgeSetGroupIntoChapter = BuildChapter(chapterFacade, false);

                // The incoming link and then the outgoing links move from the run to the chapter;
                // the edges between selected nodes are left alone and move with them.
                ReassignEdgesToNode(parentRootNodeSelectedOn, nodeEdgeSetGroupIntoChapter);

                foreach (var tailNode in selectedTailNodes)
                {
                    ReassignEdgesFromNode(tailNode, nodeEdgeSetGroupIntoChapter);
                }

                foreach (var node in selectedNodes)
                {
                    // Every selected node, not just the head, is reparented, so the whole run
                    // lives on the chapter's floor.
                    node.ParentId = nodeEdgeSetGroupIntoChapter.NodeId;
                }

                // Inside the chapter the old head becomes the first node, while the chapter takes
                // over the head's previous display order.
                parentRootNodeSelectedOn.DisplayOrder = 1;

                nodeEdgeSetGroupIntoChapter.DisplayOrder = onDisplayOrder;

                //perform undo & redo action
                if (!inUndoRedo && !isUndoRedoPaused && (nodeEdgeSetGroupIntoChapter != null))
                {
                    // The moved node ids are de-duplicated before being handed to
                    // UndoGroupIntoChapterCommand together with the chapter snapshot, the hotspot
                    // id and the edge snapshots.
                    var sequenceFacade = new SequenceFacade(nodeEdgeSetGroupIntoChapter as ISequence);
                    var movedFacades = new Collection<int>();
                    foreach (var movedFacade in copiedNodeFacades)
                    {
                        if (!movedFacades.Contains(movedFacade.NodeId))
                        {
                            movedFacades.Add(movedFacade.NodeId);
                        }
                    }

                    UndoGroupIntoChapterCommand undoActionCommand =
                        new UndoGroupIntoChapterCommand("Group Into Chapter",
                        sequenceFacade,
                        hotSpotNodeId,
                        movedFacades, edgeToHead, edgesFromTails);

                    undoController.Do(undoActionCommand);
                }

                //Fixes Delete/Undo Problem
                HotSpotManager.ClearHotSpot();
                // persist data to the file
                StoryDataService.PersistDataSet();
                //select new chapter
                StorySelectionManager.Add(nodeEdgeSetGroupIntoChapter, true, true);
            }
            finally
            {
                // The finally block restores drawing and forces a layout refresh on every exit
                // from the try block, including exceptions.
                ApplicationDelegate.DrawEnabled = drawEnabled;
                NodeEdgeSetManager.OnCollectionChanged(null);
            }
        }

        public static void UngroupSelectedChapters()
        {
            if (!IsUpgroupChapterAllowed && !inUndoRedo)
            {
                return;
            }

            // Only the hotspot node is ungrouped, and only when it is a chapter; null edge
            // snapshots mean the live edges are rewired.
            INode node2DOnRight = HotSpotManager.HotSpotNodeEdgeSet;
            if (node2DOnRight != null && node2DOnRight is ISequence)
            {
                UngroupSelectedChapter(node2DOnRight as ISequence, null, null);
            }
        }

        /// <summary>
        /// Delete the sequence and connect all the incoming edges outgoing edges.
        /// </summary>
        /// <param name="chapter">the sequence to be deleted.</param>
        public static void UngroupSelectedChapter(ISequence chapter, EdgeFacade edgeToHead, ICollection<EdgeFacade> edgesFromTails)
        {
            // Dissolves a chapter: its children move up to the chapter's floor, the first child
            // takes over the chapter's display order and incoming edge, and a single last child
            // takes over the outgoing edges. Example: X→C→Y with C holding A→B becomes X→A→B→Y. An
            // empty chapter is simply deleted through Delete(INode).
            if (!IsUpgroupChapterAllowed && !inUndoRedo)
            {
                return;
            }

            if (chapter == null)
            {
                throw new ArgumentNullException("chapter");
            }

            var drawEnabled = ApplicationDelegate.DrawEnabled;
            if (drawEnabled)
            {
                ApplicationDelegate.DrawEnabled = false;
            }

            try
            {
                List<INode> chapterChildren = null;
                INode rootChild = null;
                INode tailChild = null;

                // The chapter's children are the nodes on the floor whose level is the chapter's
                // node id.
                chapterChildren = NodeEdgeSetManager.GetAllNodesAtZLevel(chapter.NodeId);

                //check for multiple root children
                if (chapterChildren.Count > 0)
                {
                    //Get the new head node.
                    //check for multiple roots
                    List<INode> rootChildren = NodeEdgeSetManager.GetRootNodes(chapterChildren);
                    // Exactly one child head is needed to receive the chapter's incoming edge;
                    // this early return restores drawing itself before the finally block runs.
                    if (rootChildren.Count != 1)
                    {
                        MessageBox.Show("Multiple Root Nodes Found for Selection.",
                                        "Cannot Ungroup Chapter",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Hand);
                        ApplicationDelegate.DrawEnabled = drawEnabled;
                        return;
                    }
                    rootChild = rootChildren[0];

                    //Get the new tail node.
                    List<INode> tailChildren = NodeEdgeSetManager.GetTailNodes(chapterChildren);

                    // tailChild is set only when there is a single last child; with several, the
                    // chapter's outgoing edges have no single node to move to.
                    if (tailChildren.Count == 1)
                    {
                        tailChild = tailChildren[0];
                    }

                    //MultipleTailExcption - Cant upgroup chapters with multiple Tail(return branched such as islands)
                    if (chapter.EdgesFrom.Count > 0 && tailChildren.Count > 1 && !inUndoRedo)
                    {
                        MessageBox.Show(
                            "Sorry, but you cannot ungroup a chapter that contains more than one branch,\r\nwhen that chapter is followed by additional Pages.",
                            "Cannot Ungroup Chapter",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Hand);
                        ApplicationDelegate.DrawEnabled = drawEnabled;
                        return;
                    }

                    // The head child's id goes into the undo command as the hotspot to restore.
                    int hotSpotNodeId = rootChild.NodeId;
                    NodeFacade copiedNodeFacade = null;
                    Collection<NodeFacade> copiedNodeFacades = new Collection<NodeFacade>();
                    foreach (INode node in chapterChildren)
                    {
                        //skip if null
                        if (node == null || node == null)
                        {
                            continue;
                        }

                        if (node is IMeasure)
                        {
                            copiedNodeFacade = new MeasureFacade(node as IMeasure);
                        }
                        else if (node is ISequence)
                        {
                            copiedNodeFacade = new SequenceFacade(node as ISequence);
                        }

                        if (copiedNodeFacade != null)
                        {
                            //if the node facade is already in the list dont add it again to th
                            //copiedNodeFacades collection.
                            if (!copiedNodeFacades.Contains(copiedNodeFacade))
                            {
                                copiedNodeFacades.Add(copiedNodeFacade);
                            }
                        }
                    }

                    //perform undo & redo action
                    if (!inUndoRedo && !isUndoRedoPaused)
                    {
                        SequenceFacade sequenceFacade = new SequenceFacade(chapter);
                        Collection<int> movedFacades = new Collection<int>();
                        foreach (NodeFacade movedFacade in copiedNodeFacades)
                        {
                            if (!movedFacades.Contains(movedFacade.NodeId))
                            {
                                movedFacades.Add(movedFacade.NodeId);
                            }
                        }

                        UndoUngroupChapterCommand undoUngroupCommand =
                            new UndoUngroupChapterCommand("Ungroup Chapter", sequenceFacade, 
                            hotSpotNodeId, movedFacades, edgeToHead, edgesFromTails);
                        undoController.Do(undoUngroupCommand);
                    }

                    // The chapter's parent and display order are read before the children move,
                    // because the children take over both.
                    int chapterParentId = chapter.ParentId;
                    int chapterDisplayOrder = chapter.DisplayOrder;

                    //transfer all nodes to chapterParent
                    foreach (INode node in chapterChildren)
                    {
                        node.ParentId = chapterParentId;
                    }

                    StorySelectionManager.Clear();

                    // The head child takes the chapter's place among the chapter's siblings.
                    rootChild.DisplayOrder = chapterDisplayOrder;

                    if (!inUndoRedo)
                    {
                        // Edges are moved off the chapter before it is deleted, so deleting the
                        // chapter no longer removes the links to its neighbours.
                        ReassignEdgesToNode(chapter, rootChild);
                        if (tailChild != null)
                        {
                            ReassignEdgesFromNode(chapter, tailChild);
                        }

                        chapter.Delete();
                    }
                    else
                    {
                        //Need to delete the edges otherwise the cascade delete
                        //will delete all the force created edges.
                        IStory theStory = chapter.Story;
                        
                        chapter.Delete();

                        if (edgeToHead != null)
                        {
                            new Edge(theStory, edgeToHead);
                        }

                        if (edgesFromTails != null)
                        {
                            foreach (EdgeFacade tailEdgeFacade in edgesFromTails)
                            {
                                new Edge(theStory, tailEdgeFacade);
                            }
                        }
                    }

                    //Fixes Delete/Undo Problem
                    HotSpotManager.ClearHotSpot();
                    // persist data to the file
                    StoryDataService.PersistDataSet();
                    // Selects the former head child so the ungrouped run has a visible anchor.
                    StorySelectionManager.Add(rootChild, true, true);
                }
                else if (!undoController.InUndoRedo && !undoController.Paused)
                {
                    ApplicationDelegate.DrawEnabled = drawEnabled;

                    // Added to handle the case where no child nodes exist inside chapter.
                    bool deleted = false;
                    try
                    {
                        undoController.BeginCompoundDo(new StoryCompoundUndo("Ungroup Chapter"));

                        Delete(chapter);
                        deleted = true;
                    }
                    finally
                    {
                        if (!undoController.InUndoRedo && !undoController.Paused && undoController.InCompoundDo)
                        {
                            bool undoCreated = undoController.EndCompoundDo();
                            if (deleted == false)
                            {
                                if (undoCreated)
                                {
                                    undoController.RollbackUndo();
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                ApplicationDelegate.DrawEnabled = drawEnabled;
                NodeEdgeSetManager.OnCollectionChanged(null);
            }
        }

        #endregion//end group pages, ungroup chapter

        #region Cut, Copy & Paste

        /// <summary>
        /// Cut only fills the clipboard: the nodes stay where they are until PasteCutSelection
        /// moves them. A selection that is not continuous is trimmed first, or the command is
        /// cancelled if the user declines.
        /// </summary>
        public static void Cut()
        {
            if (!IsCutAllowed)
            {
                return;
            }

            INode selectedNodeEdgeSet = HotSpotManager.HotSpotNodeEdgeSet;

            bool removeNonContinuous = removeNonContinuousItems(selectedNodeEdgeSet);

            if (removeNonContinuous)
            {
                // The edit manager saves before the facades are read, so the clipboard snapshot is
                // taken after that save.
                EditManagerBase.Current.Save();

                if (StorySelectionManager.Count > 0)
                {
                    // The true flag marks the clipboard contents as a cut; Paste checks
                    // WasSelectionCut to choose between moving the nodes and cloning them.
                    ClipboardManager.AddRange(StorySelectionManager.SelectedNodeFacades, true);
                }
            }
        }

        public static void Copy()
        {
            if (!IsCopyAllowed)
            {
                return;
            }

            INode selectedNodeEdgeSet = HotSpotManager.HotSpotNodeEdgeSet;

            bool removeNonContinuous = removeNonContinuousItems(selectedNodeEdgeSet);

            if (removeNonContinuous)
            {
                EditManagerBase.Current.Save();

                if (StorySelectionManager.Count > 0)
                {
                    // The false flag marks a copy, so a later paste creates new nodes and leaves
                    // the originals alone.
                    ClipboardManager.AddRange(StorySelectionManager.SelectedNodeFacades, false);
                }
            }
        }

        public static void Paste()
        {
            // Paste never runs during undo/redo; replays go through the undo commands instead.
            if (!IsPasteAllowed || inUndoRedo)
            {
                return;
            }

            INode selectedNodeEdgeSet = HotSpotManager.HotSpotNodeEdgeSet;

            //If no items exist in in current story, paste shouldn't paste where hotspot empty.
            if (!NodeEdgeSetManager.IsFloorEmpty(0) && selectedNodeEdgeSet == null)
            {
                return;
            }

            if (!ClipboardManager.DoesStoryClipboardContainItems)
            {
                return;
            }

            // A separate collection is built from the clipboard facades and handed to the paste
            // methods.
            Collection<NodeFacade> selectedCollection = new Collection<NodeFacade>(ClipboardManager.NodeFacades);
            if (ClipboardManager.WasSelectionCut)
            {
                // A cut paste needs an anchor that is not one of the cut nodes, because the
                // selection is moved next to the anchor.
                if (selectedNodeEdgeSet == null)
                {
                    return;
                }

                if (ClipboardManager.Contains(selectedNodeEdgeSet.NodeId))
                {
                    return;
                }

                if (selectedNodeEdgeSet != null && selectedCollection != null && selectedCollection.Count > 0)
                {
                    PasteCutSelection(selectedNodeEdgeSet, selectedCollection);
                    return;
                }
            }
            else
            {
                if (selectedCollection != null && selectedCollection.Count > 0)
                {
                    // Copied facades are cloned into new nodes; the anchor may be null here when
                    // the story is empty.
                    PasteCopiedSelection(selectedNodeEdgeSet, selectedCollection);
                }
            }
        }

        /// <summary>
        /// Moves the cut nodes from their old place to the anchor. The order is: validate, close
        /// the gap left at the source, reparent and attach at the destination according to the
        /// hotspot direction, and record every edge change in one UndoPasteCutSelectionCommand
        /// inside a "Cut/Paste" compound.
        /// </summary>
        private static void PasteCutSelection(INode selectedNodeEdgeSet, Collection<NodeFacade> selectedNodeFacades)
        {
            if (!IsPasteAllowed || inUndoRedo)
            {
                return;
            }

            if (selectedNodeEdgeSet == null)
            {
                throw new ArgumentNullException("selectedNodeEdgeSet");
            }

            if (selectedNodeFacades == null)
            {
                throw new ArgumentNullException("selectedNodeFacades");
            }

            if (selectedNodeFacades.Count == 0)
            {
                throw new ArgumentOutOfRangeException("selectedNodeFacades", "No nodes found to paste");
            }

            //rebuild selection to ensure nothing has been modified.
            //if the 2DObject is already there we shouldnt add it again.
            var selectedNodeEdgeSets = new List<INode>(selectedNodeFacades.Count);
            INode node = null;
            // The live nodes are looked up again by id, so nodes deleted since the cut are
            // dropped, and display orders are reset to the values captured at cut time.
            foreach (NodeFacade n in selectedNodeFacades)
            {
                node = StoryFileManager.CurrentStory.Nodes.FindById(n.NodeId);
                if (node != null && !selectedNodeEdgeSets.Contains(node))
                {
                    if (node.DisplayOrder != n.DisplayOrder)
                    {
                        node.DisplayOrder = n.DisplayOrder;
                    }

                    selectedNodeEdgeSets.Add(node);
                }
                node = null;
            }

            // Pasting onto one of the nodes being moved would attach the selection to itself, so
            // the paste is dropped.
            if (selectedNodeEdgeSets.Contains(selectedNodeEdgeSet))
            {
                //cannot paste onto a node of the cut selection
                return;
            }

            List<INode> copiedRoot = NodeEdgeSetManager.GetRootNodes(selectedNodeEdgeSets);

            if (copiedRoot.Count != 1)
            {
                throw new Exception("Multiple Root Nodes Found for Selection.");
            }

            List<INode> copiedTail = NodeEdgeSetManager.GetTailNodes(selectedNodeEdgeSets);

            // The direction is read from HotSpotManager, which Paste used to get the anchor, so it
            // describes the anchor passed in.
            var hotSpotDirection = HotSpotManager.HotSpotNodeEdgeSet.HotSpot;

            // A selection with several tails has no single exit node. It is refused where one exit
            // is needed: Down onto a node with one successor (a splice), Replace on a page that
            // has successors, Replace on a chapter that already has children, or Left. The hotspot
            // is then set to Replace on the anchor.
            if (copiedTail.Count > 1)
            {
                if (selectedNodeEdgeSet.EdgesFrom.Count == 1 && hotSpotDirection == HotSpot.Down ||
                    (hotSpotDirection == HotSpot.Replace && selectedNodeEdgeSet as IMeasure != null && selectedNodeEdgeSet.EdgesFrom.Count > 0 ||
                    (hotSpotDirection == HotSpot.Replace && selectedNodeEdgeSet as ISequence != null && !NodeEdgeSetManager.IsFloorEmpty(selectedNodeEdgeSet.NodeId) ||
                        hotSpotDirection == HotSpot.Left)))
                {

                    MessageBox.Show("Cannot Paste selection with multiple tails before or on the selected object.",
                                    "Cannot Paste Selection",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Hand);

                    HotSpotManager.SetHotSpotNodeEdgeSet(selectedNodeEdgeSet.NodeId, HotSpot.Replace);

                    return;
                }
            }

            // Checks the source floor as it would look without the selection; the cut is refused
            // when that would leave several roots and the selection included the floor's root.
            List<INode> oldRootNodes = NodeEdgeSetManager.GetAllNodesAtZLevel(copiedRoot[0].ParentId);

            bool oldRootWasMoved = false;
            foreach (INode n in selectedNodeEdgeSets)
            {
                if (!oldRootWasMoved)
                {
                    if (n.IsRoot)
                    {
                        //the root was cut, set this flag to true to warn later
                        //if the cut resulted in breaking any links.
                        oldRootWasMoved = true;
                    }
                }

                oldRootNodes.Remove(n);
            }

            //check if the remaining node structure is valid after removing 
            //the selection that will be pasted.
            List<INode> oldRootsFinal = NodeEdgeSetManager.GetRootNodes(oldRootNodes);

            //the old root did not have multiple roots, but cutting out the selection
            //would cause the old root to have multiple roots
            if (oldRootsFinal.Count > 1)
            {
                if (oldRootWasMoved)
                {
                    MessageBox.Show("Cut will result in multiple roots nodes please reselect nodes.",
                               "Cut Not Allowed",
                               MessageBoxButtons.OK,
                               MessageBoxIcon.Hand);
                    return;
                }
            }

            // A collapsed chapter cannot take a Replace paste because its children would not be
            // visible.
            bool isCollapsedSequence = (selectedNodeEdgeSet is ISequence && !(selectedNodeEdgeSet as ISequence).IsExpanded);

            if (isCollapsedSequence &&
                HotSpotManager.HotSpotNodeEdgeSet.HotSpot == HotSpot.Replace)
            {
                Announcer.AnnounceStop("You cannot paste over a collapsed Chapter.", "Belnotro");
                return;
            }

            var drawEnabled = ApplicationDelegate.DrawEnabled;
            if (drawEnabled)
            {
                ApplicationDelegate.DrawEnabled = false;
            }

            bool undoPerformed = false;

            //cut, transfer, delete
            INode rootNode = copiedRoot[0];
            INode tailChild = null;

            // cutEdges holds the selection's original boundary edges, reassignedEdges the
            // destination edges whose ends were moved, edgeToNodeToRemove the source edges
            // deleted, and edgenodeToInsertNewly the edges created; UndoPasteCutSelectionCommand
            // receives all four.
            Collection<EdgeFacade> cutEdges = new Collection<EdgeFacade>();
            Collection<EdgeFacade> reassignedEdges = new Collection<EdgeFacade>();
            Collection<EdgeFacade> edgeToNodeToRemove = new Collection<EdgeFacade>();
            Collection<EdgeFacade> edgenodeToInsertNewly = new Collection<EdgeFacade>();

            IEdge builtEdge = null;
            EdgeFacade edgeFacade = null;

            //store old edges from cut selection for undo & redo
            if (rootNode.EdgeTo != null)
            {
                edgeFacade = new EdgeFacade(rootNode.EdgeTo);
                cutEdges.Add(edgeFacade);
                edgeFacade = null;
            }

            foreach (INode copiedNode in copiedTail)
            {
                foreach (IEdge tailEdge in copiedNode.EdgesFrom)
                {
                    edgeFacade = new EdgeFacade(tailEdge);
                    if (!cutEdges.Contains(edgeFacade))
                    {
                        cutEdges.Add(edgeFacade);
                    }
                    edgeFacade = null;
                }
            }

            if (copiedTail.Count == 1)
            {
                tailChild = copiedTail[0];
            }

            bool changed = false;

            try
            {
                // The compound is opened unless undo is paused; Paste has already excluded replay.
                if (!isUndoRedoPaused)
                {
                    var cutPasteCompound = new StoryCompoundUndo("Cut/Paste");
                    undoController.BeginCompoundDo(cutPasteCompound);
                }

                // The move runs only if the anchor is still the hotspot node with an editable
                // direction; otherwise nothing changes, changed stays false and the compound is
                // rolled back.
                if (selectedNodeEdgeSet == HotSpotManager.HotSpotNodeEdgeSet && HotSpotManager.HotSpotNodeEdgeSet.HotSpot != HotSpot.NoEdit)
                {
                    StorySelectionManager.Clear();

                    //Change the parent of the selectedNodes
                    int parentId = selectedNodeEdgeSet.ParentId;
                    foreach (var movedNode in selectedNodeEdgeSets)
                    {
                        movedNode.ParentId = parentId;
                    }

                    IEdge headEdge = rootNode.EdgeTo;
                    List<IEdge> tailEdges = null;

                    bool forceCreateEdge = true;

                    // Closes the gap at the source: the edge into the cut root is pointed at the
                    // first successor of a tail, and each further successor gets a new edge from
                    // the head's source. Example: X→A→B→{Y,Z} with A and B cut gives X→Y plus a
                    // new X→Z.
                    foreach (INode tNode in copiedTail)
                    {
                        if (tNode != null)
                        {
                            tailEdges = new List<IEdge>(tNode.EdgesFrom);
                        }
                        else
                        {
                            tailEdges = new List<IEdge>(0);
                        }

                        int tails = tailEdges.Count;

                        IEdge firstEdge = null;
                        if (tailEdges.Count > 0)
                        {
                            forceCreateEdge = false;
                            firstEdge = tailEdges[0];
                            if (headEdge != null)
                            {
                                headEdge.NodeIdTo = firstEdge.NodeTo.NodeId;
                                for (int t = 1; t < tails; t++)
                                {
                                    IEdge nextEdge = tailEdges[t];
                                    builtEdge = BuildEdge(headEdge.NodeFrom, nextEdge.NodeIdTo, EdgeType.NextEdge);
                                    edgeFacade = new EdgeFacade(builtEdge);
                                    if (!edgenodeToInsertNewly.Contains(edgeFacade))
                                    {
                                        edgenodeToInsertNewly.Add(edgeFacade);
                                    }
                                    edgeFacade = null;
                                }
                            }//can not guarentee that the head edge exists e.g.
                            //if the selection is the root selection
                        }
                    }

                    if (copiedTail != null)
                    {
                        // After the gap is closed, every outgoing edge of the tails is deleted,
                        // with a snapshot kept first, because the tails get new successors at the
                        // destination.
                        foreach (INode tailNode in copiedTail)
                        {
                            foreach (IEdge tailEdge in tailNode.EdgesFrom)
                            {
                                edgeFacade = new EdgeFacade(tailEdge);
                                if (!edgeToNodeToRemove.Contains(edgeFacade))
                                {
                                    edgeToNodeToRemove.Add(edgeFacade);
                                }
                                edgeFacade = null;
                                tailEdge.Delete();
                            }
                        }
                    }

                    // When no tail had a successor, nothing can take the head edge, so it is
                    // deleted. Example: X→A with A cut drops X→A.
                    if (forceCreateEdge && headEdge != null)
                    {
                        edgeFacade = new EdgeFacade(headEdge);
                        if (!edgeToNodeToRemove.Contains(edgeFacade))
                        {
                            edgeToNodeToRemove.Add(edgeFacade);
                        }
                        edgeFacade = null;
                        headEdge.Delete();
                    }

                    // The root leaves the display order of its old siblings before it is placed at
                    // the destination.
                    NodeEdgeSetManager.RemoveFromDisplayOrder(rootNode);

                    EdgeFacade newEdge = null;
                    Collection<EdgeFacade> obsoleteEdges = null;
                    if (HotSpotManager.HotSpotNodeEdgeSet.HotSpot == HotSpot.Replace)
                    {
                        // Replacing a page: the root takes the page's display order and incoming
                        // edge, the single tail takes its outgoing edges, and the page is deleted
                        // further down. Example: X→P→Y replaced by A→B gives X→A→B→Y.
                        if (selectedNodeEdgeSet is IMeasure)
                        {
                            rootNode.DisplayOrder = selectedNodeEdgeSet.DisplayOrder;
                            newEdge = ReassignEdgesToNode(selectedNodeEdgeSet, rootNode);
                            if (newEdge != null && !reassignedEdges.Contains(newEdge))
                            {
                                reassignedEdges.Add(newEdge);
                            }
                            if (tailChild != null)
                            {
                                obsoleteEdges = ReassignEdgesFromNode(selectedNodeEdgeSet, tailChild);
                                foreach (EdgeFacade orphaned in obsoleteEdges)
                                {
                                    if (!reassignedEdges.Contains(orphaned))
                                    {
                                        reassignedEdges.Add(orphaned);
                                    }
                                }
                            }
                            undoPerformed = true;
                        }
                        else if (selectedNodeEdgeSet is ISequence)
                        {
                            if ((selectedNodeEdgeSet as ISequence).IsExpanded)
                            {
                                //Inject copiedNodes into a parent chapter that is expanded
                                //and empty.
                                //Ignore all other scenarios.
                                if (NodeEdgeSetManager.IsFloorEmpty(selectedNodeEdgeSet.NodeId))
                                {
                                    int rootParentId = rootNode.ParentId;
                                    int newParentId = selectedNodeEdgeSet.NodeId;

                                    foreach (INode movedNode in selectedNodeEdgeSets)
                                    {
                                        if (movedNode.ParentId == rootParentId)
                                        {
                                            movedNode.ParentId = newParentId;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                throw new StoryEditServiceException("Cannot paste over a collapsed Chapter");
                            }
                        }
                    }
                    else if (HotSpotManager.HotSpotNodeEdgeSet.HotSpot == HotSpot.Left)
                    {
                        // Left puts the run before the anchor: the anchor's incoming edge goes to
                        // the root and a new edge links the tail to the anchor. A single tail is
                        // certain here, because Left with several tails was refused above.
                        newEdge = ReassignEdgesToNode(selectedNodeEdgeSet, rootNode);
                        if (newEdge != null && !reassignedEdges.Contains(newEdge))
                        {
                            reassignedEdges.Add(newEdge);
                        }
                        builtEdge = BuildEdge(tailChild, selectedNodeEdgeSet.NodeId,
                                         EdgeType.NextEdge);
                        edgeFacade = new EdgeFacade(builtEdge);
                        if (!edgenodeToInsertNewly.Contains(edgeFacade))
                        {
                            edgenodeToInsertNewly.Add(edgeFacade);
                        }
                        edgeFacade = null;
                    }
                    else
                    {
                        // Down onto a node with exactly one successor splices the run in (A→B
                        // becomes A→root…tail→B); otherwise the run becomes another branch. In
                        // both cases an anchor→root edge is built and the display order is set.
                        if (HotSpotManager.HotSpotNodeEdgeSet.HotSpot == HotSpot.Down &&
                            selectedNodeEdgeSet.EdgesFrom.Count == 1)
                        {
                            //reassign tail edges
                            obsoleteEdges = ReassignEdgesFromNode(selectedNodeEdgeSet, tailChild);
                            foreach (EdgeFacade orphaned in obsoleteEdges)
                            {
                                if (!reassignedEdges.Contains(orphaned))
                                {
                                    reassignedEdges.Add(orphaned);
                                }
                            }
                        }
                        builtEdge = BuildEdge(selectedNodeEdgeSet, rootNode.NodeId, EdgeType.NextEdge);
                        edgeFacade = new EdgeFacade(builtEdge);
                        if (!edgenodeToInsertNewly.Contains(edgeFacade))
                        {
                            edgenodeToInsertNewly.Add(edgeFacade);
                        }
                        edgeFacade = null;

                        updateDisplayOrder(selectedNodeEdgeSet, rootNode);
                    }

                    ClipboardManager.SelectionPasted();

                    if (!isUndoRedoPaused)
                    {
                        // Snapshots of the moved nodes at their new place; chapter snapshots have
                        // their children cleared, so only the chapter itself is recorded.
                        Collection<NodeFacade> rootCollection = new Collection<NodeFacade>();

                        foreach (var movedNode in selectedNodeEdgeSets)
                        {
                            if (movedNode is IMeasure)
                            {
                                var measureFacade = new MeasureFacade(movedNode as IMeasure);
                                rootCollection.Add(measureFacade);
                            }
                            else if (movedNode is ISequence)
                            {
                                var sequenceFacade = new SequenceFacade(movedNode as ISequence);
                                sequenceFacade.ClearChildren();
                                rootCollection.Add(sequenceFacade);
                            }
                        }

                        if (undoPerformed)
                        {
                            // The replaced page is deleted inside the compound, so its own delete
                            // command is undone together with the move.
                            Delete(selectedNodeEdgeSet);
                        }

                        //perform undo & redo action
                        UndoPasteCutSelectionCommand undoCutOnCopyCommand = new UndoPasteCutSelectionCommand("Cut/Paste",
                            selectedNodeFacades,
                            rootCollection,
                            cutEdges,
                            reassignedEdges,
                            edgeToNodeToRemove,
                            edgenodeToInsertNewly);
                        undoController.Do(undoCutOnCopyCommand);
                        changed = true;
                    }

                    HotSpotManager.ClearHotSpot();

                    // persist data to the file
                    StoryDataService.PersistDataSet();
                    StorySelectionManager.Add(rootNode, true, true);
                }
            }
            finally
            {
                // When the move never completed (a wrong anchor, or an exception before the
                // command was recorded), RollbackUndo is called on the closed compound.
                if (!isUndoRedoPaused)
                {
                    var undoCreated = undoController.EndCompoundDo();
                    if (changed == false)
                    {
                        if (undoCreated)
                        {
                            undoController.RollbackUndo();
                        }
                    }
                }

                ApplicationDelegate.DrawEnabled = drawEnabled;
                NodeEdgeSetManager.OnCollectionChanged(null);
            }
        }

        /// <summary>
        /// Creates new nodes from cloned clipboard facades, starting at the root facade and
        /// recursing down its successors through CloneNodeFacade. The anchor may be null on an
        /// empty story; the first pasted node is selected afterwards.
        /// </summary>
        public static void PasteCopiedSelection(INode selectedNodeEdgeSet, Collection<NodeFacade> copiedNodeFacades)
        {
            if (!IsPasteAllowed && !inUndoRedo)
            {
                return;
            }

            if (copiedNodeFacades == null)
            {
                throw new ArgumentNullException("copiedNodeFacades");
            }

            if (copiedNodeFacades.Count == 0)
            {
                throw new ArgumentOutOfRangeException("copiedNodeFacades", "No nodes found to paste");
            }

            //Needed to check for multiple roots here as well, because copies are
            //selected from the System Clipboard directly without checks. .
            if (NodeFacadeManager.HasMultipleRootNodes(copiedNodeFacades))
            {
                throw new Exception("Multiple Root Nodes Found for Selection.");
            }

            HotSpot hotSpot = HotSpot.NoEdit;
            bool isCollapsedSequence;
            if (selectedNodeEdgeSet != null)
            {
                hotSpot = HotSpotManager.HotSpotNodeEdgeSet.HotSpot;
                //rebuild selection to ensure nothing has been modified and the nodeEdgeSetSelection is still valid.
                //if the 2DObject is already there we shouldnt add it again.
                if (NodeFacadeManager.HasMultipleTailNodes(copiedNodeFacades))
                {
                    // Same multiple-tail rules as a cut paste, except that Replace on any page is
                    // refused, with or without successors.
                    if (selectedNodeEdgeSet.EdgesFrom.Count == 1 && hotSpot == HotSpot.Down ||
                        (hotSpot == HotSpot.Replace && selectedNodeEdgeSet as IMeasure != null ||
                        (hotSpot == HotSpot.Replace && selectedNodeEdgeSet as ISequence != null && 
                            !NodeEdgeSetManager.IsFloorEmpty(selectedNodeEdgeSet.NodeId) ||
                        hotSpot == HotSpot.Left)))
                    {
                        MessageBox.Show("Cannot Paste selection with multiple tails\r\nbefore or on the selected object.",
                                        "Cannot Paste Selection",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Hand);

                        HotSpotManager.SetHotSpotNodeEdgeSet(selectedNodeEdgeSet.NodeId, HotSpot.Replace);

                        return;
                    }
                }

                isCollapsedSequence = (selectedNodeEdgeSet is ISequence &&
                    !(selectedNodeEdgeSet as ISequence).IsExpanded);
                
                if (isCollapsedSequence && hotSpot == HotSpot.Replace)
                {
                    Announcer.AnnounceStop("You cannot paste the selection over a collapsed Chapter.", "Belnotro");
                    return;
                }
                else if (hotSpot == HotSpot.Replace && selectedNodeEdgeSet is IMeasure)
                {
                    Announcer.AnnounceStop("You cannot paste the selection over a page.", "Belnotro");
                    return;
                }
            }

            var drawEnabled = ApplicationDelegate.DrawEnabled;
            if (drawEnabled)
            {
                ApplicationDelegate.DrawEnabled = false;
            }

            INode firstPastedNode = null;
            bool commandCompleted = false;

            try
            {
                if (!inUndoRedo && !isUndoRedoPaused)
                {   
                    //create a compound undo to store multiple commands
                    //will only persist if more than one page and every page commits to 
                    //the store. Checks happen after command do.
                    var copyPasteCompound = new StoryCompoundUndo("Copy/Paste");
                    undoController.BeginCompoundDo(copyPasteCompound);
                }

                //add nodes, move last node to selectedNode's edge
                //if preceding edge is not null

                //rebuild the nodes inside the story manager to be read
                List<NodeFacade> finalCollection = new List<NodeFacade>(copiedNodeFacades.Count);
                NodeFacade newNodeFacade = null;
                // Each facade is cloned because CloneNodeFacade rewrites edge ids and removes
                // facades from the collection as it goes; the clipboard's own facades stay intact,
                // so the same copy can be pasted again.
                foreach (NodeFacade nodeFacade in copiedNodeFacades)
                {
                    newNodeFacade = nodeFacade.Clone();
                    if (!finalCollection.Contains(newNodeFacade))
                    {
                        finalCollection.Add(newNodeFacade);
                    }
                }

                // Index 0 is taken because the single-root check above guarantees exactly one root
                // facade.
                NodeFacade rootNodeFacade =
                    NodeFacadeManager.GetRootNodes(finalCollection)[0];

                //this is a new node after the cloning process.
                firstPastedNode = CloneNodeFacade(selectedNodeEdgeSet, rootNodeFacade, finalCollection);

                // The flag is set only once cloning returns; an exception leaves it false and the
                // finally block rolls back the compound with the pages made so far.
                commandCompleted = true;

                HotSpotManager.ClearHotSpot();

                //need to persist before draw so that view 
                //will not be removed from the draw surface
                StoryDataService.PersistDataSet();

                if (firstPastedNode != null)
                {
                    StorySelectionManager.Add(firstPastedNode, true, true);
                }

                // Drawing is restored before the refresh so the pasted nodes are drawn; the
                // finally block restores it again on every exit.
                ApplicationDelegate.DrawEnabled = drawEnabled;
                NodeEdgeSetManager.OnCollectionChanged(null);
            }
            finally
            {
                if (!inUndoRedo && !isUndoRedoPaused)
                {
                    var undoCreated = undoController.EndCompoundDo();
                    if (commandCompleted == false)
                    {
                        if (undoCreated)
                        {
                            undoController.RollbackUndo();
                        }
                    }
                }

                ApplicationDelegate.DrawEnabled = drawEnabled;
            }
        }

        /// <summary>
        /// recursive method to clone all the copids down throughthe tail of 
        /// a multiple selection
        /// 
        /// Be careful when updating this method.
        /// If StackOverFlowEx occurs increase the size of the stack using 
        /// editbin /STACK:reserve size when building the app.
        /// </summary>
        /// <param name="selectedNode">The selection on the map that specifies the anchor</param>
        /// <param name="nodeToClone">Specifies which node (from front and mid of the selection) to clone.</param>
        /// <param name="nodesToClone">the selection being copied</param>
        /// <returns>The node pasted first.</returns>
        private static INode CloneNodeFacade(INode selectedNode,
                                           NodeFacade nodeToClone,
                                           ICollection<NodeFacade> nodesToClone)
        {
            // The facade's incoming edge is rewritten to start at the anchor, so CreateNewMeasure
            // rebuilds that edge between the anchor and the clone instead of the original nodes.
            if (selectedNode != null)
            {
                //reset the identifier to the selection
                if (nodeToClone.EdgeTo != null)
                {
                    nodeToClone.EdgeTo.NodeIdFrom = selectedNode.NodeId;
                }

            }

            //clone the selected node to paste.
            int outNodeId = 0;

            // Pages go through CreateNewMeasure with the anchor passed in; chapters go through
            // NewChapter, which takes its anchor from HotSpotManager. The hotspot that the caller
            // sets before each call therefore decides where the clone lands.
            if (nodeToClone is MeasureFacade)
            {
                outNodeId =
                    CreateNewMeasure(nodeToClone as MeasureFacade, selectedNode);
            }
            else if (nodeToClone is SequenceFacade)
            {
                outNodeId = NewChapter(nodeToClone as SequenceFacade);
            }
            else
            {
                throw new InvalidOperationException(string.Format("Cannot clone NodeFacades of Type: {0}",
                    nodesToClone.GetType().ToString()));
            }

            // Looks up the node just created; a 0 id from a refused insert would leave cloneNode
            // without a valid node.
            INode cloneNode = StoryFileManager.CurrentStory.Nodes.FindById(outNodeId);

            // The facade is removed from the shared collection so no later level of the recursion
            // handles it again; the collection shrinks as the paste proceeds.
            nodesToClone.Remove(nodeToClone);

            //Filter out the child nodes of the selected nodes
            //and pass only the
            List<NodeFacade> selectedNodeFacades =
                new List<NodeFacade>(nodeToClone.EdgesFrom.Count);

            // The children are the remaining facades whose incoming edge starts at the original
            // node; their edge source is rewritten to the clone's id before they are pasted under
            // it.
            foreach (NodeFacade childFacade in nodesToClone)
            {
                if (childFacade.EdgeTo != null &&
                    childFacade.EdgeTo.NodeIdFrom == nodeToClone.NodeId)
                {
                    childFacade.EdgeTo.NodeIdFrom = outNodeId;

                    if (!selectedNodeFacades.Contains(childFacade))
                    {
                        selectedNodeFacades.Add(childFacade);
                    }
                }
            }

            // Children are pasted in display order. The first uses Down, so it continues the chain
            // under the clone, and the rest use DownRight, which appends them as further branches.
            // Example: B→{C(1),D(2)} pastes C′ under B′ with Down, then D′ with DownRight after
            // C′.
            selectedNodeFacades.Sort(NodeFacade.CompareByDisplayOrder);
            HotSpot hotSpot = HotSpot.Down;
            foreach (NodeFacade childFacade in selectedNodeFacades)
            {
                //force the hotspot so that attachment will happen at the 
                //correct location
                HotSpotManager.SetHotSpotNodeEdgeSet(outNodeId, hotSpot);

                //perform the paste.
                CloneNodeFacade(cloneNode, childFacade, nodesToClone);
                //we need to move it on the first execution
                //further downlevels will place it with they are executing
                if (hotSpot == HotSpot.Down)
                {
                    hotSpot = HotSpot.DownRight;
                }
            }

            return cloneNode;
        }

        #endregion//End cut, copy & paste

        #region Condition methods

        /// <summary>
        /// Determines whether this instance can copy selection.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if this instance can copy selection; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsCopyAllowed
        {
            get
            {
                // Copy needs the selection to have exactly one root and to be continuous, so the
                // clipboard always holds a single chain or tree.
                List<INode> selection = NodeEdgeSetManager.GetRootNodesFromSelectedNodes();
                return (selection.Count == 1 && isSelectionContinuous());
            }
        }

        /// <summary>
        /// Determines whether this instance can cut selection.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if this instance can cut selection; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsCutAllowed
        {
            get
            {
                // Same rule as IsCopyAllowed: a single root and a continuous selection.
                List<INode> selection = NodeEdgeSetManager.GetRootNodesFromSelectedNodes();
                return (selection.Count == 1 && isSelectionContinuous());
            }
        }

        /// <summary>
        /// Determines whether this instance can paste.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if this instance can paste; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsPasteAllowed
        {
            get
            {
                // Decides whether the hotspot can take the clipboard contents. Example: a copy on
                // an empty story can be pasted as the first root. A cut needs an editable hotspot
                // that is not one of the cut nodes. Any page is accepted, and a chapter is
                // accepted unless the direction is Replace, in which case the chapter must be
                // expanded and empty.
                if (!ClipboardManager.DoesStoryClipboardContainItems)
                {
                    return false;
                }

                if (NodeEdgeSetManager.IsFloorEmpty(0) && !ClipboardManager.WasSelectionCut)
                {
                    return true;
                }
                else if (HotSpotManager.HotSpotNodeEdgeSet == null)
                {
                    return false;
                }
                else if (HotSpotManager.HotSpotNodeEdgeSet.HotSpot == HotSpot.NoEdit)
                {
                    return false;
                }
                else if (ClipboardManager.Contains(HotSpotManager.HotSpotNodeId)
                    && ClipboardManager.WasSelectionCut)
                {
                    return false;
                }
                else if (HotSpotManager.HotSpotNodeEdgeSet as IMeasure != null)
                {
                    return true;
                }
                else if (HotSpotManager.HotSpotNodeEdgeSet as ISequence != null &&
                    (HotSpotManager.HotSpotNodeEdgeSet.HotSpot != HotSpot.Replace ||
                     (HotSpotManager.HotSpotNodeEdgeSet as ISequence).IsExpanded &&
                      NodeEdgeSetManager.IsFloorEmpty(HotSpotManager.HotSpotNodeEdgeSet.NodeId)))
                {
                    return true;
                }

                return false;
            }

        }

        /// <summary>
        /// Determines whether this instance can delete.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if this instance can delete; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsDeleteAllowed
        {
            get
            {
                // Delete needs at least one selected node and a continuous selection; the
                // multiple-root check happens later in Delete().
                return (StorySelectionManager.Count > 0 && isSelectionContinuous());
            }
        }

        /// <summary>
        /// Determines whether this instance can create a new chapter.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if this instance can create a new chapter; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsNewChapterAllowed
        {
            get
            {
                // A chapter can be inserted with a hotspot and exactly one selected node, or into
                // a story with no nodes at all.
                int nodeCount = 0;
                if (StoryFileManager.CurrentStory != null)
                {
                    nodeCount = StoryFileManager.CurrentStory.Nodes.Count;
                }
                if ((HotSpotManager.HotSpotNodeEdgeSet != null &&
                    StorySelectionManager.Count == 1) ||
                    nodeCount == 0)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Determines whether this instance can group into chapter.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if this instance can group into chapter; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsGroupIntoChapterAllowed
        {
            get
            {
                // Grouping uses the same single-root, continuous-selection rule as copy and cut.
                List<INode> selection = NodeEdgeSetManager.GetRootNodesFromSelectedNodes();
                return (selection.Count == 1) && isSelectionContinuous();
            }
        }

        /// <summary>
        /// Determines whether this instance can upgroup the selected chapter
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if this instance can upgroup the selected chapter; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsUpgroupChapterAllowed
        {
            get
            {
                // The chapter must be both the hotspot node and in the selection.
                INode nodeEdgeSet = HotSpotManager.HotSpotNodeEdgeSet;
                return (nodeEdgeSet != null) &&
                       (nodeEdgeSet is ISequence) &&
                       (StorySelectionManager.Contains(nodeEdgeSet));
            }
        }

        /// <summary>
        /// Determines whether this instance can create a new page.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if this instance can create a new page; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsNewPageAllowed
        {

            get { return true; }
        }
        #endregion//End Condition Methods

        #region Private methods

        /// <summary>
        /// A selection counts as continuous when it has exactly one root and, for every other
        /// selected node, all nodes in its Siblings are selected too. Example: with B selected and
        /// its sibling C not selected, the result is false; no root or several roots also give
        /// false.
        /// </summary>
        private static bool isSelectionContinuous()
        {
            var isContinous = true;

            List<INode> rootNodes = NodeEdgeSetManager.GetRootNodesFromSelectedNodes();

            if (rootNodes.Count == 1)
            {
                INode node = rootNodes[0];
                List<INode> siblingNodes;

                foreach (INode nodeEdgeSetToMove in StorySelectionManager.SelectedNodeEdgeSets)
                {
                    if (nodeEdgeSetToMove != node)
                    {
                        //check the siblings to ensure continuation.
                        siblingNodes = new List<INode>(nodeEdgeSetToMove.Siblings);

                        if (siblingNodes.Count > 0)
                        {
                            foreach (INode n in siblingNodes)
                            {
                                //The selection (parent or child) is not continuous.
                                //exit the loops
                                if (!StorySelectionManager.Contains(n))
                                {
                                    isContinous = false;
                                    break;
                                }
                            }

                            if (!isContinous)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            else //selection contains no root or multiple roots
            {
                isContinous = false;
            }

            return isContinous;
        }

        private static void ReplaceMeasureType(IMeasure measure, ModelDTO modelDTO)
        {
            var measureName = measure.Name;
            // The old model is loaded so its name can be compared with the page name before
            // ModelId is overwritten.
            var measureModel = ModelDTO.Get(measure.ModelId);
            var measureModelName = string.Empty;
            if (measureModel != null)
            {
                measureModelName = measureModel.Name;
            }

            measure.ModelId = modelDTO.Id;
            measure.Image = modelDTO.LargeIcon;
            if (measureName.Contains(measureModelName))
            {
                var formattedName = GetFormattedAliasName(modelDTO.Name, measure.NodeId);
                measure.Name =
                    formattedName;
            }
            //reset the model id on the measure
            measure.ModelId = modelDTO.Id;
            measure.PageXML = modelDTO.PageXML;


            //reset the duration back to 0
            foreach (IAttributeObjectLink link in measure.AttributeObjectLinks)
            {
                if (link.Attribute.Name.Equals("PageDuration", StringComparison.CurrentCultureIgnoreCase))
                {
                    link.Value = "0";//very important for an installed story using DefaultUnInstTimeOut
                    break;
                }
            }

            //delete current resources on the measure, the association will be deleted by the cascade
            foreach (IBinary r in measure.Resources)
            {
                r.Delete();
            }

            //set the model resources
            SetModelResources(measure, modelDTO);

            StoryDataService.PersistDataSet();
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification = "This will be fixed later")]
        public static void ReplaceMeasureType(MeasureFacade originalFacade,
            MeasureFacade newFacade)
        {
            // Acts only while undo/redo is replaying: it writes the original facade's properties
            // back onto the node named by the new facade, reversing a template replacement.
            if (inUndoRedo && !isUndoRedoPaused)
            {
                Cursor.Current = Cursors.WaitCursor;

                var drawEnabled = ApplicationDelegate.DrawEnabled;
                if (drawEnabled)
                {
                    ApplicationDelegate.DrawEnabled = false;
                }

                try
                {
                    //editing window may have locked original image
                    //need to refresh image so we are sure not locked.
                    EditManagerBase.Current.DisableEditing();

                    // The existing node is reused (looked up by the new facade's id), and clearing
                    // its View makes it redraw with the restored content.
                    INode replaceNode = StoryFileManager.CurrentStory.Nodes.FindById(newFacade.NodeId);
                    ((IDrawableNode)replaceNode).View = null;

                    IMeasure newMeasure = replaceNode as IMeasure;

                    //reverse all base properties.
                    newMeasure.Name = originalFacade.Name;
                    newMeasure.ModelName = originalFacade.ModelName;
                    newMeasure.ModelId = originalFacade.ModelId;
                    newMeasure.PageXML = originalFacade.PageXml;
                    newMeasure.Image = originalFacade.Image;
                    newMeasure.Audio = originalFacade.Audio;
                    newMeasure.ProductionNotes = originalFacade.ProductionNotes;

                    //clear existing resources
                    newMeasure.ClearResources();
                    // Resources are recreated as new binaries from the original facade's
                    // BinaryFacades; a Create call that returns null is skipped.
                    List<IBinary> resources = new List<IBinary>(originalFacade.Resources.Count);

                    IBinary binary;

                    foreach (BinaryFacade bf in originalFacade.Resources)
                    {
                        binary = Binary.Create(StoryFileManager.CurrentStory, bf);


                        if (binary != null)
                        {
                            resources.Add(binary);
                        }
                    }
                    newMeasure.AddResources(resources);
                    Cursor.Current = Cursors.Default;

                    StorySelectionManager.Add(replaceNode, true, true);
                }
                finally
                {
                    Cursor.Current = Cursors.Default;

                    ApplicationDelegate.DrawEnabled = drawEnabled;
                    NodeEdgeSetManager.OnCollectionChanged(null);
                }
            }
        }

        /// <summary>
        /// The controller is fetched from the current application manager on every access and never
        /// cached, and so are inUndoRedo and isUndoRedoPaused below.
        /// </summary>
        private static UndoController undoController
        {
            get
            {
                return ApplicationManagerBase.Current.UndoController;
            }
        }

        private static bool inUndoRedo
        {
            get { return undoController.InUndoRedo; }
        }

        private static bool isUndoRedoPaused
        {
            get { return undoController.Paused; }
        }

        /// <summary>
        /// Get a special format for name containing the modelname and node.Id.
        /// If no name is found a simple name is formatted.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        private static string GetFormattedAliasName(string name, int id)
        {
            // Example: ("Quiz", 12) gives "Quiz 12"; a null or empty name gives "Unnamed 12".
            if (string.IsNullOrEmpty(name))
            {
                name = "Unnamed";
            }

            return string.Format("{0} {1}", name, id);
        }

        /// <summary>
        /// Points the node's incoming edge at moveTo and returns a snapshot taken before the
        /// change, so callers can record the old link for undo. A node without an incoming edge (a
        /// root) returns null and nothing changes.
        /// </summary>
        private static EdgeFacade ReassignEdgesToNode(INode moveFrom, INode moveTo)
        {
            EdgeFacade headEdgeFacade = null;
            if (moveFrom.EdgeTo != null)
            {
                headEdgeFacade = new EdgeFacade(moveFrom.EdgeTo);
                moveFrom.EdgeTo.NodeIdTo = moveTo.NodeId;
            }

            return headEdgeFacade;
        }

        /// <summary>
        /// Moves the source of every outgoing edge of moveFrom to moveTo and returns snapshots
        /// taken before each change; a node with no successors returns an empty collection.
        /// </summary>
        private static Collection<EdgeFacade> ReassignEdgesFromNode(INode moveFrom, INode moveTo)
        {
            Collection<EdgeFacade> tailEdgeFacade = new Collection<EdgeFacade>();

            EdgeFacade edgeFacade = null;
            foreach (IEdge edge in moveFrom.EdgesFrom)
            {
                edgeFacade = new EdgeFacade(edge);
                tailEdgeFacade.Add(edgeFacade);
                edge.NodeIdFrom = moveTo.NodeId;
            }

            return tailEdgeFacade;
        }


        #region SET MODELS TO MEASURE

        /// <summary>
        /// Adds the model's default resources to the page as binaries in the page's story. When a
        /// created binary's name differs from the resource name, every occurrence of the old name
        /// in PageXML is replaced. Example: "bg.png" created as "bg1.png" makes the XML refer to
        /// "bg1.png".
        /// </summary>
        private static void SetModelResources(IMeasure measure, ModelDTO modelDTO)
        {
            List<ResourceDTO> modelDTOResources = new List<ResourceDTO>(modelDTO.DefaultResources.Count);
            modelDTOResources.AddRange(modelDTO.DefaultResources);

            IBinary binary;
            foreach (ResourceDTO resource in modelDTOResources)
            {
                binary = Binary.Create(measure.Story, resource.Name, new BinaryReference(resource.ResourceItem), true);
                if (binary != null)
                {
                    //if the current measure.Resources.Name has changed,
                    //the measure.PageXML needs to be updated to point to the new name
                    if (!resource.Name.Equals(binary.Name, StringComparison.InvariantCultureIgnoreCase))
                    {
                        measure.PageXML = measure.PageXML.Replace(resource.Name, binary.Name);
                    }
                    measure.AddResource(binary);
                }
            }
        }

        #region Refine Implementation

        /* It sets new edges of the tail to the head. */
        private static void reassignEdgesOfCutSelection(INode headNode, List<INode> tailNodes)
        {
            // Closes the gap left by a cut run, in the same way as the inline block in
            // PasteCutSelection. The head's incoming edge is pointed at the first successor of a
            // tail, extra successors get new edges from the head's source, the tails' outgoing
            // edges are deleted, and the head edge is deleted when no tail had successors.
            IEdge edgeFromHead = headNode.EdgeTo;
            int edges;
            List<IEdge> edgesFromTail = null;

            bool createEdge = true;

            foreach (INode tNode in tailNodes)
            {
                if (tNode != null)
                {
                    edgesFromTail = new List<IEdge>(tNode.EdgesFrom);
                }
                else
                {
                    edgesFromTail = new List<IEdge>(0);
                }
                edges = edgesFromTail.Count;
                IEdge firstEdge = null;
                if (edgesFromTail.Count > 0)
                {
                    createEdge = false;
                    firstEdge = edgesFromTail[0];
                    if (edgeFromHead != null)
                    {
                        //reset first EdgeFacade
                        edgeFromHead.NodeIdTo = firstEdge.NodeTo.NodeId;
                        for (int t = 1; t < edges; t++)
                        {
                            IEdge nextEdge = edgesFromTail[t];
                            //should create a new EdgeFacade from the head of the cut to the tail NodeEdgeSet
                            BuildEdge(edgeFromHead.NodeFrom, nextEdge.NodeIdTo, EdgeType.NextEdge);
                        }
                    }
                }
            }

            //remove all retained references to these edges.
            if (tailNodes != null)
            {
                foreach (INode node in tailNodes)
                {
                    //delete all edges link to chapterParent
                    foreach (IEdge edge in node.EdgesFrom)
                    {
                        edge.Delete();
                    }
                }
            }

            //only reattach edges to hotSpotNodeEdgeSet if 
            //create edge is true. otherwise we cannot be sure the
            //NodeIdFrom, NodeFacadeIdTo is a valid node reference for the 
            //EdgeFacade.
            if (createEdge && edgeFromHead != null)
            {
                edgeFromHead.Delete();
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// Positions a new node among the anchor's successors using the direction on
        /// HotSpotManager's current node. Down with more than one successor puts it in the middle:
        /// with 3 siblings, maxDO becomes 4 and middle = ceil(4 / 2) = 2. DownLeft puts it first
        /// and DownRight appends it. Down with at most one successor was already spliced and needs
        /// no change.
        /// </summary>
        private static void updateDisplayOrder(INode selectedNodeEdgeSet, INode newNodeEdgeSet)
        {
            if (!inUndoRedo)
            {
                switch (HotSpotManager.HotSpotNodeEdgeSet.HotSpot)
                {
                    case HotSpot.Down:
                        if (selectedNodeEdgeSet.EdgesFrom.Count > 1)
                        {
                            //store the new value that is going to be overwritten.
                            int maxDO = newNodeEdgeSet.Siblings.Count;

                            //set to the middle if DisplayOrder + 1.
                            int middle = (int)Math.Ceiling((decimal)++maxDO / 2);

                            NodeEdgeSetManager.InsertAtDisplayOrder(newNodeEdgeSet, middle);
                        }

                        break;

                    case HotSpot.DownLeft:
                        NodeEdgeSetManager.InsertAtDisplayOrder(newNodeEdgeSet, 1);

                        break;

                    case HotSpot.DownRight:
                        NodeEdgeSetManager.AddToDisplayOrder(newNodeEdgeSet);

                        break;
                }
            }
            else
            {
                //Redo - Add to end of display order
                int maxDO = newNodeEdgeSet.Siblings.Count;
                if (newNodeEdgeSet.DisplayOrder > maxDO)
                {
                    NodeEdgeSetManager.AddToDisplayOrder(newNodeEdgeSet);
                }
                else
                {
                    NodeEdgeSetManager.InsertAtDisplayOrder(newNodeEdgeSet, newNodeEdgeSet.DisplayOrder);
                }
            }
        }

        private static bool removeNonContinuousItems(INode selectedNodeEdgeSet)
        {
            // With no anchor nothing is trimmed and the caller continues. With several connected
            // groups selected, the user confirms (No is the default button), and then every
            // selected node outside the anchor's group is removed from the selection.
            if (selectedNodeEdgeSet != null)
            {
                List<List<INode>> rootCollections = NodeEdgeSetManager.GetSelectedRootNodeCollections();
                if (rootCollections.Count > 1)
                {
                    DialogResult dr = MessageBox.Show("Selected pages and/or chapters not continous with selected page/chapter will be removed from selection?\r\n" +
                        "                        Continue?", "Non-Continous Selection", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                    if (dr == DialogResult.No)
                    {
                        return false;
                    }
                }

                List<INode> selectedNodeCollection = null;

                foreach (List<INode> cNodeCollection in rootCollections)
                {
                    if (cNodeCollection.Contains(selectedNodeEdgeSet))
                    {
                        selectedNodeCollection = cNodeCollection;
                        break;
                    }
                }

                // If the anchor belongs to none of the groups, the selection is left as it is.
                if (selectedNodeCollection != null)
                {
                    List<INode> tmpNodeCollection = new List<INode>();
                    tmpNodeCollection.AddRange(StorySelectionManager.SelectedNodeEdgeSets);
                    if (tmpNodeCollection.Count > 0)
                    {
                        foreach (INode n in tmpNodeCollection)
                        {
                            if (!selectedNodeCollection.Contains(n))
                            {
                                StorySelectionManager.Remove(n.NodeId);
                            }
                        }
                    }
                }
            }

            return true;
        }


        #region Sequence(Chapter) methods

        /// <summary>
        /// Creates the chapter from the facade. A default first page from the user's preferred
        /// model is added only when requested and the facade has no node id, so a chapter rebuilt
        /// from a recorded facade does not get an extra page.
        /// </summary>
        private static INode BuildChapter(SequenceFacade facade, bool createDefaultMeasure)
        {
            if (facade == null)
            {
                throw new ArgumentNullException("facade");
            }

            Sequence sequence = new Sequence(StoryFileManager.CurrentStory, facade);

            if (createDefaultMeasure)
            {
                MeasureFacade measureFacade = null;

                if (facade.NodeId == 0)
                {
                    measureFacade = new MeasureFacade();
                }

                if (measureFacade != null)
                {
                    measureFacade.ParentId = ((INode)sequence).NodeId;
                    measureFacade.ModelId = UserPreferencesManager.DefaultSelectedModelId;

                    BuildMeasure(measureFacade);
                }
            }

            return sequence;
        }

        #endregion

        #region Measure methods

        /// <summary>
        /// Creates a page from the facade. A new facade (node id 0) or one without page XML is
        /// filled from its model, and an unknown model throws. In that case the page is renamed
        /// "ModelName id" whenever its assigned id differs from the facade's, and the model's
        /// default resources are added. Example: a new facade with id 0 built as node 17 from model
        /// Quiz is named "Quiz 17".
        /// </summary>
        private static INode BuildMeasure(MeasureFacade facade)
        {
            if (facade == null)
            {
                throw new ArgumentNullException("facade");
            }

            ModelDTO modelDTO = null;
            //If a node is new or page xml was not passed
            //query the default page xml from the DB.
            if (facade.NodeId == 0 || facade.PageXml == null || facade.PageXml.Length == 0)
            {
                modelDTO = ModelDTO.Get(facade.ModelId);

                if (modelDTO == null)
                {
                    throw new StoryEditServiceException(string.Format("Could not find Model with Id {0}", facade.ModelId));
                }

                facade.ModelName = modelDTO.Name;
                facade.PageXml = modelDTO.PageXML;
                facade.Image = modelDTO.LargeIcon;
            }

            //build the measure.
            var measure = new Measure(StoryFileManager.CurrentStory, facade);

            //restore resources
            if (modelDTO != null)
            {
                //if nodeId produced from the model
                //is different than nodeid inside the facade
                //then rename the measure
                if (measure.NodeId != facade.NodeId)
                    measure.Name = GetFormattedAliasName(modelDTO.Name, measure.NodeId);

                SetModelResources(measure, modelDTO);
            }

            return measure;
        }

        #endregion

        #region Edge methods

        /// <summary>
        /// Recreates an edge from a snapshot facade, keeping the ends recorded in it.
        /// </summary>
        private static IEdge BuildEdge(IStory story, EdgeFacade edgeFacade)
        {
            IEdge edge = new Edge(story, edgeFacade);

            return edge;
        }

        /// <summary>
        /// An existing edge from fromNode to the target is reused with its type set, so repeated
        /// calls for the same pair never create duplicate connections; otherwise a new edge is
        /// created in the node's story.
        /// </summary>
        private static IEdge BuildEdge(INode fromNode, int toNodeId, EdgeType edgeType)
        {
            IEdge edgeObj = fromNode.Story.Connections.FirstOrDefault(v => v.NodeFrom == fromNode && v.NodeIdTo == toNodeId);

            if (edgeObj != null)
            {
                edgeObj.EdgeTypeId = (int)edgeType;

                return edgeObj;
            }
            return new Edge(fromNode.Story, fromNode.NodeId, toNodeId, edgeType);
        }

        #endregion

        /// <summary>
        /// Deletes the trimmed selection. A delete is refused when it would remove the top-floor
        /// root and leave several roots. Nodes are deleted one by one in reverse layout order
        /// inside a "Delete Selection" compound, and each affected floor is checked afterwards:
        /// several roots there mark the delete as failed, and the compound is rolled back.
        /// </summary>
        public static void Delete()
        {
            if (!IsDeleteAllowed && !inUndoRedo)
            {
                return;
            }

            INode selectedNodeEdgeSet = HotSpotManager.HotSpotNodeEdgeSet;
            var removeNonContinuous = removeNonContinuousItems(selectedNodeEdgeSet);

            if (removeNonContinuous)
            {
                if (StorySelectionManager.Count == 0)
                {
                    return;
                }

                // Works on the top floor: selected top-floor nodes are removed from the list, and
                // the remaining ones are checked for several roots.
                List<INode> rootNodesGlobal = NodeEdgeSetManager.GetAllNodesAtZLevel(0);

                bool isExistingNodeRootNode = false;
                foreach (INode nodeToRemove in StorySelectionManager.SelectedNodeEdgeSets)
                {
                    if (rootNodesGlobal.Contains(nodeToRemove))
                    {
                        if (!isExistingNodeRootNode && nodeToRemove.IsRoot)
                        {
                            isExistingNodeRootNode = true;
                        }

                        rootNodesGlobal.Remove(nodeToRemove);
                    }
                }

                List<INode> rootNodesAfterDeletingSelection = NodeEdgeSetManager.GetRootNodes(rootNodesGlobal);

                if (rootNodesAfterDeletingSelection.Count > 1)
                {
                    if (isExistingNodeRootNode)
                    {
                        MessageBox.Show("Delete will result in multiple roots please reselect and try again.",
                                        "Invalid Selection",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Hand);
                        return;
                    }
                }

                bool deleted = false;


                var drawEnabled = ApplicationDelegate.DrawEnabled;
                bool commandCreated = false;

                if (drawEnabled)
                {
                    ApplicationDelegate.DrawEnabled = false;
                }

                try
                {
                    //dont delete the root node until all of it's
                    //tail has been deleted.
                    INode[] selectedNodes = new INode[StorySelectionManager.Count];

                    //Reorder the nodeEdge set so that the children are deleted before the 
                    //parents otherwise the database may go out of sync and you may 
                    //not re'attach the edge reference to the original parent.
                    if (StorySelectionManager.Count > 1)
                    {
                        var tmpNodeEdgeCollection =
                            new Collection<INode>(StorySelectionManager.SelectedNodeEdgeSets);

                        if (StoryFileManager.CurrentStory != null)
                        {
                            ReadOnlyCollection<INode> orderedList = StoryFileManager.CurrentStory.Nodes
                                .InLayoutOrder(tmpNodeEdgeCollection);

                            orderedList.CopyTo(selectedNodes, 0);
                        }
                    }
                    else
                    {
                        StorySelectionManager.SelectedNodeEdgeSets.CopyTo(selectedNodes, 0);
                    }

                    // The selection is cleared after the nodes are copied out, so deleted nodes do
                    // not stay selected.
                    StorySelectionManager.Clear();

                    //to keep the original parents that deletions are made on
                    if (!inUndoRedo && !isUndoRedoPaused && selectedNodes.Length > 1)
                    {
                        var deleteSelectionCompound =
                            new StoryCompoundUndo("Delete Selection");

                        undoController.BeginCompoundDo(deleteSelectionCompound);
                        commandCreated = true;
                    }

                    var length = selectedNodes.Length;

                    var originalNodes = new List<int>();

                    //delete from bottom to top
                    for (var i = length - 1; i >= 0; i--)
                    {
                        INode node = selectedNodes[i];

                        //To store original parents that deletions are made on
                        var parentId = node.ParentId;

                        if (!originalNodes.Contains(parentId))
                        {
                            originalNodes.Add(parentId);
                        }

                        // An exception from one node counts as a failed delete; the loop stops at
                        // the first failure and the compound is rolled back in the finally block.
                        try
                        {
                            deleted = Delete(node);
                        }
                        catch (Exception ex)
                        {
                            ex.PrintStackTrace();
                            deleted = false;
                        }

                        if (deleted == false)
                        {
                            MessageBox.Show("Delete failed rolling back changes.",
                                            "Delete Failed",
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Hand);
                            break;
                        }
                    }

                    if (deleted)
                    {
                        foreach (int nodeId in originalNodes)
                        {
                            // After deleting, each affected floor must still have a single root;
                            // if not, the delete counts as failed and nothing is persisted.
                            var nodePostDelete = NodeEdgeSetManager.GetRootNodes(nodeId);

                            if (nodePostDelete.Count > 1)
                            {
                                deleted = false;
                                MessageBox.Show("Delete resulted in multiple roots nodes,\r\nrolling back changes.",
                                    "Delete Failed",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Hand);
                            }
                        }
                    }

                    if (deleted)
                    {
                        StoryDataService.PersistDataSet();
                    }
                }
                finally
                {
                    if (!inUndoRedo && !isUndoRedoPaused)
                    {
                        if (commandCreated)
                        {
                            var undoCreated = undoController.EndCompoundDo();
                            if (undoCreated && !deleted)
                            {
                                undoController.RollbackUndo();
                            }
                        }
                    }

                    ApplicationDelegate.DrawEnabled = drawEnabled;

                    NodeEdgeSetManager.OnCollectionChanged(null);
                }

            }
        }

        /// <summary>
        /// Deletes one node and returns whether node.Delete succeeded. If the editing node is
        /// selected, the node's id is taken out of the selection, and editing is switched off when
        /// the node being edited is the one deleted. An undo command with a snapshot is recorded
        /// before the delete, and RollbackUndo is called when the delete fails.
        /// </summary>
        public static bool Delete(INode node)
        {
            bool deleted = false;

            var drawEnabled = ApplicationDelegate.DrawEnabled;
            bool commandCreated = false;

            if (drawEnabled)
            {
                ApplicationDelegate.DrawEnabled = false;
            }

            try
            {
                INode nodeEditing = EditManagerBase.Current.EditingNode;

                if (nodeEditing != null)
                {
                    if (StorySelectionManager.Contains(nodeEditing))
                    {
                        StorySelectionManager.Remove(node.NodeId);
                    }

                    //if deleting the currentSelectionToEdit node
                    if (node.NodeId == nodeEditing.NodeId)
                    {
                        EditManagerBase.Current.DisableEditing();
                    }
                }

                if (!inUndoRedo && !isUndoRedoPaused)
                {
                    NodeFacade facade = null;
                    // Anything that is not a Measure is snapshotted as a sequence, and the undo
                    // label follows the facade type.
                    if (node is Measure)
                    {
                        facade = new MeasureFacade(node as IMeasure);
                    }
                    else
                    {
                        facade = new SequenceFacade(node as ISequence);
                    }

                    string actionName = "Delete Page";
                    if (facade is SequenceFacade)
                    {
                        actionName = "Delete Chapter";
                    }
                    UndoDeleteNodeCommand undoDeleteNodeCommand = new UndoDeleteNodeCommand(actionName, facade);
                    undoController.Do(undoDeleteNodeCommand);
                    commandCreated = true;
                }

                // The hotspot is cleared when it sits on the node being deleted, so it does not
                // point at a removed node.
                if (HotSpotManager.HotSpotNodeId == node.NodeId)
                {
                    HotSpotManager.ClearHotSpot();
                }

                deleted = node.Delete();

                // Persisting is left to the outer method while a compound is open, so a multi-node
                // delete writes the data set once after all of its steps.
                if (!undoController.InCompoundDo)
                {
                    StoryDataService.PersistDataSet();
                }
            }
            finally
            {
                if (deleted == false)
                {
                    if (commandCreated)
                    {
                        undoController.RollbackUndo();
                    }
                }

                ApplicationDelegate.DrawEnabled = drawEnabled;

                NodeEdgeSetManager.OnCollectionChanged(null);
            }

            return deleted;
        }

        #endregion

        public static int InsertChapter()
        {
            // When a single node with no successors has a Replace hotspot, the direction becomes
            // Down, so the new chapter is appended after it instead of replacing it.
            if (!NodeEdgeSetManager.IsFloorEmpty(0))
            {
                INode selectedNodeEdgeSet = HotSpotManager.HotSpotNodeEdgeSet;

                //extra condition if hotspot not set but
                //single page selected
                var singlePageSelected = selectedNodeEdgeSet != null &&
                                      selectedNodeEdgeSet.EdgesFrom.Count == 0;

                if(singlePageSelected && selectedNodeEdgeSet.HotSpot == HotSpot.Replace)
                {
                    int nodeId = 0;
                    if (selectedNodeEdgeSet != null)
                    {
                        nodeId = selectedNodeEdgeSet.NodeId;
                    }
                    HotSpotManager.SetHotSpotNodeEdgeSet(nodeId, HotSpot.Down);
                }
            }

            return CreateNewChapter();
        }

        public static int CreateNewChapter()
        {
            var mNewSequenceFacade = new SequenceFacade();

            // The new chapter's facade starts at the default point (0,0).
            mNewSequenceFacade.Location = new Point();
            return CreateNewChapter(mNewSequenceFacade);
        }

        public static int CreateNewChapter(SequenceFacade facade)
        {
            var nodeId = 0;

            // During replay the capability check is skipped, so a recorded chapter can be rebuilt.
            if (!IsNewChapterAllowed && !inUndoRedo)
            {
                return nodeId;
            }

            return NewChapter(facade);
        }

        /// <summary>
        /// Builds one chapter relative to the hotspot. With no hotspot on an empty story, it builds
        /// a root chapter with a default page. A Replace hotspot on an expanded, empty chapter
        /// fills it, and other editable directions insert the chapter beside the anchor with the
        /// same edge rules as pages. The result is the new chapter's id, or 0 when nothing was
        /// built and the compound was rolled back.
        /// </summary>
        private static int NewChapter(SequenceFacade facade)
        {
            var nodeEdgeSetId = 0;

            if (facade == null)
            {
                throw new ArgumentNullException("facade", "Sequence facade cannot be null");
            }

            var drawEnabled = ApplicationDelegate.DrawEnabled;
            if (drawEnabled)
            {
                ApplicationDelegate.DrawEnabled = false;
            }

            // Replace is the default direction when there is no hotspot node.
            HotSpot hotSpot = HotSpot.Replace;

            INode child = null;
            INode node2DOnRight = HotSpotManager.HotSpotNodeEdgeSet;

            try
            {
                if (!undoController.InUndoRedo && !undoController.Paused)
                {
                    var createSequenceCompound =
                        new StoryCompoundUndo("Insert Chapter");

                    undoController.BeginCompoundDo(createSequenceCompound);
                }

                if (node2DOnRight != null)
                {
                    hotSpot = node2DOnRight.HotSpot;
                }

                int nodeEdgeSetCount = 0;
                if (StoryFileManager.CurrentStory != null)
                {
                    nodeEdgeSetCount = StoryFileManager.CurrentStory.Nodes.Count;
                }

                //--1-- - Story is empty - Create default child if not
                //don't know when this scenario would occur but when it does we're ready for it.
                if (node2DOnRight == null && nodeEdgeSetCount == 0)
                {
                    child = BuildChapter(facade, true);
                }
                //--2-- - Story is not empty - hotspot node edge set is set to valid
                else if (node2DOnRight != null &&
                    node2DOnRight.HotSpot != HotSpot.NoEdit)
                {
                    // The chapter joins the anchor's floor unless the Replace case below puts it
                    // inside the anchor.
                    facade.ParentId = node2DOnRight.ParentId;

                    if (node2DOnRight.HotSpot == HotSpot.Replace &&
                        !inUndoRedo)
                    {
                        if (node2DOnRight is IMeasure ||
                            node2DOnRight is ISequence)
                        {
                            HotSpotManager.SetHotSpotNodeEdgeSet(node2DOnRight.NodeId, HotSpot.Down);
                        }
                    }

                    if (node2DOnRight.HotSpot == HotSpot.Replace)
                    {
                        if (node2DOnRight is ISequence &&
                            (node2DOnRight as ISequence).IsExpanded)
                        {
                            if (facade.ParentId != node2DOnRight.NodeId)
                            {
                                // Replace on an expanded chapter places the new chapter inside it,
                                // but only while that chapter has no children.
                                facade.ParentId = node2DOnRight.NodeId;
                            }

                            if (NodeEdgeSetManager.IsFloorEmpty(facade.ParentId))
                            {
                                child = BuildChapter(facade, true);
                            }
                        }
                    }
                    //If the hotspot is not on the node itself then this is a single selection
                    //with a legal hotspot and we just need to insert a chapter where
                    //the selection is.
                    else
                    {
                        if (hotSpot == HotSpot.Left)
                        {
                            //force the new page to be on top.
                            facade.DisplayOrder = node2DOnRight.DisplayOrder;
                            node2DOnRight.DisplayOrder = 1;
                        }

                        child = BuildChapter(facade, true);

                        if (hotSpot == HotSpot.Left && !node2DOnRight.IsRoot)
                        {
                            ReassignEdgesToNode(node2DOnRight, child);
                        }

                        //node to right or chapterParent
                        bool reassignFrom = false;
                        if (hotSpot == HotSpot.Down)
                        {
                            if (!inUndoRedo)
                            {
                                // Down with at most one successor splices the chapter in; during
                                // replay only a chapter recorded at order 1 takes over the
                                // anchor's outgoing edges.
                                if (node2DOnRight.EdgesFrom.Count <= 1)
                                {
                                    reassignFrom = true;
                                }
                            }
                            else
                            {
                                if (child.DisplayOrder == 1 &&
                                     node2DOnRight.EdgesFrom.Count <= 1)
                                {
                                    reassignFrom = true;
                                }
                            }
                        }

                        if (reassignFrom)
                        {
                            ReassignEdgesFromNode(node2DOnRight, child);
                        }

                        IEdge headEdge = null;

                        //connect to head first
                        if (facade.EdgeTo != null && hotSpot != HotSpot.Left)
                        {
                            if (facade.EdgeTo.NodeIdTo != child.NodeId)
                            {
                                facade.EdgeTo.NodeIdTo =
                                    child.NodeId;
                            }

                            if (facade.EdgeTo.NodeIdFrom != node2DOnRight.NodeId)
                            {
                                facade.EdgeTo.NodeIdFrom =
                                    child.NodeId;
                            }

                            headEdge = BuildEdge(StoryFileManager.CurrentStory,
                                                                facade.EdgeTo);
                        }

                        if (headEdge == null)
                        {
                            if (hotSpot != HotSpot.Left)
                            {
                                BuildEdge(node2DOnRight, child.NodeId,
                                                                 EdgeType.NextEdge);
                            }
                            else
                            {

                                BuildEdge(child, node2DOnRight.NodeId,
                                                                                EdgeType.NextEdge);
                            }
                        }

                        if (hotSpot != HotSpot.Left)
                        {
                            updateDisplayOrder(node2DOnRight, child);
                        }
                    }
                }

                // Only a built chapter is recorded, as an insert command that undo can reverse.
                if (!inUndoRedo && !isUndoRedoPaused && (child != null))
                {
                    NodeFacade newNodeFacade = new SequenceFacade(child as ISequence);

                    UndoInsertNodeCommand undoActionCommand =
                        new UndoInsertNodeCommand("Insert Chapter",
                        newNodeFacade);

                    undoController.Do(undoActionCommand);
                }
            }
            finally
            {
                if (!inUndoRedo && !isUndoRedoPaused)
                {
                    var undoCreated = undoController.EndCompoundDo();
                    // When nothing was built, RollbackUndo is called on the closed compound so an
                    // empty step does not stay in the history.
                    if (undoCreated && child == null)
                    {
                        undoController.RollbackUndo();
                    }
                }

                // Persisting happens before the refresh so the new views stay on the drawing
                // surface; the chapter is then selected and its id returned.
                if (child != null)
                {
                    //persist before drawing so that
                    //views are not cleaned off the drawng surface
                    StoryDataService.PersistDataSet();

                    HotSpotManager.ClearHotSpot();
                    StorySelectionManager.Add(child, true, true);

                    ApplicationDelegate.DrawEnabled = drawEnabled;

                    NodeEdgeSetManager.OnCollectionChanged(null);

                    nodeEdgeSetId = child.NodeId;
                }


                ApplicationDelegate.DrawEnabled = drawEnabled;
            }

            return nodeEdgeSetId;
        }

        #endregion
    }
}
