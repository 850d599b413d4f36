-- Soltenix: stored procedures of security profiles, online-annulment reasons, the SAP sales
-- interface, the POS version report, the replication procedures ("SSIS") between the local catalog
-- and the central one, and the EF function imports that no other script defines.
--
-- Same conventions as 12_procedimientos_clientes_delivery.sql (parameter names and order as the
-- callers pass them, ResultadoDto rows, OPENJSON of the Newtonsoft-serialized DTOs, result columns
-- typed as the DTO properties).
--
-- Replication: the two catalogs named by the settings DataBase (SOLTENIX, this branch) and
-- DataBaseCentral (SOLTENIX_CENTRAL, head office) live side by side on one server, so the "SSIS"
-- procedures copy between them with three-part names. Both sides are always named in full
-- (SOLTENIX.SOLTENIX.Tabla and SOLTENIX_CENTRAL.SOLTENIX.Tabla), so a procedure does the same in
-- whichever catalog it runs (PaquetesManager runs the transfer ones on the central connection).
-- What the branch records (accesses, staff, discounts, orders, transfers, dosages, logins, events,
-- balances, sales, stock) goes up to central; what head office keeps (dosages of the branch,
-- servers, invoice footers, account balances) comes down. Each returns one row whose first column
-- is a string: 'PROCESO CONCLUIDO' when done (the text CreaDescuento compares), else
-- 'ERROR: <message>' after rolling back; the two the EF model types as bit return 1 / 0.

-- Saves a profile and replaces its accesses (JSON List<PerfilesAccesos>). @pCodPerfil 0 creates a
-- new profile with the next code. Data = the profile code.
CREATE PROCEDURE SOLTENIX.spPerfilesInsertUpdate
    @nvcPerfilAccesos nvarchar(max),
    @pCodPerfil int,
    @pNombrePerfil nvarchar(100)
AS
BEGIN
    SET NOCOUNT ON;

    DECLARE @vCodPerfil int;

    BEGIN TRY
        SET @vCodPerfil = ISNULL(@pCodPerfil, 0);

        BEGIN TRANSACTION;

        IF @vCodPerfil = 0
        BEGIN
            SELECT @vCodPerfil = ISNULL(MAX(CodPerfil), 0) + 1 FROM SOLTENIX.Perfiles;
            INSERT INTO SOLTENIX.Perfiles (CodPerfil, Nombre, FechaCrea)
            VALUES (@vCodPerfil, @pNombrePerfil, GETDATE());
        END
        ELSE IF EXISTS (SELECT 1 FROM SOLTENIX.Perfiles WHERE CodPerfil = @vCodPerfil)
        BEGIN
            UPDATE SOLTENIX.Perfiles
               SET Nombre = ISNULL(NULLIF(@pNombrePerfil, ''), Nombre)
             WHERE CodPerfil = @vCodPerfil;
        END
        ELSE
        BEGIN
            INSERT INTO SOLTENIX.Perfiles (CodPerfil, Nombre, FechaCrea)
            VALUES (@vCodPerfil, @pNombrePerfil, GETDATE());
        END

        DELETE FROM SOLTENIX.PerfilesAccesos WHERE CodPerfil = @vCodPerfil;

        INSERT INTO SOLTENIX.PerfilesAccesos (CodPerfil, Nombre, Activo, Grabar, Modificar, Eliminar, Acceso, CodAcceso)
        SELECT @vCodPerfil, ISNULL(Nombre, @pNombrePerfil), ISNULL(Activo, 0), ISNULL(Grabar, 0), ISNULL(Modificar, 0),
               ISNULL(Eliminar, 0), Acceso, CodAcceso
        FROM OPENJSON(@nvcPerfilAccesos)
        WITH (Nombre nvarchar(100) '$.Nombre', Activo bit '$.Activo', Grabar bit '$.Grabar', Modificar bit '$.Modificar',
              Eliminar bit '$.Eliminar', Acceso nvarchar(100) '$.Acceso', CodAcceso nvarchar(100) '$.CodAcceso')
        WHERE ISNULL(CodAcceso, '') <> '';

        COMMIT TRANSACTION;

        SELECT 0 AS Success, CAST(@vCodPerfil AS nvarchar(max)) AS Data, CAST(NULL AS nvarchar(4000)) AS MensajeError;
    END TRY
    BEGIN CATCH
        IF @@TRANCOUNT > 0
            ROLLBACK TRANSACTION;
        SELECT ERROR_NUMBER() AS Success, CAST(NULL AS nvarchar(max)) AS Data, CAST(ERROR_MESSAGE() AS nvarchar(4000)) AS MensajeError;
    END CATCH
END
GO

-- Reasons for annulling online orders (JSON MotivoAnulacionOnlineDto). 1: inserts (an id of 0 takes
-- the next one), 2: updates. Data = the id.
CREATE PROCEDURE SOLTENIX.spInsertUpdateMotivoAnulacionOnline
    @nvcEntidad nvarchar(max),
    @intOpciones int
AS
BEGIN
    SET NOCOUNT ON;

    DECLARE @vMotivoAnulacionId int;
    DECLARE @vDescripcion nvarchar(200);
    DECLARE @vReasignacionPedido bit;
    DECLARE @vActivo bit;

    BEGIN TRY
        SELECT @vMotivoAnulacionId = ISNULL(MotivoAnulacionId, 0), @vDescripcion = Descripcion,
               @vReasignacionPedido = ISNULL(ReasignacionPedido, 0), @vActivo = ISNULL(Activo, 1)
        FROM OPENJSON(@nvcEntidad)
        WITH (MotivoAnulacionId int '$.MotivoAnulacionId', Descripcion nvarchar(200) '$.Descripcion',
              ReasignacionPedido bit '$.ReasignacionPedido', Activo bit '$.Activo');

        IF @intOpciones = 1
        BEGIN
            IF @vMotivoAnulacionId = 0
                SELECT @vMotivoAnulacionId = ISNULL(MAX(MotivoAnulacionId), 0) + 1 FROM SOLTENIX.MotivoAnulacionPedidosOnline;

            INSERT INTO SOLTENIX.MotivoAnulacionPedidosOnline (MotivoAnulacionId, Descripcion, ReasignacionPedido, Activo)
            VALUES (@vMotivoAnulacionId, @vDescripcion, @vReasignacionPedido, @vActivo);
        END
        ELSE IF @intOpciones = 2
        BEGIN
            IF NOT EXISTS (SELECT 1 FROM SOLTENIX.MotivoAnulacionPedidosOnline WHERE MotivoAnulacionId = @vMotivoAnulacionId)
            BEGIN
                SELECT 1 AS Success, CAST(NULL AS nvarchar(max)) AS Data,
                       CAST('El motivo ' + CAST(@vMotivoAnulacionId AS nvarchar(10)) + ' no existe.' AS nvarchar(4000)) AS MensajeError;
                RETURN;
            END

            UPDATE SOLTENIX.MotivoAnulacionPedidosOnline
               SET Descripcion = @vDescripcion, ReasignacionPedido = @vReasignacionPedido, Activo = @vActivo
             WHERE MotivoAnulacionId = @vMotivoAnulacionId;
        END
        ELSE
        BEGIN
            SELECT 1 AS Success, CAST(NULL AS nvarchar(max)) AS Data,
                   CAST('Opción no válida: ' + CAST(@intOpciones AS nvarchar(10)) AS nvarchar(4000)) AS MensajeError;
            RETURN;
        END

        SELECT 0 AS Success, CAST(@vMotivoAnulacionId AS nvarchar(max)) AS Data, CAST(NULL AS nvarchar(4000)) AS MensajeError;
    END TRY
    BEGIN CATCH
        SELECT ERROR_NUMBER() AS Success, CAST(NULL AS nvarchar(max)) AS Data, CAST(ERROR_MESSAGE() AS nvarchar(4000)) AS MensajeError;
    END CATCH
END
GO

-- 1: removes the given record keys (JSON List<HistorialEliminacionRecordkey>) of the sales day
-- @pBusqueda ('yyyyMMdd') from the central SAP interface and logs them in
-- HistorialEliminacionRecordkey. It runs inside the caller's transaction and opens none of its own.
CREATE PROCEDURE SOLTENIX.spSapInterfazCentralInsertUpdate
    @pEntidad nvarchar(max),
    @pOpciones int,
    @pBusqueda nvarchar(8)
AS
BEGIN
    SET NOCOUNT ON;

    DECLARE @Registros TABLE (Recordkey decimal(18,0), Cardcode nvarchar(20), FechaHora datetime2, CodUsuario nvarchar(20), Motivo nvarchar(500));
    DECLARE @vFilas int;

    BEGIN TRY
        IF @pOpciones <> 1
        BEGIN
            SELECT 1 AS Success, CAST(NULL AS nvarchar(max)) AS Data,
                   CAST('Opción no válida: ' + CAST(@pOpciones AS nvarchar(10)) AS nvarchar(4000)) AS MensajeError;
            RETURN;
        END

        INSERT INTO @Registros (Recordkey, Cardcode, FechaHora, CodUsuario, Motivo)
        SELECT Recordkey, Cardcode,
               CASE WHEN FechaHora IS NULL OR FechaHora < '17530101' THEN GETDATE() ELSE FechaHora END,
               CodUsuario, Motivo
        FROM OPENJSON(@pEntidad)
        WITH (Recordkey decimal(18,0) '$.Recordkey', Cardcode nvarchar(20) '$.Cardcode', FechaHora datetime2 '$.FechaHora',
              CodUsuario nvarchar(20) '$.CodUsuario', Motivo nvarchar(500) '$.Motivo');

        DELETE FROM SOLTENIX.SapInterfazCentral
        WHERE CONVERT(nvarchar(8), DocDate, 112) = @pBusqueda
          AND RecordKey IN (SELECT Recordkey FROM @Registros);

        SET @vFilas = @@ROWCOUNT;

        INSERT INTO SOLTENIX.HistorialEliminacionRecordkey (Recordkey, Cardcode, FechaHora, CodUsuario, Motivo)
        SELECT Recordkey, Cardcode, FechaHora, CodUsuario, Motivo FROM @Registros;

        SELECT 0 AS Success, CAST(@vFilas AS nvarchar(max)) AS Data, CAST(NULL AS nvarchar(4000)) AS MensajeError;
    END TRY
    BEGIN CATCH
        SELECT ERROR_NUMBER() AS Success, CAST(NULL AS nvarchar(max)) AS Data, CAST(ERROR_MESSAGE() AS nvarchar(4000)) AS MensajeError;
    END CATCH
END
GO

-- Builds the SAP sales interface (SapInterfaz) of the sales day @chrFECHA ('yyyyMMdd') and returns
-- it with the SAP names (SapInterfazDto). The staging table holds one day: it is emptied first.
-- One document per branch (RecordKey = yyyyMMdd + branch code, card and warehouse from Cardcode):
-- a line per product sold (TosBo 1, amounts of the invoice lines, Father = the product) and a line
-- per supply it used (TosBo 0, Father = the product). Voided invoices are left out. The accounts and
-- the tax code come from the Config rows WC_SAP_CTAVENTAS, WC_SAP_CTACOSTO and WC_SAP_TAXCODE
-- (default 'IVA').
CREATE PROCEDURE SOLTENIX.ObtieneDatosParaSap
    @chrFECHA nvarchar(8)
