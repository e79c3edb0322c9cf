using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.IO;
using System.Windows.Forms;

using Belnotro.AppCloud;
using Belnotro.Database;
using Belnotro.Domain.Interfaces;
using Belnotro.Domain.Management;
using Belnotro.Main.Management.Domain;
using Belnotro.Main.Management.Draw;
using Belnotro.Main.Management.Edit;
using Belnotro.Main.Model.Domain;
using Belnotro.Main.Service.Application;
using Belnotro.ModelComponentDB.Data;
using Belnotro.Utils;

using FlyAttribute = Belnotro.Main.Model.Domain.Attribute;
using FlyObjective = Belnotro.Main.Model.Domain.Objective;
using FlyAttributeObjectLink = Belnotro.Main.Model.Domain.AttributeObjectLink;

namespace Belnotro.Main.Service.Domain
{
    /// <summary>
    /// convienence methods for working with the StoryDataSet
    /// </summary>
    public static class StoryDataService
    {
        #region local variables

        // all story variables exist solely to support the v1 and v2 SDK
        private static IStory m_story;
        private static List<ComponentDTO> m_outdatedComponents = new List<ComponentDTO>();
        private static List<EffectDTO> m_outdatedEffects = new List<EffectDTO>();

        private static readonly object m_UpdateStoryCategoriesLock = new object();
        private static StoryCategoryCollection sm_storyCategories = null;

        #endregion

        #region MeasureRow Methods
        /// <summary>
        /// Find Measure row by id
        /// </summary>
        /// <param name="measureId">Measure's unique identifier</param>
        /// <returns>returns an existing measure row by id</returns>
        internal static StoryDataSet.MeasureRow FindMeasureRow(int measureId)
        {
            StoryDataSet.MeasureRow row = StoryDataSet.Measure.FindByid(measureId);
            return row;

        }

        /// <summary>
        /// Get a New Measure
        /// </summary>
        /// <returns></returns>
        internal static StoryDataSet.MeasureRow GetNewMeasureRow(StoryDataSet.NodeRow nodeRow)
        {
            StoryDataSet.MeasureRow row = StoryDataSet.Measure.NewMeasureRow();
            // Setting node_type_id changes the node passed in, marking it as a measure node (1).
            nodeRow.node_type_id = 1;
            row.NodeRow = nodeRow;
            // node_id is written only when it differs from the node's id, which linking through
            // NodeRow may already have set.
            if (row.node_id != nodeRow.id)
                row.node_id = nodeRow.id;
            row.alias = String.Empty;
            row.audio = String.Empty;
            row.image = null;
            row.transparency = null;
            row.production_notes = String.Empty;
            row.timing = (byte)1;
            row.xml = String.Empty;
            row.page_model_id = System.Guid.Empty;
            // Both dates share one DateTime.Now value, so a new row's create and modify dates are
            // equal.
            row.create_date = row.modify_date = DateTime.Now;
            return row;

        }

        /// <summary>
        /// Add a Measure to the Story Tables
        /// </summary>
        /// <param name="row"></param>
        internal static void AddMeasureRow(StoryDataSet.MeasureRow row)
        {
            // The node must be in the Node table before the measure. node_id is copied again
            // afterwards, in case the node's id changed when it was added.
            if (row.RowState == DataRowState.Detached)
            {
                //Only add a NodeRow if it does not already exist in the databaase (detached)
                StoryDataService.AddNodeRow(row.NodeRow);

                //set Foreign keys
                row.node_id  = row.NodeRow.id;

                StoryDataSet.Measure.AddMeasureRow(row);
            }
        }

        /// <summary>
        /// Attempt to Delete a Measure Row from the Story Tables
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        internal static bool DeleteMeasureRow(StoryDataSet.MeasureRow row)
        {
            // if the state is not deleted, BeginEdit() will throw an exception
            if (row.RowState != DataRowState.Deleted)
            {
                // Delete only marks an added-then-saved row. A row added since the last accept is
                // removed outright. A second call returns false instead of throwing.
                row.Delete();
                return true;
            }
            return false;
        }

        #endregion

        #region SequenceRow Methods
        /// <summary>
        /// Find Sequence row by id
        /// </summary>
        /// <param name="sequenceId">Sequence's unique identifier</param>
        /// <returns>returns an existing sequence row by id</returns>
        internal static StoryDataSet.SequenceRow FindSequenceRow(int sequenceId)
        {
            StoryDataSet.SequenceRow row = StoryDataSet.Sequence.FindByid(sequenceId);
            return row;

        }

        /// <summary>
        /// Get a New Sequence
        /// </summary>
        /// <returns></returns>
        internal static StoryDataSet.SequenceRow GetNewSequenceRow(StoryDataSet.NodeRow nodeRow)
        {
            StoryDataSet.SequenceRow row = StoryDataSet.Sequence.NewSequenceRow();
            // table node_type_id 1 = Measure, 2 = Sequence
            nodeRow.node_type_id = 2;
            row.NodeRow = nodeRow;
            if (row.node_id != nodeRow.id)
                row.node_id = nodeRow.id;
            row.IsExpanded = false;
            row.name = String.Empty;
            row.description = String.Empty;
            row.create_date = row.modify_date = DateTime.Now;
            return row;

        }

        /// <summary>
        /// Add a Sequence to the Story Tables
        /// </summary>
        /// <param name="row"></param>
        internal static void AddSequenceRow(StoryDataSet.SequenceRow row)
        {
            // Uses the same order as AddMeasureRow: node first, then the foreign key, then the
            // sequence row.
            if (row.RowState == DataRowState.Detached)
            {
                //Only add a NodeRow if it does not already exist in the databaase (detached)
                StoryDataService.AddNodeRow(row.NodeRow);

                //set Foreign keys
                row.node_id = row.NodeRow.id;

                StoryDataSet.Sequence.AddSequenceRow(row);
            }
        }

        /// <summary>
        /// Attempt to Delete a Sequence Row from the Story Tables
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        internal static bool DeleteSequenceRow(StoryDataSet.SequenceRow row)
        {
            // if the state is not deleted, BeginEdit() will throw an exception
            if (row.RowState != DataRowState.Deleted)
            {
                row.Delete();
                return true;
            }
            return false;
        }

        #endregion

