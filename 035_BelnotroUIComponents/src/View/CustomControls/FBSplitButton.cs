/*
 * Draws a flat Windows Forms button with a top strip and text below it; while the split is shown,
 * a narrow arrow area at the right of the strip opens a context menu. InitDefaultSplitImages
 * renders one bitmap per visual state (normal, focused, hover, clicked, drop-down, disabled) into
 * an ImageList keyed by the state-name properties, and stores the hit-test rectangles, image
 * position and text area. Mouse, click and enable handlers set _CurrentMode to one of those keys
 * and invalidate. OnPaint then layers the matching bitmap, a state-specific foreground image and
 * truncated text. OnCreateControl does the first build, and most appearance setters rebuild, so
 * sizes and colours must be in place before a rebuild for the next paint to match them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

using Belnotro.UIComponents.View.CustomControls.Draw;

namespace Belnotro.UIComponents.View.CustomControls
{
    /// <summary>
    /// Draws its own look only while FlatStyle is Flat and a background ImageList is present; in
    /// every other case it falls back to ordinary Button painting.
    /// </summary>
    public class FBSplitButton : Button
    {
        /// <summary>
        /// Holds the ImageList key of the state bitmap OnPaint draws; it is compared by string with
        /// the six state-name fields, so it only finds a bitmap while those names match the keys
        /// used at the last rebuild.
        /// </summary>
        private string _CurrentMode = "Normal";
        /// <summary>
        /// Client-coordinate area that MouseInSplit and PointInSplit test; only a rebuild with the
        /// split shown and AlwaysDropDown false assigns it, and it is empty until then.
        /// </summary>
        private RectangleF _SplitBounds;
        /// <summary>
        /// Bounds of the whole combined outline path, so when the split is shown it covers the
        /// arrow area as well as the button part.
        /// </summary>
        private RectangleF _ButtonBounds;
        /// <summary>
        /// Top-left point where every foreground image is drawn; it is recomputed only during a
        /// rebuild while Image is set, so a later Image change keeps the old spot until the next
        /// rebuild.
        /// </summary>
        private Point _ImageLocation;
        /// <summary>
        /// Lower piece painted below the strip while in drop-down mode; its height is the control
        /// height minus the strip height.
        /// </summary>
        private Image _DropDownImageBottom;
        /// <summary>
        /// The ImageList produced by the latest rebuild; each rebuild replaces it with a new list.
        /// </summary>
        private ImageList _DefaultBackgroundImages;

        /// <summary>
        /// True while no custom BackgroundImages list is assigned; only then does a rebuild copy
        /// the generated list into _BackgroundImages.
        /// </summary>
        private bool _DefaultBackground = true;
        private int _TextLeftPadding = 1;
        private int _TextTopPadding = 0;
        /// <summary>
        /// Added to the menu position each time it opens, so changing it needs no rebuild; the
        /// default -10 places the menu ten pixels left of the control's left edge.
        /// </summary>
        private int _MenuStripXOffset = -10;
        private int _MenuStripYOffset = 0;
        private int _BorderSize = 1;
        private Color _BorderColor = Color.Gray;
        private Color _DownColor = SystemColors.ControlLight;
        private Color _HoverColor = SystemColors.Control;
        private Color _HoverGradient = SystemColors.Control;
        private StringFormat _textFormat = new StringFormat();
        private Rectangle _textRectangle = new Rectangle();
        private bool _DoubleClickedEnabled = false;
        private bool _AlwaysDropDown = false;
        private bool _AlwaysHoverChange = false;
        private bool _CalculateSplitRect = false;
        private bool _ShowSplit = true;
        private bool _FillSplitHeight = true;
        private ImageList _BackgroundImages;
        /// <summary>
        /// Height of the strip that the state bitmaps cover; a value of zero or less makes a
        /// rebuild use the control height instead.
        /// </summary>
        private int _SplitHeight = 36;
        private int _SplitWidth = 20;
        private int _ShapeSize = 10;
        private int _Radius = 8;
        private AlignStyles _VerticalAlign = AlignStyles.Bottom;
        /// <summary>
        /// Keys under which the six state bitmaps are stored and looked up; a rebuild resets any of
        /// them that is null or empty to its default text.
        /// </summary>
        private string _NormalImage = "Normal";
        private string _FocusedImage = "Focused";
        private string _HoverImage = "Hover";
        private string _ClickedImage = "Clicked";
        private string _DropDownImage = "DropDown";
        private string _DisabledImage = "Disabled";


        /// <summary>
        /// _isClicked is true while the left button is held and _isOver while the pointer is
        /// inside; OnPaint checks them in that order to pick the foreground image.
        /// </summary>
        private bool _isClicked;
        private bool _isOver;
        /// <summary>
        /// Directly assigned state images; each takes precedence over its key counterpart below.
        /// </summary>
        private Image _imageDown;
        private Image _imageOver;
        private Image _imageActive;
        private Image _imageInactive;
        /// <summary>
        /// Keys into the Button's ImageList, used only while the matching direct image is null.
        /// </summary>
        private string _imageDownKey = null;
        private string _imageOverKey = null;
        private string _imageActiveKey = null;
        private string _imageInactiveKey = null;

        /// <summary>
        /// Backing store for the overridden ContextMenuStrip property; every menu check in this
        /// class reads this field.
        /// </summary>
        private ContextMenuStrip contextMenuStrip;

        private IContainer components;

        /// <summary>
        /// Raised from OnClick in place of Click when the pointer is in the split area,
        /// AlwaysDropDown is false and ShowSplit is true.
        /// </summary>
        [Browsable(true),
        Category("Action"),
        Description("Occurs when the split part of the SplitButton is clicked.")]

        public event EventHandler SplitButtonClick;

        /// <summary>
        /// Raised from OnDoubleClick only while DoubleClickedEnabled is true, under the same
        /// split-area conditions as SplitButtonClick.
        /// </summary>
        [Browsable(true),
        Category("Action"),
        Description("Occurs when the split part of the SplitButton is clicked.")]

        public event EventHandler SplitButtonDoubleClick;

        /// <summary>
        /// Image drawn while the left button is held; reading it resolves ImageDownKey through the
        /// Button's ImageList only when no image was assigned directly.
        /// </summary>
        public Image ImageDown
        {
            get
            {
                // The key path needs the key to still exist in ImageList; otherwise the direct
                // field, possibly null, is returned.
                if (_imageDown == null && ImageDownKey != null && ImageList.Images.IndexOfKey(_imageDownKey) != -1)
                {
                    return ImageList.Images[_imageDownKey];
                }
                return _imageDown;
            }
            set
            {
                // The comparison goes through the getter, so assigning the image the key already
                // resolves to changes nothing; assigning null clears the direct image but keeps
                // the key, so the key image shows again.
                if (ImageDown != value)
                {
                    _imageDown = value;
                    if (_imageDown != null)
                    {
                        // Image is being set, clear the key.
                        _imageDownKey = null;
                    }
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Image drawn while the pointer is over the control and no button is held; resolution and
        /// assignment follow ImageDown.
        /// </summary>
        public Image ImageOver
        {
            get
            {
                if (_imageOver == null && ImageOverKey != null && ImageList.Images.IndexOfKey(_imageOverKey) != -1)
                {
                    return ImageList.Images[_imageOverKey];
                }
                return _imageOver;
            }
            set
            {
                if (ImageOver != value)
                {
                    _imageOver = value;
                    if (_imageOver != null)
                    {
                        // Image is being set, clear the key.
                        _imageOverKey = null;
                    }
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Image drawn in the enabled, idle state; when disabled and no ImageInactive exists, it is
        /// drawn at half opacity instead.
        /// </summary>
        public Image ImageActive
        {
            get
            {
                if (_imageActive == null && ImageActiveKey != null && ImageList.Images.IndexOfKey(_imageActiveKey) != -1)
                {
                    return ImageList.Images[_imageActiveKey];
                }
                return _imageActive;
            }
            set
            {
                if (ImageActive != value)
                {
                    _imageActive = value;
                    if (_imageActive != null)
                    {
                        // Image is being set, clear the key.
                        _imageActiveKey = null;
                    }
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Image drawn as is while the control is disabled; it takes priority over the half-opacity
        /// fallbacks in OnPaint.
        /// </summary>
        public Image ImageInactive
        {
            get
            {
                if (_imageInactive == null && ImageInactiveKey != null && ImageList.Images.IndexOfKey(_imageInactiveKey) != -1)
                {
                    return ImageList.Images[_imageInactiveKey];
                }
                return _imageInactive;
            }
            set
            {
                if (ImageInactive != value)
                {
                    _imageInactive = value;
                    if (_imageInactive != null)
                    {
                        // Image is being set, clear the key.
                        _imageInactiveKey = null;
                    }
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Key of the pressed-state image in ImageList; the getter returns the entry stored in
        /// ImageList at the saved key's index, so the reported text is the list's own spelling of
        /// the key.
        /// </summary>
        [DefaultValue("")]
        [Localizable(true)]
        [TypeConverterAttribute(typeof(System.Windows.Forms.ImageKeyConverter))]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Editor("System.Windows.Forms.Design.ImageIndexEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
        public string ImageDownKey
        {
            get
            {
                if (_imageDownKey != null && ImageList != null)
                {
                    return ImageList.Images.Keys[ImageList.Images.IndexOfKey(_imageDownKey)];
                }
                return null;
            }
            set
            {
                if (_imageDownKey != value)
                {
                    // A key is kept only when it is non-empty and already in ImageList; anything
                    // else, including a key that is added to the list later, stores null. Setting
                    // a key does not clear a directly assigned image, which still wins in
                    // ImageDown.
                    if (value != null && value.Length > 0 && ImageList != null && ImageList.Images.IndexOfKey(value) != -1)
                    {
                        // Image is specified, so the Image property is not used.
                        _imageDownKey = value;
                        Invalidate();
                    }
                    else
                    {
                        // Image is not specified, so the Image would not be null.
                        _imageDownKey = null;
                        Invalidate();
                    }
                }
            }
        }

        /// <summary>
        /// Key of the hover image, accepted and reported under the same rules as ImageDownKey.
        /// </summary>
        [DefaultValue("")]
        [Localizable(true)]
        [TypeConverterAttribute(typeof(System.Windows.Forms.ImageKeyConverter))]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Editor("System.Windows.Forms.Design.ImageIndexEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
        public string ImageOverKey
        {
            get
            {
                if (_imageOverKey != null && ImageList != null)
                {
                    return ImageList.Images.Keys[ImageList.Images.IndexOfKey(_imageOverKey)];
                }
                return null;
            }
            set
            {
                if (_imageOverKey != value)
                {
                    if (value != null && value.Length > 0 && ImageList != null && ImageList.Images.IndexOfKey(value) != -1)
                    {
                        // Image is specified, so the Image property is not used.
                        _imageOverKey = value;
                        Invalidate();
                    }
                    else
                    {
                        // Image is not specified, so the Image would not be null.
                        _imageOverKey = null;
                        Invalidate();
                    }
                }
            }
        }

        /// <summary>
        /// Key of the idle enabled image, accepted and reported under the same rules as
        /// ImageDownKey.
        /// </summary>
        [DefaultValue("")]
        [Localizable(true)]
        [TypeConverterAttribute(typeof(System.Windows.Forms.ImageKeyConverter))]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Editor("System.Windows.Forms.Design.ImageIndexEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
        public string ImageActiveKey
        {
            get
            {
                if (_imageActiveKey != null && ImageList != null)
                {
                    return ImageList.Images.Keys[ImageList.Images.IndexOfKey(_imageActiveKey)];
                }
                return null;
            }
            set
            {
                if (_imageActiveKey != value)
                {
                    if (value != null && value.Length > 0 && ImageList != null && ImageList.Images.IndexOfKey(value) != -1)
                    {
                        // Image is specified, so the Image property is not used.
                        _imageActiveKey = value;
                        Invalidate();
                    }
                    else
                    {
                        // Image is not specified, so the Image would not be null.
                        _imageActiveKey = null;
                        Invalidate();
                    }
                }
            }
        }

        /// <summary>
        /// Key of the disabled image, accepted and reported under the same rules as ImageDownKey.
        /// </summary>
        [DefaultValue("")]
        [Localizable(true)]
        [TypeConverterAttribute(typeof(System.Windows.Forms.ImageKeyConverter))]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Editor("System.Windows.Forms.Design.ImageIndexEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
        public string ImageInactiveKey
        {
            get
            {
                if (_imageInactiveKey != null && ImageList != null)
                {
                    return ImageList.Images.Keys[ImageList.Images.IndexOfKey(_imageInactiveKey)];
                }
                return null;
            }
            set
            {
                if (_imageInactiveKey != value)
                {
                    if (value != null && value.Length > 0 && ImageList != null && ImageList.Images.IndexOfKey(value) != -1)
                    {
                        // Image is specified, so the Image property is not used.
                        _imageInactiveKey = value;
                        Invalidate();
                    }
                    else
                    {
                        // Image is not specified, so the Image would not be null.
                        _imageInactiveKey = null;
                        Invalidate();
                    }
                }
            }
        }

        public int MenuStripXOffset
        {
            get
            {
                return _MenuStripXOffset;
            }
            set
            {
                _MenuStripXOffset = value;
            }
        }

        /// <summary>
        /// Vertical offset added to Height - 1 when the menu opens; at 0 the menu's top row
        /// overlaps the control's bottom row by one pixel.
        /// </summary>
        public int MenuStripYOffset
        {
            get
            {
                return _MenuStripYOffset;
            }
            set
            {
                _MenuStripYOffset = value;
            }
        }

        /// <summary>
        /// Negative values are ignored; any accepted change rebuilds every state bitmap because the
        /// pen width is drawn into them.
        /// </summary>
        [DefaultValue(1),
        Category("Appearance"),
        Description("The border size.")]

        public int BorderSize
        {

            get
            {
                return _BorderSize;
            }
            set
            {
                if (value > -1 && _BorderSize != value)
                {
                    _BorderSize = value;
                    InitDefaultSplitImages();
                }
            }
        }

        /// <summary>
        /// Used for the border gradient and the drop-down outline, so a change rebuilds the
        /// bitmaps.
        /// </summary>
        [Category("Appearance"),
        Description("The border color.")]

        public Color BorderColor
        {
            get
            {
                return _BorderColor;
            }
            set
            {
                if (_BorderColor != value)
                {
                    _BorderColor = value;
                    InitDefaultSplitImages();
                }
            }
        }

        /// <summary>
        /// Fill of the clicked bitmap, the drop-down bitmap and the lower drop-down piece.
        /// </summary>
        [Category("Appearance"),
        Description("The mouse down color.")]

        public Color DownColor
        {
            get
            {
                return _DownColor;
            }
            set
            {
                if (_DownColor != value)
                {
                    _DownColor = value;
                    InitDefaultSplitImages();
                }
            }
        }

        /// <summary>
        /// Top colour of the vertical gradient that fills the focused and hover bitmaps;
        /// HoverGradient is its bottom colour.
        /// </summary>
        [Category("Appearance"),
        Description("The hover color.")]

        public Color HoverColor
        {
            get
            {
                return _HoverColor;
            }
            set
            {
                if (_HoverColor != value)
                {
                    _HoverColor = value;
                    InitDefaultSplitImages();
                }
            }
        }

        [
        Category("Appearance"),
        Description("The hover gradient color.")]
        public Color HoverGradient
        {
            get
            {
                return _HoverGradient;
            }
            set
            {
                if (_HoverGradient != value)
                {
                    _HoverGradient = value;
                    InitDefaultSplitImages();
                }
            }
        }

        /// <summary>
        /// Rebuilds so _textRectangle is recomputed; its width becomes Width plus this padding,
        /// e.g. 56 + 1 = 57 pixels of room for text.
        /// </summary>
        [DefaultValue(1),
        Category("Appearance"),
        Description("The Text left padding.")]

        public int TextLeftPadding
        {

            get
            {
                return _TextLeftPadding;
            }
            set
            {
                if (_TextLeftPadding != value)
                {
                    _TextLeftPadding = value;
                    InitDefaultSplitImages();
                }
            }
        }

        /// <summary>
        /// Added to the strip's bounds height to give the text's top edge, e.g. strip bounds 35
        /// high and padding 0 start the text at y 35.
        /// </summary>
        [DefaultValue(0),
        Category("Appearance"),
        Description("The Text top padding.")]

        public int TextTopPadding
        {
            get
            {
                return _TextTopPadding;
            }
            set
            {
                if (_TextTopPadding != value)
                {
                    _TextTopPadding = value;
                    InitDefaultSplitImages();
                }
            }
        }

        /// <summary>
        /// While false, OnDoubleClick raises neither DoubleClick nor SplitButtonDoubleClick.
        /// </summary>
        [DefaultValue(false),
        Category("Behavior"),
        Description("Indicates whether the double click event is raised on the SplitButton")]

        public bool DoubleClickedEnabled
        {

            get
            {
                return _DoubleClickedEnabled;
            }
            set
            {
                _DoubleClickedEnabled = value;
            }
        }

        /// <summary>
        /// Also changes the geometry: a rebuild then draws one rounded shape across the full width
        /// and leaves _SplitBounds untouched; this setter does not rebuild by itself.
        /// </summary>
        [DefaultValue(false),
        Category("Split Button"),
        Description("Indicates whether the SplitButton always shows the drop down menu even if the button part of the SplitButton is clicked.")]

        public bool AlwaysDropDown
        {

            get
            {
                return _AlwaysDropDown;
            }
            set
            {
                _AlwaysDropDown = value;
            }
        }

        [DefaultValue(false),
        Category("Split Button"),
        Description("Indicates whether the SplitButton always shows the Hover image status in the split part even if the button part of the SplitButton is hovered.")]

        public bool AlwaysHoverChange
        {
            get
            {
                return _AlwaysHoverChange;
            }
            set
            {
                _AlwaysHoverChange = value;
            }
        }

        /// <summary>
        /// A change rebuilds only when both SplitWidth and SplitHeight are positive.
        /// </summary>
        [DefaultValue(false),
        Category("Split Button"),
        Description("Indicates whether the split rectange must be calculated (basing on Split image size)")]

        public bool CalculateSplitRect
        {
            get
            {
                return _CalculateSplitRect;
            }
            set
            {
                bool last = _CalculateSplitRect;
                _CalculateSplitRect = value;
                if (last != _CalculateSplitRect &&
                    _SplitWidth > 0 && _SplitHeight > 0)
                {
                    InitDefaultSplitImages();
                }
            }
        }

        /// <summary>
        /// Read during rebuilds and by the mouse and click handlers; the setter does not rebuild,
        /// so the strip geometry follows only at the next rebuild.
        /// </summary>
        [DefaultValue(true),
        Category("Split Button"),
        Description("Show the split button.")]

        public bool ShowSplit
        {
            get
            {
                return _ShowSplit;
            }
            set
            {
                _ShowSplit = value;
            }
        }

        [DefaultValue(true),
        Category("Split Button"),
        Description("Indicates whether the split height must be filled to the button height even if the split image height is lower.")]

        public bool FillSplitHeight
        {
            get
            {
                return _FillSplitHeight;
            }
            set
            {
                _FillSplitHeight = value;
            }
        }

        /// <summary>
        /// A change rebuilds only when CalculateSplitRect is false and both split sizes are
        /// positive, so setting 0 skips the rebuild even though a later rebuild would fall back to
        /// the control height.
        /// </summary>
        [DefaultValue(36),
        Category("Split Button"),
        Description("The split height (ignored if CalculateSplitRect is setted to true).")]

        public int SplitHeight
        {

            get
            {
                return _SplitHeight;
            }
            set
            {
                if (_SplitHeight != value)
                {
                    _SplitHeight = value;
                    if (!_CalculateSplitRect &&
                    _SplitWidth > 0 && _SplitHeight > 0)
                    {
                        InitDefaultSplitImages();
                    }
                }
            }
        }

        /// <summary>
        /// Width of the arrow area at the right of the strip; a rebuild treats it as 0 while
        /// ShowSplit is false. Rebuild rules match SplitHeight.
        /// </summary>
        [DefaultValue(20),
        Category("Split Button"),
        Description("The split width (ignored if CalculateSplitRect is setted to true).")]

        public int SplitWidth
        {

            get
            {
                return _SplitWidth;
            }
            set
            {
                if (_SplitWidth != value)
                {
                    _SplitWidth = value;
                    if (!_CalculateSplitRect &&
                    _SplitWidth > 0 && _SplitHeight > 0)
                    {
                        InitDefaultSplitImages();
                    }
                }
            }
        }

        /// <summary>
        /// Width of the arrow triangle in pixels; negative values are ignored. Integer halving
        /// means an odd size such as 9 gives a base from x-4 to x+4 and a height of 5.
        /// </summary>
        [DefaultValue(2),
        Category("Split Button"),
        Description("The size of the shape on the split button.")]

        public int ShapeSize
        {

            get
            {
                return _ShapeSize;
            }
            set
            {
                if (value > -1 && _ShapeSize != value)
                {
                    _ShapeSize = value;
                    InitDefaultSplitImages();
                }
            }
        }

        /// <summary>
        /// Corner radius passed to every rounded outline; negative values are ignored and a change
        /// rebuilds.
        /// </summary>
        [DefaultValue(8),
        Category("Split Button"),
        Description("The radius of the corner.")]

        public int Radius
        {

            get
            {
                return _Radius;
            }
            set
            {
                if (value > -1 && _Radius != value)
                {
                    _Radius = value;
                    InitDefaultSplitImages();
                }
            }
        }

        /// <summary>
        /// Places the arrow's base at three quarters, one half or one quarter of the strip height
        /// for Bottom, Middle and Top.
        /// </summary>
        [Category("Split Button"),
        Description("The split shape vertical align.")]

        public AlignStyles VerticalAlign
        {
            get
            {
                return _VerticalAlign;
            }
            set
            {
                if (_VerticalAlign != value)
                {
                    _VerticalAlign = value;
                    InitDefaultSplitImages();
                }
            }
        }

        /// <summary>
        /// Read-only view of the list from the latest rebuild, available even while a custom
        /// BackgroundImages list is in use.
        /// </summary>
        [Category("Split Button Images"),
        Description("The Default Background ImageList.")]

        public ImageList DefaultBackgroundImages
        {
            get
            {
                return _DefaultBackgroundImages;
            }
        }

        /// <summary>
        /// Assigning a list makes OnPaint use it and stops rebuilds from replacing it. Assigning
        /// null hands control back to the generated list, but _BackgroundImages stays null, and
        /// OnPaint uses base painting, until the next rebuild.
        /// </summary>
        [Category("Split Button Images"),
        Description("The Background ImageList.")]

        public ImageList BackgroundImages
        {

            get
            {
                return _BackgroundImages;
            }
            set
            {
                _BackgroundImages = value;
                _DefaultBackground = (value == null);
            }
        }

        /// <summary>
        /// Only names a key: setting it neither renames an existing entry nor rebuilds, so the new
        /// name finds a bitmap only after the next rebuild.
        /// </summary>
        [DefaultValue("Normal"),
        Category("Split Button Images"),
        Description("The Normal status image name in the ImageList.")]

        public string NormalImage
        {

            get
            {
                return _NormalImage;
            }
            set
            {
                _NormalImage = value;
            }
        }

        /// <summary>
        /// Key of the focused bitmap, which a rebuild renders with a dotted outline; the same key
        /// rules as NormalImage apply.
        /// </summary>
        [DefaultValue("Focused"),
        Category("Split Button Images"),
        Description("The Focused status image name in the ImageList.")]

        public string FocusedImage
        {

            get
            {
                return _FocusedImage;
            }
            set
            {
                _FocusedImage = value;
            }
        }

        [DefaultValue("Hover"),
        Category("Split Button Images"),
        Description("The Hover status image name in the ImageList.")]

        public string HoverImage
        {

            get
            {
                return _HoverImage;
            }
            set
            {
                _HoverImage = value;
            }
        }

        [DefaultValue("Clicked"),
        Category("Split Button Images"),
        Description("The Clicked status image name in the ImageList.")]

        public string ClickedImage
        {

            get
            {
                return _ClickedImage;
            }
            set
            {
                _ClickedImage = value;
            }
        }

        /// <summary>
        /// While _CurrentMode equals this name the menu counts as open: OnMouseDown and
        /// DropDownMenuStrip will not open it again, and OnPaint adds the lower drop-down piece.
        /// </summary>
        [DefaultValue("DropDown"),
        Category("Split Button Images"),
        Description("The DropDown status image name in the ImageList.")]

        public string DropDownImage
        {

            get
            {
                return _DropDownImage;
            }
            set
            {
                _DropDownImage = value;
            }
        }

        /// <summary>
        /// Key shown while disabled; OnPaint also compares _CurrentMode with it to choose the grey
        /// text brush.
        /// </summary>
        [DefaultValue("Disabled"),
        Category("Split Button Images"),
        Description("The Disabled status image name in the ImageList.")]

        public string DisabledImage
        {

            get
            {
                return _DisabledImage;
            }
            set
            {
                _DisabledImage = value;
            }
        }

        /// <summary>
        /// Setup is all in Init; the bitmaps are built later in OnCreateControl, once the control
        /// exists.
        /// </summary>
        public FBSplitButton()
            : base()
        {
            Init();
        }

        #region Init Events

        /// <summary>
        /// Turns on user painting with double buffering so OnPaint draws every layer itself, then
        /// sets the style and size the custom drawing expects.
        /// </summary>
        protected void Init()
        {
            this.InitializeComponent();

            SetStyle(ControlStyles.UserPaint |
                ControlStyles.SupportsTransparentBackColor |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer, true);

            // OnPaint takes its custom path only in Flat style; changing FlatStyle later switches
            // to the stock Button look.
            this.FlatStyle = FlatStyle.Flat;
            this.Padding = new Padding(10);
            // With the default 36-pixel strip, these sizes leave the lower 20 pixels for the text.
            this.Width = 56;
            this.Height = 56;

            // Set up the text format
            _textFormat = new StringFormat();
            _textFormat.LineAlignment = StringAlignment.Far;
            _textFormat.Alignment = StringAlignment.Center;
        }

        /// <summary>
        /// Builds the bitmaps here so they use the control's size and colours at creation, then
        /// chooses the starting mode from Enabled before the first paint.
        /// </summary>
        protected override void OnCreateControl()
        {
            InitDefaultSplitImages();
            if (Enabled)
            {
                _CurrentMode = _NormalImage;
            }
            else
            {
                _CurrentMode = _DisabledImage;
            }
            Invalidate();
            base.OnCreateControl();
        }

        #endregion

        #region Interface Methods

        /// <summary>
        /// Renders the six state bitmaps and recomputes the hit-test bounds, image location and
        /// text area. It runs on creation and after most appearance changes, and every call
        /// allocates new bitmaps and a new ImageList.
        /// </summary>
        private void InitDefaultSplitImages()
        {
            // Empty state names are restored first so the ImageList below always gets usable keys.
            if (string.IsNullOrEmpty(_NormalImage))
            {
                _NormalImage = "Normal";
            }
            if (string.IsNullOrEmpty(_FocusedImage))
            {
                _FocusedImage = "Focused";
            }
            if (string.IsNullOrEmpty(_HoverImage))
            {
                _HoverImage = "Hover";
            }
            if (string.IsNullOrEmpty(_ClickedImage))
            {
                _ClickedImage = "Clicked";
            }
            if (string.IsNullOrEmpty(_DropDownImage))
            {
                _DropDownImage = "DropDown";
            }
            if (string.IsNullOrEmpty(_DisabledImage))
            {
                _DisabledImage = "Disabled";
            }

            try
            {
                ImageList images = new ImageList();
                // xOffset is the split width only while the split is shown; heightOffset is the
                // strip height, falling back to the control height when SplitHeight is not
                // positive.
                int xOffset = (ShowSplit) ? _SplitWidth : 0;
                int heightOffset = ((_SplitHeight > 0) ? _SplitHeight : Height);
                // Every state bitmap spans the whole width but only the strip height.
                images.ImageSize = new Size(this.Width, heightOffset);
                images.ColorDepth = ColorDepth.Depth32Bit;

                // px is the arrow's centre x, halfway across the split area; with Width 56 and
                // SplitWidth 20 it is 20 / 2 + 56 - 20 - 1 = 45.
                int px = xOffset / 2 + this.Width - xOffset - 1;
                int py;

                // py is the arrow's base line. With a 36-pixel strip, Bottom gives round(27) = 27,
                // Middle 18 and Top round(9) = 9; Math.Round rounds halves to even, so 0.75 * 38 =
                // 28.5 gives 28.
                if (_VerticalAlign == AlignStyles.Bottom)
                {
                    py = Convert.ToInt32(Math.Round(heightOffset * 0.75));
                }
                else if (_VerticalAlign == AlignStyles.Middle)
                {
                    py = heightOffset / 2;
                }
                else // (_VerticalAlign==AlignStyles.Top)
                {
                    py = Convert.ToInt32(Math.Round(heightOffset * 0.25));
                }

                Bitmap normalImage = new Bitmap(this.Width, heightOffset);
                Bitmap focusedImage = new Bitmap(this.Width, heightOffset);
                Bitmap hoverImage = new Bitmap(this.Width, heightOffset);
                Bitmap clickedImage = new Bitmap(this.Width, heightOffset);
                Bitmap dropDownImage = new Bitmap(this.Width, heightOffset);
                Bitmap disabledImage = new Bitmap(this.Width, heightOffset);

                // Collects the outline paths; the state bitmaps fill or stroke this combined path.
                GraphicsPath temp = new GraphicsPath();
                //Form Roundness 

                RoundedRectangle round1;

                //Calculate Button and SplitButton areas
                RectangleF buttonRectangle;

                // With the split shown and AlwaysDropDown false, the strip is two rounded shapes;
                // e.g. width 56 and split 20 give a button part from x 0 with width 35 and a split
                // part from x 35 with width 19.
                if (ShowSplit)
                {
                    buttonRectangle = new RectangleF(0, 0, Width - xOffset, heightOffset);
                    if (AlwaysDropDown)
                    {
                        // With AlwaysDropDown one shape covers the full width and _SplitBounds
                        // keeps its earlier value, so MouseInSplit still tests that old area.
                        round1 = new RoundedRectangle(0, 0, Width - 1, heightOffset - 1, _Radius);
                    }
                    else
                    {
                        round1 = new RoundedRectangle(0, 0, Width - xOffset - 1, heightOffset - 1, _Radius);
                        RoundedRectangle round2 = new RoundedRectangle(Width - xOffset - 1, 0, xOffset - 1, heightOffset - 1, _Radius);
                        temp.AddPath(round2.Path, true);
                        // The split path's bounds become the area that MouseInSplit tests.
                        _SplitBounds = round2.Path.GetBounds();
                        round2.Dispose();
                    }
                }
                else
                {
                    // Without the split the button rectangle spans the full width and _SplitBounds
                    // is left as it was.
                    buttonRectangle = new RectangleF(0, 0, Width, heightOffset);
                    round1 = new RoundedRectangle(0, 0, Width - 1, heightOffset - 1, _Radius);
                }

                if (Image != null)
                {
                    // The image is centred within buttonRectangle, which excludes the split width,
                    // so it stays clear of the arrow area when the split is shown.
                    _ImageLocation = GetImageLocation(buttonRectangle, Image.Size);
                }
                temp.AddPath(round1.Path, true);
                round1.Dispose();
                // temp now holds every shape added above, so _ButtonBounds is their combined
                // bounds and MouseInButton is also true over the split area.
                _ButtonBounds = temp.GetBounds();

                // The border gradient runs from BorderColor at the bottom to BackColor at the top,
                // with its endpoints at heightOffset + 1 and -1, just outside the strip.
                LinearGradientBrush gradientPen = new LinearGradientBrush(new Point(0, heightOffset + 1), new Point(0, -1), _BorderColor, BackColor);
                Pen borderPen = new Pen(gradientPen, _BorderSize);
                SolidBrush backgroundBrush = new SolidBrush(BackColor);
                SolidBrush shapePen = new SolidBrush(ForeColor);

                Graphics g = null;

                //Normal
                g = Graphics.FromImage(normalImage);
                g.CompositingQuality = CompositingQuality.HighQuality;
                g.SmoothingMode = SmoothingMode.AntiAlias;
                // Normal state: with the split shown it fills the shapes with BackColor and draws
                // a downward arrow in ForeColor; with no split the bitmap stays transparent.
                if (ShowSplit)
                {
                    g.FillPath(backgroundBrush, temp);
                    //Poligon
                    g.FillPolygon(shapePen, GetShape(px, py, 0));
                }
                g.Dispose();

                //disabled
                g = Graphics.FromImage(disabledImage);
                // Disabled uses the same fill with a grey arrow and sets no antialiasing.
                if (ShowSplit)
                {
                    g.FillPath(backgroundBrush, temp);
                    g.FillPolygon(SystemBrushes.GrayText, GetShape(px, py, 0));
                }
                g.Dispose();

                //Focused
                g = Graphics.FromImage(focusedImage);
                g.CompositingQuality = CompositingQuality.HighQuality;
                g.SmoothingMode = SmoothingMode.AntiAlias;
                // Focused and hover share this gradient from HoverColor at the top to
                // HoverGradient at the bottom of the strip bounds.
                LinearGradientBrush hoverBrush =
                    new LinearGradientBrush(new PointF(0, 0), new PointF(0, _ButtonBounds.Height),
                    _HoverColor, _HoverGradient);
                g.FillPath(hoverBrush, temp);
                if (ShowSplit)
                {
                    // Focused differs from hover by a dotted outline; the pen is reset to solid
                    // afterwards because hover and clicked reuse it.
                    borderPen.DashStyle = DashStyle.Dot;
                    g.DrawPath(borderPen, temp);
                    borderPen.DashStyle = DashStyle.Solid;
                    g.FillPolygon(shapePen, GetShape(px, py, 0));
                }
                g.Dispose();

                //Hover
                g = Graphics.FromImage(hoverImage);
                g.CompositingQuality = CompositingQuality.HighQuality;
                g.SmoothingMode = SmoothingMode.AntiAlias;
                // Unlike normal and focused, hover fills and outlines the strip even without a
                // split.
                g.FillPath(hoverBrush, temp);
                g.DrawPath(borderPen, temp);
                if (ShowSplit)
                {
                    g.FillPolygon(shapePen, GetShape(px, py, 0));
                }
                // The gradient brush is disposed only after both focused and hover have used it.
                hoverBrush.Dispose();
                g.Dispose();

                //Clicked
                g = Graphics.FromImage(clickedImage);
                g.CompositingQuality = CompositingQuality.HighQuality;
                g.SmoothingMode = SmoothingMode.AntiAlias;
                // From here on this brush paints with DownColor, so clicked, drop-down and the
                // lower drop-down piece all share that fill.
                backgroundBrush.Color = _DownColor;
                if (ShowSplit)
                {
                    g.FillPath(backgroundBrush, temp);
                    g.DrawPath(borderPen, temp);
                    // Pressing shows an upward arrow, except with AlwaysDropDown, which keeps the
                    // downward one.
                    if (AlwaysDropDown)
                    {
                        g.FillPolygon(shapePen, GetShape(px, py, 0));
                    }
                    else
                    {
                        g.FillPolygon(shapePen, GetFlippedShape(px, py, 0));
                    }
                }
                g.Dispose();

                //DropDown
                g = Graphics.FromImage(dropDownImage);
                g.CompositingQuality = CompositingQuality.HighQuality;
                g.SmoothingMode = SmoothingMode.AntiAlias;
                // round3 is taller than the control by the radius, so inside the strip-height
                // bitmap only its top corners are rounded and its sides run straight to the
                // bitmap's bottom edge.
                RoundedRectangle round3 = new RoundedRectangle(0, 0, Width - 1, Height + _Radius - 1, _Radius);
                g.FillPath(backgroundBrush, round3.Path);
                Pen splitBorderPen = new Pen(_BorderColor, _BorderSize);
                g.DrawPath(splitBorderPen, round3.Path);
                if (ShowSplit)
                {
                    if (AlwaysDropDown)
                    {
                        g.FillPolygon(shapePen, GetShape(px, py, 0));
                    }
                    else
                    {
                        // Scale 1 widens the upward arrow by one pixel on each side and raises its
                        // tip by one pixel compared with the clicked state.
                        g.FillPolygon(shapePen, GetFlippedShape(px, py, 1));
                    }
                }
                g.Dispose();

                // Covers the control below the strip, e.g. 56 x 20 for a 56-pixel-tall control
                // with a 36-pixel strip. If Height does not exceed the strip height the bitmap
                // cannot be created, the catch below runs and none of the new images are stored.
                _DropDownImageBottom = new Bitmap(Width, Height - heightOffset);
                g = Graphics.FromImage(_DropDownImageBottom);
                g.CompositingQuality = CompositingQuality.HighQuality;
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.FillRectangle(backgroundBrush, 0, 0, _DropDownImageBottom.Width, _DropDownImageBottom.Height);
                // Only the two side edges are drawn so this piece continues the open sides of
                // round3 above it.
                g.DrawLine(splitBorderPen, 0, 0, 0, _DropDownImageBottom.Height);
                g.DrawLine(splitBorderPen, _DropDownImageBottom.Width - 1, 0, _DropDownImageBottom.Width - 1, _DropDownImageBottom.Height);

                splitBorderPen.Dispose();
                round3.Dispose();
                g.Dispose();
                temp.Dispose();
                borderPen.Dispose();
                backgroundBrush.Dispose();

                // Each bitmap is stored under its state name; these are the keys _CurrentMode
                // holds and OnPaint looks up.
                images.Images.Add(_NormalImage, (Image)normalImage);
                images.Images.Add(_FocusedImage, (Image)focusedImage);
                images.Images.Add(_HoverImage, (Image)hoverImage);
                images.Images.Add(_ClickedImage, (Image)clickedImage);
                images.Images.Add(_DropDownImage, (Image)dropDownImage);
                images.Images.Add(_DisabledImage, (Image)disabledImage);
                _DefaultBackgroundImages = images;
                if (_DefaultBackground)
                {
                    _BackgroundImages = _DefaultBackgroundImages;
                }
                // The text area starts below the strip; OnPaint uses only its Y and Width, e.g.
                // strip bounds 35 high with paddings 1 and 0 give Y 35 and Width 57.
                _textRectangle = new Rectangle(_TextLeftPadding, (int)_ButtonBounds.Height + _TextTopPadding, this.Width + _TextLeftPadding, ((int)(_ButtonBounds.Height / 2)) + _TextTopPadding);

                Invalidate();
            }

            catch (Exception rr)
            {
                // A failure is only written to the console; fields assigned earlier in this call
                // keep their new values, and the rest keep those from the previous rebuild.
                Console.WriteLine(rr.Message + "\r\n" + rr.StackTrace);
            }
        }


        /// <summary>
        /// Returns a downward triangle whose flat base lies on y, centred on x; with ShapeSize 10,
        /// x 45, y 27 and scale 0 the points are (40,27), (50,27) and tip (45,32). scale widens the
        /// base on each side and lengthens the tip by that many pixels.
        /// </summary>
        private Point[] GetShape(int x, int y, int scale)
        {
            Point[] retArray = new Point[3];
            retArray[0] = new Point(x - _ShapeSize / 2 - scale, y);
            retArray[1] = new Point(x + _ShapeSize / 2 + scale, y);
            retArray[2] = new Point(x, y + _ShapeSize - _ShapeSize / 2 + scale);
            return retArray;
        }

        /// <summary>
        /// Mirror of GetShape about the base line: same base, tip above it, so the same inputs give
        /// tip (45,22).
        /// </summary>
        private Point[] GetFlippedShape(int x, int y, int scale)
        {
            Point[] retArray = new Point[3];
            retArray[0] = new Point(x - _ShapeSize / 2 - scale, y);
            retArray[1] = new Point(x + _ShapeSize / 2 + scale, y);
            retArray[2] = new Point(x, y - _ShapeSize + _ShapeSize / 2 - scale);
            return retArray;
        }

        /// <summary>
        /// The bitmaps use BackColor for their fills and border gradient, so they are rebuilt.
        /// </summary>
        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            InitDefaultSplitImages();
        }

        /// <summary>
        /// The bitmaps can use system colours, such as the defaults for DownColor and HoverColor
        /// and SystemBrushes.GrayText for the disabled arrow, so they are rebuilt with the new
        /// scheme.
        /// </summary>
        protected override void OnSystemColorsChanged(EventArgs e)
        {
            base.OnSystemColorsChanged(e);
            InitDefaultSplitImages();
        }

        #endregion

        #region Mouse Events

        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            // Only the left button is handled; other buttons also skip base.OnMouseDown.
            if (mevent.Button == MouseButtons.Left)
            {
                Cursor.Current = Cursors.Hand;

                _isClicked = true;

                // Opens the menu only when enabled, the split is shown, a menu is set and the mode
                // is not already drop-down. Because _ButtonBounds covers the split too,
                // AlwaysDropDown lets a press anywhere in the strip open it.
                if (Enabled && ShowSplit && ContextMenuStrip != null && _CurrentMode != _DropDownImage)
                {
                    if (MouseInSplit() || (MouseInButton() && _AlwaysDropDown))
                    {
                        _CurrentMode = _DropDownImage;
                        Invalidate();

                        // The menu opens MenuStripXOffset pixels across and just under the bottom
                        // edge; with the defaults that is (-10, Height - 1).
                        if (contextMenuStrip is FBContextMenuStrip)
                        {
                            ((FBContextMenuStrip)ContextMenuStrip).Show(this, new Point(_MenuStripXOffset, this.Height + _MenuStripYOffset - 1));
                        }
                        else
                        {
                            ContextMenuStrip.Show(this, new Point(_MenuStripXOffset, this.Height + _MenuStripYOffset - 1));
                        }
                    }
                }



                base.OnMouseDown(mevent);
            }
        }

        /// <summary>
        /// Opens the menu from code under the same conditions as a press on the split, with no
        /// pointer check.
        /// </summary>
        public void DropDownMenuStrip()
        {
            if (Enabled && ShowSplit && ContextMenuStrip != null && _CurrentMode != _DropDownImage)
            {
                _CurrentMode = _DropDownImage;
                Invalidate();

                if (contextMenuStrip is FBContextMenuStrip)
                {
                    ((FBContextMenuStrip)ContextMenuStrip).Show(this, new Point(_MenuStripXOffset, this.Height + _MenuStripYOffset - 1));
                }
                else
                {
                    ContextMenuStrip.Show(this, new Point(_MenuStripXOffset, this.Height + _MenuStripYOffset - 1));
                }
            }
        }

        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            if (mevent.Button == MouseButtons.Left)
            {
                Cursor.Current = Cursors.Hand;
                // Clearing the flag ends the pressed image; the mode is left for OnMouseMove or
                // the menu's Closed handler to change.
                _isClicked = false;
                base.OnMouseUp(mevent);
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            Cursor.Current = Cursors.Hand;
            // The flag makes OnPaint prefer ImageOver until the pointer leaves.
            _isOver = true;
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            Cursor.Current = Cursors.Default;
            _isOver = false;
            // While the menu is visible the drop-down mode is kept; ContextMenuStrip_Closed resets
            // it once the menu closes.
            if (Enabled && !(MenuStripVisible()))
            {
                if (_CurrentMode != _NormalImage)
                {
                    _CurrentMode = _NormalImage;
                    Invalidate();
                }
            }
            base.OnMouseLeave(e);
        }

        protected override void OnMouseMove(MouseEventArgs mevent)
        {
            Cursor.Current = Cursors.Hand;
            // Switches between hover and normal on each move using both hit areas and invalidates
            // only on a real change; a move over the strip also replaces the drop-down mode with
            // hover.
            if (MouseInButton() || MouseInSplit())
            {
                if (_CurrentMode != _HoverImage)
                {
                    _CurrentMode = _HoverImage;
                    Invalidate();
                }
            }
            else if (_CurrentMode != _NormalImage)
            {
                _CurrentMode = _NormalImage;
                Invalidate();
            }
            base.OnMouseMove(mevent);
        }

        private void ContextMenuStrip_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            // If the pointer is outside both areas the mode returns to normal; otherwise it stays
            // drop-down until the next mouse move sets hover.
            if (!MouseInButton() && !MouseInSplit())
            {
                _CurrentMode = _NormalImage;
                Invalidate();
            }
        }

        protected bool MenuStripVisible()
        {
            // A menu with no items counts as not visible, so OnMouseLeave resets the mode while
            // such a menu is open.
            return (ContextMenuStrip != null && ContextMenuStrip.Items.Count > 0 && ContextMenuStrip.Visible);
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            // Picks disabled, hover or normal; a control re-enabled with the pointer inside either
            // area shows hover at once.
            if (!Enabled)
            {
                _CurrentMode = _DisabledImage;
            }
            else if (MouseInButton() || MouseInSplit())
            {
                _CurrentMode = _HoverImage;
            }
            else
            {
                _CurrentMode = _NormalImage;
            }
            Invalidate();
            base.OnEnabledChanged(e);
        }

        protected override void OnClick(EventArgs e)
        {
            // A click in the split area raises SplitButtonClick and suppresses the regular Click;
            // any other click goes to base.OnClick, which raises Click. With AlwaysDropDown every
            // click is a regular Click.
            if ((MouseInSplit() && (!_AlwaysDropDown)) && (_ShowSplit))
            {
                if (this.SplitButtonClick != null)
                {
                    this.SplitButtonClick(this, e);
                }
            }
            else
            {
                base.OnClick(e);
            }

        }

        protected override void OnDoubleClick(EventArgs e)
        {
            // Both double-click events are gated by this flag, so while it is false a double click
            // raises nothing here.
            if (_DoubleClickedEnabled)
            {
                if ((MouseInSplit() && (!_AlwaysDropDown)) && (_ShowSplit))
                {
                    if (this.SplitButtonDoubleClick != null)
                    {
                        this.SplitButtonDoubleClick(this, e);
                    }
                }
                else
                {
                    base.OnDoubleClick(e);
                }
            }
        }

        public override ContextMenuStrip ContextMenuStrip
        {
            get { return contextMenuStrip; }
            // Stores the menu in this class's own field and subscribes to its Closed event each
            // time a non-null menu is assigned.
            set
            {
                contextMenuStrip = value;
                if (contextMenuStrip != null)
                {
                    ContextMenuStrip.Closed += new ToolStripDropDownClosedEventHandler(ContextMenuStrip_Closed);
                }
            }
        }

        public bool MouseInSplit()
        {
            // Uses the current pointer position converted from screen to client coordinates, not
            // the coordinates of the event that triggered the call.
            return PointInSplit(PointToClient(MousePosition));
        }

        public bool PointInSplit(Point pt)
        {
            // pt must be in client coordinates; before the first rebuild the rectangle is empty
            // and this returns false.
            return _SplitBounds.Contains(pt);
        }

        public bool MouseInButton()
        {
            return PointInButton(PointToClient(MousePosition));
        }

        public bool PointInButton(Point pt)
        {
            // pt must be in client coordinates; the area includes the split part whenever the
            // split is shown.
            return _ButtonBounds.Contains(pt);
        }

        #endregion

        #region Drawing

        protected override void OnPaint(PaintEventArgs e)
        {
            // The custom path layers the parent background, the state bitmap, the drop-down piece,
            // a foreground image and the text, in that order.
            if (FlatStyle == FlatStyle.Flat &&
                _BackgroundImages != null)
            {
                // The background goes first so the transparent parts of the state bitmaps show it.
                base.OnPaintBackground(e);


                //draw the background of the button
                Image modeImage = _BackgroundImages.Images[_CurrentMode];
                // The ImageList returns null for an unknown key, e.g. after a state name changed
                // without a rebuild, and then no strip is drawn.
                if (modeImage != null)
                {
                    e.Graphics.DrawImage(modeImage, 0, 0);
                }
                if (_CurrentMode == _DropDownImage)
                {
                    // The lower piece starts at the bottom of the strip bounds, carrying the
                    // drop-down look down to the control's full height.
                    e.Graphics.DrawImage(_DropDownImageBottom, 0, _ButtonBounds.Height);
                }

                // Enabled choice: pressed uses ImageDown, else hovering uses ImageOver, else
                // ImageActive; each falls back to Image and finally to base button painting.
                if (Enabled)
                {
                    if (_isClicked)
                    {
                        // The state images are read once each through the properties, so an image
                        // set only by its key in ImageList is drawn too.
                        if (ImageDown is Image imageDown)
                        {
                            e.Graphics.DrawImage(imageDown, _ImageLocation.X, _ImageLocation.Y, imageDown.Width, imageDown.Height);
                        }
                        else if (Image != null)
                        {
                            e.Graphics.DrawImage(Image, _ImageLocation.X, _ImageLocation.Y, Image.Width, Image.Height);
                        }
                        else
                        {
                            base.OnPaint(e);
                        }
                    }
                    else if (_isOver)
                    {
                        if (ImageOver is Image imageOver)
                        {
                            e.Graphics.DrawImage(imageOver, _ImageLocation.X, _ImageLocation.Y, imageOver.Width, imageOver.Height);
                        }
                        else if (Image != null)
                        {
                            e.Graphics.DrawImage(Image, _ImageLocation.X, _ImageLocation.Y, Image.Width, Image.Height);
                        }
                        else
                        {
                            base.OnPaint(e);
                        }
                    }
                    else if (ImageActive is Image imageActive)
                    {
                        e.Graphics.DrawImage(imageActive, _ImageLocation.X, _ImageLocation.Y, imageActive.Width, imageActive.Height);
                    }
                    else if (Image != null)
                    {
                        e.Graphics.DrawImage(Image, _ImageLocation.X, _ImageLocation.Y, Image.Width, Image.Height);
                    }
                    else
                    {
                        base.OnPaint(e);
                    }
                }
                else
                {
                    // Disabled choice: ImageInactive is drawn unchanged; otherwise ImageActive, or
                    // else Image, is drawn at half opacity.
                    if (ImageInactive is Image imageInactive)
                    {
                        e.Graphics.DrawImage(imageInactive, _ImageLocation.X, _ImageLocation.Y, imageInactive.Width, imageInactive.Height);
                        // Clearing both flags here means a re-enabled control starts with the idle
                        // image until the pointer enters or a button is pressed.
                        _isOver = false;
                        _isClicked = false;
                    }
                    else if (ImageActive is Image disabledImage)
                    {
                        // Simulate a "disabled" image by drawing with an alpha channel.
                        float[][] matrixItems =  {
                    new float[] {1, 0, 0, 0, 0},
                    new float[] {0, 1, 0, 0, 0},
                    new float[] {0, 0, 1, 0, 0},
                    new float[] {0, 0, 0, 0.5f, 0}, 
                    new float[] {0, 0, 0, 0, 1}};
                        // The 0.5 at row four, column four scales each pixel's alpha, e.g. 255
                        // becomes about 127, while the colour channels pass through unchanged.
                        ColorMatrix colorMatrix = new ColorMatrix(matrixItems);

                        ImageAttributes imgAttribute = new ImageAttributes();

                        imgAttribute.SetColorMatrix(
                          colorMatrix,
                          ColorMatrixFlag.Default,
                          ColorAdjustType.Bitmap);

                        e.Graphics.DrawImage(disabledImage
                          , new Rectangle(_ImageLocation.X, _ImageLocation.Y, disabledImage.Width, disabledImage.Height)
                          , 0, 0, disabledImage.Width, disabledImage.Height,//draw entire image
                          GraphicsUnit.Pixel, imgAttribute);
                    }
                    else if (Image != null)
                    {
                        // Same half-alpha matrix as the ImageActive branch, applied to Image.
                        float[][] matrixItems =  {
                    new float[] {1, 0, 0, 0, 0},
                    new float[] {0, 1, 0, 0, 0},
                    new float[] {0, 0, 1, 0, 0},
                    new float[] {0, 0, 0, 0.5f, 0}, 
                    new float[] {0, 0, 0, 0, 1}};
                        ColorMatrix colorMatrix = new ColorMatrix(matrixItems);
                        ImageAttributes imgAttribute = new ImageAttributes();
                        imgAttribute.SetColorMatrix(
                          colorMatrix,
                          ColorMatrixFlag.Default,
                          ColorAdjustType.Bitmap);
                        e.Graphics.DrawImage(Image
                          , new Rectangle(_ImageLocation.X, _ImageLocation.Y, Image.Width, Image.Height)
                          , 0, 0, Image.Width, Image.Height,//draw entire image
                          GraphicsUnit.Pixel, imgAttribute);
                    }
                    else
                    {
                        base.OnPaint(e);
                    }
                }

                //draw the label text of the button
                Brush brush = _CurrentMode == _DisabledImage ? SystemBrushes.ControlDark : SystemBrushes.ControlText;

                // Text is fitted to the width of _textRectangle and drawn at its Y, below the
                // strip, grey while the mode is the disabled name; nothing is appended and "..."
                // marks a cut.
                DrawTruncatedText(e.Graphics, this.Font, brush, _textRectangle.Width, _textRectangle.Y, Text, string.Empty, "...");
            }
            else
            {
                // Any other style, or a missing background list, gives the stock Button look.
                base.OnPaint(e);
            }
        }

        /// <summary>
        /// Returns whether or not the last character was displayed.
        /// </summary>
        private bool DrawTruncatedText(Graphics g, Font font, Brush brush, float maxWidth,
            float positionY, string textToTruncate, string textToAppend, string substitutionText)
        {
            // null checks
            if (textToTruncate == null)
            {
                // Null strings become empty so the concatenations and measurements below have text
                // to work on.
                textToTruncate = string.Empty;
            }
            if (textToAppend == null)
            {
                textToAppend = string.Empty;
            }
            if (substitutionText == null)
            {
                substitutionText = string.Empty;
            }

            // The hint is set before measuring, so measuring and drawing use the same rendering.
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;

            string displayString = string.Empty;
            SizeF retSize = new SizeF(0, 0);
            bool truncated = false;
            bool pass = false;
            // Removes one character from the end per pass until the candidate fits, adding the
            // substitution once anything was cut; e.g. if "Settings" is too wide, "Setting..." is
            // measured next, then "Settin...", and so on.
            while (!pass)
            {
                if (truncated)
                {
                    displayString = textToTruncate + substitutionText + textToAppend;
                }
                else
                {
                    displayString = textToTruncate + textToAppend;
                }

                // Each pass measures again, so the cost grows with the number of characters
                // removed.
                retSize = g.MeasureString(displayString, font);
                if (retSize.Width <= maxWidth)
                {
                    pass = true;
                }
                else
                {
                    textToTruncate = textToTruncate.Substring(0, textToTruncate.Length - 1);

                    truncated = true;
                }
            }

            // Center the text
            float posX = ((maxWidth - retSize.Width) / 2);

            // posX is half the spare width but never more than 3, so text starts at most 3 pixels
            // in; e.g. maxWidth 57 and width 30 give 13.5, clamped to 3, while width 53 gives 2.
            if (posX > 3)
            {
                posX = 3;
            }

            g.DrawString(displayString, font, brush, posX, positionY);


            // True means at least one character was removed and the substitution was shown.
            return truncated;
        }

        #endregion

        #region Button Image Methods

        /// <summary>
        /// Positions an image of imageSize inside borderBounds by Button.ImageAlign, relative to
        /// the rectangle's origin. Odd halves round up, e.g. remainX 15 gives 7 + 1 = 8; TopLeft
        /// has no case and gives (0, 0).
        /// </summary>
        public Point GetImageLocation(RectangleF borderBounds, SizeF imageSize)
        {
            int x = 0;
            int y = 0;
            // Convert.ToInt32 rounds fractional remainders to the nearest integer, halves to even.
            // A negative remainder means the image is larger than the area; integer division
            // truncates toward zero and the odd check adds only for positive remainders, so -15
            // gives -7.
            int remainX = Convert.ToInt32(borderBounds.Width - imageSize.Width);
            int remainY = Convert.ToInt32(borderBounds.Height - imageSize.Height);

            switch (ImageAlign)
            {
                case ContentAlignment.TopCenter:
                    x = remainX / 2;
                    y = 0;
                    if ((remainX % 2) > 0)
                    {
                        x++;
                    }
                    break;
                case ContentAlignment.TopRight:
                    x = remainX;
                    y = 0;
                    break;
                case ContentAlignment.MiddleLeft:
                    x = 0;
                    y = remainY / 2;
                    if ((remainY % 2) > 0)
                    {
                        y++;
                    }
                    break;
                case ContentAlignment.MiddleCenter:
                    x = remainX / 2;
                    y = remainY / 2;
                    if ((remainX % 2) > 0)
                    {
                        x++;
                    }
                    if ((remainY % 2) > 0)
                    {
                        y++;
                    }
                    break;
                case ContentAlignment.MiddleRight:
                    x = remainX;
                    y = remainY / 2;
                    if ((remainY % 2) > 0)
                    {
                        y++;
                    }
                    break;
                case ContentAlignment.BottomLeft:
                    x = 0;
                    y = remainY;
                    if ((remainY % 2) > 0)
                    {
                        y++;
                    }
                    break;
                case ContentAlignment.BottomCenter:
                    x = remainX / 2;
                    y = remainY;
                    if ((remainX % 2) > 0)
                    {
                        x++;
                    }
                    break;
                case ContentAlignment.BottomRight:
                    x = remainX;
                    y = remainY;
                    break;
            }
            return new Point(x, y);
        }
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Control Designer

        /// <summary>
        /// Designer layout block with no child controls, called first from Init.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // FBSplitButton
            // 
            this.ResumeLayout(false);
        }

        #endregion

        #region Style Enums

        /// <summary>
        /// Chooses where VerticalAlign puts the arrow's base: one quarter, one half or three
        /// quarters of the strip height.
        /// </summary>
        public enum AlignStyles
        {
            Top,
            Middle,
            Bottom
        }

        #endregion
    }
}
