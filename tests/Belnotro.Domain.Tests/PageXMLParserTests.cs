using System;
using System.IO;
using System.Linq;
using System.Xml;
using Belnotro.Domain.Interfaces;
using Belnotro.Domain.Management;
using FenriVel.Domain.Framework.Model.Domain.Model;
using Xunit;

namespace Belnotro.Domain.Tests
{
    /// <summary>
    /// A page's editor XML becomes runtime XML through the components and effects that the
    /// component manager reads from the default component and effect folders.
    /// </summary>
    public class PageXMLParserTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own folder, and Dispose
        /// removes it.
        /// </summary>
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "domaintests_" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            Directory.Delete(m_dir, true);
        }

        [Fact]
        public void EditorXmlBecomesRuntimeXml()
        {
            string library = Directory.CreateDirectory(Path.Combine(m_dir, "library")).FullName;
            string extract = Directory.CreateDirectory(Path.Combine(m_dir, "extract")).FullName;

            Component text = new Component();
            text.ClassPath = "belnotro.components.Text";
            text.ComponentSWF = new ComponentResource { FullyQualifiedPath = "Text.swf", Resource = new byte[] { 1 } };
            // The component and the effect are written into the library folder for the manager to
            // read, the same way it reads the default folders.
            ComponentSerialization.Serialize(text, Path.Combine(library, "text.fpc"));

            Effect fade = new Effect();
            fade.ClassPath = "belnotro.effects.Fade";
            fade.EffectSWF = new FBResource("Fade.swf", new byte[] { 2 });
            using (Stream stream = File.Create(Path.Combine(library, "fade.fpe")))
            {
                EffectSerialization.Serialize(fade, stream);
            }

            ListComponentManager manager = new ListComponentManager(library, extract, library, extract, null, null, false);

            // c1 has effect e1 timed "in" and ends at 4. The group g1 ends at 9.
            string editorXml =
                "<Presentation id=\"0\" version=\"4.0.0.0\"><Phase id=\"0\">" +
                "<Component id=\"c1\" baseID=\"" + text.ID + "\" timeIn=\"1.5\" timeOut=\"4\">" +
                "<Effects><Effect id=\"e1\" baseID=\"" + fade.ID + "\" timing=\"in\"/></Effects>" +
                "</Component>" +
                "<Component id=\"g1\" baseID=\"" + DomainConstants.DefaultGroupComponentId + "\" timeIn=\"0\" timeOut=\"9\"/>" +
                "</Phase></Presentation>";

            double time;
            // time comes back as the latest timeOut among the components kept.
            string runtimeXml = PageXMLParser.ConvertToRuntimeXML(manager, editorXml, out time);

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(runtimeXml);
            XmlNodeList components = doc.GetElementsByTagName("Component");
            Assert.Equal(1, components.Count);
            XmlElement component = (XmlElement)components[0];
            // The swf path is the class path with dots turned into slashes, then the swf name:
            // belnotro.components.Text plus Text.swf.
            Assert.Equal("belnotro/components/Text/Text.swf", component.GetAttribute("swf"));
            Assert.Equal("belnotro.components.Text", component.GetAttribute("className"));
            // The "in" effect becomes an effectIn attribute holding the effect id. The Effects
            // child is removed, and the effect itself moves to the root Effects list.
            Assert.Equal("e1", component.GetAttribute("effectIn"));
            Assert.Empty(component.GetElementsByTagName("Effects"));

            XmlElement effect = (XmlElement)doc.DocumentElement["Effects"]["Effect"];
            Assert.Equal("belnotro/effects/Fade/Fade.swf", effect.GetAttribute("swf"));
            Assert.Equal("belnotro.effects.Fade", effect.GetAttribute("className"));

            // The group component is dropped, so its time does not count.
            Assert.Equal(4.0, time);
        }
    }

    /// <summary>
    /// Conversions that need no component library.
    /// </summary>
    public class PageXmlWithoutLibraryTests : IComponentParser
    {
        /// <summary>
        /// The test class is its own parser. It gives the same names for any id, so random GUIDs
        /// resolve without a library.
        /// </summary>
        public void GetComponentProperties(Guid id, out string swfName, out string classPath)
        {
            swfName = "Text.swf";
            classPath = "belnotro.components.Text";
        }

        public void GetEffectProperties(Guid id, out string swfName, out string classPath)
        {
            swfName = "Fade.swf";
            classPath = "belnotro.effects.Fade";
        }

        [Fact]
        public void IndentedEditorXmlBecomesRuntimeXml()
        {
            // The newlines and indents put whitespace text nodes between the elements, and the
            // conversion must still find the Effect.
            string editorXml =
                "<Presentation id=\"0\" version=\"4.0.0.0\"><Phase id=\"0\">\n" +
                "  <Component id=\"c1\" baseID=\"" + Guid.NewGuid() + "\" timeIn=\"0\" timeOut=\"2\">\n" +
                "    <Effects>\n      <Effect id=\"e1\" baseID=\"" + Guid.NewGuid() + "\" timing=\"out\"/>\n    </Effects>\n" +
                "  </Component>\n</Phase></Presentation>";

            double time;
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(PageXMLParser.ConvertToRuntimeXML(this, editorXml, out time));
            Assert.Equal("e1", ((XmlElement)doc.GetElementsByTagName("Component")[0]).GetAttribute("effectOut"));
        }

        [Fact]
        public void MultiSelectionComboBoxKeepsEachValue()
        {
            Component component = new Component();
            component.Name = "Quiz";
            // A multi-selection value "A,C" must become one Value element per item, split at the
            // comma.
            component.ControlXML = "<Control Appearance=\"false\" Timing=\"false\" Effects=\"false\">" +
                "<ComboBox Property=\"Answers\" MultiSelection=\"true\" Value=\"A,C\"/></Control>";

            XmlNodeList values = ControlXMLParser.GetComponentXml(component).SelectNodes(".//Property[@name='Answers']/Value");
            Assert.Equal(new[] { "A", "C" }, values.Cast<XmlNode>().Select(v => v.InnerText));
        }
    }
}
