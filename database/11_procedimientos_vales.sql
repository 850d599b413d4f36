-- Soltenix: stored procedures of vouchers (vales): voucher lots, release discounts, QR lookup,
-- regularisation of the valid-voucher table, vouchers redeemed at the regional (central) catalog,
-- external (FarmaCorp) vouchers and the voucher logs. Same conventions as 10_procedimientos_facturacion.sql:
-- ResultadoDto rows (Success 0 = done, ERROR_NUMBER() on a caught error, a small positive code when
-- refused), JSON read with OPENJSON ... WITH as Newtonsoft writes the DTOs (nested lists and objects
-- through JSON_QUERY, so a null one gives no rows), DateTime properties read as datetime2, no
-- transaction of their own where the caller runs them inside one.
--
-- Voucher tables: ValesLiberados (every released voucher), ValesLiberadosVigentes (the ones still to
-- redeem), ValesLiberadosLotes (vouchers of lots not yet invoiced; released into the two former when
-- the lot is invoiced), ValesLiberadosControlLotes (one row per lot), ValesProductos (products of a
-- product voucher, lot or released; Valor = 0 marks a product voucher, Valor > 0 a value voucher).

-- GestorValesLiberadosLotes (parameters bound without '@'). @pBusqueda is the customer code ('' = all).
--   1: the lot vouchers (ValesLiberadosLotes) -> ValeLiberadoDto; @pActivo = annulled ones (callers pass 0).
--   2: the lots not invoiced yet -> ValesLiberadosControlLotesDto; @pActivo = annulled ones.
--   3: the lots pending invoice (not annulled) -> ValesLiberadoClasificacionDto; @pActivo = value-voucher
--      lots (1) or product-voucher lots (0).
--   4: what the pending lots hold, per lot and product -> ProductoValesLotesDto; @pActivo = 1: value
--      vouchers (product = Config WCPROD_FRQ_VALE, quantity = vouchers, price = value), 0: the products of
--      product vouchers (quantity summed, price of StockProducto).
--   6: customers with lots pending invoice -> CodigoNombreDto.
--   8: the products of each lot voucher not annulled -> ValesProductosLotesDto.
CREATE PROCEDURE SOLTENIX.spValesLiberadosLotesConsultas
    @pOpciones int,
    @pActivo bit,
    @pBusqueda nvarchar(20)
AS
BEGIN
    SET NOCOUNT ON;

    DECLARE @vCliente nvarchar(20), @vProductoVale nvarchar(500)
    SET @vCliente = LTRIM(RTRIM(ISNULL(@pBusqueda, N'')))
    SET @pActivo = ISNULL(@pActivo, 0)

    IF @pOpciones = 1
    BEGIN
        SELECT CodReferencia, CodVale, CodTipoVale, CodCliente, NumLiberado, Valor, FechaInicio, FechaExpiracion, Autorizado,
               Anulado, Canjeado, NumCanje, CodUsuario, IdFactur, CodSucursal, Observacion, CodValeQr, FacturaRespaldo, IdRegion,
               FechaCreacionVale, FechaCanjeado
        FROM SOLTENIX.ValesLiberadosLotes
        WHERE (@vCliente = N'' OR CodCliente = @vCliente) AND Anulado = @pActivo
        ORDER BY CodCliente, NumLiberado, CodReferencia, CodVale
        RETURN
    END

    IF @pOpciones = 2
    BEGIN
        SELECT CodReferencia, CodTipoVale, CodCliente, NumLiberado, FechaInicio, FechaExpiracion, Anulado, NroFacturaRespaldo,
               Facturado, CodUsuario, ValePorValor
        FROM SOLTENIX.ValesLiberadosControlLotes
        WHERE (@vCliente = N'' OR CodCliente = @vCliente) AND Anulado = @pActivo AND Facturado = 0
        ORDER BY CodCliente, NumLiberado
        RETURN
    END

    IF @pOpciones = 3
    BEGIN
        SELECT CodReferencia, CodTipoVale, CodCliente, NumLiberado, FechaInicio, FechaExpiracion
        FROM SOLTENIX.ValesLiberadosControlLotes
        WHERE (@vCliente = N'' OR CodCliente = @vCliente) AND Anulado = 0 AND Facturado = 0 AND ValePorValor = @pActivo
        ORDER BY CodCliente, NumLiberado
        RETURN
    END

    IF @pOpciones = 4 AND @pActivo = 1
    BEGIN
        SELECT @vProductoVale = LTRIM(RTRIM(Valor)) FROM SOLTENIX.Config WHERE Variable = 'WCPROD_FRQ_VALE'

        SELECT L.CodReferencia, L.CodCliente, COUNT(*) AS Cantidad, CAST(L.Valor AS decimal(18,2)) AS Precio,
               ISNULL(@vProductoVale, N'') AS CodProducto, ISNULL(MAX(S.Articulo), N'') AS Articulo
        FROM SOLTENIX.ValesLiberadosLotes L
        INNER JOIN SOLTENIX.ValesLiberadosControlLotes C
            ON C.CodReferencia = L.CodReferencia AND C.CodCliente = L.CodCliente AND C.NumLiberado = L.NumLiberado
        LEFT JOIN SOLTENIX.StockProducto S ON S.CodProducto = @vProductoVale
        WHERE (@vCliente = N'' OR L.CodCliente = @vCliente) AND L.Anulado = 0 AND L.Valor > 0
          AND C.Anulado = 0 AND C.Facturado = 0
        GROUP BY L.CodReferencia, L.CodCliente, L.Valor
        ORDER BY L.CodCliente, L.CodReferencia
        RETURN
    END

    IF @pOpciones = 4
    BEGIN
        SELECT L.CodReferencia, L.CodCliente, SUM(P.Cantidad) AS Cantidad, ISNULL(MAX(S.Precio), 0) AS Precio,
               P.CodProducto, ISNULL(MAX(S.Articulo), P.CodProducto) AS Articulo
        FROM SOLTENIX.ValesLiberadosLotes L
        INNER JOIN SOLTENIX.ValesLiberadosControlLotes C
            ON C.CodReferencia = L.CodReferencia AND C.CodCliente = L.CodCliente AND C.NumLiberado = L.NumLiberado
        INNER JOIN SOLTENIX.ValesProductos P ON P.CodReferencia = L.CodReferencia AND P.CodVale = L.CodVale
        LEFT JOIN SOLTENIX.StockProducto S ON S.CodProducto = P.CodProducto
        WHERE (@vCliente = N'' OR L.CodCliente = @vCliente) AND L.Anulado = 0 AND L.Valor = 0
          AND C.Anulado = 0 AND C.Facturado = 0
        GROUP BY L.CodReferencia, L.CodCliente, P.CodProducto
        ORDER BY L.CodCliente, L.CodReferencia, P.CodProducto
        RETURN
    END

    IF @pOpciones = 6
    BEGIN
        SELECT C.CodCliente AS Codigo,
               ISNULL(MAX(NULLIF(LTRIM(RTRIM(K.RazonSocial)), N'')),
                      ISNULL(MAX(LTRIM(RTRIM(ISNULL(K.Nombres, N'') + N' ' + ISNULL(K.Paterno, N'') + N' ' + ISNULL(K.Materno, N'')))), C.CodCliente)) AS Nombre
        FROM SOLTENIX.ValesLiberadosControlLotes C
        LEFT JOIN SOLTENIX.ClientesCuentasPorCobrar K ON K.CodCliente = C.CodCliente
        WHERE C.Anulado = 0 AND C.Facturado = 0
        GROUP BY C.CodCliente
        ORDER BY 2
        RETURN
    END

    IF @pOpciones = 8
    BEGIN
        SELECT L.CodReferencia, L.CodCliente, L.CodVale, P.CodProducto, P.Cantidad, ISNULL(S.Articulo, P.CodProducto) AS Articulo,
               ISNULL(S.Precio, 0) AS Precio
        FROM SOLTENIX.ValesLiberadosLotes L
        INNER JOIN SOLTENIX.ValesProductos P ON P.CodReferencia = L.CodReferencia AND P.CodVale = L.CodVale
        LEFT JOIN SOLTENIX.StockProducto S ON S.CodProducto = P.CodProducto
        WHERE (@vCliente = N'' OR L.CodCliente = @vCliente) AND L.Anulado = 0
        ORDER BY L.CodCliente, L.CodReferencia, L.CodVale, P.CodProducto
        RETURN
    END
