using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Belnotro.DesignCenter.Model;
using Belnotro.DesignCenter.PageEditor;
using Belnotro.DesignCenter.View;
using Belnotro.Domain.Management;
using Belnotro.UIComponents.View.CustomControls;
using FenriVel.Domain.Framework.Model.Domain.Model;
using Xunit;

namespace Belnotro.DesignCenter.Tests
{
    public class DesignControlTests
    {
        private const string LoadedId = "0b7e4a44-9a1f-4a57-8c61-1e6f0e2b6c10";
        private const string SecondId = "5d2c8a31-6b0e-4f7d-9e42-3a1b7c9d0e22";

        /// <summary>
        /// The page editor as the main program uses it: a page (one text component) is opened,
        /// a text component inserted and its text typed into its content field, Save writes both
        /// components into the page XML, and undoing removes the inserted one again.
        /// </summary>
        [Fact]
        public void EditPage_InsertTextUndoAndSave()
        {
            RunOnUiThread(delegate
            {
                using (Form form = new Form())
                {
                    DesignControl editor = OpenPage(form, PageXml(Component(LoadedId, "Hello", 10, 20, 200, 40)));
                    Assert.Single(editor.Components);
                    Assert.Equal("Hello", editor.Components[0].GetProperty("FBText").Value);

                    editor.InsertText();
                    WaitFor(() => editor.Components.Count == 2 && !editor.Busy);
                    FPComponent inserted = editor.Components.Find(c => c.ID != new Guid(LoadedId));
                    FPControl textField = inserted.ContentControl.ContentFBControls[0];
                    textField.Text = "World";
                    Assert.Equal("World", inserted.GetProperty("FBText").Value);

                    Assert.True(editor.Save());
                    XmlDocument page = new XmlDocument();
                    page.LoadXml(editor.Model.PageXML);
                    XmlNodeList saved = page.DocumentElement["Phase"].ChildNodes;
                    Assert.Equal(2, saved.Count);
                    XmlNode savedInserted = page.SelectSingleNode("//Phase/Component[@id='" + inserted.ID + "']");
                    Assert.NotNull(savedInserted);
                    Assert.Equal(DomainConstants.DefaultTextComponentId.ToString(), savedInserted.Attributes["baseID"].Value);
                    Assert.Equal("World", savedInserted.SelectSingleNode("PropertyGroup/Property[@name='FBText']/Value").InnerText);

                    // The typed text is one step, the insert the one before it.
                    var undo = ApplicationManagerBase.Current.UndoController;
                    undo.Undo();
                    Assert.Equal(string.Empty, inserted.GetProperty("FBText").Value);
                    undo.Undo();
                    WaitFor(() => editor.Components.Count == 1 && !editor.Busy);
                    Assert.Equal(new Guid(LoadedId), editor.Components[0].ID);

                    Assert.True(editor.Save());
                    page.LoadXml(editor.Model.PageXML);
                    Assert.Single(page.DocumentElement["Phase"].ChildNodes);
                    form.Close();
                }
            });
        }

        /// <summary>
        /// Center and Middle in the align menu line the selected components up on their common
        /// horizontal and vertical centre lines.
        /// </summary>
        [Fact]
        public void Align_CenterAndMiddle_LineUpTheCentres()
        {
            RunOnUiThread(delegate
            {
                using (Form form = new Form())
                {
                    DesignControl editor = OpenPage(form, PageXml(
                        Component(LoadedId, "One", 10, 20, 200, 40),
                        Component(SecondId, "Two", 300, 100, 100, 60)));
                    FPComponent one = editor.Components.Find(c => c.ID == new Guid(LoadedId));
                    FPComponent two = editor.Components.Find(c => c.ID == new Guid(SecondId));
                    editor.ReplaceSelection(one);
                    editor.AddToSelection(two);

                    editor.Align(Alignment.Center);
                    editor.Align(Alignment.Middle);

                    // The span 10..400 has its centre at 205, the span 20..160 at 90.
                    Assert.Equal("105", one["x"].Value);
                    Assert.Equal("155", two["x"].Value);
                    Assert.Equal("70", one["y"].Value);
                    Assert.Equal("60", two["y"].Value);
                    form.Close();
                }
            });
        }

