namespace Belnotro.Domain.Management
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Drawing;
    using System.IO;

    /// <summary>
    /// General constants used in the Project namespace.
    /// </summary>
    public static class DomainConstants
    {
        #region Version Constants
        /// <summary>
        /// These strings are parsed into System.Version values below, so each must keep the dotted
        /// numeric form, or the type initializer throws.
        /// </summary>
        private const string _componentSwfApiVersion = @"1.0.0.0";
        private const string _componentVersion = @"2.0.0.0";
        private const string _effectSwfApiVersion = @"1.0.0.0";
        private const string _effectVersion = @"1.0.0.0";
        private const string _pageTransitionSwfApiVersion = @"1.0.0.0";
        private const string _pageTransitionVersion = @"1.0.0.0";
        private const string _modelBaseVersion = @"4.0.0.0";

        /// <summary>
        /// The current required component swf API version.
        /// </summary>
        public static readonly Version CurrentComponentSwfApiVersion = new Version(_componentSwfApiVersion);

        /// <summary>
        /// The current component version.
        /// </summary>
        public static readonly Version CurrentComponentVersion = new Version(_componentVersion);

        /// <summary>
        /// The current required effect swf API version.
        /// </summary>
        public static readonly Version CurrentEffectSwfApiVersion = new Version(_effectSwfApiVersion);

        /// <summary>
        /// The current effect version.
        /// </summary>
        public static readonly Version CurrentEffectVersion = new Version(_effectVersion);

        /// <summary>
        /// The current required page transition swf API version.
        /// </summary>
        public static readonly Version CurrentPageTransitionSwfApiVersion = new Version(_pageTransitionSwfApiVersion);

        /// <summary>
        /// The current page transition version.
        /// </summary>
        public static readonly Version CurrentPageTransitionVersion = new Version(_pageTransitionVersion);

        /// <summary>
        /// The current model base version.
        /// </summary>
        public static readonly Version CurrentModelBaseVersion = new Version(_modelBaseVersion);
        #endregion Version Constants

        #region Special IDs
        /// <summary>
        /// Every hex digit is F, so this ID cannot clash with a generated GUID in practice.
        /// </summary>
        private const string _specialCategoryId = @"FFFFFFFF-FFFF-FFFF-FFFF-FFFFFFFFFFFF";
        private const string _generalModelCategoryId = @"1cedc9b7-1c20-46de-84a2-00c73325ec76";

        /// <summary>
        /// The unique ID for the special library category.
        /// </summary>
        /// <remarks>The special category should not appear in the list of objects available for manually re-indexing.</remarks>
        public static readonly Guid SpecialCategoryId = new Guid(_specialCategoryId);

        /// <summary>
        /// The unique ID for the general model category.
        /// </summary>
        public static readonly Guid GeneralModelCategoryId = new Guid(_generalModelCategoryId);
        #endregion Special IDs

        #region Formatting
        /// <summary>
        /// The default display order.
        /// </summary>
        public const int DisplayOrderDefault = 1;

        /// <summary>
        /// The default flash font.
        /// </summary>
        public const string DefaultFlashFont = "Folio Medium";
        #endregion Formatting

        #region Icons
        /// <summary>
        /// The filename for the large icon.
        /// </summary>
        public const string LargeIconName = @"LargeIcon.png";

        /// <summary>
        /// The filename for the transparent large icon (for tinting).
        /// </summary>
        public const string LargeIconTransparencyName = @"LargeIconTransparency.png";

        /// <summary>
        /// The filename for the small icon.
        /// </summary>
        public const string SmallIconName = @"SmallIcon.png";
        #endregion Icons

        #region Library Media Defaults
        /// <summary>
        /// The Guid fields below parse these strings once, when the type is initialized. A
        /// malformed string makes the whole class unusable, not just one field.
        /// </summary>
        private const string _defaultGroupComponentId = @"0387055b-2489-4dde-bf88-6b759e0bc5ae";
        private const string _defaultTextComponentId = @"c91f14a6-a7e0-45a5-bde4-a3e71b6a8e8e";
        private const string _defaultGraphicComponentId = @"f2dc652d-257c-40c0-a619-3442f9e4cb65";
        private const string _defaultAudioComponentId = @"323dfa37-c139-4f50-b7b8-a8ae1b99fd6c";
        private const string _defaultVideoComponentId = @"085100c8-b55e-451f-a598-e0d67a46bfda";
        private const string _defaultFlashComponentId = @"767c0ca7-dad0-40ac-b49f-25650248a8b8";
        private const string _defaultSoundEffectComponentId = @"45bf2785-eda5-4d2c-90c8-7981971ffa8f";

        /// <summary>
        /// Shape components.
        /// </summary>
        private const string _defaultOvalComponentId = @"76a5edc6-5c27-4298-9be7-188eb4586671";
        private const string _defaultRectangleComponentId = @"0d7c67ae-b9ee-44df-9d17-534349a6d3dc";
        private const string _defaultRoundedRectangleComponentId = @"8943df60-0a96-4e15-95ed-421288692fcb";
        private const string _defaultTriangleComponentId = @"3f77ee9f-65b5-48ab-ab65-886131bf1ebb";
        private const string _defaultRightTriangleComponentId = @"2471d626-122d-4245-bf3f-eec6937379ec";

        /// <summary>
        /// Button components. The Graphic, Text and Invisible variants must stay in the library;
        /// see their remarks.
        /// </summary>
        private const string _defaultButtonComponentId = @"1c862b1e-d583-467f-a8a5-a233730342aa";
        private const string _defaultGraphicButtonComponentId = @"3a87754c-a351-481c-90d0-001ed1de48a6";
        private const string _defaultTextButtonComponentId = @"ca5bc35d-5c51-4296-b8bb-ce178ea4bd74";
        private const string _defaultInvisibleButtonComponentId = @"09648ed6-f9ee-4454-a7da-cc75185b9646";

        /// <summary>
        /// Arrow, line and callout components.
        /// </summary>
        private const string _defaultBlockArrowComponentId = @"0948c2a1-9ed1-415a-aa2e-3d5ffa795201";
        private const string _defaultCaptionBubbleComponentId = @"abc02428-17a7-48a6-a7de-2c84a44979d1";
        private const string _defaultLineComponentId = @"b6c395e5-81c4-4edd-b188-0124ab10c650";
        private const string _defaultArrowComponentId = @"c68803dc-ea9f-4e18-9af0-5dc1ef6555fb";
        private const string _defaultDoubleArrowComponentId = @"5dec5666-fccd-4c95-89af-832bbe94a808";

        /// <summary>
        /// The bevel effect depends on this component's type hierarchy; see the remarks on
        /// DefaultChartComponentId.
        /// </summary>
        private const string _defaultChartComponentId = @"22d5f4c6-595e-416f-b478-d9cc64d81c4c";

        /// <summary>
        /// The ID of the default Group component.
        /// </summary>
        /// <remarks>The Group component can be edited, but must remain in the library (and be used in the required inter-media placeholders).</remarks>
        public static readonly Guid DefaultGroupComponentId = new Guid(_defaultGroupComponentId);

        /// <summary>
        /// The ID of the default Text component.
        /// </summary>
        public static readonly Guid DefaultTextComponentId = new Guid(_defaultTextComponentId);

        /// <summary>
        /// The ID of the default Graphic component.
        /// </summary>
        public static readonly Guid DefaultGraphicComponentId = new Guid(_defaultGraphicComponentId);

        /// <summary>
        /// The ID of the default Audio component.
        /// </summary>
        public static readonly Guid DefaultAudioComponentId = new Guid(_defaultAudioComponentId);

        /// <summary>
        /// The ID of the default Video component.
        /// </summary>
        public static readonly Guid DefaultVideoComponentId = new Guid(_defaultVideoComponentId);

        /// <summary>
        /// The ID of the default Flash component.
        /// </summary>
        public static readonly Guid DefaultFlashComponentId = new Guid(_defaultFlashComponentId);

        /// <summary>
        /// The default Sound Effect component.
        /// </summary>
        public static readonly Guid DefaultSoundEffectComponentId = new Guid(_defaultSoundEffectComponentId);

        /// <summary>
        /// The ID of the default Oval component.
        /// </summary>
        public static readonly Guid DefaultOvalComponentId = new Guid(_defaultOvalComponentId);

        /// <summary>
        /// The ID of the default Rectangle component.
        /// </summary>
        public static readonly Guid DefaultRectangleComponentId = new Guid(_defaultRectangleComponentId);

        /// <summary>
        /// The ID of the default Rounded Rectangle component.
        /// </summary>
        public static readonly Guid DefaultRoundedRectangleComponentId = new Guid(_defaultRoundedRectangleComponentId);

        /// <summary>
        /// The ID of the default Triangle component.
        /// </summary>
        public static readonly Guid DefaultTriangleComponentId = new Guid(_defaultTriangleComponentId);

        /// <summary>
        /// The ID of the default Right Triangle component.
        /// </summary>
        public static readonly Guid DefaultRightTriangleComponentId = new Guid(_defaultRightTriangleComponentId);

        /// <summary>
        /// The ID of the default Button component.
        /// </summary>
        public static readonly Guid DefaultButtonComponentId = new Guid(_defaultButtonComponentId);

        /// <summary>
        /// The ID of the default Graphic Button component.
        /// </summary>
        /// <remarks>The Button Image in the Graphic Button component can be edited, but the Graphic Button component must remain in the library and be unchanged otherwise.</remarks>
        public static readonly Guid DefaultGraphicButtonComponentId = new Guid(_defaultGraphicButtonComponentId);

        /// <summary>
        /// The ID of the default Text Button component.
        /// </summary>
        /// <remarks>The Text Button component can be edited, but must remain in the library (and be used in the required inter-media placeholders).</remarks>
        public static readonly Guid DefaultTextButtonComponentId = new Guid(_defaultTextButtonComponentId);

        /// <summary>
        /// The ID of the default Invisible Button component.
        /// </summary>
        /// <remarks>The Invisible Button component can be edited, but must remain in the library (and be used in the required inter-media placeholders).</remarks>
        public static readonly Guid DefaultInvisibleButtonComponentId = new Guid(_defaultInvisibleButtonComponentId);

        /// <summary>
        /// The default Block Arrow component.
        /// </summary>
        public static readonly Guid DefaultBlockArrowComponentId = new Guid(_defaultBlockArrowComponentId);

        /// <summary>
        /// The default Caption Bubble component.
        /// </summary>
        public static readonly Guid DefaultCaptionBubbleComponentId = new Guid(_defaultCaptionBubbleComponentId);

        /// <summary>
        /// The ID of the default Line component.
        /// </summary>
        public static readonly Guid DefaultLineComponentId = new Guid(_defaultLineComponentId);

        /// <summary>
        /// The ID of the default Arrow component.
        /// </summary>
        public static readonly Guid DefaultArrowComponentId = new Guid(_defaultArrowComponentId);

        /// <summary>
        /// The ID of the default Double Arrow component.
        /// </summary>
        public static readonly Guid DefaultDoubleArrowComponentId = new Guid(_defaultDoubleArrowComponentId);

        /// <summary>
        /// The ID of the default Chart component.
        /// </summary>
        /// <remarks>If changed, the bevel effect must be based on a supported type of object in Component terms (i.e. the bevel effect search requires a non-Group Component anywhere in the type hierarchy).</remarks>
        public static readonly Guid DefaultChartComponentId = new Guid(_defaultChartComponentId);

        /// <returns>A collection of all components to be shown on the library menus.</returns>
        public static ReadOnlyCollection<Guid> ComponentsShownOnMenus
        {
            // Builds a new list on every read, so callers never share or alter a common instance.
            // The order here is the menu order.
            get
            {
                // The Group component is left out, so it never appears on the library menus.
                var components = new List<Guid>
                                 {
                                     DefaultTextComponentId,
                                     DefaultGraphicComponentId,
                                     DefaultAudioComponentId,
                                     DefaultVideoComponentId,
                                     DefaultFlashComponentId,
                                     DefaultSoundEffectComponentId,
                                     DefaultOvalComponentId,
                                     DefaultRectangleComponentId,
                                     DefaultRoundedRectangleComponentId,
                                     DefaultTriangleComponentId,
                                     DefaultRightTriangleComponentId,
                                     DefaultButtonComponentId,
                                     DefaultGraphicButtonComponentId,
                                     DefaultTextButtonComponentId,
                                     DefaultInvisibleButtonComponentId,
                                     DefaultBlockArrowComponentId,
                                     DefaultCaptionBubbleComponentId,
                                     DefaultLineComponentId,
                                     DefaultArrowComponentId,
                                     DefaultDoubleArrowComponentId,
                                     DefaultChartComponentId
                                 };

                // The wrapper stops callers from changing the list through the returned reference.
                return components.AsReadOnly();
            }
        }

        #region Default Effects Guids
        /// <summary>
        /// The ID of the default Blinds Effect.
        /// </summary>
        public static readonly Guid DefaultBlindsEffectId = new Guid(@"3d2c8afa-f658-470b-b548-2400f73332f7");

        /// <summary>
        /// The ID of the default Blur Effect.
        /// </summary>
        public static readonly Guid DefaultBlurEffectId = new Guid(@"d757458e-b76f-4215-ab7f-784d7d9911c2");

        /// <summary>
        /// The ID of the default Dissolve Effect.
        /// </summary>
        public static readonly Guid DefaultDissolveEffectId = new Guid(@"35e378e2-ddd6-4388-ad3f-fb0e234c17cd");

        /// <summary>
        /// The ID of the default Flip Effect.
        /// </summary>
        public static readonly Guid DefaultFlipEffectId = new Guid(@"e0703569-8108-4205-bdf3-218c3fd3e9a2");

        /// <summary>
        /// The ID of the default Iris Effect.
        /// </summary>
        public static readonly Guid DefaultIrisEffectId = new Guid(@"bc9e3473-cf6d-48d4-ba2f-af7288cf6baa");

        /// <summary>
        /// The ID of the default Move Effect.
        /// </summary>
        public static readonly Guid DefaultMoveEffectId = new Guid(@"7e5dd187-b924-476c-a54a-b6dc7896286c");

        /// <summary>
        /// The ID of the default Pivot Effect.
        /// </summary>
        public static readonly Guid DefaultPivotEffectId = new Guid(@"c412229f-6a1a-4c08-9338-ffc8b53067c2");

        /// <summary>
        /// The ID of the default Pop Effect.
        /// </summary>
        public static readonly Guid DefaultPopEffectId = new Guid(@"9535a55a-3a03-44b1-b749-9f85585d72b6");

        /// <summary>
        /// The ID of the default Scale Effect.
        /// </summary>
        public static readonly Guid DefaultScaleEffectId = new Guid(@"73d1285a-d6e8-4876-af88-dab89cfbced2");

        /// <summary>
        /// The ID of the default Swoosh Effect.
        /// </summary>
        public static readonly Guid DefaultSwooshEffectId = new Guid(@"87e7b22f-e0fa-400c-b439-c48d6b2ee3aa");

        /// <summary>
        /// The ID of the default Wipe Effect.
        /// </summary>
        public static readonly Guid DefaultWipeEffectId = new Guid(@"b09a7d9f-3e3a-4b52-8563-38e1c17ffa03");
        #endregion Guids

        #region Model Guids
        /// <summary>
        /// The braces are allowed because the Guid constructor accepts both braced and bare forms.
        /// </summary>
        private const string _defaultTitleModelId = @"{0c7cda34-003b-4298-84f1-a7a28f3f1ab9}";
        private const string _blankModelId = @"{29f6b7ee-317d-46e0-bbf4-36de812c0b7b}";

        /// <summary>
        /// The ID of the default title model.
        /// </summary>
        public static readonly Guid DefaultTitleModelId = new Guid(_defaultTitleModelId);

        /// <summary>
        /// The ID of the blank model.
        /// </summary>
        public static readonly Guid BlankModelId = new Guid(_blankModelId);
        #endregion Model Guids
        #endregion Library Media Defaults

        #region File Names
        /// <summary>
        /// The default Title Model's file name.
        /// </summary>
        public const string DefaultTitleModelFilename = @"defaultTitle.fpt";

        /// <summary>
        /// The blank Model's file name.
        /// </summary>
        public const string BlankModelFilename = @"blank.fpt";
        #endregion File Names

        #region File Paths
        /// <summary>
        /// The default location for the end-user storage of their story files.
        /// </summary>
        public static readonly string DefaultStoryLocation = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.Personal),
            @"Belnotro\Your Stories");

        /// <summary>
        /// The default location for the end-user storage of model files.
        /// </summary>
        public static readonly string DefaultModelLocation = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.Personal),
            @"Belnotro\Models");

        /// <summary>
        /// The default location for the end-user storage of component files.
        /// </summary>
        public static readonly string DefaultComponentLocation = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.Personal),
            @"Belnotro\Components");

        /// <summary>
        /// The default location for the end-user storage of effect files.
        /// </summary>
        public static readonly string DefaultEffectLocation = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.Personal),
            @"Belnotro\Effects");

        /// <summary>
        /// The default location for the end-user storage of graphic files in the Library.
        /// </summary>
        public static readonly string DefaultGraphicLocation =
            Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);

        /// <summary>
        /// The default location for the end-user storage of audio files in the Library.
        /// </summary>
        public static readonly string DefaultAudioLocation =
            Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);

        /// <summary>
        /// The default location for the end-user storage of Flash files in the Library.
        /// </summary>
        public static readonly string DefaultFlashLocation = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.Personal),
            @"Belnotro\My Flash Animations");

        /// <summary>
        /// The default location for the end-user storage of document files in the Library.
        /// </summary>
        public static readonly string DefaultDocumentLocation =
            Environment.GetFolderPath(Environment.SpecialFolder.Personal);

        /// <returns>The default location for the end-user storage of video files in the Library.</returns>
        public static string DefaultVideoLocation
        {
            // Computed on every read rather than cached, because it depends on the running OS.
            // Video has no SpecialFolder value on this framework, so the path is derived from the
            // Personal folder.
            get
            {
                // determine the path
                var path = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

                // differentiate between Windows Vista+ and anything else
                if (Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major > 5)
                {
                    // On Vista and later, Personal is the Documents folder inside the profile, and
                    // Videos is its sibling. So the path moves up one level, unless Personal is
                    // already a drive root, whose parent would be null.
                    if (!string.IsNullOrEmpty(path) &&
                        !path.Equals(Path.GetPathRoot(path), StringComparison.CurrentCultureIgnoreCase))
                    {
                        path = Path.GetDirectoryName(path);
                    }

                    // Personal can come back empty, for example when the folder cannot be
                    // resolved. Then no subfolder is appended and an empty path is returned.
                    if (!string.IsNullOrEmpty(path))
                    {
                        path = Path.Combine(path, @"Videos");
                    }
                }
                else
                {
                    // On older systems, My Videos sits inside My Documents. For example, ...\My
                    // Documents becomes ...\My Documents\My Videos.
                    if (!string.IsNullOrEmpty(path))
                    {
                        path = Path.Combine(path, @"My Videos");
                    }
                }

                // The result can be empty; callers should not assume it is a usable folder.
                return path;
            }
        }
        #endregion File Paths
    }
}
