// Stands in for the GData client library's Atom classes: the feed, its entries and the parts of an
// entry that Belnotro.Search reads (id, authors, title and the non-Atom extension elements).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace Google.GData.Client
{
    public class AtomFeed
    {
        internal const string AtomNamespace = "http://www.w3.org/2005/Atom";

        private readonly List<AtomEntry> entries = new List<AtomEntry>();

        /// <summary>openSearch:totalResults.</summary>
        public int TotalResults { get; set; }

        /// <summary>openSearch:itemsPerPage.</summary>
        public int ItemsPerPage { get; set; }

        public List<AtomEntry> Entries
        {
            get { return entries; }
        }

        internal static AtomFeed Read(XmlElement feedElement)
        {
            AtomFeed feed = new AtomFeed();
            foreach (XmlNode node in feedElement.ChildNodes)
            {
                XmlElement element = node as XmlElement;
                if (element == null)
                    continue;

                // Only totalResults, itemsPerPage and Atom entries are read; the library's feed
                // also keeps its own title, links and authors, which this stub drops.
                if (element.LocalName == "totalResults")
                    feed.TotalResults = int.Parse(element.InnerText.Trim(), CultureInfo.InvariantCulture);
                else if (element.LocalName == "itemsPerPage")
                    feed.ItemsPerPage = int.Parse(element.InnerText.Trim(), CultureInfo.InvariantCulture);
                else if (element.LocalName == "entry" && element.NamespaceURI == AtomNamespace)
                    feed.entries.Add(AtomEntry.Read(element));
            }
            return feed;
        }
    }

    public class AtomEntry
    {
        private readonly List<AtomPerson> authors = new List<AtomPerson>();
        private readonly List<XmlElement> extensionElements = new List<XmlElement>();

        public AtomId Id { get; set; }

        public AtomTextConstruct Title { get; set; }

        public List<AtomPerson> Authors
        {
            get { return authors; }
        }

        /// <summary>The entry's child elements outside the Atom namespace, e.g. media:group.</summary>
        public List<XmlElement> ExtensionElements
        {
            get { return extensionElements; }
        }

        internal static AtomEntry Read(XmlElement entryElement)
        {
            AtomEntry entry = new AtomEntry();
            foreach (XmlNode node in entryElement.ChildNodes)
            {
                XmlElement element = node as XmlElement;
                if (element == null)
                    continue;

                if (element.NamespaceURI != AtomFeed.AtomNamespace)
                {
                    entry.extensionElements.Add(element);
                }
                else if (element.LocalName == "id")
                {
                    entry.Id = new AtomId(element.InnerText.Trim());
                }
                else if (element.LocalName == "title")
                {
                    entry.Title = new AtomTextConstruct(element.InnerText);
                }
                else if (element.LocalName == "author")
                {
                    XmlElement name = element["name", AtomFeed.AtomNamespace];
                    entry.authors.Add(new AtomPerson(name == null ? string.Empty : name.InnerText));
                }
            }
            return entry;
        }
    }

    public class AtomId
    {
        public AtomId(string uri)
        {
            AbsoluteUri = uri;
        }

        public string AbsoluteUri { get; private set; }
    }

    public class AtomTextConstruct
    {
        public AtomTextConstruct(string text)
        {
            Text = text;
        }

        public string Text { get; set; }
    }

    public class AtomPerson
    {
        public AtomPerson(string name)
        {
            Name = name;
        }

        public string Name { get; set; }
    }
}
