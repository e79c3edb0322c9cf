// Stands in for the vendor's cloud service: its item search (IItemSearchService), item share
// (IItemShareService) and reference data (IItemReferenceDataService) services, working on the
// items kept in the stub's data folder and the categories and groups of reference-data.xml.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using Belnotro.AppCloud.Services;

namespace Belnotro.AppCloud.Server
{
    internal static class ItemTypes
    {
        /// <summary>
        /// A template is shared as a Model item (TemplateItem.SendToCommunity) and searched for as
        /// a Template (SearcherBelnotro), so the two match each other. No type asked matches all.
        /// </summary>
        internal static bool Match(ItemType itemType, ItemType? wanted)
        {
            if (wanted == null)
            {
                return true;
            }
            if (wanted == ItemType.Model || wanted == ItemType.Template)
            {
                return itemType == ItemType.Model || itemType == ItemType.Template;
            }
            return itemType == wanted;
        }
    }

    /// <summary>
    /// Finds the shared items by type, category and query words, and lists the demo stories.
    /// Search answers plain Item records (the operation knows no subtypes).
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    internal class ItemSearchService : IItemSearchService
    {
        private readonly ItemStore m_items;

        internal ItemSearchService(ItemStore items)
        {
            m_items = items;
        }

        /// <summary>
        /// Items of the type asked, in the category asked (Guid.Empty: any) whose name, description
        /// or keywords hold every word of the query, ordered by name when OrderBy is "Name" (else
        /// by upload time), one page of CountPerPage items (0: all) at CurrentPageIndex (from 0).
        /// TotalResults counts every match. The group asked is not looked at: items are shared
        /// with every group.
        /// </summary>
        public SearchResultOf_Item Search(ItemSearchRequest request)
        {
            string[] words = (request.Query ?? string.Empty).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);

            IEnumerable<Item> matches = m_items.SharedItems()
                .Where(i => ItemTypes.Match(i.ItemType, request.ItemType))
                .Where(i => request.CategoryId == Guid.Empty || i.CategoryGuid == request.CategoryId)
                .Where(i => words.All(w => Contains(i.Name, w) || Contains(i.Description, w) || Contains(i.KeywordText, w)));

            matches = request.OrderBy == "Name"
                ? matches.OrderBy(i => i.Name, StringComparer.CurrentCultureIgnoreCase)
                : matches.OrderBy(i => i.CreateDate);

            List<Item> all = matches.ToList();
            IEnumerable<Item> page = all;
            if (request.CountPerPage > 0)
            {
                page = all.Skip(request.CurrentPageIndex * request.CountPerPage).Take(request.CountPerPage);
            }

            return new SearchResultOf_Item(request.CurrentPageIndex, page.Select(Listing).ToList(), all.Count);
        }

        /// <summary>
        /// The shared stories listed as demos, by name.
        /// </summary>
        public SearchResultOf_Item GetDemoStories(GetDemoStoriesRequest request)
        {
            HashSet<Guid> demos = m_items.DemoStoryGuids();
            List<Item> stories = m_items.SharedItems()
                .Where(i => i.ItemType == ItemType.Story && demos.Contains(i.ItemGuid))
                .OrderBy(i => i.Name, StringComparer.CurrentCultureIgnoreCase)
                .Select(Listing)
                .ToList();
            return new SearchResultOf_Item(0, stories, stories.Count);
        }

        private static bool Contains(string text, string word)
        {
            return text != null && text.IndexOf(word, StringComparison.CurrentCultureIgnoreCase) >= 0;
        }

        /// <summary>
        /// The item as a plain Item record.
        /// </summary>
        private static Item Listing(Item item)
        {
            return new Item
            {
                ItemGuid = item.ItemGuid,
                ItemType = item.ItemType,
                Name = item.Name,
                Description = item.Description,
                Status = item.Status,
                CategoryGuid = item.CategoryGuid,
                FileSize = item.FileSize,
                KeywordText = item.KeywordText,
                CreateDate = item.CreateDate,
                AverageRating = item.AverageRating,
                UploadedByUser = item.UploadedByUser,
                DisplayConfiguration = item.DisplayConfiguration
            };
        }

        List<Group> IItemSearchService.GetUserPortalList()
        {
            throw new NotSupportedException();
        }

        IAsyncResult IItemSearchService.BeginSearch(ItemSearchRequest request, AsyncCallback callback, object asyncState)
        {
            throw new NotSupportedException();
        }

        SearchResultOf_Item IItemSearchService.EndSearch(IAsyncResult result)
        {
            throw new NotSupportedException();
        }

        IAsyncResult IItemSearchService.BeginGetUserPortalList(AsyncCallback callback, object asyncState)
        {
            throw new NotSupportedException();
        }

        List<Group> IItemSearchService.EndGetUserPortalList(IAsyncResult result)
        {
            throw new NotSupportedException();
        }

        IAsyncResult IItemSearchService.BeginGetDemoStories(GetDemoStoriesRequest request, AsyncCallback callback, object asyncState)
        {
            throw new NotSupportedException();
        }

