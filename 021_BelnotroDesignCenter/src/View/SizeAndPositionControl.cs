/*
 * Edits x, y, width and height for one or more model properties through four numeric fields inside
 * a captioned group box. AddProperties takes the four named properties from a PropertyGroup,
 * subscribes to their changes and fills the fields. Edits in a field go to OnValueChanged with
 * that axis's property list, and property changes rewrite the field text from GetCommonValue. Each
 * axis has its own guard flag, which stops changes from echoing back and forth between a field and
 * its properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Belnotro.DesignCenter.Model;
using Belnotro.DesignCenter.View;
using Belnotro.UIComponents;

namespace Belnotro.DesignCenter.View
{
	public class SizeAndPositionControl : FPControl
	{
		private System.ComponentModel.IContainer components;

		public SizeAndPositionControl()
		{
            // IsSelfUpdating is raised only while the designer code builds and wires the child
            // controls, and is lowered once that setup ends.
            IsSelfUpdating = true;
            InitializeComponent();
            IsSelfUpdating = false;
		}

		/// <summary>
		/// The caption lives on the group box, so Label reads and writes its Text directly.
		/// </summary>
		public override string Label
		{
			get
			{
				return _groupBox.Text;
			}
			set
			{
				_groupBox.Text = value;
			}
		}

		
		protected override void Dispose (bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose (disposing);
        }

		#region Windows Control Designer generated code
		
		private System.Windows.Forms.GroupBox _groupBox;
		private Belnotro.UIComponents.View.CustomControls.FBNumericUpDown yControl;
		private System.Windows.Forms.Label yLabel;
		private Belnotro.UIComponents.View.CustomControls.FBNumericUpDown xControl;
		private System.Windows.Forms.Label xLabel;
		private Belnotro.UIComponents.View.CustomControls.FBNumericUpDown heightControl;
		private System.Windows.Forms.Label heightLabel;
		private Belnotro.UIComponents.View.CustomControls.FBNumericUpDown widthControl;
		private System.Windows.Forms.Label widthLabel;

		private void InitializeComponent()
        {
			this._groupBox = new System.Windows.Forms.GroupBox();
			this.yControl = new Belnotro.UIComponents.View.CustomControls.FBNumericUpDown();
			this.yLabel = new System.Windows.Forms.Label();
			this.xControl = new Belnotro.UIComponents.View.CustomControls.FBNumericUpDown();
			this.xLabel = new System.Windows.Forms.Label();
			this.heightControl = new Belnotro.UIComponents.View.CustomControls.FBNumericUpDown();
			this.heightLabel = new System.Windows.Forms.Label();
			this.widthControl = new Belnotro.UIComponents.View.CustomControls.FBNumericUpDown();
			this.widthLabel = new System.Windows.Forms.Label();
			this._groupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.yControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.xControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.heightControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.widthControl)).BeginInit();
            this.SuspendLayout();
            // 
            // _groupBox
            // 
            this._groupBox.Controls.Add(this.yControl);
			this._groupBox.Controls.Add(this.yLabel);
            this._groupBox.Controls.Add(this.xControl);
			this._groupBox.Controls.Add(this.xLabel);
            this._groupBox.Controls.Add(this.heightControl);
			this._groupBox.Controls.Add(this.heightLabel);
			this._groupBox.Controls.Add(this.widthControl);
            this._groupBox.Controls.Add(this.widthLabel);
            this._groupBox.Dock = System.Windows.Forms.DockStyle.Top;
			this._groupBox.Location = new System.Drawing.Point(3, 2);
			this._groupBox.Margin = new System.Windows.Forms.Padding(0);
			this._groupBox.MinimumSize = new System.Drawing.Size(190, 0);
			this._groupBox.Name = "_groupBox";
			this._groupBox.Padding = new System.Windows.Forms.Padding(3, 3, 3, 0);
			this._groupBox.Size = new System.Drawing.Size(214, 72);
			this._groupBox.TabIndex = 16;
			this._groupBox.TabStop = false;
			this._groupBox.Text = "Size And Position";
			this._groupBox.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Control_PreviewKeyDown);
			// 
			// yControl
			// 
			this.yControl.Border = false;
			this.yControl.BorderColor = System.Drawing.Color.Black;
			this.yControl.BorderSize = 1;
			this.yControl.Location = new System.Drawing.Point(157, 45);
			this.yControl.Maximum = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this.yControl.Measure = "";
            this.yControl.Minimum = new decimal(new int[] {
            2147483646,
            0,
            0,
            -2147483648});
            this.yControl.Name = "yControl";
            this.yControl.Size = new System.Drawing.Size(45, 22);
            this.yControl.TabIndex = 3;
            this.yControl.Wrap = false;
            this.yControl.ValueChanged += new System.EventHandler(this.yControl_ValueChanged);
            // 
            // yLabel
            // 
            this.yLabel.Location = new System.Drawing.Point(105, 50);
            this.yLabel.Name = "yLabel";
            this.yLabel.Size = new System.Drawing.Size(49, 15);
            this.yLabel.TabIndex = 24;
            this.yLabel.Text = "Y:";
            this.yLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.yLabel.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Control_PreviewKeyDown);
            // 
            // xControl
            // 
            this.xControl.Border = false;
            this.xControl.BorderColor = System.Drawing.Color.Black;
            this.xControl.BorderSize = 1;
            this.xControl.Location = new System.Drawing.Point(157, 19);
            this.xControl.Maximum = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this.xControl.Measure = "";
            this.xControl.Minimum = new decimal(new int[] {
            2147483646,
            0,
            0,
            -2147483648});
            this.xControl.Name = "xControl";
            this.xControl.Size = new System.Drawing.Size(45, 22);
            this.xControl.TabIndex = 2;
            this.xControl.Wrap = false;
            this.xControl.ValueChanged += new System.EventHandler(this.xControl_ValueChanged);
            // 
            // xLabel
            // 
            this.xLabel.Location = new System.Drawing.Point(105, 24);
            this.xLabel.Name = "xLabel";
            this.xLabel.Size = new System.Drawing.Size(49, 15);
            this.xLabel.TabIndex = 22;
            this.xLabel.Text = "X:";
            this.xLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.xLabel.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Control_PreviewKeyDown);
            // 
            // heightControl
            // 
            this.heightControl.Border = false;
            this.heightControl.BorderColor = System.Drawing.Color.Black;
            this.heightControl.BorderSize = 1;
            this.heightControl.Location = new System.Drawing.Point(54, 45);
            this.heightControl.Maximum = new decimal(new int[] {
            8000,
            0,
            0,
            0});
            this.heightControl.Measure = "";
            this.heightControl.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.heightControl.Name = "heightControl";
            this.heightControl.Size = new System.Drawing.Size(45, 22);
            this.heightControl.TabIndex = 1;
            this.heightControl.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.heightControl.Wrap = false;
            this.heightControl.ValueChanged += new System.EventHandler(this.heightControl_ValueChanged);
            // 
            // heightLabel
            // 
            this.heightLabel.Location = new System.Drawing.Point(4, 50);
            this.heightLabel.Name = "heightLabel";
            this.heightLabel.Size = new System.Drawing.Size(47, 15);
            this.heightLabel.TabIndex = 18;
            this.heightLabel.Text = "Height:";
            this.heightLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.heightLabel.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Control_PreviewKeyDown);
            // 
            // widthControl
            // 
            this.widthControl.Border = false;
            this.widthControl.BorderColor = System.Drawing.Color.Black;
            this.widthControl.BorderSize = 1;
            this.widthControl.Location = new System.Drawing.Point(54, 19);
            this.widthControl.Maximum = new decimal(new int[] {
            8000,
            0,
            0,
            0});
            this.widthControl.Measure = "";
            this.widthControl.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.widthControl.Name = "widthControl";
            this.widthControl.Size = new System.Drawing.Size(45, 22);
            this.widthControl.TabIndex = 0;
            this.widthControl.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.widthControl.Wrap = false;
            this.widthControl.ValueChanged += new System.EventHandler(this.widthControl_ValueChanged);
            // 
            // widthLabel
            // 
            this.widthLabel.Location = new System.Drawing.Point(4, 24);
            this.widthLabel.Name = "widthLabel";
            this.widthLabel.Size = new System.Drawing.Size(47, 15);
            this.widthLabel.TabIndex = 16;
            this.widthLabel.Text = "Width:";
            this.widthLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.widthLabel.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Control_PreviewKeyDown);
            // 
            // SizeAndPositionControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._groupBox);
            this.Name = "SizeAndPositionControl";
            this.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Size = new System.Drawing.Size(220, 76);
            this._groupBox.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.yControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.xControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.heightControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.widthControl)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		#region ControlProperties
		/// <summary>
		/// Reads convert the field's decimal to int with Convert.ToInt32. Writes assign the int
		/// straight to the field, so any ValueChanged this raises goes through
		/// xControl_ValueChanged like a user edit.
		/// </summary>
		public int XValue
		{
			get
			{
				return Convert.ToInt32(xControl.Value);
			}
			set
			{
				xControl.Value = value;
			}
		}

		public int YValue
		{
			get
			{
				return Convert.ToInt32(yControl.Value);
			}
			set
			{
				yControl.Value = value;
			}
		}

		/// <summary>
		/// The width and height fields accept values from 1 to 8000 and start at 100, which is the
		/// value Reset restores.
		/// </summary>
		public int WidthValue
		{
			get
			{
				return Convert.ToInt32(widthControl.Value);
			}
			set
			{
				widthControl.Value = value;
			}
		}

		public int HeightValue
		{
			get
			{
				return Convert.ToInt32(heightControl.Value);
			}
			set
			{
				heightControl.Value = value;
			}
		}
		#endregion

		#region Public Interface
		/// <summary>
		/// Each list's handlers are removed before the list is cleared, because a property that
		/// stayed subscribed would keep writing into this control. The fields are reset only after
		/// all four lists are empty, so any axis handler that fires then passes an empty list.
		/// </summary>
		public override void Reset()
		{
			IsSelfUpdating = true;

			// Reset x properties.
			foreach (Property property in _xProperties)
			{
				// A new delegate for the same method and instance compares equal, so this removes
				// the one added in AddProperties.
				property.ValueChanged -= new EventHandler(xProperty_ValueChanged);
			}

			_xProperties.Clear();

			// Reset y properties.
			foreach (Property property in _yProperties)
			{
				property.ValueChanged -= new EventHandler(yProperty_ValueChanged);
			}

			_yProperties.Clear();

			// Reset width properties.
			foreach (Property property in _widthProperties)
			{
				property.ValueChanged -= new EventHandler(widthProperty_ValueChanged);
			}

			_widthProperties.Clear();

			// Reset height properties.
			foreach (Property property in _heightProperties)
			{
				property.ValueChanged -= new EventHandler(heightProperty_ValueChanged);
			}

			_heightProperties.Clear();

			// Reset controls.
			this.xControl.Value = 0;
			this.yControl.Value = 0;
			this.widthControl.Value = 100;
			this.heightControl.Value = 100;

			IsSelfUpdating = false;
		}

		/// <summary>
		/// Each call appends to the four lists, so calling it for several groups makes the fields
		/// cover every group added since the last Reset. If GetProperty returns null, the
		/// subscription line throws NullReferenceException. UpdateValues then refreshes all four
		/// fields from the enlarged lists.
		/// </summary>
		public override void AddProperties(PropertyGroup group)
		{
			Property temp;

			temp = group.GetProperty("x");
			temp.ValueChanged += new EventHandler(xProperty_ValueChanged);
			_xProperties.Add(temp);
			
			temp = group.GetProperty("y");
			temp.ValueChanged += new EventHandler(yProperty_ValueChanged);
			_yProperties.Add(temp);
			
			temp = group.GetProperty("width");
			temp.ValueChanged += new EventHandler(widthProperty_ValueChanged);
			_widthProperties.Add(temp);
			
			temp = group.GetProperty("height");
			temp.ValueChanged += new EventHandler(heightProperty_ValueChanged);
			_heightProperties.Add(temp);

			UpdateValues();
		}

		private void xProperty_ValueChanged( object sender, EventArgs e)
		{
			if (!_isUpdatingX)
			{
				_isUpdatingX = true;
				
				this.xControl.Text = GetCommonValue(_xProperties);

				_isUpdatingX = false;
			}
		}

		private void yProperty_ValueChanged( object sender, EventArgs e)
		{
			if (!_isUpdatingY)
			{
				_isUpdatingY = true;
				
				this.yControl.Text = GetCommonValue(_yProperties);

				_isUpdatingY = false;
			}
		}

		private void widthProperty_ValueChanged( object sender, EventArgs e)
		{
			if (!_isUpdatingWidth)
			{
				_isUpdatingWidth = true;
				
				this.widthControl.Text = GetCommonValue(_widthProperties);

				_isUpdatingWidth = false;
			}
		}

		private void heightProperty_ValueChanged( object sender, EventArgs e)
		{
			if (!_isUpdatingHeight)
			{
				_isUpdatingHeight = true;
				
				this.heightControl.Text = GetCommonValue(_heightProperties);

				_isUpdatingHeight = false;
			}
		}
		#endregion

		#region Local Data
		List<Property> _xProperties = new List<Property>();
		bool _isUpdatingX = false;

		List<Property> _yProperties = new List<Property>();
		bool _isUpdatingY = false;

		List<Property> _widthProperties = new List<Property>();
		bool _isUpdatingWidth = false;

		List<Property> _heightProperties = new List<Property>();
		bool _isUpdatingHeight = false;
		#endregion

		#region Helper Functions
		/// <summary>
		/// Each flag is held around its text write, so any ValueChanged that the write triggers is
		/// ignored and the shown value is not pushed back into the properties.
		/// </summary>
		private void UpdateValues()
		{
			_isUpdatingX = true;
			this.xControl.Text = GetCommonValue(_xProperties);
			_isUpdatingX = false;

			_isUpdatingY = true;
			this.yControl.Text = GetCommonValue(_yProperties);
			_isUpdatingY = false;

			_isUpdatingWidth = true;
			this.widthControl.Text = GetCommonValue(_widthProperties);
			_isUpdatingWidth = false;

			_isUpdatingHeight = true;
			this.heightControl.Text = GetCommonValue(_heightProperties);
			_isUpdatingHeight = false;
		}
		#endregion

		#region UIEvents
		/// <summary>
		/// This is skipped while the field is being filled from the properties. Otherwise the value
		/// and the x list go to OnValueChanged under "x", with the flag held so that property
		/// notifications do not rewrite the field mid-edit.
		/// </summary>
		private void xControl_ValueChanged(object sender, EventArgs e)
		{			
			if (!_isUpdatingX)
			{
				_isUpdatingX = true;

				OnValueChanged("x", this.xControl.Value, _xProperties);

				_isUpdatingX = false;
			}
		}

		private void yControl_ValueChanged(object sender, EventArgs e)
		{
			if (!_isUpdatingY)
			{
				_isUpdatingY = true;

				OnValueChanged("y", this.yControl.Value, _yProperties);

				_isUpdatingY = false;
			}
		}

		private void widthControl_ValueChanged(object sender, EventArgs e)
		{
			if (!_isUpdatingWidth)
			{
				_isUpdatingWidth = true;

				OnValueChanged("width", this.widthControl.Value, _widthProperties);

				_isUpdatingWidth = false;
			}
		}

		private void heightControl_ValueChanged(object sender, EventArgs e)
		{
			if (!_isUpdatingHeight)
			{
				_isUpdatingHeight = true;

				OnValueChanged("height", this.heightControl.Value, _heightProperties);

				_isUpdatingHeight = false;
			}
		}

        /// <summary>
        /// Only the group box and the labels use this handler, not the numeric fields; their key
        /// previews are re-raised as this control's own PreviewKeyDown.
        /// </summary>
        private void Control_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            this.OnPreviewKeyDown(e);
        }
		#endregion
	}
}
