using Belnotro.DesignCenter.Model;
using Belnotro.DesignCenter.View;
using Belnotro.Main.Management;
using Belnotro.Main.Management.Domain;
using Belnotro.UIComponents.Dialogs;
using Belnotro.UIComponents.View.CustomControls;
using FenriVel.Domain.Framework.Model.Domain.Model;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace Belnotro.Main.View.NodeEdgeSetView.Builder
{
    public class PagePropertiesControl : UserControl
    {
        private const string _cut = "Cut";

        private IContainer components;
        private Label label1;
        private FBTextBox textBoxAlias;
        private Label label8;
        private FBNumericUpDown numericUpDownDisplayOrder;
        private GroupBox _autoAdvanceGroupBox;
        private FBNumericUpDown _advanceDelayNumericUpDown;
        private Label label2;
        private CheckBox _autoAdvanceCheckBox;
        private FBButton _estimateButton;
        private GroupBox _transtionGroupBox;
        private ShapeControl _shapeControl;
        private DirectionControl _directionControl;
        private TrackBarControl _amountControl;
        private DurationControl _durationControl;
        private FBComboBox _transitionControl;
        private Panel _topPanel;
        private Panel _contentPanel;

        private static List<FPPageTransitionBase> _baseTransitions;
        private FPPageTransition _transition;
        private bool _isSelfUpdating;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            components = new Container();
            label1 = new Label();
            label8 = new Label();
            numericUpDownDisplayOrder = new FBNumericUpDown();
            textBoxAlias = new FBTextBox();
            _autoAdvanceGroupBox = new GroupBox();
            _estimateButton = new FBButton();
            label2 = new Label();
            _autoAdvanceCheckBox = new CheckBox();
            _advanceDelayNumericUpDown = new FBNumericUpDown();
            _transtionGroupBox = new GroupBox();
            _shapeControl = new ShapeControl();
            _directionControl = new DirectionControl();
            _amountControl = new TrackBarControl();
            _durationControl = new DurationControl();
            _transitionControl = new FBComboBox();
            _topPanel = new Panel();
            _contentPanel = new Panel();
            ((ISupportInitialize)numericUpDownDisplayOrder).BeginInit();
            _autoAdvanceGroupBox.SuspendLayout();
            ((ISupportInitialize)_advanceDelayNumericUpDown).BeginInit();
            _transtionGroupBox.SuspendLayout();
            _topPanel.SuspendLayout();
            _contentPanel.SuspendLayout();
            SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.ImeMode = ImeMode.NoControl;
            label1.Location = new Point(3, 11);
            label1.Name = "label1";
            label1.Size = new Size(66, 13);
            label1.TabIndex = 1;
            label1.Text = "Page Name:";
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.ImeMode = ImeMode.NoControl;
            label8.Location = new Point(3, 39);
            label8.Name = "label8";
            label8.Size = new Size(73, 13);
            label8.TabIndex = 20;
            label8.Text = "Display Order:";
            // 
            // numericUpDownDisplayOrder
            // 
            numericUpDownDisplayOrder.Border = false;
            numericUpDownDisplayOrder.BorderColor = Color.Black;
            numericUpDownDisplayOrder.BorderSize = 1;
            numericUpDownDisplayOrder.Location = new Point(89, 35);
            numericUpDownDisplayOrder.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            numericUpDownDisplayOrder.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            numericUpDownDisplayOrder.Name = "numericUpDownDisplayOrder";
            numericUpDownDisplayOrder.Size = new Size(49, 20);
            numericUpDownDisplayOrder.TabIndex = 21;
            numericUpDownDisplayOrder.Value = new decimal(new int[] { 1, 0, 0, 0 });
            numericUpDownDisplayOrder.Wrap = false;
            numericUpDownDisplayOrder.ValueChanged += new EventHandler(numericUpDownDisplayOrder_ValueChanged);
            // 
            // textBoxAlias
            // 
            textBoxAlias.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            textBoxAlias.AutoSpellCheck = false;
            textBoxAlias.BorderStyle = BorderStyle.FixedSingle;
            textBoxAlias.ContextMenuDefault = null;
            textBoxAlias.GetFocusOnContextMenu = false;
            textBoxAlias.Location = new Point(89, 5);
            textBoxAlias.Margin = new Padding(5);
            textBoxAlias.MaxLength = 50;
            textBoxAlias.MinimumSize = new Size(10, 10);
            textBoxAlias.Name = "textBoxAlias";
            textBoxAlias.ShowCutCopyPasteContextMenu = false;
            textBoxAlias.ShowCutCopyPasteContextMenuStrip = true;
            textBoxAlias.Size = new Size(126, 20);
            textBoxAlias.TabIndex = 1;
            textBoxAlias.UnderlineYOffset = 0;
            textBoxAlias.Leave += new EventHandler(textBoxAlias_Leave);
            // 
            // _autoAdvanceGroupBox
            // 
            _autoAdvanceGroupBox.Controls.Add(_estimateButton);
            _autoAdvanceGroupBox.Controls.Add(label2);
            _autoAdvanceGroupBox.Controls.Add(_autoAdvanceCheckBox);
            _autoAdvanceGroupBox.Controls.Add(_advanceDelayNumericUpDown);
            _autoAdvanceGroupBox.Dock = DockStyle.Top;
            _autoAdvanceGroupBox.Location = new Point(3, 68);
            _autoAdvanceGroupBox.Name = "_autoAdvanceGroupBox";
            _autoAdvanceGroupBox.Size = new Size(220, 78);
            _autoAdvanceGroupBox.TabIndex = 22;
            _autoAdvanceGroupBox.TabStop = false;
            _autoAdvanceGroupBox.Text = "Auto Advance Settings";
            // 
            // _estimateButton
            // 
            _estimateButton.BackgroundImageLayout = ImageLayout.Center;
            _estimateButton.Disabled = null;
            _estimateButton.Down = null;
            _estimateButton.Enabled = false;
            _estimateButton.Location = new Point(136, 44);
            _estimateButton.Name = "_estimateButton";
            _estimateButton.Off = null;
            _estimateButton.Over = null;
            _estimateButton.Size = new Size(75, 23);
            _estimateButton.TabIndex = 4;
            _estimateButton.Text = "Estimate";
            _estimateButton.UseVisualStyleBackColor = true;
            _estimateButton.Click += new EventHandler(_estimateButton_Click);
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(6, 46);
            label2.Name = "label2";
            label2.Size = new Size(61, 13);
            label2.TabIndex = 3;
            label2.Text = "Page Time:";
            // 
            // _autoAdvanceCheckBox
            // 
            _autoAdvanceCheckBox.AutoSize = true;
            _autoAdvanceCheckBox.Location = new Point(6, 21);
            _autoAdvanceCheckBox.Name = "_autoAdvanceCheckBox";
            _autoAdvanceCheckBox.Size = new Size(94, 17);
            _autoAdvanceCheckBox.TabIndex = 2;
            _autoAdvanceCheckBox.Text = "Auto Advance";
            _autoAdvanceCheckBox.UseVisualStyleBackColor = true;
            _autoAdvanceCheckBox.CheckedChanged += new EventHandler(_autoAdvanceCheckBox_CheckedChanged);
            // 
            // _advanceDelayNumericUpDown
            // 
            _advanceDelayNumericUpDown.Border = false;
            _advanceDelayNumericUpDown.BorderColor = Color.Black;
            _advanceDelayNumericUpDown.BorderSize = 1;
            _advanceDelayNumericUpDown.Enabled = false;
            _advanceDelayNumericUpDown.Location = new Point(83, 44);
            _advanceDelayNumericUpDown.Maximum = new decimal(new int[] { 999, 0, 0, 0 });
            _advanceDelayNumericUpDown.Name = "_advanceDelayNumericUpDown";
            _advanceDelayNumericUpDown.Size = new Size(47, 20);
            _advanceDelayNumericUpDown.TabIndex = 1;
            _advanceDelayNumericUpDown.Wrap = false;
            // 
            // _transtionGroupBox
            // 
            _transtionGroupBox.AutoSize = true;
            _transtionGroupBox.Controls.Add(_shapeControl);
            _transtionGroupBox.Controls.Add(_directionControl);
            _transtionGroupBox.Controls.Add(_amountControl);
            _transtionGroupBox.Controls.Add(_durationControl);
            _transtionGroupBox.Controls.Add(_transitionControl);
            _transtionGroupBox.Dock = DockStyle.Top;
            _transtionGroupBox.Location = new Point(3, 146);
            _transtionGroupBox.Name = "_transtionGroupBox";
            _transtionGroupBox.Padding = new Padding(5, 10, 5, 10);
            _transtionGroupBox.Size = new Size(220, 277);
            _transtionGroupBox.TabIndex = 23;
            _transtionGroupBox.TabStop = false;
            _transtionGroupBox.Text = "Transition from this Page";
            // 
            // _shapeControl
            // 
            _shapeControl.ComponentControl = null;
            _shapeControl.ContentControl = null;
            _shapeControl.Dock = DockStyle.Top;
            _shapeControl.Font = new Font("Segoe UI", 8.25F);
            _shapeControl.Label = "";
            _shapeControl.Location = new Point(5, 227);
            _shapeControl.MaximumSize = new Size(187, 40);
            _shapeControl.MinimumSize = new Size(187, 40);
            _shapeControl.Name = "_shapeControl";
            _shapeControl.SelectedIndex = 0;
            _shapeControl.SelectedShape = "circle";
            _shapeControl.Size = new Size(187, 40);
            _shapeControl.Tab = default(ControlBuilder.Tab);
            _shapeControl.TabIndex = 7;
            _shapeControl.Visible = false;
            _shapeControl.ValueChanged += new FPControl.ValueChangedHandler(_shapeControl_ValueChanged);
            // 
            // _directionControl
            // 
            _directionControl.ComponentControl = null;
            _directionControl.ContentControl = null;
            _directionControl.DirectionType = DirectionControl.Type.AllDirections;
            _directionControl.Dock = DockStyle.Top;
            _directionControl.Font = new Font("Segoe UI", 8.25F);
            _directionControl.Label = "Direction:";
            _directionControl.Location = new Point(5, 157);
            _directionControl.Name = "_directionControl";
            _directionControl.Size = new Size(210, 70);
            _directionControl.Tab = default(ControlBuilder.Tab);
            _directionControl.TabIndex = 6;
            _directionControl.Visible = false;
            _directionControl.ValueChanged += new FPControl.ValueChangedHandler(_directionControl_ValueChanged);
            // 
            // _amountControl
            // 
            _amountControl.AutoSize = true;
            _amountControl.ComponentControl = null;
            _amountControl.ContentControl = null;
            _amountControl.Dock = DockStyle.Top;
            _amountControl.Font = new Font("Segoe UI", 8.25F);
            _amountControl.Label = "Amount:";
            _amountControl.LargeChange = 10;
            _amountControl.Location = new Point(5, 80);
            _amountControl.Maximum = 100;
            _amountControl.MaximumSize = new Size(196, 0);
            _amountControl.Minimum = 0;
            _amountControl.MinimumSize = new Size(196, 0);
            _amountControl.Multiplier = new decimal(new int[] { 1, 0, 0, 0 });
            _amountControl.Name = "_amountControl";
            _amountControl.Padding = new Padding(3);
            _amountControl.Size = new Size(196, 77);
            _amountControl.SmallChange = 1;
            _amountControl.Tab = default(ControlBuilder.Tab);
            _amountControl.TabIndex = 5;
            _amountControl.TickFrequency = 10;
            _amountControl.Value = new decimal(new int[] { 50, 0, 0, 0 });
            _amountControl.Visible = false;
            _amountControl.ValueChanged += new FPControl.ValueChangedHandler(_amountControl_ValueChanged);
            // 
            // _durationControl
            // 
            _durationControl.ComponentControl = null;
            _durationControl.ContentControl = null;
            _durationControl.Dock = DockStyle.Top;
            _durationControl.Font = new Font("Segoe UI", 8.25F);
            _durationControl.Label = "";
            _durationControl.Location = new Point(5, 44);
            _durationControl.Name = "_durationControl";
            _durationControl.Size = new Size(210, 36);
            _durationControl.Tab = default(ControlBuilder.Tab);
            _durationControl.TabIndex = 4;
            _durationControl.Value = new decimal(new int[] { 1, 0, 0, 0 });
            _durationControl.Visible = false;
            _durationControl.ValueChanged += new FPControl.ValueChangedHandler(_durationControl_ValueChanged);
            // 
            // _transitionControl
            // 
            _transitionControl.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            _transitionControl.AutoCompleteSource = AutoCompleteSource.ListItems;
            _transitionControl.Border = true;
            _transitionControl.BorderColor = Color.FromArgb(146, 143, 137);
            _transitionControl.BorderSize = 1;
            _transitionControl.Dock = DockStyle.Top;
            _transitionControl.DropDownStyle = ComboBoxStyle.DropDownList;
            _transitionControl.FormattingEnabled = true;
            _transitionControl.Location = new Point(5, 23);
            _transitionControl.MaximumSize = new Size(185, 0);
            _transitionControl.MinimumSize = new Size(185, 0);
            _transitionControl.Name = "_transitionControl";
            _transitionControl.Size = new Size(185, 21);
            _transitionControl.Sorted = true;
            _transitionControl.TabIndex = 3;
            _transitionControl.SelectedIndexChanged += new EventHandler(_transitionControl_SelectedIndexChanged);
            // 
            // _topPanel
            // 
            _topPanel.Controls.Add(numericUpDownDisplayOrder);
            _topPanel.Controls.Add(label8);
            _topPanel.Controls.Add(label1);
            _topPanel.Controls.Add(textBoxAlias);
            _topPanel.Dock = DockStyle.Top;
            _topPanel.Location = new Point(3, 3);
            _topPanel.Name = "_topPanel";
            _topPanel.Size = new Size(220, 65);
            _topPanel.TabIndex = 24;
            // 
            // _contentPanel
            // 
            _contentPanel.AutoSize = true;
            _contentPanel.BackColor = SystemColors.Control;
            _contentPanel.Controls.Add(_transtionGroupBox);
            _contentPanel.Controls.Add(_autoAdvanceGroupBox);
            _contentPanel.Controls.Add(_topPanel);
            _contentPanel.Dock = DockStyle.Top;
            _contentPanel.Location = new Point(0, 0);
            _contentPanel.Name = "_contentPanel";
            _contentPanel.Padding = new Padding(3);
            _contentPanel.Size = new Size(226, 426);
            _contentPanel.TabIndex = 25;
            // 
            // PagePropertiesControl
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoScroll = true;
            BackColor = Belnotro.Properties.Settings.Default.ApplicationBackground;
            Controls.Add(_contentPanel);
            Margin = new Padding(0);
            Name = "PagePropertiesControl";
            Size = new Size(226, 488);
            ((ISupportInitialize)numericUpDownDisplayOrder).EndInit();
            _autoAdvanceGroupBox.ResumeLayout(false);
            _autoAdvanceGroupBox.PerformLayout();
            ((ISupportInitialize)_advanceDelayNumericUpDown).EndInit();
            _transtionGroupBox.ResumeLayout(false);
            _transtionGroupBox.PerformLayout();
            _topPanel.ResumeLayout(false);
            _topPanel.PerformLayout();
            _contentPanel.ResumeLayout(false);
            _contentPanel.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion

        public PagePropertiesControl()
        {
            InitializeComponent();

            InitTransitions();
        }

        private void InitTransitions()
        {
            if (_baseTransitions == null)
            {
                _baseTransitions = new List<FPPageTransitionBase>();
                foreach (PageTransition pt in ((ApplicationManager)ApplicationManager.Current).PageTransitions)
                    _baseTransitions.Add(new FPPageTransitionBase(pt));
            }
            _transitionControl.Items.AddRange(_baseTransitions.ToArray());
            _transitionControl.Items.Add(_cut);
            _transitionControl.SelectedItem = _cut;
        }

        internal string Alias
        {
            get { return textBoxAlias.Text; }
            set { textBoxAlias.Text = value; }
        }

        internal int DisplayOrder
        {
            get { return (int)numericUpDownDisplayOrder.Value; }
            set { numericUpDownDisplayOrder.Value = value; }
        }

        internal bool AutoAdvance
        {
            get { return _autoAdvanceCheckBox.Checked; }
            set { _autoAdvanceCheckBox.Checked = value; }
        }

        internal decimal AdvanceDelay
        {
            get { return _advanceDelayNumericUpDown.Value; }
            set { _advanceDelayNumericUpDown.Value = value; }
        }

        internal string Transition
        {
            get
            {
                if (_transition != null)
                    return _transition.Xml;
                return string.Empty;
            }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.XmlResolver = null;
                    doc.LoadXml(value);
                    FPPageTransitionBase baseTransition = GetBaseTransition(new Guid(doc.DocumentElement.Attributes["baseID"].Value));
                    if (baseTransition != null)
                    {
                        _transition = new FPPageTransition(baseTransition, doc.DocumentElement);
                        _isSelfUpdating = true;
                        _transitionControl.SelectedItem = baseTransition;
                        Property prop = _transition.GetProperty("duration");
                        if (prop != null)
                            _durationControl.Text = prop.Value;
                        prop = _transition.GetProperty("amount");
                        if (prop != null)
                            _amountControl.Text = prop.Value;
                        prop = _transition.GetProperty("direction");
                        if (prop != null)
                            _directionControl.Text = prop.Value;
                        prop = _transition.GetProperty("shape");
                        if (prop != null)
                            _shapeControl.Text = prop.Value;
                        _isSelfUpdating = false;
                    }
                }
                else
                    _transitionControl.SelectedItem = _cut;
            }
        }

        internal NumericUpDown DisplayOrderControl
        {
            get { return numericUpDownDisplayOrder; }
        }

        internal MeasureBuilderControl MeasureBuilderControl
        {
            get { return _measureBuilderControl; }
            set { _measureBuilderControl = value; }
        }

        private MeasureBuilderControl _measureBuilderControl;
        #region event handlers
        private void numericUpDownDisplayOrder_ValueChanged(object sender, EventArgs e)
        {
            int newDisplayOrder = (int)numericUpDownDisplayOrder.Value;
            if (MeasureBuilderControl.Measure.DisplayOrder != newDisplayOrder)
            {
                int newOrder = NodeEdgeSetManager.UpdateDisplayOrder(MeasureBuilderControl.Measure, newDisplayOrder);
                if (newOrder != numericUpDownDisplayOrder.Value)
                {
                    numericUpDownDisplayOrder.ValueChanged -= numericUpDownDisplayOrder_ValueChanged;
                    numericUpDownDisplayOrder.Value = newOrder;
                    numericUpDownDisplayOrder.ValueChanged += numericUpDownDisplayOrder_ValueChanged;
                }
                //reload treeview
                NodeEdgeSetManager.OnCollectionChanged(null);
            }
        }

        private void textBoxAlias_Leave(object sender, EventArgs e)
        {
            _measureBuilderControl.Measure.Name = textBoxAlias.Text.Trim();
        }

        private void _autoAdvanceCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            _advanceDelayNumericUpDown.Enabled = _estimateButton.Enabled = _autoAdvanceCheckBox.Checked;
        }

        private void _estimateButton_Click(object sender, System.EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            ProgressForm.OpenProgressForm("Estimating page time. Please wait...");
            decimal estimate = Math.Min(Convert.ToDecimal(Math.Floor(DesignControl.Manager.GetTotalPageTime())), _advanceDelayNumericUpDown.Maximum);
            ProgressForm.CloseProgressForm();
            Cursor.Current = Cursors.Default;
            if (_advanceDelayNumericUpDown.Value == 0)
                _advanceDelayNumericUpDown.Value = estimate;
            else if (_advanceDelayNumericUpDown.Value != estimate)
            {
                if (Announcer.Question(string.Format("The estimated time for this page is: {0} {1}\nWould you like to replace the current time?", estimate, estimate > 1 ? "seconds" : "second"), "Page Time"))
                    _advanceDelayNumericUpDown.Value = estimate;
            }
        }

        private FPPageTransitionBase GetBaseTransition(Guid id)
        {
            foreach (FPPageTransitionBase bTrans in _baseTransitions)
            {
                if (bTrans.ID.Equals(id))
                    return bTrans;
            }
            return null;
        }

        private void _transitionControl_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            //Update Transition
            FPPageTransitionBase baseTransition = _transitionControl.SelectedItem as FPPageTransitionBase;
            if (baseTransition != null)
            {
                if (baseTransition.HasDirection)
                {
                    if (baseTransition.DirectionType == FPPageTransitionBase.Direction.LeftRight)
                        _directionControl.DirectionType = DirectionControl.Type.LeftRight_4;
                    else if (baseTransition.DirectionType == FPPageTransitionBase.Direction.UpDown)
                        _directionControl.DirectionType = DirectionControl.Type.UpDown_6;
                    else
                        _directionControl.DirectionType = DirectionControl.Type.AllDirections;
                }
                _durationControl.Visible = baseTransition.HasDuration;
                _amountControl.BringToFront();
                _amountControl.Visible = baseTransition.HasAmount;
                _directionControl.BringToFront();
                _directionControl.Visible = baseTransition.HasDirection;
                _shapeControl.BringToFront();
                _shapeControl.Visible = baseTransition.HasShape;
                if (!_isSelfUpdating)
                {
                    _transition = new FPPageTransition(baseTransition);
                    if (baseTransition.HasDuration)
                    {
                        if (string.IsNullOrEmpty(_durationControl.Text))
                            _durationControl.Text = "1.0";
                        else
                            _durationControl.Text = _durationControl.Text;

                    }
                    if (baseTransition.HasAmount)
                        _amountControl.Text = "50";
                    if (baseTransition.HasDirection)
                    {
                        if (string.IsNullOrEmpty(_directionControl.Text))
                        {
                            if (baseTransition.DirectionType == FPPageTransitionBase.Direction.UpDown)
                                _directionControl.Text = "tr";
                            else
                                _directionControl.Text = "rc";
                        }
                        else
                            _directionControl.Text = _directionControl.Text;
                    }
                    if (baseTransition.HasShape)
                    {
                        if (string.IsNullOrEmpty(_shapeControl.Text))
                            _shapeControl.Text = "circle";
                        else
                            _shapeControl.Text = _shapeControl.Text;
                    }
                }
            }
            else
            {
                _transition = null;
                _durationControl.Visible = false;
                _amountControl.Visible = false;
                _directionControl.Visible = false;
                _shapeControl.Visible = false;
            }
        }

        void _durationControl_ValueChanged(FPControl sender, string property, object value)
        {
            if (!_isSelfUpdating && _transition != null)
                _transition.GetProperty("duration").Value = value.ToString();
        }

        void _amountControl_ValueChanged(FPControl sender, string property, object value)
        {
            if (!_isSelfUpdating && _transition != null)
                _transition.GetProperty("amount").Value = value.ToString();
        }

        void _directionControl_ValueChanged(FPControl sender, string property, object value)
        {
            if (!_isSelfUpdating && _transition != null)
                _transition.GetProperty("direction").Value = value.ToString();
        }

        void _shapeControl_ValueChanged(FPControl sender, string property, object value)
        {
            if (!_isSelfUpdating && _transition != null)
                _transition.GetProperty("shape").Value = value.ToString();
        } 
        #endregion

        private void UpdateTransitionGroupSize()
        {
            _transtionGroupBox.Height = _transtionGroupBox.PreferredSize.Height;
        }
    }
}
