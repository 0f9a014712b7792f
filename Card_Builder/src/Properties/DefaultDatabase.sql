-- The template game database: every new game starts as a copy of DefaultDatabase.ppgame,
-- which is made from this text:  sqlite3 DefaultDatabase.ppgame < DefaultDatabase.sql
CREATE TABLE [PPSys_CardTypeTables] ([ID] INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT, [Name] TEXT NOT NULL UNIQUE, [DefaultTemplate] INTEGER, [Order] TEXT);
CREATE TABLE [PPSys_CardTypeRelationships] ([CardTypeTable] INTEGER NOT NULL, [CardTypeField] TEXT NOT NULL, [PairedDataTypeTable] INTEGER NOT NULL);
CREATE TABLE [PPSys_KeyValueTables] ([ID] INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT, [Name] TEXT NOT NULL UNIQUE);
CREATE TABLE [PPSys_Templates] ([ID] INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT, [Name] TEXT NOT NULL UNIQUE, [CardTypeTable] INTEGER NOT NULL, [TemplateData] BLOB);
CREATE TABLE [PPSys_DeckTables] ([ID] INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT, [Name] TEXT NOT NULL UNIQUE);
CREATE TABLE [PPSys_ImageThumbs] ([ID] INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT, [MainImage] BLOB, [Thumbnail] BLOB);
CREATE TABLE [PPSys_MainSettings] ([Key] TEXT NOT NULL PRIMARY KEY, [Value] BLOB);
