/*
 * Scans a story's image resources, works out the largest size at which each image is shown on any
 * page, and re-encodes each image scaled to that size and/or compressed. Image names are collected
 * first, then, when resizing, every page's XML is parsed to read the enclosing component's width
 * and height for each File property that names an image. Each image is then decoded, passed to
 * ImageUtils.OptimizeBitmap, and kept only if the result saves at least 50 KB. The result is a
 * list of new BinaryFacade objects, and nothing in this code writes them back into the story.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.IO;
using System.Xml;
using Belnotro.Domain.Facade;
using Belnotro.Domain.Interfaces;
using Belnotro.Domain.Model;
using Belnotro.Utils.Grafx;

namespace Belnotro.Domain.Management
{
    public class ResourceOptimizer
    {
        /// <summary>
        /// Component type ids, compared with the baseID attribute of Component elements in the page
        /// XML; the viewer id is only used to size gallery and scroller images.
        /// </summary>
        private static readonly Guid ImageViewerId = new Guid("6E264D56-1F21-412C-9D91-4C2AB93148E2");
        private static readonly Guid ImageScrollerId = new Guid("735AE7E6-06F6-4516-8F12-99CC3BB83818");
        private static readonly Guid ImageGalleryId = new Guid("ED398A60-EBBB-43E0-9D3B-587230420CD9");

        /// <summary>
        /// resizeFactor multiplies the largest display size before it is compared with the bitmap,
        /// and quality is only passed on when compress is true.
        /// </summary>
        public static IEnumerable<BinaryFacade> Optimize(IStory story, bool resize, double resizeFactor, bool compress, int quality)
        {
            List<BinaryFacade> optimizedResources = new List<BinaryFacade>();
            if (story == null) throw new ArgumentNullException("story");
            // With neither option set, or with no resources at all, an empty list comes back
            // without parsing any page.
            if (((!resize) && (!compress)) || story.Resources.Count == 0) return optimizedResources;

            // Get all the resources that can be optimized (i.e.: images)
            Dictionary<string, Size> resourcesSize = new Dictionary<string, Size>();
            foreach (IBinary i in story.Resources)
            {
                // Images are chosen by file extension alone, compared without regard to case, so a
                // file with another image extension is never optimized.
                if (i.Name.EndsWith(".jpg", StringComparison.InvariantCultureIgnoreCase)
                    || i.Name.EndsWith(".png", StringComparison.InvariantCultureIgnoreCase)
                    || i.Name.EndsWith(".gif", StringComparison.InvariantCultureIgnoreCase)
                    || i.Name.EndsWith(".jpeg", StringComparison.InvariantCultureIgnoreCase))
                {
                    // Size(0, 0) marks an image not yet found on any page. Names must be unique
                    // among image resources, because Dictionary.Add throws on a repeated key.
                    resourcesSize.Add(i.Name, new Size(0, 0));
                }
            }

            // Find maximum size of each image resource
            if (resize)
            {
                XmlDocument pageXml = new XmlDocument();
                // A null resolver keeps the page XML from fetching any external resource while
                // loading.
                pageXml.XmlResolver = null;
                foreach (IMeasure page in story.Pages)
                {
                    // The same XmlDocument is reused, and each LoadXml call replaces the previous
                    // page's content.
                    pageXml.LoadXml(page.PageXML);
                    foreach (XmlNode propertyNode in pageXml.GetElementsByTagName("Property"))
                    {
                        string propertyType = propertyNode.Attributes["type"].Value;
                        if ("File".Equals(propertyType))
                        {
                            // The resource name is read as the value of the first child of the
                            // Property's first child.
                            string resourceName = propertyNode.FirstChild.FirstChild.Value;
                            if (resourcesSize.Keys.Contains(resourceName))
                            {
                                Size resourceSize;
                                // A File property with no enclosing Component ancestor is ignored
                                // and adds nothing to the size.
                                XmlNode componentNode = GetComponentNode(propertyNode);
                                if (componentNode != null)
                                {
                                    Guid componentBaseType = new Guid(componentNode.Attributes["baseID"].Value);
                                    // For the image viewer components, try to find out the biggest size 
                                    // they are displayed on the page
                                    if (componentBaseType == ImageGalleryId || componentBaseType == ImageScrollerId)
                                    {
                                        // A gallery or scroller image takes the largest image
                                        // viewer size on the same page. If the page has no viewer,
                                        // the width is 1 and only the component's height is used.
                                        Size viewerSize = GetMaxSize(pageXml.DocumentElement, ImageViewerId);
                                        if (viewerSize != Size.Empty)
                                        {
                                            resourceSize = viewerSize;
                                        }
                                        else
                                        {
                                            resourceSize = new Size(1, int.Parse(componentNode.Attributes["height"].Value));
                                        }
                                    }
                                    else
                                    {
                                        resourceSize = new Size(int.Parse(componentNode.Attributes["width"].Value),
                                                                int.Parse(componentNode.Attributes["height"].Value));
                                    }
                                    Size actualResourceSize = resourcesSize[resourceName];
                                    // Width and height are maximized separately over every use on
                                    // every page. Uses at 300x200 and 150x400 give 300x400.
                                    resourcesSize[resourceName] = new Size(Math.Max(actualResourceSize.Width, resourceSize.Width),
                                                                           Math.Max(actualResourceSize.Height, resourceSize.Height));
                                }
                            }
                        }
                    }
                }
            }

            // Images never placed on a page keep an empty size, so their scaling stays 1 and they
            // can only be compressed.
            foreach (KeyValuePair<string, Size> resource in resourcesSize)
            {
                // If we are not resizing the image, then it will scale = 1
                double scaling = 1;
                IBinary r = story.Resources.FirstOrDefault((IBinary ib) => ib.Name == resource.Key);
                try
                {
                // The stream and the bitmap are disposed after each image, before the next one is
                // opened.
                using (Stream s = r.BinaryData.OpenReadOnlyStream())
                using (Bitmap original = new Bitmap(s))
                {
                    if (resize && !resource.Value.IsEmpty)
                    {
                        Size newsize = new Size((int)Math.Round(resource.Value.Width * resizeFactor),
                                                (int)Math.Round(resource.Value.Height * resizeFactor));
                        // The image is only shrunk when it is larger than the target in both
                        // dimensions, and it is never enlarged.
                        if (original.Width > newsize.Width && original.Height > newsize.Height)
                        {
                            double scalingWidth = newsize.Width / (double)original.Width;
                            double scalingHeight = newsize.Height / (double)original.Height;
                            // The larger ratio keeps the result covering the target box. For a
                            // 2000x1000 original and a 400x300 target, the ratios are 0.2 and 0.3,
                            // so scaling is 0.3 and the result is 600x300.
                            scaling = Math.Max(scalingWidth, scalingHeight);
                        } else
                        {
                            scaling = 1.0;
                        }
                    }

                    try
                    {
                        // When compress is false, -1 is passed instead of quality.
                        byte[] newResource = ImageUtils.OptimizeBitmap(original, scaling, compress ? quality : -1);
                        // The new bytes must be at least 51,200 smaller than the original. For a
                        // 300,000-byte original, a 250,000-byte result is dropped because 301,200
                        // exceeds 300,000.
                        if (newResource.Length + 50 * 1024 <= r.BinaryData.Length)
                        {
                            optimizedResources.Add(new BinaryFacade(resource.Key, new BinaryReference(newResource)));
                        }
                    }
                    catch (Exception e)
                    {
                        // A failed optimization is logged and the image is skipped, without
                        // stopping the others.
                        Console.WriteLine("Could not optimize: " + resource.Key);
                        Console.WriteLine(e);
                    }
                }
                }
                catch (Exception ex)
                {
                    // An image that cannot be decoded is skipped; the rest are still processed.
                    Console.WriteLine("Could not optimize: " + resource.Key);
                    Console.WriteLine(ex);
                }
            }
            return optimizedResources;
        }

        /// <summary>
        /// Walks up the ancestors to the nearest element named Component, and returns null if there
        /// is none.
        /// </summary>
        private static XmlNode GetComponentNode(XmlNode property)
        {
            XmlNode parent = property.ParentNode;
            while (parent != null && !"Component".Equals(parent.Name))
            {
                parent = parent.ParentNode;
            }
            return parent;
        }

        /// <summary>
        /// Searches every Component anywhere in the page and takes width and height maxima
        /// independently. Viewers of 800x200 and 300x600 therefore give 800x600.
        /// </summary>
        private static Size GetMaxSize(XmlElement pageXml, Guid componentBaseId)
        {
            Size size = Size.Empty;
            foreach (XmlNode componentNode in pageXml.GetElementsByTagName("Component"))
            {
                // Each Component on the page needs a valid baseID plus integer width and height.
                // An exception here is outside the per-image try blocks, so it ends the whole
                // Optimize call.
                if (componentBaseId == new Guid(componentNode.Attributes["baseID"].Value))
                {
                    size = new Size(Math.Max(size.Width, int.Parse(componentNode.Attributes["width"].Value)),
                                    Math.Max(size.Height, int.Parse(componentNode.Attributes["height"].Value)));
                }
            }
            return size;
        }
    }
}
