/*
 * A property-editor row whose split button opens a drop-down grid of 32-pixel thumbnails for
 * picking an image. Items maps stored values to image keys, using GenericItem key/value pairs or
 * plain objects, and each image's Tag holds its key. Hovering a thumbnail writes its value
 * straight to the bound properties as a live preview while Manager.PreviewMode is on. Closing the
 * drop-down restores the committed image and, if a different one was clicked, commits it through
 * Text. Text updates the button image and raises OnValueChanged. Bound property changes flow back
 * into Text unless the control is self-updating or previewing.
 */
namespace Belnotro.DesignCenter.View
{
	#region using

    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

	using Belnotro.DesignCenter.Model;
	using Belnotro.Domain.Generic;
	using Belnotro.UIComponents.View.CustomControls;

	#endregion using

	public class ImageSelector : FPControl
	{	
		#region members

		private IContainer components;
		private Label _label;
		private FBSplitButton _imageButton;
		private ContextMenuStrip _contextMenuStrip;
		private FlowLayoutPanel _panel;
		private ToolStripControlHost _host;
		/// <summary>
		/// _currentImage is the committed key. _newImage is the key clicked while the drop-down is
		/// open, and the Closed handler compares the two.
		/// </summary>
		private string _currentImage;
		private string _newImage;

		#endregion members

        #region object[] Items

		private object[] _items = new object[0];
        public object[] Items
        {
            get { return _items; }
            set { _items = value; }
        }

		#endregion object[] Items

		#region Image[] Images

		private Image[] _images = new Image[0];
		public Image[] Images
		{
			get { return _images; }
			set
			{
				_images = value;
				if (_images != null)
				{
					foreach (Image image in _images)
					{
						PictureBox pb = new PictureBox();
						// The Tag string serves as both the PictureBox name and the key that the
						// click and hover handlers read back from the image.
						pb.Name = image.Tag as string;
						pb.Size = new Size(32, 32);
						pb.SizeMode = PictureBoxSizeMode.Zoom;
						pb.Image = image;
						pb.Click += Image_Click;
						pb.MouseHover += Image_MouseHover;
						pb.MouseLeave += Image_MouseLeave;

						_panel.Controls.Add(pb);
					}
				}
				else
				{
					_images = new Image[0];
				}

				// Host height steps with the image count: below 4 gives 40, 4 to 6 gives 76, 7 or
				// 8 gives 114, and 9 or more gives 156. For example, 5 images give 76 and a menu
				// height of 82.
				if (_images.Length < 4)
				{
					_host.Height = 40;
				}
				else if (_images.Length < 7)
				{
					_host.Height = 76;
				}
				else if (_images.Length < 9)
				{
					_host.Height = 114;
				}
				else
				{
					_host.Height = 156;
				}

				_contextMenuStrip.Height = _host.Height + 6;

				// The host widens from 114 to 132 when the panel shows a vertical scrollbar, and
				// the menu is 12 pixels wider still. Without a scrollbar that makes 126, which
				// matches the designer size.
				if (_panel.VerticalScroll.Visible)
				{
					_host.Width = 132;
				}
				else
				{
					_host.Width = 114;
				}
				_contextMenuStrip.Width = _host.Width + 12;

				// Re-applies the component's stored value so the button picks up its image from
				// the new list.
				Text = ComponentControl.Value;
			}
		}

		private void Image_MouseLeave(object sender, EventArgs e)
		{
			PictureBox box = sender as PictureBox;
			if (box != null)
			{
				box.BackColor = Color.White;
			}
		}

		private void Image_MouseHover(object sender, EventArgs e)
		{
			PictureBox box = sender as PictureBox;
			if (box != null)
			{
				box.BackColor = Color.LightGray;
				// The preview writes the value directly to each bound property, bypassing Text and
				// OnValueChanged.
				UpdateComponents(box.Image.Tag as string);
			}
		}

		private void Image_Click(object sender, EventArgs e)
		{
			PictureBox box = sender as PictureBox;
			if (box != null)
			{
				// A click only records the choice and hides the menu. The commit happens in the
				// Closed handler.
				_newImage = box.Image.Tag as string;
				_contextMenuStrip.Visible = false;
			}
		}

		private void _contextMenuStrip_Opened(object sender, EventArgs e)
		{
			// Both flags stay set while the menu is open, so property_ValueChanged ignores the
			// preview writes made on hover.
			IsSelfUpdating = DesignControl.Manager.PreviewMode = true;
		}