        #region NodeRow Methods
        /// <summary>
        /// Find Node row by id
        /// </summary>
        /// <param name="nodeId">Node's unique identifier</param>
        /// <returns>returns an existing node row by id</returns>
        internal static StoryDataSet.NodeRow FindNodeRow(int nodeId)
        {
            StoryDataSet.NodeRow row = StoryDataSet.Node.FindByid(nodeId);
            return row;
            
        }

        /// <summary>
        /// Get a New Node
        /// </summary>
        /// <returns></returns>
        internal static StoryDataSet.NodeRow GetNewNodeRow()
        {
            StoryDataSet.NodeRow row = StoryDataSet.Node.NewNodeRow();
            row.node_type_id = 1;
            // A new node has no parent. It is not root and has display order 1 at position (0,0)
            // until the caller sets these.
            row.Setparent_idNull();
            row.is_root = false;
            row.display_order = 1;
            row.x = row.y = 0;
            row.create_date = row.modify_date = DateTime.Now;
            return row;
            
        }

        /// <summary>
        /// Add a Node to the Story Tables
        /// </summary>
        /// <param name="row"></param>
        internal static void AddNodeRow(StoryDataSet.NodeRow row)
        {
            // Adding is skipped for rows already in a table, so calling Add twice on the same row
            // does nothing.
            if (row.RowState == DataRowState.Detached)
            {
                StoryDataSet.Node.AddNodeRow(row);
            }
        }

        /// <summary>
        /// Attempt to Delete a Node Row from the Story Tables
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        internal static bool DeleteNodeRow(StoryDataSet.NodeRow row)
        {
            // if the state is not deleted, BeginEdit() will throw an exception
            if (row.RowState != DataRowState.Deleted)
            {
                row.Delete();
                return true;
            }
            return false;
        }

        #endregion

        #region EdgeRow Methods
        /// <summary>
        /// Find Edge row by id
        /// </summary>
        /// <param name="edgeId">Edge's unique identifier</param>
        /// <returns>returns an existing edge row by id</returns>
        internal static StoryDataSet.EdgeRow FindEdgeRow(int edgeId)
        {
            StoryDataSet.EdgeRow row = StoryDataSet.Edge.FindByid(edgeId);
            return row;
        }

        /// <summary>
        /// Find Edge row by nodeIdFrom and nodeIdTo
        /// </summary>
        /// <param name="nodeIdFrom">Id of the node the edge starts at</param>
        /// <param name="nodeIdTo">Id of the node the edge ends at</param>
        /// <returns>returns an existing edge row by ids</returns>
        internal static StoryDataSet.EdgeRow FindEdgeRow(int nodeIdFrom, int nodeIdTo)
        {
            StoryDataSet.EdgeRow row = StoryDataSet.Edge.FindByNodeIdFromNodeIdTo(nodeIdFrom, nodeIdTo);
            return row;
        }

        /// <summary>
        /// Get a New Edge
        /// </summary>
        /// <returns></returns>
        internal static StoryDataSet.EdgeRow GetNewEdgeRow()
        {
            StoryDataSet.EdgeRow row = StoryDataSet.Edge.NewEdgeRow();

            row.alias = String.Empty;
            // node_id starts at 0 and the connection is null. The caller sets both before the edge
            // is meaningful.
            row.node_id = 0;
            row.Setconnect_idNull();
            row.edge_type_id = 1;
            row.Setedge_ruleNull();
            row.create_date = row.modify_date = DateTime.Now;
            return row;
        }

        /// <summary>
        /// Add an Edge to the Story Tables
        /// </summary>
        /// <param name="row"></param>
        internal static void AddEdgeRow(StoryDataSet.EdgeRow row)
        {
            if (row.RowState == DataRowState.Detached)
            {
                // Only detached rows are added, so repeated calls are harmless.
                StoryDataSet.Edge.Rows.Add(row);
            }
        }

        /// <summary>
        /// Attempt to Delete an Edge Row from the Story Tables
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        internal static bool DeleteEdgeRow(StoryDataSet.EdgeRow row)
        {
            // if the state is not deleted, BeginEdit() will throw an exception
            if (row.RowState != DataRowState.Deleted)
            {
                row.Delete();
                return true;
            }
            return false;
        }

        #endregion

        #region GridDataRow Methods
        /// <summary>
        /// Find GridDataRow row by id
        /// </summary>
        /// <param name="gridDataId">gridDataId's unique identifier</param>
        /// <returns>returns an existing gridDataId row by id</returns>
        internal static StoryDataSet.GridDataRow FindGridDataRow(System.Guid gridDataId)
        {
            StoryDataSet.GridDataRow row = StoryDataSet.GridData.FindByGridDataId(gridDataId);
            return row;
        }

        /// <summary>
        /// Get a New GridDataRow
        /// </summary>
        /// <returns></returns>
        internal static StoryDataSet.GridDataRow GetNewGridDataRow()
        {
            StoryDataSet.GridDataRow row = StoryDataSet.GridData.NewGridDataRow();
            // A new grid row gets a fresh Guid here, so its key is unique before it is added.
            row.GridDataId = System.Guid.NewGuid();
            row.Data = string.Empty;
            row.CreateDate = row.ModifyDate = DateTime.Now;
            return row;
        }

        /// <summary>
        /// Add GridDataRow to the Story Tables
        /// </summary>
        /// <param name="row"></param>
        internal static void AddGridDataRow(StoryDataSet.GridDataRow row)
        {
            if (row.RowState == DataRowState.Detached)
            {
                StoryDataSet.GridData.Rows.Add(row);
            }
        }

        /// <summary>
        /// Attempt to Delete a GridData Row from the Story Tables
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        internal static bool DeleteGridDataRow(StoryDataSet.GridDataRow row)
        {
            // if the state is not deleted, BeginEdit() will throw an exception
            if (row.RowState != DataRowState.Deleted)
            {
                row.Delete();
                return true;
            }
            return false;
        }

        #endregion

        #region ResourceRow Methods

