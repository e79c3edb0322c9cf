/*
 * Handles the undo/redo replay commands that rebuild, group, ungroup and update components from
 * XML, and also the Cut, Copy, Paste and Select All actions with the checks that enable them. The
 * replay methods and Paste share several pieces of state: _multiSelection, _selectionCounter,
 * _reorderCounter and the _tempComponents list. Parsed components are sorted with
 * _componentComparison and then reversed. After that they are either handed to
 * LoadTempComponents(null) at once, or one AS_LoadFont call is issued per distinct font, with
 * _fontLoadCounter set to that count. Copy puts component XML on the clipboard under FPComponents.
 * Paste reads that XML back, renews the ids, renames duplicate labels, offsets the positions,
 * numbers z above _zIndex, records an InsertComponentCommand and writes the shifted XML back to
 * the clipboard.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using System.Data;
using System.Xml;
using System.IO;

using Belnotro.Domain.Management;
using Belnotro.DesignCenter.Management;
using Belnotro.DesignCenter.Model;
using Belnotro.UndoRedo;
using Belnotro.Utils;
using FenriVel.Domain.Framework.Model.Domain.Model;
using System.Drawing.Text;

namespace Belnotro.DesignCenter.View
{
	public partial class DesignControl : UserControl
	{
		#region Internal Methods
		/// <summary>
		/// Rebuilds components from serialized XML and may only run while UndoController is
		/// replaying; otherwise it throws InvalidOperationException. An empty array does nothing.
		/// An XML whose baseID matches no library base is skipped without error.
		/// </summary>
		internal void InsertComponent(string[] componentXmls)
		{
			if (!UndoController.InUndoRedo)
			{
				throw new System.InvalidOperationException("This method only valid for undo/redo operations.");
			}

			if (componentXmls == null)
			{
				throw new System.ArgumentNullException("componentXml");
			}
			else if (componentXmls.Length > 0)
			{
				DeselectAll(false);

				this.Busy = true;

				// Both counters start at the count minus one; for example, three XMLs give 2.
				_multiSelection = true;
				_selectionCounter = componentXmls.Length - 1;
				_reorderCounter = _selectionCounter;
				// The batch starts from an empty list, so LoadTempComponents sees only these
				// components.
				_tempComponents.Clear();

				// A single XmlDocument is reused; assigning InnerXml replaces the previous
				// component's content.
				XmlDocument xmlDoc = new XmlDocument();
				FPComponent tempComponent;
				FPComponentBase tempComponentBase;
				List<string> fonts = new List<string>();
				Property[] fontProperties;
				foreach (string xml in componentXmls)
				{
					xmlDoc.InnerXml = xml;
					// new Guid throws FormatException if the baseID attribute is not a valid GUID.
					tempComponentBase = GetBaseComponent(new Guid(xmlDoc.FirstChild.Attributes["baseID"].Value));
					if (tempComponentBase != null)
					{
						tempComponent = new FPComponent(tempComponentBase, xmlDoc.DocumentElement);

						fontProperties = tempComponent.GetAllProperties(DataType.Font);
						foreach (Property fontProperty in fontProperties)
						{
							// Empty values and repeats are skipped, so _fontLoadCounter below
							// equals the number of distinct font names.
							if (!string.IsNullOrEmpty(fontProperty.Value) && !fonts.Contains(fontProperty.Value))
							{
								fonts.Add(fontProperty.Value);
							}
						}

						_tempComponents.Add(tempComponent);
					}
				}
				// Sorted by _componentComparison and then reversed, the same ordering that Group,
				// UpdateComponentDepth and Paste use.
				_tempComponents.Sort(_componentComparison);
				_tempComponents.Reverse();

				if (fonts.Count > 0)
				{
					_fontLoadCounter = fonts.Count;
					foreach (string fontName in fonts)
					{
						_pageEditor.AS_LoadFont(fontName);
					}
				}
				else
				{
					LoadTempComponents(null);
				}
			}
		}

		/// <summary>
		/// Re-creates group components from XML during undo/redo only. Every existing component
		/// whose GroupID equals a recreated group's ID is gathered as a member. Members are taken
		/// off the content panel and locked before the groups load. Font properties are not scanned
		/// here, so loading starts immediately.
		/// </summary>
		internal void Group(string[] componentXmls)
		{
			if (!UndoController.InUndoRedo)
			{
				throw new InvalidOperationException("This method only valid for undo/redo operations.");
			}

			if (componentXmls == null)
			{
				throw new ArgumentNullException("componentXml");
			}
			else if (componentXmls.Length > 0)
			{
				DeselectAll(false);

				this.Busy = true;

				_multiSelection = true;
				_selectionCounter = componentXmls.Length - 1;
				_reorderCounter = _selectionCounter;
				_tempComponents.Clear();

				XmlDocument xmlDoc = new XmlDocument();
				FPComponent tempComponent;
				FPComponentBase tempComponentBase;
				List<ContentControl> groupMembers = new List<ContentControl>();
				foreach (string xml in componentXmls)
				{
					xmlDoc.InnerXml = xml;
					tempComponentBase = GetBaseComponent(new Guid(xmlDoc.FirstChild.Attributes["baseID"].Value));
					if (tempComponentBase != null)
					{
						tempComponent = new FPComponent(tempComponentBase, xmlDoc.DocumentElement);
						_tempComponents.Add(tempComponent);

						// Matching is by the ID read from the XML, so members must already carry
						// that group's ID in their GroupID.
						foreach (FPComponent component in _components)
						{
							if (component.GroupID == tempComponent.ID)
							{
								groupMembers.Add(component.ContentControl);
							}
						}
					}
				}

				_contentPanel.Remove(groupMembers);
				foreach (ContentControl control in groupMembers)
				{
					control.Locked = true;
				}

				_tempComponents.Sort(_componentComparison);
				_tempComponents.Reverse();
				LoadTempComponents(null);
			}
		}

		/// <summary>
		/// Reverses a grouping during undo/redo only. A null array throws
		/// ArgumentOutOfRangeException, not ArgumentNullException. Each XML is matched to an
		/// existing component by its root id attribute, and unknown ids are skipped.
		/// </summary>
		internal void Ungroup(string[] componentXmls)
		{
			if (!UndoController.InUndoRedo)
			{
				throw new System.InvalidOperationException("This method only valid for undo/redo operations.");
			}

			if (componentXmls == null)
			{
				throw new System.ArgumentOutOfRangeException("componentXmls", "componentXmls cannot be null");
			}
			else if (componentXmls.Length > 0)
			{
				List<FPComponent> groups = new List<FPComponent>(componentXmls.Length);
				List<ContentControl> triggers = new List<ContentControl>();
				List<ContentControl> members = new List<ContentControl>();

				XmlDocument xmlDoc = new XmlDocument();

				// Layout stays suspended while groups are deleted and members re-added, and
				// resumes only once both are done.
				_contentPanel.SuspendControlsLayout();

				FPComponent component;
				foreach (string xml in componentXmls)
				{
					xmlDoc.LoadXml(xml);
					component = GetComponent(new Guid(xmlDoc.DocumentElement.Attributes["id"].Value), _components);
					if (component != null)
					{
						groups.Add(component);
						triggers.Add(component.ContentControl);
						// The group control's children are collected and then detached, and every
						// component pointing at this group gets Guid.Empty as its GroupID.
						members.AddRange(component.ContentControl.Children);
						component.ContentControl.ClearChildren();
						foreach (FPComponent group in _components)
						{
							if (group.GroupID == component.ID)
							{
								group.GroupID = Guid.Empty;
							}
						}
					}
				}

				foreach (ContentControl member in members)
				{
					member.Locked = false;
				}

				// Children are detached before Delete(groups) runs; they are unlocked and put back
				// on the panel as top-level controls afterwards.
				Delete(groups);
				_contentPanel.AddRange(members.ToArray());

				_contentPanel.ResumeControlsLayout();

				OnContentChanged();
			}
		}

		/// <summary>
		/// Sets one named attribute; an unknown component id is ignored.
		/// </summary>
		internal void UpdateComponentAttribute(Guid componentID, string name, string value)
		{
			FPComponent component = GetComponent(componentID, _components);
			if (component != null)
			{
				component[name].Value = value;
			}
		}

		/// <summary>
		/// values must hold at least ten entries in this order: x, y, width, height, rotation,
		/// scaleX, scaleY, skewX, skewY, isFlipped. Fewer entries throw IndexOutOfRangeException.
		/// The model is updated first and the page editor is then given the same ten values.
		/// </summary>
		internal void UpdateComponentAppearance(Guid componentID, string[] values)
		{
			FPComponent component = GetComponent(componentID, _components);
			if (component != null)
			{
				// IsFlashCall is true for the span of the model writes and the editor call.
				this.IsFlashCall = true;
				component["x"].Value = values[0];
				component["y"].Value = values[1];
				component["width"].Value = values[2];
				component["height"].Value = values[3];
				component["rotation"].Value = values[4];
				component["scaleX"].Value = values[5];
				component["scaleY"].Value = values[6];
				component["skewX"].Value = values[7];
				component["skewY"].Value = values[8];
				component["isFlipped"].Value = values[9];

				_pageEditor.AS_UpdateAppearance(componentID.ToString(),
												values[0],
												values[1],
												values[2],
												values[3],
												values[4],
												values[5],
												values[6],
												values[7],
												values[8],
												values[9]
												);
				this.IsFlashCall = false;
			}
		}

		/// <summary>
		/// id and z are parallel arrays, and z must be at least as long as id. Only components that
		/// exist and have a z attribute are updated. ReorderControls runs once, after all z values
		/// are set.
		/// </summary>
		internal void UpdateComponentDepth(string[] id, string[] z)
		{
			if (id.Length > 0)
			{
				this.IsFlashCall = true;

				FPComponent component;
				FPAttribute zAttribute;
				List<FPComponent> components = new List<FPComponent>(id.Length);
				for (int i = 0; i < id.Length; i++)
				{
					component = GetComponent(new Guid(id[i]), _components);
					if (component != null)
					{
						zAttribute = component["z"];
						if (zAttribute!=null)
						{
							components.Add(component);
							zAttribute.Value = z[i];
						}
					}
				}
				ReorderControls();
				components.Sort(_componentComparison);
				components.Reverse();

				// Only the surviving components are sent to the editor, in sorted order. For
				// example, ids [A, B, C] where B is unknown produce two-entry arrays for A and C.
				// Reassigning the parameters leaves the caller's arrays untouched.
				id = new string[components.Count];
				z = new string[id.Length];

				for (int i = 0; i < id.Length; i++)
				{
					id[i] = components[i].ID.ToString();
					z[i] = components[i]["z"].Value;
				}
				_pageEditor.AS_UpdateComponentDepth(id, z);

				this.IsFlashCall = false;
			}
		}

		/// <summary>
		/// Replaces all values of the property found by group ID and name; an unknown component is
		/// ignored.
		/// </summary>
		internal void UpdateComponentProperty(Guid componentID, Guid groupID, string name, string[] values)
		{
			FPComponent component = GetComponent(componentID, _components);
			if (component != null)
			{
				Property property = component.GetProperty(groupID, name);
				property.Values = values;
			}
		}

		/// <summary>
		/// With add set, childGroup is inserted at index and the editor is resynchronised. For
		/// example, [g0, g1, g2] with n inserted at 1 becomes [g0, n, g1, g2]. The first loop
		/// deletes g1 and g2 from the editor, since n is not there yet. The second loop then
		/// creates n, g1 and g2 in order, so the editor's order matches the model. An unknown
		/// component or group is ignored.
		/// </summary>
		internal void UpdateComponentPropertyGroup(Guid componentID, Guid groupID, PropertyGroup childGroup, bool add, int index)
		{
			FPComponent component = GetComponent(componentID, _components);
			if (component != null)
			{
				PropertyGroup group = component.GetGroup(groupID);
				if (group != null)
				{
					if (add)
					{
						group.InsertGroup(index, childGroup);
						PropertyGroup[] groups = group.Groups;
						for (int i = index + 1; i < groups.Length; i++)
						{
							_pageEditor.AS_DeleteGroup(componentID, groups[i].ID);
						}
						for (int i = index; i < groups.Length; i++)
						{
							SendCreateGroup(componentID, groupID, groups[i]);
						}
					}
					else
					{
						// Removal is by the child's ID, both in the model and in the editor.
						group.RemoveGroup(childGroup.ID);
						_pageEditor.AS_DeleteGroup(componentID, childGroup.ID);
					}
				}
			}
		}

		/// <summary>
		/// A null effect removes whatever effect is stored for the given timing; otherwise timing
		/// is not used and the effect is added.
		/// </summary>
		internal void UpdateComponentEffect(Guid componentID, string timing, FPEffect effect)
		{
			FPComponent component = GetComponent(componentID, _components);
			if (component != null)
			{
				if (effect == null)
				{
					component.RemoveEffect(timing);
				}
				else
				{
					component.AddEffect(effect);
				}
			}
		}
		#endregion

		#region Public UI Event Methods
		#region Clipboard Update Methods
		/// <summary>
		/// True only when something is selected and no selected component belongs to a group.
		/// IsCopyAllowed and IsDeleteAllowed apply the same rule.
		/// </summary>
		public bool IsCutAllowed
		{
			get
			{
				if (_selectedComponents.Count > 0)
				{
					foreach (FPComponent component in _selectedComponents)
					{
						if (component.GroupID != Guid.Empty)
						{
							return false;
						}
					}
					return true;
				}
				return false;
			}
		}
		public bool IsCopyAllowed
		{
			get
			{
				if (_selectedComponents.Count > 0)
				{
					foreach (FPComponent component in _selectedComponents)
					{
						if (component.GroupID != Guid.Empty)
						{
							return false;
						}
					}
					return true;
				}
				return false;
			}
		}
		public bool IsPasteAllowed
		{
			get
			{
				System.Windows.Forms.IDataObject iData = System.Windows.Forms.Clipboard.GetDataObject();
				// Under Mono an empty clipboard gives no data object at all: nothing to paste.
				if (iData == null)
				{
					return false;
				}
				// Formats are checked in order, and the first one present decides the result,
				// except that a FileDrop returns only the outcome of its file scan.
				if (iData.GetDataPresent(FPComponents))
				{
					return true;
				}
				if (iData.GetDataPresent(System.Windows.Forms.DataFormats.Text))
				{
					return true;
				}
				if (iData.GetDataPresent(System.Windows.Forms.DataFormats.FileDrop))
				{
					string[] fileNames = (string[])iData.GetData(System.Windows.Forms.DataFormats.FileDrop);
					string graphicExtentions = FileFilters.Values(FileFilter.Graphic);
					foreach (string fileName in fileNames)
					{
						// graphicExtentions is one string, so this is a substring test of the
						// lower-cased extension, such as ".png", against the filter text; .txt
						// files also qualify.
						if (graphicExtentions.Contains(Path.GetExtension(fileName.ToLower())) || fileName.EndsWith(".txt", StringComparison.CurrentCultureIgnoreCase))
						{
							return true;
						}
					}
					return false;
				}
				if (iData.GetDataPresent("WebFileDrop"))
				{
					return true;
				}

				if (iData.GetDataPresent("WebStoryDrop"))
				{
					return true;
				}

				if (this.ApplicationManager.IsPasteAllowed(iData))
				{
					return true;
				}
				return false;
			}
		}
		public bool IsDeleteAllowed
		{
			get
			{
				if (_selectedComponents.Count > 0)
				{
					foreach (FPComponent component in _selectedComponents)
					{
						if (component.GroupID != Guid.Empty)
						{
							return false;
						}
					}
					return true;
				}
				return false;
			}
		}
		/// <summary>
		/// Returns a menu label, or null when grouping is not allowed. The result is null when
		/// nothing is selected, when any selected component is a group member, when more than one
		/// group is selected, or when no non-group component is selected. One group plus, for
		/// example, two shapes gives "Add to Group"; only non-group components gives "Group".
		/// </summary>
		public string IsGroupAllowed
		{
			get
			{
				if (_selectedComponents.Count > 0)
				{
					int groupCount = 0,
						otherCount = 0;
					foreach (FPComponent component in _selectedComponents)
					{
						if (component.GroupID != Guid.Empty)
						{
							return null;
						}
						else if (component.Base.ID == DomainConstants.DefaultGroupComponentId)
						{
							groupCount++;
							if (groupCount > 1)
							{
								return null;
							}
						}
						else
						{
							otherCount++;
						}
					}
					if (otherCount == 0)
					{
						return null;
					}
					else if (groupCount == 1)
					{
						return "Add to Group";
					}
					else
					{
						return "Group";
					}
				}
				return null;
			}
		}
		/// <summary>
		/// True when any selected component is a group; an empty selection gives false.
		/// </summary>
		public bool IsUngroupAllowed
		{
			get
			{
				foreach (FPComponent component in _selectedComponents)
				{
					if (component.Base.ID == DomainConstants.DefaultGroupComponentId)
					{
						return true;
					}
				}
				return false;
			}
		}
		#endregion

		#region Clipboard Event Methods
		/// <summary>
		/// Does nothing while deleting or when there are no components. Otherwise it leaves edit
		/// mode and selects every top-level component not yet selected, in the model, on its
		/// control and in the page editor. Selected group members are deselected here only on their
		/// control and in _selectedComponents.
		/// </summary>
		public void SelectAll()
		{
			if (!this.IsDeleting && _components.Count > 0)
			{
				this.EditMode = false;
				_deactivatedControl = null;

				foreach (FPComponent component in _components)
				{
					if (!component.ContentControl.Selected)
					{
						if (component.GroupID == System.Guid.Empty)
						{
							this.AddToSelectedComponents(component);
							component.ContentControl.Selected = true;
							_pageEditor.AS_AddToSelection(component.ID);
						}
					}
					else if (component.GroupID != System.Guid.Empty)
					{
						component.ContentControl.Selected = false;
						_selectedComponents.Remove(component);
					}
				}

				_formatControl.UpdateControls(_selectedComponents);
				_pageEditor.UpdateImage();
			}
		}

		/// <summary>
		/// Refused in edit mode or when IsCutAllowed is false.
		/// </summary>
		public bool Cut()
		{
			if (!_editMode && IsCutAllowed)
			{
				Cut(_selectedComponents);
				return true;
			}
			else
			{
				return false;
			}
		}
		/// <summary>
		/// Cut is Copy with a snapshot followed by Delete, wrapped in one compound undo step unless
		/// a replay is running or undo is paused. One component gives the label "Cut
		/// &lt;label&gt;"; several give "Cut Components".
		/// </summary>
		private void Cut(List<FPComponent> components)
		{
			if (components.Count > 0)
			{
				if (!this.InUndoRedo && !this.UndoRedoPaused)
				{
					if (components.Count > 1)
					{
						this.UndoController.BeginCompoundDo(new PageEditorCompoundUndo("Cut Components", this.NodeId));
					}
					else
					{
						this.UndoController.BeginCompoundDo(new PageEditorCompoundUndo(string.Format("Cut {0}", components[0].Base.Label), this.NodeId));
					}
				}
				Copy(components, true);
				// The list is copied so that adding group members does not grow the caller's list,
				// which may be _selectedComponents. Iterating over ToArray keeps the additions out
				// of the running loop.
				components = new List<FPComponent>(components);
				foreach (FPComponent component in components.ToArray())
				{
					if (component.Base.ID == DomainConstants.DefaultGroupComponentId)
					{
						foreach (ContentControl member in component.ContentControl.Children)
						{
							components.Add(member.Component);
						}
					}
				}
				Delete(components);
				if (!this.InUndoRedo && !this.UndoRedoPaused)
				{
					this.UndoController.EndCompoundDo();
				}
			}
		}

		/// <summary>
		/// Groups are expanded with their member components, so pasting restores both. Each used
		/// resource found in MemoryStorage under resources/&lt;id&gt; is written to ResourceCache.
		/// Every occurrence of the id text in the XML is then replaced with that local path, so the
		/// clipboard XML points at files on disk. Resources not found keep their ids.
		/// </summary>
		public void Copy(List<FPComponent> components, bool snapShot)
		{
			if (components.Count > 0)
			{
				components = new List<FPComponent>(components);
				foreach (FPComponent component in components.ToArray())
				{
					if (component.Base.ID == DomainConstants.DefaultGroupComponentId)
					{
						foreach (ContentControl member in component.ContentControl.Children)
						{
							components.Add(member.Component);
						}
					}
				}

				string localPath, clonePath;
				BinaryReference resource;
				List<string> componentXmls = new List<string>(components.Count);
				List<string> attachedResources;
				string componentXml;
				foreach (FPComponent component in components)
				{
					componentXml = component.Xml;
					attachedResources = component.GetUsedResources();

					foreach (string resourceID in attachedResources)
					{
						clonePath = Path.Combine("resources", resourceID);
						resource = MemoryStorage.Current[clonePath];
						if (resource != null)
						{
							localPath = Path.Combine(this.ResourceCache, resourceID);
							resource.CopyTo(localPath, true);
							componentXml = componentXml.Replace(resourceID, localPath);
						}
					}

					componentXmls.Add(componentXml);
				}
				System.Windows.Forms.IDataObject iData = new System.Windows.Forms.DataObject();
				iData.SetData(FPComponents, false, componentXmls.ToArray());
				// A snapshot is added only for a single component after expansion, so a group with
				// members never gets one.
				if (snapShot && components.Count == 1)
				{
					Bitmap snapShotImage = _pageEditor.AS_ComponentSnapshot(components[0].ID, false);
					if (snapShotImage != null)
					{
						iData.SetData(snapShotImage);
					}
				}
				// Passing false means the data is not kept on the clipboard after the application
				// exits.
				System.Windows.Forms.Clipboard.SetDataObject(iData, false);
			}
		}

		public bool Copy()
		{
			if (!_editMode && IsCopyAllowed)
			{
				Copy(_selectedComponents, true);
				return true;
			}
			else
			{
				return false;
			}
		}
		/// <summary>
		/// _emptyPoint marks "no location", which makes Paste use the preferred offset instead.
		/// </summary>
		public bool Paste()
		{
			if (!_editMode)
			{
				Paste(_emptyPoint);
				return true;
			}
			else
			{
				return false;
			}
		}
		/// <summary>
		/// The clipboard and data-object-only forms pass copy as true; the form with an explicit
		/// data object and location passes false. The flag decides whether a pasted image or
		/// dropped file is also copied back to the clipboard.
		/// </summary>
		public void Paste(Point location)
		{
			Paste(System.Windows.Forms.Clipboard.GetDataObject(), location, true);
		}
		public void Paste(System.Windows.Forms.IDataObject dataObj)
		{
			Paste(dataObj, _emptyPoint, true);
		}
		public void Paste(System.Windows.Forms.IDataObject dataObj, Point location)
		{
			this.Paste(dataObj, location, false);
		}
		public void Paste(System.Windows.Forms.IDataObject dataObj, Point location, bool copy)
		{
			// Lock to prevent drop being fired for the point of the Paste being fired, 
			// which leads to race conditions with the Components list
			lock (_pasteLock)
			{
				// A file list with no graphic or .txt file is forwarded to ApplicationManager and
				// returns here, before the model and busy checks.
				if (dataObj.GetDataPresent(System.Windows.Forms.DataFormats.FileDrop))
				{
					//look for graphic files based on their file extension. if it's a graphic allow the
					//paste to go on, else dump to app manager to see if it can deal with it.
					string[] fileNames = (string[])dataObj.GetData(System.Windows.Forms.DataFormats.FileDrop);
					string graphicExtentions = FileFilters.Values(FileFilter.Graphic);

					// We removed .swf from this list, so if you have a .swf file on your clipboard
					// and you hit Ctrl+V, nothing will happen; let's get them some Belnotro 
					// functionality modifying messages
					bool graphicFileFound = false;
					foreach (string fileName in fileNames)
					{
						if (graphicExtentions.Contains(Path.GetExtension(fileName.ToLower())) || fileName.EndsWith(".txt", StringComparison.CurrentCultureIgnoreCase))
						{
							graphicFileFound = true;
							break;
						}
					}

					if (!graphicFileFound)
					{
						//toss it over to the application manager for templates, belnotro comps
						this.ApplicationManager.SendCommand(SendCommand.Paste, dataObj);
						return;
					}
				}

				// The paste cannot run while the Model has not yet been initialized or the control is busy
				if ((this._model == null) || (this.Busy == true))
				{
					// Set these variables to be read when the Model has been initialized; meaning, after the file loads.
					if (this.LoadingModel == true)
					{
						// The request is kept only while the model is loading; otherwise a paste
						// arriving while busy or without a model is dropped.
						this._pendingPasteRequest = dataObj;
						this._pendingPasteLocation = location;
					}

					return;
				}

				// Ctrl + C is used for copying comps within the Design Center
				// If not a comp, (above) paste will execute a different section of code to determine what exactly the paste is for, if anything
				if (dataObj.GetDataPresent(FPComponents))
				{
					string[] componentXmls = (string[])dataObj.GetData(FPComponents, false);
					if (componentXmls != null && componentXmls.Length > 0)
					{
						// Several components get one "Paste Components" compound step here. A
						// single component opens its compound step in the loop, once its base
						// label is known.
						if (componentXmls.Length > 1 && !this.InUndoRedo && !this.UndoRedoPaused)
						{
							this.UndoController.BeginCompoundDo(new PageEditorCompoundUndo("Paste Components", this.NodeId));
						}

						this.Busy = true;

						DeselectAll(false);

						// Unlike the replay methods, a single component does not set
						// _multiSelection.
						_multiSelection = componentXmls.Length > 1;
						_selectionCounter = componentXmls.Length - 1;
						_reorderCounter = _selectionCounter;

						XmlDocument xmlDoc = new XmlDocument();
						FPComponentBase fpBase = null;
						List<string> fonts = new List<string>();
						List<FPComponent> tempComponents = new List<FPComponent>(componentXmls.Length);
						List<string> btwCompoundDoInsertArgs = new List<string>(componentXmls.Length);
						List<string> componentXmlsList = new List<string>(componentXmls.Length);
						Dictionary<Guid, Guid> idMappings = new Dictionary<Guid, Guid>();
						Guid oldId;
						// foreach component xmlStr within the "clipboard" do things which are described in the comments below
						foreach (string xmlStr in componentXmls)
						{
							xmlDoc.LoadXml(xmlStr);
							fpBase = GetBaseComponent(new Guid(xmlDoc.FirstChild.Attributes["baseID"].Value));

							// If the component is a component from the library, add it to the temperory component list
							if (fpBase != null)
							{
								if (componentXmls.Length == 1 && !this.InUndoRedo && !this.UndoRedoPaused)
								{
									// Component name is added in this compoundDo
									this.UndoController.BeginCompoundDo(new PageEditorCompoundUndo("Paste " + fpBase.Label, this.NodeId));
								}

								FPComponent newComponent = new FPComponent(fpBase, xmlDoc.DocumentElement);
								oldId = newComponent.ID;
								// Each pasted component gets a fresh ID. For groups, the
								// old-to-new mapping is kept so that members can be pointed at the
								// new group below.
								newComponent.RenewID();
								if (newComponent.Base.ID == DomainConstants.DefaultGroupComponentId)
								{
									idMappings.Add(oldId, newComponent.ID);
								}
								// Labels are checked against the existing components and against
								// this batch. For example, if "Logo" exists the paste becomes
								// "Copy of Logo", and if that also exists it becomes "Copy (2) of
								// Logo", then "Copy (3) of Logo".
								if (GetComponent(newComponent.Label, _components) != null || GetComponent(newComponent.Label, tempComponents) != null)
								{
									// If name exists we want to name it Copy of <name> or copy of <existing copy name>
									string copiesName;

									if (newComponent.Label.StartsWith("Copy of ", StringComparison.CurrentCultureIgnoreCase))
									{
										copiesName = newComponent.Label;
										// Substring(8) strips "Copy of ", and IndexOf(")") + 5
										// skips ") of ". Both reduce the label to its base name
										// before numbering. For example, pasting "Copy (2) of
										// Logo" starts again from "Copy of Logo".
										newComponent.Label = newComponent.Label.Substring(8);
									}
									else if (newComponent.Label.StartsWith("Copy (", StringComparison.CurrentCultureIgnoreCase) && newComponent.Label.Contains(") of "))
									{
										newComponent.Label = newComponent.Label.Substring(newComponent.Label.IndexOf(")") + 5);
										copiesName = "Copy of " + newComponent.Label;
									}
									else
									{
										copiesName = "Copy of " + newComponent.Label;
									}

									// Now name it Copy (2) of <existing copy name> etc.
									int copyNumber = 2;
									while (GetComponent(copiesName, _components) != null || GetComponent(copiesName, tempComponents) != null)
									{
										copiesName = "Copy (" + copyNumber++ + ") of " + newComponent.Label;
									}

									// Reset the labels
									newComponent.Label = copiesName;
									xmlDoc.DocumentElement.Attributes["label"].Value = copiesName;
								}

								// Collect the fonts used by this component
								Property[] fontProperties = newComponent.GetAllProperties(DataType.Font);
								foreach (Property fontProperty in fontProperties)
								{
									if (!string.IsNullOrEmpty(fontProperty.Value) && !fonts.Contains(fontProperty.Value))
									{
										fonts.Add(fontProperty.Value);
									}
								}

								tempComponents.Add(newComponent);
							}
						}

						// Calculate paste location
						Point offsetFromOriginal = Point.Empty;
						if (location.Equals(_emptyPoint))
						{
							// location's empty, use the offset from preferences (user specified)
							object obj = this.ApplicationManager.GetValue("UserPreferences.DefaultCopyPasteOffset");
							if (obj != null)
							{
								// The preference is unboxed as an int and used for both axes; for
								// example, 10 gives (10, 10). If it is missing, the offset stays
								// zero.
								offsetFromOriginal = new Point((int)obj, (int)obj);
							}
						}
						else
						{
							//location is specified, no need for offset, calculate which location should 
							//be equal to the top left corner of the composed image if called to be placed
							//in the specified drop location
							Rectangle bounds = Rectangle.Empty;
							foreach (FPComponent _tempComponent in tempComponents)
							{
								if (_tempComponent.IsVisual)
								{
									if (bounds.IsEmpty)
									{
										bounds = GetBounds(_tempComponent);
									}
									else
									{
										bounds = Rectangle.Union(bounds, GetBounds(_tempComponent));
									}
								}
							}
							// The union of all visual bounds is moved so that its top-left corner
							// lands on location. For example, bounds at (100, 50) with location
							// (300, 200) give an offset of (200, 150). With no visual components
							// the bounds stay empty, so the offset equals location.
							offsetFromOriginal = new Point(location.X - bounds.X, location.Y - bounds.Y);
						}

						// Sort by ZIndex
						tempComponents.Sort(_componentComparison);
						tempComponents.Reverse();

						// Components with appearance get consecutive z values above _zIndex; for
						// example, _zIndex 5 and three such components give 6, 7 and 8. x and y
						// are shifted by the offset, and int.Parse throws on a non-integer value.
						int newZ = _zIndex;
						for (int i = 0; i < tempComponents.Count; i++)
						{
							// Attach offset & append index to the component
							if (tempComponents[i].Base.HasAppearance)
							{
								newZ++;
								tempComponents[i]["z"].Value = newZ.ToString();
								tempComponents[i]["x"].Value = (int.Parse(tempComponents[i]["x"].Value) + offsetFromOriginal.X).ToString();
								tempComponents[i]["y"].Value = (int.Parse(tempComponents[i]["y"].Value) + offsetFromOriginal.Y).ToString();
							}
							if (tempComponents[i].GroupID != Guid.Empty)
							{
								// This lookup throws KeyNotFoundException unless the member's
								// group was pasted in the same batch.
								tempComponents[i].GroupID = idMappings[tempComponents[i].GroupID];
							}
							// The clipboard copy is taken before resources are rewritten, so it
							// keeps the file paths and the shifted positions. Pasting the same
							// clipboard again therefore offsets from this paste.
							componentXmlsList.Add(tempComponents[i].Xml);
							List<string> usedResources = tempComponents[i].GetUsedResources();
							if (usedResources.Count > 0)
							{
								string textResource;
								foreach (string resourceValue in usedResources)
								{
									// Check if resource exists
									if (File.Exists(resourceValue))
									{
										// Existing files are added as resources and their paths
										// replaced by the value AddResource returns. Paths to
										// missing files are blanked in the component.
										textResource = this.AddResource(resourceValue);
										tempComponents[i].ReplacePropertyValues(resourceValue, textResource);
									}
									else
									{
										//remove this value from component, do not add it to new resources, textcomps might replace this value
										tempComponents[i].ReplacePropertyValues(resourceValue, string.Empty);
									}
								}
							}
							btwCompoundDoInsertArgs.Add(tempComponents[i].Xml);
						}

						// Register Undo History object
						if (!this.InUndoRedo && !this.UndoRedoPaused)
						{
							// fpBase holds the last parsed base and names the step only when
							// exactly one XML was pasted. The command stores the XML with
							// resources rewritten, and any open compound step is closed
							// afterwards.
							InsertComponentCommand insertCommand = new InsertComponentCommand(string.Format("Paste {0}", componentXmls.Length == 1 && fpBase != null ? fpBase.Label : "Components"), this.NodeId, btwCompoundDoInsertArgs.ToArray());
							this.UndoController.Do(insertCommand);
							// If not CompoundDo ended, end it
							if (this.UndoController.InCompoundDo)
							{
								this.UndoController.EndCompoundDo();
							}
						}

						// Set paste components as temporary components
						_tempComponents.AddRange(tempComponents);

						// Add to system clipboard
						System.Windows.Forms.IDataObject iData = new System.Windows.Forms.DataObject();
						iData.SetData(FPComponents, false, componentXmlsList.ToArray());

						// Add snapshot only if it's a single component operation
						if (componentXmlsList.Count == 1)
						{
							// Check if image is available
							Image snapShot = dataObj.GetData(DataFormats.Bitmap) as Image;
							if (snapShot != null)
							{
								iData.SetData(snapShot);
							}
						}

						System.Windows.Forms.Clipboard.SetDataObject(iData, false);

						// Fetch the new fonts
						if (fonts.Count > 0)
						{
							_fontLoadCounter = fonts.Count;
							foreach (string fontName in fonts)
							{
								_pageEditor.AS_LoadFont(fontName);
							}
						}
						else
						{
							LoadTempComponents(null);
						}
					}
				}
				else if (dataObj.GetDataPresent(DataFormats.Text))
				{
					// Check if it's a text only operation
					this.InsertText(dataObj.GetData(DataFormats.Text) as string, location);
				}
				else if (dataObj.GetDataPresent(DataFormats.Bitmap))
				{
					//deal with copied system images
					//this test works for CTRL+V from flash player, but not sure for C# version of the app
					try
					{
						// If copy is set, a pasted image is also copied as a component, without a
						// snapshot. Any exception returns at once, which also skips the final
						// forward to ApplicationManager.
						FPComponent imageComponent = this.pasteImage(dataObj, location);
						if (copy && imageComponent != null)
						{
							List<FPComponent> components = new List<FPComponent>(1);
							components.Add(imageComponent);
							this.Copy(components, false);
						}
					}
					catch (Exception) { return; } //no image date in clipboard
				}
				//accept copied images, flash movies, and other resource
				else if (dataObj.GetDataPresent(DataFormats.FileDrop))
				{
					string[] fileNames = (string[])dataObj.GetData(DataFormats.FileDrop);
					string graphicExtentions = FileFilters.Values(FileFilter.Graphic);

					// We removed .swf from this list, so if you have a .swf file on your clipboard
					// and you hit Ctrl+V, nothing will happen; let's get them some Belnotro 
					// functionality modifying messages
					bool graphicFileFound = false;
					foreach (string fileName in fileNames)
					{
						if (graphicExtentions.Contains(Path.GetExtension(fileName.ToLower())) || fileName.EndsWith(".txt", StringComparison.CurrentCultureIgnoreCase))
						{
							graphicFileFound = true;
							break;
						}
					}

					if (!graphicFileFound)
					{
						//toss it over to the application manager for templates, belnotro comps
						this.ApplicationManager.SendCommand(SendCommand.Paste, dataObj);
						return;
					}

					// Non-graphic lists have already returned at the top, so reaching here means
					// at least one graphic or .txt file is present. Local files pass false as the
					// third argument; WebFileDrop passes true.
					this.DropFiles(fileNames, location, false, copy);

				}
				else if (dataObj.GetDataPresent("WebFileDrop"))
				{
					this.DropFiles((string[])dataObj.GetData("WebFileDrop"), location, true, copy);
				}
				else if (dataObj.GetDataPresent("FPComponentIDs"))
				{
					Guid[] ids = (Guid[])dataObj.GetData("FPComponentIDs");
					if (ids != null)
					{
						// For several ids, the multi-selection counters are set before each id is
						// inserted at the same location.
						if (ids.Length > 1)
						{
							_multiSelection = true;
							_selectionCounter = ids.Length - 1;
						}
						foreach (Guid _id in ids)
						{
							InsertComponent(_id, location);
						}
					}
				}

				// Pass the paste on to the application manager as well
				this.ApplicationManager.SendCommand(SendCommand.Paste, dataObj);
			}
		}
		#endregion
		#endregion
	}
}
