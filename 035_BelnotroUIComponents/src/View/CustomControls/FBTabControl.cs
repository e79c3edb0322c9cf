namespace Belnotro.UIComponents.View.CustomControls
{
    /// <summary>
    /// Custom tab control
    /// </summary>
    public class FBTabControl : System.Windows.Forms.TabControl
    {
    }
}
