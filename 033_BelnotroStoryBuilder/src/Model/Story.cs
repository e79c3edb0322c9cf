/*
 * A story is a named, ordered list of pages identified by a Guid created at construction. Its name
 * defaults to "Untitled". Publisher numbers the pages by their order in this list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Belnotro.StoryBuilder.Model
{
	public class Story
	{
		private Guid m_id;
		private List<Page> m_pages;

		private string m_name = "Untitled";

		public Story()
		{
			m_id = Guid.NewGuid();
			m_pages = new List<Page>();
		}

		public Story(String name) : this()
		{
			this.Name = name;
		}

		public Guid Id
		{
			get
			{
				return m_id;
			}
		}

		public string Name
		{
			get
			{
				return m_name;
			}
			set
			{
				m_name = value;
			}
		}

		public ReadOnlyCollection<Page> Pages
		{
			get
			{
				return m_pages.AsReadOnly();
			}
		}

		public void AddPage(Page page)
		{
			// The page is appended at the end, which makes it the last numbered page when
			// published.
			m_pages.Add(page);
		}

		public bool RemovePage(Page page)
		{
			// Removal uses Page.Equals, so it removes the first page with the same Id.
			return m_pages.Remove(page);
		}

		public void Clear()
		{
			m_pages.Clear();
		}

		public override string ToString()
		{
			return this.Name;
		}

		public override bool Equals(object obj)
		{
			Story story = obj as Story;
			// Stories are equal when their Ids match.
			return (story != null) ? this.Id.Equals(story.Id) : false;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
