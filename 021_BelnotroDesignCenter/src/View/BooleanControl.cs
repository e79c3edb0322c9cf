/*
 * Shows a labelled pair of radio buttons for a true/false value and keeps it in step with bound
 * model properties. The value is read and written as a lowercase "true"/"false" string, and the
 * Not flag swaps which button stands for true. AddProperties subscribes to a model property, and
 * UpdateValues pushes that property's common value into the buttons. A check change on _true
 * reports the value back through OnValueChanged. SetData and DataBind handle the settings
 * Compare1, Compare2, Not, TrueLabel and FalseLabel after the base class has had its turn.
 */
using System;
using System.Windows.Forms;

namespace Belnotro.DesignCenter.View
{
	public partial class BooleanControl : FPControl
	{
		public BooleanControl()
		{
			IsSelfUpdating = true;
			InitializeComponent();
			IsSelfUpdating = false;
		}

		public override string Text
		{
			// Only a case-insensitive "true" (current culture) selects the true side; any other
			// text, including null, selects false.
			set { SetCheck(StringComparer.CurrentCultureIgnoreCase.Equals("true", value)); }
			// Reports the logical value rather than the button: with Not set, a checked _false
			// reads as "true".
			get { return (_not ? _false.Checked : _true.Checked).ToString().ToLower(); }
		}

		public override string Label
		{
			get { return _label.Text; }
			set { _label.Text = value; }
		}

		private string _compare1 = "true";
		/// <summary>
		/// Value compared with <see cref="Compare2"/> to decide
		/// which option is checked.
		/// </summary>
		public string Compare1
		{
			get { return _compare1; }
			set
			{
				_compare1 = value;
				// Equality is exact and case-sensitive, and a null Compare1 always counts as
				// unequal.
				bool b = _compare1 != null && _compare1.Equals(_compare2);
				if (_not)
					b = !b;
				SetCheck(b);

				OnPropertyChanged("Compare1", _compare1);
			}
		}

		private string _compare2 = "true";
		/// <summary>
		/// Value compared with <see cref="Compare1"/> to decide
		/// which option is checked.
		/// </summary>
		public string Compare2
		{
			get { return _compare2; }
			set
			{
				_compare2 = value;
				bool b = _compare2 != null && _compare2.Equals(_compare1);
				if (_not)
					b = !b;
				SetCheck(b);

				OnPropertyChanged("Compare2", _compare2);
			}
		}

		/// <summary>
		/// Not the values of the radio buttons
		/// </summary>
		private bool _not = false;
		public bool Not
		{
			get { return _not; }
			set
			{
				// Changing Not does not move the check; it only changes how later SetCheck calls
				// and Text map values to buttons.
				if (_not != value)
				{
					_not = value;
					OnPropertyChanged("Not", _not);
				}
			}
		}

		public string TrueLabel
		{
			get { return _true.Text; }
			set
			{
				if (_true.Text != value)
				{
					_true.Text = value;
					OnPropertyChanged("TrueLabel", _true.Text);
				}
			}
		}

		public string FalseLabel
		{
			get { return _false.Text; }
			set
			{
				if (_false.Text != value)
				{
					_false.Text = value;
					OnPropertyChanged("FalseLabel", _false.Text);
				}
			}
		}

		public override void Reset()
		{
			// Detaches the handler from every bound property before clearing, so old properties no
			// longer update this control.
			foreach (var p in m_Properties)
			{
				p.ValueChanged -= property_ValueChanged;
			}
			m_Properties.Clear();
		}

		public override void AddProperties(Model.PropertyGroup group)
		{
			// Binds only when the component names a property; otherwise the current check is kept.
			if (!string.IsNullOrEmpty(ComponentControl.Property))
			{
				Model.Property p = group.GetProperty(ComponentControl.Property);

				p.ValueChanged += property_ValueChanged;
				m_Properties.Add(p);

				// Shows the newly added property's value at once.
				UpdateValues();
			}
		}

