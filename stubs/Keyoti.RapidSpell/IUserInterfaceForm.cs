// Stand-in for Keyoti RapidSpell's IUserInterfaceForm: the spelling dialog's form, which
// RapidSpellDialog shows and drives (RapidSpellGUI implements it).
namespace Keyoti.RapidSpell
{
    public interface IUserInterfaceForm
    {
        /// <summary>The dialog whose text boxes, checker engine and events the form uses.</summary>
        RapidSpellDialog Dialog { get; set; }

        /// <summary>Starts checking the dialog's text boxes, showing each bad word in turn.</summary>
        void Check();
    }
}
