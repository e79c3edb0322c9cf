/*
 * Reads rows of the Model table from a SQL Server Compact database into ModelLightDTO objects and
 * writes edits back to it. Each list query gets a connection from CeService, opens it, and runs a
 * SELECT built from the shared column list. CreateList turns the reader rows into objects, and a
 * finally block closes the connection. A single model is loaded through the public constructor: it
 * fetches one record with GetRecord, hands it to the base constructor, then disposes it. The
 * IsFavorite and Rating setters call InnerSave, which writes an UPDATE only while AutoSave is on
 * and IsDirty is set, stamping ModifyDate first.
 */
namespace Belnotro.ModelComponentDB.Data
{
    #region Reference

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Data.SqlServerCe;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using Domain.Management;

    #endregion

    /// <summary>
    /// Data object to represent a model object
    /// </summary>
    /// <remarks>Some properties in the object do not map to database fields. Save
    /// to database if the property does not.</remarks>
    public class ModelLightDTO : BaseModelDTO, IComparable<ModelLightDTO>
    {
        #region Fields

        /// <summary>
        /// Starts true, so setters write to the database straight after construction; while false,
        /// InnerSave returns at once and edits stay pending.
        /// </summary>
        private bool m_autoSave = true;

        // use this to save data before toggling autosave off. This is useful
        // for controls that need to keep track of the current state before 
        // saving.
        private bool m_previousAutoSave;

        /// <summary>Fields contained in column list</summary>
        private const string sm_columns = "\r\n\t[ModelId]\r\n\t,[Creator]\r\n\t,[Name]\r\n\t,[Description]\r\n\t,[ModelCategoryId]\r\n\t,[IsFavorite]\r\n\t,[Rating]\r\n\t,[LicenseId]\r\n\t,[PropertyFlag]\r\n\t,[ModelVersion]\r\n\t,[Keywords]\r\n\t,[CreateDate]\r\n\t,[ModifyDate]";

        /// <summary>
        /// Becomes true once a SmallIcon read ends without an image, so later reads skip the
        /// GetIcon query instead of asking the database again.
        /// </summary>
        private bool m_smallIconRetreived;

        #endregion Fields

        #region Constructors

        /// <summary>Initializes a new instance of the ModelLightDTO class 
        /// from the stored record of the given model.</summary>
        public ModelLightDTO(Guid modelId)
            : this(GetRecord(modelId), true)
        {
        }

        /// <summary>
        /// Lets derived types build an instance without reading any record.
        /// </summary>
        protected ModelLightDTO()
        {
        }

        /// <summary>Initializes a new instance of the <see cref="ModelLightDTO"/> class.</summary>
        private ModelLightDTO(IDataRecord record, bool disposeRecord)
            : base(record, false)
        {
            // GetRecord returns null when no row matches; that null still goes to the base
            // constructor, but only a non-null record can be disposed.
            if (record != null)
            {
                if (disposeRecord)
                {
                    // The record from GetRecord is its open SqlCeDataReader, opened with
                    // CommandBehavior.CloseConnection, so disposing it after the base constructor
                    // has run also closes the connection.
                    var disposableObject = record as IDisposable;
                    if (disposableObject != null)
                    {
                        disposableObject.Dispose();
                    }
                }
            }
        }

        #endregion Constructors

        #region Properties

        /// <summary>Gets or sets a value indicating whether save to database.</summary>
        public bool AutoSave
        {
            get
            {
                return m_autoSave;
            }

            set
            {
                // While the previous value was true, pending changes are written before AutoSave
                // is switched. While it was false, InnerSave runs after the switch and checks the
                // new value, so turning AutoSave back on writes the changes made while it was off.
                if (m_previousAutoSave)
                {
                    InnerSave();
                }

                m_autoSave = value;
                if (!m_previousAutoSave)
                {
                    InnerSave();
                }

                // m_previousAutoSave starts false, so the first assignment to AutoSave never
                // writes before switching, even though m_autoSave starts true.
                m_previousAutoSave = m_autoSave;
            }
        }

        /// <summary>Gets name of model creator</summary>
        public string Creator
        {
            get { return CreatorInner; }
            protected set { CreatorInner = value; }
        }

        /// <summary>Gets Name of model</summary>
        public string Name
        {
            get { return NameInner; }
        }

        /// <summary>Gets or sets model description</summary>
        public string Description
        {
            get { return DescriptionInner; }

            set { DescriptionInner = value; }
        }

        /// <summary>Gets a value indicating whether model has been mark as favorite by operator</summary>
        public override bool IsFavorite
        {
            get
            {
                return base.IsFavorite;
            }

            set
            {
                // Setting the value it already has writes nothing; only a real change stores the
                // value and calls InnerSave.
                if (base.IsFavorite != value)
                {
                    base.IsFavorite = value;
                    InnerSave();
                }
            }
        }

