namespace Belnotro.UIComponents.View.CustomControls
{
    /// <summary>
    /// Custom radio button
    /// </summary>
    public class FBRadioButton : System.Windows.Forms.RadioButton
    {
    }
}