        /// <summary>
        /// Find Resource row by binaryId and measureId (retrieving existing record if there)
        /// </summary>
        /// <param name="binaryId">Resource's binary unique identifier</param>
        /// <param name="measureId">Resource's measure unique identifier</param>
        /// <returns>an existing resource row by foriegn keys (composite primary key)</returns>
        internal static StoryDataSet.ResourceRow GetResourceRow(int binaryId, int measureId)
        {
            // Both ids must be positive before the lookup. Zero or negative values throw
            // ArgumentOutOfRangeException rather than returning null.
            if (binaryId <= 0)
            {
                throw new ArgumentOutOfRangeException("binaryId", "Binary Id must be greater than 0");
            }

            if (measureId <= 0)
            {
                throw new ArgumentOutOfRangeException("measureId", "Measure Id must be greater than 0");
            }

            StoryDataSet.ResourceRow row = null;

            // check if resource already exists
            row = StoryDataSet.Resource.Find(binaryId, measureId);

            // Create a new resource if null
            if (row == null)
            {
                // create new resource row
                row = StoryDataSet.Resource.NewResourceRow();
                // table resource_type_id 1 = Binary Media
                row.resource_type_id = (int)ResourceType.Runtime;

                // it is possible that someone could have deleted this binary before this method is called...
                StoryDataSet.BinaryRow binary = FindBinaryRow(binaryId);
                // A new resource needs both parent rows present. A missing binary or measure
                // throws StoryDataServiceException instead of producing a dangling row.
                if (binary == null)
                {
                    throw new StoryDataServiceException(String.Format("Binary with Id: {0} not found", binaryId));
                }

                row.BinaryRow = binary;

                // it is possible that someone could have deleted this measure before this method is called...
                StoryDataSet.MeasureRow measure = FindMeasureRow(measureId);
                if (measure == null)
                {
                    throw new StoryDataServiceException(String.Format("Measure with Id: {0} not found", measureId));
                }

                row.MeasureRow = measure;

                // shouldnt have to set this...
                row.create_date = row.modify_date = DateTime.Now;
            }
            // The returned row may be new and detached. It is in the table only after
            // AddResourceRow.
            return row;
        }

        /// <summary>
        /// Add Resource Row to the Story Tables
        /// </summary>
        /// <param name="row"></param>
        internal static void AddResourceRow(StoryDataSet.ResourceRow row)
        {
            // Only a detached row is added. The binary is added first, so binary_id holds the
            // binary's id when the resource row enters the table.
            if (row.RowState == DataRowState.Detached)
            {
                //Only add a BinaryRow if it does not already exist in the databaase (detached)
                StoryDataService.AddBinaryRow(row.BinaryRow);

                //set Foreign keys
                row.binary_id = row.BinaryRow.id;

                StoryDataSet.Resource.AddResourceRow(row);
            }
        }

        /// <summary>
        /// Attempt to Delete a Resource Row from the Story Tables
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        internal static bool DeleteResourceRow(StoryDataSet.ResourceRow row)
        {
            // if the state is not deleted, BeginEdit() will throw an exception
            if (row.RowState != DataRowState.Deleted)
            {
                row.Delete();
                return true;
            }
            return false;
        }

        #endregion
        #region BinaryRow Methods

        /// <summary>
        /// Find binary row by binaryId
        /// </summary>
        /// <param name="binaryId">Binary's unique identifier</param>
        /// <returns>an existing binary row by id</returns>
        internal static StoryDataSet.BinaryRow FindBinaryRow(int binaryId)
        {
            return StoryDataSet.Binary.FindByid(binaryId);
        }

        /// <summary>
        /// Find binary row by binaryName
        /// </summary>
        /// <param name="binaryName">Binary's name</param>
        /// <returns>an existing binary row by name</returns>
        internal static StoryDataSet.BinaryRow FindBinaryRow(string binaryName)
        {
            // the database table does not allow null
            if (binaryName == null)
            {
                // Null is replaced with an empty string, so lookups by name never pass null to
                // FindByName.
                binaryName = String.Empty;
            }
            return StoryDataSet.Binary.FindByName(binaryName);
        }

        /// <summary>
        /// Get a New BinaryRow
        /// </summary>
        /// <returns></returns>
        internal static StoryDataSet.BinaryRow GetNewBinaryRow()
        {
            StoryDataSet.BinaryRow row = StoryDataSet.Binary.NewBinaryRow();
            row.name = String.Empty;
            // description starts as null, while name is an empty string.
            row.description = null;
            row.create_date = row.modify_date = DateTime.Now;
            return row;
        }

        /// <summary>
        /// Add Row to the Story Tables
        /// </summary>
        /// <param name="row"></param>
        internal static void AddBinaryRow(StoryDataSet.BinaryRow row)
        {
            if (row.RowState == DataRowState.Detached)
            {
                // cascade update of the path is required in SDK v2.0.
                // For now I am going to assume that in v1.0.0.0, IBinary.Id doesnt change
                // after AddBinary gets called. 
                StoryDataSet.Binary.Rows.Add(row);
            }
        }

        /// <summary>
        /// Attempt to Delete a Row from the Story Tables
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        internal static bool DeleteBinaryRow(StoryDataSet.BinaryRow row)
        {
            if (row.RowState != DataRowState.Deleted)
            {
                //if the value is in the memory storage remove it so it doesnt persist to next save
                string key = Path.Combine("resources", row.name);
                MemoryStorage.Current.Delete(key);

                // if the state is not deleted BeginEdit() will throw an exception
                row.Delete();
                return true;
            }
            return false;
        }



        #endregion

        #region AttributeRow Methods
        /// <summary>
        /// Find Attribute row by id
        /// </summary>
        /// <param name="attributeId">Attribute's unique identifier</param>
        /// <returns>returns an existing attribute row by id</returns>
        internal static StoryDataSet.AttributeRow FindAttributeRow(int attributeId)
        {
            StoryDataSet.AttributeRow row = StoryDataSet.Attribute.FindByid(attributeId);
            return row;

        }
        #endregion

        #region ObjectiveRow Methods

        /// <summary>
        /// Find objective row by id
        /// </summary>
        /// <param name="objectiveId">Objective's unique identifier</param>
        /// <returns>returns an existing objective row</returns>
        internal static StoryDataSet.ObjectiveRow FindObjectiveRow(int objectiveId)
        {
            StoryDataSet.ObjectiveRow row = StoryDataSet.Objective.FindByid(objectiveId);
            return row;

        }

