-- Story database step to version 2.0.0.0: binaries leave the database. From 2.0 on a story keeps
-- its media and components in the .fly package, so the serialized components (read by
-- StoryData.GetLegacyComponents) and the bytes of each binary (StoryData.GetBinaryDataFromBinaryRow)
-- are dropped once they have been taken out.
DROP TABLE [Component]
GO
ALTER TABLE [Binary] DROP COLUMN [data]
GO
