/*
 * Holds serializable flags recording which UI hints have been viewed: five panel hints and eight
 * arrow hints. EnableAll sets every flag back to false, and a new instance starts in that same
 * state because bool properties default to false. The parameterless constructor is internal, so
 * code outside the assembly cannot create instances with it.
 */
using System;

namespace Belnotro.Main.Model.Domain
{
    [Serializable]
    public sealed class VisualHints
    {
        #region Construction

        /// <summary>
        /// Hide default for serialization.
        /// </summary>
        internal VisualHints()
        {
        }

        #endregion

        #region Operations

        /// <summary>
        /// Clears all "viewed" values to false.
        /// </summary>
        public void EnableAll()
        {
            // A value of false marks the hint as not yet viewed.
            PageEditorHintViewed = false;
            StoryMapHintViewed = false;
            FlybraryHintViewed = false;
            PropertiesHintViewed = false;
            PageElementsHintViewed = false;

            // The arrow hints are reset in the same pass. Any flag added later must also be added
            // here, or EnableAll will leave it unchanged.
            TemplatesArrowHintViewed = false;
            ImagesArrowHintViewed = false;
            VideoArrowHintViewed = false;
            AudioArrowHintViewed = false;
            AnimationsArrowHintViewed = false;
            ComponentsArrowHintViewed = false;
            ThemesArrowHintViewed = false;
            StoriesArrowHintViewed = false;
        }
        #endregion

        #region Properties

        public bool PageEditorHintViewed { get; set; }

        public bool StoryMapHintViewed { get; set; }

        public bool FlybraryHintViewed { get; set; }

        public bool PropertiesHintViewed { get; set; }

        public bool PageElementsHintViewed { get; set; }

        #region Arrow Hint Processing

        /// <summary>
        /// Each arrow flag is independent of the panel flags, and setting one changes no other
        /// flag.
        /// </summary>
        public bool TemplatesArrowHintViewed { get; set; }

        public bool ImagesArrowHintViewed { get; set; }

        public bool VideoArrowHintViewed { get; set; }

        public bool AudioArrowHintViewed { get; set; }

        public bool AnimationsArrowHintViewed { get; set; }

        public bool ComponentsArrowHintViewed { get; set; }

        public bool ThemesArrowHintViewed { get; set; }

        public bool StoriesArrowHintViewed { get; set; }

        #endregion
        #endregion
    }
}
