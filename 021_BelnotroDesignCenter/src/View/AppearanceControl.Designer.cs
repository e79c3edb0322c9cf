#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Belnotro.DesignCenter.Model;
using Belnotro.DesignCenter.PageEditor;
using Belnotro.Domain.Generic;
using Belnotro.Domain.Management;
using Belnotro.UIComponents.View.CustomControls;

#endregion

namespace Belnotro.DesignCenter.View
{
    public partial class AppearanceControl 
    {
        #region fields
        private IContainer components;
        private GroupBox _groupBox;
        private FBNumericUpDown alphaControl;
        private Label alphaLabel;
        private FBComboBox depthCommand;
        private FBNumericUpDown yControl;
        private Label yLabel;
        private FBNumericUpDown xControl;
        private Label xLabel;
        private FBNumericUpDown rotationControl;
        private Label rotationLabel;
        private FBNumericUpDown heightControl;
        private Label heightLabel;
        private FBNumericUpDown widthControl;
        private Label widthLabel;
        private Label depthLabel;
        private AspectRatioLock _aspectRatioLock;
        private GenericItem<string, ASFunction>[] depthCommands;

        #endregion Fields

        #region Component Designer generated code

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
            _groupBox = new GroupBox();
            _aspectRatioLock = new AspectRatioLock();
            heightControl = new FBNumericUpDown();
            widthControl = new FBNumericUpDown();
            alphaControl = new FBNumericUpDown();
            yControl = new FBNumericUpDown();
            xControl = new FBNumericUpDown();
            rotationControl = new FBNumericUpDown();
            depthLabel = new Label();
            rotationLabel = new Label();
            heightLabel = new Label();
            widthLabel = new Label();
            xLabel = new Label();
            yLabel = new Label();
            alphaLabel = new Label();
            depthCommand = new FBComboBox();
            _groupBox.SuspendLayout();
            ((ISupportInitialize)heightControl).BeginInit();
            ((ISupportInitialize)widthControl).BeginInit();
            ((ISupportInitialize)alphaControl).BeginInit();
            ((ISupportInitialize)yControl).BeginInit();
            ((ISupportInitialize)xControl).BeginInit();
            ((ISupportInitialize)rotationControl).BeginInit();
            this.SuspendLayout();
            // 
            // _groupBox
            // 
            _groupBox.AutoSize = true;
            _groupBox.Controls.Add(_aspectRatioLock);
            _groupBox.Controls.Add(alphaControl);
            _groupBox.Controls.Add(yControl);
            _groupBox.Controls.Add(xControl);
            _groupBox.Controls.Add(rotationControl);
            _groupBox.Controls.Add(heightControl);
            _groupBox.Controls.Add(widthControl);
            _groupBox.Controls.Add(depthLabel);
            _groupBox.Controls.Add(rotationLabel);
            _groupBox.Controls.Add(heightLabel);
            _groupBox.Controls.Add(widthLabel);
            _groupBox.Controls.Add(xLabel);
            _groupBox.Controls.Add(yLabel);
            _groupBox.Controls.Add(alphaLabel);
            _groupBox.Controls.Add(depthCommand);
            _groupBox.Dock = DockStyle.Top;
            _groupBox.Location = new System.Drawing.Point(3, 2);
            _groupBox.Margin = new Padding(0);
            _groupBox.MinimumSize = new System.Drawing.Size(190, 0);
            _groupBox.Name = "_groupBox";
            _groupBox.Size = new System.Drawing.Size(214, 140);
            _groupBox.TabIndex = 16;
            _groupBox.TabStop = false;
            _groupBox.Text = "Appearance";
            // 
            // _aspectRatioLock
            // 
            _aspectRatioLock.AspectRatio = new decimal(new int[] { 1, 0, 0, 0 });
            _aspectRatioLock.ForeColor = System.Drawing.Color.FromArgb(178, 176, 172);
            _aspectRatioLock.HeightControl = heightControl;
            _aspectRatioLock.Location = new System.Drawing.Point(102, 29);
            _aspectRatioLock.Name = "_aspectRatioLock";
            _aspectRatioLock.Paused = false;
            _aspectRatioLock.Size = new System.Drawing.Size(16, 28);
            _aspectRatioLock.TabIndex = 30;
            _aspectRatioLock.WidthControl = widthControl;
            // 
            // heightControl
            // 
            heightControl.Border = false;
            heightControl.BorderColor = System.Drawing.Color.Black;
            heightControl.BorderSize = 1;
            heightControl.Location = new System.Drawing.Point(54, 45);
            heightControl.Maximum = new decimal(new int[] { 8000, 0, 0, 0 });
            heightControl.Measure = "";
            heightControl.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            heightControl.Name = "heightControl";
            heightControl.Size = new System.Drawing.Size(48, 22);
            heightControl.TabIndex = 1;
            heightControl.Value = new decimal(new int[] { 30, 0, 0, 0 });
            heightControl.Wrap = false;
            heightControl.ValueChanged += heightControl_ValueChanged;
            // 
            // widthControl
            // 
            widthControl.Border = false;
            widthControl.BorderColor = System.Drawing.Color.Black;
            widthControl.BorderSize = 1;
            widthControl.Location = new System.Drawing.Point(54, 19);
            widthControl.Maximum = new decimal(new int[] { 8000, 0, 0, 0 });
            widthControl.Measure = "";
            widthControl.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            widthControl.Name = "widthControl";
            widthControl.Size = new System.Drawing.Size(48, 22);
            widthControl.TabIndex = 0;
            widthControl.Value = new decimal(new int[] { 30, 0, 0, 0 });
            widthControl.Wrap = false;
            widthControl.ValueChanged += widthControl_ValueChanged;
            // 
            // alphaControl
            // 
            alphaControl.Border = false;
            alphaControl.BorderColor = System.Drawing.Color.Black;
            alphaControl.BorderSize = 1;
            alphaControl.Location = new System.Drawing.Point(157, 71);
            alphaControl.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
            alphaControl.Measure = "%";
            alphaControl.Name = "alphaControl";
            alphaControl.Size = new System.Drawing.Size(48, 22);
            alphaControl.TabIndex = 5;
            alphaControl.Value = new decimal(new int[] { 100, 0, 0, 0 });
            alphaControl.Wrap = false;
            alphaControl.ValueChanged += alphaControl_ValueChanged;
            // 
            // yControl
            // 
            yControl.Border = false;
            yControl.BorderColor = System.Drawing.Color.Black;
            yControl.BorderSize = 1;
            yControl.Location = new System.Drawing.Point(157, 45);
            yControl.Maximum = new decimal(new int[] { 2147483647, 0, 0, 0 });
            yControl.Measure = "";
            yControl.Minimum = new decimal(new int[] { 2147483646, 0, 0, -2147483648 });
            yControl.Name = "yControl";
            yControl.Size = new System.Drawing.Size(48, 22);
            yControl.TabIndex = 3;
            yControl.Wrap = false;
            yControl.ValueChanged += yControl_ValueChanged;
            // 
            // xControl
            // 
            xControl.Border = false;
            xControl.BorderColor = System.Drawing.Color.Black;
            xControl.BorderSize = 1;
            xControl.Location = new System.Drawing.Point(157, 19);
            xControl.Maximum = new decimal(new int[] { 2147483647, 0, 0, 0 });
            xControl.Measure = "";
            xControl.Minimum = new decimal(new int[] { 2147483646, 0, 0, -2147483648 });
            xControl.Name = "xControl";
            xControl.Size = new System.Drawing.Size(48, 22);
            xControl.TabIndex = 2;
            xControl.Wrap = false;
            xControl.ValueChanged += xControl_ValueChanged;
            // 
            // rotationControl
            // 
            rotationControl.Border = false;
            rotationControl.BorderColor = System.Drawing.Color.Black;
            rotationControl.BorderSize = 1;
            rotationControl.Location = new System.Drawing.Point(54, 71);
            rotationControl.Maximum = new decimal(new int[] { 359, 0, 0, 0 });
            rotationControl.Measure = "";
            rotationControl.Name = "rotationControl";
            rotationControl.Size = new System.Drawing.Size(48, 22);
            rotationControl.TabIndex = 4;
            rotationControl.Wrap = true;
            rotationControl.ValueChanged += rotationControl_ValueChanged;
            // 
            // depthLabel
            // 
            depthLabel.Location = new System.Drawing.Point(4, 103);
            depthLabel.Margin = new Padding(0, 0, 3, 0);
            depthLabel.Name = "depthLabel";
            depthLabel.Size = new System.Drawing.Size(47, 15);
            depthLabel.TabIndex = 26;
            depthLabel.Text = "Depth:";
            depthLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // rotationLabel
            // 
            rotationLabel.Location = new System.Drawing.Point(4, 76);
            rotationLabel.Name = "rotationLabel";
            rotationLabel.Size = new System.Drawing.Size(47, 15);
            rotationLabel.TabIndex = 20;
            rotationLabel.Text = "Rotate:";
            rotationLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // heightLabel
            // 
            heightLabel.Location = new System.Drawing.Point(4, 50);
            heightLabel.Name = "heightLabel";
            heightLabel.Size = new System.Drawing.Size(47, 15);
            heightLabel.TabIndex = 18;
            heightLabel.Text = "Height:";
            heightLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // widthLabel
            // 
            widthLabel.Location = new System.Drawing.Point(4, 24);
            widthLabel.Name = "widthLabel";
            widthLabel.Size = new System.Drawing.Size(47, 15);
            widthLabel.TabIndex = 16;
            widthLabel.Text = "Width:";
            widthLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // xLabel
            // 
            xLabel.Location = new System.Drawing.Point(105, 24);
            xLabel.Name = "xLabel";
            xLabel.Size = new System.Drawing.Size(49, 15);
            xLabel.TabIndex = 22;
            xLabel.Text = "X:";
            xLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // yLabel
            // 
            yLabel.Location = new System.Drawing.Point(105, 50);
            yLabel.Name = "yLabel";
            yLabel.Size = new System.Drawing.Size(49, 15);
            yLabel.TabIndex = 24;
            yLabel.Text = "Y:";
            yLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // alphaLabel
            // 
            alphaLabel.Location = new System.Drawing.Point(105, 76);
            alphaLabel.Margin = new Padding(0);
            alphaLabel.Name = "alphaLabel";
            alphaLabel.Size = new System.Drawing.Size(49, 15);
            alphaLabel.TabIndex = 29;
            alphaLabel.Text = "Opacity:";
            alphaLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // depthCommand
            // 
            depthCommand.Border = true;
            depthCommand.BorderColor = global::Belnotro.DesignCenter.Properties.Settings.Default.ControlBorderColor;
            depthCommand.BorderSize = 1;
            depthCommand.DropDownStyle = ComboBoxStyle.DropDownList;
            depthCommand.FormattingEnabled = true;
            depthCommand.Location = new System.Drawing.Point(54, 98);
            depthCommand.Name = "depthCommand";
            depthCommand.Size = new System.Drawing.Size(151, 21);
            depthCommand.TabIndex = 6;
            depthCommand.SelectedIndexChanged += depthCommand_SelectedIndexChanged;
            // 
            // AppearanceControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = global::Belnotro.DesignCenter.Properties.Settings.Default.ControlBackColor;
            this.Controls.Add(_groupBox);
            this.Name = "AppearanceControl";
            this.Padding = new Padding(3, 2, 3, 2);
            this.Size = new System.Drawing.Size(220, 144);
            _groupBox.ResumeLayout(false);
            ((ISupportInitialize)heightControl).EndInit();
            ((ISupportInitialize)widthControl).EndInit();
            ((ISupportInitialize)alphaControl).EndInit();
            ((ISupportInitialize)yControl).EndInit();
            ((ISupportInitialize)xControl).EndInit();
            ((ISupportInitialize)rotationControl).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region Constructor

