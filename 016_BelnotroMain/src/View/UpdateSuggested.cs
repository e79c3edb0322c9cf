using System;
using System.Drawing;
using System.Windows.Forms;
using Belnotro.Main.Service.Domain;
using Belnotro.ModelComponentDB.Data;

namespace Belnotro.Main.View
{
    /// <summary>
    /// Shown after a story opens whose pages use older versions of components or effects than
    /// the ones installed: it names them, so the user knows those pages may look or behave
    /// differently until they are edited and saved again.
    /// </summary>
    public class UpdateSuggested : Form
    {
        private Label m_messageLabel;
        private ListBox m_itemsListBox;
        private Button m_okButton;

        public UpdateSuggested()
        {
            InitializeComponent();

            // The lists are read once, here, so later changes to StoryDataService's outdated lists
            // do not show. Components are listed before effects, each prefixed with its kind.
            foreach (ComponentDTO component in StoryDataService.OutDatedComponents)
            {
                m_itemsListBox.Items.Add(String.Format("Component: {0}", component.Name));
            }
            foreach (EffectDTO effect in StoryDataService.OutDatedEffects)
            {
                m_itemsListBox.Items.Add(String.Format("Effect: {0}", effect.Name));
            }
        }

        private void InitializeComponent()
        {
            m_messageLabel = new Label();
            m_itemsListBox = new ListBox();
            m_okButton = new Button();
            SuspendLayout();

            m_messageLabel.Location = new Point(12, 12);
            m_messageLabel.Size = new Size(360, 48);
            m_messageLabel.Text = "This story uses older versions of the following components and effects than the ones installed. Edit and save the pages that use them to update them.";

            m_itemsListBox.Location = new Point(12, 64);
            m_itemsListBox.Size = new Size(360, 120);

            m_okButton.Location = new Point(297, 194);
            m_okButton.Size = new Size(75, 23);
            m_okButton.Text = "OK";
            m_okButton.DialogResult = DialogResult.OK;

            AcceptButton = m_okButton;
            ClientSize = new Size(384, 229);
            Controls.Add(m_messageLabel);
            Controls.Add(m_itemsListBox);
            Controls.Add(m_okButton);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Update Suggested";
            ResumeLayout(false);
        }
    }
}
