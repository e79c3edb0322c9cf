/*
 * Static drawing helpers shared by the custom controls. It provides a text box padding worked out
 * from the sizes of the border images and cached after the first read. It also builds three-point
 * triangle arrays for arrow glyphs and holds the pens and brushes used for button text.
 */
namespace Belnotro.UIComponents.View.CustomControls.Draw
{
    #region Imports

    using System.Windows.Forms;
    using System.Drawing;
    #endregion

    /*
     * Provides utility methods to assist with drawing on the form.
     */
    public class DrawAssistant
    {
        #region Padding Attributes
        public static Padding TextBoxPadding
        {
            get
            {
                // Worked out on the first read only, so later reassignment of the Images fields
                // does not change the padding.
                if (!textBoxPaddingInitialized)
                {
                    // Left comes from the upper-left corner width, top from the top line height,
                    // right from the upper-right corner width, and bottom from the bottom line
                    // height.
                    textBoxPadding = new Padding(Images.TEXTBOX_UPPER_LEFT_CORNER.Width, Images.TEXTBOX_TOP_HORRIZONTAL_LINE.Height,
                        Images.TEXTBOX_UPPER_RIGHT_CORNER.Width, Images.TEXTBOX_BOTTOM_HORRIZONTAL_LINE.Height);
                    textBoxPaddingInitialized = true;
                }

                return textBoxPadding;
            }
        }

        #endregion

        #region Padding Variables
        private static Padding textBoxPadding;
        private static bool textBoxPaddingInitialized = false;

        #endregion

        #region Triangle Utility Methods
        public static Point[] GetTriangleShape(int x, int y, int size, Direction direction)
        {
            return GetTriangleShape(x, y, size, size, direction);
        }

        /// <summary>
        /// p1 is the tip at (x, y). size is half the base width and height is the distance from the
        /// tip to the base. Example: Top with x=10, y=5, size=4, height=6 gives (10,5), (6,11) and
        /// (14,11), with the base below, so it points up. Any direction that is not Top, Bottom or
        /// Left falls to the last branch, whose base lies at x - height, so it points right.
        /// </summary>
        public static Point[] GetTriangleShape(int x, int y, int size, int height, Direction direction)
        {
            Point p1 = new Point(x, y), p2, p3;
            if (direction == Direction.Top)
            {
                p2 = new Point(x - size, y + height);
                p3 = new Point(x + size, y + height);
            }
            else if (direction == Direction.Bottom)
            {
                p2 = new Point(x - size, y - height);
                p3 = new Point(x + size, y - height);
            }
            else if (direction == Direction.Left)
            {
                p2 = new Point(x + height, y + size);
                p3 = new Point(x + height, y - size);
            }
            else
            {
                p2 = new Point(x - height, y + size);
                p3 = new Point(x - height, y - size);
            }

            Point[] arrow = new Point[3]; arrow[0] = p1; arrow[1] = p2; arrow[2] = p3;
            return arrow;
        }
        #endregion

        #region Triangle Button Utility Methods
        /// <summary>
        /// Single instances, created when the type initializes and shared by every caller.
        /// </summary>
        public static Pen ButtonTextPen = new Pen(Color.Black, 4f);
        public static Brush ButtonTextEnabledBrush = new SolidBrush(Color.Black);
        public static Brush ButtonTextDisabledBrush = new SolidBrush(FBUIHelper.DEFAULT_INACTIVE_TEXT);
        #endregion
    }
}
