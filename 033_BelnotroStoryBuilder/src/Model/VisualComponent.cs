using System.Xml;
using System.Drawing;

namespace Belnotro.StoryBuilder.Model
{
	/// <summary>
	/// Base class of visual components
	/// </summary>
	public abstract class VisualComponent : Component
	{
		/// <summary>
		/// Creates a new instance of the VisualComponent class.
		/// </summary>
		protected VisualComponent() {}

		/// <summary>
		/// These defaults hold until Xml is assigned: 200 by 100 at the origin, fully opaque, and a
		/// Z of -1.
		/// </summary>
		private Point _location = new Point(0, 0);
		private Size _size = new Size(200, 100);
		private int _rotation;
		private int _opacity = 100;
		private int _z = -1;


		/// <summary>
		/// Gets or sets the location of the component.
		/// </summary>
		public Point Location
		{
			get { return _location; }
			set { _location = value; }
		}

		/// <summary>
		/// Gets or sets the size of the component.
		/// </summary>
		public Size Size
		{
			get { return _size; }
			set { _size = value; }
		}

		/// <summary>
		/// Gets or sets the X coordinate of the component.
		/// </summary>
		public int X
		{
			get { return _location.X; }
			set { _location.X = value; }
		}

		/// <summary>
		/// Gets or sets the Y coordinate of the component.
		/// </summary>
		public int Y
		{
			get { return _location.Y; }
			set { _location.Y = value; }
		}

		/// <summary>
		/// Gets or sets the width of the component.
		/// </summary>
		public int Width
		{
			get { return _size.Width; }
			set { _size.Width = value; }
		}

		/// <summary>
		/// Gets or sets the height of the component.
		/// </summary>
		public int Height
		{
			get { return _size.Height; }
			set { _size.Height = value; }
		}

		/// <summary>
		/// Gets or sets the rotation angle of the component (in degree, 0-359).
		/// </summary>
		public int Rotation
		{
			get { return _rotation; }
			// The remainder keeps its sign, so 450 becomes 90 and -90 stays -90.
			set { _rotation = value % 360; }
		}

		/// <summary>
		/// Gets or sets the opacity of the component (0-100).
		/// </summary>
		public int Opacity
		{
			get { return _opacity; }
			set
			{
				// Accepts 0 to 100 inclusive.
				if (value > -1 && value < 101)
				{
					_opacity = value;
				}
				else
				{
					throw new System.ArgumentOutOfRangeException("value", "Opacity can not be less than 0 or larger than 100.");
				}
			}
		}

		/// <summary>
		/// Gets the z index (z-order) of the component.
		/// </summary>
		public int Z
		{
			get { return _z; }
			internal set { _z = value; }
		}


		internal override XmlNode Xml
		{
			get
			{
				// The base getter writes the common attributes first. The node is null until Xml
				// has been set.
				var node = base.Xml;

				if (node != null)
				{
					node.Attributes["x"].Value = _location.X.ToString();
					node.Attributes["y"].Value = _location.Y.ToString();
					node.Attributes["width"].Value = _size.Width.ToString();
					node.Attributes["height"].Value = _size.Height.ToString();
					node.Attributes["rotation"].Value = _rotation.ToString();
					node.Attributes["alpha"].Value = _opacity.ToString();
					node.Attributes["z"].Value = _z.ToString();
				}

				return node;
			}
			set
			{
				// Values are parsed straight from the attributes, bypassing the Rotation modulo
				// and the Opacity range check. A missing or non-integer attribute throws. base.Xml
				// runs afterwards and stores the node, including null.
				if (value != null)
				{
					_location.X = int.Parse(value.Attributes["x"].Value);
					_location.Y = int.Parse(value.Attributes["y"].Value);
					_size.Width = int.Parse(value.Attributes["width"].Value);
					_size.Height = int.Parse(value.Attributes["height"].Value);
					_rotation = int.Parse(value.Attributes["rotation"].Value);
					_opacity = int.Parse(value.Attributes["alpha"].Value);
					_z = int.Parse(value.Attributes["z"].Value);
				}
				base.Xml = value;
			}
		}
	}
}
