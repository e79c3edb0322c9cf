-- Creates a new story database at version 2.1.0.0 (DatabaseInformation.CurrentVersion).
-- Ids are given by the StoryDataSet (its id columns count up from 1 past the highest id filled).
CREATE TABLE [DatabaseInformation] (
	[Id] int NOT NULL PRIMARY KEY,
	[Version] nvarchar(20) NOT NULL,
	[UpdateInProcess] bit NOT NULL DEFAULT 0
)
GO
INSERT INTO [DatabaseInformation] ([Id], [Version], [UpdateInProcess]) VALUES (1, '2.1.0.0', 0)
GO
CREATE TABLE [Node] (
	[id] int NOT NULL PRIMARY KEY,
	[node_type_id] int NOT NULL,
	[parent_id] int NULL,
	[is_root] bit NOT NULL,
	[display_order] tinyint NOT NULL,
	[x] int NOT NULL,
	[y] int NOT NULL,
	[create_date] datetime NOT NULL,
	[modify_date] datetime NOT NULL
)
GO
CREATE TABLE [Measure] (
	[id] int NOT NULL PRIMARY KEY,
	[node_id] int NOT NULL,
	[alias] nvarchar(50) NOT NULL,
	[audio] nvarchar(255) NULL,
	[image] image NULL,
	[transparency] image NULL,
	[production_notes] ntext NULL,
	[timing] tinyint NOT NULL,
	[xml] ntext NULL,
	[page_model_id] uniqueidentifier NOT NULL,
	[create_date] datetime NOT NULL,
	[modify_date] datetime NOT NULL
)
GO
CREATE TABLE [Sequence] (
	[id] int NOT NULL PRIMARY KEY,
	[node_id] int NOT NULL,
	[IsExpanded] bit NOT NULL,
	[name] nvarchar(255) NOT NULL,
	[description] ntext NOT NULL,
	[create_date] datetime NOT NULL,
	[modify_date] datetime NOT NULL
)
GO
CREATE TABLE [EdgeType] (
	[id] int NOT NULL PRIMARY KEY,
	[name] nvarchar(50) NOT NULL
)
GO
INSERT INTO [EdgeType] ([id], [name]) VALUES (1, 'Normal')
GO
INSERT INTO [EdgeType] ([id], [name]) VALUES (2, 'NextEdge')
GO
INSERT INTO [EdgeType] ([id], [name]) VALUES (3, 'Link')
GO
INSERT INTO [EdgeType] ([id], [name]) VALUES (4, 'Transfer')
GO
CREATE TABLE [Edge] (
	[id] int NOT NULL PRIMARY KEY,
	[node_id] int NOT NULL,
	[connect_id] int NULL,
	[edge_type_id] int NULL,
	[edge_rule] int NULL,
	[alias] nvarchar(255) NOT NULL,
	[create_date] datetime NOT NULL,
	[modify_date] datetime NOT NULL
)
GO
CREATE TABLE [Attribute] (
	[id] int NOT NULL PRIMARY KEY,
	[name] nvarchar(100) NOT NULL,
	[association] nvarchar(50) NULL,
	[type] nvarchar(50) NULL,
	[defaultvalue] nvarchar(255) NULL,
	[description] ntext NULL,
	[question] ntext NULL,
	[values] ntext NULL,
	[visible] bit NOT NULL,
	[output] bit NOT NULL
)
GO
-- The options a story keeps as attributes: the publish settings and story properties (on the
-- story, object 1) and the page properties. Two-value ones hold their "on" value first.
INSERT INTO [Attribute] ([id], [name], [association], [type], [defaultvalue], [values], [visible], [output]) VALUES (1, 'ScaleImages', 'STORY', 'BOOLEAN', 'False', 'True,False', 0, 1)
GO
INSERT INTO [Attribute] ([id], [name], [association], [type], [defaultvalue], [values], [visible], [output]) VALUES (2, 'CompressImages', 'STORY', 'BOOLEAN', 'False', 'True,False', 0, 1)
GO
INSERT INTO [Attribute] ([id], [name], [association], [type], [defaultvalue], [values], [visible], [output]) VALUES (3, 'CompressImagesQuality', 'STORY', 'STRING', '80', NULL, 0, 1)
GO
INSERT INTO [Attribute] ([id], [name], [association], [type], [defaultvalue], [values], [visible], [output]) VALUES (4, 'ShareMenu', 'STORY', 'BOOLEAN', 'True', 'True,False', 0, 1)
GO
INSERT INTO [Attribute] ([id], [name], [association], [type], [defaultvalue], [values], [visible], [output]) VALUES (5, 'Branding', 'STORY', 'BOOLEAN', 'True', 'True,False', 0, 1)
GO
INSERT INTO [Attribute] ([id], [name], [association], [type], [defaultvalue], [values], [visible], [output]) VALUES (6, 'WEB_AspectRatio', 'STORY', 'STRING', '4:3', NULL, 0, 1)
GO
INSERT INTO [Attribute] ([id], [name], [association], [type], [defaultvalue], [values], [visible], [output]) VALUES (7, 'WEB_Resolution', 'STORY', 'STRING', '1024x768', NULL, 0, 1)
GO
INSERT INTO [Attribute] ([id], [name], [association], [type], [defaultvalue], [values], [visible], [output]) VALUES (8, 'WEB_Popup', 'STORY', 'BOOLEAN', 'True', 'True,False', 0, 1)
GO
INSERT INTO [Attribute] ([id], [name], [association], [type], [defaultvalue], [values], [visible], [output]) VALUES (9, 'ELC_AspectRatio', 'STORY', 'STRING', '4:3', NULL, 0, 1)
GO
INSERT INTO [Attribute] ([id], [name], [association], [type], [defaultvalue], [values], [visible], [output]) VALUES (10, 'ELC_Resolution', 'STORY', 'STRING', '1024x768', NULL, 0, 1)
GO
INSERT INTO [Attribute] ([id], [name], [association], [type], [defaultvalue], [values], [visible], [output]) VALUES (11, 'ELC_Popup', 'STORY', 'BOOLEAN', 'True', 'True,False', 0, 1)
GO
INSERT INTO [Attribute] ([id], [name], [association], [type], [defaultvalue], [values], [visible], [output]) VALUES (12, 'FSP_SingleFile', 'STORY', 'BOOLEAN', 'True', 'True,False', 0, 1)
GO
INSERT INTO [Attribute] ([id], [name], [association], [type], [defaultvalue], [values], [visible], [output]) VALUES (13, 'MOV_Type', 'STORY', 'ARRAY', 'FLV', 'FLV,MP4,MPG', 0, 1)
GO
INSERT INTO [Attribute] ([id], [name], [association], [type], [defaultvalue], [values], [visible], [output]) VALUES (14, 'MOV_Resolution', 'STORY', 'ARRAY', '320x240', '320x240,480x360,640x480', 0, 1)
GO
INSERT INTO [Attribute] ([id], [name], [association], [type], [defaultvalue], [values], [visible], [output]) VALUES (15, 'MOV_FPS', 'STORY', 'STRING', '25', NULL, 0, 1)
GO
INSERT INTO [Attribute] ([id], [name], [association], [type], [defaultvalue], [values], [visible], [output]) VALUES (16, 'MOV_PageTime', 'STORY', 'STRING', '5', NULL, 0, 1)
GO
INSERT INTO [Attribute] ([id], [name], [association], [type], [defaultvalue], [values], [visible], [output]) VALUES (17, 'MOV_TransitionType', 'STORY', 'ARRAY', 'None', 'None,Random,Fade,FadeScale,PageTurn', 0, 1)
GO
INSERT INTO [Attribute] ([id], [name], [association], [type], [defaultvalue], [values], [visible], [output]) VALUES (18, 'MOV_TransitionDuration', 'STORY', 'STRING', '1', NULL, 0, 1)
GO
INSERT INTO [Attribute] ([id], [name], [association], [type], [defaultvalue], [values], [visible], [output]) VALUES (19, 'MOV_TransitionDirection', 'STORY', 'ARRAY', 'Random', 'Random,Left,Right,Up,Down', 0, 1)
GO
INSERT INTO [Attribute] ([id], [name], [association], [type], [defaultvalue], [values], [visible], [output]) VALUES (20, 'YouTube_PageTime', 'STORY', 'STRING', '5', NULL, 0, 1)
GO
INSERT INTO [Attribute] ([id], [name], [association], [type], [defaultvalue], [values], [visible], [output]) VALUES (21, 'YouTube_TransitionType', 'STORY', 'ARRAY', 'None', 'None,Random,Fade,FadeScale,PageTurn', 0, 1)
GO
INSERT INTO [Attribute] ([id], [name], [association], [type], [defaultvalue], [values], [visible], [output]) VALUES (22, 'YouTube_TransitionDuration', 'STORY', 'STRING', '1', NULL, 0, 1)
GO
INSERT INTO [Attribute] ([id], [name], [association], [type], [defaultvalue], [values], [visible], [output]) VALUES (23, 'YouTube_TransitionDirection', 'STORY', 'ARRAY', 'Random', 'Random,Left,Right,Up,Down', 0, 1)
GO
INSERT INTO [Attribute] ([id], [name], [association], [type], [defaultvalue], [values], [visible], [output]) VALUES (24, 'ELC_LMSType', 'STORY', 'ARRAY', 'SCORM 1.2', 'SCORM 1.2', 0, 1)
GO
INSERT INTO [Attribute] ([id], [name], [association], [type], [defaultvalue], [values], [visible], [output]) VALUES (25, 'ELC_StatusReporting', 'STORY', 'ARRAY', 'Passed/Failed', 'Passed/Failed,Completed/Incomplete', 0, 1)
GO
INSERT INTO [Attribute] ([id], [name], [association], [type], [defaultvalue], [values], [visible], [output]) VALUES (26, 'ELC_Identifier', 'STORY', 'STRING', '', NULL, 0, 1)
GO
INSERT INTO [Attribute] ([id], [name], [association], [type], [defaultvalue], [values], [visible], [output]) VALUES (27, 'ELC_CompletedBy', 'STORY', 'ARRAY', 'PassingScore', 'PassingScore,PagesVisited', 0, 1)
GO
INSERT INTO [Attribute] ([id], [name], [association], [type], [defaultvalue], [values], [visible], [output]) VALUES (28, 'ELC_PagesVisited', 'STORY', 'STRING', '', NULL, 0, 1)
GO
INSERT INTO [Attribute] ([id], [name], [association], [type], [defaultvalue], [values], [visible], [output]) VALUES (29, 'ELC_PassingScore', 'STORY', 'STRING', '80', NULL, 0, 1)
GO
INSERT INTO [Attribute] ([id], [name], [association], [type], [defaultvalue], [values], [visible], [output]) VALUES (30, 'SHR_Resolution', 'STORY', 'STRING', '800x600', NULL, 0, 1)
GO
INSERT INTO [Attribute] ([id], [name], [association], [type], [defaultvalue], [values], [visible], [output]) VALUES (31, 'WebServices', 'STORY', 'BOOLEAN', 'False', 'True,False', 0, 1)
GO
INSERT INTO [Attribute] ([id], [name], [association], [type], [defaultvalue], [values], [visible], [output]) VALUES (32, 'WebTracker', 'STORY', 'BOOLEAN', 'False', 'True,False', 0, 1)
GO
INSERT INTO [Attribute] ([id], [name], [association], [type], [defaultvalue], [values], [visible], [output]) VALUES (33, 'Loop', 'STORY', 'BOOLEAN', 'False', 'True,False', 0, 1)
GO
INSERT INTO [Attribute] ([id], [name], [association], [type], [defaultvalue], [values], [visible], [output]) VALUES (34, 'BackgroundAudio', 'STORY', 'STRING', '', NULL, 0, 1)
GO
INSERT INTO [Attribute] ([id], [name], [association], [type], [defaultvalue], [values], [visible], [output]) VALUES (35, 'BackgroundAudioLoop', 'STORY', 'BOOLEAN', 'False', 'True,False', 0, 1)
GO
INSERT INTO [Attribute] ([id], [name], [association], [type], [defaultvalue], [values], [visible], [output]) VALUES (36, 'BackgroundAudioVolume', 'STORY', 'STRING', '1', NULL, 0, 1)
GO
INSERT INTO [Attribute] ([id], [name], [association], [type], [defaultvalue], [values], [visible], [output]) VALUES (37, 'AutoAdvance', 'MEASURE', 'BOOLEAN', 'False', 'True,False', 0, 1)
GO
INSERT INTO [Attribute] ([id], [name], [association], [type], [defaultvalue], [values], [visible], [output]) VALUES (38, 'AdvanceDelay', 'MEASURE', 'STRING', '0', NULL, 0, 1)
GO
INSERT INTO [Attribute] ([id], [name], [association], [type], [defaultvalue], [values], [visible], [output]) VALUES (39, 'PageTransition', 'MEASURE', 'STRING', '', NULL, 0, 1)
GO
INSERT INTO [Attribute] ([id], [name], [association], [type], [defaultvalue], [values], [visible], [output]) VALUES (40, 'score', 'OBJECTIVE', 'BOOLEAN', 'True', 'True,False', 0, 1)
GO
INSERT INTO [Attribute] ([id], [name], [association], [type], [defaultvalue], [values], [visible], [output]) VALUES (41, 'status', 'OBJECTIVE', 'BOOLEAN', 'True', 'True,False', 0, 1)
GO
CREATE TABLE [Objective] (
	[id] int NOT NULL PRIMARY KEY,
	[name] nvarchar(255) NOT NULL,
	[description] ntext NOT NULL,
	[min_score] tinyint NOT NULL,
	[max_score] tinyint NOT NULL,
	[create_date] datetime NOT NULL,
	[modify_date] datetime NOT NULL
)
GO
CREATE TABLE [ObjectiveMeasureLink] (
	[id] int NOT NULL PRIMARY KEY,
	[measure_id] int NOT NULL,
	[objective_id] int NOT NULL,
	[weight] tinyint NOT NULL,
	[create_date] datetime NOT NULL,
	[modify_date] datetime NOT NULL
)
GO
CREATE TABLE [AttributeObjectLink] (
	[id] int NOT NULL PRIMARY KEY,
	[attribute_id] int NOT NULL,
	[conditional_operator] nvarchar(10) NULL,
	[relational_operator] nvarchar(10) NOT NULL,
	[val] ntext NOT NULL,
	[project_id] int NULL,
	[node_id] int NULL,
	[objective_id] int NULL,
	[edge_id] int NULL,
	[create_date] datetime NOT NULL,
	[modify_date] datetime NOT NULL
)
GO
CREATE TABLE [EdgeRuleLink] (
	[id] int NOT NULL PRIMARY KEY,
	[edge_rule_id] int NOT NULL,
	[attribute_id] int NOT NULL,
	[conditional_operator] nvarchar(10) NULL,
	[relational_operator] nvarchar(10) NOT NULL,
	[val] ntext NOT NULL,
	[project_id] int NULL,
	[node_id] int NULL,
	[objective_id] int NULL,
	[edge_id] int NULL,
	[eval_order] int NOT NULL,
	[left_parens] int NOT NULL,
	[right_parens] int NOT NULL,
	[create_date] datetime NOT NULL,
	[modify_date] datetime NOT NULL
)
GO
CREATE TABLE [Binary] (
	[id] int NOT NULL PRIMARY KEY,
	[name] nvarchar(255) NOT NULL,
	[description] ntext NULL,
	[create_date] datetime NOT NULL,
	[modify_date] datetime NOT NULL
)
GO
CREATE TABLE [ResourceType] (
	[id] int NOT NULL PRIMARY KEY,
	[name] nvarchar(50) NOT NULL
)
GO
INSERT INTO [ResourceType] ([id], [name]) VALUES (1, 'Runtime')
GO
INSERT INTO [ResourceType] ([id], [name]) VALUES (3, 'Skinning')
GO
CREATE TABLE [Resource] (
	[id] int NOT NULL PRIMARY KEY,
	[measure_id] int NULL,
	[binary_id] int NOT NULL,
	[resource_type_id] int NOT NULL,
	[create_date] datetime NOT NULL,
	[modify_date] datetime NOT NULL
)
GO
CREATE TABLE [GridData] (
	[GridDataId] uniqueidentifier NOT NULL PRIMARY KEY,
	[Data] ntext NULL,
	[CreateDate] datetime NOT NULL,
	[ModifyDate] datetime NOT NULL
)
GO
