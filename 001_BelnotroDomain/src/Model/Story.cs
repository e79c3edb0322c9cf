namespace Belnotro.Domain.Model
{
  #region Namespaces

  using System;
  using System.Collections.Generic;
  using System.Collections.ObjectModel;
  using System.ComponentModel;
  using System.IO;
  using System.Runtime.Serialization;
  using Belnotro.Domain.Interfaces;
  using System.Linq;
  using System.Diagnostics.CodeAnalysis;

  #endregion

  /// <summary>
  /// Represents a story that the end user can play.
  /// </summary>
  [KnownType("KnownTypes")]
  [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Belnotro.Main.Model.Domain")]
  public sealed class Story : IStory, INotifyPropertyChanged, IComparable<IStory>, IStoryInternal, IPageCommunication, IDisposable
  {
    #region Constants
    /// <summary>
    /// The name of the default image.
    /// </summary>
    public const string DefaultStoryImageName = "storyimage.jpeg";

    /// <summary>
    /// The name of the default thumbnail.
    /// </summary>
    public const string DefaultStoryThumbnailName = "storythumbnail.jpeg";

    /// <summary>
    /// All stories that are inside a Story.pak file will have this as the name of
    /// the main XML file.
    /// </summary>
    public const string StoryXmlName = "story.xml";

    /// <summary>
    /// All stories that are inside a Story.pak file that uses a Database format 
    /// will have this name.
    /// </summary>
    public const string StoryDatabaseName = "story.sdf";
    #endregion

    #region Member variables
    /// <summary>
    /// A unique identifier for this story, typically with a GUID
    /// </summary>
    [DataMember(Name = "StoryId", Order = 0, IsRequired = true)]
    private Guid m_storyId;

    /// <summary>
    /// The filename of the story, this name is not always the same as the story path. 
    /// Sometimes the user renames the story and this does not match.
    /// </summary>
    [DataMember(Name = "OriginalFilename", Order = 6)]
    private string m_filename;

    /// <summary>
    /// The filename of the story, without the extension typically.
    /// </summary>
    private string m_filenameWithoutExtension;

    /// <summary>
    /// The full path to the source file.
    /// </summary>
    private string m_storySourceFile;

    /// <summary>
    /// The full path to the story file if it is in the database format.
    /// </summary>
    private string m_storyDataFile;

    /// <summary>
    /// The full path to the temporary file created when the story is saved in the XML format.
    /// </summary>
    private string m_temporaryFile;

    /// <summary>
    /// The name of the story.
    /// </summary>
    private string m_storyName;

    /// <summary>
    /// The description of the story.
    /// </summary>
    private string m_description;

    /// <summary>
    /// The version of the database that is used to write the story file.
    /// </summary>
    private string m_version;

    /// <summary>
    /// The unique identifier for the category.
    /// </summary>
    private Guid m_categoryId;

    /// <summary>
    /// The keywords found in the story.
    /// </summary>
    [DataMember(Name = "Keywords", Order = 5)]
    private KeywordCollection m_keywords;

    /// <summary>
    /// The story's rating, from 1-5
    /// </summary>
    private int m_rating;

    /// <summary>
    /// The name of the user who has this story setup to publish to the community.
    /// </summary>
    private string m_communityUserName;

    /// <summary>
    /// The name of the image, for persisting the object.
    /// </summary>
    [DataMember(Name = "StoryImageName", Order = 8)]
    private string m_storyImageName = string.Empty;

    /// <summary>
    /// The name of the thumbnail, for when persisting the object.
    /// </summary>
    [DataMember(Name = "StoryThumbnailName", Order = 9)]
    private string m_storyThumbnailName = string.Empty;

    /// <summary>
    /// The variables that are found in the story. The variables have their name and values, used by the
    /// Conditional Actions.
    /// </summary>
    [DataMember(Name = "Variables", Order = 12)]
    private StoryVariableCollection m_variables;

    /// <summary>
    /// The audio tracks that are found inside the story.
    /// </summary>
    [DataMember(Name = "AudioTracks", Order = 13)]
    private StoryAudioCollection m_audioTracks;

    /// <summary>
    /// The resources that the pages in the story are using.
    /// </summary>
    private StoryResourceCollection m_resources;

    /// <summary>
    /// Mapping of all of the resources used on a page.
    /// </summary>
    private Dictionary<IMeasure, PageResourceCollection> m_pageResources;

    /// <summary>
    /// The collection of nodes in the story.
    /// </summary>
    private StoryNodeCollection m_nodes;

    /// <summary>
    /// The collection of connections in the story.
    /// </summary>
    private StoryConnectionCollection m_connections;

    /// <summary>
    /// The image used for a cover for the story.
    /// </summary>
    private IStoryIcon m_storyImage;

    /// <summary>
    /// The thumbnail used for the story.
    /// </summary>
    private IStoryIcon m_storyThumbnail;

    /// <summary>
    /// This is the <see cref="PropertyChangedEventHandler"/> for this class.
    /// When something in this class changes - not children - this event will fire.
    /// </summary>
    private event PropertyChangedEventHandler m_propertyChanged;

    #region History
    /// <summary>
    /// Use a lock for the property changed object instead of a <see cref="PropertyChangedEventHandler"/>,
    /// this allows child objects (<see cref="StoryNodeCollection"/>) to raise events.
    /// </summary>
    private object m_propertyChangedLock = new object();
    #endregion

    /// <summary>
    /// A collection of known types for serialization purposes.
    /// </summary>
    /// <returns>The know types.</returns>
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    private static Type[] KnownTypes()
    {
      // The serializer finds this method by the name given in the KnownType attribute and calls it
      // through reflection. Any new variable or audio type that appears in the collections must be
      // listed here.
      return new Type[]
      {
      typeof(StoryVariable), 
      typeof(StoryAudio)
      };
    } // KnownTypes()

    /// <summary>
    /// Is set to true when the object has been disposed.
    /// </summary>
    private bool m_isDisposed;
    #endregion

    #region Methods (4)

    // Public Methods (3) 

    /// <summary>
    /// Initializes a new instance of the <see cref="Story"/> class.
    /// </summary>
    public Story()
    {
      m_storyId = Guid.NewGuid();
      this.Initialize();
    } // Story()

    /// <summary>
    /// Initializes a new instance of the <see cref="Story"/> class as a copy of another story.
    /// In the case that there is a cloning situation use the 
    /// <see cref="IStory.Clone"/> method.
    /// </summary>
    /// <param name="story">The story to clone.</param>
    private Story(IStory story)
    {
      this.m_storyId = Guid.NewGuid();
      // Initialize must run first so the keyword, variable and audio collections exist before they
      // are filled below. The copy gets a new id and never takes the source's paths, nodes,
      // connections or resources. The cover reference is shared with the source; the thumbnail is
      // rebuilt from it on first read.
      this.Initialize();
      this.m_storyName = story.StoryName;
      this.m_description = story.Description;
      // Version.ToString(4) throws ArgumentException when the source version has fewer than four
      // components.
      this.m_version = story.DatabaseVersion.ToString(4);
      this.m_categoryId = story.CategoryId;
      this.m_rating = story.Rating;
      this.m_communityUserName = story.CommunityUserName;
      this.m_storyImageName = story.StoryImageName;
      this.m_storyImage = story.StoryImage;
      this.m_storyThumbnailName = story.StoryThumbnailName;
      this.m_storyThumbnail = null;
      this.m_keywords.Load(story.Keywords);

      this.m_variables.AddRange(story.Variables);
      this.m_audioTracks.AddRange(story.AudioTracks);
    } // Story()

    /// <summary>
    /// Restores the collections after the story has been deserialized.
    /// </summary>
    /// <param name="context">The streaming context.</param>
    [OnDeserialized()]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    private void OnDeserialized(StreamingContext context)
    {
      StreamingContextStates mode = context.State;
      // Data contract deserialization runs no constructor or field initializer, so every
      // collection that is not a data member is still null here. Initialize creates them, and it
      // keeps the variables, keywords and audio tracks just read from the file. The assert checks
      // the file streaming state in debug builds only.
      System.Diagnostics.Debug.Assert(mode == StreamingContextStates.File);
      this.Initialize();
    }
    #endregion

    #region Other implementation
    /// <summary>
    /// Creates the collections of the story and hooks up their change events.
    /// </summary>
    private void Initialize()
    {
      if (this.m_propertyChangedLock == null)
      {
        this.m_propertyChangedLock = new object();
      } // if

      if (this.m_variables == null)
      {
        this.m_variables = new StoryVariableCollection();
      } // if

      // Default variables are loaded on every Initialize call. This includes after
      // deserialization, when the collection already holds the stored variables, and in the copy
      // constructor before the source variables are added.
      this.m_variables.LoadDefaultVariables();
      this.m_variables.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(variables_CollectionChanged);

      if (this.m_keywords == null)
      {
        this.m_keywords = new KeywordCollection();
      } // if

      if (this.m_audioTracks == null)
      {
        this.m_audioTracks = new StoryAudioCollection();
      } // if

      // Resources, page mappings, nodes and connections are never serialized. They always start
      // empty, both for a new story and after deserialization.
      this.m_resources = new StoryResourceCollection();
      this.m_pageResources = new Dictionary<IMeasure, PageResourceCollection>();
      this.m_nodes = new StoryNodeCollection(this);
      this.m_nodes.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(m_nodes_CollectionChanged);
      this.m_connections = new StoryConnectionCollection(this);
    } // Initialize()

    /// <summary>
    /// Thie event is raised when anything gets added to or deleted from the pages.
    /// It raises the property changed event for the nodes.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The event arguments.</param>
    private void m_nodes_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
    {
      // Node additions and removals are reported as a change of the story's "Nodes" property.
      this.OnPropertyChanged(new PropertyChangedEventArgs("Nodes"));
    } // m_nodes_CollectionChanged()

    /// <summary>
    /// Raises the property changed event for the variables when they change.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The event arguments.</param>
    private void variables_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
    {
      this.OnPropertyChanged(new PropertyChangedEventArgs("Variables"));
    }
    #endregion

    /// <summary>
    /// Occurs when the story is changed.
    /// </summary>
    event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
    {
      add
      {
        lock (m_propertyChangedLock)
        {
          this.m_propertyChanged += value;
        } // lock (m_propertyChangedLock)
      }
      remove
      {
        lock (m_propertyChangedLock)
        {
          this.m_propertyChanged -= value;
        } // lock (m_propertyChangedLock)
      }
    } // INotifyPropertyChanged.PropertyChanged

    /// <summary>
    /// Called when [PropertyChanged].
    /// </summary>
    /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
    private void OnPropertyChanged(PropertyChangedEventArgs e)
    {
      if (m_propertyChangedLock != null)
      {
        PropertyChangedEventHandler handler;
        lock (m_propertyChangedLock)
        {
          // The handler is copied under the lock and invoked outside it. Handlers therefore run
          // without holding the lock, and a concurrent unsubscribe cannot clear the field between
          // the null check and the call.
          handler = this.m_propertyChanged;
        } // lock

        if (handler != null)
        {
          handler(this, e);
        } // if
      }
    } // OnPropertyChanged()

    #region Methods (3)


    #region STORY

    /// <summary>
    /// Gets the story id.
    /// </summary>
    /// <value>The story id.</value>
    Guid IStory.StoryId
    {
      get
      {
        this.CheckDisposed();
        // A story read without a usable id gets a new one on first access, and that id is kept
        // from then on.
        if (m_storyId == Guid.Empty)
        {
          m_storyId = System.Guid.NewGuid();
        }

        return m_storyId;
      }
    } // IStory.StoryId{}

    /// <summary>
    /// Generates a new story id. This is used mostly when a story is saved for the first time or 
    /// is being cloned.
    /// </summary>
    void IStory.GenerateNewId()
    {
      CheckDisposed();
      // This changes the story's identity, which is persisted as StoryId.
      this.m_storyId = Guid.NewGuid();
    } // IStory.GenerateNewId()

    /// <summary>
    /// Gets the file name.
    /// </summary>
    /// <value>The file name.</value>
    string IStory.FileName
    {
      get
      {
        CheckDisposed();

        // A missing or whitespace-only stored name falls back to the temporary file's name.
        if (this.m_filename == null || this.m_filename.Trim().Length == 0)
        {
          return System.IO.Path.GetFileName(this.m_temporaryFile);
        }
        else
        {
          return this.m_filename;
        }
      }
    } // IStory.FileName{get;}

    /// <summary>
    /// Gets the file name without the extension.
    /// </summary>
    /// <value>The file name without the extension.</value>
    private string FileNameWithoutExtension
    {
      get
      {
        CheckDisposed();
        if (m_filenameWithoutExtension == null || m_filenameWithoutExtension.Trim().Length == 0)
        {
          return System.IO.Path.GetFileNameWithoutExtension(this.m_temporaryFile);
        }
        else
        {
          return this.m_filenameWithoutExtension;
        }
      }
    } // FileNameWithoutExtension{}

    string IStory.FileNameWithoutExtension
    {
      get { return this.FileNameWithoutExtension; }
    } // IStory.FileNameWithoutExtension{}

    /// <summary>
    /// Gets or sets the path.
    /// </summary>
    /// <value>The path.</value>
    string IStory.SourcePath
    {
      get
      {
        CheckDisposed();
        return this.m_storySourceFile;
      }
      set
      {
        CheckDisposed();

        // The value must not be null. A change that differs only in case is ignored, and then the
        // file names are not recomputed.
        if (!value.Equals(this.m_storySourceFile, StringComparison.CurrentCultureIgnoreCase))
        {
          // When the old file name matched the story name, ignoring case, the story was still
          // using its default name. In that case the name follows the rename: "Cave.pak" named
          // "Cave" moved to "Forest.pak" becomes "Forest". On the first assignment there is no
          // file name yet, so the name is left alone.
          bool wasDefault = false;
          if (m_filenameWithoutExtension != null &&
               m_filenameWithoutExtension.Equals(this.m_storyName, StringComparison.CurrentCultureIgnoreCase))
          {
            wasDefault = true;
          } // if

          this.m_storySourceFile = value;
          this.m_filename = System.IO.Path.GetFileName(this.m_storySourceFile);
          this.m_filenameWithoutExtension = System.IO.Path.GetFileNameWithoutExtension(this.m_storySourceFile);
          if (wasDefault)
          {
            this.m_storyName = m_filenameWithoutExtension;
          } // if
        } // if
      }
    } // IStory.Path{}

    /// <summary>
    /// This is the path to the file the story has been extracted to.
    /// </summary>
    /// <value>The temporary path.</value>
    string IStory.TemporaryPath
    {
      get
      {
        CheckDisposed();
        return this.m_temporaryFile;
      }
      set
      {
        CheckDisposed();

        this.m_temporaryFile = value;
      }
    } // IStory.TemporaryPath{}

    /// <summary>
    /// Gets or sets the database path.
    /// </summary>
    /// <value>The database path.</value>
    string IStory.DatabasePath
    {
      get
      {
        CheckDisposed();
        return m_storyDataFile;
      }
      set
      {
        CheckDisposed();
        m_storyDataFile = value;
      }
    } // IStory.DatabasePath{}

    /// <summary>
    /// Gets the story name.
    /// </summary>
    /// <value>The story name.</value>
    [DataMember(IsRequired = true, Name = "StoryName", Order = 1)]
    string IStory.StoryName
    {
      get
      {
        CheckDisposed();

        // The name is always derived from the file paths, and the source path wins over the
        // temporary one: "C:\Stories\Cave.pak" gives "Cave". With neither path set it is empty.
        if (!string.IsNullOrEmpty(m_storySourceFile)) 
        {
          return System.IO.Path.GetFileNameWithoutExtension(m_storySourceFile);
        }
        else if (!string.IsNullOrEmpty(m_temporaryFile))
        {
          return System.IO.Path.GetFileNameWithoutExtension(m_temporaryFile);
        }
        else
        {
          return string.Empty;
        }
      }
      // A setter must exist for the data contract serializer to read this member. The value passed
      // in is not stored.
      set
      {
        CheckDisposed();
      }
    } // IStory.StoryName{}

    /// <summary>
    /// Gets or sets the description.
    /// </summary>
    /// <value>The description.</value>
    [DataMember(Name = "Description", Order = 2)]
    string IStory.Description
    {
      get
      {
        CheckDisposed();

        if (m_description == null)
        {
          return string.Empty;
        }
        else
        {
          return this.m_description;
        }
      }
      set
      {
        CheckDisposed();
        // Null is stored as an empty string, and the getter never returns null.
        if (value == null && this.m_description != null)
        {
          this.m_description = string.Empty;
          this.OnPropertyChanged(new PropertyChangedEventArgs("Description"));
        } // if
        if (value != this.m_description)
        {
          this.m_description = value;
          this.OnPropertyChanged(new PropertyChangedEventArgs("Description"));
        } // if
      }
    } // IStory.Description{}

    /// <summary>
    /// Gets or sets the database version.
    /// </summary>
    /// <value>The database version.</value>
    [DataMember(Name = "DatabaseVersion", Order = 3)]
    Version IStory.DatabaseVersion
    {
      get
      {
        CheckDisposed();
        // The stored text is parsed on every read, so a version must have been assigned first.
        return new Version(this.m_version);
      }
      set
      {
        CheckDisposed();
        this.m_version = value.ToString(4);
      }
    } // IStory.DatabaseVersion{}

    /// <summary>
    /// Gets or sets the category id.
    /// </summary>
    /// <value>The category id.</value>

    [DataMember(Name = "CategoryId", Order = 4)]
    Guid IStory.CategoryId
    {
      get
      {
        CheckDisposed();
        return this.m_categoryId;
      }
      set
      {
        CheckDisposed();
        if (m_categoryId != value)
        {
          this.m_categoryId = value;
          this.OnPropertyChanged(new PropertyChangedEventArgs("CategoryId"));
        } // if
      }
    } // IStory.CategoryId{}

    /// <summary>
    /// Gets or sets the keywords.
    /// </summary>
    /// <value>The keywords.</value>
    string IStory.Keywords
    {
      get
      {
        CheckDisposed();
        return this.m_keywords.ToString();
      }
      set
      {
        CheckDisposed();
        // Null clears the keywords, just as an empty string does.
        if (value == null)
        {
          value = string.Empty;
        } // if
        this.m_keywords.Load(value);
      }
    } // IStory.Keywords{}

    /// <summary>
    /// Gets or sets the rating.
    /// </summary>
    /// <value>The rating.</value>
    [DataMember(Name = "Rating", Order = 7)]
    int IStory.Rating
    {
      get
      {
        CheckDisposed();
        return this.m_rating;
      }
      set
      {
        CheckDisposed();
        // The rating is clamped to 0-5: 7 becomes 5 and -2 becomes 0. No change event is raised.
        if (value < 0)
        {
          this.m_rating = 0;
        } // if
        else if (value > 5)
        {
          this.m_rating = 5;
        } // else
        else if (value != this.m_rating)
        {
          this.m_rating = value;
        } // if
      }
    } // IStory.Rating{}

    /// <summary>
    /// Gets the number of pages.
    /// </summary>
    /// <value>The number of pages.</value>
    [DataMember(Name = "PageCount", Order = 10)]
    int IStory.PageCount
    {
      get
      {
        CheckDisposed();
        // Counts the nodes that are pages; the list is rebuilt on every call.
        return this.Pages.Count;
      }

      // The empty setter lets the serializer read the persisted count without restoring it; the
      // count is always recomputed from the nodes.
      set
      {
      }
    } // IStory.PageCount{}

    /// <summary>
    /// Gets or sets the name of the community user.
    /// </summary>
    /// <value>The name of the community user.</value>
    [DataMember(Name = "CommunityUsername", Order = 11)]
    string IStory.CommunityUserName
    {
      get
      {
        CheckDisposed();
        return this.m_communityUserName;
      }
      set
      {
        CheckDisposed();
        this.m_communityUserName = value;
      }
    } // IStory.CommunityUserName{}

    /// <summary>
    /// Gets the story name of the image.
    /// </summary>
    /// <value>The story name of the image.</value>
    string IStory.StoryImageName
    {
      get
      {
        CheckDisposed();
        // The stored name follows the current image's name. Only names that differ in more than
        // letter case are copied. A blank name is replaced by the default and kept, so reading
        // this property changes the persisted field.
        if (this.m_storyImage != null && !this.m_storyImage.Name.Equals(this.m_storyImageName, StringComparison.CurrentCultureIgnoreCase))
        {
          this.m_storyImageName = this.m_storyImage.Name;
        }

        if (this.m_storyImageName == null || this.m_storyImageName.Trim().Length == 0)
        {
          this.m_storyImageName = DefaultStoryImageName;
        }

        return this.m_storyImageName;
      }
    } // IStory.StoryImageName{}

    /// <summary>
    /// Gets or sets the story image.
    /// </summary>
    /// <value>The story image.</value>
    IStoryIcon IStory.StoryImage
    {
      get
      {
        CheckDisposed();
        return this.m_storyImage;
      }
      set
      {
        CheckDisposed();

        // Any change to the cover discards the thumbnail so the next read regenerates it from the
        // new image. Clearing the cover also blanks both names, so their getters report the
        // defaults.
        if (value == null)
        {
          this.m_storyImage = null;
          this.m_storyImageName = string.Empty;
          this.m_storyThumbnail = null;
          this.m_storyThumbnailName = string.Empty;
        } // if
        else
        {
          this.m_storyImage = value;
          this.m_storyImageName = this.m_storyImage.Name;
          
          this.m_storyThumbnail = null;
          this.m_storyThumbnailName = string.Empty;
        } // if
      }
    } // IStory.StoryImage{}

    /// <summary>
    /// Gets the name of the story thumbnail.
    /// </summary>
    /// <value>The name of the story thumbnail.</value>
    string IStory.StoryThumbnailName
    {
      get
      {
        CheckDisposed();
        // Same rule as the image name: follow the thumbnail's name, and fall back to the default
        // file name when blank.
        if (this.m_storyThumbnail != null && !this.m_storyThumbnail.Name.Equals(this.m_storyThumbnailName, StringComparison.CurrentCultureIgnoreCase))
        {
          this.m_storyThumbnailName = this.m_storyThumbnail.Name;
        }

        if (this.m_storyThumbnailName == null || this.m_storyThumbnailName.Trim().Length == 0)
        {
          this.m_storyThumbnailName = DefaultStoryThumbnailName;
        }

        return this.m_storyThumbnailName;
      }
    } // IStory.StoryThumbnailName{}

    /// <summary>
    /// Gets the story thumbnail.
    /// </summary>
    /// <value>The story thumbnail.</value>
    IStoryIcon IStory.StoryThumbnail
    {
      get
      {
        CheckDisposed();
        if (this.m_storyThumbnail == null && this.m_storyImage != null)
        {
          // The thumbnail is built lazily on the first read and cached until StoryImage is set
          // again. The whole cover is stretched into a fixed 75 x 56 bitmap without keeping its
          // aspect ratio: an 800 x 600 cover is scaled by 75/800 across and 56/600 down.
          using (System.Drawing.Image image = new System.Drawing.Bitmap(75, 56))
          {
            using (System.Drawing.Graphics graphic = System.Drawing.Graphics.FromImage(image))
            {
              using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(this.m_storyImage.ImageData.OpenReadOnlyStream()))
              {
                graphic.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                graphic.DrawImage(bitmap, new System.Drawing.Rectangle(0, 0, 75, 56));
                // The icon is created inside the using blocks because the image is disposed as
                // soon as they end.
                this.m_storyThumbnail = new Belnotro.Domain.Model.StoryIcon(DefaultStoryThumbnailName, image);
              } // using (System.Drawing.Bitmap bitmap)
            } // using (System.Drawing.Graphics graphic)
          } // using (System.Drawing.Image image = new System.Drawing.Bitmap(75, 56))
        } // if

        return this.m_storyThumbnail;
      }
    } // IStory.StoryThumbnail{}

    /// <summary>
    /// Gets the variables.
    /// </summary>
    /// <value>The variables.</value>
    ICoreCollection<IStoryVariable> IStory.Variables
    {
      get
      {
        CheckDisposed();
        return this.m_variables;
      }
    } // IStory.Variables{}

    /// <summary>
    /// Gets the audio tracks.
    /// </summary>
    /// <value>The audio tracks.</value>
    ICoreCollection<IStoryAudio> IStory.AudioTracks
    {
      get
      {
        return this.m_audioTracks;
      }
    } // IStory.AudioTracks{}

    #endregion

    #region PAGES

    /// <summary>
    /// Gets the nodes of the story.
    /// </summary>
    private StoryNodeCollection Nodes
    {
      get
      {
        return this.m_nodes;
      }
    } // Nodes{}

    /// <summary>
    /// Gets the nodes.
    /// </summary>
    /// <value>The nodes.</value>
    StoryNodeCollection IStory.Nodes
    {
      get
      {
        return this.Nodes;
      }
    } // IStory.Nodes{}

    /// <summary>
    /// Gets the nodes of the story that are pages.
    /// </summary>
    private ReadOnlyCollection<IMeasure> Pages
    {
      get
      {
        // Each call returns a new snapshot, so later node changes are not reflected in it.
        var list = new List<IMeasure>(this.Nodes.OfType<IMeasure>());
        return list.AsReadOnly();
      }
    } // Pages{}

    /// <summary>
    /// Gets the pages.
    /// </summary>
    /// <value>The pages.</value>
    ReadOnlyCollection<IMeasure> IStory.Pages
    {
      get
      {
        return this.Pages;
      }
    } // IStory.Pages{}

    /// <summary>
    /// Gets the nodes of the story that are chapters.
    /// </summary>
    ReadOnlyCollection<ISequence> IStory.Chapters
    {
      get
      {
        var list = new List<ISequence>(this.Nodes.OfType<ISequence>());
        return list.AsReadOnly();
      }
    } // IStory.Chapters{}
    #endregion

    #region CONNECTIONS
    /// <summary>
    /// Gets the connections of the story.
    /// </summary>
    StoryConnectionCollection IStory.Connections
    {
      get { return this.m_connections; }
    } // IStory.Connections{}
    #endregion

    #region OBJECTIVES
    /// <summary>
    /// Gets the objectives.
    /// </summary>
    ReadOnlyCollection<IObjective> IStory.Objectives
    {
      // Objectives come from a shared manager, so every story returns the same collection.
      get { return Belnotro.Domain.Management.ObjectiveManager.Objectives; }
    } // IStory.Objectives{}
    #endregion

    #region RESOURCES
    /// <summary>
    /// Gets the resources of the story.
    /// </summary>
    ICoreCollection<IBinary> IStory.Resources
    {
      get { return this.m_resources; } // Return the story's media
    } // IStory.Resources{}

    /// <summary>
    /// Gets the page resource collection.
    /// </summary>
    /// <param name="page">The page.</param>
    /// <returns>The resources of the page.</returns>
    private PageResourceCollection GetPageResourceCollection(IMeasure page)
    {
      PageResourceCollection pageResources;
      // Entries are created on demand and keyed by the page's own equality. Reading resources for
      // an unmapped page therefore leaves an empty entry behind.
      if (this.m_pageResources.ContainsKey(page))
      {
        pageResources = this.m_pageResources[page];
      } // if
      else
      {
        pageResources = new PageResourceCollection(page);
        this.m_pageResources[page] = pageResources;
      } // else

      return pageResources;
    } // GetPageResourceCollection()

    /// <summary>
    /// Adds the resources to page.
    /// </summary>
    /// <param name="page">The page.</param>
    /// <param name="resources">The resources.</param>
    void IStory.AddResourcesToPage(IMeasure page, IEnumerable<IBinary> resources)
    {
      if (page == null)
      {
        throw new ArgumentNullException("page");
      } // if

      if (resources == null)
      {
        throw new ArgumentNullException("resources");
      } // if
      
      if (resources.Any())
      {
        ((IStoryCommunication)page).AddPageResources(resources);
      } // if
    } // IStory.AddResourcesToPage()

    /// <summary>
    /// Adds the resources to page.
    /// </summary>
    /// <param name="page">The page.</param>
    /// <param name="resources">The resources.</param>
    void IPageCommunication.AddPageResources(IMeasure page, IEnumerable<IResource> resources)
    {
      if (page == null)
      {
        throw new ArgumentNullException("page");
      } // if
      
      if (resources == null)
      {
        throw new ArgumentNullException("resources");
      } // if

      var pageResources = GetPageResourceCollection(page);
      pageResources.AddRange(resources);
    } // IPageCommunication.AddPageResources()

    /// <summary>
    /// Removes the resource mapping of a page.
    /// </summary>
    /// <param name="page">The page.</param>
    void IPageCommunication.RemovePage(IMeasure page)
    {
      // Removing a page that has no mapping does nothing.
      if (this.m_pageResources.ContainsKey(page))
      {
        this.m_pageResources.Remove(page);
      } // if
    } // IPageCommunication.RemovePage()

    /// <summary>
    /// Removes the resources from page.
    /// </summary>
    /// <param name="page">The page.</param>
    /// <param name="resources">The resources.</param>
    bool IStory.RemoveResourcesFromPage(IMeasure page, IEnumerable<IBinary> resources)
    {
      if (resources == null)
      {
        throw new ArgumentNullException("resources");
      } // if
      
      // An empty mapping is created for the page if it had none.
      var pageResources = GetPageResourceCollection(page);
      foreach (var resource in resources)
      {
        // Matching is by resource name with an ordinal, case-sensitive comparison. Only the first
        // match is removed for each resource, and resources with no match are skipped. The method
        // always returns true.
        var placehold = pageResources.FirstOrDefault(v => v.Binary.Name.Equals(resource.Name));
        if (placehold != null)
        {
          // The placeholder is removed from the collection before it is deleted and disposed, so
          // the collection never holds a disposed item.
          pageResources.Remove(placehold);
          placehold.Delete();
          placehold.Dispose();
        } // if
      } // foreach

      return true;
    } // IStory.RemoveResourcesFromPage()

    /// <summary>
    /// Gets the resources for page.
    /// </summary>
    /// <param name="page">The page.</param>
    /// <returns>The resources used on the page.</returns>
    ReadOnlyCollection<IBinary> IStory.GetResourcesForPage(IMeasure page)
    {
      if (page == null)
      {
        throw new ArgumentNullException("page");
      } // if

      var pageResources = GetPageResourceCollection(page);

      var list = new List<IBinary>();
      // An empty page yields an empty list, never null.
      if (pageResources.Count > 0)
      {
        foreach (var res in pageResources)
        {
          list.Add(res.Binary);
        } // foreach
      } 

      return list.AsReadOnly();
    } // IStory.GetResourcesForPage()

    /// <summary>
    /// Gets the pages using resource.
    /// </summary>
    /// <param name="resource">The resource.</param>
    /// <returns>The pages using the resource.</returns>
    ReadOnlyCollection<IMeasure> IStory.GetPagesUsingResource(IBinary resource)
    {
      if (resource == null)
      {
        throw new ArgumentNullException("resource");
      } // if
      // The answer comes from the resource itself, not from this story's page mapping.
      return resource.Pages;
    } // IStory.GetPagesUsingResource()
    #endregion

    /// <summary>
    /// This clones the object.
    /// </summary>
    /// <returns>
    /// A new <see cref="IStory"/> object with the same data.
    /// </returns>
    IStory IStory.Clone()
    {
      return new Story(this);
    } // IStory.Clone()

    /// <summary>
    /// Returns a <see cref="System.String" /> that represents this instance.
    /// </summary>
    /// <returns>
    /// A <see cref="System.String" /> that represents this instance.
    /// </returns>
    public override string ToString()
    {
      // Empty when the story has no paths. Throws once the story is disposed.
      return ((IStory)this).StoryName;
    } // ToString()

    /// <summary>
    /// Performs a comparison of two stories. The comparsion is done based on the <see cref="IStory.SourcePath"/> property.
    /// If the story is <c>null</c>, than this object is greater than that story.
    /// </summary>
    /// <param name="other">Another instance of <see cref="IStory"/></param>
    /// <returns>-1 if this object is less than <paramref name="other"/>, 0 if they are the same and +1 if this object
    /// is greater than that object.
    /// </returns>
    int IComparable<IStory>.CompareTo(IStory other)
    {
      if (other == null)
      {
        return 1;
      }
      else
      {
        // Stories sort by source path using culture-sensitive string comparison, and a null story
        // sorts before this one.
        return string.Compare(((IStory)this).SourcePath, other.SourcePath);
      }
    } // IComparable[IStory].CompareTo()

    /// <summary>
    /// Checks to see if the object is disposed.
    /// </summary>
    private void CheckDisposed()
    {
      // The same lock as Dispose, so a check waits for a dispose in progress. Monitor locks are
      // re-entrant, so taking it again inside Disposed does not block.
      lock (this)
      {
        if (this.Disposed)
        {
          throw new ObjectDisposedException("Story", "Object is already disposed");
        } // if
      }
    } // CheckDisposed()

    /// <summary>
    /// Gets a value indicating whether this object is disposed.
    /// </summary>
    /// <value><c>true</c> if disposed; otherwise, <c>false</c>.</value>
    private bool Disposed
    {
      get
      {
        bool disposed;
        lock (this)
        {
          disposed = this.m_isDisposed;
        }

        return disposed;
      }
    } // Disposed()

    /// <summary>
    /// Disposes the object.
    /// </summary>
    /// <param name="disposing">If disposing equals <c>true</c>, managed and unmanaged resources are disposed; 
    /// if false, only unmanaged resources are released.</param>
    private void Dispose(bool disposing)
    {
      // Take the lock so that only one thread will be able to dispose the object at a time.
      lock (this)
      {
        // Dispose is idempotent. The flag is set last, after which every member that calls
        // CheckDisposed throws ObjectDisposedException.
        if (!m_isDisposed)
        {
          
          ReleaseUnmanagedResources();
          // From the finalizer, disposing is false, so managed objects that may already be
          // finalized are not touched.
          if (disposing)
          {
            ReleaseManagedResources();
          } // if

          this.m_isDisposed = true;
        } // if
      } // lock
    } // Dispose()

    /// <summary>
    /// Disposes the object.
    /// </summary>
    public void Dispose()
    {
      Dispose(true);
      // Dispose already ran, so the finalizer is no longer needed.
      GC.SuppressFinalize(this);
    } // Dispose()

    /// <summary>
    /// Releases unmanaged resources.
    /// </summary>
    [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "For future use.")]
    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Don't Throw Exceptions during dispose.")]
    private void ReleaseUnmanagedResources()
    {
    } // ReleaseUnmanagedResources()

    /// <summary>
    /// Releases managed resources.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Don't Throw Exceptions during dispose.")]
    private void ReleaseManagedResources()
    {
      try
      {
        // The cover image is only dereferenced here; the thumbnail is disposed.
        if (this.m_storyImage != null)
        {
          this.m_storyImage = null;
        } // if
        if (this.m_storyThumbnail != null)
        {
          m_storyThumbnail.Dispose();
        } // if
        if (this.m_variables != null)
        {
          // A new delegate for the same method and target compares equal, so this removes the
          // subscription made in Initialize.
          this.m_variables.CollectionChanged -= new System.Collections.Specialized.NotifyCollectionChangedEventHandler(variables_CollectionChanged);
          this.m_variables.Clear();
        } // if

      } // try
      catch
      {
        //   Exceptions are swallowed so that disposing never affects
        //   the stability of the environment.
      }
    } // ReleaseManagedResources()

    /// <summary>
    /// Finalizes this instance (i.e., destructor).
    /// </summary>
    ~Story()
    {
      Dispose(false);
    }
    #endregion
  } // Story()
} // Belnotro.Domain.Model
