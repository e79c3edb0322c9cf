/*
 * Lays out a story graph of nodes on a grid of page-sized cells, and positions the edges between
 * them. AutoLayoutNodeEdgeSetsAtZLevel runs two passes from a level's path start. LayoutGrid
 * assigns GridX, GridSize, a provisional GridY and each child's GridOffset, using column profiles
 * that mergeGrids stacks together. FinishLayout then sums those offsets down each path, and
 * InitializeNode turns grid cells into page positions. Both recursions share the static layoutPath
 * list to stop at cycles, so it must be empty when a pass starts. The other methods shift nodes or
 * edges, route edge end points and compute bounding areas.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Belnotro.Domain.Interfaces;
using Belnotro.Main.Management.Domain;
using Belnotro.Main.Management.Draw;
using Belnotro.Main.Model.Domain;
using Belnotro.Utils;

namespace Belnotro.Main.Management.Draw
{
	public static class StoryLayoutManager
	{
		// Nodes on the current recursion path of LayoutGrid or FinishLayout.
		private static readonly List<INode> layoutPath = new List<INode>();

		#region Static methods.
		/// <summary>
		/// Converts a node's grid cell to page coordinates. A cell is one page plus two margins
		/// wide and one page plus spacing or margin high, chosen by useDefaultSize. With a cell
		/// width of 100 and GridX 2, X becomes offset.X + 200.
		/// </summary>
		private static void InitializeNode(INode nodeEdgeSet, PointF offset, bool useDefaultSize)
		{
			float height = 0;
			if (useDefaultSize)
			{
				height = AIGraphDrawAssistant.Page.DefaultPageHeight + AIGraphDrawAssistant.Connection.DefaultSpacing;
			}
			else
			{
				height = AIGraphDrawAssistant.Page.PageHeight + AIGraphDrawAssistant.Page.Margin;
			}
			float width = 0;
			if (useDefaultSize)
			{
				width = AIGraphDrawAssistant.Page.DefaultPageWidth + AIGraphDrawAssistant.Page.MarginDefault * 2;
			}
			else
			{
				width = AIGraphDrawAssistant.Page.PageWidth + AIGraphDrawAssistant.Page.Margin * 2;
			}

			// Get NodeEdgeSet location based on grid position and offset.
			PointF location = offset;
			location.X += nodeEdgeSet.GridX * width;
			location.Y += nodeEdgeSet.GridY * height;

			SizeF gridSize = nodeEdgeSet.GridSize;
			// A grid size below one cell is raised to one cell in each direction before scaling,
			// so a node's frame is never smaller than one cell.
			gridSize.Width = Math.Max(gridSize.Width, 1);
			gridSize.Height = Math.Max(gridSize.Height, 1);
			gridSize.Width *= width;
			gridSize.Height *= height;

			nodeEdgeSet.Setup(location, useDefaultSize, false, gridSize);
			
			// The drawn object is refreshed only after Setup has moved and sized the node.
			Object2DManager.UpdateObject2D(nodeEdgeSet);
		}

		/// <summary>
		/// Automatically layout a set of NodeEdgeSets.
		/// </summary>
		/// <param name="parentId">Node from which set will start.</param>
		/// <param name="p">Base point from which nodeedgesets will be laid out.</param>
		public static void AutoLayoutNodeEdgeSetsAtZLevel(int parentId, PointF p, bool useDefaultSize)
		{
			// If the level has no path start, nothing is laid out.
			INode start = NodeEdgeSetManager.GetPathStart(parentId);

			if (start != null)
			{
				layoutPath.Clear();
				// LayoutGrid must run first, because FinishLayout reads the GridY and GridOffset
				// values it writes.
				LayoutGrid(start, 0);
				FinishLayout(start, 0, p, useDefaultSize);
			}
		}

		/// <summary>
		/// Depth-first pass that turns LayoutGrid's relative rows into final ones. offset is the
		/// sum of GridOffset values from the start down to this node, so a child that was shifted
		/// down during a merge moves its whole subtree with it.
		/// </summary>
		private static void FinishLayout(INode node, float offset, PointF p, bool useDefaultSize)
		{
			if (node != null)
			{
				layoutPath.Add(node);
				offset += node.GridOffset;
				node.GridY += offset;

				if (node is Sequence && (node as Sequence).IsExpanded)
				{
					// The inner path of an expanded sequence gets the same accumulated offset plus
					// its start node's own GridOffset, which places it inside the sequence's
					// frame.
					FinishLayout(NodeEdgeSetManager.GetPathStart(node.NodeId), offset, p,useDefaultSize);
				}

				InitializeNode(node, p,useDefaultSize);


				var list = node.EdgesFrom;
				var visitedNodesList = new List<INode>(list.Count);
				INode nextNode;
				foreach (IEdge edge in list)
				{
					nextNode = edge.NodeTo;
					// visitedNodesList skips repeated edges from this node to the same target.
					// layoutPath skips any node already on the current path, so a cycle ends
					// instead of recursing forever.
					if (nextNode != null && !visitedNodesList.Contains(nextNode) && !layoutPath.Contains(nextNode))
					{
						visitedNodesList.Add(nextNode);
						FinishLayout(nextNode, offset, p,useDefaultSize);
					}
				}
				// Removing the node on the way back lets another branch reach it again.
				layoutPath.Remove(node);
			}
		}

		/// <summary>
		/// Returns the column profile of the subtree rooted at this node. Entry i describes column
		/// i counted from the node's own column, with Y the top row and X the height in rows. p is
		/// the node's column, and children go into the next free column.
		/// </summary>
		private static List<PointF> LayoutGrid(INode node, float p)
		{
			List<PointF> gridCurrent = new List<PointF>();

			if (node != null)
			{
				layoutPath.Add(node);
				var list = node.EdgesFrom;

				var childrenNodesList = new List<INode>(list.Count);
				INode nextNode;
				foreach (IEdge edge in list)
				{
					nextNode = edge.NodeTo;
					if (nextNode != null && !childrenNodesList.Contains(nextNode) && !layoutPath.Contains(nextNode))
					{
						childrenNodesList.Add(nextNode);
					}
				}

				// Children are stacked in display order, so the first child ends up on top.
				childrenNodesList.Sort(new Comparison<INode>(Belnotro.Domain.Model.NodeComparer.CompareByDisplayOrder));

				node.GridX = p;
				float offsetDown;

				List<PointF> expandedList = null;
				Sequence sequence = null;
				INode expandedNode = null;
				if (node is Sequence)
				{
					sequence = node as Sequence;
				}
				SizeF gridSize;
				if (sequence != null && sequence.IsExpanded)
				{
					expandedNode = NodeEdgeSetManager.GetPathStart(sequence.NodeId);
					// The inner path starts half a column in, and SquareGrid then flattens its
					// profile into one block.
					expandedList = LayoutGrid(expandedNode, p + .5f);
					gridSize = SquareGrid(expandedList);
					// An empty inner layout gives a negative height (0 minus float.MaxValue). In
					// that case the sequence becomes a 1 by 1.2 block that takes one column.
					if (gridSize.Height < 1)
					{
						gridSize = new SizeF(1, 1.2f);
						expandedList = null;
						p++;
					}
					else
					{
						// Otherwise the block gets one extra column and row for its frame. For
						// example, three inner columns give width 3, which is raised to 4, so the
						// children start four columns further on.
						gridSize.Width += 1;
						p = p + gridSize.Width;
						gridSize.Height += 1;
					}
				}
				else
				{
					gridSize = new SizeF(1, 1);
					p++;
				}


				List<PointF> gridLower;
				foreach (INode child in childrenNodesList)
				{
					// Each child is laid out from row 0 and then merged below its earlier
					// siblings. The shift this needs is stored as the child's GridOffset for
					// FinishLayout to apply.
					child.GridY = 0;
					gridLower = LayoutGrid(child, p);
					gridCurrent = mergeGrids(gridCurrent, gridLower, out offsetDown);
					child.GridOffset = offsetDown;
				}

				PointF location = new PointF(1, 0);
				float diff = 0;

				if (gridCurrent.Count > 0)
				{
					// Centres the node against the first child column. Children spanning rows 0 to
					// 3 (X 3, Y 0) with a node height of 1 give diff 1, so GridY is 1.
					diff = (gridCurrent[0].X - gridSize.Height) / 2;
					location.Y = gridCurrent[0].Y + diff;
				}
				node.GridY = location.Y;

				// For an expanded sequence, one column per block entry is put in front of the
				// children's profile. Each column's height is one more than the block, and its top
				// is a quarter row below the centred row.
				if (expandedList != null)
				{
					float top = 0;
					float bottom = location.Y + .25f;

					for (int i = 0; i < expandedList.Count; i++)
					{
						top = expandedList[i].Y;

						gridCurrent.Insert(0,new PointF(expandedList[i].X + 1, bottom));
					}
					if (expandedNode != null)
					{
						// Moves the inner path down by the distance from the inner layout's top to
						// the block's top plus .4, so it sits inside the frame.
						expandedNode.GridOffset = (float)(bottom - top + .4f);
					}
					else
					{
						gridSize = new SizeF(1, 1);
					}
					node.GridY = location.Y + .4f;
				}
				else
				{
					// Otherwise the node fills one row at its centred position, in front of the
					// children's columns.
					gridCurrent.Insert(0, location);
				}
				
				node.GridSize = gridSize;
				layoutPath.Remove(node);
			}
			return gridCurrent;
		}

		/// <summary>
		/// Replaces every column of a profile with one block spanning the highest top to the lowest
		/// bottom, then appends one more column with the same values. Width is the column count
		/// before that append. Columns (1,0) and (2,1) give top 0, bottom 3, Width 2 and a list of
		/// three (3,0) entries.
		/// </summary>
		private static SizeF SquareGrid(List<PointF> grid)
		{
			SizeF size = new SizeF();
			size.Width = (float)grid.Count;
			float top = float.MaxValue;
			float bottom = 0;
			for (int i = 0; i < grid.Count; i++)
			{
				top = Math.Min(top, grid[i].Y);
				bottom = Math.Max(bottom, grid[i].Y + grid[i].X);
			}
			size.Height = bottom - top;

			for (int i = 0; i < grid.Count; i++)
			{
				grid[i] = new PointF(size.Height, top);
			}

			grid.Add(new PointF(size.Height,top));
			return size;
		}

		/// <summary>
		/// Stacks the bottom profile below the top one. offset is the smallest shift that leaves at
		/// least one row between them in every column they share.
		/// </summary>
		private static List<PointF> mergeGrids(List<PointF> top, List<PointF> bottom, out float offset)
		{
			List<PointF> gridNew = new List<PointF>();
			offset = 0;
			for (int i = 0; i < top.Count && i < bottom.Count; i++)
			{
				float bottomTop = top[i].X + top[i].Y;
				float bottomBot = bottom[i].Y;

				float diff = bottomBot - bottomTop;

				if (diff >= 0)
				{
					if (diff < 1)
					{
						offset = Math.Max(offset, 1);
					}
				}
				else if (diff < 0)
				{
					// For example, top (1,0) over bottom (1,0) gives diff 0 - 1 = -1, so offset is
					// 2.
					offset = Math.Max(offset, -diff + 1);
				}
			}

			for (int i = 0; i < top.Count || i < bottom.Count; i++)
			{
				PointF p = new PointF();
				if (i < top.Count && i < bottom.Count)
				{
					// A shared column runs from the top profile's top to the shifted bottom
					// profile's bottom. The example above merges to (3,0).
					float curTopBottom = bottom[i].X + bottom[i].Y + (float)offset;
					p.Y = top[i].Y;
					p.X = curTopBottom - p.Y;
				}
				else if (i < top.Count)
				{
					// Columns present only in the top profile are kept as they are. Columns
					// present only in the bottom profile move down by offset.
					p = top[i];
				}
				else
				{
					p = bottom[i];
					p.Y += offset;
				}

				gridNew.Add(p);
			}

			return gridNew;
		}

		/// <summary>
		/// Offset a set of NodeEdgeSets.
		/// </summary>
		/// <param name="parentId">Node whose NodeEdgeSets will be offset.</param>
		/// <param name="offset">Offset from current position.</param>
		public static void OffsetNodeEdgeSetsAtZLevel(int parentId, PointF offset)
		{
			// Starts with a new visited list and with rollback turned off.
			OffsetNodeEdgeSetsAtZLevel(parentId, offset, new List<INode>(), false);
		}

		/// <summary>
		/// Offsets the NodeEdgeSets reachable from the path start of the specified node
		/// by the specified offset, processing each NodeEdgeSet only once.
		/// </summary>
		/// <param name="parentId">Node whose NodeEdgeSets will be offset.</param>
		/// <param name="offset">Offset from current position.</param>
		/// <param name="nesVisited">Master list of visited NodeEdgeSets.</param>
		/// <param name="rollbackOnInterference">Continue while interfering or not</param>
		private static void OffsetNodeEdgeSetsAtZLevel(int parentId, PointF offset, List<INode> nesVisited, bool rollbackOnInterference)
		{
			INode n = NodeEdgeSetManager.GetPathStart(parentId);
			
			// The walk begins at the path start of parentId's level.
			OffsetNodesFromNode(n, offset, new List<INode>(), rollbackOnInterference);
		}


		/// <summary>
		/// Moves a node and every node reachable through edges to nodes with the same ParentId,
		/// each one once. Children move before their parent. A false result from a child stops the
		/// remaining children and leaves this node where it is. A null node or one already visited
		/// counts as success.
		/// </summary>
		private static bool OffsetNodesFromNode(INode initialNode, PointF offset, List<INode> nesVisited, bool rollbackOnInterference)
		{

			if (nesVisited == null)
			{
				nesVisited = new List<INode>();
			}


			bool isSuccess = true;

			if (initialNode == null || nesVisited.Contains(initialNode))
			{
				return true;
			}

			nesVisited.Add(initialNode);
			
			if (isSuccess)
			{
				var edges = initialNode.EdgesFrom;
				if (edges.Count > 0)
				{
					INode nextNode;
					foreach (IEdge edge in edges)
					{
						nextNode = edge.NodeTo;
						// The ParentId check keeps the walk on a single Z level.
						if (nextNode != null && nextNode.ParentId == initialNode.ParentId)
						{
							isSuccess = OffsetNodesFromNode(nextNode, offset, nesVisited, rollbackOnInterference);
							if (!isSuccess)
							{
								break;
							}
						}
					}
				}
			}


			if (isSuccess)
			{
				initialNode.Offset(offset);
				Object2DManager.UpdateObject2D(initialNode);

				return true;
			}
			return false;
		}

		/// <summary>
		/// Shifts every edge in Object2DManager.Edges. Each edge must be an Edge, or the cast
		/// throws InvalidCastException.
		/// </summary>
		public static void OffestAllEdges(PointF offset)
		{
			foreach (IEdge edge in Object2DManager.Edges)
			{
				((Edge)edge).Offset(offset);
			}
		}

		/// <summary>
		/// Routes each edge whose two ends are both drawn node sets. The start is the middle of the
		/// source's right side. The end is the middle of the target's left side, or the middle of
		/// its bottom when the target's left side lies left of the source's right side. The end
		/// point is moved by getEdgeCount units, so several edges of one type into one target do
		/// not meet at the same point.
		/// </summary>
		public static void AutoLayoutEdges()
		{
			RectangleF nesRectangle;
			INode connectingNodeEdgeSet;
			RectangleF connectingRectangle;
			int connectionPointCount;
			float yTemp;
			float x1PointTemp;



			PointF p1;
			PointF p2;

			foreach (INode nodeEdgeSet in Object2DManager.NodeEdgeSets)
			{
				nesRectangle = nodeEdgeSet.PageRectangle;

				foreach (IEdge fromEdge in nodeEdgeSet.EdgesFrom)
				{
					connectingNodeEdgeSet = fromEdge.NodeTo;
					// Edges to nodes that are not among NodeEdgeSets are left unchanged.
					if (connectingNodeEdgeSet != null && Object2DManager.NodeEdgeSets.Contains(connectingNodeEdgeSet))
					{
						connectingRectangle = connectingNodeEdgeSet.PageRectangle;

						try
						{
							connectionPointCount = getEdgeCount(fromEdge.NodeIdTo, fromEdge.EdgeTypeId, fromEdge);

							yTemp = connectingRectangle.Top + connectingRectangle.Height / 2 + connectionPointCount;

							x1PointTemp = connectingRectangle.Left;
							p1 = new PointF(x1PointTemp, yTemp);
							p2 = new PointF(nesRectangle.Right, nesRectangle.Bottom - nesRectangle.Height / 2);


							if (p1.X < p2.X)
							{
								p1.X = connectingRectangle.Left + connectingRectangle.Width / 2 + connectionPointCount;
								p1.Y = connectingRectangle.Top + connectingRectangle.Height;
							}

							fromEdge.Setup(new PointF[] { p2, p1 });
							
							Object2DManager.AddObject2D(fromEdge as IObject2D);
						}

						catch (Exception ex)
						{
							// An exception from one edge is printed, and the loop continues with
							// the next edge.
							StringUtils.PrintStackTrace(ex);
						}
					}
				}
			}
		}

		/// <summary>
		/// Counts story connections that have this target and edge type, leaving out this edge and
		/// any edge already in Objects2D. With three such connections and none yet in Objects2D,
		/// the result is 2.
		/// </summary>
		private static int getEdgeCount(int nodeId, int edgeType, IEdge edge)
		{
			List<IEdge> edges = new List<IEdge>(StoryFileManager.CurrentStory.Connections.Where(delegate(IEdge v) { return v.NodeIdTo == nodeId && v.EdgeTypeId == edgeType; }));
			edges.Remove(edge);

			foreach (IObject2D o in Object2DManager.Objects2D)
			{
				if (o is IEdge)
				{
					edges.Remove(o as IEdge);
				}
			}

			return edges.Count;
		}

		/// <summary>
		/// Calculates the rectangle area that surrounds all the NodeEdgeSets in the specified Z level.
		/// </summary>
		/// <returns>Rectangle structure that bounds all the NodeEdgeSets.</returns>
		public static RectangleF CalculateAreaOfChildren(int parentId, bool useDefaultSize)
		{
			List<INode> nodes = NodeEdgeSetManager.GetAllNodesAtZLevel(parentId);
			return CalculateAreaOfSelection(nodes,useDefaultSize);
		}

		/// <summary>
		/// Calculates the rectangle area that surrounds all the NodeEdgeSets in the specified list.
		/// </summary>
		/// <param name="nodeEdgeSets">List of NodeEdgeSets to bound.</param>
		/// <returns>Rectangle structure that bounds the specified NodeEdgeSets.</returns>
		public static RectangleF CalculateAreaOfSelection(List<INode> nodeEdgeSets, bool useDefaultSize)
		{
			RectangleF area = new RectangleF();
			RectangleF boundingRectangle;

			foreach (INode nodeEdgeSet in nodeEdgeSets)
			{
				boundingRectangle = new RectangleF();

				boundingRectangle = nodeEdgeSet.BoundingRectangle;

				// RectangleF.IsEmpty is true when width or height is zero or less, so the first
				// rectangle with positive size becomes the starting area.
				if (area.IsEmpty)
				{
					area = boundingRectangle;
				}
				else
				{
					float deltaTop = 0;
					float deltaLeft = 0;

					if (boundingRectangle.X < area.X)
					{
						deltaLeft = area.X - boundingRectangle.X;
						area.Width += deltaLeft;
						area.X = boundingRectangle.X;
					}

					if (boundingRectangle.Y < area.Y)
					{
						deltaTop = area.Y - boundingRectangle.Y;
						area.Height += deltaTop;
						area.Y = boundingRectangle.Y;
					}

					if (boundingRectangle.Right > area.Right)
					{
						area.Width = area.Width + (boundingRectangle.Right - area.Right);
					}

					if (boundingRectangle.Bottom > area.Bottom)
					{
						area.Height = area.Height + (boundingRectangle.Bottom - area.Bottom);
					}
				}
			}

			// An empty list, or one with no positive-size rectangle, gives one cell of the chosen
			// page size at the area's current location.
			if (area.IsEmpty)
			{
				float height = 0;
				if (useDefaultSize)
				{
					height = AIGraphDrawAssistant.Page.DefaultPageHeight + AIGraphDrawAssistant.Connection.DefaultSpacing;
				}
				else
				{
					height = AIGraphDrawAssistant.Page.PageHeight + AIGraphDrawAssistant.Page.Margin;
				}

				float width = 0;
				if (useDefaultSize)
				{
					width = AIGraphDrawAssistant.Page.DefaultPageWidth + AIGraphDrawAssistant.Page.MarginDefault * 2;
				}
				else
				{
					width = AIGraphDrawAssistant.Page.PageWidth + AIGraphDrawAssistant.Page.Margin * 2;
				}
				area.Size = new SizeF(width, height);
			}

			float margin = AIGraphDrawAssistant.Page.Margin;
			if (useDefaultSize)
			{
				margin = AIGraphDrawAssistant.Page.MarginDefault;
			}

			// Inflate grows every side by margin, so 100 by 50 at (10,10) with margin 5 becomes
			// 110 by 60 at (5,5).
			area.Inflate(new SizeF(margin, margin));

			return area;
		}
		#endregion
	}
}