        /// <summary>
        /// A page that also holds a component of a kind this program lacks still opens, with the
        /// components it knows.
        /// </summary>
        [Fact]
        public void OpenPage_WithAnUnknownComponent_LoadsTheKnownOnes()
        {
            RunOnUiThread(delegate
            {
                using (Form form = new Form())
                {
                    string unknown = Component(SecondId, "Two", 300, 100, 100, 60)
                        .Replace(DomainConstants.DefaultTextComponentId.ToString(), Guid.NewGuid().ToString());
                    DesignControl editor = OpenPage(form, PageXml(Component(LoadedId, "One", 10, 20, 200, 40), unknown));
                    Assert.Single(editor.Components);
                    Assert.Equal(new Guid(LoadedId), editor.Components[0].ID);
                    form.Close();
                }
            });
        }

        /// <summary>
        /// A rich text field shows all the text of a paragraph whose font changes part way, and
        /// the plain space between two styled runs.
        /// </summary>
        [Fact]
        public void RichTextBox_ShowsEveryRunOfAParagraph()
        {
            RunOnUiThread(delegate
            {
                XmlDocument control = new XmlDocument();
                control.LoadXml("<Control ID=\"" + Guid.NewGuid() + "\" Type=\"RichTextBox\" Property=\"FBText\" />");
                RichTextBoxControl box = new RichTextBoxControl { ComponentControl = new FPComponentControl(control.DocumentElement) };
                PropertyGroup group = new PropertyGroup("Text", Guid.NewGuid());
                group.AddProperty("FBText", "<TEXTFORMAT><P ALIGN=\"LEFT\"><FONT FACE=\"Arial\" SIZE=\"30\" COLOR=\"#000000\">" +
                                            "<B>Hello</B> </FONT><FONT SIZE=\"42\">world</FONT></P></TEXTFORMAT>", true);
                box.AddProperties(group);
                // Mono's rich text box adds a line break at the end.
                Assert.Equal("Hello world", box.ToString().TrimEnd('\n'));
            });
        }

        /// <summary>
        /// Sets up what the main program gives the editor, shows the content list and the page
        /// editor in form and opens pageXml, returning once the page has loaded.
        /// </summary>
        private static DesignControl OpenPage(Form form, string pageXml)
        {
            ApplicationManagerBase.Current = new TestApplicationManager();
            FileManager.Current = new FileManager();
            // The movies of the Runtime folder, as the application manager stages them.
            string runtime = Path.Combine(FileManager.Current.ExecutionDirectory, "Runtime");
            MemoryStorage.Global["PageEditor.swf"] = new BinaryReference(Path.Combine(runtime, "PageEditor.swf"));
            MemoryStorage.Global["TimeLine.swf"] = new BinaryReference(Path.Combine(runtime, "TimeLine.swf"));

            // As the main window does: the content list on one side, the page editor (the Flash
            // stage) beside it.
            DesignControl editor = new DesignControl();
            Assert.Same(editor, DesignControl.Manager);
            editor.Dock = DockStyle.Left;
            editor.Width = 350;
            editor.PageEditorLayout.Dock = DockStyle.Fill;
            form.Size = new System.Drawing.Size(1200, 800);
            form.Controls.Add(editor.PageEditorLayout);
            form.Controls.Add(editor);
            form.Show();

            bool loaded = false;
            editor.PageLoaded += delegate { loaded = true; };
            editor.Model = new ComponentModel { PageXML = pageXml };
            WaitFor(() => loaded);
            return editor;
        }

        private static string PageXml(params string[] components)
        {
            return "<Presentation version=\"1.0.0.0\"><Phase>" + string.Concat(components) + "</Phase></Presentation>";
        }

        private static string Component(string id, string text, int x, int y, int width, int height)
        {
            return "<Component id=\"" + id + "\" baseID=\"" + DomainConstants.DefaultTextComponentId + "\" groupID=\"\" label=\"" + text + "\" z=\"0\"" +
                   " x=\"" + x + "\" y=\"" + y + "\" width=\"" + width + "\" height=\"" + height + "\">" +
                   "<PropertyGroup name=\"Text\" id=\"" + id + "\">" +
                   "<Property name=\"FBText\" type=\"Text\"><Value><![CDATA[" + text + "]]></Value></Property>" +
                   "</PropertyGroup></Component>";
        }

