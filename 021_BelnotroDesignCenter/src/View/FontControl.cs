/*
 * Keeps a font-editing panel and the font-related properties of one or more property groups in
 * step, both ways. AddProperties sorts each group's text, family, size, color, bold, italic,
 * underline and alignment properties into one list per kind and subscribes to their ValueChanged
 * events; the handlers then show the common value of each list in the matching widget, and user
 * edits go out through OnValueChanged with the matching key and list. IsSelfUpdating is the shared
 * guard that stops widget changes made from code from being sent back as edits. Font family and
 * size offer a live preview while their drop-down is open: highlighting an item sets
 * DesignControl.Manager.PreviewMode and applies the value, and closing the drop-down restores the
 * values kept in _currentFont and _currentSize. A chosen font family is committed only when the
 * manager reports that loading that font is complete.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Belnotro.DesignCenter.Model;
using Belnotro.DesignCenter.Properties;
using Belnotro.UIComponents.BLL.Validation;
using System.Text;
using Belnotro.UIComponents.View.CustomControls;

namespace Belnotro.DesignCenter.View
{
    public partial class FontControl : FPControl
    {
        #region Fields

        /// <summary>
        /// Left is 0, Center 1 and Right 2; ToString().ToLower() gives "left", "center" and
        /// "right", the strings that textAlign_ValueChanged and UpdateValues compare against.
        /// </summary>
        public enum TextAlignment { Left = 0, Center, Right };
        /// <summary>
        /// Keys passed to group.GetProperty in AddProperties and to OnValueChanged when an edit is
        /// written back; a group without one of these keys leaves the matching widget disabled.
        /// </summary>
        internal const string FBFontFamily = "FBFontFamily";
        internal const string FBFontSize = "FBFontSize";
        internal const string FBFontColor = "FBFontColor";
        internal const string FBFontBold = "FBFontBold";
        internal const string FBFontItalic = "FBFontItalic";
        internal const string FBFontUnderline = "FBFontUnderline";
        internal const string FBTextAlign = "FBTextAlign";

        #endregion

        #region Data

        private string[] fonts = new string[0];
        /// <summary>
        /// Cached toggle states; the property setters compare against these, so only a real change
        /// swaps the button image and sends an edit.
        /// </summary>
        private bool _boldSelected;
        private bool _italicSelected;
        private bool _underlineSelected;
        private TextAlignment _textAlign;
        /// <summary>
        /// One list per property kind, holding that property from each group added since the last
        /// Reset; GetCommonValue over a list gives the value the widget shows.
        /// </summary>
        private List<Property> _fontFamilyProperties = new List<Property>();
        private List<Property> _sizeProperties = new List<Property>();
        private List<Property> _colorProperties = new List<Property>();
        private List<Property> _boldProperties = new List<Property>();
        private List<Property> _italicProperties = new List<Property>();
        private List<Property> _underlineProperties = new List<Property>();
        private List<Property> _textAlignProperties = new List<Property>();
        private List<Property> _textProperties = new List<Property>();
        /// <summary>
        /// Committed family and size per property: the values written back when a preview drop-down
        /// closes. They are updated only when a change is committed, never by a preview.
        /// </summary>
        private Dictionary<Property, string> _currentFont = new Dictionary<Property,string>();
        private Dictionary<Property, string> _currentSize = new Dictionary<Property,string>();
        /// <summary>
        /// Font whose load this control last requested; DesignControl_FontLoadComplete ignores
        /// completions for any other font and clears this field after handling a match.
        /// </summary>
        private string _loadedFont;
        /// <summary>
        /// Last value shown or previewed; the DrawItem handlers compare against it, so each newly
        /// highlighted item starts one preview and redraws of the same item start none.
        /// </summary>
        private string _newFont;
        private string _newSize;

        #endregion

        #region Construction and Destruction

        public FontControl( )
        {
            // Raised while the widgets are built and filled so that any change events they fire
            // are not treated as user edits.
            IsSelfUpdating = true;
            InitializeComponent();
            foreach (string font in FileManager.Current.FlashFonts)
            {
                fontComboBox.Items.Add(font);
            }
            foreach (string size in fontSizeList)
            {
                sizeComboBox.Items.Add(size);
            }
            // The validator is built against sizeComboBox and no reference to it is kept here.
            new IntegerValidation( sizeComboBox );
            // Font family edits are committed from this handler once loading completes, not
            // directly from the combo box selection.
            DesignControl.Manager.FontLoadComplete += new Belnotro.DesignCenter.View.DesignControl.FontLoadEventHandler(DesignControl_FontLoadComplete);
            IsSelfUpdating = false;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Unsubscribes from every bound property and empties the lists, so a later AddProperties
        /// starts with no bindings and stale properties no longer call back into this control.
        /// </summary>
        public override void Reset()
        {
            IsSelfUpdating = true;
            _textProperties.Clear();

            foreach (Property property in _fontFamilyProperties)
            {
                property.ValueChanged -= fontFamily_ValueChanged;
            }
            _fontFamilyProperties.Clear();

            foreach (Property property in _sizeProperties)
            {
                property.ValueChanged -= fontSize_ValueChanged;
            }
            _sizeProperties.Clear();

            foreach (Property property in _colorProperties)
            {
                property.ValueChanged -= fontColor_ValueChanged;
            }
            _colorProperties.Clear();

            foreach (Property property in _boldProperties)
            {
                property.ValueChanged -= fontBold_ValueChanged;
            }
            _boldProperties.Clear();

            foreach (Property property in _italicProperties)
            {
                property.ValueChanged -= fontItalic_ValueChanged;
            }
            _italicProperties.Clear();

            foreach (Property property in _underlineProperties)
            {
                property.ValueChanged -= fontUnderline_ValueChanged;
            }
            _underlineProperties.Clear();

            foreach (Property property in _textAlignProperties)
            {
                property.ValueChanged -= textAlign_ValueChanged;
            }
            _textAlignProperties.Clear();

            _currentFont.Clear();
            _currentSize.Clear();

            // Runs under IsSelfUpdating, so clearing the toggles and checking left alignment only
            // updates images and writes to no property.
            BoldSelected = ItalicSelected = UnderlineSelected = false;
            _leftAlignButton.Checked = true;
            // Reset all disabled controls
            fontComboBox.Enabled = sizeComboBox.Enabled = colorPickerControl.Enabled = true;
            // AddProperties only disables widgets, so each new binding must start from all widgets
            // enabled.
            _boldButton.Enabled = _italicButton.Enabled = _underlineButton.Enabled = _bulletsCheckBox.Enabled = true;
            _leftAlignButton.Enabled = _centerAlignButton.Enabled = _rightAlignButton.Enabled = true;
            IsSelfUpdating = false;
        }

        /// <summary>
        /// Replaces the bindings with those of one group; calling AddProperties alone for several
        /// groups builds a multi-selection whose widgets show the common values.
        /// </summary>
        public override void SetProperties(PropertyGroup group)
        {
            Reset();
            AddProperties(group);
        }

        public override void AddProperties(PropertyGroup group)
        {
            // Each property kind follows one pattern: subscribe, add to its list, or disable the
            // widget. Nothing here re-enables a widget, so with several groups a widget stays
            // disabled if any one group lacks that property.
            Property p = group.GetProperty(DataType.Text);
            if (p != null)
            {
                p.ValueChanged += text_ValueChanged;
                _textProperties.Add(p);
            }
            else
            {
                _bulletsCheckBox.Enabled = false;
            }

            p = group.GetProperty(FBFontFamily);
            if (p != null)
            {
                p.ValueChanged += fontFamily_ValueChanged;
                _fontFamilyProperties.Add(p);
                // A property may be added only once between resets, since Dictionary.Add throws on
                // a duplicate key.
                _currentFont.Add(p, p.Value);
            }
            else
            {
                fontComboBox.Enabled = false;
            }

            p = group.GetProperty(FBFontSize);
            if( p != null )
            {
                p.ValueChanged += fontSize_ValueChanged;
                _sizeProperties.Add(p);
                _currentSize.Add(p, p.Value);
            }
            else
            {
                sizeComboBox.Enabled = false;
            }

            p = group.GetProperty(FBFontColor);
            if (p != null)
            {
                p.ValueChanged += fontColor_ValueChanged;
                _colorProperties.Add(p);
            }
            else
            {
                colorPickerControl.Enabled = false;
            }

            p = group.GetProperty(FBFontBold);
            if (p != null)
            {
                p.ValueChanged += fontBold_ValueChanged;
                _boldProperties.Add(p);
            }
            else
            {
                _boldButton.Enabled = false;
            }

            p = group.GetProperty(FBFontItalic);
            if (p != null)
            {
                p.ValueChanged += fontItalic_ValueChanged;
                _italicProperties.Add(p);
            }
            else
            {
                _italicButton.Enabled = false;
            }

            p = group.GetProperty(FBFontUnderline);
            if (p != null)
            {
                p.ValueChanged += fontUnderline_ValueChanged;
                _underlineProperties.Add(p);
            }
            else
            {
                _underlineButton.Enabled = false;
            }

            p = group.GetProperty(FBTextAlign);
            if (p != null)
            {
                p.ValueChanged += textAlign_ValueChanged;
                _textAlignProperties.Add(p);
            }
            else
            {
                _leftAlignButton.Enabled = _centerAlignButton.Enabled = _rightAlignButton.Enabled = false;
            }
        }

        /// <summary>
        /// Recomputes the bullets toggle whenever a bound text changes; the guard stops
        /// _bulletsCheckBox_CheckedChanged from then rewriting the text.
        /// </summary>
        private void text_ValueChanged(object sender, EventArgs e)
        {
            if (!IsSelfUpdating)
            {
                IsSelfUpdating = true;
                CheckBullets();
                IsSelfUpdating = false;
            }
        }

        /// <summary>
        /// Skipped in preview mode, so values written by a preview neither move the combo box nor
        /// overwrite _currentFont, which holds the value to restore.
        /// </summary>
        private void fontFamily_ValueChanged(object sender, EventArgs e)
        {
            if (!IsSelfUpdating && !DesignControl.Manager.PreviewMode)
            {
                IsSelfUpdating = true;
                Property prop = sender as Property;
                _currentFont[prop] = prop.Value;
                // An empty common value is shown by a blank item at index 0; the Contains check
                // keeps at most one blank, and it is removed once a real font is common again.
                _newFont = FPControl.GetCommonValue(_fontFamilyProperties);
                if (_newFont.Equals(string.Empty))
                {
                    if (!fontComboBox.Items.Contains(string.Empty))
                    {
                        fontComboBox.Items.Insert(0, string.Empty);

                    }
                    fontComboBox.SelectedIndex = 0;
                }
                else
                {
                    fontComboBox.Items.Remove(string.Empty);
                    fontComboBox.SelectedItem = _newFont;
                }
                IsSelfUpdating = false;
            }
        }

        private void fontSize_ValueChanged(object sender, EventArgs e)
        {
            if (!IsSelfUpdating && !DesignControl.Manager.PreviewMode)
            {
                IsSelfUpdating = true;
                Property prop = sender as Property;
                _currentSize[prop] = prop.Value;
                // Also stored in _newSize so the size drop-down does not start a preview for the
                // value already shown.
                sizeComboBox.Text = _newSize = FPControl.GetCommonValue(_sizeProperties);
                IsSelfUpdating = false;
            }
        }

        private void fontColor_ValueChanged(object sender, EventArgs e)
        {
            if (!IsSelfUpdating)
            {
                IsSelfUpdating = true;
                colorPickerControl.Text = FPControl.GetCommonValue(_colorProperties);
                IsSelfUpdating = false;
            }
        }

        private void fontBold_ValueChanged(object sender, EventArgs e)
        {
            if (!IsSelfUpdating)
            {
                IsSelfUpdating = true;
                // Only an exact "true" checks the button; "false", empty or any other value leaves
                // it unchecked. The guard lets the setter update the button without sending the
                // value back.
                BoldSelected = "true".Equals(FPControl.GetCommonValue(_boldProperties));
                IsSelfUpdating = false;
            }
        }

        private void fontItalic_ValueChanged(object sender, EventArgs e)
        {
            if (!IsSelfUpdating)
            {
                IsSelfUpdating = true;
                ItalicSelected = "true".Equals(FPControl.GetCommonValue(_italicProperties));
                IsSelfUpdating = false;
            }
        }

        private void fontUnderline_ValueChanged(object sender, EventArgs e)
        {
            if (!IsSelfUpdating)
            {
                IsSelfUpdating = true;
                UnderlineSelected = "true".Equals(FPControl.GetCommonValue(_underlineProperties));
                IsSelfUpdating = false;
            }
        }

        /// <summary>
        /// A common value other than the three alignment names, such as an empty one, clears all
        /// three radio buttons.
        /// </summary>
        private void textAlign_ValueChanged(object sender, EventArgs e)
        {
            if (!IsSelfUpdating)
            {
                IsSelfUpdating = true;
                string align = FPControl.GetCommonValue(_textAlignProperties);
                if ("left".Equals(align))
                {
                    _leftAlignButton.Checked = true;
                }
                else if ("center".Equals(align))
                {
                    _centerAlignButton.Checked = true;
                }
                else if ("right".Equals(align))
                {
                    _rightAlignButton.Checked = true;
                }
                else
                {
                    _leftAlignButton.Checked = _centerAlignButton.Checked = _rightAlignButton.Checked = false;
                }
                IsSelfUpdating = false;
            }
        }

        /// <summary>
        /// Refreshes every widget from the bound properties in one pass under IsSelfUpdating, so
        /// nothing is written back. Unlike fontFamily_ValueChanged and fontSize_ValueChanged, it
        /// does not check preview mode.
        /// </summary>
        internal void UpdateValues()
        {
            IsSelfUpdating = true;
            _newFont = FPControl.GetCommonValue(_fontFamilyProperties);
            if (_newFont.Equals(string.Empty))
            {
                if (!fontComboBox.Items.Contains(string.Empty))
                {
                    fontComboBox.Items.Insert(0, string.Empty);
                    
                }
                fontComboBox.SelectedIndex = 0;
            }
            else
            {
                fontComboBox.Items.Remove(string.Empty);
                fontComboBox.SelectedItem = _newFont;
            }
            _newSize = sizeComboBox.Text = FPControl.GetCommonValue(_sizeProperties);
            colorPickerControl.Text = FPControl.GetCommonValue( _colorProperties );
            BoldSelected = "true".Equals(FPControl.GetCommonValue( _boldProperties ));
            ItalicSelected = "true".Equals(FPControl.GetCommonValue( _italicProperties ));
            UnderlineSelected = "true".Equals(FPControl.GetCommonValue( _underlineProperties ));

            string align = FPControl.GetCommonValue( _textAlignProperties );
            if ("left".Equals( align ))
            {
                _leftAlignButton.Checked = true;
            }
            else if ("center".Equals( align ))
            {
                _centerAlignButton.Checked = true;
            }
            else if ("right".Equals( align ))
            {
                _rightAlignButton.Checked = true;
            }
            else
            {
                _leftAlignButton.Checked = _centerAlignButton.Checked = _rightAlignButton.Checked = false;
            }
            CheckBullets();
            IsSelfUpdating = false;
        }

        /// <summary>
        /// Checks the bullets toggle only when every non-blank line starts with "•". Example: "•
        /// a\r• b\r" splits into "• a", "• b" and "", giving two lines and two bullets, so it is
        /// checked; "• a\rb" gives one bullet out of two lines, so it is cleared. Empty or null
        /// text leaves both counts at 0 and clears it. Trim also removes '\n', so "\r\n" endings
        /// still count.
        /// </summary>
        private void CheckBullets()
        {
            string value = FPControl.GetCommonValue(_textProperties);
            int count1 = 0;
            int count2 = 0;
            if (!string.IsNullOrEmpty(value))
            {
                string[] arr = value.Split( new char[] { '\r' });
                foreach (string v in arr)
                {
                    string v2 = v.Trim();
                    if (v2.Length > 0)
                    {
                        count1++;
                        if (v2.StartsWith("•"))
                        {
                            count2++;
                        }
                    }
                }
            }
            _bulletsCheckBox.Checked = count2 > 0 && count2 == count1;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Static and shared by every instance: the last color picked in any FontControl, starting
        /// as "000000".
        /// </summary>
        internal static string FontColor
        {
            get { return m_fontColor; }
        }

        /// <summary>
        /// Setting Checked re-enters this setter through _boldButton_CheckedChanged, and the
        /// equality check ends that loop. The value is written as "true" or "false" unless
        /// IsSelfUpdating is set.
        /// </summary>
        public bool BoldSelected
        {
            get { return _boldSelected; }
            set
            {
                if (_boldSelected != value)
                {
                    _boldSelected = value;
                    _boldButton.Checked = _boldSelected;
                    if (_boldSelected)
                    {
                        _boldButton.Image = Resources.bold_selected;
                    }
                    else
                    {
                        _boldButton.Image = Resources.bold_active;
                    }
                    if (!IsSelfUpdating)
                    {
                        OnValueChanged( FBFontBold, _boldSelected.ToString().ToLower(), _boldProperties );
                    }
                }
            }
        }

        public bool ItalicSelected
        {
            get { return _italicSelected; }
            set
            {
                if (_italicSelected != value)
                {
                    _italicSelected = value;
                    _italicButton.Checked = _italicSelected;
                    if (_italicSelected)
                    {
                        _italicButton.Image = Resources.italic_selected;
                    }
                    else
                    {
                        _italicButton.Image = Resources.italic_active;
                    }
                    if (!IsSelfUpdating)
                    {
                        OnValueChanged( FBFontItalic, _italicSelected.ToString().ToLower(), _italicProperties );
                    }
                }
            }
        }

        /// <summary>
        /// Follows the same scheme as BoldSelected, except that the underline button's Checked is
        /// set after the value is sent.
        /// </summary>
        public bool UnderlineSelected
        {
            get { return _underlineSelected; }
            set
            {
                if (_underlineSelected != value)
                {
                    _underlineSelected = value;
                    _italicButton.Checked = _italicSelected;
                    if (_underlineSelected)
                    {
                        _underlineButton.Image = Resources.underline_selected;
                    }
                    else
                    {
                        _underlineButton.Image = Resources.underline_active;
                    }
                    if (!IsSelfUpdating)
                    {
                        OnValueChanged( FBFontUnderline, _underlineSelected.ToString().ToLower(), _underlineProperties );
                    }
                    _underlineButton.Checked = _underlineSelected;
                }
            }
        }

        /// <summary>
        /// Has no equality check; checking a radio button runs TextAlignButton_CheckedChanged,
        /// which writes FBTextAlign unless IsSelfUpdating is set. A value outside the enum is
        /// stored but checks no button.
        /// </summary>
        public TextAlignment TextAlign
        {
            get { return _textAlign; }
            set
            {
                _textAlign = value;
                switch (_textAlign)
                {
                    case TextAlignment.Left:
                        _leftAlignButton.Checked = true;
                        break;
                    case TextAlignment.Center:
                        _centerAlignButton.Checked = true;
                        break;
                    case TextAlignment.Right:
                        _rightAlignButton.Checked = true;
                        break;
                }
            }
        }

        #endregion

        #region Event Handling

        /// <summary>
        /// In preview mode a successful load writes the font straight into each property and leaves
        /// _currentFont alone, so closing the drop-down can restore it. Otherwise the font is
        /// committed through OnValueChanged with the guard lowered only for that call, and then
        /// recorded as current. A failed load puts the combo box back on the common value.
        /// </summary>
        private void DesignControl_FontLoadComplete(bool success, string font)
        {
            if( _loadedFont != null && _loadedFont.Equals(font) )
            {
                IsSelfUpdating = true;
                if (success)
                {
                    if (DesignControl.Manager.PreviewMode)
                    {
                        foreach (Property p in _fontFamilyProperties)
                        {
                            p.Value = _loadedFont;
                        }
                    }
                    else
                    {
                        IsSelfUpdating = false;
                        OnValueChanged(FBFontFamily, _loadedFont, _fontFamilyProperties);
                        IsSelfUpdating = true;
                        foreach (Property p in _fontFamilyProperties)
                        {
                            _currentFont[ p ] = _loadedFont;
                        }
                    }
                }
                else
                {
                    string prevFont = FPControl.GetCommonValue(_fontFamilyProperties);
                    if (prevFont.Equals(string.Empty))
                    {
                        fontComboBox.Items.Insert(0, string.Empty);
                        fontComboBox.SelectedIndex = 0;
                    }
                    else
                    {
                        fontComboBox.SelectedItem = prevFont;
                    }
                }
                _loadedFont = null;
                IsSelfUpdating = false;
            }
        }

        /// <summary>
        /// Picking a real font only requests a load; the property is written in
        /// DesignControl_FontLoadComplete. Picking the blank placeholder does nothing.
        /// </summary>
        private void fontComboBox_SelectedIndexChanged( object sender, EventArgs e )
        {
            if (!IsSelfUpdating && !fontComboBox.SelectedItem.Equals( string.Empty ))
            {
                fontComboBox.Items.Remove( string.Empty );
                _newFont = _loadedFont = fontComboBox.SelectedItem.ToString();
                DesignControl.Manager.LoadFont(_loadedFont);
            }
        }

        private void colorPickerControl_ColorChanged( object sender, EventArgs e )
        {
            if (!IsSelfUpdating)
            {
                // Records the color in the shared static field before writing it to the bound
                // properties.
                string v = m_fontColor = colorPickerControl.Text;
                OnValueChanged( FBFontColor, v, _colorProperties );
            }
        }

        private void _boldButton_CheckedChanged( object sender, EventArgs e )
        {
            // Button clicks go through the properties, so image swaps and writes happen in one
            // place.
            BoldSelected = _boldButton.Checked;
        }

        private void _italicButton_CheckedChanged( object sender, EventArgs e )
        {
            ItalicSelected = _italicButton.Checked;
        }

        private void _underlineButton_CheckedChanged( object sender, EventArgs e )
        {
            UnderlineSelected = _underlineButton.Checked;
        }

        /// <summary>
        /// Runs for the button being checked and for the one being cleared. Only a checked button
        /// changes _textAlign, but the write at the end runs on each call unless IsSelfUpdating is
        /// set. When all three are cleared, _textAlign keeps its last value.
        /// </summary>
        private void TextAlignButton_CheckedChanged( object sender, EventArgs e )
        {
            if (sender.Equals( _leftAlignButton ))
            {
                if (_leftAlignButton.Checked)
                {
                    _textAlign = TextAlignment.Left;
                    _leftAlignButton.Image = Resources.leftalign_selected;
                }
                else
                {
                    _leftAlignButton.Image = Resources.leftalign_active;
                }
            }
            else if (sender.Equals( _centerAlignButton ))
            {
                if (_centerAlignButton.Checked)
                {
                    _textAlign = TextAlignment.Center;
                    _centerAlignButton.Image = Resources.centeralign_selected;
                }
                else
                {
                    _centerAlignButton.Image = Resources.centeralign_active;
                }
            }
            else if (sender.Equals( _rightAlignButton ))
            {
                if (_rightAlignButton.Checked)
                {
                    _textAlign = TextAlignment.Right;
                    _rightAlignButton.Image = Resources.rightalign_selected;
                }
                else
                {
                    _rightAlignButton.Image = Resources.rightalign_active;
                }
            }
            if (!IsSelfUpdating)
            {
                OnValueChanged( FBTextAlign, _textAlign.ToString().ToLower(), _textAlignProperties );
            }
        }

        /// <summary>
        /// Commits only outside preview mode, for non-empty text that differs from the common
        /// value. Example: with three bound sizes at "12", typing "14" and pressing Enter writes 14
        /// and records it as current for all three; typing "12" again does nothing. Reached from
        /// Leave, Enter, selection and ValidateData.
        /// </summary>
        private void sizeComboBox_ValueChanged( object sender, EventArgs e )
        {
            if (!IsSelfUpdating && !DesignControl.Manager.PreviewMode && 
                !string.IsNullOrEmpty(sizeComboBox.Text))
            {
                if (!GetCommonValue(_sizeProperties).Equals(sizeComboBox.Text))
                {
                    _newSize = sizeComboBox.Text;
                    OnValueChanged(FBFontSize, _newSize, _sizeProperties);
                    foreach (Property p in _sizeProperties)
                    {
                        _currentSize[p] = _newSize;
                    }
                }
            }
        }

        private void sizeComboBox_KeyPress( object sender, KeyPressEventArgs e )
        {
            // '\r' is the key character for Enter.
            if (e.KeyChar == '\r')
            {
                sizeComboBox_ValueChanged(sender, e);
            }
        }

        private void sizeComboBox_SelectedIndexChanged( object sender, EventArgs e )
        {
            string v = sizeComboBox.SelectedItem as string;
            if (!string.IsNullOrEmpty( v ))
            {
                // The commit reads Text, so the picked item is copied there first.
                sizeComboBox.Text = v;
                sizeComboBox_ValueChanged( sender, e );
            }
        }

        /// <summary>
        /// Lets callers commit a typed size that has not yet been committed by leaving the box or
        /// pressing Enter, with the same checks.
        /// </summary>
        public void ValidateData()
        {
            sizeComboBox_ValueChanged(sizeComboBox, EventArgs.Empty);
        }

        /// <summary>
        /// Ends a family preview by writing back each property's committed font; every bound
        /// property has a _currentFont entry, added in AddProperties.
        /// </summary>
        private void fontFamilyComboBox_DropDownClosed( object sender, EventArgs e )
        {
            if (DesignControl.Manager.PreviewMode)
            {
                foreach (Property p in _fontFamilyProperties)
                {
                    p.Value = _currentFont[p];
                }
                DesignControl.Manager.PreviewMode = false;
            }
        }

        private void sizeComboBox_DropDownClosed( object sender, EventArgs e )
        {
            if (DesignControl.Manager.PreviewMode)
            {
                foreach (Property p in _sizeProperties)
                {
                    p.Value = _currentSize[p];
                }
                DesignControl.Manager.PreviewMode = false;
            }
        }

        private void FontControl_DockChanged( object sender, EventArgs e )
        {
            groupBox.Dock = this.Dock;
        }

        private void fontComboBox_DrawItem( object sender, DrawItemEventArgs e )
        {
            // Index -1 is the edit portion, which shows the combo box text instead of an item.
            e.DrawBackground();
            // draw item
            if (e.Index > -1)
            {
                e.Graphics.DrawString( fontComboBox.Items[e.Index] as string,
                                        e.Font, fontComboBox.Enabled ? SystemBrushes.ControlText : SystemBrushes.GrayText,
                                        new Point( e.Bounds.X + 1, e.Bounds.Y + 1 ) );
            }
            else
            {
                e.Graphics.DrawString( fontComboBox.Text, e.Font,
                                        fontComboBox.Enabled ? SystemBrushes.ControlText : SystemBrushes.GrayText,
                                        new Point( e.Bounds.X + 1, e.Bounds.Y + 1 ) );
            }
            e.DrawFocusRectangle();
            // While the list is open, drawing a highlighted item that differs from _newFont turns
            // on preview mode and requests that font; DesignControl_FontLoadComplete then applies
            // it. A blank item is recorded but loads nothing.
            if (fontComboBox.DroppedDown &&
                ((e.State & DrawItemState.Selected) == DrawItemState.Selected) &&
                _newFont != fontComboBox.Items[ e.Index ] as string)
            {
                if (!DesignControl.Manager.PreviewMode)
                {
                    DesignControl.Manager.PreviewMode = true;
                }
                _newFont = fontComboBox.Items[ e.Index ] as string;
                if (!string.IsNullOrEmpty(_newFont))
                {
                    _loadedFont = _newFont;
                    DesignControl.Manager.LoadFont(_loadedFont);
                }
            }
        }

        private void sizeComboBox_DrawItem( object sender, DrawItemEventArgs e )
        {
            e.DrawBackground();
            // draw item
            if (e.Index > -1)
            {
                e.Graphics.DrawString( sizeComboBox.Items[e.Index] as string,
                    e.Font, sizeComboBox.Enabled ? SystemBrushes.ControlText : SystemBrushes.GrayText,
                    new Point( e.Bounds.X + 1, e.Bounds.Y + 1 ) );
            }
            else
            {
                e.Graphics.DrawString( sizeComboBox.Text, e.Font,
                    sizeComboBox.Enabled ? SystemBrushes.ControlText : SystemBrushes.GrayText,
                    new Point( e.Bounds.X + 1, e.Bounds.Y + 1 ) );
            }
            e.DrawFocusRectangle();
            // Size previews need no loading, so the highlighted size is written straight into each
            // bound property and undone in sizeComboBox_DropDownClosed.
            if (sizeComboBox.DroppedDown &&
                ((e.State & DrawItemState.Selected) == DrawItemState.Selected) &&
                _newSize != sizeComboBox.Items[e.Index] as string )
            {
                if (!DesignControl.Manager.PreviewMode)
                {
                    DesignControl.Manager.PreviewMode = true;
                }
                _newSize = sizeComboBox.Items[e.Index] as string;
                if (!string.IsNullOrEmpty(_newSize))
                {
                    foreach (Property p in _sizeProperties)
                    {
                        p.Value = _newSize;
                    }
                }
            }
        }

        private void _bulletsCheckBox_CheckedChanged( object sender, EventArgs e )
        {
            if (!IsSelfUpdating)
            {
                IsSelfUpdating = true;
                // With several texts, the edits are grouped into one compound step so that one
                // undo reverts them all.
                if (_textProperties.Count > 1)
                {
                    DesignControl.Manager.BeginCompoundDo( "Update Components" );
                }
                foreach (Property p in _textProperties)
                {
                    string v = p.Value;
                    if (!string.IsNullOrEmpty( v ))
                    {
                        StringBuilder builder = new StringBuilder();
                        string[] arr = v.Split( new char[] { '\r' } );
                        // Tracks the position of each piece so that "\r" goes between pieces but
                        // not after the last, keeping the line count unchanged.
                        int count = 1;
                        if (_bulletsCheckBox.Checked)
                        {
                            foreach (string s in arr)
                            {
                                // Adds "• " to each line once leading spaces and tabs are removed;
                                // blank lines and lines already bulleted keep their original form.
                                // Example: "a\r  b" becomes "• a\r• b".
                                string s2 = s.TrimStart( new char[] { ' ', '\t' } );
                                if (s2.Length > 0 && !s2.StartsWith( "•" ))
                                {
                                    builder.Append( "• " + s2 );
                                }
                                else
                                {
                                    builder.Append( s );
                                }
                                if (count++ < arr.Length)
                                {
                                    builder.Append( "\r" );
                                }
                            }
                        }
                        else
                        {
                            foreach (string s in arr)
                            {
                                // Strips the bullet, one following space and any leading
                                // whitespace before it; other lines stay as they are. Example: "•
                                // a\r\t•b" becomes "a\rb".
                                string s2 = s.TrimStart( new char[] { ' ', '\t' } );
                                if (s2.StartsWith( "•" ))
                                {
                                    s2 = s2.Substring( 1 );
                                    if (s2.StartsWith( " " ))
                                    {
                                        s2 = s2.Substring( 1 );
                                    }
                                    builder.Append( s2 );
                                }
                                else
                                {
                                    builder.Append( s );
                                }
                                if (count++ < arr.Length)
                                {
                                    builder.Append( "\r" );
                                }
                            }
                        }
                        if (p.Value != builder.ToString())
                        {
                            // Records the change with the old and new values before assigning it,
                            // and only when the text actually changed.
                            DesignControl.Manager.ChangePropertyCommand( p.Component.ID, p.ParentGroup.ID, p.Name,
                                                                         p.Values, new string[] { builder.ToString() } );
                            p.Value = builder.ToString();
                        }
                    }
                }
                if (_textProperties.Count > 1)
                {
                    DesignControl.Manager.EndCompoundDo();
                }
                IsSelfUpdating = false;
            }
        }
        
        #endregion
    }
}