        ///<summary>Constructor for the FPAppearanceControl</summary>
        public AppearanceControl()
        {
            IsSelfUpdating = true;
            InitializeComponent();
            depthCommands = new[]
            {
                new GenericItem<string, ASFunction>(string.Empty, null),
                new GenericItem<string, ASFunction>("Bring to Front", new ASFunction(ASFunction.ASFunctionName.AS_bringToFront)),
                new GenericItem<string, ASFunction>("Bring Forward", new ASFunction(ASFunction.ASFunctionName.AS_bringForward)),
                new GenericItem<string, ASFunction>("Send Backward", new ASFunction(ASFunction.ASFunctionName.AS_sendBackward)),
                new GenericItem<string, ASFunction>("Send to Back", new ASFunction(ASFunction.ASFunctionName.AS_sendToBack)),
            };
            depthCommand.Items.AddRange(depthCommands);
            depthCommand.SelectedIndex = 0;
            IsSelfUpdating = false;
        }

        #endregion

        #region FPControl Implementation

        ///<summary>Label shown in the groupbox</summary>
        public override string Label
        {
            get { return _groupBox.Text; }
            set { }
        }
        
        public int XValue
        {
            get { return Convert.ToInt32( xControl.Value ); }
            set { xControl.Value = value; }
        }

