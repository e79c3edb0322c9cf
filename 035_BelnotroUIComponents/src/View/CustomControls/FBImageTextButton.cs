namespace Belnotro.UIComponents.View.CustomControls
{
    /// <summary>
    /// Image button with text; FBButton keeps its CurrentState in this button's states.
    /// </summary>
    public class FBImageTextButton : FBButton
    {
        public enum ButtonState
        {
            Normal,
            Off
        }
    }
}
