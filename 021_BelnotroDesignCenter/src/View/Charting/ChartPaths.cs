/*
 * Builds the folder and file locations of the chart definition, image and XML resources, all
 * rooted at the folder the running assembly was loaded from. Each property recomputes its path on
 * every read by combining a parent property with a fixed relative part. Changing one parent, such
 * as DefinitionFiles or Images, therefore moves everything below it; only the base folder is
 * cached.
 */
using System;
using System.IO;

namespace Belnotro.DesignCenter.View.Charting
{
    public class ChartPaths
    {

        #region Properties

            /// <summary>
            /// Cache for BinDirectory; while it is empty the lookup runs on the next read.
            /// </summary>
            private static string _BinDirectory=string.Empty;

            public static string BinDirectory
            {
                get
                {
                    if(string.IsNullOrEmpty(_BinDirectory))
                        _BinDirectory=System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase).Replace(@"file:\", "");
                    return _BinDirectory;
                }
            }

            public static string DefinitionFiles
            {
                get
                {
                    // Relative parts use backslashes, so with BinDirectory "C:\app\bin" this is
                    // "C:\app\bin\richchart\chart", and Def_Styles below becomes
                    // "C:\app\bin\richchart\chart\element".
                    return Path.Combine(BinDirectory, @"richchart\chart");
                }
            }

            public static string Def_Styles
            {
                get
                {
                    return Path.Combine(DefinitionFiles, "element");
                }
            }
            public static string Def_Axes
            {
                get
                {
                    return Path.Combine(DefinitionFiles, "frame");
                }
            }
            public static string Def_Animations
            {
                get
                {
                    return Path.Combine(DefinitionFiles, "plugin");
                }
            }
            public static string Def_StartTemplate
            {
                get
                {
                    return Path.Combine(DefinitionFiles, "StartTemplate.rcp");
                }
            }

            /// <summary>
            /// The image tree sits beside the definition tree under richchart, and the series and
            /// axis style folders nest one level under their type folders, e.g.
            /// "...\images\seriestypes\styles".
            /// </summary>
            public static string Images
            {
                get
                {
                    return Path.Combine(BinDirectory, @"richchart\images");
                }
            }
            public static string Img_SeriesTypes
            {
                get
                {
                    return Path.Combine(Images, "seriestypes");
                }
            }
            public static string Img_SeriesStyles
            {
                get
                {
                    return Path.Combine(Img_SeriesTypes, "styles");
                }
            }
            public static string Img_AxesTypes
            {
                get
                {
                    return Path.Combine(Images, "axistypes");
                }
            }
            public static string Img_AxesStyles
            {
                get
                {
                    return Path.Combine(Img_AxesTypes, "styles");
                }
            }
            public static string Img_Static
            {
                get
                {
                    return Path.Combine(Images, "static");
                }
            }
            public static string Ico_Animation
            {
                get
                {
                    return Path.Combine(Img_Static, "icon_animation.png");
                }
            }

            /// <summary>
            /// The XML catalogs all live directly in DefinitionFiles, not in the element, frame or
            /// plugin subfolders.
            /// </summary>
            public static string Xml_SeriesTypes
            {
                get
                {
                    return Path.Combine(DefinitionFiles, @"SeriesTypes.xml");
                }
            }

            public static string Xml_SeriesStyles
            {
                get
                {
                    return Path.Combine(DefinitionFiles, "SeriesStyles.xml");
                }
            }

            public static string Xml_AxesStyles
            {
                get
                {
                    return Path.Combine(DefinitionFiles, "AxesStyles.xml");
                }
            }
            public static string Xml_Animations
            {
                get
                {
                    return Path.Combine(DefinitionFiles, "Animations.xml");
                }
            }
            public static string Xml_AxesTypes
            {
                get
                {
                    return Path.Combine(DefinitionFiles, "AxesTypes.xml");
                }
            }
            public static string Xml_Keywords
            {
                get
                {
                    return Path.Combine(DefinitionFiles, "Keywords.xml");
                }
            }
        #endregion

    }
}
