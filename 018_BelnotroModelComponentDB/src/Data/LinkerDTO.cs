/*
 * Keeps four two-column link tables in a SQL Server Compact database, each pairing a model,
 * component or effect id with a resource or component id. Each public Save method goes through
 * Save, which first runs an existence query on the command's connection and inserts only when no
 * matching row is found, so saving the same pair again adds no second row. The Delete methods
 * remove either every row for one id or one exact pair. Every write reuses the caller's command,
 * clearing its parameters and replacing its text, so whatever that command held before is lost.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;

namespace Belnotro.ModelComponentDB.Data 
{
    internal static class LinkerDTO
    {
        /// <summary>
        /// Table and column names are put into the SQL text with string.Format rather than as
        /// parameters, so these constants are the identifiers that the public methods below pass
        /// in.
        /// </summary>
        private static class LinkerTable
        {
            public const string MODEL_RESOURCE = "ModelResource";
            public const string MODEL_COMPONENT = "ModelComponent";
            public const string COMPONENT_RESOURCE = "ComponentResource";
            public const string EFFECT_RESOURCE = "EffectResource";

            #region Column Names
            public const string MODEL_ID_COL_NAME = "ModelId";
            public const string RESOURCE_ID_COL_NAME = "ResourceId";
            public const string COMPONENT_ID_COL_NAME = "ComponentId";
            public const string EFFECT_ID_COL_NAME = "EffectId";
            #endregion
        }
    
        /// <summary>
        /// Each Save wrapper fixes which table and which column order is used; the first column
        /// name always goes with the first id.
        /// </summary>
        internal static void SaveModelResource(SqlCeCommand command, Guid modelId, Guid resourceId)
        {
            Save(command, LinkerTable.MODEL_RESOURCE,
                LinkerTable.MODEL_ID_COL_NAME, modelId,
                LinkerTable.RESOURCE_ID_COL_NAME, resourceId);
        }

        internal static void SaveModelComponent(SqlCeCommand command, Guid modelId, Guid componentId)
        {
            Save(command, LinkerTable.MODEL_COMPONENT,
                LinkerTable.MODEL_ID_COL_NAME, modelId,
                LinkerTable.COMPONENT_ID_COL_NAME, componentId);
        }

        internal static void SaveComponentResource(SqlCeCommand command, Guid componentId, Guid resourceId)
        {
            Save(command, LinkerTable.COMPONENT_RESOURCE,
                LinkerTable.COMPONENT_ID_COL_NAME, componentId,
                LinkerTable.RESOURCE_ID_COL_NAME, resourceId);
        }

        internal static void SaveEffectResource(SqlCeCommand command, Guid effectId, Guid resourceId)
        {
            Save(command, LinkerTable.EFFECT_RESOURCE,
                LinkerTable.EFFECT_ID_COL_NAME, effectId,
                LinkerTable.RESOURCE_ID_COL_NAME, resourceId);
        }

        /// <summary>
        /// Passes only one id, so the single-id Delete overload removes every resource link of this
        /// model, whatever its resource id.
        /// </summary>
        internal static void DeleteModelResourceByModel(SqlCeCommand command, Guid modelId)
        {
            Delete(command, LinkerTable.MODEL_RESOURCE,
                LinkerTable.MODEL_ID_COL_NAME, modelId);
        }

        internal static void DeleteModelResource(SqlCeCommand command, Guid modelId,
            Guid resourceId)
        {
            Delete(command, LinkerTable.MODEL_RESOURCE,
                LinkerTable.MODEL_ID_COL_NAME, modelId,
                LinkerTable.RESOURCE_ID_COL_NAME, resourceId);
        }

        internal static void DeleteModelComponentByModel(SqlCeCommand command, Guid modelId)
        {
            Delete(command, LinkerTable.MODEL_COMPONENT,
                LinkerTable.MODEL_ID_COL_NAME, modelId);
        }

        internal static void DeleteModelComponent(SqlCeCommand command, Guid modelId,
            Guid componentId)
        {
            Delete(command, LinkerTable.MODEL_COMPONENT,
                LinkerTable.MODEL_ID_COL_NAME, modelId,
                LinkerTable.COMPONENT_ID_COL_NAME, componentId);
        }

        internal static void DeleteComponentResourceByComponent(SqlCeCommand command, 
            Guid componentId)
        {
            Delete(command, LinkerTable.COMPONENT_RESOURCE,
                LinkerTable.COMPONENT_ID_COL_NAME, componentId);
        }

        internal static void DeleteComponentResource(SqlCeCommand command, Guid componentId,
            Guid resourceId)
        {
            Delete(command, LinkerTable.COMPONENT_RESOURCE,
                LinkerTable.COMPONENT_ID_COL_NAME, componentId,
                LinkerTable.RESOURCE_ID_COL_NAME, resourceId);
        }

        internal static void DeleteEffectResourceByEffect(SqlCeCommand command, 
            Guid effectId)
        {
            Delete(command, LinkerTable.EFFECT_RESOURCE,
                LinkerTable.EFFECT_ID_COL_NAME, effectId);
        }

        internal static void DeleteEffectResource(SqlCeCommand command, Guid effectId,
            Guid resourceId)
        {
            Delete(command, LinkerTable.EFFECT_RESOURCE,
                LinkerTable.EFFECT_ID_COL_NAME, effectId,
                LinkerTable.RESOURCE_ID_COL_NAME, resourceId);
        }
        #region Helper Methods
        /// <summary>
        /// A check followed by an insert: DoesExists and Insert run as two separate statements.
        /// </summary>
        private static void Save(SqlCeCommand command, string tableName, string linkIdOneName, 
            Guid linkOneId, string linkIdTwoName, Guid linkTwoId)
        {
            // DoesExists builds its own command from the connection, so the caller's command text
            // and parameters are untouched until Insert replaces them.
            if (!DoesExists(command.Connection, tableName, linkIdOneName, linkOneId, linkIdTwoName, linkTwoId))
            {
                Insert(command, tableName, linkIdOneName, linkOneId, linkIdTwoName, linkTwoId);
            }
        }

        private static void Insert(SqlCeCommand command, string tableName, string linkIdOneName,
            Guid linkOneId, string linkIdTwoName, Guid linkTwoId)
        {
            // The command may still hold parameters from an earlier call; without clearing, a
            // second @linkOneVal would be added to the collection.
            command.Parameters.Clear();

            command.CommandText = string.Format(@"INSERT INTO {0}({1}, {2})
                                    VALUES(@linkOneVal, @linkTwoVal)", tableName,
                                    linkIdOneName,
                                    linkIdTwoName);

            // Only the id values travel as parameters, while the column and table names were
            // already written into the SQL text.
            command.Parameters.Add(CeService.CreateParameter(linkIdOneName, "@linkOneVal", linkOneId, false));
            command.Parameters.Add(CeService.CreateParameter(linkIdTwoName, "@linkTwoVal", linkTwoId, false));

            command.ExecuteNonQuery();
        }

        private static void Delete(SqlCeCommand command, string tableName, string linkName,
            Guid linkId)
        {
            // Passing Guid.Empty makes the six-argument overload skip the second condition, so the
            // empty column name never reaches the SQL.
            Delete(command, tableName, linkName, linkId, string.Empty, Guid.Empty);
        }
        /// <summary>
        /// A Guid.Empty second id is treated as absent, so a pair delete called with an empty
        /// second id removes every row matching the first id alone.
        /// </summary>
        private static void Delete(SqlCeCommand command, string tableName, string linkOneName,
            Guid linkOneId, string linkIdTwoName, Guid linkTwoId)
        {
            command.Parameters.Clear();

            string linkTwoClause = string.Empty;

            // Example: DeleteModelResourceByModel produces DELETE FROM ModelResource WHERE
            // (ModelId = @linkOneVal ), while DeleteModelResource adds AND ResourceId =
            // @linkTwoVal inside the parentheses.
            if (linkTwoId != Guid.Empty)
            {
                linkTwoClause = string.Format(@"AND {0} = @linkTwoVal", linkIdTwoName);
                command.Parameters.Add(CeService.CreateParameter(linkIdTwoName, "@linkTwoVal", linkTwoId, false));
            }

            command.CommandText = string.Format
                                        (@"DELETE FROM {0} WHERE     
                                                  ({1} = @linkOneVal {2})", tableName, linkOneName, linkTwoClause);

            // Parameters are matched by name, so adding @linkOneVal after @linkTwoVal does not
            // change which value binds where.
            command.Parameters.Add(CeService.CreateParameter(linkOneName, "@linkOneVal", linkOneId, false)); 

            command.ExecuteNonQuery();
        }

        private static bool DoesExists(SqlCeConnection connection, string tableName, string linkIdOneName,
            Guid linkOneId, string linkIdTwoName, Guid linkTwoId)
        {
            // The using block disposes this temporary command after the query; the connection
            // itself stays open for the caller.
            using (SqlCeCommand command = connection.CreateCommand())
            {
                command.CommandType = CommandType.Text;
                command.CommandText = string.Format(@"SELECT {0}, {1} FROM {2} 
                                                      WHERE {0} = @linkOneVal AND {1} = @linkTwoVal",
                                                      linkIdOneName, linkIdTwoName, tableName);

                command.Parameters.Add(CeService.CreateParameter(linkIdOneName, "@linkOneVal", linkOneId, false));
                command.Parameters.Add(CeService.CreateParameter(linkIdTwoName, "@linkTwoVal", linkTwoId, false));

                using (SqlCeDataReader dr = command.ExecuteReader())
                {
                    // Read returns true as soon as one matching row exists; the selected column
                    // values are never read, only whether a row came back.
                    bool retVal = dr.Read();
                    dr.Close();

                    return retVal;
                }
            }
        }
        #endregion
    }
}
