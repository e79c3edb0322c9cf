/*
 * Classifies an edge by comparing its numeric EdgeTypeId with the EdgeType enum values, and treats
 * a null edge as neither kind. It also maps an id back to its enum name in upper case.
 */
using System;
using Belnotro.Domain;
using Belnotro.Domain.Interfaces;

namespace Belnotro.Main.Management.Domain {
    public static class EdgeTypeManager {
        public static Boolean IsLink(IEdge edge) {
            if (edge == null) {
                return false;
            }

            return (edge.EdgeTypeId == (int)EdgeType.Link);
        }

        public static Boolean IsTransfer(IEdge edge) {
            if (edge == null) {
                return false;
            }
            return (edge.EdgeTypeId == (int)EdgeType.Transfer);
        }

        /// <summary>
        /// Only the Link and Transfer ids have a name here; any other id returns null rather than
        /// throwing.
        /// </summary>
        public static String GetEdgeTypeName(int edgeTypeId) {
            switch (edgeTypeId) {
                case (int)EdgeType.Link:
                    return Enum.GetName(typeof(EdgeType), EdgeType.Link).ToUpperInvariant();
                case (int)EdgeType.Transfer:
                    return Enum.GetName(typeof(EdgeType), EdgeType.Transfer).ToUpperInvariant();
            }
            return null;
        }
    }
}
