using System.Diagnostics.CodeAnalysis;

namespace Belnotro.Domain.Management
{
    /// <summary>
    /// Values are fixed explicitly; SmallIcon through DefaultResource run from 1 to 7.
    /// </summary>
    public enum ResourceType
    {
        None = 0,

        /// <summary>
        /// Small Component Icon
        /// </summary>
        SmallIcon = 1,

        /// <summary>
        /// Large Component Icon
        /// </summary>
        LargeIcon = 2,

        /// <summary>
        /// Transparency data for the large icon.
        /// </summary>
        LargeIconTransparency = 3,

        /// <summary>
        /// Component Icon
        /// </summary>
        ComponentIcon = 4,

        ComponentLogo = 5,

        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "SWF")]
        ComponentSWF = 6,

        DefaultResource = 7,

        /// <summary>
        /// Big component icon; the same resource as ComponentIcon
        /// </summary>
        ComponentIconBig = ComponentIcon,

        /// <summary>
        /// Default resource of a page model
        /// </summary>
        ModelResource = 8,

        /// <summary>
        /// Small Effect Icon
        /// </summary>
        EffectSmallIcon = 9,

        EffectLogo = 10,

        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "SWF")]
        EffectSWF = 11,

        EffectDefaultResource = 12,

        /// <summary>
        /// Story database resource type 1: media used by a page
        /// </summary>
        Runtime = 1,

        /// <summary>
        /// Story database resource type 3: skin resource, not tied to a page
        /// </summary>
        Skinning = 3
    }
}