        /// <summary>
        /// Get a New ObjectiveRow
        /// </summary>
        /// <returns></returns>
        internal static StoryDataSet.ObjectiveRow GetNewObjectiveRow()
        {
            StoryDataSet.ObjectiveRow row = StoryDataSet.Objective.NewObjectiveRow();
            row.name = String.Empty;
            row.description = String.Empty;
            // New objectives start with min and max score 0.
            row.min_score = 0;
            row.max_score = 0;
            row.create_date = row.modify_date = DateTime.Now;
            return row;
        }

        /// <summary>
        /// Add Row to the Story Tables
        /// </summary>
        /// <param name="row"></param>
        internal static void AddObjectiveRow(StoryDataSet.ObjectiveRow row)
        {
            if (row.RowState == DataRowState.Detached)
            {
                StoryDataSet.Objective.AddObjectiveRow(row);
            }
        }

        /// <summary>
        /// Attempt to Delete an Objective Row from the Story Tables
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        internal static bool DeleteObjectiveRow(StoryDataSet.ObjectiveRow row)
        {
            if (row.RowState != DataRowState.Deleted)
            {
                // if the state is not deleted BeginEdit() will throw an exception
                row.Delete();
                return true;
            }
            return false;
        }



        #endregion

        #region AttributeObjectLinkRow Methods
        /// <summary>
        /// Find AttributeObjectLink row by id
        /// </summary>
        /// <param name="attributeObjectLinkId">AttributeObjectLink's unique identifier</param>
        /// <returns>returns an existing AttributeObjectLink row by id</returns>
        internal static StoryDataSet.AttributeObjectLinkRow FindAttributeObjectLinkRow(int attributeObjectLinkId)
        {
            StoryDataSet.AttributeObjectLinkRow row = StoryDataSet.AttributeObjectLink.FindByid(attributeObjectLinkId);
            return row;
        }

        /// <summary>
        /// Get a New AttributeObjectLink
        /// </summary>
        /// <returns></returns>
        internal static StoryDataSet.AttributeObjectLinkRow GetNewAttributeObjectLinkRow()
        {
            StoryDataSet.AttributeObjectLinkRow row = StoryDataSet.AttributeObjectLink.NewAttributeObjectLinkRow();
            row.val = String.Empty;
            row.create_date = row.modify_date = DateTime.Now;
            return row;

        }

        /// <summary>
        /// Add an AttributeObjectLink to the Story Tables
        /// </summary>
        /// <param name="row"></param>
        internal static void AddAttributeObjectLinkRow(StoryDataSet.AttributeObjectLinkRow row)
        {
            if (row.RowState == DataRowState.Detached)
            {
                StoryDataSet.AttributeObjectLink.Rows.Add(row);
            }
        }

        /// <summary>
        /// Attempt to Delete an AttributeObjectLink Row from the Story Tables
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        internal static bool DeleteAttributeObjectLinkRow(StoryDataSet.AttributeObjectLinkRow row)
        {
            // if the state is not deleted, BeginEdit() will throw an exception
            if (row.RowState != DataRowState.Deleted)
            {
                row.Delete();
                return true;
            }
            return false;
        }
        #endregion

        #region EdgeRuleLinkRow Methods
        /// <summary>
        /// Find EdgeRuleLink row by id
        /// </summary>
        /// <param name="edgeRuleLinkId">EdgeRuleLink's unique identifier</param>
        /// <returns>returns an existing EdgeRuleLink row by id</returns>
        internal static StoryDataSet.EdgeRuleLinkRow FindEdgeRuleLinkRow(int edgeRuleLinkId)
        {
            StoryDataSet.EdgeRuleLinkRow row = StoryDataSet.EdgeRuleLink.FindByid(edgeRuleLinkId);
            return row;
        }

        /// <summary>
        /// Get a New EdgeRuleLink
        /// </summary>
        /// <returns></returns>
        internal static StoryDataSet.EdgeRuleLinkRow GetNewEdgeRuleLinkRow()
        {
            StoryDataSet.EdgeRuleLinkRow row = StoryDataSet.EdgeRuleLink.NewEdgeRuleLinkRow();

            row.val = String.Empty;
            // New rule links start with evaluation order 0 and no parentheses.
            row.eval_order = 0;
            row.left_parens = 0;
            row.right_parens = 0;
            row.create_date = row.modify_date = DateTime.Now;
            return row;
        }

        /// <summary>
        /// Add an EdgeRuleLink to the Story Tables
        /// </summary>
        /// <param name="row"></param>
        internal static void AddEdgeRuleLinkRow(StoryDataSet.EdgeRuleLinkRow row)
        {
            if (row.RowState == DataRowState.Detached)
            {
                StoryDataSet.EdgeRuleLink.Rows.Add(row);
            }
        }

        /// <summary>
        /// Attempt to Delete an EdgeRuleLink Row from the Story Tables
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        internal static bool DeleteEdgeRuleLinkRow(StoryDataSet.EdgeRuleLinkRow row)
        {
            // if the state is not deleted, BeginEdit() will throw an exception
            if (row.RowState != DataRowState.Deleted)
            {
                row.Delete();
                return true;
            }
            return false;
        }
        #endregion

        #region ObjectiveMeasureLinkRow Methods
        /// <summary>
        /// Find ObjectiveMeasureLink row by id
        /// </summary>
        /// <param name="objectiveMeasureLinkId">ObjectiveMeasureLink's unique identifier</param>
        /// <returns>returns an existing ObjectiveMeasureLink row by id</returns>
        internal static StoryDataSet.ObjectiveMeasureLinkRow FindObjectiveMeasureLinkRow(int objectiveMeasureLinkId)
        {
            StoryDataSet.ObjectiveMeasureLinkRow row = StoryDataSet.ObjectiveMeasureLink.FindByid(objectiveMeasureLinkId);
            return row;

        }

        /// <summary>
        /// Get a New ObjectiveMeasureLink
        /// </summary>
        /// <returns></returns>
        internal static StoryDataSet.ObjectiveMeasureLinkRow GetNewObjectiveMeasureLinkRow()
        {
            StoryDataSet.ObjectiveMeasureLinkRow row = StoryDataSet.ObjectiveMeasureLink.NewObjectiveMeasureLinkRow();

            // New link rows start with measure and objective ids of 0 and weight 0. The caller
            // must set real ids.
            row.measure_id = 0;
            row.objective_id = 0;
            row.weight = 0;
            row.create_date = row.modify_date = DateTime.Now;
            return row;
        }

