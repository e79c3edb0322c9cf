/*
 * Hosts the Shockwave Flash ActiveX control and turns off its context menu and input after every
 * movie load.
 */
using AxShockwaveFlashObjects;

namespace Belnotro.ThemeEditor.Controls
{
    public class Flash: AxShockwaveFlash
    {
        public Flash():base(){}

        public override void LoadMovie(int layer, string url)
        {
            base.LoadMovie(layer, url);
            Menu = false;
            Enabled = false;
        }
    }
}
