/*
 * A page holds components in insertion order and numbers the visual ones by Z layer. m_z counts
 * the visual components and is the next free layer. Adding, moving and removing shift the other
 * layers so the numbers stay contiguous from 0. Resources merges the components' resources, and
 * Xml wraps every component's XML in a Presentation/Phase document. Two pages are equal when their
 * Ids match.
 */
using System;
using System.Xml;
using System.Text;
using System.Drawing;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using FenriVel.Domain.Framework.Model.Domain.Model;

using Belnotro.Domain.Management;
using Belnotro.StoryBuilder.Service;
using Belnotro.StoryBuilder.Model.Components;

namespace Belnotro.StoryBuilder.Model
{
	public class Page
	{
		/// <summary>
		/// Count of visual components currently held, and the Z given to one appended on top. It
		/// grows by one per visual add, shrinks by one per visual removal, and resets in Clear.
		/// </summary>
		private int m_z;
		private Guid m_id;
		private string m_name;
		private List<Component> m_components;

		public Page()
		{
			m_id = Guid.NewGuid();
			m_components = new List<Component>();
		}

		public Page(String name) : this()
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

		public string Notes { get; set; }

		public Image Image { get; set; }

		public ReadOnlyCollection<Component> Components
		{
			get
			{
				return m_components.AsReadOnly();
			}
		}

		public void AddComponent(Component component)
		{
			// A null or already present component is ignored. Non-visual components get no Z and
			// leave m_z unchanged.
			if (component != null && !m_components.Contains(component))
			{
				VisualComponent visualComponent = component as VisualComponent;
				if (visualComponent != null)
					visualComponent.Z = m_z++;
				m_components.Add(component);
			}
		}

		public void AddComponent(VisualComponent visualComponent, int z)
		{
			if (visualComponent != null && !m_components.Contains(visualComponent))
			{
				// A requested layer at or above the top simply appends the component on top.
				if (z >= m_z)
				{
					visualComponent.Z = m_z++;
				}
				else
				{
					// Inserting in the middle shifts everything at or above z up by one. For
					// example, with layers 0, 1, 2 (m_z = 3), inserting at 1 moves the old 1 and 2
					// to 2 and 3. The new component takes 1 and m_z becomes 4.
					if (z < 0)
						z = 0;
					foreach (Component component in m_components)
					{
						VisualComponent vc = component as VisualComponent;
						if (vc != null && vc.Z >= z)
						{
							vc.Z += 1;
						}
					}
					visualComponent.Z = z;
					m_z++;
				}
				m_components.Add(visualComponent);
			}
		}

		public void SetComponentZ(VisualComponent visualComponent, int z)
		{
			if (visualComponent != null && m_components.Contains(visualComponent))
			{
				// z is clamped to 0..m_z-1, so a move never leaves a gap or goes past the top
				// layer.
				if (z < 0)
				{
					z = 0;
				}
				else if (z > m_z - 1)
				{
					z = m_z - 1;
				}
				if (z != visualComponent.Z)
				{
					int oldZ = visualComponent.Z;
					foreach (Component component in m_components)
					{
						VisualComponent vc = component as VisualComponent;
						// Moving down from oldZ 3 to 1 lifts layers 1 and 2 to 2 and 3. Moving up
						// from 1 to 3 drops layers 2 and 3 to 1 and 2. The moved component itself
						// sits at oldZ and matches neither range.
						if (vc != null && z < oldZ && vc.Z >= z && vc.Z < oldZ)
						{
							vc.Z += 1;
						}
						else if (vc != null && z > oldZ && vc.Z > oldZ && vc.Z <= z)
						{
							vc.Z -= 1;
						}
					}
					visualComponent.Z = z;
				}
			}
		}

		public bool RemoveComponent(Component component)
		{
			// Returns false without changes if the component was absent.
			if (component != null && m_components.Remove(component))
			{
				VisualComponent visualComponent = component as VisualComponent;
				if (visualComponent != null)
				{
					// Layers above the removed one drop by one to close the gap. The removed
					// component keeps its old Z.
					foreach (Component c in m_components)
					{
						VisualComponent vc = c as VisualComponent;
						if (vc != null && vc.Z > visualComponent.Z)
						{
							vc.Z -= 1;
						}
					}
					m_z--;
				}
				return true;
			}
			return false;
		}

		public void Clear()
		{
			m_components.Clear();
			m_z = 0;
		}

		public virtual ReadOnlyCollection<FBResource> Resources
		{
			get
			{
				// Resources shared by several components are added once, in order of first
				// appearance.
				List<FBResource> resources = new List<FBResource>();
				foreach (Component component in m_components)
				{
					foreach (FBResource resource in component.Resources)
					{
						if (!resources.Contains(resource))
							resources.Add(resource);
					}
				}
				return resources.AsReadOnly();
			}
		}

		public string Xml
		{
			get
			{
				// Create new xml document.
				XmlDocument document = new XmlDocument();
				// The model version from DomainConstants is stamped on the root. Components go
				// inside the single Phase element.
				document.LoadXml(string.Format("<?xml version=\"1.0\"?><Presentation id=\"0\" version=\"{0}\"><Phase id=\"0\"/></Presentation>", DomainConstants.CurrentModelBaseVersion));
				StringBuilder sb = new StringBuilder("\r\n");
				foreach (Component component in m_components)
				{
					sb.Append(component.Xml.OuterXml + "\r\n");
				}
				// Component XML is written in list order, not Z order, with each entry on its own
				// line.
				document.DocumentElement["Phase"].InnerXml = sb.ToString();
				return document.OuterXml;
			}
		}

		public override string ToString()
		{
			return this.Name;
		}

		public override bool Equals(object obj)
		{
			Page page = obj as Page;
			// Identity is the Guid from construction, so a page with the same Id is equal even if
			// its content differs.
			return (page != null) ? this.Id.Equals(page.Id) : false;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
