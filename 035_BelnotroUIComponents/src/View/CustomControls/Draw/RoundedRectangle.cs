/*
 * Builds GDI+ paths for a rectangle with rounded corners: the full closed outline, plus each
 * corner arc and each straight side as its own path. Every constructor and every setter of
 * position, size or radius calls init, which disposes the previous paths and rebuilds all of them
 * from the current fields, so a path obtained earlier is disposed once any of these values
 * changes. GetParts and GetShadow compose new paths from the stored pieces. The static Draw
 * helpers build a temporary instance, stroke it and dispose it, and Dispose releases the nine
 * stored paths.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Belnotro.UIComponents.View.CustomControls.Draw
{
	public class RoundedRectangle : IDisposable
	{
		//gdi+ rounded rectangle

		private float x;
		private float y;
		/// <summary>
		/// Defaults used by the parameterless constructor: a 10 by 10 rectangle at the origin with
		/// radius 2.
		/// </summary>
		private float width = 10f;
		private float height = 10f;
		private float radius = 2f;
		private GraphicsPath path;
		private GraphicsPath topLeft;
		private GraphicsPath topRight;
		private GraphicsPath bottomLeft;
		private GraphicsPath bottomRight;
		private GraphicsPath left;
		private GraphicsPath top;
		private GraphicsPath right;
		private GraphicsPath bottom;
		/// <summary>
		/// baseRect holds the full bounds; arcRect is the square of side 2*radius that init moves
		/// from corner to corner while building the arcs.
		/// </summary>
		private RectangleF baseRect;
		private RectangleF arcRect;

		#region constructor

		public RoundedRectangle()
		{
			init();
		}

		public RoundedRectangle(int x, int y, int width, int height, int radius)
		{
			this.x = Convert.ToSingle(x);
			this.y = Convert.ToSingle(y);
			this.width = Convert.ToSingle(width);
			this.height = Convert.ToSingle(height);
			this.radius = Convert.ToSingle(radius);

			init();
		}

		public RoundedRectangle(int x, int y, int width, int height, float radius)
		{
			this.x = Convert.ToSingle(x);
			this.y = Convert.ToSingle(y);
			this.width = Convert.ToSingle(width);
			this.height = Convert.ToSingle(height);
			this.radius = radius;

			init();
		}

		public RoundedRectangle(float x, float y, float width, float height, float radius)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
			this.radius = radius;

			init();
		}

		public RoundedRectangle(Rectangle rectangle, int radius)
		{
			this.x = rectangle.X;
			this.y = rectangle.Y;
			this.width = rectangle.Width;
			this.height = rectangle.Height;
			this.radius = radius;

			init();
		}

		public RoundedRectangle(Rectangle rectangle, float radius)
		{
			this.x = rectangle.X;
			this.y = rectangle.Y;
			this.width = rectangle.Width;
			this.height = rectangle.Height;
			this.radius = radius;
			init();
		}

		#endregion

		#region properties

		public float X
		{
			get { return x; }
			set
			{
				x = value;
				init();
			}
		}

		public float Y
		{
			get { return y; }
			set
			{
				y = value;
				init();
			}
		}

		public float Width
		{
			get { return width; }
			set
			{
				width = value;
				init();
			}
		}

		public float Height
		{
			get { return height; }
			set
			{
				height = value;
				init();
			}
		}

		public float Radius
		{
			get { return radius; }
			set
			{
				radius = value;
				init();
			}
		}

		public GraphicsPath Path
		{
			get { return path; }
		}

		public GraphicsPath TopLeft
		{
			get { return topLeft; }
		}

		public GraphicsPath TopRight
		{
			get { return topRight; }
		}

		public GraphicsPath BottomLeft
		{
			get { return bottomLeft; }
		}

		public GraphicsPath BottomRight
		{
			get { return bottomRight; }
		}

		public GraphicsPath Left
		{
			get { return left; }
		}

		public GraphicsPath Top
		{
			get { return top; }
		}

		public GraphicsPath Right
		{
			get { return right; }
		}

		public GraphicsPath Bottom
		{
			get { return bottom; }
		}

		#endregion

		private void init()
		{
			// Releases the paths of the previous build; on the first call path is still null and
			// nothing is disposed.
			Dispose();

			path = new GraphicsPath();
			baseRect = new RectangleF(x, y, width, height);
			// The arc square starts at the top-left corner, and its side is twice the radius so
			// each quarter arc has that radius. Example: x=0, y=0, width 100, height 40, radius 5
			// gives a 10 by 10 square at (0,0).
			arcRect = new RectangleF(x, y, radius * 2, radius * 2);

            path.StartFigure();

            topLeft = new GraphicsPath();
            // GDI+ measures angles clockwise from the positive x axis, so 180 to 270 is the
            // top-left quarter; each arc goes both into its own path and into the outline.
            topLeft.AddArc(arcRect, 180, 90);
            path.AddArc(arcRect, 180, 90);

			top = new GraphicsPath();
            top.AddLine(x + radius, y, x + width - radius, y);

			// Moves the square to the top-right corner; in the example X = 100 - 10 = 90.
			arcRect.X = baseRect.Right - (radius * 2);

			topRight = new GraphicsPath();
			topRight.AddArc(arcRect, 270, 90);
			path.AddArc(arcRect, 270, 90);

			right = new GraphicsPath();
            right.AddLine(x + width, y + radius, x + width, y + height - radius);

			// Moves the square down to the bottom corners; in the example Y = 40 - 10 = 30, while
			// X stays at the right.
			arcRect.Y = baseRect.Bottom - (radius * 2);

			bottomRight = new GraphicsPath();
			bottomRight.AddArc(arcRect, 0, 90);
			path.AddArc(arcRect, 0, 90);

			bottom = new GraphicsPath();
            bottom.AddLine(x + radius, y + height, x + width - radius, y + height);

			// Back to the left edge for the bottom-left arc, finishing a clockwise trace.
			arcRect.X = baseRect.Left;

			bottomLeft = new GraphicsPath();
			bottomLeft.AddArc(arcRect, 90, 90);
			path.AddArc(arcRect, 90, 90);

			left = new GraphicsPath();
            left.AddLine(x, y + radius, x, y + height - radius);

			// Within one figure GraphicsPath joins each arc to the previous end point, so the
			// outline's top, right and bottom sides come from these joins, and closing adds the
			// left side; the separate side paths are not part of path.
			path.CloseFigure();
		}

		/// <summary>
		/// gets and combines a custom combination of corners of the rounded rectangle
		/// </summary>
		/// <param name="topLeft">include the top left corner</param>
		/// <param name="top">include the top side</param>
		/// <param name="topRight">include the top right corner</param>
		/// <param name="right">include the right side</param>
		/// <param name="bottomRight">include the bottom right corner</param>
		/// <param name="bottom">include the bottom side</param>
		/// <param name="bottomLeft">include the bottom left corner</param>
		/// <param name="left">include the left side</param>
		/// <returns>a GraphicsPath containing all of the sides/corners in the requested order</returns>
		public GraphicsPath GetParts(bool topLeft, bool top, bool topRight, bool right, bool bottomRight, bool bottom, bool bottomLeft, bool left)
		{
			// Each chosen piece is appended as its own figure (connect false), always in clockwise
			// order from the top-left corner whatever the argument order; with no flag set the
			// result is empty, and the caller disposes it.
			GraphicsPath p = new GraphicsPath();
			if (topLeft)
				p.AddPath(this.topLeft, false);
			if (top)
				p.AddPath(this.top, false);
			if (topRight)
				p.AddPath(this.topRight, false);
			if (right)
				p.AddPath(this.right, false);
			if (bottomRight)
				p.AddPath(this.bottomRight, false);
			if (bottom)
				p.AddPath(this.bottom, false);
			if (bottomLeft)
				p.AddPath(this.bottomLeft, false);
			if (left)
				p.AddPath(this.left, false);
			return p;
		}

        /// <summary>
        /// Builds a closed band of thickness size along the inside of the left and top edges, from
        /// the bottom-left corner round to the top-right corner and back along an inner edge offset
        /// by size.
        /// </summary>
        public GraphicsPath GetShadow(int size)
        {
            if (size < 1)
                return new GraphicsPath();

            GraphicsPath path = new GraphicsPath();
            path.StartFigure();

            //bottom left
            GraphicsPath gp = (GraphicsPath)bottomLeft.Clone();
            Matrix m = new Matrix();
            m.Translate(0, -1);
            // The bottom-left arc copy is lifted 1 pixel so the band sits inside the bottom edge.
            gp.Transform(m);
            // A band thicker than the radius takes the whole corner arc, after a bottom line from
            // x+size back to x+radius; otherwise only arc points with rounded X up to x+size are
            // kept and joined by a curve. Example: x=0, radius 8, size 3 keeps the points with X
            // up to 3.
            if (size > radius)
            {
                path.AddLine(x + size, y + height - 1, x + radius, y + height - 1);
                path.AddPath(gp, true);
            }
            else
            {
                List<PointF> points = new List<PointF>();
                foreach (PointF point in gp.PathPoints)
                    if(Math.Round(point.X) <= x + size)
                        points.Add(point);

                path.AddCurve(points.ToArray());
            }
            gp.Dispose();

            //top left
            PointF p1 = new PointF(x, y + height - radius - 1);
            PointF p2 = new PointF(x, y + radius);
            path.AddLine(p1, p2);

            // The stored top-left arc needs no offset, so it is added directly, connected to the
            // left edge.
            path.AddPath(topLeft, true);

            //top side
            p1 = new PointF(x + radius, y);
            p2 = new PointF(x + width - radius - 1, y);
            path.AddLine(p1, p2);

            //top right
            gp = (GraphicsPath)topRight.Clone();
            m = new Matrix();
            // The top-right copy is moved down 1 pixel, and the right-edge line below uses
            // x+width-1, matching the 1-pixel inset at the bottom.
            m.Translate(0, 1);
            gp.Transform(m);
            // Same choice as at the bottom-left: the full arc plus a line down the right edge to
            // y+size, or only the arc points with rounded Y up to y+size.
            if (size > radius)
            {
                path.AddPath(gp, true);
                path.AddLine(x + width - 1, y + radius, x + width - 1, y + size);
            }
            else
            {
                List<PointF> points = new List<PointF>();
                foreach (PointF point in gp.PathPoints)
                    if (Math.Round(point.Y) <= y + size)
                        points.Add(point);

                path.AddCurve(points.ToArray());
            }
            gp.Dispose();

            //bottom side
            p1 = new PointF(path.GetLastPoint().X, y + size);
            p2 = new PointF(x + radius + size, y + size);
            path.AddLine(p1, p2);

            //add the arc between the bottom and the left
            path.AddArc(new RectangleF(x + size,
                y + size, radius * 2, radius * 2), 270, -90);
            p1 = new PointF(x + size, y + radius + size);
            p2 = new PointF(x + size, path.PathPoints[0].Y);
            path.AddLine(p1, p2);

            path.CloseFigure();

            return path;
        }

		public void Dispose()
		{
			// A non-null path means init has built all nine paths, so all of them are released
			// together.
			if (path != null)
			{
				path.Dispose();
				topLeft.Dispose();
				top.Dispose();
				topRight.Dispose();
				right.Dispose();
				bottomRight.Dispose();
				bottom.Dispose();
				bottomLeft.Dispose();
				left.Dispose();
			}
		}

		#region static functions

		public static void Draw(Graphics g, int x, int y, int width, int height, int radius, Color color)
		{
			// Strokes the outline once with a temporary pen in the given color; both the shape and
			// the pen are disposed after drawing.
			RoundedRectangle rect = new RoundedRectangle(x, y, width, height, radius);
			Pen pen = new Pen(color);

			g.DrawPath(pen, rect.Path);

			rect.Dispose();
			pen.Dispose();
		}

		public static void Draw(Graphics g, int x, int y, int width, int height, int radius, Pen pen)
		{
			// The caller's pen is used and left undisposed; only the temporary shape is released.
			RoundedRectangle rect = new RoundedRectangle(x, y, width, height, radius);

			g.DrawPath(pen, rect.Path);

			rect.Dispose();
		}

		public static void Draw(Graphics g, int x, int y, int width, int height, int radius, Color color, Color outsideColor)
		{
			RoundedRectangle rect = new RoundedRectangle(x, y, width, height, radius);
			Pen pen = new Pen(color);
			SolidBrush brush = new SolidBrush(outsideColor);

			// XOR with the current clip fills the area lying in exactly one of the rounded shape
			// and the clip, which is the part outside the rounded corners when the clip encloses
			// the shape; the border is stroked afterwards so it stays on top.
			Region newClipRegion = new Region(rect.Path);
			newClipRegion.Xor(g.Clip);
			g.FillRegion(brush, newClipRegion);

			g.DrawPath(pen, rect.Path);

			rect.Dispose();
			newClipRegion.Dispose();
			brush.Dispose();
			pen.Dispose();
		}

		#endregion

	}
}
