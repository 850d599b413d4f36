-- Soltenix: tables that only the stored procedures of 12_/13_/14_ use (delivery companies and the
-- POS version report). They are not in the EF model and no raw SQL of the code names them; the
-- procedures are their only readers and writers.

-- Delivery companies (clients that order through an online portal) and the clients offered for
-- credit notes. spClientesPorCobrarInsertUpdate fills it when a credit customer is flagged
-- EmpresaDelivery or NotaCredito; spClientesEmpresaDelivery* read and write it.
CREATE TABLE SOLTENIX.ClientesEmpresaDelivery (
    [CodCliente] nvarchar(20) NOT NULL,
    [Nombre] nvarchar(100) NULL,
    [Nit] nvarchar(20) NULL,
    [Activo] bit NOT NULL,
    [EmpresaDelivery] bit NOT NULL DEFAULT (1),
    [NotaCredito] bit NOT NULL DEFAULT (0),
    [FechaRegistro] datetime NOT NULL DEFAULT (GETDATE()),
    CONSTRAINT [PK_ClientesEmpresaDelivery] PRIMARY KEY ([CodCliente])
);
GO

-- Executable version each terminal of each server ran last (spReporteVersionesRennonoPos).
-- One row per server and terminal; the program that starts writes its own row.
CREATE TABLE SOLTENIX.VersionesRennonoPos (
    [IdServidor] tinyint NOT NULL,
    [Terminal] nvarchar(50) NOT NULL,
    [VersionEjecutable] nvarchar(50) NULL,
    [FechaEjecutable] datetime NOT NULL,
    [FechaEjecucion] datetime NOT NULL,
    CONSTRAINT [PK_VersionesRennonoPos] PRIMARY KEY ([IdServidor], [Terminal])
);
GO
