using System;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using Belnotro.Main.Management;
using Belnotro.Main.Management.Domain;
using Belnotro.Domain.Management;

namespace Belnotro.Main.Model.Domain
{
  /// <summary>
  /// Persisted through XmlSerializer under the root element "Preferences", so renaming a public
  /// property or changing an XmlElement name changes the file format and drops the saved value on
  /// the next load.
  /// </summary>
  [Serializable]
  [XmlRoot("Preferences")]
  public sealed class UserPreferences
  {
    /// <summary>
    /// Field initializers supply the defaults for any element missing from an older or partial
    /// preferences file, because the serializer only overwrites members it finds.
    /// </summary>
    private int m_courseList = 4;
    private bool m_openCourse = true;
    /// <summary>
    /// Read-only collections are still filled by XmlSerializer through their Add method, so they
    /// must be created in the constructor before deserialization runs.
    /// </summary>
    private CourseVisitedCollection m_coursesVisited;

    ///<summary>
    ///Represents the location of the horizontal splitter that separates
    ///the Page Editor from the Story Map.
    ///</summary>
    private decimal m_horizontalPageStorySplitter;

    ///<summary>
    ///Represents the location of the vertical splitter that separates
    ///the content explorer from the design panel.
    ///</summary>
    private decimal m_verticalFlybrarySplitter;

    /// <summary>
    /// Exposed without a setter, so deserialization relies on this instance already existing.
    /// </summary>
    private Collection<UserCredentials> m_users;

    private string m_currentUser;

    ///<summary>
    ///Quality with which the Story Map renders content.
    ///</summary>
    private int m_storyMapRenderQuality = 2;

    ///<summary>
    ///Settings that determines if the default models should be loaded on start up.
    ///</summary>
    private bool m_loadDefaultModelsOnStartUp;

    ///<summary>
    ///Settings that determines if the default components should be loaded on start up.
    ///</summary>
    private bool m_loadDefaultComponentsOnStartUp;

    ///<summary>
    ///Specifies the HelpLoadcontext to use when attempting to show help.
    ///</summary>
    private HelpLoadContext m_helpLoadContext = HelpLoadContext.OnlineThenLocal;

    ///<summary>
    ///Specifies the display setting configured by the user.
    ///</summary>
    private DisplaySettings m_displaySettings;

    ///<summary>
    ///Specifies the Visual Hint setting configured by the user.
    ///</summary>
    private VisualHints m_visualHintsSettings;

    ///<summary>
    ///Default location for publishing packages
    ///</summary>
    private string m_publishPath = DomainConstants.DefaultStoryLocation;

    ///<summary>
    ///Default folder for story related operations.
    ///</summary>
    private string m_defaultStoryLocation = DomainConstants.DefaultStoryLocation;

    ///<summary>
    ///Default folder for model related operations.
    ///</summary>
    private string m_defaultModelLocation = DomainConstants.DefaultModelLocation;

    ///<summary>
    ///Default folder for component related operations.
    ///</summary>
    private string m_defaultComponentLocation = DomainConstants.DefaultComponentLocation;

    ///<summary>
    ///Default folder for effect related operations.
    ///</summary>
    private string m_defaultEffectLocation = DomainConstants.DefaultEffectLocation;

    ///<summary>
    ///Default folder for graphic related operations.
    ///</summary>
    private string m_defaultGraphicLocation = DomainConstants.DefaultGraphicLocation;

    ///<summary>
    ///Default folder for audio related operations.
    ///</summary>
    private string m_defaultAudioLocation = DomainConstants.DefaultAudioLocation;

    ///<summary>
    ///Default folder for video related operations.
    ///</summary>
    private string m_defaultVideoLocation = DomainConstants.DefaultVideoLocation;

    ///<summary>
    ///Default folder for Flash related operations.
    ///</summary>
    private string m_defaultFlashLocation = DomainConstants.DefaultFlashLocation;

    ///<summary>
    ///Default folder for document related operations.
    ///</summary>
    private string m_defaultDocumentLocation = DomainConstants.DefaultDocumentLocation;

    /// <summary>
    /// Guid.Empty is the starting value, so code reading this must treat an empty Guid as "no group
    /// chosen".
    /// </summary>
    private Guid m_defaultGroupId = Guid.Empty;
    private Guid m_defaultSelectedModelId = DomainConstants.DefaultTitleModelId;

    ///<summary>
    ///Indicates if the welcome screen should be displayed.
    ///</summary>
    private bool m_showWelcomeScreen = true;

    ///<summary>
    ///Identifies if the flash warning should be shown.
    ///</summary>
    private bool m_showFlashWarning = true;

