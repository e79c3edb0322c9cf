/*
 * A WinForms control for editing a sequence's name, description and display order. The constructor
 * builds the child controls and fills both text boxes with a random placeholder. Assigning
 * Sequence then loads the sequence's values and has NodeEdgeSetManager set up the order spinner.
 * Leaving a text box writes its text back to the sequence, and changing the spinner reorders
 * through the manager. Save checks both fields and persists through StoryDataService. Sequence
 * must be assigned before any handler or Save runs, because each one reads it without a null
 * check.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Belnotro.Utils.UI.Messages;
using Belnotro.Utils;
using Belnotro.Domain.Interfaces;
using Belnotro.Main.Service.Domain;
using Belnotro.Main.Service.Application;
using Belnotro.Main.Management.Domain;
using Belnotro.UIComponents.View.CustomControls;

namespace Belnotro.Main.View.NodeEdgeSetView.Builder
{
    public class ChapterPropertiesControl : GenericBuilderControl
    {
        private Point location;
        ISequence sequence = null;

        public ChapterPropertiesControl(Point location)
            : base()
        {
            InitializeComponent();
            this.location = location;
            init();
        }

        /// <summary>
        /// This control has no separate content control, so callers get null here and get the
        /// control itself from FormatControl.
        /// </summary>
        internal override Control ContentControl
        {
            get
            {
                return null;
            }
        }

        internal override Control FormatControl
        {
            get
            {
                return this;
            }
        }
        
        public void init()
        {
            // Random.Next(1000) gives 0 to 999, so this produces a name such as "Chapter 417". The
            // description copies that name, so both required fields start out non-empty.
            m_nameTextBox.Text = string.Format("Chapter {0}", new Random().Next(1000));
            m_descriptionTextBox.Text = m_nameTextBox.Text;
        }

        public ISequence Sequence
        {
            get { return sequence; }
            set
            {
                sequence=value;
                m_nameTextBox.Text = sequence.Name;
                m_descriptionTextBox.Text = sequence.Description;
                SetupDisplayOrderControl();
            }
        }

        internal void SetupDisplayOrderControl()
        {
            // The manager configures the spinner for this sequence. The order it returns is stored
            // on the sequence so that the sequence and the spinner agree.
            sequence.DisplayOrder = NodeEdgeSetManager.SetupNumericUpDownForDisplayOrder(m_displayOrderNumericUpDown, sequence);
        }

        /// <summary>
        /// Each empty field adds its own line to message, so a single dialog reports both problems
        /// at once. The method returns false if either field fails.
        /// </summary>
        private bool isOKtoSave(ref string message)
        {
            bool ok = true;

            if (!StringUtils.isValidString(m_nameTextBox.Text))
            {
                ok = false;
                message += "\nName is a required field.";
            }

            if (!StringUtils.isValidString(m_descriptionTextBox.Text))
            {
                ok = false;
                message += "\nDescription is a required field.";
            }

            return ok;
        }
        
        /// <summary>
        /// If the check fails, the method shows the message and returns false before touching the
        /// sequence. On success, only the name is trimmed. Disposal happens only when the caller
        /// asks for it.
        /// </summary>
        internal bool Save(bool dispose)
        {
            string message = "";
            if (!isOKtoSave(ref message))
            {                
                UserMessage up = MessageHelper.GetCompositeMessage("BadChange", message, "Save Sequence");
                Announcer.AnnounceStop(up.Text, up.Title);
                return false;
            }

            Sequence.Name = m_nameTextBox.Text.Trim();
            Sequence.Description = m_descriptionTextBox.Text;

            StoryDataService.PersistDataSet();
            if (dispose) this.Dispose();
            return true;
        }

        void numericUpDownDisplayOrder_ValueChanged(object sender, EventArgs e)
        {
            int new_order = (int)m_displayOrderNumericUpDown.Value;
            // The handler acts only on a real change, so the programmatic reset below does nothing
            // even if it does fire.
            if (Sequence.DisplayOrder != new_order)
            {
                //returns the new order of the sequence
                int out_order = NodeEdgeSetManager.UpdateDisplayOrder(Sequence, new_order);

                // The manager may settle on a different order than the one requested. For example,
                // a request for 5 that comes back as 3 moves the spinner to 3.
                if (out_order != m_displayOrderNumericUpDown.Value)
                {
                    //prevent the event to be triggered again
                    this.m_displayOrderNumericUpDown.ValueChanged -= new System.EventHandler(this.numericUpDownDisplayOrder_ValueChanged);
                    m_displayOrderNumericUpDown.Value = (decimal)out_order;
                    this.m_displayOrderNumericUpDown.ValueChanged += new System.EventHandler(this.numericUpDownDisplayOrder_ValueChanged);
                }

                // Listeners are told only when the order actually changed.
                NodeEdgeSetManager.OnCollectionChanged(null);
            }
        }

        public override bool Equals(object obj)
        {
            if (obj != null && obj is ChapterPropertiesControl)
            {
                // Two controls are equal when both hold sequences with the same NodeId. A control
                // without a sequence falls back to the base comparison.
                if (sequence != null)
                    return ((ChapterPropertiesControl)obj).sequence != null && sequence.NodeId == ((ChapterPropertiesControl)obj).sequence.NodeId;
                return base.Equals(obj);
            }
            return false;
        }

        public override int GetHashCode()
        {
        	return base.GetHashCode();
        }

        void textBoxName_Leave(object sender, EventArgs e)
        {
            // An empty name triggers a warning and leaves the sequence's name as it was. Otherwise
            // the untrimmed text is compared, so "Intro " differs from "Intro" and is stored
            // trimmed.
            if (string.IsNullOrEmpty(m_nameTextBox.Text))
            {
                UserMessage up = MessageHelper.GetCompositeMessage("BadChange", "\nName is a required field.", "Chapter Name");
                Announcer.AnnounceStop(up.Text, up.Title);
            }
            else
            {
                if (sequence.Name.Equals(m_nameTextBox.Text) == false)
                    sequence.Name = m_nameTextBox.Text.Trim();
            }
        }

        void textBoxDescription_Leave(object sender, EventArgs e)
        {
            // This handler stores the description trimmed, while Save stores it as typed.
            sequence.Description = m_descriptionTextBox.Text.Trim();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The spinner starts with minimum, maximum and value all set to 1, so it shows only 1
        /// until SetupDisplayOrderControl configures it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_nameLabel = new FBLabel();
            this.m_displayOrderNumericUpDown = new Belnotro.UIComponents.View.CustomControls.FBNumericUpDown();
            this.m_displayOrderLabel = new FBLabel();
            this.m_descriptionLabel = new FBLabel();
            this.m_nameTextBox = new Belnotro.UIComponents.View.CustomControls.FBTextBox();
            this.m_descriptionTextBox = new Belnotro.UIComponents.View.CustomControls.FBTextBox();
            this.m_propertyPanel = new Belnotro.UIComponents.View.CustomControls.FBPanel();
            ((System.ComponentModel.ISupportInitialize)(this.m_displayOrderNumericUpDown)).BeginInit();
            this.m_propertyPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_nameLabel
            // 
            this.m_nameLabel.AutoSize = true;
            this.m_nameLabel.Border = false;
            this.m_nameLabel.BorderColor = System.Drawing.Color.Black;
            this.m_nameLabel.BorderSize = 1;
            this.m_nameLabel.ClearCorners = false;
            this.m_nameLabel.Location = new System.Drawing.Point(3, 7);
            this.m_nameLabel.Name = "m_nameLabel";
            this.m_nameLabel.Radius = 8;
            this.m_nameLabel.RoundedBorder = false;
            this.m_nameLabel.Size = new System.Drawing.Size(39, 13);
            this.m_nameLabel.TabIndex = 1;
            this.m_nameLabel.Text = "Name:";
            // 
            // m_displayOrderNumericUpDown
            // 
            this.m_displayOrderNumericUpDown.Border = false;
            this.m_displayOrderNumericUpDown.BorderColor = System.Drawing.Color.Black;
            this.m_displayOrderNumericUpDown.BorderSize = 1;
            this.m_displayOrderNumericUpDown.Location = new System.Drawing.Point(85, 146);
            this.m_displayOrderNumericUpDown.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_displayOrderNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_displayOrderNumericUpDown.Name = "m_displayOrderNumericUpDown";
            this.m_displayOrderNumericUpDown.Size = new System.Drawing.Size(49, 22);
            this.m_displayOrderNumericUpDown.TabIndex = 2;
            this.m_displayOrderNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_displayOrderNumericUpDown.Wrap = false;
            this.m_displayOrderNumericUpDown.ValueChanged += new System.EventHandler(this.numericUpDownDisplayOrder_ValueChanged);
            // 
            // m_displayOrderLabel
            // 
            this.m_displayOrderLabel.AutoSize = true;
            this.m_displayOrderLabel.Border = false;
            this.m_displayOrderLabel.BorderColor = System.Drawing.Color.Black;
            this.m_displayOrderLabel.BorderSize = 1;
            this.m_displayOrderLabel.ClearCorners = false;
            this.m_displayOrderLabel.Location = new System.Drawing.Point(3, 149);
            this.m_displayOrderLabel.Name = "m_displayOrderLabel";
            this.m_displayOrderLabel.Radius = 8;
            this.m_displayOrderLabel.RoundedBorder = false;
            this.m_displayOrderLabel.Size = new System.Drawing.Size(80, 13);
            this.m_displayOrderLabel.TabIndex = 3;
            this.m_displayOrderLabel.Text = "Display Order:";
            // 
            // m_descriptionLabel
            // 
            this.m_descriptionLabel.AutoSize = true;
            this.m_descriptionLabel.Border = false;
            this.m_descriptionLabel.BorderColor = System.Drawing.Color.Black;
            this.m_descriptionLabel.BorderSize = 1;
            this.m_descriptionLabel.ClearCorners = false;
            this.m_descriptionLabel.Location = new System.Drawing.Point(3, 57);
            this.m_descriptionLabel.Name = "m_descriptionLabel";
            this.m_descriptionLabel.Radius = 8;
            this.m_descriptionLabel.RoundedBorder = false;
            this.m_descriptionLabel.Size = new System.Drawing.Size(69, 13);
            this.m_descriptionLabel.TabIndex = 4;
            this.m_descriptionLabel.Text = "Description:";
            // 
            // m_nameTextBox
            // 
            this.m_nameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.m_nameTextBox.AutoSpellCheck = false;
            this.m_nameTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_nameTextBox.ContextMenuDefault = null;
            this.m_nameTextBox.ContextMenuStripDefault = null;
            this.m_nameTextBox.CueText = null;
            this.m_nameTextBox.GetFocusOnContextMenu = false;
            this.m_nameTextBox.Location = new System.Drawing.Point(3, 27);
            this.m_nameTextBox.MaxLength = 50;
            this.m_nameTextBox.MinimumSize = new System.Drawing.Size(10, 10);
            this.m_nameTextBox.Name = "m_nameTextBox";
            this.m_nameTextBox.ShowCutCopyPasteContextMenu = false;
            this.m_nameTextBox.ShowCutCopyPasteContextMenuStrip = false;
            this.m_nameTextBox.Size = new System.Drawing.Size(134, 22);
            this.m_nameTextBox.TabIndex = 5;
            this.m_nameTextBox.UnderlineYOffset = 0;
            this.m_nameTextBox.Leave += new System.EventHandler(this.textBoxName_Leave);
            // 
            // m_descriptionTextBox
            // 
            this.m_descriptionTextBox.AcceptsReturn = true;
            this.m_descriptionTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.m_descriptionTextBox.AutoSpellCheck = true;
            this.m_descriptionTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_descriptionTextBox.ContextMenuDefault = null;
            this.m_descriptionTextBox.ContextMenuStripDefault = null;
            this.m_descriptionTextBox.CueText = null;
            this.m_descriptionTextBox.GetFocusOnContextMenu = false;
            this.m_descriptionTextBox.Location = new System.Drawing.Point(3, 78);
            this.m_descriptionTextBox.MaxLength = 250;
            this.m_descriptionTextBox.MinimumSize = new System.Drawing.Size(10, 10);
            this.m_descriptionTextBox.Multiline = true;
            this.m_descriptionTextBox.Name = "m_descriptionTextBox";
            this.m_descriptionTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.m_descriptionTextBox.ShowCutCopyPasteContextMenu = false;
            this.m_descriptionTextBox.ShowCutCopyPasteContextMenuStrip = false;
            this.m_descriptionTextBox.Size = new System.Drawing.Size(134, 62);
            this.m_descriptionTextBox.TabIndex = 6;
            this.m_descriptionTextBox.UnderlineYOffset = 0;
            this.m_descriptionTextBox.Leave += new System.EventHandler(this.textBoxDescription_Leave);
            // 
            // m_propertyPanel
            // 
            this.m_propertyPanel.Border = false;
            this.m_propertyPanel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(146)))), ((int)(((byte)(143)))), ((int)(((byte)(137)))));
            this.m_propertyPanel.BorderPadding = new System.Windows.Forms.Padding(0);
            this.m_propertyPanel.BorderSize = 1;
            this.m_propertyPanel.ClearCorners = false;
            this.m_propertyPanel.Controls.Add(this.m_nameLabel);
            this.m_propertyPanel.Controls.Add(this.m_descriptionLabel);
            this.m_propertyPanel.Controls.Add(this.m_displayOrderNumericUpDown);
            this.m_propertyPanel.Controls.Add(this.m_displayOrderLabel);
            this.m_propertyPanel.Controls.Add(this.m_nameTextBox);
            this.m_propertyPanel.Controls.Add(this.m_descriptionTextBox);
            this.m_propertyPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_propertyPanel.Location = new System.Drawing.Point(0, 0);
            this.m_propertyPanel.Name = "m_propertyPanel";
            this.m_propertyPanel.Radius = 3;
            this.m_propertyPanel.RoundedBorder = false;
            this.m_propertyPanel.Size = new System.Drawing.Size(140, 180);
            this.m_propertyPanel.TabIndex = 2;

            // 
            // ChapterPropertiesControl
            // 
            this.BackColor = Belnotro.Properties.Settings.Default.ControlBackColor;
            this.Controls.Add(this.m_propertyPanel);
            this.Font = Belnotro.Properties.Settings.Default.SystemFont;
            this.MinimumSize = new System.Drawing.Size(140, 180);
            this.Name = "ChapterPropertiesControl";
            this.Size = new System.Drawing.Size(140, 239);
            ((System.ComponentModel.ISupportInitialize)(this.m_displayOrderNumericUpDown)).EndInit();
            this.m_propertyPanel.ResumeLayout(false);
            this.m_propertyPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        private IContainer components = null;
        private FBLabel m_nameLabel;
        private FBNumericUpDown m_displayOrderNumericUpDown;
        private FBLabel m_displayOrderLabel;
        private FBLabel m_descriptionLabel;
        private FBTextBox m_nameTextBox;
        private FBTextBox m_descriptionTextBox;
        private FBPanel m_propertyPanel;

    }
}