        /// <summary>
        /// Add an ObjectiveMeasureLink to the Story Tables
        /// </summary>
        /// <param name="row"></param>
        internal static void AddObjectiveMeasureLinkRow(StoryDataSet.ObjectiveMeasureLinkRow row)
        {
            if (row.RowState == DataRowState.Detached)
            {
                StoryDataSet.ObjectiveMeasureLink.Rows.Add(row);
            }
        }

        /// <summary>
        /// Attempt to Delete an ObjectiveMeasureLink Row from the Story Tables
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        internal static bool DeleteObjectiveMeasureLinkRow(StoryDataSet.ObjectiveMeasureLinkRow row)
        {
            // if the state is not deleted, BeginEdit() will throw an exception
            if (row.RowState != DataRowState.Deleted)
            {
                row.Delete();
                return true;
            }
            return false;
        }
        #endregion

        #region Legacy Component Import
        private static void ImportLegacyComponents()
        {
            if (StoryDataSet != null)
            {
                ComponentDTO current = null;
                FenriVel.Domain.Framework.Model.Domain.Model.Component serialized = null;
                Dictionary<Guid, byte[]> serializedComponents = StoryData.Instance.GetLegacyComponents();
                byte[] blob = null;
                foreach (Guid componentId in serializedComponents.Keys)
                {
                    // The key comes from the same dictionary, so TryGetValue finds it. The blob is
                    // read through the out parameter.
                    if (serializedComponents.TryGetValue(componentId, out blob))
                    {
                        try
                        {
                            // A blob that fails to deserialize throws here. The empty catch keeps
                            // that from stopping the import of the remaining components.
                            serialized = ComponentSerialization.Deserialize(blob);
                        }
                        catch
                        {
                        }

                        if (serialized != null)
                        {
                            current = ComponentDTO.Get(componentId);

                            // A legacy component is saved locally only when no local copy exists
                            // or the local ComponentVersion is lower. Equal or newer local
                            // versions are left alone. For example, local 3 and serialized 4 is
                            // saved, while local 4 and serialized 4 is skipped.
                            if (current == null || current.ComponentVersion < serialized.ComponentVersion)
                            {
                                ComponentDTO component = new ComponentDTO(serialized);
                                component.Save();
                            }
                        }
                    }
                }
            }
        }


        #endregion
        #region PageModel Outdated Components Methods

        /// <summary>
        /// Does the story have components with versions outdated compared to the components in the local database?
        /// </summary>
        /// <returns></returns>
        public static bool HasOutDatedComponents
        {
            // Both flags reflect the last InitializeStoryNodes run and stay false until a story is
            // loaded.
            get { return m_outdatedComponents.Count > 0; }
        }

        /// <summary>
        /// Does the story have effects with versions outdated compared to the effects in the local database?
        /// </summary>
        /// <returns></returns>
        public static bool HasOutDatedEffects
        {
            get { return m_outdatedEffects.Count > 0; }
        }

        /// <summary>
        /// List of outdated components discovered while parsing PageXML.
        /// </summary>
        /// <returns></returns>
        public static System.Collections.ObjectModel.ReadOnlyCollection<ComponentDTO> OutDatedComponents
        {
            // Read-only views over the internal lists. They reflect later rebuilds, because the
            // lists are cleared and refilled rather than replaced.
            get { return m_outdatedComponents.AsReadOnly(); }
        }

        /// <summary>
        /// List of outdated effects discovered while parsing PageXML.
        /// </summary>
        /// <returns></returns>
        public static System.Collections.ObjectModel.ReadOnlyCollection<EffectDTO> OutDatedEffects
        {
            get { return m_outdatedEffects.AsReadOnly(); }
        }


        #endregion

        #region event methods
        /// <summary>
        /// Triggered when the collection of story categories has been updated.
        /// </summary>
        public static event EventHandler StoryCategoriesChanged;
        private static void OnStoryCategoriesChanged()
        {
            // Handlers get a null sender, since the class is static.
            if (StoryCategoriesChanged != null)
            {
                StoryCategoriesChanged(null, EventArgs.Empty);
            }
        }
        #endregion

        #region public methods
        /// <summary>
        /// Add/remove Story Categories from the available collection of story categories.
        /// </summary>
        /// <param name="list"></param>
        public static void UpdateStoryCategories(IEnumerable<Category> list)
        {
            lock (m_UpdateStoryCategoriesLock)
            {
                // The existing collection is cleared in place rather than replaced, so code
                // holding a reference from StoryCategories sees the new contents.
                if (sm_storyCategories != null)
                {
                    sm_storyCategories.Clear();
                }
                else
                {
                    sm_storyCategories = new StoryCategoryCollection();
                }

                foreach (Category category in list)
                {
                    // Only story-type categories with a non-empty ClientGuid are kept. Guid is a
                    // value type, so the null check is always true.
                    if (category.ClientGuid != null && category.ClientGuid != Guid.Empty && category.ItemType == ItemType.Story)
                        sm_storyCategories.Add(category);
                }
                // The event is raised inside the lock, so handlers run before another update can
                // begin. A handler that calls UpdateStoryCategories on another thread and waits
                // for it will deadlock.
                OnStoryCategoriesChanged();
            }
        }


        /// <summary>
        /// A valid Story Categories collection that contains valid story categories
        /// for asset creation and management. 
        /// </summary>
        public static StoryCategoryCollection StoryCategories
        {
            get
            {
                if (sm_storyCategories == null)
                {
                    // Before the first update, each call returns a new empty collection. Items
                    // added to it are not kept.
                    return new StoryCategoryCollection();
                }
                return sm_storyCategories;
            }

        }

        /// <summary>
        /// Set the current StoryDatabase
        /// </summary>
        /// <param name="story"></param>
        /// <param name="storyDatabaseFile"></param>
        /// <returns>true if the database could be set without exception</returns>
        public static bool SetStoryDatabase(IStory story, string storyDatabaseFile)
        {
            if (story == null)
            {
                throw new ArgumentNullException("story");
            }

            // The story is stored before the database is set. InitializeStoryBinaryCollection,
            // InitializeStoryNodes and the link managers all read m_story during FillDataSet.
            m_story = story;

            // Recall that Story Data is a lazy loader class that will initialize when accessed.
            // Reset is only called when it has already been created, so that a previously
            // loaded story is released before the new database is assigned.

            if (StoryData.IsCreated)
            {
                // Releases a previously loaded story before the new file is assigned. Reset is
                // skipped when StoryData has never been created, because touching Instance would
                // create it.
                StoryData.Reset();
            }

            // On false, FillDataSet is not run. m_story already points at the new story, but its
            // nodes, connections and resources are left as they were.
            if (StoryData.Instance.SetStoryDatabase(storyDatabaseFile))
            {
                // once the database is setup, we initialize the current database
                FillDataSet();

                // We are done with all the heavy initialization of the story.
                ApplicationDelegate.ApplicationStatus = ApplicationStatus.Normal;

                return true;
            } 
            else 
            {
                return false;
            }
        }

