using System.Drawing;
using System.IO;
using System.Text;
using Belnotro.Main.Management;
using Belnotro.Main.Management.Domain;
using Belnotro.Main.Service.Application;
using Belnotro.Main.Service.Domain;
using Belnotro.ThemeEditor;
using Xunit;

namespace Belnotro.Main.Tests
{
    [Collection(ProgramCollection.Name)]
    public class ThemeTests
    {
        private readonly ProgramFixture m_fixture;

        public ThemeTests(ProgramFixture fixture)
        {
            m_fixture = fixture;
        }

        [Fact]
        public void AnAppliedThemeIsSavedWithTheStoryAndClearedOnRequest()
        {
            m_fixture.Run(() =>
            {
                // A theme file as the Theme Editor writes it, in the category folder "Plain".
                string themes = Path.Combine(m_fixture.DataHome, "Themes");
                // ThemeService.Themes is keyed by category folder, so "Plain" has to exist both
                // for the file write and for the key check.
                Directory.CreateDirectory(Path.Combine(themes, "Plain"));
                ThemeZip blue = new ThemeZip();
                blue.Title = "Blue";
                blue.Preview = new Bitmap(40, 30);
                // The background colour -16776961 is the ARGB value of opaque blue, which is what
                // the pixel check compares it with.
                blue.ThemeXML = Encoding.UTF8.GetBytes("<Theme><MasterFont Font=\"Liberation Sans\" /><Background Color=\"-16776961\" /></Theme>");
                ThemeSaver.SaveTheme(blue, Path.Combine(themes, "Plain", "Blue.fth"));
                ThemeService.ThemeDirectory = themes;
                Assert.Equal(new[] { "Plain" }, ThemeService.Themes.Keys);

                Assert.True(StoryFileManager.New());
                StoryEditService.InsertPage();
                // Before a theme is applied, the current theme has no preview.
                Assert.Null(ThemeManager.CurrentTheme.Preview);

                ThemeManager.EnableTheme("Blue");
                Assert.NotNull(ThemeManager.CurrentTheme.Preview);
                Assert.Equal("Liberation Sans", ThemeManager.MasterFont);
                Assert.Equal(Color.Blue.ToArgb(), ((Bitmap)ThemeManager.ThemeBackground).GetPixel(0, 0).ToArgb());

                string file = Path.Combine(m_fixture.DataHome, "Themed.fly");
                Assert.True(StoryFileManager.SaveAs(file, false));
                StoryFileManager.Close();
                // Closing the story clears the applied theme, so the master font checked after
                // reopening can only have come from the saved file.
                Assert.Null(ThemeManager.MasterFont);
                Assert.True(StoryFileManager.Open(file));
                Assert.NotNull(ThemeManager.CurrentTheme.Preview);
                Assert.Equal("Liberation Sans", ThemeManager.MasterFont);

                ThemeManager.ClearTheme();
                Assert.Null(ThemeManager.CurrentTheme.Preview);
                Assert.Null(ThemeManager.MasterFont);
                // After the theme is cleared, the background falls back to white.
                Assert.Equal(Color.White.ToArgb(), ((Bitmap)ThemeManager.ThemeBackground).GetPixel(0, 0).ToArgb());
            });
        }
    }
}
