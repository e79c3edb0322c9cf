/*
 * A property editor that shows eight direction boxes around an empty center cell and lets the user
 * pick one of them as a direction value. DirectionType decides which boxes are enabled, keeping
 * that flag in each box's Tag, and picks In or Out artwork. Every image is looked up in _images by
 * a key built from the box name, that In or Out part and a state suffix. Text reads and writes the
 * chosen box by name, while setDirection keeps the images and _selectedDirection in step and
 * reports each pick through OnValueChanged. Bound properties come in through AddProperties and
 * push their common value back into Text, with IsSelfUpdating guarding against loops.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Belnotro.DesignCenter.View
{
    public partial class DirectionControl : FPControl
    {
        /// <summary>
        /// State suffixes for enabled image keys, which are box name plus In or Out plus suffix,
        /// such as "tcInOver".
        /// </summary>
        private const string _Active = "Active";
        private const string _Over = "Over";
        private const string _Selected = "Selected";
        /// <summary>
        /// Keeps its leading underscore and is appended straight to the box name, giving keys like
        /// "bc_Inactive" with no In or Out part.
        /// </summary>
        private const string _Inactive = "_Inactive";
        
		public DirectionControl()
        {
            InitializeComponent();
        }

		#region Overrides

		public override string Label
		{
			get
			{
				return _label.Text;
			}
			
			set
			{
				_label.Text = value;
			}
		}

		/// <summary>
		/// Middle part of every enabled image key, either "In" or "Out"; only the DirectionType
		/// setter changes it.
		/// </summary>
		private string _inOut = "In";

		public enum Type
		{
			InCorners,
			InSides,
			InAll,
			OutCorners,
			OutSides,
			OutAll,
			/// <summary>
			/// AllDirections has the same value as InAll, so parsing either name gives the same
			/// layout.
			/// </summary>
			AllDirections = InAll,
			LeftRight_4,
			UpDown_6
		}

		private Type _directionType = Type.InAll;

		public Type DirectionType
		{
            get
            {
                return _directionType;
            }
            set
            {
                _directionType = value;
                // Only the three In types give "In"; every other type, including LeftRight_4 and
                // UpDown_6, gives "Out".
                if (value == Type.InAll || value == Type.InCorners || value == Type.InSides)
                {
                    _inOut = "In";
                }
                else
                {
                    _inOut = "Out";
                }
                
                // A box's Tag is its enabled flag, read by the click, hover and leave handlers and
                // by setDirection. For example InAll paints bc with "bcInActive" and enables all
                // eight boxes.
                if (value == Type.InAll || value == Type.OutAll)
                {
                    bc.Image = _images.Images["bc" + _inOut + _Active];
                    bl.Image = _images.Images["bl" + _inOut + _Active];
                    br.Image = _images.Images["br" + _inOut + _Active];
                    lc.Image = _images.Images["lc" + _inOut + _Active];
                    rc.Image = _images.Images["rc" + _inOut + _Active];
                    tc.Image = _images.Images["tc" + _inOut + _Active];
                    tl.Image = _images.Images["tl" + _inOut + _Active];
                    tr.Image = _images.Images["tr" + _inOut + _Active];

                    bl.Tag = br.Tag = tl.Tag = tr.Tag = true;
                    bc.Tag = lc.Tag = rc.Tag = tc.Tag = true;                        
                }
                else if (value == Type.InCorners || value == Type.OutCorners)
                {
                    bl.Image = _images.Images["bl" + _inOut + _Active];
                    br.Image = _images.Images["br" + _inOut + _Active];
                    tl.Image = _images.Images["tl" + _inOut + _Active];
                    tr.Image = _images.Images["tr" + _inOut + _Active];
                    bc.Image = _images.Images["bc_Inactive"];
                    lc.Image = _images.Images["lc_Inactive"];
                    rc.Image = _images.Images["rc_Inactive"];
                    tc.Image = _images.Images["tc_Inactive"];

                    bl.Tag = br.Tag = tl.Tag = tr.Tag = true;
                    bc.Tag = lc.Tag = rc.Tag = tc.Tag = false;
                }
                else if (value == Type.InSides || value == Type.OutSides)
                {
                    bl.Image = _images.Images["bl_Inactive"];
                    br.Image = _images.Images["br_Inactive"];
                    tl.Image = _images.Images["tl_Inactive"];
                    tr.Image = _images.Images["tr_Inactive"];
                    bc.Image = _images.Images["bc" + _inOut + _Active];
                    lc.Image = _images.Images["lc" + _inOut + _Active];
                    rc.Image = _images.Images["rc" + _inOut + _Active];
                    tc.Image = _images.Images["tc" + _inOut + _Active];

                    bl.Tag = br.Tag = tl.Tag = tr.Tag = false;
                    bc.Tag = lc.Tag = rc.Tag = tc.Tag = true;
                }
                else if (value == Type.LeftRight_4 || value == Type.UpDown_6)
                {
                    // Only the two side boxes of the one axis are enabled: left and right, or top and bottom.
                    bool leftRight = value == Type.LeftRight_4;
                    foreach (PictureBox box in new PictureBox[] { bl, br, tl, tr, bc, lc, rc, tc })
                    {
                        box.Tag = leftRight ? (box == lc || box == rc) : (box == tc || box == bc);
                        // With LeftRight_4 the middle part is "Out", so lc and rc get
                        // "lcOutActive" and "rcOutActive" and the other six get their "_Inactive"
                        // image.
                        box.Image = (bool)box.Tag ? _images.Images[box.Name + _inOut + _Active] : _images.Images[box.Name + "_Inactive"];
                    }
                }

                // A selection left on a box this type disabled is dropped, and setDirection
                // repaints it inactive; no value change is reported for that drop.
                if (_selectedDirection != null && !((bool)_selectedDirection.Tag))
                {
                    setDirection(null);
                }
            }
        }

		public override string Text
		{
			get
			{
				// Returns the selected box name, such as "tl", or null when nothing is selected.
				if (_selectedDirection != null)
				{
					return _selectedDirection.Name;
				}
				else
				{
					return null;
				}
			}
			set
			{
				if (!string.IsNullOrEmpty(value))
				{
					// Only the eight box names are looked up, so the lookup by name finds one of
					// the PictureBoxes; an empty, null or unknown value clears the selection
					// instead.
					if (_axises.Contains(value))
					{
						setDirection((PictureBox)_directionsPanel.Controls[value]);
						return;
					}
				}
				setDirection(null);
			}
		}

		#endregion

		#region Axis logic
		
        public enum Axis
		{
			bc,
			bl,
			br,
            lc,
            rc,
            tc,
            tl,
            tr
		}

        private static List<string> _axises = new List<string> { "bc", "bl", "br", "lc", "rc", "tc", "tl", "tr" };
        
        private PictureBox _selectedDirection = null;

        /// <summary>
        /// Selects an enabled box, or clears the selection when direction is null or disabled.
        /// Picking a new box paints it Selected and restores the old one to Active. OnValueChanged
        /// fires on every enabled pick, even a repeat click on the same box, but not when clearing.
        /// </summary>
        private void setDirection(PictureBox direction)
        {
            if (direction != null && (bool)direction.Tag)
            {
                direction.Image = _images.Images[direction.Name + _inOut + _Selected];
                if (!direction.Equals(_selectedDirection))
                {
                    if (_selectedDirection != null)
                    {
                        _selectedDirection.Image = _images.Images[_selectedDirection.Name + _inOut + _Active];
                    }
                    _selectedDirection = direction;
                }
                OnValueChanged(Property, _selectedDirection.Name, m_Properties);
            }
            else if (_selectedDirection != null)
            {
                if ((bool)_selectedDirection.Tag)
                {
                    _selectedDirection.Image = _images.Images[_selectedDirection.Name + _inOut + _Active];
                }
                else
                {
                    // A box that is no longer enabled falls back to its name plus "_Inactive" key.
                    _selectedDirection.Image = _images.Images[_selectedDirection.Name + _Inactive];
                }
                _selectedDirection = null;
            }
        }

        private void Direction_Click(object sender, EventArgs e)
        {
            PictureBox s = sender as PictureBox;
            if ((bool)s.Tag)
            {
                setDirection(s);
            }
        }

        /// <summary>
        /// Over artwork appears only on enabled boxes that are not selected, so a selected box
        /// keeps its Selected image while hovered.
        /// </summary>
        private void Direction_MouseHover(object sender, EventArgs e)
        {
            PictureBox s = sender as PictureBox;
            if ((bool)s.Tag)
            {
                if (!s.Equals(_selectedDirection))
                {
                    s.Image = _images.Images[s.Name + _inOut + _Over];
                }
            }
        }

        /// <summary>
        /// Restores the Active image that hover replaced, again skipping disabled and selected
        /// boxes.
        /// </summary>
        private void Direction_MouseLeave(object sender, EventArgs e)
        {
            PictureBox s = sender as PictureBox;
            if ((bool)s.Tag)
            {
                if (!s.Equals(_selectedDirection))
                {
                    s.Image = _images.Images[s.Name + _inOut + _Active];
                }
            }
        }
		#endregion
		#region IPropertyControl Members

		private void _label_Resize(object sender, EventArgs e)
		{
			// Keeps the panel 6 pixels right of the label and sizes the control to fit both: a
			// 57-wide label puts the 60-wide panel at 63 and makes the control 126 wide.
			_directionsPanel.Left = _label.Width + 6;
			Width = _label.Width + _directionsPanel.Width + 9;			
		}
		
		public override void Reset()
		{
			// IsSelfUpdating is held for the whole reset; it is the same flag
			// property_ValueChanged checks before reacting.
			IsSelfUpdating = true;
			
			foreach (Belnotro.DesignCenter.Model.Property prop in m_Properties)
			{
				prop.ValueChanged -= new EventHandler(property_ValueChanged);
			}
			
			m_Properties.Clear();
			
			IsSelfUpdating = false;
		}
		
		public override void AddProperties(Belnotro.DesignCenter.Model.PropertyGroup group)
		{
			// Nothing is bound when ComponentControl.Property is null or empty. Each call adds one
			// more property to m_Properties and refreshes Text from their common value.
			if (!String.IsNullOrEmpty(ComponentControl.Property))
			{
				Belnotro.DesignCenter.Model.Property prop = group.GetProperty(ComponentControl.Property);
				prop.ValueChanged += new EventHandler(property_ValueChanged);
				m_Properties.Add(prop);
				
				UpdateValues();
			}
		}
		
		private void property_ValueChanged(object sender, EventArgs e)
		{
			// A change that arrives while this control is itself updating is not turned into
			// another Text write.
			if (!IsSelfUpdating)
			{
				IsSelfUpdating = true;
				
				Text = GetCommonValue(m_Properties);
				
				IsSelfUpdating = false;
			}
		}
		
		private void UpdateValues()
		{
			// Loads the bound value with IsSelfUpdating set and Broadcast off, then restores both.
			IsSelfUpdating = true;
			Broadcast = false;
			
			Text = GetCommonValue(m_Properties);
			
			Broadcast = true;
			IsSelfUpdating = false;
		}
		#endregion
		
		#region Control Selection Logic
		
		private void _label_MouseDown(object sender, MouseEventArgs e)
		{
			OnMouseDown(e);
		}

		private void Direction_MouseDown(object sender, MouseEventArgs e)
		{
			// Pressing any direction box or the center panel asks the containing content control,
			// when there is one, to select this control.
			if (ContentControl != null)
			{
				ContentControl.SelectControl();
			}
		}
		
		#endregion

		#region BelnotroBinding Members

		public override void SetLabelWidth(int width)
		{
			// A zero or negative width leaves the label auto-sizing.
			if (width > 0)
			{
				_label.AutoSize = false;
				_label.Width = width;
			}
		}

		public override bool SetData(FPControl sender, string property, Object value)
		{
			if (base.SetData(sender, property, value))
			{
				return true;
			}
			
			// While binding is paused, nothing is applied and false is returned before any
			// Broadcast change.
			if (PausedBinding)
			{
				return false;
			}
			
			SetBroadcast(property);
			
			bool ret = true;
			switch (property)
			{
				
				case "DirectionType":
				if (value != null)
				{
					try
					{
						// Enum.Parse takes a member name such as "OutCorners" or "AllDirections",
						// or a numeric string. A failed parse is swallowed and leaves the type
						// unchanged, and a null value is ignored; the call still returns true in
						// both cases.
						DirectionType = (Type)Enum.Parse(typeof(Type), value.ToString());
					}
					catch{}
				}
					break;
				
				default:
					ret = false;
					break;
			}
			
			// Broadcast is switched back on whichever property name was handled.
			Broadcast = true;
			
			return ret;
		}

		public override bool DataBind(string property)
		{
			if (base.DataBind(property))
			{
				return true;
			}
			
			SetBroadcast(property);
			
			bool ret = true;
			
			switch (property)
			{
				case "DirectionType":
					// Pushes the current DirectionType out through OnPropertyChanged; any other
					// property name returns false.
					OnPropertyChanged("DirectionType", _directionType);
					break;
				
				default:
					ret = false;
					break;
			}
			
			Broadcast = true;
			
			return ret;
		}
		#endregion
	}
}
