/*
 * Provides a Timing editor panel that shows and edits the time-in, time-out, entry effect and exit
 * effect of one or more selected components at once. Components come in through SetComponent or
 * AddComponent, which subscribe to their effect and attribute events; UpdateValues then fills the
 * editors with the values all components share and leaves the others blank. User edits fan out to
 * every component, and each change is recorded through DesignControl.Manager as an undoable
 * command, grouped into one compound step when several components are involved. The inherited
 * IsSelfUpdating flag is raised whenever the control writes to its own editors or to the model, so
 * the change handlers fired by those writes return without echoing the change back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

using Belnotro.DesignCenter.Management;
using Belnotro.DesignCenter.Model;
using Belnotro.Domain.Generic;
using Belnotro.UIComponents.View.CustomControls;

namespace Belnotro.DesignCenter.View
{
	public class TimingControl : FPControl
	{
		/// <summary>
		/// Combo item that stands for "no effect": selecting it removes the component's effect for
		/// that timing, and UpdateValues selects it when every component lacks one.
		/// </summary>
		private const string APPEAR = "Appear";
		/// <summary>
		/// True while the text effects sit in the combo lists; UpdateEffects clears it and
		/// UpdateValues sets it, and the owner-drawn combo reads it to draw a separator.
		/// </summary>
		private bool _textEffectsAdded;
		/// <summary>
		/// Text effects held back from the combos until UpdateValues finds that every selected
		/// component accepts them.
		/// </summary>
		private List<FPEffectBase> _textEffects = new List<FPEffectBase>();
		/// <summary>
		/// The four attribute lists hold one entry per component in _components, filled by
		/// AddComponent and emptied with unsubscription by Reset.
		/// </summary>
		private List<FPAttribute> _effectDrivenAttributes = new List<FPAttribute>();
		private List<FPAttribute> _keyDrivenAttributes = new List<FPAttribute>();
		private List<FPAttribute> _timeInAttributes = new List<FPAttribute>();
		private List<FPAttribute> _timeOutAttributes = new List<FPAttribute>();
		private List<FPComponent> _components = new List<FPComponent>();
		/// <summary>
		/// Last time-in value accepted by timeInControl_ValueChanged; an input that ends up after
		/// the time-out is reverted to it.
		/// </summary>
		private decimal _timeInValue;
		/// <summary>
		/// Last accepted time-out; zero until one is accepted, and timeOutControl_ValueChanged uses
		/// that zero state to choose between silent correction and a warning.
		/// </summary>
		private decimal _timeOutValue;
		private IContainer components;
		private FBTabControl tabControl;
		private TabPage timeInTabPage;
		private TabPage timeOutTabPage;
		private Label label1;
		private FBNumericUpDown timeInControl;
		private Label label2;
		private GroupBox effectInGroupBox;
		private FBComboBox effectInControl;
		private GroupBox effectOutGroupBox;
		private FBComboBox effectOutControl;
		private Label label7;
		private FBNumericUpDown timeOutControl;
		private Label label8;
		private FBPanel timingInPanel;
		private FBPanel timingOutPanel;
		private DurationControl durationInControl;
		private TrackBarControl amountInControl;
		private DirectionControl directionInControl;
		private ShapeControl shapeInControl;
		private TrackBarControl amountOutControl;
		private DurationControl durationOutControl;
		private DirectionControl directionOutControl;
		private ShapeControl shapeOutControl;
		private GroupBox groupBox;
		private CheckBox _timingCheckBox;
		private TextBox _inDummyTextBox;
		private Panel _effectInLinkPanel;
		private LinkLabel _poweredByLinkLabel;
		private Label label3;
		private Panel _effectOutLinkPanel;
		private LinkLabel linkLabel1;
		private Label label4;
		private Panel _optinsPanel;
		private CheckBox _keyDrivenCheckBox;

		public TimingControl()
		{
			// The guard stays raised while the initial selections below are made, so their
			// SelectedIndexChanged handlers change no component.
			IsSelfUpdating = true;

			InitializeComponent();
			UpdateEffects();
			((ComboBox)effectInControl).SelectedItem = APPEAR;
			((ComboBox)effectOutControl).SelectedItem = APPEAR;

			IsSelfUpdating = false;
		}

		/// <summary>
		/// Shows the group box caption; assignments are ignored, so the caption stays as set in
		/// InitializeComponent.
		/// </summary>
		public override string Label
		{
			get { return groupBox.Text; }
			set { }
		}

		/// <summary>
		/// Fits the tab control to the taller of the two pages, each page being its effect group
		/// plus its time panel plus 34 pixels; for example, a 200 pixel effect group and a 44 pixel
		/// panel give 278.
		/// </summary>
		private void ResizeControl()
		{
			int inHeight = effectInGroupBox.Height + timingInPanel.Height + 34;
			int outHeight = effectOutGroupBox.Height + timingOutPanel.Height + 34;

			if (inHeight >= outHeight)
			{
				tabControl.Height = inHeight;
			}
			else
			{
				tabControl.Height = outHeight;
			}
		}

		/// <summary>
		/// Rebuilds both effect lists from the manager's effects, with APPEAR first and then every
		/// effect that is not a text effect.
		/// </summary>
		internal void UpdateEffects()
		{
			_textEffects.Clear();
			// The Clear calls below remove any text effects already in the lists, so the flag must
			// fall back to false or UpdateValues would not add them again.
			_textEffectsAdded = false;
			((ComboBox)effectInControl).Items.Clear();
			((ComboBox)effectOutControl).Items.Clear();

			((ComboBox)effectInControl).Items.Add(APPEAR);
			((ComboBox)effectOutControl).Items.Add(APPEAR);

			foreach (FPEffectBase manageEffect in DesignControl.Manager.Effects)
			{
				if (manageEffect.Type == FPEffectBase.EffectType.TextEffect)
				{
					// Text effects are only collected here; UpdateValues decides whether they may
					// be shown for the current selection.
					_textEffects.Add(manageEffect);
				}
				else
				{
					((ComboBox)effectInControl).Items.Add(manageEffect);
					((ComboBox)effectOutControl).Items.Add(manageEffect);
				}
			}
		}

		/// <summary>
		/// Detaches this control from every component and attribute it was listening to and returns
		/// the editors to their defaults, with the guard raised so none of these resets reach the
		/// model.
		/// </summary>
		public override void Reset()
		{
			IsSelfUpdating = true;
			foreach (FPComponent component in _components)
			{
				component.EffectChanged -= component_EffectChanged;
				component.EffectPropertyValueChanged -= component_EffectPropertyValueChanged;
			}
			foreach (FPAttribute attribute in _effectDrivenAttributes)
			{
				attribute.ValueChanged -= effectDrivenAttribute_ValueChanged;
			}
			_effectDrivenAttributes.Clear();
			foreach (FPAttribute attribute in _keyDrivenAttributes)
			{
				attribute.ValueChanged -= keyDrivenAttribute_ValueChanged;
			}
			_keyDrivenAttributes.Clear();
			foreach (FPAttribute attribute in _timeInAttributes)
			{
				attribute.ValueChanged -= timeInAttribute_ValueChanged;
			}
			_timeInAttributes.Clear();
			foreach (FPAttribute attribute in _timeOutAttributes)
			{
				attribute.ValueChanged -= timeOutAttribute_ValueChanged;
			}
			_timeOutAttributes.Clear();

			// Removes the blank "mixed values" item that UpdateValues may have inserted into
			// either combo.
			_components.Clear();

			((ComboBox)effectInControl).Items.Remove(string.Empty);
			((ComboBox)effectOutControl).Items.Remove(string.Empty);
			durationInControl.Value = durationOutControl.Value = 1;
			amountInControl.Value = amountOutControl.Value = 50;
			directionInControl.Reset();
			directionOutControl.Reset();
			_timingCheckBox.Checked = false;
			_keyDrivenCheckBox.Visible = true;
			_keyDrivenCheckBox.Checked = false;
			
			IsSelfUpdating = false;
		}

		/// <summary>
		/// Replaces the current selection with a single component; Reset runs first so the old
		/// components' events are unsubscribed before the new ones are hooked.
		/// </summary>
		public void SetComponent(FPComponent component)
		{
			Reset();

			AddComponent(component);
		}

		/// <summary>
		/// Adds one component to a multi-selection; it expects the component to supply attributes
		/// named effectDriven, keyDriven, timeIn and timeOut, and keeps each in the list of the
		/// same kind.
		/// </summary>
		public void AddComponent(FPComponent component)
		{
			_components.Add(component);
			component.EffectChanged += component_EffectChanged;
			component.EffectPropertyValueChanged += component_EffectPropertyValueChanged;

			FPAttribute attribute = component.GetAttribute("effectDriven");
			attribute.ValueChanged += effectDrivenAttribute_ValueChanged;
			_effectDrivenAttributes.Add(attribute);
			attribute = component.GetAttribute("keyDriven");
			attribute.ValueChanged += keyDrivenAttribute_ValueChanged;
			_keyDrivenAttributes.Add(attribute);
			attribute = component.GetAttribute("timeIn");
			attribute.ValueChanged += timeInAttribute_ValueChanged;
			_timeInAttributes.Add(attribute);
			attribute = component.GetAttribute("timeOut");
			attribute.ValueChanged += timeOutAttribute_ValueChanged;
			_timeOutAttributes.Add(attribute);
		}

		/// <summary>
		/// Reacts to a component's effectDriven attribute changing elsewhere by re-deriving the
		/// "Hide by Default" box, which is checked unless all components agree on "true".
		/// </summary>
		private void effectDrivenAttribute_ValueChanged(object sender, EventArgs e)
		{
			if (!IsSelfUpdating)
			{
				IsSelfUpdating = true;

				// The checkbox shows the inverse of the attribute, so a common value of "true"
				// unchecks it, and "false" or a mixed result checks it.
				_timingCheckBox.Checked = !"true".Equals(GetCommonValue(_effectDrivenAttributes));

				IsSelfUpdating = false;
			}
		}

		/// <summary>
		/// Mirrors a keyDriven change made elsewhere: the box is checked only when all components
		/// agree on "true".
		/// </summary>
		private void keyDrivenAttribute_ValueChanged(object sender, EventArgs e)
		{
			if (!IsSelfUpdating)
			{
				IsSelfUpdating = true;

				_keyDrivenCheckBox.Checked = "true".Equals(GetCommonValue(_keyDrivenAttributes));

				IsSelfUpdating = false;
			}
		}

		/// <summary>
		/// Any change of a component's effect re-reads the whole selection, since the shared
		/// effect, the text-effect lists and the editor values can all shift.
		/// </summary>
		void component_EffectChanged(object sender, EventArgs e)
		{
			if (!IsSelfUpdating)
			{
				UpdateValues();
			}
		}

		/// <summary>
		/// Handles a property change on one component's effect: the shown value is kept only if
		/// every selected component has the same effect base at that timing with the same property
		/// value, otherwise the editor is blanked.
		/// </summary>
		private void component_EffectPropertyValueChanged(object sender, EventArgs e)
		{
			if (!IsSelfUpdating)
			{
				IsSelfUpdating = true;

				Property property = sender as Property;
				FPEffect anyEffect = property.Owner as FPEffect;
				string value = property.Value;

				foreach (FPComponent component in _components)
				{
					FPEffect compEffect = component.GetEffect(anyEffect.Timing);

					// For example, if two components both carry the same in effect and both have
					// duration "2.0", the editor shows "2.0"; if one has "1.0", or one lacks the
					// effect, the value becomes empty and the loop stops.
					if (compEffect == null || anyEffect.Base.ID != compEffect.Base.ID || !value.Equals(compEffect.GetProperty(property.Name).Value))
					{
						// No common value
						value = string.Empty;
						break;
					}
				}

				// The effect's Timing decides whether the in or the out editors are updated;
				// property names other than these four are ignored.
				if ("in".Equals(anyEffect.Timing))
				{
					switch (property.Name)
					{
						case "duration": durationInControl.Text = value; break;
						case "amount": amountInControl.Text = value; break;
						case "direction": directionInControl.Text = value; break;
						case "shape": shapeInControl.Text = value; break;
					}
				}
				else if ("out".Equals(anyEffect.Timing))
				{
					switch (property.Name)
					{
						case "duration": durationOutControl.Text = value; break;
						case "amount": amountOutControl.Text = value; break;
						case "direction": directionOutControl.Text = value; break;
						case "shape": shapeOutControl.Text = value; break;
					}
				}

				IsSelfUpdating = false;
			}
		}

		/// <summary>
		/// Handles a timeIn attribute changed outside this control: the event args carry the old
		/// value as Key and the new value as Value, which are recorded as an undoable command
		/// before the spinner is refreshed.
		/// </summary>
		private void timeInAttribute_ValueChanged(object sender, EventArgs e)
		{
			if (!IsSelfUpdating)
			{
				IsSelfUpdating = true;

				FPAttribute attribute = sender as FPAttribute;
				GenericItem<string, string> value = e as GenericItem<string, string>;
				DesignControl.Manager.ChangeAttributeCommand(attribute.Component.ID, attribute.Name, value.Key, value.Value);

				// A mixed or empty common value blanks the spinner; otherwise the text is parsed
				// with the designer's decimal format so separators match how values are stored.
				var common = GetCommonValue(_timeInAttributes);

				if (string.IsNullOrEmpty(common))
				{
					timeInControl.Text = string.Empty;
				}
				else
				{
					timeInControl.Value = decimal.Parse(common, DesignControl.DecimalFormatInfo);
				}

				// The content list is re-sorted only when it is currently ordered by time in,
				// since only that order depends on this value.
				if (DesignControl.Manager.CurrentSort == DesignControl.Sort.TimeIn)
				{
					DesignControl.Manager.SortContent();
				}

				IsSelfUpdating = false;
			}
		}

		/// <summary>
		/// Same flow as the time-in handler but for timeOut; no re-sort follows, because only the
		/// time-in sort is checked.
		/// </summary>
		private void timeOutAttribute_ValueChanged(object sender, EventArgs e)
		{
			if (!IsSelfUpdating)
			{
				IsSelfUpdating = true;

				FPAttribute attribute = sender as FPAttribute;
				GenericItem<string, string> value = e as GenericItem<string, string>;
				DesignControl.Manager.ChangeAttributeCommand(attribute.Component.ID, attribute.Name, value.Key, value.Value);

				var common = GetCommonValue(_timeOutAttributes);

				if (string.IsNullOrEmpty(common))
				{
					timeOutControl.Text = string.Empty;
				}
				else
				{
					timeOutControl.Value = decimal.Parse(common, DesignControl.DecimalFormatInfo);
				}

				IsSelfUpdating = false;
			}
		}

		/// <summary>
		/// Reloads every editor from the current selection; it indexes _components[0], so at least
		/// one component must have been added first.
		/// </summary>
		internal void UpdateValues()
		{
			IsSelfUpdating = true;
			bool useText = true;
			int keyDrivenCapable = 0;

			foreach (FPComponent component in _components)
			{
				// Text effects are offered only if every component accepts them, and the Keyboard
				// Click box is hidden as soon as one component does not show that option.
				if (!component.Base.UseTextEffects)
				{
					useText = false;
				}

				if (!component.Base.ShowKeyDriven)
				{
					_keyDrivenCheckBox.Visible = false;
				}
				else
				{
					keyDrivenCapable++;
				}
			}

			// Adding happens once per listing, guarded by _textEffectsAdded, so repeated calls do
			// not duplicate entries.
			if (useText)
			{
				// Add TextEffects
				if (!_textEffectsAdded)
				{
					((ComboBox)effectInControl).Items.AddRange(_textEffects.ToArray());
					((ComboBox)effectOutControl).Items.AddRange(_textEffects.ToArray());
					_textEffectsAdded = true;
				}
			}
			else
			{
				// We cant use TextEffects so make sure the TextEffects are removed
				foreach (FPEffectBase textEffect in _textEffects)
				{
					((ComboBox)effectInControl).Items.Remove(textEffect);
					((ComboBox)effectOutControl).Items.Remove(textEffect);
				}

				_textEffectsAdded = false;
			}

			string keyDriven = GetCommonValue(_keyDrivenAttributes);
			_keyDrivenCheckBox.Checked = "true".Equals(keyDriven);

			// Mixed selection: some components support key driving and some do not.
			if (keyDrivenCapable > 0 && keyDrivenCapable != _components.Count)
			{
				// When key-driven is mixed or on, the hide box is forced on and locked, so the
				// mixed selection cannot be set to show by default.
				if (string.IsNullOrEmpty(keyDriven) || _keyDrivenCheckBox.Checked)
				{
					// Mixed components that arent compatible
					_timingCheckBox.Enabled = false;
					_timingCheckBox.Checked = true;
				}
				else
				{
					// We have a key driven component and are showing the Keyboard Driven option on this control group
					_timingCheckBox.Checked = !"true".Equals(GetCommonValue(_effectDrivenAttributes));
					_timingCheckBox.Enabled = !_keyDrivenCheckBox.Checked;
				}
			}
			else
			{
				// In the uniform case the hide box follows effectDriven as in
				// effectDrivenAttribute_ValueChanged, and is locked while key-driven is on,
				// matching _keyDrivenCheckBox_CheckedChanged.
				_timingCheckBox.Checked = !"true".Equals(GetCommonValue(_effectDrivenAttributes));
				_timingCheckBox.Enabled = !_keyDrivenCheckBox.Checked;
			}

			timeInControl.Text = GetCommonValue(_timeInAttributes);
			timeOutControl.Text = GetCommonValue(_timeOutAttributes);

			// Effects are editable only when every component supports them: the first component is
			// checked here and the rest in the loop below, and either failure collapses the tab
			// control to 76 pixels and skips ResizeControl.
			if (_components[0].Base.HasEffects)
			{
				effectInGroupBox.Visible = effectOutGroupBox.Visible = true;
			}
			else
			{
				effectInGroupBox.Visible = effectOutGroupBox.Visible = false;
				tabControl.Height = 76;
				IsSelfUpdating = false;
				return;
			}

			FPEffectBase inEffect = null;
			FPEffectBase outEffect = null;
			{
				// Each timing ends in one of three states: all components lack an effect (missing
				// true), all share one effect base (effect set), or they differ (effect null and
				// missing false).
				bool missingInEffect = false;
				bool missingOutEffect = false;

				{
					FPEffect effectIn = _components[0].GetEffect("in");
					if (effectIn != null)
					{
						inEffect = effectIn.Base;
					}
					else
					{
						missingInEffect = true;
					}

					FPEffect effectOut = _components[0].GetEffect("out");
					if (effectOut != null)
					{
						outEffect = effectOut.Base;
					}
					else
					{
						missingOutEffect = true;
					}

					for (int index = 1; index < _components.Count; index++)
					{
						if (_components[index].Base.HasEffects)
						{
							effectIn = _components[index].GetEffect("in");
							// A component that differs from the state so far, by having an effect
							// when the others had none, lacking one when they had one, or having
							// another base, switches the timing to the mixed state; once mixed, no
							// later component leaves it.
							if ((missingInEffect && effectIn != null) || (!missingInEffect && effectIn == null) || (inEffect != null && !inEffect.Equals(effectIn.Base)))
							{
								inEffect = null;
								missingInEffect = false;
							}

							effectOut = _components[index].GetEffect("out");
							if ((missingOutEffect && effectOut != null) || (!missingOutEffect && effectOut == null) || (outEffect != null && !outEffect.Equals(effectOut.Base)))
							{
								outEffect = null;
								missingOutEffect = false;
							}
						}
						else
						{
							effectInGroupBox.Visible = effectOutGroupBox.Visible = false;
							tabControl.Height = 76;
							IsSelfUpdating = false;
							return;
						}
					}
				}

				// EffectIn controls
				if (!missingInEffect && inEffect == null)
				{
					// Mixed effects show a blank first item, inserted only if not already present,
					// so the combo names neither effect.
					if (!effectInControl.Items.Contains(string.Empty))
					{
						effectInControl.Items.Insert(0, string.Empty);
					}
					effectInControl.SelectedIndex = 0;
				}
				else if (missingInEffect)
				{
					effectInControl.SelectedItem = APPEAR;
				}
				else
				{
					// With one shared effect, each of its four properties is shown only where
					// every component holds the same value; a value that differs or a property
					// that is absent on any component leaves null, which blanks that editor.
					effectInControl.SelectedItem = inEffect;

					string durationValue = null;
					string amountValue = null;
					string directionValue = null;
					string shapeValue = null;

					{
						FPEffect effect = _components[0].GetEffect("in");
						Property property = effect.GetProperty("duration");
						if (property != null)
						{
							durationValue = property.Value;
						}
						property = effect.GetProperty("amount");
						if (property != null)
						{
							amountValue = property.Value;
						}
						property = effect.GetProperty("direction");
						if (property != null)
						{
							directionValue = property.Value;
						}
						property = effect.GetProperty("shape");
						if (property != null)
						{
							shapeValue = property.Value;
						}

						for (int index = 1; index < _components.Count; index++)
						{
							effect = _components[index].GetEffect("in");

							property = effect.GetProperty("duration");
							// Plain string comparison with != compares contents, so "2.0" and
							// "2.00" count as different values.
							if (property == null || durationValue != property.Value)
							{
								durationValue = null;
							}
							property = effect.GetProperty("amount");
							if (property == null || amountValue != property.Value)
							{
								amountValue = null;
							}
							property = effect.GetProperty("direction");
							if (property == null || directionValue != property.Value)
							{
								directionValue = null;
							}
							property = effect.GetProperty("shape");
							if (property == null || shapeValue != property.Value)
							{
								shapeValue = null;
							}
						}
					}

					durationInControl.Text = durationValue;
					amountInControl.Text = amountValue;
					directionInControl.Text = directionValue;
					shapeInControl.Text = shapeValue;
				}

				// EffectOut controls
				if (!missingOutEffect && outEffect == null)
				{
					if (!effectOutControl.Items.Contains(string.Empty))
					{
						effectOutControl.Items.Insert(0, string.Empty);
					}
					effectOutControl.SelectedIndex = 0;
				}
				else if (missingOutEffect)
				{
					effectOutControl.SelectedItem = APPEAR;
				}
				else
				{
					effectOutControl.SelectedItem = outEffect;

					string durationValue = null;
					string amountValue = null;
					string directionValue = null;
					string shapeValue = null;

					{
						FPEffect effect = _components[0].GetEffect("out");
						Property property = effect.GetProperty("duration");
						if (property != null)
						{
							durationValue = property.Value;
						}
						property = effect.GetProperty("amount");
						if (property != null)
						{
							amountValue = property.Value;
						}
						property = effect.GetProperty("direction");
						if (property != null)
						{
							directionValue = property.Value;
						}
						property = effect.GetProperty("shape");
						if (property != null)
						{
							shapeValue = property.Value;
						}

						for (int index = 1; index < _components.Count; index++)
						{
							effect = _components[index].GetEffect("out");

							property = effect.GetProperty("duration");
							if (property == null || durationValue != property.Value)
							{
								durationValue = null;
							}
							property = effect.GetProperty("amount");
							if (property == null || amountValue != property.Value)
							{
								amountValue = null;
							}
							property = effect.GetProperty("direction");
							if (property == null || directionValue != property.Value)
							{
								directionValue = null;
							}
							property = effect.GetProperty("shape");
							if (property == null || shapeValue != property.Value)
							{
								shapeValue = null;
							}
						}
					}

					durationOutControl.Text = durationValue;
					amountOutControl.Text = amountValue;
					directionOutControl.Text = directionValue;
					shapeOutControl.Text = shapeValue;
				}

				// The guard is lowered before resizing; the early returns above lower it
				// themselves.
				IsSelfUpdating = false;

				ResizeControl();
			}
		}

		public Control TimeInControl
		{
			get { return timeInControl; }
		}

		public Control TimeOutControl
		{
			get { return timeOutControl; }
		}

		public Control EffectInControl
		{
			get { return effectInControl; }
		}

		public Control EffectOutControl
		{
			get { return effectOutControl; }
		}

		/// <summary>
		/// Handles a change of the entry-effect combo, whether made by the user or by UpdateValues;
		/// model changes happen only when the guard is down, while editor visibility is updated in
		/// both cases.
		/// </summary>
		private void effectInControl_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!effectInControl.SelectedItem.Equals(string.Empty))
			{
				// Once a real choice is made, the blank "mixed values" item is dropped so it
				// cannot be chosen again.
				effectInControl.Items.Remove(string.Empty);
				FPEffectBase selectedEffect = effectInControl.SelectedItem as FPEffectBase;

				if (selectedEffect != null)
				{
					// The direction picker's layout is chosen from the effect's direction type:
					// sides, corners, or all directions otherwise.
					if (selectedEffect.HasDirection)
					{
						if (selectedEffect.DirectionType == FPEffectBase.Direction.Sides)
						{
							directionInControl.DirectionType = DirectionControl.Type.InSides;
						}
						else if (selectedEffect.DirectionType == FPEffectBase.Direction.Corners)
						{
							directionInControl.DirectionType = DirectionControl.Type.InCorners;
						}
						else
						{
							directionInControl.DirectionType = DirectionControl.Type.InAll;
						}
					}

					durationInControl.Visible = selectedEffect.HasDuration;
					// Each editor is brought to the front before its visibility is set; under
					// docking to the top this z-order sets the order in which the visible editors
					// stack.
					amountInControl.BringToFront();
					amountInControl.Visible = selectedEffect.HasAmount;
					directionInControl.BringToFront();
					directionInControl.Visible = selectedEffect.HasDirection;
					shapeInControl.BringToFront();
					shapeInControl.Visible = selectedEffect.HasShape;
					_effectInLinkPanel.Visible = selectedEffect.Type == FPEffectBase.EffectType.TextEffect;
					_effectInLinkPanel.BringToFront();

					if (!IsSelfUpdating)
					{
						IsSelfUpdating = true;

						// All components get their new effect inside one compound step, so a
						// single undo reverts the effect change on the whole selection.
						DesignControl.Manager.BeginCompoundDo(_components.Count > 1 ? "Update Components" : "Update Component");
						foreach (FPComponent component in _components)
						{
							// Each component gets its own new FPEffect built from the chosen base;
							// AddEffect returns the effect it replaced, which becomes the undo
							// command's old value.
							FPEffect effect = new FPEffect(selectedEffect);
							effect.Timing = "in";
							FPEffect oldEffect = component.AddEffect(effect);

							if (!DesignControl.Manager.InUndoRedo && !DesignControl.Manager.UndoRedoPaused)
							{
								ChangeEffectCommand command = new ChangeEffectCommand("Update Component", DesignControl.Manager.NodeId, component.ID, effect.Timing, oldEffect, effect);
								DesignControl.Manager.UndoController.Do(command);
							}
						}

						// The guard is lowered before the defaults below are written, so the
						// property editors' ValueChanged handlers pass them to the new effects
						// within the same compound step.
						IsSelfUpdating = false;
						if (selectedEffect.HasDuration)
						{
							// Duration keeps a value already shown and falls back to "1.0"; amount
							// is always reset to "50".
							durationInControl.Text = string.IsNullOrEmpty(durationInControl.Text) ? "1.0" : durationInControl.Text;
						}
						if (selectedEffect.HasAmount)
						{
							amountInControl.Text = "50";
						}
						if (selectedEffect.HasDirection)
						{
							// An empty direction gets "tr" for corner effects and "rc" for the
							// others; a non-empty one is kept and passed back through the Text
							// setter with the guard down.
							if (string.IsNullOrEmpty(directionInControl.Text))
							{
								if (selectedEffect.DirectionType == FPEffectBase.Direction.Corners)
								{
									directionInControl.Text = "tr";
								}
								else
								{
									directionInControl.Text = "rc";
								}
							}
							else
							{
								directionInControl.Text = directionInControl.Text;
							}
						}
						if (selectedEffect.HasShape)
						{
							shapeInControl.Text = string.IsNullOrEmpty(shapeInControl.Text) ? "circle" : shapeInControl.Text;
						}
						DesignControl.Manager.EndCompoundDo();
					}
				}
				else
				{
					durationInControl.Visible = false;
					amountInControl.Visible = false;
					directionInControl.Visible = false;
					shapeInControl.Visible = false;
					_effectInLinkPanel.Visible = false;

					// Selecting APPEAR removes the in effect from each component; an undo command
					// is recorded only where an effect was actually removed, and only outside undo
					// and redo.
					if (!IsSelfUpdating)
					{
						IsSelfUpdating = true;

						if (_components.Count > 1)
						{
							DesignControl.Manager.BeginCompoundDo("Update Components");
						}
						foreach (FPComponent component in _components)
						{
							FPEffect oldEffect = component.RemoveEffect("in");
							if (oldEffect != null && !DesignControl.Manager.InUndoRedo && !DesignControl.Manager.UndoRedoPaused)
							{
								ChangeEffectCommand command = new ChangeEffectCommand("Update Component", DesignControl.Manager.NodeId, component.ID, "in", oldEffect, null);

								DesignControl.Manager.UndoController.Do(command);
							}
						}

						if (_components.Count > 1)
						{
							DesignControl.Manager.EndCompoundDo();
						}

						IsSelfUpdating = false;
					}
				}
			}
			else
			{
				// The blank item was selected, which happens for mixed values; editors are hidden
				// but no component is changed.
				durationInControl.Visible = false;
				amountInControl.Visible = false;
				directionInControl.Visible = false;
				shapeInControl.Visible = false;
				_effectInLinkPanel.Visible = false;
			}

			ResizeControl();
		}

		/// <summary>
		/// Mirror of effectInControl_SelectedIndexChanged for the exit effect, using the Out
		/// direction layouts and the "out" timing.
		/// </summary>
		private void effectOutControl_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!effectOutControl.SelectedItem.Equals(string.Empty))
			{
				effectOutControl.Items.Remove(string.Empty);
				FPEffectBase selectedEffect = effectOutControl.SelectedItem as FPEffectBase;

				if (selectedEffect != null)
				{
					if (selectedEffect.HasDirection)
					{
						if (selectedEffect.DirectionType == FPEffectBase.Direction.Sides)
						{
							directionOutControl.DirectionType = DirectionControl.Type.OutSides;
						}
						else if (selectedEffect.DirectionType == FPEffectBase.Direction.Corners)
						{
							directionOutControl.DirectionType = DirectionControl.Type.OutCorners;
						}
						else
						{
							directionOutControl.DirectionType = DirectionControl.Type.OutAll;
						}
					}

					durationOutControl.Visible = selectedEffect.HasDuration;
					amountOutControl.BringToFront();
					amountOutControl.Visible = selectedEffect.HasAmount;
					directionOutControl.BringToFront();
					directionOutControl.Visible = selectedEffect.HasDirection;
					shapeOutControl.BringToFront();
					shapeOutControl.Visible = selectedEffect.HasShape;
					_effectOutLinkPanel.Visible = selectedEffect.Type == FPEffectBase.EffectType.TextEffect;
					_effectOutLinkPanel.BringToFront();

					if (!IsSelfUpdating)
					{
						IsSelfUpdating = true;

						DesignControl.Manager.BeginCompoundDo(_components.Count > 1 ? "Update Components" : "Update Component");
						foreach (FPComponent component in _components)
						{
							FPEffect effect = new FPEffect(selectedEffect);
							effect.Timing = "out";
							FPEffect oldEffect = component.AddEffect(effect);

							if (!DesignControl.Manager.InUndoRedo && !DesignControl.Manager.UndoRedoPaused)
							{
								ChangeEffectCommand command = new ChangeEffectCommand("Update Component", DesignControl.Manager.NodeId, component.ID, effect.Timing, oldEffect, effect);
								DesignControl.Manager.UndoController.Do(command);
							}
						}

						IsSelfUpdating = false;
						if (selectedEffect.HasDuration)
						{
							durationOutControl.Text = string.IsNullOrEmpty(durationOutControl.Text) ? "1.0" : durationOutControl.Text;
						}
						if (selectedEffect.HasAmount)
						{
							amountOutControl.Text = "50";
						}
						if (selectedEffect.HasDirection)
						{
							if (string.IsNullOrEmpty(directionOutControl.Text))
							{
								if (selectedEffect.DirectionType == FPEffectBase.Direction.Corners)
								{
									directionOutControl.Text = "tr";
								}
								else
								{
									directionOutControl.Text = "rc";
								}
							}
							else
							{
								directionOutControl.Text = directionOutControl.Text;
							}
						}
						if (selectedEffect.HasShape)
						{
							shapeOutControl.Text = string.IsNullOrEmpty(shapeOutControl.Text) ? "circle" : shapeOutControl.Text;
						}
						DesignControl.Manager.EndCompoundDo();
					}
				}
				else
				{
					durationOutControl.Visible = false;
					amountOutControl.Visible = false;
					directionOutControl.Visible = false;
					shapeOutControl.Visible = false;
					_effectOutLinkPanel.Visible = false;

					if (!IsSelfUpdating)
					{
						IsSelfUpdating = true;

						if (_components.Count > 1)
						{
							DesignControl.Manager.BeginCompoundDo("Update Components");
						}
						foreach (FPComponent component in _components)
						{
							FPEffect oldEffect = component.RemoveEffect("out");
							if (oldEffect != null && !DesignControl.Manager.InUndoRedo && !DesignControl.Manager.UndoRedoPaused)
							{
								ChangeEffectCommand command = new ChangeEffectCommand("Update Component", DesignControl.Manager.NodeId, component.ID, "out", oldEffect, null);

								DesignControl.Manager.UndoController.Do(command);
							}
						}

						if (_components.Count > 1)
						{
							DesignControl.Manager.EndCompoundDo();
						}

						IsSelfUpdating = false;
					}
				}
			}
			else
			{
				durationOutControl.Visible = false;
				amountOutControl.Visible = false;
				directionOutControl.Visible = false;
				shapeOutControl.Visible = false;
				_effectOutLinkPanel.Visible = false;
			}

			ResizeControl();
		}

		/// <summary>
		/// Snaps the entered time in to the quarter-second grid, keeps it at least a quarter second
		/// before a non-zero time out, then writes it to every component.
		/// </summary>
		private void timeInControl_ValueChanged(object sender, EventArgs e)
		{
			if (!IsSelfUpdating)
			{
				IsSelfUpdating = true;

				// A remainder above 0.12 rounds up, otherwise down: 1.63 leaves 0.13 and becomes
				// 1.75, while 1.60 leaves 0.10 and becomes 1.50.
				decimal round = timeInControl.Value % 0.25M;
				decimal timeInValue = timeInControl.Value;

				if (round != 0.0M)
				{
					if (round > 0.12M)
					{
						timeInValue += 0.25M - round;
					}
					else
					{
						timeInValue -= round;
					}
				}
				// A time out of zero skips this check. With a time out of 3.00, an input of 2.90
				// is moved to 2.75 with a beep, while 3.50 brings a message and a return to the
				// last accepted value.
				if (timeOutControl.Value > 0.0M)
				{
					if (timeOutControl.Value - timeInValue < 0.25M)
					{
						if (timeOutControl.Value - timeInValue < 0.0M)
						{
							Announcer.AnnounceInformation("The Time In must be smaller than the Time Out setting.\r\nTime In will be reset.", "Time In");
							timeInValue = _timeInValue;
						}
						else
						{
							timeInValue = timeOutControl.Value - 0.25M;
							System.Media.SystemSounds.Beep.Play();
						}
					}
				}

				// Writing the corrected value back happens under the guard, so it does not
				// re-enter this handler; _timeInValue is updated in the same statement.
				timeInControl.Value = _timeInValue = timeInValue;
				string timeInStringValue = timeInControl.Value.ToString(DesignControl.DecimalFormatInfo);
				if (_timeInAttributes.Count > 1)
				{
					DesignControl.Manager.BeginCompoundDo("Update Components");
				}
				foreach (FPAttribute attribute in _timeInAttributes)
				{
					// The command is recorded with the attribute's old value before the new value
					// is assigned, so undo can restore it.
					DesignControl.Manager.ChangeAttributeCommand(attribute.Component.ID, attribute.Name, attribute.Value, timeInStringValue);
					attribute.Value = timeInStringValue;
				}
				if (_timeInAttributes.Count > 1)
				{
					DesignControl.Manager.EndCompoundDo();
				}
				if (DesignControl.Manager.CurrentSort == DesignControl.Sort.TimeIn)
				{
					DesignControl.Manager.SortContent();
				}

				IsSelfUpdating = false;
			}
		}

		/// <summary>
		/// Writes the new entry duration into each component's in effect inside one compound step
		/// when several components are selected; every component is expected to have an in effect
		/// with a duration property.
		/// </summary>
		private void durationInControl_ValueChanged(FPControl sender, string propertyName, object value)
		{
			if (!IsSelfUpdating)
			{
				IsSelfUpdating = true;

				if (_components.Count > 1)
				{
					DesignControl.Manager.BeginCompoundDo("Update Components");
				}
				foreach (FPComponent component in _components)
				{
					FPEffect effect = component.GetEffect("in");
					Property property = effect.GetProperty("duration");
					DesignControl.Manager.ChangeEffectPropertyCommand(effect, "duration", property.Value, value.ToString());
					// The handler's value is cast to decimal, so this editor must raise its change
					// with a boxed decimal; the stored text uses the designer's decimal format.
					property.Value = ((decimal)value).ToString(DesignControl.DecimalFormatInfo);
				}
				if (_components.Count > 1)
				{
					DesignControl.Manager.EndCompoundDo();
				}

				IsSelfUpdating = false;
			}
		}

		/// <summary>
		/// Same pattern as the duration handler for amount; the value's plain ToString text is both
		/// recorded and stored.
		/// </summary>
		private void amountInControl_ValueChanged(FPControl sender, string propertyName, object value)
		{
			if (!IsSelfUpdating)
			{
				IsSelfUpdating = true;

				if (_components.Count > 1)
				{
					DesignControl.Manager.BeginCompoundDo("Update Components");
				}
				foreach (FPComponent component in _components)
				{
					FPEffect effect = component.GetEffect("in");
					Property property = effect.GetProperty("amount");
					DesignControl.Manager.ChangeEffectPropertyCommand(effect, "amount", property.Value, value.ToString());
					property.Value = value.ToString();
				}
				if (_components.Count > 1)
				{
					DesignControl.Manager.EndCompoundDo();
				}

				IsSelfUpdating = false;
			}
		}

		/// <summary>
		/// Same pattern for direction, writing the picker's value text to each in effect.
		/// </summary>
		private void directionInControl_ValueChanged(FPControl sender, string propertyName, object value)
		{
			if (!IsSelfUpdating)
			{
				IsSelfUpdating = true;

				if (_components.Count > 1)
				{
					DesignControl.Manager.BeginCompoundDo("Update Components");
				}
				foreach (FPComponent component in _components)
				{
					FPEffect effect = component.GetEffect("in");
					Property property = effect.GetProperty("direction");
					DesignControl.Manager.ChangeEffectPropertyCommand(effect, "direction", property.Value, value.ToString());
					property.Value = value.ToString();
				}
				if (_components.Count > 1)
				{
					DesignControl.Manager.EndCompoundDo();
				}

				IsSelfUpdating = false;
			}
		}

		/// <summary>
		/// Same pattern for the transition shape of each in effect.
		/// </summary>
		private void shapeInControl_ValueChanged(FPControl sender, string propertyName, object value)
		{
			if (!IsSelfUpdating)
			{
				IsSelfUpdating = true;

				if (_components.Count > 1)
				{
					DesignControl.Manager.BeginCompoundDo("Update Components");
				}
				foreach (FPComponent component in _components)
				{
					FPEffect effect = component.GetEffect("in");
					Property property = effect.GetProperty("shape");
					DesignControl.Manager.ChangeEffectPropertyCommand(effect, "shape", property.Value, value.ToString());
					property.Value = value.ToString();
				}
				if (_components.Count > 1)
				{
					DesignControl.Manager.EndCompoundDo();
				}

				IsSelfUpdating = false;
			}
		}
		/// <summary>
		/// Snaps the exit time to the quarter-second grid like time in, then keeps it at least a
		/// quarter second after time in, but only once the new value is above zero.
		/// </summary>
		private void timeOutControl_ValueChanged(object sender, EventArgs e)
		{
			if (!IsSelfUpdating)
			{
				IsSelfUpdating = true;

				decimal round = timeOutControl.Value % 0.25M;
				decimal timeOutValue = timeOutControl.Value;

				if (round != 0.0M)
				{
					if (round > 0.12M)
					{
						timeOutValue += 0.25M - round;
					}
					else
					{
						timeOutValue -= round;
					}
				}
				if (timeOutValue > 0.0M)
				{
					// While no time out has been accepted yet, a value too close to or before time
					// in is moved silently to time in plus 0.25; for example, time in 2.00 and an
					// input of 2.10 snap to 2.00 and then become 2.25.
					if (_timeOutValue == 0.0M && timeOutValue - timeInControl.Value < 0.25M)
					{
						timeOutValue = timeInControl.Value + 0.25M;
					}
					else if (_timeOutValue > 0.0M)
					{
						if (timeOutValue - timeInControl.Value < 0.0M)
						{
							Announcer.AnnounceInformation("The Time Out must be larger than the Time In setting.\r\nTime Out will be reset.", "Time Out");
							timeOutValue = _timeOutValue;
						}
						else if (timeOutValue - timeInControl.Value < 0.25M)
						{
							timeOutValue = timeInControl.Value + 0.25M;
							System.Media.SystemSounds.Beep.Play();
						}
					}
				}

				timeOutControl.Value = _timeOutValue = timeOutValue;
				string timeOutStringValue = timeOutControl.Value.ToString(DesignControl.DecimalFormatInfo);
				// This handler always opens a compound step, even for one component, and lowers
				// the guard before closing it.
				DesignControl.Manager.BeginCompoundDo(_components.Count > 1 ? "Update Components" : "Update Component");
				foreach (FPAttribute attribute in _timeOutAttributes)
				{
					DesignControl.Manager.ChangeAttributeCommand(attribute.Component.ID, attribute.Name, attribute.Value, timeOutStringValue);
					attribute.Value = timeOutStringValue;
				}
				IsSelfUpdating = false;
				DesignControl.Manager.EndCompoundDo();
			}
		}

		/// <summary>
		/// Same pattern as durationInControl_ValueChanged, applied to each component's out effect.
		/// </summary>
		private void durationOutControl_ValueChanged(FPControl sender, string propertyName, object value)
		{
			if (!IsSelfUpdating)
			{
				IsSelfUpdating = true;

				if (_components.Count > 1)
				{
					DesignControl.Manager.BeginCompoundDo("Update Components");
				}
				foreach (FPComponent component in _components)
				{
					FPEffect effect = component.GetEffect("out");
					Property property = effect.GetProperty("duration");
					DesignControl.Manager.ChangeEffectPropertyCommand(effect, "duration", property.Value, value.ToString());
					property.Value = ((decimal)value).ToString(DesignControl.DecimalFormatInfo);
				}
				if (_components.Count > 1)
				{
					DesignControl.Manager.EndCompoundDo();
				}

				IsSelfUpdating = false;
			}
		}

		/// <summary>
		/// Same pattern as amountInControl_ValueChanged for the out effects.
		/// </summary>
		private void amountOutControl_ValueChanged(FPControl sender, string propertyName, object value)
		{
			if (!IsSelfUpdating)
			{
				IsSelfUpdating = true;

				if (_components.Count > 1)
				{
					DesignControl.Manager.BeginCompoundDo("Update Components");
				}
				foreach (FPComponent component in _components)
				{
					FPEffect effect = component.GetEffect("out");
					Property property = effect.GetProperty("amount");
					DesignControl.Manager.ChangeEffectPropertyCommand(effect, "amount", property.Value, value.ToString());
					property.Value = value.ToString();
				}
				if (_components.Count > 1)
				{
					DesignControl.Manager.EndCompoundDo();
				}

				IsSelfUpdating = false;
			}
		}

		/// <summary>
		/// Same pattern for the direction of each out effect.
		/// </summary>
		private void directionOutControl_ValueChanged(FPControl sender, string propertyName, object value)
		{
			if (!IsSelfUpdating)
			{
				IsSelfUpdating = true;

				if (_components.Count > 1)
				{
					DesignControl.Manager.BeginCompoundDo("Update Components");
				}
				foreach (FPComponent component in _components)
				{
					FPEffect effect = component.GetEffect("out");
					Property property = effect.GetProperty("direction");
					DesignControl.Manager.ChangeEffectPropertyCommand(effect, "direction", property.Value, value.ToString());
					property.Value = value.ToString();
				}
				if (_components.Count > 1)
				{
					DesignControl.Manager.EndCompoundDo();
				}

				IsSelfUpdating = false;
			}
		}

		/// <summary>
		/// Same pattern for the shape of each out effect.
		/// </summary>
		private void shapeOutControl_ValueChanged(FPControl sender, string propertyName, object value)
		{
			if (!IsSelfUpdating)
			{
				IsSelfUpdating = true;

				if (_components.Count > 1)
				{
					DesignControl.Manager.BeginCompoundDo("Update Components");
				}
				foreach (FPComponent component in _components)
				{
					FPEffect effect = component.GetEffect("out");
					Property property = effect.GetProperty("shape");
					DesignControl.Manager.ChangeEffectPropertyCommand(effect, "shape", property.Value, value.ToString());
					property.Value = value.ToString();
				}
				if (_components.Count > 1)
				{
					DesignControl.Manager.EndCompoundDo();
				}

				IsSelfUpdating = false;
			}
		}

		/// <summary>
		/// The time spinners are enabled only when "Hide by Default" is off; this runs even under
		/// the guard so the editors always match the box.
		/// </summary>
		private void _timingCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			timeInControl.Enabled = timeOutControl.Enabled = !_timingCheckBox.Checked;

			if (!IsSelfUpdating)
			{
				IsSelfUpdating = true;

				// The box is the inverse of effectDriven; bool.ToString gives "True" or "False",
				// and lowering it matches the "true" comparisons used when reading the attribute
				// back.
				string val = (!_timingCheckBox.Checked).ToString().ToLower();
				DesignControl.Manager.BeginCompoundDo(_components.Count > 1 ? "Update Components" : "Update Component");
				foreach (FPAttribute attribute in _effectDrivenAttributes)
				{
					DesignControl.Manager.ChangeAttributeCommand(attribute.Component.ID, attribute.Name, attribute.Value, val);
					attribute.Value = val;
				}

				IsSelfUpdating = false;

				DesignControl.Manager.EndCompoundDo();
			}
		}

		/// <summary>
		/// Key driving locks the hide box; turning it on also checks the hide box before the guard
		/// is raised, so the hide box's own handler stores effectDriven inside the compound step
		/// opened just above.
		/// </summary>
		private void _keyDrivenCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			_timingCheckBox.Enabled = !_keyDrivenCheckBox.Checked;

			if (!IsSelfUpdating)
			{
				DesignControl.Manager.BeginCompoundDo(_components.Count > 1 ? "Update Components" : "Update Component");
				if (_keyDrivenCheckBox.Checked)
				{
					_timingCheckBox.Checked = true;
				}

				IsSelfUpdating = true;

				string val = _keyDrivenCheckBox.Checked.ToString().ToLower();
				foreach (FPAttribute attribute in _keyDrivenAttributes)
				{
					DesignControl.Manager.ChangeAttributeCommand(attribute.Component.ID, attribute.Name, attribute.Value, val);
					attribute.Value = val;
				}

				IsSelfUpdating = false;

				DesignControl.Manager.EndCompoundDo();
			}
		}

		/// <summary>
		/// The zero-width text box sits last on the Time In page, so tabbing past the time-in
		/// editors lands here and switches to the Time Out tab.
		/// </summary>
		private void _inDummyTextBox_Enter(object sender, EventArgs e)
		{
			tabControl.SelectedIndex = 1;
		}

		/// <summary>
		/// Both "Powered by" link labels share this handler, which opens the page with the system's
		/// default handler.
		/// </summary>
		private void _poweredByLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			System.Diagnostics.Process.Start("http://www.flasheff.com/?ref=belnotro");
		}

		/// <summary>
		/// Draws items for both owner-drawn effect combos, putting a line above the first text
		/// effect so text effects read as a separate group.
		/// </summary>
		private void effectComboBox_DrawItem(object sender, DrawItemEventArgs e)
		{
			ComboBox comboBox = sender as ComboBox;

			e.DrawBackground();

			if (e.Index > -1)
			{
				object value = comboBox.Items[e.Index];

				// The line is drawn only while the text effects are in the list, and it matches
				// the first collected text effect by Equals.
				if (_textEffectsAdded && _textEffects.Count > 0 && _textEffects[0].Equals(value))
				{
					e.Graphics.DrawLine(SystemPens.ControlText, e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Y);
				}
				// Item text is grey when the combo is disabled; an index of -1 means no item, and
				// then the combo's own Text is drawn.
				e.Graphics.DrawString(value.ToString(), e.Font, (comboBox.Enabled ? SystemBrushes.ControlText : SystemBrushes.GrayText), new Point(e.Bounds.X + 1, e.Bounds.Y + 1));
			}
			else
			{
				e.Graphics.DrawString(comboBox.Text, e.Font, SystemBrushes.ControlText, new Point(e.Bounds.X + 1, e.Bounds.Y + 1));
			}

			e.DrawFocusRectangle();
		}

		/// <summary>
		/// Disposes the designer's component container before the base control is disposed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds both tab pages with their time spinner and effect editors, starts the effect
		/// editors hidden, and attaches every change handler used above; both combos share one
		/// DrawItem handler and both link labels share one click handler.
		/// </summary>
		private void InitializeComponent()
		{
			this.timingInPanel = new FBPanel();
			this.timeInControl = new FBNumericUpDown();
			this.label1 = new Label();
			this.label2 = new Label();
			this.tabControl = new FBTabControl();
			this.timeInTabPage = new TabPage();
			this._inDummyTextBox = new TextBox();
			this.effectInGroupBox = new GroupBox();
			this._effectInLinkPanel = new Panel();
			this._poweredByLinkLabel = new LinkLabel();
			this.label3 = new Label();
			this.shapeInControl = new ShapeControl();
			this.directionInControl = new DirectionControl();
			this.amountInControl = new TrackBarControl();
			this.durationInControl = new DurationControl();
			this.effectInControl = new FBComboBox();
			this.timeOutTabPage = new TabPage();
			this.effectOutGroupBox = new GroupBox();
			this._effectOutLinkPanel = new Panel();
			this.linkLabel1 = new LinkLabel();
			this.label4 = new Label();
			this.shapeOutControl = new ShapeControl();
			this.directionOutControl = new DirectionControl();
			this.amountOutControl = new TrackBarControl();
			this.durationOutControl = new DurationControl();
			this.effectOutControl = new FBComboBox();
			this.timingOutPanel = new FBPanel();
			this.timeOutControl = new FBNumericUpDown();
			this.label8 = new Label();
			this.label7 = new Label();
			this.groupBox = new GroupBox();
			this._optinsPanel = new Panel();
			this._keyDrivenCheckBox = new CheckBox();
			this._timingCheckBox = new CheckBox();
			this.timingInPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.timeInControl)).BeginInit();
			this.tabControl.SuspendLayout();
			this.timeInTabPage.SuspendLayout();
			this.effectInGroupBox.SuspendLayout();
			this._effectInLinkPanel.SuspendLayout();
			this.timeOutTabPage.SuspendLayout();
			this.effectOutGroupBox.SuspendLayout();
			this._effectOutLinkPanel.SuspendLayout();
			this.timingOutPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.timeOutControl)).BeginInit();
			this.groupBox.SuspendLayout();
			this._optinsPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// timingInPanel
			// 
			this.timingInPanel.Border = false;
			this.timingInPanel.BorderColor = System.Drawing.Color.Black;
			this.timingInPanel.BorderPadding = new Padding(0);
			this.timingInPanel.BorderSize = 1;
			this.timingInPanel.ClearCorners = false;
			this.timingInPanel.Controls.Add(this.timeInControl);
			this.timingInPanel.Controls.Add(this.label1);
			this.timingInPanel.Controls.Add(this.label2);
			this.timingInPanel.Dock = DockStyle.Top;
			this.timingInPanel.Location = new System.Drawing.Point(3, 3);
			this.timingInPanel.Name = "timingInPanel";
			this.timingInPanel.Radius = 8;
			this.timingInPanel.RoundedBorder = false;
			this.timingInPanel.Size = new System.Drawing.Size(199, 44);
			this.timingInPanel.TabIndex = 0;
			this.timingInPanel.TabStop = true;
			// 
			// timeInControl
			// 
			this.timeInControl.Border = false;
			this.timeInControl.BorderColor = System.Drawing.Color.Black;
			this.timeInControl.BorderSize = 1;
			this.timeInControl.DecimalPlaces = 2;
			this.timeInControl.Increment = new decimal(new int[] { 25, 0, 0, 131072 });
			this.timeInControl.Location = new System.Drawing.Point(75, 9);
			this.timeInControl.Maximum = new decimal(new int[] { 99950, 0, 0, 131072 });
			this.timeInControl.Name = "timeInControl";
			this.timeInControl.Size = new System.Drawing.Size(54, 22);
			this.timeInControl.TabIndex = 1;
			this.timeInControl.Wrap = false;
			this.timeInControl.ValueChanged += new EventHandler(timeInControl_ValueChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(7, 13);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(63, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Enter Time:";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(131, 13);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(49, 13);
			this.label2.TabIndex = 3;
			this.label2.Text = "seconds";
			// 
			// tabControl
			// 
			this.tabControl.Controls.Add(this.timeInTabPage);
			this.tabControl.Controls.Add(this.timeOutTabPage);
			this.tabControl.Dock = DockStyle.Top;
			this.tabControl.ItemSize = new System.Drawing.Size(48, 18);
			this.tabControl.Location = new System.Drawing.Point(3, 40);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.ShowToolTips = true;
			this.tabControl.Size = new System.Drawing.Size(213, 374);
			this.tabControl.TabIndex = 1;
			// 
			// timeInTabPage
			// 
			this.timeInTabPage.BackColor = global::Belnotro.DesignCenter.Properties.Settings.Default.ControlBackColor;
			this.timeInTabPage.Controls.Add(this._inDummyTextBox);
			this.timeInTabPage.Controls.Add(this.effectInGroupBox);
			this.timeInTabPage.Controls.Add(this.timingInPanel);
			this.timeInTabPage.Location = new System.Drawing.Point(4, 22);
			this.timeInTabPage.Name = "timeInTabPage";
			this.timeInTabPage.Padding = new Padding(3);
			this.timeInTabPage.Size = new System.Drawing.Size(205, 348);
			this.timeInTabPage.TabIndex = 0;
			this.timeInTabPage.Text = "Time In";
			// 
			// _inDummyTextBox
			// 
			this._inDummyTextBox.Location = new System.Drawing.Point(0, 300);
			this._inDummyTextBox.Name = "_inDummyTextBox";
			this._inDummyTextBox.Size = new System.Drawing.Size(0, 22);
			this._inDummyTextBox.TabIndex = 8;
			this._inDummyTextBox.Enter += new EventHandler(this._inDummyTextBox_Enter);
			// 
			// effectInGroupBox
			// 
			this.effectInGroupBox.AutoSize = true;
			this.effectInGroupBox.Controls.Add(this._effectInLinkPanel);
			this.effectInGroupBox.Controls.Add(this.shapeInControl);
			this.effectInGroupBox.Controls.Add(this.directionInControl);
			this.effectInGroupBox.Controls.Add(this.amountInControl);
			this.effectInGroupBox.Controls.Add(this.durationInControl);
			this.effectInGroupBox.Controls.Add(this.effectInControl);
			this.effectInGroupBox.Dock = DockStyle.Top;
			this.effectInGroupBox.Location = new System.Drawing.Point(3, 47);
			this.effectInGroupBox.Name = "effectInGroupBox";
			this.effectInGroupBox.Padding = new Padding(5, 10, 5, 10);
			this.effectInGroupBox.Size = new System.Drawing.Size(199, 301);
			this.effectInGroupBox.TabIndex = 2;
			this.effectInGroupBox.TabStop = false;
			this.effectInGroupBox.Text = "Effect";
			// 
			// _effectInLinkPanel
			// 
			this._effectInLinkPanel.Controls.Add(this._poweredByLinkLabel);
			this._effectInLinkPanel.Controls.Add(this.label3);
			this._effectInLinkPanel.Dock = DockStyle.Top;
			this._effectInLinkPanel.Location = new System.Drawing.Point(5, 271);
			this._effectInLinkPanel.Name = "_effectInLinkPanel";
			this._effectInLinkPanel.Size = new System.Drawing.Size(189, 20);
			this._effectInLinkPanel.TabIndex = 8;
			this._effectInLinkPanel.Visible = false;
			// 
			// _poweredByLinkLabel
			// 
			this._poweredByLinkLabel.Anchor = AnchorStyles.Top;
			this._poweredByLinkLabel.AutoSize = true;
			this._poweredByLinkLabel.BackColor = System.Drawing.Color.Transparent;
			this._poweredByLinkLabel.Location = new System.Drawing.Point(98, 3);
			this._poweredByLinkLabel.Name = "_poweredByLinkLabel";
			this._poweredByLinkLabel.Size = new System.Drawing.Size(48, 13);
			this._poweredByLinkLabel.TabIndex = 1;
			this._poweredByLinkLabel.TabStop = true;
			this._poweredByLinkLabel.Text = "FlashEff";
			this._poweredByLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this._poweredByLinkLabel_LinkClicked);
			// 
			// label3
			// 
			this.label3.Anchor = AnchorStyles.Top;
			this.label3.AutoSize = true;
			this.label3.BackColor = System.Drawing.Color.Transparent;
			this.label3.Location = new System.Drawing.Point(34, 3);
			this.label3.Margin = new Padding(0);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(67, 13);
			this.label3.TabIndex = 0;
			this.label3.Text = "Powered by";
			// 
			// shapeInControl
			// 
			this.shapeInControl.ComponentControl = null;
			this.shapeInControl.ContentControl = null;
			this.shapeInControl.Dock = DockStyle.Top;
			this.shapeInControl.Font = new System.Drawing.Font("Segoe UI", 8.25F);
			this.shapeInControl.Label = "";
			this.shapeInControl.Location = new System.Drawing.Point(5, 231);
			this.shapeInControl.MaximumSize = new System.Drawing.Size(187, 40);
			this.shapeInControl.MinimumSize = new System.Drawing.Size(187, 40);
			this.shapeInControl.Name = "shapeInControl";
			this.shapeInControl.SelectedIndex = 0;
			this.shapeInControl.SelectedShape = "circle";
			this.shapeInControl.Size = new System.Drawing.Size(187, 40);
			this.shapeInControl.Tab = ControlBuilder.Tab.Content;
			this.shapeInControl.TabIndex = 7;
			this.shapeInControl.Visible = false;
			this.shapeInControl.ValueChanged += new FPControl.ValueChangedHandler(shapeInControl_ValueChanged);
			// 
			// directionInControl
			// 
			this.directionInControl.ComponentControl = null;
			this.directionInControl.ContentControl = null;
			this.directionInControl.DirectionType = DirectionControl.Type.InAll;
			this.directionInControl.Dock = DockStyle.Top;
			this.directionInControl.Font = new System.Drawing.Font("Segoe UI", 8.25F);
			this.directionInControl.Label = "Direction:";
			this.directionInControl.Location = new System.Drawing.Point(5, 161);
			this.directionInControl.Name = "directionInControl";
			this.directionInControl.Size = new System.Drawing.Size(189, 70);
			this.directionInControl.Tab = ControlBuilder.Tab.Content;
			this.directionInControl.TabIndex = 6;
			this.directionInControl.Visible = false;
			this.directionInControl.ValueChanged += new FPControl.ValueChangedHandler(directionInControl_ValueChanged);
			// 
			// amountInControl
			// 
			this.amountInControl.AutoSize = true;
			this.amountInControl.ComponentControl = null;
			this.amountInControl.ContentControl = null;
			this.amountInControl.Dock = DockStyle.Top;
			this.amountInControl.Font = new System.Drawing.Font("Segoe UI", 8.25F);
			this.amountInControl.Label = "Amount:";
			this.amountInControl.LargeChange = 10;
			this.amountInControl.Location = new System.Drawing.Point(5, 84);
			this.amountInControl.Maximum = 100;
			this.amountInControl.MaximumSize = new System.Drawing.Size(196, 0);
			this.amountInControl.Minimum = 0;
			this.amountInControl.MinimumSize = new System.Drawing.Size(196, 0);
			this.amountInControl.Multiplier = new decimal(new int[] { 1, 0, 0, 0 });
			this.amountInControl.Name = "amountInControl";
			this.amountInControl.Padding = new Padding(3);
			this.amountInControl.Size = new System.Drawing.Size(196, 77);
			this.amountInControl.SmallChange = 1;
			this.amountInControl.Tab = ControlBuilder.Tab.Content;
			this.amountInControl.TabIndex = 5;
			this.amountInControl.TickFrequency = 10;
			this.amountInControl.Value = new decimal(new int[] { 50, 0, 0, 0 });
			this.amountInControl.Visible = false;
			this.amountInControl.ValueChanged += new FPControl.ValueChangedHandler(amountInControl_ValueChanged);
			// 
			// durationInControl
			// 
			this.durationInControl.ComponentControl = null;
			this.durationInControl.ContentControl = null;
			this.durationInControl.Dock = DockStyle.Top;
			this.durationInControl.Font = new System.Drawing.Font("Segoe UI", 8.25F);
			this.durationInControl.Label = "";
			this.durationInControl.Location = new System.Drawing.Point(5, 48);
			this.durationInControl.Name = "durationInControl";
			this.durationInControl.Size = new System.Drawing.Size(189, 36);
			this.durationInControl.Tab = ControlBuilder.Tab.Content;
			this.durationInControl.TabIndex = 4;
			this.durationInControl.Value = new decimal(new int[] { 1, 0, 0, 0 });
			this.durationInControl.Visible = false;
			this.durationInControl.ValueChanged += new FPControl.ValueChangedHandler(durationInControl_ValueChanged);
			// 
			// effectInControl
			// 
			this.effectInControl.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
			this.effectInControl.AutoCompleteSource = AutoCompleteSource.ListItems;
			this.effectInControl.Border = true;
			this.effectInControl.BorderColor = global::Belnotro.DesignCenter.Properties.Settings.Default.ControlBorderColor;
			this.effectInControl.BorderSize = 1;
			this.effectInControl.Dock = DockStyle.Top;
			this.effectInControl.DrawMode = DrawMode.OwnerDrawFixed;
			this.effectInControl.DropDownStyle = ComboBoxStyle.DropDownList;
			this.effectInControl.FormattingEnabled = true;
			this.effectInControl.Location = new System.Drawing.Point(5, 25);
			this.effectInControl.MaximumSize = new System.Drawing.Size(185, 0);
			this.effectInControl.MinimumSize = new System.Drawing.Size(185, 0);
			this.effectInControl.Name = "effectInControl";
			this.effectInControl.Size = new System.Drawing.Size(185, 23);
			this.effectInControl.TabIndex = 3;
			this.effectInControl.DrawItem += new DrawItemEventHandler(this.effectComboBox_DrawItem);
			this.effectInControl.SelectedIndexChanged += new EventHandler(this.effectInControl_SelectedIndexChanged);
			// 
			// timeOutTabPage
			// 
			this.timeOutTabPage.BackColor = global::Belnotro.DesignCenter.Properties.Settings.Default.ControlBackColor;
			this.timeOutTabPage.Controls.Add(this.effectOutGroupBox);
			this.timeOutTabPage.Controls.Add(this.timingOutPanel);
			this.timeOutTabPage.Location = new System.Drawing.Point(4, 22);
			this.timeOutTabPage.Name = "timeOutTabPage";
			this.timeOutTabPage.Padding = new Padding(3);
			this.timeOutTabPage.Size = new System.Drawing.Size(205, 348);
			this.timeOutTabPage.TabIndex = 1;
			this.timeOutTabPage.Text = "Time Out";
			// 
			// effectOutGroupBox
			// 
			this.effectOutGroupBox.AutoSize = true;
			this.effectOutGroupBox.Controls.Add(this._effectOutLinkPanel);
			this.effectOutGroupBox.Controls.Add(this.shapeOutControl);
			this.effectOutGroupBox.Controls.Add(this.directionOutControl);
			this.effectOutGroupBox.Controls.Add(this.amountOutControl);
			this.effectOutGroupBox.Controls.Add(this.durationOutControl);
			this.effectOutGroupBox.Controls.Add(this.effectOutControl);
			this.effectOutGroupBox.Dock = DockStyle.Top;
			this.effectOutGroupBox.Location = new System.Drawing.Point(3, 47);
			this.effectOutGroupBox.Name = "effectOutGroupBox";
			this.effectOutGroupBox.Padding = new Padding(5, 10, 5, 10);
			this.effectOutGroupBox.Size = new System.Drawing.Size(199, 301);
			this.effectOutGroupBox.TabIndex = 11;
			this.effectOutGroupBox.TabStop = false;
			this.effectOutGroupBox.Text = "Effect";
			// 
			// _effectOutLinkPanel
			// 
			this._effectOutLinkPanel.Controls.Add(this.linkLabel1);
			this._effectOutLinkPanel.Controls.Add(this.label4);
			this._effectOutLinkPanel.Dock = DockStyle.Top;
			this._effectOutLinkPanel.Location = new System.Drawing.Point(5, 271);
			this._effectOutLinkPanel.Name = "_effectOutLinkPanel";
			this._effectOutLinkPanel.Size = new System.Drawing.Size(189, 20);
			this._effectOutLinkPanel.TabIndex = 17;
			this._effectOutLinkPanel.Visible = false;
			// 
			// linkLabel1
			// 
			this.linkLabel1.Anchor = AnchorStyles.Top;
			this.linkLabel1.AutoSize = true;
			this.linkLabel1.BackColor = System.Drawing.Color.Transparent;
			this.linkLabel1.Location = new System.Drawing.Point(98, 3);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Size = new System.Drawing.Size(48, 13);
			this.linkLabel1.TabIndex = 1;
			this.linkLabel1.TabStop = true;
			this.linkLabel1.Text = "FlashEff";
			this.linkLabel1.LinkClicked += new LinkLabelLinkClickedEventHandler(this._poweredByLinkLabel_LinkClicked);
			// 
			// label4
			// 
			this.label4.Anchor = AnchorStyles.Top;
			this.label4.AutoSize = true;
			this.label4.BackColor = System.Drawing.Color.Transparent;
			this.label4.Location = new System.Drawing.Point(34, 3);
			this.label4.Margin = new Padding(0);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(67, 13);
			this.label4.TabIndex = 0;
			this.label4.Text = "Powered by";
			// 
			// shapeOutControl
			// 
			this.shapeOutControl.ComponentControl = null;
			this.shapeOutControl.ContentControl = null;
			this.shapeOutControl.Dock = DockStyle.Top;
			this.shapeOutControl.Font = new System.Drawing.Font("Segoe UI", 8.25F);
			this.shapeOutControl.Label = "";
			this.shapeOutControl.Location = new System.Drawing.Point(5, 231);
			this.shapeOutControl.MaximumSize = new System.Drawing.Size(187, 40);
			this.shapeOutControl.MinimumSize = new System.Drawing.Size(187, 40);
			this.shapeOutControl.Name = "shapeOutControl";
			this.shapeOutControl.SelectedIndex = 0;
			this.shapeOutControl.SelectedShape = "circle";
			this.shapeOutControl.Size = new System.Drawing.Size(187, 40);
			this.shapeOutControl.Tab = ControlBuilder.Tab.Content;
			this.shapeOutControl.TabIndex = 16;
			this.shapeOutControl.Visible = false;
			this.shapeOutControl.ValueChanged += new FPControl.ValueChangedHandler(shapeOutControl_ValueChanged);
			// 
			// directionOutControl
			// 
			this.directionOutControl.ComponentControl = null;
			this.directionOutControl.ContentControl = null;
			this.directionOutControl.DirectionType = DirectionControl.Type.InAll;
			this.directionOutControl.Dock = DockStyle.Top;
			this.directionOutControl.Font = new System.Drawing.Font("Segoe UI", 8.25F);
			this.directionOutControl.Label = "Direction:";
			this.directionOutControl.Location = new System.Drawing.Point(5, 161);
			this.directionOutControl.Name = "directionOutControl";
			this.directionOutControl.Size = new System.Drawing.Size(189, 70);
			this.directionOutControl.Tab = ControlBuilder.Tab.Content;
			this.directionOutControl.TabIndex = 15;
			this.directionOutControl.Visible = false;
			this.directionOutControl.ValueChanged += new FPControl.ValueChangedHandler(directionOutControl_ValueChanged);
			// 
			// amountOutControl
			// 
			this.amountOutControl.AccessibleRole = AccessibleRole.None;
			this.amountOutControl.AutoSize = true;
			this.amountOutControl.ComponentControl = null;
			this.amountOutControl.ContentControl = null;
			this.amountOutControl.Dock = DockStyle.Top;
			this.amountOutControl.Font = new System.Drawing.Font("Segoe UI", 8.25F);
			this.amountOutControl.Label = "Amount:";
			this.amountOutControl.LargeChange = 10;
			this.amountOutControl.Location = new System.Drawing.Point(5, 84);
			this.amountOutControl.Maximum = 100;
			this.amountOutControl.MaximumSize = new System.Drawing.Size(196, 0);
			this.amountOutControl.Minimum = 0;
			this.amountOutControl.MinimumSize = new System.Drawing.Size(196, 0);
			this.amountOutControl.Multiplier = new decimal(new int[] { 1, 0, 0, 0 });
			this.amountOutControl.Name = "amountOutControl";
			this.amountOutControl.Padding = new Padding(3);
			this.amountOutControl.Size = new System.Drawing.Size(196, 77);
			this.amountOutControl.SmallChange = 1;
			this.amountOutControl.Tab = ControlBuilder.Tab.Content;
			this.amountOutControl.TabIndex = 14;
			this.amountOutControl.TickFrequency = 10;
			this.amountOutControl.Value = new decimal(new int[] { 50, 0, 0, 0 });
			this.amountOutControl.Visible = false;
			this.amountOutControl.ValueChanged += new FPControl.ValueChangedHandler(amountOutControl_ValueChanged);
			// 
			// durationOutControl
			// 
			this.durationOutControl.ComponentControl = null;
			this.durationOutControl.ContentControl = null;
			this.durationOutControl.Dock = DockStyle.Top;
			this.durationOutControl.Font = new System.Drawing.Font("Segoe UI", 8.25F);
			this.durationOutControl.Label = "";
			this.durationOutControl.Location = new System.Drawing.Point(5, 48);
			this.durationOutControl.Name = "durationOutControl";
			this.durationOutControl.Size = new System.Drawing.Size(189, 36);
			this.durationOutControl.Tab = ControlBuilder.Tab.Content;
			this.durationOutControl.TabIndex = 13;
			this.durationOutControl.Value = new decimal(new int[] { 1, 0, 0, 0 });
			this.durationOutControl.Visible = false;
			this.durationOutControl.ValueChanged += new FPControl.ValueChangedHandler(durationOutControl_ValueChanged);
			// 
			// effectOutControl
			// 
			this.effectOutControl.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
			this.effectOutControl.AutoCompleteSource = AutoCompleteSource.ListItems;
			this.effectOutControl.Border = true;
			this.effectOutControl.BorderColor = global::Belnotro.DesignCenter.Properties.Settings.Default.ControlBorderColor;
			this.effectOutControl.BorderSize = 1;
			this.effectOutControl.Dock = DockStyle.Top;
			this.effectOutControl.DrawMode = DrawMode.OwnerDrawFixed;
			this.effectOutControl.DropDownStyle = ComboBoxStyle.DropDownList;
			this.effectOutControl.FormattingEnabled = true;
			this.effectOutControl.Location = new System.Drawing.Point(5, 25);
			this.effectOutControl.MaximumSize = new System.Drawing.Size(185, 0);
			this.effectOutControl.MinimumSize = new System.Drawing.Size(185, 0);
			this.effectOutControl.Name = "effectOutControl";
			this.effectOutControl.Size = new System.Drawing.Size(185, 23);
			this.effectOutControl.TabIndex = 12;
			this.effectOutControl.DrawItem += new DrawItemEventHandler(this.effectComboBox_DrawItem);
			this.effectOutControl.SelectedIndexChanged += new EventHandler(this.effectOutControl_SelectedIndexChanged);
			// 
			// timingOutPanel
			// 
			this.timingOutPanel.Border = false;
			this.timingOutPanel.BorderColor = System.Drawing.Color.Black;
			this.timingOutPanel.BorderPadding = new Padding(0);
			this.timingOutPanel.BorderSize = 1;
			this.timingOutPanel.ClearCorners = false;
			this.timingOutPanel.Controls.Add(this.timeOutControl);
			this.timingOutPanel.Controls.Add(this.label8);
			this.timingOutPanel.Controls.Add(this.label7);
			this.timingOutPanel.Dock = DockStyle.Top;
			this.timingOutPanel.Location = new System.Drawing.Point(3, 3);
			this.timingOutPanel.Name = "timingOutPanel";
			this.timingOutPanel.Radius = 8;
			this.timingOutPanel.RoundedBorder = false;
			this.timingOutPanel.Size = new System.Drawing.Size(199, 44);
			this.timingOutPanel.TabIndex = 9;
			this.timingOutPanel.TabStop = true;
			// 
			// timeOutControl
			// 
			this.timeOutControl.Border = false;
			this.timeOutControl.BorderColor = System.Drawing.Color.Black;
			this.timeOutControl.BorderSize = 1;
			this.timeOutControl.DecimalPlaces = 2;
			this.timeOutControl.Increment = new decimal(new int[] { 25, 0, 0, 131072 });
			this.timeOutControl.Location = new System.Drawing.Point(75, 9);
			this.timeOutControl.Maximum = new decimal(new int[] { 99975, 0, 0, 131072 });
			this.timeOutControl.Name = "timeOutControl";
			this.timeOutControl.Size = new System.Drawing.Size(54, 22);
			this.timeOutControl.TabIndex = 10;
			this.timeOutControl.Wrap = false;
			this.timeOutControl.ValueChanged += new EventHandler(timeOutControl_ValueChanged);
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(7, 13);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(54, 13);
			this.label8.TabIndex = 5;
			this.label8.Text = "Exit Time:";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(131, 13);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(49, 13);
			this.label7.TabIndex = 7;
			this.label7.Text = "seconds";
			// 
			// groupBox
			// 
			this.groupBox.AutoSize = true;
			this.groupBox.Controls.Add(this.tabControl);
			this.groupBox.Controls.Add(this._optinsPanel);
			this.groupBox.Dock = DockStyle.Top;
			this.groupBox.Location = new System.Drawing.Point(3, 2);
			this.groupBox.Name = "groupBox";
			this.groupBox.Padding = new Padding(3, 5, 3, 3);
			this.groupBox.Size = new System.Drawing.Size(219, 417);
			this.groupBox.TabIndex = 1;
			this.groupBox.TabStop = false;
			this.groupBox.Text = "Timing";
			// 
			// _optinsPanel
			// 
			this._optinsPanel.Controls.Add(this._keyDrivenCheckBox);
			this._optinsPanel.Controls.Add(this._timingCheckBox);
			this._optinsPanel.Dock = DockStyle.Top;
			this._optinsPanel.Location = new System.Drawing.Point(3, 20);
			this._optinsPanel.Name = "_optinsPanel";
			this._optinsPanel.Size = new System.Drawing.Size(213, 20);
			this._optinsPanel.TabIndex = 2;
			// 
			// _keyDrivenCheckBox
			// 
			this._keyDrivenCheckBox.AutoSize = true;
			this._keyDrivenCheckBox.Location = new System.Drawing.Point(109, 0);
			this._keyDrivenCheckBox.Name = "_keyDrivenCheckBox";
			this._keyDrivenCheckBox.Size = new System.Drawing.Size(101, 17);
			this._keyDrivenCheckBox.TabIndex = 0;
			this._keyDrivenCheckBox.Text = "Keyboard Click";
			this._keyDrivenCheckBox.UseVisualStyleBackColor = true;
			this._keyDrivenCheckBox.Visible = false;
			this._keyDrivenCheckBox.CheckedChanged += new EventHandler(this._keyDrivenCheckBox_CheckedChanged);
			// 
			// _timingCheckBox
			// 
			this._timingCheckBox.AutoSize = true;
			this._timingCheckBox.Location = new System.Drawing.Point(0, 0);
			this._timingCheckBox.Name = "_timingCheckBox";
			this._timingCheckBox.Size = new System.Drawing.Size(106, 17);
			this._timingCheckBox.TabIndex = 0;
			this._timingCheckBox.Text = "Hide by Default";
			this._timingCheckBox.UseVisualStyleBackColor = true;
			this._timingCheckBox.CheckedChanged += new EventHandler(this._timingCheckBox_CheckedChanged);
			// 
			// TimingControl
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.AutoSize = true;
			this.BackColor = global::Belnotro.DesignCenter.Properties.Settings.Default.ControlBackColor;
			this.Controls.Add(this.groupBox);
			this.MinimumSize = new System.Drawing.Size(225, 0);
			this.Name = "TimingControl";
			this.Padding = new Padding(3, 2, 3, 2);
			this.Size = new System.Drawing.Size(225, 421);
			this.timingInPanel.ResumeLayout(false);
			this.timingInPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.timeInControl)).EndInit();
			this.tabControl.ResumeLayout(false);
			this.timeInTabPage.ResumeLayout(false);
			this.timeInTabPage.PerformLayout();
			this.effectInGroupBox.ResumeLayout(false);
			this.effectInGroupBox.PerformLayout();
			this._effectInLinkPanel.ResumeLayout(false);
			this._effectInLinkPanel.PerformLayout();
			this.timeOutTabPage.ResumeLayout(false);
			this.timeOutTabPage.PerformLayout();
			this.effectOutGroupBox.ResumeLayout(false);
			this.effectOutGroupBox.PerformLayout();
			this._effectOutLinkPanel.ResumeLayout(false);
			this._effectOutLinkPanel.PerformLayout();
			this.timingOutPanel.ResumeLayout(false);
			this.timingOutPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.timeOutControl)).EndInit();
			this.groupBox.ResumeLayout(false);
			this._optinsPanel.ResumeLayout(false);
			this._optinsPanel.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
