/*
 * Shows modal message dialogs through static helpers. Each entry point fills an AnnouncerDTO with
 * a button set and icon, then builds an Announcer control through getAnnouncer, which sets the
 * icon image and message label and places the button panel below them. showDialog then shows a
 * standard MessageBox built from the label's text, the title, and the DTO's buttons and icon. The
 * Announce path first fills the control's panel with FBButtons through addButtons, and the
 * question path skips that step. Display maps a MessageBoxButtons value onto one of these two
 * paths.
 */
using Belnotro.UIComponents.Model.Text;
using Belnotro.UIComponents.Util;
using Belnotro.UIComponents.View.CustomControls.Draw;
using Belnotro.Utils.UI.Messages;
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Belnotro.UIComponents.View.CustomControls
{
    /// <summary>
    /// FB Announcer
    /// </summary>
    public partial class Announcer : UserControl
    {
        /// <summary>
        /// Holds the settings read by addButtons (button count and captions) and by showDialog
        /// (button set and icon).
        /// </summary>
        protected AnnouncerDTO announcerDTO;

        protected AnnouncerDTO AnnouncerDTO
        {
            get { return announcerDTO; }
            set { announcerDTO = value; }
        }

        public Announcer(AnnouncerDTO announcerDTO)
        {
            InitializeComponent();
            // The DTO is stored after InitializeComponent, so the static builders can read it as
            // soon as the instance exists.
            this.AnnouncerDTO = announcerDTO;
        }

        public static void AnnounceException(Exception ex)
        {
            AnnounceException(ex, null);
        }

        public static void AnnounceException(Exception ex, String exceptionDetails)
        {
            // A null details string becomes empty before it is composed with the exception's
            // message and stack trace; the composed text and title are then shown as an error.
            if (exceptionDetails == null)
                exceptionDetails = "";

            UserMessage message = UIMessageHelper.GetCompositeMessage("GenericException", ex.Message, ex.StackTrace, exceptionDetails);
            AnnounceError(message.Text, message.Title);
        }

        public static void AnnounceInformation(String message, String title)
        {
            Announce(message, title, MessageBoxIcon.Information);
        }

        public static void AnnounceError(String message, String title)
        {
            Announce(message, title, MessageBoxIcon.Error);
        }

        public static void AnnounceStop(String message, String title)
        {
            Announce(message, title, MessageBoxIcon.Stop);
        }

        public static void AnnounceExclamation(String message, String title)
        {
            Announce(message, title, MessageBoxIcon.Exclamation);
        }

        protected static Announcer getAnnouncer(MessageBoxIcon messageBoxIcon, String message, AnnouncerDTO announcerDTO)
        {
            // MessageBoxIcon has aliased values: Information equals Asterisk, and Error and Stop
            // equal Hand. So AnnounceInformation gets the information icon, and AnnounceError and
            // AnnounceStop get the hand icon.
            Icon icon = getIcon(messageBoxIcon);

            return getAnnouncer(icon, message, announcerDTO);
        }

        protected static Announcer getPermissionsAnnouncer(String message, AnnouncerDTO announcerDTO)
        {
            Icon icon = Images.LOCK;

            return getAnnouncer(icon, message, announcerDTO);
        }
        protected static Announcer getAnnouncer(Icon icon, String message, AnnouncerDTO announcerDTO)
        {
            Announcer announcer = new Announcer(announcerDTO);

            announcer.pictureBoxIcon.Image = icon.ToBitmap();

            announcer.labelMessage.Text = message;

            // The button panel goes 15 px below whichever is lower, the label or the icon. For
            // example, a label bottom of 40 and an icon bottom of 48 put the panel at y 63.
            int labelY = announcer.labelMessage.Bottom > announcer.pictureBoxIcon.Bottom ? announcer.labelMessage.Bottom : announcer.pictureBoxIcon.Bottom;
            announcer.flowLayoutPanelButtons.Location = new Point(0, labelY + 15);

            // The control is sized from the label alone and keeps a 15 px margin to the right of
            // the text.
            announcer.Width = announcer.labelMessage.Right + 15;

            return announcer;
        }

        protected static DialogResult Announce(String message, String title, MessageBoxIcon messageBoxIcon)
        {
            AnnouncerDTO announcerDTO = new AnnouncerDTO();
            // Only the icon is set here; the button set is whatever a new AnnouncerDTO holds.
            announcerDTO.Icon = messageBoxIcon;

            return Announce(message, title, messageBoxIcon, announcerDTO);
        }

        protected static DialogResult Announce(String message, String title, MessageBoxIcon messageBoxIcon, AnnouncerDTO announcerDTO)
        {
            Announcer announcer = getAnnouncer(messageBoxIcon, message, announcerDTO);

            // Buttons are added before showing; the question path in QuestionResult never calls
            // this.
            addButtons(announcer);

            return showDialog(announcer, title);
        }

        protected static DialogResult showDialog(Announcer announcer, String title)
        {
            AnnouncerDTO announcerDTO = announcer.AnnouncerDTO;

            // Both null and empty titles fall back to the fixed caption.
            if (String.IsNullOrEmpty(title))
                title = "Belnotro";

            // The dialog displayed is a standard message box. It uses the label text and the DTO's
            // MessageBoxButtons and Icon, and its result is returned unchanged.
            return MessageBox.Show(announcer.labelMessage.Text, title, announcerDTO.MessageBoxButtons, announcerDTO.Icon);
        }

        protected static void resizeButtonsPanel(Form f, Announcer announcer)
        {
            FlowLayoutPanel flowButtons = announcer.flowLayoutPanelButtons;

            // Expects the panel to hold at least one button. With an empty panel, index -1 throws.
            Control lastButton = flowButtons.Controls[flowButtons.Controls.Count - 1];

            if (announcer.Width < lastButton.Right)
            {
                // The control and form are widened only when the last button extends past the
                // control. The control gets 50 px beyond that button and the form 10 px beyond the
                // control.
                announcer.Width = lastButton.Right + 50;
                f.Width = announcer.Width + 10;
            }

            flowButtons.Width = (lastButton.Right) + 4;// Borders->1
            // Centres the panel in the form with a 5 px shift left. For example, a 300 px form and
            // a 204 px panel give a left of 43.
            flowButtons.Left = (f.Width - flowButtons.Width) / 2 - 5;
        }

        public static DialogResult QuestionResult(String question, String title)
        {
            return QuestionResult(question, title, new AnnouncerDTO());
        }
        
        public static DialogResult QuestionResult(String question, String title, AnnouncerDTO announcerDTO)
        {
            // Uses the question icon and whatever buttons the caller's DTO specifies.
            Announcer announcer = getAnnouncer(MessageBoxIcon.Question, question, announcerDTO);
            return showDialog(announcer, title);
        }

        protected static void addButtons(Announcer announcer)
        {
            FBButton button = new FBButton();
            button.Text = announcer.AnnouncerDTO.YesButtonText;
            button.DialogResult = DialogResult.Yes;
            announcer.flowLayoutPanelButtons.Controls.Add(button);

            // The Yes button is always added first. A count of 1 stops after it.
            if (announcer.AnnouncerDTO.NumberOfButtons == 1)
                return;

            // Only a count of 3 adds No. Any other count above 1, such as 2, yields Yes plus
            // Cancel.
            if (announcer.AnnouncerDTO.NumberOfButtons == 3)
            {
                button = new FBButton();
                button.Text = announcer.AnnouncerDTO.NoButtonText;
                button.DialogResult = DialogResult.No;
                announcer.flowLayoutPanelButtons.Controls.Add(button);
            }

            button = new FBButton();
            button.Text = announcer.AnnouncerDTO.CancelButtonText;
            button.DialogResult = DialogResult.Cancel;
            announcer.flowLayoutPanelButtons.Controls.Add(button);
        }

        public static Boolean Question(String question, String title)
        {
            AnnouncerDTO announcerDTO = new AnnouncerDTO();
            // Shows Yes and No buttons; the method returns true only for Yes, so No or closing the
            // box gives false.
            announcerDTO.MessageBoxButtons = MessageBoxButtons.YesNo;
            DialogResult dr = QuestionResult(question, title, announcerDTO);

            return dr == DialogResult.Yes;
        }

        protected static Icon getIcon(MessageBoxIcon msgBoxIcon)
        {
            switch (msgBoxIcon)
            {
                case MessageBoxIcon.Asterisk :
                    return SystemIcons.Information;
                case MessageBoxIcon.Exclamation :
                    return SystemIcons.Warning;
                case MessageBoxIcon.Hand :
                    return SystemIcons.Hand;
                case MessageBoxIcon.Question :
                    return SystemIcons.Question;
                // Values other than the four handled ones fall back to the generic application
                // icon. MessageBoxIcon.None is one of these.
                default:
                    return SystemIcons.WinLogo;
            }
        }

        public static DialogResult Display(String message, String title,
            MessageBoxButtons messageBoxButtons, MessageBoxIcon messageBoxIcon)
        {
            return Display(message, title, messageBoxButtons, new AnnouncerDTO(), messageBoxIcon);            
        }

        public static DialogResult Display(String message, String title,
            MessageBoxButtons messageBoxButtons, AnnouncerDTO announcerDTO, MessageBoxIcon messageBoxIcon)
        {
            // Writes into the caller's DTO, so a DTO passed in keeps these buttons and icon after
            // the call.
            announcerDTO.MessageBoxButtons = messageBoxButtons;
            announcerDTO.Icon = messageBoxIcon;

            // OK takes the Announce path, which adds buttons. YesNoCancel sets a count of 3, and
            // YesNo and OKCancel set 2, before taking the question path.
            switch (messageBoxButtons)
            {
                case MessageBoxButtons.OK:
                    return Announce(message, title, messageBoxIcon, announcerDTO);
                case MessageBoxButtons.YesNoCancel:
                    announcerDTO.NumberOfButtons = 3;
                    return QuestionResult(message, title, announcerDTO);
                case MessageBoxButtons.YesNo:
                    announcerDTO.NumberOfButtons = 2;
                    return QuestionResult(message, title, announcerDTO);
                case MessageBoxButtons.OKCancel:
                    announcerDTO.NumberOfButtons = 2;
                    return QuestionResult(message, title, announcerDTO);
                default:
                    // Other button sets, such as AbortRetryIgnore and RetryCancel, show nothing
                    // and return Abort.
                    return DialogResult.Abort;
            }
        }
    }
}
