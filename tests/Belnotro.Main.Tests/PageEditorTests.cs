using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Belnotro.DesignCenter.Model;
using Belnotro.DesignCenter.View;
using Belnotro.Domain.Interfaces;
using Belnotro.Domain.Management;
using Belnotro.Main.Management;
using Belnotro.Main.Management.Domain;
using Belnotro.Main.Service.Application;
using Belnotro.Main.View.Flybrary;
using Xunit;

namespace Belnotro.Main.Tests
{
    [Collection(ProgramCollection.Name)]
    public class PageEditorTests
    {
        private readonly ProgramFixture m_fixture;

        public PageEditorTests(ProgramFixture fixture)
        {
            m_fixture = fixture;
        }

        /// <summary>
        /// Two text boxes inserted on a new page overlap; the lower one's Depth menu (its list
        /// entry's context menu) brings it to the front and sends it to the back; Undo restores
        /// the order.
        /// </summary>
        [Fact]
        public void TheDepthMenuRestacksAComponentAndUndoRestoresTheOrder()
        {
            NewPage();
            m_fixture.InsertTextBox();
            m_fixture.InsertTextBox();
            FPComponent lower = null, upper = null;
            m_fixture.Run(() =>
            {
                List<FPComponent> texts = DesignControl.Manager.Components.OrderBy(c => Depth(c)).ToList();
                lower = texts[0];
                upper = texts[1];
                Assert.Equal(2, texts.Count);
                DesignControl.Manager.DeselectAll(true);
                DesignControl.Manager.AddToSelection(lower);

                DepthItem(lower, "_bringToFrontMenuItem").PerformClick();
                Assert.True(Depth(lower) > Depth(upper));
                DepthItem(lower, "_sendToBackMenuItem").PerformClick();
                Assert.True(Depth(lower) < Depth(upper));

                ApplicationManagerBase.Current.UndoController.Undo();
                Assert.True(Depth(lower) > Depth(upper));
                ApplicationManagerBase.Current.UndoController.Undo();
                Assert.True(Depth(lower) < Depth(upper));
            });
        }

        /// <summary>
        /// An image found by a web search of the Flybrary (the media search stand-in serving a
        /// folder) is added to the page from its context menu: a Graphic holding that image.
        /// </summary>
        [Fact]
        public void AWebImageFromTheFlybraryIsAddedToThePageAsAGraphic()
        {
            string name = "web" + Guid.NewGuid().ToString("N");
            string media = Path.Combine(m_fixture.DataHome, "web-media");
            Directory.CreateDirectory(media);
            using (Bitmap image = new Bitmap(30, 20))
            {
                using (Graphics graphics = Graphics.FromImage(image))
                    graphics.Clear(Color.Red);
                image.Save(Path.Combine(media, name + ".png"), ImageFormat.Png);
            }
            Process server = StartSearchServer(media);
            try
            {
                NewPage();
                m_fixture.Run(() =>
                {
                    m_fixture.MenuItem("menuStripSubItemInsertImage").PerformClick();
                    Control query = ProgramFixture.FindAll<SearchQueryControl>(m_fixture.MainWindow).Single(c => c.Visible);
                    ComboBox location = (ComboBox)query.Controls.Find("m_locationComboBox", true).Single();
                    location.SelectedItem = location.Items.Cast<SearchQueryCategory>().Single(c => c.ToString() == SearchQuery.LocationNames.Web);
                    query.Controls.Find("m_keywordsTextBox", true).Single().Text = name;
                    ((Button)query.Controls.Find("m_searchButton", true).Single()).PerformClick();
                });
                MediaItem found = m_fixture.Items("imageChooserPanel").First(i => !i.IsLocal);

                int before = 0;
                m_fixture.Run(() =>
                {
                    before = DesignControl.Manager.Components.Count;
                    ProgramFixture.ClickItemMenu(found, "addToPageItem");
                });
                FPComponent graphic = WaitForComponents(before + 1).Last();
                m_fixture.Run(() =>
                {
                    Assert.Equal(DomainConstants.DefaultGraphicComponentId, graphic.Base.ID);
                    // The image is a resource of the page.
                    string resource = graphic.GetUsedResources().Single();
                    IBinary binary = StoryFileManager.CurrentStory.Pages.Single(p => p.NodeId == DesignControl.Manager.NodeId).Resources.Single(r => r.Name == resource);
                    using (Stream stream = binary.BinaryData.OpenReadOnlyStream())
                    using (Bitmap added = new Bitmap(stream))
                    {
                        Assert.Equal(new Size(30, 20), added.Size);
                        Assert.Equal(Color.Red.ToArgb(), added.GetPixel(15, 10).ToArgb());
                    }
                });
            }
            finally
            {
                server.Kill();
                server.WaitForExit(10000);
                server.Dispose();
                // The download lands in the user's pictures folder.
                File.Delete(Path.Combine(UserPreferencesManager.LastSearchedImagePath, name + ".png"));
            }
        }

        private static int Depth(FPComponent component)
        {
            return int.Parse(component["z"].Value);
        }

        private static ToolStripItem DepthItem(FPComponent component, string name)
        {
            ToolStripMenuItem depth = (ToolStripMenuItem)component.ContentControl.ContextMenuStrip.Items["_depthToolStripMenuItem"];
            return depth.DropDownItems[name];
        }

        /// <summary>
        /// A new story with one page, shown in the page editor once its content has loaded.
        /// </summary>
        private void NewPage()
        {
            int page = 0;
            m_fixture.Run(() =>
            {
                Assert.True(StoryFileManager.New());
                page = StoryEditService.InsertPage();
            });
            m_fixture.WaitFor(() => DesignControl.Manager.Model != null && DesignControl.Manager.NodeId == page && !DesignControl.Manager.LoadingModel && !DesignControl.Manager.Busy);
        }

        private List<FPComponent> WaitForComponents(int count)
        {
            List<FPComponent> components = null;
            m_fixture.WaitFor(() => !DesignControl.Manager.Busy && (components = DesignControl.Manager.Components.ToList()).Count == count);
            return components;
        }

        /// <summary>
        /// The media search stand-in (stubs/Belnotro.Search.Server, built with these tests) at
        /// the port of this project's app.config, serving the folder.
        /// </summary>
        private static Process StartSearchServer(string media)
        {
            var output = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
            string repository = output.Parent.Parent.Parent.Parent.Parent.FullName;
            string exe = Path.Combine(repository, "stubs", "Belnotro.Search.Server", "bin", output.Parent.Name, output.Name, "Belnotro.Search.Server.exe");
            Process process = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" --port 8750 --media \"" + media + "\"")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            });
            // It prints its address once it listens.
            string line;
            while ((line = process.StandardOutput.ReadLine()) != null && !line.StartsWith("Search server: "))
            {
            }
            return process;
        }
    }
}
