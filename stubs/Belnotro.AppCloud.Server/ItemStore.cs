// Stands in for the vendor's cloud service: the store behind its item search and share services,
// a folder holding each shared item's information and its uploaded file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;

namespace Belnotro.AppCloud.Server
{
    /// <summary>
    /// Each item is kept as &lt;guid&gt;.xml (its information, as uploaded, with its type) and
    /// &lt;guid&gt;.data (its file). An item counts as shared once its file has arrived. The demo stories
    /// are the stories whose guid is listed, one a line, in the demo list file. An item's image is
    /// &lt;guid&gt;.png beside it, where one has been put there.
    /// </summary>
    internal class ItemStore
    {
        private static readonly DataContractSerializer sm_serializer = new DataContractSerializer(typeof(Item),
            new[] { typeof(Model), typeof(Component), typeof(Story), typeof(Transition), typeof(Effect) });

        private readonly string m_folder;
        private readonly string m_demoList;
        private readonly object m_lock = new object();

        internal ItemStore(string folder, string demoList)
        {
            m_folder = folder;
            m_demoList = demoList;
        }

        /// <summary>
        /// Keeps the information of an item about to be uploaded and returns it as kept: with a new
        /// guid if it had none, and the time it was received. Returns null when an item of that
        /// guid is already kept.
        /// </summary>
        internal Item AddInformation(Item information)
        {
            lock (m_lock)
            {
                if (information.ItemGuid == Guid.Empty)
                {
                    information.ItemGuid = Guid.NewGuid();
                }
                if (File.Exists(InformationPath(information.ItemGuid)))
                {
                    return null;
                }

                information.CreateDate = DateTime.UtcNow;
                if (information.UploadedByUser == null)
                {
                    information.UploadedByUser = new User { Username = string.Empty };
                }
                Write(information);
            }
            return Describe(information);
        }

        /// <summary>
        /// Keeps the file of an item whose information was kept before, replacing an earlier one,
        /// and returns the information with the file's size. Returns null for an unknown item.
        /// </summary>
        internal Item StoreFile(Guid itemGuid, Stream file)
        {
            if (!File.Exists(InformationPath(itemGuid)))
            {
                return null;
            }

            string part = DataPath(itemGuid) + ".part";
            long length;
            using (Stream output = File.Create(part))
            {
                file.CopyTo(output);
                length = output.Length;
            }

            lock (m_lock)
            {
                Item item = Read(InformationPath(itemGuid));
                if (File.Exists(DataPath(itemGuid)))
                {
                    File.Delete(DataPath(itemGuid));
                }
                File.Move(part, DataPath(itemGuid));

                item.FileSize = (int)length;
                Write(item);
                return Describe(item);
            }
        }

        /// <summary>
        /// The uploaded file of an item, or null when there is none.
        /// </summary>
        internal Stream OpenFile(Guid itemGuid)
        {
            string path = DataPath(itemGuid);
            return File.Exists(path) ? new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read) : null;
        }

        /// <summary>
        /// Every shared item (one whose file has arrived).
        /// </summary>
        internal List<Item> SharedItems()
        {
            var items = new List<Item>();
            if (!Directory.Exists(m_folder))
            {
                return items;
            }

            lock (m_lock)
            {
                foreach (string path in Directory.GetFiles(m_folder, "*.xml"))
                {
                    Item item = Read(path);
                    if (File.Exists(DataPath(item.ItemGuid)))
                    {
                        items.Add(Describe(item));
                    }
                }
            }
            return items;
        }

        internal HashSet<Guid> DemoStoryGuids()
        {
            var guids = new HashSet<Guid>();
            if (File.Exists(m_demoList))
            {
                foreach (string line in File.ReadAllLines(m_demoList))
                {
                    Guid guid;
                    if (Guid.TryParse(line.Trim(), out guid))
                    {
                        guids.Add(guid);
                    }
                }
            }
            return guids;
        }

        /// <summary>
        /// Fills in where the item's image, preview and file are found: the files of this store,
        /// which the program reads on the same machine.
        /// </summary>
        private Item Describe(Item item)
        {
            var image = new Uri(Path.Combine(m_folder, item.ItemGuid.ToString("D") + ".png"));
            var file = new Uri(DataPath(item.ItemGuid));
            item.DisplayConfiguration = new ItemDisplayConfiguration
            {
                ImageUrl = image,
                LargeImageUrl = image,
                PreviewUrl = file,
                DownloadUrl = file
            };
            return item;
        }

        private void Write(Item item)
        {
            Directory.CreateDirectory(m_folder);
            ItemDisplayConfiguration display = item.DisplayConfiguration;
            item.DisplayConfiguration = null;
            using (Stream stream = File.Create(InformationPath(item.ItemGuid)))
            {
                sm_serializer.WriteObject(stream, item);
            }
            item.DisplayConfiguration = display;
        }

        private static Item Read(string path)
        {
            using (Stream stream = File.OpenRead(path))
            {
                return (Item)sm_serializer.ReadObject(stream);
            }
        }

        private string InformationPath(Guid itemGuid)
        {
            return Path.Combine(m_folder, itemGuid.ToString("D") + ".xml");
        }

        private string DataPath(Guid itemGuid)
        {
            return Path.Combine(m_folder, itemGuid.ToString("D") + ".data");
        }
    }
}
