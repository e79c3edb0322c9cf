/*
 * Checks that an FBSplitButton draws the ImageList image named by ImageActiveKey, by rendering the
 * shown button into a bitmap and sampling one pixel.
 */
using System.Drawing;
using System.Windows.Forms;
using Belnotro.UIComponents.View.CustomControls;
using Xunit;

namespace Belnotro.UIComponents.Tests
{
    public class FBSplitButtonTests
    {
        [Fact]
        public void AStateImageChosenByItsKeyIsDrawn()
        {
            using (Form form = new Form())
            using (FBSplitButton button = new FBSplitButton())
            using (Bitmap red = new Bitmap(16, 16))
            using (Bitmap shot = new Bitmap(56, 56))
            {
                using (Graphics g = Graphics.FromImage(red))
                    g.Clear(Color.Red);
                button.ImageList = new ImageList { ImageSize = new Size(16, 16) };
                button.ImageList.Images.Add("red", red);
                button.ImageActiveKey = "red";
                form.Controls.Add(button);
                // The button goes on a shown form before the capture, so its handle exists and it
                // is laid out when DrawToBitmap renders it.
                form.Show();

                button.DrawToBitmap(shot, new Rectangle(0, 0, 56, 56));

                Assert.Equal(Color.Red.ToArgb(), shot.GetPixel(8, 8).ToArgb());
            }
        }
    }
}