        SearchResultOf_Item IItemSearchService.EndGetDemoStories(IAsyncResult result)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Takes an item's information, then its file, and hands the file back on download.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    internal class ItemShareService : IItemShareService
    {
        private readonly ItemStore m_items;

        internal ItemShareService(ItemStore items)
        {
            m_items = items;
        }

        /// <summary>
        /// Keeps the information and returns it with the item's guid; an item already kept under
        /// that guid is refused with the DuplicateItemGuidFault.
        /// </summary>
        public Item UploadItemInformation(Item information)
        {
            if (information == null)
            {
                throw new FaultException<ArgumentFault>(new ArgumentFault(), "No item information was sent.");
            }

            Item kept = m_items.AddInformation(information);
            if (kept == null)
            {
                throw new FaultException<DuplicateItemGuidFault>(new DuplicateItemGuidFault(), "An item with this guid has already been shared.");
            }
            return kept;
        }

        /// <summary>
        /// Keeps the file of an item whose information was uploaded before.
        /// </summary>
        public ItemMessage UploadItem(ItemStreamMessage request)
        {
            Item item = m_items.StoreFile(request.ItemGuid, request.ItemStream);
            if (item == null)
            {
                throw new FaultException<ArgumentFault>(new ArgumentFault(), "No item information was uploaded for this item.");
            }
            return new ItemMessage(item, new UserQuotaInfo());
        }

        /// <summary>
        /// The file uploaded for the item asked.
        /// </summary>
        public ItemStreamMessage DowloadItem(ItemMessage request)
        {
            if (request.Item == null)
            {
                throw new FaultException<ArgumentFault>(new ArgumentFault(), "No item was named.");
            }

            Stream file = m_items.OpenFile(request.Item.ItemGuid);
            if (file == null)
            {
                throw new FaultException<FileNotFoundFault>(new FileNotFoundFault(), "No file has been shared for this item.");
            }
            return new ItemStreamMessage(request.Item.ItemGuid, file);
        }

        Item IItemShareService.AddItemInformation(Item information)
        {
            throw new NotSupportedException();
        }

        Item IItemShareService.UpdateItemInformation(Item information)
        {
            throw new NotSupportedException();
        }

        UserQuotaInfo IItemShareService.GetUserQuota()
        {
            throw new NotSupportedException();
        }

        IAsyncResult IItemShareService.BeginAddItemInformation(Item information, AsyncCallback callback, object asyncState)
        {
            throw new NotSupportedException();
        }

        Item IItemShareService.EndAddItemInformation(IAsyncResult result)
        {
            throw new NotSupportedException();
        }

        IAsyncResult IItemShareService.BeginUpdateItemInformation(Item information, AsyncCallback callback, object asyncState)
        {
            throw new NotSupportedException();
        }

        Item IItemShareService.EndUpdateItemInformation(IAsyncResult result)
        {
            throw new NotSupportedException();
        }

        IAsyncResult IItemShareService.BeginUploadItemInformation(Item information, AsyncCallback callback, object asyncState)
        {
            throw new NotSupportedException();
        }

        Item IItemShareService.EndUploadItemInformation(IAsyncResult result)
        {
            throw new NotSupportedException();
        }

        IAsyncResult IItemShareService.BeginUploadItem(ItemStreamMessage request, AsyncCallback callback, object asyncState)
        {
            throw new NotSupportedException();
        }

        ItemMessage IItemShareService.EndUploadItem(IAsyncResult result)
        {
            throw new NotSupportedException();
        }

        IAsyncResult IItemShareService.BeginDowloadItem(ItemMessage request, AsyncCallback callback, object asyncState)
        {
            throw new NotSupportedException();
        }

        ItemStreamMessage IItemShareService.EndDowloadItem(IAsyncResult result)
        {
            throw new NotSupportedException();
        }

        IAsyncResult IItemShareService.BeginGetUserQuota(AsyncCallback callback, object asyncState)
        {
            throw new NotSupportedException();
        }

        UserQuotaInfo IItemShareService.EndGetUserQuota(IAsyncResult result)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Answers the categories and groups of reference-data.xml, read on each call.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    internal class ItemReferenceDataService : IItemReferenceDataService
    {
        private readonly string m_referenceDataFile;

        internal ItemReferenceDataService(string referenceDataFile)
        {
            m_referenceDataFile = referenceDataFile;
        }

        public List<Category> GetCategoriesForType(ItemType typeFilter)
        {
            return ReferenceData.ReadCategories(m_referenceDataFile).Where(c => ItemTypes.Match(c.ItemType, typeFilter)).ToList();
        }

        public List<Group> GetGroups()
        {
            return ReferenceData.ReadGroups(m_referenceDataFile);
        }

        List<Category> IItemReferenceDataService.GetCategories()
        {
            throw new NotSupportedException();
        }

        List<Keyword> IItemReferenceDataService.GetKeywords()
        {
            throw new NotSupportedException();
        }

        IAsyncResult IItemReferenceDataService.BeginGetCategories(AsyncCallback callback, object asyncState)
        {
            throw new NotSupportedException();
        }

        List<Category> IItemReferenceDataService.EndGetCategories(IAsyncResult result)
        {
            throw new NotSupportedException();
        }

        IAsyncResult IItemReferenceDataService.BeginGetCategoriesForType(ItemType typeFilter, AsyncCallback callback, object asyncState)
        {
            throw new NotSupportedException();
        }

        List<Category> IItemReferenceDataService.EndGetCategoriesForType(IAsyncResult result)
        {
            throw new NotSupportedException();
        }

        IAsyncResult IItemReferenceDataService.BeginGetGroups(AsyncCallback callback, object asyncState)
        {
            throw new NotSupportedException();
        }

        List<Group> IItemReferenceDataService.EndGetGroups(IAsyncResult result)
        {
            throw new NotSupportedException();
        }

        IAsyncResult IItemReferenceDataService.BeginGetKeywords(AsyncCallback callback, object asyncState)
        {
            throw new NotSupportedException();
        }

        List<Keyword> IItemReferenceDataService.EndGetKeywords(IAsyncResult result)
        {
            throw new NotSupportedException();
        }
    }
}