    ///<summary>
    ///Identifies if the flash version warning should be shown.
    ///</summary>
    private bool m_showFlashVersionWarning = true;

    ///<summary>
    ///Encoded version number supplied by the Belnotro Update Service.
    ///</summary>
    private string m_versionKey = string.Empty;

    ///<summary>
    ///Zoom level that is configured in the Page Editor.
    ///</summary>
    private decimal m_pageEditorZoom = new decimal(-1);

    ///<summary>
    ///Zoom level that is configured in the Story Map.
    ///</summary>
    private decimal m_storyMapZoom = new decimal(-1);

    ///<summary>
    ///Identifies if the video help should be shown.
    ///</summary>
    private bool m_showVideoHelp = true;

    ///<summary>
    ///Identifies if the powerpoint notice should be shown.
    ///</summary>
    private bool m_showPowerPointNotice = true;

    ///<summary>
    ///Default copy paste offset
    ///</summary>
    private int m_defaultCopyPasteOffset = 0;

    ///<summary>
    ///Default preview format
    ///</summary>
    private PreviewFormat m_defaultPreviewFormat;

    /// <summary>
    /// Starts at 1024 by 768 until the user stores another size.
    /// </summary>
    private System.Drawing.Size m_webBrowserSize = new System.Drawing.Size(1024, 768);

    private bool m_shownRegistrationForm = false;

    ///<summary>
    ///Constructs a new instance of the UserPreferences class.
    ///Intentionally declared internal so that only code in this assembly can construct
    ///this object. 
    ///</summary>
    internal UserPreferences()
    {
      // Created here rather than lazily because the getter has no null check and the serializer
      // appends into it.
      m_coursesVisited = new CourseVisitedCollection();
      m_users = new Collection<UserCredentials>();
      // Replaced wholesale if the file contains a DisplaySettings element, since this property has
      // a public setter.
      m_displaySettings = new DisplaySettings();
      m_visualHintsSettings = new VisualHints();
    }

    ///<summary>
    ///Gets and sets the CourseStyle of the CourseList style to display.
    ///</summary>
    public int CourseList {
      get
      {
        return m_courseList;
      }
      set
      {
        m_courseList = value;
      }
    }

    ///<summary>
    ///If true, the current course will automatically be opened when Belnotro
    ///is launched.
    ///</summary>
    public bool OpenCourse {
      get
      {
        return m_openCourse;
      }
      set
      {
        m_openCourse = value;
      }
    }
    ///<summary>
    ///Gets  the collection of VisitedCourses.
    ///</summary>
    ///<returns> <see cref="Domain.CourseVisitedCollection" /></returns>
    public CourseVisitedCollection CoursesVisited {
      get
      {
        return m_coursesVisited;
      }
    }

    ///<summary>
    ///Gets or sets the location of the horizontal splitter.
    ///</summary>
    [XmlElement("H_Splitter_1")]
    public decimal HorizontalPageStorySplitter {
      get
      {
        return m_horizontalPageStorySplitter;
      }
      set
      {
        m_horizontalPageStorySplitter = value;
      }
    }

    ///<summary>
    ///Gets or sets the location of the vertical splitter.
    ///</summary>
    [XmlElement("V_Splitter_1")]
    public decimal VerticalFlybrarySplitter {
      get
      {
        return m_verticalFlybrarySplitter;
      }
      set
      {
        m_verticalFlybrarySplitter = value;
      }
    }

    ///<summary>
    ///Gets the collection of UserCredentials that can be found on this system.
    ///</summary>
    public Collection<UserCredentials> Users {
      get
      {
        return m_users;
      }
    }

    ///<summary>
   ///Gets or sets the current user that is logged on this system.
   ///</summary>
    public string CurrentUser {
      get
      {
        return m_currentUser;
      }
      set
      {
        m_currentUser = value;
      }
    }

    ///<summary>
    ///Gets or sets quality with which the Story Map should render content.
    ///</summary>
    public int StoryMapRenderQuality {
      get
      {
        return m_storyMapRenderQuality;
      }
      set
      {
        m_storyMapRenderQuality = value;
      }
    }

    ///<summary>
    ///Gets or sets a value indicating whether or not the default models should
    /// be loaded on start up.
    ///</summary>
    public bool LoadDefaultModelsOnStartUp {
      get
      {
        return m_loadDefaultModelsOnStartUp;
      }
      set
      {
        m_loadDefaultModelsOnStartUp = value;
      }
    }

    ///<summary>
    ///Gets or sets a value indicating whether or not the default components should
    /// be loaded on start up.
    ///</summary>
    public bool LoadDefaultComponentsOnStartUp {
      get
      {
        return m_loadDefaultComponentsOnStartUp;
      }
      set
      {
        m_loadDefaultComponentsOnStartUp = value;
      }
    }

