-- Models and components database 1.1.1.0: the tables the data layer reads and writes.
-- Ids are uniqueidentifier; a Guid written here as a literal is given in the byte order in which
-- the database stores Guid parameters (X'...', the bytes of Guid.ToByteArray).
CREATE TABLE [ResourceType]
(
	[ResourceTypeId] int NOT NULL PRIMARY KEY
	,[Name] nvarchar(100) NOT NULL
)
GO
INSERT INTO [ResourceType] ([ResourceTypeId], [Name]) VALUES (1, 'Small Icon')
GO
INSERT INTO [ResourceType] ([ResourceTypeId], [Name]) VALUES (2, 'Large Icon')
GO
INSERT INTO [ResourceType] ([ResourceTypeId], [Name]) VALUES (3, 'Large Icon Transparency')
GO
INSERT INTO [ResourceType] ([ResourceTypeId], [Name]) VALUES (4, 'Component Icon')
GO
INSERT INTO [ResourceType] ([ResourceTypeId], [Name]) VALUES (5, 'Component Logo')
GO
INSERT INTO [ResourceType] ([ResourceTypeId], [Name]) VALUES (6, 'Component SWF')
GO
INSERT INTO [ResourceType] ([ResourceTypeId], [Name]) VALUES (7, 'Default Resource')
GO
INSERT INTO [ResourceType] ([ResourceTypeId], [Name]) VALUES (8, 'Model Resource')
GO
INSERT INTO [ResourceType] ([ResourceTypeId], [Name]) VALUES (9, 'Effect Small Icon')
GO
INSERT INTO [ResourceType] ([ResourceTypeId], [Name]) VALUES (10, 'Effect Logo')
GO
INSERT INTO [ResourceType] ([ResourceTypeId], [Name]) VALUES (11, 'Effect SWF')
GO
INSERT INTO [ResourceType] ([ResourceTypeId], [Name]) VALUES (12, 'Effect Default Resource')
GO
CREATE TABLE [Resource]
(
	[ResourceId] uniqueidentifier NOT NULL PRIMARY KEY
	,[ResourceTypeId] int NOT NULL
	,[Path] nvarchar(4000) NOT NULL
	,[LinkToOriginalIfAvailable] bit NOT NULL DEFAULT 0
	,[Resource] image NOT NULL
	,[PropertyFlag] int NOT NULL DEFAULT 0
)
GO
CREATE TABLE [Licence]
(
	[LicenceId] uniqueidentifier NOT NULL PRIMARY KEY
)
GO
CREATE TABLE [ComponentCategory]
(
	[ComponentCategoryId] uniqueidentifier NOT NULL PRIMARY KEY
	,[ParentId] uniqueidentifier NULL
	,[Name] nvarchar(255) NOT NULL
	,[Description] ntext NULL
	,[DisplayOrder] int NULL
	,[PropertyFlag] int NOT NULL DEFAULT 0
)
GO
CREATE TABLE [EffectCategory]
(
	[EffectCategoryId] uniqueidentifier NOT NULL PRIMARY KEY
	,[ParentId] uniqueidentifier NULL
	,[Name] nvarchar(255) NOT NULL
	,[Description] ntext NULL
	,[DisplayOrder] int NULL
	,[PropertyFlag] int NOT NULL DEFAULT 0
)
GO
CREATE TABLE [ModelCategory]
(
	[ModelCategoryId] uniqueidentifier NOT NULL PRIMARY KEY
	,[ParentId] uniqueidentifier NULL
	,[Name] nvarchar(255) NOT NULL
	,[Description] ntext NULL
	,[DisplayOrder] int NULL
	,[PropertyFlag] int NOT NULL DEFAULT 0
)
GO
CREATE TABLE [Component]
(
	[ComponentId] uniqueidentifier NOT NULL PRIMARY KEY
	,[Author] nvarchar(255) NOT NULL
	,[Description] ntext NULL
	,[Name] nvarchar(255) NOT NULL
	,[Path] nvarchar(1000) NOT NULL
	,[Label] nvarchar(255) NOT NULL
	,[ControlXML] ntext NOT NULL
	,[ComponentCategoryId] uniqueidentifier NULL
	,[LicenseId] uniqueidentifier NULL
	,[PropertyFlag] int NOT NULL DEFAULT 0
	,[SwfApiVersion] nvarchar(20) NOT NULL
	,[ComponentVersion] nvarchar(20) NOT NULL
	,[CreateDate] datetime NOT NULL
	,[ModifyDate] datetime NOT NULL
)
GO
CREATE TABLE [Effect]
(
	[EffectId] uniqueidentifier NOT NULL PRIMARY KEY
	,[Author] nvarchar(255) NOT NULL
	,[Description] ntext NULL
	,[Name] nvarchar(255) NOT NULL
	,[Path] nvarchar(1000) NOT NULL
	,[Label] nvarchar(255) NOT NULL
	,[ControlXML] ntext NOT NULL
	,[EffectCategoryId] uniqueidentifier NULL
	,[LicenseId] uniqueidentifier NULL
	,[PropertyFlag] int NOT NULL DEFAULT 0
	,[SwfApiVersion] nvarchar(20) NOT NULL
	,[EffectVersion] nvarchar(20) NOT NULL
	,[CreateDate] datetime NOT NULL
	,[ModifyDate] datetime NOT NULL
)
GO
CREATE TABLE [Model]
(
	[ModelId] uniqueidentifier NOT NULL PRIMARY KEY
	,[Creator] nvarchar(255) NOT NULL
	,[Name] nvarchar(255) NOT NULL
	,[Description] ntext NULL
	,[PageXML] ntext NOT NULL
	,[ModelCategoryId] uniqueidentifier NULL
	,[LicenseId] uniqueidentifier NULL
	,[Rating] int NOT NULL DEFAULT 0
	,[IsFavorite] bit NOT NULL DEFAULT 0
	,[PropertyFlag] int NOT NULL DEFAULT 0
	,[ModelVersion] nvarchar(20) NOT NULL
	,[Keywords] ntext NULL
	,[CreateDate] datetime NOT NULL
	,[ModifyDate] datetime NOT NULL
)
GO
CREATE TABLE [ModelResource]
(
	[ModelId] uniqueidentifier NOT NULL
	,[ResourceId] uniqueidentifier NOT NULL
	,PRIMARY KEY ([ModelId], [ResourceId])
)
GO
CREATE TABLE [ModelComponent]
(
	[ModelId] uniqueidentifier NOT NULL
	,[ComponentId] uniqueidentifier NOT NULL
	,PRIMARY KEY ([ModelId], [ComponentId])
)
GO
CREATE TABLE [ModelEffect]
(
	[ModelId] uniqueidentifier NOT NULL
	,[EffectId] uniqueidentifier NOT NULL
	,PRIMARY KEY ([ModelId], [EffectId])
)
GO
CREATE TABLE [ComponentResource]
(
	[ComponentId] uniqueidentifier NOT NULL
	,[ResourceId] uniqueidentifier NOT NULL
	,PRIMARY KEY ([ComponentId], [ResourceId])
)
GO
CREATE TABLE [EffectResource]
(
	[EffectId] uniqueidentifier NOT NULL
	,[ResourceId] uniqueidentifier NOT NULL
	,PRIMARY KEY ([EffectId], [ResourceId])
)
GO
-- The default component categories (DefaultCategoryManager); immutable (1).
INSERT INTO [ComponentCategory] ([ComponentCategoryId], [ParentId], [Name], [Description], [DisplayOrder], [PropertyFlag]) VALUES (X'44DD3C58BB81654FB6081DD4974D0AA6', NULL, 'Basic', NULL, 1, 1)
GO
INSERT INTO [ComponentCategory] ([ComponentCategoryId], [ParentId], [Name], [Description], [DisplayOrder], [PropertyFlag]) VALUES (X'1612DF719690FC49B8E48677D167454D', NULL, 'Shapes', NULL, 2, 1)
GO
INSERT INTO [ComponentCategory] ([ComponentCategoryId], [ParentId], [Name], [Description], [DisplayOrder], [PropertyFlag]) VALUES (X'BEFE02A9739F7E4B8C94F4ACA6AD941B', NULL, 'Buttons', NULL, 3, 1)
GO
INSERT INTO [ComponentCategory] ([ComponentCategoryId], [ParentId], [Name], [Description], [DisplayOrder], [PropertyFlag]) VALUES (X'4CF37A0B03C34F4594E9A005D53A2DA7', NULL, 'Charts', NULL, 4, 1)
GO
INSERT INTO [ComponentCategory] ([ComponentCategoryId], [ParentId], [Name], [Description], [DisplayOrder], [PropertyFlag]) VALUES (X'76BB50B00A092E4D9D4D219369CE89D6', NULL, 'Text Widgets', NULL, 5, 1)
GO
INSERT INTO [ComponentCategory] ([ComponentCategoryId], [ParentId], [Name], [Description], [DisplayOrder], [PropertyFlag]) VALUES (X'2B72EC9055BD2B4DBE0888C05CCADBFB', NULL, 'Surveys', NULL, 6, 1)
GO
INSERT INTO [ComponentCategory] ([ComponentCategoryId], [ParentId], [Name], [Description], [DisplayOrder], [PropertyFlag]) VALUES (X'7AE1FBD35406A84AB722FE412B8BE3F5', NULL, 'Interactive', NULL, 7, 1)
GO
INSERT INTO [ComponentCategory] ([ComponentCategoryId], [ParentId], [Name], [Description], [DisplayOrder], [PropertyFlag]) VALUES (X'9E8E9FBDE78FAE4DB1E0FC36DA5EF211', NULL, 'Assessment', NULL, 8, 1)
GO
INSERT INTO [ComponentCategory] ([ComponentCategoryId], [ParentId], [Name], [Description], [DisplayOrder], [PropertyFlag]) VALUES (X'AD1828E473DF804898279DBA45B8A9C9', NULL, 'Dynamic Data', NULL, 9, 1)
GO
INSERT INTO [ComponentCategory] ([ComponentCategoryId], [ParentId], [Name], [Description], [DisplayOrder], [PropertyFlag]) VALUES (X'B68BABEBFE08C74CA5973A8CD88C5937', NULL, 'Effects', NULL, 10, 1)
GO
INSERT INTO [ComponentCategory] ([ComponentCategoryId], [ParentId], [Name], [Description], [DisplayOrder], [PropertyFlag]) VALUES (X'542C262B99A3574BA61F8FFBDCCF70BC', NULL, 'Call To Action', NULL, 11, 1)
GO
INSERT INTO [ComponentCategory] ([ComponentCategoryId], [ParentId], [Name], [Description], [DisplayOrder], [PropertyFlag]) VALUES (X'1C8314E264A8C745805A0973762A6022', NULL, 'Forms', NULL, 12, 1)
GO
-- The general model category (DomainConstants.GeneralModelCategoryId); immutable and default (3).
INSERT INTO [ModelCategory] ([ModelCategoryId], [ParentId], [Name], [Description], [DisplayOrder], [PropertyFlag]) VALUES (X'B7C9ED1C201CDE4684A200C73325EC76', NULL, 'General', NULL, 1, 3)
GO