AS
BEGIN
    SET NOCOUNT ON;

    DECLARE @vFecha datetime;
    DECLARE @vCuentaVentas nvarchar(20);
    DECLARE @vCuentaCosto nvarchar(20);
    DECLARE @vTaxCode nvarchar(20);
    DECLARE @Sucursales TABLE (CodSucursal nvarchar(2), CardCode nvarchar(20), WareHouseCode nvarchar(20));

    SET @vFecha = CONVERT(datetime, @chrFECHA, 112);
    SELECT @vCuentaVentas = RTRIM(Valor) FROM SOLTENIX.Config WHERE Variable = 'WC_SAP_CTAVENTAS';
    SELECT @vCuentaCosto = RTRIM(Valor) FROM SOLTENIX.Config WHERE Variable = 'WC_SAP_CTACOSTO';
    SELECT @vTaxCode = RTRIM(Valor) FROM SOLTENIX.Config WHERE Variable = 'WC_SAP_TAXCODE';
    SET @vTaxCode = ISNULL(@vTaxCode, 'IVA');

    INSERT INTO @Sucursales (CodSucursal, CardCode, WareHouseCode)
    SELECT C.CodSucursal, C.CardCode, C.Warehousecode
    FROM SOLTENIX.Cardcode C
    WHERE C.CardCode = (SELECT MIN(C2.CardCode) FROM SOLTENIX.Cardcode C2 WHERE C2.CodSucursal = C.CodSucursal);

    BEGIN TRY
        BEGIN TRANSACTION;

        DELETE FROM SOLTENIX.SapInterfaz;

        INSERT INTO SOLTENIX.SapInterfaz
            (CardCode, DocDate, ItemCode, Quantity, WareHouseCode, Father, TaxCode, TosBo, FechaM, AccountCode,
             CogsAccountCode, FechamsBo, CostingCode, RecordKey, GTotal, DiscTotal, DiscPrcnt, DocTotal, JrnlMemo, Price)
        SELECT S.CardCode, @vFecha, P.CodSap, SUM(D.Cantidad), S.WareHouseCode, P.CodSap, @vTaxCode, 1, GETDATE(),
               @vCuentaVentas, @vCuentaCosto, @chrFECHA, F.CodSucursal, CAST(@chrFECHA + F.CodSucursal AS decimal(18,0)),
               SUM(D.Anotado), SUM(D.Descuento),
               CASE WHEN SUM(D.Anotado) = 0 THEN 0 ELSE ROUND(SUM(D.Descuento) * 100 / SUM(D.Anotado), 2) END,
               SUM(D.Cobrado),
               'VENTAS SUC ' + F.CodSucursal + ' ' + @chrFECHA,
               CASE WHEN SUM(D.Cantidad) = 0 THEN 0 ELSE ROUND(SUM(D.Anotado) / SUM(D.Cantidad), 2) END
        FROM SOLTENIX.Factur F
        INNER JOIN SOLTENIX.FacturDetalle D ON D.CodSucursal = F.CodSucursal AND D.IdFactur = F.IdFactur
        INNER JOIN SOLTENIX.StockProducto P ON P.CodProducto = D.CodProducto
        LEFT JOIN @Sucursales S ON S.CodSucursal = F.CodSucursal
        WHERE F.Fecha >= @vFecha
          AND F.Fecha < DATEADD(day, 1, @vFecha)
          AND ISNULL(F.Estado, '') <> 'A'
        GROUP BY F.CodSucursal, S.CardCode, S.WareHouseCode, P.CodSap;

        INSERT INTO SOLTENIX.SapInterfaz
            (CardCode, DocDate, ItemCode, Quantity, WareHouseCode, Father, TaxCode, TosBo, FechaM, AccountCode,
             CogsAccountCode, FechamsBo, CostingCode, RecordKey, GTotal, DiscTotal, DiscPrcnt, DocTotal, JrnlMemo, Price)
        SELECT S.CardCode, @vFecha, I.CodSap, SUM(M.Cantidad), S.WareHouseCode, P.CodSap, @vTaxCode, 0, GETDATE(),
               @vCuentaVentas, @vCuentaCosto, @chrFECHA, M.CodSucursal, CAST(@chrFECHA + M.CodSucursal AS decimal(18,0)),
               0, 0, 0, 0,
               'VENTAS SUC ' + M.CodSucursal + ' ' + @chrFECHA,
               0
        FROM SOLTENIX.MaterialUsoProduccion M
        INNER JOIN SOLTENIX.Factur F ON F.CodSucursal = M.CodSucursal AND F.IdFactur = M.IdFactur
        INNER JOIN SOLTENIX.StockProducto P ON P.CodProducto = M.CodProducto
        INNER JOIN SOLTENIX.StockInsumo I ON I.CodInsumo = M.CodInsumo
        LEFT JOIN @Sucursales S ON S.CodSucursal = M.CodSucursal
        WHERE M.CodTipoProduccion IN ('F', 'V', 'P')
          AND F.Fecha >= @vFecha
          AND F.Fecha < DATEADD(day, 1, @vFecha)
          AND ISNULL(F.Estado, '') <> 'A'
        GROUP BY M.CodSucursal, S.CardCode, S.WareHouseCode, P.CodSap, I.CodSap;

        COMMIT TRANSACTION;
    END TRY
    BEGIN CATCH
        IF @@TRANCOUNT > 0
            ROLLBACK TRANSACTION;
        THROW;
    END CATCH

    SELECT T3.CardName AS CARDNAME,
           T2.ItemName AS FATHERNAME,
           T1.ItemName AS ITEMNAME,
           T4.FormatCode AS ACCOUNTCODE1,
           T5.FormatCode AS COGSACCOUNTCODE1,
           T0.CardCode, T0.DocDate, T0.ItemCode, T0.Quantity, T0.WareHouseCode, T0.Father, T0.TaxCode, T0.TosBo,
           T0.FechaM, T0.AccountCode, T0.CogsAccountCode, T0.FechamsBo, T0.CostingCode, T0.RecordKey, T0.GTotal,
           T0.DiscTotal, T0.DiscPrcnt, T0.DocTotal, T0.JrnlMemo, T0.Price
    FROM SOLTENIX.SapInterfaz T0
    LEFT JOIN sappos.COPABOL.dbo.OITM T1 ON T0.ItemCode = T1.ItemCode COLLATE SQL_Latin1_General_CP1_CI_AI
    LEFT JOIN sappos.COPABOL.dbo.OITM T2 ON T0.Father = T2.ItemCode COLLATE SQL_Latin1_General_CP1_CI_AI
    LEFT JOIN sappos.COPABOL.dbo.OCRD T3 ON T0.CardCode = T3.CardCode COLLATE SQL_Latin1_General_CP1_CI_AI
    LEFT JOIN sappos.COPABOL.dbo.OACT T4 ON T0.AccountCode = T4.AcctCode COLLATE SQL_Latin1_General_CP1_CI_AI
    LEFT JOIN sappos.COPABOL.dbo.OACT T5 ON T0.CogsAccountCode = T5.AcctCode COLLATE SQL_Latin1_General_CP1_CI_AI
    ORDER BY T0.RecordKey, T0.Father, T0.TosBo DESC, T0.ItemCode;
END
GO

-- The same for the central SAP interface (SapInterfazCentral), over the sales the catalog holds.
CREATE PROCEDURE SOLTENIX.ObtieneDatosParaSapCentral
    @chrFECHA nvarchar(8)
AS
BEGIN
    SET NOCOUNT ON;

    DECLARE @vFecha datetime;
    DECLARE @vCuentaVentas nvarchar(20);
    DECLARE @vCuentaCosto nvarchar(20);
    DECLARE @vTaxCode nvarchar(20);
    DECLARE @Sucursales TABLE (CodSucursal nvarchar(2), CardCode nvarchar(20), WareHouseCode nvarchar(20));

    SET @vFecha = CONVERT(datetime, @chrFECHA, 112);
    SELECT @vCuentaVentas = RTRIM(Valor) FROM SOLTENIX.Config WHERE Variable = 'WC_SAP_CTAVENTAS';
    SELECT @vCuentaCosto = RTRIM(Valor) FROM SOLTENIX.Config WHERE Variable = 'WC_SAP_CTACOSTO';
    SELECT @vTaxCode = RTRIM(Valor) FROM SOLTENIX.Config WHERE Variable = 'WC_SAP_TAXCODE';
    SET @vTaxCode = ISNULL(@vTaxCode, 'IVA');

    INSERT INTO @Sucursales (CodSucursal, CardCode, WareHouseCode)
    SELECT C.CodSucursal, C.CardCode, C.Warehousecode
    FROM SOLTENIX.Cardcode C
    WHERE C.CardCode = (SELECT MIN(C2.CardCode) FROM SOLTENIX.Cardcode C2 WHERE C2.CodSucursal = C.CodSucursal);

    BEGIN TRY
        BEGIN TRANSACTION;

        DELETE FROM SOLTENIX.SapInterfazCentral;

        INSERT INTO SOLTENIX.SapInterfazCentral
            (CardCode, DocDate, ItemCode, Quantity, WareHouseCode, Father, TaxCode, TosBo, FechaM, AccountCode,
             CogsAccountCode, FechamsBo, CostingCode, RecordKey, GTotal, DiscTotal, DiscPrcnt, DocTotal, JrnlMemo, Price)
        SELECT S.CardCode, @vFecha, P.CodSap, SUM(D.Cantidad), S.WareHouseCode, P.CodSap, @vTaxCode, 1, GETDATE(),
               @vCuentaVentas, @vCuentaCosto, @chrFECHA, F.CodSucursal, CAST(@chrFECHA + F.CodSucursal AS decimal(18,0)),
               SUM(D.Anotado), SUM(D.Descuento),
               CASE WHEN SUM(D.Anotado) = 0 THEN 0 ELSE ROUND(SUM(D.Descuento) * 100 / SUM(D.Anotado), 2) END,
               SUM(D.Cobrado),
               'VENTAS SUC ' + F.CodSucursal + ' ' + @chrFECHA,
               CASE WHEN SUM(D.Cantidad) = 0 THEN 0 ELSE ROUND(SUM(D.Anotado) / SUM(D.Cantidad), 2) END
        FROM SOLTENIX.Factur F
        INNER JOIN SOLTENIX.FacturDetalle D ON D.CodSucursal = F.CodSucursal AND D.IdFactur = F.IdFactur
        INNER JOIN SOLTENIX.StockProducto P ON P.CodProducto = D.CodProducto
        LEFT JOIN @Sucursales S ON S.CodSucursal = F.CodSucursal
        WHERE F.Fecha >= @vFecha
          AND F.Fecha < DATEADD(day, 1, @vFecha)
          AND ISNULL(F.Estado, '') <> 'A'
        GROUP BY F.CodSucursal, S.CardCode, S.WareHouseCode, P.CodSap;

        INSERT INTO SOLTENIX.SapInterfazCentral
            (CardCode, DocDate, ItemCode, Quantity, WareHouseCode, Father, TaxCode, TosBo, FechaM, AccountCode,
             CogsAccountCode, FechamsBo, CostingCode, RecordKey, GTotal, DiscTotal, DiscPrcnt, DocTotal, JrnlMemo, Price)
        SELECT S.CardCode, @vFecha, I.CodSap, SUM(M.Cantidad), S.WareHouseCode, P.CodSap, @vTaxCode, 0, GETDATE(),
               @vCuentaVentas, @vCuentaCosto, @chrFECHA, M.CodSucursal, CAST(@chrFECHA + M.CodSucursal AS decimal(18,0)),
               0, 0, 0, 0,
               'VENTAS SUC ' + M.CodSucursal + ' ' + @chrFECHA,
               0
        FROM SOLTENIX.MaterialUsoProduccion M
        INNER JOIN SOLTENIX.Factur F ON F.CodSucursal = M.CodSucursal AND F.IdFactur = M.IdFactur
        INNER JOIN SOLTENIX.StockProducto P ON P.CodProducto = M.CodProducto
        INNER JOIN SOLTENIX.StockInsumo I ON I.CodInsumo = M.CodInsumo
        LEFT JOIN @Sucursales S ON S.CodSucursal = M.CodSucursal
        WHERE M.CodTipoProduccion IN ('F', 'V', 'P')
          AND F.Fecha >= @vFecha
          AND F.Fecha < DATEADD(day, 1, @vFecha)
          AND ISNULL(F.Estado, '') <> 'A'
        GROUP BY M.CodSucursal, S.CardCode, S.WareHouseCode, P.CodSap, I.CodSap;

        COMMIT TRANSACTION;
    END TRY
    BEGIN CATCH
        IF @@TRANCOUNT > 0
            ROLLBACK TRANSACTION;
        THROW;
    END CATCH

    SELECT T3.CardName AS CARDNAME,
           T2.ItemName AS FATHERNAME,
           T1.ItemName AS ITEMNAME,
           T4.FormatCode AS ACCOUNTCODE1,
           T5.FormatCode AS COGSACCOUNTCODE1,
           T0.CardCode, T0.DocDate, T0.ItemCode, T0.Quantity, T0.WareHouseCode, T0.Father, T0.TaxCode, T0.TosBo,
           T0.FechaM, T0.AccountCode, T0.CogsAccountCode, T0.FechamsBo, T0.CostingCode, T0.RecordKey, T0.GTotal,
           T0.DiscTotal, T0.DiscPrcnt, T0.DocTotal, T0.JrnlMemo, T0.Price
    FROM SOLTENIX.SapInterfazCentral T0
    LEFT JOIN sappos.COPABOL.dbo.OITM T1 ON T0.ItemCode = T1.ItemCode COLLATE SQL_Latin1_General_CP1_CI_AI
    LEFT JOIN sappos.COPABOL.dbo.OITM T2 ON T0.Father = T2.ItemCode COLLATE SQL_Latin1_General_CP1_CI_AI
    LEFT JOIN sappos.COPABOL.dbo.OCRD T3 ON T0.CardCode = T3.CardCode COLLATE SQL_Latin1_General_CP1_CI_AI
    LEFT JOIN sappos.COPABOL.dbo.OACT T4 ON T0.AccountCode = T4.AcctCode COLLATE SQL_Latin1_General_CP1_CI_AI
    LEFT JOIN sappos.COPABOL.dbo.OACT T5 ON T0.CogsAccountCode = T5.AcctCode COLLATE SQL_Latin1_General_CP1_CI_AI
    ORDER BY T0.RecordKey, T0.Father, T0.TosBo DESC, T0.ItemCode;
END
GO

