/*
 * Keeps the designer's component list, the page editor and the format panel in step while the user
 * orders, selects, imports, saves, lays out and deletes page components. Comparison methods give
 * sort orders for the content list (depth, name, component kind, start time). Selection methods
 * update the shared _selectedComponents list, each ContentControl's Selected flag and the format
 * control, and report changes to the page editor through its AS_ calls. Every layout edit (center,
 * align, distribute) first measures components with GetBounds. Each attribute write is preceded by
 * CS_StartKnownPropertyUpdate, and multi-component edits are wrapped in
 * BeginCompoundDo/EndCompoundDo. Deletion is recorded as one undo step that stores each
 * component's XML.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml;
using Belnotro.DesignCenter.Model;
using Belnotro.DesignCenter.Management;
using Belnotro.DesignCenter.PageEditor;
using Belnotro.Domain;
using Belnotro.Domain.Generic;
using Belnotro.Domain.Management;
using Belnotro.Media;
using UndoController = Belnotro.UndoRedo.UndoController;
using CompoundUndo = Belnotro.UndoRedo.CompoundUndo;
using Alignment = Belnotro.UIComponents.View.CustomControls.Alignment;
using FenriVel.Domain.Framework.Model.Domain.Model;

namespace Belnotro.DesignCenter.View
{
	public partial class DesignControl : UserControl
	{  
        /// <summary>
        /// Uses the components' own CompareTo first. Only when that ties and the component is
        /// non-visual are the labels compared, in reverse (c2 against c1), so tied non-visual items
        /// come out in descending label order while tied visual ones stay equal.
        /// </summary>
        private int CompareContentControlsByDepth(ContentControl c1, ContentControl c2)
        {
            //Order of components for Depth
            int result = c1.Component.CompareTo(c2.Component);
            if (result == 0 && !c1.Component.IsVisual)
                result = c2.Label.CompareTo(c1.Label);
            return result;
        }
        /// <summary>
        /// Sorts ascending by the component's own label and falls back to the component order when
        /// two labels match.
        /// </summary>
        private int CompareContentControlsByName(ContentControl c1, ContentControl c2)
        {
            //Order of components for Name
            //Label, Display Order
            int result = c1.Component.Label.CompareTo(c2.Component.Label);
            if(result == 0)
                result = c1.Component.CompareTo(c2.Component);
            return result;
        }
        /// <summary>
        /// Groups by the label of the component's Base, so all items of one kind sit together,
        /// ordered among themselves by the component order.
        /// </summary>
        private int CompareContentControlsByComponent(ContentControl c1, ContentControl c2)
        {
            //Order of components for Component
            //Component Label, Display Order
            int result = c1.Component.Base.Label.CompareTo(c2.Component.Base.Label);
            if(result == 0)
                result = c1.Component.CompareTo(c2.Component);
            return result;
        }
        /// <summary>
        /// Timed components always come before untimed ones. Two timed components compare by their
        /// parsed timeIn, then label, then component order; two untimed ones compare only by the
        /// control labels. For example, timeIn "1.5" against "2" gives -1.
        /// </summary>
        private int CompareContentControlsByTimeIn(ContentControl c1, ContentControl c2)
        {
            if (c1.Component.Base.HasTiming && c2.Component.Base.HasTiming)
            {
                // DecimalFormatInfo fixes the number format, so the stored text parses the same
                // under any UI culture; text that is not a number throws a FormatException here.
                decimal tc1 = decimal.Parse(c1.Component["timeIn"].Value, 
                    DecimalFormatInfo);
                decimal tc2 = decimal.Parse(c2.Component["timeIn"].Value, 
                    DecimalFormatInfo);
                int result = tc1.CompareTo(tc2);
                if (result == 0)
                    result = c1.Component.Label.CompareTo(c2.Component.Label);
                if (result == 0)
                    result = c1.Component.CompareTo(c2.Component);
                return result;
            }
            else if(c1.Component.Base.HasTiming && 
                !c2.Component.Base.HasTiming)
            {
                return -1;
            }
            else if (!c1.Component.Base.HasTiming && 
                c2.Component.Base.HasTiming)
            {
                return 1;
            }
            else //if both are not have timing
            {
                return c1.Label.CompareTo(c2.Label);
            }
        }
		internal void DepthCommand(ASFunction asFunction)
		{
			// _undoDepth is raised only for the span of this page editor call and lowered right
			// after it, so code that reads the flag sees true only while this depth function runs.
			_undoDepth = true;
			_pageEditor.CallFunction(asFunction, true);
			_undoDepth = false;
		}

		public void UpdateComponentsResources(string resourceName)
		{
			// A null or empty name matches nothing, so the loops are skipped entirely.
			if (!string.IsNullOrEmpty(resourceName))
			{
				foreach (FPComponent component in _components)
				{
					foreach (Property property in
						component.GetAllProperties(DataType.File))
					{
						// The match ignores case under the current culture. The same value is sent
						// back to the page editor for every File property that refers to the
						// resource, in every component.
						if (resourceName.Equals(property.Value, StringComparison.CurrentCultureIgnoreCase))
							_pageEditor.AS_UpdateComponentProperty(component.ID,
								property.ParentGroup.ID, property.Name, property.Value);
					}
				}
			}
		}

		public string AddResource(string resourceName, BinaryReference binary)
		{
			// The returned name is whatever the resource manager assigns, which may differ from
			// resourceName.
			return ApplicationManager.ResourceManager.AddResource(resourceName, binary);
		}

		public string AddResource(string resourceFile)
		{
			// A .bmp file is re-encoded as JPEG in memory and stored under its base name with a
			// .jpg extension, e.g. "C:\img\logo.bmp" becomes "logo.jpg".
			if(resourceFile.EndsWith(".bmp", StringComparison.CurrentCultureIgnoreCase))
			{
				BinaryReference binaryReference = ConvertBitmapToJpg(resourceFile);
				return AddResource(Path.GetFileNameWithoutExtension(resourceFile) + ".jpg",
					binaryReference);
			}
			else if (!resourceFile.EndsWith(".flv", StringComparison.CurrentCultureIgnoreCase) &&
				!string.IsNullOrEmpty(Path.GetExtension(resourceFile)) &&
				FileFilters.Values(FileFilter.Video).Contains(
				Path.GetExtension(resourceFile)))
			{
				// The temporary name is built only from the base name, so two sources named
				// clip.avi and clip.mov map to the same temporary clip.flv.
				string temporaryVideo = Path.Combine(FileManager.Current.TemporaryDirectory,
					Path.GetFileNameWithoutExtension(resourceFile) + ".flv");
				// A failed conversion returns null instead of a resource name, so callers must
				// handle null.
				if (AVTools.ConvertToFLV(resourceFile, temporaryVideo))
					return ApplicationManager.ResourceManager.AddResource(temporaryVideo);
				else
					return null;
			}

			return ApplicationManager.ResourceManager.AddResource(resourceFile);
		}

		/// <summary>
		/// Encodes the file into a new in-memory BinaryReference as PNG; the bitmap is disposed and
		/// the stream closed before the reference is returned.
		/// </summary>
		private BinaryReference ConvertBitmapToPng(string file)
		{
			BinaryReference reference = new BinaryReference(new byte[] { });
			Stream stream = reference.OpenStream(FileMode.Create, FileAccess.ReadWrite);
			Bitmap bitmap = new Bitmap(file);
			bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
			bitmap.Dispose();
			stream.Close();
			return reference;
		}

		/// <summary>
		/// Same steps as the PNG variant, but with the JPEG encoder; AddResource uses this for .bmp
		/// input.
		/// </summary>
		private BinaryReference ConvertBitmapToJpg(string file)
		{
			BinaryReference reference = new BinaryReference(new byte[] { });
			Stream stream = reference.OpenStream(FileMode.Create, FileAccess.ReadWrite);
			Bitmap bitmap = new Bitmap(file);
			bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Jpeg);
			bitmap.Dispose();
			stream.Close();
			return reference;
		}
		#region selection

		internal void ReplaceSelection(FPComponent component)
		{            
            // Selection changes are ignored while Delete is running, because Delete removes
            // selected components itself.
            if (IsDeleting) return;
            // Reselecting the only selected component returns before EditMode is reset, so
            // clicking it again keeps editing active.
            if(_selectedComponents.Count == 1 && _selectedComponents.Contains(component)) 
                return;
			EditMode = false;
			_deactivatedControl = null;
            // The target's own control is skipped here and set to selected again below, so its
            // Selected flag is not cleared and set again.
            foreach(FPComponent i in _selectedComponents)
                if(!i.Equals(component))
                    i.ContentControl.Selected = false;
			_selectedComponents.Clear();
			AddToSelectedComponents(component);
			component.ContentControl.Selected = true;
			_formatControl.UpdateControls(_selectedComponents);
			// The page editor is told only when IsFlashCall is false.
			if(!IsFlashCall)
				_pageEditor.AS_ReplaceSelection(component.ID);
			// Scrolls the list so the newly selected row is visible.
			_scrollablePanel.ScrollControlIntoView(component.ContentControl);
			_pageEditor.UpdateImage();            
		}

		internal void RefreshSelection()
		{
			// Pushes the current selection to the format control again without changing it.
			_formatControl.UpdateControls(_selectedComponents);
		}

        internal void SortContent()
		{
			// Sorts the top-level list first, then the child list inside each default group
			// component, then scrolls so the first selected row is visible again.
			_contentPanel.Sort();
            foreach (FPComponent component in _components)
            {
                if (component.Base.ID == DomainConstants.DefaultGroupComponentId)
                    component.ContentControl.Sort();
            }
            if (_selectedComponents.Count > 0)
                _scrollablePanel.ScrollControlIntoView(_selectedComponents[0].ContentControl);
        }

		private void AddToSelectedComponents(FPComponent component)
		{
			// Keeps the list free of duplicates; the first item added stays at index 0 and acts as
			// the anchor for range selection.
			if(!_selectedComponents.Contains(component))
				_selectedComponents.Add(component);
		}

		public void AddToSelection(FPComponent component)
		{
			// EditMode is cleared before the IsDeleting check, so even during a delete this call
			// leaves edit mode.
			EditMode = false;
            if (IsDeleting) return;
			_deactivatedControl = null;
			AddToSelectedComponents(component);
			component.ContentControl.Selected = true;
			_formatControl.UpdateControls(_selectedComponents);
			if(!IsFlashCall)
				_pageEditor.AS_AddToSelection(component.ID);
			_pageEditor.UpdateImage();
		}

		/// <summary>
		/// Selects a contiguous block by TabIndex between the anchor (_selectedComponents[0]) and
		/// the given component, inclusive, and deselects anything outside it. Anchor 3 and clicked
		/// 7 selects 3 to 7. If the two TabIndex values are equal, nothing changes.
		/// </summary>
		public void AddSelectionRange(FPComponent component)
		{
			EditMode = false;
            if (IsDeleting) return;
			// With nothing selected, the component simply becomes the first selection and
			// therefore the anchor.
			if(_selectedComponents.Count == 0)
				AddToSelection(component);
			else
			{
				int start, end;
				if (_selectedComponents[0].ContentControl.TabIndex <
					component.ContentControl.TabIndex)
				{
					start = _selectedComponents[0].ContentControl.TabIndex;
					end = component.ContentControl.TabIndex;
				}
				else if(_selectedComponents[0].ContentControl.TabIndex >
					component.ContentControl.TabIndex)
				{
					start = component.ContentControl.TabIndex;
					end = _selectedComponents[0].ContentControl.TabIndex;
				}
				else
					return;
				// Only the direct child controls of _contentPanel are visited. Unlike the
				// single-item methods, each change here is sent to the page editor whatever
				// IsFlashCall is.
				foreach (ContentControl contentControl in _contentPanel.Controls)
				{
					if(contentControl.TabIndex >= start &&
						contentControl.TabIndex <= end)
					{
						if(!contentControl.Selected)
						{
							AddToSelectedComponents(contentControl.Component);
							contentControl.Selected = true;
							_pageEditor.AS_AddToSelection(contentControl.Component.ID);
						}
					}
					else if(contentControl.Selected)
					{
						// The anchor lies inside the range, so it is never removed and stays at
						// index 0 for the next range click.
						_selectedComponents.Remove(contentControl.Component);
						contentControl.Selected = false;
						_pageEditor.AS_RemoveFromSelection(contentControl.Component.ID);
					}
				}
				_formatControl.UpdateControls(_selectedComponents);
				_pageEditor.UpdateImage();
			}
		}

		public void RemoveFromSelection(FPComponent component)
		{
			EditMode = false;
            if (IsDeleting) return;
			_selectedComponents.Remove(component);
			component.ContentControl.Selected = false;
			// Removing the last selected item falls through to DeselectAll(true), which also
			// resets the format control and deactivates the current control.
			if(_selectedComponents.Count > 0)
				_formatControl.UpdateControls(_selectedComponents);
			else
				DeselectAll(true);
			// When IsFlashCall is false and the selection became empty, the page editor receives
			// both AS_DeselectAll and this removal call.
			if(!IsFlashCall)
				_pageEditor.AS_RemoveFromSelection(component.ID);                    
		}

		public void DeselectAll(bool updateFormat)
		{
			EditMode = false;
            // During a delete, the local lists and flags are left alone for Delete to handle, but
            // the page editor is still told unless IsFlashCall is set.
            if (!IsDeleting)
            {
                foreach(FPComponent component in _selectedComponents)
                    component.ContentControl.Selected = false;
			    _selectedComponents.Clear();
			    if(updateFormat)
			    {
				    // Passing null clears the remembered control and moves focus away; the format
				    // control is then pushed behind other controls and emptied.
				    DeactivateControl(null);
				    _formatControl.SendToBack();
				    _formatControl.Reset();
			    }
            }
			if(!IsFlashCall)
				_pageEditor.AS_DeselectAll();
		}

		#endregion

		public void LoadFont(string fontFamily)
		{
			_pageEditor.AS_LoadFont(fontFamily);
		}        

		private List<string> GetUsedResources(List<FPComponent> components)
		{
			// Merges the resource names of all given components in first-seen order, without
			// duplicates, using case-sensitive string equality.
			List<string> usedResources = new List<string>();
			foreach (FPComponent component in components)
			{
				foreach (string resource in component.GetUsedResources())
				{
					if (!usedResources.Contains(resource))
						usedResources.Add(resource);
				}
			}
			return usedResources;
		}

		public bool Save()
		{
			// Returns false and changes nothing while no model is set or while a model is still
			// loading; otherwise it writes the resource list and the rebuilt page XML into the
			// model.
			if (_model != null && !LoadingModel)
			{
				_model.DefaultResourceNames = GetUsedResources(_components);
				_model.PageXML = GeneratePageXml(_model.PageXML, _components);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Rebuilds the page XML from the stored document. The root needs a Phase child, whose
		/// whole content is replaced by the current component XML.
		/// </summary>
		private string GeneratePageXml(string pageXml, List<FPComponent> components)
		{
			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.LoadXml(pageXml);
			XmlAttribute versionAttribute = xmlDocument.DocumentElement.Attributes["version"];
			if (versionAttribute == null)
			{
				versionAttribute = xmlDocument.CreateAttribute("version");
				versionAttribute.Value = "0.0.0.0";
				xmlDocument.DocumentElement.Attributes.Append(versionAttribute);
			}

            //Raised to 4.1.0.0, else stretching of scale components is broken
			if(new Version(versionAttribute.Value).Major < 5 && new Version(versionAttribute.Value).Minor == 0)
				versionAttribute.Value = "4.1.0.0";

			XmlNode phaseNode = xmlDocument.DocumentElement["Phase"];
			// The leading CRLF, and one after each component, put every component element on its
			// own line inside Phase.
			StringBuilder xmlBuilder = new StringBuilder("\r\n");
			foreach (FPComponent component in components)
			{
				xmlBuilder.Append(component.Xml + "\r\n");
			}
            phaseNode.InnerXml = xmlBuilder.ToString();
			return xmlDocument.OuterXml;
		}

		public string GeneratePageXml()
		{
			// Unlike Save, this does not check LoadingModel and leaves the model untouched; it
			// returns null when there is no model.
			if (_model != null)
				return GeneratePageXml(_model.PageXML, _components);
			return null;
		}

		internal void DeactivateControl(ContentControl control)
		{
			// Sets the _editMode field directly rather than the EditMode property, then gives
			// focus to the hidden dummyTextBox so the previously focused control loses focus.
			_deactivatedControl = control;
			_editMode = false;
			dummyTextBox.Focus();
		}

		public void Center()
		{
			// Moves the visual selected components as one block so their combined bounds are
			// centered on the page; non-visual components are neither measured nor moved.
			if (_selectedComponents.Count > 0)
			{
                BeginCompoundDo(_selectedComponents.Count > 1 ?
                    "Center Components" : "Center Component");
				// The page size is fixed at 800 by 600 here, whatever the page model holds.
				Size page = new Size(800, 600);
				Rectangle allBounds = Rectangle.Empty;
				Rectangle bounds;
				foreach (FPComponent component in _selectedComponents)
				{
					if (component.IsVisual)
					{
						bounds = GetBounds(component);
						if (allBounds.IsEmpty)
							allBounds = bounds;
						else
							allBounds = Rectangle.Union(allBounds, bounds);
					}
				}
                // For combined bounds (100,50,200,100): xOffset = 400 - 100 - 100 = 200 and
                // yOffset = 300 - 50 - 50 = 200. Math.Round rounds halves to the even neighbor.
                int xOffset = Convert.ToInt32(Math.Round((double)(page.Width / 2f -
					allBounds.Width / 2f - allBounds.X)));
                int yOffset = Convert.ToInt32(Math.Round((double)(page.Height / 2f -
					allBounds.Height / 2f - allBounds.Y)));
				foreach (FPComponent component in _selectedComponents)
				{
					if (component.IsVisual)
					{
                        // An axis whose offset is 0 is not written, so it creates no undo entry.
                        if (xOffset != 0)
                        {
                            CS_StartKnownPropertyUpdate(component.ID);
                            component["x"].Value =
                                (int.Parse(component["x"].Value) + xOffset).ToString();
                        }
                        if (yOffset != 0)
                        {
                            CS_StartKnownPropertyUpdate(component.ID);
                            component["y"].Value =
                                (int.Parse(component["y"].Value) + yOffset).ToString();
                        }
					}
				}
                EndCompoundDo();
			}
		}

		/// <summary>
		/// Aligns only visual components that are not in a group (GroupID is empty). A single
		/// component aligns to a fixed page position (left 10, center 400, right 790, top 10,
		/// middle 300, bottom 590); several components align to the matching edge or center of
		/// their combined extent.
		/// </summary>
		internal void Align(Alignment alignment)
		{
			if (_selectedComponents.Count > 0)
			{
				List<GenericItem<FPComponent, Rectangle>> components =
					new List<GenericItem<FPComponent, Rectangle>>(_selectedComponents.Count);
				foreach (FPComponent component in _selectedComponents)
				{
					if (component.IsVisual && component.GroupID == System.Guid.Empty)
						components.Add(new GenericItem<FPComponent, Rectangle>(
							component, GetBounds(component)));
				}
				// The compound undo step is opened only for more than one component, and closed
				// under the same condition at the end.
				if(components.Count > 1)
					BeginCompoundDo("Align Components");
				if (alignment == Alignment.Left)
				{
					int l0 = 10;
					if(components.Count > 1)
					{
						l0 = int.MaxValue;
						foreach (GenericItem<FPComponent, Rectangle> component in components)
							if (component.Value.X < l0)
								l0 = component.Value.X;
					}

					foreach (GenericItem<FPComponent, Rectangle> component in components)
					{
						FPAttribute x = component.Key["x"];
						// The term int.Parse(x) - bounds.X converts a target for the visible box
						// back into the stored x, because rotation and flipping make the two
						// differ. For bounds X 50, x 55 and l0 30, the new x is 35.
						int value = int.Parse(x.Value) - component.Value.X + l0;
						// Writing happens only when the text actually changes, so components that
						// are already aligned add no undo entries.
						if (!value.ToString().Equals(x.Value))
						{
                            CS_StartKnownPropertyUpdate(component.Key.ID);
                            x.Value = value.ToString();
						}
					}
				}
				else if (alignment == Alignment.HorizontalCenter)
				{
					int l0 = 400;
					if(components.Count > 1)
					{
						int l1 = int.MaxValue, l2 = int.MinValue;
						foreach (GenericItem<FPComponent, Rectangle> component in components)
						{
							if (component.Value.X < l1)
								l1 = component.Value.X;
							if (component.Value.X + component.Value.Width > l2)
								l2 = component.Value.X + component.Value.Width;
						}
						// Takes the midpoint of the combined horizontal span: for l1=100 and
						// l2=300, l0 is 200.
						l0 = (l2 - l1) / 2 + l1;
					}
					foreach (GenericItem<FPComponent, Rectangle> component in components)
					{
						FPAttribute x = component.Key["x"];
                        //Math.Round, not Math.Floor, so the center tool is not one pixel off in the horizontal axis
						int value = Convert.ToInt32(Math.Round((double)
							(l0 - component.Value.Width / 2f))) +
							(int.Parse(x.Value) - component.Value.X);
						if (!value.ToString().Equals(x.Value))
						{
                            CS_StartKnownPropertyUpdate(component.Key.ID);
                            x.Value = value.ToString();
						}
					}
				}
				else if (alignment == Alignment.Right)
				{
					// Right alignment puts each box's right edge on l0, which for several
					// components is the largest right edge.
					int l0 = 790;
					if(components.Count > 1)
					{
						l0 = int.MinValue;
						foreach (GenericItem<FPComponent, Rectangle> component in components)
							if (component.Value.X + component.Value.Width > l0)
								l0 = component.Value.X + component.Value.Width;
					}
					foreach (GenericItem<FPComponent, Rectangle> component in components)
					{
						FPAttribute x = component.Key["x"];
						int value = l0 - component.Value.Width +
							(int.Parse(x.Value) - component.Value.X);
						if (!value.ToString().Equals(x.Value))
						{
                            CS_StartKnownPropertyUpdate(component.Key.ID);
                            x.Value = value.ToString();
						}
					}
				}
				else if (alignment == Alignment.Top)
				{
					// Top uses the same steps as Left, applied to y and the bounds' Y.
					int l0 = 10;
					if(components.Count > 1)
					{
						l0 = int.MaxValue;
						foreach (GenericItem<FPComponent, Rectangle> component in components)
							if (component.Value.Y < l0)
								l0 = component.Value.Y;
					}
					foreach (GenericItem<FPComponent, Rectangle> component in components)
					{
						FPAttribute y = component.Key["y"];
						int value = int.Parse(y.Value) - component.Value.Y + l0;
						if (!value.ToString().Equals(y.Value))
						{
                            CS_StartKnownPropertyUpdate(component.Key.ID);
                            y.Value = value.ToString();
						}
					}
				}
				else if (alignment == Alignment.VerticalCenter)
				{
					int l0 = 300;
					if(components.Count > 1)
					{
						int l1 = int.MaxValue, l2 = int.MinValue;
						foreach (GenericItem<FPComponent, Rectangle> component in components)
						{
							if (component.Value.Y < l1)
								l1 = component.Value.Y;
							if (component.Value.Y + component.Value.Height > l2)
								l2 = component.Value.Y + component.Value.Height;
						}
						// Same midpoint rule as the horizontal center, but on the Y span.
						l0 = (l2 - l1) / 2 + l1;
					}
					foreach (GenericItem<FPComponent, Rectangle> component in components)
					{
						FPAttribute y = component.Key["y"];
						//Math.Round, not Math.Floor, so the center tool is not one pixel off in the vertical axis
						int value = Convert.ToInt32(Math.Round((double)
							(l0 - component.Value.Height / 2f))) +
							(int.Parse(y.Value) - component.Value.Y);
						if (!value.ToString().Equals(y.Value))
						{
							CS_StartKnownPropertyUpdate(component.Key.ID);
							y.Value = value.ToString();	
						}
					}
				}
				else if (alignment == Alignment.Bottom)
				{
					// Bottom puts each box's lower edge on the largest bottom edge, or on 590 for
					// a single component.
					int l0 = 590;
					if(components.Count > 1)
					{
						l0 = int.MinValue;
						foreach (GenericItem<FPComponent, Rectangle> component in components)
							if (component.Value.Y + component.Value.Height > l0)
								l0 = component.Value.Y + component.Value.Height;
					}
					foreach (GenericItem<FPComponent, Rectangle> component in components)
					{
						FPAttribute y = component.Key["y"];
						int value = l0 - component.Value.Height +
							(int.Parse(y.Value) - component.Value.Y);
						if (!value.ToString().Equals(y.Value))
						{
							CS_StartKnownPropertyUpdate(component.Key.ID);
							y.Value = value.ToString(); 
						}
					}
				}
				if(components.Count > 1)
					EndCompoundDo();
			}
		}

		/// <summary>
		/// Needs at least three visual components; grouped components are included here, unlike in
		/// Align. The first and last components keep their places, and the ones between get evenly
		/// spaced centers.
		/// </summary>
		internal void Distribute(Orientation orientation)
		{
			if (_selectedComponents.Count > 2)
			{
				List<GenericItem<FPComponent, Rectangle>> components =
					new List<GenericItem<FPComponent, Rectangle>>(_selectedComponents.Count);
				foreach (FPComponent component in _selectedComponents)
				{
					if (component.IsVisual)
						components.Add(new GenericItem<FPComponent, Rectangle>(
							component, GetBounds(component)));
				}
				// This return comes before BeginCompoundDo, so no undo step is opened when fewer
				// than three visual components are selected.
				if (components.Count < 3)
					return;
                BeginCompoundDo("Distribute Components");
				if (orientation == Orientation.Horizontal)
				{
					// Sorting is by the left edge while spacing is by centers, so the two end
					// components are chosen by leftmost and rightmost edge, not by outermost
					// center.
					components.Sort(SortHorizontal);
					Rectangle min = components[0].Value;
					Rectangle max = components[components.Count - 1].Value;
					int l0 = min.X + min.Width / 2;
					int l1 = max.X + max.Width / 2;
					// Integer division drops the remainder: end centers 0 and 100 with four
					// components give diff 33, so the inner centers go to 33 and 66.
					int diff = (l1 - l0) / (components.Count - 1);
					for (int i = 1; i < components.Count - 1; i++)
					{
						FPAttribute x = components[i].Key["x"];
						// For end centers 10 and 110 with three components, diff is 50 and the
						// middle component's center moves to 60, then converts back to x the same
						// way as in Align.
						int value = l0 + diff * i +
							(int.Parse(x.Value) - components[i].Value.X) -
							components[i].Value.Width / 2;
						if (!value.ToString().Equals(x.Value))
						{
                            CS_StartKnownPropertyUpdate(components[i].Key.ID);
                            x.Value = value.ToString();
						}
					}
				}
				else
				{
					components.Sort(SortVertical);
					Rectangle min = components[0].Value;
					Rectangle max = components[components.Count - 1].Value;
					int l0 = min.Y + min.Height / 2;
					int l1 = max.Y + max.Height / 2;
					int diff = (l1 - l0) / (components.Count - 1);
					for (int i = 1; i < components.Count - 1; i++)
					{
						FPAttribute y = components[i].Key["y"];
						int value = l0 + diff * i +
							(int.Parse(y.Value) - components[i].Value.Y)
							- components[i].Value.Height / 2;
						if (!value.ToString().Equals(y.Value))
						{
                            CS_StartKnownPropertyUpdate(components[i].Key.ID);
                            y.Value = value.ToString();
						}
					}
				}
                EndCompoundDo();
			}
		}

		/// <summary>
		/// Orders by the top edge only; equal tops compare as equal.
		/// </summary>
		private int SortVertical(GenericItem<FPComponent, Rectangle> comp1,
			GenericItem<FPComponent, Rectangle> comp2)
		{
		    return comp1.Value.Y.CompareTo(comp2.Value.Y);
		}

		private int SortHorizontal(GenericItem<FPComponent, Rectangle> comp1,
			GenericItem<FPComponent, Rectangle> comp2)
		{
		    return comp1.Value.X.CompareTo(comp2.Value.X);
		}

		/// <summary>
		/// Returns the axis-aligned box that a component visibly covers, built from its x, y,
		/// width, height, rotation, isFlipped and scaleX attributes. Missing or non-numeric values
		/// throw.
		/// </summary>
		private Rectangle GetBounds(FPComponent component)
		{
			Rectangle bounds = new Rectangle(int.Parse(component["x"].Value), 
				int.Parse(component["y"].Value), int.Parse(component["width"].Value),
				int.Parse(component["height"].Value));
			float rotation = float.Parse(component["rotation"].Value,
				DecimalFormatInfo);
			// Rotates a copy of the rectangle placed at the origin about its center, then shifts
			// the rotated shape so the chosen rotated corner lands on (x, y). Example: 100x50 at
			// 90° turns corner (0,0) into (75,-25), and the result is (x-50, y, 50, 100).
			if(rotation != 0 && rotation != 180)
			{
				// 1. Get the actual bounds for the current rotation
				GraphicsPath path = new GraphicsPath();
				path.AddRectangle(new RectangleF(0, 0, bounds.Width, bounds.Height));
				Matrix matrix = new Matrix();
				matrix.RotateAt(rotation, new PointF(bounds.Width / 2f, bounds.Height / 2f));
				path.Transform(matrix);
				matrix.Reset();
				RectangleF pathBounds = path.GetBounds();
				// For flipped components, rotated corner 1 (the original top-right) gives the y
				// shift, and also the x shift when scaleX is negative.
				if (!"0".Equals(component["isFlipped"].Value))
				{
					if (component["scaleX"].Value.StartsWith("-"))
						pathBounds.Offset(bounds.X - path.PathPoints[1].X,
							bounds.Y - path.PathPoints[1].Y);
					else
						pathBounds.Offset(bounds.X - path.PathPoints[0].X,
							bounds.Y - path.PathPoints[1].Y);
				}
				else
					pathBounds.Offset(bounds.X - path.PathPoints[0].X,
						bounds.Y - path.PathPoints[0].Y);
				path.Dispose();
				matrix.Dispose();
				bounds = Rectangle.Round(pathBounds);
			}
			else if (!"0".Equals(component["isFlipped"].Value))
			{
				int hOffset = 0, vOffset = 0;
				if (component["scaleX"].Value.StartsWith("-"))
					hOffset = bounds.Width * -1;
				else
					vOffset = bounds.Height * -1;
				if (rotation == 180)
					hOffset -= bounds.Width;
				bounds.Offset(hOffset, vOffset);
			}
			return bounds;
		}

		public bool Delete()
		{
	        // Does nothing and returns false while editing or when deletion is not allowed.
	        // Otherwise it returns true even if the selection is empty.
	        if(!_editMode && IsDeleteAllowed)
	        {
		        List<FPComponent> components = new List<FPComponent>(_selectedComponents.Count);
	            foreach(FPComponent component in _selectedComponents)
	            {
		            components.Add(component);
                    // Selecting a default group component also deletes every child control it
                    // contains.
                    if (component.Base.ID == DomainConstants.DefaultGroupComponentId)
                    {
                        foreach (ContentControl container in component.ContentControl.Children)
                        {
                            components.Add(container.Component);
                        }
                    }
	            }
				Delete(components);
				return true;
	        }
	        return false;
		}

		private void Delete(List<FPComponent> components)
		{
			// _deleteLock serializes deletes. The undo step is recorded only when neither
			// undo/redo replay nor a pause is active.
			lock(_deleteLock)
			{
				if (components.Count > 0)
				{
					List<string> deleteXmls = null;
					if (!InUndoRedo && !UndoRedoPaused)
					{
						if (components.Count > 1)
						{
							UndoController.BeginCompoundDo(new PageEditorCompoundUndo(
								"Delete Components", NodeId));
						}
						else
						{
							UndoController.BeginCompoundDo(new PageEditorCompoundUndo(
								string.Format("Delete {0}", components[0].Base.Label), NodeId));
						}
						// Each component's XML is captured before removal, so the
						// DeleteComponentCommand can recreate the components later.
						deleteXmls = new List<string>(components.Count);
					}

					// IsDeleting makes the selection methods return early while components and
					// controls are being torn down.
					IsDeleting = true;
					Busy = true;
					EditMode = false;
					_reorderCounter = components.Count - 1;
					FPComponent[] componentsAsArray = components.ToArray();
					List<ContentControl> contentControls =
						new List<ContentControl>(components.Count);
					foreach (FPComponent component in components)
					{
						if (deleteXmls != null)
							deleteXmls.Add(component.Xml);

						// _zIndex drops by one for each deleted component whose Base has an
						// appearance.
						if (component.Base.HasAppearance)
							_zIndex--;

						// Only ungrouped components have their controls removed from the content
						// panel directly.
						if(component.GroupID == System.Guid.Empty)
							contentControls.Add(component.ContentControl);
					}
					_contentPanel.Remove(contentControls);

					foreach (FPComponent component in components)
					{
						_components.Remove(component);
                        _pageEditor.AS_DestroyComponent(component.ID);
					}

					// Resources still used is computed after the components leave _components, so
					// a resource is deleted only when no remaining component refers to it.
					List<string> usedResources = GetUsedResources(_components);
					List<string> deletedResources = GetUsedResources(components);
					foreach (string resource in deletedResources)
					{
						if (!usedResources.Contains(resource))
							ApplicationManager.ResourceManager.DeleteResource(resource);
					}
                    // Selection cleanup and CleanUp run last, after the page editor has destroyed
                    // each component.
                    foreach (FPComponent component in componentsAsArray)
                    {
						_selectedComponents.Remove(component);
						component.CleanUp();
                    }
                    
					// IsDeleting is cleared before DeselectAll runs below, so that call really
					// clears the selection and the format control.
					IsDeleting = false;
					Busy = false;
					OnContentChanged();

					if (deleteXmls != null)
					{
						DeleteComponentCommand command = new DeleteComponentCommand(
							string.Format("Delete {0}", deleteXmls.Count > 1 ?
							"Components" : "Component"), NodeId, deleteXmls.ToArray());
						// The delete command is recorded inside the compound step opened above,
						// and the step is then closed.
						UndoController.Do(command);
						UndoController.EndCompoundDo();
					}
					DeselectAll(true);
					_pageEditor.UpdateImage();
				}
			}
		}

		internal void DeleteComponent(string[] componentXmls)
		{
			// Only allowed during undo/redo; any other caller gets an InvalidOperationException,
			// and a null array gets an ArgumentOutOfRangeException.
			if(!UndoController.InUndoRedo)
				throw new InvalidOperationException(
					"This method only valid for undo/redo operations.");
			if (componentXmls == null)
				throw new ArgumentOutOfRangeException("componentXmls",
					"componentXmls cannot be null");
			if(componentXmls.Length > 0)
			{
				List<FPComponent> deleted = new List<FPComponent>(componentXmls.Length);
				XmlDocument xmlDocument = new XmlDocument();
				// Each XML is loaded into the same document only to read its root id; ids with no
				// live component are skipped.
				foreach(string componentXml in componentXmls)
				{
					xmlDocument.LoadXml(componentXml);
					FPComponent fpComponent = GetComponent(
						new System.Guid(xmlDocument.DocumentElement.Attributes["id"].Value),
						_components);
					if (fpComponent != null)
						deleted.Add(fpComponent);
				}
				// Whether this delete records its own undo step depends on Delete's InUndoRedo and
				// UndoRedoPaused checks.
				Delete(deleted);
			}
		}
	}
}