        public int YValue
        {
            get { return Convert.ToInt32( yControl.Value ); }
            set { yControl.Value = value; }
        }

        public int WidthValue
        {
            get { return Convert.ToInt32( widthControl.Value ); }
            set { widthControl.Value = value; }
        }
        public int HeightValue
        {
            get { return Convert.ToInt32( heightControl.Value ); }
            set { heightControl.Value = value; }
        }

        public decimal RotationValue
        {
            get { return rotationControl.Value; }
            set { rotationControl.Value = value; }
        }

        public decimal AlphaValue
        {
            get {return Math.Round(alphaControl.Value / 100, 2);}
            set { alphaControl.Value = Math.Round(value * 100);}
        }
        
        ///<summary>Generic method to reset the FPControl</summary>
        public override void Reset()
        {
            IsSelfUpdating = true;

            lock (_xAttributes)
            {
                foreach (var a in _xAttributes)
                {
                   a.ValueChanged -= xAttribute_ValueChanged;
                }
                _xAttributes.Clear();   
            }
            lock (_yAttributes)
            {
                foreach (var a in _yAttributes)
                {
                    a.ValueChanged -= yAttribute_ValueChanged;
                }
                _yAttributes.Clear();
            }
            lock (_widthAttributes)
            {
                foreach (var a in _widthAttributes)
                {
                    a.ValueChanged -= widthAttribute_ValueChanged;
                }
                _widthAttributes.Clear();
            }
            lock (_heightAttributes)
            {
                foreach (var a in _heightAttributes)
                {
                    a.ValueChanged -= heightAttribute_ValueChanged;
                }
                _heightAttributes.Clear();
            }
            lock (_rotationAttributes)
            {
                foreach (var a in _rotationAttributes)
                {
                    a.ValueChanged -= rotationAttribute_ValueChanged;
                }
                _rotationAttributes.Clear();
            }
            lock (_alphaAttributes)
            {
                foreach (var a in _alphaAttributes)
                {
                    a.ValueChanged -= alphaAttribute_ValueChanged;
                }
                _alphaAttributes.Clear();
            }
            
            alphaControl.Visible = alphaLabel.Visible = true;
            _aspectRatioLock.ReadOnly = false;

            if (_unlockAspectRatio)
            {
                _aspectRatioLock.Locked = false;
                _unlockAspectRatio = false;
            }

            xControl.Text = yControl.Text = widthControl.Text = heightControl.Text = rotationControl.Text = alphaControl.Text = string.Empty;

            IsSelfUpdating = false;
        }

