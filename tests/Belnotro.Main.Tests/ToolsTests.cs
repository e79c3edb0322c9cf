/*
 * Drives the program's menus and dialogs the way a user would. Tests click main-menu items by
 * name, wait for the dialog each click opens, press its buttons by control name, then check the
 * story, the preferences or the open forms. A click that opens a modal dialog is queued on the
 * main window with BeginInvoke through OpenDialog or WaitForFormAfter. WaitForForm then polls
 * Application.OpenForms every 100 ms, for about 30 seconds, for a visible form that matches.
 * WaitClosed polls the same way until the form has left OpenForms and lost its handle. Dialogs are
 * closed before a test ends, so the next test in the shared program starts with none open.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Belnotro.DesignCenter.View;
using Belnotro.Domain.Interfaces;
using Belnotro.Domain.Model;
using Belnotro.Main.Management;
using Belnotro.Main.Management.Domain;
using Belnotro.Main.Management.Draw;
using Belnotro.Main.Model.Domain;
using Belnotro.Main.Service.Application;
using Belnotro.Main.View;
using Belnotro.Main.View.ProjectView;
using Belnotro.Main.View.UserView;
using Belnotro.UIComponents.View.CustomControls;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using Xunit;
using A = DocumentFormat.OpenXml.Drawing;
using P = DocumentFormat.OpenXml.Presentation;

namespace Belnotro.Main.Tests
{
    /// <summary>
    /// Shares ProgramFixture with the collection's other classes, so xUnit runs these tests one at
    /// a time against a single program.
    /// </summary>
    [Collection(ProgramCollection.Name)]
    public class ToolsTests
    {
        /// <summary>
        /// Gives the tests the main window, the data folder, menu lookup and Run.
        /// </summary>
        private readonly ProgramFixture m_fixture;

        public ToolsTests(ProgramFixture fixture)
        {
            m_fixture = fixture;
        }

        /// <summary>
        /// Works through the chapter commands with undo and redo. Pages outside any chapter have
        /// ParentId 0, and grouped pages carry the chapter's node id.
        /// </summary>
        [Fact]
        public void InsertChapterAndGroupingPagesIntoAChapterAreUndone()
        {
            m_fixture.Run(() =>
            {
                Assert.True(StoryFileManager.New());
                IStory story = StoryFileManager.CurrentStory;
                int first = StoryEditService.InsertPage();
                int second = StoryEditService.InsertPage();

                // Insert > Chapter: a chapter follows the page at the hotspot.
                Click("menuStripSubItemInsertChapter");
                // Insert > Chapter must add exactly one ISequence, and Edit > Undo must remove it
                // again.
                Assert.Single(story.Nodes.OfType<ISequence>());
                Click("menuStripSubItemEditUndo");
                Assert.Empty(story.Nodes.OfType<ISequence>());

                // The story map's Group: both pages move into a new chapter; undo ungroups them, redo groups again.
                StorySelectionManager.Add(first, false, true);
                StorySelectionManager.Add(second, false, false);
                // Both pages are selected, so grouping puts them both under one new chapter.
                StoryEditService.GroupSelectionIntoChapter();
                int grouped = story.Nodes.OfType<ISequence>().Single().NodeId;
                Assert.All(story.Pages, v => Assert.Equal(grouped, v.ParentId));

                Click("menuStripSubItemEditUndo");
                Assert.Empty(story.Nodes.OfType<ISequence>());
                Assert.All(story.Pages, v => Assert.Equal(0, v.ParentId));
                // After undo, the first page must still lead straight to the second.
                Assert.Equal(second, story.Connections.Single(v => v.NodeIdFrom == first).NodeIdTo);

                Click("menuStripSubItemEditRedo");
                // The chapter is looked up afresh after Redo instead of reusing grouped, so its id
                // may differ.
                Assert.All(story.Pages, v => Assert.Equal(story.Nodes.OfType<ISequence>().Single().NodeId, v.ParentId));

                // Ungroup the selected chapter (at the hotspot); undo groups the pages again.
                StoryEditService.UngroupSelectedChapters();
                // Ungrouping removes the chapter and returns both pages to ParentId 0.
                Assert.Empty(story.Nodes.OfType<ISequence>());
                Assert.All(story.Pages, v => Assert.Equal(0, v.ParentId));
                Click("menuStripSubItemEditUndo");
                Assert.All(story.Pages, v => Assert.Equal(story.Nodes.OfType<ISequence>().Single().NodeId, v.ParentId));
            });
        }

        [Fact]
        public void AnOptionChangedInToolsOptionsIsSavedAndReadBack()
        {
            // The current value is read first, so the test flips it whatever earlier tests or
            // saved preferences left.
            bool before = false;
            m_fixture.Run(() => before = UserPreferencesManager.DisplaySettings.DisplayPageId);

            // Opened through a queued click, because Tools > Options is a modal dialog.
            UserPreferencesForm form = OpenDialog<UserPreferencesForm>("menuStripSubItemToolsOptions");
            m_fixture.Run(() =>
            {
                ((CheckBox)FindControl(form, "storyMapPageIdCheckBox")).Checked = !before;
                ((Button)FindControl(form, "okButton")).PerformClick();
            });
            // The dialog must be gone before the preferences are read back.
            WaitClosed(form);

            m_fixture.Run(() =>
            {
                // Reloading before the check makes the test pass only if OK stored the flipped
                // value where Load reads it.
                UserPreferencesManager.Load();
                Assert.Equal(!before, UserPreferencesManager.DisplaySettings.DisplayPageId);
            });
        }

        [Fact]
        public void AVariableAddedInFormInformationJoinsTheStory()
        {
            // Form Information edits the current story's variables, so a story must exist before
            // the dialog opens.
            m_fixture.Run(() => Assert.True(StoryFileManager.New()));

            VariablesEditor form = OpenDialog<VariablesEditor>("menuStripSubItemToolsFormInformation");
            m_fixture.Run(() =>
            {
                ((Button)FindControl(form, "_addButton")).PerformClick();
                ((Button)FindControl(form, "_okButton")).PerformClick();
            });
            // Waiting for the close ensures OK has run before the story is inspected.
            WaitClosed(form);

            m_fixture.Run(() =>
            {
                // Add, then OK with no edits, must leave a variable named "Variable 1" in the
                // story.
                Assert.Contains("Variable 1", StoryFileManager.CurrentStory.Variables.Select(v => v.Name));

                // It is kept with the story.
                string file = Path.Combine(m_fixture.DataHome, "Variables.fly");
                // Save, close and reopen, so the variable must come back from the file.
                Assert.True(StoryFileManager.SaveAs(file, false));
                StoryFileManager.Close();
                Assert.True(StoryFileManager.Open(file));
                Assert.Contains("Variable 1", StoryFileManager.CurrentStory.Variables.Select(v => v.Name));
            });
        }

        /// <summary>
        /// Form Information closed with OK, with nothing changed or after a variable was removed
        /// while a page is open for editing: the story's variables go on reporting their changes.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void TheStorysVariablesReportChangesAfterFormInformationIsClosed(bool remove)
        {
            // Runs once keeping the "Removed" variable and once deleting it. Either way the
            // story's variable collection must still raise CollectionChanged afterwards.
            int page = 0;
            m_fixture.Run(() =>
            {
                Assert.True(StoryFileManager.New());
                page = StoryEditService.InsertPage();
                StoryFileManager.CurrentStory.Variables.Add(new StoryVariable("Removed"));
                // The page is selected, and WaitFor holds until the edit manager reports it as the
                // editing node and the design control has finished loading its model.
                StorySelectionManager.Add(page, true, true);
            });
            m_fixture.WaitFor(() => EditManagerBase.Current.EditingNodeId == page && !DesignControl.Manager.LoadingModel);

            VariablesEditor form = OpenDialog<VariablesEditor>("menuStripSubItemToolsFormInformation");
            m_fixture.Run(() =>
            {
                // For the true case, "Removed" is selected in the list by name and deleted before
                // OK is pressed.
                if (remove)
                {
                    ListBox list = (ListBox)FindControl(form, "_variablesListBox");
                    list.SelectedItem = list.Items.Cast<IStoryVariable>().Single(v => v.Name == "Removed");
                    ((Button)FindControl(form, "_deleteButton")).PerformClick();
                }
                ((Button)FindControl(form, "_okButton")).PerformClick();
            });
            WaitClosed(form);

            int changes = 0;
            m_fixture.Run(() =>
            {
                ICoreCollection<IStoryVariable> variables = StoryFileManager.CurrentStory.Variables;
                // The variable must remain in the false case and be gone in the true case.
                Assert.Equal(!remove, variables.Any(v => v.Name == "Removed"));
                // A counting handler is attached around exactly one Add and detached right after,
                // so only that Add is counted.
                NotifyCollectionChangedEventHandler count = (s, e) => changes++;
                variables.CollectionChanged += count;
                variables.Add(new StoryVariable("Added"));
                variables.CollectionChanged -= count;
            });
            // One Add must give exactly one event; zero would mean the collection stopped
            // reporting changes once the dialog closed.
            Assert.Equal(1, changes);
        }

        [Fact]
        public void AnObjectiveAddedInELearningKeepsItsPages()
        {
            // Filled in the first Run and compared only after both dialogs have closed.
            int[] pages = null;
            m_fixture.Run(() =>
            {
                Assert.True(StoryFileManager.New());
                pages = new[] { StoryEditService.InsertPage(), StoryEditService.InsertPage() };
            });

            // Uses the Action overload, the same queued-click path that later opens the page
            // browser from a button.
            ObjectivesForm form = OpenDialog<ObjectivesForm>(() => Click("menuStripSubItemToolsELearning"));
            // Adds one objective, named "Objective (1)" as checked below.
            m_fixture.Run(() => ((Button)FindControl(form, "_addObjectiveButton")).PerformClick());

            // Add Pages: the page browser lists the story's pages; both are ticked.
            PageBrowser browser = OpenDialog<PageBrowser>(() => ((Button)FindControl(form, "_addPageButton")).PerformClick());
            m_fixture.Run(() =>
            {
                // Ticks every top-level node of the browser's tree before OK.
                foreach (TreeNode node in ((TreeView)FindControl(browser, "_treeView")).Nodes)
                    node.Checked = true;
                ((Button)FindControl(browser, "_okButton")).PerformClick();
            });
            // The browser must close before the objectives dialog's OK, so the picked pages are on
            // the objective first.
            WaitClosed(browser);
            m_fixture.Run(() => ((Button)FindControl(form, "_okButton")).PerformClick());
            WaitClosed(form);

            m_fixture.Run(() =>
            {
                IStory story = StoryFileManager.CurrentStory;
                IObjective objective = story.Objectives.Single();
                Assert.Equal("Objective (1)", objective.Name);
                // Each page is an IMeasure. The objective must link the measure ids of both pages,
                // compared sorted.
                Assert.Equal(pages.Select(v => ((IMeasure)story.Nodes.FindById(v)).MeasureId).OrderBy(v => v),
                    objective.ObjectiveMeasureLinks.Select(v => v.MeasureId).OrderBy(v => v));
                // The "score" and "status" attribute links must each exist once and hold the first
                // of their attribute's values.
                foreach (string name in new[] { "score", "status" })
                {
                    IAttributeObjectLink link = objective.AttributeObjectLinks.Single(v => v.Attribute.Name == name);
                    Assert.Equal(link.Attribute.Values[0], link.Value);
                }
            });
        }

        [Fact]
        public void ThePageBrowserListsEachPageOnceWhenTheStoryLoopsBack()
        {
            int[] pages = null;
            m_fixture.Run(() =>
            {
                Assert.True(StoryFileManager.New());
                IStory story = StoryFileManager.CurrentStory;
                pages = new[] { StoryEditService.InsertPage(), StoryEditService.InsertPage(), StoryEditService.InsertPage() };
                // The last page of the path links back to the page before it.
                IEdge last = story.Connections.Single(v => v.NodeTo.EdgesFrom.Count == 0);
                // For pages 1, 2 and 3 in a chain, last is 2>3, since page 3 has no outgoing edge.
                // The new link 3>2 closes a loop.
                new Edge(story, last.NodeIdTo, last.NodeIdFrom, EdgeType.Link);
            });

            ObjectivesForm form = OpenDialog<ObjectivesForm>(() => Click("menuStripSubItemToolsELearning"));
            m_fixture.Run(() => ((Button)FindControl(form, "_addObjectiveButton")).PerformClick());
            PageBrowser browser = OpenDialog<PageBrowser>(() => ((Button)FindControl(form, "_addPageButton")).PerformClick());
            m_fixture.Run(() =>
            {
                // Each tree node carries its INode in Tag. The sorted ids must equal the three
                // pages, so no page is listed twice despite the loop.
                Assert.Equal(pages.OrderBy(v => v), ((TreeView)FindControl(browser, "_treeView")).Nodes.Cast<TreeNode>().Select(v => ((INode)v.Tag).NodeId).OrderBy(v => v));
                ((Button)FindControl(browser, "_cancelButton")).PerformClick();
            });
            WaitClosed(browser);
            // Both dialogs are waited out, so none is left open for the next test.
            m_fixture.Run(() => ((Button)FindControl(form, "_okButton")).PerformClick());
            WaitClosed(form);
        }

        [Fact]
        public void APowerPointPresentationBecomesPagesOfTheStory()
        {
            m_fixture.Run(() => Assert.True(StoryFileManager.New()));
            // The presentation is written to the data folder before the menu is clicked.
            string file = WritePresentation("Introduction", "Summary");

            // File > PowerPoint: the notice (shown while the preference asks for it), the file
            // dialog, the converter's dialog, its message.
            bool notice = false;
            // The notice appears only while ShowPowerPointNotice is set, so the path taken depends
            // on the stored preference.
            m_fixture.Run(() => notice = UserPreferencesManager.ShowPowerPointNotice);
            if (notice)
            {
                InputForm form = OpenDialog<InputForm>("menuStripSubItemFilePowerPoint");
                // The first button of the notice's button panel is pressed to go on to the file
                // dialog.
                m_fixture.Run(() => ((Button)FindControl(form, "_buttonPanel").Controls[0]).PerformClick());
            }
            else
            {
                // Queued even without the notice, because the file dialog that follows is modal.
                m_fixture.MainWindow.BeginInvoke(new MethodInvoker(() => Click("menuStripSubItemFilePowerPoint")));
            }
            // Mono's file dialog: the file name box and its Open button.
            Form files = WaitForForm(v => v.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm");
            m_fixture.Run(() =>
            {
                // The file name box is the ComboBox of exactly that type whose text is still
                // empty; Single fails if none or several match.
                files.Controls.OfType<ComboBox>().Single(v => v.GetType() == typeof(ComboBox) && v.Text == string.Empty).Text = file;
                files.Controls.OfType<Button>().Single(v => v.Text == "Open").PerformClick();
            });
            // The converter form is found by its type.
            PPTConverterForm converter = (PPTConverterForm)WaitForForm(v => v is PPTConverterForm);
            m_fixture.Run(() => ((Button)FindControl(converter, "convertButton")).PerformClick());
            WaitClosed(converter);
            // After converting, a message box with this caption reports the result, and closing it
            // ends the command.
            Form message = WaitForForm(v => v.Text == "Convert Microsoft PowerPoint to Belnotro");
            m_fixture.Run(() => message.Close());
            WaitClosed(message);

            // Each slide becomes a page named after its title; names are compared sorted.
            m_fixture.Run(() => Assert.Equal(new[] { "Introduction", "Summary" },
                StoryFileManager.CurrentStory.Pages.Select(v => v.Name).OrderBy(v => v)));
        }

        [Fact]
        public void HelpAboutAndTheUserGuideAnswerInTheirDialogs()
        {
            // Queues the menu click and waits for the About box by its caption.
            Form about = WaitForFormAfter("menuStripSubItemHelpAbout", v => v.Text == "About Belnotro");
            m_fixture.Run(() =>
            {
                // One of the About box's direct controls must show the product's full name.
                Assert.Contains(about.Controls.Cast<Control>(), v => v.Text == ApplicationInformation.ProductNameFull);
                // The About box's AcceptButton closes it.
                about.AcceptButton.PerformClick();
            });
            WaitClosed(about);

            // Without the guide beside the program, or without a PDF viewer to start, a message says so.
            Form message = WaitForFormAfter("menuStripSubItemHelpUserGuide", v => v.Text == "User Guide");
            // Whichever reason the message gives, closing it must end the command.
            m_fixture.Run(() => message.Close());
            WaitClosed(message);
        }

        [Fact]
        public void HelpUpdatesEndsWhenNoUpdateServerAnswers()
        {
            // The fixture points the update address at this machine, where nothing answers.
            Assert.StartsWith("http://127.0.0.1:", BelnotroMain.UpdateUrl);
            // The checking dialog is modal and must close by itself once no answer comes.
            CheckingForUpdatesDialog dialog = OpenDialog<CheckingForUpdatesDialog>("menuStripSubItemHelpUpdates");
            WaitClosed(dialog);
            // A failed check must leave no UpgradeAvailableDialog open.
            m_fixture.Run(() => Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), v => v is UpgradeAvailableDialog));
        }

        [Fact]
        public void ExitAsksToSaveAChangedStoryAndCancelKeepsTheWindow()
        {
            m_fixture.Run(() =>
            {
                Assert.True(StoryFileManager.New());
                StoryEditService.InsertPage();
            });

            // Exit with an unsaved new page must ask "Save?" first.
            Form question = WaitForFormAfter("menuStripSubItemFileExit", v => v.Text == "Save?");
            // Cancel must stop the exit: the window stays visible and the story stays loaded.
            m_fixture.Run(() => AnswerMessage(question, "Cancel"));
            WaitClosed(question);

            m_fixture.Run(() =>
            {
                Assert.True(m_fixture.MainWindow.Visible);
                Assert.True(StoryFileManager.IsStoryLoaded);
            });
        }

        /// <summary>
        /// Clicks the button of a message box (Mono's) by its caption.
        /// </summary>
        private static void AnswerMessage(Form message, string caption)
        {
            // Captions may carry "&" mnemonics, which are dropped so "Cancel" matches "&Cancel";
            // Single fails on no match or several.
            message.Controls.OfType<Button>().Single(v => v.Text.Replace("&", "") == caption).PerformClick();
        }

        private Form WaitForFormAfter(string menuItem, Func<Form, bool> match)
        {
            // Queued so the test thread can poll while a modal dialog holds the window's thread.
            m_fixture.MainWindow.BeginInvoke(new MethodInvoker(() => Click(menuItem)));
            return WaitForForm(match);
        }

        /// <summary>
        /// A 4:3 presentation with one slide per title, each holding its title as text.
        /// </summary>
        private string WritePresentation(params string[] titles)
        {
            string file = Path.Combine(m_fixture.DataHome, "Lesson.pptx");
            using (PresentationDocument document = PresentationDocument.Create(file, PresentationDocumentType.Presentation))
            {
                PresentationPart presentationPart = document.AddPresentationPart();
                P.SlideIdList slideIds = new P.SlideIdList();
                // Slide ids start at 256, the lowest value PresentationML allows, and rise by one
                // per slide.
                uint id = 256;
                foreach (string title in titles)
                {
                    // One slide part per title; each slide holds a single title-placeholder shape
                    // with the title as its text.
                    SlidePart slidePart = presentationPart.AddNewPart<SlidePart>();
                    // Sizes are in EMU, 12700 per point. The title box sits 36 pt (half an inch)
                    // from the top left and is 576 by 72 pt; FontSize 2400 is in hundredths of a
                    // point, so 24 pt.
                    slidePart.Slide = new P.Slide(new P.CommonSlideData(new P.ShapeTree(
                        new P.NonVisualGroupShapeProperties(
                            new P.NonVisualDrawingProperties { Id = 1, Name = "" },
                            new P.NonVisualGroupShapeDrawingProperties(),
                            new P.ApplicationNonVisualDrawingProperties()),
                        new P.GroupShapeProperties(),
                        new P.Shape(
                            new P.NonVisualShapeProperties(
                                new P.NonVisualDrawingProperties { Id = 2, Name = "Title" },
                                new P.NonVisualShapeDrawingProperties(),
                                new P.ApplicationNonVisualDrawingProperties(new P.PlaceholderShape { Type = P.PlaceholderValues.Title })),
                            new P.ShapeProperties(new A.Transform2D(
                                new A.Offset { X = 36 * 12700L, Y = 36 * 12700L },
                                new A.Extents { Cx = 576 * 12700L, Cy = 72 * 12700L })),
                            new P.TextBody(new A.BodyProperties(), new A.ListStyle(),
                                new A.Paragraph(new A.Run(new A.RunProperties { FontSize = 2400 }, new A.Text(title))))))));
                    // The slide list refers to each part by the relationship id the presentation
                    // part gave it, keeping the slides in title order.
                    slideIds.Append(new P.SlideId { Id = id++, RelationshipId = presentationPart.GetIdOfPart(slidePart) });
                }
                // 9144000 by 6858000 EMU is 10 by 7.5 inches, and the notes size swaps the two.
                presentationPart.Presentation = new P.Presentation(slideIds,
                    new P.SlideSize { Cx = 9144000, Cy = 6858000 }, new P.NotesSize { Cx = 6858000, Cy = 9144000 });
            }
            return file;
        }

        /// <summary>
        /// Clicks a menu item whose handler shows a modal dialog, and returns the dialog once shown.
        /// </summary>
        private T OpenDialog<T>(string menuItem) where T : Form
        {
            // Same as the Action overload, with the click being a main-menu item found by name.
            return OpenDialog<T>(() => Click(menuItem));
        }

        private T OpenDialog<T>(Action click) where T : Form
        {
            // BeginInvoke returns at once, leaving the test thread free to poll while ShowDialog
            // keeps the window's thread in its modal loop.
            m_fixture.MainWindow.BeginInvoke(new MethodInvoker(click));
            // The first visible open form of type T is returned, cast to T.
            return (T)WaitForForm(v => v is T);
        }

        private Form WaitForForm(Func<Form, bool> match)
        {
            Form form = null;
            // Up to 300 tries, 100 ms apart (about 30 seconds). The sleep comes first to give the
            // queued click time to run.
            for (int i = 0; i < 300 && form == null; i++)
            {
                Thread.Sleep(100);
                // Only visible forms count, so a form that exists but is not yet shown is passed
                // over.
                m_fixture.Run(() => form = Application.OpenForms.Cast<Form>().FirstOrDefault(v => v.Visible && match(v)));
            }
            // On timeout, the failure message lists the window errors the fixture collected.
            Assert.True(form != null, "The dialog was not shown; " + string.Join("; ", m_fixture.WindowErrors));
            return form;
        }

        private void WaitClosed(Form form)
        {
            bool open = true;
            // Polls up to 300 times, about 30 seconds in all.
            for (int i = 0; i < 300 && open; i++)
            {
                // Mono can run the next call inside a closed dialog's loop, before ShowDialog
                // returns; it destroys the handle only after that loop has ended.
                m_fixture.Run(() => open = Application.OpenForms.Cast<Form>().Contains(form) || form.IsHandleCreated);
                // No sleep once the form is gone, so an already closed form returns at once.
                if (open)
                    Thread.Sleep(100);
            }
            // A form still listed or still holding a handle after the last try fails the test.
            Assert.False(open);
        }

        private static Control FindControl(Control control, string name)
        {
            // Searches all descendants by Name; Single fails when the name is missing or appears
            // more than once.
            return control.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Clicks an item of the main window's menus, found by its name.
        /// </summary>
        private void Click(string name)
        {
            // The fixture finds the item by name across the main window's menus.
            m_fixture.MenuItem(name).PerformClick();
        }
    }
}