        /// <summary>Gets star Rating (0 - 5)</summary>
        public override int Rating
        {
            get
            {
                return base.Rating;
            }

            // Out-of-range values are clamped and saved rather than rejected: setting 7 stores 5,
            // and setting -2 stores 0.
            set
            {
                // clamp to 0
                if (value < 0)
                {
                    base.Rating = 0;
                    InnerSave();
                    return;
                }

                // clamp to 5
                if (value > 5)
                {
                    base.Rating = 5;
                    InnerSave();
                    return;
                }

                // set value regularly
                if (value != base.Rating)
                {
                    base.Rating = value;
                }

                // Unlike IsFavorite, this calls InnerSave even when the rating is unchanged;
                // InnerSave still writes only if IsDirty is set.
                InnerSave();
            }
        }

        /// <summary>Gets the small thumbnail for this model</summary>
        public override Image SmallIcon
        {
            get
            {
                // The database is queried only while no icon is cached and no earlier read has set
                // m_smallIconRetreived.
                if (SmallIconDTO == null && !m_smallIconRetreived)
                {
                    SmallIconDTO = GetIcon(ResourceType.ModelResource, Id);
                }

                // Only a model resource that has bytes is decoded, and each read builds a new
                // Bitmap from the cached bytes, so every caller gets its own Image.
                if (SmallIconDTO != null && SmallIconDTO.ResourceItem != null && SmallIconDTO.ResourceType == ResourceType.ModelResource)
                {
                    var image = new Bitmap(new System.IO.MemoryStream(SmallIconDTO.ResourceItem));
                    return image;
                }

                // Also reached when a cached icon has no bytes or another resource type; either
                // way no image is returned.
                m_smallIconRetreived = true;
                
                return null;
            }

            set
            {
                // The icon is read-only on this type; any assignment throws.
                throw new NotSupportedException("Cannot set the small icon image on ModelLightDTO");
            }
        }

        #endregion Properties

        #region Public methods

        /// <summary>Gets a model</summary>
        /// <param name="id">Model id</param>
        /// <returns>Model object</returns>
        public static ModelLightDTO Get(Guid id)
        {
            // An empty id returns null without touching the database.
            if (id == Guid.Empty)
            {
                return null;
            }

            var model = new ModelLightDTO(id);
            // An object that IsNewRecord marks as new is returned as null, so callers get either a
            // stored model or null.
            if (model.IsNewRecord)
            {
                return null;
            }

            return model;
        }

        /// <summary>
        /// A null or empty id selects models without a category, and results are sorted by name in
        /// descending order.
        /// </summary>
        public static List<ModelLightDTO> GetListByCategoryId(Guid? categoryId)
        {
            SqlCeConnection connection = CeService.GetConnection();

            try
            {
                if (connection != null)
                {
                    CeService.OpenConnection(connection);
                }
                else
                {
                    throw new InvalidConnectionException();
                }

                using (SqlCeCommand command = connection.CreateCommand())
                {
                    command.CommandType = CommandType.Text;

                    // Only this fixed fragment is formatted into the SQL; a real id is passed as a
                    // parameter. For example, Guid.Empty gives WHERE (ModelCategoryId IS NULL).
                    var isNull = "IS NULL";

                    if (categoryId != null && (categoryId != Guid.Empty))
                    {
                        isNull = "= @categoryId";
                        command.Parameters.Add(CeService.CreateParameter("ModelCategoryId", "@categoryId", categoryId, false));
                    }

                    command.CommandText = string.Format(
                                                    @"SELECT {0} FROM Model WHERE (ModelCategoryId {1}) ORDER BY Name desc",
                                                    sm_columns, isNull);

                    // using automatically disposes the SqlCeDataReader
                    using (SqlCeDataReader reader = command.ExecuteReader())
                    {
                        return CreateList(reader);
                    }
                }
            }
            finally
            {
                CeService.CloseConnection(connection);
            }
        }

