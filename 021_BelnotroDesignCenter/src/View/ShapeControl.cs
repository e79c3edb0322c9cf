/*
 * Presents a shape choice as a drop-down list of two GenericItem entries, each pairing a display
 * text with a lowercase value, and reports the chosen value through OnValueChanged. Selections
 * reach OnValueChanged through shapeCBControl_SelectedIndexChanged. The Text setter selects an
 * entry by its value. An empty Text inserts a blank entry, which stays in the list until a real
 * shape is chosen.
 */
using System.Windows.Forms;
using Belnotro.Domain.Generic;
using Belnotro.DesignCenter.Properties;
using Belnotro.UIComponents.View.CustomControls;

namespace Belnotro.DesignCenter.View
{
    public class ShapeControl : FPControl
    {
        #region Data Members

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private FBComboBox shapeCBControl;
        /// <summary>
        /// Blank entry shown when Text is set to null or empty. It exists only at index 0, and it
        /// is removed as soon as a real shape is selected or a non-empty Text is set.
        /// </summary>
        private GenericItem<string, string> _emptyItem = new GenericItem<string, string>(string.Empty, string.Empty);

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label1 = new System.Windows.Forms.Label();
            this.shapeCBControl = new FBComboBox();
            SuspendLayout();

            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(3, 14);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(42, 13);
            label1.TabIndex = 0;
            label1.Text = "Shape:";
            // 
            // shapeCBControl
            // 
            shapeCBControl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            shapeCBControl.Border = true;
            shapeCBControl.BorderColor = Settings.Default.ControlBorderColor;
            shapeCBControl.BorderSize = 1;
            shapeCBControl.DropDownStyle = ComboBoxStyle.DropDownList;
            shapeCBControl.FlatStyle = FlatStyle.Flat;
            shapeCBControl.FormattingEnabled = true;
            shapeCBControl.Location = new System.Drawing.Point(58, 10);
            shapeCBControl.Name = "shapeCBControl";
            shapeCBControl.Size = new System.Drawing.Size(139, 21);
            shapeCBControl.TabIndex = 1;
            shapeCBControl.SelectedIndexChanged += new System.EventHandler(shapeCBControl_SelectedIndexChanged);
            // 
            // ShapeControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(shapeCBControl);
            Controls.Add(label1);
            Name = "ShapeControl";
            Size = new System.Drawing.Size(200, 40);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        public ShapeControl()
        {
            InitializeComponent();

            // Add items

            shapeCBControl.Items.Add(new GenericItem<string, string>("Circle", "circle"));
            shapeCBControl.Items.Add(new GenericItem<string, string>("Square", "square"));
            // Selecting index 0 here already runs shapeCBControl_SelectedIndexChanged, so the
            // "circle" value is reported once during construction.
            shapeCBControl.SelectedIndex = 0;
        }

        #region Properties

        public override string Text
        {
            // Returns the combo box's own text for the selection, not the item value that the
            // setter matches against.
            get { return shapeCBControl.Text; }
            set 
            {                
                if (!string.IsNullOrEmpty(value))
                {
                     // Drops the blank entry first so it cannot match and the list holds only the
                     // shapes again. A value that matches no item leaves the selection as it is.
                     shapeCBControl.Items.Remove(_emptyItem);
                    foreach (GenericItem<string, string> item in shapeCBControl.Items)
                    {
                        if (value.Equals(item.Value))
                        {
                            // Assigning the item that is already selected leaves the index
                            // unchanged, so no SelectedIndexChanged would fire. The else branch
                            // reports the value directly so a notification is still raised.
                            if (!item.Equals(shapeCBControl.SelectedItem))
                            {
                                shapeCBControl.SelectedItem = item;
                                break;
                            }
                            else
                            { 
                                 OnValueChanged(Property, value);
                                break; 
                            }
                        }
                    }
                }
                else
                {
                    if (!shapeCBControl.Items.Contains(_emptyItem))
                    {
                        // Contains keeps the blank entry from being inserted twice when Text is
                        // set empty repeatedly. Selecting it runs the handler, which ignores the
                        // blank, so no value is reported.
                        shapeCBControl.Items.Insert(0, _emptyItem);
                    }
                    shapeCBControl.SelectedIndex = 0;
                }
            }
        }

        public int SelectedIndex
        {
            get { return shapeCBControl.SelectedIndex; }
            set { shapeCBControl.SelectedIndex = value; }
        }

        public string SelectedShape
        {
            get {
                // Requires a selection: with none, SelectedItem is null and reading Value throws.
                return ((GenericItem<string, string>)shapeCBControl.SelectedItem).Value; 
            }
            set
            {
                // The items are GenericItems; the one whose value is the shape name is selected.
                foreach (GenericItem<string, string> item in shapeCBControl.Items)
                {
                    // Matching is exact and case-sensitive, so "Circle" finds nothing and an
                    // unmatched value leaves the selection unchanged. A changed selection is
                    // reported through the SelectedIndexChanged handler.
                    if (item.Value.Equals(value))
                    {
                        shapeCBControl.SelectedItem = item;
                        break;
                    }
                }
            }
        }

        #endregion

        #region Private Things

        private void shapeCBControl_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The blank entry and a cleared selection are never reported as a value; any other
            // choice removes the blank entry.
            if (shapeCBControl.SelectedItem != null && !shapeCBControl.SelectedItem.Equals(_emptyItem))
            {
                shapeCBControl.Items.Remove(_emptyItem);
                OnValueChanged(Property, ((GenericItem<string, string>)shapeCBControl.SelectedItem).Value);
            }
        }

        #endregion
    }
}