        ///<summary>Method to set which FPComponent is being shown via the control</summary>
        ///<param name="component">the FPComponent to show</param>
        public void SetComponent(FPComponent component)
        {
            Reset();
            AddComponent(component);
        }

        public void AddComponent(FPComponent component)
        {
            FPAttribute attribute = component.GetAttribute("x");
            attribute.ValueChanged += xAttribute_ValueChanged;
            lock (_xAttributes)    _xAttributes.Add(attribute);

            attribute = component.GetAttribute("y");
            attribute.ValueChanged += yAttribute_ValueChanged;
            lock (_yAttributes)    _yAttributes.Add(attribute);

            attribute = component.GetAttribute("width");
            attribute.ValueChanged += widthAttribute_ValueChanged;
            lock (_widthAttributes)    _widthAttributes.Add(attribute);

            attribute = component.GetAttribute("height");
            attribute.ValueChanged += heightAttribute_ValueChanged;
            lock (_heightAttributes)    _heightAttributes.Add(attribute);

            attribute = component.GetAttribute("rotation");
            attribute.ValueChanged += rotationAttribute_ValueChanged;
            lock (_rotationAttributes)    _rotationAttributes.Add(attribute);

            attribute = component.GetAttribute("alpha");
            attribute.ValueChanged += alphaAttribute_ValueChanged;
            lock (_alphaAttributes) _alphaAttributes.Add(attribute);

            // Lock the aspect ratio when a group is selected
            if (component.Base.ID == DomainConstants.DefaultGroupComponentId)
            {
                if (!_aspectRatioLock.Locked)
                {
                    _unlockAspectRatio = true;
                }
                _aspectRatioLock.Locked = _aspectRatioLock.ReadOnly = true;
            }
        }

