/*
 * Builds and caches the chart catalogues (series types and styles, axes types and styles,
 * animations, keywords) and turns style keywords into filter lists. Each public list property
 * loads lazily on first read. If its XML cache file is missing, it builds the list from enum
 * values, hard-coded defaults or parsed .cml definition files, then writes the cache. Later runs
 * read the list back from that cache instead. The .cml loaders pull RegistryType elements out of
 * each file and map their category and metatype attributes onto enum values; AxesDisplayItem wraps
 * an axes display value for list display and comparison.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RichChart;
using System.Xml.Serialization;
using System.IO;
using System.Xml;
using System.Xml.XPath;

namespace Belnotro.DesignCenter.View.Charting
{
    /// <summary>
    /// Static holder for the chart lists; every list is built once per process and then served from
    /// its backing field, so changes on disk are only picked up if the field is still null.
    /// </summary>
    public static class ChartManager
    {
        #region variables

        /// <summary>
        /// Backing fields stay null until the matching property is first read; null is the "not yet
        /// loaded" marker each getter tests.
        /// </summary>
        private static List<SeriesType> _SeriesTypes;
        private static List<SeriesStyle> _SeriesStyles;
        private static List<AxesType> _AxesTypes;
        private static List<AxesStyle> _AxesStyles;
        private static List<Animation> _Animations;
        private static List<string> _SeriesKeywords;
        /// <summary>
        /// The first read fills the list with one SeriesType per SeriesTypeEnum value and saves it,
        /// or reloads a saved list. Once a cache file exists, its contents win over the enum, so
        /// new enum values only appear after the file is deleted.
        /// </summary>
        public static List<SeriesType> SeriesTypes
        {
            get
            {
                if (_SeriesTypes == null)
                {
                    _SeriesTypes = new List<SeriesType>();
                    if (!File.Exists(ChartPaths.Xml_SeriesTypes))
                    {
                        foreach (SeriesTypeEnum type in Enum.GetValues(typeof(SeriesTypeEnum)))
                        {
                            _SeriesTypes.Add(new SeriesType(type));
                        }
                        Serialize(_SeriesTypes, ChartPaths.Xml_SeriesTypes);
                    }
                    else
                    {
                        // The empty list passed in only supplies the runtime type for the
                        // serializer; the deserialized list replaces it.
                        _SeriesTypes = (List<SeriesType>)Deserialize(_SeriesTypes, ChartPaths.Xml_SeriesTypes);
                    }
                }
                return _SeriesTypes;
            }
        }
        /// <summary>
        /// On a cache miss, the styles are parsed from the .cml files, sorted by sort order, and
        /// written out. On a cache hit, the saved list is used as is and the .cml files are not
        /// read.
        /// </summary>
        public static List<SeriesStyle> SeriesStyles
        {
            get
            {
                if (_SeriesStyles == null)
                {
                    // LoadSeriesStyles appends to this field rather than creating its own list, so
                    // it must be initialised here before the call.
                    _SeriesStyles = new List<SeriesStyle>();
                    if (!File.Exists(ChartPaths.Xml_SeriesStyles))
                    {
                        LoadSeriesStyles();
                        Serialize(_SeriesStyles, ChartPaths.Xml_SeriesStyles);
                    }
                    else
                    {
                        _SeriesStyles = (List<SeriesStyle>)Deserialize(_SeriesStyles, ChartPaths.Xml_SeriesStyles);
                    }
                }
                return _SeriesStyles;
            }
        }
        /// <summary>
        /// Same lazy pattern as SeriesTypes: one AxesType per AxesTypeEnum value on first build,
        /// otherwise the cached XML.
        /// </summary>
        public static List<AxesType> AxesTypes
        {
            get
            {
                if (_AxesTypes == null)
                {
                    _AxesTypes = new List<AxesType>();
                    if (!File.Exists(ChartPaths.Xml_AxesTypes))
                    {
                        foreach (AxesTypeEnum type in Enum.GetValues(typeof(AxesTypeEnum)))
                        {
                            _AxesTypes.Add(new AxesType(type));
                        }
                        Serialize(_AxesTypes, ChartPaths.Xml_AxesTypes);
                    }
                    else
                    {
                        _AxesTypes = (List<AxesType>)Deserialize(_AxesTypes, ChartPaths.Xml_AxesTypes);
                    }
                }
                return _AxesTypes;
            }
        }
        /// <summary>
        /// On first build the styles come from the .cml files in the axes folder, sorted by name.
        /// After that they come from the cache file.
        /// </summary>
        public static List<AxesStyle> AxesStyles
        {
            get
            {
                if (_AxesStyles == null)
                {
                    _AxesStyles = new List<AxesStyle>();
                    if (!File.Exists(ChartPaths.Xml_AxesStyles))
                    {
                        // LoadAxesStyles assigns a fresh list to _AxesStyles itself, so the empty
                        // list created just above is discarded.
                        LoadAxesStyles();
                        Serialize(_AxesStyles, ChartPaths.Xml_AxesStyles);
                    }
                    else
                    {
                        _AxesStyles = (List<AxesStyle>)Deserialize(_AxesStyles, ChartPaths.Xml_AxesStyles);
                    }
                }
                return _AxesStyles;
            }
        }
        /// <summary>
        /// Animations are read from the .cml files in the animations folder on first build. On
        /// later runs they come from the cached XML.
        /// </summary>
        public static List<Animation> Animations
        {
            get
            {
                if (_Animations == null)
                {
                    _Animations = new List<Animation>();
                    if (!File.Exists(ChartPaths.Xml_Animations))
                    {
                        LoadAnimations();
                        Serialize(_Animations, ChartPaths.Xml_Animations);
                    }
                    else
                    {
                        _Animations = (List<Animation>)Deserialize(_Animations, ChartPaths.Xml_Animations);
                    }
                }
                return _Animations;
            }
        }
        private static string _StartTemplate = string.Empty;
        /// <summary>
        /// Falls back to the default template path whenever the field is null or empty; with no
        /// setter shown, the default is always what is returned.
        /// </summary>
        public static string StartTemplate
        {
            get
            {
                if (string.IsNullOrEmpty(_StartTemplate))
                {
                    _StartTemplate = ChartPaths.Def_StartTemplate;
                }
                return _StartTemplate;
            }
        } 
        /// <summary>
        /// Without a cache file, the list is seeded with five fixed keywords, "All" first, and
        /// saved. Otherwise it is read from the keywords XML.
        /// </summary>
        public static List<string> SeriesKeywords {
            get {
                if (_SeriesKeywords == null)
                {
                    _SeriesKeywords = new List<string>();
                    if (!File.Exists(ChartPaths.Xml_Keywords))
                    {
                        _SeriesKeywords.Add("All");
                        _SeriesKeywords.Add("3D");
                        _SeriesKeywords.Add("Shaded");
                        _SeriesKeywords.Add("Classic");
                        _SeriesKeywords.Add("Scatter");
                        Serialize(_SeriesKeywords, ChartPaths.Xml_Keywords);
                    }
                    else
                    {
                        _SeriesKeywords = (List<string>)Deserialize(_SeriesKeywords, ChartPaths.Xml_Keywords);
                    }
                }            
                return _SeriesKeywords; }
        }
        #endregion variables

        #region methods

        /// <summary>
        /// Writes obj to path as XML, creating or overwriting the file. Mapping is by the object's
        /// runtime type, so a List of T becomes an ArrayOf-style root element.
        /// </summary>
        private static void Serialize(object obj, string path)
        {
            XmlSerializer serializer = new XmlSerializer(obj.GetType());
            XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
            // Registering only the empty prefix stops XmlSerializer from adding its default xsi
            // and xsd namespace declarations to the root element.
            ns.Add("", "");
            using (StreamWriter writer = new StreamWriter(path))
            {
                try
                {
                    serializer.Serialize(writer, obj, ns);
                }
                catch(Exception e)
                {
                    // XmlSerializer reports failures as an InvalidOperationException whose inner
                    // exception holds the real cause. Only that inner message is passed on, and
                    // the stack trace is dropped.
                    throw new Exception(e.InnerException.Message);
                }
            }
        }
        /// <summary>
        /// obj is used only for its type; the method returns a new instance read from the file, and
        /// the caller must cast it back.
        /// </summary>
        private static object Deserialize(object obj, string path)
        {
            XmlSerializer serializer = new XmlSerializer(obj.GetType());

            using (StreamReader reader = new StreamReader(path))
            {
                obj = serializer.Deserialize(reader);
            }
            return obj;
        }
        /// <summary>
        /// Parses each *.cml file in the styles folder into SeriesStyle entries appended to
        /// _SeriesStyles, then sorts the whole list by SortOrder. It reads attributes directly, so
        /// a file without "&lt;Registry", or a RegistryType missing name, category, metatype,
        /// keywords or description, makes the load throw.
        /// </summary>
        private static void LoadSeriesStyles()
        {
            string dir = ChartPaths.Def_Styles;
            DirectoryInfo di = new DirectoryInfo(dir);
            if (di != null)
            {
                // get the files for each folder
                FileInfo[] fi = di.GetFiles("*.cml");

                foreach (FileInfo f in fi)
                {
                    string s = string.Empty;
                    using (StreamReader sr = new StreamReader(f.FullName))
                    {
                        s = sr.ReadToEnd();
                    }

                    // get the three D angle and depth
                    string d = s;
                    int angle = 0;
                    int depth = 0;
                    // Uses the first "threeD" occurrence in the raw text, and the value applies to
                    // every style in the file. Example: threeD="20,30" followed by a space becomes
                    // threeD=20,30, then 20,30, giving angle 20 and depth 30. A space must follow
                    // the value somewhere later in the text.
                    if (d.Contains("threeD"))
                    {
                        d = d.Substring(d.IndexOf("threeD")).Trim();
                        d = d.Substring(0, d.IndexOf(" "));
                        d = d.Replace("\"", "");
                        string[] info = d.Split('=');
                        d = info[info.Length - 1];
                        info = d.Split(',');
                        angle = System.Convert.ToInt32(info[0]);
                        depth = System.Convert.ToInt32(info[1]);
                    }

                    // Everything before the first "<Registry" is dropped, such as any header text,
                    // so the string loads as an XML document rooted at the Registry element.
                    int p = s.IndexOf("<Registry");
                    s = s.Substring(p);
                    StringReader stringReader = new StringReader(s);
                    XmlDocument xmlDocument = new XmlDocument();
                    // With no resolver, external DTDs and entities referenced by the file are not
                    // fetched.
                    xmlDocument.XmlResolver = null;
                    xmlDocument.Load(stringReader);
                    XmlNode xmlRoot = xmlDocument.DocumentElement;
                    // Only RegistryType elements that are direct children of the root are
                    // selected; deeper ones are ignored.
                    XmlNodeList registryTypes = xmlRoot.SelectNodes("RegistryType");

                    foreach (XmlNode registryType in registryTypes)
                    {
                        SeriesStyle style = new SeriesStyle();
                        style.Source = f.Name;

                        // name
                        style.Name = registryType.Attributes["name"].Value;

                        // type
                        string category = registryType.Attributes["category"].Value;

                        // sub types
                        string[] metatype = registryType.Attributes["metatype"].Value.Split(',');

                        // orientation
                        string orientation = registryType.Attributes["orientation"] != null ? registryType.Attributes["orientation"].Value : string.Empty;

                        // keywords

                        string[] keywords = registryType.Attributes["keywords"].Value.Split(',');
                        // Keywords are split on commas without trimming and stored normalised, so
                        // "3d" becomes "3D" and "shaded" becomes "Shaded".
                        foreach(string keyword in keywords){
                            string o = FixKeyword(keyword);
                            style.Keywords.Add(o);
                        }
                            
                            
                        // description
                        style.Description = registryType.Attributes["description"].Value;

                        //sort order
                        style.SortOrder = registryType.Attributes["sortOrder"] != null ? int.Parse(registryType.Attributes["sortOrder"].Value) : 0;

                        // three d angle
                        style.ThreeDAngle = angle;

                        // three d depth
                        style.ThreeDDepth = depth;

                        // orientation
                        style.Orientation = orientation.Equals("v") ? OrientationEnum.rcOrientationVTrans : OrientationEnum.rcOrientationNormal;

                        // sort out the type
                        foreach (SeriesTypeEnum type in Enum.GetValues(typeof(SeriesTypeEnum)))
                        {
                            // Enum names are compared in lower case with underscores read as
                            // spaces. A category "a b" matches a member named A_B. If nothing
                            // matches, Type keeps its default value; if several match, the last
                            // one wins.
                            if (category.ToLower().Equals(type.ToString("G").ToLower().Replace("_", " ")))
                            {
                                style.Type = type;
                            }
                        }

                        // sort out the sub types
                        style.SubTypes = new List<SubTypeEnum>();
                        // Metatype tokens are matched exactly as split, so a token with
                        // surrounding spaces or unknown text is ignored. The Contains checks keep
                        // each subtype once even if a token repeats.
                        foreach (string mtype in metatype)
                        {
                            switch (mtype)
                            {
                                case "cluster":
                                    if (!style.SubTypes.Contains(SubTypeEnum.rcClustered))
                                    {
                                        style.SubTypes.Add(SubTypeEnum.rcClustered);
                                    }
                                    break;
                                case "stacked":
                                    if (!style.SubTypes.Contains(SubTypeEnum.rcStacked))
                                    {
                                        style.SubTypes.Add(SubTypeEnum.rcStacked);
                                    }
                                    break;
                                case "stacked%":
                                    if (!style.SubTypes.Contains(SubTypeEnum.rcPercentStacked))
                                    {
                                        style.SubTypes.Add(SubTypeEnum.rcPercentStacked);
                                    }
                                    break;
                                case "pie":
                                    if (!style.SubTypes.Contains(SubTypeEnum.rcPie))
                                    {
                                        style.SubTypes.Add(SubTypeEnum.rcPie);
                                    }
                                    break;
                            }
                        }

                        // add the style
                        if (!_SeriesStyles.Contains(style))
                        {
                            // Duplicates are judged by SeriesStyle's own equality, so what counts
                            // as "already present" depends on that type.
                            _SeriesStyles.Add(style);
                        }
                    }
                }

                // sort the styles based on sort order
                _SeriesStyles.Sort(delegate(SeriesStyle s1, SeriesStyle s2)
                {
                    // List.Sort is not stable, so styles that share a SortOrder (including the
                    // default 0) may come out in any relative order.
                    return s1.SortOrder.CompareTo(s2.SortOrder);
                });
            }
        }

        /// <summary>
        /// Rebuilds _AxesStyles from the *.cml files in the axes folder with the same Registry
        /// parsing as the series styles. It skips the threeD, keyword and orientation handling, and
        /// finally orders the list alphabetically by Name.
        /// </summary>
        private static void LoadAxesStyles()
        {
            _AxesStyles = new List<AxesStyle>();

            string dir = ChartPaths.Def_Axes;
            DirectoryInfo di = new DirectoryInfo(dir);
            if (di != null)
            {
                // get the files for each folder
                FileInfo[] fi = di.GetFiles("*.cml");

                if (fi != null)
                {
                    foreach (FileInfo f in fi)
                    {
                        string s = string.Empty;
                        using (StreamReader sr = new StreamReader(f.FullName))
                        {
                            s = sr.ReadToEnd();
                        }

                        int p = s.IndexOf("<Registry");
                        s = s.Substring(p);
                        StringReader stringReader = new StringReader(s);
                        XmlDocument xmlDocument = new XmlDocument();
                        xmlDocument.XmlResolver = null;
                        xmlDocument.Load(stringReader);
                        XmlNode xmlRoot = xmlDocument.DocumentElement;
                        XmlNodeList registryTypes = xmlRoot.SelectNodes("RegistryType");

                        foreach (XmlNode registryType in registryTypes)
                        {
                            // name
                            string name = registryType.Attributes["name"].Value;

                            // type
                            string category = registryType.Attributes["category"].Value;

                            // sub types
                            string[] metatype = registryType.Attributes["metatype"].Value.Split(',');

                            AxesStyle style = new AxesStyle();
                            style.Name = name;
                            style.Source = f.Name;

                            // sort out the axestype
                            foreach (AxesTypeEnum type in Enum.GetValues(typeof(AxesTypeEnum)))
                            {
                                // Same category-to-enum matching as the series types: lower case,
                                // underscores read as spaces, last match kept, default value if
                                // none.
                                if (category.ToLower().Equals(type.ToString("G").ToLower().Replace("_", " ")))
                                {
                                    style.Type = type;
                                }
                            }

                            // sort out the sub types
                            foreach (string mtype in metatype)
                            {
                                // Subtypes are added to the list already held by the new
                                // AxesStyle, so that list must exist once the constructor returns.
                                switch (mtype)
                                {
                                    case "cluster":
                                        if (!style.SubTypes.Contains(SubTypeEnum.rcClustered))
                                        {
                                            style.SubTypes.Add(SubTypeEnum.rcClustered);
                                        }
                                        break;
                                    case "stacked":
                                        if (!style.SubTypes.Contains(SubTypeEnum.rcStacked))
                                        {
                                            style.SubTypes.Add(SubTypeEnum.rcStacked);
                                        }
                                        break;
                                    case "stacked%":
                                        if (!style.SubTypes.Contains(SubTypeEnum.rcPercentStacked))
                                        {
                                            style.SubTypes.Add(SubTypeEnum.rcPercentStacked);
                                        }
                                        break;
                                    case "pie":
                                        if (!style.SubTypes.Contains(SubTypeEnum.rcPie))
                                        {
                                            style.SubTypes.Add(SubTypeEnum.rcPie);
                                        }
                                        break;
                                }
                            }

                            // add the style
                            _AxesStyles.Add(style);
                        }
                    }
                }
                // sort the styles based on name
                _AxesStyles.Sort(delegate(AxesStyle s1, AxesStyle s2)
                {
                    // Uses string.CompareTo, which is culture-sensitive, and throws if a Name is
                    // null.
                    return s1.Name.CompareTo(s2.Name);
                });
            }
        }
        /// <summary>
        /// Rebuilds _Animations with one Animation per RegistryType in each *.cml file of the
        /// animations folder. The element's name is used as the animation name and the file name as
        /// its description; no sorting is applied.
        /// </summary>
        private static void LoadAnimations()
        {
            _Animations = new List<Animation>();

            string dir = ChartPaths.Def_Animations;
            DirectoryInfo di = new DirectoryInfo(dir);
            if (di != null)
            {
                // get the files for each folder
                FileInfo[] fi = di.GetFiles("*.cml");

                if (fi != null)
                {
                    foreach (FileInfo f in fi)
                    {
                        string s = string.Empty;
                        using (StreamReader sr = new StreamReader(f.FullName))
                        {
                            s = sr.ReadToEnd();
                        }

                        int p = s.IndexOf("<Registry");
                        s = s.Substring(p);
                        StringReader stringReader = new StringReader(s);
                        XmlDocument xmlDocument = new XmlDocument();
                        xmlDocument.XmlResolver = null;
                        xmlDocument.Load(stringReader);
                        XmlNode xmlRoot = xmlDocument.DocumentElement;
                        XmlNodeList registryTypes = xmlRoot.SelectNodes("RegistryType");

                        foreach (XmlNode registryType in registryTypes)
                        {
                            // name
                            string name = registryType.Attributes["name"].Value;

                            string description = f.Name;
                            _Animations.Add(new Animation(name, description));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Normalises a keyword for display: exactly "3d" becomes "3D", and anything else only has
        /// its first character upper-cased, so "classic" becomes "Classic" and "3D" is unchanged.
        /// The input must have at least one character.
        /// </summary>
        public static string FixKeyword(string keyword) {
            // all the keywords process
            string newKeyword = keyword;
            if (newKeyword.Equals("3d"))
            {
                newKeyword = "3D";
            }
            else
            {
                char[] k = newKeyword.ToCharArray();
                k[0] = System.Char.ToUpper(k[0]);
                newKeyword = new string(k);
            }
            return newKeyword;
        }
        /// <summary>
        /// Collects the distinct normalised keywords of all given styles in first-seen order and
        /// puts "All" in front. With styles tagged "shaded,3d" and "3d", the result is All, Shaded,
        /// 3D; an empty list yields only All.
        /// </summary>
        public static List<string> GetKeywords(List<SeriesStyle> styles){
            
            List<string> keywords = new List<string>();

            string fixedKeyword;
            foreach (SeriesStyle style in styles)
            {
                foreach (string keyword in style.Keywords)
                {
                    fixedKeyword = FixKeyword(keyword);
                    if (!keywords.Contains(fixedKeyword))
                    {
                        keywords.Add(fixedKeyword);
                    }
                } 
            }

            keywords.Insert(0, "All");

            return keywords;
        }
        /// <summary>
        /// Like the other overload, but only styles whose SubTypes include the given subtype add
        /// keywords. If none qualify, the result is just All.
        /// </summary>
        public static List<string> GetKeywords(List<SeriesStyle> styles, SubTypeEnum subtype)
        {

            List<string> keywords = new List<string>();

            string fixedKeyword;
            foreach (SeriesStyle style in styles)
            {
                foreach (string keyword in style.Keywords)
                {
                    // The subtype test depends only on the style, not the keyword, so a style
                    // either adds all of its keywords or none of them.
                    if (style.SubTypes.Contains(subtype))
                    {
                        fixedKeyword = FixKeyword(keyword);
                        if (!keywords.Contains(fixedKeyword))
                        {
                            keywords.Add(fixedKeyword);
                        }
                    }
                }
            }

            keywords.Insert(0, "All");

            return keywords;
        }

        #endregion methods


    }
    /// <summary>
    /// Wraps one AxesDisplayEnum value so it can sit in a list, shown by a short name and compared
    /// by value.
    /// </summary>
    public class AxesDisplayItem
    {
        public AxesDisplayEnum Display;
        public AxesDisplayItem(AxesDisplayEnum display) {
            Display = display;
        }
        /// <summary>
        /// Two items are equal when they hold the same Display value; any other object type, or
        /// null, is unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            AxesDisplayItem other = obj as AxesDisplayItem;
            if (other == null)
            {
                return false;
            }
            else
            {
                if (Display == other.Display)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        public override string ToString()
        {
            // The "G" format yields the enum member name, and the shared prefix is stripped. A
            // member rcAxesDisplayBoth would show as "Both".
            return Display.ToString("G").Replace("rcAxesDisplay", "");
        }
    }
}
