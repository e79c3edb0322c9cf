using System.Linq;
using System.Windows.Forms;
using Belnotro.UIComponents.View.CustomControls;
using Xunit;

// The tests make windows, which Mono's Windows Forms wants made from one thread at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Belnotro.UIComponents.Tests
{
    public class AnnouncerTests
    {
        [Fact]
        public void Display_ShowsTheQuestionWithItsButtonsAndReturnsTheAnswerChosen()
        {
            string title = null;
            string[] buttons = null;

            // Once the dialog is up, note what it shows and press No.
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += delegate
            {
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Text == "Save");
                if (dialog == null)
                    return;

                timer.Stop();
                title = dialog.Text;
                buttons = dialog.Controls.OfType<Button>().Select(b => b.Text.Replace("&", "")).ToArray();
                dialog.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == "No").PerformClick();
            };
            timer.Start();

            DialogResult result = Announcer.Display("Save the story before closing?", "Save",
                MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

            Assert.Equal(DialogResult.No, result);
            Assert.Equal("Save", title);
            Assert.Equal(new[] { "Yes", "No", "Cancel" }, buttons);
        }
    }
}
