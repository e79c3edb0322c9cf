/*
 * Gives static access to the icon and image resources used by the controls. The two icons are
 * properties that read the Icons resource class on each access. The text box border pieces and the
 * measure type icons are static fields, captured once when the type initializes. DrawAssistant
 * reads four of the border pieces to size its text box padding.
 */
namespace Belnotro.UIComponents.View.CustomControls.Draw
{
    #region Imports
    using System;
    using System.Drawing;
    using Belnotro.Properties;
    using Belnotro.UIComponents.View.ImageResources;
    #endregion

    /*
     * Holds the image resources used by the controls.
     */
    public class Images
    {
        #region Application Icons
        #region Images

        /// <summary>
        /// A property, so every read goes back to Icons, unlike the fields below.
        /// </summary>
        public static Icon APPLICATION_ICON { get { return Icons.fenrivel; } }
        public static Icon LOCK { get { return Icons.Lock; } }

        #endregion
        #endregion
        #region Customized Textbox Background
        #region Images

        /// <summary>
        /// These public static fields are set once at type initialization and can be reassigned by
        /// any caller. DrawAssistant.TextBoxPadding reads them only on its first access.
        /// </summary>
        public static Image TEXTBOX_UPPER_LEFT_CORNER = IATextBox.text_01;
        public static Image TEXTBOX_TOP_HORRIZONTAL_LINE = IATextBox.text_02;
        public static Image TEXTBOX_UPPER_RIGHT_CORNER = IATextBox.text_03;
        public static Image TEXTBOX_LEFT_VERTICAL_LINE = IATextBox.text_04;
        public static Image TEXTBOX_RIGHT_VERTICAL_LINE = IATextBox.text_06;
        public static Image TEXTBOX_LOWER_LEFT_CORNER = IATextBox.text_07;
        public static Image TEXTBOX_BOTTOM_HORRIZONTAL_LINE = IATextBox.text_08;
        public static Image TEXTBOX_LOWER_RIGHT_CORNER = IATextBox.text_09;
        #endregion
        #endregion

        #region Measure Type Icons

        public static Image MEASURE_TYPE_FAVORITE_ICON = Icons.heartIcon;
        public static Image SEQUENCE_ICON = Icons.SequenceIcon;
        public static Image COLLECTION_ICON = Icons.CollectionIcon;
        #endregion
    }
}
