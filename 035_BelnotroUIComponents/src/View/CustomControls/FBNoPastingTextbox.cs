/*
 * Text box that blocks pasting. The paste shortcuts are swallowed before the box sees them, and
 * the default right-click menu is replaced by an empty one.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace Belnotro.UIComponents.View.CustomControls
{
    public class FBNoPastingTextbox : FBTextBox
    {
        private System.ComponentModel.IContainer components;

        public FBNoPastingTextbox()
        {
            InitializeComponent();
            // An empty context menu takes the place of the default one, which offers Paste.
            this.ContextMenu = new ContextMenu();
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Returning true marks Ctrl+V and Shift+Insert as handled, so they never reach the
            // text box.
            if (keyData == (Keys.V | Keys.Control) || keyData == (Keys.Insert | Keys.Shift))
                return true;
            else
                return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Right-button presses are not passed to the base handler, so its MouseDown processing
            // and event are skipped for them.
            if (e.Button != MouseButtons.Right)
                base.OnMouseDown(e);
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

    }
}
