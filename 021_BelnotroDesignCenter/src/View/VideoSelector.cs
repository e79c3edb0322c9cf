using System;
using System.Drawing;
using System.Windows.Forms;
using Belnotro.DesignCenter.Model;

namespace Belnotro.DesignCenter.View
{
    /// <summary>
    /// Asks which of the page's video components to edit when the selection does not decide it.
    /// </summary>
    internal class VideoSelector : Form
    {
        private readonly ListBox _videoList = new ListBox();
        private readonly Button _okButton = new Button();
        private readonly Button _cancelButton = new Button();

        public VideoSelector()
        {
            Text = "Select Video";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(300, 230);

            _videoList.SetBounds(10, 10, 280, 175);
            _videoList.DoubleClick += delegate { if (_videoList.SelectedItem != null) DialogResult = DialogResult.OK; };

            _okButton.Text = "OK";
            _okButton.SetBounds(134, 195, 75, 25);
            _okButton.DialogResult = DialogResult.OK;

            _cancelButton.Text = "Cancel";
            _cancelButton.SetBounds(215, 195, 75, 25);
            _cancelButton.DialogResult = DialogResult.Cancel;

            AcceptButton = _okButton;
            CancelButton = _cancelButton;
            Controls.AddRange(new Control[] { _videoList, _okButton, _cancelButton });
        }

        /// <summary>
        /// Lists the components by label and returns the one picked, or null when the dialog is
        /// canceled or nothing is picked.
        /// </summary>
        public FPComponent GetSelected(FPComponent[] components)
        {
            _videoList.DisplayMember = "Label";
            _videoList.Items.Clear();
            _videoList.Items.AddRange(components);
            if (components.Length > 0)
            {
                _videoList.SelectedIndex = 0;
            }
            FPComponent selected = null;
            if (ShowDialog() == DialogResult.OK)
            {
                selected = _videoList.SelectedItem as FPComponent;
            }
            Dispose();
            return selected;
        }
    }
}
