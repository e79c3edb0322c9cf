#pragma warning disable 1591

namespace Belnotro.Database {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class StoryDataSet : global::System.Data.DataSet {
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class ObjectiveRow : global::System.Data.DataRow {

            /// <summary>
            /// The debugger steps over accessors marked this way. name, description, both scores
            /// and both dates are all read without a null guard, so a DBNull in any of them throws
            /// InvalidCastException.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string name {
                get {
                    return ((string)(this[this.tableObjective.nameColumn]));
                }
                set {
                    this[this.tableObjective.nameColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string description {
                get {
                    return ((string)(this[this.tableObjective.descriptionColumn]));
                }
                set {
                    this[this.tableObjective.descriptionColumn] = value;
                }
            }

            /// <summary>
            /// The byte type limits the score to 0 through 255. An unchecked (byte)300 cast by a
            /// caller stores 44, and a checked cast throws OverflowException before the row is
            /// touched.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public byte min_score {
                get {
                    return ((byte)(this[this.tableObjective.min_scoreColumn]));
                }
                set {
                    this[this.tableObjective.min_scoreColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public byte max_score {
                // Same 0 to 255 range as min_score. Nothing in this class compares max_score with
                // min_score.
                get {
                    return ((byte)(this[this.tableObjective.max_scoreColumn]));
                }
                set {
                    this[this.tableObjective.max_scoreColumn] = value;
                }
            }

            /// <summary>
            /// create_date and modify_date are not guarded against DBNull on any row type in this
            /// file. A row must have both set before they are read.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime create_date {
                get {
                    return ((global::System.DateTime)(this[this.tableObjective.create_dateColumn]));
                }
                set {
                    this[this.tableObjective.create_dateColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime modify_date {
                get {
                    return ((global::System.DateTime)(this[this.tableObjective.modify_dateColumn]));
                }
                set {
                    this[this.tableObjective.modify_dateColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public AttributeObjectLinkRow[] GetAttributeObjectLinkRows() {
                // The relation is looked up by name on every call. When the table has no child
                // relation of this name, an empty array is returned, never null, so the result can
                // always be iterated. No children also gives an empty array.
                if ((this.Table.ChildRelations["Objective_AttributeObjectLink"] == null)) {
                    return new AttributeObjectLinkRow[0];
                }
                else {
                    // Conditions on attributes that refer to this objective. The same empty-array
                    // rule as the other child lookups applies.
                    return ((AttributeObjectLinkRow[])(base.GetChildRows(this.Table.ChildRelations["Objective_AttributeObjectLink"])));
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public EdgeRuleLinkRow[] GetEdgeRuleLinkRows() {
                if ((this.Table.ChildRelations["Objective_EdgeRuleLink"] == null)) {
                    return new EdgeRuleLinkRow[0];
                }
                else {
                    // Rule links that refer to this objective. An objective with none yields an
                    // empty array.
                    return ((EdgeRuleLinkRow[])(base.GetChildRows(this.Table.ChildRelations["Objective_EdgeRuleLink"])));
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ObjectiveMeasureLinkRow[] GetObjectiveMeasureLinkRows() {
                // This relation name has no underscore, unlike the other relation names in this
                // file. The string must match the registered relation name exactly. A mismatch
                // finds no relation, and an empty array comes back silently instead of an error.
                if ((this.Table.ChildRelations["ObjectiveObjectiveMeasureLink"] == null)) {
                    return new ObjectiveMeasureLinkRow[0];
                }
                else {
                    // The cast to ObjectiveMeasureLinkRow[] holds because GetChildRows builds the
                    // array with the child table's row type.
                    return ((ObjectiveMeasureLinkRow[])(base.GetChildRows(this.Table.ChildRelations["ObjectiveObjectiveMeasureLink"])));
                }
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class ObjectiveMeasureLinkRow : global::System.Data.DataRow {
            private ObjectiveMeasureLinkDataTable tableObjectiveMeasureLink;

            /// <summary>
            /// Rows are built only by their table through DataRowBuilder, which is why the
            /// constructor is internal. The typed table is cached once here, so each accessor skips
            /// a cast from the base Table property.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ObjectiveMeasureLinkRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableObjectiveMeasureLink = ((ObjectiveMeasureLinkDataTable)(this.Table));
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int id {
                get {
                    return ((int)(this[this.tableObjectiveMeasureLink.idColumn]));
                }
                set {
                    this[this.tableObjectiveMeasureLink.idColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int measure_id {
                get {
                    return ((int)(this[this.tableObjectiveMeasureLink.measure_idColumn]));
                }
                set {
                    this[this.tableObjectiveMeasureLink.measure_idColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int objective_id {
                get {
                    return ((int)(this[this.tableObjectiveMeasureLink.objective_idColumn]));
                }
                set {
                    this[this.tableObjectiveMeasureLink.objective_idColumn] = value;
                }
            }

            /// <summary>
            /// weight is a byte, so each weight lies in 0 to 255. C# adds bytes as int, so weights
            /// 200 and 100 total 300. Casting that total back to byte without checked stores 44.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public byte weight {
                get {
                    return ((byte)(this[this.tableObjectiveMeasureLink.weightColumn]));
                }
                set {
                    this[this.tableObjectiveMeasureLink.weightColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime create_date {
                get {
                    return ((global::System.DateTime)(this[this.tableObjectiveMeasureLink.create_dateColumn]));
                }
                set {
                    this[this.tableObjectiveMeasureLink.create_dateColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime modify_date {
                get {
                    return ((global::System.DateTime)(this[this.tableObjectiveMeasureLink.modify_dateColumn]));
                }
                set {
                    this[this.tableObjectiveMeasureLink.modify_dateColumn] = value;
                }
            }

            /// <summary>
            /// Returns null when no MeasureRow has a key matching this link.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public MeasureRow MeasureRow {
                get {
                    // The relation name is resolved on each access, so a renamed relation breaks
                    // this accessor only at run time.
                    return ((MeasureRow)(this.GetParentRow(this.Table.ParentRelations["Measure_ObjectiveMeasureLink"])));
                }
                set {
                    // SetParentRow copies the parent's key values into this row's child key
                    // columns. Setting MeasureRow therefore also changes the stored foreign key,
                    // and reading measure_id afterwards shows the parent's key.
                    this.SetParentRow(value, this.Table.ParentRelations["Measure_ObjectiveMeasureLink"]);
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ObjectiveRow ObjectiveRow {
                get {
                    // The name here must stay the same as the one in
                    // ObjectiveRow.GetObjectiveMeasureLinkRows. If only one of them is renamed,
                    // one side of the link stops finding the other.
                    return ((ObjectiveRow)(this.GetParentRow(this.Table.ParentRelations["ObjectiveObjectiveMeasureLink"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["ObjectiveObjectiveMeasureLink"]);
                }
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class ResourceRow : global::System.Data.DataRow {
            private ResourceDataTable tableResource;

            /// <summary>
            /// Caches the typed table so the column properties of ResourceDataTable can be reached
            /// without casting on each access.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ResourceRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableResource = ((ResourceDataTable)(this.Table));
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int id {
                get {
                    return ((int)(this[this.tableResource.idColumn]));
                }
                set {
                    this[this.tableResource.idColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int measure_id {
                get {
                    // Only nullable columns get this try block. Unboxing DBNull.Value to int
                    // throws InvalidCastException, which is rethrown here as StrongTypingException
                    // naming the column and table. A resource may have no measure, so call
                    // Ismeasure_idNull before reading this property.
                    try {
                        return ((int)(this[this.tableResource.measure_idColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'measure_id\' in table \'Resource\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResource.measure_idColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int binary_id {
                get {
                    return ((int)(this[this.tableResource.binary_idColumn]));
                }
                set {
                    this[this.tableResource.binary_idColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int resource_type_id {
                get {
                    return ((int)(this[this.tableResource.resource_type_idColumn]));
                }
                set {
                    this[this.tableResource.resource_type_idColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime create_date {
                get {
                    return ((global::System.DateTime)(this[this.tableResource.create_dateColumn]));
                }
                set {
                    this[this.tableResource.create_dateColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime modify_date {
                get {
                    return ((global::System.DateTime)(this[this.tableResource.modify_dateColumn]));
                }
                set {
                    this[this.tableResource.modify_dateColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public BinaryRow BinaryRow {
                get {
                    return ((BinaryRow)(this.GetParentRow(this.Table.ParentRelations["Binary_Resource"])));
                }
                set {
                    // Assigning a BinaryRow rewrites this resource's key column for the
                    // Binary_Resource relation.
                    this.SetParentRow(value, this.Table.ParentRelations["Binary_Resource"]);
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public MeasureRow MeasureRow {
                get {
                    // When measure_id is DBNull, no MeasureRow can match, and GetParentRow returns
                    // null rather than throwing. Callers must test for null before using the
                    // result.
                    return ((MeasureRow)(this.GetParentRow(this.Table.ParentRelations["Measure_Resource"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Measure_Resource"]);
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ResourceTypeRow ResourceTypeRow {
                get {
                    return ((ResourceTypeRow)(this.GetParentRow(this.Table.ParentRelations["ResourceType_Resource"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["ResourceType_Resource"]);
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Ismeasure_idNull() {
                // True when measure_id holds DBNull. This is the only check that makes reading
                // measure_id or using MeasureRow on this row reliable.
                return this.IsNull(this.tableResource.measure_idColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setmeasure_idNull() {
                // Convert.DBNull is the same value as DBNull.Value. This is the only way to clear
                // measure_id, because the int setter cannot take null. After this call
                // Ismeasure_idNull returns true and MeasureRow returns null.
                this[this.tableResource.measure_idColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class BinaryRow : global::System.Data.DataRow {
            private BinaryDataTable tableBinary;

            /// <summary>
            /// Same pattern as the other row constructors. The typed table reference lives as long
            /// as the row.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal BinaryRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableBinary = ((BinaryDataTable)(this.Table));
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int id {
                get {
                    return ((int)(this[this.tableBinary.idColumn]));
                }
                set {
                    this[this.tableBinary.idColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string name {
                get {
                    // name has no null guard. A DBNull here throws InvalidCastException on read.
                    return ((string)(this[this.tableBinary.nameColumn]));
                }
                set {
                    this[this.tableBinary.nameColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string description {
                get {
                    try {
                        // description is optional on a stored file. Call IsdescriptionNull before
                        // reading, or a DBNull value is rethrown as StrongTypingException.
                        return ((string)(this[this.tableBinary.descriptionColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'description\' in table \'Binary\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableBinary.descriptionColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime create_date {
                get {
                    return ((global::System.DateTime)(this[this.tableBinary.create_dateColumn]));
                }
                set {
                    this[this.tableBinary.create_dateColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime modify_date {
                get {
                    return ((global::System.DateTime)(this[this.tableBinary.modify_dateColumn]));
                }
                set {
                    this[this.tableBinary.modify_dateColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsdescriptionNull() {
                return this.IsNull(this.tableBinary.descriptionColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetdescriptionNull() {
                // This is the only way to clear description to DBNull. It differs from assigning
                // an empty string, which IsdescriptionNull reports as not null.
                this[this.tableBinary.descriptionColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// GetResourceRows returns every resource whose Binary_Resource key matches this row.
            /// It returns an empty array, never null, when there are none or when the relation is
            /// absent.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ResourceRow[] GetResourceRows() {
                if ((this.Table.ChildRelations["Binary_Resource"] == null)) {
                    return new ResourceRow[0];
                }
                else {
                    // The cast to ResourceRow[] holds because GetChildRows builds the array with
                    // the child table's row type.
                    return ((ResourceRow[])(base.GetChildRows(this.Table.ChildRelations["Binary_Resource"])));
                }
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class EdgeRuleLinkRow : global::System.Data.DataRow {
            private EdgeRuleLinkDataTable tableEdgeRuleLink;

            /// <summary>
            /// Caches the typed rule-link table for the column accessors below.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal EdgeRuleLinkRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableEdgeRuleLink = ((EdgeRuleLinkDataTable)(this.Table));
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int id {
                get {
                    return ((int)(this[this.tableEdgeRuleLink.idColumn]));
                }
                set {
                    this[this.tableEdgeRuleLink.idColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int edge_rule_id {
                get {
                    return ((int)(this[this.tableEdgeRuleLink.edge_rule_idColumn]));
                }
                set {
                    this[this.tableEdgeRuleLink.edge_rule_idColumn] = value;
                }
            }

            /// <summary>
            /// conditional_operator is optional on a rule link, unlike relational_operator and val,
            /// which are read unguarded. Read it only after Isconditional_operatorNull returns
            /// false.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string conditional_operator {
                get {
                    try {
                        return ((string)(this[this.tableEdgeRuleLink.conditional_operatorColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'conditional_operator\' in table \'EdgeRuleLink\' is DBNu" +
                                "ll.", e);
                    }
                }
                set {
                    this[this.tableEdgeRuleLink.conditional_operatorColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string relational_operator {
                get {
                    return ((string)(this[this.tableEdgeRuleLink.relational_operatorColumn]));
                }
                set {
                    this[this.tableEdgeRuleLink.relational_operatorColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string val {
                get {
                    return ((string)(this[this.tableEdgeRuleLink.valColumn]));
                }
                set {
                    this[this.tableEdgeRuleLink.valColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int project_id {
                get {
                    try {
                        return ((int)(this[this.tableEdgeRuleLink.project_idColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'project_id\' in table \'EdgeRuleLink\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableEdgeRuleLink.project_idColumn] = value;
                }
            }

            /// <summary>
            /// node_id, edge_id, objective_id and project_id may each be DBNull. A rule link can
            /// point at any subset of node, edge and objective. Test the matching Is...Null method
            /// before reading any of them, or the getter throws StrongTypingException.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int node_id {
                get {
                    try {
                        return ((int)(this[this.tableEdgeRuleLink.node_idColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'node_id\' in table \'EdgeRuleLink\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableEdgeRuleLink.node_idColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int objective_id {
                get {
                    try {
                        return ((int)(this[this.tableEdgeRuleLink.objective_idColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'objective_id\' in table \'EdgeRuleLink\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableEdgeRuleLink.objective_idColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int edge_id {
                get {
                    try {
                        return ((int)(this[this.tableEdgeRuleLink.edge_idColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'edge_id\' in table \'EdgeRuleLink\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableEdgeRuleLink.edge_idColumn] = value;
                }
            }

            /// <summary>
            /// attribute_id, eval_order, left_parens and right_parens have no null guard. A DBNull
            /// in any of them surfaces as a bare InvalidCastException on read, not as
            /// StrongTypingException.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int attribute_id {
                get {
                    return ((int)(this[this.tableEdgeRuleLink.attribute_idColumn]));
                }
                set {
                    this[this.tableEdgeRuleLink.attribute_idColumn] = value;
                }
            }

            /// <summary>
            /// eval_order is stored as a plain int on each link. Nothing in this class sorts by it.
            /// Rows returned by GetEdgeRuleLinkRows must be ordered by this value wherever
            /// evaluation order matters.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int eval_order {
                get {
                    return ((int)(this[this.tableEdgeRuleLink.eval_orderColumn]));
                }
                set {
                    this[this.tableEdgeRuleLink.eval_orderColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int left_parens {
                get {
                    return ((int)(this[this.tableEdgeRuleLink.left_parensColumn]));
                }
                set {
                    this[this.tableEdgeRuleLink.left_parensColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int right_parens {
                get {
                    return ((int)(this[this.tableEdgeRuleLink.right_parensColumn]));
                }
                set {
                    this[this.tableEdgeRuleLink.right_parensColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime create_date {
                get {
                    return ((global::System.DateTime)(this[this.tableEdgeRuleLink.create_dateColumn]));
                }
                set {
                    this[this.tableEdgeRuleLink.create_dateColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime modify_date {
                get {
                    return ((global::System.DateTime)(this[this.tableEdgeRuleLink.modify_dateColumn]));
                }
                set {
                    this[this.tableEdgeRuleLink.modify_dateColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public NodeRow NodeRow {
                get {
                    // GetParentRow returns null when no node matches this row's key, including
                    // when that key is DBNull. This is the normal result for a link that targets
                    // an edge or an objective instead of a node.
                    return ((NodeRow)(this.GetParentRow(this.Table.ParentRelations["Node_EdgeRuleLink"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Node_EdgeRuleLink"]);
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public EdgeRow EdgeRow {
                get {
                    // Same rule as NodeRow. A link without an edge yields null here.
                    return ((EdgeRow)(this.GetParentRow(this.Table.ParentRelations["Edge_EdgeRuleLink"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Edge_EdgeRuleLink"]);
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ObjectiveRow ObjectiveRow {
                get {
                    // Returns null when the link carries no objective. The relation name must
                    // match the one used in ObjectiveRow.GetEdgeRuleLinkRows.
                    return ((ObjectiveRow)(this.GetParentRow(this.Table.ParentRelations["Objective_EdgeRuleLink"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Objective_EdgeRuleLink"]);
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isconditional_operatorNull() {
                return this.IsNull(this.tableEdgeRuleLink.conditional_operatorColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setconditional_operatorNull() {
                this[this.tableEdgeRuleLink.conditional_operatorColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isproject_idNull() {
                return this.IsNull(this.tableEdgeRuleLink.project_idColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setproject_idNull() {
                // Clearing project_id leaves the other optional keys unchanged. Each key column is
                // cleared separately.
                this[this.tableEdgeRuleLink.project_idColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isnode_idNull() {
                return this.IsNull(this.tableEdgeRuleLink.node_idColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setnode_idNull() {
                // Clearing node_id leaves the NodeRow accessor returning null.
                this[this.tableEdgeRuleLink.node_idColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isobjective_idNull() {
                return this.IsNull(this.tableEdgeRuleLink.objective_idColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setobjective_idNull() {
                this[this.tableEdgeRuleLink.objective_idColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isedge_idNull() {
                return this.IsNull(this.tableEdgeRuleLink.edge_idColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setedge_idNull() {
                // Clearing edge_id leaves the EdgeRow accessor returning null.
                this[this.tableEdgeRuleLink.edge_idColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class AttributeObjectLinkRow : global::System.Data.DataRow {
            
            private AttributeObjectLinkDataTable tableAttributeObjectLink;
            
            /// <summary>
            /// Caches the typed table for the column accessors below.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal AttributeObjectLinkRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableAttributeObjectLink = ((AttributeObjectLinkDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int id {
                get {
                    return ((int)(this[this.tableAttributeObjectLink.idColumn]));
                }
                set {
                    this[this.tableAttributeObjectLink.idColumn] = value;
                }
            }

            /// <summary>
            /// conditional_operator may be DBNull. Read it only after Isconditional_operatorNull
            /// returns false.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string conditional_operator {
                get {
                    try {
                        return ((string)(this[this.tableAttributeObjectLink.conditional_operatorColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'conditional_operator\' in table \'AttributeObjectLink\' i" +
                                "s DBNull.", e);
                    }
                }
                set {
                    this[this.tableAttributeObjectLink.conditional_operatorColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string relational_operator {
                get {
                    return ((string)(this[this.tableAttributeObjectLink.relational_operatorColumn]));
                }
                set {
                    this[this.tableAttributeObjectLink.relational_operatorColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string val {
                get {
                    return ((string)(this[this.tableAttributeObjectLink.valColumn]));
                }
                set {
                    this[this.tableAttributeObjectLink.valColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int project_id {
                get {
                    try {
                        return ((int)(this[this.tableAttributeObjectLink.project_idColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'project_id\' in table \'AttributeObjectLink\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableAttributeObjectLink.project_idColumn] = value;
                }
            }
            
            /// <summary>
            /// node_id, edge_id, objective_id and project_id are optional, as on EdgeRuleLinkRow.
            /// Check the Is...Null method first, because a DBNull read throws
            /// StrongTypingException.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int node_id {
                get {
                    try {
                        return ((int)(this[this.tableAttributeObjectLink.node_idColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'node_id\' in table \'AttributeObjectLink\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableAttributeObjectLink.node_idColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int objective_id {
                get {
                    try {
                        return ((int)(this[this.tableAttributeObjectLink.objective_idColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'objective_id\' in table \'AttributeObjectLink\' is DBNul" +
                                "l.", e);
                    }
                }
                set {
                    this[this.tableAttributeObjectLink.objective_idColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int edge_id {
                get {
                    try {
                        return ((int)(this[this.tableAttributeObjectLink.edge_idColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'edge_id\' in table \'AttributeObjectLink\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableAttributeObjectLink.edge_idColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime create_date {
                get {
                    return ((global::System.DateTime)(this[this.tableAttributeObjectLink.create_dateColumn]));
                }
                set {
                    this[this.tableAttributeObjectLink.create_dateColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime modify_date {
                get {
                    return ((global::System.DateTime)(this[this.tableAttributeObjectLink.modify_dateColumn]));
                }
                set {
                    this[this.tableAttributeObjectLink.modify_dateColumn] = value;
                }
            }
            
            /// <summary>
            /// attribute_id, relational_operator, val and both dates are read without a null guard.
            /// A DBNull in any of them throws InvalidCastException.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int attribute_id {
                get {
                    return ((int)(this[this.tableAttributeObjectLink.attribute_idColumn]));
                }
                set {
                    this[this.tableAttributeObjectLink.attribute_idColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public EdgeRow EdgeRow {
                get {
                    // Each of these four parent accessors returns null when no parent row has the
                    // matching key. A condition tied to a node typically yields null for EdgeRow,
                    // and the reverse holds as well.
                    return ((EdgeRow)(this.GetParentRow(this.Table.ParentRelations["Edge_AttributeObjectLink"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Edge_AttributeObjectLink"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ObjectiveRow ObjectiveRow {
                get {
                    return ((ObjectiveRow)(this.GetParentRow(this.Table.ParentRelations["Objective_AttributeObjectLink"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Objective_AttributeObjectLink"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public NodeRow NodeRow {
                get {
                    return ((NodeRow)(this.GetParentRow(this.Table.ParentRelations["Node_AttributeObjectLink"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Node_AttributeObjectLink"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public AttributeRow AttributeRow {
                get {
                    // The attribute parent is reached by a name lookup. A renamed relation makes
                    // this getter return no row rather than fail at compile time.
                    return ((AttributeRow)(this.GetParentRow(this.Table.ParentRelations["Attribute_AttributeObjectLink"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Attribute_AttributeObjectLink"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isconditional_operatorNull() {
                return this.IsNull(this.tableAttributeObjectLink.conditional_operatorColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setconditional_operatorNull() {
                this[this.tableAttributeObjectLink.conditional_operatorColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isproject_idNull() {
                return this.IsNull(this.tableAttributeObjectLink.project_idColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setproject_idNull() {
                this[this.tableAttributeObjectLink.project_idColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isnode_idNull() {
                return this.IsNull(this.tableAttributeObjectLink.node_idColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setnode_idNull() {
                this[this.tableAttributeObjectLink.node_idColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isobjective_idNull() {
                return this.IsNull(this.tableAttributeObjectLink.objective_idColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setobjective_idNull() {
                this[this.tableAttributeObjectLink.objective_idColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isedge_idNull() {
                return this.IsNull(this.tableAttributeObjectLink.edge_idColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setedge_idNull() {
                // After this call the EdgeRow accessor returns null.
                this[this.tableAttributeObjectLink.edge_idColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class GridDataRow : global::System.Data.DataRow {
            private GridDataDataTable tableGridData;

            /// <summary>
            /// Caches the typed table for the column accessors below.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal GridDataRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableGridData = ((GridDataDataTable)(this.Table));
            }

            /// <summary>
            /// The key is a Guid rather than an int. Two rows with the same GridDataId must never
            /// be added.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.Guid GridDataId {
                get {
                    return ((global::System.Guid)(this[this.tableGridData.GridDataIdColumn]));
                }
                set {
                    this[this.tableGridData.GridDataIdColumn] = value;
                }
            }

            /// <summary>
            /// Data is the one optional column of a saved grid layout. Call IsDataNull before
            /// reading it.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Data {
                get {
                    try {
                        return ((string)(this[this.tableGridData.DataColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Data\' in table \'GridData\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGridData.DataColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime CreateDate {
                get {
                    return ((global::System.DateTime)(this[this.tableGridData.CreateDateColumn]));
                }
                set {
                    this[this.tableGridData.CreateDateColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime ModifyDate {
                get {
                    return ((global::System.DateTime)(this[this.tableGridData.ModifyDateColumn]));
                }
                set {
                    this[this.tableGridData.ModifyDateColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDataNull() {
                return this.IsNull(this.tableGridData.DataColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDataNull() {
                // Clears Data to DBNull. IsDataNull then returns true, and the Data getter throws
                // until a string is set again.
                this[this.tableGridData.DataColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class EdgeTypeRow : global::System.Data.DataRow {
            private EdgeTypeDataTable tableEdgeType;
        }
    }
}

#pragma warning restore 1591
