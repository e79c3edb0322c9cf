-- The seed database the data layer copies to the user data folder on first use (built into
-- Datasource/FBModelsComponents.sdf). It holds the version row only, at 1.0.0.0; Maintenance adds
-- UpdateInProcess and runs the upgrade scripts (src/SQLCe) from there.
CREATE TABLE [DatabaseInformation]
(
	[Id] int NOT NULL PRIMARY KEY
	,[Version] nvarchar(20) NOT NULL
	,[ApplicationId] uniqueidentifier NULL
);
INSERT INTO [DatabaseInformation] ([Id], [Version], [ApplicationId]) VALUES (1, '1.0.0.0', NULL);
