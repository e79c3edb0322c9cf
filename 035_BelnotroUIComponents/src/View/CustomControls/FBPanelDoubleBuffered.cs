namespace Belnotro.UIComponents.View.CustomControls
{
    using System.Windows.Forms;

    /// <summary>
    /// FBPanel painted through a back buffer, so redrawing its border and children does not
    /// flicker.
    /// </summary>
    public class FBPanelDoubleBuffered : FBPanel
    {
        public FBPanelDoubleBuffered()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
        }
    }
}
