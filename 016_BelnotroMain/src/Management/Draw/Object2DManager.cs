/*
 * Holds one shared list of drawable 2D objects and answers queries over it: filtering by kind
 * (nodes or edges), by parent id or edge id, and finding what lies at a point. Each query builds a
 * small helper object that captures the search key and passes one of its predicate methods to
 * List.Find or FindAll. Matches are converted with as-casts and returned in read-only wrappers.
 * Adding skips objects the list already contains, and Reset empties the list. The list is static
 * and is used without locking.
 */
#region Usings

using System;
using System.Drawing;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Belnotro.Domain;
using Belnotro.Domain.Interfaces;

#endregion

namespace Belnotro.Main.Management.Draw
{
	#region Object2DManager

    /// <summary>
    /// Keeps track of the 2D objects (nodes and edges) drawn on the canvas
    /// </summary>
    public static class Object2DManager
    {
		#region Private member variables

        /// <summary>
        /// Order matters here: point lookups return the first match, so where objects overlap, the
        /// one added earliest is found.
        /// </summary>
        private static List<IObject2D> sm_objects2D = new List<IObject2D>();

		#endregion

		#region Private/protected types
		
		#region FindObject2D helper class

        private class FindObject2D
        {
			#region Constructors

            public FindObject2D(PointF point)
            {
                _point = point;
            }

			#endregion

			#region Public methods

            public bool IsVisiblePredicate(IObject2D object2D)
            {
                return (object2D != null && object2D.IsVisible(_point));
            }

			#endregion

            private PointF _point;

        }

		#endregion

		#region FindNode helper class

        private class FindNode
        {
			#region Constructors

            public FindNode(PointF point)
            {
                _point = point;
            }

            /// <summary>
            /// Each constructor sets only its own key and the other field keeps its default, so
            /// call the predicate that matches the constructor used.
            /// </summary>
            public FindNode(int parentId)
            {
                _parentId = parentId;
            }

			#endregion

			#region Public methods

            public bool IsVisiblePredicate(IObject2D object2D)
            {
                return (object2D is INode && object2D.IsVisible(_point));
            }

            public bool IsParentIdEqualPredicate(IObject2D object2D)
            {
                return (object2D is INode && (object2D as INode).ParentId == _parentId);
            }
			#endregion

            private PointF _point;
            private int _parentId;

        }

		#endregion

		#region FindEdge helper class

        private class FindEdge
        {
			#region Constructors

            /// <summary>
            /// EdgeId is read at once, so a null value throws NullReferenceException here rather
            /// than during the search.
            /// </summary>
            public FindEdge(IEdge value)
            {
                _edgeId = value.EdgeId;
            }

            public FindEdge(PointF point)
            {
                _point = point;
            }

			#endregion

			#region Public methods

            public bool IsVisiblePredicate(IObject2D object2D)
            {
                return (object2D is IEdge && object2D.IsVisible(_point));
            }

            public bool IsEdgeIdEqualPredicate(IObject2D object2D)
            {
                return (object2D is IEdge && (object2D as IEdge).EdgeId == _edgeId);
            }

			#endregion

            int _edgeId;
            PointF _point;

        }

		#endregion

		#endregion

		#region Public properties
		
        /// <summary>
        /// FindAll keeps only INode entries, so the following as-cast never yields null; each call
        /// builds a new list.
        /// </summary>
        public static ReadOnlyCollection<INode> NodeEdgeSets
        {
            get
            {
                List<IObject2D> nodeEdgeSets = sm_objects2D.FindAll(IsNodeEdgeSet);
                List<INode> results = nodeEdgeSets.ConvertAll<INode>(Object2DToNodeEdgeSet);

                return results.AsReadOnly();
            }
        }

        /// <summary>
        /// For example, parentId 3 returns every node whose ParentId is 3, in list order, or an
        /// empty collection if there are none.
        /// </summary>
        public static ReadOnlyCollection<INode> GetNodeEdgeSetsAtZLevel(int parentId)
        {
            FindNode findNodeAtZLevel = new FindNode(parentId);

            List<IObject2D> nodeEdgeSets = sm_objects2D.FindAll(findNodeAtZLevel.IsParentIdEqualPredicate);
            List<INode> results = nodeEdgeSets.ConvertAll<INode>(Object2DToNodeEdgeSet);

            return results.AsReadOnly();
        }

        /// <summary>
        /// Edges are matched by EdgeId, not by reference, so this returns the stored edge with the
        /// same id, or null if there is none.
        /// </summary>
        public static IEdge GetEdge(IEdge value)
        {
            FindEdge findMatchingEdge = new FindEdge(value);
            IEdge result = sm_objects2D.Find(findMatchingEdge.IsEdgeIdEqualPredicate) as IEdge;

            return result;
        }

        public static ReadOnlyCollection<IEdge> Edges
        {
            get
            {
                List<IObject2D> edges = sm_objects2D.FindAll(IsEdge);
                List<IEdge> results = edges.ConvertAll<IEdge>(Object2DToEdge);

                return results.AsReadOnly();
            }
        }

        /// <summary>
        /// Wraps the live list rather than a copy, so later adds and removes show through this
        /// view.
        /// </summary>
        public static ReadOnlyCollection<IObject2D> Objects2D
        {
            get
            {
                return sm_objects2D.AsReadOnly();
            }
        }

		#endregion

		#region Public methods

        public static void AddObject2D(IObject2D object2D)
        {
            if (!sm_objects2D.Contains(object2D))
            {
                sm_objects2D.Add(object2D);
            }
        }

        /// <summary>
        /// Removing and re-adding moves the object to the end of the list, so it loses priority in
        /// point lookups; an object that is not yet present is simply added.
        /// </summary>
        public static void UpdateObject2D(IObject2D object2D)
        {
            if (sm_objects2D.Contains(object2D))
            {
                RemoveObject2D(object2D);
            }
            AddObject2D(object2D);
        }

        /// <summary>
        /// Removes only the first equal entry and returns false when none is found.
        /// </summary>
        public static bool RemoveObject2D(IObject2D object2D)
        {
            return sm_objects2D.Remove(object2D);
        }

        /// <summary>
        /// Returns the first node whose IsVisible(p) is true, or null when no node is there.
        /// </summary>
        public static INode GetNodeEdgeSetAtPoint(PointF p)
        {
            FindNode findNodeAtPoint = new FindNode(p);

            return sm_objects2D.Find(findNodeAtPoint.IsVisiblePredicate) as INode;
        }

        public static IEdge GetEdgeAtPoint(PointF p)
        {
            FindEdge findEdgeAtPoint = new FindEdge(p);

            return sm_objects2D.Find(findEdgeAtPoint.IsVisiblePredicate) as IEdge;
        }

        public static void Reset()
        {
            ClearObjects2D();
        }

        public static void ClearObjects2D()
        {
            sm_objects2D.Clear();
        }

		#endregion

		#region Private methods

        private static INode Object2DToNodeEdgeSet(IObject2D object2D)
        {
            return object2D as INode;
        }

        private static IEdge Object2DToEdge(IObject2D object2D)
        {
            return object2D as IEdge;
        }

        private static bool IsNodeEdgeSet(IObject2D object2D)
        {
            return (object2D is INode);
        }

        private static bool IsEdge(IObject2D object2D)
        {
            return (object2D is IEdge);
        }
		#endregion

    }

	#endregion

}