    ///<summary>
    ///Specifies the HelpLoadcontext to follow when attempting to show help.
    ///</summary>
    public HelpLoadContext HelpLoadContext {
      get
      {
        return m_helpLoadContext;
      }
      set
      {
        m_helpLoadContext = value;
      }
    }

    ///<summary>
    ///Specifies the display settings.
    ///</summary>
    public DisplaySettings DisplaySettings {
      get
      {
        return m_displaySettings;
      }
      set
      {
        m_displaySettings = value;
      }
    }

    ///<summary>
    ///Specifies the visual hints settings.
    ///</summary>
    public VisualHints VisualHintsSettings {
      get
      {
        return m_visualHintsSettings;
      }
      set
      {
        m_visualHintsSettings = value;
      }
    }

    ///<summary>
    ///Gets or sets a value indicating the publish path.
    /// </summary>
    public string PublishPath {
      get
      {
        return m_publishPath;
      }
      set
      {
        m_publishPath = value;
      }
    }

    ///<summary>
    ///Gets or sets a value indicating the location of where Stories should be searched for.
    ///</summary>
    public string DefaultStoryLocation {
      get
      {
        return m_defaultStoryLocation;
      }
      set
      {
        m_defaultStoryLocation = value;
      }
    }

    ///<summary>
    ///Gets or sets a value indicating the location of where Models should be searched for.
    ///</summary>
    public string DefaultModelLocation {
      get
      {
        return m_defaultModelLocation;
      }
      set
      {
        m_defaultModelLocation = value;
      }
    }

    ///<summary>
    ///Gets or sets a value indicating the location of where Components should be searched for.
    ///</summary>
    public string DefaultComponentLocation {
      get
      {
        return m_defaultComponentLocation;
      }
      set
      {
        m_defaultComponentLocation = value;
      }
    }

    ///<summary>
    ///Gets or sets a value indicating the location of where Effects should be searched for.
    ///</summary>
    public string DefaultEffectLocation {
      get
      {
        return m_defaultEffectLocation;
      }
      set
      {
        m_defaultEffectLocation = value;
      }
    }

    ///<summary>
    ///Gets or sets a value indicating the location of where Graphics should be searched for.
    ///</summary>
    public string DefaultGraphicLocation {
      get
      {
        return m_defaultGraphicLocation;
      }
      set
      {
        m_defaultGraphicLocation = value;
      }
    }

    ///<summary>
    ///Gets or sets a value indicating the location of where Audio should be searched for.
    ///</summary>
    public string DefaultAudioLocation {
      get
      {
        return m_defaultAudioLocation;
      }
      set
      {
        m_defaultAudioLocation = value;
      }
    }

    ///<summary>
    ///Gets or sets a value indicating the location of where Video should be searched for.
    ///</summary>
    public string DefaultVideoLocation {
      get
      {
        return m_defaultVideoLocation;
      }
      set
      {
        m_defaultVideoLocation = value;
      }
    }

    ///<summary>
    ///Gets or sets a value indicating the location of where Flash should be searched for.
    ///</summary>
    public string DefaultFlashLocation {
      get
      {
        return m_defaultFlashLocation;
      }
      set
      {
        m_defaultFlashLocation = value;
      }
    }

    /// <summary>
    /// Default folder for document related operations, starting at the domain default document
    /// location.
    /// </summary>
    public string DefaultDocumentLocation {
      get
      {
        return m_defaultDocumentLocation;
      }
      set
      {
        m_defaultDocumentLocation = value;
      }
    }

    /// <summary>
    /// Empty until set; callers must handle Guid.Empty.
    /// </summary>
    public Guid DefaultGroupId {
      get
      {
        return m_defaultGroupId;
      }
      set
      {
        m_defaultGroupId = value;
      }
    }

    /// <summary>
    /// Starts at the domain default title model id rather than empty.
    /// </summary>
    public Guid DefaultSelectedModelId {
      get
      {
        return m_defaultSelectedModelId;
      }
      set
      {
        m_defaultSelectedModelId = value;
      }
    }

    ///<summary>
    ///Gets or sets a value indicating whether or not the Welcome Screen
    ///should be visible.
    ///</summary>
    public bool ShowWelcomeScreen {
      get
      {
        return m_showWelcomeScreen;
      }
      set
      {
        m_showWelcomeScreen = value;
      }
    }

    ///<summary>
    ///Gets or sets a value indicating whether or not the Flash Warning
    ///should be visible.
    ///</summary>
    public bool ShowFlashWarning {
      get
      {
        return m_showFlashWarning;
      }
      set
      {
        m_showFlashWarning = value;
      }
    }

