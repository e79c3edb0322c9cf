/*
 * A ToolStrip renderer whose only override, button background rendering, passes straight to the
 * base ToolStripRenderer, so buttons are drawn as the base renders them.
 */
namespace Belnotro.UIComponents.View.CustomControls
{
    #region Documentation
    ///#expand <summary><codefile><file path="DeveloperDocumentation/UIComponents/FBToolStripRenderer.cs.xml" /></codefile></summary>
    #endregion
    using System.Windows.Forms;
    using Belnotro.Utils;
    public class FBToolStripRenderer : ToolStripRenderer
    {
        protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
        {
            base.OnRenderButtonBackground(e);
        }
    }
}
