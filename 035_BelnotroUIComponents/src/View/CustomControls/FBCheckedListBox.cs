namespace Belnotro.UIComponents.View.CustomControls
{
    /// <summary>
    /// Custom checked list box
    /// </summary>
    public class FBCheckedListBox : System.Windows.Forms.CheckedListBox
    {
    }
}
