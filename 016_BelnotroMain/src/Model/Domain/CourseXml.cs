using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Belnotro.Domain.Interfaces;
using Belnotro.Main.Management.Domain;

namespace Belnotro.Main.Model.Domain
{
    /// <summary>
    /// Writes course.xml, the runtime's map of a story: a pathmanager element holding one node
    /// element per page or chapter (pages name their runtime file, xml/&lt;NodeId&gt;.xml) and one
    /// edge element per connection between the nodes written.
    /// </summary>
    public sealed class CourseXml
    {
        private readonly IStory m_story;

        public CourseXml(IStory story)
        {
            if (story == null)
            {
                throw new ArgumentNullException("story");
            }
            m_story = story;
        }

        /// <summary>
        /// Writes the whole story; each node's own root flag marks the start. The stream is closed
        /// afterwards only when closeStream is true.
        /// </summary>
        public void Write(Stream stream, bool closeStream)
        {
            Write(stream, new List<INode>(m_story.Nodes), null, closeStream);
        }

        /// <summary>
        /// Writes the given nodes and the connections among them. root, when given, is the only
        /// node marked as the start. The stream is closed afterwards only when closeStream is true.
        /// </summary>
        public void Write(Stream stream, IList<INode> nodes, INode root, bool closeStream)
        {
            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }
            if (nodes == null)
            {
                throw new ArgumentNullException("nodes");
            }

            XmlDocument course = new XmlDocument();
            course.LoadXml("<?xml version=\"1.0\"?><pathmanager><nodes/><edges/></pathmanager>");
            course.DocumentElement.SetAttribute("id", m_story.StoryId.ToString());

            Dictionary<int, INode> written = new Dictionary<int, INode>();
            foreach (INode node in nodes)
            {
                if (node == null || written.ContainsKey(node.NodeId))
                {
                    continue;
                }
                written.Add(node.NodeId, node);

                bool isRoot = (root == null) ? node.IsRoot : node.NodeId == root.NodeId;
                XmlElement nodeElement = course.CreateElement("node");
                nodeElement.SetAttribute("id", node.NodeId.ToString());
                nodeElement.SetAttribute("name", node.Name);
                nodeElement.SetAttribute("type", (node is ISequence) ? "sequence" : "measure");
                nodeElement.SetAttribute("parentid", node.ParentId.ToString());
                nodeElement.SetAttribute("root", isRoot ? "True" : "False");
                nodeElement.SetAttribute("displayOrder", node.DisplayOrder.ToString());
                if (node is IMeasure)
                {
                    XmlElement screen = course.CreateElement("screen");
                    screen.SetAttribute("xml", string.Format("{0}.xml", node.NodeId));
                    nodeElement.AppendChild(screen);
                }
                course.DocumentElement["nodes"].AppendChild(nodeElement);
            }

            foreach (IEdge edge in m_story.Connections)
            {
                INode from;
                INode to;
                if (!written.TryGetValue(edge.NodeIdFrom, out from) || !written.TryGetValue(edge.NodeIdTo, out to))
                {
                    continue;
                }

                XmlElement edgeElement = course.CreateElement("edge");
                edgeElement.SetAttribute("id", edge.EdgeId.ToString());
                edgeElement.SetAttribute("name", edge.Name);
                edgeElement.SetAttribute("fromId", from.NodeId.ToString());
                edgeElement.SetAttribute("fromAlias", from.Name);
                edgeElement.SetAttribute("connectId", to.NodeId.ToString());
                edgeElement.SetAttribute("connectAlias", to.Name);
                string connectType = EdgeTypeManager.GetEdgeTypeName(edge.EdgeTypeId);
                if (connectType != null)
                {
                    edgeElement.SetAttribute("connectType", connectType);
                }
                course.DocumentElement["edges"].AppendChild(edgeElement);
            }

            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.CloseOutput = closeStream;
            using (XmlWriter writer = XmlWriter.Create(stream, settings))
            {
                course.Save(writer);
            }
        }
    }
}
