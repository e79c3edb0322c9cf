/*
 * Tests the data layer against one real database, which the shared fixture builds by copying the
 * seed and upgrading it before the first test runs. All tests here share that database file, so
 * each one saves rows under fresh GUIDs or names with a random suffix and checks only those rows.
 * The tests cover the upgrade from the seed, a repeat run of the default content import, saving
 * and searching templates, deletes that remove linked rows, and writes held back while AutoSave is
 * off. The private helpers read tables directly over SqlCe and skip the data layer.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.Drawing;
using System.IO;
using System.Linq;
using Belnotro.Domain.Management;
using Belnotro.ModelComponentDB.Data;
using Belnotro.ModelComponentDB.View;
using FenriVel.Domain.Framework.Model.Domain.Model;
using Xunit;

namespace Belnotro.ModelComponentDB.Tests
{
    /// <summary>
    /// IClassFixture makes xUnit build one DatabaseFixture before the first test of this class and
    /// dispose it after the last, so the version check runs once for all tests.
    /// </summary>
    public class ModelComponentDatabaseTests : IClassFixture<DatabaseFixture>
    {
        private readonly DatabaseFixture m_fixture;

        public ModelComponentDatabaseTests(DatabaseFixture fixture)
        {
            m_fixture = fixture;
        }

        [Fact]
        public void AFreshDatabaseIsCopiedFromTheSeedAndUpgradedToTheCurrentVersion()
        {
            // This proves the user data folder started empty, so the database file checked next
            // came from the seed and was not left over from an earlier run.
            Assert.False(m_fixture.ExistedBefore);
            Assert.True(File.Exists(m_fixture.DatabasePath));
            // The seed must be older than the current version, or the fixture's check would have
            // had no upgrade to do.
            Assert.True(ReadVersion(m_fixture.SeedPath) < DatabaseInformation.CurrentVersion);

            Assert.Equal(DatabaseInformation.CurrentVersion, m_fixture.Information.Version);
            Assert.Equal(DatabaseInformation.CurrentVersion, new DatabaseInformation().Version);
            // Reads the version straight from the file on disk, not through the data layer.
            Assert.Equal(DatabaseInformation.CurrentVersion.ToString(), ReadVersion(m_fixture.DatabasePath).ToString());
            // The upgrade removes its backup and releases its flag.
            Assert.False(File.Exists(Path.Combine(Path.GetDirectoryName(m_fixture.DatabasePath), "FBModelsComponents.VersionUpgrade.bak")));
            // ExecuteScalar returns the column as a boxed bool, which must equal false once the
            // upgrade has finished.
            Assert.Equal(false, Scalar("SELECT [UpdateInProcess] FROM [DatabaseInformation] WHERE [Id] = 1"));
            // The scripts' rows are found through the data layer by the ids the code uses.
            Assert.Equal("General", ModelCategoryDTO.Get(DomainConstants.GeneralModelCategoryId).Name);
        }

        [Fact]
        public void TheDefaultContentIsImportedAndASecondRunChangesNothing()
        {
            var components = ApplicationManagerBase.Current.ComponentManager;
            var models = ApplicationManagerBase.Current.ModelManager;

            // Each manager's check is run twice, and the snapshot taken after the first run must
            // match the one taken after the second, so a repeat import must add, drop or change no
            // rows apart from their ModifyDate.
            components.DefaultComponentsCheck();
            models.DefaultModelsCheck();
            List<string> first = Snapshot();

            components.DefaultComponentsCheck();
            models.DefaultModelsCheck();
            Assert.Equal(first, Snapshot());

            // Every id on the menu list except the default sound effect must be a default
            // component and stored as shown on the menu.
            foreach (Guid id in DomainConstants.ComponentsShownOnMenus.Where(id => id != DomainConstants.DefaultSoundEffectComponentId))
            {
                Assert.True(components.IsDefaultComponent(id));
                Assert.True(ComponentDTO.Get(id).IsShownOnMenu);
            }
            Component text = components.GetComponent(DomainConstants.DefaultTextComponentId);
            Assert.Equal("Text", text.Name);
            // The category id stored on the row is mapped back to the default category, so this
            // checks the stored row and not just the in-memory component.
            Assert.Equal(DefaultComponentCategory.Basic, DefaultCategoryManager.GetDefaultComponentCategory(ComponentDTO.Get(text.ID).CategoryId));
            Assert.NotNull(components.GetEffect(DomainConstants.DefaultWipeEffectId));

            Assert.True(ModelDTO.Get(DomainConstants.DefaultTitleModelId).IsImmutable);
            Assert.True(ModelDTO.Get(DomainConstants.BlankModelId).IsImmutable);
            ComponentModel title = ModelManager.GetComponentModel(DomainConstants.DefaultTitleModelId);
            // The title template's page XML must name exactly one component, the default text
            // component.
            Assert.Equal(new List<Guid> { DomainConstants.DefaultTextComponentId }, PageXMLParser.GetComponentIDs(title.PageXML));
            Assert.Equal(DomainConstants.GeneralModelCategoryId, title.CategoryId);
        }

        [Fact]
        public void ATemplateSavedUnderANameIsFoundBySearchAndReadBack()
        {
            // The random suffix means a search for the full name can match only this model, and
            // the apostrophe must come back unchanged through both the search and the read.
            string name = "Teacher's Review " + Guid.NewGuid().ToString("N").Substring(0, 6);
            string pageXml = "<Presentation id=\"0\" version=\"4.0.0.0\"><Phase id=\"0\" /></Presentation>";

            // As the page editor's Save As does (016 ModelService.SaveEditingModelAs): the name and
            // the rest come from the Save As dialog.
            var model = new ModelDTO();
            model.PageXML = pageXml;
            using (var image = new Bitmap(160, 120))
            {
                model.SetLargeIcon(image);
            }
            using (var image = new Bitmap(75, 56))
            {
                model.SetSmallIcon(image);
            }
            // The dialog is never shown; only its properties are set and read, standing in for
            // what a user would type.
            using (var dialog = new ModelSaveAsDialog())
            {
                // The leading spaces here and the trailing space in the description are absent
                // from the values read back, so trimming somewhere between the dialog and the
                // stored row is being checked.
                dialog.ModelName = "  " + name;
                dialog.Description = "Numbers for the board ";
                dialog.Creator = "tester";
                dialog.CategoryId = DomainConstants.GeneralModelCategoryId;
                dialog.Keywords = "finance, summary";

                model.Name = dialog.ModelName;
                model.Creator = dialog.Creator;
                model.Description = dialog.Description;
                model.CategoryId = dialog.CategoryId;
                model.KeywordsAsString = dialog.Keywords;
            }
            model.Save();

            // Exactly one match is required, not just that this model is among the matches.
            Assert.Equal(new[] { model.Id }, ModelLightDTO.GetListByNameOrDescription(name).Select(m => m.Id).ToArray());
            // "finance" appears only in the keywords, so this match shows the search also looks at
            // keywords, despite the method's name.
            Assert.Contains(model.Id, ModelLightDTO.GetListByNameOrDescription("finance").Select(m => m.Id));
            Assert.Contains(model.Id, ModelLightDTO.GetListByNameOrDescription("for the board").Select(m => m.Id));
            Assert.DoesNotContain(model.Id, ModelLightDTO.GetListByNameOrDescription("no such words").Select(m => m.Id));

            ComponentModel read = ModelManager.GetComponentModel(model.Id);
            Assert.Equal(name, read.Name);
            Assert.Equal("tester", read.Creator);
            Assert.Equal("Numbers for the board", read.Description);
            Assert.Equal(pageXml, read.PageXML);
            Assert.Equal(DomainConstants.GeneralModelCategoryId, read.CategoryId);
            // Only the large icon is checked for stored bytes after the read.
            Assert.NotNull(read.LargeIcon.Resource);
            Assert.Equal("finance, summary", ModelDTO.Get(model.Id).KeywordsAsString);
        }

        [Fact]
        public void ADeletedComponentTakesItsMovieWithIt()
        {
            ComponentDTO component = SavedComponent();
            // The movie's id is taken before the delete, because the component row is gone
            // afterwards.
            Guid movie = component.ComponentSWF.Id;

            component.Delete();

            Assert.Null(ComponentDTO.Get(component.Id));
            // The resource row holding the movie must be deleted along with the component.
            Assert.Null(ResourceDTO.Get(movie));
        }

        [Fact]
        public void ATemplateWhoseLastComponentIsRemovedHasNoneWhenReadBack()
        {
            ComponentDTO component = SavedComponent();
            var model = new ModelDTO();
            model.Name = "One Component " + Guid.NewGuid().ToString("N").Substring(0, 6);
            model.Creator = "tester";
            model.PageXML = "<Presentation id=\"0\" version=\"4.0.0.0\"><Phase id=\"0\" /></Presentation>";
            model.CategoryId = DomainConstants.GeneralModelCategoryId;
            model.AddComponent(component);
            model.Save();
            // This confirms the link was stored before the removal is tested.
            Assert.Single(ModelDTO.Get(model.Id).Components);

            // A fresh copy is loaded, so the removal works from stored state and not from the
            // object that added the component.
            ModelDTO stored = ModelDTO.Get(model.Id);
            stored.RemoveComponent(component);
            stored.Save();

            Assert.Empty(ModelDTO.Get(model.Id).Components);
        }

        [Fact]
        public void ChangesMadeWhileAutoSaveIsOffAreWrittenWhenItIsSwitchedBackOn()
        {
            var model = new ModelDTO();
            model.Name = "Edited Later " + Guid.NewGuid().ToString("N").Substring(0, 6);
            model.Creator = "tester";
            model.PageXML = "<Presentation id=\"0\" version=\"4.0.0.0\"><Phase id=\"0\" /></Presentation>";
            model.CategoryId = DomainConstants.GeneralModelCategoryId;
            model.Save();

            ModelLightDTO light = ModelLightDTO.Get(model.Id);
            // With AutoSave off, the setters below must not write; the read at 220 still sees the
            // stored rating of 0.
            light.AutoSave = false;
            light.Description = "Reviewed";
            light.Rating = 4;
            Assert.Equal(0, ModelLightDTO.Get(model.Id).Rating);
            // Switching AutoSave back on writes the held changes, which the fresh read below must
            // see.
            light.AutoSave = true;

            ModelLightDTO read = ModelLightDTO.Get(model.Id);
            Assert.Equal("Reviewed", read.Description);
            Assert.Equal(4, read.Rating);
        }

        private static ComponentDTO SavedComponent()
        {
            // Builds the smallest component the tests need, with a three-byte movie, saves it, and
            // returns a copy read back from the database.
            var component = new Component(Guid.NewGuid(), DateTime.Now);
            component.Name = component.Label = component.Author = "Sample";
            component.ClassPath = "components.Sample";
            component.ControlXML = "<Controls />";
            component.ComponentVersion = new Version(1, 0);
            component.DefaultCategory = DefaultComponentCategory.Basic;
            component.ComponentSWF = new ComponentResource { FullyQualifiedPath = "Sample.swf", Resource = new byte[] { 1, 2, 3 } };
            new ComponentDTO(component).Save();
            return ComponentDTO.Get(component.ID);
        }

        /// <summary>What the import writes: the rows of every table the default content fills.</summary>
        private static List<string> Snapshot()
        {
            var rows = new List<string>();
            // These are the tables the default import fills; each table gets its own connection.
            foreach (string table in new[] { "Component", "Effect", "Model", "Resource", "ComponentResource", "EffectResource", "ModelResource", "ModelComponent" })
            {
                using (SqlCeConnection connection = CeService.GetConnection())
                {
                    connection.Open();
                    using (SqlCeCommand command = connection.CreateCommand())
                    {
                        // The table name comes from the fixed array above and is wrapped in
                        // brackets.
                        command.CommandText = "SELECT * FROM [" + table + "]";
                        using (SqlCeDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                var values = new List<string> { table };
                                for (int i = 0; i < reader.FieldCount; i++)
                                {
                                    // The import stamps the time it saves a row.
                                    if (reader.GetName(i) == "ModifyDate") continue;
                                    object value = reader.GetValue(i);
                                    // Binary columns become Base64 so their contents are compared,
                                    // since Convert.ToString on a byte array gives only the type
                                    // name; the bytes 1, 2, 3 become "AQID".
                                    values.Add(value is byte[] ? Convert.ToBase64String((byte[])value) : Convert.ToString(value));
                                }
                                // Each row becomes one string, the table name first and then its
                                // values, joined by "|".
                                rows.Add(string.Join("|", values));
                            }
                        }
                    }
                }
            }
            // Ordinal sorting keeps the two snapshots comparable whatever order the database
            // returns rows in.
            rows.Sort(StringComparer.Ordinal);
            return rows;
        }

        private static object Scalar(string sql)
        {
            using (SqlCeConnection connection = CeService.GetConnection())
            {
                connection.Open();
                using (SqlCeCommand command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    // ExecuteScalar returns the first column of the first row, or null when no row
                    // matches.
                    return command.ExecuteScalar();
                }
            }
        }

        private static Version ReadVersion(string path)
        {
            // A separate connection string for the given path lets this read the seed file as well
            // as the user database.
            using (var connection = new SqlCeConnection(CeService.BuildNewConnectionString(path)))
            {
                connection.Open();
                using (SqlCeCommand command = connection.CreateCommand())
                {
                    command.CommandText = "SELECT [Version] FROM [DatabaseInformation] WHERE [Id] = 1";
                    // The version is stored as text; the Version constructor throws if it is not
                    // in a valid format.
                    return new Version((string)command.ExecuteScalar());
                }
            }
        }
    }
}