        /// <summary>Lets the window's messages run until the condition holds (at most 30 s).</summary>
        private static void WaitFor(Func<bool> condition)
        {
            var clock = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(clock.Elapsed < TimeSpan.FromSeconds(30), "Timed out waiting for the page editor.");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// A movie call from another thread on a control whose window is not made (or is gone, as
        /// when the page editor is reset from the thread pool on exit) runs directly.
        /// </summary>
        [Fact]
        public void CallFunction_WithoutWindowFromAnotherThread_RunsDirectly()
        {
            SWFControl control = null;
            RunOnUiThread(delegate
            {
                control = new SWFControl();
                control.CreateControl();
                // The window is gone, as on exit before the control is disposed.
                typeof(Control).GetMethod("DestroyHandle", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, null);
            });
            Assert.False(control.IsHandleCreated);
            // The player itself answers (it holds no movie), where Invoke would fail for want of a window.
            Assert.Throws<COMException>(() => control.CallFunction(new ASFunction(ASFunction.ASFunctionName.AS_init, new object[] { Guid.NewGuid().ToString() }).Invoke));
        }

        /// <summary>
        /// An effect whose collection starts with two entries, each needing an image, loads and
        /// asks for that image once.
        /// </summary>
        [Fact]
        public void EffectWithTwoRequiredImageEntries_Loads()
        {
            Effect effect = new Effect { Name = "Slides", Label = "Slides", EffectVersion = new Version(1, 0) };
            effect.ControlXML = "<Controls>" + Control("CollectionControl", "Property=\"slides\" MinOccurs=\"2\"",
                Control("Group", "", Control("FileBrowser", "Property=\"image\" Required=\"true\" Filter=\"Images\"", ""))) + "</Controls>";

            FPEffectBase effectBase = new FPEffectBase(effect);

            Assert.Equal("Images", Assert.Single(effectBase.RequiredResources).Value);
        }

        /// <summary>A child is found by its property even when a label without one comes first.</summary>
        [Fact]
        public void GetChildControl_PassesChildrenWithoutProperty()
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(Control("Group", "", Control("Label", "", "") + Control("TextBox", "Property=\"title\"", "")));

            FPComponentControl group = new FPComponentControl(doc.DocumentElement);

            Assert.Equal("TextBox", group.GetChildControl("title").Name);
        }

        /// <summary>A property made without a value takes new values like any other.</summary>
        [Fact]
        public void PropertyWithoutValue_TakesNewValues()
        {
            Property property = new Property(null, "caption", null, false, DataType.Text);

            property.Values = new[] { "Hello" };

            Assert.Equal("Hello", property.Value);
        }

        /// <summary>
        /// Entries the user added to a collection that starts empty are kept when a saved effect
        /// or page transition is read back.
        /// </summary>
        [Fact]
        public void SavedEntriesOfACollectionThatStartsEmpty_AreReadBack()
        {
            string controls = "<Controls>" + Control("CollectionControl", "Property=\"slides\" MinOccurs=\"0\"",
                Control("Group", "", Control("TextBox", "Property=\"title\" Value=\"\"", ""))) + "</Controls>";
            FPEffectBase effectBase = new FPEffectBase(new Effect { Name = "Slides", Label = "Slides", EffectVersion = new Version(1, 0), ControlXML = controls });
            FPEffect effect = new FPEffect(effectBase);
            effect.Group.AddGroup(Slide("One"));
            FPPageTransitionBase transitionBase = new FPPageTransitionBase(new PageTransition { Name = "Slides", Label = "Slides", ControlXML = controls });
            FPPageTransition transition = new FPPageTransition(transitionBase);
            transition.Group.AddGroup(Slide("Two"));

            Assert.Equal("One", Assert.Single(new FPEffect(effectBase, effect.Xml).Groups).GetProperty("title").Value);
            Assert.Equal("Two", Assert.Single(new FPPageTransition(transitionBase, transition.Xml).Groups).GetProperty("title").Value);
        }

        /// <summary>
        /// The shape box takes a shape after showing the blank entry, and its selection can be
        /// cleared.
        /// </summary>
        [Fact]
        public void ShapeControl_TakesAShapeAfterTheBlankEntryAndClears()
        {
            RunOnUiThread(delegate
            {
                UseTestManager();
                ShapeControl shape = new ShapeControl();
                shape.Text = string.Empty;
                shape.Text = "square";
                Assert.Equal("Square", shape.Text);
                shape.SelectedIndex = -1;
                Assert.Equal(-1, shape.SelectedIndex);
            });
        }