-- Executable version each terminal of each server last ran (VersionServidoresDto).
CREATE PROCEDURE SOLTENIX.spReporteVersionesRennonoPos
AS
BEGIN
    SET NOCOUNT ON;

    SELECT ISNULL(S.NombreServidor, CAST(V.IdServidor AS nvarchar(10))) AS Nombre,
           V.VersionEjecutable,
           V.FechaEjecutable,
           V.FechaEjecucion,
           V.Terminal
    FROM SOLTENIX.VersionesRennonoPos V
    LEFT JOIN SOLTENIX.Servidores S ON S.IdServidor = V.IdServidor
    ORDER BY Nombre, V.Terminal;
END
GO

-- ---------------------------------------------------------------------------------------------
-- Replication between the branch catalog (SOLTENIX) and the central one (SOLTENIX_CENTRAL).

-- Sends the accesses of a user (@pusuario, when given) and, with @pperfil = 1, the profile
-- @pcodPerfil with its accesses, to central (central rows are replaced).
CREATE PROCEDURE SOLTENIX.AccesosSSIS
    @pusuario nvarchar(20),
    @pcodPerfil int,
    @pperfil bit
AS
BEGIN
    SET NOCOUNT ON;

    BEGIN TRY
        BEGIN TRANSACTION;

        IF @pperfil = 1
        BEGIN
            IF EXISTS (SELECT 1 FROM SOLTENIX_CENTRAL.SOLTENIX.Perfiles WHERE CodPerfil = @pcodPerfil)
                UPDATE C
                   SET C.Nombre = L.Nombre
                FROM SOLTENIX_CENTRAL.SOLTENIX.Perfiles C
                INNER JOIN SOLTENIX.SOLTENIX.Perfiles L ON L.CodPerfil = C.CodPerfil
                WHERE C.CodPerfil = @pcodPerfil;
            ELSE
                INSERT INTO SOLTENIX_CENTRAL.SOLTENIX.Perfiles (CodPerfil, Nombre, FechaCrea)
                SELECT CodPerfil, Nombre, FechaCrea FROM SOLTENIX.SOLTENIX.Perfiles WHERE CodPerfil = @pcodPerfil;

            DELETE FROM SOLTENIX_CENTRAL.SOLTENIX.PerfilesAccesos WHERE CodPerfil = @pcodPerfil;

            INSERT INTO SOLTENIX_CENTRAL.SOLTENIX.PerfilesAccesos (CodPerfil, Nombre, Activo, Grabar, Modificar, Eliminar, Acceso, CodAcceso)
            SELECT CodPerfil, Nombre, Activo, Grabar, Modificar, Eliminar, Acceso, CodAcceso
            FROM SOLTENIX.SOLTENIX.PerfilesAccesos
            WHERE CodPerfil = @pcodPerfil;
        END

        IF ISNULL(@pusuario, '') <> ''
        BEGIN
            DELETE FROM SOLTENIX_CENTRAL.SOLTENIX.Accesos WHERE CodUsuario = @pusuario;

            INSERT INTO SOLTENIX_CENTRAL.SOLTENIX.Accesos (CodUsuario, Proceso, Activo, Grabar, Modificar, Eliminar, Fecha, Sucursal, CodPerfil)
            SELECT CodUsuario, Proceso, Activo, Grabar, Modificar, Eliminar, Fecha, Sucursal, CodPerfil
            FROM SOLTENIX.SOLTENIX.Accesos
            WHERE CodUsuario = @pusuario;
        END

        COMMIT TRANSACTION;

        SELECT CAST('PROCESO CONCLUIDO' AS nvarchar(4000)) AS Resultado;
    END TRY
    BEGIN CATCH
        IF @@TRANCOUNT > 0
            ROLLBACK TRANSACTION;
        SELECT CAST('ERROR: ' + ERROR_MESSAGE() AS nvarchar(4000)) AS Resultado;
    END CATCH
END
GO

-- Sends a staff member (Personal, without overwriting the balance central keeps) and its branches
-- (PersonalSucursal) to central.
CREATE PROCEDURE SOLTENIX.PersonalSSIS
    @pusuario nvarchar(20)
AS
BEGIN
    SET NOCOUNT ON;

    BEGIN TRY
        BEGIN TRANSACTION;

        IF EXISTS (SELECT 1 FROM SOLTENIX_CENTRAL.SOLTENIX.Personal WHERE CodUsuario = @pusuario)
            UPDATE C
               SET C.Nombre = L.Nombre, C.Paterno = L.Paterno, C.Materno = L.Materno, C.Direccion = L.Direccion,
                   C.Ci = L.Ci, C.CiExp = L.CiExp, C.Telefono = L.Telefono, C.FechaModif = L.FechaModif,
                   C.Activo = L.Activo, C.CodSap = L.CodSap, C.Sexo = L.Sexo, C.CodGrupoPersonal = L.CodGrupoPersonal,
                   C.Credito = L.Credito
            FROM SOLTENIX_CENTRAL.SOLTENIX.Personal C
            INNER JOIN SOLTENIX.SOLTENIX.Personal L ON L.CodUsuario = C.CodUsuario
            WHERE C.CodUsuario = @pusuario;
        ELSE
            INSERT INTO SOLTENIX_CENTRAL.SOLTENIX.Personal
                (CodUsuario, Nombre, Paterno, Materno, Direccion, Ci, CiExp, Telefono, FechaCrea, FechaModif, Activo,
                 CodSap, Sexo, CodGrupoPersonal, Saldo, Credito)
            SELECT CodUsuario, Nombre, Paterno, Materno, Direccion, Ci, CiExp, Telefono, FechaCrea, FechaModif, Activo,
                   CodSap, Sexo, CodGrupoPersonal, Saldo, Credito
            FROM SOLTENIX.SOLTENIX.Personal
            WHERE CodUsuario = @pusuario;

        DELETE FROM SOLTENIX_CENTRAL.SOLTENIX.PersonalSucursal WHERE CodUsuario = @pusuario;

        INSERT INTO SOLTENIX_CENTRAL.SOLTENIX.PersonalSucursal (CodUsuario, CodSucursal, Activo)
        SELECT CodUsuario, CodSucursal, Activo
        FROM SOLTENIX.SOLTENIX.PersonalSucursal
        WHERE CodUsuario = @pusuario;

        COMMIT TRANSACTION;

        SELECT CAST('PROCESO CONCLUIDO' AS nvarchar(4000)) AS Resultado;
    END TRY
    BEGIN CATCH
        IF @@TRANCOUNT > 0
            ROLLBACK TRANSACTION;
        SELECT CAST('ERROR: ' + ERROR_MESSAGE() AS nvarchar(4000)) AS Resultado;
    END CATCH
END
GO

-- Sends a discount and the branches it applies to to central.
CREATE PROCEDURE SOLTENIX.DescuentosSSIS
    @pcodigo nvarchar(20)
AS
BEGIN
    SET NOCOUNT ON;

    BEGIN TRY
        BEGIN TRANSACTION;

        IF EXISTS (SELECT 1 FROM SOLTENIX_CENTRAL.SOLTENIX.Descuentos WHERE CodDescuento = @pcodigo)
            UPDATE C
               SET C.Descripcion = L.Descripcion, C.Porcentaje = L.Porcentaje, C.Tipo = L.Tipo
            FROM SOLTENIX_CENTRAL.SOLTENIX.Descuentos C
            INNER JOIN SOLTENIX.SOLTENIX.Descuentos L ON L.CodDescuento = C.CodDescuento
            WHERE C.CodDescuento = @pcodigo;
        ELSE
            INSERT INTO SOLTENIX_CENTRAL.SOLTENIX.Descuentos (CodDescuento, Descripcion, Porcentaje, Tipo)
            SELECT CodDescuento, Descripcion, Porcentaje, Tipo
            FROM SOLTENIX.SOLTENIX.Descuentos
            WHERE CodDescuento = @pcodigo;

        DELETE FROM SOLTENIX_CENTRAL.SOLTENIX.DescuentosSucursales WHERE CodDescuento = @pcodigo;

        INSERT INTO SOLTENIX_CENTRAL.SOLTENIX.DescuentosSucursales (CodSucursal, CodDescuento, Activo)
        SELECT CodSucursal, CodDescuento, Activo
        FROM SOLTENIX.SOLTENIX.DescuentosSucursales
        WHERE CodDescuento = @pcodigo;

        COMMIT TRANSACTION;

        SELECT CAST('PROCESO CONCLUIDO' AS nvarchar(4000)) AS Resultado;
    END TRY
    BEGIN CATCH
        IF @@TRANCOUNT > 0
            ROLLBACK TRANSACTION;
        SELECT CAST('ERROR: ' + ERROR_MESSAGE() AS nvarchar(4000)) AS Resultado;
    END CATCH
END
GO

-- Sends the branch's orders to the central warehouse: the orders (and lines) central does not have yet.
CREATE PROCEDURE SOLTENIX.PedidosCentralSSIS
AS
BEGIN
    SET NOCOUNT ON;

    BEGIN TRY
        BEGIN TRANSACTION;

        INSERT INTO SOLTENIX_CENTRAL.SOLTENIX.PedidosCentral
            (CodSucursal, NumPedido, Fecha, Entregado, CodUsuario, Confirmado, CodProveedor, FechaConfirmada, Referencia)
        SELECT L.CodSucursal, L.NumPedido, L.Fecha, L.Entregado, L.CodUsuario, L.Confirmado, L.CodProveedor,
               L.FechaConfirmada, L.Referencia
        FROM SOLTENIX.SOLTENIX.PedidosCentral L
        WHERE NOT EXISTS (SELECT 1 FROM SOLTENIX_CENTRAL.SOLTENIX.PedidosCentral C
                          WHERE C.CodSucursal = L.CodSucursal AND C.NumPedido = L.NumPedido);

        INSERT INTO SOLTENIX_CENTRAL.SOLTENIX.PedidosCentralDetalle
            (CodSucursal, NumPedido, CodInsumo, Cantidad, CantidadRecibida, Parcial, SaldoActual)
        SELECT L.CodSucursal, L.NumPedido, L.CodInsumo, L.Cantidad, L.CantidadRecibida, L.Parcial, L.SaldoActual
        FROM SOLTENIX.SOLTENIX.PedidosCentralDetalle L
        WHERE NOT EXISTS (SELECT 1 FROM SOLTENIX_CENTRAL.SOLTENIX.PedidosCentralDetalle C
                          WHERE C.CodSucursal = L.CodSucursal AND C.NumPedido = L.NumPedido AND C.CodInsumo = L.CodInsumo);

        COMMIT TRANSACTION;

        SELECT CAST('PROCESO CONCLUIDO' AS nvarchar(4000)) AS Resultado;
    END TRY
    BEGIN CATCH
        IF @@TRANCOUNT > 0
            ROLLBACK TRANSACTION;
        SELECT CAST('ERROR: ' + ERROR_MESSAGE() AS nvarchar(4000)) AS Resultado;
    END CATCH
END
GO

-- Brings the central warehouse's deliveries for branch @chrSucPedido down: the delivered flag of its
-- orders not yet confirmed by the branch, and the partial deliveries the branch does not have.
CREATE PROCEDURE SOLTENIX.AlmacenPedidoSSIS
    @chrSucPedido nvarchar(2)
AS
BEGIN
    SET NOCOUNT ON;

    BEGIN TRY
        BEGIN TRANSACTION;

        UPDATE L
           SET L.Entregado = C.Entregado
        FROM SOLTENIX.SOLTENIX.PedidosCentral L
        INNER JOIN SOLTENIX_CENTRAL.SOLTENIX.PedidosCentral C
                ON C.CodSucursal = L.CodSucursal AND C.NumPedido = L.NumPedido
        WHERE L.CodSucursal = @chrSucPedido
          AND L.Confirmado = 0;

        INSERT INTO SOLTENIX.SOLTENIX.EntregasParciales
            (NumEntregaParcial, NumPedido, CodInsumo, Fecha, CodSucursal, Cantidad, CodUsuario, Anulado)
        SELECT C.NumEntregaParcial, C.NumPedido, C.CodInsumo, C.Fecha, C.CodSucursal, C.Cantidad, C.CodUsuario, C.Anulado
        FROM SOLTENIX_CENTRAL.SOLTENIX.EntregasParciales C
        WHERE C.CodSucursal = @chrSucPedido
          AND NOT EXISTS (SELECT 1 FROM SOLTENIX.SOLTENIX.EntregasParciales L
                          WHERE L.CodSucursal = C.CodSucursal AND L.NumPedido = C.NumPedido
                            AND L.NumEntregaParcial = C.NumEntregaParcial AND L.CodInsumo = C.CodInsumo);

        COMMIT TRANSACTION;

        SELECT CAST('PROCESO CONCLUIDO' AS nvarchar(4000)) AS Resultado;
    END TRY
    BEGIN CATCH
        IF @@TRANCOUNT > 0
            ROLLBACK TRANSACTION;
        SELECT CAST('ERROR: ' + ERROR_MESSAGE() AS nvarchar(4000)) AS Resultado;
    END CATCH
END
GO

-- Sends branch @vchSuc's confirmations of received orders (header and received quantities) to central.
CREATE PROCEDURE SOLTENIX.ConfirmaPedidosCentralSSIS
    @vchSuc nvarchar(2)
