namespace Belnotro.Database {
    
    /// <summary>
    /// The lookups the DataSet designer does not generate: rows found by columns that are not
    /// their primary key. Deleted rows are passed over.
    /// </summary>
    public partial class StoryDataSet {
        
        public partial class EdgeDataTable {
            
            /// <summary>
            /// The edge from node nodeIdFrom to node nodeIdTo; an edge with no target matches
            /// nodeIdTo 0. Null when there is none.
            /// </summary>
            public EdgeRow FindByNodeIdFromNodeIdTo(int nodeIdFrom, int nodeIdTo) {
                foreach (EdgeRow row in this.Rows) {
                    if (row.RowState != global::System.Data.DataRowState.Deleted
                            && row.node_id == nodeIdFrom
                            && (row.Isconnect_idNull() ? 0 : row.connect_id) == nodeIdTo) {
                        return row;
                    }
                }
                return null;
            }
        }
        
        public partial class BinaryDataTable {
            
            /// <summary>
            /// The binary of the given name (names compare exactly). Null when there is none.
            /// </summary>
            public BinaryRow FindByName(string name) {
                foreach (BinaryRow row in this.Rows) {
                    if (row.RowState != global::System.Data.DataRowState.Deleted && row.name == name) {
                        return row;
                    }
                }
                return null;
            }
        }
        
        public partial class ResourceDataTable {
            
            /// <summary>
            /// The resource that links binary binaryId to measure measureId. Null when there is
            /// none.
            /// </summary>
            public ResourceRow Find(int binaryId, int measureId) {
                foreach (ResourceRow row in this.Rows) {
                    if (row.RowState != global::System.Data.DataRowState.Deleted
                            && row.binary_id == binaryId
                            && !row.Ismeasure_idNull() && row.measure_id == measureId) {
                        return row;
                    }
                }
                return null;
            }
        }
    }
}
