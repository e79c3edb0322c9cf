using Belnotro.Properties;
using Belnotro.UIComponents.View.CustomControls;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Printing;
using Keyoti.RapidSpell;

namespace Belnotro.Main.View.ProjectView.OptionPanels
{
    public partial class ElearningOptions
    {
        private FBNumericUpDown _scoreNumericUpDown;
        private FBMultiSelectionComboBox _pagesVisitedComboBox;
        private RadioButton _pagesVisitedRadioButton;
        private RadioButton _scoreRadioButton;
        private FBTextBox _identifierTextBox;
        private Label label8;
        private Label label7;
        private Label label6;
        private FBComboBox _statusComboBox;
        private Label label5;
        private FBComboBox _lmsTypeComboBox;
        private Label _identifierWarningLabel;
        private IContainer components;
    }
}