AS
BEGIN
    SET NOCOUNT ON;

    BEGIN TRY
        BEGIN TRANSACTION;

        UPDATE C
           SET C.Confirmado = L.Confirmado, C.FechaConfirmada = L.FechaConfirmada, C.Entregado = L.Entregado
        FROM SOLTENIX_CENTRAL.SOLTENIX.PedidosCentral C
        INNER JOIN SOLTENIX.SOLTENIX.PedidosCentral L
                ON L.CodSucursal = C.CodSucursal AND L.NumPedido = C.NumPedido
        WHERE L.CodSucursal = @vchSuc
          AND L.Confirmado = 1;

        UPDATE C
           SET C.CantidadRecibida = L.CantidadRecibida, C.Parcial = L.Parcial, C.SaldoActual = L.SaldoActual
        FROM SOLTENIX_CENTRAL.SOLTENIX.PedidosCentralDetalle C
        INNER JOIN SOLTENIX.SOLTENIX.PedidosCentralDetalle L
                ON L.CodSucursal = C.CodSucursal AND L.NumPedido = C.NumPedido AND L.CodInsumo = C.CodInsumo
        INNER JOIN SOLTENIX.SOLTENIX.PedidosCentral H
                ON H.CodSucursal = L.CodSucursal AND H.NumPedido = L.NumPedido
        WHERE H.CodSucursal = @vchSuc
          AND H.Confirmado = 1;

        COMMIT TRANSACTION;

        SELECT CAST('PROCESO CONCLUIDO' AS nvarchar(4000)) AS Resultado;
    END TRY
    BEGIN CATCH
        IF @@TRANCOUNT > 0
            ROLLBACK TRANSACTION;
        SELECT CAST('ERROR: ' + ERROR_MESSAGE() AS nvarchar(4000)) AS Resultado;
    END CATCH
END
GO

-- Sends a transfer between branches (header and lines) to central; its lines there are replaced.
CREATE PROCEDURE SOLTENIX.TransferenciaSucursalSSIS
    @chrSucEnvia nvarchar(2),
    @chrSucRecibe nvarchar(2),
    @intNumTrans int
AS
BEGIN
    SET NOCOUNT ON;

    BEGIN TRY
        IF NOT EXISTS (SELECT 1 FROM SOLTENIX.SOLTENIX.TransferenciaSucursal
                       WHERE NumOperacionTransferencia = @intNumTrans AND SucSale = @chrSucEnvia
                         AND ISNULL(SucRecibe, '') = ISNULL(@chrSucRecibe, ''))
        BEGIN
            SELECT CAST('ERROR: la transferencia ' + CAST(@intNumTrans AS nvarchar(20)) + ' no existe.' AS nvarchar(4000)) AS Resultado;
            RETURN;
        END

        BEGIN TRANSACTION;

        IF EXISTS (SELECT 1 FROM SOLTENIX_CENTRAL.SOLTENIX.TransferenciaSucursal
                   WHERE NumOperacionTransferencia = @intNumTrans AND SucSale = @chrSucEnvia)
            UPDATE C
               SET C.SucRecibe = L.SucRecibe, C.Fecha = L.Fecha, C.CodUsuarioSale = L.CodUsuarioSale,
                   C.Confirmado = L.Confirmado, C.CodMotivo = L.CodMotivo, C.CodUsuarioRecibe = L.CodUsuarioRecibe,
                   C.Referencia = L.Referencia
            FROM SOLTENIX_CENTRAL.SOLTENIX.TransferenciaSucursal C
            INNER JOIN SOLTENIX.SOLTENIX.TransferenciaSucursal L
                    ON L.NumOperacionTransferencia = C.NumOperacionTransferencia AND L.SucSale = C.SucSale
            WHERE C.NumOperacionTransferencia = @intNumTrans
              AND C.SucSale = @chrSucEnvia;
        ELSE
            INSERT INTO SOLTENIX_CENTRAL.SOLTENIX.TransferenciaSucursal
                (NumOperacionTransferencia, SucSale, SucRecibe, Fecha, CodUsuarioSale, Confirmado, CodMotivo,
                 CodUsuarioRecibe, Referencia)
            SELECT NumOperacionTransferencia, SucSale, SucRecibe, Fecha, CodUsuarioSale, Confirmado, CodMotivo,
                   CodUsuarioRecibe, Referencia
            FROM SOLTENIX.SOLTENIX.TransferenciaSucursal
            WHERE NumOperacionTransferencia = @intNumTrans
              AND SucSale = @chrSucEnvia;

        DELETE FROM SOLTENIX_CENTRAL.SOLTENIX.TransferenciaSucursalDetalle
        WHERE NumOperacionTransferencia = @intNumTrans
          AND SucSale = @chrSucEnvia;

        INSERT INTO SOLTENIX_CENTRAL.SOLTENIX.TransferenciaSucursalDetalle
            (NumOperacionTransferencia, SucSale, SucRecibe, CodInsumo, Cantidad, SaldoActual, Recibido)
        SELECT NumOperacionTransferencia, SucSale, SucRecibe, CodInsumo, Cantidad, SaldoActual, Recibido
        FROM SOLTENIX.SOLTENIX.TransferenciaSucursalDetalle
        WHERE NumOperacionTransferencia = @intNumTrans
          AND SucSale = @chrSucEnvia;

        COMMIT TRANSACTION;

        SELECT CAST('PROCESO CONCLUIDO' AS nvarchar(4000)) AS Resultado;
    END TRY
    BEGIN CATCH
        IF @@TRANCOUNT > 0
            ROLLBACK TRANSACTION;
        SELECT CAST('ERROR: ' + ERROR_MESSAGE() AS nvarchar(4000)) AS Resultado;
    END CATCH
END
GO

-- Sends the receipt of a transfer (confirmed flag, receiving user, received quantities) to central.
CREATE PROCEDURE SOLTENIX.ConfirmaTransferenciaSSIS
    @chrSucEnvia nvarchar(2),
    @chrSucRecibe nvarchar(2),
    @intNumTrans int
AS
BEGIN
    SET NOCOUNT ON;

    BEGIN TRY
        IF NOT EXISTS (SELECT 1 FROM SOLTENIX_CENTRAL.SOLTENIX.TransferenciaSucursal
                       WHERE NumOperacionTransferencia = @intNumTrans AND SucSale = @chrSucEnvia)
        BEGIN
            SELECT CAST('ERROR: la transferencia ' + CAST(@intNumTrans AS nvarchar(20)) + ' no está en central.' AS nvarchar(4000)) AS Resultado;
            RETURN;
        END

        BEGIN TRANSACTION;

        UPDATE C
           SET C.Confirmado = L.Confirmado, C.CodUsuarioRecibe = L.CodUsuarioRecibe
        FROM SOLTENIX_CENTRAL.SOLTENIX.TransferenciaSucursal C
        INNER JOIN SOLTENIX.SOLTENIX.TransferenciaSucursal L
                ON L.NumOperacionTransferencia = C.NumOperacionTransferencia AND L.SucSale = C.SucSale
        WHERE C.NumOperacionTransferencia = @intNumTrans
          AND C.SucSale = @chrSucEnvia
          AND ISNULL(C.SucRecibe, '') = ISNULL(@chrSucRecibe, '');

        UPDATE C
           SET C.Recibido = L.Recibido
        FROM SOLTENIX_CENTRAL.SOLTENIX.TransferenciaSucursalDetalle C
        INNER JOIN SOLTENIX.SOLTENIX.TransferenciaSucursalDetalle L
                ON L.NumOperacionTransferencia = C.NumOperacionTransferencia AND L.SucSale = C.SucSale
               AND L.CodInsumo = C.CodInsumo
        WHERE C.NumOperacionTransferencia = @intNumTrans
          AND C.SucSale = @chrSucEnvia;

        COMMIT TRANSACTION;

        SELECT CAST('PROCESO CONCLUIDO' AS nvarchar(4000)) AS Resultado;
    END TRY
    BEGIN CATCH
        IF @@TRANCOUNT > 0
            ROLLBACK TRANSACTION;
        SELECT CAST('ERROR: ' + ERROR_MESSAGE() AS nvarchar(4000)) AS Resultado;
    END CATCH
END
GO

-- Sends the dosages (invoice authorizations) of branch @psucursal to central.
CREATE PROCEDURE SOLTENIX.DosificacionSSIS
    @psucursal nvarchar(2)
AS
BEGIN
    SET NOCOUNT ON;

    BEGIN TRY
        BEGIN TRANSACTION;

        UPDATE C
           SET C.EnUso = L.EnUso, C.Actual = L.Actual, C.FechaExpiracion = L.FechaExpiracion, C.Final = L.Final,
               C.Finalizada = L.Finalizada, C.Inicio = L.Inicio, C.Llave = L.Llave, C.RManual = L.RManual,
               C.Numero = L.Numero, C.Sfc = L.Sfc, C.CodUsuario = L.CodUsuario, C.Fecha = L.Fecha,
               C.CodSucursal = L.CodSucursal, C.CodLeyenda = L.CodLeyenda
        FROM SOLTENIX_CENTRAL.SOLTENIX.Dosificacion C
        INNER JOIN SOLTENIX.SOLTENIX.Dosificacion L ON L.NumAutorizacion = C.NumAutorizacion
        WHERE L.CodSucursal = @psucursal;

        INSERT INTO SOLTENIX_CENTRAL.SOLTENIX.Dosificacion
            (NumAutorizacion, EnUso, Actual, FechaExpiracion, Final, Finalizada, Inicio, Llave, RManual, Numero, Sfc,
             CodUsuario, Fecha, CodSucursal, CodLeyenda)
        SELECT L.NumAutorizacion, L.EnUso, L.Actual, L.FechaExpiracion, L.Final, L.Finalizada, L.Inicio, L.Llave,
               L.RManual, L.Numero, L.Sfc, L.CodUsuario, L.Fecha, L.CodSucursal, L.CodLeyenda
        FROM SOLTENIX.SOLTENIX.Dosificacion L
        WHERE L.CodSucursal = @psucursal
          AND NOT EXISTS (SELECT 1 FROM SOLTENIX_CENTRAL.SOLTENIX.Dosificacion C WHERE C.NumAutorizacion = L.NumAutorizacion);

        COMMIT TRANSACTION;

        SELECT CAST('PROCESO CONCLUIDO' AS nvarchar(4000)) AS Resultado;
    END TRY
    BEGIN CATCH
        IF @@TRANCOUNT > 0
            ROLLBACK TRANSACTION;
        SELECT CAST('ERROR: ' + ERROR_MESSAGE() AS nvarchar(4000)) AS Resultado;
    END CATCH
END
GO

-- Sends the state (in use, finished, current number) of one dosage of branch @psucursal to central.
CREATE PROCEDURE SOLTENIX.ActivaDesactivaDosificacionSSIS
    @psucursal nvarchar(2),
    @vchNumAutorizacion nvarchar(50)
AS
BEGIN
    SET NOCOUNT ON;

    BEGIN TRY
        IF NOT EXISTS (SELECT 1 FROM SOLTENIX.SOLTENIX.Dosificacion
                       WHERE NumAutorizacion = @vchNumAutorizacion AND CodSucursal = @psucursal)
        BEGIN
            SELECT CAST('ERROR: la dosificación ' + ISNULL(@vchNumAutorizacion, '') + ' no existe.' AS nvarchar(4000)) AS Resultado;
            RETURN;
        END

        BEGIN TRANSACTION;

        IF EXISTS (SELECT 1 FROM SOLTENIX_CENTRAL.SOLTENIX.Dosificacion WHERE NumAutorizacion = @vchNumAutorizacion)
            UPDATE C
               SET C.EnUso = L.EnUso, C.Finalizada = L.Finalizada, C.Actual = L.Actual
            FROM SOLTENIX_CENTRAL.SOLTENIX.Dosificacion C
            INNER JOIN SOLTENIX.SOLTENIX.Dosificacion L ON L.NumAutorizacion = C.NumAutorizacion
            WHERE C.NumAutorizacion = @vchNumAutorizacion;
        ELSE
            INSERT INTO SOLTENIX_CENTRAL.SOLTENIX.Dosificacion
                (NumAutorizacion, EnUso, Actual, FechaExpiracion, Final, Finalizada, Inicio, Llave, RManual, Numero, Sfc,
                 CodUsuario, Fecha, CodSucursal, CodLeyenda)
            SELECT NumAutorizacion, EnUso, Actual, FechaExpiracion, Final, Finalizada, Inicio, Llave, RManual, Numero, Sfc,
                   CodUsuario, Fecha, CodSucursal, CodLeyenda
            FROM SOLTENIX.SOLTENIX.Dosificacion
            WHERE NumAutorizacion = @vchNumAutorizacion;

        COMMIT TRANSACTION;

        SELECT CAST('PROCESO CONCLUIDO' AS nvarchar(4000)) AS Resultado;
    END TRY
    BEGIN CATCH
        IF @@TRANCOUNT > 0
            ROLLBACK TRANSACTION;
        SELECT CAST('ERROR: ' + ERROR_MESSAGE() AS nvarchar(4000)) AS Resultado;
    END CATCH
