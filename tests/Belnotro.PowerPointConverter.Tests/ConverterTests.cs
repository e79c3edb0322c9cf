using System;
using System.IO;
using System.Linq;
using Belnotro.StoryBuilder.Model;
using Belnotro.StoryBuilder.Tests;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using Xunit;
using A = DocumentFormat.OpenXml.Drawing;
using P = DocumentFormat.OpenXml.Presentation;
using StoryText = Belnotro.StoryBuilder.Model.Components.Text;

namespace Belnotro.PowerPointConverter.Tests
{
    /// <summary>
    /// xUnit makes a new instance per fact, so each test gets its own temp folder, which Dispose
    /// deletes.
    /// </summary>
    public class ConverterTests : IDisposable
    {
        private readonly string m_dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "pptconvertertests_" + Guid.NewGuid().ToString("N"))).FullName;

        public void Dispose()
        {
            Directory.Delete(m_dir, true);
        }

        [Fact]
        public void TurnsEachSlideIntoAPageHoldingItsText()
        {
            TestRuntime.Install();
            // 914400 EMU to the inch: 9144000 x 6858000 is 10 x 7.5 inches, a 4:3 slide.
            string file = WritePresentation(9144000, 6858000,
                new[] { "Introduction", "Hello from slide one" },
                new[] { "Summary", "Goodbye from slide two" });

            Story story;
            using (Converter converter = new Converter(file, m_dir))
            {
                Assert.Equal(2, converter.SlideCount);
                // Slide numbers count from 1.
                story = converter.GetStory(new[] { 1, 2 });
                Assert.Equal("OK", converter.Report);
            }

            Assert.Equal(Path.GetFileNameWithoutExtension(file), story.Name);
            Assert.Equal(new[] { "Introduction", "Summary" }, story.Pages.Select(p => p.Name));
            Assert.Equal(new[] { "Introduction", "Hello from slide one" }, Texts(story.Pages[0]));
            Assert.Equal(new[] { "Summary", "Goodbye from slide two" }, Texts(story.Pages[1]));

            // Slide points are scaled to the 800 wide page: the body at (72, 144) lands at (80, 160).
            StoryText body = story.Pages[0].Components.OfType<StoryText>().Single(t => t.Content == "Hello from slide one");
            Assert.Equal(new System.Drawing.Point(80, 160), body.Location);
        }

        [Fact]
        public void ASlideWhoseBackgroundHasNoFillConvertsWithoutOne()
        {
            TestRuntime.Install();
            string file = WritePresentation(9144000, 6858000, new[] { "Plain", "No background" });
            using (PresentationDocument document = PresentationDocument.Open(file, true))
            {
                // Prepended because the background must come before the shape tree inside the
                // common slide data.
                document.PresentationPart.SlideParts.Single().Slide.CommonSlideData.PrependChild(
                    new P.Background(new P.BackgroundProperties(new A.NoFill(), new A.EffectList())));
            }

            using (Converter converter = new Converter(file, m_dir))
            {
                Story story = converter.GetStory(new[] { 1 });
                Assert.Equal(new[] { "Plain", "No background" }, Texts(story.Pages.Single()));
            }
        }

        [Fact]
        public void RefusesSlidesThatAreNotFourByThree()
        {
            // 12192000 x 6858000 EMU is about 13.33 x 7.5 inches, 16:9.
            string file = WritePresentation(12192000, 6858000, new[] { "Wide", "Screen" });

            NotSupportedException error = Assert.Throws<NotSupportedException>(() => new Converter(file, m_dir));
            // The converter signals this refusal from its constructor, with "AspectRatio" as the
            // message.
            Assert.Equal("AspectRatio", error.Message);
        }

        private static string[] Texts(Page page)
        {
            return page.Components.OfType<StoryText>().Select(t => t.Content).ToArray();
        }

        /// <summary>
        /// A presentation whose slides each hold a title placeholder and a text box, given as
        /// (title, body) pairs.
        /// </summary>
        private string WritePresentation(long width, long height, params string[][] slides)
        {
            string file = Path.Combine(m_dir, "Lesson.pptx");
            using (PresentationDocument document = PresentationDocument.Create(file, PresentationDocumentType.Presentation))
            {
                PresentationPart presentationPart = document.AddPresentationPart();
                P.SlideIdList slideIds = new P.SlideIdList();
                // PresentationML slide ids start at 256.
                uint id = 256;
                foreach (string[] slide in slides)
                {
                    SlidePart slidePart = presentationPart.AddNewPart<SlidePart>();
                    slidePart.Slide = new P.Slide(new P.CommonSlideData(new P.ShapeTree(
                        new P.NonVisualGroupShapeProperties(
                            new P.NonVisualDrawingProperties { Id = 1, Name = "" },
                            new P.NonVisualGroupShapeDrawingProperties(),
                            new P.ApplicationNonVisualDrawingProperties()),
                        new P.GroupShapeProperties(),
                        TextShape(2, "Title", new P.PlaceholderShape { Type = P.PlaceholderValues.Title }, 36, 36, slide[0]),
                        TextShape(3, "Body", null, 72, 144, slide[1]))));
                    // The relationship id links each entry of the id list to its slide part.
                    slideIds.Append(new P.SlideId { Id = id++, RelationshipId = presentationPart.GetIdOfPart(slidePart) });
                }
                presentationPart.Presentation = new P.Presentation(
                    slideIds,
                    new P.SlideSize { Cx = (int)width, Cy = (int)height },
                    new P.NotesSize { Cx = 6858000, Cy = 9144000 });
            }
            return file;
        }

        private static P.Shape TextShape(uint id, string name, P.PlaceholderShape placeholder, int x, int y, string text)
        {
            P.ApplicationNonVisualDrawingProperties applicationProperties = new P.ApplicationNonVisualDrawingProperties();
            // Only the title shape gets a placeholder; the body is a plain text box.
            if (placeholder != null)
                applicationProperties.Append(placeholder);
            return new P.Shape(
                new P.NonVisualShapeProperties(
                    new P.NonVisualDrawingProperties { Id = id, Name = name },
                    new P.NonVisualShapeDrawingProperties { TextBox = placeholder == null },
                    applicationProperties),
                new P.ShapeProperties(new A.Transform2D(
                    new A.Offset { X = x * 12700L, Y = y * 12700L },
                    new A.Extents { Cx = 576 * 12700L, Cy = 72 * 12700L })),
                new P.TextBody(
                    new A.BodyProperties(),
                    new A.ListStyle(),
                    new A.Paragraph(new A.Run(new A.RunProperties { FontSize = 2400 }, new A.Text(text)))));
        }
    }
}
