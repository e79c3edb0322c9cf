namespace Belnotro.UIComponents.View.CustomControls
{
    using System.Drawing;

    /// <summary>
    /// An image that is redrawn to fit any Size, such as Scale9Image and ScaleHorizImage; the
    /// image buttons read ScaledImage after setting Size to their own.
    /// </summary>
    public interface IScaleImage
    {
        Image ScaledImage { get; }

        Size Size { get; set; }

        void Draw(Graphics graphics);
    }
}