END
GO

-- ValesLiberadoManager.ValesLiberadosLotesInsertUpdate: @pEntidad is an EntidadesValesLiberadosLotesDto
-- {ValesLiberadosLotes: [ValeLiberadoDto], ValesProductos: [ValeProductoDto],
--  ValesDescuentos: ValesLiberadosDescuentoDto, ValesLiberadosControlLotes: [ValesLiberadosControlLotesDto]}.
--   1: registers lots: their vouchers (ValesLiberadosLotes, not redeemed), the products of product
--      vouchers and the lot rows (taken from the vouchers when the list comes empty).
--   2: invoices lots (ValesLiberadosControlLotes with NroFacturaRespaldo): their vouchers are released
--      into ValesLiberados and ValesLiberadosVigentes with that backing invoice and leave the lot table;
--      the lot is marked invoiced. A lot already invoiced or annulled is refused (Success 1).
--   3: annuls lots not invoiced (Success 1 when one is invoiced).
-- With options 1 and 2 the discount (ValesDescuentos) is stored when its MontoDescuento is above 0.
-- -> ResultadoDto, Data = vouchers written. Runs in its own transaction.
CREATE PROCEDURE SOLTENIX.spValesLiberadosLotesInsertUpdate
    @pEntidad nvarchar(max),
    @pOpciones int
