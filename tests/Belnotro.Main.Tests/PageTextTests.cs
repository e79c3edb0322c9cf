using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Belnotro.DesignCenter.Model;
using Belnotro.DesignCenter.View;
using Belnotro.Main.Management;
using Belnotro.Main.Management.Draw;
using Belnotro.Main.Service.Application;
using Belnotro.Main.View.Text;
using Xunit;

namespace Belnotro.Main.Tests
{
    /// <summary>
    /// Text on pages: the default text component's field on the Content tab, Edit &gt; Find and
    /// Replace and Tools &gt; Spell Check over it.
    /// </summary>
    [Collection(ProgramCollection.Name)]
    public class PageTextTests
    {
        private readonly ProgramFixture m_fixture;

        public PageTextTests(ProgramFixture fixture)
        {
            m_fixture = fixture;
        }

        [Fact]
        public void ATextBoxInsertedFromTheMenuTakesItsTextOnTheContentTab()
        {
            int page = 0;
            m_fixture.Run(() =>
            {
                Assert.True(StoryFileManager.New());
                page = StoryEditService.InsertPage();
            });
            EditPage(page);
            TextBoxControl field = InsertText();
            m_fixture.Run(() =>
            {
                field.Text = "Hello page";
                EditManagerBase.Current.Save();
                Assert.Contains("Hello page", ProgramFixture.PageXml(page));
            });
        }

        /// <summary>
        /// Edit &gt; Replace over two pages that hold a word: Find Next finds it on the first page,
        /// Replace changes it there and goes on to the second page once the user agrees; a word
        /// that no page holds ends with the program's own question.
        /// </summary>
        [Fact]
        public void FindAndReplaceChangesAWordOnTwoPages()
        {
            int first = 0, second = 0;
            m_fixture.Run(() =>
            {
                Assert.True(StoryFileManager.New());
                first = StoryEditService.InsertPage();
                second = StoryEditService.InsertPage();
            });
            EditPage(first);
            TextBoxControl firstField = InsertText();
            m_fixture.Run(() => firstField.Text = "A zebra here");
            EditPage(second);
            TextBoxControl secondField = InsertText();
            m_fixture.Run(() => secondField.Text = "zebra");
            EditPage(first);

            FindReplaceForm form = null;
            m_fixture.Run(() =>
            {
                m_fixture.MenuItem("menuStripSubItemEditReplace").PerformClick();
                form = FindReplaceForm.Instance;
            });
            // The words are typed once the form is shown.
            m_fixture.Run(() =>
            {
                Control(form, "m_replaceControl").FindText = "zebra";
                Control(form, "m_replaceControl").ReplaceText = "horse";
            });
            ClickLater(form, "m_findNextButton");
            m_fixture.WaitFor(() => Field(first).SelectedText == "zebra");
            ClickLater(form, "m_replaceButton");
            Assert.Equal("Finished searching initial page. Continue searching rest of story?", AnswerMessageBox(DialogResult.Yes));
            m_fixture.WaitFor(() => EditManagerBase.Current.EditingNodeId == second && Field(second) != null && Field(second).SelectedText == "zebra");
            ClickLater(form, "m_replaceButton");
            Assert.Equal("Returned to starting point. Search Again?", AnswerMessageBox(DialogResult.No));
            m_fixture.WaitFor(() => !DesignControl.Manager.LoadingModel);
            m_fixture.Run(() =>
            {
                EditManagerBase.Current.Save();
                Assert.Contains("A horse here", ProgramFixture.PageXml(first));
                Assert.Contains("horse", ProgramFixture.PageXml(second));
                Assert.DoesNotContain("zebra", ProgramFixture.PageXml(first) + ProgramFixture.PageXml(second));
            });

            // The word is gone now: Edit > Find goes round the story without finding it.
            m_fixture.Run(() =>
            {
                m_fixture.MenuItem("menuStripSubItemEditFind").PerformClick();
                form = FindReplaceForm.Instance;
            });
            m_fixture.Run(() => Control(form, "m_findControl").FindText = "zebra");
            ClickLater(form, "m_findNextButton");
            Assert.Equal("Finished searching initial page. Continue searching rest of story?", AnswerMessageBox(DialogResult.Yes));
            Assert.Equal("Returned to starting point. Search Again?", AnswerMessageBox(DialogResult.No));
            m_fixture.WaitFor(() => !form.Visible);
        }

        /// <summary>
        /// Edit &gt; Replace twice in one text field: both occurrences of the word are replaced.
        /// </summary>
        [Fact]
        public void ReplacingTwiceInOneFieldKeepsBothReplacements()
        {
            int page = 0;
            m_fixture.Run(() =>
            {
                Assert.True(StoryFileManager.New());
                page = StoryEditService.InsertPage();
            });
            EditPage(page);
            TextBoxControl field = InsertText();
            m_fixture.Run(() => field.Text = "zebra and zebra");

            FindReplaceForm form = null;
            m_fixture.Run(() =>
            {
                m_fixture.MenuItem("menuStripSubItemEditReplace").PerformClick();
                form = FindReplaceForm.Instance;
            });
            m_fixture.Run(() =>
            {
                Control(form, "m_replaceControl").FindText = "zebra";
                Control(form, "m_replaceControl").ReplaceText = "horse";
            });
            ClickLater(form, "m_findNextButton");
            m_fixture.WaitFor(() => Field(page).SelectedText == "zebra");
            ClickLater(form, "m_replaceButton");
            m_fixture.WaitFor(() => Field(page).Text == "horse and zebra" && Field(page).SelectionStart == 10);
            ClickLater(form, "m_replaceButton");
            Assert.Equal("Finished searching initial page. Continue searching rest of story?", AnswerMessageBox(DialogResult.No));
            m_fixture.Run(() => Assert.Equal("horse and horse", Field(page).Text));
        }

