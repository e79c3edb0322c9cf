using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using Belnotro.ThemeEditor;
using Belnotro.ThemeEditor.Model;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace Belnotro.ThemeEditor.Tests
{
    public class ThemeFileTests
    {
        /// <summary>
        /// One colour throughout, so any pixel read back can be compared with it.
        /// </summary>
        static Bitmap solid(int width, int height, Color color)
        {
            Bitmap bitmap = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(bitmap))
                g.Clear(color);
            return bitmap;
        }

        /// <summary>What ThemeDesigner.save() hands to ThemeSaver for the current theme.</summary>
        static ThemeZip zipOf(Theme theme)
        {
            MemoryStream stream = new MemoryStream();
            new XmlSerializer(typeof(Theme)).Serialize(stream, theme);
            ThemeZip zip = new ThemeZip();
            // Files is the CurrentTheme dictionary itself, so entries a test puts there are saved
            // with the theme.
            zip.Files = CurrentTheme.Files;
            zip.ThemeXML = stream.ToArray();
            zip.Title = "Sky";
            // A two-line description checks that line breaks survive saving and loading.
            zip.Description = "Blue sky" + System.Environment.NewLine + "orange buttons";
            // A bitmap made in memory, like the panel snapshot Save as takes (0 dpi under Mono).
            zip.Preview = new Bitmap(400, 300);
            return zip;
        }

        [Fact]
        public void SavedThemeLoadsBackEqual()
        {
            // CurrentTheme is static state shared by the tests, so each one starts from an empty
            // file set.
            CurrentTheme.Files = new Dictionary<string, byte[]>();
            Theme theme = new Theme();
            CurrentTheme.Theme = theme;
            theme.Background.Image = solid(40, 30, Color.Red);
            theme.Background.Type = BackgroundType.Tile;
            theme.Padding = 9;
            theme.BottomRight.Add("Next");
            theme.ButtonStyle = new ButtonStyle();
            theme.ButtonStyle.States["Off"] = solid(60, 20, Color.Orange);
            theme.ButtonStyle.Scale9 = new Scale9(5, 55, 4, 16);
            ButtonSkin prev = new ButtonSkin("Prev");
            prev.Type = ButtonSkinType.Custom;
            prev.States["Over"] = solid(30, 20, Color.Green);
            theme.ButtonSkins["Prev"] = prev;
            // The editor's themes skin both of its buttons.
            theme.ButtonSkins["Next"] = new ButtonSkin("Next");

            string file = Path.Combine(Path.GetTempPath(), "ThemeFileTests.fth");
            // A file left by an earlier run is removed; File.Delete does nothing when the file is
            // absent.
            File.Delete(file);
            ThemeSaver.SaveTheme(zipOf(theme), file);

            // A fresh editor, as after a restart, loads the file.
            CurrentTheme.Files = new Dictionary<string, byte[]>();
            ThemeDesigner designer = new ThemeDesigner();
            designer.LoadTheme(file);
            Theme loaded = CurrentTheme.Theme;

            // The loaded theme must be a new object built from the file, not the one still held
            // before loading.
            Assert.NotSame(theme, loaded);
            Assert.Equal("Sky", CurrentTheme.Title);
            Assert.Equal("Blue sky" + System.Environment.NewLine + "orange buttons", CurrentTheme.Description);
            Assert.Equal(file, CurrentTheme.Filename);
            Assert.Equal(BackgroundType.Tile, loaded.Background.Type);
            Assert.Equal(new Size(40, 30), loaded.Background.Image.Size);
            // ARGB values are compared because Color equality also compares names, and Color.Red
            // is a named colour.
            Assert.Equal(Color.Red.ToArgb(), ((Bitmap)loaded.Background.Image).GetPixel(20, 15).ToArgb());
            Assert.Equal(9, loaded.Padding);
            Assert.Equal(new List<string> { "Next" }, loaded.BottomRight);
            Assert.Equal(Color.Orange.ToArgb(), ((Bitmap)loaded.ButtonStyle.States["Off"]).GetPixel(1, 1).ToArgb());
            Assert.Equal(new[] { 5, 55, 4, 16 }, new[] { loaded.ButtonStyle.Scale9.Left, loaded.ButtonStyle.Scale9.Right, loaded.ButtonStyle.Scale9.Top, loaded.ButtonStyle.Scale9.Bottom });
            Assert.Equal(ButtonSkinType.Custom, loaded.ButtonSkins["Prev"].Type);
            Assert.Equal(new Size(30, 20), loaded.ButtonSkins["Prev"].States["Over"].Size);
            // Prev set only its Over state, so Off is still null after loading.
            Assert.Null(loaded.ButtonSkins["Prev"].States["Off"]);
            designer.Dispose();
        }

        [Fact]
        public void FontChosenFromTheRuntimeFontsIsSavedAndLoadedBack()
        {
            CurrentTheme.Files = new Dictionary<string, byte[]>();
            ThemeDesigner designer = new ThemeDesigner();
            // The list holds the Runtime/fonts/*.swf that the build puts beside the editor.
            ComboBox fonts = (ComboBox)designer.Controls.Find("cboFont", true)[0];
            Assert.Contains("Folio Medium", fonts.Items.Cast<string>());
            // Selecting the font changes CurrentTheme.Theme, which is what gets saved next.
            fonts.SelectedItem = "Folio Medium";

            string file = Path.Combine(Path.GetTempPath(), "ThemeFontTests.fth");
            File.Delete(file);
            ThemeSaver.SaveTheme(zipOf(CurrentTheme.Theme), file);
            // The first designer is disposed before a second one loads, so the font shown must
            // come from the file.
            designer.Dispose();

            designer = new ThemeDesigner();
            designer.LoadTheme(file);
            Assert.Equal("Folio Medium", designer.Controls.Find("cboFont", true)[0].Text);
            designer.Dispose();
        }

        [Fact]
        public void IndexedLogoIsScaledDown()
        {
            // A GIF logo loads with an indexed pixel format.
            Image logo = new Bitmap(600, 400, System.Drawing.Imaging.PixelFormat.Format8bppIndexed);
            // The 3:2 shape is kept inside the 300 by 300 box: 600 by 400 scaled by 0.5 gives 300
            // by 200.
            Assert.Equal(new Size(300, 200), ThemeSaver.ScaleImage(logo, 300, 300).Size);
        }

        [Fact]
        public void EntriesAreWrittenInTheOrderLoadReads()
        {
            CurrentTheme.Files = new Dictionary<string, byte[]>();
            Theme theme = new Theme();
            CurrentTheme.Theme = theme;
            theme.Background.Image = solid(8, 8, Color.Blue);
            CurrentTheme.Files["skin.swf"] = new byte[] { 1, 2, 3 };
            CurrentTheme.Files["removed.png"] = null;

            string file = Path.Combine(Path.GetTempPath(), "ThemeFileOrder.fth");
            File.Delete(file);
            ThemeSaver.SaveTheme(zipOf(theme), file);

            List<string> names = new List<string>();
            // Entry names are read in their stored order, which is the order loading relies on.
            using (ZipInputStream zip = new ZipInputStream(File.OpenRead(file)))
            {
                ZipEntry entry;
                while ((entry = zip.GetNextEntry()) != null)
                    names.Add(entry.Name);
            }

            // Load takes the first entry as the title text, the second as the preview and the
            // third as the theme XML; files follow, and null files are left out.
            Assert.Equal(new List<string> { "Theme", "Preview.jpg", "Theme.xml", "background.png", "skin.swf" }, names);
            ThemeZip preview = ThemeSaver.LoadPreview(file);
            Assert.Equal("Sky", preview.Title);
            // LoadPreview gives the title but leaves ThemeXML null; it does not read the theme XML
            // entry.
            Assert.Null(preview.ThemeXML);
        }
    }
}
