/*
 * Connects the WinForms design panel to the page editor's script side. Calls to `_pageEditor.AS_*`
 * push component property and group changes out to the editor. The `CS_*` methods are called back
 * by the editor to update components, selection, depth, groups and edit mode here. `IsFlashCall`
 * is held true around callback work so the value-changed handlers can tell an incoming change from
 * a local one and do not send it back; `Busy` suppresses both the echo and image refreshes. The
 * rest keeps the collapse, visibility and lock toolbar boxes in step with the per-component
 * states, records undo commands, and wires drag-drop, keyboard shortcuts and context-menu
 * enabling.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using Belnotro.Domain;
using Belnotro.Domain.Management;
using Belnotro.DesignCenter.Model;
using Belnotro.DesignCenter.Management;
using Belnotro.DesignCenter.PageEditor;
using Belnotro.Domain.Generic;
using Belnotro.SessionTracking;
using Belnotro.UIComponents.View.CustomControls;
using Belnotro.UndoRedo;
using Belnotro.Utils;
using ICSharpCode.SharpZipLib.Tar;
using Keyoti.RapidSpell;
using Microsoft.Win32;
using RichChart;

namespace Belnotro.DesignCenter.View
{
    public partial class DesignControl : UserControl
    {
        #region Events
        public event EventHandler LoadingPage;
        /// <summary>
        /// Raises `LoadingPage` with empty arguments; the null check avoids invoking a delegate
        /// that has no subscribers.
        /// </summary>
        protected void OnLoadingPage()
        {
            if (LoadingPage != null)
            {
                LoadingPage(this, EventArgs.Empty);
            }
        }

        public event EventHandler PageLoaded;
        /// <summary>
        /// Raises `PageLoaded` the same way, only when something is subscribed.
        /// </summary>
        protected void OnPageLoaded()
        {
            if(PageLoaded != null)
            {
                PageLoaded(this, EventArgs.Empty);
            }
        }

        public event EventHandler PageContentChanged;
        /// <summary>
        /// Does nothing at all while `LoadingModel` is set, so loading a model fires no change
        /// notifications, state recount or spell check. Otherwise it notifies listeners, recounts
        /// the lock, visible and collapse states, refreshes the format control and asks the spell
        /// checker to recheck everything.
        /// </summary>
        protected void OnContentChanged()
        {
            if (LoadingModel)
            {
                return;
            }

            if (PageContentChanged != null)
            {
                PageContentChanged(this, EventArgs.Empty);
            }

            CheckComponentsState();

            // Only components whose `GroupID` is empty go to the format control; members of a
            // group are left out.
            List<FPComponent> components = new List<FPComponent>();
            foreach (FPComponent child in _components)
            {
                if (child.GroupID == Guid.Empty)
                {
                    components.Add(child);
                }
            }
            _formatControl.SetComponents(components.ToArray());

            RapidSpellCheckManager.Instance.ForceCheckAll();
        }

        /// <summary>
        /// An unknown id is ignored. Unlocking also makes the component the sole selection and
        /// expands it, while locking leaves selection and collapse state as they are.
        /// </summary>
        public void LockComponent(Guid id, Boolean locked)
        {
            FPComponent component = GetComponent(id, _components);
            if(component != null)
            {
                component.ContentControl.Locked = locked;
                if(!locked)
                {
                    ReplaceSelection(component);
                    component.ContentControl.Collapsed = false;
                }
            }
        }

        public event FontLoadEventHandler FontLoadComplete;
        #endregion Events

        #region Font Functions
        /// <summary>
        /// Null or empty text returns 0 without creating a Graphics. The measured width gets 4
        /// pixels of padding and `Convert.ToInt32` rounds to the nearest integer, e.g. 57.3 becomes
        /// 61.3 and returns 61.
        /// </summary>
        internal int GetStringWidth(string text, Font font)
        {
            if (string.IsNullOrEmpty(text))
                return 0;

            // Measurements are serialized on `dummyPanel`, so only one caller at a time creates
            // and uses its Graphics.
            lock (dummyPanel)
            {
                using (var g = this.dummyPanel.CreateGraphics())
                {
                    return Convert.ToInt32(g.MeasureString(text, font).Width + 4);
                }
            }
        }
        #endregion Font Functions

        #region Clipboard Functions
        /// <summary>
        /// Composes the editor snapshots of the given components into one bitmap sized to the union
        /// of their bounds. `location` returns that union's top-left in page coordinates. A null or
        /// empty list gives `null` and `Point.Empty`.
        /// </summary>
        private Image GetImage(List<FPComponent> components, out Point location)
        {
            if (components != null && components.Count > 0)
            {
                // The caller's list is sorted by `FPComponent`'s own ordering and then reversed in
                // place, so its order changes after the call.
                components.Sort();
                components.Reverse();
                // Every component must have a distinct ID, because `Dictionary.Add` throws
                // `ArgumentException` on a duplicate key.
                Dictionary<Guid, Rectangle> bounds = new Dictionary<Guid, Rectangle>(components.Count);
                Rectangle union = GetBounds(components[0]);
                bounds.Add(components[0].ID, union);
                for(int i = 1; i < components.Count; i++)
                {
                    Rectangle currentBounds = GetBounds(components[i]);
                    bounds.Add(components[i].ID, currentBounds);
                    // Example: bounds (10,20,30,40) and (50,10,20,20) give a union at (10,10) with
                    // right edge 70 and bottom 60, so the bitmap is 60x50.
                    union = Rectangle.Union(union, currentBounds);
                }
                location = union.Location;
                Bitmap image = new Bitmap(union.Width, union.Height);
                Graphics graphics = Graphics.FromImage(image);
                foreach (KeyValuePair<Guid, Rectangle> bound in bounds)
                {
                    // Each snapshot is drawn at its offset from the union origin. Continuing the
                    // example, the first lands at (0,10) and the second at (40,0).
                    graphics.DrawImageUnscaled(
                        _pageEditor.AS_ComponentSnapshot(bound.Key, true), 
                        bound.Value.X - union.X, 
                        bound.Value.Y - union.Y);
                }
                graphics.Dispose();
                return image;
            }
            location = Point.Empty;
            return null;
        }
        #endregion Clipboard Functions

        #region Component Functions
        /// <summary>
        /// Only fills in an empty label, as "&lt;base label&gt; - &lt;n&gt;". `n` comes from a
        /// per-base counter in `_contentLabels`, keyed by the base ID string and post-incremented.
        /// The loop keeps trying numbers until no existing component has that label, e.g. with the
        /// counter at 3 and "Text - 3" taken, it tries "Text - 4". The counter is left one past the
        /// number finally used.
        /// </summary>
        private void UpdateLabel(FPComponent component)
        {
            if (string.IsNullOrEmpty(component.Label))
            {
                string count = component.Base.Label + " - " + _contentLabels[component.Base.ID.ToString()]++;
                while (GetComponent(count, _components) != null)
                {
                    count = component.Base.Label + " - " + _contentLabels[component.Base.ID.ToString()]++;
                }
                component.Label = count;
            }
        }

        #endregion Component Functions

        #region Flash Calls
        /// <summary>
        /// Sends a local attribute change to the editor, but not while `Busy` or while a `CS_*`
        /// callback is applying it, which would bounce the value back. The sender must be an
        /// `FPAttribute`, since `attribute` is dereferenced without a null check.
        /// </summary>
        internal void Component_AttributeValueChanged(object sender, System.EventArgs e)
        {
            if (!this.Busy && !this.IsFlashCall)
            {
                FPAttribute attribute = sender as FPAttribute;
                _pageEditor.AS_UpdateKnownComponentProperty(attribute.Component.ID, attribute.Name, attribute.Value, true);
            }
        }
        internal event GroupChangedEventHandler GroupChanged;

        /// <summary>
        /// A multi-valued property is sent as an array and a single-valued one as its `Value`. The
        /// image refresh still runs for changes that arrived through a callback; only `Busy`
        /// suppresses it.
        /// </summary>
        internal void Component_PropertyValueChanged(object sender, System.EventArgs e)
        {
            if (!this.Busy)
            {
                if (!this.IsFlashCall)
                {
                    Property property = sender as Property;

                    object value;

                    if (property.Values.Length > 1)
                    {
                        value = property.Values.ToArray();
                    }
                    else
                    {
                        value = property.Value;
                    }

                    _pageEditor.AS_UpdateComponentProperty(property.Component.ID, property.ParentGroup.ID, property.Name, value);
                }
                _pageEditor.UpdateImage();
            }
        }
        #region AS Calls
        /// <summary>
        /// Creates a property group on the editor side in a fixed order: the group, then each of
        /// its properties, then each child group recursively, then the completion call for this
        /// group. A child's completion call is therefore sent before its parent's.
        /// </summary>
        internal void SendCreateGroup(Guid componentID, Guid parentID, PropertyGroup group)
        {
            // If the editor refuses the group, nothing more is sent for it or its children.
            if (_pageEditor.AS_CreateGroup(componentID, parentID, group.ID, group.Name))
            {
                foreach (Property property in group.Properties)
                {
                    object value;
                    if (property.Values.Length > 1)
                    {
                        value = property.Values;
                    }
                    else
                    {
                        value = property.Value;
                    }
                    if (!_pageEditor.AS_CreateComponentProperty(componentID, group.ID, property.Name, value))
                    {
                        // A failed property creation stops this level at once: remaining
                        // properties, child groups and the completion call are all skipped.
                        return;
                    }
                }
                foreach (PropertyGroup child in group.Groups)
                {
                    SendCreateGroup(componentID, group.ID, child);
                }
                _pageEditor.AS_CreateComponentPropertiesComplete(componentID, group.ID);
                // The image is refreshed once per group level, and not at all while `Busy`.
                if (!Busy)
                {
                    _pageEditor.UpdateImage();
                }
            }
        }
        /// <summary>
        /// Only asks the editor to delete the group; the local group is removed later, when the
        /// editor calls back `CS_DeleteGroup`. The image is refreshed unless `Busy`.
        /// </summary>
        internal void SendDeleteGroup(Guid componentID, Guid groupID)
        {
            _pageEditor.AS_DeleteGroup(componentID, groupID);
            if (!Busy)
            {
                _pageEditor.UpdateImage();
            }
        }
        #endregion AS Calls


        #region CS Calls
        /// <summary>
        /// Applies a transform-style attribute pushed by the editor. The work runs under
        /// `_updateLock` with `IsFlashCall` set, so `Component_AttributeValueChanged` does not send
        /// the value back. An unknown component ID is ignored.
        /// </summary>
        public void CS_UpdateKnownComponentProperty(Guid componentID, string name, string value)
        {
            lock (_updateLock)
            {
                IsFlashCall = true;
                FPComponent component = GetComponent(componentID, _components);
                if (component != null)
                {
                    component[name].Value = value;
                }
                IsFlashCall = false;
            }
        }

        /// <summary>
        /// Applies a property value pushed by the editor. The call is ignored entirely in
        /// `PreviewMode`, and a null value is stored as an empty string.
        /// </summary>
        public void CS_UpdateComponentProperty(Guid componentID, Guid groupID, string name, string value)
        {
            if (!PreviewMode)
            {
                lock (_updateLock)
                {
                    IsFlashCall = true;
                    FPComponent component = GetComponent(componentID, _components);
                    if (component != null)
                    {
                        if (value == null)
                            value = string.Empty;

                        Property property = component.GetProperty(groupID, name);
                        // Only a found property whose value differs by string content is touched,
                        // so repeated identical updates create neither an undo step nor a change
                        // event.
                        if (property != null && property.Value != value)
                        {
                            // An undo step is recorded unless an undo or redo is already running,
                            // recording is paused, or the property is marked not undoable.
                            bool undoable = !this.InUndoRedo && this.UndoRedoPaused == false && property.Undoable;
                            if(undoable)
                            {
                                // The step's name depends on the selection, e.g. "Update
                                // Components" when more than one component is selected. The
                                // command is registered before the value is assigned, and the
                                // compound is closed after it, so the assignment falls inside that
                                // compound.
                                BeginCompoundDo(_selectedComponents.Count > 1 ? "Update Components" : "Update Component");
                                ChangePropertyCommand(componentID, groupID, name, property.Values, new string[]{value});
                                

                            }
                            property.Value = value;
                            if(undoable)
                            {
                                EndCompoundDo();
                            }
                        }
                    }
                    IsFlashCall = false;
                }
            }
        }


        /// <summary>
        /// Brings the Format widget forward and puts keyboard focus back on the page editor.
        /// </summary>
        internal void CS_SelectedClicked()
        {
            ApplicationManager.SendCommand(SendCommand.WidgetDisplayActivate, "Format");
            _pageEditor.Focus();
        }

        /// <summary>
        /// `IsFlashCall` stays true while the selection changes, so handlers that check it treat
        /// the change as coming from the editor. An unknown id changes nothing and leaves the
        /// Format widget and focus alone.
        /// </summary>
        internal void CS_ReplaceSelection(Guid id)
        {
            IsFlashCall = true;
            FPComponent component = GetComponent(id, _components);
            if (component != null)
            {
                ReplaceSelection(component);
                ApplicationManager.SendCommand(SendCommand.WidgetDisplayActivate, "Format");
                _pageEditor.Focus();
            }
            IsFlashCall = false;
        }

        /// <summary>
        /// Same pattern as `CS_ReplaceSelection`, but adds the component to the current selection
        /// instead of replacing it.
        /// </summary>
        internal void CS_AddToSelection(Guid id)
        {
            IsFlashCall = true;
            FPComponent component = GetComponent(id, _components);
            if (component != null)
            {
                AddToSelection(component);
                ApplicationManager.SendCommand(SendCommand.WidgetDisplayActivate, "Format");
                _pageEditor.Focus();
            }
            IsFlashCall = false;
        }

        /// <summary>
        /// Removes the component from the selection without activating the Format widget or moving
        /// focus.
        /// </summary>
        internal void CS_RemoveFromSelection(Guid id)
        {
            IsFlashCall = true;
            FPComponent component = GetComponent(id, _components);
            if (component != null)
            {
                RemoveFromSelection(component);
            }
            IsFlashCall = false;
        }

        /// <summary>
        /// A null array is ignored. Edit mode is cleared before the `IsDeleting` check, so it is
        /// switched off even when the call then returns early during a delete.
        /// </summary>
        internal void CS_SelectRange(string[] ids)
        {
            if (ids == null)
            {
                return;
            }
            
            EditMode = false;
            
            if (IsDeleting)
            {
                return;
            }

            _deactivatedControl = null;
            // deselect all selected 
            foreach (FPComponent child in _selectedComponents)
            {
                // Matching is by exact text against `Guid.ToString()`, which is lowercase with
                // hyphens. Components that stay selected keep their `Selected` flag rather than
                // being cleared and set again.
                if (!ids.Contains(child.ID.ToString()))
                {
                    child.ContentControl.Selected = false;
                }
            }
            _selectedComponents.Clear();

            // `IsFlashCall` is raised only after the deselect loop, so the deselections above run
            // with it unchanged.
            IsFlashCall = true;
            foreach (string id in ids)
            {
                // `new Guid` throws `FormatException` for a malformed id; well-formed ids with no
                // matching component are skipped. The selection list is rebuilt in the order of
                // `ids`.
                FPComponent c = GetComponent(new Guid(id), _components);
                if(c != null)
                {
                    AddToSelectedComponents(c);
                    if (!c.ContentControl.Selected)
                    {
                        c.ContentControl.Selected = true;
                    }
                }
            }

            _formatControl.UpdateControls(_selectedComponents);
            ApplicationManager.SendCommand(SendCommand.WidgetDisplayActivate, "Format");
            _pageEditor.Focus();
            _pageEditor.UpdateImage();
            IsFlashCall = false;
        }

        /// <summary>
        /// Clears the whole selection with `IsFlashCall` held true, so the change is treated as
        /// coming from the editor.
        /// </summary>
        internal void CS_DeselectAll()
        {
            IsFlashCall = true;
            DeselectAll(true);
            IsFlashCall = false;
        }

        /// <summary>
        /// Sets the `_editMode` field directly; while it is true, `Control_PreviewKeyDown` ignores
        /// every key so typing inside a component triggers no shortcuts.
        /// </summary>
        internal void CS_EnterEditMode()
        {
            this._editMode = true;
        }

        internal void CS_ExitEditMode()
        {
            this._editMode = false;
        }

        /// <summary>
        /// Hands the save-as request straight to `ApplicationManager`.
        /// </summary>
        internal void CS_SaveAs()
        {
            ApplicationManager.SaveEditingModelAs();
        }

		/// <summary>
		/// Stores the duration string unchanged as the node's "PageDuration" attribute, and only
		/// when `NodeId` is non-zero.
		/// </summary>
		internal void CS_SetPageDuration(string duration)
		{
			if(NodeId != 0)
			{
				ApplicationManager.SendCommand(SendCommand.SetAttribute, this.NodeId, "PageDuration", duration);
			}
		}

		/// <summary>
		/// Returns "0" when the attribute is missing, not a string, or empty. Unlike the setter,
		/// the read is made even when `NodeId` is 0.
		/// </summary>
		internal string CS_GetPageDuration()
		{
			string duration = ApplicationManager.SendCommand(SendCommand.GetAttribute, this.NodeId, "PageDuration") as string;

			if (!string.IsNullOrEmpty(duration))
			{
				return duration;
			}
			else
			{
				return "0";
			}
		}

        #region Knowns
        /// <summary>
        /// Takes a snapshot of the ten transform attributes before the editor starts a move, resize
        /// or similar change. `CS_EndKnownPropertyUpdate` compares against it to record a single
        /// undo step. Nothing happens while `Busy`.
        /// </summary>
        internal void CS_StartKnownPropertyUpdate(Guid id)
        {
            if (Busy)
            { return; }

            FPComponent component = GetComponent(id, _components);
            if(component != null)
            {
                // A second start without an end logs an error and keeps the first snapshot, so the
                // undo step spans from the earliest start.
                if(_appearanceValues.ContainsKey(component.ID))
                {
                    Console.WriteLine("Error:\nCS_StartKnownPropertyUpdate is already called for Component ID:" + component.ID);
                    return;
                }
                lock (_propertyUpdateLock)
                {
                    // The order of these values must match the array built in
                    // `CS_EndKnownPropertyUpdate`, since they are compared index by index and both
                    // are passed to `ChangeAppearanceCommand`.
                    string[] values = new string[]{
                        component["x"].Value,
                        component["y"].Value,
                        component["width"].Value,
                        component["height"].Value,
                        component["rotation"].Value,
                        component["scaleX"].Value,
                        component["scaleY"].Value,
                        component["skewX"].Value,
                        component["skewY"].Value,
                        component["isFlipped"].Value
                    };
                    _appearanceValues.Add(component.ID, values);
                }
            }
        }

        /// <summary>
        /// Closes a start/end pair. It compares the current transform values with the snapshot and
        /// records one `ChangeAppearanceCommand` if any differ. Without a prior start it logs an
        /// error and does nothing.
        /// </summary>
        internal void CS_EndKnownPropertyUpdate(Guid id)
        {
            if (Busy)
            { return; }

            FPComponent component = GetComponent(id, _components);
            if(component != null)
            {
                if (!_appearanceValues.ContainsKey(component.ID))
                {
                    Console.WriteLine("Error:\nCS_EndKnownPropertyUpdate: You must call CS_StartKnownPropertyUpdate(" + component.ID + ") first.");
                    return;
                }
                bool changed = false;
                lock (_propertyUpdateLock)
                {
                    string[] oldValues = _appearanceValues[id];
                    // The snapshot is removed before comparing, so a new start can be made for
                    // this component right after.
                    _appearanceValues.Remove(id);
                    string[] newValues = new string[]{
                        component["x"].Value,
                        component["y"].Value,
                        component["width"].Value,
                        component["height"].Value,
                        component["rotation"].Value,
                        component["scaleX"].Value,
                        component["scaleY"].Value,
                        component["skewX"].Value,
                        component["skewY"].Value,
                        component["isFlipped"].Value
                    };
                    // The comparison stops at the first difference, e.g. if only "rotation"
                    // changed it is found at index 4. Identical values record no undo step and
                    // skip the image refresh.
                    for (int i = 0; i < oldValues.Length; ++i)
                    {
                        if (oldValues[i] != newValues[i])
                        {
                            changed = true;
                            break;
                        }
                    }
                    if (changed)
                    {
                        UndoController.Do(new ChangeAppearanceCommand("Update Component", NodeId, id, oldValues, newValues));
                    }
                }
                if (changed)
                {
                    _pageEditor.UpdateImage();
                }
            }
        }
        #endregion

        /// <summary>
        /// `id` and `z` are parallel arrays, and `z` must be at least as long as `id`. An empty
        /// `id` returns before `IsFlashCall` is touched.
        /// </summary>
        internal void CS_UpdateComponentDepth(string[] id, string[] z)
        {
            if (id.Length == 0)
            {
                return;
            }

            IsFlashCall = true;
            string[] oldValues = new string[id.Length];
            for (int i = 0; i < id.Length; ++i)
            {
                // A component that is missing, or has no "z" attribute, keeps a null old value and
                // is not changed, but its id is still passed to the undo command.
                FPComponent component = GetComponent(new Guid(id[i]), _components);
                if (component != null)
                {
                    FPAttribute a;
                    a = component["z"];
                    if (a != null) { oldValues[i] = a.Value; a.Value = z[i]; }
                }
            }
            // apply an undo action
            if (_undoDepth && !Busy && !InUndoRedo && !UndoRedoPaused)
            {
                ChangeDepthCommand command = new ChangeDepthCommand("Update Components", NodeId, id, oldValues, z);
                UndoController.Do(command);
            }
            // The controls are reordered after the new z values are applied, so the panel follows
            // the editor's stacking.
            ReorderControls();
            IsFlashCall = false;
        }

        /// <summary>
        /// Builds a dotted path from the parent group's path and the new name, e.g. parent "style"
        /// and name "border" give "style.border", while a parent with an empty path gives just
        /// "border".
        /// </summary>
        internal void CS_CreateGroup(Guid componentId, Guid parentId, string name)
        {
            FPComponent component = GetComponent(componentId, _components);
            if (component != null)
            {
                PropertyGroup parent = component.GetGroup(parentId);
                if (parent != null)
                {
                    string path = parent.Path;
                    if (string.IsNullOrEmpty(path))
                    { path = name; }
                    else
                    { path += "." + name; }
                    // Properties are created and sent back through `SendCreateGroup` only when the
                    // base has a control at that path with child controls. Otherwise the request
                    // does nothing, as it also does for an unknown component or parent.
                    FPComponentControl fpcc = component.Base.GetControlByPath(path);
                    if (fpcc != null && fpcc.Controls.Count > 0)
                    {
                        PropertyGroup group = FPComponentBase.CreateProperties(fpcc, parent);
                        SendCreateGroup(component.ID, parentId, group);
                    }
                }
            }
        }

        // Flash calls this after it receives a SendDeleteGroup request
        internal void CS_DeleteGroup(Guid componentId, Guid id)
        {
            // A group with no parent, which is the root, is never removed; an unknown component or
            // group id is ignored.
            IsFlashCall = true;
            FPComponent component = GetComponent(componentId, _components);
            if (component != null)
            {
                PropertyGroup group = component.GetGroup(id);
                if (group != null && group.ParentGroup != null)
                {
                    group.ParentGroup.RemoveGroup(id);
                }
            }
            IsFlashCall = false;
        }
        #endregion
        #endregion Flash Calls

        #region Separation Functions

        /// <summary>
        /// Collapses or expands every top-level component. This only runs when not every component
        /// is locked and the box differs from the stored state.
        /// </summary>
        private void _collapseAllCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!_allTrulyLocked && _allCollapsed != _collapseAllCheckBox.Checked)
            {
                // `_isSelfUpdating` makes `CheckComponentsState` return early while the loop
                // changes each component. Suspending layout avoids a relayout for every component.
                this._isSelfUpdating = true;
                this._allCollapsed = _collapseAllCheckBox.Checked;
                this._contentPanel.SuspendControlsLayout();
                foreach (FPComponent child in _components)
                {
                    if (child.GroupID == Guid.Empty)
                    {
                        child.ContentControl.Collapsed = this._allCollapsed;
                    }
                }
                this._contentPanel.ResumeControlsLayout();
                this._isSelfUpdating = false;
            }

            // A checked box means everything is collapsed, so it shows the expand-all image; an
            // unchecked box shows collapse-all.
            if (_collapseAllCheckBox.Checked)
            {
                _collapseAllCheckBox.Image = global::Belnotro.DesignCenter.Properties.Resources.expand_all;
            }
            else
            {
                _collapseAllCheckBox.Image = global::Belnotro.DesignCenter.Properties.Resources.collapse_all;
            }
        }

        /// <summary>
        /// Hides or shows every top-level component when the box differs from the stored state,
        /// then picks the icon that matches the box.
        /// </summary>
        private void _visibleCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            if (_allInvisible != _visibleCheckBox.Checked)
            {
                this._allInvisible = _visibleCheckBox.Checked;
                foreach (FPComponent child in _components)
                {
                    if (child.GroupID == Guid.Empty)
                    {
                        child.ContentControl.Invisible = this._allInvisible;
                    }
                }
            }

            if (_visibleCheckBox.Checked)
            {
                _visibleCheckBox.Image = global::Belnotro.DesignCenter.Properties.Resources.invisible;
            }
            else
            {
                _visibleCheckBox.Image = global::Belnotro.DesignCenter.Properties.Resources.visible;
            }
        }

        private void _lockCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            if (_allLocked != _lockCheckBox.Checked)
            {
                this._allLocked = _lockCheckBox.Checked;

                // When locking changes the collapse box's state, its `CheckedChanged` handler runs
                // before `_allTrulyLocked` is updated below. That handler therefore still sees the
                // old value and collapses the components; updating `_allTrulyLocked` first would
                // make it skip the collapse.
                if (_allLocked)
                {
                    _collapseAllCheckBox.Checked = true;
                    _collapseAllCheckBox.Enabled = false;
                }
                else
                {
                    _collapseAllCheckBox.Enabled = true;
                }

                // While `_isSelfUpdating` is set, `CheckComponentsState` does not recount as each
                // component is locked or unlocked; layout is suspended for the whole loop.
                this._isSelfUpdating = true;
                _allTrulyLocked = _allLocked;
                this._contentPanel.SuspendControlsLayout();
                foreach (FPComponent child in _components)
                {
                    if (child.GroupID == Guid.Empty)
                    {
                        child.ContentControl.Locked = this._allLocked;
                    }
                }
                this._contentPanel.ResumeControlsLayout();
                
                this._isSelfUpdating = false;
            }

            if (_lockCheckBox.Checked)
            {
                _lockCheckBox.Image = global::Belnotro.DesignCenter.Properties.Resources.locked;
            }
            else
            {
                _lockCheckBox.Image = global::Belnotro.DesignCenter.Properties.Resources.unlocked;
            }
        }

        /// <summary>
        /// The selected item must be a `GenericItem&lt;string, DesignControl.Sort&gt;`, since
        /// `item` is used without a null check. A `Sort` value with no case keeps the previous
        /// comparison, but `_currentSort` is still updated before the content is resorted.
        /// </summary>
        private void _sortComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            GenericItem<string, DesignControl.Sort> item = _sortComboBox.SelectedItem as GenericItem<string, DesignControl.Sort>;
            switch (item.Value)
            {
                case DesignControl.Sort.Depth:
                    _comparison = _compareByDepth;
                    break;
                case DesignControl.Sort.Name:
                    _comparison = _compareByName;
                    break;
                case DesignControl.Sort.Component:
                    _comparison = _compareByComponent;
                    break;
                case DesignControl.Sort.TimeIn:
                    _comparison = _compareByTimeIn;
                    break;
            }
            _currentSort = item.Value;
            SortContent();
        }

        // Every time a change is made to any reguardless of its state switch
        // goes through all of the loaded components to update its state
        internal void CheckComponentsState()
        {
            // Counts the top-level components that have a content control. For each of lock,
            // visible and collapse: none set unchecks the box, all set checks it, and a mix leaves
            // the box as it was.
            if (!_isSelfUpdating)
            {
                int locks = 0;
                int invisible = 0;
                int collapsed = 0;
                int count = 0;
                foreach (FPComponent child in _components)
                {
                    if (child.ContentControl != null && child.GroupID == Guid.Empty)
                    {
                        count++;
                        if (child.ContentControl.Locked) { locks++; }
                        if (child.ContentControl.Invisible) { invisible++; }
                        if (child.ContentControl.Collapsed) { collapsed++; }
                    }
                }

                // `_allLocked` follows the box, while `_allTrulyLocked` is true only when every
                // counted component is locked. Example: three components with two locked is a mix,
                // so the box keeps its state, `_allTrulyLocked` is false and collapse-all stays
                // enabled. With no components, `count` and `locks` are both 0 and this first
                // branch clears everything.
                if (locks == 0)
                {
                    _allLocked = false;
                    _allTrulyLocked = false;
                    _lockCheckBox.Checked = false;
                    _collapseAllCheckBox.Enabled = true;
                }
                else if (locks == count)
                {
                    // Each stored flag is set before its box's `Checked`, so the box's handler
                    // finds them equal and only swaps the icon instead of reapplying the state to
                    // every component.
                    _allLocked = true;
                    _lockCheckBox.Checked = true;
                    _allTrulyLocked = true;
                    _collapseAllCheckBox.Enabled = false;
                }
                else
                {
                    _allTrulyLocked = false;
                    _collapseAllCheckBox.Enabled = true;
                }

                if (invisible == 0)
                {
                    _allInvisible = false;
                    _visibleCheckBox.Checked = false;
                }
                else if (invisible == count)
                {
                    this._allInvisible = true;
                    _visibleCheckBox.Checked = true;
                }

                if (collapsed == 0)
                {
                    this._allCollapsed = false;
                    _collapseAllCheckBox.Checked = false;
                }
                else if (collapsed == count)
                {
                    this._allCollapsed = true;
                    _collapseAllCheckBox.Checked = true;
                }
            }
        }
        #endregion Separation Functions

        #region Control_DragDrop

        /// <summary>
        /// Converts the screen drop point into editor coordinates by subtracting the editor's
        /// screen origin and scaling by `Size.Width` over `ActualSize.Width`; the same factor is
        /// used for both axes. Example: origin (100,200), drop at (300,260), widths 800 and 400
        /// give a factor of 2 and a paste at (400,120).
        /// </summary>
        private void Control_DragDrop(object sender, DragEventArgs e)
        {
            Point location = _pageEditor.PointToScreen(new Point(0, 0));
            Double factor;
            factor = (Double)(_pageEditor.Size.Width) / (Double)(_pageEditor.ActualSize.Width);
            Paste(e.Data, new Point(Convert.ToInt32((e.X - location.X) * factor), Convert.ToInt32((e.Y - location.Y) * factor)), false);
        }

        #endregion Control_DragDrop

        #region Control_DragEnter

        /// <summary>
        /// Offers Copy for text, for file lists containing a widget-type or .txt file, for web file
        /// or story drops, for component IDs, or for anything `ApplicationManager` accepts for
        /// pasting. Otherwise the effect is left unchanged.
        /// </summary>
        private void Control_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.Text, true))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                // Convert the object into a string array
                string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
                // Filter out non-widget files
                string _filters = FileFilters.Values(FileFilter.Widget);
                foreach (string file in files)
                {
                    // The lowercased extension is tested as a substring of the whole filter
                    // string. The .txt test ignores case, and a file that does not match falls
                    // back to the paste check without ending the loop.
                    if (_filters.Contains(Path.GetExtension(file.ToLower())) || file.EndsWith(".txt", StringComparison.CurrentCultureIgnoreCase))
                    {
                        e.Effect = DragDropEffects.Copy;
                        break;
                    }
                    else if (ApplicationManager.IsPasteAllowed(e.Data))
                    {
                        e.Effect = DragDropEffects.Copy;
                    }
                }
            }
            else if (e.Data.GetDataPresent("WebFileDrop") ||
                e.Data.GetDataPresent("WebStoryDrop") ||
                e.Data.GetDataPresent("FPComponentIDs"))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else if (ApplicationManager.IsPasteAllowed(e.Data))
            {
                e.Effect = DragDropEffects.Copy;
            }         
        }

        #endregion Control_DragEnter

        #region Control_DragDrop

        /// <summary>
        /// Does nothing in edit mode. Delete is tested before the Ctrl keys, so Ctrl+Delete also
        /// deletes.
        /// </summary>
        private void Control_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (_editMode)
                return;

            if (e.KeyCode == Keys.Delete)
            {
                Delete();
            }
            else if (e.Control)
            {
                // Ctrl+B and Ctrl+W are accepted but do nothing here. Ctrl+G groups and
                // Ctrl+Shift+G ungroups.
                switch (e.KeyCode)
                {
                    case Keys.B:
                        break;
                    case Keys.W:
                        break;
                    case Keys.G:
                        {
                            if (e.Shift)
                                Ungroup();
                            else
                                Group();
                        }
                        break;
                    case Keys.X:
                        Cut();
                        break;
                    case Keys.C:
                        Copy();
                        break;
                    case Keys.V:
                        Paste();
                        break;
                    case Keys.A:
                        SelectAll();
                        break;
                }
            }
        }

        /// <summary>
        /// Tab pressed with no mouse button down moves focus from the scrollbar into the list: to
        /// the last selected component's control, or else to the control after `_contentPanel` in
        /// tab order.
        /// </summary>
        private void IAVerticalScrollBar_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Tab && MouseButtons == 0)
            {
                if (_selectedComponents.Count > 0)
                {
                    _selectedComponents[_selectedComponents.Count - 1].ContentControl.Focus();
                }
                else
                {
                    GetNextControl(_contentPanel, true).Focus();
                }
            }            
        }

        /// <summary>
        /// Does nothing when nothing is selected or a reorder or delete is running. This handler
        /// works with `dummyTextBox_PreviewKeyDown`, which sets `_isDeactivating` when Tab is
        /// pressed.
        /// </summary>
        private void dummyTextBox_Enter(object sender, System.EventArgs e)
        {
            if (_selectedComponents.Count == 0 || _isReordering || IsDeleting)
                return;

            // When `_isDeactivating` is set and a control is remembered, focus returns to that
            // control and a Tab is sent so focus moves on from it. The flag and the control are
            // then cleared.
            if (_isDeactivating && _deactivatedControl != null)
            {
                _isDeactivating = false;
                _deactivatedControl.Focus();
                SendKeys.Send("{TAB}");
                _deactivatedControl = null;
                return;
            }
            // With no remembered control, focus goes to the first content control, if there is
            // one.
            if (_deactivatedControl == null && _contentPanel.ContentControls.Count > 0)
            {
                _contentPanel.ContentControls[0].Focus();
            }
        }

        private void dummyTextBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Tab with a remembered control marks the deactivation and refocuses that control. Any
            // other key goes through the normal shortcut handling, which does not use the sender
            // it is given.
            if (e.KeyCode == Keys.Tab && _deactivatedControl != null)
            {
                _isDeactivating = true;
                _deactivatedControl.Focus();
            }
            else
            {
                Control_PreviewKeyDown(_deactivatedControl, e);
            }
        }
        #endregion Control_DragEnter

        #region _pageEditor_MouseDown

        private void _pageEditor_MouseDown(object sender, MouseEventArgs e)
        {
            // A right-click stores its location for a later paste and opens the context menu at
            // that point relative to the clicked control.
            if (e.Button == MouseButtons.Right)
            {
                _pendingPasteLocation = e.Location;
                _contextMenu.Show(sender as Control, _pendingPasteLocation);
            }
        }

        #endregion _pageEditor_MouseDown

        #region _contextMenu_Opening

        private void _contextMenu_Opening(object sender, CancelEventArgs e)
        {
            // The save-as-model and preview items, with their separators, appear only when the
            // menu was opened from the page editor.
            _savePageAsModelMenuItem.Visible = _saveAsSeparator.Visible = _previewMenuItem.Visible = _previewSeparator.Visible = _contextMenu.SourceControl is PageEditorControl;

            int selectionCount = _selectedComponents.Count;
            // `groupable` means the selection is not empty and no selected component belongs to a
            // group. `nonGroupCount` counts selected components based on
            // `DefaultGroupComponentId`, stopping at 2; the loop breaks early once both values are
            // settled.
            bool groupable = selectionCount > 0;
            int nonGroupCount = 0;
            if (selectionCount > 0)
            {
                foreach (FPComponent component in _selectedComponents)
                {
                    if (nonGroupCount < 2 && component.Base.ID == DomainConstants.DefaultGroupComponentId)
                    {
                        nonGroupCount++;
                        if (!groupable && nonGroupCount > 1)
                            break;
                    }
                    if (groupable && component.GroupID != Guid.Empty)
                    {
                        groupable = false;
                        if (nonGroupCount > 1)
                            break;
                    }
                }
            }

            _cutMenuItem.Enabled = _copyMenuItem.Enabled = _deleteMenuItem.Enabled = _alignMenuItem.Enabled = _centerMenuItem.Enabled = _depthToolStripMenuItem.Enabled = groupable;
            // Distribute needs at least three grouping-free components.
            _distributeMenuItem.Enabled = (groupable && _selectedComponents.Count > 2);
            _pasteMenuItem.Enabled = IsPasteAllowed;
            // Rename appears only for a single selection when the menu comes from a content
            // control.
            _renameMenuItem.Visible = _toolStripSeparator3.Visible = (_selectedComponents.Count == 1 && _contextMenu.SourceControl is ContentControl);

            if (groupable)
            {
                _alignMenuItem.DropDown = _alignContextMenuStrip;
                _depthToolStripMenuItem.DropDown = _bringToFrontContextMenuStrip;
            }
            else
            {
                _alignMenuItem.DropDown = null;
                _depthToolStripMenuItem.DropDown = null;
            }
            if (groupable && _selectedComponents.Count > 2)
            {
                _distributeMenuItem.DropDown = _distributeContextMenuStrip;
            }
            else
            {
                _distributeMenuItem.DropDown = null;
            }

            // Example: three selected components with empty `GroupID`, one based on
            // `DefaultGroupComponentId`, give `nonGroupCount` 1 and `groupable` true. That enables
            // grouping with "Add to Group" active and ungroup on, but leaves convert-to-graphic
            // off because more than one component is selected.
            if (nonGroupCount > 0 || (groupable && _selectedComponents.Count > 1))
            {
                _groupingMenuItem.Enabled = true;
                _groupingMenuItem.DropDown = _groupingContextMenuStrip;
                _convertToGraphicMenuItem.Enabled = (_selectedComponents.Count == 1) && (nonGroupCount == 1);
                // Two or more group components can't be grouped further, so Group is shown but
                // disabled.
                if (nonGroupCount > 1)
                {
                    _groupMenuItem.Text = "Group";
                    _groupMenuItem.Enabled = false;
                }
                else if (nonGroupCount == 1)
                {
                    if (groupable && _selectedComponents.Count > 1)
                    {
                        _groupMenuItem.Text = "Add to Group";
                        _groupMenuItem.Enabled = true;
                    }
                    else
                    {
                        _groupMenuItem.Text = "Group";
                        _groupMenuItem.Enabled = false;
                    }
                }
                else
                {
                    _groupMenuItem.Text = "Group";
                    _groupMenuItem.Enabled = true;
                }
                _ungroupMenuItem.Enabled = nonGroupCount > 0;
            }
            else
            {
                _groupingMenuItem.Enabled = false;
                _groupingMenuItem.DropDown = null;
            }
        }

        #endregion _contextMenu_Opening

        #region Context Menu Handlers
        // Cut
        private void cutMenuItem_Click(object sender, System.EventArgs e)
        {
            // The Cut item and the Ctrl+X shortcut both run `Cut`.
            Cut();
        }

        // Copy
        private void copyMenuItem_Click(object sender, System.EventArgs e)
        {
            Copy();
        }

        // Paste
        private void pasteMenuItem_Click(object sender, System.EventArgs e)
        {
            // Both paste menu items run the same parameterless `Paste`, unlike a drag-drop, which
            // pastes at a computed point.
            Paste();
        }

        // Paste
        private void _pasteToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            Paste();
        }

        // Delete
        private void deleteMenuItem_Click(object sender, System.EventArgs e)
        {
            // The Delete item and the Delete key both run `Delete`.
            Delete();
        }
        #endregion Context Menu Handlers

        #region Header Clicks
        private void _contentPanel_Click(object sender, EventArgs e)
        {
            // A click on the panel background clears the selection.
            DeselectAll(true);
        }
        #endregion Header Clicks
    }
}
