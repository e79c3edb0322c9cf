/*
 * Publishes a story into a folder as a runtime package. First it clears earlier copies of the
 * runtime entries, creates the standard subfolders, and copies the runtime files for the chosen
 * format. Then, for each page in story order, it writes the component SWFs, resources and fonts, a
 * numbered page XML, and a node in course.xml. Each page after the first also gets an edge linking
 * it from the previous page. Finally, course.xml is written with indentation.
 */
using System;
using System.IO;
using System.Xml;

using Belnotro.StoryBuilder.Model;
using Belnotro.StoryBuilder.Model.Components;
using Belnotro.Domain.Management;
using FenriVel.Domain.Framework.Model.Domain.Model;
using Component = Belnotro.StoryBuilder.Model.Component;

namespace Belnotro.StoryBuilder.Service
{
	public static class Publisher
	{
		public static void Publish(Story story, string directory, PublishFormat format)
		{
			// Create output directory (if it doesn't exist).
			string path = Path.Combine(FileManager.Current.ExecutionDirectory, "Runtime");

			// For an existing target, every folder and file name found in Runtime is deleted from
			// the target so the copies below start fresh. Other content, such as earlier page XML,
			// is left in place.
			if (Directory.Exists(directory))
			{
				foreach (string oldRuntimeDirectory in Directory.GetDirectories(path))
				{
					string oldDirectory = Path.Combine(directory, Path.GetFileName(oldRuntimeDirectory));
					if (Directory.Exists(oldDirectory))
						Directory.Delete(oldDirectory, true);
				}
				foreach (string oldRuntimeFile in Directory.GetFiles(path))
				{
					File.Delete(Path.Combine(directory, Path.GetFileName(oldRuntimeFile)));
				}
			}
			else
			{
				Directory.CreateDirectory(directory);
			}

			string xmlDirectory = Path.Combine(directory, "xml");
			// CreateDirectory does nothing for folders that already exist, so republishing into
			// the same target works.
			Directory.CreateDirectory(xmlDirectory);
			Directory.CreateDirectory(Path.Combine(directory, "components"));
			Directory.CreateDirectory(Path.Combine(directory, "transitions"));
			Directory.CreateDirectory(Path.Combine(directory, "fonts"));
			Directory.CreateDirectory(Path.Combine(directory, "resources"));

			FileManager.Current.CopyDirectory(new DirectoryInfo(Path.Combine(path, "modules")), new DirectoryInfo(Path.Combine(directory, "modules")), true);
			// Fsp gets only Main.exe. Web gets the javascript folder, Main.swf and index.html. The
			// modules folder is copied for both.
			if (format == PublishFormat.Fsp)
				File.Copy(Path.Combine(path, "Main.exe"), Path.Combine(directory, "Main.exe"), true);
			if (format == PublishFormat.Web)
			{
				FileManager.Current.CopyDirectory(new DirectoryInfo(Path.Combine(path, "javascript")), new DirectoryInfo(Path.Combine(directory, "javascript")), true);
				File.Copy(Path.Combine(path, "Main.swf"), Path.Combine(directory, "Main.swf"), true);
				File.Copy(Path.Combine(path, "index.html"), Path.Combine(directory, "index.html"), true);
			}

			// Generate course.xml.
			XmlDocument courseXml = new XmlDocument();
			courseXml.LoadXml("<?xml version=\"1.0\"?>\r\n<pathmanager/>");

			// Set id attribute.
			XmlAttribute idAttribute = courseXml.CreateAttribute("id");
			idAttribute.Value = Guid.NewGuid().ToString();
			courseXml.DocumentElement.Attributes.Append(idAttribute);

			// Create inner nodes.
			XmlNode nodes = courseXml.CreateElement("nodes");
			courseXml.DocumentElement.AppendChild(nodes);
			courseXml.DocumentElement.AppendChild(courseXml.CreateElement("edges"));

			// Populate course.xml, and generate page XMLs.
			string fromAlias = null;
			// Pages are numbered from 1. The number names the page file ("1.xml"), sets the node
			// id, and links the edges.
			int pageNumber = 0;
			foreach (Page page in story.Pages)
			{
				pageNumber++;
				foreach (Component component in page.Components)
				{
					// Resources for all of a page's components are written before its XML.
					WriteResources(component, directory);
				}

				// Create page XML.
				string pageXml = string.Format("{0}.xml", pageNumber);
				File.WriteAllText(Path.Combine(xmlDirectory, pageXml), PageXMLParser.ConvertToRuntimeXML(ComponentManager.Instance, page.Xml));

				// Create node information in course.xml.
				XmlNode node = courseXml.CreateElement("node");
				nodes.AppendChild(node);

				// Create id attribute.
				idAttribute = courseXml.CreateAttribute("id");
				idAttribute.Value = pageNumber.ToString();
				node.Attributes.Append(idAttribute);

				// Create name attribute.
				XmlAttribute nameAttribute = courseXml.CreateAttribute("name");
				nameAttribute.Value = page.Name;
				node.Attributes.Append(nameAttribute);

				// Create type attribute.
				XmlAttribute typeAttribute = courseXml.CreateAttribute("type");
				typeAttribute.Value = "measure";
				node.Attributes.Append(typeAttribute);

				// Create parentid attribute.
				XmlAttribute parentIdAttribute = courseXml.CreateAttribute("parentid");
				parentIdAttribute.Value = "0";
				node.Attributes.Append(parentIdAttribute);

				// Create parentid attribute.
				parentIdAttribute = courseXml.CreateAttribute("parentid");
				parentIdAttribute.Value = "0";
				node.Attributes.Append(parentIdAttribute);

				// Create root attribute.
				XmlAttribute rootAttribute = courseXml.CreateAttribute("root");
				// Only the first page is marked as the root node.
				rootAttribute.Value = (pageNumber == 1) ? "True" : "False";
				node.Attributes.Append(rootAttribute);

				// Create displayOrder attribute.
				XmlAttribute displayOrderAttribute = courseXml.CreateAttribute("displayOrder");
				displayOrderAttribute.Value = "1";
				node.Attributes.Append(displayOrderAttribute);
				XmlNode screenNode = courseXml.CreateElement("screen");
				node.AppendChild(screenNode);

				// Create xml attribute.
				XmlAttribute xmlAttribute = courseXml.CreateAttribute("xml");
				xmlAttribute.Value = pageXml;
				screenNode.Attributes.Append(xmlAttribute);

				// For page n > 1, an edge with id n-1 links node n-1 to node n. For example, the
				// third page adds edge id 2, "From: 2 To: 3", whose fromAlias is the second page's
				// name.
				if (pageNumber > 1)
				{
					// Create edge information in course.xml.
					node = courseXml.CreateElement("edge");
					courseXml.DocumentElement["edges"].AppendChild(node);

					// Create id attribute.
					idAttribute = courseXml.CreateAttribute("id");
					idAttribute.Value = string.Format("{0}", pageNumber - 1);
					node.Attributes.Append(idAttribute);

					// Create name attribute.
					nameAttribute = courseXml.CreateAttribute("name");
					nameAttribute.Value = string.Format("From: {0} To: {1}", pageNumber - 1, pageNumber);
					node.Attributes.Append(nameAttribute);

					// Create fromId attribute.
					XmlAttribute fromIdAttribute = courseXml.CreateAttribute("fromId");
					fromIdAttribute.Value = string.Format("{0}", pageNumber - 1);
					node.Attributes.Append(fromIdAttribute);

					// Create fromAlias attribute.
					XmlAttribute fromAliasAttribute = courseXml.CreateAttribute("fromAlias");
					fromAliasAttribute.Value = fromAlias;
					node.Attributes.Append(fromAliasAttribute);

					// Create connectId attribute.
					XmlAttribute connectIdAttribute = courseXml.CreateAttribute("connectId");
					connectIdAttribute.Value = pageNumber.ToString();
					node.Attributes.Append(connectIdAttribute);

					// Create connectAlias attribute.
					XmlAttribute connectAliasAttribute = courseXml.CreateAttribute("connectAlias");
					connectAliasAttribute.Value = page.Name;
					node.Attributes.Append(connectAliasAttribute);

					// Create connectType attribute.
					XmlAttribute connectTypeAttribute = courseXml.CreateAttribute("connectType");
					connectTypeAttribute.Value = "LINK";
					node.Attributes.Append(connectTypeAttribute);
				}
				// Carries this page's name into the next iteration as the edge's fromAlias.
				fromAlias = page.Name;
			}

			// Write out document.
			using (MemoryStream ms = new MemoryStream())
			{
				using (XmlTextWriter writer = new XmlTextWriter(ms, null))
				{
					writer.Formatting = Formatting.Indented;
					courseXml.Save(writer);
					File.WriteAllBytes(Path.Combine(directory, "course.xml"), ms.ToArray());
					writer.Close();
					ms.Close();
				}
			}
		}