        /// <summary>
        /// Sorted by name in descending order, like the category list, whereas GetList and the text
        /// search sort ascending.
        /// </summary>
        public static List<ModelLightDTO> GetListByIsFavorite(bool isFavorite)
        {
            SqlCeConnection connection = CeService.GetConnection();

            try
            {
                if (connection != null)
                {
                    CeService.OpenConnection(connection);
                }
                else
                {
                    throw new InvalidConnectionException();
                }

                using (SqlCeCommand command = connection.CreateCommand())
                {
                    command.CommandType = CommandType.Text;

                    command.CommandText = string.Format(@"SELECT {0} FROM Model
                                            WHERE (IsFavorite = @isFavorite) ORDER BY Name desc",
                                                        sm_columns);

                    command.Parameters.Add(CeService.CreateParameter("IsFavorite", "@isFavorite", isFavorite, false));

                    // using automatically disposes the SqlCeDataReader
                    using (SqlCeDataReader reader = command.ExecuteReader())
                    {
                        return CreateList(reader);
                    }
                }
            }
            finally
            {
                CeService.CloseConnection(connection);
            }
        }

        /// <summary>Get List of models</summary>
        /// <returns>A list of model objects</returns>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        public static List<ModelLightDTO> GetList()
        {
            // Returns every row of the Model table, sorted by name in ascending order.
            SqlCeConnection connection = CeService.GetConnection();

            try
            {
                if (connection != null)
                {
                    CeService.OpenConnection(connection);
                }
                else
                {
                    throw new InvalidConnectionException();
                }

                using (SqlCeCommand command = connection.CreateCommand())
                {
                    command.CommandType = CommandType.Text;

                    command.CommandText = string.Format(@"SELECT {0} FROM Model ORDER BY Name", sm_columns);

                    // using automatically disposes the SqlCeDataReader
                    using (SqlCeDataReader reader = command.ExecuteReader())
                    {
                        return CreateList(reader);
                    }
                }
            }
            finally
            {
                CeService.CloseConnection(connection);
            }
        }

