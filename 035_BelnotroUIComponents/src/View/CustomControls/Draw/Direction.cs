namespace Belnotro.UIComponents.View.CustomControls.Draw
{
    /// <summary>
    /// The way a triangle drawn by DrawAssistant points.
    /// </summary>
    public enum Direction
    {
        Top,
        Bottom,
        Left,
        Right
    }
}
