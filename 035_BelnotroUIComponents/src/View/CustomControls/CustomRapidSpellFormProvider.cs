/*
 * Supplies RapidSpell with a CustomRapidSpellGUI as its user interface form, building a new one
 * per request.
 */
namespace Belnotro.UIComponents.View.CustomControls
{
    public class CustomRapidSpellFormProvider : Keyoti.RapidSpell.IUserInterfaceFormProvider
    {
        #region IUserInterfaceFormProvider Members

        public Keyoti.RapidSpell.IUserInterfaceForm CreateUserInterfaceForm()
        {
            return new CustomRapidSpellGUI();
        }

        #endregion
    }
}
