using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Belnotro.UIComponents.View.CustomControls;

namespace Belnotro.Main.View.Flybrary
{
    /// <summary>
    /// The search bar above the Flybrary results: one radio button per media type (its text is the
    /// SearchQuery.Type name), the keywords, the category and location lists and the local folder.
    /// It edits the query it is given and tells through its events what the user asked for.
    /// </summary>
    public class SearchQueryControl : UserControl
    {
        #region Private Fields

        private IContainer components = null;
        private TableLayoutPanel tableLayoutPanel1;
        private FBTextBox m_keywordsTextBox;
        private FBButton m_searchButton;
        private FBButton m_cancelButton;
        private FBComboBox m_categoryComboBox;
        private FBComboBox m_locationComboBox;
        private FBButton m_browseButton;
        private ToolTip m_toolTip;

        private SearchQuery m_query = new SearchQuery();
        /// <summary>
        /// Stays Templates until a type button is first checked, although no button shows as
        /// checked before that.
        /// </summary>
        private SearchQuery.Type m_searchType = SearchQuery.Type.Templates;
        /// <summary>
        /// Set while the Query setter fills the controls, so the TextChanged and
        /// SelectedIndexChanged events that the filling raises do not fire QueryChanged.
        /// </summary>
        private bool m_isSelfUpdating;

        #endregion Private Fields

        #region Events

        public event EventHandler SearchRequested;
        public event EventHandler CancelSearchRequested;
        public event EventHandler QueryChanged;
        public event EventHandler LocalPathChanged;
        public event EventHandler ViewedTypeChanged;

        #endregion Events

        public SearchQueryControl()
        {
            InitializeComponent();

            // Each button's Tag holds the enum value that the CheckedChanged handler reads back.
            foreach (SearchQuery.Type type in Enum.GetValues(typeof(SearchQuery.Type)))
            {
                FBImageRadioButton button = new FBImageRadioButton();
                button.AutoSize = true;
                button.Margin = new Padding(0);
                button.Name = type + "RadioButton";
                button.Text = type.ToString();
                button.Tag = type;
                // No button starts checked: the Flybrary's first SelectSearchType then raises
                // ViewedTypeChanged, which shows that type's panel.
                button.CheckedChanged += new EventHandler(typeRadioButton_CheckedChanged);
                this.tableLayoutPanel1.Controls.Add(button);
            }
        }

        #region Public Properties

        /// <summary>
        /// The media type whose radio button is checked.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SearchQuery.Type SearchType
        {
            get { return m_searchType; }
        }

        /// <summary>
        /// The query as edited here. Setting it shows its keywords, lists and folder.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SearchQuery Query
        {
            get
            {
                // Each read copies the current control values into the stored query and returns
                // that same instance, so whoever holds it sees later edits after the next read.
                m_query.Keywords = m_keywordsTextBox.Text;
                m_query.Category = m_categoryComboBox.SelectedItem as SearchQueryCategory;
                m_query.Location = m_locationComboBox.SelectedItem as SearchQueryCategory;
                return m_query;
            }
            set
            {
                // A null value becomes an empty query, so neither property accessor meets a null
                // m_query.
                m_query = value ?? new SearchQuery();
                m_isSelfUpdating = true;
                try
                {
                    m_keywordsTextBox.Text = m_query.Keywords ?? String.Empty;
                    Fill(m_categoryComboBox, m_query.Categories, m_query.Category);
                    Fill(m_locationComboBox, m_query.Locations, m_query.Location);
                    m_toolTip.SetToolTip(m_browseButton, m_query.LocalPath);
                }
                finally
                {
                    // Cleared in finally so that a throwing Fill cannot leave QueryChanged
                    // silenced for good.
                    m_isSelfUpdating = false;
                }
            }
        }

        /// <summary>
        /// The folder searched for local results.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string LocalPath
        {
            get { return m_query.LocalPath; }
            set
            {
                // Setting this from code raises neither LocalPathChanged nor QueryChanged; only
                // the browse dialog does.
                m_query.LocalPath = value;
                m_toolTip.SetToolTip(m_browseButton, value);
            }
        }

        /// <summary>
        /// While a search runs the Cancel button stands in place of the Search button.
        /// </summary>
        public bool DownloadIndicatorEnabled
        {
            get { return m_cancelButton.Visible; }
            set
            {
                // Both buttons sit at the same spot, so exactly one of them is visible.
                m_cancelButton.Visible = value;
                m_searchButton.Visible = !value;
            }
        }

        #endregion Public Properties

        #region Private Methods

        /// <summary>
        /// The items list must not be null, or foreach throws. An empty list leaves the box
        /// disabled.
        /// </summary>
        private static void Fill(ComboBox comboBox, System.Collections.Generic.List<SearchQueryCategory> items, SearchQueryCategory selected)
        {
            comboBox.Items.Clear();
            foreach (SearchQueryCategory item in items)
            {
                comboBox.Items.Add(item);
            }

            // The selection is set only after the items are added, since SelectedItem can only
            // pick an item in the list.
            comboBox.SelectedItem = selected;
            comboBox.Enabled = comboBox.Items.Count > 0;
        }

        private void OnQueryChanged()
        {
            if (!m_isSelfUpdating && QueryChanged != null)
            {
                QueryChanged(this, EventArgs.Empty);
            }
        }

        #endregion Private Methods

        #region Event Handlers

