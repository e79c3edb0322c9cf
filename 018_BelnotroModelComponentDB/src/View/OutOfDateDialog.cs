using System.Windows.Forms;

namespace Belnotro.ModelComponentDB.View
{
    /// <summary>
    /// Represents a warning dialog box indicating that the connected database is out of date.
    /// </summary>
    public partial class OutOfDateDialog : UIComponents.View.CustomControls.FBForm
    {
        
        /// <summary>
        /// Initializes a new instance of the <see cref="OutOfDateDialog"/> class.
        /// </summary>
        public OutOfDateDialog()
        {
            // The OK button's DialogResult is OK, so clicking it closes the dialog when it is
            // shown modally.
            InitializeComponent();
        }

    }
}