END
GO

-- Brings down the dosages central holds for this branch (Config WC_SUC): new ones are inserted,
-- known ones take central's data except the current number, which the branch keeps.
CREATE PROCEDURE SOLTENIX.DosificacionSucursalSSIS
AS
BEGIN
    SET NOCOUNT ON;

    DECLARE @vCodSucursal nvarchar(2);

    BEGIN TRY
        SELECT @vCodSucursal = RTRIM(Valor) FROM SOLTENIX.SOLTENIX.Config WHERE Variable = 'WC_SUC';

        BEGIN TRANSACTION;

        UPDATE L
           SET L.EnUso = C.EnUso, L.FechaExpiracion = C.FechaExpiracion, L.Final = C.Final,
               L.Finalizada = C.Finalizada, L.Inicio = C.Inicio, L.Llave = C.Llave, L.RManual = C.RManual,
               L.Numero = C.Numero, L.Sfc = C.Sfc, L.CodLeyenda = C.CodLeyenda
        FROM SOLTENIX.SOLTENIX.Dosificacion L
        INNER JOIN SOLTENIX_CENTRAL.SOLTENIX.Dosificacion C ON C.NumAutorizacion = L.NumAutorizacion
        WHERE C.CodSucursal = @vCodSucursal;

        INSERT INTO SOLTENIX.SOLTENIX.Dosificacion
            (NumAutorizacion, EnUso, Actual, FechaExpiracion, Final, Finalizada, Inicio, Llave, RManual, Numero, Sfc,
             CodUsuario, Fecha, CodSucursal, CodLeyenda)
        SELECT C.NumAutorizacion, C.EnUso, C.Actual, C.FechaExpiracion, C.Final, C.Finalizada, C.Inicio, C.Llave,
               C.RManual, C.Numero, C.Sfc, C.CodUsuario, C.Fecha, C.CodSucursal, C.CodLeyenda
        FROM SOLTENIX_CENTRAL.SOLTENIX.Dosificacion C
        WHERE C.CodSucursal = @vCodSucursal
          AND NOT EXISTS (SELECT 1 FROM SOLTENIX.SOLTENIX.Dosificacion L WHERE L.NumAutorizacion = C.NumAutorizacion);

        COMMIT TRANSACTION;

        SELECT CAST('PROCESO CONCLUIDO' AS nvarchar(4000)) AS Resultado;
    END TRY
    BEGIN CATCH
        IF @@TRANCOUNT > 0
            ROLLBACK TRANSACTION;
        SELECT CAST('ERROR: ' + ERROR_MESSAGE() AS nvarchar(4000)) AS Resultado;
    END CATCH
END
GO

-- Brings down central's servers and users per server (Servidores, UsuarioServidores), replacing
-- the branch's copies.
CREATE PROCEDURE SOLTENIX.UsuariosServidoresSSIS
AS
BEGIN
    SET NOCOUNT ON;

    BEGIN TRY
        BEGIN TRANSACTION;

        DELETE FROM SOLTENIX.SOLTENIX.UsuarioServidores;
        DELETE FROM SOLTENIX.SOLTENIX.Servidores;

        INSERT INTO SOLTENIX.SOLTENIX.Servidores (IdServidor, IdRegion, IpServidor, NombreServidor, Central, Activo)
        SELECT IdServidor, IdRegion, IpServidor, NombreServidor, Central, Activo
        FROM SOLTENIX_CENTRAL.SOLTENIX.Servidores;

        INSERT INTO SOLTENIX.SOLTENIX.UsuarioServidores (UsuarioServidorId, CodUsuario, IdRegion, IpServidor, Activo, IdServidor)
        SELECT UsuarioServidorId, CodUsuario, IdRegion, IpServidor, Activo, IdServidor
        FROM SOLTENIX_CENTRAL.SOLTENIX.UsuarioServidores;

        COMMIT TRANSACTION;

        SELECT CAST('PROCESO CONCLUIDO' AS nvarchar(4000)) AS Resultado;
    END TRY
    BEGIN CATCH
        IF @@TRANCOUNT > 0
            ROLLBACK TRANSACTION;
        SELECT CAST('ERROR: ' + ERROR_MESSAGE() AS nvarchar(4000)) AS Resultado;
    END CATCH
END
GO

-- Sends a user's login (password, options, expiry, state) to central. The caller reads the result
-- as a string (the EF model types it as bit).
CREATE PROCEDURE SOLTENIX.LoginActCentralSSIS
    @pcodigo nvarchar(20)
AS
BEGIN
    SET NOCOUNT ON;

    BEGIN TRY
        BEGIN TRANSACTION;

        IF EXISTS (SELECT 1 FROM SOLTENIX_CENTRAL.SOLTENIX.Login WHERE CodUsuario = @pcodigo)
            UPDATE C
               SET C.Pass = L.Pass, C.Opciones = L.Opciones, C.FechaExp = L.FechaExp, C.FechaMod = L.FechaMod,
                   C.Activo = L.Activo, C.Bloqueado = L.Bloqueado, C.PassJefeTurno = L.PassJefeTurno
            FROM SOLTENIX_CENTRAL.SOLTENIX.Login C
            INNER JOIN SOLTENIX.SOLTENIX.Login L ON L.CodUsuario = C.CodUsuario
            WHERE C.CodUsuario = @pcodigo;
        ELSE
            INSERT INTO SOLTENIX_CENTRAL.SOLTENIX.Login (CodUsuario, Pass, Opciones, FechaExp, FechaMod, Activo, Bloqueado, PassJefeTurno)
            SELECT CodUsuario, Pass, Opciones, FechaExp, FechaMod, Activo, Bloqueado, PassJefeTurno
            FROM SOLTENIX.SOLTENIX.Login
            WHERE CodUsuario = @pcodigo;

        COMMIT TRANSACTION;

        SELECT CAST('PROCESO CONCLUIDO' AS nvarchar(4000)) AS Resultado;
    END TRY
    BEGIN CATCH
        IF @@TRANCOUNT > 0
            ROLLBACK TRANSACTION;
        SELECT CAST('ERROR: ' + ERROR_MESSAGE() AS nvarchar(4000)) AS Resultado;
    END CATCH
END
GO

-- Brings down central's invoice footer texts (TextoFactura, ConfigImpresionFactura), replacing the
-- branch's copies.
CREATE PROCEDURE SOLTENIX.TextoPieFacturaSSIS
AS
BEGIN
    SET NOCOUNT ON;

    BEGIN TRY
        BEGIN TRANSACTION;

        DELETE FROM SOLTENIX.SOLTENIX.ConfigImpresionFactura;
        DELETE FROM SOLTENIX.SOLTENIX.TextoFactura;

        INSERT INTO SOLTENIX.SOLTENIX.TextoFactura (IdTexto, FechaInicio, FechaFin)
        SELECT IdTexto, FechaInicio, FechaFin
        FROM SOLTENIX_CENTRAL.SOLTENIX.TextoFactura;

        INSERT INTO SOLTENIX.SOLTENIX.ConfigImpresionFactura (IdTexto, Seccion, TextoLinea)
        SELECT IdTexto, Seccion, TextoLinea
        FROM SOLTENIX_CENTRAL.SOLTENIX.ConfigImpresionFactura;

        COMMIT TRANSACTION;

        SELECT CAST('PROCESO CONCLUIDO' AS nvarchar(4000)) AS Resultado;
    END TRY
    BEGIN CATCH
        IF @@TRANCOUNT > 0
            ROLLBACK TRANSACTION;
        SELECT CAST('ERROR: ' + ERROR_MESSAGE() AS nvarchar(4000)) AS Resultado;
    END CATCH
END
GO

-- Sends the balance of one account to central after the branch changed it (an annulled credit
-- sale gives the amount back): @pcliente 1 = credit customer (ClientesCuentasPorCobrar, the whole
-- row when central does not have it), 0 = staff member (Personal).
CREATE PROCEDURE SOLTENIX.ActCuentaCentralSSIS
    @pcodigo nvarchar(20),
    @pcliente bit
AS
BEGIN
    SET NOCOUNT ON;

    BEGIN TRY
        BEGIN TRANSACTION;

        IF @pcliente = 1
        BEGIN
            IF EXISTS (SELECT 1 FROM SOLTENIX_CENTRAL.SOLTENIX.ClientesCuentasPorCobrar WHERE CodCliente = @pcodigo)
                UPDATE C
                   SET C.Saldo = L.Saldo, C.Credito = L.Credito
                FROM SOLTENIX_CENTRAL.SOLTENIX.ClientesCuentasPorCobrar C
                INNER JOIN SOLTENIX.SOLTENIX.ClientesCuentasPorCobrar L ON L.CodCliente = C.CodCliente
                WHERE C.CodCliente = @pcodigo;
            ELSE
                INSERT INTO SOLTENIX_CENTRAL.SOLTENIX.ClientesCuentasPorCobrar
                    (CodCliente, Nombres, Paterno, Materno, Ci, Credito, Saldo, Direccion, Email, Telefono, Celular,
                     CodTipoCliente, RazonSocial, Nit, Estado, FechaCreacion, Tarjeta, FechaInicio, CodSap, ClienteCorporativo)
                SELECT CodCliente, Nombres, Paterno, Materno, Ci, Credito, Saldo, Direccion, Email, Telefono, Celular,
                       CodTipoCliente, RazonSocial, Nit, Estado, FechaCreacion, Tarjeta, FechaInicio, CodSap, ClienteCorporativo
                FROM SOLTENIX.SOLTENIX.ClientesCuentasPorCobrar
                WHERE CodCliente = @pcodigo;
        END
        ELSE
        BEGIN
            UPDATE C
               SET C.Saldo = L.Saldo, C.Credito = L.Credito
            FROM SOLTENIX_CENTRAL.SOLTENIX.Personal C
            INNER JOIN SOLTENIX.SOLTENIX.Personal L ON L.CodUsuario = C.CodUsuario
            WHERE C.CodUsuario = @pcodigo;
        END

        COMMIT TRANSACTION;

        SELECT CAST('PROCESO CONCLUIDO' AS nvarchar(4000)) AS Resultado;
    END TRY
    BEGIN CATCH
        IF @@TRANCOUNT > 0
            ROLLBACK TRANSACTION;
        SELECT CAST('ERROR: ' + ERROR_MESSAGE() AS nvarchar(4000)) AS Resultado;
    END CATCH
END
GO

-- Sends an event (catering order) to central: the event, its products and its supply requests
-- (replaced there), and marks it sent in both catalogs.
CREATE PROCEDURE SOLTENIX.EventoCentralSSIS
    @pnumEvento int
AS
BEGIN
    SET NOCOUNT ON;

    BEGIN TRY
        IF NOT EXISTS (SELECT 1 FROM SOLTENIX.SOLTENIX.Eventos WHERE CodEvento = @pnumEvento)
        BEGIN
            SELECT CAST('ERROR: el evento ' + CAST(@pnumEvento AS nvarchar(20)) + ' no existe.' AS nvarchar(4000)) AS Resultado;
            RETURN;
        END

        BEGIN TRANSACTION;

        UPDATE SOLTENIX.SOLTENIX.Eventos SET Enviado = 1 WHERE CodEvento = @pnumEvento;

        IF EXISTS (SELECT 1 FROM SOLTENIX_CENTRAL.SOLTENIX.Eventos WHERE CodEvento = @pnumEvento)
            UPDATE C
               SET C.FechaRegistro = L.FechaRegistro, C.Generado = L.Generado, C.NombreEvento = L.NombreEvento,
                   C.Ubicacion = L.Ubicacion, C.FechaEvento = L.FechaEvento, C.HoraDesde = L.HoraDesde,
                   C.HoraHasta = L.HoraHasta, C.InstalacionInicio = L.InstalacionInicio,
                   C.InstalacionFinal = L.InstalacionFinal, C.Nit = L.Nit, C.RazonSocial = L.RazonSocial,
                   C.Notas = L.Notas, C.FechaPedido = L.FechaPedido, C.Enviado = L.Enviado
            FROM SOLTENIX_CENTRAL.SOLTENIX.Eventos C
            INNER JOIN SOLTENIX.SOLTENIX.Eventos L ON L.CodEvento = C.CodEvento
            WHERE C.CodEvento = @pnumEvento;
        ELSE
            INSERT INTO SOLTENIX_CENTRAL.SOLTENIX.Eventos
                (CodEvento, FechaRegistro, Generado, NombreEvento, Ubicacion, FechaEvento, HoraDesde, HoraHasta,
                 InstalacionInicio, InstalacionFinal, Nit, RazonSocial, Notas, FechaPedido, Enviado)
            SELECT CodEvento, FechaRegistro, Generado, NombreEvento, Ubicacion, FechaEvento, HoraDesde, HoraHasta,
                   InstalacionInicio, InstalacionFinal, Nit, RazonSocial, Notas, FechaPedido, Enviado
            FROM SOLTENIX.SOLTENIX.Eventos
            WHERE CodEvento = @pnumEvento;

        DELETE FROM SOLTENIX_CENTRAL.SOLTENIX.ProductosEventos WHERE CodEvento = @pnumEvento;

        INSERT INTO SOLTENIX_CENTRAL.SOLTENIX.ProductosEventos (CodEvento, FechaRegistro, Cantidad, CodProducto)
        SELECT CodEvento, FechaRegistro, Cantidad, CodProducto
        FROM SOLTENIX.SOLTENIX.ProductosEventos
        WHERE CodEvento = @pnumEvento;

        DELETE FROM SOLTENIX_CENTRAL.SOLTENIX.PedidoEventos WHERE CodEvento = @pnumEvento;

        INSERT INTO SOLTENIX_CENTRAL.SOLTENIX.PedidoEventos (CodEvento, CodSucursal, CodInsumo, Cantidad, Adicional, Enviado, CodProveedor)
        SELECT CodEvento, CodSucursal, CodInsumo, Cantidad, Adicional, Enviado, CodProveedor
        FROM SOLTENIX.SOLTENIX.PedidoEventos
        WHERE CodEvento = @pnumEvento;

        COMMIT TRANSACTION;

        SELECT CAST('PROCESO CONCLUIDO' AS nvarchar(4000)) AS Resultado;
    END TRY
    BEGIN CATCH
        IF @@TRANCOUNT > 0
            ROLLBACK TRANSACTION;
        SELECT CAST('ERROR: ' + ERROR_MESSAGE() AS nvarchar(4000)) AS Resultado;
    END CATCH
