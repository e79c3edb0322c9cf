/*
 * Lets the user add, rename and delete the current story's variables in a dialog, writing changes
 * back only on OK or Apply. The list box holds clones of non-default variables, so edits made
 * through the name box touch only those copies until Save compares the list against the story
 * collection by identity and Id. Save then adds, removes or renames in the story and rewrites
 * every page's XML so that properties of type "Variable" follow renamed names or are emptied for
 * deleted ones. Name edits are checked in the text box's Validating event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belnotro.Domain.Interfaces;
using System.Windows.Forms;
using Belnotro.Domain.Management;
using Belnotro.Domain.Model;
using Belnotro.Main.Management;
using Belnotro.UIComponents.View.CustomControls;

namespace Belnotro.Main.View.ProjectView
{
    public partial class VariablesEditor : FBForm
    {
        /// <summary>
        /// Suspendible view over the story's variable collection; Save is the only method that
        /// changes it.
        /// </summary>
        private ISuspendibleCoreCollection<IStoryVariable> _variables = null;
        /// <summary>
        /// The list item the name box is editing; for non-default variables it is a clone, not the
        /// story's object.
        /// </summary>
        private IStoryVariable _selectedVariable = null;
        private bool _isSelfUpdating = false;

        /// <summary>
        /// The list box is sorted in the designer, so items are added here in sorted order and the
        /// first one is selected; sorting is then turned off so that later additions are appended
        /// at the end and the index returned by Items.Add stays valid.
        /// </summary>
        public VariablesEditor()
        {
            InitializeComponent();

            _variables = StoryFileManager.CurrentStory.Variables.AsSuspendible();

            foreach (IStoryVariable variable in _variables)
            {
                if (variable.IsDefault)
                {
                    _variablesListBox.Items.Add(variable);
                }
                else
                {
                    _variablesListBox.Items.Add(variable.Clone());
                }
            }

            if (_variablesListBox.Items.Count > 0)
                _variablesListBox.SelectedIndex = 0;

            _variablesListBox.Sorted = false;
        }

        /// <summary>
        /// Events on the story collection are held back from SuspendEvents to ResumeEvents while
        /// items are removed, added and renamed.
        /// </summary>
        private void Save()
        {
            bool changed = false;

            IStoryVariable oldVariable;

            IStoryVariable[] oldVariables = _variables.ToArray();

            // Maps an old variable name to its new name, or to an empty string when the variable
            // was deleted; used to rewrite page XML.
            Dictionary<string, string> renamedVariables = new Dictionary<string, string>();

            _variables.SuspendEvents();

            foreach (IStoryVariable variable in oldVariables)
            {
                if (!_variablesListBox.Items.Contains(variable))
                {
                    renamedVariables.Add(variable.Name, string.Empty);
                    _variables.Remove(variable);
                    changed = true;
                }
            }

            foreach (IStoryVariable variable in _variablesListBox.Items)
            {
                if (!variable.IsDefault)
                {
                    if (!_variables.Contains(variable))
                    {
                        _variables.Add(variable);
                        changed = true;
                    }
                    else
                    {
                        // The list item is a clone, so the stored variable is found by Id and the
                        // new name is copied onto it.
                        oldVariable = _variables.Where(v => v.Id.Equals(variable.Id)).First();

                        if (!oldVariable.Name.Equals(variable.Name))
                        {
                            renamedVariables.Add(oldVariable.Name, variable.Name);
                            oldVariable.Name = variable.Name;
                            changed = true;
                        }
                    }
                }
            }

            if (changed)
            {
                if (renamedVariables.Count > 0)
                {
                    // The page open in the editor is skipped here and handled below, with editing
                    // disabled while its XML is rewritten.
                    int editingNodeId = EditManagerBase.Current.EditingNodeId;

                    if (StoryFileManager.CurrentStory != null)
                    {
                        foreach (IMeasure measure in StoryFileManager.CurrentStory.Pages)
                        {
                            if (measure.NodeId != editingNodeId)
                            {
                                measure.PageXML = PageXMLParser.ReplacePropertyValueByType(measure.PageXML, "Variable", renamedVariables);
                            }
                        }
                    }

                    IMeasure editMeasure = EditManagerBase.Current.EditingNode as IMeasure;

                    if (editMeasure != null)
                    {
                        EditManagerBase.Current.DisableEditing();

                        editMeasure.PageXML = PageXMLParser.ReplacePropertyValueByType(editMeasure.PageXML, "Variable", renamedVariables);

                        // Editing is pointed back at the same node after its XML has been
                        // replaced.
                        EditManagerBase.Current.SetEditingNodeId(editMeasure.NodeId);
                    }
                }
            }

            _variables.ResumeEvents();
        }

        /// <summary>
        /// Returns false only when the trimmed name is already used by another list item. A blank
        /// name restores the old one, and an unchanged name or no selection passes.
        /// </summary>
        private bool ValidateForm()
        {
            string name = _nameTextBox.Text.Trim();

            if (_selectedVariable != null)
            {
                if (name.Length == 0)
                {
                    _nameTextBox.Text = _selectedVariable.Name;
                }
                else if (!name.Equals(_selectedVariable.Name))
                {
                    if (GetVariable(name) == null)
                    {
                        _selectedVariable.Name = name;

                        // Assigning the item back to its own slot makes the list box show the new
                        // name.
                        _variablesListBox.Items[_variablesListBox.Items.IndexOf(_selectedVariable)] = _selectedVariable;
                    }
                    else
                    {
                        _errorMessagelabel.Visible = true;

                        // Returning false cancels Validating, so focus stays in the name box until
                        // the name is unique; Cancel and Delete skip validation.
                        return false;
                    }
                }
            }

            _errorMessagelabel.Visible = false;

            return true;
        }

        /// <summary>
        /// The button's DialogResult is OK, so the form closes after saving; Apply saves and leaves
        /// it open.
        /// </summary>
        private void _okButton_Click(object sender, EventArgs e)
        {
            Save();
        }

        private void _applyButton_Click(object sender, EventArgs e)
        {
            Save();
        }

        private void _addButton_Click(object sender, EventArgs e)
        {
            // Uses the first free "Variable N". With "Variable 1" and "Variable 2" taken, the loop
            // tries 2, then 3, and stops at "Variable 3".
            string variableName = "Variable 1";

            int i = 2;

            while (GetVariable(variableName) != null)
            {
                variableName = "Variable " + i++;
            }

            // Selecting the new item fires SelectedIndexChanged, which loads it into the name box.
            _variablesListBox.SelectedIndex = _variablesListBox.Items.Add(new StoryVariable(variableName));
        }

        private void _deleteButton_Click(object sender, EventArgs e)
        {
            if (_selectedVariable != null && !_selectedVariable.IsDefault)
            {
                _errorMessagelabel.Visible = false;

                int selectedIndex = _variablesListBox.SelectedIndex;

                _variablesListBox.Items.Remove(_selectedVariable);

                // Moves the selection to the item above the one removed, or to the new first item
                // when the first one was deleted.
                if (selectedIndex > 0)
                {
                    _variablesListBox.SelectedIndex = selectedIndex - 1;
                }
                else if (_variablesListBox.Items.Count > 0)
                {
                    _variablesListBox.SelectedIndex = 0;
                }
                
            }
        }

        /// <summary>
        /// Case-sensitive exact match over the list box items, not over the story collection.
        /// </summary>
        private IStoryVariable GetVariable(string name)
        {
            foreach (IStoryVariable variable in _variablesListBox.Items)
            {
                if (variable.Name.Equals(name))
                {
                    return variable;
                }
            }

            return null;
        }

        private void _variablesListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Stops re-entry while this handler is updating the controls.
            if (!_isSelfUpdating)
            {
                IStoryVariable selectedVariable = _variablesListBox.SelectedItem as IStoryVariable;

                if (selectedVariable != null)
                {
                    _isSelfUpdating = true;

                    _selectedVariable = selectedVariable;

                    _nameTextBox.Text = selectedVariable.Name;

                    // Default variables cannot be renamed or deleted.
                    _nameTextBox.ReadOnly = selectedVariable.IsDefault;

                    _deleteButton.Enabled = !selectedVariable.IsDefault;

                    _isSelfUpdating = false;
                }
                else
                {
                    _selectedVariable = null;

                    _nameTextBox.Text = string.Empty;
                }
            }
        }

        private void _nameTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = !ValidateForm();
        }
    }
}
