namespace Belnotro.Main.View.NodeEdgeSetView.Builder
{
    partial class NarrationControl
    {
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
            if (disposing)
            {
                _narrationRichTextBox.TextChanged -= richTextBox_TextChanged;
                
                if (components != null)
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
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NarrationControl));
			this._narrationRichTextBox = new Belnotro.UIComponents.View.CustomControls.FBRichTextBox();
			this.SuspendLayout();
			// 
			// _narrationRichTextBox
			// 
			this._narrationRichTextBox.AcceptsTab = true;
			this._narrationRichTextBox.AutoSpellCheck = true;
			this._narrationRichTextBox.AutoWordSelection = true;
			this._narrationRichTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._narrationRichTextBox.ContextMenuDefault = null;
			this._narrationRichTextBox.ContextMenuStripDefault = null;
			resources.ApplyResources(this._narrationRichTextBox, "_narrationRichTextBox");
			this._narrationRichTextBox.HideSelection = false;
			this._narrationRichTextBox.Name = "_narrationRichTextBox";
			this._narrationRichTextBox.ShowCutCopyPasteContextMenu = false;
			this._narrationRichTextBox.ShowCutCopyPasteContextMenuStrip = false;
			this._narrationRichTextBox.UnderlineYOffset = 0;
			this._narrationRichTextBox.UseUndoCompatibleTextAccess = false;
			this._narrationRichTextBox.TextChanged += new System.EventHandler(this.richTextBox_TextChanged);
			// 
			// NarrationControl
			// 
			this.BackColor = Belnotro.Properties.Settings.Default.ControlBackColor;
			this.Controls.Add(this._narrationRichTextBox);
			this.Name = "NarrationControl";
			resources.ApplyResources(this, "$this");
			this.ResumeLayout(false);

        }

        #endregion

        private Belnotro.UIComponents.View.CustomControls.FBRichTextBox _narrationRichTextBox;
    }
}