		private void _contextMenuStrip_Closed(object sender, ToolStripDropDownClosedEventArgs e)
		{
			// Reverts any hover preview to the committed image first, then clears both flags
			// before any commit through Text.
			UpdateComponents(_currentImage);
			IsSelfUpdating = DesignControl.Manager.PreviewMode = false;

			// Closing without a click leaves _newImage equal to _currentImage, because Text sets
			// both, so nothing is committed.
			if (_currentImage != _newImage)
			{
				Text = GetValue(_newImage);
			}
		}

		#endregion Image[] Images

		#region construction

		public ImageSelector()
        {
            InitializeComponent();

			// The panel is built in code and hosted in the context menu through a
			// ToolStripControlHost. The drop-down therefore shows a scrollable flow of thumbnails
			// instead of menu items.
			_panel = new FlowLayoutPanel();
			_panel.Name = "_panel";
			_panel.BackColor = Color.White;
			_panel.Dock = DockStyle.Fill;
			_panel.AutoScroll = true;

			_host = new ToolStripControlHost(_panel, "_host");
			_host.AutoSize = false;
			_host.Size = new Size(114, 40);

			_contextMenuStrip.Items.Add(_host);
        }

		#endregion construction

		#region control methods

		public override string Text
		{
			get { return GetValue(_currentImage); }
			set
			{
				// The incoming value is converted to a key through Items. A value not found in
				// Items gives an empty key and no button image.
				_currentImage = _newImage = GetKey(value);
				_imageButton.Image = GetImage(_currentImage);
				OnValueChanged(this.Property, value, m_Properties);
			}
		}

		private void UpdateComponents(string imageName)
		{
			string value = GetValue(imageName);
			foreach (Property prop in m_Properties)
			{
				prop.Value = value;
			}
		}

		public override string Label
		{
			get { return _label.Text; }
			set { _label.Text = value; }
		}

		public override void Reset()
        {
            foreach (Property prop in m_Properties)
            {
                prop.ValueChanged -= new EventHandler(property_ValueChanged);
            }
            m_Properties.Clear();
			_imageButton.Image = null;
        }
		
		public override void AddProperties(PropertyGroup group)
		{
			if (!string.IsNullOrEmpty(ComponentControl.Property))
			{
				Property prop = group.GetProperty(ComponentControl.Property);
				prop.ValueChanged += new EventHandler(property_ValueChanged);

				m_Properties.Add(prop);

				UpdateValues();
			}
		}

		private void property_ValueChanged(object sender, EventArgs e)
		{
			// The PreviewMode check stops hover previews, which set property values, from being
			// reflected back into Text.
			if (!this.IsSelfUpdating && !DesignControl.Manager.PreviewMode)
			{
				IsSelfUpdating = true;
				Text = GetCommonValue(m_Properties);
				IsSelfUpdating = false;
			}
		}

        private void UpdateValues()
        {
			this.IsSelfUpdating = true;
			Text = GetCommonValue(m_Properties);
			this.IsSelfUpdating = false;
        }
		#endregion control methods

		#region object methods

		#region conversion methods

		private Image GetImage(string name)
		{
			if (!string.IsNullOrEmpty(name))
			{
				foreach (Image i in _images)
				{
					// The match is against Tag, so images whose Tag is not an equal string are
					// never found.
					if (name.Equals(i.Tag))
					{
						return i;
					}
				}
			}
			return null;
		}

		private string GetKey(string value)
		{
			if (!string.IsNullOrEmpty(value))
			{
				// GetKey and GetValue are inverse lookups where the first match wins. Example: the
				// item ("sun","Sunny") maps the value "Sunny" to the key "sun". A plain item maps
				// to its own ToString. No match, or empty input, returns an empty string.
				foreach (object o in _items)
				{
					GenericItem<string, string> gi = o as GenericItem<string, string>;
					if (gi != null)
					{
						if (value.Equals(gi.Value))
						{
							return gi.Key;
						}
					}
					else if (value.Equals(o))
					{
						return o.ToString();
					}
				}
			}
			return string.Empty;
		}

		private string GetValue(string key)
		{
			if (!string.IsNullOrEmpty(key))
			{
				foreach (object o in _items)
				{
					GenericItem<string, string> gi = o as GenericItem<string, string>;
					if (gi != null)
					{
						if (key.Equals(gi.Key))
						{
							return gi.Value;
						}
					}
					else if (key.Equals(o))
					{
						return o.ToString();
					}
				}
			}
			return string.Empty;
		}

