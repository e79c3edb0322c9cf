/*
 * A color picker drawn like a closed combo box, with a swatch of the current color on the left and
 * a drop-down button on the right. A click or the Enter key opens a ColorDialog seeded with the
 * current color and with a custom palette that is static, so every instance shares it. Accepting
 * the dialog adds the chosen color to that palette and sets Color. Color is stored in the swatch
 * brush, and setting a different value repaints and raises ColorChanged. Mouse, focus and enabled
 * events only update a button state that OnPaint reads.
 */
namespace Belnotro.UIComponents.View.CustomControls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using System.Windows.Forms.VisualStyles;

    #region Documentation
    ///#expand <summary><codefile><file path="DeveloperDocumentation/UIComponents/FBColorPicker.cs.xml" /></codefile></summary>
    #endregion
    public class FBColorPicker : UserControl
    {
        #region Constructors

        /// <summary>
        /// Defaults to black. The brush also starts black, so this constructor raises no
        /// ColorChanged.
        /// </summary>
        public FBColorPicker() : this(Color.Black) {}

        public FBColorPicker(Color color)
        {
            InitializeComponent();
            // All drawing happens in OnPaint with double buffering, and OnPaintBackground below is
            // left empty, so the background is never erased separately.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            Color = color;
        }
        #endregion

        #region Properties

        private bool disposable = true;

        /// <summary>
        /// The brush is both where Color is stored and what the swatch is painted with.
        /// </summary>
        private SolidBrush _colorBrush = new SolidBrush(Color.Black);
        public Color Color
        {
           get { return _colorBrush.Color; }
           set
           {
               // Color.Equals also compares named-color state, so an unnamed color with the same
               // ARGB as a named one counts as a change.
               if(!_colorBrush.Color.Equals(value))
               {
                   _colorBrush.Color = value;
                   this.Invalidate();
                   this.OnColorChanged(EventArgs.Empty);
               }
           }
        }

        public bool FullOpenDialog
        {
            get { return this.colorDialog.FullOpen; }
            set {  this.colorDialog.FullOpen =value; }
        }

        public override string Text
        {
            get
            {
                // Six hex digits with no '#' and no alpha. Example: an opaque color with red 0x12,
                // green 0x34 and blue 0x56 gives "123456".
                return ColorToHex(_colorBrush.Color);
            }
            set
            {
                try
                {
                    // An empty string gives black. Anything else gets a '#' prefix and is parsed
                    // by ColorTranslator.FromHtml, and any exception falls back to black, so this
                    // setter never throws on bad text.
                    Color = value == "" ? Color.Black : ColorTranslator.FromHtml("#" + value);
                }
                catch (Exception)
                {
                    Color = Color.Black;
                }
            }
        }

        #endregion

        #region Static Color Utility Methods

        /// <summary>
        /// Converts a color to a HEX value, without the alpha channel
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        public static string ColorToHex(Color color)
        {
         // X8 pads to eight digits even for the negative ints that opaque colors give, so
         // Substring(2) always removes exactly the alpha byte. Example: 0xFF123456 formats as
         // "FF123456" and returns "123456".
         return String.Format("{0:X8}", color.ToArgb()).Substring(2);
        }

        public static Color ColorFromHex(string hex)
        {
            // Has no fallback, so unlike the Text setter it lets parse failures propagate.
            return ColorTranslator.FromHtml("#" + hex);
        }

        /// <summary>
        /// Gets or sets a value indicating if the control should be disposed
        /// </summary>
        public bool Disposable
        {
            get
            {
                return this.disposable;
            }
            set
            {
                this.disposable = value;
            }
        }
        #endregion

        #region Variables

        /// <summary>
        /// Fills empty palette slots, and AddCustomColor treats any slot holding this value as
        /// free.
        /// </summary>
        const int m_defaultCustomColor = 0xFFFFFF;
        private System.ComponentModel.IContainer components;
        private ColorDialog colorDialog;
        private ComboBoxState m_buttonState = ComboBoxState.Normal;
        /// <summary>
        /// Static, so all instances share one palette. It stays null until the first dialog returns
        /// or a color is added.
        /// </summary>
        private static int[] _customColors = null;

        #endregion

        #region Events

        [Description("Triggered when the color value of the control has changed"), Category("Property Changed")]
        public event EventHandler ColorChanged;

        protected virtual void OnColorChanged(EventArgs e)
        {
            if (ColorChanged != null)
                ColorChanged(this, e);
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // When Disposable is false the call does nothing, so neither components nor the base
            // control is disposed.
            if (this.disposable)
            {
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
        }
        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.colorDialog = new System.Windows.Forms.ColorDialog();
            this.SuspendLayout();
            // 
            // colorDialog
            // 
            this.colorDialog.FullOpen = true;
            // 
            // FBColorPicker
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.MinimumSize = new System.Drawing.Size(17, 0);
            this.Name = "FBColorPicker";
            this.Size = new System.Drawing.Size(36, 21);
            this.Click += new System.EventHandler(this.ColorPicker_Click);
            this.ResumeLayout(false);
        }
        #endregion

        #region Control Events

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            // The Disabled state set here persists, because the mouse handlers change the state
            // only while enabled.
            if (this.Enabled)
                m_buttonState = ComboBoxState.Normal;
            else
                m_buttonState = ComboBoxState.Disabled;
            this.Invalidate();
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            if (this.Enabled)
            {
                // The state runs Hot on enter, Pressed on down, and Normal on up or leave.
                m_buttonState = ComboBoxState.Hot;
                this.Invalidate();
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            if (this.Enabled)
            {
                m_buttonState = ComboBoxState.Normal;
                this.Invalidate();
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // Acts only if no KeyDown subscriber has already handled the key, then marks it
            // handled.
            if (e.Handled == false && e.KeyCode == Keys.Return)
            {
                ColorPicker_Click(this, EventArgs.Empty);
                e.Handled = true;
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (this.Enabled)
            {
                m_buttonState = ComboBoxState.Pressed;
                this.Invalidate();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (this.Enabled)
            {
                m_buttonState = ComboBoxState.Normal;
                this.Invalidate();
            }
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            // Repaints only so that the dotted focus rectangle appears.
            if (this.Enabled)
                this.Invalidate();
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            if (this.Enabled)
            {
                m_buttonState = ComboBoxState.Normal;
                this.Invalidate();
            }
        }
        #endregion

        #region Paint Methods

        /// <summary>
        /// Left empty on purpose, so the default background is not painted under the
        /// double-buffered drawing.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Example at the default 36 by 21 size: the swatch is (1,1,18,19), the border
            // (0,0,20,21) and the button (19,0,17,21). The 17-pixel button overlaps the border's
            // last pixel.
            e.Graphics.FillRectangle(_colorBrush, new Rectangle(1, 1, this.Width - 18, this.Height - 2));

            // Uses the themed combo renderer when the application renders with visual styles.
            // Otherwise it falls back to classic 3D drawing.
            if (Application.RenderWithVisualStyles && ComboBoxRenderer.IsSupported)
            {
                ControlPaint.DrawBorder(e.Graphics, new Rectangle(0, 0, this.Width - 16, this.Height), SystemColors.ControlDarkDark, ButtonBorderStyle.Solid);
                ComboBoxRenderer.DrawDropDownButton(e.Graphics, new Rectangle(this.Width - 17, 0, 17, this.Height), m_buttonState);
            }
            else
            {
                ButtonState button = ButtonState.Normal;
                Border3DStyle border = Border3DStyle.Raised;
                // Normal maps to Normal/Raised, Hot to Flat/Flat, Pressed to Pushed/Sunken and
                // Disabled to Inactive/Flat.
                if (m_buttonState != ComboBoxState.Normal)
                {
                    if (m_buttonState == ComboBoxState.Hot)
                    {
                        button = ButtonState.Flat;
                        border = Border3DStyle.Flat;
                    }
                    else if (m_buttonState == ComboBoxState.Pressed)
                    {
                        button = ButtonState.Pushed;
                        border = Border3DStyle.Sunken;
                    }
                    else if (m_buttonState == ComboBoxState.Disabled)
                    {
                        button = ButtonState.Inactive;
                        border = Border3DStyle.Flat;
                    }
                }
                ControlPaint.DrawBorder3D(e.Graphics, new Rectangle(0, 0, this.Width - 16, this.Height), border);
                ControlPaint.DrawComboButton(e.Graphics, new Rectangle(this.Width - 17, 0, 17, this.Height), button);
            }
            // The dotted focus rectangle is drawn inside the drop-down button area.
            if (this.Focused)
                ControlPaint.DrawBorder(e.Graphics, new Rectangle(this.Width - 15, 2, 13, this.Height - 4), SystemColors.ControlDarkDark, ButtonBorderStyle.Dotted);
        }

        #endregion

        #region Custom Methods

        private void ColorPicker_Click(object sender, EventArgs e)
        {
            if (this.Enabled)
            {
                colorDialog.Color = this.Color;
                // The shared palette is read back even when the dialog is cancelled, so palette
                // edits made in the dialog are kept. Only OK changes Color.
                colorDialog.CustomColors = _customColors;   
                DialogResult result = colorDialog.ShowDialog();
                _customColors = colorDialog.CustomColors;
                
                if (result == DialogResult.OK)
                {
                   // ToWin32 gives the integer form that ColorDialog.CustomColors holds.
                   AddCustomColor(ColorTranslator.ToWin32(colorDialog.Color));
                   this.Color = colorDialog.Color;
                }
            }
        }

        private void AddCustomColor(int rgb)
        {
            // On first use, creates 16 slots, each set to the free-slot value.
            if (_customColors == null)
            {
                _customColors = new int[16];
                for (int i = 0; i < _customColors.Length; i++)
                    _customColors[i] = m_defaultCustomColor;
            }

            // Skips a color already present. Otherwise it fills the first free slot, or overwrites
            // slot 0 when none is free. Example: with an empty palette, the first new color goes
            // to slot 0 and the next to slot 1.
            if (!_customColors.Contains(rgb))
            {
                bool pass = false;
                for (int i = 0; i < _customColors.Length; i++)
                {
                    if (_customColors[i] == m_defaultCustomColor)
                    {
                        _customColors[i] = rgb;
                        pass = true;
                        break;
                    }
                }
                if (!pass)
                    _customColors[0] = rgb;
            }
        }
        #endregion
    }
}
