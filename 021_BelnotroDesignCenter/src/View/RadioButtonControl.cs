/*
 * Presents a choice as a column or row of radio buttons built from Items and ties the chosen
 * button's Name to one or more Model.Property values. Inbound, the common value of the tracked
 * properties goes through the Text setter, which checks the button with that Name. A checked
 * button records itself as the selection and reports its Name through OnValueChanged. Items must
 * be set before a value can select a button, and SetData and DataBind handle "Items" and
 * "Orientation" after the base class declines them.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Drawing.Drawing2D;

using Belnotro.Domain.Generic;

namespace Belnotro.DesignCenter.View
{
    public partial class RadioButtonControl : FPControl
    {

        #region Private Data Members
        /// <summary>
        /// Properties subscribed by AddProperties; Reset unsubscribes and clears them.
        /// </summary>
        List<Model.Property> m_properties = new List<Model.Property>();
        List<RadioButton> m_radioButtons = new List<RadioButton>();
        /// <summary>
        /// The button currently checked, or null when nothing is selected.
        /// </summary>
        RadioButton m_selectedItem;

        Orientation m_orientation = Orientation.Vertical;
        /// <summary>
        /// Starts as an empty array; the Items setter can also store null.
        /// </summary>
        object[] m_items = new object[0];
        #endregion

        #region Constructors
        public RadioButtonControl()
        {
            IsSelfUpdating = true;
            InitializeComponent();
            IsSelfUpdating = false;
        }
        #endregion

        #region Properties

        public override string Text
        {
            get
            {
                // Returns the button's Name, which is the item's Value for a GenericItem, not its
                // displayed text.
                return (m_selectedItem != null) ? m_selectedItem.Name : string.Empty;
            }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    // Checking the button raises CheckedChanged and so records the selection and
                    // reports it, also while the control is hidden or disabled. A name that
                    // matches no button leaves the current selection unchanged.
                    foreach (RadioButton rb in m_radioButtons)
                    {
                        if (rb.Name == value)
                        {
                            if(!rb.Checked)
                                rb.Checked = true;
                            break;
                        }
                    }
                }
                else if (m_selectedItem != null) {
                    // Unchecking raises CheckedChanged, but Button_CheckedChanged ignores
                    // unchecked buttons, so clearing reports nothing.
                    m_selectedItem.Checked = false;
                    m_selectedItem = null;
                }

            }
        }

        public override string Label
        {
            get { return m_label.Text; }
            set {
                m_label.Text = value;
                // An empty label hides itself, so the docked label takes no space above the
                // buttons.
                m_label.Visible = !string.IsNullOrEmpty(value);
            }
        }

        public Orientation Orientation
        {
            get { return m_orientation; }
            set
            {
                // GrowStyle sets whether the panel adds rows or columns for buttons beyond its
                // current cells; assigning the same value again is not reported.
                if (m_orientation != value)
                {
                    m_orientation = value;
                    if(m_orientation == Orientation.Vertical)
                        m_contentPanel.GrowStyle = TableLayoutPanelGrowStyle.AddRows;
                    else
                        m_contentPanel.GrowStyle = TableLayoutPanelGrowStyle.AddColumns;
                    OnPropertyChanged("Orientation", Orientation);
                }
            }
        }

        public object[] Items
        {
            get { return m_items; }
            set
            {
                // Rebuilds all buttons: the old ones are removed and disposed, then one button is
                // made for each non-null item, in order.
                m_contentPanel.SuspendLayout();
                m_contentPanel.Controls.Clear();

                foreach (RadioButton rb in m_radioButtons )
                    rb.Dispose();

                m_radioButtons.Clear();
                m_items = value;

                if (m_items != null && m_items.Length > 0)
                {
                    RadioButton rb;
                    GenericItem<string, string> gi;
                    foreach (object o in m_items)
                    {
                        if (o != null)
                        {
                            rb = new RadioButton();
                            rb.AutoSize = true;
                            rb.CheckedChanged += Button_CheckedChanged;

                            // A GenericItem shows its Key and uses its Value as the Name; for
                            // example, Key "Left" and Value "L" show "Left" while Text reads "L".
                            // Other objects use ToString for both.
                            gi = o as GenericItem<string, string>;
                            if (gi != null)
                            {
                                rb.Text = gi.Key;
                                rb.Name = gi.Value;
                            }
                            else
                                rb.Text = rb.Name = o.ToString();

                            m_contentPanel.Controls.Add(rb);
                            m_radioButtons.Add(rb);

                            // Keeps the earlier selection across a rebuild when a new button has
                            // the same Name. Checking it raises CheckedChanged, which reports the
                            // value again.
                            if (m_selectedItem != null && m_selectedItem.Name == rb.Name)
                            {
                                rb.Checked = true;
                                m_selectedItem = rb;
                            }
                        }
                    }

                    // Only a non-empty list is announced; null or an empty array clears the
                    // buttons silently.
                    OnPropertyChanged("Items", m_items);

                }

                m_contentPanel.ResumeLayout(true);
            }
        }
        #endregion

        #region Public Methods
        public override void Reset()
        {
            foreach (Model.Property p in m_properties)
                p.ValueChanged -= new EventHandler(property_ValueChanged);
            m_properties.Clear();
            // The button is unchecked too, so the next value checks and records it again.
            if (m_selectedItem != null)
                m_selectedItem.Checked = false;
            m_selectedItem = null;
        }

        public override void AddProperties(Model.PropertyGroup group)
        {
            // Nothing is bound when the component defines no property name. Otherwise the property
            // is tracked and the current common value is shown at once.
            if (!string.IsNullOrEmpty(ComponentControl.Property))
            {
                Model.Property p = group.GetProperty(ComponentControl.Property);
                p.ValueChanged += new EventHandler(property_ValueChanged);
                m_properties.Add(p);
                UpdateValues();
            }
        }

        private void property_ValueChanged(object sender, EventArgs e)
        {
            // Skips notifications that arrive while another inbound update is running.
            if (!IsSelfUpdating)
            {
                IsSelfUpdating = true;
                this.Text = FPControl.GetCommonValue(m_properties);
                IsSelfUpdating = false;
            }
        }

        void UpdateValues()
        {
            IsSelfUpdating = true;
            this.Text = FPControl.GetCommonValue(m_properties);
            IsSelfUpdating = false;
        }

        void Button_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rb = sender as RadioButton;
            // Only the newly checked button reports; the one being unchecked raises the same event
            // and is ignored, so a switch reports once.
            if (rb != null && rb.Checked)
            {
                m_selectedItem = rb;
                OnValueChanged(this.Property, rb.Name, m_properties);
            }
        }
        #endregion

        #region IRuntimeControl Members
        public override bool SetData(FPControl sender, string property, object value)
        {
            if (base.SetData(sender, property, value))
                return true;

            if (PausedBinding)
                return false;

            SetBroadcast(property);

            bool b = true;
            switch (property)
            {
                // A value that is not an object array throws on the cast; null clears the buttons.
                case "Items": Items = (object[])value; break;
                case "Orientation":
                                    // Only the exact strings "Vertical" and "Horizontal" are
                                    // accepted; any other value, including an Orientation enum
                                    // value, is ignored.
                                    if("Vertical".Equals(value))
                                           Orientation = Orientation.Vertical;
                                            else if ("Horizontal".Equals(value))
                                                Orientation = Orientation.Horizontal;                                      
                                    break;
            }

            Broadcast = true;
            // b is never cleared here, so any name reaching this point returns true, unlike
            // DataBind.
            return b;
        }

        public override bool DataBind(string property)
        {
            if (base.DataBind(property))
                return true;

            SetBroadcast(property);

            bool b = true;
            // Re-announces the current value so bound listeners receive it; unknown names return
            // false.
            switch (property)
            {
                case "Items": OnPropertyChanged("Items", m_items); break;
                case "Orientation": OnPropertyChanged("Orientation", Orientation); break;
                default: b = false; break;
            }

            Broadcast = true;
            return b;
        }
        #endregion

    }
}
