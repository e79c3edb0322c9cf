namespace Belnotro.DesignCenter.View.Charting
{
    /// <summary>
    /// Enumerated list of available Chart Types
    /// </summary>
    public enum SeriesTypeEnum
    {
        /// <summary>
        /// Values run in sequence from zero; inserting a member renumbers all the later ones.
        /// </summary>
        Column = 0,
        Bar,
        Line,
        Side_Line,
        Area,
        Side_Area,
        Pie,
        Doughnut
    };

    /// <summary>
    /// Enumerated list of available Axes Types
    /// </summary>
    public enum AxesTypeEnum
    {
        /// <summary>
        /// Sequential from zero; adding a member in the middle changes the value of every later
        /// member.
        /// </summary>
        Classic = 0,
        Shaded,
        Pattern,
        Photographic
    };
}
