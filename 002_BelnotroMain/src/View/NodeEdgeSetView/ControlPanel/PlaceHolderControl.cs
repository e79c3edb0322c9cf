using System.Windows.Forms;

namespace Belnotro.Main.View.NodeEdgeSetView.ControlPanel
{
    /// <summary>
    /// An empty panel that fills a tab of the control panel while there is nothing to edit there.
    /// </summary>
    public class PlaceHolderControl : UserControl
    {
        public PlaceHolderControl()
        {
            this.Name = "PlaceHolderControl";
            this.Dock = DockStyle.Fill;
        }
    }
}
