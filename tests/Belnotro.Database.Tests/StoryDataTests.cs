using System;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using Belnotro.Database;
using Xunit;

namespace Belnotro.Database.Tests
{
    /// <summary>
    /// StoryData is one static instance, so these run one after another in one class.
    /// </summary>
    public class StoryDataTests : IDisposable
    {
        /// <summary>
        /// xunit builds a new instance per test, so each test gets its own random directory.
        /// </summary>
        private readonly string m_directory = Path.Combine(Path.GetTempPath(), "Belnotro.Database.Tests", Path.GetRandomFileName());

        public void Dispose()
        {
            // The static instance is reset before the directory is deleted, so the next test
            // starts from a fresh instance.
            StoryData.Reset();
            Directory.Delete(m_directory, true);
        }

        [Fact]
        public void NewStory_PersistedChapterWithTwoPagesAndEdge_FillsBackWithRelations()
        {
            string path = StoryData.CreateNewStoryDatabase(m_directory, "story.sdf");
            // Starts from a fresh instance before opening the file just created.
            StoryData.Reset();
            Assert.True(StoryData.Instance.SetStoryDatabase(path));
            Assert.Equal(DatabaseInformation.CurrentVersion, StoryData.Instance.DatabaseVersion);
            StoryData.Instance.FillDataSet();

            StoryDataSet data = StoryData.Instance.StoryDataSet;
            StoryDataSet.NodeRow chapterNode = NewNode(data, 2, null);
            StoryDataSet.SequenceRow chapter = data.Sequence.NewSequenceRow();
            chapter.NodeRow = chapterNode;
            chapter.IsExpanded = true;
            chapter.name = "Chapter 1";
            chapter.description = "Chapter 1";
            chapter.create_date = chapter.modify_date = DateTime.Now;
            data.Sequence.AddSequenceRow(chapter);

            Guid model = Guid.NewGuid();
            StoryDataSet.MeasureRow first = NewPage(data, chapterNode, model);
            StoryDataSet.MeasureRow second = NewPage(data, chapterNode, model);

            StoryDataSet.EdgeRow edge = data.Edge.NewEdgeRow();
            edge.alias = string.Empty;
            edge.node_id = first.node_id;
            edge.connect_id = second.node_id;
            edge.edge_type_id = 1;
            edge.Setedge_ruleNull();
            edge.create_date = edge.modify_date = DateTime.Now;
            data.Edge.Rows.Add(edge);

            StoryData.Instance.PersistDataSet();
            // After PersistDataSet no row is left pending.
            Assert.False(data.HasChanges());

            // Reopening from the file makes the checks below read what was stored, not the rows
            // still in memory.
            StoryData.Reset();
            Assert.True(StoryData.Instance.SetStoryDatabase(path));
            StoryData.Instance.FillDataSet();
            StoryDataSet filled = StoryData.Instance.StoryDataSet;

            StoryDataSet.SequenceRow filledChapter = filled.Sequence.Cast<StoryDataSet.SequenceRow>().Single();
            Assert.Equal("Chapter 1", filledChapter.name);
            StoryDataSet.NodeRow[] pages = filledChapter.NodeRow.GetNodeRows();
            // Ids are sorted, because GetNodeRows' order is not relied on.
            Assert.Equal(new[] { first.node_id, second.node_id }, pages.Select(p => p.id).OrderBy(id => id));
            StoryDataSet.MeasureRow filledFirst = filled.Measure.FindByid(first.id);
            Assert.Equal(first.node_id, filledFirst.NodeRow.id);
            Assert.Equal(model, filledFirst.page_model_id);
            Assert.Equal(new byte[] { 1, 2, 3 }, filledFirst.image);
            Assert.True(filledFirst.IsaudioNull());

            StoryDataSet.EdgeRow filledEdge = filled.Edge.FindByNodeIdFromNodeIdTo(first.node_id, second.node_id);
            Assert.Equal(edge.id, filledEdge.id);
            // Edges are directed: looking up the reverse pair finds nothing.
            Assert.Null(filled.Edge.FindByNodeIdFromNodeIdTo(second.node_id, first.node_id));

            // New rows get ids past those read from the file.
            Assert.True(filled.Node.NewNodeRow().id > pages.Max(p => p.id));
        }

