/*
 * Edits one text property of a designed component as formatted text: a label sits above an
 * FBRichTextBox, and the control translates between the box's RTF and a markup string of
 * TEXTFORMAT, P and FONT elements. Properties gathered by AddProperties feed the box through
 * UpdateValues and property_ValueChanged, which parse markup with GetRtf and show any other value
 * as plain text. User edits go back through textBox_TextChanged, which turns the RTF into markup
 * with GetHtml and passes it to OnValueChanged. The IsSelfUpdating flag is shared by these paths
 * and stops text set by code from being echoed back as an edit. SetData and DataBind exchange
 * layout settings such as scroll bars, height and wrapping by property name.
 */
using System;
using System.Xml;
using System.Reflection;
using System.Security;
using System.Text;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Belnotro.UIComponents.View.CustomControls;
using Belnotro.Utils.UI;
using Belnotro.DesignCenter.Model;
using Belnotro.UIComponents.Model;

namespace Belnotro.DesignCenter.View
{
    public class RichTextBoxControl : FPControl
	{
        private System.ComponentModel.IContainer components;
        private FBRichTextBox _textBox;
        private Label _label;
        /// <summary>
        /// Overlay on _textBox. A click on it selects the owning content control and focuses the
        /// box, then the overlay stays disabled until RichTextBox_Leave enables it again.
        /// </summary>
        private FPAdorner m_adorner;
        /// <summary>
        /// Scratch box that is never added to Controls. GetHtml and GetRtf clear it at the start of
        /// each call, so nothing from one conversion carries into the next.
        /// </summary>
        private RichTextBox m_richTextBox;
		#region fields
		private bool _hasFont;
        private bool _autoSize;
        private int _maximumHeight;
        private int _maximumWidth;
		#endregion

