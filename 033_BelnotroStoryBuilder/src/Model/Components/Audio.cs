using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using Belnotro.Domain.Management;
using Belnotro.StoryBuilder.Service;
using Belnotro.Utils;
using FenriVel.Domain.Framework.Model.Domain.Model;

namespace Belnotro.StoryBuilder.Model.Components
{
	/// <summary>
	/// Represents an Audio component.
	/// </summary>
	public class Audio : Component
	{
		string m_file;


		/// <summary>
		/// Creates a new instance of the Audio class.
		/// </summary>
		public Audio()
		{
			// Starts from the XML of the default audio component. Throws FileNotFoundException
			// when ComponentManager has not loaded it.
			var component = Service.ComponentManager.Instance.GetComponent(DomainConstants.DefaultAudioComponentId);
			if (component != null)
			{
				Xml = ControlXMLParser.GetComponentXml(component);
			}
			else
			{
				throw new FileNotFoundException("Audio Component file not found.");
			}
		}

		/// <summary>
		/// Creates a new instance of the Audio class.
		/// </summary>
		/// <param name="file">The name of the audio file.</param>
		public Audio(string file) : this()
		{
			// Runs after this() so the XML exists for SetPropertyValue.
			File = file;
		}
		
		/// <summary>
		/// Gets or sets the name of the audio file.
		/// </summary>
		public string File
		{
			get { return m_file; }
			set
			{
				// Only the .mp3 extension passes, in any letter case. Null or empty clears the
				// file.
				if (!string.IsNullOrEmpty(value) && !".mp3".Equals(Path.GetExtension(value), StringComparison.CurrentCultureIgnoreCase))
				{
					throw new FormatException("Audio Component support MP3 audio format only.");
				}

				m_file = value;
				// The source property gets only the compliant file name. When the file does not
				// exist, the path is kept but source is cleared.
				if (!string.IsNullOrEmpty(m_file) && System.IO.File.Exists(m_file))
				{
					SetPropertyValue(
						"source",
						StringUtils.ConvertToCompliancy(Path.GetFileName(m_file)));
				}
				else
				{
					SetPropertyValue("source", string.Empty);
				}
			}
		}

		/// <summary>
		/// Gets a list of resource dependencies of the component.
		/// </summary>
		public override ReadOnlyCollection<FBResource> Resources
		{
			get
			{
				// Reads the whole file on every call and names the resource after the source
				// property.
				if (!string.IsNullOrEmpty(m_file) && System.IO.File.Exists(m_file))
				{
					var resources = new List<FBResource>(base.Resources);
					var res = new FBResource(GetPropertyValue("source"), System.IO.File.ReadAllBytes(m_file));
					resources.Add(res);
					return resources.AsReadOnly();
				}
				return base.Resources;
			}
		}
	}
}
