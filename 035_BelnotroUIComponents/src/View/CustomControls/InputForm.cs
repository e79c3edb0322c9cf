namespace Belnotro.UIComponents.View.CustomControls
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Dialog with a message (parts of it may be links), an optional text box, an optional check
    /// box and one button per caption in Buttons. ShowInputForm returns the caption of the button
    /// pressed, or an empty string when the dialog is closed some other way.
    /// </summary>
    public class InputForm : FBForm
    {
        #region Member Fields

        private const int FormMargin = 12;
        private const int Spacing = 8;

        private LinkLabel _messageLabel;
        private FBTextBox _inputTextBox;
        private FBCheckBox _checkBox;
        private FlowLayoutPanel _buttonPanel;

        private string[] _buttons = new string[] { "OK" };
        private bool _inputVisible = true;
        private bool _checkBoxVisible;
        private string _result = string.Empty;
        private readonly List<LinkLabel.Link> _links = new List<LinkLabel.Link>();

        #endregion

        #region Construction

        public InputForm()
        {
            InitializeComponent();
        }

        public InputForm(string message, string title, string inputText, params string[] buttons)
            : this()
        {
            Message = message;
            Text = title;
            InputText = inputText;
            // The parameter array may be empty, which leaves the dialog with no buttons.
            Buttons = buttons;
        }

        #endregion

        #region Properties

        public string Message
        {
            get { return _messageLabel.Text; }
            set
            {
                _messageLabel.Text = value;
                // Links are reapplied after every text change; they stay in _links, so ranges
                // added for an earlier message also apply to a new one.
                ResetLinks();
            }
        }

        public string InputText
        {
            get { return _inputTextBox.Text; }
            set { _inputTextBox.Text = value; }
        }

        /// <summary>The button captions, left to right.</summary>
        public string[] Buttons
        {
            get { return _buttons; }
            // Null becomes an empty list, which shows no buttons, so the dialog can then only be
            // closed some other way.
            set { _buttons = value ?? new string[] { }; }
        }

        public bool InputVisible
        {
            get { return _inputVisible; }
            set { _inputVisible = value; }
        }

        public string CheckBoxText
        {
            get { return _checkBox.Text; }
            set { _checkBox.Text = value; }
        }

        public bool CheckBoxVisible
        {
            get { return _checkBoxVisible; }
            set { _checkBoxVisible = value; }
        }

        public bool CheckBoxChecked
        {
            get { return _checkBox.Checked; }
            set { _checkBox.Checked = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Makes the message text from start up to end a link that opens url.
        /// </summary>
        public void AddLink(int start, int end, string url)
        {
            // LinkLabel.Link takes a start and a length, so end is exclusive. Example: start 6,
            // end 10 links characters 6 to 9.
            _links.Add(new LinkLabel.Link(start, end - start, url));
            ResetLinks();
        }

        /// <summary>Shows the dialog and returns the caption of the button pressed.</summary>
        public string ShowInputForm()
        {
            // Reset so that closing the dialog without a caption button returns an empty string,
            // even after an earlier show.
            _result = string.Empty;
            LayoutControls();
            ShowDialog();
            return _result;
        }

        private void ResetLinks()
        {
            _messageLabel.Links.Clear();
            foreach (LinkLabel.Link link in _links)
                _messageLabel.Links.Add(link.Start, link.Length, link.LinkData);
        }

        /// <summary>
        /// Stacks the message, text box, check box and buttons down the form's width and sizes the
        /// form to hold them.
        /// </summary>
        private void LayoutControls()
        {
            SuspendLayout();
            // Example: the default client width of 360 leaves 336 for the controls.
            int width = ClientSize.Width - 2 * FormMargin;

            // A zero height leaves the height free, so the auto-sized label wraps at the inner
            // width and grows downward.
            _messageLabel.MaximumSize = new Size(width, 0);
            _messageLabel.Location = new Point(FormMargin, FormMargin);
            int y = _messageLabel.Location.Y + _messageLabel.PreferredSize.Height + Spacing;

            _inputTextBox.Visible = _inputVisible;
            if (_inputVisible)
            {
                _inputTextBox.SetBounds(FormMargin, y, width, _inputTextBox.Height);
                y += _inputTextBox.Height + Spacing;
            }

            _checkBox.Visible = _checkBoxVisible;
            if (_checkBoxVisible)
            {
                _checkBox.Location = new Point(FormMargin, y);
                y += _checkBox.PreferredSize.Height + Spacing;
            }

            // Rebuilt on each show, so changes to Buttons made since the last show take effect.
            _buttonPanel.Controls.Clear();
            // Added in reverse because the panel flows right to left: the last caption lands at
            // the right edge and Buttons[0] at the left.
            for (int i = _buttons.Length - 1; i >= 0; i--)
            {
                FBButton button = new FBButton();
                button.Text = _buttons[i];
                button.AutoSize = true;
                button.MinimumSize = new Size(75, 23);
                button.Click += button_Click;
                _buttonPanel.Controls.Add(button);
            }
            _buttonPanel.SetBounds(FormMargin, y, width, _buttonPanel.PreferredSize.Height);
            y += _buttonPanel.Height + FormMargin;

            // Only the height follows the content; the width stays as set.
            ClientSize = new Size(ClientSize.Width, y);
            ResumeLayout(true);
        }

        #endregion

        #region Event Handlers

        private void button_Click(object sender, EventArgs e)
        {
            _result = ((Button)sender).Text;
            // Every caption button sets DialogResult to OK, which closes the dialog; callers tell
            // the buttons apart by the returned caption.
            DialogResult = DialogResult.OK;
        }

        private void _messageLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The link data goes to Process.Start, which opens it with the system's handler for
            // it.
            Process.Start((string)e.Link.LinkData);
        }

        #endregion

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this._messageLabel = new System.Windows.Forms.LinkLabel();
            this._inputTextBox = new Belnotro.UIComponents.View.CustomControls.FBTextBox();
            this._checkBox = new Belnotro.UIComponents.View.CustomControls.FBCheckBox();
            this._buttonPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.SuspendLayout();
            // 
            // _messageLabel
            // 
            this._messageLabel.AutoSize = true;
            this._messageLabel.Name = "_messageLabel";
            this._messageLabel.TabIndex = 0;
            this._messageLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._messageLabel_LinkClicked);
            // 
            // _inputTextBox
            // 
            this._inputTextBox.AutoSpellCheck = false;
            this._inputTextBox.Name = "_inputTextBox";
            this._inputTextBox.TabIndex = 1;
            // 
            // _checkBox
            // 
            this._checkBox.AutoSize = true;
            this._checkBox.Name = "_checkBox";
            this._checkBox.TabIndex = 2;
            // 
            // _buttonPanel
            // 
            this._buttonPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this._buttonPanel.Name = "_buttonPanel";
            this._buttonPanel.TabIndex = 3;
            // 
            // InputForm
            // 
            this.ClientSize = new System.Drawing.Size(360, 120);
            this.Controls.Add(this._messageLabel);
            this.Controls.Add(this._inputTextBox);
            this.Controls.Add(this._checkBox);
            this.Controls.Add(this._buttonPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "InputForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
