namespace Belnotro.UIComponents.View.CustomControls
{
    /// <summary>
    /// How DesignControl.Align lines up the selected components. Center and Middle are the menu
    /// names of HorizontalCenter and VerticalCenter.
    /// </summary>
    public enum Alignment
    {
        Left,
        HorizontalCenter,
        Right,
        Top,
        VerticalCenter,
        Bottom,
        Center = HorizontalCenter,
        Middle = VerticalCenter
    }
}