AS
BEGIN
    SET NOCOUNT ON;

    DECLARE @vCantidad int, @vAhora datetime
    DECLARE @vDescCodSucursal nvarchar(2), @vDescCodReferencia nvarchar(20), @vDescCodCliente nvarchar(20)
    DECLARE @vDescNroFactura int, @vDescFecha datetime2, @vDescMonto decimal(18,2), @vDescTotal decimal(18,2)

    DECLARE @vLotes TABLE (CodReferencia nvarchar(20), CodCliente nvarchar(20), NumLiberado int, CodTipoVale nvarchar(20),
                           FechaInicio nvarchar(30), FechaExpiracion nvarchar(30), Anulado bit, NroFacturaRespaldo int,
                           Facturado bit, CodUsuario nvarchar(20), ValePorValor bit)

    IF @pOpciones NOT IN (1, 2, 3)
    BEGIN
        SELECT 1 AS Success, N'' AS Data, N'Opción no válida.' AS MensajeError
        RETURN
    END

    BEGIN TRY
        SET @vAhora = GETDATE()
        SET @vCantidad = 0

        INSERT INTO @vLotes (CodReferencia, CodCliente, NumLiberado, CodTipoVale, FechaInicio, FechaExpiracion, Anulado,
               NroFacturaRespaldo, Facturado, CodUsuario, ValePorValor)
        SELECT CodReferencia, CodCliente, NumLiberado, CodTipoVale, FechaInicio, FechaExpiracion, ISNULL(Anulado, 0),
               ISNULL(NroFacturaRespaldo, 0), ISNULL(Facturado, 0), CodUsuario, ISNULL(ValePorValor, 0)
        FROM OPENJSON(JSON_QUERY(@pEntidad, '$.ValesLiberadosControlLotes'))
        WITH (CodReferencia nvarchar(20), CodTipoVale nvarchar(20), CodCliente nvarchar(20), NumLiberado int,
              FechaInicio nvarchar(30), FechaExpiracion nvarchar(30), Anulado bit, NroFacturaRespaldo int, Facturado bit,
              CodUsuario nvarchar(20), ValePorValor bit)

        SELECT @vDescCodSucursal = CodSucursal, @vDescCodReferencia = CodReferencia, @vDescCodCliente = CodCliente,
               @vDescNroFactura = NroFacturaRespaldo, @vDescFecha = FechaRegistro, @vDescMonto = MontoDescuento,
               @vDescTotal = MontoTotal
        FROM OPENJSON(JSON_QUERY(@pEntidad, '$.ValesDescuentos'))
        WITH (CodSucursal nvarchar(2), CodReferencia nvarchar(20), CodCliente nvarchar(20), NroFacturaRespaldo int,
              FechaRegistro datetime2, MontoDescuento decimal(18,2), MontoTotal decimal(18,2))

        IF @pOpciones = 2 AND EXISTS (SELECT 1 FROM @vLotes L
                                      INNER JOIN SOLTENIX.ValesLiberadosControlLotes C
                                          ON C.CodReferencia = L.CodReferencia AND C.CodCliente = L.CodCliente AND C.NumLiberado = L.NumLiberado
                                      WHERE C.Facturado = 1 OR C.Anulado = 1)
        BEGIN
            SELECT 1 AS Success, N'' AS Data, N'Hay lotes ya facturados o anulados.' AS MensajeError
            RETURN
        END

        IF @pOpciones = 3 AND EXISTS (SELECT 1 FROM @vLotes L
                                      INNER JOIN SOLTENIX.ValesLiberadosControlLotes C
                                          ON C.CodReferencia = L.CodReferencia AND C.CodCliente = L.CodCliente AND C.NumLiberado = L.NumLiberado
                                      WHERE C.Facturado = 1)
        BEGIN
            SELECT 1 AS Success, N'' AS Data, N'Hay lotes ya facturados; no se pueden anular.' AS MensajeError
            RETURN
        END

        BEGIN TRANSACTION

        IF @pOpciones = 1
        BEGIN
            INSERT INTO SOLTENIX.ValesLiberadosLotes (CodReferencia, CodVale, CodTipoVale, CodCliente, NumLiberado, Valor, FechaInicio,
                   FechaExpiracion, Autorizado, Anulado, Canjeado, NumCanje, CodUsuario, IdFactur, CodSucursal, Observacion, CodValeQr,
                   IdRegion, FacturaRespaldo, FechaCreacionVale, FechaCanjeado)
            SELECT CodReferencia, CodVale, CodTipoVale, CodCliente, NumLiberado, ISNULL(Valor, 0), FechaInicio, FechaExpiracion,
                   ISNULL(Autorizado, 0), ISNULL(Anulado, 0), 0, 0, CodUsuario, 0, ISNULL(CodSucursal, N''), Observacion,
                   ISNULL(CodValeQr, 0), ISNULL(IdRegion, 0), ISNULL(FacturaRespaldo, 0),
                   CASE WHEN FechaCreacionVale IS NULL OR FechaCreacionVale < '1753-01-01' THEN @vAhora ELSE FechaCreacionVale END, NULL
            FROM OPENJSON(JSON_QUERY(@pEntidad, '$.ValesLiberadosLotes'))
            WITH (CodReferencia nvarchar(20), CodVale int, CodTipoVale nvarchar(20), CodCliente nvarchar(20), NumLiberado int,
                  Valor int, FechaInicio datetime2, FechaExpiracion datetime2, Autorizado bit, Anulado bit, CodUsuario nvarchar(20),
                  CodSucursal nvarchar(2), Observacion nvarchar(500), CodValeQr bigint, IdRegion tinyint, FacturaRespaldo int,
                  FechaCreacionVale datetime2)

            SELECT @vCantidad = COUNT(*)
            FROM OPENJSON(JSON_QUERY(@pEntidad, '$.ValesLiberadosLotes')) WITH (CodVale int)

            INSERT INTO SOLTENIX.ValesProductos (CodReferencia, CodVale, CodCliente, CodProducto, Cantidad)
            SELECT P.CodReferencia, P.CodVale, MAX(P.CodCliente), P.CodProducto, SUM(ISNULL(P.Cantidad, 0))
            FROM OPENJSON(JSON_QUERY(@pEntidad, '$.ValesProductos'))
            WITH (CodReferencia nvarchar(20), CodVale int, CodCliente nvarchar(20), CodProducto nvarchar(20), Cantidad int) P
            WHERE NOT EXISTS (SELECT 1 FROM SOLTENIX.ValesProductos E
                              WHERE E.CodReferencia = P.CodReferencia AND E.CodVale = P.CodVale AND E.CodProducto = P.CodProducto)
            GROUP BY P.CodReferencia, P.CodVale, P.CodProducto

            -- Lot rows: the ones sent, or one per lot of the vouchers when none were sent.
            IF NOT EXISTS (SELECT 1 FROM @vLotes)
                INSERT INTO @vLotes (CodReferencia, CodCliente, NumLiberado, CodTipoVale, FechaInicio, FechaExpiracion, Anulado,
                       NroFacturaRespaldo, Facturado, CodUsuario, ValePorValor)
                SELECT CodReferencia, CodCliente, NumLiberado, MAX(CodTipoVale), CONVERT(varchar(10), MIN(FechaInicio), 103),
                       CONVERT(varchar(10), MAX(FechaExpiracion), 103), 0, MAX(ISNULL(FacturaRespaldo, 0)), 0, MAX(CodUsuario),
                       CASE WHEN MAX(ISNULL(Valor, 0)) > 0 THEN 1 ELSE 0 END
                FROM OPENJSON(JSON_QUERY(@pEntidad, '$.ValesLiberadosLotes'))
                WITH (CodReferencia nvarchar(20), CodCliente nvarchar(20), NumLiberado int, CodTipoVale nvarchar(20),
                      FechaInicio datetime2, FechaExpiracion datetime2, FacturaRespaldo int, CodUsuario nvarchar(20), Valor int)
                GROUP BY CodReferencia, CodCliente, NumLiberado

            INSERT INTO SOLTENIX.ValesLiberadosControlLotes (CodReferencia, CodCliente, NumLiberado, CodTipoVale, FechaInicio,
                   FechaExpiracion, Anulado, NroFacturaRespaldo, Facturado, CodUsuario, ValePorValor, FechaRegistro)
            SELECT CodReferencia, CodCliente, NumLiberado, CodTipoVale, FechaInicio, FechaExpiracion, Anulado, NroFacturaRespaldo,
                   Facturado, CodUsuario, ValePorValor, @vAhora
            FROM @vLotes
        END

        IF @pOpciones = 2
        BEGIN
            INSERT INTO SOLTENIX.ValesLiberados (CodReferencia, CodVale, CodTipoVale, CodCliente, NumLiberado, Valor, FechaInicio,
                   FechaExpiracion, Autorizado, Anulado, Canjeado, NumCanje, CodUsuario, IdFactur, CodSucursal, Observacion, CodValeQr,
                   IdRegion, FacturaRespaldo)
            SELECT V.CodReferencia, V.CodVale, V.CodTipoVale, V.CodCliente, V.NumLiberado, V.Valor, V.FechaInicio, V.FechaExpiracion,
                   V.Autorizado, 0, 0, 0, V.CodUsuario, 0, N'', V.Observacion, V.CodValeQr, V.IdRegion, L.NroFacturaRespaldo
            FROM SOLTENIX.ValesLiberadosLotes V
            INNER JOIN @vLotes L ON L.CodReferencia = V.CodReferencia AND L.CodCliente = V.CodCliente AND L.NumLiberado = V.NumLiberado
            WHERE V.Anulado = 0

            SET @vCantidad = @@ROWCOUNT

            INSERT INTO SOLTENIX.ValesLiberadosVigentes (CodReferencia, CodVale, CodTipoVale, CodCliente, NumLiberado, Valor, FechaInicio,
                   FechaExpiracion, Autorizado, Anulado, Canjeado, NumCanje, CodUsuario, IdFactur, CodSucursal, Observacion, CodValeQr,
                   IdRegion, FacturaRespaldo)
            SELECT V.CodReferencia, V.CodVale, V.CodTipoVale, V.CodCliente, V.NumLiberado, V.Valor, V.FechaInicio, V.FechaExpiracion,
                   V.Autorizado, 0, 0, 0, V.CodUsuario, 0, N'', V.Observacion, V.CodValeQr, V.IdRegion, L.NroFacturaRespaldo
            FROM SOLTENIX.ValesLiberadosLotes V
            INNER JOIN @vLotes L ON L.CodReferencia = V.CodReferencia AND L.CodCliente = V.CodCliente AND L.NumLiberado = V.NumLiberado
            WHERE V.Anulado = 0

            DELETE V
            FROM SOLTENIX.ValesLiberadosLotes V
            INNER JOIN @vLotes L ON L.CodReferencia = V.CodReferencia AND L.CodCliente = V.CodCliente AND L.NumLiberado = V.NumLiberado

            UPDATE C SET Facturado = 1, NroFacturaRespaldo = L.NroFacturaRespaldo
            FROM SOLTENIX.ValesLiberadosControlLotes C
            INNER JOIN @vLotes L ON L.CodReferencia = C.CodReferencia AND L.CodCliente = C.CodCliente AND L.NumLiberado = C.NumLiberado
        END

        IF @pOpciones = 3
        BEGIN
            UPDATE V SET Anulado = 1
            FROM SOLTENIX.ValesLiberadosLotes V
            INNER JOIN @vLotes L ON L.CodReferencia = V.CodReferencia AND L.CodCliente = V.CodCliente AND L.NumLiberado = V.NumLiberado

            SET @vCantidad = @@ROWCOUNT

            UPDATE C SET Anulado = 1
            FROM SOLTENIX.ValesLiberadosControlLotes C
            INNER JOIN @vLotes L ON L.CodReferencia = C.CodReferencia AND L.CodCliente = C.CodCliente AND L.NumLiberado = C.NumLiberado
        END

        IF @pOpciones IN (1, 2) AND ISNULL(@vDescMonto, 0) > 0
        BEGIN
            IF @vDescFecha IS NULL OR @vDescFecha < '1753-01-01'
                SET @vDescFecha = @vAhora

            IF EXISTS (SELECT 1 FROM SOLTENIX.ValesLiberadosDescuentos
                       WHERE CodSucursal = @vDescCodSucursal AND CodReferencia = @vDescCodReferencia
                         AND CodCliente = @vDescCodCliente AND NroFacturaRespaldo = ISNULL(@vDescNroFactura, 0))
                UPDATE SOLTENIX.ValesLiberadosDescuentos
                SET FechaRegistro = @vDescFecha, MontoDescuento = @vDescMonto, MontoTotal = ISNULL(@vDescTotal, 0)
                WHERE CodSucursal = @vDescCodSucursal AND CodReferencia = @vDescCodReferencia
                  AND CodCliente = @vDescCodCliente AND NroFacturaRespaldo = ISNULL(@vDescNroFactura, 0)
            ELSE
                INSERT INTO SOLTENIX.ValesLiberadosDescuentos (CodSucursal, CodReferencia, CodCliente, NroFacturaRespaldo, FechaRegistro,
                       MontoDescuento, MontoTotal)
                VALUES (@vDescCodSucursal, @vDescCodReferencia, @vDescCodCliente, ISNULL(@vDescNroFactura, 0), @vDescFecha,
                       @vDescMonto, ISNULL(@vDescTotal, 0))
        END

        COMMIT TRANSACTION

        SELECT 0 AS Success, CAST(@vCantidad AS nvarchar(20)) AS Data, N'' AS MensajeError
    END TRY
    BEGIN CATCH
        IF @@TRANCOUNT > 0
            ROLLBACK TRANSACTION
        SELECT ERROR_NUMBER() AS Success, N'' AS Data, ERROR_MESSAGE() AS MensajeError
    END CATCH
