/*
 * Checks that after a Change All, a later check of other text still shows suggestions for the next
 * wrong word once the stored replacement has been applied. The nested provider lets
 * RapidSpellDialog build a CustomRapidSpellGUI while keeping a reference, so the test can reach
 * its list and buttons and dispose it.
 */
using System.Linq;
using System.Windows.Forms;
using Belnotro.UIComponents.View.CustomControls;
using Keyoti.RapidSpell;
using Xunit;

namespace Belnotro.UIComponents.Tests
{
    public class CustomRapidSpellGUITests
    {
        private class Provider : IUserInterfaceFormProvider
        {
            public CustomRapidSpellGUI Form;

            public IUserInterfaceForm CreateUserInterfaceForm()
            {
                Form = new CustomRapidSpellGUI();
                return Form;
            }
        }

        [Fact]
        public void TheWordShownAfterAChangeAllHasSuggestions()
        {
            Provider provider = new Provider();
            // ShowFinishedBoxAtEnd is off so no message box opens at the end of a check, which
            // nothing here would close.
            RapidSpellDialog dialog = new RapidSpellDialog { UserInterfaceFormProvider = provider, ShowFinishedBoxAtEnd = false };
            TextBox first = new TextBox { Text = "teh fox jumpd" };
            TextBox second = new TextBox { Text = "teh dog jumpd" };
            ListBox suggestions;
            try
            {
                // Change all in one check, then a later check that replaces the stored word itself.
                dialog.TextBoxBasesToCheck = new TextBoxBase[] { first };
                dialog.Check();
                suggestions = provider.Form.Controls.OfType<ListBox>().Single();
                suggestions.SelectedItem = "the";
                provider.Form.Controls.OfType<Button>().Single(b => b.Text == "Change A&ll").PerformClick();

                Assert.Equal("the fox jumpd", first.Text);
                Assert.Contains("jumped", suggestions.Items.Cast<string>());

                dialog.TextBoxBasesToCheck = new TextBoxBase[] { second };
                dialog.Check();

                // No button is pressed in this check: the stored teh replacement is applied by
                // itself, leaving jumpd as the word shown.
                Assert.Equal("the dog jumpd", second.Text);
                Assert.Contains("jumped", suggestions.Items.Cast<string>());
            }
            finally
            {
                provider.Form.Dispose();
            }
        }
    }
}
