using Belnotro.UIComponents.View.CustomControls;
using Xunit;

namespace Belnotro.UIComponents.Tests
{
    public class FBNullableNumericUpDownTests
    {
        [Fact]
        public void Stepping_StartsEmptyBoxAtMinimumAndDropsStepsPastTheRange()
        {
            FBNullableNumericUpDown box = new FBNullableNumericUpDown();
            box.Minimum = 5;
            box.Maximum = 10;

            box.Text = "-";
            // A bare minus sign is not a number, so the box holds null.
            Assert.Null(box.Value);

            box.UpButton();
            Assert.Equal(5m, box.Value);

            box.Text = "10";
            box.UpButton();
            // Stepping up from Maximum is dropped and the value stays at 10.
            Assert.Equal(10m, box.Value);

            box.DownButton();
            Assert.Equal(9m, box.Value);
        }
    }
}
