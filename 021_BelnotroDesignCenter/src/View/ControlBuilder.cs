/*
 * Turns a tree of FPComponentControl descriptions into FPControl widgets for either the Content or
 * the Format tab, reading string settings by key and converting them into typed properties. Group,
 * TabControl and TreeView entries recurse into their child descriptions, and each Group lays its
 * children out in one or two columns through CreateTableLayoutPanel. Every built control is
 * written back onto its description and receives common settings from it. Lookup helpers search
 * built controls by ID. DataBind walks the descriptions' PropertyBindings to register listeners
 * between controls, then pushes initial values in an order that handles dependencies first.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Belnotro.DesignCenter.Model;
using Belnotro.Domain.Generic;
using Belnotro.UIComponents.View.CustomControls;
using Orientation=System.Windows.Forms.Orientation;

namespace Belnotro.DesignCenter.View {
	/// <summary>
	/// Holds only static members; callers build with BuildControl, lay out with
	/// CreateTableLayoutPanel, find controls with the GetControlBy methods, and wire bindings with
	/// DataBind once controls exist.
	/// </summary>
	public class ControlBuilder {
		/// <summary>
		/// Chooses which set of description fields is used: ContentIndex, ContentColumnIndex and
		/// ContentControl for Content, or the matching Format fields for Format.
		/// </summary>
		public enum Tab { Content, Format }
		/// <summary>
		/// Matches BuildControl's signature so the ChartEditor case can re-run BuildControl through
		/// Invoke on the Manager's thread.
		/// </summary>
		private delegate FPControl BuildControlDelegate(FPComponentControl componentControl, Tab tab);

		/// <summary>
		/// Dispatches on the description's Name, and an unknown name leaves control null. Boolean
		/// settings are true only when the text equals "true" ignoring case, so a missing or other
		/// value gives false. Numeric settings are parsed only when non-empty, and malformed text
		/// throws out of this method.
		/// </summary>
		public static FPControl BuildControl(FPComponentControl componentControl, Tab tab) {
			FPControl control = null;
			switch (componentControl.Name) {
				case "TextBox":
					TextBoxControl textBoxControl = new TextBoxControl();
					textBoxControl.HasFont = "true".Equals(componentControl["Font"], StringComparison.CurrentCultureIgnoreCase);
					textBoxControl.AutoSizeText = "true".Equals(componentControl["AutoSize"], StringComparison.CurrentCultureIgnoreCase);
					textBoxControl.Multiline = "true".Equals(componentControl["Multiline"], StringComparison.CurrentCultureIgnoreCase);
					textBoxControl.WordWrap = "true".Equals(componentControl["WordWrap"], StringComparison.CurrentCultureIgnoreCase);
					textBoxControl.ReadOnly = "true".Equals(componentControl["ReadOnly"], StringComparison.CurrentCultureIgnoreCase);
					// A variable declared in one switch section is in scope for the whole switch,
					// so the RichTextBox case below reuses value, and later cases reuse val after
					// assigning it.
					String value = componentControl["Height"];
					if (!String.IsNullOrEmpty(value))
						textBoxControl.ControlHeight = Int32.Parse(value);
					value = componentControl["MaximumHeight"];
					if (!String.IsNullOrEmpty(value))
						textBoxControl.MaximumHeight = Int32.Parse(value);
					value = componentControl["MaximumWidth"];
					if (!String.IsNullOrEmpty(value))
						textBoxControl.MaximumWidth = Int32.Parse(value);
					value = componentControl["MaxLength"];
					if (!String.IsNullOrEmpty(value))
						textBoxControl.MaxLength = Int32.Parse(value);
					// A missing or unmatched ScrollBars value matches no case, so the control
					// keeps its default scroll bars.
					switch (componentControl["ScrollBars"]) {
						case "None":
							textBoxControl.ScrollBars = ScrollBars.None;
							break;
						case "Both":
							textBoxControl.ScrollBars = ScrollBars.Both;
							break;
						case "Horizontal":
							textBoxControl.ScrollBars = ScrollBars.Horizontal;
							break;
						case "Vertical":
							textBoxControl.ScrollBars = ScrollBars.Vertical;
							break;
					}
					// Depends on ReadOnly having been set above. Spell checking is on only for a
					// visible, editable box.
					textBoxControl.AutoSpellCheck = (!componentControl.Hidden && !textBoxControl.ReadOnly);
					control = textBoxControl;
					break;
				case "RichTextBox":
					RichTextBoxControl richTextBoxControl = new RichTextBoxControl();
					richTextBoxControl.HasFont = "true".Equals(componentControl["Font"], StringComparison.CurrentCultureIgnoreCase);
					richTextBoxControl.AutoSizeText = "true".Equals(componentControl["AutoSize"], StringComparison.CurrentCultureIgnoreCase);
					richTextBoxControl.Multiline = "true".Equals(componentControl["Multiline"], StringComparison.CurrentCultureIgnoreCase);
					richTextBoxControl.WordWrap = "true".Equals(componentControl["WordWrap"], StringComparison.CurrentCultureIgnoreCase);
					richTextBoxControl.ReadOnly = "true".Equals(componentControl["ReadOnly"], StringComparison.CurrentCultureIgnoreCase);
					value = componentControl["Height"];
					if (!String.IsNullOrEmpty(value))
						richTextBoxControl.ControlHeight = Int32.Parse(value);
					value = componentControl["MaximumHeight"];
					if (!String.IsNullOrEmpty(value))
						richTextBoxControl.MaximumHeight = Int32.Parse(value);
					value = componentControl["MaximumWidth"];
					if (!String.IsNullOrEmpty(value))
						richTextBoxControl.MaximumWidth = Int32.Parse(value);
					value = componentControl["MaxLength"];
					if (!String.IsNullOrEmpty(value))
						richTextBoxControl.MaxLength = Int32.Parse(value);
					switch (componentControl["ScrollBars"]) {
						case "None":
							richTextBoxControl.ScrollBars = RichTextBoxScrollBars.None;
							break;
						case "Both":
							richTextBoxControl.ScrollBars = RichTextBoxScrollBars.Both;
							break;
						case "Horizontal":
							richTextBoxControl.ScrollBars = RichTextBoxScrollBars.Horizontal;
							break;
						case "Vertical":
							richTextBoxControl.ScrollBars = RichTextBoxScrollBars.Vertical;
							break;
					}
					richTextBoxControl.AutoSpellCheck = (!componentControl.Hidden && !richTextBoxControl.ReadOnly);
					control = richTextBoxControl;
					break;
				case "FileBrowser":
					FileControl fileControl = new FileControl();
					// Only null is skipped here. An empty string splits into a single empty
					// filter, and "*.png,*.jpg" gives two filters.
					String filtersString = componentControl["Filter"];
					if (filtersString != null)
						fileControl.Filters = filtersString.Split(',');
					fileControl.Clearable = "true".Equals(componentControl["Clearable"], StringComparison.CurrentCultureIgnoreCase);
					control = fileControl;
					break;
				case "NumericUpDown":
					NumericUpDownControl numericUpDownControl = new NumericUpDownControl();
					String val = componentControl["Minimum"];
					if (!String.IsNullOrEmpty(val))
						numericUpDownControl.Minimum = Decimal.Parse(val, DesignControl.DecimalFormatInfo);
					val = componentControl["Maximum"];
					if (!String.IsNullOrEmpty(val))
						numericUpDownControl.Maximum = Decimal.Parse(val, DesignControl.DecimalFormatInfo);
					val = componentControl["DecimalPlaces"];
					if (!String.IsNullOrEmpty(val))
						numericUpDownControl.DecimalPlaces = Int32.Parse(val);
					val = componentControl["Increment"];
					if (!String.IsNullOrEmpty(val))
						numericUpDownControl.Increment = Decimal.Parse(val, DesignControl.DecimalFormatInfo);
					val = componentControl["Multiplier"];
					if (!String.IsNullOrEmpty(val))
						numericUpDownControl.Multiplier = Decimal.Parse(val, DesignControl.DecimalFormatInfo);
					val = componentControl["Measure"];
					if (!String.IsNullOrEmpty(val))
						numericUpDownControl.Measure = val;
					val = componentControl["Width"];
					if (!String.IsNullOrEmpty(val))
						numericUpDownControl.ControlWidth = Int32.Parse(val);
					numericUpDownControl.Wrap = "true".Equals(componentControl["Wrap"], StringComparison.CurrentCultureIgnoreCase);
					numericUpDownControl.RoundToIncrement = "true".Equals(componentControl["RoundToIncrement"], StringComparison.CurrentCultureIgnoreCase);
					numericUpDownControl.ReadOnly = "true".Equals(componentControl["ReadOnly"], StringComparison.CurrentCultureIgnoreCase);
					control = numericUpDownControl;
					break;
				case "ComboBox":
					ComboBoxControl comboBoxControl = new ComboBoxControl();
					comboBoxControl.BlankItem = "true".Equals(componentControl["BlankItem"], StringComparison.CurrentCultureIgnoreCase);
					comboBoxControl.MultiSelection = "true".Equals(componentControl["MultiSelection"], StringComparison.CurrentCultureIgnoreCase);
					comboBoxControl.Sorted = "true".Equals(componentControl["Sorted"], StringComparison.CurrentCultureIgnoreCase);
					String str = componentControl["MinimumWidth"];
					if (!String.IsNullOrEmpty(str))
						comboBoxControl.MinimumWidth = Int32.Parse(str);
					str = componentControl["MaximumWidth"];
					if (!String.IsNullOrEmpty(str))
						comboBoxControl.MaximumWidth = Int32.Parse(str);
					// Items is comma-separated, and each entry is either plain text or
					// "key|value". For "a|Alpha,b", items become GenericItem(Key "a", Value
					// "Alpha") and the string "b". Any segments after a second '|' are dropped,
					// and entries cannot contain commas.
					str = componentControl["Items"];
					if (!String.IsNullOrEmpty(str)) {
						String[] strs = str.Split(',');
						object[] items = new object[strs.Length];
						for (int i = 0; i < strs.Length; i++) {
							string s = strs[i];
							String[] ss = s.Split('|');
							if (ss.Length > 1)
								items[i] = new GenericItem<String, String>(ss[0], ss[1]);
							else
								items[i] = strs[i];
						}
						comboBoxControl.Items = items;
					}
					control = comboBoxControl;
					break;
				case "ListBox":
					ListBoxControl listBoxControl = new ListBoxControl();
					listBoxControl.AllowDuplicate = "true".Equals(componentControl["AllowDuplicate"], StringComparison.CurrentCultureIgnoreCase);
					listBoxControl.AllowBlankItem = "true".Equals(componentControl["AllowBlankItem"], StringComparison.CurrentCultureIgnoreCase);
					listBoxControl.Sorted = "true".Equals(componentControl["Sorted"], StringComparison.CurrentCultureIgnoreCase);
					listBoxControl.HorizontalScrollbar = "true".Equals(componentControl["HorizontalScrollbar"], StringComparison.CurrentCultureIgnoreCase);
					String height = componentControl["Height"];
					if (!String.IsNullOrEmpty(height))
						listBoxControl.ControlHeight = Int32.Parse(height);
					String itemList = componentControl["Items"];
					if (!String.IsNullOrEmpty(itemList)) {
						String[] strs = itemList.Split(',');
						object[] items = new object[strs.Length];
						for (int i = 0; i < strs.Length; i++) {
							string s = strs[i];
							String[] ss = s.Split('|');
							if (ss.Length > 1)
								items[i] = new GenericItem<String, String>(ss[0], ss[1]);
							else
								items[i] = strs[i];
						}
						listBoxControl.Items = items;
					}
					control = listBoxControl;
					break;
				case "ImageSelector":
					ImageSelector imageSelector = new ImageSelector();
					// Uses the same Items format as ComboBox: a comma list whose entries may be
					// "key|value" pairs.
					if (!String.IsNullOrEmpty(componentControl["Items"])) {
						String[] strs = componentControl["Items"].Split(',');
						object[] items = new object[strs.Length];
						char[] sep = new char[] { '|' };
						for (int i = 0; i < strs.Length; i++) {
							String[] ss = strs[i].Split(sep);
							if (ss.Length > 1)
								items[i] = new GenericItem<String, String>(ss[0], ss[1]);
							else
								items[i] = strs[i];
						}
						imageSelector.Items = items;
					}
					control = imageSelector;
					break;
				// Only children that have an index above -1 for the current tab are built, so
				// other children are left out of this group. A column index of 0 puts a child in
				// the left column, and any other value puts it in the right column.
				case "Group":
					GroupControl groupControl = new GroupControl();
					groupControl.Tab = tab;
					String label0 = "";
					String label1 = "";
					List<FPControl> col0Children = new List<FPControl>();
					List<FPControl> col1Children = new List<FPControl>();
					foreach (FPComponentControl child in componentControl.Controls) {
						if (tab == Tab.Content && child.ContentIndex > -1) {
							FPControl fpControl = BuildControl(child, tab);
							// Keeps the label whose GetLabelLength exceeds the length of the label
							// kept so far. That label is measured below, so the label widths in
							// this column match.
							if (child.ContentColumnIndex == 0) {
								col0Children.Add(fpControl);
								if (fpControl.GetLabelLength() > label0.Length)
									label0 = fpControl.Label;
							}
							else {
								col1Children.Add(fpControl);
								if (fpControl.GetLabelLength() > label1.Length)
									label1 = fpControl.Label;
							}
						}
						else if (tab == Tab.Format && child.FormatIndex > -1) {
							FPControl fpControl = BuildControl(child, tab);
							if (child.FormatColumnIndex == 0) {
								col0Children.Add(fpControl);
								if (fpControl.GetLabelLength() > label0.Length)
									label0 = fpControl.Label;
							}
							else {
								col1Children.Add(fpControl);
								if (fpControl.GetLabelLength() > label1.Length)
									label1 = fpControl.Label;
							}
						}
					}
					// The widest label is measured in pixels with the Manager's font and applied
					// to every control in its column. An empty column measures "".
					int labelWidth = DesignControl.Manager.GetStringWidth(label0, DesignControl.Manager.Font);
					foreach (FPControl fpControl in col0Children)
						fpControl.SetLabelWidth(labelWidth);
					labelWidth = DesignControl.Manager.GetStringWidth(label1, DesignControl.Manager.Font);
					foreach (FPControl fpControl in col1Children)
						fpControl.SetLabelWidth(labelWidth);
					groupControl.SetContainer(CreateTableLayoutPanel(col0Children, col1Children, tab));
					control = groupControl;
					break;
				case "CollectionControl":
					// MinOccurs and MaxOccurs are parsed without a check, so a missing or empty
					// value makes Int32.Parse throw.
					control = new CollectionControl {
														MinOccurs = Int32.Parse(componentControl["MinOccurs"]),
														MaxOccurs = Int32.Parse(componentControl["MaxOccurs"])
					};
					break;
				case "RadioButton":
					RadioButtonControl radioButtonControl = new RadioButtonControl();
					// Orientation refers to the Windows Forms enum through the alias in the
					// usings. The comparison is case-sensitive, so anything other than exactly
					// "Horizontal", including a missing value, gives Vertical.
					if ("Horizontal".Equals(componentControl["Orientation"]))
						radioButtonControl.Orientation = Orientation.Horizontal;
					else
						radioButtonControl.Orientation = Orientation.Vertical;
					String radioItems = componentControl["Items"];
					if (!String.IsNullOrEmpty(radioItems)) {
						String[] strs = radioItems.Split(',');
						object[] items2 = new object[strs.Length];
						for (int i = 0; i < strs.Length; i++) {
							string s = strs[i];
							String[] ss = s.Split('|');
							if (ss.Length > 1)
								items2[i] = new GenericItem<String, String>(ss[0], ss[1]);
							else
								items2[i] = strs[i];
						}
						radioButtonControl.Items = items2;
					}
					control = radioButtonControl;
					break;
				case "SizeAndPosition":
					control = new SizeAndPositionControl();
					break;
				case "TabControl":
					// Each child description becomes a page keyed by its Property and titled by
					// its Label. Each grandchild is built and added to the page with that key, and
					// unlike Group, no index filter is applied here.
					TabControl tabControl = new TabControl();
					tabControl.Tab = tab;
					foreach (FPComponentControl child in componentControl.Controls) {
						tabControl.AddTabPage(child.Property, child.Label);
						foreach (FPComponentControl cChild in child.Controls) {
							FPControl c = BuildControl(cChild, tab);
							tabControl.AddControl(child.Property, c);
						}
					}
					control = tabControl;
					break;
				case "TreeView":
					TreeViewControl treeViewControl = new TreeViewControl();
					treeViewControl.Tab = tab;
					// TreeView requires MinOccurs and MaxOccurs, just as CollectionControl does,
					// and builds nodes the same way TabControl builds pages.
					treeViewControl.MinOccurs = Int32.Parse(componentControl["MinOccurs"]);
					treeViewControl.MaxOccurs = Int32.Parse(componentControl["MaxOccurs"]);
					foreach (FPComponentControl child in componentControl.Controls) {
						treeViewControl.AddNode(child.Property, child.Label);
						foreach (FPComponentControl cChild in child.Controls) {
							FPControl c = BuildControl(cChild, tab);
							treeViewControl.AddControl(child.Property, c);
						}
					}
					control = treeViewControl;
					break;
				case "ButtonStateDialog":
					ButtonStateDialog buttonStateDialog = new ButtonStateDialog();
					buttonStateDialog.Tab = tab;
					buttonStateDialog.Customized = "true".Equals(componentControl["Customized"], StringComparison.CurrentCultureIgnoreCase);
					val = componentControl["StateWidth"];
					if (!String.IsNullOrEmpty(val))
						buttonStateDialog.StateWidth = Int32.Parse(val);
					val = componentControl["StateHeight"];
					if (!String.IsNullOrEmpty(val))
						buttonStateDialog.StateHeight = Int32.Parse(val);
					// Child descriptions are handed over as they are, not built into controls
					// here.
					foreach (FPComponentControl child in componentControl.Controls)
						buttonStateDialog.AddState(child);
					control = buttonStateDialog;
					break;
				case "ChartEditor":
					// When the call comes from another thread, the whole method re-runs on the
					// Manager's thread and its result is returned directly. The re-run already
					// applies the storing and common settings at the end, so returning early skips
					// nothing.
					if (DesignControl.Manager.InvokeRequired) {
						return DesignControl.Manager.Invoke(new BuildControlDelegate(BuildControl), new Object[] { componentControl, tab }) as FPControl;
					}
					else {
						control = new ChartEditor();
					}
					break;

				case "TrackBar":
					TrackBarControl trackBarControl = new TrackBarControl();
					val = componentControl["TickFrequency"];
					if (!String.IsNullOrEmpty(val))
						trackBarControl.TickFrequency = Int32.Parse(val);
					val = componentControl["SmallChange"];
					if (!String.IsNullOrEmpty(val))
						trackBarControl.SmallChange = Int32.Parse(val);
					val = componentControl["LargeChange"];
					if (!String.IsNullOrEmpty(val))
						trackBarControl.LargeChange = Int32.Parse(val);
					val = componentControl["Minimum"];
					if (!String.IsNullOrEmpty(val))
						trackBarControl.Minimum = Int32.Parse(val);
					val = componentControl["Maximum"];
					if (!String.IsNullOrEmpty(val))
						trackBarControl.Maximum = Int32.Parse(val);
					// Multiplier is a decimal parsed with the shared DecimalFormatInfo, while the
					// other trackbar settings are integers.
					val = componentControl["Multiplier"];
					if (!String.IsNullOrEmpty(val))
						trackBarControl.Multiplier = Decimal.Parse(val, DesignControl.DecimalFormatInfo);
					control = trackBarControl;
					break;
				case "CheckBox":
					control = new CheckBoxControl();
					break;
				case "Label":
					LabelControl labelControl = new LabelControl();
					// FontSize is parsed as a float with DesignControl.DecimalFormatInfo, and
					// Color is converted from hex text by FBColorPicker.
					String fontSize = componentControl["FontSize"];
					if (!String.IsNullOrEmpty(fontSize))
						labelControl.FontSize = Single.Parse(fontSize, DesignControl.DecimalFormatInfo);
					String color = componentControl["Color"];
					if (!String.IsNullOrEmpty(color))
						labelControl.Color = FBColorPicker.ColorFromHex(color);
					// Unlike the other boolean settings, Bold, Italic and Underline are assigned
					// only when present, so a missing key keeps the LabelControl's own default.
					String bold = componentControl["Bold"];
					if (!String.IsNullOrEmpty(bold))
						labelControl.Bold = "true".Equals(bold, StringComparison.CurrentCultureIgnoreCase);
					String italic = componentControl["Italic"];
					if (!String.IsNullOrEmpty(italic))
						labelControl.Italic = "true".Equals(italic, StringComparison.CurrentCultureIgnoreCase);
					String underline = componentControl["Underline"];
					if (!String.IsNullOrEmpty(underline))
						labelControl.Underline = "true".Equals(underline, StringComparison.CurrentCultureIgnoreCase);
					control = labelControl;
					break;
				// A HiddenControl is represented by a plain LabelControl with no label-specific
				// settings.
				case "HiddenControl":
					control = new LabelControl();
					break;
				case "ColorPicker":
					control = new ColorPickerControl();
					break;
				case "VariableControl":
					control = new VariableControl();
					break;
				case "Direction":
					DirectionControl directionControl = new DirectionControl();
					// An unknown DirectionType leaves the control's default type.
					String dirType = componentControl["DirectionType"];
					if (!String.IsNullOrEmpty(dirType)) {
						switch (dirType) {
							case "InAll":
								directionControl.DirectionType = DirectionControl.Type.InAll;
								break;
							case "InCorners":
								directionControl.DirectionType = DirectionControl.Type.InCorners;
								break;
							case "InSides":
								directionControl.DirectionType = DirectionControl.Type.InSides;
								break;
							case "OutAll":
								directionControl.DirectionType = DirectionControl.Type.OutAll;
								break;
							case "OutCorners":
								directionControl.DirectionType = DirectionControl.Type.OutCorners;
								break;
							case "OutSides":
								directionControl.DirectionType = DirectionControl.Type.OutSides;
								break;
						}
					}
					control = directionControl;
					break;
				case "Button":
					// These values are copied as raw strings, with no parsing.
					control = new ButtonControl {
						OnValue = componentControl["OnValue"],
						OffValue = componentControl["OffValue"],
						DefaultValue = componentControl["Value"]
					};
					break;
				case "LinkLabel":
					control = new LinkLabelControl {
						OnValue = componentControl["OnValue"],
						OffValue = componentControl["OffValue"],
						DefaultValue = componentControl["Value"]
					};
					break;
				case "BooleanControl":
					control = new BooleanControl {
						TrueLabel = componentControl["TrueLabel"],
						FalseLabel = componentControl["FalseLabel"],
						Compare1 = componentControl["Compare1"],
						Compare2 = componentControl["Compare2"],
						Not = "true".Equals(componentControl["Not"], StringComparison.CurrentCultureIgnoreCase)
					};
					break;
				case "DataProvider":
					DataProviderControl dataProviderControl = new DataProviderControl();
					// Uses the same comma and "key|value" item format, but assigns the items to
					// Data rather than Items.
					if (!String.IsNullOrEmpty(componentControl["Items"])) {
						String[] strs = componentControl["Items"].Split(',');
						object[] items = new object[strs.Length];
						char[] sep = new char[] { '|' };
						for (int i = 0; i < strs.Length; i++) {
							String[] ss = strs[i].Split(sep);
							if (ss.Length > 1) {
								items[i] = new GenericItem<String, String>(ss[0], ss[1]);
							}
							else {
								items[i] = strs[i];
							}
						}
						dataProviderControl.Data = items;
					}
					control = dataProviderControl;
					break;
				default:
					break;
			}
			// Stores the result in one of four slots chosen by Hidden and tab. This happens even
			// when control is null, so an unknown Name writes null into that slot.
			if (componentControl.Hidden) {
				if (tab == Tab.Content)
					componentControl.ContentInvisibleControl = control;
				else if (tab == Tab.Format)
					componentControl.FormatInvisibleControl = control;
			}
			else {
				if (tab == Tab.Content)
					componentControl.ContentControl = control;
				else if (tab == Tab.Format)
					componentControl.FormatControl = control;
			}
			// These settings run after the type-specific ones, so the description's Label, Value,
			// Visible and Enabled win. Docking to the top makes stacked controls fill the width.
			if (control != null) {
				control.ComponentControl = componentControl;
				control.Tab = tab;
				control.Label = componentControl.Label;
				control.Text = componentControl.Value;
				control.Dock = DockStyle.Top;
				control.Visible = componentControl.Visible;
				control.Enabled = componentControl.Enabled;
			}
			return control;
		}

		/// <summary>
		/// Picks one of three layouts. If column 1 is empty, column 0 is listed alone in index
		/// order. If both columns hold the same number of controls and that number is one more than
		/// the highest index, a plain two-column grid is used in list order. Otherwise it builds a
		/// mixed layout.
		/// </summary>
		public static TableLayoutPanel CreateTableLayoutPanel(List<FPControl> col0Controls, List<FPControl> col1Controls, Tab tab) {
			if (col1Controls.Count == 0) {
				return CreateTableLayoutPanel(col0Controls);
			}
			// For example, with three controls per column at indexes 0 to 2, maxIndex is 2 and 3
			// == 2 + 1, so the grid branch is taken.
			int maxIndex = -1;
			FPControl[] array0;
			FPControl[] array1;
			if (tab == Tab.Content) {
				foreach (FPControl control in col0Controls)
					maxIndex = Math.Max(maxIndex, control.ComponentControl.ContentIndex);
				foreach (FPControl control in col1Controls)
					maxIndex = Math.Max(maxIndex, control.ComponentControl.ContentIndex);
				if (col0Controls.Count == col1Controls.Count && col0Controls.Count == maxIndex + 1) {
					return Create2DTableLayoutPanel(col0Controls, col1Controls);
				}
				// Each control goes into the slot of its index, and empty slots stay null. If two
				// controls in one column share an index, the one placed later replaces the earlier
				// one.
				array0 = new FPControl[maxIndex + 1];
				array1 = new FPControl[maxIndex + 1];
				foreach (FPControl control in col0Controls)
					array0[control.ComponentControl.ContentIndex] = control;
				foreach (FPControl control in col1Controls)
					array1[control.ComponentControl.ContentIndex] = control;
			}
			else {
				foreach (FPControl control in col0Controls)
					maxIndex = Math.Max(maxIndex, control.ComponentControl.FormatIndex);
				foreach (FPControl control in col1Controls)
					maxIndex = Math.Max(maxIndex, control.ComponentControl.FormatIndex);
				if (col0Controls.Count == col1Controls.Count && col0Controls.Count == maxIndex + 1) {
					return Create2DTableLayoutPanel(col0Controls, col1Controls);
				}
				array0 = new FPControl[maxIndex + 1];
				array1 = new FPControl[maxIndex + 1];
				foreach (FPControl control in col0Controls)
					array0[control.ComponentControl.FormatIndex] = control;
				foreach (FPControl control in col1Controls)
					array1[control.ComponentControl.FormatIndex] = control;
			}
			{
				// The outer panel has one full-width column. Runs of rows that have a right-column
				// control are nested inside it as two-column panels.
				TableLayoutPanel tableLayoutPanel = new TableLayoutPanel();
				tableLayoutPanel.Size = new System.Drawing.Size(0, 0);
				tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Top;
				tableLayoutPanel.AutoSize = true;
				tableLayoutPanel.ColumnCount = 1;
				tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
				tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
				List<FPControl> buffer0 = null;
				List<FPControl> buffer1 = null;
				// maxIndex is reset to count the non-empty rows, which closes index gaps. row
				// records the outer row where the current two-column run starts.
				maxIndex = -1;
				int row = 0;
				{
					FPControl control0;
					FPControl control1;
					for(int i = 0; i < array0.Length; i++) {
						control0 = array0[i];
						control1 = array1[i];
						if (control0 != null || control1 != null) {
							maxIndex++;
							// Trace with array0 [A,B,C,null] and array1 [null,X,Y,null]. A goes to
							// row 0 with TabIndex 0. B and X start a buffer at row 1, and C and Y
							// join it. The empty last slot is skipped, and the buffer (B,C | X,Y)
							// is added at row 1 after the loop.
							if (control1 == null) {
								if (buffer0 != null) {
									tableLayoutPanel.Controls.Add(Create2DTableLayoutPanel(buffer0, buffer1), 0, row);
									buffer0 = null;
									buffer1 = null;
								}
								if (control0 != null) {
									control0.TabIndex = maxIndex * 2;
									tableLayoutPanel.Controls.Add(control0, 0, maxIndex);
								}
							}
							else {
								// A row with only a right-column control still adds a null to
								// buffer0. Create2DTableLayoutPanel skips that null but keeps the
								// row, so the left cell stays blank.
								if (buffer0 == null){
									buffer0 = new List<FPControl>();
									buffer1 = new List<FPControl>();
									row = maxIndex;
								}
								buffer0.Add(control0);
								buffer1.Add(control1);
							}
						}
					}
					// Flushes a two-column run that reaches the last index, because no later
					// left-only row triggered the flush above.
					if (buffer0 != null) {
						tableLayoutPanel.Controls.Add(Create2DTableLayoutPanel(buffer0, buffer1), 0, row);
					}
					return tableLayoutPanel;
				}
			}
		}
		
		/// <summary>
		/// Lays out the two columns side by side, matching them by list position rather than by
		/// index.
		/// </summary>
		private static TableLayoutPanel Create2DTableLayoutPanel(List<FPControl> col0Controls, List<FPControl> col1Controls) {
			TableLayoutPanel tableLayoutPanel = new TableLayoutPanel();
			tableLayoutPanel.Size = new System.Drawing.Size(0, 0);
			tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Top;
			tableLayoutPanel.AutoSize = true;
			tableLayoutPanel.ColumnCount = 2;
			tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize, 100F));
			tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
			
			int index = 0;
			// A null entry still advances index, so entries at the same list position share a row.
			// TabIndex is even on the left and odd on the right, which moves focus row by row from
			// left to right within this panel.
			foreach(FPControl control in col0Controls) {
				if (control != null) {
					control.TabIndex = index*2;
					tableLayoutPanel.Controls.Add(control, 0, index);
				}
				index++;
			}
			index = 0;
			foreach(FPControl control in col1Controls) {
				if (control != null) {
					control.TabIndex = index*2+1;
					tableLayoutPanel.Controls.Add(control, 1, index);
				}
				index++;
			}

			return tableLayoutPanel;
		}

		/// <summary>
		/// The single-column layout used when there is no right column.
		/// </summary>
		private static TableLayoutPanel CreateTableLayoutPanel(List<FPControl> col0Controls) {
			TableLayoutPanel tableLayoutPanel = new TableLayoutPanel();
			tableLayoutPanel.Size = new System.Drawing.Size(0, 0);
			tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Top;
			tableLayoutPanel.AutoSize = true;
			tableLayoutPanel.ColumnCount = 1;
			tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));

			// Sorts the caller's list in place by the tab's index, which puts nulls first. Nulls
			// are then skipped without taking a row.
			col0Controls.Sort(CompareControls);
			int row = 0;
			foreach (FPControl control in col0Controls) {
				if (control != null) {
					control.TabIndex = row*2;
					tableLayoutPanel.Controls.Add(control, 0, row);
					row++;
				}
			}
			return tableLayoutPanel;
		}

		/// <summary>
		/// A null sorts before any control. The Tab of c1 decides whether Content or Format indexes
		/// are compared for both controls.
		/// </summary>
		private static int CompareControls(FPControl c1, FPControl c2) {
			if (c1 == null || c2 == null) {
				if (c1 != null) return 1;
				if (c2 != null) return -1;
				return 0;
			}
			else {
				if (c1.Tab == Tab.Content) {
					int i1 = c1.ComponentControl.ContentIndex;
					return i1.CompareTo(c2.ComponentControl.ContentIndex);
				}
				else {
					return c1.ComponentControl.FormatIndex.CompareTo(c2.ComponentControl.FormatIndex);
				}
			}
		}
		
		/// <summary>
		/// Searches depth-first in pre-order by the control's own ID and returns the first match,
		/// or null.
		/// </summary>
		internal static FPControl GetControlByID(Guid id, List<FPControl> controls) {
			foreach (FPControl control in controls) {
				if (control.ID.Equals(id))
					return control;
				FPControl children = GetControlByID(id, control.Children);
				if (children != null)
					return children;
			}
			return null;
		}

		/// <summary>
		/// Matches on the description's ID and checks every control at a level before descending. A
		/// match among siblings therefore wins over one inside an earlier sibling's subtree.
		/// </summary>
		internal static FPControl GetControlByBaseID(Guid id, List<FPControl> controls) {
			foreach (FPControl control in controls) {
				if (control.ComponentControl.ID.Equals(id))
					return control;
			}
			foreach (FPControl control in controls) {
				FPControl children = GetControlByBaseID(id, control.Children);
				if (children != null)
					return children;
			}
			return null;
		}

		/// <summary>
		/// Binds every control in the list.
		/// </summary>
		internal static void DataBind(List<FPControl> controls) {
			DataBind(null, controls);
		}

		/// <summary>
		/// Works in three steps. First it collects (PropertyBinding, source control) pairs. Next it
		/// gathers the initial bindings together with the bindings their sources depend on,
		/// removing duplicates. Finally it applies them in reverse order.
		/// </summary>
		internal static void DataBind(FPControl startControl, List<FPControl> controls) {
			List<GenericItem<PropertyBinding, FPControl>> prebindings = new List<GenericItem<PropertyBinding, FPControl>>();
			if (startControl != null) {
			    DataBind(startControl, prebindings, controls);
			}
			else {
			    foreach (FPControl control in controls) {
			        DataBind(control, prebindings, controls);
			    }
			}
			// With a start control, only its subtree was walked, so a second pass collects the
			// bindings of each source it depends on. The loop runs over a ToArray snapshot because
			// DataBind adds to prebindings during the loop.
			if (startControl != null) {
			    foreach (GenericItem<PropertyBinding, FPControl> binding in prebindings.ToArray()) {
			        DataBind(binding.Value, prebindings, controls);
			    }
			}
		    // Follows each initial binding's source through its own PropertyBindings to the
		    // matching pairs. Each such binding is added after the binding that led to it.
		    List<GenericItem<PropertyBinding, FPControl>> bindings = new List<GenericItem<PropertyBinding, FPControl>>(prebindings.Count);
			foreach (GenericItem<PropertyBinding, FPControl> binding in prebindings) {
				if (binding.Key.InitialBinding && !bindings.Contains(binding)) {
					bindings.Add(binding);
					foreach (PropertyBinding property in binding.Value.ComponentControl.PropertyBindings) {
						AddPropertyBindings(GetPropertyBinding(property, prebindings), bindings, prebindings);
					}
				}
			}
			// Runs backwards so that the sources of deeper dependencies call DataBind before the
			// sources that depend on them.
			for (int i = bindings.Count - 1; i >= 0; i--) {
				bindings[i].Value.DataBind(bindings[i].Key.Property);
			}
		}

		/// <summary>
		/// buffer is the result list and bindings is the pool of collected pairs. Recursion stops
		/// at a missing pair, at a binding that is not initial, or at a binding already in buffer,
		/// and that last check ends dependency cycles.
		/// </summary>
		private static void AddPropertyBindings(GenericItem<PropertyBinding, FPControl> binding, List<GenericItem<PropertyBinding, FPControl>> buffer,
			List<GenericItem<PropertyBinding, FPControl>> bindings) {
			if (binding != null && binding.Key.InitialBinding && !buffer.Contains(binding)) {
				buffer.Add(binding);
				foreach (PropertyBinding property in binding.Value.ComponentControl.PropertyBindings) {
					AddPropertyBindings(GetPropertyBinding(property, bindings), buffer, bindings);
				}
			}
		}

		/// <summary>
		/// Returns the first pair whose PropertyBinding equals the given one, or null when none
		/// does.
		/// </summary>
		private static GenericItem<PropertyBinding, FPControl> GetPropertyBinding(PropertyBinding propertyBinding, List<GenericItem<PropertyBinding, FPControl>> bindings) {
			foreach (GenericItem<PropertyBinding, FPControl> binding in bindings) {
				if (binding.Key.Equals(propertyBinding))
					return binding;
			}
			return null;
		}

		/// <summary>
		/// Each binding's Control text is parsed as a Guid, and malformed text throws. The source
		/// is then found by description ID among all controls and registers this control as a
		/// listener for the binding's Property under its Name. IDs that cannot be resolved are
		/// skipped.
		/// </summary>
		private static void DataBind(FPControl control, List<GenericItem<PropertyBinding, FPControl>> bindings, List<FPControl> controls) {
			foreach (PropertyBinding binding in control.ComponentControl.PropertyBindings) {
				FPControl inputControl = GetControlByBaseID(new Guid(binding.Control), controls);
				if (inputControl != null) {
					inputControl.AddPropertyListener(binding.Property, control, binding.Name);
					bindings.Add(new GenericItem<PropertyBinding, FPControl>(binding, inputControl));
				}
			}
			// Child controls are bound recursively into the same list, so one call covers a whole
			// subtree.
			foreach (FPControl child in control.Children) {
				DataBind(child, bindings, controls);
			}
		}
	}
}