END
GO

-- ValesLiberadoManager.InsertValesLiberados, inside the caller's transaction: @pEntidad is a
-- ValesLiberadosDescuentoDto; stores (or replaces) the discount granted on the invoice backing a voucher
-- release. -> ResultadoDto.
CREATE PROCEDURE SOLTENIX.spInsertUpdateValesLiberadosDescuentos
    @pEntidad nvarchar(max)
AS
BEGIN
    SET NOCOUNT ON;

    DECLARE @vCodSucursal nvarchar(2), @vCodReferencia nvarchar(20), @vCodCliente nvarchar(20), @vNroFacturaRespaldo int
    DECLARE @vFechaRegistro datetime2, @vMontoDescuento decimal(18,2), @vMontoTotal decimal(18,2)

    BEGIN TRY
        SELECT @vCodSucursal = CodSucursal, @vCodReferencia = CodReferencia, @vCodCliente = CodCliente,
               @vNroFacturaRespaldo = ISNULL(NroFacturaRespaldo, 0), @vFechaRegistro = FechaRegistro,
               @vMontoDescuento = ISNULL(MontoDescuento, 0), @vMontoTotal = ISNULL(MontoTotal, 0)
        FROM OPENJSON(@pEntidad)
        WITH (CodSucursal nvarchar(2), CodReferencia nvarchar(20), CodCliente nvarchar(20), NroFacturaRespaldo int,
              FechaRegistro datetime2, MontoDescuento decimal(18,2), MontoTotal decimal(18,2))

        IF @vFechaRegistro IS NULL OR @vFechaRegistro < '1753-01-01'
            SET @vFechaRegistro = GETDATE()

        IF EXISTS (SELECT 1 FROM SOLTENIX.ValesLiberadosDescuentos
                   WHERE CodSucursal = @vCodSucursal AND CodReferencia = @vCodReferencia
                     AND CodCliente = @vCodCliente AND NroFacturaRespaldo = @vNroFacturaRespaldo)
            UPDATE SOLTENIX.ValesLiberadosDescuentos
            SET FechaRegistro = @vFechaRegistro, MontoDescuento = @vMontoDescuento, MontoTotal = @vMontoTotal
            WHERE CodSucursal = @vCodSucursal AND CodReferencia = @vCodReferencia
              AND CodCliente = @vCodCliente AND NroFacturaRespaldo = @vNroFacturaRespaldo
        ELSE
            INSERT INTO SOLTENIX.ValesLiberadosDescuentos (CodSucursal, CodReferencia, CodCliente, NroFacturaRespaldo, FechaRegistro,
                   MontoDescuento, MontoTotal)
            VALUES (@vCodSucursal, @vCodReferencia, @vCodCliente, @vNroFacturaRespaldo, @vFechaRegistro, @vMontoDescuento, @vMontoTotal)

        SELECT 0 AS Success, CAST(@vNroFacturaRespaldo AS nvarchar(20)) AS Data, N'' AS MensajeError
    END TRY
    BEGIN CATCH
        SELECT ERROR_NUMBER() AS Success, N'' AS Data, ERROR_MESSAGE() AS MensajeError
    END CATCH