		#endregion conversion methods

		#endregion object methods

		private void _label_MouseDown(object sender, MouseEventArgs e)
		{
			this.OnMouseDown(e);
		}

		private void _label_Resize(object sender, EventArgs e)
		{
			// The 9 is the 6-pixel offset plus 3 pixels on the right. For example, a 41-pixel
			// label and a 49-pixel button put the button at 47 and make the control 99 wide.
			_imageButton.Left = _label.Width + 6;

			this.Width = _label.Width + _imageButton.Width + 9;
		}

        public override void SetLabelWidth(int width)
        {
            // Widths of zero or less are ignored, which leaves the label auto-sized.
            if (width > 0)
            {
                _label.AutoSize = false;
                _label.Width = width;
            }
        }

        private void ImageSelector_MouseDown(object sender, MouseEventArgs e)
        {
            // A mouse-down on the button or on the control itself selects the owning content
            // control when there is one.
            if (this.ContentControl != null)
            {
                this.ContentControl.SelectControl();
            }
        }

		#region component designer

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new Container();
			this._label = new Label();
			this._imageButton = new FBSplitButton();
			this._contextMenuStrip = new ContextMenuStrip(this.components);
			this.SuspendLayout();
			// 
			// _label
			// 
			this._label.AutoSize = true;
			this._label.Location = new Point(3, 3);
			this._label.Name = "_label";
			this._label.Size = new Size(41, 13);
			this._label.TabIndex = 1;
			this._label.Text = "Image:";
			this._label.TextAlign = ContentAlignment.MiddleRight;
			this._label.MouseDown += new MouseEventHandler(this._label_MouseDown);
			this._label.Resize += new EventHandler(this._label_Resize);
			// 
			// _imageButton
			// 
			this._imageButton.AlwaysDropDown = true;
			this._imageButton.BorderColor = Color.Gray;
			this._imageButton.ContextMenuStrip = this._contextMenuStrip;
			this._imageButton.FillSplitHeight = false;
			this._imageButton.FlatAppearance.BorderColor = Color.Gray;
			this._imageButton.FlatStyle = FlatStyle.Flat;
			this._imageButton.HoverColor = SystemColors.Control;
			this._imageButton.ImageActive = null;
			this._imageButton.ImageActiveKey = null;
			this._imageButton.ImageDown = null;
			this._imageButton.ImageDownKey = null;
			this._imageButton.ImageInactive = null;
			this._imageButton.ImageInactiveKey = null;
			this._imageButton.ImageOver = null;
			this._imageButton.ImageOverKey = null;
			this._imageButton.ImeMode = ImeMode.NoControl;
			this._imageButton.Location = new Point(50, 3);
			this._imageButton.Margin = new Padding(3, 0, 3, 3);
			this._imageButton.MenuStripXOffset = -10;
			this._imageButton.MenuStripYOffset = 0;
			this._imageButton.Name = "_imageButton";
			this._imageButton.Padding = new Padding(10);
			this._imageButton.Radius = 1;
			this._imageButton.ShapeSize = 6;
			this._imageButton.Size = new Size(49, 40);
			this._imageButton.SplitWidth = 13;
			this._imageButton.TabIndex = 5;
			this._imageButton.TextAlign = ContentAlignment.MiddleRight;
			this._imageButton.TextImageRelation = TextImageRelation.ImageAboveText;
			this._imageButton.TextLeftPadding = -3;
			this._imageButton.UseVisualStyleBackColor = false;
			this._imageButton.VerticalAlign = FBSplitButton.AlignStyles.Bottom;
			this._imageButton.MouseDown += new MouseEventHandler(this.ImageSelector_MouseDown);
			// 
			// _contextMenuStrip
			// 
			this._contextMenuStrip.AutoSize = false;
			this._contextMenuStrip.Name = "_contextMenuStrip";
			this._contextMenuStrip.ShowImageMargin = false;
			this._contextMenuStrip.Size = new Size(126, 40);
			this._contextMenuStrip.Opened += new EventHandler(this._contextMenuStrip_Opened);
			this._contextMenuStrip.Closed += new ToolStripDropDownClosedEventHandler(this._contextMenuStrip_Closed);
			// 
			// ImageSelector
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this._imageButton);
			this.Controls.Add(this._label);
			this.Name = "ImageSelector";
			this.Size = new Size(104, 45);
			this.MouseDown += new MouseEventHandler(this.ImageSelector_MouseDown);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion component designer
    }
}
