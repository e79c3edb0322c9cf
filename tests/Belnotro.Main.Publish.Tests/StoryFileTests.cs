using System.IO;
using System.Linq;
using Belnotro.Domain.Interfaces;
using Belnotro.Domain.Management;
using Belnotro.Domain.Model;
using Belnotro.Main.Management;
using Belnotro.Main.Service.Application;
using Xunit;

namespace Belnotro.Main.Publish.Tests
{
    [Collection(ProgramCollection.Name)]
    public class StoryFileTests
    {
        private readonly ProgramFixture m_fixture;

        public StoryFileTests(ProgramFixture fixture)
        {
            m_fixture = fixture;
        }

        private static byte[] Read(BinaryReference reference)
        {
            // Copies the whole stream, so the comparison is of the stored bytes.
            using (Stream stream = reference.OpenReadOnlyStream())
            using (MemoryStream copy = new MemoryStream())
            {
                stream.CopyTo(copy);
                return copy.ToArray();
            }
        }

        [Fact]
        public void APageResourceAndTheSoundtrackOfASavedStoryAreFoundWhenItIsOpened()
        {
            Assert.True(StoryFileManager.New());
            int pageId = StoryEditService.InsertPage();
            IMeasure page = (IMeasure)StoryFileManager.CurrentStory.Nodes.FindById(pageId);
            byte[] photo = { 1, 2, 3 };
            Assert.NotNull(ApplicationManagerBase.Current.ResourceManager.AddResource(page, "photo.png", new BinaryReference(photo), true));
            StoryFileManager.CurrentStory.AudioTracks.Add(new StoryAudio("theme.mp3", new BinaryReference(new byte[] { 4, 5 })));

            string file = Path.Combine(m_fixture.DataHome, "WithResources.fly");
            Assert.True(StoryFileManager.SaveAs(file, false));
            // Closing and reopening makes the resources come from the saved file rather than from
            // memory.
            StoryFileManager.Close();
            Assert.True(StoryFileManager.Open(file));

            // Fetched again by id, since the reopened story has new node objects.
            page = (IMeasure)StoryFileManager.CurrentStory.Nodes.FindById(pageId);
            IBinary resource = page.Resources.Single(v => v.Name == "photo.png");
            Assert.Equal(photo, Read(resource.BinaryData));
            Assert.Equal(new byte[] { 4, 5 }, Read(StoryFileManager.CurrentStory.AudioTracks.Single().Data));
        }
    }
}