END
GO

-- GestorValesVigentes.ObtenerCodigoValeQr (central catalog): a voucher by its QR code (@CodValeQr > 0)
-- or by series, number, type, customer and release (0 / '' = any of the last three).
-- @pNoVigentes = 0: only a voucher still to redeem (ValesLiberadosVigentes, not redeemed nor annulled)
-- and valid on @fechaLimite; 1: any released voucher (ValesLiberados), whatever its state.
-- -> ObtenerCodigoValeQrDto, one row per product of a product voucher (Codigo/Nombre = product), one row
-- for a value voucher (Codigo '', Nombre = voucher type, Cantidad 1). FechaCanje is the time of the
-- redeeming invoice, 1900-01-01 when not redeemed.
CREATE PROCEDURE SOLTENIX.spObtenerCodigoValeQr
    @fechaLimite datetime,
    @NumLiberado int,
    @strReferencia nvarchar(20),
    @CodCliente nvarchar(20),
    @CodVale int,
    @CodTipoVale nvarchar(20),
    @CodValeQr bigint,
    @pNoVigentes bit
AS
BEGIN
    SET NOCOUNT ON;

    SET @CodValeQr = ISNULL(@CodValeQr, 0)
    SET @pNoVigentes = ISNULL(@pNoVigentes, 0)

    SELECT V.CodReferencia, V.CodVale, V.CodTipoVale, V.CodCliente, V.NumLiberado, V.FechaInicio, V.FechaExpiracion,
           CAST(V.Valor AS nvarchar(20)) AS ValorVale, ISNULL(P.Cantidad, 1) AS Cantidad,
           ISNULL(P.CodProducto, N'') AS Codigo, ISNULL(S.Articulo, ISNULL(T.Descripcion, N'')) AS Nombre,
           V.CodSucursal, V.Canjeado, ISNULL(F.FechaHoraRegistro, CAST('19000101' AS datetime)) AS FechaCanje
    FROM (SELECT CodReferencia, CodVale, CodTipoVale, CodCliente, NumLiberado, Valor, FechaInicio, FechaExpiracion, Canjeado,
                 CodSucursal, IdFactur, CodValeQr
          FROM SOLTENIX.ValesLiberadosVigentes
          WHERE @pNoVigentes = 0 AND Canjeado = 0 AND Anulado = 0
            AND CONVERT(varchar(8), FechaInicio, 112) <= CONVERT(varchar(8), @fechaLimite, 112)
            AND CONVERT(varchar(8), FechaExpiracion, 112) >= CONVERT(varchar(8), @fechaLimite, 112)
          UNION ALL
          SELECT CodReferencia, CodVale, CodTipoVale, CodCliente, NumLiberado, Valor, FechaInicio, FechaExpiracion, Canjeado,
                 CodSucursal, IdFactur, CodValeQr
          FROM SOLTENIX.ValesLiberados
          WHERE @pNoVigentes = 1) V
    LEFT JOIN SOLTENIX.ValesProductos P ON P.CodReferencia = V.CodReferencia AND P.CodVale = V.CodVale
    LEFT JOIN SOLTENIX.StockProducto S ON S.CodProducto = P.CodProducto
    LEFT JOIN SOLTENIX.TipoVale T ON T.CodTipoVale = V.CodTipoVale
    LEFT JOIN (SELECT CodSucursal, IdFactur, FechaHoraRegistro FROM SOLTENIX.FacturTemp
               UNION ALL
               SELECT CodSucursal, IdFactur, FechaHoraRegistro FROM SOLTENIX.Factur) F
        ON V.Canjeado = 1 AND F.CodSucursal = V.CodSucursal AND F.IdFactur = V.IdFactur
    WHERE (@CodValeQr > 0 AND V.CodValeQr = @CodValeQr)
       OR (@CodValeQr = 0
           AND V.CodReferencia = @strReferencia
           AND V.CodVale = @CodVale
           AND (ISNULL(@CodTipoVale, N'') = N'' OR V.CodTipoVale = @CodTipoVale)
           AND (ISNULL(@CodCliente, N'') = N'' OR V.CodCliente = @CodCliente)
           AND (ISNULL(@NumLiberado, 0) = 0 OR V.NumLiberado = @NumLiberado))
    ORDER BY V.CodReferencia, V.CodVale, P.CodProducto
END
GO

-- GestorValesVigentes.RegularizarValesVigentes (central catalog): makes ValesLiberadosVigentes hold
-- exactly the released vouchers still to redeem: removes the ones redeemed or annulled (in either
-- table) and adds those of ValesLiberados that are neither and are missing. Expired vouchers stay, as
-- they can still be revalidated. -> ResultadoDto, Data = 'eliminados|agregados'.
CREATE PROCEDURE SOLTENIX.spRegularizarValesVigentes
AS
BEGIN
    SET NOCOUNT ON;

    DECLARE @vEliminados int, @vAgregados int

    BEGIN TRY
        BEGIN TRANSACTION

        DELETE V
        FROM SOLTENIX.ValesLiberadosVigentes V
        WHERE V.Canjeado = 1 OR V.Anulado = 1
           OR EXISTS (SELECT 1 FROM SOLTENIX.ValesLiberados L
                      WHERE L.CodReferencia = V.CodReferencia AND L.CodVale = V.CodVale AND (L.Canjeado = 1 OR L.Anulado = 1))

        SET @vEliminados = @@ROWCOUNT

        INSERT INTO SOLTENIX.ValesLiberadosVigentes (CodReferencia, CodVale, CodTipoVale, CodCliente, NumLiberado, Valor, FechaInicio,
               FechaExpiracion, Autorizado, Anulado, Canjeado, NumCanje, CodUsuario, IdFactur, CodSucursal, Observacion, CodValeQr,
               IdRegion, FacturaRespaldo)
        SELECT L.CodReferencia, L.CodVale, L.CodTipoVale, L.CodCliente, L.NumLiberado, L.Valor, L.FechaInicio,
               L.FechaExpiracion, L.Autorizado, L.Anulado, L.Canjeado, L.NumCanje, L.CodUsuario, L.IdFactur, L.CodSucursal,
               L.Observacion, L.CodValeQr, L.IdRegion, L.FacturaRespaldo
        FROM SOLTENIX.ValesLiberados L
        WHERE L.Canjeado = 0 AND L.Anulado = 0
          AND NOT EXISTS (SELECT 1 FROM SOLTENIX.ValesLiberadosVigentes V
                          WHERE V.CodReferencia = L.CodReferencia AND V.CodVale = L.CodVale)

        SET @vAgregados = @@ROWCOUNT

        COMMIT TRANSACTION

        SELECT 0 AS Success, CAST(@vEliminados AS nvarchar(20)) + N'|' + CAST(@vAgregados AS nvarchar(20)) AS Data, N'' AS MensajeError
    END TRY
    BEGIN CATCH
        IF @@TRANCOUNT > 0
            ROLLBACK TRANSACTION
        SELECT ERROR_NUMBER() AS Success, N'' AS Data, ERROR_MESSAGE() AS MensajeError
    END CATCH
