/*
 * Edits which button state one or more components use, inside a borderless dialog form that the
 * control creates for itself. AddState is called once per state and adds a column: in simple mode
 * an image radio button, a caption and a browse button, in customized mode a grouped panel of the
 * state's own controls. Customized, StateWidth and StateHeight must be set before AddState,
 * because it reads them. AddProperties collects each component's "States" group. ShowDialog
 * snapshots those groups, OK turns the differences into one undoable compound change, and Cancel
 * writes the snapshot back.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Belnotro.DesignCenter.Model;
using Belnotro.DesignCenter.Properties;
using Belnotro.Domain.Management;
using Belnotro.UIComponents.View.CustomControls;

using Resources = Belnotro.DesignCenter.Properties.Resources;

namespace Belnotro.DesignCenter.View
{
    public partial class ButtonStateDialog : FPControl
    {
        #region Fields

        /// <summary>
        /// Maps each state property name to its column index, in AddState order; that index also
        /// addresses _images, _buttons and _stateControls. A repeated name throws from
        /// Dictionary.Add.
        /// </summary>
        private readonly Dictionary<string, int> _stateNames = new Dictionary<string, int>();
        private readonly List<RadioButton> _images = new List<RadioButton>();
        private readonly List<Button> _buttons = new List<Button>();
        /// <summary>
        /// In simple mode, each entry is bound to the state's "source" child, and its Text is the
        /// resource file name; in customized mode it is a GroupControl.
        /// </summary>
        private readonly List<FPControl> _stateControls = new List<FPControl>();
        /// <summary>
        /// One "States" group per component; its Value is the name of the selected state.
        /// </summary>
        private readonly List<PropertyGroup> _states = new List<PropertyGroup>();

        /// <summary>
        /// Clones parallel to _states, taken on each ShowDialog and compared by OK and Cancel.
        /// </summary>
        private PropertyGroup[] _orgStates;
        /// <summary>
        /// Property of the first state added; UpdateValues uses it to fill components that have no
        /// state yet.
        /// </summary>
        private string _defaultState;
        private bool _customized;
        private Form _form;

        private int _stateWidth = 100;
        private int _stateHeight = 100;

        /// <summary>
        /// Set when thumbnails may be stale, so that the next ShowDialog reloads them.
        /// </summary>
        private bool _updateImages = true;
        private Point _preMousePoint;

        #endregion

        #region Properties

        /// <summary>
        /// The form exists from construction on. Clearing the column styles drops the designer's
        /// placeholder column, so after two AddState calls there are exactly two.
        /// </summary>
        public ButtonStateDialog()
        {
            InitializeComponent();
            InitForm();
            _contentTLPanel.ColumnStyles.Clear();
        }

        public override string Label
        {
            get { return _label.Text; }
            set { _label.Text = value; }
        }

        public bool Customized
        {
            get { return _customized; }
            set
            {
                // Returning early keeps repeated assignments from resetting heights that
                // StateHeight may have changed.
                if (_customized == value)
                    return;

                _customized = value;
                if (_customized)
                {
                    // Collapses the caption and browse rows to 2 px; with a state height of 100
                    // the content panel becomes 106 and the main row 108.
                    _contentTLPanel.Height = _stateHeight + 6;
                    _contentTLPanel.RowStyles[1].Height = 2;
                    _contentTLPanel.RowStyles[2].Height = 2;
                    _mainTLPanel.RowStyles[1].Height = _contentTLPanel.Height + 2;
                }
                else
                {
                    // Restores the designer's heights for the simple layout.
                    _mainTLPanel.RowStyles[1].Height = 160;
                    _contentTLPanel.Height = 156;
                    _contentTLPanel.RowStyles[1].Height = 18;
                    _contentTLPanel.RowStyles[2].Height = 38;
                }
            }
        }

        public int StateWidth
        {
            get { return _stateWidth; }
            set { _stateWidth = value; }
        }
        public int StateHeight
        {
            get { return _stateHeight; }
            set
            {
                _stateHeight = value;
                // Example: a state height of 100 gives a control and main panel of 196, a main
                // content row of 106, an image row of 100 and a content panel of 104.
                _mainTLPanel.Height = Height = _stateHeight + 96;
                _mainTLPanel.RowStyles[1].Height = _stateHeight + 6;
                _contentTLPanel.RowStyles[0].Height = _stateHeight;
                _contentTLPanel.Height = _stateHeight + 4;
            }
        }

        #endregion

        #region Methods

        #region FPControl Overrides

        /// <summary>
        /// Only the per-selection data is cleared; the state columns and _stateNames stay, so the
        /// layout is reused for the next selection.
        /// </summary>
        public override void Reset()
        {
            foreach (FPControl f in _stateControls)
                f.Reset();
            _states.Clear();
        }
        /// <summary>
        /// Each call adds one component and re-runs UpdateValues over every component collected so
        /// far.
        /// </summary>
        public override void AddProperties(PropertyGroup group)
        {
            _states.Add(group.GetGroup("States")[0]);
            UpdateValues();
            _updateImages = true;
        }

        /// <summary>
        /// Starts from the default state, or the single component's own value. While walking the
        /// components, it fills empty values with that value and drops it to null on the first
        /// mismatch; once null, it stays null. Example: with default "up" and components valued
        /// "up" and "over", the second mismatches, so no radio button ends up checked.
        /// </summary>
        private void UpdateValues()
        {
            //Loop through the states to see if they all have the same value.
            string sameValue = _defaultState;
            if (_states.Count == 1)
            {
                _label.Text = _states[0].Component.Label;
                if (!string.IsNullOrEmpty(_states[0].Value))
                    sameValue = _states[0].Value;
            }
            else
            {
                _label.Text = _states.Count + " Buttons";
            }

            foreach (KeyValuePair<string, int> kvp in _stateNames)
            {
                foreach (PropertyGroup p in _states)
                {
                    //Process the state
                    if (string.IsNullOrEmpty(p.Value) && sameValue != null)
                        p.Value = sameValue;
                    else if (!string.Equals(p.Value, sameValue))
                        sameValue = null;

                    //Update the state buttons
                    _stateControls[kvp.Value].AddProperties(p.GetGroup(kvp.Key)[0]);
                }

                // There are no radio buttons in customized mode, so this step is skipped there.
                if (!_customized)
                    _images[kvp.Value].Checked = kvp.Key.Equals(sameValue);
            }
        }
        /// <summary>
        /// Rebuilds every thumbnail from the resource named in its state control's Text; a column
        /// whose Text is empty is left without an image.
        /// </summary>
        private void UpdateImages()
        {
            for (int x = 0; x < _images.Count; x++)
            {
                if (_images[x].BackgroundImage != null)
                    _images[x].BackgroundImage.Dispose();

                _images[x].BackgroundImage = null;
                if (!string.IsNullOrEmpty(_stateControls[x].Text))
                {
                    BinaryReference br = MemoryStorage.Current[Path.Combine("resources", _stateControls[x].Text)];
                    using (Stream s = br.OpenReadOnlyStream())
                    {
                        // A Bitmap built on a stream needs that stream kept open, so a copy is
                        // kept and the stream can be closed.
                        using (Bitmap streamBitmap = new Bitmap(s))
                            _images[x].BackgroundImage = new Bitmap(streamBitmap);
                        s.Close();
                    }
                }
            }

            // Later ShowDialog calls skip the reload until AddProperties or Cancel flags it again.
            _updateImages = false;
        }

        #endregion

        /// <summary>
        /// Appends the state as the next column, so indexes follow call order (0, 1, 2 ...). At the
        /// end the control, form and panels are resized to count × (width + 3); for example, three
        /// states of 100 give 309.
        /// </summary>
        public void AddState(FPComponentControl stateControl)
        {
            if (_defaultState == null)
                _defaultState = stateControl.Property;

            int index = _stateNames.Count;
            _stateNames.Add(stateControl.Property, index);
            _contentTLPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, _stateWidth));

            // The hidden FPControl carries the state's "source" value and is registered as the
            // invisible control of the current tab.
            if (!_customized) //Add Simple State
            {
                //State Source control
                FPControl fp = new FPControl();
                fp.ValueChanged += stateControl_ValueChanged;
                fp.ComponentControl = stateControl.GetChildControl("source");

                if (Tab == ControlBuilder.Tab.Content)
                    fp.ComponentControl.ContentInvisibleControl = fp;
                else
                    fp.ComponentControl.FormatInvisibleControl = fp;

                Children.Add(fp); //So all controls are updated when broadcast is on
                _stateControls.Add(fp);

                //State Image
                FBPanel imagePanel = new FBPanel();
                imagePanel.Name = stateControl.Property;
                imagePanel.Size = new Size(100, 100);
                imagePanel.Padding = new Padding(5);
                imagePanel.BackColor = Color.White;
                imagePanel.Radius = 3;
                imagePanel.RoundedBorder = true;
                imagePanel.BorderColor = Settings.Default.ControlBorderColor;
                imagePanel.Border = true;

                // Tag holds the state property name that State_Changed writes into every
                // component; Appearance.Button turns the radio button into a clickable image tile.
                RadioButton rb = new RadioButton();
                _images.Add(rb);
                rb.Tag = stateControl.Property;
                rb.CheckedChanged += State_Changed;
                rb.BackColor = Color.White;
                rb.FlatStyle = FlatStyle.Flat;
                rb.FlatAppearance.BorderColor = Settings.Default.ControlBorderColor;
                rb.FlatAppearance.CheckedBackColor = Color.LightGray;
                rb.FlatAppearance.MouseDownBackColor = Color.LightGray;
                rb.FlatAppearance.MouseOverBackColor = Color.LightGray;
                rb.Appearance = Appearance.Button;
                rb.BackgroundImageLayout = ImageLayout.Zoom;
                rb.Dock = DockStyle.Fill;
                rb.ImageAlign = ContentAlignment.MiddleCenter;
                rb.CheckAlign = ContentAlignment.MiddleCenter;
                imagePanel.Controls.Add(rb);
                _contentTLPanel.Controls.Add(imagePanel, index, 0);

                //State Label
                Label stateLabel = new Label();
                stateLabel.Dock = DockStyle.Fill;
                stateLabel.TextAlign = ContentAlignment.MiddleCenter;
                stateLabel.Text = stateControl.Label;
                _contentTLPanel.Controls.Add(stateLabel, index, 1);

                //State Add Button
                Button b = new Button();
                // button_Click reads this Tag to find the column.
                b.Tag = stateControl.Property;
                b.Dock = DockStyle.Fill;
                b.FlatAppearance.BorderSize = 0;
                b.FlatStyle = FlatStyle.Flat;
                b.Width = 100;
                _buttons.Add(b);
                b.Click += button_Click;
                b.Image = Resources.browse_openFile;
                _contentTLPanel.Controls.Add(b, index, 2);
            }
            else //Add Complex State
            {
                // The group is named after the state, and stateControl_Enter reads that name to
                // select the state when focus enters it.
                GroupControl gc = new GroupControl();
                _stateControls.Add(gc);
                gc.Label = gc.Name = stateControl.Property;
                gc.Dock = DockStyle.Fill;
                gc.Enter += stateControl_Enter;

                //Create each of the controls for this state
                FPControl fp;
                string largestLabelLeft = "";
                string largestLabelRight = "";
                List<FPControl> columnLeftControls = new List<FPControl>();
                List<FPControl> columnRightControls = new List<FPControl>();

                // Children with ContentColumnIndex 0 go to the left column, all others to the
                // right; a child whose control can't be built is skipped.
                foreach (FPComponentControl child in stateControl.Controls)
                {
                    fp = ControlBuilder.BuildControl(child, Tab);
                    if (fp != null)
                    {
                        Children.Add(fp);
                        if (fp.ComponentControl.ContentColumnIndex == 0)
                        {
                            columnLeftControls.Add(fp);

                            // Keeps the longest label per column, which is then measured in pixels
                            // so every input in that column lines up.
                            if (fp.GetLabelLength() > largestLabelLeft.Length)
                                largestLabelLeft = fp.Label;
                        }
                        else
                        {
                            columnRightControls.Add(fp);

                            if (fp.GetLabelLength() > largestLabelRight.Length)
                                largestLabelRight = fp.Label;
                        }
                    }
                }

                //Set the widths of the labels for the controls
                int width = DesignControl.Manager.GetStringWidth(largestLabelLeft,
                                                                 DesignControl.Manager.Font);
                foreach (FPControl child in columnLeftControls)
                    child.SetLabelWidth(width);

                width = DesignControl.Manager.GetStringWidth(largestLabelRight,
                                                             DesignControl.Manager.Font);
                foreach (FPControl child in columnRightControls)
                    child.SetLabelWidth(width);

                //Build the TableLayoutPanel from these controls using the builder
                //Add the table layout to the groupcontrol
                gc.SetContainer(ControlBuilder.CreateTableLayoutPanel(columnLeftControls, columnRightControls, Tab));

                //Add the groupcontrol to the state panel
                _contentTLPanel.Controls.Add(gc, index, 0);
            }

            //Resize the form
            Width = _stateControls.Count * (_stateWidth + 3);
            // Form and main panel take the new size, so the dialog grows with each state.
            _contentTLPanel.Width = Width;
            _form.Size = _mainTLPanel.Size = Size;
        }
        #endregion

        /// <summary>
        /// The sender's Name is the state property set in AddState, so entering a group selects
        /// that state for every component.
        /// </summary>
        private void stateControl_Enter(object sender, System.EventArgs e)
        {
            Control s = sender as Control;
            foreach (PropertyGroup p in _states)
                p.Value = s.Name;
        }
        /// <summary>
        /// Skipped while button_Click writes the value itself. The column is found through the
        /// parent state's property. An empty value clears the thumbnail; otherwise the named
        /// resource is loaded.
        /// </summary>
        private void stateControl_ValueChanged(FPControl sender, string property, object value)
        {
            if (IsSelfUpdating)
                return;

            int index = _stateNames[sender.ComponentControl.ParentControl.Property];
            if (_images[index].BackgroundImage != null)
                _images[index].BackgroundImage.Dispose();

            if (!string.IsNullOrEmpty((string)value))
            {
                BinaryReference br = MemoryStorage.Current[Path.Combine("resources",
                                                                        value.ToString())];
                using (Stream s = br.OpenReadOnlyStream())
                {
                    using (Bitmap streamBitmap = new Bitmap(s))
                        _images[index].BackgroundImage = new Bitmap(streamBitmap);
                    s.Close();
                }
            }
            else
                _images[index].BackgroundImage = null;
        }

        /// <summary>
        /// Cancelling the file dialog changes nothing. Otherwise the file is added as a resource,
        /// its name is stored in the column's state control, and the thumbnail is reloaded. Finally
        /// the column's radio button is checked.
        /// </summary>
        private void button_Click(object sender, System.EventArgs e)
        {
            int x = _stateNames[((Control)sender).Tag.ToString()];

            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = FileFilters.Values(FileFilter.Image);
            if (ofd.ShowDialog(ParentForm) == DialogResult.Cancel)
                return;

            string val = DesignControl.Manager.AddResource(ofd.FileName);
            if (!string.IsNullOrEmpty(val))
            {
                // While the flag is set, stateControl_ValueChanged returns early if it is raised,
                // so the image is loaded only here below.
                IsSelfUpdating = true;
                _stateControls[x].Text = val;
                IsSelfUpdating = false;
                if (_images[x].BackgroundImage != null)
                    _images[x].BackgroundImage.Dispose();

                BinaryReference br = MemoryStorage.Current[Path.Combine("resources", val)];
                using (Stream s = br.OpenReadOnlyStream())
                {
                    using (Bitmap streamBitmap = new Bitmap(s))
                        _images[x].BackgroundImage = new Bitmap(streamBitmap);
                    s.Close();
                }
            }

            // Checking the button runs State_Changed, which selects this state for all components.
            _images[x].Checked = true;
        }
        /// <summary>
        /// Each radio button sits in its own panel, so WinForms does not group them; unchecking the
        /// others by hand keeps only one selected.
        /// </summary>
        private void State_Changed(object sender, System.EventArgs e)
        {
            RadioButton rb = sender as RadioButton;
            if (!rb.Checked)
                return;

            foreach (RadioButton r in _images)
                if (!r.Equals(rb))
                    r.Checked = false;

            foreach (PropertyGroup p in _states)
                p.Value = rb.Tag.ToString();
        }

        /// <summary>
        /// A "Visible" value other than "false" (any case) opens the dialog. The form is modal, so
        /// this call returns only after it closes.
        /// </summary>
        public override bool SetData(FPControl sender, string property, object value)
        {
            if (PausedBinding)
                return false;

            if ("Visible".Equals(property))
            {
                SetBroadcast(property);
                if (!string.Equals(value.ToString(), "false", System.StringComparison.CurrentCultureIgnoreCase))
                    ShowDialog();
                else
                    _form.Close();
                Broadcast = true;
                return true;
            }

            return base.SetData(sender, property, value);
        }

        /// <summary>
        /// The snapshot is retaken on every opening, because the state values change while the
        /// dialog is open.
        /// </summary>
        internal void ShowDialog()
        {
            Visible = true;
            if (_form == null || _form.IsDisposed)
                InitForm();

            //Collect the original values of the properties
            _orgStates = new PropertyGroup[_states.Count];
            for (int x = 0; x < _states.Count; x++)
                _orgStates[x] = _states[x].Clone();

            if (_updateImages)
                UpdateImages();
            _form.ShowDialog(DesignControl.Manager.ParentForm);
        }

        /// <summary>
        /// The auto-sized form wraps this control; its own font is set separately from the
        /// control's.
        /// </summary>
        private void InitForm()
        {
            _form = new Form();
            _form.Shown += _form_Shown;
            _form.FormClosing += _form_FormClosing;
            _form.SuspendLayout();
            _form.StartPosition = FormStartPosition.CenterParent;
            _form.FormBorderStyle = FormBorderStyle.None;
            _form.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            _form.ControlBox = false;
            _form.ShowIcon = false;
            _form.ShowInTaskbar = false;
            _form.MaximizeBox = false;
            _form.MinimizeBox = false;
            _form.FormBorderStyle = FormBorderStyle.FixedDialog;
            _form.AutoSize = true;
            _form.Controls.Add(this);
            _form.ResumeLayout(false);
            _form.PerformLayout();
        }

        /// <summary>
        /// Opening and closing are reported as changes of "Visible" so that bound controls follow.
        /// </summary>
        private void _form_FormClosing(object sender, FormClosingEventArgs e)
        {
            OnPropertyChanged("Visible", "false");
        }
        private void _form_Shown(object sender, System.EventArgs e)
        {
            OnPropertyChanged("Visible", "true");
        }

        #region Form Events

        /// <summary>
        /// The form closes first; then each property that differs from the snapshot becomes a
        /// change command. The command gets the snapshot value as the old value and the current
        /// values as the new ones, all inside one "Update Component" compound step.
        /// </summary>
        private void _okButton_Click(object sender, System.EventArgs e)
        {
            _form.Close();

            DesignControl.Manager.BeginCompoundDo("Update Component");
            for (int x = 0; x < _states.Count; x++)
                foreach (PropertyGroup group in _states[x].Groups)
                {
                    PropertyGroup orgGroup = _orgStates[x].GetGroup(group.ID);
                    foreach (Property p in group.Properties)
                    {
                        //Now check all of the properties
                        string oldValue = orgGroup.GetProperty(p.Name).Value;
                        if (!p.Value.Equals(oldValue))
                            DesignControl.Manager.ChangePropertyCommand(p.Component.ID, p.ParentGroup.ID, p.Name, new[] { oldValue }, p.Values);
                    }
                }
            DesignControl.Manager.EndCompoundDo();
        }

        /// <summary>
        /// Writes the snapshot values back. A reverted "source" marks the thumbnails stale, since
        /// they still show the discarded file.
        /// </summary>
        private void _cancelButton_Click(object sender, System.EventArgs e)
        {
            _form.Close();
            for (int x = 0; x < _states.Count; x++)
                foreach (PropertyGroup group in _states[x].Groups)
                {
                    PropertyGroup orgGroup = _orgStates[x].GetGroup(group.ID);
                    foreach (Property p in group.Properties)
                    {
                        //Reset any properties that were changed
                        if (!p.Value.Equals(orgGroup.GetProperty(p.Name).Value))
                        {
                            p.Value = orgGroup.GetProperty(p.Name).Value;
                            if ("source".Equals(p.Name))
                                _updateImages = true;
                        }
                    }
                }
        }

        /// <summary>
        /// Records where the drag started, relative to the control that was pressed.
        /// </summary>
        private void _topPanel_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;

            _preMousePoint = e.Location;
        }
        private void _topPanel_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;

            // Moves the form by the pointer's offset; example: pressed at (10,5) and moved to
            // (14,8), the form shifts by (4,3).
            _form.Location = new Point(_form.Location.X + (e.X - _preMousePoint.X),
                                       _form.Location.Y + (e.Y - _preMousePoint.Y));
        }

        private void _mainLabel_Resize(object sender, System.EventArgs e)
        {
            // Keeps the component label 3 px right of the title as the title's width changes.
            _label.Left = _mainLabel.Width + 3;
        }

        #endregion
    }
}
