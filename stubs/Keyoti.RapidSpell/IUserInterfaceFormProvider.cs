// Stand-in for Keyoti RapidSpell's IUserInterfaceFormProvider: lets the program supply the form
// RapidSpellDialog shows.
namespace Keyoti.RapidSpell
{
    public interface IUserInterfaceFormProvider
    {
        IUserInterfaceForm CreateUserInterfaceForm();
    }
}
