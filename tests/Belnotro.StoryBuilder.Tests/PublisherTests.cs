using System;
using System.Drawing;
using System.IO;
using System.Xml;
using Belnotro.StoryBuilder.Model;
using Belnotro.StoryBuilder.Model.Components;
using Belnotro.StoryBuilder.Service;
using Xunit;

namespace Belnotro.StoryBuilder.Tests
{
    public class PublisherTests : IDisposable
    {
        /// <summary>
        /// Not created here; Publish makes it, so Dispose checks that it exists before deleting.
        /// </summary>
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "storybuildertests_" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(m_dir))
                Directory.Delete(m_dir, true);
        }

        [Fact]
        public void PublishesATwoPageStoryWithCourseXmlAndAPageXmlPerPage()
        {
            TestRuntime.Install();

            Story story = new Story("Tour");
            Page first = new Page("Welcome");
            Text hello = new Text("Hello");
            first.AddComponent(hello);
            Page second = new Page("Goodbye");
            second.AddComponent(new Text("See you"));
            story.AddPage(first);
            story.AddPage(second);

            // The text was measured by the TextMeasure movie, not left at the default size.
            Assert.NotEqual(new Size(200, 100), hello.Size);

            Publisher.Publish(story, m_dir, PublishFormat.Fsp);

            XmlDocument course = new XmlDocument();
            course.Load(Path.Combine(m_dir, "course.xml"));
            XmlNodeList nodes = course.DocumentElement["nodes"].ChildNodes;
            Assert.Equal(2, nodes.Count);
            Assert.Equal("Welcome", nodes[0].Attributes["name"].Value);
            // The first page added is the story's root.
            Assert.Equal("True", nodes[0].Attributes["root"].Value);
            // Page files are numbered from 1 in page order, so the second page is 2.xml.
            Assert.Equal("2.xml", nodes[1]["screen"].Attributes["xml"].Value);
            XmlElement edge = (XmlElement)course.DocumentElement["edges"].ChildNodes[0];
            // Two pages in order give exactly one edge, from the first to the second.
            Assert.Equal(1, course.DocumentElement["edges"].ChildNodes.Count);
            Assert.Equal("Welcome", edge.GetAttribute("fromAlias"));
            Assert.Equal("Goodbye", edge.GetAttribute("connectAlias"));

            XmlDocument page = new XmlDocument();
            page.Load(Path.Combine(m_dir, "xml", "2.xml"));
            XmlElement component = (XmlElement)page.GetElementsByTagName("Component")[0];
            Assert.Equal("belnotro.components.Text", component.GetAttribute("className"));
            Assert.Contains("See you", component.InnerText);

            Assert.True(File.Exists(Path.Combine(m_dir, "Main.exe")));
            Assert.True(File.Exists(Path.Combine(m_dir, "fonts", "Folio Medium.swf")));
            Assert.True(File.Exists(Path.Combine(m_dir, "modules", "Navigation.swf")));
        }
    }
}
