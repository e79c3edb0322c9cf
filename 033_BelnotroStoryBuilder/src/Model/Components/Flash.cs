/*
 * A visual component that carries an external file. The constructor loads the XML of the default
 * flash component from ComponentManager and throws FileNotFoundException if that component is
 * missing. Setting File writes the file's name into the "source" property, and Resources then adds
 * the file's bytes under that same name.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using FenriVel.Domain.Framework.Model.Domain.Model;
using Belnotro.Domain.Management;
using Belnotro.StoryBuilder.Service;
using Belnotro.Utils;

namespace Belnotro.StoryBuilder.Model.Components
{
	public class Flash : VisualComponent
	{
		private string m_file;

		public Flash()
		{
			FenriVel.Domain.Framework.Model.Domain.Model.Component component = ComponentManager.Instance.GetComponent(DomainConstants.DefaultFlashComponentId);
			if (component != null)
			{
				base.Xml = ControlXMLParser.GetComponentXml(component);
			}
			else
				throw new FileNotFoundException("Flash Component file not found.");
		}

		public Flash(string file) : this()
		{
			this.File = file;
		}

		public string File
		{
			get
			{
				return m_file;
			}
			set
			{
				m_file = value;
				// Existence is checked when the path is set. A missing or empty path clears
				// "source" to an empty string rather than keeping a stale name.
				if (!String.IsNullOrEmpty(m_file) && System.IO.File.Exists(m_file))
				{
					this.SetPropertyValue("source", StringUtils.ConvertToCompliancy(Path.GetFileName(m_file)));
				}
				else
				{
					this.SetPropertyValue("source", String.Empty);
				}
			}
		}

		public override ReadOnlyCollection<FBResource> Resources
		{
			get
			{
				// The check is repeated here because the file can disappear after File was set. In
				// that case only the base resources are returned.
				if (!String.IsNullOrEmpty(m_file) && System.IO.File.Exists(m_file))
				{
					// Clone resource list, and add contained swf resource.
					List<FBResource> resources = new List<FBResource>(base.Resources);
					// The resource is named with the stored "source" value, so it matches the name
					// the component XML refers to. The bytes are read again on every access.
					FBResource file = new FBResource(this.GetPropertyValue("source"), System.IO.File.ReadAllBytes(m_file));
					resources.Add(file);
					// The base collection is copied into a new list, so the extra entry never
					// changes the base list.
					return resources.AsReadOnly();
				}
				return base.Resources;
			}
		}
	}
}
