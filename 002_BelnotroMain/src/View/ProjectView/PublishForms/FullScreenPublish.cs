/*
 * Sets up the full-screen presentation publish dialog. It records the single-file choice as a form
 * attribute, saves, and then registers the quality and branding panels.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using Belnotro.Main.View.ProjectView.OptionPanels;
using Belnotro.Domain.Facade;

namespace Belnotro.Main.View.ProjectView.PublishForms
{
    public partial class FullScreenPublish : PublishSettingsForm
    {
        public FullScreenPublish(string filename, bool singlefile)
            : base(filename)
        {
            InitializeComponent();

            currentFormat = PublishSettingsForm.Format.FSP;

            AttributeObjectLinkFacade aFile = GetAttribute(currentFormat + "_SingleFile");
            // The attribute's first allowed value is picked when singlefile is true, and its
            // second otherwise.
            if (singlefile)
            {
                aFile.Value = aFile.Attribute.Values[0];
            }
            else
            {
                aFile.Value = aFile.Attribute.Values[1];
            }

            // The panels are cleared before Save and added only afterwards, so neither is
            // registered while Save runs.
            _panels.Clear();
            Save();
            _panels.Add(qualityOptions1);
            _panels.Add(brandingOption1);

        }

    }
}