END
GO

-- Brings down the balances central keeps: credit customers (new ones whole) and staff members.
-- Returns 1 / 0 (EF function import: bit).
CREATE PROCEDURE SOLTENIX.ActCuentaSSIS
AS
BEGIN
    SET NOCOUNT ON;

    BEGIN TRY
        BEGIN TRANSACTION;

        UPDATE L
           SET L.Saldo = C.Saldo, L.Credito = C.Credito
        FROM SOLTENIX.SOLTENIX.ClientesCuentasPorCobrar L
        INNER JOIN SOLTENIX_CENTRAL.SOLTENIX.ClientesCuentasPorCobrar C ON C.CodCliente = L.CodCliente;

        INSERT INTO SOLTENIX.SOLTENIX.ClientesCuentasPorCobrar
            (CodCliente, Nombres, Paterno, Materno, Ci, Credito, Saldo, Direccion, Email, Telefono, Celular,
             CodTipoCliente, RazonSocial, Nit, Estado, FechaCreacion, Tarjeta, FechaInicio, CodSap, ClienteCorporativo)
        SELECT C.CodCliente, C.Nombres, C.Paterno, C.Materno, C.Ci, C.Credito, C.Saldo, C.Direccion, C.Email, C.Telefono,
               C.Celular, C.CodTipoCliente, C.RazonSocial, C.Nit, C.Estado, C.FechaCreacion, C.Tarjeta, C.FechaInicio,
               C.CodSap, C.ClienteCorporativo
        FROM SOLTENIX_CENTRAL.SOLTENIX.ClientesCuentasPorCobrar C
        WHERE NOT EXISTS (SELECT 1 FROM SOLTENIX.SOLTENIX.ClientesCuentasPorCobrar L WHERE L.CodCliente = C.CodCliente);

        UPDATE L
           SET L.Saldo = C.Saldo, L.Credito = C.Credito
        FROM SOLTENIX.SOLTENIX.Personal L
        INNER JOIN SOLTENIX_CENTRAL.SOLTENIX.Personal C ON C.CodUsuario = L.CodUsuario;

        COMMIT TRANSACTION;

        SELECT CAST(1 AS bit) AS Resultado;
    END TRY
    BEGIN CATCH
        IF @@TRANCOUNT > 0
            ROLLBACK TRANSACTION;
        SELECT CAST(0 AS bit) AS Resultado;
    END CATCH
END
GO

-- Sends the branch's delivery data to central: customers (updated or inserted), their addresses and
-- phones, and the orders with their products (new ones inserted; the invoiced state of known ones
-- updated). Returns 1 / 0 (EF function import: bit).
CREATE PROCEDURE SOLTENIX.DeliverySucursalSSIS
AS
BEGIN
    SET NOCOUNT ON;

    BEGIN TRY
        BEGIN TRANSACTION;

        UPDATE C
           SET C.CodCliente = L.CodCliente, C.Nombre = L.Nombre, C.Paterno = L.Paterno, C.Materno = L.Materno,
               C.Ci = L.Ci, C.Email = L.Email, C.Celular = L.Celular, C.RazonSocial = L.RazonSocial, C.Nit = L.Nit,
               C.CodSap = L.CodSap, C.Fecha = L.Fecha, C.FechaNacimiento = L.FechaNacimiento, C.Empresa = L.Empresa,
               C.TelefonoEmpresa = L.TelefonoEmpresa, C.Interno = L.Interno, C.Ocupacion = L.Ocupacion,
               C.Edad = L.Edad, C.Sexo = L.Sexo, C.Clientes = L.Clientes, C.NroTarjeta = L.NroTarjeta,
               C.ClaveTarjeta = L.ClaveTarjeta, C.CodSucursal = L.CodSucursal
        FROM SOLTENIX_CENTRAL.SOLTENIX.ClientesDelivery C
        INNER JOIN SOLTENIX.SOLTENIX.ClientesDelivery L ON L.CodDelivery = C.CodDelivery;

        INSERT INTO SOLTENIX_CENTRAL.SOLTENIX.ClientesDelivery
            (CodDelivery, CodCliente, Nombre, Paterno, Materno, Ci, Email, Celular, RazonSocial, Nit, CodSap, Fecha,
             FechaNacimiento, Empresa, TelefonoEmpresa, Interno, Ocupacion, Edad, Sexo, Clientes, NroTarjeta,
             ClaveTarjeta, CodSucursal)
        SELECT L.CodDelivery, L.CodCliente, L.Nombre, L.Paterno, L.Materno, L.Ci, L.Email, L.Celular, L.RazonSocial,
               L.Nit, L.CodSap, L.Fecha, L.FechaNacimiento, L.Empresa, L.TelefonoEmpresa, L.Interno, L.Ocupacion,
               L.Edad, L.Sexo, L.Clientes, L.NroTarjeta, L.ClaveTarjeta, L.CodSucursal
        FROM SOLTENIX.SOLTENIX.ClientesDelivery L
        WHERE NOT EXISTS (SELECT 1 FROM SOLTENIX_CENTRAL.SOLTENIX.ClientesDelivery C WHERE C.CodDelivery = L.CodDelivery);

        INSERT INTO SOLTENIX_CENTRAL.SOLTENIX.Direcciones
            (CodDelivery, DireccionDeliveryId, Descripcion, Activo, CodZona, Revisado, FechaHoraRegistro, Referencia, CodSucursal)
        SELECT L.CodDelivery, L.DireccionDeliveryId, L.Descripcion, L.Activo, L.CodZona, L.Revisado, L.FechaHoraRegistro,
               L.Referencia, L.CodSucursal
        FROM SOLTENIX.SOLTENIX.Direcciones L
        WHERE NOT EXISTS (SELECT 1 FROM SOLTENIX_CENTRAL.SOLTENIX.Direcciones C
                          WHERE C.CodDelivery = L.CodDelivery AND C.DireccionDeliveryId = L.DireccionDeliveryId);

        INSERT INTO SOLTENIX_CENTRAL.SOLTENIX.DireccionesDelivery (CodDelivery, DireccionDeliveryId, Telefono, Activo)
        SELECT L.CodDelivery, L.DireccionDeliveryId, L.Telefono, L.Activo
        FROM SOLTENIX.SOLTENIX.DireccionesDelivery L
        WHERE NOT EXISTS (SELECT 1 FROM SOLTENIX_CENTRAL.SOLTENIX.DireccionesDelivery C
                          WHERE C.CodDelivery = L.CodDelivery AND C.DireccionDeliveryId = L.DireccionDeliveryId
                            AND C.Telefono = L.Telefono);

        UPDATE C
           SET C.Facturado = L.Facturado, C.Comanda = L.Comanda, C.IdFactur = L.IdFactur, C.EnUso = L.EnUso,
               C.Reclamo = L.Reclamo
        FROM SOLTENIX_CENTRAL.SOLTENIX.HistorialAtencionDelivery C
        INNER JOIN SOLTENIX.SOLTENIX.HistorialAtencionDelivery L
                ON L.CodDelivery = C.CodDelivery AND L.Delivery = C.Delivery;

        INSERT INTO SOLTENIX_CENTRAL.SOLTENIX.HistorialAtencionDelivery
            (CodDelivery, Delivery, Nombre, Ci, Nit, RazonSocial, CostoEnvio, Telefono, DireccionId, Direccion,
             Transporte, AtencionDelivery, CodTelefonista, EnUso, Facturado, Entregado, Total, Cambio, CostoDeEnvio,
             TotalNeto, Cambio2, Prioridad, Comanda, CodSucursal, IdFactur, FechaRegistro, Reclamo, Observaciones,
             MontoTarjeta)
        SELECT L.CodDelivery, L.Delivery, L.Nombre, L.Ci, L.Nit, L.RazonSocial, L.CostoEnvio, L.Telefono, L.DireccionId,
               L.Direccion, L.Transporte, L.AtencionDelivery, L.CodTelefonista, L.EnUso, L.Facturado, L.Entregado,
               L.Total, L.Cambio, L.CostoDeEnvio, L.TotalNeto, L.Cambio2, L.Prioridad, L.Comanda, L.CodSucursal,
               L.IdFactur, L.FechaRegistro, L.Reclamo, L.Observaciones, L.MontoTarjeta
        FROM SOLTENIX.SOLTENIX.HistorialAtencionDelivery L
        WHERE NOT EXISTS (SELECT 1 FROM SOLTENIX_CENTRAL.SOLTENIX.HistorialAtencionDelivery C
                          WHERE C.CodDelivery = L.CodDelivery AND C.Delivery = L.Delivery);

        INSERT INTO SOLTENIX_CENTRAL.SOLTENIX.ProductosClientesDelivery
            (CodDelivery, CodProducto, Delivery, Cantidad, Descripcion, Precio, Debe, Presa, Soda, Producto, LocalLlevar,
             IdFactur, CodSucursal, TextoExtra, FechaHoraRegistro)
        SELECT L.CodDelivery, L.CodProducto, L.Delivery, L.Cantidad, L.Descripcion, L.Precio, L.Debe, L.Presa, L.Soda,
               L.Producto, L.LocalLlevar, L.IdFactur, L.CodSucursal, L.TextoExtra, L.FechaHoraRegistro
        FROM SOLTENIX.SOLTENIX.ProductosClientesDelivery L
        WHERE NOT EXISTS (SELECT 1 FROM SOLTENIX_CENTRAL.SOLTENIX.ProductosClientesDelivery C
                          WHERE C.CodDelivery = L.CodDelivery AND C.Delivery = L.Delivery AND C.CodProducto = L.CodProducto);

        COMMIT TRANSACTION;

        SELECT CAST(1 AS bit) AS Resultado;
    END TRY
    BEGIN CATCH
        IF @@TRANCOUNT > 0
            ROLLBACK TRANSACTION;
        SELECT CAST(0 AS bit) AS Resultado;
    END CATCH
END
GO

