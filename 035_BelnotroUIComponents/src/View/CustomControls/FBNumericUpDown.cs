/*
 * Extends NumericUpDown with a unit suffix shown after the number, a cap on typed length, optional
 * wrap-around for the spin buttons and an optional drawn border. The Text getter strips the
 * suffix, and the setter parses the value, rounds it to DecimalPlaces and appends the suffix
 * again. The length cap is recomputed whenever Maximum or DecimalPlaces changes. Typed text longer
 * than the cap is rolled back to the last accepted text, with _isSelfUpdating suppressing the
 * nested change events. _textUpdated marks that the box must be refreshed from Value when focus
 * leaves or Return is pressed.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace Belnotro.UIComponents.View.CustomControls
{
    public partial class FBNumericUpDown : NumericUpDown
    {
        private string _measure = string.Empty;
        private bool _wrap;
        private Color _BorderColor = Color.Black;
        private int _BorderSize = 1;
        private bool _Border;
        private bool _isSelfUpdating = false;
        /// <summary>
        /// Maximum number of characters allowed in the typed text, not counting the suffix.
        /// </summary>
        private int _maxLength = 3;
        /// <summary>
        /// Last text accepted from the box, including any suffix; it is restored when input exceeds
        /// the cap.
        /// </summary>
        private string _value = "";
        private bool _textUpdated = false;
        private Pen _BorderPen;

        public FBNumericUpDown()
            : base()
        {
            this._BorderPen = new Pen(Color.Black, 1.0f);

            InitializeComponent();
        }

        public override string Text
        {
            get
            {
                if (string.IsNullOrEmpty(this._measure))
                    return base.Text;
                else
                    return base.Text.Replace(this._measure, "");
            }
            set
            {
                if (!String.IsNullOrEmpty(value))
                {
                    decimal decTemp = new decimal(.0);

                    try
                    {
                        // Rounding happens before display. With 2 decimal places and suffix " kg",
                        // input "3.456" becomes "3.46 kg".
                        decTemp = System.Math.Round( decimal.Parse(value), this.DecimalPlaces);
                    }
                    catch (FormatException)
                    {
                        // Unparseable input is ignored, so the previous text stays.
                        return;
                    }
                    catch (OverflowException)
                    {
                        // A number too large for decimal is replaced by Maximum.
                        decTemp = this.Maximum;
                    }
                    base.Text = decTemp + _measure;
                }
                else
                {
                    base.Text = string.Empty;
                }
            }
        }

        [DefaultValue(typeof(string), "")]
        public string Measure
        {
            get { return _measure; }
            set
            {
                _measure = (value == null) ? string.Empty : value;
                // Only a repaint; existing text gets the new suffix on the next Text assignment.
                this.Refresh();
            }
        }

        public bool Wrap
        {
            get { return _wrap; }
            set
            {
                _wrap = value;
            }
        }

        public Color BorderColor
        {
            get { return _BorderColor; }
            set
            {
                _BorderColor = value;
                // The pen is kept in sync here, so OnPaint never recreates it.
                this._BorderPen.Color = this._BorderColor;
                this.Invalidate();
            }
        }

        public int BorderSize
        {
            get { return _BorderSize; }
            set
            {
                _BorderSize = value;
                this._BorderPen.Width = value;
                this.Invalidate();
            }
        }
        public bool Border
        {
            get { return _Border; }
            set
            {
                _Border = value;
                this.Invalidate();
            }
        }

        public new decimal Maximum { 
            get 
            { 
                return base.Maximum; 
            }
            set 
            {
                base.Maximum = value;

                if (base.DecimalPlaces > 0)
                {
                    // Counts integer digits plus decimals plus one for the separator. For Maximum
                    // 100 and 2 places that is 3 + 2 + 1 = 6.
                    this._maxLength = System.Math.Floor(base.Maximum).ToString().Length + base.DecimalPlaces + 1;
                }
                else
                {
                    this._maxLength = base.Maximum.ToString().Length;
                }
                
            }
        }
        public new int DecimalPlaces { 
            get 
            { 
                return base.DecimalPlaces; 
            }
            set 
            { 
                base.DecimalPlaces = value;
                
                if (base.DecimalPlaces > 0)
                {
                    // Same formula as the Maximum setter, so the cap follows whichever property
                    // changed last.
                    this._maxLength = System.Math.Floor(base.Maximum).ToString().Length + base.DecimalPlaces + 1;
                }
                else
                {
                    this._maxLength = base.Maximum.ToString().Length;
                }
            }
        }

        protected override void OnTextBoxTextChanged(Object source, EventArgs e)
        {
            if (!this._isSelfUpdating)
            {
                if (this.Text.Length > this._maxLength)
                {
                    this._isSelfUpdating = true;

                    // Setting base.Text re-enters this handler. The flag makes that nested call do
                    // nothing, and it also blocks UpdateEditText and OnValueChanged.
                    base.Text = this._value;
                    _textUpdated = true;
                    this._isSelfUpdating = false;
                }
                else
                {
                    this._value = base.Text;
                    // Only accepted text reaches the base handler, which records the user edit.
                    base.OnTextBoxTextChanged(source, e);
                }
            }
        }
        protected override void UpdateEditText()
        {
            if (!this._isSelfUpdating)
            {
                base.UpdateEditText();
            }
        }
        protected override void OnLeave(EventArgs e)
        {
            if (_textUpdated)
            {
                _textUpdated = false;
                // After a rollback, the box is rewritten from Value and ValueChanged is raised
                // once.
                base.UpdateEditText();
                base.OnValueChanged(EventArgs.Empty);
            }
            base.OnLeave(e);
        }
        protected override void OnValueChanged(System.EventArgs e)
        {
            if (!this._isSelfUpdating)
            {
                base.OnValueChanged(e);
            }
        }
        protected override void OnTextBoxKeyDown(object source, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return && _textUpdated)
            {
                _textUpdated = false;
                base.UpdateEditText();
                base.OnValueChanged(EventArgs.Empty);
            }
            base.OnTextBoxKeyDown(source, e);
        }
        public override void UpButton()
        {
            decimal result = this.Value + this.Increment;
            if (result <= this.Maximum)
            {
                // Without Wrap, an overshooting step leaves Value unchanged rather than clamping
                // it to Maximum.
                this.Value = result;
            }
            else
            {
                if (this._wrap)
                {
                    // For Min 0, Max 10, Increment 3 and Value 9, the result 12 overshoots by 2,
                    // giving 0 + (3 - 2) = 1.
                    this.Value = this.Minimum + (this.Increment - (result - this.Maximum));
                }
            }
        }

        public override void DownButton()
        {
            decimal result = this.Value - this.Increment;
            if (result >= this.Minimum)
            {
                this.Value = result;
            }
            else
            {
                if (this._wrap)
                {
                    // For Min 0, Max 10, Increment 3 and Value 1, the result -2 undershoots by 2,
                    // giving 10 - (3 - 2) = 9.
                    this.Value = this.Maximum - (this.Increment - (this.Minimum - result));
                }
            }
        }
        protected override void OnEnter(System.EventArgs e)
        {
            base.OnEnter(e);
            // The length comes from Text without the suffix. A selection from 0 therefore covers
            // the number and leaves the trailing suffix unselected.
            this.Select(0, Text.Length);
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Creates a BorderPen if enabled
            if (this._Border)
            {
                // Subtracting 1 keeps the right and bottom edges inside the client area.
                e.Graphics.DrawRectangle(
                    this._BorderPen,
                    new Rectangle(0, 0, this.Width - 1, this.Height - 1));
            }
        }
    }
}
