/*
 * Round-trip tests for the domain's binary serializers of components, effects, page transitions
 * and page models. Each test fills an object, writes it through its Serialization class to a
 * temporary file or a memory stream, reads it back and compares fields. Tests that use files
 * delete them in finally, so the file is removed even when an assertion fails. The last test
 * passes one foreign payload to the byte-array Deserialize of all four classes and expects each to
 * throw SerializationException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Belnotro.Domain.Management;
using FenriVel.Domain.Framework.Model.Domain.Model;
using Xunit;

namespace Belnotro.Domain.Tests
{
    /// <summary>
    /// What the domain writes (.fpc, .fpe, .fpr, .fpt files) reads back.
    /// </summary>
    public class SerializationTests
    {
        [Fact]
        public void ComponentWrittenToFileReadsBack()
        {
            Component component = new Component();
            component.ClassPath = "belnotro.components.Text";
            component.Name = "Text";
            component.ControlXML = "<Control Appearance=\"true\" Timing=\"true\" Effects=\"true\"/>";
            component.DefaultCategory = DefaultComponentCategory.Shapes;
            component.IsDefault = true;
            // The read-back Name is expected to be just "Text.swf", the file part of this full
            // path.
            component.ComponentSWF = new ComponentResource { FullyQualifiedPath = @"c:\build\Text.swf", Resource = new byte[] { 1, 2, 3 } };
            component.AddDefaultResource(new ComponentResource { FullyQualifiedPath = "back.png", Resource = new byte[] { 4 } });

            // GetTempFileName creates an empty file and returns its path, and Serialize then
            // writes into it.
            string path = Path.GetTempFileName();
            try
            {
                ComponentSerialization.Serialize(component, path);
                Component read = ComponentSerialization.Deserialize(path);

                // The ID is never set here, so this shows that the id the object got when built
                // survives the round trip.
                Assert.Equal(component.ID, read.ID);
                Assert.Equal("belnotro.components.Text", read.ClassPath);
                Assert.Equal(component.ControlXML, read.ControlXML);
                Assert.Equal(DefaultComponentCategory.Shapes, read.DefaultCategory);
                Assert.True(read.IsDefault);
                Assert.Equal("Text.swf", read.ComponentSWF.Name);
                Assert.Equal(new byte[] { 1, 2, 3 }, read.ComponentSWF.Resource);
                // The default resource is found again by the same name it was added under.
                Assert.Equal(new byte[] { 4 }, read.GetDefaultResource("back.png").Resource);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void EffectReadsBack()
        {
            Effect effect = new Effect();
            effect.ClassPath = "belnotro.effects.Fade";
            effect.Label = "Fade";
            effect.EffectSWF = new FBResource("Fade.swf", new byte[] { 9, 8 });

            // ToArray copies every byte written, whatever the stream's Position is, so no rewind
            // is needed before the byte-array Deserialize.
            MemoryStream stream = new MemoryStream();
            EffectSerialization.Serialize(effect, stream);
            Effect read = EffectSerialization.Deserialize(stream.ToArray());

            Assert.Equal(effect.ID, read.ID);
            Assert.Equal("belnotro.effects.Fade", read.ClassPath);
            Assert.Equal("Fade", read.Label);
            Assert.Equal("Fade.swf", read.EffectSWF.Name);
            Assert.Equal(new byte[] { 9, 8 }, read.EffectSWF.Resource);
        }

        [Fact]
        public void PageTransitionReadsBack()
        {
            PageTransition transition = new PageTransition();
            transition.ClassPath = "belnotro.transitions.Slide";
            transition.Name = "Slide";
            transition.ControlXML = "<PageTransition/>";
            transition.Icon = new FBResource("slide.png", new byte[] { 7 });
            transition.PageTransitionSWF = new FBResource("Slide.swf", new byte[] { 5, 6 });

            MemoryStream stream = new MemoryStream();
            PageTransitionSerialization.Serialize(transition, stream);
            PageTransition read = PageTransitionSerialization.Deserialize(stream.ToArray());

            Assert.Equal(transition.ID, read.ID);
            Assert.Equal("Slide", read.Name);
            Assert.Equal("<PageTransition/>", read.ControlXML);
            // The test never sets the version, so the object read back must carry
            // DomainConstants.CurrentPageTransitionVersion.
            Assert.Equal(DomainConstants.CurrentPageTransitionVersion, read.PageTransitionVersion);
            Assert.Equal(new byte[] { 7 }, read.Icon.Resource);
            Assert.Equal("Slide.swf", read.PageTransitionSWF.Name);
            Assert.Equal(new byte[] { 5, 6 }, read.PageTransitionSWF.Resource);
            // No default resources were added, so the collection must exist and be empty. A null
            // value would also fail this assertion.
            Assert.Empty(read.DefaultResources);
        }

        [Fact]
        public void PageModelWithItsComponentReadsBack()
        {
            Component component = new Component();
            component.ClassPath = "belnotro.components.Graphic";
            component.ComponentSWF = new ComponentResource { FullyQualifiedPath = "Graphic.swf", Resource = new byte[] { 1 } };

            ComponentModel model = new ComponentModel();
            // PageXML is compared verbatim, so the whole string, including its XML declaration,
            // must come back unchanged.
            model.PageXML = "<?xml version=\"1.0\"?><Presentation id=\"0\" version=\"4.0.0.0\"><Phase id=\"0\"/></Presentation>";
            model.KeywordsAsString = "maths, quiz";
            model.AddDefaultResource(new FBResource("photo.jpg", new byte[] { 3, 3 }));
            // The component travels inside the model and is looked up afterwards by its ID, which
            // shows that nested components are written and read with the model.
            model.AddComponent(component);

            string path = Path.GetTempFileName();
            try
            {
                ModelSerialization.Serialize(model, path);
                ComponentModel read = ModelSerialization.Deserialize(path);

                Assert.Equal(model.ID, read.ID);
                Assert.Equal(model.PageXML, read.PageXML);
                Assert.Equal("maths, quiz", read.KeywordsAsString);
                Assert.Equal(new byte[] { 3, 3 }, read.GetResource("photo.jpg").Resource);
                Assert.Equal("Graphic.swf", read.GetComponent(component.ID).ComponentSWF.Name);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void DataOfAnotherTypeIsRefused()
        {
            // A file or blob holding a type that these files never hold is refused while it is
            // read, not built and then dropped by the cast.
            Hashtable table = new Hashtable();
            table["Name"] = "Text";
            MemoryStream stream = new MemoryStream();
            // These bytes are a well-formed BinaryFormatter stream, so any exception must come
            // from the contained type, not from damaged input.
            new BinaryFormatter().Serialize(stream, table);
            byte[] data = stream.ToArray();

            // Assert.Throws demands exactly SerializationException, so a later
            // InvalidCastException or a derived exception type would fail the test.
            Assert.Throws<SerializationException>(() => ComponentSerialization.Deserialize(data));
            Assert.Throws<SerializationException>(() => EffectSerialization.Deserialize(data));
            Assert.Throws<SerializationException>(() => PageTransitionSerialization.Deserialize(data));
            Assert.Throws<SerializationException>(() => ModelSerialization.Deserialize(data));
        }
    }
}
