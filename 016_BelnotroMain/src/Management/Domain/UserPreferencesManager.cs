/*
 * Keeps one in-memory preferences object that is loaded from and saved to an XML file in the user
 * data directory. Window geometry and auto-update settings live instead in the current user's
 * registry. Load should run before any member that calls Save, because Save writes the whole
 * in-memory object over the file, and before Load that object holds only defaults. Some setters
 * save at once when the value changes. Others only change memory and rely on a later Save. Many
 * path getters repair empty or missing locations with defaults on read.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.IO;
using System.Xml.Serialization;
using Belnotro.Domain.Management;
using Belnotro.Main.Model.Domain;
using Belnotro.ModelComponentDB.Data;
using Belnotro.Utils.Service;
using Microsoft.Win32;

#endregion

namespace Belnotro.Main.Management.Domain
{
    public static class UserPreferencesManager
    {
        #region Const and Data Members

        // Data
        private static UserPreferences m_userPreferences = new UserPreferences();

        // Registry SubKeys
        public const string RegistryCurrentUserSubKey = @"Software\Belnotro";

        // Autoupdate registry entry
        private static readonly string AutoUpdateRegistryKey = string.Format(@"{0}\AutoUpdate", RegistryCurrentUserSubKey);

        // Filenames
        private const string UserPreferencesFilename = "prefs.xml";

        // AutoUpdate constatns
        private const string AutoUpdateCheckOnStartUpKey = "Check For Updates On Startup";
        private const bool AutoUpdateCheckOnStartUpDefaultValue = true;
        private const string AutoUpdateFrequencyInDaysKey = "Frequency In Days";
        private const int AutoUpdateFrequencyInDaysKeyDefaultValue = 1;
        /// <summary>
        /// Upper clamp for the update frequency in days; both the getter and the setter force
        /// values into the range 0 to 10.
        /// </summary>
        public const int AutoUpdateMaxDaysBetweenChecks = 10;
        private const string AutoUpdateLastDateCheckedKey = "Last Date Checked";
        /// <summary>
        /// Written back when the stored date is missing or cannot be parsed, so a never-checked
        /// state reads as the earliest possible date.
        /// </summary>
        private static readonly DateTime AutoUpdateLastDateCheckedDefaultValue = DateTime.MinValue;

        #endregion

        #region Properties

        /// <summary>
        /// Despite the name, holds the full path of the preferences file, not a directory. It is
        /// computed on first access and kept for the process lifetime.
        /// </summary>
        private static string m_userPreferencesDirectory;

        /// <summary>
        /// Path to user pref
        /// </summary>
        private static string UserPreferencesFile
        {
            get
            {
                if (string.IsNullOrEmpty(m_userPreferencesDirectory))
                {
                    // Combined once; later changes to the user data directory do not affect the
                    // cached path.
                    m_userPreferencesDirectory = Path.Combine(FileManager.Current.UserDataDirectory,
                                                              UserPreferencesFilename);
                }
                return m_userPreferencesDirectory;
            }
        }

        /// <summary>
        /// Whether the Preference Manager has been loaded
        /// </summary>
        private static bool m_isLoaded;

        /// <summary>
        /// Set by both Load paths (successful read or reset to defaults) and never cleared; it
        /// stays false if Load throws anything other than InvalidOperationException.
        /// </summary>
        public static bool IsLoaded
        {
            get { return m_isLoaded; }
        }

        #endregion

        #region Load / Save Prefs Methods

        /// <summary>
        /// Loads the preferences
        /// </summary>
        public static void Load()
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(UserPreferences));
                // OpenOrCreate makes an empty file when none exists. Deserializing that empty
                // stream throws InvalidOperationException, so a first run goes through the catch
                // below and writes defaults.
                using (FileStream file = File.Open(UserPreferencesFile, FileMode.OpenOrCreate))
                {
                    // XmlSerializer wraps malformed or mismatched XML in
                    // InvalidOperationException. That is the one exception handled here; IO errors
                    // such as a locked file propagate to the caller.
                    object deObj = serializer.Deserialize(file);
                    m_userPreferences = (UserPreferences)deObj;
                    file.Close();
                }
                serializer = null;
                m_isLoaded = true;
            }
            catch (InvalidOperationException)
            {
                // Reset to defaults - I dont fully trust reading the setting, so lets at least save the defaults.
                m_userPreferences = new UserPreferences();
                // Overwrites the unreadable file with a defaults document so the next Load
                // succeeds.
                Save();
                m_isLoaded = true;
            }
        }

        /// <summary>
        /// Saves Preferences
        /// </summary>
        public static void Save()
        {
            XmlSerializer serializer = new XmlSerializer(typeof(UserPreferences));
            // FileMode.Create truncates any existing file, so each save replaces the whole
            // document rather than appending.
            using (FileStream file = File.Open(UserPreferencesFile, FileMode.Create))
            {
                serializer.Serialize(file, m_userPreferences);
                file.Close();
            }
            serializer = null;
        }

        #endregion

        #region Course List

        /// <summary>
        /// Caps how many entries CoursesVisitedList returns. The setter only changes memory and is
        /// persisted at the next Save.
        /// </summary>
        public static int CourseListSize
        {
            get { return m_userPreferences.CourseList; }
            set { m_userPreferences.CourseList = value; }
        }

        public static bool AutoOpenCourse
        {
            get { return m_userPreferences.OpenCourse; }
            set { m_userPreferences.OpenCourse = value; }
        }

        #endregion

        #region Window Position

        public static string PublishPath
        {
            get
            {
                if (string.IsNullOrEmpty(m_userPreferences.PublishPath))
                {
                    // Fills the default into memory only; it is written out with whatever later
                    // call invokes Save.
                    m_userPreferences.PublishPath = DomainConstants.DefaultStoryLocation;
                }
                return m_userPreferences.PublishPath;
            }
            set { m_userPreferences.PublishPath = value; }
        }

        public static int StoryMapRenderQuality
        {
            get
            {
                return 5;
            }
            set { m_userPreferences.StoryMapRenderQuality = value; }
        }

        #endregion

        #region Window Position

        public static Size AppSize
        {
            get
            {
                // CreateSubKey opens the subkey if it exists or creates it, so the read never
                // fails for a missing key. Absent values fall back to 800 by 600.
                RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryCurrentUserSubKey);
                return new Size((int)key.GetValue("width", 800), (int)key.GetValue("height", 600));
            }
            set
            {
                RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryCurrentUserSubKey);
                // Skips the write when the stored size already matches. A first save of exactly
                // 800 by 600 therefore writes nothing, and the getter's defaults keep producing
                // the same result.
                if ((int)key.GetValue("width", 800) == value.Width && (int)key.GetValue("height", 600) == value.Height)
                    return;

                key.SetValue("width", value.Width);
                key.SetValue("height", value.Height);
            }
        }

        public static Point AppPosition
        {
            get
            {
                RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryCurrentUserSubKey);
                // The casts expect the values to be registry integers, which is how the setter
                // stores them. Missing values give a position of 0,0.
                return new Point((int)key.GetValue("x", 0), (int)key.GetValue("y", 0));
            }
            set
            {
                RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryCurrentUserSubKey);
                if ((int)key.GetValue("x", 0) == value.X && (int)key.GetValue("y", 0) == value.Y)
                    return;

                key.SetValue("x", value.X);
                key.SetValue("y", value.Y);
            }
        }

        public static bool AppMaximized
        {
            get
            {
                RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryCurrentUserSubKey);
                // Missing value defaults to 1, so a fresh profile starts maximized.
                // Convert.ToBoolean treats any nonzero integer as true.
                return Convert.ToBoolean(key.GetValue("maximized", 1));
            }
            set
            {
                RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryCurrentUserSubKey);
                if (Convert.ToBoolean(key.GetValue("maximized", 1)) == value)
                    return;

                // Stored as a DWORD 0 or 1 so the getter's Convert.ToBoolean reads it back
                // consistently.
                key.SetValue("maximized", value ? 1 : 0, RegistryValueKind.DWord);
            }
        }

        #endregion

        #region Set Splitter Positions

        /// <summary>
        /// Fraction of the available space given to the splitter; valid values lie in the half-open
        /// range (0, 1].
        /// </summary>
        public static decimal HSplitter1
        {
            get
            {
                // Zero, negative or above-one stored values yield 0.75 without altering the stored
                // field. In-range values are rounded to four places, for example 0.123456 gives
                // 0.1235.
                if (m_userPreferences.HorizontalPageStorySplitter <= 0 || m_userPreferences.HorizontalPageStorySplitter > 1)
                {
                    return Convert.ToDecimal(0.75);
                }
                else
                {
                    return Math.Round(m_userPreferences.HorizontalPageStorySplitter, 4);
                }
            }
            set
            {
                //over 0, under or equal to 1, 
                if (value <= 0 || value > 1)
                {
                    // Out-of-range input is replaced with the same 0.75 default the getter uses,
                    // so getter and setter agree.
                    value = Convert.ToDecimal(0.75);
                }

                // Math.Round on decimal rounds midpoints to even, so 0.12345 becomes 0.1234 and
                // 0.12355 becomes 0.1236. Only the rounded value is stored, and the change is not
                // saved here.
                decimal rounded = Math.Round(value, 4);

                if (m_userPreferences.HorizontalPageStorySplitter != rounded)
                {
                    m_userPreferences.HorizontalPageStorySplitter = rounded;
                }

            }
        }

        public static decimal VSplitter1
        {
            get
            {
                // Same rules as HSplitter1 with a default of 0.66. For example, a stored 1.5 reads
                // as 0.66 and a stored 0.5 reads as 0.5.
                if (m_userPreferences.VerticalFlybrarySplitter <= 0 || m_userPreferences.VerticalFlybrarySplitter > 1)
                {
                    return Convert.ToDecimal(0.66);
                }
                else
                {
                    return Math.Round(m_userPreferences.VerticalFlybrarySplitter, 4);
                }
            }
            set
            {
                //over 0, under or equal to 1, 
                if (value <= 0 || value > 1)
                {
                    value = Convert.ToDecimal(0.66);
                }

                decimal rounded = Math.Round(value, 4);

                if (m_userPreferences.VerticalFlybrarySplitter != rounded)
                {
                    m_userPreferences.VerticalFlybrarySplitter = rounded;
                }

            }
        }

        
        #endregion

        #region User Management

        /// <summary>
        /// Returns the live collection, so callers that add or remove entries change the
        /// preferences directly; those changes reach the file only on a later Save.
        /// </summary>
        public static Collection<UserCredentials> Users
        {
            get { return m_userPreferences.Users; }
        }

        public static string CurrentUser
        {
            get
            {
                // Covers both the null written by ClearAllUsers and the empty string written by
                // the setter, so neither is passed to decryption.
                if (string.IsNullOrEmpty(m_userPreferences.CurrentUser)) return string.Empty;

                return FBCrypt.Decrypt(m_userPreferences.CurrentUser);
            }
            set
            {
                // Compares the plain input against the stored encrypted text. Setting the same
                // name again can still pass this check and re-encrypt and save.
                if (m_userPreferences.CurrentUser != value)
                {
                    if (!string.IsNullOrEmpty(value))
                    {
                        // The user name is kept encrypted in the file and decrypted on each read.
                        m_userPreferences.CurrentUser = FBCrypt.Encrypt(value);
                    }
                    else
                    {
                        m_userPreferences.CurrentUser = string.Empty;
                    }
                    Save();
                }
            }
        }

        /// <summary>
        /// Linear scan with exact, case-sensitive string comparison. It returns the first match, or
        /// null when no entry has this name.
        /// </summary>
        public static UserCredentials GetUser(string
            username)
        {
            foreach (UserCredentials user in m_userPreferences.Users)
            {
                if (user.Username == username)
                    return user;
            }
            return null;
        }

        public static bool UserAlreadyAdded(string username)
        {
            foreach (UserCredentials user in m_userPreferences.Users)
            {
                if (user.Username == username)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns false when an entry with this name already exists and its password was replaced
        /// in memory. Only the new-user path calls Save, so an updated password is written at the
        /// next Save. Returns true after appending and saving a new entry.
        /// </summary>
        public static bool UpdateUserInfo(string
                                              username, string password)
        {
            foreach (UserCredentials user in m_userPreferences.Users)
            {
                if (user.Username == username)
                {
                    user.Password = password;
                    return false;
                }
            }

            UserCredentials newUser = new UserCredentials();
            newUser.Username = username;
            newUser.Password = password;
            m_userPreferences.Users.Add(newUser);

            Save();
            return true;
        }

        public static void ClearAllUsers()
        {
            m_userPreferences.Users.Clear();
            // Null here is handled by the CurrentUser getter, which reads it as an empty name.
            m_userPreferences.CurrentUser = null;
            Save();
        }

        #endregion

        #region General Preferences

        public static bool LoadDefaultModelsOnStartUp
        {
            get { return m_userPreferences.LoadDefaultModelsOnStartUp; }
            set { m_userPreferences.LoadDefaultModelsOnStartUp = value; }
        }

        public static bool LoadDefaultComponentsOnStartUp
        {
            get { return m_userPreferences.LoadDefaultComponentsOnStartUp; }
            set { m_userPreferences.LoadDefaultComponentsOnStartUp = value; }
        }

        public static HelpLoadContext HelpLoadContext
        {
            get { return m_userPreferences.HelpLoadContext; }
            set { m_userPreferences.HelpLoadContext = value; }
        }


        public static DisplaySettings DisplaySettings
        {
            get { return m_userPreferences.DisplaySettings; }
            set { m_userPreferences.DisplaySettings = value; }
        }

        public static VisualHints VisualHintsSettings
        {
            get { return m_userPreferences.VisualHintsSettings; }
            set { m_userPreferences.VisualHintsSettings = value; }
        }

        /// <summary>
        /// Story, Model, Component, Effect and Flash locations share these rules. An empty value is
        /// replaced with the default and saved. A value naming a missing directory is created on
        /// demand; if creation fails, the default is put in memory without saving, so the stored
        /// path is retried on the next load.
        /// </summary>
        public static string DefaultStoryLocation
        {
            get
            {
                if (string.IsNullOrEmpty(m_userPreferences.DefaultStoryLocation))
                {
                    m_userPreferences.DefaultStoryLocation = DomainConstants.DefaultStoryLocation;
                    Save();
                }
                if (!Directory.Exists(m_userPreferences.DefaultStoryLocation))
                {
                    try
                    {
                        // Creating the directory here lets a configured but deleted folder
                        // reappear instead of being dropped in favour of the default.
                        Directory.CreateDirectory(m_userPreferences.DefaultStoryLocation);
                    }
                    catch
                    {
                        m_userPreferences.DefaultStoryLocation = DomainConstants.DefaultStoryLocation;
                    }
                }

                return m_userPreferences.DefaultStoryLocation;
            }
            set
            {
                if (m_userPreferences.DefaultStoryLocation != value)
                {
                    // Null, empty or whitespace-only input resets the location to the default and
                    // saves, so a blank path is never stored.
                    if (string.IsNullOrEmpty(value) || value.Trim().Length == 0)
                    {
                        m_userPreferences.DefaultStoryLocation = DomainConstants.DefaultStoryLocation;
                        Save();
                        return;
                    }

                    m_userPreferences.DefaultStoryLocation = value;
                    Save();
                }
            }
        }

        public static string DefaultModelLocation
        {
            get
            {
                if (string.IsNullOrEmpty(m_userPreferences.DefaultModelLocation))
                {
                    m_userPreferences.DefaultModelLocation = DomainConstants.DefaultModelLocation;
                    Save();
                }
                if (!Directory.Exists(m_userPreferences.DefaultModelLocation))
                {
                    try
                    {
                        Directory.CreateDirectory(m_userPreferences.DefaultModelLocation);
                    }
                    catch
                    {
                        m_userPreferences.DefaultModelLocation = DomainConstants.DefaultModelLocation;
                    }
                }

                return m_userPreferences.DefaultModelLocation;
            }
            set
            {
                if (m_userPreferences.DefaultModelLocation != value)
                {
                    if (string.IsNullOrEmpty(value) || value.Trim().Length == 0)
                    {
                        m_userPreferences.DefaultModelLocation = DomainConstants.DefaultModelLocation;
                        Save();
                        return;
                    }

                    m_userPreferences.DefaultModelLocation = value;
                    Save();
                }
            }
        }

        public static string DefaultComponentLocation
        {
            get
            {
                if (string.IsNullOrEmpty(m_userPreferences.DefaultComponentLocation))
                {
                    m_userPreferences.DefaultComponentLocation = DomainConstants.DefaultComponentLocation;
                    Save();
                }
                if (!Directory.Exists(m_userPreferences.DefaultComponentLocation))
                {
                    try
                    {
                        Directory.CreateDirectory(m_userPreferences.DefaultComponentLocation);
                    }
                    catch
                    {
                        m_userPreferences.DefaultComponentLocation = DomainConstants.DefaultComponentLocation;
                    }
                }

                return m_userPreferences.DefaultComponentLocation;
            }
            set
            {
                if (m_userPreferences.DefaultComponentLocation != value)
                {
                    if (string.IsNullOrEmpty(value) || value.Trim().Length == 0)
                    {
                        m_userPreferences.DefaultComponentLocation = DomainConstants.DefaultComponentLocation;
                        Save();
                        return;
                    }

                    m_userPreferences.DefaultComponentLocation = value;
                    Save();
                }
            }
        }

        public static string DefaultEffectLocation
        {
            get
            {
                if (string.IsNullOrEmpty(m_userPreferences.DefaultEffectLocation))
                {
                    m_userPreferences.DefaultEffectLocation = DomainConstants.DefaultEffectLocation;
                    Save();
                }
                if (!Directory.Exists(m_userPreferences.DefaultEffectLocation))
                {
                    try
                    {
                        Directory.CreateDirectory(m_userPreferences.DefaultEffectLocation);
                    }
                    catch
                    {
                        m_userPreferences.DefaultEffectLocation = DomainConstants.DefaultEffectLocation;
                    }
                }

                return m_userPreferences.DefaultEffectLocation;
            }
            set
            {
                if (m_userPreferences.DefaultEffectLocation != value)
                {
                    if (string.IsNullOrEmpty(value) || value.Trim().Length == 0)
                    {
                        m_userPreferences.DefaultEffectLocation = DomainConstants.DefaultEffectLocation;
                        Save();
                        return;
                    }

                    m_userPreferences.DefaultEffectLocation = value;
                    Save();
                }
            }
        }

        /// <summary>
        /// Graphic, Audio, Video and Document locations use a stricter rule than the story-style
        /// locations. A missing directory is not created; the value is replaced with the default
        /// and saved at once.
        /// </summary>
        public static string DefaultGraphicLocation
        {
            get
            {
                if (string.IsNullOrEmpty(m_userPreferences.DefaultGraphicLocation) ||
                    !Directory.Exists(m_userPreferences.DefaultGraphicLocation))
                {
                    m_userPreferences.DefaultGraphicLocation = DomainConstants.DefaultGraphicLocation;
                    Save();
                }

                return m_userPreferences.DefaultGraphicLocation;
            }
            set
            {
                if (m_userPreferences.DefaultGraphicLocation != value)
                {
                    if (string.IsNullOrEmpty(value) || value.Trim().Length == 0)
                    {
                        m_userPreferences.DefaultGraphicLocation = DomainConstants.DefaultGraphicLocation;
                        Save();
                        return;
                    }

                    m_userPreferences.DefaultGraphicLocation = value;
                    Save();
                }
            }
        }

        public static string DefaultAudioLocation
        {
            get
            {
                if (string.IsNullOrEmpty(m_userPreferences.DefaultAudioLocation) ||
                    !Directory.Exists(m_userPreferences.DefaultAudioLocation))
                {
                    m_userPreferences.DefaultAudioLocation = DomainConstants.DefaultAudioLocation;
                    Save();
                }

                return m_userPreferences.DefaultAudioLocation;
            }
            set
            {
                if (m_userPreferences.DefaultAudioLocation != value)
                {
                    if (string.IsNullOrEmpty(value) || value.Trim().Length == 0)
                    {
                        m_userPreferences.DefaultAudioLocation = DomainConstants.DefaultAudioLocation;
                        Save();
                        return;
                    }

                    m_userPreferences.DefaultAudioLocation = value;
                    Save();
                }
            }
        }

        public static string DefaultVideoLocation
        {
            get
            {
                if (string.IsNullOrEmpty(m_userPreferences.DefaultVideoLocation) ||
                    !Directory.Exists(m_userPreferences.DefaultVideoLocation))
                {
                    m_userPreferences.DefaultVideoLocation = DomainConstants.DefaultVideoLocation;
                    Save();
                }

                return m_userPreferences.DefaultVideoLocation;
            }
            set
            {
                if (m_userPreferences.DefaultVideoLocation != value)
                {
                    if (string.IsNullOrEmpty(value) || value.Trim().Length == 0)
                    {
                        m_userPreferences.DefaultVideoLocation = DomainConstants.DefaultVideoLocation;
                        Save();
                        return;
                    }

                    m_userPreferences.DefaultVideoLocation = value;
                    Save();
                }
            }
        }

        public static string DefaultFlashLocation
        {
            get
            {
                if (string.IsNullOrEmpty(m_userPreferences.DefaultFlashLocation))
                {
                    m_userPreferences.DefaultFlashLocation = DomainConstants.DefaultFlashLocation;
                    Save();
                }
                if (!Directory.Exists(m_userPreferences.DefaultFlashLocation))
                {
                    try
                    {
                        Directory.CreateDirectory(m_userPreferences.DefaultFlashLocation);
                    }
                    catch
                    {
                        m_userPreferences.DefaultFlashLocation = DomainConstants.DefaultFlashLocation;
                    }
                }

                return m_userPreferences.DefaultFlashLocation;
            }
            set
            {
                if (m_userPreferences.DefaultFlashLocation != value)
                {
                    if (string.IsNullOrEmpty(value) || value.Trim().Length == 0)
                    {
                        m_userPreferences.DefaultFlashLocation = DomainConstants.DefaultFlashLocation;
                        Save();
                        return;
                    }

                    m_userPreferences.DefaultFlashLocation = value;
                    Save();
                }
            }
        }

        public static string DefaultDocumentLocation
        {
            get
            {
                if (string.IsNullOrEmpty(m_userPreferences.DefaultDocumentLocation) ||
                    !Directory.Exists(m_userPreferences.DefaultDocumentLocation))
                {
                    m_userPreferences.DefaultDocumentLocation = DomainConstants.DefaultDocumentLocation;
                    Save();
                }

                return m_userPreferences.DefaultDocumentLocation;
            }
            set
            {
                if (m_userPreferences.DefaultDocumentLocation != value)
                {
                    if (string.IsNullOrEmpty(value) || value.Trim().Length == 0)
                    {
                        m_userPreferences.DefaultDocumentLocation = DomainConstants.DefaultDocumentLocation;
                        Save();
                        return;
                    }

                    m_userPreferences.DefaultDocumentLocation = value;
                    Save();
                }
            }
        }

        /// <summary>
        /// Checks that the stored id still resolves through ModelLightDTO. If it does not, the
        /// title model id is returned while the stored id stays unchanged. The setter does not
        /// save.
        /// </summary>
        public static Guid DefaultSelectedModelId
        {
            get
            {
                if (ModelLightDTO.Get(m_userPreferences.DefaultSelectedModelId) != null)
                {
                    return m_userPreferences.DefaultSelectedModelId;
                }
                else
                {
                    return DomainConstants.DefaultTitleModelId;
                }
            }
            set
            {
                if (m_userPreferences.DefaultSelectedModelId != value)
                {
                    m_userPreferences.DefaultSelectedModelId = value;
                }

            }
        }

        /// <summary>
        /// Like the general preferences above that have plain setters, this changes memory only
        /// until the next Save.
        /// </summary>
        public static Guid DefaultGroupId
        {
            get { return m_userPreferences.DefaultGroupId; }
            set { m_userPreferences.DefaultGroupId = value; }
        }

        /// <summary>
        /// The flag properties from here to ShownRegistrationForm save at once, but only when the
        /// value actually changes. Repeated sets with the same value cause no file write.
        /// </summary>
        public static bool ShowWelcomeScreen
        {
            get { return m_userPreferences.ShowWelcomeScreen; }
            set
            {
                if (m_userPreferences.ShowWelcomeScreen != value)
                {
                    m_userPreferences.ShowWelcomeScreen = value;
                    Save();
                }
            }
        }

        public static bool ShowVideoHelp
        {
            get
            {
                return m_userPreferences.ShowVideoHelp;
            }
            set
            {
                if (m_userPreferences.ShowVideoHelp != value)
                {
                    m_userPreferences.ShowVideoHelp = value;
                    Save();
                }
            }
        }

        public static bool ShowFlashWarning
        {
            get { return m_userPreferences.ShowFlashWarning; }
            set
            {
                if (m_userPreferences.ShowFlashWarning != value)
                {
                    m_userPreferences.ShowFlashWarning = value;
                    Save();
                }
            }
        }

        public static bool ShowFlashVersionWarning
        {
            get { return m_userPreferences.ShowFlashVersionWarning; }
            set
            {
                if (m_userPreferences.ShowFlashVersionWarning != value)
                {
                    m_userPreferences.ShowFlashVersionWarning = value;
                    Save();
                }
            }
        }

        public static bool ShowPowerPointNotice
        {
            get { return m_userPreferences.ShowPowerPointNotice; }
            set
            {
                if (m_userPreferences.ShowPowerPointNotice != value)
                {
                    m_userPreferences.ShowPowerPointNotice = value;
                    Save();
                }
            }
        }

        /// <summary>
        /// Unlike the neighbouring flags, this setter does not call Save, so the offset persists
        /// only if something else saves later.
        /// </summary>
        public static int DefaultCopyPasteOffset
        {
            get { return m_userPreferences.DefaultCopyPasteOffset; }
            set
            {
                if (m_userPreferences.DefaultCopyPasteOffset != value)
                {
                    m_userPreferences.DefaultCopyPasteOffset = value;

                }
            }
        }

        public static string ProVersionKey
        {
            get
            {
                // Null or whitespace-only stored keys read as empty without attempting decryption.
                if ((m_userPreferences.VersionKey == null) || (m_userPreferences.VersionKey.Trim().Length == 0))
                {
                    return string.Empty;
                }

                try
                {
                    // A stored value that cannot be decrypted reads as an empty key instead of
                    // throwing, because the catch swallows every exception.
                    return FBCrypt.Decrypt(m_userPreferences.VersionKey);
                }
                catch
                {
                    return string.Empty;
                }
            }
            set
            {
                string encryptedKey = string.Empty;
                // Blank input clears the stored key to an empty string. Any other input is
                // encrypted before storing.
                if ((value == null) || (value.Trim().Length == 0))
                {
                    encryptedKey = string.Empty;
                }
                else
                {
                    encryptedKey = FBCrypt.Encrypt(value);
                }

                // The comparison is between encrypted forms, so a write happens whenever the new
                // ciphertext differs from the stored one.
                if (encryptedKey != m_userPreferences.VersionKey)
                {
                    m_userPreferences.VersionKey = encryptedKey;
                    Save();
                }
            }
        }

        /// <summary>
        /// Zoom values are stored as given, with no range check, and saved only when they differ
        /// from the stored value.
        /// </summary>
        public static decimal PageEditorZoom
        {
            get { return m_userPreferences.PageEditorZoom; }
            set
            {
                if (m_userPreferences.PageEditorZoom != value)
                {
                    m_userPreferences.PageEditorZoom = value;
                    Save();
                }

            }
        }

        public static decimal StoryMapZoom
        {
            get { return m_userPreferences.StoryMapZoom; }
            set
            {
                if (m_userPreferences.StoryMapZoom != value)
                {
                    m_userPreferences.StoryMapZoom = value;
                    Save();
                }

            }
        }

        public static PreviewFormat DefaultPreviewFormat
        {
            get { return m_userPreferences.DefaultPreviewFormat; }
            set
            {
                if (m_userPreferences.DefaultPreviewFormat != value)
                {
                    m_userPreferences.DefaultPreviewFormat = value;
                    Save();
                }
            }
        }

        /// <summary>
        /// Size is a value type, so != compares width and height; an unchanged size causes no save.
        /// </summary>
        public static Size WebBrowserSize
        {
            get { return m_userPreferences.WebBrowserSize; }
            set
            {
                if (m_userPreferences.WebBrowserSize != value)
                {
                    m_userPreferences.WebBrowserSize = value;
                    Save();
                }
            }
        }

        #endregion

        #region Registration Form

        public static bool ShownRegistrationForm
        {
            get { return m_userPreferences.ShownRegistrationForm; }
            set
            {
                if (m_userPreferences.ShownRegistrationForm != value)
                {
                    m_userPreferences.ShownRegistrationForm = value;
                    Save();
                }
            }
        }

        #endregion

        #region Search Paths

        /// <summary>
        /// Each last-searched path falls back to a related default location when it is empty or its
        /// directory no longer exists. That fallback is saved at once, so a deleted folder is
        /// forgotten on first read.
        /// </summary>
        public static string LastSearchedAnimationPath
        {
            get
            {
                if (string.IsNullOrEmpty(m_userPreferences.LastSearchedAnimationPath) ||
                    !Directory.Exists(m_userPreferences.LastSearchedAnimationPath))
                {
                    m_userPreferences.LastSearchedAnimationPath = DomainConstants.DefaultFlashLocation;
                    Save();
                }

                return m_userPreferences.LastSearchedAnimationPath;
            }
            set
            {
                // No directory check on write; validation happens only in the getter.
                if (m_userPreferences.LastSearchedAnimationPath != value)
                {
                    m_userPreferences.LastSearchedAnimationPath = value;
                    Save();
                }
            }
        }

        public static string LastSearchedAudioPath
        {
            get
            {
                if (string.IsNullOrEmpty(m_userPreferences.LastSearchedAudioPath) ||
                    !Directory.Exists(m_userPreferences.LastSearchedAudioPath))
                {
                    m_userPreferences.LastSearchedAudioPath = DomainConstants.DefaultAudioLocation;
                    Save();
                }

                return m_userPreferences.LastSearchedAudioPath;
            }
            set
            {
                if (m_userPreferences.LastSearchedAudioPath != value)
                {
                    m_userPreferences.LastSearchedAudioPath = value;
                    Save();
                }
            }
        }

        public static string LastSearchedImagePath
        {
            get
            {
                if (string.IsNullOrEmpty(m_userPreferences.LastSearchedImagePath) ||
                    !Directory.Exists(m_userPreferences.LastSearchedImagePath))
                {
                    m_userPreferences.LastSearchedImagePath = DomainConstants.DefaultGraphicLocation;
                    Save();
                }

                return m_userPreferences.LastSearchedImagePath;
            }
            set
            {
                if (m_userPreferences.LastSearchedImagePath != value)
                {
                    m_userPreferences.LastSearchedImagePath = value;
                    Save();
                }
            }
        }

        public static string LastSearchedStoryPath
        {
            get
            {
                if (string.IsNullOrEmpty(m_userPreferences.LastSearchedStoryPath) ||
                    !Directory.Exists(m_userPreferences.LastSearchedStoryPath))
                {
                    m_userPreferences.LastSearchedStoryPath = DomainConstants.DefaultStoryLocation;
                    Save();
                }

                return m_userPreferences.LastSearchedStoryPath;
            }
            set
            {
                if (m_userPreferences.LastSearchedStoryPath != value)
                {
                    m_userPreferences.LastSearchedStoryPath = value;
                    Save();
                }
            }
        }

        public static string LastSearchedVideoPath
        {
            get
            {
                if (string.IsNullOrEmpty(m_userPreferences.LastSearchedVideoPath) ||
                    !Directory.Exists(m_userPreferences.LastSearchedVideoPath))
                {
                    m_userPreferences.LastSearchedVideoPath = DomainConstants.DefaultVideoLocation;
                    Save();
                }

                return m_userPreferences.LastSearchedVideoPath;
            }
            set
            {
                if (m_userPreferences.LastSearchedVideoPath != value)
                {
                    m_userPreferences.LastSearchedVideoPath = value;
                    Save();
                }
            }
        }

        #endregion

        #region Products auto-update

        #region Is autoupdater on startup

        /// <summary>
        /// Stored as a string under the auto-update subkey rather than in the XML file, so it is
        /// independent of the preferences file.
        /// </summary>
        public static bool AutoUpdateCheckOnStartUp
        {
            get
            {
                RegistryKey key = Registry.CurrentUser.CreateSubKey(AutoUpdateRegistryKey);
                bool ret;
                string val = (string)key.GetValue(AutoUpdateCheckOnStartUpKey);

                // A missing value casts to null and fails TryParse, as does any text other than
                // true or false. In that case "True" is written and true returned. For example, a
                // stored "yes" is overwritten with "True".
                if (!Boolean.TryParse(val, out ret))
                {
                    key.SetValue(AutoUpdateCheckOnStartUpKey, true.ToString());
                    return true;
                }
                return ret;
            }
            set
            {
                RegistryKey key = Registry.CurrentUser.CreateSubKey(AutoUpdateRegistryKey);
                bool oldVal;
                string val = (string)key.GetValue(AutoUpdateCheckOnStartUpKey);

                // When the stored text is unparseable, TryParse leaves oldVal false and changed
                // true, so the new value is always written, repairing the entry.
                bool changed = !Boolean.TryParse(val, out oldVal);
                if (oldVal != value || changed)
                {
                    // SetValue with a bool stores its ToString text, "True" or "False", which the
                    // getter's Boolean.TryParse accepts.
                    key.SetValue(AutoUpdateCheckOnStartUpKey, value);
                }
            }
        }

        #endregion

        #region Autoupdate frequency

        public static int AutoUpdateFrequencyInDays
        {
            get
            {
                RegistryKey key = Registry.CurrentUser.CreateSubKey(AutoUpdateRegistryKey);
                int ret = 0;

                object objVal = key.GetValue(AutoUpdateFrequencyInDaysKey);
                bool changed = false;
                // The cast expects an integer registry value, which is how the setter writes it. A
                // missing value uses the default of 1 and marks it for writing back.
                if (objVal != null)
                {
                    ret = (int)objVal;
                }
                else
                {
                    ret = AutoUpdateFrequencyInDaysKeyDefaultValue;
                    changed = true;
                }

                // Clamps into the range 0 to 10 and writes back any corrected value. For example,
                // a stored 15 reads as 10 and 10 is stored; a stored -3 reads as 0 and 0 is
                // stored.
                if (ret < 0)
                {
                    ret = 0;
                    changed = true;
                }
                else if (ret > AutoUpdateMaxDaysBetweenChecks)
                {
                    ret = AutoUpdateMaxDaysBetweenChecks;
                    changed = true;
                }

                if (changed)
                    key.SetValue(AutoUpdateFrequencyInDaysKey, ret);

                return ret;
            }
            set
            {
                RegistryKey key = Registry.CurrentUser.CreateSubKey(AutoUpdateRegistryKey);
                // A missing stored value counts as the default 1 with changed false. Setting 1 on
                // a fresh profile therefore writes nothing, and the getter later fills it in.
                int oldVal = AutoUpdateFrequencyInDaysKeyDefaultValue;
                object objVal = key.GetValue(AutoUpdateFrequencyInDaysKey);
                bool changed = false;
                if (objVal != null)
                {
                    oldVal = (int)objVal;
                }

                // An out-of-range stored value forces a write even if the clamped new value equals
                // the clamped old one. For example, stored 20 and new 12 both clamp to 10, yet 10
                // is written over the 20.
                if (oldVal < 0)
                {
                    oldVal = 0;
                    changed = true;
                }
                else if (oldVal > AutoUpdateMaxDaysBetweenChecks)
                {
                    oldVal = AutoUpdateMaxDaysBetweenChecks;
                    changed = true;
                }

                // The incoming value is clamped with the same bounds. For example, setting 30
                // stores 10 and setting -1 stores 0.
                if (value < 0)
                {
                    value = 0;
                }
                else if (value > AutoUpdateMaxDaysBetweenChecks)
                {
                    value = AutoUpdateMaxDaysBetweenChecks;
                }

                if ((oldVal != value) || changed)
                {
                    key.SetValue(AutoUpdateFrequencyInDaysKey, value);
                }
            }
        }

        #endregion

        #region Last date checked

        public static DateTime AutoUpdateLastDateChecked
        {
            get
            {
                RegistryKey key = Registry.CurrentUser.CreateSubKey(AutoUpdateRegistryKey);
                DateTime ret;
                // The date is kept encrypted as text in the universal full date/time pattern
                // ("U"), always in UTC.
                string val = (string)key.GetValue(AutoUpdateLastDateCheckedKey);
                string valDecoded = null;
                if (!string.IsNullOrEmpty(val))
                {
                    valDecoded = FBCrypt.Decrypt(val);
                }
                // A missing, undecryptable-as-date or unparseable entry is replaced with the
                // encrypted minimum date, and that minimum is returned.
                if (!DateTime.TryParse(valDecoded, out ret))
                {
                    key.SetValue(AutoUpdateLastDateCheckedKey,
                                  FBCrypt.Encrypt(AutoUpdateLastDateCheckedDefaultValue.ToUniversalTime().ToString("U"))
                                  );
                    return AutoUpdateLastDateCheckedDefaultValue;
                }

                // The parsed value has unspecified kind, which ToLocalTime treats as UTC. The
                // stored UTC time is therefore shifted to local time for the caller.
                return ret.ToLocalTime();
            }
            set
            {
                RegistryKey key = Registry.CurrentUser.CreateSubKey(AutoUpdateRegistryKey);
                DateTime oldVal = AutoUpdateLastDateCheckedDefaultValue;
                string val = (string)key.GetValue(AutoUpdateLastDateCheckedKey);
                string valDecoded = null;
                if (!string.IsNullOrEmpty(val))
                {
                    valDecoded = FBCrypt.Decrypt(val);
                }

                // On a parse failure, changed is true and a write always follows.
                bool changed = !DateTime.TryParse(valDecoded, out oldVal);
                // DateTime equality compares ticks only. The "U" format drops fractional seconds,
                // so a value with milliseconds never equals the stored one and is always
                // rewritten.
                if (oldVal != value.ToUniversalTime() || changed)
                {
                    // Any time more than five minutes in the past is replaced with the current UTC
                    // time, so only recent or future times are stored. For example, setting
                    // yesterday stores now.
                    if (value.ToUniversalTime() < DateTime.Now.ToUniversalTime().AddMinutes(-5))
                    {
                        value = DateTime.Now.ToUniversalTime();
                    }

                    key.SetValue(AutoUpdateLastDateCheckedKey,
                                  FBCrypt.Encrypt(value.ToUniversalTime().ToString("U"))
                                  );
                }
            }
        }

        #endregion

        #endregion

        #region Courses Visited

        /// <summary>
        /// Empties the history and saves immediately.
        /// </summary>
        public static void ResetCoursesVisited()
        {
            m_userPreferences.CoursesVisited.Clear();
            Save();
        }

        public static void AddCourseVisited(string path)
        {
            // Stamps the entry with the local current time of the call.
            AddCourseVisited(new CourseVisited()
            {
                CourseFileName = path,
                OpenDate = DateTime.Now
            });
        }

        public static void AddCourseVisited(CourseVisited courseVisited)
        {
            // Finds the first existing entry for the same file name, using exact string
            // comparison, and removes it. A reopened course then moves to the end instead of
            // appearing twice. That removal saves once, and the save below saves again.
            for (int i = 0; i < m_userPreferences.CoursesVisited.Count; i++)
            {
                CourseVisited cv = m_userPreferences.CoursesVisited[i];
                if (cv.CourseFileName.Equals(courseVisited.CourseFileName))
                {
                    RemoveCourseVisited(cv);
                    break;
                }
            }

            // Contains uses the entry type's own equality, which guards against appending the very
            // same instance twice.
            if (!m_userPreferences.CoursesVisited.Contains(courseVisited))
                m_userPreferences.CoursesVisited.Add(courseVisited);

            Save();
        }

        public static void RemoveCourseVisited(CourseVisited courseVisited)
        {
            m_userPreferences.CoursesVisited.Remove(courseVisited);
            Save();
        }

        /// <summary>
        /// The list is kept oldest first with new visits appended, so the last element is the most
        /// recent course; an empty history gives an empty string.
        /// </summary>
        public static string LastCourseVisited
        {
            get
            {
                if (m_userPreferences.CoursesVisited.Count > 0)
                {
                    int lastCourseIndex = (m_userPreferences.CoursesVisited.Count - 1);
                    return (m_userPreferences.CoursesVisited[lastCourseIndex]).CourseFileName;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Walks backwards from the end to return the newest entries first, at most CourseListSize
        /// of them. For example, with history [a, b, c] and a size of 2 the result is [c, b]. A
        /// size of zero or less gives an empty array.
        /// </summary>
        public static CourseVisited[] CoursesVisitedList
        {
            get
            {
                ArrayList coursesVisited = new ArrayList();
                int lastCourseIndex = (m_userPreferences.CoursesVisited.Count - 1);
                for (int i = 0; i < CourseListSize && i < m_userPreferences.CoursesVisited.Count; i++)
                {
                    coursesVisited.Add((m_userPreferences.CoursesVisited[lastCourseIndex - i]));
                }

                return ((CourseVisited[])(coursesVisited.ToArray(typeof(CourseVisited))));
            }
        }

        #endregion
    }
}
