/*
 * Numbers the kinds of file a file dialog filter can select, from None at 0 to
 * SupportedInsertTypes at 26, each member with its own explicit value.
 */
using System.Diagnostics.CodeAnalysis;

namespace Belnotro.Domain.Management
{
    public enum FileFilter
    {
        None = 0,

        AllFiles = 1,

        Audio = 2,

        Component = 3,

        Flash = 4,

        Graphic = 5,

        Media = 6,

        Template = 7,

        Video = 8,

        /// <summary>
        /// The suppression keeps the all-capitals name XML from raising a casing warning.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "XML")]
        XML = 9,

        Story = 10,

        Effect = 11,

        PowerPoint = 12,

        Theme = 13,

        PageTransition = 14,

        Widget = 15,

        Image = 16,

        Picture = 17,

        GraphicFiles = 18,

        AudioFiles = 19,

        VideoFiles = 20,

        FlashFiles = 21,

        SoundEffect = 22,

        SoundTrackMedia = 23,

        Model = 24,

        Galleries = 25,

        SupportedInsertTypes = 26
    }
}