        /// <summary>A slider value beyond either end stops at that end, as typed text does.</summary>
        [Fact]
        public void TrackBarValue_BeyondItsRange_StopsAtTheEnd()
        {
            RunOnUiThread(delegate
            {
                UseTestManager();
                TrackBarControl slider = new TrackBarControl { Multiplier = 10 };
                slider.Value = 12;
                Assert.Equal(10m, slider.Value);
                slider.Value = -1;
                Assert.Equal(0m, slider.Value);
            });
        }

        /// <summary>
        /// A choice list moved on to another component with the same choice still reports that
        /// choice.
        /// </summary>
        [Fact]
        public void RadioButtons_NextComponentWithTheSameChoice_ReportIt()
        {
            RunOnUiThread(delegate
            {
                UseTestManager();
                RadioButtonControl choices = Choices();
                choices.AddProperties(Choice("square"));
                Assert.Equal("square", choices.Text);
                choices.Reset();
                choices.AddProperties(Choice("square"));
                Assert.Equal("square", choices.Text);
            });
        }

        private static RadioButtonControl Choices()
        {
            XmlDocument control = new XmlDocument();
            control.LoadXml(Control("RadioButton", "Property=\"shape\"", ""));
            return new RadioButtonControl { ComponentControl = new FPComponentControl(control.DocumentElement), Items = new object[] { "circle", "square" } };
        }

        private static PropertyGroup Choice(string shape)
        {
            PropertyGroup group = new PropertyGroup("Shape", Guid.NewGuid());
            group.AddProperty("shape", shape, false, DataType.Text);
            return group;
        }

        /// <summary>
        /// Several charts without a shared table get, on OK with a typed name, a new table
        /// holding the default data the editor shows.
        /// </summary>
        [Fact]
        public void ChartEditor_NewTableForSeveralCharts_HoldsTheDefaultData()
        {
            RunOnUiThread(delegate
            {
                UseTestManager();
                ChartEditor editor = new ChartEditor();
                PropertyGroup one = Chart(), two = Chart();
                editor.AddProperties(one);
                editor.AddProperties(two);
                System.Windows.Forms.Timer user = new System.Windows.Forms.Timer { Interval = 200 };
                user.Tick += delegate
                {
                    user.Stop();
                    editor.Controls.Find("_dataNameTextBox", true)[0].Text = "Sales";
                    ((Button)editor.Controls.Find("_okButton", true)[0]).PerformClick();
                };
                user.Start();
                editor.SetData(editor, "Visible", "true");

                Assert.NotEqual(string.Empty, two.GetProperty("FPDataSetID").Value);
                System.Data.DataTable saved = ((ChartControl)editor.Controls.Find("_chartControl", true)[0]).SeriesData;
                Assert.Equal("Series A", saved.Rows[1][0]);
                Assert.Equal("60", saved.Rows[2][2]);
            });
        }

        private static PropertyGroup Chart()
        {
            PropertyGroup chart = new PropertyGroup("Chart", Guid.NewGuid());
            chart.AddProperty("FPDataSetID", string.Empty, false, DataType.Text);
            chart.AddProperty("FPChartProperties", string.Empty, false, DataType.Text);
            chart.AddProperty("source", string.Empty, false, DataType.Text);
            return chart;
        }

        /// <summary>Gives the editor's controls the application the main program would.</summary>
        private static void UseTestManager()
        {
            ApplicationManagerBase.Current = new TestApplicationManager();
            FileManager.Current = new FileManager();
        }

        private static PropertyGroup Slide(string title)
        {
            PropertyGroup slide = new PropertyGroup("slides", Guid.NewGuid());
            slide.AddProperty("title", title, false, DataType.Text);
            return slide;
        }

        private static string Control(string name, string attributes, string children)
        {
            return "<Control ID=\"" + Guid.NewGuid() + "\" Name=\"" + name + "\" " + attributes + ">" +
                   (children.Length > 0 ? "<Controls>" + children + "</Controls>" : "") + "</Control>";
        }

        private static void RunOnUiThread(ThreadStart test)
        {
            Exception failure = null;
            var thread = new Thread(delegate()
            {
                try { test(); }
                catch (Exception e) { failure = e; }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (failure != null)
                throw new Exception("Failed on the UI thread", failure);
        }
    }
}