        /// <summary>
        /// Get the current StoryDatabaseFile where the data is persisted
        /// </summary>
        /// <returns>the DB file</returns>
        public static string StoryDatabaseFile
        {
            get
            {
                return StoryData.Instance.StoryDatabaseFile;
            }
        }

        /// <summary>
        /// Close the database and prepare for a new story
        /// </summary>
        public static void Close()
        {
            // clear data storage first to make certain 
            // that new dataset doesnt revert back to old stuff
            MemoryStorage.Current.Clear();

            // if the database has already been exposed, we want to reset the validation
            // managers right away so that enums and validation are reset
            if (StoryDataSet != null)
            {
                // ResetManagers runs only when the dataset exists. Checking StoryDataSet does not
                // create StoryData, because the property tests IsCreated first.
                ResetManagers();
            }
        }

        /// <summary>
        /// Returns the Version of the Story File that is loaded.
        /// If a story has not been loaded the returned value will be 0.0.0
        /// </summary>
        public static Version DatabaseVersion
        {
            get
            {
                if (StoryData.IsCreated)
                {
                    return StoryData.Instance.DatabaseVersion;
                }
                else
                {
                    // this is just to be more defensive and allow callers to not check for null
                    return new Version(0, 0, 0, 0);
                }
            }
        }

        /// <summary>
        /// Read all the data from the database tables into memmory.
        /// </summary>
        private static void FillDataSet()
        {
            // Protect from event handlers triggering inappropriately
            bool isInitalizing = ApplicationDelegate.IsInitializing;
            // Saves the caller's IsInitializing value so the finally block can restore it rather
            // than force it to false. Event handlers check this flag, so it stays true while rows
            // are filled and models are rebuilt, and stays true after return if the caller was
            // itself initializing.
            ApplicationDelegate.IsInitializing = true;

            // The finally block always sets the status back to Normal and restores the
            // initializing flag, even when filling, importing or persisting throws.
            try
            {
                // set up managers to handle the work of assigning and validating models
                ResetManagers();

                // populate the dataset
                StoryData.Instance.FillDataSet();

                // import legacy components to components db
                if (DatabaseVersion < new Version(2, 0, 0, 0))
                {
                    ImportLegacyComponents();
                }

                // initialize all managers for story access
                InitializeManagers();

                // immediately persist the upgrade changes back to disk
                StoryData.Instance.PersistDataSet();
            }
            finally
            {
                // We are done with all the heavy initialization of the story.
                ApplicationDelegate.ApplicationStatus = ApplicationStatus.Normal;

                // release control of events
                ApplicationDelegate.IsInitializing = isInitalizing;
            }
        }

        /// <summary>
        /// Write all the data back to the database file.
        /// NOTE: Updates to binary, and resource tables are done 
        /// during the save application delegate (when save button is clicked)
        /// </summary>
        public static void PersistDataSet()
        {
            // Nothing is written when no story is loaded or the dataset has no pending changes.
            // IsCreated is tested first, so HasChanges is never called on a null dataset.
            if ((StoryData.IsCreated) && (StoryDataSet.HasChanges()))
            {
                // The status is set to Saving here, and this method never resets it.
                ApplicationDelegate.ApplicationStatus = ApplicationStatus.Saving;
                try
                {
                    StoryData.Instance.PersistDataSet();
                }
                catch (StoryDatabaseException sdex)
                {
                    // Both catches wrap the exception in StoryDataServiceException with the same
                    // message. Callers catch a single type and can read the original from
                    // InnerException.
                    throw new StoryDataServiceException("Error Persisting Story data to Disk.", sdex);
                }
                catch (Exception ex)
                {
                    throw new StoryDataServiceException("Error Persisting Story data to Disk.", ex);
                }
            }
        }

        /// <summary>
        /// Resets/clears all managers needed for story validation and internal tracking.
        /// </summary>
        private static void ResetManagers()
        {
            // story edit
            // this is now legacy, but is useful to make sure that nothing gets left around
            StorySelectionManager.Reset();
            ClipboardManager.Clear();

            // story display
            Object2DManager.Reset();
            HotSpotManager.Reset();

            // data managers
            GridDataManager.Reset();
            AttributeObjectLinkManager.Reset();
            ObjectiveMeasureLinkManager.Reset();
            ObjectiveManager.Reset();
            AttributeManager.Reset();
        }

        private static void InitializeManagers()
        {
            // story
            StorySelectionManager.Reset();
            // InitializeManagers repeats these resets so it can run on its own after ResetManagers
            // without leaving state from an earlier load.
            ClipboardManager.Clear();
            Object2DManager.Reset();
            HotSpotManager.Reset();
            // Binaries are loaded before nodes and connections, so resources exist in m_story when
            // measures and edges are built.
            InitializeStoryBinaryCollection();
            InitializeStoryNodes();
            InitializeStoryConnections();
            // data managers
            InitializeAttributeManager();
            InitializeObjectiveManager();
            InitializeObjectiveMeasureLinkManager();
            InitializeAttributeObjectLinkManager();
            InitializeGridDataManager();
        }

        #endregion

        #region private methods