		/// <summary>
		/// Occurs when a property value changes
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void property_ValueChanged(object sender, System.EventArgs e)
		{
			// While IsSelfUpdating is set, as during UpdateValues, property notifications are
			// ignored, so notifications raised during that update do not re-enter it.
			if (!IsSelfUpdating)
				UpdateValues();
		}

		/// <summary>
		/// Updates the checked option from the properties
		/// </summary>
		private void UpdateValues()
		{
			IsSelfUpdating = true;
			// GetCommonValue combines the bound properties; anything but a case-insensitive "true"
			// checks the false side.
			SetCheck(StringComparer.CurrentCultureIgnoreCase.Equals("true", GetCommonValue(m_Properties)));
			IsSelfUpdating = false;
		}

		private void SetCheck(bool value)
		{
			// Checks one button per value; with Not the mapping swaps, so true checks _false.
			if (_not)
			{
				if (value)
					_false.Checked = true;
				else
					_true.Checked = true;
			}
			else
			{
				if (value)
					_true.Checked = true;
				else
					_false.Checked = true;
			}
		}

		private void _true_Resize(object sender, EventArgs e)
		{
			// Keeps _false 3 pixels to the right of _true when auto-size changes _true's width.
			_false.Left = _true.Left + _true.Width + 3;
		}

		private void RadioButton_CheckedChanged(object sender, EventArgs e)
		{
			// The reported value follows Not, so it matches what Text returns.
			bool value = _not ? _false.Checked : _true.Checked;

			OnValueChanged(Property, value.ToString().ToLower(), m_Properties);
		}

		private void Control_MouseDown(object sender, MouseEventArgs e)
		{
			// On the content tab, a mouse press on a radio button clicks it directly. The press is
			// then raised on this control for every sender, including the label.
			if (Tab == ControlBuilder.Tab.Content)
			{
				RadioButton rb = sender as RadioButton;

				if (rb != null)
					rb.PerformClick();
			}

			OnMouseDown(e);
		}

		private void _label_Resize(object sender, EventArgs e)
		{
			// Example: a 37-pixel label puts _true at 43, and with _true 47 wide, _false lands at
			// 93.
			_true.Left = _label.Width + 6;
			_false.Left = _true.Left + _true.Width + 3;
		}

		public override bool SetData(FPControl sender, string property, object value)
		{
			// Properties the base class handles are done there; the rest are skipped while binding
			// is paused.
			if (base.SetData(sender, property, value))
				return true;

			if (PausedBinding)
				return false;

			// SetBroadcast gets the property name before the setter runs, and Broadcast is turned
			// back on afterwards, for every case including unknown names.
			SetBroadcast(property);

			bool ret = true;

			switch (property)
			{
				case "Compare1":
					Compare1 = value as string;
					break;
				case "Compare2":
					Compare2 = value as string;
					break;
				case "Not":
					// A null value, or any text other than a case-insensitive "true", clears Not.
					Not = value != null ? "true".Equals(value.ToString(), StringComparison.CurrentCultureIgnoreCase) : false;
					break;
				case "TrueLabel":
					TrueLabel = value as string;
					break;
				case "FalseLabel":
					FalseLabel = value as string;
					break;
				default:
					ret = false;
					break;
			}

			this.Broadcast = true;

			return ret;
		}

		public override bool DataBind(string property)
		{
			if (base.DataBind(property))
				return true;

			SetBroadcast(property);

			bool ret = true;

			// Re-raises OnPropertyChanged with the current value of the named property without
			// changing it; unknown names return false.
			switch (property)
			{
				case "Compare1":
					OnPropertyChanged("Compare1", _compare1);
					break;
				case "Compare2":
					OnPropertyChanged("Compare2", _compare2);
					break;
				case "Not":
					OnPropertyChanged("Not", _not);
					break;
				case "TrueLabel":
					OnPropertyChanged("TrueLabel", _true.Text);
					break;
				case "FalseLabel":
					OnPropertyChanged("FalseLabel", _false.Text);
					break;
				default:
					ret = false;
					break;
			}

			this.Broadcast = true;

			return ret;
		}
	}
}
