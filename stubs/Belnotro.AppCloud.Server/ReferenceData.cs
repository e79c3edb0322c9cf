// Stands in for the vendor's cloud service: the reference data (categories and groups) behind its
// IItemReferenceDataService, read from reference-data.xml in its data folder.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Belnotro.AppCloud.Server
{
    /// <summary>
    /// Reads &lt;category clientGuid itemType name description isActive&gt; and
    /// &lt;group groupId clientGuid name isActive isPublic&gt; elements of the file.
    /// </summary>
    internal static class ReferenceData
    {
        internal static List<Category> ReadCategories(string path)
        {
            return XDocument.Load(path).Root.Elements("categories").Elements("category").Select(e => new Category
            {
                ClientGuid = (Guid?)e.Attribute("clientGuid"),
                ItemType = (ItemType)Enum.Parse(typeof(ItemType), (string)e.Attribute("itemType")),
                Name = (string)e.Attribute("name"),
                Description = (string)e.Attribute("description"),
                IsActive = (bool)e.Attribute("isActive")
            }).ToList();
        }

        internal static List<Group> ReadGroups(string path)
        {
            return XDocument.Load(path).Root.Elements("groups").Elements("group").Select(e => new Group
            {
                GroupId = (int)e.Attribute("groupId"),
                ClientGuid = (Guid?)e.Attribute("clientGuid"),
                Name = (string)e.Attribute("name"),
                IsActive = (bool)e.Attribute("isActive"),
                IsPublic = (bool)e.Attribute("isPublic")
            }).ToList();
        }
    }
}
