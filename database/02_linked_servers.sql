-- Stand-ins for the SAP databases that the code reaches through linked servers:
--   sappos.COPABOL.dbo.OITM / OCRD / OACT   (SAP Business One: items, business partners, accounts)
--   POS_SAP.BD_POS_SAP.dbo.OINV             (the staging table the sales interface inserts into)
-- Each is a dbo table of its own catalog (COPABOL, BD_POS_SAP) on the same server; the SQL Server
-- stand-in maps the linked-server four-part names to these tables. The script runs once per catalog
-- that the settings name, so each object is created only when it is missing. Only the columns the
-- code uses are here. Text columns use SQL_Latin1_General_CP1_CI_AI, the collation the SAP joins name.

IF DB_ID('COPABOL') IS NULL CREATE DATABASE COPABOL
GO
USE COPABOL
GO

-- Items.
IF OBJECT_ID('dbo.OITM') IS NULL
CREATE TABLE dbo.OITM (
    [ItemCode] nvarchar(50) COLLATE SQL_Latin1_General_CP1_CI_AI NOT NULL,
    [ItemName] nvarchar(200) COLLATE SQL_Latin1_General_CP1_CI_AI NULL,
    CONSTRAINT [PK_OITM] PRIMARY KEY ([ItemCode])
);
GO

-- Business partners.
IF OBJECT_ID('dbo.OCRD') IS NULL
CREATE TABLE dbo.OCRD (
    [CardCode] nvarchar(20) COLLATE SQL_Latin1_General_CP1_CI_AI NOT NULL,
    [CardName] nvarchar(100) COLLATE SQL_Latin1_General_CP1_CI_AI NULL,
    CONSTRAINT [PK_OCRD] PRIMARY KEY ([CardCode])
);
GO

-- Chart of accounts.
IF OBJECT_ID('dbo.OACT') IS NULL
CREATE TABLE dbo.OACT (
    [AcctCode] nvarchar(20) COLLATE SQL_Latin1_General_CP1_CI_AI NOT NULL,
    [FormatCode] nvarchar(210) COLLATE SQL_Latin1_General_CP1_CI_AI NULL,
    CONSTRAINT [PK_OACT] PRIMARY KEY ([AcctCode])
);
GO

IF DB_ID('BD_POS_SAP') IS NULL CREATE DATABASE BD_POS_SAP
GO
USE BD_POS_SAP
GO

-- Sales staging table: VentasSapManager inserts the SapInterfaz rows with a column list;
-- DocEntry numbers them.
IF OBJECT_ID('dbo.OINV') IS NULL
CREATE TABLE dbo.OINV (
    [DocEntry] int IDENTITY(1,1) NOT NULL,
    [CardCode] nvarchar(20) COLLATE SQL_Latin1_General_CP1_CI_AI NULL,
    [DocDate] datetime NULL,
    [ItemCode] nvarchar(50) COLLATE SQL_Latin1_General_CP1_CI_AI NULL,
    [Quantity] float NULL,
    [WareHouseCode] nvarchar(20) COLLATE SQL_Latin1_General_CP1_CI_AI NULL,
    [Father] nvarchar(50) COLLATE SQL_Latin1_General_CP1_CI_AI NULL,
    [TaxCode] nvarchar(20) COLLATE SQL_Latin1_General_CP1_CI_AI NULL,
    [TosBo] bit NULL,
    [FechaM] datetime NULL,
    [AccountCode] nvarchar(20) COLLATE SQL_Latin1_General_CP1_CI_AI NULL,
    [CogsAccount] nvarchar(20) COLLATE SQL_Latin1_General_CP1_CI_AI NULL,
    [FechaMsBo] nvarchar(20) COLLATE SQL_Latin1_General_CP1_CI_AI NULL,
    [CostingCode] nvarchar(20) COLLATE SQL_Latin1_General_CP1_CI_AI NULL,
    [RecordKey] decimal(18,0) NULL,
    [GTotal] decimal(18,2) NULL,
    [DiscTotal] decimal(18,2) NULL,
    [DiscPrcnt] decimal(18,2) NULL,
    [DocTotal] decimal(18,2) NULL,
    [JrnlMemo] nvarchar(100) COLLATE SQL_Latin1_General_CP1_CI_AI NULL,
    [Price] decimal(18,2) NULL,
    CONSTRAINT [PK_OINV] PRIMARY KEY ([DocEntry])
);
GO
