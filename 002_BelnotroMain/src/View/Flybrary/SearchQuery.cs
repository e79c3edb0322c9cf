/*
 * Builds the filter state a library search starts from for each media type: keywords, a category
 * list with a selected category, a location list with a selected location, and a local folder.
 * GetDefaultForType creates an empty query, clears its keywords and fills categories and locations
 * through UpdateCategories and UpdateLocations. It then sets LocalPath from user preferences or
 * the themes directory. Each list the update methods build starts with an "All" entry carrying
 * Guid.Empty, and that entry is selected. Types with no case in an update method keep the empty
 * list and null selection set at construction. SearchQueryCategory is the name-and-id pair used
 * for both categories and locations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belnotro.ModelComponentDB.Data;
using Belnotro.AppCloud;
using Belnotro.Main.Service.Domain;
using Belnotro.Main.Management.Domain;
using Belnotro.ThemeEditor;

namespace Belnotro.Main.View.Flybrary
{
    /// <summary>
    /// Holds a fixed name and id, both set only by the constructor. Placeholder entries such as
    /// "All", "Local Results", "Web", "Belnotro Web" and theme names all use Guid.Empty, so the id
    /// alone does not tell these entries apart.
    /// </summary>
    public class SearchQueryCategory
    {
        private string name;

        public string Name
        {
            get { return name; }
        }

        private Guid id;

        public Guid Id
        {
            get { return id; }
        }

        public SearchQueryCategory(string catName, Guid catId)
        {
            name = catName;
            id = catId;
        }

        /// <summary>
        /// Returns Name, so anything that formats an entry as text shows its name rather than the
        /// type name.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }

    public class SearchQuery
    {
        /// <summary>
        /// Starts true, and nothing in this class changes it; only callers change it through
        /// IsVirgin.
        /// </summary>
        private bool isVirgin = true;
        public bool IsVirgin
        {
            get { return isVirgin; }
            set { isVirgin = value; }
        }

        public enum Type { Animations, Audio, Components, Images, Stories, Templates, Themes, Video };

        public class CategoryNames
        {
            /// <summary>
            /// Besides naming the first entry, this text filters template categories: any database
            /// category whose name contains it is dropped, so the list shows only one such entry.
            /// </summary>
            public static readonly string All = "All Categories";
        }

        public class LocationNames
        {
            /// <summary>
            /// Display names of the fixed location entries. Every entry built from these carries
            /// Guid.Empty.
            /// </summary>
            public const string All = "All";
            public const string Local = "Local Results";
            public const string Web = "Web";
            public const string Belnotro = "Belnotro Web";
        }

        /// <summary>
        /// Every case runs the same three steps and differs only in where LocalPath comes from.
        /// Example: Type.Images has no case in UpdateCategories, so the query keeps an empty
        /// Categories list and a null Category. Its Locations become "All", "Local Results" and
        /// "Web" with "All" selected, and LocalPath is LastSearchedImagePath.
        /// </summary>
        public static SearchQuery GetDefaultForType(Type mediaType)
        {
            SearchQuery retVal = new SearchQuery();
            switch (mediaType)
            {
                case Type.Templates:
                    retVal.Keywords = string.Empty;
                    SearchQuery.UpdateCategories(retVal, mediaType);
                    SearchQuery.UpdateLocations(retVal, mediaType);
                    retVal.LocalPath = UserPreferencesManager.DefaultModelLocation;
                    break;
                case Type.Images:
                    retVal.Keywords = string.Empty;
                    SearchQuery.UpdateCategories(retVal, mediaType);
                    SearchQuery.UpdateLocations(retVal, mediaType);
                    retVal.LocalPath = UserPreferencesManager.LastSearchedImagePath;
                    break;
                case Type.Video:
                    retVal.Keywords = string.Empty;
                    SearchQuery.UpdateCategories(retVal, mediaType);
                    SearchQuery.UpdateLocations(retVal, mediaType);
                    retVal.LocalPath = UserPreferencesManager.LastSearchedVideoPath;
                    break;
                case Type.Audio:
                    retVal.Keywords = string.Empty;
                    SearchQuery.UpdateCategories(retVal, mediaType);
                    SearchQuery.UpdateLocations(retVal, mediaType);
                    retVal.LocalPath = UserPreferencesManager.LastSearchedAudioPath;
                    break;
                case Type.Animations:
                    retVal.Keywords = string.Empty;
                    SearchQuery.UpdateCategories(retVal, mediaType);
                    SearchQuery.UpdateLocations(retVal, mediaType);
                    retVal.LocalPath = UserPreferencesManager.LastSearchedAnimationPath;
                    break;
                case Type.Components:
                    retVal.Keywords = string.Empty;
                    SearchQuery.UpdateCategories(retVal, mediaType);
                    SearchQuery.UpdateLocations(retVal, mediaType);
                    retVal.LocalPath = UserPreferencesManager.DefaultComponentLocation;
                    break;
                case Type.Themes:
                    retVal.Keywords = string.Empty;
                    SearchQuery.UpdateCategories(retVal, mediaType);
                    SearchQuery.UpdateLocations(retVal, mediaType);
                    retVal.LocalPath = Belnotro.FileManager.Current.ThemesDirectory;
                    break;
                case Type.Stories:
                    retVal.Keywords = string.Empty;
                    SearchQuery.UpdateCategories(retVal, mediaType);
                    SearchQuery.UpdateLocations(retVal, mediaType);
                    retVal.LocalPath = UserPreferencesManager.LastSearchedStoryPath;
                    break;
                // Every enum member has a case above, so this is reached only for a value cast
                // from outside the enum. Keywords then stays null, both lists stay empty, both
                // selections stay null, and LocalPath stays empty.
                default:
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// Builds a new list and selects its leading "All" entry only for Templates, Components,
        /// Themes and Stories. For any other type, the query's existing Categories and Category are
        /// left untouched. A new list is assigned on each call, so a list obtained earlier from
        /// Categories keeps its old contents.
        /// </summary>
        public static void UpdateCategories(SearchQuery searchQuery, Type mediaType)
        {
            List<SearchQueryCategory> filteredCategories;
            SearchQueryCategory allCategory;
            List<ModelCategoryDTO> dtos;
            List<SearchQueryCategory> categoryList;
            SearchQueryCategory generalCategory;
            List<SearchQueryCategory> categories;
            SearchQueryCategory storyCategory;
            List<SearchQueryCategory> themeCategories;
            SearchQueryCategory themeCategory;
            switch (mediaType)
            {
                case Type.Templates:
                    filteredCategories = new List<SearchQueryCategory>();
                    allCategory = new SearchQueryCategory(CategoryNames.All, Guid.Empty);
                    filteredCategories.Add(allCategory);
                    dtos = ModelCategoryDTO.GetList();
                    foreach (ModelCategoryDTO dto in dtos)
                    {
                        // Disabled categories are skipped. string.Contains is an ordinal,
                        // case-sensitive substring test, so a name such as "All Categories
                        // Archive" is also excluded, while "all categories" is kept.
                        if (!dto.IsDisabled && !dto.Name.Contains(CategoryNames.All))
                        {
                            filteredCategories.Add(new SearchQueryCategory(dto.Name, dto.Id));
                        }
                    }
                    searchQuery.Categories = filteredCategories;
                    searchQuery.Category = allCategory;
                    break;

                case Type.Components:
                    categoryList = new List<SearchQueryCategory>();
                    generalCategory = new SearchQueryCategory(CategoryNames.All, Guid.Empty);
                    categoryList.Add(generalCategory);
                    foreach (ComponentCategoryDTO dto in ComponentCategoryDTO.GetList())
                    {
                        categoryList.Add(new SearchQueryCategory(dto.Name, dto.Id));
                    }
                    searchQuery.Categories = categoryList;
                    searchQuery.Category = generalCategory;
                    break;

                case Type.Themes:
                    themeCategories = new List<SearchQueryCategory>();
                    themeCategory = new SearchQueryCategory(CategoryNames.All, Guid.Empty);
                    themeCategories.Add(themeCategory);
                    // If themes are not loaded yet, the list holds only "All", and a later call
                    // after loading fills it. Theme entries all carry Guid.Empty and follow the
                    // key order of ThemeService.Themes.
                    if (ThemeService.AreLoaded)
                    {
                        foreach (string theme in ThemeService.Themes.Keys)
                        {
                            themeCategories.Add(new SearchQueryCategory(theme, Guid.Empty));
                        }
                    }
                    searchQuery.Categories = themeCategories;
                    searchQuery.Category = themeCategory;
                    break;

                case Type.Stories:
                    categories = new List<SearchQueryCategory>();
                    storyCategory = new SearchQueryCategory(CategoryNames.All, Guid.Empty);
                    categories.Add(storyCategory);
                    foreach (Category category in StoryDataService.StoryCategories)
                    {
                        // A story category without a ClientGuid gets Guid.Empty, the same id as
                        // the "All" entry.
                        categories.Add(new SearchQueryCategory(category.Name, category.ClientGuid.GetValueOrDefault(Guid.Empty)));
                    }
                    searchQuery.Categories = categories;
                    searchQuery.Category = storyCategory;
                    break;

                // These types get no category list. A freshly built query therefore keeps an empty
                // Categories list and a null Category.
                case Type.Animations:
                case Type.Audio:
                case Type.Images:
                case Type.Video:
                default:
                    break;
            }
        }

        /// <summary>
        /// Replaces searchQuery.Locations for the types listed and selects "All". Templates and
        /// Stories also offer "Belnotro Web" and every shared group, then switch to the preferred
        /// default group if one is set.
        /// </summary>
        public static void UpdateLocations(SearchQuery searchQuery, Type mediaType)
        {
            List<SearchQueryCategory> filteredCategories;
            SearchQueryCategory allCategory, localCategory;
            Guid defaultGroupId;
            List<SearchQueryCategory> locations;
            SearchQueryCategory imageCategory;
            List<SearchQueryCategory> locationList;
            SearchQueryCategory videoCategory;
            List<SearchQueryCategory> filteredLocations;
            SearchQueryCategory storyCategory, storyLocalCategory;
            Guid storyDefaultGroupId;
            switch (mediaType)
            {
                case Type.Templates:
                    filteredCategories = new List<SearchQueryCategory>();
                    allCategory = new SearchQueryCategory(LocationNames.All, Guid.Empty);
                    filteredCategories.Add(allCategory);
                    localCategory = new SearchQueryCategory(LocationNames.Local, Guid.Empty);
                    filteredCategories.Add(localCategory);
                    filteredCategories.Add(new SearchQueryCategory(LocationNames.Belnotro, Guid.Empty));
                    foreach (var dto in GroupService.Groups)
                    {
                        // A group without a ClientGuid becomes a Guid.Empty entry. It cannot be
                        // reached through LocationId, because the search there stops at "All"
                        // first.
                        filteredCategories.Add(new SearchQueryCategory(dto.Name, dto.ClientGuid.GetValueOrDefault(Guid.Empty)));
                    }
                    searchQuery.Locations = filteredCategories;
                    searchQuery.Location = allCategory;
                    // This runs after Locations is assigned, because the LocationId setter
                    // searches that list. The Guid.Empty check matters because "All", "Local
                    // Results" and "Belnotro Web" all carry Guid.Empty. Without it, the selection
                    // would fall back to "All" as the first entry with that id.
                    defaultGroupId = UserPreferencesManager.DefaultGroupId;
                    if (defaultGroupId != Guid.Empty)
                    {
                        searchQuery.LocationId = defaultGroupId;
                    }
                    break;

                // Images and Video offer plain "Web" instead of "Belnotro Web". They list no
                // groups and apply no default group.
                case Type.Images:
                    locations = new List<SearchQueryCategory>();
                    imageCategory = new SearchQueryCategory(LocationNames.All, Guid.Empty);
                    locations.Add(imageCategory);
                    locations.Add(new SearchQueryCategory(LocationNames.Local, Guid.Empty));
                    locations.Add(new SearchQueryCategory(LocationNames.Web, Guid.Empty));
                    searchQuery.Locations = locations;
                    searchQuery.Location = imageCategory;
                    break;

                case Type.Video:
                    locationList = new List<SearchQueryCategory>();
                    videoCategory = new SearchQueryCategory(LocationNames.All, Guid.Empty);
                    locationList.Add(videoCategory);
                    locationList.Add(new SearchQueryCategory(LocationNames.Local, Guid.Empty));
                    locationList.Add(new SearchQueryCategory(LocationNames.Web, Guid.Empty));
                    searchQuery.Locations = locationList;
                    searchQuery.Location = videoCategory;
                    break;

                case Type.Stories:
                    filteredLocations = new List<SearchQueryCategory>();
                    storyCategory = new SearchQueryCategory(LocationNames.All, Guid.Empty);
                    filteredLocations.Add(storyCategory);
                    storyLocalCategory = new SearchQueryCategory(LocationNames.Local, Guid.Empty);
                    filteredLocations.Add(storyLocalCategory);
                    filteredLocations.Add(new SearchQueryCategory(LocationNames.Belnotro, Guid.Empty));
                    foreach (var dto in GroupService.Groups)
                    {
                        filteredLocations.Add(new SearchQueryCategory(dto.Name, dto.ClientGuid.GetValueOrDefault(Guid.Empty)));
                    }
                    searchQuery.Locations = filteredLocations;
                    searchQuery.Location = storyCategory;
                    // Same default-group step as Templates. If the preferred id matches no listed
                    // group, the LocationId setter changes nothing and "All" stays selected.
                    storyDefaultGroupId = UserPreferencesManager.DefaultGroupId;
                    if (storyDefaultGroupId != Guid.Empty)
                    {
                        searchQuery.LocationId = storyDefaultGroupId;
                    }
                    break;

                // These types get no location list. On a fresh query Location stays null, so
                // LocationId cannot be read.
                case Type.Components:
                case Type.Audio:
                case Type.Animations:
                case Type.Themes:
                default:
                    break;
            }
        }

        #region Public Properties

        /// <summary>
        /// Starts as an empty list rather than null, so a type without categories still gives
        /// callers a list to enumerate.
        /// </summary>
        private List<SearchQueryCategory> categories = new List<SearchQueryCategory>();

        public List<SearchQueryCategory> Categories
        {
            get { return categories; }
            set { categories = value; }
        }

        private List<SearchQueryCategory> locations = new List<SearchQueryCategory>();

        /// <summary>
        /// The getter reads Location.Id, so it needs a Location to be selected first. The setter
        /// walks locations in order and selects the first entry whose id matches. If nothing
        /// matches, the current selection is kept. Example: with ids [Empty, Empty, Empty, g1, g2],
        /// setting g2 selects the fifth entry, while setting Guid.Empty selects "All".
        /// </summary>
        public Guid LocationId
        {
            get { return this.Location.Id; }
            set
            {
                foreach (SearchQueryCategory category in locations)
                {
                    if (category.Id == value)
                    {
                        this.Location = category;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Assigning a new list does not change Location. The update methods therefore set Location
        /// after the list, and they set LocationId only once the list is in place.
        /// </summary>
        public List<SearchQueryCategory> Locations
        {
            get { return locations; }
            set { locations = value; }
        }

        /// <summary>
        /// Starts null; GetDefaultForType sets it to an empty string for each known type.
        /// </summary>
        private string keywords;

        private string localPath = string.Empty;
        public string LocalPath
        {
            get { return localPath; }
            set { localPath = value; }
        }

        public string Keywords
        {
            get { return keywords; }
            set { keywords = value; }
        }

        /// <summary>
        /// Nothing here checks that the value belongs to Categories. The update methods set it to
        /// the same "All" object they place first in the list.
        /// </summary>
        public SearchQueryCategory Category
        {
            get { return category; }
            set { category = value; }
        }

        public SearchQueryCategory Location
        {
            get { return location; }
            set { location = value; }
        }

        /// <summary>
        /// Both stay null until an update method or a caller assigns them.
        /// </summary>
        private SearchQueryCategory category;
        private SearchQueryCategory location;

        #endregion
    }
}