		/// <summary>
		/// Writes the resources.
		/// </summary>
		/// <param name="component">The component.</param>
		/// <param name="directory">The directory.</param>
		private static void WriteResources(Component component, string directory)
		{
			// Looks up the framework component by BaseId. If none is found, nothing is written for
			// this component: no SWF, resources or font.
			FenriVel.Domain.Framework.Model.Domain.Model.Component c = ComponentManager.Instance.GetComponent(component.BaseId);
			if (c != null)
			{
				// The class path's dots become folders. For example, ClassPath "a.b" with SWF
				// "c.swf" maps to components\a\b\c.swf.
				string classDirectory = Path.Combine(Path.Combine(directory, "components"), c.ClassPath.Replace('.', '\\') + "\\" + c.ComponentSWF.Name);
				// An existing SWF is not rewritten, so components that share a class are written
				// once.
				if (!File.Exists(classDirectory))
				{
					if (!Directory.Exists(Path.GetDirectoryName(classDirectory)))
						Directory.CreateDirectory(Path.GetDirectoryName(classDirectory));
					File.WriteAllBytes(classDirectory, c.ComponentSWF.Resource);
				}
				foreach (FBResource resource in component.Resources)
				{
					// All resources go into one flat folder by name, so a later resource with the
					// same name overwrites an earlier one.
					File.WriteAllBytes(Path.Combine(Path.Combine(directory, "resources"), resource.Name), resource.Resource);
				}

				Text text = component as Text;
				if (text != null)
				{
					// Each text font family is copied once from Runtime\fonts as "<family>.swf".
					string fontFilePath = Path.Combine(Path.Combine(directory, "fonts"), text.Font.FontFamily + ".swf");
					if (!File.Exists(fontFilePath))
						File.Copy(Path.Combine(Path.Combine(Path.Combine(FileManager.Current.ExecutionDirectory, "Runtime"), "fonts"), text.Font.FontFamily + ".swf"), fontFilePath);
				}
			}
		}
	}
}
