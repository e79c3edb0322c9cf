/*
 * A Button subclass that neutralizes its appearance properties. The Over, Off, Down and Disabled
 * images always read null and ignore writes. FlatStyle always reports Standard, and FlatAppearance
 * returns the settings of a throwaway Button.
 */
namespace Belnotro.UIComponents.View.CustomControls
{
    using System.Windows.Forms;
    using System.Drawing;

    #region Documentation
    ///#expand <summary><codefile><file path="DeveloperDocumentation/UIComponents/FBButton.cs.xml" /></codefile></summary>
    #endregion
    public class FBButton : Button
    {
        public FBImageTextButton.ButtonState CurrentState;

        public Image Over { get { return null; } set { } }
        public Image Off { get { return null; } set { } }
        public Image Down { get { return null; } set { } }
        public Image Disabled { get { return null; } set { } }
        public new FlatButtonAppearance FlatAppearance
        {
            get
            {
                // The temporary Button is disposed on return, so writes to the returned object
                // never reach this button. Because these members are declared new, code typed as
                // Button still reaches the base properties.
                using (Button b = new Button())
                    return b.FlatAppearance;
            }
            set { }
        }
        public new FlatStyle FlatStyle
        {
            get { return FlatStyle.Standard; }
            set {  }
        }
    }
}