-- Sends the branch's daily stock counts to central: count headers (ConteoPlantilla) and lines
-- (ExistenciaDiaria) central does not have, and the confirmation of the ones it has.
CREATE PROCEDURE SOLTENIX.ExistenciasSSIS
AS
BEGIN
    SET NOCOUNT ON;

    BEGIN TRY
        BEGIN TRANSACTION;

        UPDATE C
           SET C.Confirmado = L.Confirmado, C.FechaHoraConfirmacion = L.FechaHoraConfirmacion
        FROM SOLTENIX_CENTRAL.SOLTENIX.ConteoPlantilla C
        INNER JOIN SOLTENIX.SOLTENIX.ConteoPlantilla L
                ON L.CodSucursal = C.CodSucursal AND L.Fecha = C.Fecha AND L.CodPlantilla = C.CodPlantilla;

        INSERT INTO SOLTENIX_CENTRAL.SOLTENIX.ConteoPlantilla
            (CodSucursal, Fecha, CodPlantilla, Confirmado, FechaHoraConfirmacion, CodUsuario, FechaHoraRegistro)
        SELECT L.CodSucursal, L.Fecha, L.CodPlantilla, L.Confirmado, L.FechaHoraConfirmacion, L.CodUsuario, L.FechaHoraRegistro
        FROM SOLTENIX.SOLTENIX.ConteoPlantilla L
        WHERE NOT EXISTS (SELECT 1 FROM SOLTENIX_CENTRAL.SOLTENIX.ConteoPlantilla C
                          WHERE C.CodSucursal = L.CodSucursal AND C.Fecha = L.Fecha AND C.CodPlantilla = L.CodPlantilla);

        UPDATE C
           SET C.CantVerificada = L.CantVerificada, C.Procesado = L.Procesado, C.Pendiente = L.Pendiente,
               C.FechaConfirmacion = L.FechaConfirmacion
        FROM SOLTENIX_CENTRAL.SOLTENIX.ExistenciaDiaria C
        INNER JOIN SOLTENIX.SOLTENIX.ExistenciaDiaria L
                ON L.CodSucursal = C.CodSucursal AND L.Fecha = C.Fecha AND L.CodPlantilla = C.CodPlantilla
               AND L.CodInsumo = C.CodInsumo;

        INSERT INTO SOLTENIX_CENTRAL.SOLTENIX.ExistenciaDiaria
            (CodSucursal, Fecha, CodPlantilla, CodInsumo, Inicial, CantIngreso, CantTraspaso, CantDesperdiciada,
             CantRefrigerio, CantControlCalidad, InventarioFinal, Uso, Ventas, Diferencia, CantVerificada, Observaciones,
             Procesado, Pendiente, FechaConfirmacion)
        SELECT L.CodSucursal, L.Fecha, L.CodPlantilla, L.CodInsumo, L.Inicial, L.CantIngreso, L.CantTraspaso,
               L.CantDesperdiciada, L.CantRefrigerio, L.CantControlCalidad, L.InventarioFinal, L.Uso, L.Ventas,
               L.Diferencia, L.CantVerificada, L.Observaciones, L.Procesado, L.Pendiente, L.FechaConfirmacion
        FROM SOLTENIX.SOLTENIX.ExistenciaDiaria L
        WHERE NOT EXISTS (SELECT 1 FROM SOLTENIX_CENTRAL.SOLTENIX.ExistenciaDiaria C
                          WHERE C.CodSucursal = L.CodSucursal AND C.Fecha = L.Fecha AND C.CodPlantilla = L.CodPlantilla
                            AND C.CodInsumo = L.CodInsumo);

        COMMIT TRANSACTION;

        SELECT CAST('PROCESO CONCLUIDO' AS nvarchar(4000)) AS Resultado;
    END TRY
    BEGIN CATCH
        IF @@TRANCOUNT > 0
            ROLLBACK TRANSACTION;
        SELECT CAST('ERROR: ' + ERROR_MESSAGE() AS nvarchar(4000)) AS Resultado;
    END CATCH
END
GO

-- Sends the branch's stock to central: current balances (StockInsumoSaldoActual, updated or
-- inserted) and the warehouse ins and outs central does not have.
CREATE PROCEDURE SOLTENIX.InventariosSSIS
AS
BEGIN
    SET NOCOUNT ON;

    BEGIN TRY
        BEGIN TRANSACTION;

        UPDATE C
           SET C.Cantidad = L.Cantidad, C.StockMinimo = L.StockMinimo, C.StockMaximo = L.StockMaximo
        FROM SOLTENIX_CENTRAL.SOLTENIX.StockInsumoSaldoActual C
        INNER JOIN SOLTENIX.SOLTENIX.StockInsumoSaldoActual L
                ON L.CodSucursal = C.CodSucursal AND L.CodInsumo = C.CodInsumo;

        INSERT INTO SOLTENIX_CENTRAL.SOLTENIX.StockInsumoSaldoActual (CodSucursal, Cantidad, CodInsumo, StockMinimo, StockMaximo)
        SELECT L.CodSucursal, L.Cantidad, L.CodInsumo, L.StockMinimo, L.StockMaximo
        FROM SOLTENIX.SOLTENIX.StockInsumoSaldoActual L
        WHERE NOT EXISTS (SELECT 1 FROM SOLTENIX_CENTRAL.SOLTENIX.StockInsumoSaldoActual C
                          WHERE C.CodSucursal = L.CodSucursal AND C.CodInsumo = L.CodInsumo);

        INSERT INTO SOLTENIX_CENTRAL.SOLTENIX.IngresoSalidasAlmacen
            (CodSucursal, NroIngresoSalida, Ingreso, Fecha, NumFactura, CodUsuario, CodMotivo, CodProveedor, Referencia)
        SELECT L.CodSucursal, L.NroIngresoSalida, L.Ingreso, L.Fecha, L.NumFactura, L.CodUsuario, L.CodMotivo,
               L.CodProveedor, L.Referencia
        FROM SOLTENIX.SOLTENIX.IngresoSalidasAlmacen L
        WHERE NOT EXISTS (SELECT 1 FROM SOLTENIX_CENTRAL.SOLTENIX.IngresoSalidasAlmacen C
                          WHERE C.CodSucursal = L.CodSucursal AND C.NroIngresoSalida = L.NroIngresoSalida
                            AND C.Ingreso = L.Ingreso);

        INSERT INTO SOLTENIX_CENTRAL.SOLTENIX.IngresoSalidasAlmacenDetalle
            (CodSucursal, NroIngresoSalida, Ingreso, CodInsumo, Fecha, Cantidad, SaldoActual)
        SELECT L.CodSucursal, L.NroIngresoSalida, L.Ingreso, L.CodInsumo, L.Fecha, L.Cantidad, L.SaldoActual
        FROM SOLTENIX.SOLTENIX.IngresoSalidasAlmacenDetalle L
        WHERE NOT EXISTS (SELECT 1 FROM SOLTENIX_CENTRAL.SOLTENIX.IngresoSalidasAlmacenDetalle C
                          WHERE C.CodSucursal = L.CodSucursal AND C.NroIngresoSalida = L.NroIngresoSalida
                            AND C.Ingreso = L.Ingreso AND C.CodInsumo = L.CodInsumo);

        COMMIT TRANSACTION;

        SELECT CAST('PROCESO CONCLUIDO' AS nvarchar(4000)) AS Resultado;
    END TRY
    BEGIN CATCH
        IF @@TRANCOUNT > 0
            ROLLBACK TRANSACTION;
        SELECT CAST('ERROR: ' + ERROR_MESSAGE() AS nvarchar(4000)) AS Resultado;
    END CATCH
END
GO

-- Sends the supplies the branch used (MaterialUsoProduccion) that central does not have.
CREATE PROCEDURE SOLTENIX.MaterialUsoProduccionSucursalSSIS
AS
BEGIN
    SET NOCOUNT ON;

    BEGIN TRY
        BEGIN TRANSACTION;

        INSERT INTO SOLTENIX_CENTRAL.SOLTENIX.MaterialUsoProduccion
            (Jornalizacion, CodSucursal, IdFactur, CodProducto, CodInsumo, CodTipoProduccion, Fecha, Cantidad)
        SELECT L.Jornalizacion, L.CodSucursal, L.IdFactur, L.CodProducto, L.CodInsumo, L.CodTipoProduccion, L.Fecha, L.Cantidad
        FROM SOLTENIX.SOLTENIX.MaterialUsoProduccion L
        WHERE NOT EXISTS (SELECT 1 FROM SOLTENIX_CENTRAL.SOLTENIX.MaterialUsoProduccion C
                          WHERE C.Jornalizacion = L.Jornalizacion AND C.CodSucursal = L.CodSucursal
                            AND C.IdFactur = L.IdFactur AND C.CodProducto = L.CodProducto
                            AND C.CodInsumo = L.CodInsumo AND C.CodTipoProduccion = L.CodTipoProduccion);

        COMMIT TRANSACTION;

        SELECT CAST('PROCESO CONCLUIDO' AS nvarchar(4000)) AS Resultado;
    END TRY
    BEGIN CATCH
        IF @@TRANCOUNT > 0
            ROLLBACK TRANSACTION;
        SELECT CAST('ERROR: ' + ERROR_MESSAGE() AS nvarchar(4000)) AS Resultado;
    END CATCH
END
GO

-- Sends the branch's closed sales to central: invoices and lines central does not have, and the
-- state of the ones it has (an invoice voided after it was sent).
CREATE PROCEDURE SOLTENIX.VentasSucursalSSIS
AS
BEGIN
    SET NOCOUNT ON;

    BEGIN TRY
        BEGIN TRANSACTION;

        UPDATE C
           SET C.Estado = L.Estado, C.Jornalizado = L.Jornalizado, C.Jornalizacion = L.Jornalizacion,
               C.FechaHoraJornalizacion = L.FechaHoraJornalizacion
        FROM SOLTENIX_CENTRAL.SOLTENIX.Factur C
        INNER JOIN SOLTENIX.SOLTENIX.Factur L ON L.CodSucursal = C.CodSucursal AND L.IdFactur = C.IdFactur;

        INSERT INTO SOLTENIX_CENTRAL.SOLTENIX.Factur
            (CodSucursal, IdFactur, NumAutorizacion, Factura, Comanda, Fecha, CodCliente, CodControl, Anotado, Descuento,
             Cobrado, Nombre, TipoConsumo, Vale, NumCanje, CodDescuento, CodUsuario, Nit, Jornalizacion,
             FechaHoraJornalizacion, FechaHoraRegistro, Estado, Jornalizado, CodReferencia, CodVale, CodPuntoDeVenta,
             NroHabilitacionCajero, Moneda, CuentasXCobrar, Vales, Tarjeta, CobradoUsd, CodUsuarioVenta, Cambio,
             Efectivo, CodDelivery, NDireccion)
        SELECT L.CodSucursal, L.IdFactur, L.NumAutorizacion, L.Factura, L.Comanda, L.Fecha, L.CodCliente, L.CodControl,
               L.Anotado, L.Descuento, L.Cobrado, L.Nombre, L.TipoConsumo, L.Vale, L.NumCanje, L.CodDescuento,
               L.CodUsuario, L.Nit, L.Jornalizacion, L.FechaHoraJornalizacion, L.FechaHoraRegistro, L.Estado,
               L.Jornalizado, L.CodReferencia, L.CodVale, L.CodPuntoDeVenta, L.NroHabilitacionCajero, L.Moneda,
               L.CuentasXCobrar, L.Vales, L.Tarjeta, L.CobradoUsd, L.CodUsuarioVenta, L.Cambio, L.Efectivo,
               L.CodDelivery, L.NDireccion
        FROM SOLTENIX.SOLTENIX.Factur L
        WHERE NOT EXISTS (SELECT 1 FROM SOLTENIX_CENTRAL.SOLTENIX.Factur C
                          WHERE C.CodSucursal = L.CodSucursal AND C.IdFactur = L.IdFactur);

        INSERT INTO SOLTENIX_CENTRAL.SOLTENIX.FacturDetalle
            (CodSucursal, IdFactur, CodProducto, Cantidad, Anotado, Descuento, Cobrado)
        SELECT L.CodSucursal, L.IdFactur, L.CodProducto, L.Cantidad, L.Anotado, L.Descuento, L.Cobrado
        FROM SOLTENIX.SOLTENIX.FacturDetalle L
        WHERE NOT EXISTS (SELECT 1 FROM SOLTENIX_CENTRAL.SOLTENIX.FacturDetalle C
                          WHERE C.CodSucursal = L.CodSucursal AND C.IdFactur = L.IdFactur AND C.CodProducto = L.CodProducto);

        COMMIT TRANSACTION;

        SELECT CAST('PROCESO CONCLUIDO' AS nvarchar(4000)) AS Resultado;
    END TRY
    BEGIN CATCH
        IF @@TRANCOUNT > 0
            ROLLBACK TRANSACTION;
        SELECT CAST('ERROR: ' + ERROR_MESSAGE() AS nvarchar(4000)) AS Resultado;
    END CATCH
END
GO

