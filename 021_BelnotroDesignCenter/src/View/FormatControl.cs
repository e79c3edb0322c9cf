/*
 * Builds the formatting side panel. A combo box lists story properties, page properties and the
 * components, and a scrollable area stacks a properties group with font, appearance and timing
 * sections. SetComponents refills the combo box list, and UpdateControls rebuilds the sections for
 * the current selection. A section is shown only when every selected component supports it.
 * Picking an item in the combo box either replaces the selection through DesignControl.Manager or
 * raises StoryEditRequested. _isSelfUpdating keeps that handler quiet while this code changes the
 * combo box itself.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Belnotro.Domain;
using Belnotro.Domain.Management;
using Belnotro.DesignCenter.Model;
using Belnotro.DesignCenter.Properties;
using Belnotro.UIComponents.View.CustomControls;

namespace Belnotro.DesignCenter.View
{
    public partial class FormatControl : UserControl
    {
        #region Constants

        /// <summary>
        /// SetComponents adds these texts as the first two combo box items, and the selection
        /// handler compares the selected string against them.
        /// </summary>
        private const string csStoryProperties = "Story Properties";
        private const string csPageProperties = "  Page Properties";
        
        #endregion

        #region Fields

        private GroupControl _properties;
        private FontControl _fontControl;
        private AppearanceControl _appearanceControl;
        private TimingControl _timingControl;
        /// <summary>
        /// True while UpdateControls or SetComponents change the combo box, so
        /// _componentsComboBox_SelectedIndexChanged returns without acting.
        /// </summary>
        private bool _isSelfUpdating;
        /// <summary>
        /// Text of the "N components selected" item, or empty when a single component is selected;
        /// UpdateControls removes the previous one from the list each time.
        /// </summary>
        private string _manyComponents = string.Empty;

        #endregion

        #region Initialization/Disposal

        public FormatControl()
        {
            InitializeComponent();

            _properties = new GroupControl();
            _properties.Label = "Properties";
            _properties.BackColor = Settings.Default.ControlBackColor;
            _properties.AutoSize = true;
            _properties.Dock = DockStyle.Top;
            _properties.TabStop = true;
            _properties.TabIndex = 0;
            scrollablePanel.Controls.Add(_properties);
            // Each section is docked to the top and brought to the front after it is added, which
            // stacks them from top to bottom as properties, font, appearance, timing.
            _properties.BringToFront();

            _fontControl = new FontControl();
            _fontControl.BackColor = Settings.Default.ControlBackColor;
            _fontControl.Dock = DockStyle.Top;
            _fontControl.TabStop = true;
            _fontControl.TabIndex = 1;
            scrollablePanel.Controls.Add(_fontControl);
            _fontControl.BringToFront();

            _appearanceControl = new AppearanceControl();
            _appearanceControl.Dock = DockStyle.Top;
            _appearanceControl.TabStop = true; // Allow tabbing to contained controls
            _appearanceControl.TabIndex = 2;
            scrollablePanel.Controls.Add(_appearanceControl);
            _appearanceControl.BringToFront();

            _timingControl = new TimingControl();
            _timingControl.Dock = DockStyle.Top;
            _timingControl.TabStop = true; // Allow tabbing to contained controls
            _timingControl.TabIndex = 3;
            scrollablePanel.Controls.Add(_timingControl);
            _timingControl.BringToFront();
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

        #region Properties

        internal AppearanceControl AppearanceControl
        {
            get { return _appearanceControl; }
        }

        internal TimingControl TimingControl
        {
            get { return _timingControl; }
        }

        internal FontControl FontControl
        {
            get { return _fontControl; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Disables the whole scrollable area, including every section, while keeping the combo box
        /// usable.
        /// </summary>
        internal void EnableControls(bool enabled)
        {
            scrollablePanel.Enabled = enabled;
        }

        /// <summary>
        /// Re-enables the area and empties every section and the properties group; UpdateControls
        /// calls this before refilling them.
        /// </summary>
        public void Reset()
        {
            scrollablePanel.Enabled = true;
            _appearanceControl.Reset();
            _timingControl.Reset();           
            _fontControl.Reset();
            _properties.ClearControls();
        }

        /// <summary>
        /// Update components control
        /// </summary>
        /// <param name="components">Components to format</param>
        public void UpdateControls(List<FPComponent> components)
        {
            // Set before Reset and the combo box changes; both exit paths below clear it again.
            _isSelfUpdating = true;
            scrollablePanel.SuspendLayout();

            // Reset all controls and backing models
            Reset();
            
            // Filter locked components out if selecting more than one
            if (components.Count > 1)
            {
                // With several components selected, locked ones are dropped. For example, if 1 of
                // 3 is locked, 2 are processed. If all are locked, the full list is kept but the
                // area is disabled.
                List<FPComponent> unlockedComponents = new List<FPComponent>(components.Count);
                foreach(FPComponent component in components)
                {
                    if (!component.ContentControl.Locked)
                    {
                        unlockedComponents.Add(component);
                    }
                }
                if (unlockedComponents.Count > 0)
                {
                    components = unlockedComponents;
                    scrollablePanel.Enabled = true;
                }
                else
                {
                    scrollablePanel.Enabled = false;
                }
            }

            // Removing an item that is not in the list does nothing, so this is harmless when
            // there is no previous multi-selection item.
            _componentsComboBox.Items.Remove(_manyComponents);
            if (components.Count == 1)
            {
                _manyComponents = string.Empty;
                // A fresh wrapper can select the existing item because FPComponentWrapper.Equals
                // compares the wrapped component. The area is enabled only for an unlocked
                // component.
                _componentsComboBox.SelectedItem = new FPComponentWrapper(components[0]);
                scrollablePanel.Enabled = !components[0].ContentControl.Locked;
            }
            else if(components.Count > 1)// if many components selected then insert "multiple" item into combobox dropdown
            {
                _manyComponents = String.Format("    {0} components selected", components.Count);                
                // The item goes in at index 2, after the two fixed entries. With 3 components the
                // text is "    3 components selected".
                _componentsComboBox.Items.Insert(2, _manyComponents); // Skip over Story and page properties in combobox
                _componentsComboBox.SelectedIndex = 2;
            }
            else
            {
                // With an empty selection the sections stay cleared from Reset, and the panel is
                // sent back instead of brought forward.
                SendToBack();
                scrollablePanel.ResumeLayout(true);
                _isSelfUpdating = false;
                return;
            }

            // Get GUID of the first component Type 
            Guid componentGuid = components[0].Base.Component.ID;

            // Clear the Invisible controls
            foreach (FPComponentControl control in components[0].Base.InvisibleControls)
            {
                // Only the first component's invisible controls are reset, because the properties
                // loop below uses the first component's type as the reference.
                if (control.FormatInvisibleControl != null)
                {
                    control.FormatInvisibleControl.Reset();
                }
            }

            // Each flag starts true and turns false at the first component that lacks the feature.
            // Later components then skip that section, and the section is hidden. For [visual,
            // non-visual, visual], appearance gets only the first component and ends hidden.
            bool visualsAdded = true;
            bool timingAdded = true;
            bool fontAdded = true;
            bool propsAdded = true;
            foreach (FPComponent component in components)
            {
                // Append form controls for visual components
                if (component.IsVisual && visualsAdded)
                {
                    _appearanceControl.AddComponent(component);
                }
                else
                {
                    visualsAdded = false;
                }

                if (component.Base.HasTiming && timingAdded)
                {
                    _timingControl.AddComponent(component);

                    if (component.Base.ID == DomainConstants.DefaultGroupComponentId)
                    {
                        // when we are updating controls for group component 
                        // we also should update timing control for all descendants
                        // because group timing depends on descendants timing (offset and duration)
                        foreach (FPComponent descendant in DesignControl.Manager.Components)
                        {
                            // Only components whose GroupID equals the group's ID are added here.
                            if (descendant.GroupID == component.ID)
                            {
                                _timingControl.AddComponent(descendant);
                            }
                        }
                    }
                }
                else
                {
                    timingAdded = false;
                }

                // Add font properties, too
                if (component.Base.HasFont && fontAdded)
                {
                    _fontControl.AddProperties(component.Group);
                }
                else
                {
                    fontAdded = false;
                }

                // Make sure all the components are the same then add ALL of there properties
                if (component.Base.ID.Equals(componentGuid) && propsAdded)
                {
                    // A CollectionControl gets SetProperties only for a single selection; every
                    // other case accumulates through AddProperties.
                    foreach (FPComponentControl control in component.Base.FormatControls)
                    {
                        //add SetProperties to Collection control.
                        if (control.Name.Equals("CollectionControl") && components.Count == 1)
                        {
                            control.FormatControl.SetProperties(component.Group);
                        }
                        else
                        {
                            control.FormatControl.AddProperties(component.Group);
                        }
                    }
                    // The properties group shows the component type's own format control.
                    _properties.SetContainer(component.Base.FormatControl);
                    // Add ALL the properties for invisible controls
                    foreach (FPComponentControl control in component.Base.InvisibleControls)
                    {
                        if (control.FormatInvisibleControl != null)
                        {
                            //add SetProperties to Collection control
                            if (control.Name.Equals("CollectionControl") && components.Count == 1)
                            {
                                control.FormatInvisibleControl.SetProperties(component.Group);
                            }
                            else
                            {
                                control.FormatInvisibleControl.AddProperties(component.Group);
                            }
                        }
                    }                  
                }
                else
                {
                    // A component whose type ID differs from the first one's stops property
                    // collection for the rest of the loop.
                    propsAdded = false;
                }
            }

            // If a set of components is of the same type, then show its icon
            if (propsAdded)
            {
                FPComponentBase componentType = components[0].Base;
                _icon.Image = componentType.Icon;
            }
            else
            {
                _icon.Image = Properties.Resources.DefaultComponentIcon;
            }

            // The group is hidden for mixed types, and also for a single type that contributes no
            // child controls.
            if ((propsAdded == false) || (_properties.Children.Count == 0))
            {
                _properties.Visible = false;
            }
            else
            {
                _properties.Visible = true;
            }

            if (fontAdded)
            {
                // Values are computed only for sections that stay visible.
                _fontControl.UpdateValues();
            }

            _fontControl.Visible = fontAdded;

            if (visualsAdded)
            {
                _appearanceControl.UpdateValues();
            }

            _appearanceControl.Visible = visualsAdded;

            if (timingAdded)
            {
                _timingControl.UpdateValues();
            }

            _timingControl.Visible = timingAdded;
            
            // The flag is cleared before the spell check, so any combo box events it raises are
            // handled normally.
            BringToFront();
            scrollablePanel.ResumeLayout(true);
            _isSelfUpdating = false;
            RapidSpellCheckManager.Instance.ForceCheckAll();
        }

        internal void SetComponents(FPComponent[] components)
        {
            // Calls from another thread are marshalled to the UI thread and then return; the rest
            // always runs on the UI thread.
            if (InvokeRequired)
            {
                Invoke(new SetComponentsDelegate(SetComponents), new object[] { components });
                return;
            }

            _isSelfUpdating = true;
            // The previous selection is kept so it can be restored after the refill. Wrappers
            // match again through Equals on the component.
            object selectedItem = _componentsComboBox.SelectedItem;
            _componentsComboBox.Items.Clear();
            _componentsComboBox.Items.Add(csStoryProperties);
            _componentsComboBox.Items.Add(csPageProperties);
            List<FPComponentWrapper> sortedList = new List<FPComponentWrapper>(components.Length);
            foreach (FPComponent component in components)
            {
                sortedList.Add(new FPComponentWrapper(component));
            }
            // Sorts by display text via CompareTo, so the list is alphabetical after the two fixed
            // entries.
            sortedList.Sort();

            _componentsComboBox.Items.AddRange(sortedList.ToArray());
            if (selectedItem != null)
            {
                if (_manyComponents.Equals(selectedItem))
                {
                    // A multi-selection item that was selected is put back at index 0 so it can be
                    // reselected.
                    _componentsComboBox.Items.Insert(0, selectedItem);
                }

                _componentsComboBox.SelectedItem = selectedItem;
            }

            _isSelfUpdating = false;
        }
        #endregion

        #region Event Handler
        private void FormatControl_MouseDown(object sender, MouseEventArgs e)
        {
            Focus();
        }

        /// <summary>
        /// Ignored during self-updates and while the multi-selection item is chosen. Otherwise that
        /// item is dropped, and the choice is routed by the item's type.
        /// </summary>
        void _componentsComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_isSelfUpdating)
            {
                return;
            }

            if (_manyComponents.Equals(_componentsComboBox.SelectedItem))
            {
                return;
            }

            _componentsComboBox.Items.Remove(_manyComponents);
            FPComponentWrapper wrapper = _componentsComboBox.SelectedItem as FPComponentWrapper;
            if (wrapper != null)
            {
                if (wrapper.Component != null)
                {
                    // A wrapper around a null component does nothing.
                    DesignControl.Manager.ReplaceSelection(wrapper.Component);
                }
            }
            else
            {
                string item = _componentsComboBox.SelectedItem as string;
                // Plain strings are matched against the two fixed texts; any other string is
                // ignored.
                if (item == csStoryProperties)
                {
                    OnStoryEditRequested();
                }
                else if (item == csPageProperties)
                {
                    DesignControl.Manager.ShowPageProperties();
                    
                }
            }
        }
        #endregion 

        #region Public Events

        public event EventHandler StoryEditRequested;
        
        #region OnStoryEditRequested
        /// <summary>
        /// Raised only when there are subscribers; called when the story properties item is chosen.
        /// </summary>
        protected virtual void OnStoryEditRequested()
        {
            if (StoryEditRequested != null)
            {
                StoryEditRequested(this, EventArgs.Empty);
            }
        }
        #endregion

        #endregion

        #region ComponentWrapper

        /// <summary>
        /// Combo box item for one component. The display text is indented four spaces, and equality
        /// means the same component reference.
        /// </summary>
        class FPComponentWrapper : IComparable<FPComponentWrapper>
        {
            private FPComponent component;

            public FPComponentWrapper(FPComponent comp)
            {
                component = comp;
            }

            public FPComponent Component
            {
                get
                {
                    return component;
                }
            }

            public override string ToString()
            {
                if (component == null)
                {
                    return string.Empty;
                }
                return string.Format("    {0}", component.ToString());
            }

            public override bool Equals(object obj)
            {
                FPComponentWrapper comp = obj as FPComponentWrapper;

                if (comp == null)
                {
                    return false;
                }
                return component == comp.component;
            }

            #region IComparable<FPComponentWrapper> Members

            /// <summary>
            /// Compares display texts with string.CompareTo; a null other sorts before this
            /// wrapper.
            /// </summary>
            public int CompareTo(FPComponentWrapper other)
            {
                if (other != null)
                {
                    return ToString().CompareTo(other.ToString());
                }
                return 1;
            }

            #endregion
        }

        #endregion

        /// <summary>
        /// Lets SetComponents hand itself to Invoke when called off the UI thread.
        /// </summary>
        private delegate void SetComponentsDelegate(FPComponent[] components);
    }
}
