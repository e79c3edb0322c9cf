namespace Belnotro.UIComponents.View.CustomControls
{
    public partial class FBPasswordMeter
    {
        #region Designer Generated Code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
        private void InitializeComponent ()
        {
            this.components = new System.ComponentModel.Container();
            this.errorProvider = new System.Windows.Forms.ErrorProvider();
            this.txtPassword = new Belnotro.UIComponents.View.CustomControls.FBTextBox();
            this.lblRating = new Belnotro.UIComponents.View.CustomControls.FBLabel();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // txtPassword
            // 
            this.txtPassword.Dock = System.Windows.Forms.DockStyle.Top;
            this.txtPassword.Location = new System.Drawing.Point(0, 0);
            this.txtPassword.MaxLength = 50;
            this.txtPassword.MinimumSize = new System.Drawing.Size(10, 10);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(286, 20);
            this.txtPassword.TabIndex = 2;
            this.txtPassword.UseSystemPasswordChar = true;
            this.txtPassword.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtPassword_KeyUp);
            // 
            // lblRating
            // 
            this.lblRating.AutoSize = true;
            this.lblRating.BackColor = System.Drawing.Color.Transparent;
            this.lblRating.Border = false;
            this.lblRating.BorderColor = System.Drawing.Color.Black;
            this.lblRating.BorderSize = 1;
            this.lblRating.ClearCorners = false;
            this.lblRating.ForeColor = System.Drawing.Color.Black;
            this.lblRating.Location = new System.Drawing.Point(0, 25);
            this.lblRating.Name = "lblRating";
            this.lblRating.Radius = 8;
            this.lblRating.RoundedBorder = false;
            this.lblRating.Size = new System.Drawing.Size(77, 13);
            this.lblRating.TabIndex = 1;
            this.lblRating.Text = "Not Rated       ";
            this.lblRating.Paint += new System.Windows.Forms.PaintEventHandler(this.lblRating_Paint);
            // 
            // FBPasswordMeter
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.lblRating);
            this.Name = "FBPasswordMeter";
            this.Size = new System.Drawing.Size(286, 47);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private Belnotro.UIComponents.View.CustomControls.FBLabel lblRating;
        private Belnotro.UIComponents.View.CustomControls.FBTextBox txtPassword;
        private System.Windows.Forms.ErrorProvider errorProvider;
        #endregion
    }
}