        #region local story initialization methods
        /// <summary>
        /// Initialize the local story model elements of the story to reflect current data
        /// </summary>
        private static void InitializeStoryBinaryCollection()
        {
            // clear story binaries
            m_story.Resources.Clear();

            // splash/stage skins stuff needs to be imported into our model
            List<StoryDataSet.BinaryRow> skinList = new List<StoryDataSet.BinaryRow>();

            // update model positon
            foreach (StoryDataSet.BinaryRow binaryRow in StoryDataSet.Binary.Rows)
            {
                // Binaries whose name starts with "Skins\" (any case) are kept out of
                // m_story.Resources. They are collected and deleted from the dataset below.
                if (binaryRow.name.StartsWith("Skins\\", StringComparison.InvariantCultureIgnoreCase))
                {
                    skinList.Add(binaryRow);
                }
                else
                {
                    Binary.AddRow(m_story, binaryRow);
                }
            }

            // Resource rows reference their binary, so each skin binary's resource rows are
            // deleted before the binary row itself.
            List<StoryDataSet.ResourceRow> resourceList;
            // delete unwanted resource records from later version
            foreach (StoryDataSet.BinaryRow binaryRow in skinList)
            {
                // Copies the child rows into a list first, because deleting rows while enumerating
                // GetResourceRows' result would change what is being walked.
                resourceList = new List<StoryDataSet.ResourceRow>(binaryRow.GetResourceRows());
                foreach (StoryDataSet.ResourceRow resourceRow in resourceList)
                {
                    resourceRow.Delete();
                }

                // Deleting here only marks the row. It leaves the table when the dataset is
                // persisted, which FillDataSet does right after InitializeManagers.
                binaryRow.Delete();
            }
        }

        /// <summary>
        /// Initialize the local Attribute Manager based on the current Story Data
        /// </summary>
        private static void InitializeAttributeManager()
        {
            // clear attributes
            AttributeManager.Reset();
            IAttribute attribute = null;

            foreach (StoryDataSet.AttributeRow attributeRow in StoryDataSet.Attribute.Rows)
            {
                // update model positon
                attribute = new FlyAttribute(attributeRow);
                AttributeManager.Add(attribute);
            }
        }

        /// <summary>
        /// Initialize the local GridData Manager based on the current Story Data
        /// </summary>
        private static void InitializeGridDataManager()
        {
            // clear grid data
            GridDataManager.Reset();
            IGridData gridData = null;

            foreach (StoryDataSet.GridDataRow gridDataRow in StoryDataSet.GridData.Rows)
            {
                // update model positon
                gridData = new GridData(gridDataRow);

                GridDataManager.AddGridData(gridData);
            }
        }

        /// <summary>
        /// Initialize the local story model elements of the story to reflect current data
        /// </summary>
        private static void InitializeStoryNodes()
        {
            // clear local nodes
            m_story.Nodes.Clear();

            // create a persistent lookup
            Dictionary<Guid, ComponentDTO> componentLookup = new Dictionary<Guid, ComponentDTO>();
            // Builds lookups by Id so each page component check is a dictionary hit. If GetList
            // returns the same Id twice, the first entry wins and later ones are ignored instead
            // of throwing on Add.
            foreach (ComponentDTO component in ComponentDTO.GetList())
            {
                if (!componentLookup.ContainsKey(component.Id))
                {
                    componentLookup.Add(component.Id, component);
                }
            }

            Dictionary<Guid, EffectDTO> effectLookup = new Dictionary<Guid, EffectDTO>();
            foreach (EffectDTO effect in EffectDTO.GetList())
            {
                if (!effectLookup.ContainsKey(effect.Id))
                {
                    effectLookup.Add(effect.Id, effect);
                }
            }

            IMeasure measure = null;
            Version xmlVersion = null;
            ComponentDTO componentDTO = null;
            EffectDTO effectDTO = null;
            
            // The outdated lists are rebuilt from scratch for every loaded story, so
            // HasOutDatedComponents and HasOutDatedEffects describe only the current one.
            m_outdatedComponents.Clear();
            m_outdatedEffects.Clear();

            // update model position
            foreach (StoryDataSet.MeasureRow measureRow in StoryDataSet.Measure)
            {
                // update model positon
                measure = new Main.Model.Domain.Measure(m_story, measureRow);

                if (measure != null)
                {
                    // The version read from the page XML decides the upgrade. Only a lower major
                    // version triggers Upgrade. For example, 1.x against a current major of 2 is
                    // upgraded, while 2.3 against 2.0 is not.
                    xmlVersion = PageXMLParser.GetVersion(measure.PageXML);

                    // upgrade components if possible (logic for thids is contained in the XMLParser class)
                    if (xmlVersion.Major < DomainConstants.CurrentModelBaseVersion.Major)
                        measure.PageXML = PageXMLParser.Upgrade(measure.PageXML);

                    // collect component information from xml ....
                    foreach (ComponentInformation xmlComponent in PageXMLParser.GetComponentInformation(measure.PageXML))
                    {
                        // A component is flagged when the page uses a higher version than the
                        // local database holds. For example, the page uses 5 and the local copy is
                        // 4. Components missing from the local lookup are never flagged. Contains
                        // keeps each DTO in the list only once, even if many pages use it.
                        if (componentLookup.TryGetValue(xmlComponent.Id, out componentDTO)
                            && xmlComponent.Version > componentDTO.ComponentVersion
                            && !m_outdatedComponents.Contains(componentDTO))
                        {
                            m_outdatedComponents.Add(componentDTO);
                        }
                    }

                    foreach (ComponentInformation xmlEffect in PageXMLParser.GetEffectInformation(measure.PageXML))
                    {
                        // Uses the same rule for effects, compared against EffectVersion.
                        if (effectLookup.TryGetValue(xmlEffect.Id, out effectDTO)
                            && xmlEffect.Version > effectDTO.EffectVersion
                            && !m_outdatedEffects.Contains(effectDTO))
                        {
                            m_outdatedEffects.Add(effectDTO);
                        }
                    }

                    // Measures are added to Nodes before sequences, so every page is already in
                    // the story when the sequence models are created.
                    m_story.Nodes.Add(measure);
                }
            }

            ISequence sequence = null;

            // Sequences are built after all measures. Changing this order changes which nodes
            // already exist in m_story when a sequence is constructed.
            foreach (StoryDataSet.SequenceRow sequenceRow in StoryDataSet.Sequence)
            {
                // update model positon
                sequence = new Main.Model.Domain.Sequence(m_story, sequenceRow);

                if (sequence != null) m_story.Nodes.Add(sequence);
            }
        }

        /// <summary>
        /// Initialize the local story model elements of the story to reflect current data
        /// </summary>
        private static void InitializeStoryConnections()
        {
            // clear local connections
            m_story.Connections.Clear();

            IEdge edge = null;

            // update model positon
            foreach (StoryDataSet.EdgeRow edgeRow in StoryDataSet.Edge)
            {
                edge = new Edge(m_story, edgeRow);

                if (edge != null)
                {
                    m_story.Connections.Add(edge);
                }
            }
        }

