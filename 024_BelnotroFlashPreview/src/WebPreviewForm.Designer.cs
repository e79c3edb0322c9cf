namespace Belnotro.FlashPreview
{
    partial class WebPreviewForm
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.WebBrowser _preview;
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WebPreviewForm));
            this._preview = new System.Windows.Forms.WebBrowser();
            this.SuspendLayout();
            // 
            // _preview
            // 
            this._preview.Dock = System.Windows.Forms.DockStyle.Fill;
            this._preview.Location = new System.Drawing.Point(0, 0);
            this._preview.MinimumSize = new System.Drawing.Size(20, 20);
            this._preview.Name = "_preview";
            this._preview.ScrollBarsEnabled = false;
            this._preview.Size = new System.Drawing.Size(800, 600);
            this._preview.TabIndex = 0;
            this._preview.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this._preview_PreviewKeyDown);
            this._preview.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this._preview_DocumentCompleted);
            // 
            // WebPreviewForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Controls.Add(this._preview);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = true;
            this.Name = "WebPreviewForm";
            this.ShowInTaskbar = true;
            this.Text = "Web Preview";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
