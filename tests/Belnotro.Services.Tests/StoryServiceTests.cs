using System;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using Belnotro.Domain.Interfaces;
using Belnotro.Domain.Model;
using Belnotro.Services;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace Belnotro.Services.Tests
{
    public class StoryServiceTests
    {
        private static void PutEntry(ZipOutputStream zip, string name, Action<Stream> write)
        {
            zip.PutNextEntry(new ZipEntry(name));
            write(zip);
            zip.CloseEntry();
        }

        // Writes a story package as StoryPackage does: story.xml by DataContractSerializer, plus a resource.
        private static MemoryStream WritePackage(Story story)
        {
            MemoryStream package = new MemoryStream();
            using (ZipOutputStream zip = new ZipOutputStream(package))
            {
                // Closing the zip must leave the MemoryStream open so it can be read back.
                zip.IsStreamOwner = false;
                PutEntry(zip, Story.StoryXmlName, s => new DataContractSerializer(typeof(Story)).WriteObject(s, story));
                PutEntry(zip, "resources/narration.txt", s => s.Write(Encoding.ASCII.GetBytes("hello"), 0, 5));
                // Finish writes the archive's central directory, without which it cannot be read.
                zip.Finish();
            }
            return package;
        }

        [Fact]
        public void ReadsTheStoryAndFilesOfAPackageItWrote()
        {
            Story written = new Story();
            ((IStory)written).DatabaseVersion = StoryService.CurrentStorySdfVersion;
            MemoryStream package = WritePackage(written);

            Assert.True(StoryService.IsZipFile(package));
            Story read = StoryService.GetStory(package);
            Assert.Equal(((IStory)written).StoryId, ((IStory)read).StoryId);
            // The program reads the story and then its files from one stream, as Open does; the
            // first read's archive, once collected, must leave that stream open.
            GC.Collect();
            GC.WaitForPendingFinalizers();

            var files = StoryService.GetStoryFiles(package);
            // Keys use the platform's path separator, though the entry was written with '/'.
            Assert.True(files.ContainsKey(Path.Combine("resources", "narration.txt")));
            Assert.True(files.ContainsKey("story.xml"));
        }

        [Fact]
        public void StreamThatIsNoZipHoldsNoStory()
        {
            MemoryStream notZip = new MemoryStream(Encoding.ASCII.GetBytes("not a story package"));

            // Input that is not a zip yields null rather than an exception.
            Assert.Null(StoryService.GetStory(notZip));
        }
    }
}