END
GO

-- FacturacionManager.GrabaValeExternoFarmaCorp, inside the caller's transaction: @pEntidad is a
-- ValesExternosDto (an external FarmaCorp voucher taken on a receivable sale).
--   1: records it (numbered when IdValeExterno is 0); Data = IdValeExterno.
--   2: updates its redemption state, its invoice and whether it was invoiced through Kraken.
-- -> ResultadoDto.
CREATE PROCEDURE SOLTENIX.spValesExternosInsertUpdate
    @pEntidad nvarchar(max),
    @pOpciones int
AS
BEGIN
    SET NOCOUNT ON;

    DECLARE @vIdValeExterno int, @vCodSucursal nvarchar(2), @vNroHabilitacionCajero int, @vIdFactur int, @vFactura int
    DECLARE @vFecha datetime2, @vFechaHoraEmision datetime2, @vCodVale nvarchar(100), @vCodCliente nvarchar(20)
    DECLARE @vCiClienteCanje nvarchar(20), @vNombreClienteCanje nvarchar(200), @vEstadoRedimido bit, @vFacturaValCraken bit

    BEGIN TRY
        SELECT @vIdValeExterno = IdValeExterno, @vCodSucursal = CodSucursal, @vNroHabilitacionCajero = NroHabilitacionCajero,
               @vIdFactur = IdFactur, @vFactura = Factura, @vFecha = Fecha, @vFechaHoraEmision = FechaHoraEmision,
               @vCodVale = CodVale, @vCodCliente = CodCliente, @vCiClienteCanje = CiClienteCanje,
               @vNombreClienteCanje = NombreClienteCanje, @vEstadoRedimido = EstadoRedimido, @vFacturaValCraken = FacturaValCraken
        FROM OPENJSON(@pEntidad)
        WITH (IdValeExterno int, CodSucursal nvarchar(2), NroHabilitacionCajero int, IdFactur int, Factura int, Fecha datetime2,
              FechaHoraEmision datetime2, CodVale nvarchar(100), CodCliente nvarchar(20), CiClienteCanje nvarchar(20),
              NombreClienteCanje nvarchar(200), EstadoRedimido bit, FacturaValCraken bit)

        IF @pOpciones = 1
        BEGIN
            IF ISNULL(@vIdValeExterno, 0) = 0
                SELECT @vIdValeExterno = ISNULL(MAX(IdValeExterno), 0) + 1 FROM SOLTENIX.ValesExternos

            INSERT INTO SOLTENIX.ValesExternos (IdValeExterno, CodSucursal, NroHabilitacionCajero, IdFactur, Factura, Fecha,
                   FechaHoraEmision, CodVale, CodCliente, CiClienteCanje, NombreClienteCanje, EstadoRedimido, FacturaValCraken, FechaRegistro)
            VALUES (@vIdValeExterno, @vCodSucursal, ISNULL(@vNroHabilitacionCajero, 0), @vIdFactur, @vFactura, @vFecha,
                   ISNULL(@vFechaHoraEmision, GETDATE()), @vCodVale, @vCodCliente, @vCiClienteCanje, @vNombreClienteCanje,
                   ISNULL(@vEstadoRedimido, 0), ISNULL(@vFacturaValCraken, 0), GETDATE())
        END
        ELSE IF @pOpciones = 2
        BEGIN
            IF NOT EXISTS (SELECT 1 FROM SOLTENIX.ValesExternos WHERE IdValeExterno = @vIdValeExterno)
            BEGIN
                SELECT 1 AS Success, N'' AS Data, N'No existe el vale externo ' + CAST(ISNULL(@vIdValeExterno, 0) AS nvarchar(20)) + N'.' AS MensajeError
                RETURN
            END

            UPDATE SOLTENIX.ValesExternos
            SET EstadoRedimido = ISNULL(@vEstadoRedimido, EstadoRedimido), FacturaValCraken = ISNULL(@vFacturaValCraken, FacturaValCraken),
                IdFactur = ISNULL(@vIdFactur, IdFactur), Factura = ISNULL(@vFactura, Factura)
            WHERE IdValeExterno = @vIdValeExterno
        END
        ELSE
        BEGIN
            SELECT 1 AS Success, N'' AS Data, N'Opción no válida.' AS MensajeError
            RETURN
        END

        SELECT 0 AS Success, CAST(@vIdValeExterno AS nvarchar(20)) AS Data, N'' AS MensajeError
    END TRY
    BEGIN CATCH
        SELECT ERROR_NUMBER() AS Success, N'' AS Data, ERROR_MESSAGE() AS MensajeError
    END CATCH
END
GO

-- ValesVigentesManager.LogValesCanjeadosenRegional (1) / InsertarValesCanjeadoenRegional (2), central
-- catalog, inside the manager's transaction: @pEntidad is a ValesLiberadosNuevoDto {ValeLiberadoDtos,
-- ValeProductoDtos, ValesLiberadosDescuentoDtos, IdRegion} with the vouchers a branch redeemed
-- (each with its CodSucursal, IdFactur, NumCanje and CodUsuario).
--   1: logs them in ValesCanjeadosRegional.
--   2: records them as redeemed: a voucher ValesLiberados has (not redeemed yet) is marked redeemed against that invoice,
--      one it lacks is inserted already redeemed (with its products, when sent); either way it leaves
--      ValesLiberadosVigentes.
-- -> ResultadoDto, Data = vouchers processed.
CREATE PROCEDURE SOLTENIX.spValesCanjeadosRegionalInsertUpdate
    @pEntidad nvarchar(max),
    @pOpciones int