-- ---------------------------------------------------------------------------------------------
-- EF function imports of EVNETECEntities that nothing calls: they exist with the parameters and the
-- result columns the model maps (Entity_Manager/*_Result.cs).

-- 1: saves a delivery customer (JSON of the ClientesDelivery entity): updates it when the code
-- exists, inserts it otherwise. Data = the code.
CREATE PROCEDURE SOLTENIX.spClientesDeliveryInsertUpdate
    @nvcClientesDelivery nvarchar(max),
    @intOpciones int
AS
BEGIN
    SET NOCOUNT ON;

    DECLARE @Cliente TABLE (
        CodDelivery nvarchar(20), CodCliente nvarchar(20), Nombre nvarchar(100), Paterno nvarchar(100),
        Materno nvarchar(100), Ci nvarchar(20), Email nvarchar(100), Celular nvarchar(50), RazonSocial nvarchar(100),
        Nit nvarchar(20), CodSap nvarchar(20), Fecha datetime2, FechaNacimiento datetime2, Empresa nvarchar(100),
        TelefonoEmpresa nvarchar(50), Interno nvarchar(20), Ocupacion nvarchar(100), Edad int, Sexo bit,
        Clientes nvarchar(100), NroTarjeta nvarchar(30), ClaveTarjeta nvarchar(100), CodSucursal nvarchar(2));
    DECLARE @vCodDelivery nvarchar(20);

    BEGIN TRY
        INSERT INTO @Cliente
        SELECT LTRIM(RTRIM(CodDelivery)), CodCliente, Nombre, Paterno, Materno, Ci, Email, Celular, RazonSocial, Nit,
               CodSap, Fecha, FechaNacimiento, Empresa, TelefonoEmpresa, Interno, Ocupacion, Edad, Sexo, Clientes,
               NroTarjeta, ClaveTarjeta, CodSucursal
        FROM OPENJSON(@nvcClientesDelivery)
        WITH (CodDelivery nvarchar(20) '$.CodDelivery', CodCliente nvarchar(20) '$.CodCliente', Nombre nvarchar(100) '$.Nombre',
              Paterno nvarchar(100) '$.Paterno', Materno nvarchar(100) '$.Materno', Ci nvarchar(20) '$.Ci',
              Email nvarchar(100) '$.Email', Celular nvarchar(50) '$.Celular', RazonSocial nvarchar(100) '$.RazonSocial',
              Nit nvarchar(20) '$.Nit', CodSap nvarchar(20) '$.CodSap', Fecha datetime2 '$.Fecha',
              FechaNacimiento datetime2 '$.FechaNacimiento', Empresa nvarchar(100) '$.Empresa',
              TelefonoEmpresa nvarchar(50) '$.TelefonoEmpresa', Interno nvarchar(20) '$.Interno',
              Ocupacion nvarchar(100) '$.Ocupacion', Edad int '$.Edad', Sexo bit '$.Sexo', Clientes nvarchar(100) '$.Clientes',
              NroTarjeta nvarchar(30) '$.NroTarjeta', ClaveTarjeta nvarchar(100) '$.ClaveTarjeta',
              CodSucursal nvarchar(2) '$.CodSucursal');

        SELECT TOP 1 @vCodDelivery = CodDelivery FROM @Cliente;

        IF ISNULL(@vCodDelivery, '') = ''
        BEGIN
            SELECT 1 AS Success, CAST(NULL AS nvarchar(max)) AS Data,
                   CAST('El código del cliente es obligatorio.' AS nvarchar(4000)) AS MensajeError;
            RETURN;
        END

        IF EXISTS (SELECT 1 FROM SOLTENIX.ClientesDelivery WHERE CodDelivery = @vCodDelivery)
            UPDATE C
               SET C.CodCliente = J.CodCliente, C.Nombre = J.Nombre, C.Paterno = J.Paterno, C.Materno = J.Materno,
                   C.Ci = J.Ci, C.Email = J.Email, C.Celular = J.Celular, C.RazonSocial = J.RazonSocial, C.Nit = J.Nit,
                   C.CodSap = J.CodSap, C.Fecha = J.Fecha, C.FechaNacimiento = J.FechaNacimiento, C.Empresa = J.Empresa,
                   C.TelefonoEmpresa = J.TelefonoEmpresa, C.Interno = J.Interno, C.Ocupacion = J.Ocupacion,
                   C.Edad = J.Edad, C.Sexo = J.Sexo, C.Clientes = J.Clientes, C.NroTarjeta = J.NroTarjeta,
                   C.ClaveTarjeta = J.ClaveTarjeta, C.CodSucursal = J.CodSucursal
            FROM SOLTENIX.ClientesDelivery C
            INNER JOIN @Cliente J ON J.CodDelivery = C.CodDelivery;
        ELSE
            INSERT INTO SOLTENIX.ClientesDelivery
                (CodDelivery, CodCliente, Nombre, Paterno, Materno, Ci, Email, Celular, RazonSocial, Nit, CodSap, Fecha,
                 FechaNacimiento, Empresa, TelefonoEmpresa, Interno, Ocupacion, Edad, Sexo, Clientes, NroTarjeta,
                 ClaveTarjeta, CodSucursal)
            SELECT CodDelivery, CodCliente, Nombre, Paterno, Materno, Ci, Email, Celular, RazonSocial, Nit, CodSap, Fecha,
                   FechaNacimiento, Empresa, TelefonoEmpresa, Interno, Ocupacion, Edad, Sexo, Clientes, NroTarjeta,
                   ClaveTarjeta, CodSucursal
            FROM @Cliente;

        SELECT 0 AS Success, CAST(@vCodDelivery AS nvarchar(max)) AS Data, CAST(NULL AS nvarchar(4000)) AS MensajeError;
    END TRY
    BEGIN CATCH
        SELECT ERROR_NUMBER() AS Success, CAST(NULL AS nvarchar(max)) AS Data, CAST(ERROR_MESSAGE() AS nvarchar(4000)) AS MensajeError;
    END CATCH
END
GO

-- Addresses with their phones (spDireccionesConsultas_Result). 1: of the customer @vchCodDelevery,
-- 2: whose street text contains @vchCriterioBusqueda. Only active addresses and phones.
CREATE PROCEDURE SOLTENIX.spDireccionesConsultas
    @vchCodDelevery nvarchar(20),
    @vchCriterioBusqueda nvarchar(200),
    @intOpciones int
AS
BEGIN
    SET NOCOUNT ON;

    SET @vchCriterioBusqueda = LTRIM(RTRIM(ISNULL(@vchCriterioBusqueda, '')));

    SELECT D.DireccionDeliveryId,
           (SELECT TOP 1 Z.Descripcion FROM SOLTENIX.Zona Z WHERE Z.CodZona = D.CodZona) AS Zona,
           D.Descripcion AS Direccion,
           D.Referencia,
           DD.Telefono,
           D.CodDelivery,
           D.CodZona
    FROM SOLTENIX.Direcciones D
    INNER JOIN SOLTENIX.DireccionesDelivery DD
            ON DD.CodDelivery = D.CodDelivery
           AND DD.DireccionDeliveryId = D.DireccionDeliveryId
           AND DD.Activo = 1
    WHERE D.Activo = 1
      AND ((@intOpciones = 1 AND D.CodDelivery = @vchCodDelevery)
        OR (@intOpciones = 2 AND D.Descripcion LIKE '%' + @vchCriterioBusqueda + '%'))
    ORDER BY D.CodDelivery, D.DireccionDeliveryId, DD.Telefono;
END
GO

-- 1: saves addresses (JSON of the Direcciones entity, one or a list): updates the existing ones,
-- inserts the others (an id of 0 takes the customer's next one).
CREATE PROCEDURE SOLTENIX.spDireccionesInsertUpdate
    @nvcDirecciones nvarchar(max),
    @intOpciones int
AS
BEGIN
    SET NOCOUNT ON;

    DECLARE @Direcciones TABLE (CodDelivery nvarchar(20), DireccionDeliveryId int, Descripcion nvarchar(200), Activo bit,
                                CodZona int, Revisado bit, FechaHoraRegistro datetime2, Referencia nvarchar(500),
                                CodSucursal nvarchar(2));

    BEGIN TRY
        INSERT INTO @Direcciones
        SELECT LTRIM(RTRIM(CodDelivery)), ISNULL(DireccionDeliveryId, 0), Descripcion, ISNULL(Activo, 1), ISNULL(CodZona, 0),
               ISNULL(Revisado, 0),
               CASE WHEN FechaHoraRegistro IS NULL OR FechaHoraRegistro < '17530101' THEN GETDATE() ELSE FechaHoraRegistro END,
               Referencia, CodSucursal
        FROM OPENJSON(@nvcDirecciones)
        WITH (CodDelivery nvarchar(20) '$.CodDelivery', DireccionDeliveryId int '$.DireccionDeliveryId',
              Descripcion nvarchar(200) '$.Descripcion', Activo bit '$.Activo', CodZona int '$.CodZona',
              Revisado bit '$.Revisado', FechaHoraRegistro datetime2 '$.FechaHoraRegistro',
              Referencia nvarchar(500) '$.Referencia', CodSucursal nvarchar(2) '$.CodSucursal');

        UPDATE J
           SET J.DireccionDeliveryId = (SELECT ISNULL(MAX(D.DireccionDeliveryId), 0) + 1
                                        FROM SOLTENIX.Direcciones D WHERE D.CodDelivery = J.CodDelivery)
        FROM @Direcciones J
        WHERE J.DireccionDeliveryId = 0;

        BEGIN TRANSACTION;

        UPDATE D
           SET D.Descripcion = J.Descripcion, D.Activo = J.Activo, D.CodZona = J.CodZona, D.Revisado = J.Revisado,
               D.FechaHoraRegistro = J.FechaHoraRegistro, D.Referencia = J.Referencia, D.CodSucursal = J.CodSucursal
        FROM SOLTENIX.Direcciones D
        INNER JOIN @Direcciones J ON J.CodDelivery = D.CodDelivery AND J.DireccionDeliveryId = D.DireccionDeliveryId;

        INSERT INTO SOLTENIX.Direcciones
            (CodDelivery, DireccionDeliveryId, Descripcion, Activo, CodZona, Revisado, FechaHoraRegistro, Referencia, CodSucursal)
        SELECT J.CodDelivery, J.DireccionDeliveryId, J.Descripcion, J.Activo, J.CodZona, J.Revisado, J.FechaHoraRegistro,
               J.Referencia, J.CodSucursal
        FROM @Direcciones J
        WHERE NOT EXISTS (SELECT 1 FROM SOLTENIX.Direcciones D
                          WHERE D.CodDelivery = J.CodDelivery AND D.DireccionDeliveryId = J.DireccionDeliveryId);

        COMMIT TRANSACTION;

        SELECT 0 AS Success, CAST(NULL AS nvarchar(max)) AS Data, CAST(NULL AS nvarchar(4000)) AS MensajeError;
    END TRY
    BEGIN CATCH
        IF @@TRANCOUNT > 0
            ROLLBACK TRANSACTION;
        SELECT ERROR_NUMBER() AS Success, CAST(NULL AS nvarchar(max)) AS Data, CAST(ERROR_MESSAGE() AS nvarchar(4000)) AS MensajeError;
    END CATCH
END
GO

-- Branches (spSucursalesConsultas_Result). 1: by code, 2: by name, 3: of the region
-- @vchCriterioBusqueda, any other option: every active branch.
CREATE PROCEDURE SOLTENIX.spSucursalesConsultas
    @vchCodSucursal nvarchar(2),
    @vchCriterioBusqueda nvarchar(200),
    @intOpciones int
AS
BEGIN
    SET NOCOUNT ON;

    SET @vchCriterioBusqueda = LTRIM(RTRIM(ISNULL(@vchCriterioBusqueda, '')));

    SELECT S.CodSucursal,
           S.NombreSucursal,
           S.Direccion,
           S.Telefono,
           S.IdRegion
    FROM SOLTENIX.Sucursales S
    WHERE (@intOpciones = 1 AND S.CodSucursal = @vchCodSucursal)
       OR (@intOpciones = 2 AND S.NombreSucursal LIKE '%' + @vchCriterioBusqueda + '%')
       OR (@intOpciones = 3 AND CAST(S.IdRegion AS nvarchar(10)) = @vchCriterioBusqueda)
       OR (ISNULL(@intOpciones, 0) NOT IN (1, 2, 3) AND ISNULL(S.Activo, 1) = 1)
    ORDER BY S.CodSucursal;
END
GO

-- Payment types (spTipoPagosConsultas_Result). 1: by id, 2: by name, any other option: every
-- active type.
CREATE PROCEDURE SOLTENIX.spTipoPagosConsultas
    @intCodTipoPago int,
    @vchCriterioBusqueda nvarchar(200),
    @intOpciones int
AS
BEGIN
    SET NOCOUNT ON;

    SET @vchCriterioBusqueda = LTRIM(RTRIM(ISNULL(@vchCriterioBusqueda, '')));

    SELECT T.TipoPagoId,
           T.Nombre
    FROM SOLTENIX.TipoPagos T
    WHERE (@intOpciones = 1 AND T.TipoPagoId = @intCodTipoPago)
       OR (@intOpciones = 2 AND T.Nombre LIKE '%' + @vchCriterioBusqueda + '%')
       OR (ISNULL(@intOpciones, 0) NOT IN (1, 2) AND T.Activo = 1)
    ORDER BY T.TipoPagoId;
END
GO

-- Delivery zones (spZonasConsultas_Result). 1: by code, 2: by description, 3: of the branch
-- @vchCriterioBusqueda, any other option: every active zone.
CREATE PROCEDURE SOLTENIX.spZonasConsultas
    @intCodZona int,
    @vchCriterioBusqueda nvarchar(200),
    @intOpciones int
AS
BEGIN
    SET NOCOUNT ON;

    SET @vchCriterioBusqueda = LTRIM(RTRIM(ISNULL(@vchCriterioBusqueda, '')));

    SELECT Z.CodZona,
           Z.Descripcion,
           Z.CodSucursal
    FROM SOLTENIX.Zona Z
    WHERE (@intOpciones = 1 AND Z.CodZona = @intCodZona)
       OR (@intOpciones = 2 AND Z.Descripcion LIKE '%' + @vchCriterioBusqueda + '%')
       OR (@intOpciones = 3 AND Z.CodSucursal = @vchCriterioBusqueda)
       OR (ISNULL(@intOpciones, 0) NOT IN (1, 2, 3) AND ISNULL(Z.Activo, 1) = 1)
    ORDER BY Z.CodSucursal, Z.CodZona;
END
GO