        void xAttribute_ValueChanged(object sender, EventArgs e)
        {
            if (!_isUpdatingX)
            {
                _isUpdatingX = true;
                xControl.Text = FPControl.GetCommonValue(_xAttributes);
                _isUpdatingX = false;
            }
        }

        void yAttribute_ValueChanged(object sender, EventArgs e)
        {
            if (!_isUpdatingY && !DesignControl.Manager.PreviewMode)
            {
                _isUpdatingY = true;
                yControl.Text = FPControl.GetCommonValue(_yAttributes);
                _isUpdatingY = false;
            }
        }

        void widthAttribute_ValueChanged(object sender, EventArgs e)
        {
            if (!_isUpdatingWidth && !DesignControl.Manager.PreviewMode)
            {
                _aspectRatioLock.Paused = _isUpdatingWidth = true;
                widthControl.Text = FPControl.GetCommonValue(_widthAttributes);
                _aspectRatioLock.Paused = _isUpdatingWidth = false;
            }
        }

        void heightAttribute_ValueChanged(object sender, EventArgs e)
        {
            if (!_isUpdatingHeight && !DesignControl.Manager.PreviewMode)
            {
                _aspectRatioLock.Paused = _isUpdatingHeight = true;
                heightControl.Text = FPControl.GetCommonValue(_heightAttributes);
                _aspectRatioLock.Paused = _isUpdatingHeight = false;
            }
        }

        void rotationAttribute_ValueChanged(object sender, EventArgs e)
        {
            if (!_isUpdatingRotation)
            {
                _isUpdatingRotation = true;
                rotationControl.Text = FPControl.GetCommonValue(_rotationAttributes);
                _isUpdatingRotation = false;
            }
        }

        void alphaAttribute_ValueChanged(object sender, EventArgs e)
        {
            if (!_isUpdatingAlpha)
            {
                _isUpdatingAlpha = true;
                string commonValue = FPControl.GetCommonValue(_alphaAttributes);
                alphaControl.Text = string.IsNullOrEmpty(commonValue) ? string.Empty : Math.Round((decimal.Parse(commonValue, DesignControl.DecimalFormatInfo) * 100)).ToString();
                _isUpdatingAlpha = false;
            }
        }

        #endregion

        #region Private Methods

        internal void UpdateValues()
        {
            _aspectRatioLock.Paused = IsSelfUpdating = true;

            _isUpdatingX = true;
            xControl.Text = FPControl.GetCommonValue(_xAttributes);
            _isUpdatingX = false;

            _isUpdatingY = true;
            yControl.Text = FPControl.GetCommonValue(_yAttributes);
            _isUpdatingY = false;

            _isUpdatingWidth = true;
            widthControl.Text = FPControl.GetCommonValue(_widthAttributes);
            _isUpdatingWidth = false;

            _isUpdatingHeight = true;
            heightControl.Text = FPControl.GetCommonValue(_heightAttributes);
            _isUpdatingHeight = false;

            _isUpdatingRotation = true;
            rotationControl.Text = FPControl.GetCommonValue(_rotationAttributes);
            _isUpdatingRotation = false;

            _isUpdatingAlpha = true;
            string commonValue = FPControl.GetCommonValue(_alphaAttributes);
            alphaControl.Text = string.IsNullOrEmpty(commonValue) ? string.Empty : Math.Round((decimal.Parse(commonValue, DesignControl.DecimalFormatInfo) * 100)).ToString();
           _isUpdatingAlpha = false;

            _aspectRatioLock.Paused = IsSelfUpdating = false;
        }
        #endregion

        #region Event Handlers
        private void depthCommand_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (depthCommand.SelectedIndex > 0)
            {
               DesignControl.Manager.DepthCommand(((GenericItem<string, ASFunction>)depthCommand.SelectedItem).Value);
                depthCommand.SelectedIndex = 0;
            }
        }

        private void xControl_ValueChanged(object sender, EventArgs e)
        {
            if (!_isUpdatingX)
            {
                _isUpdatingX = true;

                lock (_xAttributes)
                {
                    if (_xAttributes.Count > 1)
                    {
                        DesignControl.Manager.BeginCompoundDo("Update Components");
                    } 

                    foreach (FPAttribute attribute in _xAttributes)
                    {
                        DesignControl.Manager.CS_StartKnownPropertyUpdate(attribute.Component.ID);
                        attribute.Value = xControl.Value.ToString();
                    }

                    if (_xAttributes.Count > 1)
                    {
                        DesignControl.Manager.EndCompoundDo();
                    }
                }

                _isUpdatingX = false;
            }
        }

