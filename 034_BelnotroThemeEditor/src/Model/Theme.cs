/*
 * Holds the theme settings saved through XmlSerializer: button skins, corner layouts, background,
 * logo, text settings, colours, spacing and border skins. Images are not serialized directly;
 * DisplayItem and BorderSkin store them in CurrentTheme.Images under a file name built from their
 * Name and write only that file name as an attribute. Name itself is ignored by the serializer, so
 * the Theme setters and constructors restore it. Button skins are kept as a dictionary keyed by
 * name but exchanged with XML as a list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;
using Belnotro.ThemeEditor.Model;
using ICSharpCode.SharpZipLib.Zip;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Belnotro.ThemeEditor.Model
{
    public class Theme
    {
        /// <summary>
        /// Reading this first moves any skins collected in the list into the dictionary, so skins
        /// added through Buttons are not lost.
        /// </summary>
        [XmlIgnore]
        public Dictionary<string, ButtonSkin> ButtonSkins
        {
            get
            {
                if (buttons.Count > 0)
                    Buttons = buttons;
                return buttonSkins;
            }
            set
            {
                buttonSkins = value;
                buttons.Clear();
            }
        }

        Dictionary<string,ButtonSkin> buttonSkins = new Dictionary<string,ButtonSkin>();

        List<ButtonSkin> buttons = new List<ButtonSkin>();
        public List<ButtonSkin> Buttons
        {
            get
            {
                // While the dictionary is empty the backing list itself is returned, so items
                // added to it, as a serializer filling a list does, are kept and later moved into
                // the dictionary by ButtonSkins.
                if (buttonSkins.Count == 0)
                    return buttons;

                // Otherwise a copy of the dictionary values is returned, so adding to it changes
                // nothing.
                return new List<ButtonSkin>(buttonSkins.Values);
            }
            set
            {
                buttonSkins.Clear();
                // Skins sharing a Name overwrite each other, and the last one wins.
                foreach (var b in value)
                    buttonSkins[b.Name] = b;
                buttons.Clear();
            }
        }

        public ButtonStyle ButtonStyle;
        public DisplayItem Logo;
        public FontInfo MasterFont;

        /// <summary>
        /// Each corner is keyed by combining two AnchorStyles flags; the four properties below are
        /// what gets serialized.
        /// </summary>
        [XmlIgnore]
        public Dictionary<AnchorStyles, List<string>> Layouts = new Dictionary<AnchorStyles, List<string>>();

        #region position layouts
        public List<string> TopLeft
        {
            get
            {
                // Creates an empty list on first read so callers and the serializer always get a
                // list to add to.
                if (!Layouts.ContainsKey(AnchorStyles.Top | AnchorStyles.Left))
                    Layouts[AnchorStyles.Top | AnchorStyles.Left] = new List<string>();

                return Layouts[AnchorStyles.Top | AnchorStyles.Left];
            }
            set
            {
                Layouts[AnchorStyles.Top | AnchorStyles.Left] = value;
            }
        }

        public List<string> TopRight
        {
            get
            {
                if (!Layouts.ContainsKey(AnchorStyles.Top | AnchorStyles.Right))
                    Layouts[AnchorStyles.Top | AnchorStyles.Right] = new List<string>();

                return Layouts[AnchorStyles.Top | AnchorStyles.Right];
            }
            set
            {
                Layouts[AnchorStyles.Top | AnchorStyles.Right] = value;
            }
        }

        public List<string> BottomRight
        {
            get
            {
                if (!Layouts.ContainsKey(AnchorStyles.Bottom | AnchorStyles.Right))
                    Layouts[AnchorStyles.Bottom | AnchorStyles.Right] = new List<string>();

                return Layouts[AnchorStyles.Bottom | AnchorStyles.Right];
            }
            set
            {
                Layouts[AnchorStyles.Bottom | AnchorStyles.Right] = value;
            }
        }

        public List<string> BottomLeft
        {
            get
            {
                if (!Layouts.ContainsKey(AnchorStyles.Bottom | AnchorStyles.Left))
                    Layouts[AnchorStyles.Bottom | AnchorStyles.Left] = new List<string>();

                return Layouts[AnchorStyles.Bottom | AnchorStyles.Left];
            }
            set
            {
                Layouts[AnchorStyles.Bottom | AnchorStyles.Left] = value;
            }
        }
        #endregion

        #region Background
        Background background = new Background("background");
        /// <summary>
        /// Name is forced back on assignment because it is not serialized and decides the image
        /// file name.
        /// </summary>
        public Background Background { get { return background; } 
            set
            { background = value;
            background.Name = "background";
            }
        }
        #endregion

        #region Instruction text controls
        public Title Title = new Title();
        public Captions Captions = new Captions();
        #endregion

        #region colors
        /// <summary>
        /// Colours are stored as ARGB integers so they fit in XML attributes.
        /// </summary>
        [XmlAttribute]
        public int Color1 = Color.White.ToArgb();
        [XmlAttribute]
        public int Color2 = Color.Black.ToArgb();
        [XmlAttribute]
        public int Color3 = Color.Blue.ToArgb();
        #endregion

        public int Padding = 3;
        public int Spacing = 3;

        #region border skins

        public string SkinSwf;

        BorderSkin _templateBorder = new BorderSkin("TemplateBorder");
        /// <summary>
        /// As with Background, the fixed name keeps the image file name TemplateBorder.png.
        /// </summary>
        public BorderSkin TemplateBorder { get { return _templateBorder; }
            set { _templateBorder = value; _templateBorder.Name = "TemplateBorder";
            }
        }

        BorderSkin _templateMask = new BorderSkin("TemplateMask");
        public BorderSkin TemplateMask { get { return _templateMask; }
            set { _templateMask = value; _templateMask.Name = "TemplateMask"; }
        }


        

        #endregion

        /// <summary>
        /// Allocates the fonts and names the logo, whose image is then stored as Logo.png.
        /// </summary>
        public Theme()
        {
            MasterFont = new FontInfo();
            Logo = new DisplayItem("Logo");
            Title.SubtitleFont = new FontInfo();
            Title.TitleFont = new FontInfo();
        }
    }

    public class DisplayItem
    {
        private Swf _swf;

        [XmlIgnore]
        public string Name;
        public DisplayItemType  Type;

        public DisplayItem(string name)
        {
            Name = name;
        }

        public DisplayItem()
        {
        }

        /// <summary>
        /// Passes this item's Name to the assigned Swf so both use the same name.
        /// </summary>
        public Swf Swf
        {
            get { return _swf; }
            set { _swf = value;
            if (value!=null)
                _swf.Name = Name;
            }
        }

        string filename;

        [XmlIgnore]
        public Image Image
        {
            get { 
                // The image is looked up by file name in CurrentTheme.Images rather than held on
                // the item.
                if (filename !=null)
                return CurrentTheme.Images[filename];
                return null;
            }

            set
            {
                // Assigning, even null, sets the file name from Name, e.g. Logo.png, and stores
                // the value under it.
                filename = Name + ".png";
                CurrentTheme.Images[filename] = value;
            }
        }

        /// <summary>
        /// The file name is written only when an image exists, and a null return leaves the
        /// attribute out of the XML. On reading, only the name is stored, and the image is found
        /// later through CurrentTheme.Images.
        /// </summary>
        [XmlAttribute("FileName")]
        public string _XMLFileName
        {
            get { 
                if (Image != null)
                    return filename;
                return null;
            }

            set
            {
                filename = value;
            }
        }


    }

    public class BorderSkin
    {
        public Scale9 Scale9;
        public Scale9 Border;
        [XmlIgnore]
        public string Name;

        string filename;

        /// <summary>
        /// Same storage scheme as DisplayItem.Image, keyed by Name plus .png.
        /// </summary>
        [XmlIgnore]
        public Image Image
        {
            get
            {
                if (filename != null)
                    return CurrentTheme.Images[filename];
                return null;
            }

            set
            {
                filename = Name + ".png";
                CurrentTheme.Images[filename] = value;
            }
        }


        [XmlAttribute]
        public string FileName
        {
            get
            {
                if (Image != null)
                    return filename;
                return null;
            }

            set
            {
                filename = value;
            }
        }


        /// <summary>
        /// Chains to the parameterless constructor first so both Scale9 values exist before the
        /// name is set.
        /// </summary>
        public BorderSkin(string name)
        :this()
        {
            Name = name;
        }

        /// <summary>
        /// Used by the serializer, which needs a parameterless constructor; Name stays unset until
        /// the owning Theme assigns it.
        /// </summary>
        public BorderSkin()
        {
            Scale9 = new Scale9();
            Border = new Scale9();
        }
    }
}