        /// <summary>Get List of models by name, description or keywords</summary>
        /// <param name="search">search text</param>
        /// <returns>A list of model objects</returns>
        public static List<ModelLightDTO> GetListByNameOrDescription(string search)
        {
            // Text made only of whitespace trims to empty and returns an empty list without
            // opening a connection.
            search = search.Trim();

            if (string.IsNullOrEmpty(search))
            {
                return new List<ModelLightDTO>();
            }

            // The same formatted text is then bound to all three LIKE parameters.
            search = FormatSearchString(search);

            SqlCeConnection connection = CeService.GetConnection();

            try
            {
                if (connection != null)
                {
                    CeService.OpenConnection(connection);
                }
                else
                {
                    throw new InvalidConnectionException();
                }

                using (SqlCeCommand command = connection.CreateCommand())
                {
                    command.CommandType = CommandType.Text;

                    // COALESCE turns a null Description or Keywords into an empty string before
                    // the LIKE, so rows with those columns empty can still match on Name.
                    command.CommandText = string.Format(@"
SELECT {0}
FROM Model
WHERE (
	Name LIKE @name
	OR 
	COALESCE(Description, '') LIKE @description
	OR
	COALESCE(Keywords, '') LIKE @keywords)
ORDER BY Name", sm_columns);

                    command.Parameters.Add(CeService.CreateParameter("Name", "@name", search, false));
                    command.Parameters.Add(CeService.CreateParameter("Description", "@description", search, false));
                    command.Parameters.Add(CeService.CreateParameter("Keywords", "@keywords", search, false));

                    using (SqlCeDataReader reader = command.ExecuteReader())
                    {
                        return CreateList(reader);
                    }
                }
            }
            finally
            {
                CeService.CloseConnection(connection);
            }
        }

        /// <summary>Saves a model object to the database.</summary>
        /// <exception cref="InvalidConnectionException">Will throw an exception if database connection is null</exception>
        protected override void InnerSave()
        {
            // Returning here leaves IsDirty set, so the pending changes can still be written when
            // AutoSave is turned back on.
            if (!AutoSave)
            {
                return;
            }

            SqlCeConnection connection = CeService.GetConnection();

            try
            {
                if (connection != null)
                {
                    // open db connection
                    CeService.OpenConnection(connection);
                }
                else
                {
                    throw new InvalidConnectionException();
                }

                // The connection is opened even when nothing is dirty. ModifyDate is set before
                // Update so the new time is written. IsDirty is cleared only after Update
                // succeeds, so a failed UPDATE leaves the object dirty.
                if (IsDirty)
                {
                    // save, write to database
                    ModifyDate = DateTime.Now;
                    Update(connection);
                    IsDirty = false;
                }
            }
            catch (SqlCeException)
            {
                // Rethrowing keeps the original stack trace, and the finally block still closes
                // the connection.
                throw;
            }
            finally
            {
                CeService.CloseConnection(connection);
            }
        }

        #region IComparable<ModelLightDTO> Members

        /// <summary>Compare objects for sorting</summary>
        /// <param name="other">model object to compare this object to</param>
        /// <returns>-1 this object is less than other. 1 This object is greater. 0 it is equal.</returns>
        public int CompareTo(ModelLightDTO other)
        {
            // Models sort by name using string.CompareTo. A null other gives 1, so null entries
            // sort before real models.
            if (other != null)
            {
                return NameInner.CompareTo(other.NameInner);
            }

            return 1;
        }

        #endregion IComparable<ModelLightDTO> Members

        #endregion Public methods

        #region Helper Methods

        /// <summary>Gets a model data</summary>
        /// <param name="id">model id</param>
        /// <returns>Data record</returns>
        private static IDataRecord GetRecord(Guid id)
        {
            // The connection is not closed in this method. Because the reader is opened with
            // CloseConnection, disposing the returned reader, as the private constructor does,
            // also closes the connection.
            SqlCeConnection connection = CeService.GetConnection();

            if (connection != null)
            {
                CeService.OpenConnection(connection);
            }
            else
            {
                throw new InvalidConnectionException();
            }

            using (SqlCeCommand command = connection.CreateCommand())
            {
                command.CommandType = CommandType.Text;

                command.CommandText = string.Format(@"SELECT {0} FROM [Model] WHERE ([ModelId] = @id)",
                                                    sm_columns);

                command.Parameters.Add(CeService.CreateParameter("id", "@id", id, false));

                // SingleRow asks for at most one row, and CloseConnection ties the connection's
                // lifetime to the reader's.
                SqlCeDataReader reader = command.ExecuteReader(CommandBehavior.SingleRow | CommandBehavior.CloseConnection);
                // The loop body returns on its first pass, so this works as an if: the reader
                // comes back positioned on the matching row.
                while (reader.Read())
                {
                    return reader;
                }

                // no match found, return null
                reader.Dispose();
                return null;
            }
        }

        /// <summary>Update data to ModelTable</summary>
        /// <param name="connection">SqlCeConnection object</param>
        private void Update(SqlCeConnection connection)
        {
            // Uses the caller's already open connection and neither opens nor closes it; InnerSave
            // owns it.
            using (SqlCeCommand command = connection.CreateCommand())
            {
                command.CommandType = CommandType.Text;

                // CreateDate and ModelVersion are read by the SELECTs but never written here, so
                // an update leaves them unchanged.
                command.CommandText = @"
UPDATE Model SET
	[Creator] = @creator
	,[Name] = @name
	,[Description] = @description
	,[ModelCategoryId] = @modelCategoryId
	,[IsFavorite] = @isFavorite
	,[Rating] = @rating
	,[LicenseId] = @licenseId
	,[PropertyFlag] = @propertyFlag
	,[Keywords] = @keywords
	,[ModifyDate] = @modifyDate
WHERE (ModelId = @id)";

                command.Parameters.Add(CeService.CreateParameter("ModelId", "@id", Id, false));
                command.Parameters.Add(CeService.CreateParameter("Creator", "@creator", Creator, false));
                command.Parameters.Add(CeService.CreateParameter("Name", "@name", Name, false));
                command.Parameters.Add(CeService.CreateParameter("Description", "@description", Description, true));

                command.Parameters.Add(CeService.CreateParameter("ModelCategoryId", "@modelCategoryId", CategoryId, true));

                command.Parameters.Add(CeService.CreateParameter("IsFavorite", "@isFavorite", IsFavorite, false));
                command.Parameters.Add(CeService.CreateParameter("Rating", "@rating", Rating, false));

                command.Parameters.Add(CeService.CreateParameter("LicenseId", "@licenseId", LicenseId, true));

                command.Parameters.Add(CeService.CreateParameter("PropertyFlag", "@propertyFlag", PropertyFlag, false));

                // Keywords are stored as the single string from KeywordsAsString, which is the
                // column the text search matches with LIKE.
                command.Parameters.Add(CeService.CreateParameter("Keywords", "@keywords", KeywordsAsString, false));

                command.Parameters.Add(CeService.CreateParameter("ModifyDate", "@modifyDate", ModifyDate, false));

                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Rows keep the query's order, and list.Contains uses the type's Equals, so a row equal to
        /// one already in the list is dropped.
        /// </summary>
        private static List<ModelLightDTO> CreateList(SqlCeDataReader reader)
        {
            List<ModelLightDTO> list = new List<ModelLightDTO>();
            ModelLightDTO model = null;
            while (reader.Read())
            {
                // Passing false keeps the constructor from disposing the shared reader, which
                // still has rows to read and is disposed by the caller's using block.
                model = new ModelLightDTO(reader, false);
                if (!list.Contains(model))
                {
                    list.Add(model);
                }
            }

            return list;
        }
        #endregion Helper Methods
    }
}