AS
BEGIN
    SET NOCOUNT ON;

    DECLARE @vIdRegion tinyint, @vCantidad int, @vAhora datetime
    DECLARE @vVales TABLE (CodReferencia nvarchar(20), CodVale int, CodTipoVale nvarchar(20), CodCliente nvarchar(20),
                           NumLiberado int, Valor int, FechaInicio datetime2, FechaExpiracion datetime2, Autorizado bit,
                           NumCanje int, CodUsuario nvarchar(20), IdFactur int, CodSucursal nvarchar(2), Observacion nvarchar(500),
                           CodValeQr bigint, FacturaRespaldo int, IdRegion tinyint)

    BEGIN TRY
        SET @vAhora = GETDATE()
        SELECT @vIdRegion = ISNULL(IdRegion, 0) FROM OPENJSON(@pEntidad) WITH (IdRegion tinyint)
        SET @vIdRegion = ISNULL(@vIdRegion, 0)

        INSERT INTO @vVales (CodReferencia, CodVale, CodTipoVale, CodCliente, NumLiberado, Valor, FechaInicio, FechaExpiracion,
               Autorizado, NumCanje, CodUsuario, IdFactur, CodSucursal, Observacion, CodValeQr, FacturaRespaldo, IdRegion)
        SELECT CodReferencia, CodVale, CodTipoVale, CodCliente, ISNULL(NumLiberado, 0), ISNULL(Valor, 0), FechaInicio, FechaExpiracion,
               ISNULL(Autorizado, 1), ISNULL(NumCanje, 0), CodUsuario, ISNULL(IdFactur, 0), CodSucursal, Observacion,
               ISNULL(CodValeQr, 0), ISNULL(FacturaRespaldo, 0),
               CASE WHEN ISNULL(IdRegion, 0) = 0 THEN @vIdRegion ELSE IdRegion END
        FROM OPENJSON(JSON_QUERY(@pEntidad, '$.ValeLiberadoDtos'))
        WITH (CodReferencia nvarchar(20), CodVale int, CodTipoVale nvarchar(20), CodCliente nvarchar(20), NumLiberado int, Valor int,
              FechaInicio datetime2, FechaExpiracion datetime2, Autorizado bit, NumCanje int, CodUsuario nvarchar(20), IdFactur int,
              CodSucursal nvarchar(2), Observacion nvarchar(500), CodValeQr bigint, FacturaRespaldo int, IdRegion tinyint)

        SELECT @vCantidad = COUNT(*) FROM @vVales

        IF @pOpciones = 1
        BEGIN
            INSERT INTO SOLTENIX.ValesCanjeadosRegional (CodReferencia, CodVale, CodCliente, CodSucursal, IdFactur, NumCanje, CodUsuario,
                   IdRegion, FechaRegistro)
            SELECT CodReferencia, CodVale, CodCliente, CodSucursal, IdFactur, NumCanje, CodUsuario, IdRegion, @vAhora
            FROM @vVales
        END
        ELSE IF @pOpciones = 2
        BEGIN
            UPDATE L
            SET Canjeado = 1, CodSucursal = V.CodSucursal, IdFactur = V.IdFactur, NumCanje = V.NumCanje, CodUsuario = V.CodUsuario
            FROM SOLTENIX.ValesLiberados L
            INNER JOIN @vVales V ON V.CodReferencia = L.CodReferencia AND V.CodVale = L.CodVale
            WHERE L.Canjeado = 0

            INSERT INTO SOLTENIX.ValesLiberados (CodReferencia, CodVale, CodTipoVale, CodCliente, NumLiberado, Valor, FechaInicio,
                   FechaExpiracion, Autorizado, Anulado, Canjeado, NumCanje, CodUsuario, IdFactur, CodSucursal, Observacion, CodValeQr,
                   IdRegion, FacturaRespaldo)
            SELECT V.CodReferencia, V.CodVale, V.CodTipoVale, V.CodCliente, V.NumLiberado, V.Valor,
                   CASE WHEN V.FechaInicio IS NULL OR V.FechaInicio < '1753-01-01' THEN @vAhora ELSE V.FechaInicio END,
                   CASE WHEN V.FechaExpiracion IS NULL OR V.FechaExpiracion < '1753-01-01' THEN @vAhora ELSE V.FechaExpiracion END,
                   V.Autorizado, 0, 1, V.NumCanje, V.CodUsuario, V.IdFactur, V.CodSucursal, V.Observacion, V.CodValeQr,
                   V.IdRegion, V.FacturaRespaldo
            FROM @vVales V
            WHERE NOT EXISTS (SELECT 1 FROM SOLTENIX.ValesLiberados L WHERE L.CodReferencia = V.CodReferencia AND L.CodVale = V.CodVale)

            INSERT INTO SOLTENIX.ValesProductos (CodReferencia, CodVale, CodCliente, CodProducto, Cantidad)
            SELECT P.CodReferencia, P.CodVale, MAX(P.CodCliente), P.CodProducto, SUM(ISNULL(P.Cantidad, 0))
            FROM OPENJSON(JSON_QUERY(@pEntidad, '$.ValeProductoDtos'))
            WITH (CodReferencia nvarchar(20), CodVale int, CodCliente nvarchar(20), CodProducto nvarchar(20), Cantidad int) P
            WHERE NOT EXISTS (SELECT 1 FROM SOLTENIX.ValesProductos E
                              WHERE E.CodReferencia = P.CodReferencia AND E.CodVale = P.CodVale AND E.CodProducto = P.CodProducto)
            GROUP BY P.CodReferencia, P.CodVale, P.CodProducto

            DELETE G
            FROM SOLTENIX.ValesLiberadosVigentes G
            INNER JOIN @vVales V ON V.CodReferencia = G.CodReferencia AND V.CodVale = G.CodVale
        END
        ELSE
        BEGIN
            SELECT 1 AS Success, N'' AS Data, N'Opción no válida.' AS MensajeError
            RETURN
        END

        SELECT 0 AS Success, CAST(@vCantidad AS nvarchar(20)) AS Data, N'' AS MensajeError
    END TRY
    BEGIN CATCH
        SELECT ERROR_NUMBER() AS Success, N'' AS Data, ERROR_MESSAGE() AS MensajeError
    END CATCH
END
GO

-- ValesVigentesManager.RegistrarLogErrorReplicacion (local catalog), option 1: @pEntidad is a
-- LogErrorReplicacionWrapperDto {LogErrorReplicacionValeDtos: [{IdFactur, NumCanje, TipoError,
-- MensajeError, JsonEnviado}]}; inserts its rows. -> ResultadoDto, Data = rows logged.
CREATE PROCEDURE SOLTENIX.spLogErrorReplicacionInsertUpdate
    @pEntidad nvarchar(max),
    @pOpciones int