        private void typeRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton button = (RadioButton)sender;
            // CheckedChanged fires for the button losing the check as well as for the one gaining
            // it; only the gaining one is handled, so ViewedTypeChanged fires once per switch.
            if (button.Checked)
            {
                m_searchType = (SearchQuery.Type)button.Tag;
                if (ViewedTypeChanged != null)
                {
                    ViewedTypeChanged(this, EventArgs.Empty);
                }
            }
        }

        private void m_keywordsTextBox_TextChanged(object sender, EventArgs e)
        {
            OnQueryChanged();
        }

        private void m_keywordsTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                e.SuppressKeyPress = true;
                // Raises SearchRequested directly, whether or not the Search button is visible.
                m_searchButton_Click(sender, e);
            }
        }

        private void comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            OnQueryChanged();
        }

        private void m_searchButton_Click(object sender, EventArgs e)
        {
            if (SearchRequested != null)
            {
                SearchRequested(this, EventArgs.Empty);
            }
        }

        private void m_cancelButton_Click(object sender, EventArgs e)
        {
            if (CancelSearchRequested != null)
            {
                CancelSearchRequested(this, EventArgs.Empty);
            }
        }

        private void m_browseButton_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dlg = new FolderBrowserDialog())
            {
                dlg.SelectedPath = LocalPath;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    LocalPath = dlg.SelectedPath;
                    if (LocalPathChanged != null)
                    {
                        LocalPathChanged(this, EventArgs.Empty);
                    }

                    // LocalPathChanged comes first, then QueryChanged; both follow only an OK from
                    // the dialog.
                    OnQueryChanged();
                }
            }
        }

        #endregion Event Handlers

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.m_keywordsTextBox = new FBTextBox();
            this.m_searchButton = new FBButton();
            this.m_cancelButton = new FBButton();
            this.m_categoryComboBox = new FBComboBox();
            this.m_locationComboBox = new FBComboBox();
            this.m_browseButton = new FBButton();
            this.m_toolTip = new ToolTip(this.components);
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            this.tableLayoutPanel1.Location = new Point(3, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new Size(300, 42);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // m_keywordsTextBox
            // 
            this.m_keywordsTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.m_keywordsTextBox.CueText = "Keywords";
            this.m_keywordsTextBox.Location = new Point(3, 49);
            this.m_keywordsTextBox.Name = "m_keywordsTextBox";
            this.m_keywordsTextBox.Size = new Size(226, 20);
            this.m_keywordsTextBox.TabIndex = 1;
            this.m_keywordsTextBox.TextChanged += new EventHandler(this.m_keywordsTextBox_TextChanged);
            this.m_keywordsTextBox.KeyDown += new KeyEventHandler(this.m_keywordsTextBox_KeyDown);
            // 
            // m_searchButton
            // 
            this.m_searchButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.m_searchButton.Location = new Point(235, 47);
            this.m_searchButton.Name = "m_searchButton";
            this.m_searchButton.Size = new Size(68, 23);
            this.m_searchButton.TabIndex = 2;
            this.m_searchButton.Text = "Search";
            this.m_searchButton.UseVisualStyleBackColor = true;
            this.m_searchButton.Click += new EventHandler(this.m_searchButton_Click);
            // 
            // m_cancelButton
            // 
            this.m_cancelButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.m_cancelButton.Location = new Point(235, 47);
            this.m_cancelButton.Name = "m_cancelButton";
            this.m_cancelButton.Size = new Size(68, 23);
            this.m_cancelButton.TabIndex = 3;
            this.m_cancelButton.Text = "Cancel";
            this.m_cancelButton.UseVisualStyleBackColor = true;
            this.m_cancelButton.Visible = false;
            this.m_cancelButton.Click += new EventHandler(this.m_cancelButton_Click);
            // 
            // m_categoryComboBox
            // 
            this.m_categoryComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.m_categoryComboBox.Location = new Point(3, 76);
            this.m_categoryComboBox.Name = "m_categoryComboBox";
            this.m_categoryComboBox.Size = new Size(130, 21);
            this.m_categoryComboBox.TabIndex = 4;
            this.m_categoryComboBox.SelectedIndexChanged += new EventHandler(this.comboBox_SelectedIndexChanged);
            // 
            // m_locationComboBox
            // 
            this.m_locationComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.m_locationComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.m_locationComboBox.Location = new Point(139, 76);
            this.m_locationComboBox.Name = "m_locationComboBox";
            this.m_locationComboBox.Size = new Size(130, 21);
            this.m_locationComboBox.TabIndex = 5;
            this.m_locationComboBox.SelectedIndexChanged += new EventHandler(this.comboBox_SelectedIndexChanged);
            // 
            // m_browseButton
            // 
            this.m_browseButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.m_browseButton.Location = new Point(273, 75);
            this.m_browseButton.Name = "m_browseButton";
            this.m_browseButton.Size = new Size(30, 23);
            this.m_browseButton.TabIndex = 6;
            this.m_browseButton.Text = "...";
            this.m_browseButton.UseVisualStyleBackColor = true;
            this.m_browseButton.Click += new EventHandler(this.m_browseButton_Click);
            // 
            // SearchQueryControl
            // 
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.m_keywordsTextBox);
            this.Controls.Add(this.m_searchButton);
            this.Controls.Add(this.m_cancelButton);
            this.Controls.Add(this.m_categoryComboBox);
            this.Controls.Add(this.m_locationComboBox);
            this.Controls.Add(this.m_browseButton);
            this.Name = "SearchQueryControl";
            this.Size = new Size(306, 103);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
