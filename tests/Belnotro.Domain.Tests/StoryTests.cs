/*
 * Tests for the story model and the services around it. They cover in-memory file storage and its
 * preview web address, default story variables and batched change events, the DataContract round
 * trip of Story, change notification on a story read back, lookup of a component manager from the
 * application context, and a page link built without a story. MemoryStorage.Current and
 * ApplicationContext.Current are shared statics, so entries one test adds are visible to others in
 * the same process. The storage test deletes its entry at the end.
 */
using System;
using System.IO;
using System.Net;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using Belnotro.Domain.Facade;
using Belnotro.Domain.Interfaces;
using Belnotro.Domain.Management;
using Belnotro.Domain.Model;
using Xunit;

namespace Belnotro.Domain.Tests
{
    public class StoryTests
    {
        [Fact]
        public void MemoryStorageHoldsAndServesAFile()
        {
            // The key is stored with mixed case and a backslash. The test then reads and deletes
            // it in lower case.
            MemoryStorage.Current["Resources\\Photo.PNG"] = new BinaryReference(new byte[] { 10, 20, 30 });

            // Names are kept without regard to case.
            Assert.True(MemoryStorage.Current.Exists("resources\\photo.png"));
            using (Stream stream = MemoryStorage.Current["resources\\photo.png"].OpenReadOnlyStream())
            {
                MemoryStream copy = new MemoryStream();
                stream.CopyTo(copy);
                Assert.Equal(new byte[] { 10, 20, 30 }, copy.ToArray());
            }

            // The preview web site serves the stored file to the runtime.
            using (WebClient client = new WebClient())
            {
                // The request path uses forward slashes where the stored key uses a backslash, yet
                // it must return the same three bytes.
                byte[] served = client.DownloadData(MemoryStorage.GetBaseUrl() + "/resources/photo.png");
                Assert.Equal(new byte[] { 10, 20, 30 }, served);
            }
            // After the delete, the indexer returns null rather than throwing.
            MemoryStorage.Current.Delete("resources\\photo.png");
            Assert.Null(MemoryStorage.Current["resources\\photo.png"]);
        }

        [Fact]
        public void DefaultVariablesStayAndRenamesWaitForResume()
        {
            IStory story = new Story();
            // A new Story already holds a default variable named "Score". First throws if it is
            // missing.
            IStoryVariable score = story.Variables.First(v => v.Name == "Score");
            Assert.True(score.IsDefault);

            story.Variables.Add(new StoryVariable("Lives"));
            story.Variables.Add(new StoryVariable("lives"));
            // "lives" differs from "Lives" only by case, and only one such entry remains. Which
            // spelling is kept is not checked.
            Assert.Equal(1, story.Variables.Count(v => v.Name.Equals("Lives", StringComparison.OrdinalIgnoreCase)));

            ISuspendibleCoreCollection<IStoryVariable> variables = story.Variables.AsSuspendible();
            int changes = 0;
            variables.CollectionChanged += delegate(object sender, NotifyCollectionChangedEventArgs e) { changes++; };
            variables.SuspendEvents();
            // Removing a variable that is not in the collection returns false.
            Assert.False(variables.Remove(new StoryVariable("Unknown")));
            variables.Remove(score);
            variables.Remove(story.Variables.First(v => v.Name == "Lives"));
            // While events are suspended, even the real removal of "Lives" raises nothing.
            Assert.Equal(0, changes);
            variables.ResumeEvents();
            // Resuming raises exactly one CollectionChanged for the whole batch, not one per
            // removal.
            Assert.Equal(1, changes);

            // Default variables cannot be removed.
            Assert.Contains(score, story.Variables);
            Assert.DoesNotContain(story.Variables, v => v.Name == "Lives");
        }

        [Fact]
        public void StoryXmlReadsBack()
        {
            IStory story = new Story();
            story.Description = "A story";
            // These keywords are expected back as "maths, quiz": entries are trimmed, and "Maths"
            // is dropped as a case-insensitive duplicate of the first spelling.
            story.Keywords = "maths,  quiz , Maths";
            story.DatabaseVersion = new Version(2, 1, 0, 0);
            story.Variables.Add(new StoryVariable("Lives"));
            story.AudioTracks.Add(new StoryAudio("theme.mp3", new BinaryReference(new byte[] { 1 })));

            DataContractSerializer serializer = new DataContractSerializer(typeof(Story));
            MemoryStream stream = new MemoryStream();
            serializer.WriteObject(stream, story);
            // WriteObject leaves the stream at its end, so it must be rewound before reading.
            stream.Position = 0;
            IStory read = (IStory)serializer.ReadObject(stream);

            Assert.Equal("A story", read.Description);
            Assert.Equal("maths, quiz", read.Keywords);
            Assert.Equal(new Version(2, 1, 0, 0), read.DatabaseVersion);
            Assert.Equal(story.StoryId, read.StoryId);
            Assert.Contains(read.Variables, v => v.Name == "Lives" && !v.IsDefault);
            Assert.Contains(read.Variables, v => v.Name == "Score" && v.IsDefault);
            // Equal counts mean reading back neither drops nor repeats any variable, the default
            // Score included.
            Assert.Equal(story.Variables.Count, read.Variables.Count);
            Assert.Equal("theme.mp3", read.AudioTracks[0].Name);
        }

        [Fact]
        public void StoryReadFromXmlReportsChanges()
        {
            IStory story = new Story();
            story.DatabaseVersion = new Version(2, 1, 0, 0);
            DataContractSerializer serializer = new DataContractSerializer(typeof(Story));
            MemoryStream stream = new MemoryStream();
            serializer.WriteObject(stream, story);
            stream.Position = 0;
            IStory read = (IStory)serializer.ReadObject(stream);

            // Holds the last property name reported. If no event fires it stays null and the
            // assertion fails.
            string changed = null;
            ((INotifyPropertyChanged)read).PropertyChanged += delegate(object sender, PropertyChangedEventArgs e) { changed = e.PropertyName; };
            read.Description = "Changed";
            Assert.Equal("Description", changed);
        }

        [Fact]
        public void ComponentManagerStoredByTheApplicationIsFound()
        {
            // Every dependency is null and the flag is false, because the test needs only this
            // object's identity.
            ListComponentManager manager = new ListComponentManager(null, null, null, null, null, null, false);
            IContextProvider context = ApplicationContext.Current;
            // The application managers store their component manager under its class name.
            context.AddContextData("ComponentManager", manager);

            // Assert.Same requires the very instance stored under the key "ComponentManager", not
            // an equal copy.
            Assert.Same(manager, context.GetComponentManager());
        }

        [Fact]
        public void PageLinkMadeWithoutAStoryHasNoPage()
        {
            // The objectives window makes a link for a chosen page this way, by measure id alone.
            ObjectiveMeasureLinkFacade link = new ObjectiveMeasureLinkFacade();
            // Only the measure id is set. With no story to resolve it against, Measure stays null.
            link.MeasureId = 3;

            Assert.Null(link.Measure);
        }
    }
}