    ///<summary>
    ///Gets or sets a value indicating whether or not the Flash Version Warning
    ///should be visible.
    ///</summary>
    public bool ShowFlashVersionWarning {
      get
      {
        return m_showFlashVersionWarning;
      }
      set
      {
        m_showFlashVersionWarning = value;
      }
    }

    ///<summary>
    ///Gets or sets the version key given to us from the Update Service.
    ///</summary>
    [XmlIgnore()]
    public string VersionKey {
      get
      {
        return m_versionKey;
      }
      set
      {
        m_versionKey = value;
      }
    }

    ///<summary>
    ///Gets or sets the zoom level that is used in the Page Editor.
    ///</summary>
    public decimal PageEditorZoom {
      get
      {
        return m_pageEditorZoom;
      }
      set
      {
        m_pageEditorZoom = value;
      }
    }

    ///<summary>
    ///Gets or sets the zoom level that is used in the Story Map.
    ///</summary>
    public decimal StoryMapZoom {
      get
      {
        return m_storyMapZoom;
      }
      set
      {
        m_storyMapZoom = value;
      }
    }

    ///<summary>
    ///Gets or sets a value indicating whether or not the Video Help
    ///should be visible.
    ///</summary>
    public bool ShowVideoHelp {
      get
      {
        return m_showVideoHelp;
      }
      set
      {
        m_showVideoHelp = value;
      }
    }

    ///<summary>
    ///Gets or sets the default copy paste offset
    ///</summary>
    public int DefaultCopyPasteOffset {
      get
      {
        return m_defaultCopyPasteOffset;
      }
      set
      {
        m_defaultCopyPasteOffset = value;
      }
    }

    ///<summary>
    ///Gets or sets a value indicating whether or not  the PowerPoint Notice
    ///should be visible.
    ///</summary>
    public bool ShowPowerPointNotice {
      get
      {
        return m_showPowerPointNotice;
      }
      set
      {
        m_showPowerPointNotice = value;
      }
    }

    ///<summary>
    ///Gets or sets default preview format
    ///</summary>
    public PreviewFormat DefaultPreviewFormat {
      get
      {
        return m_defaultPreviewFormat;
      }
      set
      {
        m_defaultPreviewFormat = value;
      }
    }

    /// <summary>
    /// A struct value, so the getter returns a copy and changing Width or Height on it does not
    /// update the stored size; assign a whole new Size instead.
    /// </summary>
    public System.Drawing.Size WebBrowserSize {
      get
      {
        return m_webBrowserSize;
      }
      set
      {
        m_webBrowserSize = value;
      }
    }

    /// <summary>
    /// Starts false and is stored with the other preferences, so it stays set across sessions once
    /// assigned.
    /// </summary>
    public bool ShownRegistrationForm {
      get
      {
        return m_shownRegistrationForm;
      }
      set
      {
        m_shownRegistrationForm = value;
      }
    }

    /// <summary>
    /// These start at the same domain defaults as the matching default folders but are tracked
    /// separately, so browsing does not change the configured defaults.
    /// </summary>
    private string m_lastSearchedAnimationPath = DomainConstants.DefaultFlashLocation;
    private string m_lastSearchedAudioPath = DomainConstants.DefaultAudioLocation;
    private string m_lastSearchedImagePath = DomainConstants.DefaultGraphicLocation;
    private string m_lastSearchedStoryPath = DomainConstants.DefaultStoryLocation;
    private string m_lastSearchedVideoPath = DomainConstants.DefaultVideoLocation;

    /// <summary>
    /// Paired with the Flash default location.
    /// </summary>
    public string LastSearchedAnimationPath {
      get {
        return m_lastSearchedAnimationPath;
      }
      set {
        m_lastSearchedAnimationPath = value;
      }
    }

    public string LastSearchedAudioPath {
      get {
        return m_lastSearchedAudioPath;
      }
      set {
        m_lastSearchedAudioPath = value;
      }
    }

    /// <summary>
    /// Paired with the graphic default location.
    /// </summary>
    public string LastSearchedImagePath {
      get {
        return m_lastSearchedImagePath;
      }
      set {
        m_lastSearchedImagePath = value;
      }
    }

    public string LastSearchedStoryPath {
      get {
        return m_lastSearchedStoryPath;
      }
      set {
        m_lastSearchedStoryPath = value;
      }
    }

    public string LastSearchedVideoPath {
      get {
        return m_lastSearchedVideoPath;
      }
      set {
        m_lastSearchedVideoPath = value;
      }
    }
  }
}