        /// <summary>
        /// Initialize the local Objective Manager based on the current Story Data
        /// </summary>
        private static void InitializeObjectiveManager()
        {
            // clear Objectives
            if (ObjectiveManager.Objectives.Count > 0)
                ObjectiveManager.Reset();
            IObjective objective = null;

            foreach (StoryDataSet.ObjectiveRow objectiveRow in StoryDataSet.Objective)
            {
                // update model positon
                objective = new FlyObjective(m_story, objectiveRow);
                ObjectiveManager.AddObjective(objective);
            }
        }

        /// <summary>
        /// Initialize the local ObjectiveMeasureLink Manager based on the current Story Data
        /// </summary>
        private static void InitializeObjectiveMeasureLinkManager()
        {
            // clear ObjectiveMeasureLinks
            if (ObjectiveMeasureLinkManager.ObjectiveMeasureLinks.Count > 0)
                ObjectiveMeasureLinkManager.Reset();
            IObjectiveMeasureLink objectiveMeasureLink = null;

            foreach (StoryDataSet.ObjectiveMeasureLinkRow objectiveMeasureLinkRow in StoryDataSet.ObjectiveMeasureLink)
            {
                // update model positon
                objectiveMeasureLink = new ObjectiveMeasureLink(m_story, objectiveMeasureLinkRow);
                ObjectiveMeasureLinkManager.AddObjectiveMeasureLink(objectiveMeasureLink);
            }
        }

        /// <summary>
        /// Initialize the local AttributeObjectLink Manager based on the current Story Data
        /// </summary>
        internal static void InitializeAttributeObjectLinkManager()
        {
            // clear AttributeObjectLinks
            if (AttributeObjectLinkManager.AttributeObjectLinks.Count > 0)
                AttributeObjectLinkManager.Reset();
            IAttributeObjectLink attributeObjectLink = null;

            foreach (StoryDataSet.AttributeObjectLinkRow attributeObjectLinkRow in StoryDataSet.AttributeObjectLink)
            {
                // update model positon
                attributeObjectLink = new FlyAttributeObjectLink(m_story, attributeObjectLinkRow);
                AttributeObjectLinkManager.AddAttributeObjectLink(attributeObjectLink);
            }
        }

        #endregion

        #region protected properties

        /// <summary>
        /// Gets the current StoryDataSet from storyData.
        /// </summary>
        [Obsolete("Fix Me Dana!!! -- Try and make me private")]
        public static StoryDataSet CurrentStoryDataSet
        {
            get
            {
                if (StoryData.IsCreated)
                {
                    // Returns null when StoryData has not been created, instead of creating it.
                    return StoryData.Instance.StoryDataSet;
                }
                else
                {
                    return null;
                }
            }
        }

        private static StoryDataSet StoryDataSet
        {
            get
            {
                if (StoryData.IsCreated)
                {
                    return StoryData.Instance.StoryDataSet;
                }
                else
                {
                    return null;
                }
            }
        }

        #endregion

        #region internal methods

        internal static BinaryReference GetBinaryDataFromBinaryRow(int binaryId)
        {
            // Accessing Instance creates StoryData if it does not exist yet.
            return StoryData.Instance.GetBinaryDataFromBinaryRow(binaryId);
        }

        #endregion

        #region cleanup for v2 skins
        internal static void DeleteSkinningResources()
        {
            // this will get all result
            List<StoryDataSet.ResourceRow> rowListDelete = new List<StoryDataSet.ResourceRow>();

            // Resource type 3 marks skin resources here, while GetResourceRow creates type 1 for
            // binary media.
            int resourceTypeSkinId = 3;
            // find all resources that are skins
            foreach (StoryDataSet.ResourceRow row in CurrentStoryDataSet.Resource.Rows)
            {
                // Rows already marked Deleted are skipped, because reading their columns throws
                // DeletedRowInaccessibleException.
                if (row.RowState != DataRowState.Deleted && row.resource_type_id == resourceTypeSkinId)
                {
                    rowListDelete.Add(row);
                }
            }


            // Deletion happens after the scan, so the Resource table is not changed while it is
            // being enumerated.
            foreach (StoryDataSet.ResourceRow row in rowListDelete)
            {
                StoryDataService.DeleteResourceRow(row);
            }

            // Runs after the skin resources are marked deleted, so binaries used only by skins now
            // count as unused.
            DeleteUnusedBinaries();
        }

        private static void DeleteUnusedBinaries()
        {
            List<StoryDataSet.BinaryRow> rowListUsed = new List<StoryDataSet.BinaryRow>();

            List<StoryDataSet.BinaryRow> rowListUnused = new List<StoryDataSet.BinaryRow>();

            // find all binaries that are in use
            StoryDataSet.BinaryRow binaryRow = null;
            // A binary counts as used if at least one resource row that is not deleted refers to
            // it.
            foreach (StoryDataSet.ResourceRow row in CurrentStoryDataSet.Resource.Rows)
            {
                if (row.RowState != DataRowState.Deleted)
                {
                    binaryRow = row.BinaryRow;

                    if (!rowListUsed.Contains(binaryRow))
                    {
                        rowListUsed.Add(binaryRow);
                    }
                }
            }

            // find all binaryas that are not in usage list
            foreach (StoryDataSet.BinaryRow row in CurrentStoryDataSet.Binary.Rows)
            {
                // Builds the unused list separately before deleting, so the Binary table is not
                // changed during the foreach.
                if (row.RowState != DataRowState.Deleted && !rowListUsed.Contains(row) && !rowListUnused.Contains(row))
                {
                    rowListUnused.Add(row);
                }
            }

            // Note that this method will delete the media from Db, buf if user persists the 
            // story into another file....too bad, its gone
            foreach (StoryDataSet.BinaryRow row in rowListUnused)
            {
                if (row.RowState != DataRowState.Deleted)
                {
                    // Goes through DeleteBinaryRow, which also removes the binary's
                    // "resources\name" entry from memory storage.
                    StoryDataService.DeleteBinaryRow(row);
                }
            }
        }


        #endregion
    }

    #endregion
}