        [Fact]
        public void OldVersionFile_IsUpgradedToCurrentVersion()
        {
            string path = CreateOldStory(true);
            StoryData.Reset();
            Assert.True(StoryData.Instance.SetStoryDatabase(path));
            Assert.Equal(new Version(1, 1, 0, 0), StoryData.Instance.DatabaseVersion);

            StoryData.Instance.FillDataSet();
            // Before the upgrade, the components added by CreateOldStory can still be read, along
            // with binary 1's three bytes.
            Assert.Equal(new byte[] { 7, 8 }, StoryData.Instance.GetLegacyComponents()[sm_componentId]);
            using (Stream stream = StoryData.Instance.GetBinaryDataFromBinaryRow(1).OpenReadOnlyStream())
            {
                Assert.Equal(3, stream.Length);
            }

            StoryData.Instance.UpgradeToCurrentVersion();

            Assert.Equal(DatabaseInformation.CurrentVersion, StoryData.Instance.DatabaseVersion);
            Assert.Equal(DatabaseInformation.CurrentVersion, new DatabaseInformation(path).Version);
            // After the upgrade, the legacy component data can no longer be read.
            Assert.Throws<StoryDatabaseException>(() => StoryData.Instance.GetLegacyComponents());
            StoryData.Instance.FillDataSet();
            Assert.Equal("a.png", StoryData.Instance.StoryDataSet.Binary.FindByid(1).name);
        }

        [Fact]
        public void FailedUpgrade_RestoresTheFileAsItWas()
        {
            // Without the Binary data column the second command of the 2.0 script fails after
            // the first has dropped the Component table.
            string path = CreateOldStory(false);
            StoryData.Reset();
            Assert.True(StoryData.Instance.SetStoryDatabase(path));

            Assert.Throws<StoryDatabaseException>(() => StoryData.Instance.UpgradeToCurrentVersion());

            // After the failed upgrade the file still reports its old version, still has its
            // component, and has no .bak file left beside it.
            Assert.Equal(new Version(1, 1, 0, 0), new DatabaseInformation(path).Version);
            Assert.Single(StoryData.Instance.GetLegacyComponents());
            Assert.Empty(Directory.GetFiles(m_directory, "*.bak"));
        }

        /// <summary>
        /// One id shared by all tests, so the legacy component can be looked up by it.
        /// </summary>
        private static readonly Guid sm_componentId = Guid.NewGuid();

        /// <summary>
        /// A story file of version 1.0.0.0: the binaries and components still in the database.
        /// </summary>
        private string CreateOldStory(bool withBinaryData)
        {
            string path = StoryData.CreateNewStoryDatabase(m_directory, "old.sdf");
            using (SqlCeConnection connection = new SqlCeConnection(StoryData.ConnectionString(path)))
            {
                connection.Open();
                // Tables are added by hand on top of a new story file so that it looks like an old
                // one.
                Execute(connection, "CREATE TABLE [Component] ([component_id] uniqueidentifier NOT NULL PRIMARY KEY, [data] image NOT NULL)");
                Execute(connection, "INSERT INTO [Component] ([component_id], [data]) VALUES (@id, @data)",
                    new SqlCeParameter("@id", sm_componentId), new SqlCeParameter("@data", new byte[] { 7, 8 }));
                if (withBinaryData)
                {
                    // Skipped for the failing-upgrade test, which needs the Binary data column to
                    // be absent.
                    Execute(connection, "ALTER TABLE [Binary] ADD COLUMN [data] image NULL");
                    Execute(connection, "INSERT INTO [Binary] ([id], [name], [data], [create_date], [modify_date]) VALUES (1, 'a.png', @data, @date, @date)",
                        new SqlCeParameter("@data", new byte[] { 1, 2, 3 }), new SqlCeParameter("@date", DateTime.Now));
                }
                Execute(connection, "UPDATE [DatabaseInformation] SET [Version] = '1.0.0.0' WHERE [Id] = 1");
            }
            return path;
        }

        private static void Execute(SqlCeConnection connection, string sql, params SqlCeParameter[] parameters)
        {
            using (SqlCeCommand command = connection.CreateCommand())
            {
                command.CommandText = sql;
                foreach (SqlCeParameter parameter in parameters)
                {
                    command.Parameters.Add(parameter);
                }
                command.ExecuteNonQuery();
            }
        }

        private static StoryDataSet.NodeRow NewNode(StoryDataSet data, int nodeType, StoryDataSet.NodeRow parent)
        {
            StoryDataSet.NodeRow node = data.Node.NewNodeRow();
            node.node_type_id = nodeType;
            if (parent == null)
            {
                node.Setparent_idNull();
            }
            else
            {
                node.parent_id = parent.id;
            }
            node.is_root = false;
            node.display_order = 1;
            node.x = node.y = 0;
            node.create_date = node.modify_date = DateTime.Now;
            data.Node.AddNodeRow(node);
            return node;
        }

        private static StoryDataSet.MeasureRow NewPage(StoryDataSet data, StoryDataSet.NodeRow chapter, Guid model)
        {
            StoryDataSet.MeasureRow page = data.Measure.NewMeasureRow();
            page.NodeRow = NewNode(data, 1, chapter);
            page.alias = "Page";
            page.SetaudioNull();
            page.image = new byte[] { 1, 2, 3 };
            page.transparency = null;
            page.production_notes = string.Empty;
            page.timing = 1;
            page.xml = "<page/>";
            page.page_model_id = model;
            page.create_date = page.modify_date = DateTime.Now;
            data.Measure.AddMeasureRow(page);
            return page;
        }
    }
}