        private void yControl_ValueChanged(object sender, EventArgs e)
        {
            if (!_isUpdatingY)
            {
                _isUpdatingY = true;

                lock (_yAttributes)
                {
                    if (_yAttributes.Count > 1)
                    {
                        DesignControl.Manager.BeginCompoundDo("Update Components");
                    }

                    foreach (FPAttribute attribute in _yAttributes)
                    {
                        DesignControl.Manager.CS_StartKnownPropertyUpdate(attribute.Component.ID);
                        attribute.Value = yControl.Value.ToString();
                    }

                    if (_yAttributes.Count > 1)
                    {
                        DesignControl.Manager.EndCompoundDo();
                    }
                }

                _isUpdatingY = false;
            }
        }

        private void widthControl_ValueChanged(object sender, EventArgs e)
        {
            if (!_isUpdatingWidth)
            {
                _isUpdatingWidth = true;

                lock (_widthAttributes)
                {
                    if (_widthAttributes.Count > 1)
                    {
                        DesignControl.Manager.BeginCompoundDo("Update Components");
                    } 

                    foreach (FPAttribute attribute in _widthAttributes)
                    {
                        DesignControl.Manager.CS_StartKnownPropertyUpdate(attribute.Component.ID);
                        attribute.Value = widthControl.Value.ToString();
                    }

                    if (_widthAttributes.Count > 1)
                    {
                        DesignControl.Manager.EndCompoundDo();
                    }
                }

                _isUpdatingWidth = false;
            }
        }

        private void heightControl_ValueChanged(object sender, EventArgs e)
        {
            if (!_isUpdatingHeight)
            {
                _isUpdatingHeight = true;

                lock (_heightAttributes)
                {
                    if (_heightAttributes.Count > 1)
                    {
                        DesignControl.Manager.BeginCompoundDo("Update Components");
                    } 

                    foreach (FPAttribute attribute in _heightAttributes)
                    {
                        DesignControl.Manager.CS_StartKnownPropertyUpdate(attribute.Component.ID);
                        attribute.Value = heightControl.Value.ToString();
                    }

                    if (_heightAttributes.Count > 1)
                    {
                        DesignControl.Manager.EndCompoundDo();
                    }
                }

                _isUpdatingHeight = false;
            }
        }

        private void rotationControl_ValueChanged(object sender, EventArgs e)
        {
            if (!_isUpdatingRotation)
            {
                _isUpdatingRotation = true;

                lock (_rotationAttributes)
                {
                    if (_rotationAttributes.Count > 1)
                    {
                        DesignControl.Manager.BeginCompoundDo("Update Components");
                    } 

                    foreach (FPAttribute attribute in _rotationAttributes)
                    {
                        DesignControl.Manager.CS_StartKnownPropertyUpdate(attribute.Component.ID);
                        attribute.Value = rotationControl.Value.ToString();
                    }

                    if (_rotationAttributes.Count > 1)
                    {
                        DesignControl.Manager.EndCompoundDo();
                    }
                }

                _isUpdatingRotation = false;
            }
        }

        private void alphaControl_ValueChanged(object sender, EventArgs e)
        {
            if (!_isUpdatingAlpha)
            {
                _isUpdatingAlpha = true;

                string alpha;
                lock (_alphaAttributes)
                {
                    alpha = Math.Round(alphaControl.Value / 100, 2).ToString(DesignControl.DecimalFormatInfo);

                    if (_alphaAttributes.Count > 1)
                    {
                        DesignControl.Manager.BeginCompoundDo("Update Components");
                    } 

                    foreach (FPAttribute attribute in _alphaAttributes)
                    {
                        DesignControl.Manager.ChangeAttributeCommand(attribute.Component.ID, attribute.Name, attribute.Value, alpha);
                        attribute.Value = alpha;
                    }

                    if (_alphaAttributes.Count > 1)
                    {
                        DesignControl.Manager.EndCompoundDo();
                    }
                }

                _isUpdatingAlpha = false;
            }
        }
        
        #endregion
    }
}