        /// <summary>
        /// Tools &gt; Spell Check over a page with a misspelled word shows it in the spelling dialog
        /// with the dictionary's suggestions; Change puts the chosen one on the page.
        /// </summary>
        [Fact]
        public void SpellCheckChangesAMisspelledWordOnThePage()
        {
            int page = 0;
            m_fixture.Run(() =>
            {
                Assert.True(StoryFileManager.New());
                page = StoryEditService.InsertPage();
            });
            EditPage(page);
            TextBoxControl field = InsertText();
            m_fixture.Run(() =>
            {
                field.Text = "The quick brwn fox";
                m_fixture.MenuItem("menuStripSubItemToolsSpellCheck").PerformClick();
            });

            Form spelling = null;
            m_fixture.WaitFor(() => (spelling = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Spelling" && f.Visible)) != null);
            m_fixture.Run(() =>
            {
                Assert.Equal("brwn", spelling.Controls.OfType<TextBox>().Single().Text);
                ListBox suggestions = spelling.Controls.OfType<ListBox>().Single();
                Assert.Contains("brown", suggestions.Items.Cast<string>());
                suggestions.SelectedItem = "brown";
            });
            ClickLater(spelling.Controls.OfType<Button>().Single(b => b.Text == "&Change"));
            Assert.Equal("Finished checking the selected Page. Would you like to check the rest of the Story?", AnswerMessageBox(DialogResult.No));
            m_fixture.Run(() =>
            {
                EditManagerBase.Current.Save();
                Assert.Contains("The quick brown fox", ProgramFixture.PageXml(page));
            });
        }

        /// <summary>
        /// A rectangle inserted from the menu shows its fill colour on the Properties tab; a colour
        /// chosen there reaches the page.
        /// </summary>
        [Fact]
        public void AShapesColourIsChangedOnThePropertiesTab()
        {
            int page = 0;
            m_fixture.Run(() =>
            {
                Assert.True(StoryFileManager.New());
                page = StoryEditService.InsertPage();
            });
            EditPage(page);
            m_fixture.Run(() => m_fixture.MenuItem("menuStripSubItemShapeRectangle").PerformClick());
            m_fixture.WaitFor(() => DesignControl.Manager.Components.Count == 1);
            m_fixture.Run(() =>
            {
                ColorPickerControl fill = ProgramFixture.FindAll<ColorPickerControl>(DesignControl.Manager.FormatTabControl).Single(c => c.Label == "Fill Color");
                Assert.True(fill.Visible);
                Assert.Equal("FFFFFF", fill.Text);
                fill.Text = "FF0000";
                EditManagerBase.Current.Save();
                Assert.Contains("<Property name=\"fillColor\" type=\"Color\"><Value><![CDATA[FF0000]]>", ProgramFixture.PageXml(page));
            });
        }

        /// <summary>
        /// Selects the page for editing, as a click on it in the story map does, and waits until the
        /// page editor has loaded it.
        /// </summary>
        private void EditPage(int page)
        {
            m_fixture.Run(() => StorySelectionManager.Add(page, true, true));
            m_fixture.WaitFor(() => EditManagerBase.Current.EditingNodeId == page && !DesignControl.Manager.LoadingModel);
        }

        /// <summary>
        /// Insert &gt; Text Box; returns the new component's text field on the Content tab.
        /// </summary>
        private TextBoxControl InsertText()
        {
            FPComponent text = m_fixture.InsertTextBox();
            TextBoxControl field = null;
            m_fixture.Run(() => field = text.ContentControl.ContentFBControls.OfType<TextBoxControl>().Single());
            return field;
        }

        /// <summary>The text field of the first component of the page being edited, or null.</summary>
        private static TextBoxBase Field(int page)
        {
            if (EditManagerBase.Current.EditingNodeId != page || DesignControl.Manager.LoadingModel || DesignControl.Manager.Components.Count == 0)
                return null;
            return TextBoxOf(DesignControl.Manager.Components[0].ContentControl.ContentFBControls.OfType<TextBoxControl>().Single());
        }

        private static TextBoxBase TextBoxOf(Control control)
        {
            foreach (Control child in control.Controls)
            {
                TextBoxBase box = child as TextBoxBase ?? TextBoxOf(child);
                if (box != null)
                    return box;
            }
            return null;
        }

        private static FindReplaceControl Control(Form form, string name)
        {
            return (FindReplaceControl)form.Controls.Find(name, true).Single();
        }

        /// <summary>Clicks a button of the form once the current call has returned, as a user does.</summary>
        private void ClickLater(Form form, string name)
        {
            ClickLater((Button)form.Controls.Find(name, true).Single());
        }

        private void ClickLater(Button button)
        {
            m_fixture.MainWindow.BeginInvoke(new MethodInvoker(button.PerformClick));
        }

        /// <summary>Answers the message box the program shows next; returns its text.</summary>
        private string AnswerMessageBox(DialogResult answer)
        {
            Form box = null;
            m_fixture.WaitFor(() => (box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm" && f.Visible)) != null);
            string text = null;
            m_fixture.Run(() =>
            {
                // Mono's message box draws its text, kept in this field.
                text = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                box.DialogResult = answer;
            });
            m_fixture.WaitFor(() => !box.Visible);
            return text;
        }
    }
}
