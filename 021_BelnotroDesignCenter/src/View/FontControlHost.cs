using System.ComponentModel;
using System.Windows.Forms;

namespace Belnotro.DesignCenter.View {
    /// <summary>
    /// Lets a FontControl sit in a ToolStrip as an item.
    /// </summary>
    public class FontControlHost : ToolStripControlHost {

        private IContainer components;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        /// <summary>
        /// The FontControl goes to the base constructor, so it is hosted before InitializeComponent
        /// runs.
        /// </summary>
        public FontControlHost()
            : base(new FontControl()) {
            InitializeComponent();
        }

        public FontControl FontControl {
            get {
                // The "as" cast yields null instead of throwing if the hosted control is not a
                // FontControl.
                return Control as FontControl;
            }
        }

    }
}
