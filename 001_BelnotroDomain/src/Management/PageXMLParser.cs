/*
 * Reads and rewrites page XML strings with XmlDocument. The query methods each parse their input
 * afresh and collect distinct ids, versions, fonts or variables from elements found by tag name
 * anywhere in the tree. The management methods turn editor XML into runtime XML and upgrade older
 * page layouts. No parsed document is kept between calls, and string-returning methods hand back
 * newly serialized XML. Conversion needs a component parser to resolve each component and effect
 * base id to a path and a name. Upgrade relies on ApplicationManagerBase.Current and
 * FileManager.Current being set up.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Diagnostics.CodeAnalysis;
using Belnotro.Domain.Interfaces;
using Belnotro.Utils;
using FenriVel.Domain.Framework.Model.Domain.Model;

namespace Belnotro.Domain.Management
{
    /// <summary>
    /// Holds no state, so every call is independent of the others.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "XML")]
    public static class PageXMLParser
    {

        #region Parsing methods

        /// <summary>
        /// Extracts all component ids
        /// </summary>
        /// <param name="pageXml"></param>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "IDs")]
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "XML")]
        public static List<Guid> GetComponentIDs(string pageXML)
        {
            // Collects distinct component base ids in document order and leaves out the default
            // group component id. A Component element without a baseID attribute throws
            // NullReferenceException, and a malformed value throws FormatException from the Guid
            // constructor.
            List<Guid> list = new List<Guid>();
            XmlDocument doc = new XmlDocument();
            // A null resolver keeps LoadXml from fetching external DTDs or entities.
            doc.XmlResolver = null;
            doc.LoadXml(pageXML);

            // Matches Component elements at any depth, nested ones included.
            XmlNodeList nodes = doc.GetElementsByTagName("Component");
            Guid id;
            foreach (XmlNode node in nodes)
            {
                id = new Guid(node.Attributes["baseID"].Value);
                // Duplicates are found with a linear List.Contains, which keeps the first
                // occurrence and its order.
                if (id != DomainConstants.DefaultGroupComponentId && !list.Contains(id))
                {
                    list.Add(id);
                }
            }

            return list;
        }

        /// <summary>
        /// Extracts all effect ids
        /// </summary>
        /// <param name="pageXml"></param>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "IDs")]
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "XML")]
        public static List<Guid> GetEffectIDs(string pageXML)
        {
            // Follows the same pattern as GetComponentIDs over Effect elements, but excludes no
            // id.
            List<Guid> list = new List<Guid>();
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(pageXML);

            XmlNodeList nodes = doc.GetElementsByTagName("Effect");
            Guid id;
            foreach (XmlNode node in nodes)
            {
                id = new Guid(node.Attributes["baseID"].Value);
                if (!list.Contains(id))
                {
                    list.Add(id);
                }
            }

            return list;
        }

        /// <summary>
        /// Extracts all Flash fonts
        /// </summary>
        /// <param name="pageXml"></param>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "XML")]
        public static List<string> GetFonts(string pageXML)
        {
            // Returns distinct non-empty names from Property elements named FBFontFamily. The name
            // is read as the text of the first child's first child, such as a Value element
            // wrapping a text or CDATA node. A Property without a name attribute, or without that
            // nesting, throws NullReferenceException.
            List<string> list = new List<string>();
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(pageXML);

            XmlNodeList nodes = doc.GetElementsByTagName("Property");
            string newFont;
            foreach (XmlNode node in nodes)
            {
                if ("FBFontFamily".Equals(node.Attributes["name"].Value))
                {
                    newFont = node.FirstChild.FirstChild.Value;
                    if (!String.IsNullOrEmpty(newFont) && !list.Contains(newFont))
                    {
                        list.Add(newFont);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Gets the model version from a page xml
        /// </summary>
        /// <param name="pageXml"></param>
        /// <returns></returns>
        public static Version GetVersion(string pageXml)
        {
            if (pageXml == null || pageXml.Trim().Length == 0) return new Version(0, 0, 0, 0);

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(pageXml);
            XmlAttribute attr = doc.DocumentElement.Attributes["version"];

            if (attr != null) return new Version(attr.Value);

            return new Version(0, 0, 0, 0);
        }

        /// <summary>
        /// Gets a readonly collection of componentinformation objects in the page
        /// </summary>
        /// <param name="pageXml"></param>
        /// <returns></returns>
        public static ReadOnlyCollection<ComponentInformation> GetComponentInformation(string pageXml)
        {
            // Pairs each non-default component base id with its version attribute; a missing
            // attribute gives new Version(), which is 0.0. Whether two entries with the same id
            // and version count as one depends on ComponentInformation's equality, because
            // deduplication goes through List.Contains.
            List<ComponentInformation> list = new List<ComponentInformation>();

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(pageXml);

            XmlNodeList nodes = doc.GetElementsByTagName("Component");
            Guid id;
            ComponentInformation info;
            XmlAttribute attr;
            Version v;
            foreach (XmlNode node in nodes)
            {
                id = new Guid(node.Attributes["baseID"].Value);
                if (id != DomainConstants.DefaultGroupComponentId)
                {
                    attr = node.Attributes["version"];
                    if (attr != null)
                    {
                        v = new Version(attr.Value);
                    }
                    else
                    {
                        v = new Version();
                    }
                    info = new ComponentInformation(id, v);
                    if (!list.Contains(info))
                    {
                        list.Add(info);
                    }
                }
            }

            return list.AsReadOnly();
        }

        /// <summary>
        /// Gets a readonly collection of componentinformation objects in the page
        /// </summary>
        /// <param name="pageXml"></param>
        /// <returns></returns>
        public static ReadOnlyCollection<ComponentInformation> GetEffectInformation(string pageXml)
        {
            // Works like GetComponentInformation, but over Effect elements and with no id
            // excluded.
            List<ComponentInformation> list = new List<ComponentInformation>();

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(pageXml);

            XmlNodeList nodes = doc.GetElementsByTagName("Effect");
            XmlAttribute attr;
            ComponentInformation info;
            Version v;
            foreach (XmlNode node in nodes)
            {
                attr = node.Attributes["version"];
                if (attr != null)
                {
                    v = new Version(attr.Value);
                }
                else
                {
                    v = new Version();
                }
                info = new ComponentInformation(new Guid(node.Attributes["baseID"].Value), v);
                if (!list.Contains(info))
                {
                    list.Add(info);
                }
            }

            return list.AsReadOnly();
        }

        /// <summary>
        /// Returns a collection of text fields in the passed page
        /// </summary>
        /// <param name="pageXml"></param>
        /// <returns></returns>
        public static ReadOnlyCollection<TextField> GetTextFields(string pageXml)
        {
            List<TextField> list = new List<TextField>();

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(pageXml);

            return list.AsReadOnly();
        }

        /// <summary>
        /// Replaces property value by type
        /// </summary>
        /// <param name="pageXml"></param>
        /// <param name="type"></param>
        /// <param name="values"></param>
        /// <returns></returns>
        public static string ReplacePropertyValueByType(string pageXml, string type, Dictionary<string, string> values)
        {
            // Null or empty input is returned as is. For each Property whose type attribute equals
            // type, the value text is compared with the dictionary keys and replaced by the
            // matching entry's value. The break allows at most one replacement per node, so a new
            // value is not matched again. Example: type Variable with {old: new} turns a Variable
            // property holding old into new.
            if (!String.IsNullOrEmpty(pageXml))
            {
                bool updated = false;
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(pageXml);
                XmlNodeList nodes = doc.GetElementsByTagName("Property");
                XmlAttribute attr;
                foreach (XmlNode node in nodes)
                {
                    attr = node.Attributes["type"];
                    if (attr != null && attr.Value == type)
                    {
                        foreach (KeyValuePair<string, string> pair in values)
                        {
                            if (node.FirstChild.FirstChild.Value == pair.Key)
                            {
                                updated = true;
                                node.FirstChild.FirstChild.Value = pair.Value;
                                break;
                            }
                        }
                    }
                }
                // When nothing matched, the original string is returned untouched. This skips
                // reserialization, which without PreserveWhitespace would drop insignificant
                // whitespace.
                if (updated)
                {
                    return doc.OuterXml;
                }
            }
            return pageXml;
        }

        /// <summary>
        /// Gets all variables in the page
        /// </summary>
        /// <param name="pageXml"></param>
        /// <returns></returns>
        public static IEnumerable<string> GetVariables(string pageXml)
        {
            // Collects distinct non-empty values of Property elements whose type is Variable; null
            // or empty input gives an empty list rather than throwing.
            List<string> list = new List<string>();
            if (!String.IsNullOrEmpty(pageXml))
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(pageXml);
                XmlNodeList nodes = doc.GetElementsByTagName("Property");
                XmlAttribute attr;
                foreach (XmlNode node in nodes)
                {
                    attr = node.Attributes["type"];
                    if (attr != null && attr.Value == "Variable" && !String.IsNullOrEmpty(node.FirstChild.FirstChild.Value) && !list.Contains(node.FirstChild.FirstChild.Value))
                    {
                        list.Add(node.FirstChild.FirstChild.Value);
                    }
                }
            }
            return list;
        }


        #endregion

        #region Management

        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "XML")]
        public static string ConvertToRuntimeXML(IComponentManager componentManager, string editorXml)
        {
            // Runs the full conversion and discards the computed time.
            double time;
            return ConvertToRuntimeXML(componentManager, editorXml, out time);
        }

        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "XML")]
        public static string ConvertToRuntimeXML(IComponentManager componentManager, string editorXml, out double time)
        {
            // Wraps the manager in a ComponentParser so that all id resolution goes through
            // IComponentParser.
            ComponentParser parser = new ComponentParser(componentManager);
            return ConvertToRuntimeXML(parser, editorXml, out time);
        }

        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "XML")]
        public static string ConvertToRuntimeXML(IComponentParser componentParser, string editorXml, out double time)
        {
            // Adds swf and className attributes to each non-default component and moves its effect
            // children into one root-level Effects element. Default group components are dropped.
            // time reports the largest timeIn or timeOut value seen, starting from 0.
            time = 0;

            // Convert names/ids to paths
            XmlDocument doc = new XmlDocument();
            doc.PreserveWhitespace = true;
            doc.XmlResolver = null;
            doc.LoadXml(editorXml);

            // This single root-level Effects element collects clones of every component's effects,
            // in the order they are met.
            XmlNode effectNode = doc.CreateElement("Effects");
            XmlNode rootNode = doc.DocumentElement;
            rootNode.AppendChild(effectNode);

            XmlNodeList nodes = doc.GetElementsByTagName("Component");
            List<XmlNode> nodesToRemove = new List<XmlNode>();
            Guid id;
            foreach (XmlNode node in nodes)
            {
                id = new Guid(node.Attributes["baseID"].Value);
                if (id != DomainConstants.DefaultGroupComponentId)
                {
                    XmlAttribute className = doc.CreateAttribute("className");
                    XmlAttribute swf = doc.CreateAttribute("swf");
                    String path;
                    String componentName;
                    // GetComponentProperties fills in the name and a dotted path. Example: path
                    // a.b and name Button give swf a/b/Button and className a.b.
                    componentParser.GetComponentProperties(id, out componentName, out path);
                    swf.Value = path.Replace('.', '/') + "/" + componentName;
                    className.Value = path;
                    node.Attributes.Append(swf);
                    node.Attributes.Append(className);

                    double value;
                    // Times are parsed with StringUtils.USNumberFormatInfo, so a dot decimal works
                    // under any culture, and unparsable values are skipped. Both attributes must
                    // exist or NullReferenceException follows. Example: timeIn 1.5 and timeOut 6
                    // leave time at 6 unless another component goes higher.
                    if (Double.TryParse(node.Attributes["timeIn"].Value, NumberStyles.Number, StringUtils.USNumberFormatInfo, out value))
                    {
                        time = Math.Max(time, value);
                    }
                    if (Double.TryParse(node.Attributes["timeOut"].Value, NumberStyles.Number, StringUtils.USNumberFormatInfo, out value))
                    {
                        time = Math.Max(time, value);
                    }

                    // Process Effects
                    XmlNode effects = null;
                    // If several Effects children exist, the last one is used.
                    foreach (XmlNode effectNodeChild in node.ChildNodes)
                    {
                        if (effectNodeChild.Name == "Effects")
                        {
                            effects = effectNodeChild;
                        }
                    }
                    if (effects != null)
                    {
                        XmlNode newEffect;
                        String effectId;
                        foreach (XmlNode effect in effects.ChildNodes)
                        {
                            // Whitespace and other non-element children are skipped because they
                            // carry no attributes.
                            if (effect.NodeType != XmlNodeType.Element) continue;
                            // The clone is what moves to the root Effects element; the original
                            // goes away with its parent Effects element after the loop.
                            newEffect = effect.Clone();
                            effectId = effect.Attributes["id"].Value;
                            // Timing in or out records the effect's id on the component. Append
                            // replaces an attribute of the same name, so with several in effects
                            // only the last id remains. Any other timing adds no reference, but
                            // the effect still moves.
                            if (newEffect.Attributes["timing"].Value == "in")
                            {
                                XmlAttribute effectIn = doc.CreateAttribute("effectIn");
                                effectIn.Value = effectId;
                                node.Attributes.Append(effectIn);
                            }
                            else if (newEffect.Attributes["timing"].Value == "out")
                            {
                                XmlAttribute effectOut = doc.CreateAttribute("effectOut");
                                effectOut.Value = effectId;
                                node.Attributes.Append(effectOut);
                            }
                            className = doc.CreateAttribute("className");
                            swf = doc.CreateAttribute("swf");
                            // id is reused here for the effect base id; the outer loop reassigns
                            // it for the next component, so its test is unaffected.
                            id = new Guid(newEffect.Attributes["baseID"].Value);
                            componentParser.GetEffectProperties(id, out componentName, out path);
                            swf.Value = path.Replace('.', '/') + "/" + componentName;
                            className.Value = path;
                            newEffect.Attributes.Append(swf);
                            newEffect.Attributes.Append(className);
                            effectNode.AppendChild(newEffect);
                        }
                        // The component is left holding only the effectIn and effectOut
                        // references; the effect definitions now live under the root Effects
                        // element.
                        node.RemoveChild(effects);
                    }
                }
                else
                {
                    nodesToRemove.Add(node);
                }
            }

            // Default group components are removed after the loop because the live list from
            // GetElementsByTagName would shift and skip elements if it changed during iteration.
            // Their descendants go with them, including nested components already processed.
            foreach (XmlNode node in nodesToRemove)
            {
                node.ParentNode.RemoveChild(node);
            }

            // Saves through an indented XmlTextWriter whose null encoding means UTF-8, then reads
            // the text back from the start of the stream.
            MemoryStream ms = new MemoryStream();
            XmlTextWriter xmlWriter = new XmlTextWriter(ms, null);
            xmlWriter.Formatting = Formatting.Indented;
            doc.Save(xmlWriter);
            ms.Position = 0;
            StreamReader sr = new StreamReader(ms);
            String myStr = sr.ReadToEnd();
            xmlWriter.Close();
            sr.Dispose();
            ms.Dispose();
            return myStr;
        }

        public static string Upgrade(string pageXml)
        {
            // Check version
            if (pageXml == null || pageXml.Trim().Length == 0) return pageXml;

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(pageXml);

            // GetVersion parses the string a second time; only the loaded doc is edited.
            Version pageVersionInfo = PageXMLParser.GetVersion(pageXml);

            // Once upon a time there was no version
            if (pageVersionInfo.Major < 3)
            {
                // Reusing an existing attribute before appending it keeps a single version
                // attribute on the root.
                XmlAttribute attr = doc.DocumentElement.Attributes["version"];
                if (attr == null)
                {
                    attr = doc.CreateAttribute("version");
                }
                attr.Value = "3.0.0.0";
                doc.DocumentElement.Attributes.Append(attr);
            }

            if (pageVersionInfo.Major <= 3)
            {
                // Any FBFontFamily value missing from the known font list becomes a fixed fallback
                // name.
                ReplaceMissingFonts(doc, "Folio Medium");
            }

            // Before version 4 the page did not have pagetransition effects anchored on the pagexml
            // Also begins custom transition removal
            if (pageVersionInfo.Major < 4)
            {
                // Templates are built once and cloned for each effect: an Effect with id, baseID
                // and timing, a PropertyGroup with name and id, and a Property whose Value holds
                // an empty CDATA section.
                List<XmlNode> nodesToRemove = new List<XmlNode>();
                XmlNode newEffect = doc.CreateElement("Effect");
                newEffect.Attributes.Append(doc.CreateAttribute("id"));
                newEffect.Attributes.Append(doc.CreateAttribute("baseID"));
                newEffect.Attributes.Append(doc.CreateAttribute("timing"));
                XmlNode propGroup = doc.CreateElement("PropertyGroup");
                propGroup.Attributes.Append(doc.CreateAttribute("name"));
                propGroup.Attributes.Append(doc.CreateAttribute("id"));
                XmlNode prop = doc.CreateElement("Property");
                prop.Attributes.Append(doc.CreateAttribute("name"));
                XmlNode newValue = doc.CreateElement("Value");
                newValue.AppendChild(doc.CreateCDataSection(""));
                prop.AppendChild(newValue);

                XmlNodeList nodes = doc.GetElementsByTagName("Effect");

                // Must create node list first.  Otherwise newly created nodes are iteratively deleted.
                foreach (XmlNode topNode in nodes)
                {
                    nodesToRemove.Add(topNode);
                }

                FenriVel.Domain.Framework.Model.Domain.Model.Effect effectBase;

                foreach (XmlNode effectNode in nodesToRemove)
                {
                    // Legacy effects are matched by their name attribute to a default effect from
                    // the current component manager. An unknown name gives null, and that legacy
                    // node is removed with no replacement.
                    switch (effectNode.Attributes["name"].Value)
                    {
                        case "Blinds":
                            effectBase = ApplicationManagerBase.Current.ComponentManager.GetEffect(DomainConstants.DefaultBlindsEffectId);
                            break;
                        case "Blur":
                            effectBase = ApplicationManagerBase.Current.ComponentManager.GetEffect(DomainConstants.DefaultBlurEffectId);
                            break;
                        case "Dissolve":
                            effectBase = ApplicationManagerBase.Current.ComponentManager.GetEffect(DomainConstants.DefaultDissolveEffectId);
                            break;
                        case "Flip":
                            effectBase = ApplicationManagerBase.Current.ComponentManager.GetEffect(DomainConstants.DefaultFlipEffectId);
                            break;
                        case "Iris":
                            effectBase = ApplicationManagerBase.Current.ComponentManager.GetEffect(DomainConstants.DefaultIrisEffectId);
                            break;
                        case "Move":
                            effectBase = ApplicationManagerBase.Current.ComponentManager.GetEffect(DomainConstants.DefaultMoveEffectId);
                            break;
                        case "Pivot":
                            effectBase = ApplicationManagerBase.Current.ComponentManager.GetEffect(DomainConstants.DefaultPivotEffectId);
                            break;
                        case "Pop":
                            effectBase = ApplicationManagerBase.Current.ComponentManager.GetEffect(DomainConstants.DefaultPopEffectId);
                            break;
                        case "Scale":
                            effectBase = ApplicationManagerBase.Current.ComponentManager.GetEffect(DomainConstants.DefaultScaleEffectId);
                            break;
                        case "Swoosh":
                            effectBase = ApplicationManagerBase.Current.ComponentManager.GetEffect(DomainConstants.DefaultSwooshEffectId);
                            break;
                        case "Wipe":
                            effectBase = ApplicationManagerBase.Current.ComponentManager.GetEffect(DomainConstants.DefaultWipeEffectId);
                            break;
                        default:
                            effectBase = null;
                            break;
                    }
                    if (effectBase != null)
                    {
                        // Each replacement gets a fresh id, the base effect's id and the old
                        // timing. It also gets a property group named after the base effect that
                        // shares the new effect's id.
                        XmlNode eff = newEffect.Clone();
                        eff.Attributes["id"].Value = Guid.NewGuid().ToString();
                        eff.Attributes["baseID"].Value = effectBase.ID.ToString();
                        eff.Attributes["timing"].Value = effectNode.Attributes["timing"].Value;
                        XmlNode group = propGroup.Clone();
                        group.Attributes["name"].Value = effectBase.Name;
                        group.Attributes["id"].Value = eff.Attributes["id"].Value;
                        eff.AppendChild(group);

                        // Each attribute on the legacy effect's first child becomes one Property,
                        // named after the attribute and holding its value in the CDATA. Example: a
                        // first child with duration and direction attributes yields two Property
                        // elements.
                        foreach (XmlAttribute effProp in effectNode.FirstChild.Attributes)
                        {
                            XmlNode effectProp = prop.Clone();
                            effectProp.Attributes["name"].Value = effProp.Name;
                            effectProp.FirstChild.FirstChild.Value = effProp.Value;
                            group.AppendChild(effectProp);
                        }

                        // The replacement is appended to the same parent before the legacy node is
                        // removed, so it lands at the end of that parent's children.
                        effectNode.ParentNode.AppendChild(eff);
                    }
                    effectNode.ParentNode.RemoveChild(effectNode);
                }

                // Update version
                doc.DocumentElement.Attributes["version"].Value = "4.0.0.0";
            }

            doc.DocumentElement.Attributes["version"].Value = DomainConstants.CurrentModelBaseVersion.ToString();
            return doc.OuterXml;
        }

        /// <summary>
        /// Replaces incompatiable fonts with an agreed upon single font
        /// </summary>
        /// <param name="pageXml"></param>
        /// <param name="newFont"></param>
        public static string ReplaceMissingFonts(string pageXml, string newFont)
        {
            // Null or empty input is returned unchanged; otherwise the document is loaded, fixed
            // in place and reserialized.
            if (!string.IsNullOrEmpty(pageXml))
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(pageXml);
                ReplaceMissingFonts(doc, newFont);
                return doc.OuterXml;
            }
            return pageXml;
        }

        public static void ReplaceMissingFonts(XmlDocument pageXml, string newFont)
        {
            // Edits the document in place. A value found in FileManager.Current.FlashFonts is
            // kept, and any other FBFontFamily value is replaced with newFont.
            foreach (XmlNode node in pageXml.GetElementsByTagName("Property"))
            {
                if ("FBFontFamily".Equals(node.Attributes["name"].Value) && !FileManager.Current.FlashFonts.Contains(node.FirstChild.FirstChild.Value))
                {
                    node.FirstChild.FirstChild.Value = newFont;
                }
            }
        }

        #endregion
    }
}
