/*
 * Checks that a new FontSelect opens on the master font of the theme in CurrentTheme.Theme, both
 * shown and selected in its font list.
 */
using System.Linq;
using System.Windows.Forms;
using Belnotro.ThemeEditor.Controls;
using Belnotro.ThemeEditor.Model;
using Xunit;

// The tests share CurrentTheme.Theme, which FontSelect and ThemeDesigner read while being built.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Belnotro.ThemeEditor.Tests
{
    public class FontSelectTests
    {
        [Fact]
        public void ANewFontBoxShowsTheLoadedThemesMasterFont()
        {
            Theme theme = new Theme();
            theme.MasterFont.Font = "Folio Medium";
            theme.MasterFont.Size = 12;
            CurrentTheme.Theme = theme;

            using (FontSelect select = new FontSelect())
            {
                ComboBox fonts = select.Controls[0].Controls.OfType<ComboBox>().Single();

                Assert.Equal("Folio Medium", fonts.Text);
                // Checking SelectedItem too means a name only typed into the box, matching no list
                // entry, fails the test.
                Assert.Equal("Folio Medium", (string)fonts.SelectedItem);
            }
        }
    }
}
