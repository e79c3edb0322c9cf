/*
 * Modeless progress window for a search that the caller runs. ShowProgress resets the texts and
 * shows the window, the Message and Details setters update the labels, and the Cancel button
 * raises Cancel so the caller can stop the work.
 */
using System;
using System.Windows.Forms;

namespace Belnotro.UIComponents.Dialogs
{
    public partial class SearchProgressForm : Form
    {
        public string Message
        {
            get
            {
                return this.messageLabel.Text;
            }
            set
            {
                this.messageLabel.Text = value;
                // DoEvents processes pending messages, so the new text is painted and a Cancel
                // click is handled even while the caller keeps the UI thread busy.
                Application.DoEvents();
            }
        }

        public string Details
        {
            get
            {
                return this.detailsLabel.Text;
            }
            set
            {
                this.detailsLabel.Text = value;
                Application.DoEvents();
            }
        }

        public SearchProgressForm()
        {
            InitializeComponent();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            Details = "Canceling...";
            // The handler is copied first so that an unsubscribe between the check and the call
            // cannot leave it null.
            EventHandler handler = Cancel;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }

        public void ShowProgress(IWin32Window owner)
        {
            Message = "Searching...";
            Details = "";
            if (!Visible)
            {
                Show(owner);
            }
        }

        public event EventHandler Cancel;
    }
}
