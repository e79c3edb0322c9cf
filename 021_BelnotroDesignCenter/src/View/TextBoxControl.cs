/*
 * Shows a labeled text box bound to one or more model Property objects and turns edits into value
 * changes. It also exposes text box settings that can be set through SetData and reported through
 * DataBind. Model values flow in through AddProperties, UpdateValues and property_ValueChanged,
 * which write the common value of all bound properties into the box under IsSelfUpdating. Edits
 * flow out through textBox_TextChanged to OnValueChanged. Line breaks are bare \r in the model and
 * \r\n in the box, converted in both directions. An FPAdorner over the text box takes the first
 * click, and it is turned on again when the box loses focus.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Belnotro.DesignCenter.Model;
using Belnotro.DesignCenter.Properties;
using Belnotro.UIComponents.View.CustomControls;

namespace Belnotro.DesignCenter.View
{
    public class TextBoxControl : FPControl
    {
        #region Data Members

        private System.ComponentModel.IContainer components;
        private FBTextBox _textBox;
        private System.Windows.Forms.Label _label;
        /// <summary>
        /// Takes the first click on the text box; it is disabled on mouse down and re-enabled in
        /// TextBox_Leave.
        /// </summary>
        private FPAdorner m_adorner;
        private bool _hasFont;
        private bool _autoSize;
        private int _maximumHeight;
        private int _maximumWidth;

        #endregion

        #region ctor/dtor 

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._label = new System.Windows.Forms.Label();
            this._textBox = new FBTextBox();
            SuspendLayout();

            // 
            // _label
            // 
            _label.AutoSize = true;
            _label.Location = new System.Drawing.Point(3, 3);
            _label.Margin = new Padding(0);
            _label.Name = "_label";
            _label.Size = new System.Drawing.Size(30, 13);
            _label.TabIndex = 0;
            _label.Text = "Text:";
            _label.PreviewKeyDown += _label_PreviewKeyDown;
            _label.MouseDown += textLabel_MouseDown;
            // 
            // _textBox
            // 
            _textBox.AcceptsReturn = true;
            _textBox.AutoSpellCheck = false;
            _textBox.ContextMenuStripDefault = null;
            _textBox.CueText = null;
            _textBox.CueTextFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            _textBox.CueTextForeColor = System.Drawing.SystemColors.GrayText;
            _textBox.FocusSelect = true;
            _textBox.GetFocusOnContextMenu = true;
            _textBox.Location = new System.Drawing.Point(3, 19);
            _textBox.Margin = new Padding(0);
            _textBox.MinimumSize = new System.Drawing.Size(10, 10);
            _textBox.Name = "_textBox";
            _textBox.ShowCutCopyPasteContextMenu = true;
            _textBox.ShowCutCopyPasteContextMenuStrip = false;
            _textBox.Size = new System.Drawing.Size(94, 22);
            _textBox.TabIndex = 0;
            _textBox.UnderlineYOffset = 0;
            _textBox.Leave += new System.EventHandler(TextBox_Leave);
            _textBox.Enter += new System.EventHandler(TextBox_Enter);
            _textBox.TextChanged += new System.EventHandler(textBox_TextChanged);
            _textBox.MouseDown += _textBox_MouseDown;
            // 
            // TextBoxControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            AutoSize = true;
            Controls.Add(_textBox);
            Controls.Add(_label);
            Name = "TextBoxControl";
            Padding = new Padding(3, 0, 3, 3);
            Size = new System.Drawing.Size(100, 44);
            Resize += new EventHandler(TextControl_Resize);
            ResumeLayout(false);
            PerformLayout();

        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="TextBoxControl"/> class.
        /// </summary>
        public TextBoxControl()
        {
            // Raised across construction so that events caused by setting up the child controls
            // count as self-made.
            IsSelfUpdating = true;
            InitializeComponent();

            m_adorner = new FPAdorner();
            m_adorner.Control = _textBox;
            m_adorner.MouseDown += m_adorner_MouseDown;
            IsSelfUpdating = false;
        }

        void m_adorner_MouseDown(object sender, MouseEventArgs e)
        {
            // Selects the content control only if it is not already selected. Focus then goes to
            // the text box, and the adorner is turned off so further clicks reach the box
            // directly.
            if (ContentControl != null && !ContentControl.Selected)
            {
                ContentControl.SelectControl();
            }
            _textBox.Focus();
            m_adorner.Enabled = false;
        }

        #endregion

        #region Properties

        public override string Text
        {
            get { return _textBox.Text; }
            set { _textBox.Text = value; }
        }

        public override string Label
        {
            get { return _label.Text; }
            set { _label.Text = value; }
        }

        public bool AutoSpellCheck
        {
            get { return _textBox.AutoSpellCheck; }
            set { _textBox.AutoSpellCheck = value; }
        }

        public bool HasFont
        {
            get { return _hasFont; }
            set { _hasFont = value; }
        }

        public bool AutoSizeText
        {
            get { return _autoSize; }
            set { _autoSize = value; }
        }

        public ScrollBars ScrollBars
        {
            get
            {
                return _textBox.ScrollBars;
            }
            set
            {
                // This setter and the ones below raise OnPropertyChanged only when the value
                // actually changes, so repeating the same value stays silent.
                if (_textBox.ScrollBars != value)
                {
                    _textBox.ScrollBars = value;
                    OnPropertyChanged("ScrollBars", value);
                }
            }
        }

        public int ControlHeight
        {
            get
            {
                return _textBox.Height;
            }
            set
            {
                if (_textBox.Height != value)
                {
                    _textBox.Height = value;
                    OnPropertyChanged("Height", value);
                }
            }
        }

        public int MaximumHeight
        {
            get
            {
                return _maximumHeight;
            }
            set
            {
                _maximumHeight = value;
            }
        }

        public int MaximumWidth
        {
            get
            {
                return _maximumWidth;
            }

            set
            {
                if (_maximumWidth != value)
                {
                    _maximumWidth = value;
                    // Width is the larger of the requested width and the label width, plus 6 for
                    // the 3-pixel left and right padding. Height is the text box plus the label
                    // plus 3 for the bottom padding. Example: value 80, label 30, box 22, label
                    // height 13 gives 86 by 38. A value of 0 or less sets width 0, which WinForms
                    // treats as no limit.
                    MaximumSize = new Size(value > 0 ? Math.Max(value, _label.Width) + 6 : 0, _textBox.Height + _label.Height + 3);
                    OnPropertyChanged("MaximumWidth", value);
                }
            }
        }

        public int MaxLength
        {
            get
            {
                return _textBox.MaxLength;
            }
            set
            {
                if (_textBox.MaxLength != value)
                {
                    _textBox.MaxLength = value;
                    OnPropertyChanged("MaxLength", value);
                }
            }
        }

        public bool Multiline
        {
            get
            {
                return _textBox.Multiline;
            }
            set
            {
                if (_textBox.Multiline != value)
                {
                    _textBox.Multiline = value;
                    OnPropertyChanged("Multiline", value);
                }
            }
        }

        public bool WordWrap
        {
            get
            {
                return _textBox.WordWrap;
            }
            set
            {
                if (_textBox.WordWrap != value)
                {
                    _textBox.WordWrap = value;
                    OnPropertyChanged("WordWrap", value);
                }
            }
        }

        public bool ReadOnly
        {
            get
            {
                return _textBox.ReadOnly;
            }
            set
            {
                if (_textBox.ReadOnly != value)
                {
                    _textBox.ReadOnly = value;
                    OnPropertyChanged("ReadOnly", value);
                }
            }
        }

        #endregion

        #region Public Things

        public void SelectText(int startIndex, int length)
        {
            _textBox.Select(startIndex, length);
        }

        #endregion

        #region Internal Things

        internal TextBoxBase TextBox
        {
            get { return _textBox; }
        }

        #endregion

        #region FPControl Methods

        public override void Reset()
        {
            foreach (Property p in m_Properties)
            {
                // Handlers are detached before clearing so that properties dropped here no longer
                // push values into this box.
                p.ValueChanged -= property_ValueChanged;
            }
            m_Properties.Clear();
        }

        public override void AddProperties(PropertyGroup group)
        {
            // Don't add if empty string
            if (!String.IsNullOrEmpty(ComponentControl.Property))
            {
                // Subscribes before UpdateValues so later model changes also reach the box. The
                // displayed text becomes the common value across every property added so far.
                Property p = group.GetProperty(ComponentControl.Property);
                p.ValueChanged += property_ValueChanged;
                m_Properties.Add(p);
                UpdateValues();
            }
        }

        void property_ValueChanged(object sender, EventArgs e)
        {
            // Required if update is due to binding
            if (!IsSelfUpdating)
            {
                // The text assignment raises textBox_TextChanged; the flag marks that change as
                // self-made for code that checks IsSelfUpdating.
                IsSelfUpdating = true;
                // The model stores bare \r line breaks and the box needs \r\n. Example: "a\rb" is
                // shown as "a\r\nb".
                _textBox.Text = GetCommonValue(m_Properties).Replace("\r","\r\n");
                IsSelfUpdating = false;

                // If component needs spell check, update now
                // Only if visible and not focused.
                if (Visible && !Focused)
                {
                    RapidSpellCheckManager.Instance.ForceCheckAll();
                }
            }

        }

        private void UpdateValues()
        {
            IsSelfUpdating = true;
            // Unlike property_ValueChanged, this runs regardless of IsSelfUpdating and skips the
            // spell check.
            _textBox.Text = GetCommonValue(m_Properties).Replace("\r", "\r\n");
            IsSelfUpdating = false;
        }

        private void textBox_TextChanged(object sender, EventArgs e)
        {
            // Windows.Forms creates newline character \r\n. To keep with V3 model, 
            // update value to simply \r
            string text = _textBox.Text.Replace("\r\n","\r");
            // Runs for every text change, including those written by UpdateValues. The flattened
            // text, for example "a\r\nb" turned back into "a\rb", is passed together with all
            // bound properties.
            OnValueChanged( Property, text, m_Properties );
        }

        public override string ToString()
        {
            // Returns the box text with \r\n line breaks, not the model form.
            return _textBox.Text;
        }

        private void TextBox_Enter(object sender, EventArgs e)
        {
            _textBox.SelectAll();
            // Edit mode on the shared manager lasts from Enter until Leave.
            DesignControl.Manager.EditMode = true;
        }

        private void TextBox_Leave(object sender, EventArgs e)
        {
            m_adorner.Enabled = true;
            DesignControl.Manager.EditMode = false;
        }

        private void TextControl_Resize(object sender, EventArgs e)
        {
            // Keeps the box 6 pixels narrower than the control, matching the 3-pixel left and
            // right padding.
            _textBox.Width = Width - 6;
        }

        private void textLabel_MouseDown(object sender, MouseEventArgs e)
        {
            // Label clicks and keys are forwarded as this control's own, so the label does not
            // swallow them.
            OnMouseDown(e);
        }

        void _textBox_MouseDown(object sender, MouseEventArgs e)
        {
            if (ContentControl != null && !ContentControl.Selected)
            {
                ContentControl.SelectControl();
            }
        }

        void _label_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            OnPreviewKeyDown(e);
        }

        /// <summary>
        /// Called when [load].
        /// </summary>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Make sure to check for spelling if set. Will eventually turn off
            // automatically.
            if (_textBox.AutoSpellCheck)
            {
                RapidSpellCheckManager.Instance.ForceCheckAll();
            }
        }

        #endregion

        #region Setter Methods

        public override bool SetData(FPControl sender, string property, object value)
        {
            // Properties handled by the base class take priority; only unhandled names reach the
            // switch below.
            if (base.SetData(sender, property, value))
            {
                return true;
            }

            // OnPropertyChanged should not fire if this is being updated from
            // a Binding event. We use the ContentManager.PauseBinding property to 
            // determine this state. 
            if (PausedBinding)
            {
                // Returns without touching the box, so the caller sees the property as not handled
                // while binding is paused.
                return false;
            }
            else
            {
                SetBroadcast(property);
            }

            bool result = true;
            int intVal;

            switch (property)
            {
                case "ScrollBars":
                    if (value != null)
                    {
                        try
                        {
                            // Enum.Parse here is case-sensitive and rejects unknown names. A
                            // failure is swallowed and leaves ScrollBars unchanged, yet the method
                            // still returns true.
                            ScrollBars = (ScrollBars)Enum.Parse(typeof(ScrollBars), value.ToString());
                        }
                        catch
                        {
                        }
                    }
                    break;

                case "Height":
                    // Text that does not parse as a number is ignored but still counts as handled.
                    if (value != null && Int32.TryParse(value.ToString(), out intVal))
                    {
                        ControlHeight = intVal;
                    }
                    break;

                case "MaxLength":
                    if (value != null && Int32.TryParse(value.ToString(), out intVal))
                    {
                        MaxLength = intVal;
                    }
                    break;

                case "Multiline":
                    // Only the text "true", in any letter case, gives true; null or any other
                    // text, such as "1" or "yes", gives false.
                    Multiline = value != null ? "true".Equals(value.ToString(), StringComparison.CurrentCultureIgnoreCase) : false;
                    break;

                case "WordWrap":
                    WordWrap = value != null ? "true".Equals(value.ToString(), StringComparison.CurrentCultureIgnoreCase) : false;
                    break;

                case "ReadOnly":
                    ReadOnly = value != null ? "true".Equals(value.ToString(), StringComparison.CurrentCultureIgnoreCase) : false;
                    break;

                default:
                    result = false;
                    break;
            }

            // Need to do this after first load.
            Broadcast = true;

            // True for every listed name even when the value could not be applied; false only for
            // unknown names.
            return result;
        }

        public override bool DataBind(string property)
        {
            // Base-class names win here too. The switch then reports the current value of the
            // named setting through OnPropertyChanged, whether or not it changed.
            if (base.DataBind(property))
            {
                return true;
            }

            // SetBroadcast runs before the switch, and Broadcast is set true afterwards even for
            // unknown names.
            SetBroadcast(property);

            bool result = true;

            switch (property)
            {
                case "ScrollBars":
                    OnPropertyChanged("ScrollBars", ScrollBars);
                    break;

                case "Height":
                    OnPropertyChanged("Height", ControlHeight);
                    break;

                case "MaxLength":
                    OnPropertyChanged("MaxLength", MaxLength);
                    break;

                case "Multiline":
                    OnPropertyChanged("Multiline", Multiline);
                    break;

                case "WordWrap":
                    OnPropertyChanged("WordWrap", WordWrap);
                    break;

                case "ReadOnly":
                    OnPropertyChanged("ReadOnly", ReadOnly);
                    break;

                default:
                    result = false;
                    break;

            }

            // Need to do this after first load.
            Broadcast = true;

            // False only for names that neither the base class nor the switch recognises.
            return result;
        }
        #endregion
    }
}
