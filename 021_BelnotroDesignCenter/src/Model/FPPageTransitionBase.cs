/*
 * Wraps a PageTransition record and builds from its ControlXML a new PageTransition XML tree of
 * default property values. The constructor reads the first Controls element, makes an
 * FPComponentControl for each child and passes each to the recursive CreateProperties.
 * CreateProperties turns each control kind into nested PropertyGroup and Property elements, and
 * records FileBrowser properties in RequiredResources. Only after the controls array is stored is
 * an FPPageTransition built from this instance; it is then asked for duration, amount, direction
 * and shape properties to set the Has flags. Lookups by property name or id, and equality by ID,
 * use the stored controls and record.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Drawing;
using FenriVel.Domain.Framework.Model.Domain.Model;
using Belnotro.Utils.Grafx;

namespace Belnotro.DesignCenter.Model
{
	public class FPPageTransitionBase
	{
		/// <summary>
		/// Owner document for every node created here; nodes must come from it to be appended under
		/// _pageTransitionNode, which is itself never attached to this document.
		/// </summary>
		private XmlDocument _xmlDoc;
		private XmlNode _pageTransitionNode;
		private PageTransition _pageTransition;
		private FPPageTransition _fpPageTransition;
		/// <summary>
		/// Maps a FileBrowser control's Property to its "Filter" value; filled both by
		/// CreateProperties and by the constructor loop.
		/// </summary>
		private Dictionary<String, String> _requiredResources = new Dictionary<string, string>();
		private bool _hasFont;
		private Bitmap _icon;
		private bool _hasDuration = false;
		private bool _hasAmount = false;
		private bool _hasDirection = false;
		private Direction _directionType = Direction.None;
		private bool _hasShape = false;
		private FPComponentControl[] _controls;

		public FPPageTransitionBase(PageTransition pageTransition)
		{
			_pageTransition = pageTransition;

			XmlDocument pageTransitionDoc = new XmlDocument();
			pageTransitionDoc.LoadXml(_pageTransition.ControlXML);
			// XmlNodeList returns null for a missing index, so a ControlXML without any Controls
			// element makes the foreach below throw NullReferenceException.
			XmlNode controlsNode = pageTransitionDoc.GetElementsByTagName("Controls")[0];
			_xmlDoc = new XmlDocument();
			_pageTransitionNode = _xmlDoc.CreateElement("PageTransition");
			XmlAttribute pageTransitionId = _xmlDoc.CreateAttribute("id");
			// Both id and baseID are set to the same record ID.
			pageTransitionId.Value = _pageTransition.ID.ToString();
			_pageTransitionNode.Attributes.Append(pageTransitionId);
			pageTransitionId = _xmlDoc.CreateAttribute("baseID");
			pageTransitionId.Value = _pageTransition.ID.ToString();
			_pageTransitionNode.Attributes.Append(pageTransitionId);
			pageTransitionId = _xmlDoc.CreateAttribute("version");
			pageTransitionId.Value = pageTransition.PageTransitionVersion.ToString();
			_pageTransitionNode.Attributes.Append(pageTransitionId);
			// The returned group, named after the transition, is the parent that all generated
			// properties go under.
			XmlNode pageTransitionNodeClone = CreatePropertyGroup(_pageTransition.Name, _pageTransitionNode);
			List<FPComponentControl> controls = new List<FPComponentControl>();
			FPComponentControl control;

			foreach (XmlNode node in controlsNode.ChildNodes)
			{
				control = new FPComponentControl(node);
				controls.Add(control);
				// CreateProperties runs before the check below, so a FileBrowser marked Required
				// is already in the dictionary and keeps the filter set there.
				CreateProperties(control, pageTransitionNodeClone);
				// A FileBrowser with a Property and no Value counts as required even without a
				// Required flag; the ContainsKey test stops Add from throwing on a repeated
				// Property.
				if (control.Name.Equals("FileBrowser") &&
				    !String.IsNullOrEmpty(control.Property) &&
				    String.IsNullOrEmpty(control.Value) &&
				    !_requiredResources.ContainsKey(control.Property))
				{
					_requiredResources.Add(control.Property, control["Filter"]);
				}
			}

			_controls = controls.ToArray();
			// Built only once _controls is set.
			_fpPageTransition = new FPPageTransition(this);

			//Icon
			if (_pageTransition.Icon != null)
			{
				// GetBitmap keeps the source stream open, as GDI+ needs it for the bitmap's lifetime.
				_icon = ImageUtils.GetBitmap(_pageTransition.Icon.Resource);
			}
			else
			{
				_icon = DesignCenter.Properties.Resources.DefaultComponentIcon;
			}

			//Transition properties
			_hasDuration = (_fpPageTransition.GetProperty("duration") != null);
			_hasAmount = (_fpPageTransition.GetProperty("amount") != null);
			_hasDirection = (_fpPageTransition.GetProperty("direction") != null);
			_hasShape = (_fpPageTransition.GetProperty("shape") != null);
		}

		private XmlNode CreatePropertyGroup(String name, XmlNode parentNode)
		{
			// The group is appended before its attributes are set; attributes can be added to an
			// attached node just the same.
			XmlNode propertyGroup = _xmlDoc.CreateElement("PropertyGroup");
			parentNode.AppendChild(propertyGroup);

			XmlAttribute attribute = _xmlDoc.CreateAttribute("name");
			attribute.Value = name;
			propertyGroup.Attributes.Append(attribute);
			attribute = _xmlDoc.CreateAttribute("id");
			// A fresh GUID on every call, so two wrappers of the same record produce different
			// group ids.
			attribute.Value = Guid.NewGuid().ToString();
			propertyGroup.Attributes.Append(attribute);

			return propertyGroup;
		}

		private XmlNode CreateProperty(String name, DataType type, String value)
		{
			return CreateProperty(name, type, new String[] { value });
		}

		/// <summary>
		/// Each value gets its own Value element holding a CDATA section; an empty array gives a
		/// Property with no Value children.
		/// </summary>
		private XmlNode CreateProperty(String name, DataType type, String[] values)
		{
			XmlNode property = _xmlDoc.CreateElement("Property");
			XmlAttribute attribute = _xmlDoc.CreateAttribute("name");
			attribute.Value = name;
			property.Attributes.Append(attribute);
			attribute = _xmlDoc.CreateAttribute("type");
			attribute.Value = type.ToString();
			property.Attributes.Append(attribute);

			XmlNode valueNode;
			foreach (String value in values)
			{
				valueNode = _xmlDoc.CreateElement("Value");
				valueNode.AppendChild(_xmlDoc.CreateCDataSection(value));
				property.AppendChild(valueNode);
			}

			return property;
		}

		/// <summary>
		/// Recurses through container controls, adding PropertyGroup elements for them and Property
		/// elements for leaf controls under parentNode.
		/// </summary>
		private void CreateProperties(FPComponentControl control, XmlNode parentNode)
		{
			XmlNode node;
			String value;

			//Font
			if ("true".Equals(control["Font"]))
			{
				//Don't bother storing font information for top-level elements
				//because it is all that would exist
				if (parentNode.ParentNode.Name.Equals("Component"))
				{
					_hasFont = true;
					control["Font"] = "false";
				}

				// Every font attribute is written at most once per parent, so when several font
				// controls share a group the first one with a value wins.
				if (!String.IsNullOrEmpty(control["FBFontFamily"]) &&
				    !HasProperty("FBFontFamily", parentNode))
				{
					value = control["FBFontFamily"];
					//If the font in the xml is not in the flash fonts list use Folio Medium
					if (String.IsNullOrEmpty(value) ||
					    !FileManager.Current.FlashFonts.Contains(value))
					{
						value = "Folio Medium";
					}
					node = CreateProperty("FBFontFamily", DataType.Font, value);
					parentNode.AppendChild(node);
				}

				if (!String.IsNullOrEmpty(control["FBFontSize"]) &&
				    !HasProperty("FBFontSize", parentNode))
				{
					node = CreateProperty("FBFontSize", DataType.Number, control["FBFontSize"]);
					parentNode.AppendChild(node);
				}

				if (!String.IsNullOrEmpty(control["FBFontColor"]) &&
				    !HasProperty("FBFontColor", parentNode))
				{
					node = CreateProperty("FBFontColor", DataType.Color, control["FBFontColor"]);
					parentNode.AppendChild(node);
				}

				if (!String.IsNullOrEmpty(control["FBFontBold"]) &&
				    !HasProperty("FBFontBold", parentNode))
				{
					node = CreateProperty("FBFontBold", DataType.Boolean, control["FBFontBold"]);
					parentNode.AppendChild(node);
				}

				if (!String.IsNullOrEmpty(control["FBFontItalic"]) &&
				    !HasProperty("FBFontItalic", parentNode))
				{
					node = CreateProperty("FBFontItalic", DataType.Boolean, control["FBFontItalic"]);
					parentNode.AppendChild(node);
				}

				if (!String.IsNullOrEmpty(control["FBFontUnderline"]) &&
				    !HasProperty("FBFontUnderline", parentNode))
				{
					node = CreateProperty("FBFontUnderline", DataType.Boolean, control["FBFontUnderline"]);
					parentNode.AppendChild(node);
				}

				if (!String.IsNullOrEmpty(control["FBTextAlign"]) &&
				    !HasProperty("FBTextAlign", parentNode))
				{
					node = CreateProperty("FBTextAlign", DataType.Default, control["FBTextAlign"]);
					parentNode.AppendChild(node);
				}
			}

			//Required resources
			if (control.Name.Equals("FileBrowser") && !String.IsNullOrEmpty(control.Property) &&
			    "true".Equals(control["Required"], StringComparison.CurrentCultureIgnoreCase))
			{
				// A second Required FileBrowser with the same Property in the same transition
				// keeps a single entry, holding the filter of the last one seen.
				_requiredResources[control.Property] = control["Filter"];
			}

			//Collection Controls
			if (control.Name.Equals("CollectionControl") && 
			    control.Controls.Count > 0 && 
			    !String.IsNullOrEmpty(control.Property))
			{
				// Parse throws if MinOccurs is missing or not a number; zero or a negative count
				// creates no groups.
				Int32 minOccurs = Int32.Parse(control["MinOccurs"]);

				// Example: MinOccurs "2" with a Group template adds two PropertyGroups with the
				// same name, each filled from the template's children.
				if (control.Controls[0].Name.Equals("Group"))
				{
					XmlNode group;
					for (int i = 0; i < minOccurs; i++)
					{
						group = CreatePropertyGroup(control.Property, parentNode);
						foreach (FPComponentControl child in control.Controls[0].Controls)
						{
							CreateProperties(child, group);
						}
					}
				}
				else
				{
					// For a non-Group template only the first child is used, giving one Property
					// per group.
					XmlNode group;
					XmlNode childProperty;
					for (int i = 0; i < minOccurs; i++)
					{
						group = CreatePropertyGroup(control.Property, parentNode);
						childProperty = CreateProperty(
							control.Controls[0].Property,
							FPComponentBase.GetPropertyType(control.Controls[0]),
							control.Controls[0].Value);
						group.AppendChild(childProperty);
					}
				}
			}
			else if (control.Name.Equals("Group"))
			{
				XmlNode group;
				// With no Property, the group's children merge into parentNode, where HasProperty
				// drops repeated names.
				if (String.IsNullOrEmpty(control.Property))
				{
					//For the alignment/stage size case we don't want to come up with
					//a pseudo random group name so just use the parent node
					group = parentNode;
				}
				else
				{
					group = CreatePropertyGroup(control.Property, parentNode);
				}
				foreach (FPComponentControl child in control.Controls)
				{
					CreateProperties(child, group);
				}
			}
			else if (control.Name.Equals("TabControl"))
			{
				// Each tab page becomes a nested group; the tab pages themselves are not passed to
				// CreateProperties, only their children.
				XmlNode group = CreatePropertyGroup(control.Property, parentNode);
				XmlNode tab;
				foreach (FPComponentControl tabPage in control.Controls)
				{
					tab = CreatePropertyGroup(tabPage.Property, group);
					foreach (FPComponentControl child in tabPage.Controls)
					{
						CreateProperties(child, tab);
					}
				}
			}
			else if (control.Name.Equals("TreeView"))
			{
				// Only an empty group is added; the tree's child controls are not turned into
				// properties.
				XmlNode group = CreatePropertyGroup(control.Property, parentNode);
			}
			else if (control.Name.Equals("ButtonStateDialog"))
			{
				// Two levels of groups: one for the dialog, one per button, then the button's
				// controls as properties.
				XmlNode buttonGroup = CreatePropertyGroup(control.Property, parentNode);
				foreach (FPComponentControl button in control.Controls)
				{
					XmlNode buttonStateGroup = CreatePropertyGroup(button.Property, buttonGroup);
					foreach (FPComponentControl changeableProperty in button.Controls)
					{
						CreateProperties(changeableProperty, buttonStateGroup);
					}
				}
			}
			else if (control.Name.Equals("ChartEditor"))
			{
				// Two fixed properties with empty values; HasProperty is not checked here, so a
				// second ChartEditor in the same parent adds them again.
				XmlNode propertyNode = CreateProperty("FPDataSetID", DataType.DataSet, String.Empty);
				parentNode.AppendChild(propertyNode);
				propertyNode = CreateProperty("FPChartProperties", DataType.Default, String.Empty);
				parentNode.AppendChild(propertyNode);
			}
			else if (control.Name.Equals("SizeAndPosition"))
			{
				// Values come from the control's x, y, width and height attributes; names already
				// present in the parent are skipped.
				XmlNode propertyNode;
				if (!HasProperty("x", parentNode))
				{
					propertyNode = CreateProperty("x", DataType.Number, control["x"]);
					parentNode.AppendChild(propertyNode);
				}
				if (!HasProperty("y", parentNode))
				{
					propertyNode = CreateProperty("y", DataType.Number, control["y"]);
					parentNode.AppendChild(propertyNode);
				}
				if (!HasProperty("width", parentNode))
				{
					propertyNode = CreateProperty("width", DataType.Number, control["width"]);
					parentNode.AppendChild(propertyNode);
				}
				if (!HasProperty("height", parentNode))
				{
					propertyNode = CreateProperty("height", DataType.Number, control["height"]);
					parentNode.AppendChild(propertyNode);
				}
			}
			else if (!String.IsNullOrEmpty(control.Property))
			{
				if (!HasProperty(control.Property, parentNode))
				{
					// Example: a Value of "a,b" gives two Value elements; a null Value goes to the
					// single-value branch.
					if (control.Name.Equals("MultiSelectComboBox") && control.Value != null)
					{
						node = CreateProperty(
							control.Property,
							FPComponentBase.GetPropertyType(control),
							control.Value.Split(','));
					}
					else
					{
						node = CreateProperty(
							control.Property,
							FPComponentBase.GetPropertyType(control),
							control.Value);
					}

					parentNode.AppendChild(node);
				}
			}
		}

		/// <summary>
		/// Compares the name attribute of each direct child, case-sensitively; every child this
		/// class creates has one.
		/// </summary>
		private bool HasProperty(String name, XmlNode parentNode)
		{
			foreach (XmlNode node in parentNode.ChildNodes)
			{
				if (node.Attributes["name"].Value.Equals(name))
					return true;
			}

			return false;
		}

		public XmlNode Xml { get { return _pageTransitionNode; } }

		/// <summary>
		/// Returns the live dictionary, so changes made by callers alter this object's state.
		/// </summary>
		public Dictionary<string, string> RequiredResources { get { return _requiredResources; } }

		public PageTransition PageTransition { get { return _pageTransition; } }

		public FPPageTransition FPPageTransition { get { return _fpPageTransition; } }

		public Guid ID { get { return _pageTransition.ID; } }

		public String Name { get { return _pageTransition.Name; } }

		public String Label { get { return _pageTransition.Label; } }

		public bool HasFont { get { return _hasFont; } }

		public Bitmap Icon { get { return _icon; } }

		public bool HasDuration { get { return _hasDuration; } }

		public bool HasAmount { get { return _hasAmount; } }

		public bool HasDirection { get { return _hasDirection; } }

		public Direction DirectionType { get { return _directionType; } }

		public bool HasShape { get { return _hasShape; } }

		public FPComponentControl[] Controls { get { return _controls; } }

		/// <summary>
		/// Searches top-level controls only, not nested ones.
		/// </summary>
		public FPComponentControl GetControl(String property)
		{
			// A null property never matches; the first top-level match in array order is returned.
			foreach (FPComponentControl control in _controls)
			{
				if (property != null && property.Equals(control.Property))
					return control;
			}

			return null;
		}

		public FPComponentControl GetControl(Guid id)
		{
			FPComponentControl control;
			// Searches each top-level control's subtree in order and returns the first match.
			foreach (FPComponentControl parentControl in _controls)
			{
				control = GetControl(id, parentControl);
				if (control != null)
					return control;
			}

			return null;
		}

		/// <summary>
		/// Checks the control itself before its children, depth first.
		/// </summary>
		public FPComponentControl GetControl(Guid id, FPComponentControl control)
		{
			if (control.ID.Equals(id))
				return control;

			FPComponentControl childControl;
			foreach (FPComponentControl child in control.Controls)
			{
				childControl = GetControl(id, child);
				if (childControl != null)
					return childControl;
			}

			return null;
		}

		public override string ToString()
		{
			return this.Label;
		}

		public override bool Equals(object obj)
		{
			// Equality rests only on the record ID, so two wrappers built from the same record are
			// equal; GetHashCode uses the same ID to match.
			if (obj is FPPageTransitionBase)
				return ID.Equals(((FPPageTransitionBase)obj).ID);

			return false;
		}

		public override int GetHashCode()
		{
			return ID.GetHashCode();
		}

		public enum Direction
		{
			None,
			Corners,
			Sides,
			All,
			LeftRight,
			UpDown
		}
	}
}
