using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using FenriVel.Domain.Framework.Model.Domain.Model;
using Belnotro.Domain.Management;
using Belnotro.StoryBuilder.Service;
using Belnotro.Utils;

namespace Belnotro.StoryBuilder.Model.Components
{
	/// <summary>
	/// Represents a Graphic component.
	/// </summary>
	public class Graphic : VisualComponent
	{
		string m_file;


		/// <summary>
		/// Creates a new instance of the Graphic class.
		/// </summary>
		public Graphic()
		{
			// Starts from the XML of the default graphic component. Throws FileNotFoundException
			// when ComponentManager has not loaded it.
			var component = Service.ComponentManager.Instance.GetComponent(DomainConstants.DefaultGraphicComponentId);
			if (component != null)
			{
				Xml = ControlXMLParser.GetComponentXml(component);
			}
			else
			{
				throw new FileNotFoundException("Graphic Component file not found.");
			}
		}

		/// <summary>
		/// Creates a new instance of the Graphic class.
		/// </summary>
		/// <param name="file">The name of the image file.</param>
		public Graphic(string file) : this()
		{
			// Runs after this() so the XML exists for SetPropertyValue.
			File = file;
		}
		
		/// <summary>
		/// Gets or sets the name of the image file.
		/// </summary>
		public string File
		{
			get { return m_file; }
			set
			{
				m_file = value;

				if (!string.IsNullOrEmpty(m_file))
				{
					// management of unsupported formats
					var extension = Path.GetExtension(m_file).ToLower();
					// PNG, JPEG and GIF pass unchanged. Anything else is decoded by Bitmap and
					// saved as a PNG with the same base name in the temp folder, replacing any
					// file already there, and m_file then points to the copy. If decoding or
					// saving throws, m_file becomes null and source is cleared.
					if (!".png".Equals(extension) && !".jpeg".Equals(extension) && !".jpg".Equals(extension) && !".gif".Equals(extension))
					{
						try
						{
							// trying to open it and convert it on the fly to PNG
							var fileBmp = new Bitmap(m_file);
							m_file = Path.Combine(
								Path.GetTempPath(),
								Path.GetFileNameWithoutExtension(m_file) + ".png");

							fileBmp.Save(m_file, ImageFormat.Png);
							fileBmp.Dispose();
						}
						catch
						{
							// cleanup the reference if it threw an Exception
							m_file = null;
						}
					}
				}

				// Source gets only the file name, and a missing file clears it.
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
				// Reads the whole file on every call; for a converted image this is the temp PNG.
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
