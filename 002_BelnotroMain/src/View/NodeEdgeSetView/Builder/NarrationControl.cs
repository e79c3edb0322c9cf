/*
 * Holds narration text as RTF in one rich text box, exposed through the Audio property and the
 * NarrationTextBox accessor. Both loading and text changes start a full spell check through the
 * shared RapidSpellCheckManager instance.
 */
using System;
using System.Windows.Forms;
using Belnotro.Utils;
using Belnotro.UIComponents.View.CustomControls;
using Belnotro.UIComponents.Model;
using Belnotro.Properties;
namespace Belnotro.Main.View.NodeEdgeSetView.Builder
{
    public partial class NarrationControl : UserControl
    {
        public NarrationControl()
        {
            InitializeComponent();
        }

        public string Audio
        {
            get { return (_narrationRichTextBox.Rtf); }
            set
            {
                // Values that StringUtils.isValidString rejects are ignored, so the box keeps its
                // previous RTF and is not cleared.
                if (StringUtils.isValidString(value))
                {
                    _narrationRichTextBox.Rtf = value;
                }
            }
        }

        void richTextBox_TextChanged(object sender, EventArgs e)
        {
            // Skips the check while hidden, so text set before the control is shown does not
            // trigger it.
            if (this.Visible && !this.Focused)
                RapidSpellCheckManager.Instance.ForceCheckAll();
        }

        public RichTextBox NarrationTextBox
        {
            get { return _narrationRichTextBox; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            RapidSpellCheckManager.Instance.ForceCheckAll();
        }
    }    
}
