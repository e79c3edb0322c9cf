using System.Drawing;
using Belnotro.FlashPreview.Animation;
using Xunit;

namespace Belnotro.FlashPreview.Tests
{
    public class PageTurnTests
    {
        // Callers pass their own direction values, shifted to 0 (Left) .. 3 (Down).
        private enum Direction { Left, Right, Up, Down }

        [Fact]
        public void TurnsThePreviousPageAwayToTheLeftUncoveringTheNextPage()
        {
            using (Bitmap next = Filled(Color.Blue))
            using (Bitmap previous = Filled(Color.Red))
            {
                PageTurn turn = new PageTurn(next, previous, Direction.Left);

                Assert.Equal(Color.Red.ToArgb(), turn.GetFrame(0, 100).GetPixel(39, 10).ToArgb());

                // A quarter through, the right quarter is uncovered, the quarter left of it holds
                // the back of the turned part, and the rest of the previous page still shows.
                Bitmap frame = turn.GetFrame(25, 100);
                Assert.Equal(Color.Blue.ToArgb(), frame.GetPixel(35, 10).ToArgb());
                Assert.Equal(Color.FromArgb(204, 0, 0).ToArgb(), frame.GetPixel(25, 10).ToArgb());
                Assert.Equal(Color.Red.ToArgb(), frame.GetPixel(5, 10).ToArgb());

                Assert.Equal(Color.Blue.ToArgb(), turn.GetFrame(100, 100).GetPixel(0, 10).ToArgb());
                turn.Dispose();
            }
        }

        private static Bitmap Filled(Color color)
        {
            Bitmap bitmap = new Bitmap(40, 20);
            using (Graphics g = Graphics.FromImage(bitmap))
                g.Clear(color);
            return bitmap;
        }
    }
}
