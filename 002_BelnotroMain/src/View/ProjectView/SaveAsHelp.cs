using System;
using System.Windows.Forms;
using Belnotro.UIComponents.View.CustomControls;

namespace Belnotro.Main.View.ProjectView
{
    public partial class SaveAsHelp : FBForm
    {
        /// <summary>
        /// Shows the help rtf file
        /// </summary>
        /// <param name="_helpPath">string rtf file path</param>
        public static void ShowHelp(string _helpPath)
        {
            SaveAsHelp _dialog = new SaveAsHelp();

            _dialog.fbRcT_Instructions.LoadFile(_helpPath);
            _dialog.ShowDialog();
            // A form shown with ShowDialog is only hidden when it closes, not disposed, so it has
            // to be disposed here.
            _dialog.Dispose();
        }//public static void ShowHelp(string _helpPath)

        #region Private Methods

        /// <summary>
        /// Initializes a new instance of the <see cref="SaveAsHelp"/> class.
        /// </summary>
        private SaveAsHelp()
        {
            InitializeComponent();
        }//private SaveAsHelp()

        private void fbbtn_Close_Click(object sender, EventArgs e)
        {
            // Closing ends the modal loop, so ShowDialog returns inside ShowHelp.
            Close();
        }

        #endregion Private Methods

    }
}