AS
BEGIN
    SET NOCOUNT ON;

    DECLARE @vCantidad int

    IF @pOpciones <> 1
    BEGIN
        SELECT 1 AS Success, N'' AS Data, N'Opción no válida.' AS MensajeError
        RETURN
    END

    BEGIN TRY
        INSERT INTO SOLTENIX.LogErrorReplicacionVale (IdFactur, NumCanje, TipoError, MensajeError, JsonEnviado, FechaRegistro)
        SELECT ISNULL(IdFactur, 0), ISNULL(NumCanje, 0), TipoError, MensajeError, JsonEnviado, GETDATE()
        FROM OPENJSON(JSON_QUERY(@pEntidad, '$.LogErrorReplicacionValeDtos'))
        WITH (IdFactur int, NumCanje int, TipoError nvarchar(50), MensajeError nvarchar(max), JsonEnviado nvarchar(max))

        SET @vCantidad = @@ROWCOUNT

        SELECT 0 AS Success, CAST(@vCantidad AS nvarchar(20)) AS Data, N'' AS MensajeError
    END TRY
    BEGIN CATCH
        SELECT ERROR_NUMBER() AS Success, N'' AS Data, ERROR_MESSAGE() AS MensajeError
    END CATCH
END
GO

-- ValesLiberadoManager.GuardarLogAuditoria, inside the caller's transaction, option 1: @pEntidad is a
-- LogAnulacionAuditoriaDto {SucursalId, CodUsuario, CodVale, CodReferencia, NumLiberado, TipoVale,
-- Operacion, Proceso}; inserts it. -> ResultadoDto, Data = IdLog.
CREATE PROCEDURE SOLTENIX.spLogAnulacionAuditoriaInsertUpdate
    @pEntidad nvarchar(max),
    @pOpciones int
AS
BEGIN
    SET NOCOUNT ON;

    DECLARE @vIdLog int

    IF @pOpciones <> 1
    BEGIN
        SELECT 1 AS Success, N'' AS Data, N'Opción no válida.' AS MensajeError
        RETURN
    END

    BEGIN TRY
        INSERT INTO SOLTENIX.LogAnulacionAuditoria (SucursalId, CodUsuario, CodVale, CodReferencia, NumLiberado, TipoVale, Operacion,
               Proceso, FechaRegistro)
        SELECT SucursalId, CodUsuario, CodVale, CodReferencia, ISNULL(NumLiberado, 0), TipoVale, Operacion, Proceso, GETDATE()
        FROM OPENJSON(@pEntidad)
        WITH (SucursalId nvarchar(2), CodUsuario nvarchar(20), CodVale nvarchar(50), CodReferencia nvarchar(20), NumLiberado int,
              TipoVale nvarchar(20), Operacion nvarchar(100), Proceso nvarchar(500))

        SET @vIdLog = SCOPE_IDENTITY()

        SELECT 0 AS Success, CAST(@vIdLog AS nvarchar(20)) AS Data, N'' AS MensajeError
    END TRY
    BEGIN CATCH
        SELECT ERROR_NUMBER() AS Success, N'' AS Data, ERROR_MESSAGE() AS MensajeError
    END CATCH
END
GO

-- ClientesCuentasPorCobrarManager.InsertaLogFarmaCorp, inside the caller's transaction: @pEntidad is a
-- LogValesExternosCanjeadosCxCDtos (one call to the external-voucher service).
--   1: inserts it; Data = Id.
--   2: completes the row Id with the response and the redemption state.
-- -> ResultadoDto.
CREATE PROCEDURE SOLTENIX.spLogValesExternosCanjeadosCxCInsertUpdate
    @pEntidad nvarchar(max),
    @pOpciones int
AS
BEGIN
    SET NOCOUNT ON;

    DECLARE @vId int, @vCodSucursal nvarchar(2), @vFechaHoraRegistro datetime2, @vRequest nvarchar(max), @vResponse nvarchar(max)
    DECLARE @vUrl nvarchar(500), @vProceso nvarchar(100), @vCodeQR nvarchar(200), @vEstadoRedimido bit, @vIdProceso int

    BEGIN TRY
        SELECT @vId = Id, @vCodSucursal = CodSucursal, @vFechaHoraRegistro = FechaHoraRegistro, @vRequest = Request,
               @vResponse = Response, @vUrl = Url, @vProceso = Proceso, @vCodeQR = CodeQR, @vEstadoRedimido = EstadoRedimido,
               @vIdProceso = IdProceso
        FROM OPENJSON(@pEntidad)
        WITH (Id int, CodSucursal nvarchar(2), FechaHoraRegistro datetime2, Request nvarchar(max), Response nvarchar(max),
              Url nvarchar(500), Proceso nvarchar(100), CodeQR nvarchar(200), EstadoRedimido bit, IdProceso int)

        IF @vFechaHoraRegistro IS NULL OR @vFechaHoraRegistro < '1753-01-01'
            SET @vFechaHoraRegistro = GETDATE()

        IF @pOpciones = 1
        BEGIN
            INSERT INTO SOLTENIX.LogValesExternosCanjeadosCxC (CodSucursal, FechaHoraRegistro, Request, Response, Url, Proceso, CodeQR,
                   EstadoRedimido, IdProceso)
            VALUES (@vCodSucursal, @vFechaHoraRegistro, @vRequest, @vResponse, @vUrl, @vProceso, @vCodeQR, @vEstadoRedimido,
                   ISNULL(@vIdProceso, 0))

            SET @vId = SCOPE_IDENTITY()
        END
        ELSE IF @pOpciones = 2
        BEGIN
            IF NOT EXISTS (SELECT 1 FROM SOLTENIX.LogValesExternosCanjeadosCxC WHERE Id = @vId)
            BEGIN
                SELECT 1 AS Success, N'' AS Data, N'No existe el registro ' + CAST(ISNULL(@vId, 0) AS nvarchar(20)) + N'.' AS MensajeError
                RETURN
            END

            UPDATE SOLTENIX.LogValesExternosCanjeadosCxC
            SET Response = ISNULL(@vResponse, Response), EstadoRedimido = ISNULL(@vEstadoRedimido, EstadoRedimido)
            WHERE Id = @vId
        END
        ELSE
        BEGIN
            SELECT 1 AS Success, N'' AS Data, N'Opción no válida.' AS MensajeError
            RETURN
        END

        SELECT 0 AS Success, CAST(@vId AS nvarchar(20)) AS Data, N'' AS MensajeError
    END TRY
    BEGIN CATCH
        SELECT ERROR_NUMBER() AS Success, N'' AS Data, ERROR_MESSAGE() AS MensajeError
    END CATCH
END
GO
