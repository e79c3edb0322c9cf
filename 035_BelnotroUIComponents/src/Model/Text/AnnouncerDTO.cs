/*
 * Carries the button captions, icon and button set for a message dialog. The parameterless
 * constructor loads the OK, Yes, No and Cancel captions from the resources tied to the Announcer
 * type. The other constructors take captions from the caller and fix NumberOfButtons at 1, 2 or 3.
 * YesButtonText returns the OK caption when there is one button and the Yes caption otherwise.
 */
namespace Belnotro.UIComponents.Model.Text
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Belnotro.UIComponents.View.CustomControls;
    using System.Resources;

    #region Documentation
    ///#expand <summary><codefile><file path="DeveloperDocumentation/UIComponents/AnnouncerDTO.cs.xml" /></codefile></summary>
    #endregion
    public class AnnouncerDTO
    {
        private string ok;
        private string yes;
        private string no;
        private string cancel;
        private MessageBoxIcon icon;
        private MessageBoxButtons messageBoxButtons;

        #region Properties

        public MessageBoxIcon Icon
        {
            get { return icon; }
            set { icon = value; }
        }

        public MessageBoxButtons MessageBoxButtons
        {
            get { return messageBoxButtons; }
            set { messageBoxButtons = value; }
        }

        public AnnouncerDTO()
        {
            // NumberOfButtons keeps its field default of 1 here, so YesButtonText returns the OK
            // caption unless a caller later raises the count.
            ResourceManager m = new ResourceManager(typeof(Announcer));
            ok = m.GetString("ButtonText_OK");
            yes = m.GetString("ButtonText_YES");
            no = m.GetString("ButtonText_NO");
            cancel = m.GetString("ButtonText_CANCEL");
        }

        /// <summary>
        /// The initializer runs before every constructor body, so the parameterless constructor
        /// also starts with one button.
        /// </summary>
        private int numberOfButtons = 1;
        public AnnouncerDTO(string yesButtonText)
        {
            this.YesButtonText = yesButtonText;
            this.NumberOfButtons = 1;
        }

        public AnnouncerDTO(string yesButtonText, string noButtonText, string cancelButtonText)
        {
            this.YesButtonText = yesButtonText;
            this.NoButtonText = noButtonText;
            this.CancelButtonText = cancelButtonText;
            this.NumberOfButtons = 3;
        }

        public AnnouncerDTO(string yesButtonText, string cancelButtonText)
        {
            this.YesButtonText = yesButtonText; ;
            // In the two-button form, No and Cancel share one caption, so either one shows the
            // second argument.
            this.NoButtonText = this.CancelButtonText = cancelButtonText;
            this.NumberOfButtons = 2;
        }


        public Int32 NumberOfButtons
        {
            get { return this.numberOfButtons; }
            set { this.numberOfButtons = value; }
        }

        public string YesButtonText
        {
            // With one button the caption comes from ok, and with two or more it comes from yes.
            // The custom constructors write both fields, so they give the same text for any count.
            // After the parameterless constructor the two fields hold different resource strings.
            get { return NumberOfButtons == 1 ? this.ok : this.yes; }
            // Writes both fields, so a later change to NumberOfButtons cannot expose a stale
            // caption.
            private set { this.yes = value; this.ok = value; }
        }

        public string NoButtonText
        {
            get { return this.no; }
            private set { this.no = value; }
        }

        public string CancelButtonText
        {
            get { return this.cancel; }
            private set { this.cancel = value; }
        }

        #endregion
    }
}
