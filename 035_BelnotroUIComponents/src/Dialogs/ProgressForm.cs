using System;
using System.Windows.Forms;
using Belnotro.UIComponents.View.CustomControls;

namespace Belnotro.UIComponents.Dialogs
{
    /// <summary>
    /// One shared progress window for long work done on the UI thread: OpenProgressForm shows it
    /// with a message, the ProgressBar* properties move its bar and CloseProgressForm hides it.
    /// Each change pumps pending messages, so the window paints and its Cancel button works while
    /// the caller keeps the thread busy; callers poll Cancelled.
    /// </summary>
    public class ProgressForm : FBForm
    {
        #region Static members

        private static ProgressForm sm_instance;
        private static int sm_minValue = 0;
        private static int sm_maxValue = 100;
        private static int sm_value = 0;
        private static bool sm_cancelled;

        public static void OpenProgressForm(string message)
        {
            OpenProgressForm(message, ProgressBarStyle.Blocks, false);
        }

        /// <summary>
        /// Shows the window with the message, bar style and, when allowCancel is set, a Cancel
        /// button. Cancelled starts false and the bar starts at its minimum.
        /// </summary>
        public static void OpenProgressForm(string message, ProgressBarStyle style, bool allowCancel)
        {
            // Reset on every open, so a cancel from the previous run does not stop the next one;
            // the minimum and maximum carry over from earlier runs.
            sm_cancelled = false;
            sm_value = sm_minValue;

            // A new window is made after CloseProgressForm has disposed the old one, or after the
            // window was closed some other way.
            if (sm_instance == null || sm_instance.IsDisposed)
                sm_instance = new ProgressForm();

            sm_instance.messageLabel.Text = message;
            sm_instance.progressBar.Style = style;
            sm_instance.cancelButton.Visible = allowCancel;
            sm_instance.UpdateBar();

            if (!sm_instance.Visible)
                sm_instance.Show();
            // Pumps messages so the new window paints before the caller keeps the thread busy
            // again.
            Application.DoEvents();
        }

        public static void CloseProgressForm()
        {
            if (sm_instance != null)
            {
                sm_instance.Close();
                sm_instance.Dispose();
                sm_instance = null;
            }
        }

        /// <summary>Set by the Cancel button; callers may also set it to stop their work.</summary>
        public static bool Cancelled
        {
            get { return sm_cancelled; }
            set { sm_cancelled = value; }
        }

        public static int ProgressBarMinValue
        {
            get { return sm_minValue; }
            // Takes effect at once on an open window; with none open, it applies at the next
            // OpenProgressForm.
            set { sm_minValue = value; UpdateOpenForm(); }
        }

        public static int ProgressBarMaxValue
        {
            get { return sm_maxValue; }
            set { sm_maxValue = value; UpdateOpenForm(); }
        }

        /// <summary>The bar's position; a value outside the range shows at its nearer end.</summary>
        public static int ProgressBarValue
        {
            get { return sm_value; }
            set { sm_value = value; UpdateOpenForm(); }
        }

        private static void UpdateOpenForm()
        {
            if (sm_instance != null && !sm_instance.IsDisposed)
            {
                sm_instance.UpdateBar();
                // DoEvents also runs a pending Cancel click, so Cancelled can turn true during any
                // bar update.
                Application.DoEvents();
            }
        }

        #endregion

        private FBLabel messageLabel;
        private ProgressBar progressBar;
        private FBButton cancelButton;
        private FBPanel fbPanel1;

        private ProgressForm()
        {
            InitializeComponent();
        }

        private void UpdateBar()
        {
            // ProgressBar rejects a Value outside Minimum..Maximum, so the maximum is raised to at
            // least the minimum and the value is clamped. Example: min 10, max 5, value 20 shows a
            // range of 10..10 at 10.
            int max = Math.Max(sm_minValue, sm_maxValue);
            progressBar.Minimum = sm_minValue;
            progressBar.Maximum = max;
            progressBar.Value = Math.Min(max, Math.Max(sm_minValue, sm_value));
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            // The work itself goes on; it stops only when the caller next polls Cancelled.
            sm_cancelled = true;
            messageLabel.Text = "Canceling...";
            cancelButton.Enabled = false;
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.messageLabel = new Belnotro.UIComponents.View.CustomControls.FBLabel();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.cancelButton = new Belnotro.UIComponents.View.CustomControls.FBButton();
            this.fbPanel1 = new Belnotro.UIComponents.View.CustomControls.FBPanel();
            this.fbPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // messageLabel
            // 
            this.messageLabel.AutoEllipsis = true;
            this.messageLabel.Location = new System.Drawing.Point(6, 8);
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Size = new System.Drawing.Size(299, 15);
            this.messageLabel.TabIndex = 0;
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(9, 28);
            this.progressBar.MarqueeAnimationSpeed = 50;
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(296, 15);
            this.progressBar.TabIndex = 1;
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(230, 47);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // fbPanel1
            // 
            this.fbPanel1.Border = true;
            this.fbPanel1.Controls.Add(this.messageLabel);
            this.fbPanel1.Controls.Add(this.progressBar);
            this.fbPanel1.Controls.Add(this.cancelButton);
            this.fbPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fbPanel1.Name = "fbPanel1";
            this.fbPanel1.TabIndex = 0;
            // 
            // ProgressForm
            // 
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(313, 76);
            this.Controls.Add(this.fbPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ProgressForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Progress";
            this.TopMost = true;
            this.fbPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
