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

        /// <summary>
        /// A chart inserted from the toolbar opens the Edit Chart dialog from its Content tab: a
        /// value typed into the data grid and OK become the page's chart data; a value typed and
        /// Cancel leave the page as it was.
        /// </summary>
        [Fact]
        public void AChartsDataIsEditedFromItsContentTab()
        {
            int page = NewPage();
            m_fixture.Run(() => ((Button)m_fixture.MainWindow.Controls.Find("buttonBarChart", true).Single()).PerformClick());
            FPComponent chart = WaitForComponents(1).Single();
            m_fixture.Run(() => EditManagerBase.Current.SelectContentTab());

            EditChart(chart, "55", "OK");
            string saved = null;
            m_fixture.Run(() =>
            {
                EditManagerBase.Current.Save();
                saved = ProgramFixture.PageXml(page);
                string dataId = chart.GetProperty("FPDataSetID").Value;
                Assert.Contains("<Property name=\"FPDataSetID\" type=\"DataSet\"><Value><![CDATA[" + dataId + "]]>", saved);
                Assert.Contains("<Col1>55</Col1>", GridDataManager.GetGridData(new Guid(dataId)).Data);
            });

            EditChart(chart, "77", "Cancel");
            m_fixture.Run(() =>
            {
                EditManagerBase.Current.Save();
                Assert.Equal(saved, ProgramFixture.PageXml(page));
                string data = GridDataManager.GetGridData(new Guid(chart.GetProperty("FPDataSetID").Value)).Data;
                Assert.Contains("<Col1>55</Col1>", data);
                Assert.DoesNotContain("<Col1>77</Col1>", data);
            });
        }

        /// <summary>
        /// A Graphic added from the Flybrary shows its file field on the Content tab; another
        /// picture chosen there becomes the page's source.
        /// </summary>
        [Fact]
        public void AGraphicsPictureIsChangedOnItsContentTab()
        {
            string first = Picture("first"), second = Picture("second");
            int page = NewPage();
            m_fixture.Run(() => m_fixture.MenuItem("menuStripSubItemInsertComponent").PerformClick());
            MediaItem item = m_fixture.Items("componentChooserPanel").Single(i => i.ResultsItem.Title == "Graphic");
            Thread answer = new Thread(() => m_fixture.AnswerFileDialog(first));
            answer.Start();
            m_fixture.Run(() =>
            {
                OpenWithoutPictures();
                ProgramFixture.ClickItemMenu(item, "addToPageItem");
            });
            answer.Join();
            FPComponent graphic = WaitForComponents(1).Single();
            m_fixture.Run(() => EditManagerBase.Current.SelectContentTab());

            FileControl field = null;
            m_fixture.Run(() =>
            {
                field = graphic.ContentControl.ContentFBControls.OfType<FileControl>().Single();
                Assert.True(field.Visible);
                Assert.Equal(Path.GetFileName(first), field.Text);
            });
            answer = new Thread(() => m_fixture.AnswerFileDialog(second));
            answer.Start();
            m_fixture.Run(() =>
            {
                OpenWithoutPictures();
                field.Browse();
            });
            answer.Join();
            m_fixture.Run(() =>
            {
                EditManagerBase.Current.Save();
                Assert.Contains("<Property name=\"source\" type=\"File\"><Value><![CDATA[" + Path.GetFileName(second) + "]]>", ProgramFixture.PageXml(page));
            });
        }

        /// <summary>
        /// Clicks the chart's Edit Chart button on the Content tab, types the value into the
        /// dialog's data grid and closes the dialog with the button named.
        /// </summary>
        private void EditChart(FPComponent chart, string value, string close)
        {
            m_fixture.Run(() =>
            {
                ButtonControl edit = chart.ContentControl.ContentFBControls.OfType<ButtonControl>().Single();
                Assert.Equal("Edit Chart", edit.Label);
                m_fixture.MainWindow.BeginInvoke(new MethodInvoker(ProgramFixture.FindAll<Button>(edit).Single().PerformClick));
            });
            Form dialog = m_fixture.WaitForForm(f => f.Text.StartsWith("Edit Chart"));
            m_fixture.Run(() =>
            {
                DataGridView grid = ProgramFixture.FindAll<DataGridView>(dialog).Single(g => g.Name == "_dataGrid");
                grid.CurrentCell = grid[1, 1];
                Assert.True(grid.BeginEdit(true));
                grid.EditingControl.Text = value;
                Assert.True(grid.EndEdit());
                ProgramFixture.FindAll<Button>(dialog).Single(b => b.Text == close).PerformClick();
            });
            m_fixture.WaitFor(() => !dialog.Visible);
        }

        /// <summary>
        /// Mono's file dialog makes thumbnails of the pictures where it opens, on a thread that
        /// can deadlock its Open button: the page editor's picture dialogs open where none lies.
        /// </summary>
        private void OpenWithoutPictures()
        {
            typeof(DesignControl).GetField("CurrentGraphicDir", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(DesignControl.Manager, m_fixture.DataHome);
        }

        /// <summary>A picture file of its own name in a folder of the test's data folder.</summary>
        private string Picture(string name)
        {
            string file = Path.Combine(Directory.CreateDirectory(Path.Combine(m_fixture.DataHome, "pictures")).FullName, name + Guid.NewGuid().ToString("N") + ".png");
            using (Bitmap image = new Bitmap(20, 10))
                image.Save(file, ImageFormat.Png);
            return file;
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
        private int NewPage()
        {
            int page = 0;
            m_fixture.Run(() =>
            {
                Assert.True(StoryFileManager.New());
                page = StoryEditService.InsertPage();
            });
            m_fixture.WaitFor(() => DesignControl.Manager.Model != null && DesignControl.Manager.NodeId == page && !DesignControl.Manager.LoadingModel && !DesignControl.Manager.Busy);
            return page;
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
