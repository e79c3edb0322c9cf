namespace Belnotro.UIComponents.View
{
    /// <summary>
    /// Custom track bar
    /// </summary>
    public class FBTrackBar : System.Windows.Forms.TrackBar
    {
    }
}
