/*
 * Hosts a chart editor in its own modal form: a Data tab where the user types or pastes a table of
 * string cells and saves it as a named data table, and an Appearance tab holding the chart
 * control. Reset and then AddProperties collect the selected components' properties, and
 * ShowDialog or a "Visible" SetData opens the form and loads their shared values through
 * UpdateValues. OK and Apply run SaveChart, which first saves unsaved grid data through SaveData.
 * It then writes the data table id, the chart settings and the rendered chart resource name to
 * every component as one compound step. Grid edits, pastes, cuts and deletes are recorded in a
 * local UndoController as cell commands that carry each cell's previous value.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Belnotro.UIComponents.View.CustomControls;
using Belnotro.DesignCenter.Model;
using Belnotro.Domain.Interfaces;
using Belnotro.Utils;
using Belnotro.UndoRedo;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Belnotro.DesignCenter.Properties;

namespace Belnotro.DesignCenter.View
{
    public class ChartEditor : FPControl
    {
        /// <summary>
        /// Item added to the combo box after the saved tables; picking it empties the grid and name
        /// box so a new table can be typed. With Sorted set, the combo box places it in sorted
        /// order rather than last.
        /// </summary>
        private const string _new = "(New)";
        private IContainer components;
        private FlowLayoutPanel _bottomPanel;
        private FBButton _cancelButton;
        private FBButton _applyButton;
        private FBButton _okButton;
        private FBTabControl _tabControl;
        private TabPage _dataTabPage;
        private TabPage _appearanceTabPage;
        private Label label1;
        private FBComboBox _dbComboBox;
        private FBTextBox _dataNameTextBox;
        private Label label2;
        private DataGridView _dataGrid;
        private Button _saveButton;
        private Button _deleteButton;
        private ChartControl _chartControl;
        private DataTable _defaultData;
        /// <summary>
        /// These three lists are filled in step by AddProperties, one entry per component, so the
        /// same index refers to the same component in each.
        /// </summary>
        private List<Property> _dataIDs = new List<Property>();
        private List<Property> _chartProperties = new List<Property>();
        private List<Property> _sourceProperties = new List<Property>();
        /// <summary>
        /// Set while the code itself writes cells so CellValueChanged does not record those writes
        /// as undoable edits.
        /// </summary>
        private bool _isSelfDataUpdating;
        /// <summary>
        /// Value a cell held before its current change; CellValueChanged uses it as the old value
        /// of the undo command. CellBeginEdit and the paste, cut and delete loops set it before
        /// each write.
        /// </summary>
        private string _currentEditCell = string.Empty;
        /// <summary>
        /// True when the grid holds values not yet saved to a data table; SaveChart saves them
        /// first while it is set.
        /// </summary>
        private bool _dirty;
        private UndoController _undoController;
        private UndoDelegate _undoDelegate;
        /// <summary>
        /// Window that hosts this control; InitForm creates it, and it is rebuilt if it has been
        /// disposed.
        /// </summary>
        private Form _form;


        #region UI Methods

        /// <summary>
        /// Designer layout. The grid's CellBeginEdit and CellValueChanged feed the undo history,
        /// and PreviewKeyDown on the grid, tab control, combo box and icon buttons all route to
        /// Control_PreviewKeyDown for clipboard and undo keys.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this._bottomPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._cancelButton = new FBButton();
            this._applyButton = new FBButton();
            this._okButton = new FBButton();
            this._dataGrid = new System.Windows.Forms.DataGridView();
            this._tabControl = new FBTabControl();
            this._dataTabPage = new System.Windows.Forms.TabPage();
            this._deleteButton = new System.Windows.Forms.Button();
            this._saveButton = new System.Windows.Forms.Button();
            this._dataNameTextBox = new FBTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this._dbComboBox = new FBComboBox();
            this._appearanceTabPage = new System.Windows.Forms.TabPage();
            this._chartControl = new Belnotro.DesignCenter.View.ChartControl();
            this._bottomPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._dataGrid)).BeginInit();
            this._tabControl.SuspendLayout();
            this._dataTabPage.SuspendLayout();
            this._appearanceTabPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // _bottomPanel
            // 
            this._bottomPanel.Controls.Add(this._cancelButton);
            this._bottomPanel.Controls.Add(this._applyButton);
            this._bottomPanel.Controls.Add(this._okButton);
            this._bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._bottomPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this._bottomPanel.Location = new System.Drawing.Point(0, 412);
            this._bottomPanel.Name = "_bottomPanel";
            this._bottomPanel.Padding = new System.Windows.Forms.Padding(8, 4, 0, 0);
            this._bottomPanel.Size = new System.Drawing.Size(640, 35);
            this._bottomPanel.TabIndex = 1;
            this._bottomPanel.TabStop = true;
            // 
            // _cancelButton
            // 
            this._cancelButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this._cancelButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this._cancelButton.Disabled = null;
            this._cancelButton.Down = null;
            this._cancelButton.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._cancelButton.Location = new System.Drawing.Point(567, 7);
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.Off = null;
            this._cancelButton.Over = null;
            this._cancelButton.Size = new System.Drawing.Size(62, 23);
            this._cancelButton.TabIndex = 2;
            this._cancelButton.Text = "Cancel";
            this._cancelButton.UseVisualStyleBackColor = true;
            this._cancelButton.Click += new System.EventHandler(this._cancelButton_Click);
            // 
            // _applyButton
            // 
            this._applyButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this._applyButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this._applyButton.Disabled = null;
            this._applyButton.Down = null;
            this._applyButton.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._applyButton.Location = new System.Drawing.Point(499, 7);
            this._applyButton.Name = "_applyButton";
            this._applyButton.Off = null;
            this._applyButton.Over = null;
            this._applyButton.Size = new System.Drawing.Size(62, 23);
            this._applyButton.TabIndex = 1;
            this._applyButton.Text = "Apply";
            this._applyButton.UseVisualStyleBackColor = true;
            this._applyButton.Click += new System.EventHandler(this._applyButton_Click);
            // 
            // _okButton
            // 
            this._okButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this._okButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this._okButton.Disabled = null;
            this._okButton.Down = null;
            this._okButton.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._okButton.Location = new System.Drawing.Point(431, 7);
            this._okButton.Name = "_okButton";
            this._okButton.Off = null;
            this._okButton.Over = null;
            this._okButton.Size = new System.Drawing.Size(62, 23);
            this._okButton.TabIndex = 0;
            this._okButton.Text = "OK";
            this._okButton.UseVisualStyleBackColor = true;
            this._okButton.Click += new System.EventHandler(this._okButton_Click);
            // 
            // _dataGrid
            // 
            this._dataGrid.AllowUserToDeleteRows = false;
            this._dataGrid.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this._dataGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this._dataGrid.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this._dataGrid.BorderStyle = BorderStyle.Fixed3D;
            this._dataGrid.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            this._dataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._dataGrid.ColumnHeadersVisible = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(188)))), ((int)(((byte)(210)))), ((int)(((byte)(237)))));
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this._dataGrid.DefaultCellStyle = dataGridViewCellStyle1;
            this._dataGrid.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(188)))), ((int)(((byte)(210)))), ((int)(((byte)(237)))));
            this._dataGrid.Location = new System.Drawing.Point(9, 34);
            this._dataGrid.Name = "_dataGrid";
            this._dataGrid.RowHeadersVisible = false;
            this._dataGrid.Size = new System.Drawing.Size(617, 346);
            this._dataGrid.TabIndex = 4;
            this._dataGrid.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this._dataGrid_CellValueChanged);
            this._dataGrid.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this._dataGrid_CellBeginEdit);
            this._dataGrid.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Control_PreviewKeyDown);
            // 
            // _tabControl
            // 
            this._tabControl.Controls.Add(this._dataTabPage);
            this._tabControl.Controls.Add(this._appearanceTabPage);
            this._tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tabControl.ItemSize = new System.Drawing.Size(48, 18);
            this._tabControl.Location = new System.Drawing.Point(0, 0);
            this._tabControl.Name = "_tabControl";
            this._tabControl.SelectedIndex = 0;
            this._tabControl.Size = new System.Drawing.Size(640, 412);
            this._tabControl.TabIndex = 0;
            this._tabControl.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Control_PreviewKeyDown);
            // 
            // _dataTabPage
            // 
            this._dataTabPage.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this._dataTabPage.Controls.Add(this._deleteButton);
            this._dataTabPage.Controls.Add(this._saveButton);
            this._dataTabPage.Controls.Add(this._dataGrid);
            this._dataTabPage.Controls.Add(this._dataNameTextBox);
            this._dataTabPage.Controls.Add(this.label2);
            this._dataTabPage.Controls.Add(this.label1);
            this._dataTabPage.Controls.Add(this._dbComboBox);
            this._dataTabPage.Location = new System.Drawing.Point(4, 22);
            this._dataTabPage.Name = "_dataTabPage";
            this._dataTabPage.Padding = new System.Windows.Forms.Padding(3);
            this._dataTabPage.Size = new System.Drawing.Size(632, 386);
            this._dataTabPage.TabIndex = 0;
            this._dataTabPage.Text = "1. Data";
            // 
            // _deleteButton
            // 
            this._deleteButton.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this._deleteButton.FlatAppearance.BorderSize = 0;
            this._deleteButton.Image = global::Belnotro.DesignCenter.Properties.Resources.delete;
            this._deleteButton.Location = new System.Drawing.Point(601, 5);
            this._deleteButton.Margin = new System.Windows.Forms.Padding(0);
            this._deleteButton.Name = "_deleteButton";
            this._deleteButton.Size = new System.Drawing.Size(24, 24);
            this._deleteButton.TabIndex = 3;
            this._deleteButton.UseVisualStyleBackColor = true;
            this._deleteButton.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Control_PreviewKeyDown);
            this._deleteButton.Click += new System.EventHandler(this._deleteButton_Click);
            // 
            // _saveButton
            // 
            this._saveButton.FlatAppearance.BorderSize = 0;
            this._saveButton.Image = global::Belnotro.DesignCenter.Properties.Resources.save_16;
            this._saveButton.Location = new System.Drawing.Point(194, 5);
            this._saveButton.Margin = new System.Windows.Forms.Padding(0);
            this._saveButton.Name = "_saveButton";
            this._saveButton.Size = new System.Drawing.Size(24, 24);
            this._saveButton.TabIndex = 1;
            this._saveButton.UseVisualStyleBackColor = true;
            this._saveButton.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Control_PreviewKeyDown);
            this._saveButton.Click += new System.EventHandler(this._saveButton_Click);
            // 
            // _dataNameTextBox
            // 
            this._dataNameTextBox.AutoSpellCheck = false;
            this._dataNameTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._dataNameTextBox.ContextMenuDefault = null;
            this._dataNameTextBox.CueText = "";
            this._dataNameTextBox.CueTextFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._dataNameTextBox.CueTextForeColor = System.Drawing.SystemColors.GrayText;
            this._dataNameTextBox.FocusSelect = true;
            this._dataNameTextBox.GetFocusOnContextMenu = false;
            this._dataNameTextBox.Location = new System.Drawing.Point(51, 6);
            this._dataNameTextBox.MinimumSize = new System.Drawing.Size(10, 10);
            this._dataNameTextBox.Name = "_dataNameTextBox";
            this._dataNameTextBox.ShowCutCopyPasteContextMenu = false;
            this._dataNameTextBox.ShowCutCopyPasteContextMenuStrip = true;
            this._dataNameTextBox.Size = new System.Drawing.Size(140, 22);
            this._dataNameTextBox.TabIndex = 0;
            this._dataNameTextBox.UnderlineYOffset = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(39, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Name:";
            // 
            // label1
            // 
            this.label1.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(404, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(67, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Saved Data:";
            // 
            // _dbComboBox
            // 
            this._dbComboBox.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this._dbComboBox.Border = true;
            this._dbComboBox.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(146)))), ((int)(((byte)(143)))), ((int)(((byte)(137)))));
            this._dbComboBox.BorderSize = 1;
            this._dbComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._dbComboBox.FormattingEnabled = true;
            this._dbComboBox.Location = new System.Drawing.Point(477, 7);
            this._dbComboBox.Name = "_dbComboBox";
            this._dbComboBox.Size = new System.Drawing.Size(121, 21);
            this._dbComboBox.Sorted = true;
            this._dbComboBox.TabIndex = 2;
            this._dbComboBox.SelectedIndexChanged += new System.EventHandler(this._dbComboBox_SelectedIndexChanged);
            this._dbComboBox.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Control_PreviewKeyDown);
            // 
            // _appearanceTabPage
            // 
            this._appearanceTabPage.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this._appearanceTabPage.Controls.Add(this._chartControl);
            this._appearanceTabPage.Location = new System.Drawing.Point(4, 22);
            this._appearanceTabPage.Name = "_appearanceTabPage";
            this._appearanceTabPage.Size = new System.Drawing.Size(632, 386);
            this._appearanceTabPage.TabIndex = 1;
            this._appearanceTabPage.Text = "2. Appearance";
            // 
            // _chartControl
            // 
            this._chartControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._chartControl.Location = new System.Drawing.Point(0, 0);
            this._chartControl.Margin = new System.Windows.Forms.Padding(0);
            this._chartControl.Name = "_chartControl";
            this._chartControl.Padding = new System.Windows.Forms.Padding(8);
            this._chartControl.Size = new System.Drawing.Size(632, 386);
            this._chartControl.TabIndex = 0;
            // 
            // ChartEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this._tabControl);
            this.Controls.Add(this._bottomPanel);
            this.Name = "ChartEditor";
            this.Size = new System.Drawing.Size(640, 447);
            this._bottomPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._dataGrid)).EndInit();
            this._tabControl.ResumeLayout(false);
            this._dataTabPage.ResumeLayout(false);
            this._dataTabPage.PerformLayout();
            this._appearanceTabPage.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// Builds the controls, an empty 10 by 20 grid, the fallback data table, the undo
        /// controller and the host form, so _form exists before UpdateValues sets its title.
        /// </summary>
        public ChartEditor()
        {
            InitializeComponent();

            if (!Application.RenderWithVisualStyles)
            {
                _dataTabPage.BackColor = System.Drawing.SystemColors.Control;
                _appearanceTabPage.BackColor = System.Drawing.SystemColors.Control;
            }
            for (int i = 0; i < 10; i++)
			{
                AddColumn();
			}
            _dataGrid.RowCount = 20;
            // Column 0 and row 0 are shaded alike because they hold series names and category
            // names, as in the default table below.
            _dataGrid.Columns[0].DefaultCellStyle.BackColor = _dataGrid.Rows[0].DefaultCellStyle.BackColor = Color.FromArgb(240, 239, 236);

            // Layout the chart expects: row 0 is a blank corner cell followed by category names,
            // and each later row is a series name followed by one value per category. Here Series
            // A has 10 and 40 for Category 1 and 2.
            _defaultData = new DataTable("Default Data");
            _defaultData.Columns.Add("Col0");
            _defaultData.Columns.Add("Col1");
            _defaultData.Columns.Add("Col2");
            _defaultData.Rows.Add(new string[] { "", "Category 1", "Category 2" });
            _defaultData.Rows.Add(new string[] { "Series A", "10", "40" });
            _defaultData.Rows.Add(new string[] { "Series B", "90", "60" });

            _undoController = new UndoController();
            _undoDelegate = new UndoDelegate(Undo);

            InitForm();
        }

        /// <summary>
        /// Target of the delegate handed to each CellUpdateCommand; the flag keeps this write from
        /// being recorded as a new edit.
        /// </summary>
        private void Undo(int colIndex, int rowIndex, string value)
        {
            _isSelfDataUpdating = true;
            _dataGrid[colIndex, rowIndex].Value = value;
            _isSelfDataUpdating = false;
        }

        /// <summary>
        /// Clears all three lists; call before AddProperties for a new selection or old components
        /// stay in it.
        /// </summary>
        public override void Reset()
        {
            _chartProperties.Clear();
            _dataIDs.Clear();
            _sourceProperties.Clear();
        }

        /// <summary>
        /// A null group adds nothing, so the three lists stay the same length.
        /// </summary>
        public override void AddProperties(PropertyGroup group)
        {
            if (group != null)
            {
                _dataIDs.Add(group.GetProperty("FPDataSetID"));
                _chartProperties.Add(group.GetProperty("FPChartProperties"));
                _sourceProperties.Add(group.GetProperty("source"));
            }
        }

        /// <summary>
        /// Reloads everything from the current component lists and the application's saved data;
        /// called by ShowDialog each time the form opens.
        /// </summary>
        private void UpdateValues()
        {
            ClearData();
            _dataNameTextBox.Text = string.Empty;
            _dbComboBox.Items.Clear();

            _chartControl.Properties = GetCommonValue(_chartProperties);

            // Saved tables with an empty name are left out of the combo box, so they cannot be
            // selected or found by GetDataTable.
            ReadOnlyCollection<IGridData> dt = DesignControl.Manager.ApplicationManager.SendCommand(SendCommand.GetData, null) as ReadOnlyCollection<IGridData>;
            if (dt != null)
            {
                foreach (IGridData data in dt)
                {
                    if (!string.IsNullOrEmpty(data.Name))
                    {
                        _dbComboBox.Items.Add(data);
                    }
                }
            }
            _dbComboBox.Items.Add(_new);

            // With no components this reads "Edit Chart - 0 Components".
            if (_dataIDs.Count == 1)
            {
                _form.Text = "Edit Chart - " + _dataIDs[0].Component.Label;
            }
            else
            {
                _form.Text = "Edit Chart - " + _dataIDs.Count + " Components";
            }
            IGridData tbl = null;
            string dataId = GetCommonValue(_dataIDs);
            if (!string.IsNullOrEmpty(dataId))
            {
                // new Guid throws FormatException if the stored id is not a GUID string.
                tbl = GetDataTable(new Guid(dataId));
            }
            if (tbl != null)
            {
                // Selecting a table raises SelectedIndexChanged, which fills the grid from its
                // stored XML and sets the name box.
                _dbComboBox.SelectedItem = tbl;
            }
            else
            {
                _dbComboBox.SelectedItem = null;
                // The default table is loaded into the grid, which is what OK saves. Only a
                // single component also gets its name; with several the user types one.
                FillDataGrid(_defaultData);
                if (_dataIDs.Count == 1)
                {
                    _dataNameTextBox.Text = _defaultData.TableName;
                }
                _chartControl.SeriesData = _defaultData;
                _dirty = true;
            }
        }

        /// <summary>
        /// Returns false, leaving every component unchanged, if the grid data cannot be saved or no
        /// saved table is selected. Otherwise it writes all three properties inside one compound
        /// do, so a single undo reverts them together.
        /// </summary>
        private bool SaveChart()
        {
            if (_dirty && !SaveData())
            {
                return false;
            }

            string properties = _chartControl.Properties;
            IGridData data = _dbComboBox.SelectedItem as IGridData;
            if (data != null)
            {
                DesignControl.Manager.BeginCompoundDo(_dataIDs.Count > 1 ? "Update Components" : "Update Component");

                OnValueChanged("FPDataSetID", data.GridDataId.ToString(), _dataIDs);
                OnValueChanged("FPChartProperties", properties, _chartProperties);

                // A null chart clears "source". Otherwise the chart is stored as a new resource.
                // With one component the name is its label up to the first hyphen, so "Sales -
                // Chart 3" gives "Sales"; several components share "chart".
                byte[] chart = _chartControl.GetChart();
                if (chart != null)
                {
                    string name = "chart";
                    if (_dataIDs.Count == 1)
                    {
                        name = _dataIDs[0].Component.Label;
                        if (name.Contains("-"))
                        {
                            name = name.Substring(0, name.IndexOf('-')).Trim();
                        }
                    }

                    string newName = name;
                    int i = 2;
                    // Finds a free name by numbering: if "Sales.swf" exists, it tries
                    // "Sales-2.swf", then "Sales-3.swf", and so on.
                    while (DesignControl.Manager.ApplicationManager.ResourceManager.HasResource(newName + ".swf"))
                    {
                        newName = name + "-" + (i++);
                    }

                    // AddResource returns the name actually used; an empty result leaves "source"
                    // as it was.
                    newName = DesignControl.Manager.AddResource(newName + ".swf", new BinaryReference(chart));
                    if (!string.IsNullOrEmpty(newName))
                    {
                        OnValueChanged("source", newName, _sourceProperties);
                    }
                }
                else
                {
                    OnValueChanged("source", string.Empty, _sourceProperties);
                }

                DesignControl.Manager.EndCompoundDo();
            }
            else
            {
                Announcer.AnnounceExclamation("Please select a Data table or creat a new one.", "Chart Editor");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Linear scan of the combo box; the "(New)" string fails the cast and is skipped. Returns
        /// the first match or null.
        /// </summary>
        private IGridData GetDataTable(Guid id)
        {
            IGridData grid = null;
            foreach (object data in _dbComboBox.Items)
            {
                grid = data as IGridData;
                if (grid != null)
                {
                    if (grid.GridDataId.Equals(id))
                    {
                        return grid;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns a name no listed table uses, ignoring case, by appending " - 2", " - 3" and so
        /// on. If "Sales" is taken and "Sales - 2" is free, it returns "Sales - 2".
        /// </summary>
        private string GetDataTableName(string name)
        {
            string baseName = name;
            int i = 2;
            while (GetDataTable(name) != null)
            {
                name = string.Format("{0} - {1}", baseName, i++);
            }
            return name;
        }

        /// <summary>
        /// Compares names ignoring case under the current culture, so "sales" finds "Sales".
        /// </summary>
        private IGridData GetDataTable(string name)
        {
            IGridData grid = null;
            foreach (object data in _dbComboBox.Items)
            {
                grid = data as IGridData;
                if (grid != null)
                {
                    if (name.Equals(grid.Name, StringComparison.CurrentCultureIgnoreCase))
                    {
                        return grid;
                    }
                }

            }
            return null;
        }

        /// <summary>
        /// The working directory is set to the program's execution directory before the chart
        /// control is used. A form closed from ShowDialog is hidden, not disposed, so it is
        /// normally reused. The call blocks until the form closes.
        /// </summary>
        internal void ShowDialog()
        {
            System.Environment.CurrentDirectory = FileManager.Current.ExecutionDirectory;
            Visible = true;
            if (_form == null || _form.IsDisposed)
            {
                InitForm();
            }
            // Selects the top-left cell before the grid is refilled.
            _dataGrid.CurrentCell = _dataGrid[0, 0];
            UpdateValues();
            _form.ShowDialog(DesignControl.Manager.ParentForm);
        }

        /// <summary>
        /// "Visible" opens the dialog for any value whose text is not "false", ignoring case, and
        /// closes it otherwise. Because ShowDialog is modal, Broadcast is set back to true only
        /// after the dialog has closed.
        /// </summary>
        public override bool SetData(FPControl sender, string property, object value)
        {
            if (PausedBinding)
            {
                return false;
            }

            if ("Visible".Equals(property))
            {
                SetBroadcast(property);
                if (!"false".Equals(value.ToString(), StringComparison.CurrentCultureIgnoreCase))
                {
                    ShowDialog();
                }
                else
                {
                    _form.Close();
                }
                Broadcast = true;
                return true;
            }
            return base.SetData(sender, property, value);
        }

        /// <summary>
        /// The form's client area matches this control's designed size, and that outer size becomes
        /// the minimum, so the window can grow but not shrink below the layout. Resize keeps the
        /// control filling the client area.
        /// </summary>
        private void InitForm()
        {
            _form = new FBForm();
            _form.SuspendLayout();
            _form.FormBorderStyle = FormBorderStyle.Sizable;
            _form.MaximizeBox = true;
            _form.Font = Font;
            _form.StartPosition = FormStartPosition.CenterParent;
            _form.ShowInTaskbar = false;
            _form.Text = "Edit Chart";
            _form.ClientSize = Size;
            _form.MinimumSize = _form.Size;
            _form.Controls.Add(this);
            _form.FormClosing += _form_FormClosing;
            _form.Shown += _form_Shown;
            _form.Resize += _form_Resize;
            _form.ResumeLayout(true);
            _form.PerformLayout();
        }

        void _form_Resize(object sender, EventArgs e)
        {
            Size = _form.ClientSize;
        }

        /// <summary>
        /// Runs for OK, Cancel and the window's own close button alike. Unsaved grid changes and
        /// the undo history are discarded without a prompt, and the property change reports the
        /// dialog as hidden.
        /// </summary>
        void _form_FormClosing(object sender, FormClosingEventArgs e)
        {
            _dirty = false;
            _undoController.Clear();
            OnPropertyChanged("Visible", "false");
        }

        /// <summary>
        /// Only acts while the Data tab is showing. Ctrl+V pastes, Ctrl+X cuts, Delete clears the
        /// selected cells, and Ctrl+Z and Ctrl+Y undo and redo. Each paste, cut or delete is a
        /// single compound undo step.
        /// </summary>
        private void Control_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (_tabControl.SelectedIndex == 0)
            {
                if (e.Control)
                {
                    if (e.KeyCode == Keys.V)
                    {
                        IDataObject data = Clipboard.GetDataObject();
                        if (data.GetDataPresent(typeof(string)))
                        {
                            string s = data.GetData(typeof(string)) as string;
                            if (!string.IsNullOrEmpty(s))
                            {
                                _undoController.BeginCompoundDo(new DataGridCompoundUndo());
                                _dataGrid.SuspendLayout();
                                // The paste anchor is the smallest column and row among the
                                // selected cells. With nothing selected it starts past the last
                                // column and row, and columns and rows are added to fit.
                                int left = _dataGrid.ColumnCount;
                                int top = _dataGrid.RowCount;

                                if (_dataGrid.SelectedCells.Count > 0)
                                {
                                    foreach (DataGridViewCell cell in _dataGrid.SelectedCells)
                                    {
                                        left = Math.Min(left, cell.ColumnIndex);
                                        top = Math.Min(top, cell.RowIndex);
                                    }
                                }
                                left--;
                                top--;

                                // Lines split on CR or LF with empty entries dropped, so CRLF
                                // endings and blank lines add no empty rows; cells split on tabs.
                                // For example, "a\tb\r\nc\td" anchored at column 1, row 2 writes a
                                // and b to row 2 and c and d to row 3.
                                foreach (string row in s.Split(new string[] { "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries))
                                {
                                    top++;
                                    // Adding a row or column whenever the write reaches the last
                                    // one keeps one spare row and column beyond the pasted block.
                                    if (top >= _dataGrid.RowCount - 1)
                                    {
                                        _dataGrid.Rows.Add();
                                    }

                                    int col = left;
                                    foreach (string c in row.Split('\t'))
                                    {
                                        col++;
                                        if (col >= _dataGrid.ColumnCount - 1)
                                        {
                                            AddColumn();
                                        }
                                        DataGridViewCell cell = _dataGrid[col, top];
                                        // The old value is stored before each write so
                                        // CellValueChanged records the right old value inside the
                                        // compound step.
                                        _currentEditCell = cell.Value as string;
                                        cell.Value = c;
                                    }
                                }

                                _dataGrid.ResumeLayout(true);
                                _undoController.EndCompoundDo();
                            }
                        }
                    }
                    else if (e.KeyCode == Keys.X && _dataGrid.SelectedCells.Count > 0)
                    {
                        // The selection is copied before its cells are cleared, so the clipboard
                        // holds the old values.
                        Clipboard.SetDataObject(_dataGrid.GetClipboardContent());

                        _undoController.BeginCompoundDo(new DataGridCompoundUndo());
                        foreach (DataGridViewCell cell in _dataGrid.SelectedCells)
                        {
                            _currentEditCell = cell.Value as string;
                            cell.Value = null;
                        }
                        _undoController.EndCompoundDo();
                    }
                    else if (!_dataGrid.IsCurrentCellInEditMode)
                    {
                        // Undo and redo are skipped while a cell is being edited, leaving those
                        // keys to the cell's text box.
                        if (e.KeyCode == Keys.Z)
                        {
                            _undoController.Undo();
                        }
                        else if (e.KeyCode == Keys.Y)
                        {
                            _undoController.Redo();
                        }
                    }
                }
                else if (e.KeyCode == Keys.Delete)
                {
                    if (_dataGrid.SelectedCells.Count > 0)
                    {
                        _undoController.BeginCompoundDo(new DataGridCompoundUndo());
                        foreach (DataGridViewCell cell in _dataGrid.SelectedCells)
                        {
                            _currentEditCell = cell.Value as string;
                            cell.Value = null;
                        }
                        _undoController.EndCompoundDo();
                    }
                }
            }
        }

        /// <summary>
        /// Sends the visible notice only once the form is on screen.
        /// </summary>
        void _form_Shown(object sender, EventArgs e)
        {
            _tabControl.Focus();
            OnPropertyChanged("Visible", "true");
        }

        /// <summary>
        /// The form closes only when saving succeeded; Apply saves but leaves the form open.
        /// </summary>
        private void _okButton_Click(object sender, EventArgs e)
        {
            if (SaveChart())
            {
                _form.Close();
            }
        }

        private void _applyButton_Click(object sender, EventArgs e)
        {
            SaveChart();
        }

        private void _cancelButton_Click(object sender, EventArgs e)
        {
            _form.Close();
        }
        #region DataGrid

        private void _saveButton_Click(object sender, EventArgs e)
        {
            SaveData();
        }

        /// <summary>
        /// Saves the grid under the name in the name box. It returns false when the name is blank,
        /// when the user refuses to replace a table of the same name, or when no data object can be
        /// obtained.
        /// </summary>
        private bool SaveData()
        {
            string name = _dataNameTextBox.Text.Trim();
            if (name.Length > 0)
            {
                IGridData grid = _dbComboBox.SelectedItem as IGridData;

                // 1. Check item in db
                if (grid == null)
                {
                    // With no table selected, a name matching a saved table, ignoring case, asks
                    // before overwriting that table.
                    IGridData current = GetDataTable(name);
                    if (current != null)
                    {
                        if (Announcer.Question("A data with the same name already exists.\r\nDo you want to replace it?", "Chart Editor"))
                        {
                            grid = current;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }

                // 2. Create new Item
                if (grid == null || !name.Equals(grid.Name, StringComparison.CurrentCultureIgnoreCase))
                {
                    grid = DesignControl.Manager.ApplicationManager.SendCommand(SendCommand.GetData, new object[] { Guid.Empty }) as IGridData;
                }

                // 3. Serialize DataGrid
                if (grid != null)
                {
                    DataSet ds = new DataSet("DataSet");
                    // Add table
                    DataTable dataTable = new DataTable("DataTable");
                    ds.Tables.Add(dataTable);
                    // Add Columns
                    foreach (DataGridViewRow row in _dataGrid.Rows)
                    {
                        foreach (DataGridViewCell cell in row.Cells)
                        {
                            if (cell.Value != null)
                            {
                                if (cell.ColumnIndex > dataTable.Columns.Count - 1)
                                {
                                    for (int i = dataTable.Columns.Count; i < cell.ColumnIndex + 1; i++)
                                    {
                                        dataTable.Columns.Add("Col" + i);
                                    }
                                }
                                if (dataTable.Rows.Count < cell.RowIndex + 1)
                                {
                                    for (int i = dataTable.Rows.Count; i < cell.RowIndex + 1; i++)
                                    {
                                        dataTable.Rows.Add(dataTable.NewRow());
                                    }
                                }
                                dataTable.Rows[cell.RowIndex][cell.ColumnIndex] = cell.Value;
                            }
                        }
                    }

                    MemoryStream ms = new MemoryStream();
                    // The schema is written inline so FillDataGrid(string) reads back the same
                    // columns.
                    ds.WriteXml(ms, XmlWriteMode.WriteSchema);
                    ms.Position = 0;

                    XmlDocument doc = new XmlDocument();
                    doc.Load(ms);
                    ms.Close();

                    // Add Grid Data properties to XML
                    XmlAttribute at = doc.CreateAttribute("id");
                    at.Value = grid.GridDataId.ToString();
                    doc.DocumentElement.Attributes.Append(at);

                    at = doc.CreateAttribute("name");
                    at.Value = name;
                    doc.DocumentElement.Attributes.Append(at);

                    // This comparison is case-sensitive, unlike the check above. When only the
                    // case of the name changed, the same object is removed and re-added, so the
                    // sorted list places it under its new text.
                    if (!name.Equals(grid.Name))
                    {
                        _dbComboBox.Items.Remove(grid);
                    }
                    grid.Data = doc.OuterXml;

                    if (!_dbComboBox.Items.Contains(grid))
                    {
                        _dbComboBox.Items.Add(grid);
                    }
                    if (!grid.Equals(_dbComboBox.SelectedItem))
                    {
                        // IsSelfUpdating keeps SelectedIndexChanged from reloading the grid from
                        // the data just written. That handler still clears the undo history and
                        // the dirty flag.
                        IsSelfUpdating = true;
                        _dbComboBox.SelectedItem = grid;
                        IsSelfUpdating = false;
                    }
                    _chartControl.SeriesData = dataTable;
                    _dirty = false;
                    return true;
                }
            }
            else
            {
                Announcer.AnnounceExclamation("Please type the data name to save.", "Chart Editor");
            }
            return false;
        }

        /// <summary>
        /// Empties every cell without setting _isSelfDataUpdating, so CellValueChanged runs for
        /// each change. FillDataGrid sets that flag before calling this.
        /// </summary>
        private void ClearData()
        {
            foreach (DataGridViewRow row in _dataGrid.Rows)
            {
                foreach (DataGridViewCell cell in row.Cells)
                {
                    cell.Value = null;
                }
            }
        }

        /// <summary>
        /// The grid only grows. Old cells are cleared first, then enough columns are added to leave
        /// one spare: a 12-column table on a 10-column grid adds 3. Rows become at least the
        /// table's row count plus one, and values are copied by position.
        /// </summary>
        private void FillDataGrid(DataTable dt)
        {
            _isSelfDataUpdating = true;
            _dataGrid.SuspendLayout();
            ClearData();

            int columns = dt.Columns.Count - _dataGrid.Columns.Count + 1;
            for (int i = 0; i < columns; i++)
            {
                AddColumn();
            }

            _dataGrid.RowCount = Math.Max(_dataGrid.RowCount, dt.Rows.Count + 1);
            int row = -1;
            int col;
            foreach (DataRow dtRow in dt.Rows)
            {
                row++;
                col = -1;
                foreach (DataColumn dtCol in dt.Columns)
                {
                    col++;
                    _dataGrid.Rows[row].Cells[col].Value = dtRow[dtCol.ColumnName];
                }
            }
            _dataGrid.ResumeLayout(true);
            _isSelfDataUpdating = false;
        }

        /// <summary>
        /// DTD processing is prohibited and no resolver is set while the stored XML is read. Only
        /// the first table is used, and it is returned for the chart control.
        /// </summary>
        private DataTable FillDataGrid(string dataSet)
        {
            StringReader sr = new StringReader(dataSet);
            DataSet ds = new DataSet("DataSet");
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.DtdProcessing = DtdProcessing.Prohibit;
            settings.XmlResolver = null;
            ds.ReadXml(XmlReader.Create(sr, settings));

            FillDataGrid(ds.Tables[0]);

            sr.Close();

            return ds.Tables[0];
        }

        /// <summary>
        /// Columns are named "Col" plus their index, are at least 80 pixels wide and hold strings.
        /// </summary>
        private void AddColumn()
        {
            DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
            col.Name = "Col" + _dataGrid.ColumnCount;
            col.Width = col.MinimumWidth = 80;
            col.ValueType = typeof(string);
            // Mono's grid sizes its columns to all cells before the rows hold the new column's
            // cell and fails; the columns are sized once it is added.
            _dataGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
            _dataGrid.Columns.Add(col);
            _dataGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
        }

        /// <summary>
        /// Records an undo step and marks the data dirty only for changes made outside the code's
        /// own fills, and only when the value really changed. Retyping "10" over "10" records
        /// nothing.
        /// </summary>
        private void _dataGrid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (!_isSelfDataUpdating)
            {
                string newValue = _dataGrid[e.ColumnIndex, e.RowIndex].Value as string;
                if (newValue != _currentEditCell)
                {
                    _dirty = true;
                    _undoController.Do(new CellUpdateCommand(e.ColumnIndex, e.RowIndex, _currentEditCell, newValue, _undoDelegate));
                }
            }
        }

        /// <summary>
        /// Starting an edit in the last column adds a new one, so there is always an empty column
        /// to the right of any edit.
        /// </summary>
        private void _dataGrid_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            _currentEditCell = _dataGrid[e.ColumnIndex, e.RowIndex].Value as string;
            if (e.ColumnIndex == _dataGrid.ColumnCount - 1)
            {
                AddColumn();
            }
        }

        /// <summary>
        /// After confirmation, the table is removed from the list and deleted, and the chart loses
        /// its data. Clearing the selection raises SelectedIndexChanged, which resets the undo
        /// history and the dirty flag.
        /// </summary>
        private void _deleteButton_Click(object sender, EventArgs e)
        {
            IGridData data = _dbComboBox.SelectedItem as IGridData;
            if (data != null)
            {
                if (Announcer.Question("All Chart Components that use this data table will no longer have the data.\r\nDo you want to delete this table?", "Chart Editor"))
                {
                    ClearData();
                    _dbComboBox.SelectedItem = null;
                    _dbComboBox.Items.Remove(data);
                    data.Delete();

                    _chartControl.SeriesData = null;
                }
            }
        }
        #endregion

        /// <summary>
        /// "(New)" empties the grid and name box, and a saved table loads its XML into the grid and
        /// chart. In both cases the undo history is cleared and the data counts as saved, even when
        /// SaveData made the selection.
        /// </summary>
        private void _dbComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!IsSelfUpdating)
            {
                if (_new.Equals(_dbComboBox.SelectedItem))
                {
                    ClearData();
                    _dataNameTextBox.Text = null;
                }
                else
                {
                    IGridData data = _dbComboBox.SelectedItem as IGridData;
                    if (data != null)
                    {
                        _chartControl.SeriesData = FillDataGrid(data.Data);
                        _dataNameTextBox.Text = data.Name;
                    }
                }
            }
            _undoController.Clear();
            _dirty = false;
        }

        /// <summary>
        /// Signature shared by Undo and the cell commands that call it back with a cell position
        /// and the value to restore.
        /// </summary>
        private delegate void UndoDelegate(int colIndex, int rowIndex, string value);
    }
}
