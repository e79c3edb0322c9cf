using System;

using Belnotro.UIComponents.Util;
using Belnotro.Utils;

namespace Belnotro.UIComponents.View.CustomControls
{
    /// <summary>
    /// Represents a Windows spin box control that can display decimal numeric values.
    /// </summary>
    public class FBNullableNumericUpDown : FBNumericUpDown
    {
        #region Constructor

        #region Windows Generated Code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing ){
            if(disposing && components != null) {
                components.Dispose();
                }
            base.Dispose( disposing );
            }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent(){
            this.components = new System.ComponentModel.Container();

            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            base.Text = "";
            }
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="FBNullableNumericUpDown"/> class.
        /// </summary>
        public FBNullableNumericUpDown(): base()
        {
            this.InitializeComponent();

            this.TextChanged += new EventHandler(this.IANumericUpDown_TextChanged);

            LostFocus += new EventHandler(this.IANumericUpDown_LostFocus);
            }

        #endregion

        #region Private member variables

        /// <summary>
        /// Holds the internal NullableDecimal.
        /// </summary>
        private Decimal? nullableValue;

        /// <summary>
        /// Holds the text that was last sent to the base class
        /// </summary>
        private string myText;

        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets the value assigned to the spin box.
        /// </summary>
        public Decimal? Value
        {
            get
            {
                return this.nullableValue;
            }
            set
            {
                this.Text = value.ToString();
            }
        }

        /// <summary>
        /// Gets or sets the value assigned to the spin box.  Intended to be used by 
        /// base class methods.
        /// </summary>
        public override string Text
        {
            get { return myText; }
            set
            {
                // A dash or an invalid string clears the value; a non-numeric valid string leaves
                // the previous value in place, so the text below falls back to that value.
                if (value.Equals("-") || !StringUtils.isValidString(value))
                {
                    nullableValue = null;
                }
                else if (StringUtils.isNumericString(value))
                {
                    nullableValue = Convert.ToDecimal(value);
                }

                // The base control always receives either a number rendered from the stored value
                // or a dash, never the raw input, so Text and Value stay in step.
                this.myText = nullableValue.HasValue ? nullableValue.ToString() : "-";
                base.Text = this.myText;
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Increments the value in the spin box.
        /// </summary>
        public override void UpButton()
        {
            decimal value;

            if (Value == null)
            {
                // From empty, both buttons start at zero when zero is allowed, otherwise at
                // Minimum, and do not step on that press.
                if (Minimum <= 0)
                {
                    Text = "0";
                }
                else
                {
                    Text = Minimum.ToString();
                }

                return;
            }

            value = Value.Value;
            value += Increment;

            // A step that would pass Maximum is dropped rather than clamped, so the value stays
            // where it was.
            if (value <= Maximum)
            {
                Text = value.ToString();
            }
        }


        /// <summary>
        /// Decrements the value in the spin box.
        /// </summary>
        public override void DownButton()
        {
            decimal value;

            if (Value == null)
            {
                if (Minimum <= 0)
                {
                    Text = "0";
                }
                else
                {
                    Text = Minimum.ToString();
                }

                return;
            }

            value = Value.Value;
            value -= Increment;

            // A step below Minimum is dropped rather than clamped.
            if (value >= Minimum)
            {
                Text = value.ToString();
            }
        }

        #endregion

        #region Event handlers

        private void IANumericUpDown_LostFocus(object sender, EventArgs e)
        {
            this.HandleLostFocus();
        }

        protected void HandleLostFocus()
        {
            // Reassigning the displayed text runs it through the Text setter, which normalizes
            // whatever was typed to a number or a dash.
            Text = base.Text;
        }

        private void IANumericUpDown_TextChanged(object sender, EventArgs e)
        {
            this.HandleTextChanged();
        }

        protected void HandleTextChanged()
        {
            try
            {
                Decimal? var = null;

                // Store last valid value
                if (!base.Text.Equals("-") && StringUtils.isValidString(base.Text) && base.Text.Length > 0 && StringUtils.isNumericString(base.Text))
                {
                    var = Convert.ToDecimal(base.Text);

                    // Out-of-range typed values warn the user and are clamped, for example 150
                    // with Maximum 100 becomes 100. Setting Text here raises TextChanged again,
                    // which re-enters this method with the clamped value, which then passes.
                    if (var < Minimum && var != null)
                    {
                        Belnotro.Utils.UI.Messages.UserMessage message =
                            UIMessageHelper.GetCompositeMessage("ValueOutOfRange", "less than minimum", var, "<", Minimum);
                        Announcer.AnnounceStop(message.Text, message.Title);

                        var = Minimum;
                        Text = var.ToString();
                    }

                    if (var > Maximum && var != null)
                    {
                        Belnotro.Utils.UI.Messages.UserMessage message =
                            UIMessageHelper.GetCompositeMessage("ValueOutOfRange", "greater than maximum", var, ">", Maximum);
                        Announcer.AnnounceStop(message.Text, message.Title);

                        var = Maximum;
                        Text = var.ToString();
                    }

                }

                // Anything that is not a number, including a dash or empty text, leaves the value
                // null.
                this.nullableValue = var;
            }
            catch (Exception ex)
            {
                // Conversion failures, such as a value too large for decimal, are reported instead
                // of escaping the event handler.
                Announcer.AnnounceException(ex);
            }
        }

        #endregion
    }
}
