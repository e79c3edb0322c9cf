using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Belnotro.Domain.Model;

namespace Belnotro.Domain.Interfaces
{
    /// <summary>
    /// Story / File / Contract
    /// </summary>
    public interface IStory : INotifyPropertyChanged, IComparable<IStory>, IDisposable
    {
        /// <summary>
        /// Story Id
        /// </summary>
        Guid StoryId
        {
            get;
        }

        /// <summary>
        /// Gives the story a new StoryId, for example after Clone, so two copies never share an id.
        /// </summary>
        void GenerateNewId();

        /// <summary>
        /// File Name with extension
        /// </summary>
        string FileName
        {
            get;
        }

        /// <summary>
        /// File Name without extension
        /// </summary>
        string FileNameWithoutExtension
        {
            get;
        }

        /// <summary>
        /// Returns the source directory path with no trailing slash
        /// </summary>
        string SourcePath
        {
            // Paths never end with a slash, so callers must add the separator before a file name.
            get;
            set;
        }

        /// <summary>
        /// Returns the sourceTemp directory path with no trailing slash
        /// </summary>
        string TemporaryPath
        {
            get;
            set;
        }

        /// <summary>
        /// Returns the database directory path with no trailing slash
        /// </summary>
        string DatabasePath
        {
            get;
            set;
        }

        /// <summary>
        /// Story Name
        /// </summary>
        string StoryName
        {
            get;
            set;
        }

        /// <summary>
        /// Story Description
        /// </summary>
        string Description
        {
            get;
            set;
        }

        /// <summary>
        /// Version of the story database, kept so older files can be recognised.
        /// </summary>
        Version DatabaseVersion
        {
            get;
            set;
        }

        /// <summary>
        /// Story Category Id
        /// </summary>
        Guid CategoryId
        {
            get;
            set;
        }

        /// <summary>
        /// Story keywords
        /// </summary>
        string Keywords
        {
            get;
            set;
        }

        /// <summary>
        /// Rating and PageCount are settable numbers with no range set here.
        /// </summary>
        int Rating
        {
            get;
            set;
        }

        int PageCount
        {
            get;
            set;
        }

        /// <summary>
        /// Creator of the Story-This is populated when the user opens the story on line
        /// </summary>
        string CommunityUserName
        {
            get;
            set;
        }

        /// <summary>
        /// The image file name within the source directory that represents this story icon
        /// </summary>
        string StoryImageName
        {
            // Names a file inside SourcePath.
            get;
        }

        IStoryIcon StoryImage
        {
            get;
            set;
        }

        /// <summary>
        /// Thumbnail file name; StoryThumbnail has no setter, unlike StoryImage.
        /// </summary>
        string StoryThumbnailName
        {
            get;
        }

        /// <summary>
        /// Thumbnail for the story
        /// </summary>
        IStoryIcon StoryThumbnail
        {
            get;
        }

        /// <summary>
        /// Story Variables
        /// </summary>
        ICoreCollection<IStoryVariable> Variables
        {
            get;
        }

        ICoreCollection<IStoryAudio> AudioTracks
        {
            get;
        }

        /// <summary>
        /// Story Nodes
        /// </summary>
        StoryNodeCollection Nodes
        {
            get;
        }

        /// <summary>
        /// Pages and Chapters are read-only views of Nodes split by node type.
        /// </summary>
        ReadOnlyCollection<IMeasure> Pages
        {
            get;
        }

        ReadOnlyCollection<ISequence> Chapters
        {
            get;
        }

        /// <summary>
        /// Story Connections
        /// </summary>
        StoryConnectionCollection Connections
        {
            get;
        }

        /// <summary>
        /// Assessment objectives
        /// </summary>
        ReadOnlyCollection<IObjective> Objectives
        {
            get;
        }

        /// <summary>
        /// Gets the binaries.
        /// </summary>
        /// <value>The binaries.</value>
        ICoreCollection<IBinary> Resources
        {
            get;
        }

        /// <summary>
        /// Adds the resources to a page.
        /// </summary>
        /// <param name="page">The page.</param>
        /// <param name="resources">The resources.</param>
        void AddResourcesToPage(IMeasure page, System.Collections.Generic.IEnumerable<IBinary> resources);

        /// <summary>
        /// Removes the resources from a page.
        /// </summary>
        /// <param name="page">The page.</param>
        /// <param name="resources">The resources.</param>
        bool RemoveResourcesFromPage(IMeasure page, System.Collections.Generic.IEnumerable<IBinary> resources);

        /// <summary>
        /// Gets the resources for page.
        /// </summary>
        /// <param name="page">The page.</param>
        /// <returns></returns>
        ReadOnlyCollection<IBinary> GetResourcesForPage(IMeasure page);

        /// <summary>
        /// Gets the pages using resource.
        /// </summary>
        /// <param name="resource">The resource.</param>
        /// <returns></returns>
        ReadOnlyCollection<IMeasure> GetPagesUsingResource(IBinary resource);

        /// <summary>
        /// Clones this instance.
        /// </summary>
        IStory Clone();
    }

    /// <summary>
    /// Passes page resources up to the story level.
    /// </summary>
    public interface IStoryCommunication
    {
        void AddPageResources(System.Collections.Generic.IEnumerable<IBinary> resources);
    }
}