		#region init and dispose
		protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) ) 
            { 
                components.Dispose(); 
            }
            base.Dispose(disposing);
        }
        #region Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._label = new System.Windows.Forms.Label();
            this._textBox = new FBRichTextBox();
            this.SuspendLayout();
            // 
            // _label
            // 
            this._label.AutoSize = true;
            this._label.Margin = new System.Windows.Forms.Padding(0);
            this._label.Location = new System.Drawing.Point(3, 3);
            this._label.Name = "_label";
            this._label.Size = new System.Drawing.Size(30, 13);
            this._label.TabIndex = 0;
            this._label.Text = "Text:";
            this._label.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(_label_PreviewKeyDown);
            this._label.MouseDown += new MouseEventHandler(textLabel_MouseDown);
            // 
            // _textBox
            // 
            this._textBox.AutoSpellCheck = false;
            this._textBox.ContextMenuDefault = null;
            this._textBox.ContextMenuStripDefault = null;
            this._textBox.Font = new System.Drawing.Font("Arial", 10.6F);
            this._textBox.Location = new System.Drawing.Point(3, 19);
            this._textBox.Margin = new System.Windows.Forms.Padding(0);
            this._textBox.MinimumSize = new System.Drawing.Size(10, 10);
            this._textBox.Name = "_textBox";
            this._textBox.ShowCutCopyPasteContextMenu = true;
            this._textBox.ShowCutCopyPasteContextMenuStrip = false;
            this._textBox.Size = new System.Drawing.Size(94, 22);
            this._textBox.TabIndex = 0;
            this._textBox.UnderlineYOffset = 0;
            this._textBox.Leave += new System.EventHandler(this.RichTextBox_Leave);
            this._textBox.Enter += new System.EventHandler(this.RichTextBox_Enter);
            this._textBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this._textBox_MouseDown);
            this._textBox.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            // 
            // RichTextBoxControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this._textBox);
            this.Controls.Add(this._label);
            this.Name = "RichTextBoxControl";
            this.Padding = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.Size = new System.Drawing.Size(100, 44);
            this.Resize += new EventHandler(TextControl_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        #endregion
        #region methods
        public RichTextBoxControl()
        {
            // IsSelfUpdating is raised around setup so that any TextChanged the box fires while it
            // is built is not sent out by textBox_TextChanged as a user edit.
            IsSelfUpdating = true;
            InitializeComponent();
            m_richTextBox = new RichTextBox();
            m_adorner = new FPAdorner();
            m_adorner.Control = _textBox;
            m_adorner.MouseDown += new MouseEventHandler(m_adorner_MouseDown);
            IsSelfUpdating = false;
        }

        /// <summary>
        /// Runs the same selection step as _textBox_MouseDown, then moves focus into the box so
        /// editing can start with this click.
        /// </summary>
        void m_adorner_MouseDown(object sender, MouseEventArgs e)
        {
            if(ContentControl != null && !ContentControl.Selected)
            {
                ContentControl.SelectControl();
            }
            _textBox.Focus();
            m_adorner.Enabled = false;
        }
        #endregion
        #region properties
        /// <summary>
        /// Plain text without formatting. Setting it raises the box's TextChanged, so unless
        /// IsSelfUpdating is set, the new text is sent out as markup through textBox_TextChanged.
        /// </summary>
        public override string Text
        {
            get
            {
                return _textBox.Text;
            }
            set
            {
                _textBox.Text = value;
            }
        }
        public override string Label
        {
            get
            {
                return _label.Text;
            }
            set
            {
                _label.Text = value;
            }
        }
        public bool AutoSpellCheck
        {
            get
            {
                return _textBox.AutoSpellCheck;
            }
            set
            {
                _textBox.AutoSpellCheck = value;
            }
        }
		public bool HasFont
		{
			get{ return _hasFont; }
			set{ _hasFont = value; }
		}
		public bool AutoSizeText
		{
			get{ return _autoSize; }
			set{ _autoSize = value; }
		}
        public RichTextBoxScrollBars ScrollBars
        {
            get
            {
                return _textBox.ScrollBars;
            }
            set
            {
                // Like the setters below, this raises OnPropertyChanged only when the value
                // actually changes, so applying the same value again through SetData publishes
                // nothing.
                if (_textBox.ScrollBars != value)
                {
                    _textBox.ScrollBars = value;
                    OnPropertyChanged("ScrollBars", value);
                }
            }
        }
        /// <summary>
        /// Height of the inner text box only, not of the whole control. It is published and bound
        /// under the name "Height".
        /// </summary>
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
			get{ return _maximumHeight;}
			set{ _maximumHeight = value;}
		}
		public int MaximumWidth
		{
			get{ return _maximumWidth;}
			set
			{
				if (_maximumWidth != value)
				{
					_maximumWidth = value;
					// Adds 6 for the 3-pixel left and right padding. Example: value 80 with a
					// 30-wide label gives 86, value 20 gives 36, and value 0 sets width 0, which
					// WinForms treats as no width limit. The height is the text box plus the label
					// plus the 3-pixel bottom padding.
					this.MaximumSize = new Size((value > 0)? Math.Max(value, _label.Width) + 6 : 0, _textBox.Height + _label.Height + 3);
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

		#region public methods
		public void SelectText(int startIndex, int length)
		{
			_textBox.Select(startIndex, length);
		}
		#endregion

		#region internal properties
		internal TextBoxBase TextBox
		{ 
			get{return _textBox;}
		}
		#endregion
		#region property
		/// <summary>
		/// Unsubscribes from every collected property before clearing the list, so a property
		/// dropped here no longer pushes values into this box.
		/// </summary>
		public override void Reset()
		{ 
			foreach (Property p in m_Properties)
			{
                p.ValueChanged -= property_ValueChanged;
			}
			m_Properties.Clear();
		}
		/// <summary>
		/// Can be called once per group, and each call adds that group's matching property to
		/// m_Properties. UpdateValues then shows the value common to all of them.
		/// </summary>
		public override void AddProperties(PropertyGroup group)
		{
			// With no property name bound, nothing is collected and the box keeps its current
			// text.
			if (!string.IsNullOrEmpty(ComponentControl.Property))
			{
				// The lookup result is cast directly, so the group must contain a Property under
				// that name.
				Property p = (Property)group.GetProperty(ComponentControl.Property);
				p.ValueChanged += new EventHandler(property_ValueChanged);
				m_Properties.Add(p);
                UpdateValues();
			}
		}
		#endregion

		#region events
		private void property_ValueChanged(object sender, EventArgs e)
		{
			// The guard stops re-entry while this control is writing to the box, because that
			// write raises TextChanged and could otherwise send the value straight back.
			if (!IsSelfUpdating)
			{
				IsSelfUpdating = true;
				// An empty result clears the box. Text that does not start with a TEXTFORMAT tag
				// is shown as plain text, and anything else is rebuilt from markup.
				string value = GetCommonValue(m_Properties);
				if (string.IsNullOrEmpty(value))
				{
					_textBox.Text = string.Empty;
				}
				else if (!value.StartsWith("<TEXTFORMAT"))
				{
					_textBox.Text = value;
				}
				else
				{
					// As in UpdateValues, only values that start with a TEXTFORMAT tag are parsed
					// as markup.
					_textBox.Rtf = GetRtf(value);
				}
				IsSelfUpdating = false;
                // A full spell check is forced only when the control is shown and the user is not
                // typing in it. UpdateValues does not force a check.
                if (Visible && !Focused)
                    Belnotro.UIComponents.View.CustomControls.RapidSpellCheckManager.Instance.ForceCheckAll();
			}
		}

        /// <summary>
        /// Fills the box from the collected properties when they are first attached. Unlike
        /// property_ValueChanged, it does not skip when IsSelfUpdating is already set.
        /// </summary>
        private void UpdateValues()
        {
            IsSelfUpdating = true;
            string value = GetCommonValue(m_Properties);
            if (string.IsNullOrEmpty(value) || !value.StartsWith("<TEXTFORMAT"))
            {
                _textBox.Text = value;
            }
            else
            {
                _textBox.Rtf = GetRtf(value);
            }
            IsSelfUpdating = false;
        }

        /// <summary>
        /// Every user edit is stored as markup, never as plain text: any non-empty box yields a
        /// string that starts with TEXTFORMAT, so reading it back takes the GetRtf path.
        /// </summary>
        private void textBox_TextChanged(object sender, EventArgs e)
		{
			if (!IsSelfUpdating)
			{
                string value = GetHtml(_textBox.Rtf);
                OnValueChanged(Property, value, m_Properties);
			}
		}
        public override string ToString()
        {
            return _textBox.Text;
        }
        /// <summary>
        /// Selecting all on entry lets typing replace the whole value. EditMode stays true until
        /// RichTextBox_Leave clears it.
        /// </summary>
        private void RichTextBox_Enter(object sender, EventArgs e)
        {
            _textBox.SelectAll();
            DesignControl.Manager.EditMode = true;
        }

		private void RichTextBox_Leave(object sender, EventArgs e)
		{
            m_adorner.Enabled = true;
            DesignControl.Manager.EditMode = false;
		}

        /// <summary>
        /// Keeps 3 pixels of padding on each side. Example: a 100-wide control gives a 94-wide box,
        /// which matches the designer size.
        /// </summary>
        void TextControl_Resize(object sender, EventArgs e)
        {
            _textBox.Width = Width - 6;
        }

		/// <summary>
		/// Clicks and keys on the label are raised as this control's own events, so the label
		/// reacts like the control's body.
		/// </summary>
		private void textLabel_MouseDown(object sender, MouseEventArgs e)
		{
			OnMouseDown(e);
		}
        /// <summary>
        /// Only selects the owning content control and does not raise this control's MouseDown, so
        /// the click stays with the text box.
        /// </summary>
        private void _textBox_MouseDown(object sender, MouseEventArgs e)
        {
            if (ContentControl != null && !ContentControl.Selected)
            {
                ContentControl.SelectControl();
            }
        }

		private void _label_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			OnPreviewKeyDown(e);
		}
        /// <summary>
        /// Runs a spell check on every checked box once this control has loaded, so existing text
        /// is marked without waiting for an edit.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e); 
            Belnotro.UIComponents.View.CustomControls.RapidSpellCheckManager.Instance.ForceCheckAll();
        }
        #endregion
        #region data binding
        /// <summary>
        /// The base class gets the first chance at each property, and PausedBinding makes the call
        /// report that nothing was handled. SetBroadcast is called before the switch and Broadcast
        /// is set back to true afterwards.
        /// </summary>
        public override bool SetData(FPControl sender, string property, object value)
        {
            if (base.SetData(sender, property, value))
                return true;

            if (PausedBinding)
                return false;

            SetBroadcast(property);
            // Known names return true even when the value cannot be used, so a bad value is
            // dropped without falling through to another handler.
            bool result = true;

            switch (property)
            {
                case "ScrollBars":
                    // A value that is not a RichTextBoxScrollBars name leaves the scroll bars
                    // unchanged, because the parse error is swallowed.
                    if (value != null)
                    {
                        try
                        {
                            ScrollBars = (RichTextBoxScrollBars)Enum.Parse(typeof(RichTextBoxScrollBars), value.ToString());
                        }
                        catch
                        {
                        }
                    }
                    break;
                case "Height":
                    // Non-numeric text leaves the height unchanged, so "abc" is ignored while "40"
                    // sets the text box height to 40.
                    int height;
                    if (value != null && int.TryParse(value.ToString(), out height))
                        ControlHeight = height;
                    break;
                case "MaxLength":
                    int maxLength;
                    if (value != null && int.TryParse(value.ToString(), out maxLength))
                        MaxLength = maxLength;
                    break;
                case "Multiline":
                    // Only the string "true" in any letter case turns this on. Null, "1" or "yes"
                    // all give false.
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
            Broadcast = true;
            return result;
        }

        /// <summary>
        /// Publishes the current value of the named setting through OnPropertyChanged, so bound
        /// controls pick up this control's state. Unknown names return false.
        /// </summary>
        public override bool DataBind(string property)
        {
            if (base.DataBind(property))
                return true;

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
            Broadcast = true;
            return result;
        }

        /// <summary>
        /// Walks the scratch box one character at a time. It opens a TEXTFORMAT/P/FONT group at the
        /// first character and at each newline, and a new run whenever the font or color changes.
        /// Newlines are not written as text, so paragraphs are kept apart only by these groups. The
        /// result has no single root element, which is why GetRtf wraps it before parsing.
        /// </summary>
        private string GetHtml(string rtf)
        {
            m_richTextBox.Clear();
            m_richTextBox.Rtf = rtf;
            // An empty box becomes an empty string rather than an empty paragraph, and
            // UpdateValues and property_ValueChanged treat that as plain empty text.
            if (m_richTextBox.TextLength == 0)
                return string.Empty;

            m_richTextBox.Select(0, 1);
            Color color = m_richTextBox.SelectionColor;
            Font font = m_richTextBox.Font;
            StringBuilder documentXml = new StringBuilder();
            bool newParagraph;
            bool initialTags = true;

            for (int i = 0; i < m_richTextBox.TextLength; i++)
            {
                m_richTextBox.Select(i, 1);
                // At a newline, the selected character is the newline itself, so the next
                // paragraph's alignment, font and color are taken from the newline's formatting.
                newParagraph = (m_richTextBox.SelectedText == "\n");
                if (newParagraph || i == 0)
                {
                    // Closes the previous paragraph's style tags in reverse order (U, I, B) so
                    // they nest inside the FONT element. The style is that of the last run, whose
                    // tags are the ones open, even when the newline itself is styled otherwise.
                    if (i > 0)
                    {
                        if (font.Underline)
                            documentXml.Append("</U>");
                        if (font.Italic)
                            documentXml.Append("</I>");
                        if (font.Bold)
                            documentXml.Append("</B>");
                        documentXml.Append("</FONT></P></TEXTFORMAT>");
                    }
                    documentXml.Append("<TEXTFORMAT LEFTMARGIN=\"10\" RIGHTMARGIN=\"10\">");
                    documentXml.Append("<P ALIGN=\"" + m_richTextBox.SelectionAlignment.ToString().ToUpper() + "\">");
                    // Sizes are stored as three times the point size, and ReadNode divides by
                    // three on load. Example: 10 pt is written as SIZE="30", and 10.5 pt as
                    // SIZE="31.5".
                    documentXml.Append(string.Format("<FONT FACE=\"{0}\" SIZE=\"{1}\" COLOR=\"#{2}\" LETTERSPACING=\"0\" KERNING=\"0\">", 
                        m_richTextBox.SelectionFont.FontFamily.Name, 
                        m_richTextBox.SelectionFont.SizeInPoints * 3,
                        UIUtils.ColorToHex(m_richTextBox.SelectionColor)));
                    if (m_richTextBox.SelectionFont.Bold)
                        documentXml.Append("<B>");
                    if (m_richTextBox.SelectionFont.Italic)
                        documentXml.Append("<I>");
                    if (m_richTextBox.SelectionFont.Underline)
                        documentXml.Append("<U>");
                    font = m_richTextBox.SelectionFont;
                    color = m_richTextBox.SelectionColor;
                }
                else if (m_richTextBox.SelectionFont.GetHashCode() != font.GetHashCode() || 
                     m_richTextBox.SelectionColor != color)
                {
                    if (font.Underline)
                        documentXml.Append("</U>");
                    if (font.Italic)
                        documentXml.Append("</I>");
                    if (font.Bold)
                        documentXml.Append("</B>");

                    // Here initialTags means that no replacement FONT tag has been opened yet. If
                    // only bold, italic or underline changed, the current FONT stays open and only
                    // the style tags are reopened.
                    initialTags = true;

                    // The new FONT tag carries only the attributes that changed. On load, a
                    // missing attribute is inherited from the FONT before it.
                    if (m_richTextBox.SelectionFont.FontFamily.Name != font.FontFamily.Name)
                    {
                        if (initialTags)
                        {
                            documentXml.Append("</FONT>");
                            documentXml.Append("<FONT");
                            initialTags = false;
                        }
                        documentXml.Append(" FACE=\"" + m_richTextBox.SelectionFont.FontFamily.Name + "\"");
                    }
                    if (m_richTextBox.SelectionFont.SizeInPoints != font.SizeInPoints)
                    {
                        if (initialTags)
                        {
                            documentXml.Append("</FONT>");
                            documentXml.Append("<FONT");
                            initialTags = false;
                        }
                        documentXml.Append(" SIZE=\"" + m_richTextBox.SelectionFont.SizeInPoints * 3 + "\"");
                    }
                    if (m_richTextBox.SelectionColor != color)
                    {
                        if (initialTags)
                        {
                            documentXml.Append("</FONT>");
                            documentXml.Append("<FONT");
                            initialTags = false;
                        }
                        documentXml.Append(" COLOR=\"#" + UIUtils.ColorToHex(m_richTextBox.SelectionColor) + "\"");
                    }
                    // Closes a new FONT tag only if one was opened, for example after a color-only
                    // change, which gives a tag with just a COLOR attribute.
                    if (!initialTags)
                        documentXml.Append(">");

                    if (m_richTextBox.SelectionFont.Bold)
                        documentXml.Append("<B>");
                    if (m_richTextBox.SelectionFont.Italic)
                        documentXml.Append("<I>");
                    if (m_richTextBox.SelectionFont.Underline)
                        documentXml.Append("<U>");
                    font = m_richTextBox.SelectionFont;
                    color = m_richTextBox.SelectionColor;
                }
                if(!newParagraph)
                    documentXml.Append(SecurityElement.Escape(m_richTextBox.SelectedText));
            }
            // The closing tags at the end follow the style of the last character selected in the
            // loop.
            if (m_richTextBox.SelectionFont.Underline)
                documentXml.Append("</U>");
            if (m_richTextBox.SelectionFont.Italic)
                documentXml.Append("</I>");
            if (m_richTextBox.SelectionFont.Bold)
                documentXml.Append("</B>");

            // Closes the group opened for the last paragraph. Together with the per-paragraph
            // closers, every TEXTFORMAT is balanced.
            documentXml.Append("</FONT></P></TEXTFORMAT>");

            return documentXml.ToString();
        }

        /// <summary>
        /// Rebuilds the formatted text in the scratch box from markup and returns its RTF. Null or
        /// empty input returns the RTF of an empty box.
        /// </summary>
        private string GetRtf(string html)
        {
            m_richTextBox.Clear();
            if (!string.IsNullOrEmpty(html))
            {
                XmlDocument xmlDoc = new XmlDocument();
                // With no resolver set, loading reaches out to no external DTD or entity.
                xmlDoc.XmlResolver = null;
                // Whitespace-only runs, such as a plain space between two styled words, are text too.
                xmlDoc.PreserveWhitespace = true;
                // The synthetic RTF root makes the series of TEXTFORMAT elements that GetHtml
                // writes into one well-formed document.
                xmlDoc.LoadXml("<RTF>" + html + "</RTF>");
                XmlNodeList nodes = xmlDoc.DocumentElement.ChildNodes;
                int count = 0;
                foreach (XmlNode node in nodes)
                {
                    // Expects each root child to be a TEXTFORMAT element whose first child is the
                    // P element carrying ALIGN. Any value other than CENTER or RIGHT is read as
                    // left.
                    string align = node.FirstChild.Attributes["ALIGN"].Value;
                    if ("CENTER".Equals(align))
                        m_richTextBox.SelectionAlignment = HorizontalAlignment.Center;
                    else if ("RIGHT".Equals(align))
                        m_richTextBox.SelectionAlignment = HorizontalAlignment.Right;
                    else
                        m_richTextBox.SelectionAlignment = HorizontalAlignment.Left;
                    // The starting font and color come from the scratch box's current selection. A
                    // paragraph's first FONT normally sets all three attributes itself.
                    Font font = m_richTextBox.SelectionFont;
                    Color color = m_richTextBox.SelectionColor;
                    foreach (XmlNode run in node.FirstChild.ChildNodes)
                    {
                        ReadNode(font, color, run);
                        // A later FONT run inherits any attribute it omits from the run before it.
                        if (run.Name == "FONT")
                        {
                            // The carried font keeps the stored tripled size, because ReadNode
                            // divides by three only when it formats text. Its style is reset,
                            // since bold, italic and underline come from nested elements.
                            font = new Font(run.Attributes["FACE"] != null ? run.Attributes["FACE"].Value : font.FontFamily.Name,
                                run.Attributes["SIZE"] != null ? float.Parse(run.Attributes["SIZE"].Value) : font.SizeInPoints);
                            if (run.Attributes["COLOR"] != null)
                                color = ColorTranslator.FromHtml(run.Attributes["COLOR"].Value);
                        }
                    }
                    count++;
                    // A newline goes between paragraphs but not after the last one. Example: three
                    // TEXTFORMAT elements give two newlines, which matches the newlines GetHtml
                    // consumed.
                    if (nodes.Count > count)
                        m_richTextBox.AppendText("\n");
                }
            }
            return m_richTextBox.Rtf;
        }

        private void ReadNode(Font font, Color textColor, XmlNode node)
        {
            string fAux;
            float sAux;
            // The style starts from the inherited font. FONT nodes keep it as it is, which lets a
            // FONT nested inside a B stay bold.
            FontStyle sty = font.Style;
            Color cAux;
            if (node.Name == "FONT")
            {
                if (node.Attributes["FACE"] != null)
                    fAux = node.Attributes["FACE"].Value;
                else
                    fAux = font.FontFamily.Name;

                if (node.Attributes["SIZE"] != null)
                    sAux = float.Parse(node.Attributes["SIZE"].Value);
                else
                    sAux = font.SizeInPoints;

                if (node.Attributes["COLOR"] != null)
                    cAux = ColorTranslator.FromHtml(node.Attributes["COLOR"].Value);
                else
                    cAux = textColor;
            }
            else
            {
                fAux = font.FontFamily.Name;
                sAux = font.SizeInPoints;
                cAux = textColor;
                if (node.Name == "B")
                    sty |= FontStyle.Bold;
                else if (node.Name == "I")
                    sty |= FontStyle.Italic;
                else if (node.Name == "U")
                    sty |= FontStyle.Underline;
            }
            Font f;
            // Text nodes are appended exactly as stored, since GetHtml keeps every space.
            if (node.NodeType == XmlNodeType.Text || node.NodeType == XmlNodeType.Whitespace)
            {
                // Selects just the newly appended part so that its formatting does not change
                // earlier text. Both branches of the length expression give the same count.
                int tLen = m_richTextBox.TextLength;
                m_richTextBox.AppendText(node.Value);
                m_richTextBox.Select(tLen, (tLen > 0) ? m_richTextBox.TextLength - tLen : m_richTextBox.TextLength);
                // Divides the stored size by three to get points. Example: SIZE="30" gives 10 pt
                // text.
                f = new Font(fAux, sAux / 3f, sty);
                m_richTextBox.SelectionColor = cAux;
                m_richTextBox.SelectionFont = f;
            }

            // Children receive the undivided stored size, so the division by three happens only
            // once, at the text node.
            f = new Font(fAux, sAux, sty);
            foreach (XmlNode x in node.ChildNodes)
            {
                ReadNode(f, cAux, x);
            }
        }

        #endregion
    }
}
