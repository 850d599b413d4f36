-- Soltenix: stored procedures of delivery orders and customers (delivery, walk-in, credit,
-- central and delivery-company customers, online payment methods).
--
-- Conventions of these procedures:
--   * Parameters keep the names and the order the callers use (the callers pass them by position).
--   * Procedures read by a ResultadoDto return one row (Success int, Data nvarchar, MensajeError
--     nvarchar): Success 0 = ok; on an error, the SQL Server error number (2627/2601 on a duplicate
--     key) and its message. Lists travel in Data as JSON (FOR JSON PATH), "[]" when empty.
--   * JSON parameters are the Newtonsoft serialization of the DTO classes of Soltenix.Poco.Modelos:
--     property names as in the DTO, dates as ISO strings (read as datetime2, which also accepts an
--     offset), decimals as numbers, bools as true/false.
--   * Result columns are named and typed as the DTO properties the callers read.

CREATE PROCEDURE SOLTENIX.spFiltrarDatosClientesDelivery
    @pDatoAbuscar nvarchar(200),
    @intOpciones int
AS
BEGIN
    SET NOCOUNT ON;

    SET @pDatoAbuscar = LTRIM(RTRIM(ISNULL(@pDatoAbuscar, '')));

    -- 1: addresses whose street text contains the value (DireccionesClienteDeliveryDto).
    IF @intOpciones = 1
    BEGIN
        SELECT D.DireccionDeliveryId,
               (SELECT TOP 1 Z.Descripcion FROM SOLTENIX.Zona Z WHERE Z.CodZona = D.CodZona) AS Zona,
               D.Descripcion AS Calle,
               D.Referencia,
               DD.Telefono,
               D.CodDelivery,
               D.CodZona,
               C.CodCliente
        FROM SOLTENIX.Direcciones D
        INNER JOIN SOLTENIX.DireccionesDelivery DD
                ON DD.CodDelivery = D.CodDelivery
               AND DD.DireccionDeliveryId = D.DireccionDeliveryId
               AND DD.Activo = 1
        INNER JOIN SOLTENIX.ClientesDelivery C ON C.CodDelivery = D.CodDelivery
        WHERE D.Activo = 1
          AND D.CodDelivery <> ''
          AND D.Descripcion LIKE '%' + @pDatoAbuscar + '%'
        ORDER BY D.Descripcion, D.CodDelivery;
        RETURN;
    END

    -- 2: by CI, 3: by phone, 4: by surname (an empty value lists every customer).
    -- One row per customer and active phone (DatosClienteDeliveryDto).
    SELECT DISTINCT C.CodDelivery,
           C.Nombre,
           C.Paterno,
           C.Materno,
           C.Ci,
           DD.Telefono,
           C.RazonSocial,
           C.Nit
    FROM SOLTENIX.ClientesDelivery C
    LEFT JOIN SOLTENIX.DireccionesDelivery DD
           ON DD.CodDelivery = C.CodDelivery
          AND DD.Activo = 1
    WHERE C.CodDelivery <> ''
      AND ((@intOpciones = 2 AND C.Ci LIKE @pDatoAbuscar + '%')
        OR (@intOpciones = 3 AND DD.Telefono LIKE @pDatoAbuscar + '%')
        OR (@intOpciones = 4 AND (ISNULL(C.Paterno, '') LIKE '%' + @pDatoAbuscar + '%'
                                OR ISNULL(C.Materno, '') LIKE '%' + @pDatoAbuscar + '%')))
    ORDER BY C.Paterno, C.Materno, C.Nombre, C.CodDelivery;
END
GO

CREATE PROCEDURE SOLTENIX.spClientesDeliveryConsultas
    @pOpciones int,
    @pBusqueda nvarchar(200),
    @pActivo bit
AS
BEGIN
    SET NOCOUNT ON;

    SET @pBusqueda = LTRIM(RTRIM(ISNULL(@pBusqueda, '')));

    DECLARE @vCodDelivery nvarchar(20);
    DECLARE @vDelivery int;
    DECLARE @vPosicion int;

    -- 1: the customer (ObtenerDatosClienteDeliveryDto); IdObser/Observaciones are its latest
    -- complaint.
    IF @pOpciones = 1
    BEGIN
        SELECT C.CodDelivery,
               C.Nombre,
               C.Paterno,
               C.Materno,
               C.Empresa,
               C.Email,
               ISNULL(C.FechaNacimiento, CAST('19000101' AS datetime)) AS FechaNacimiento,
               C.Interno,
               C.Ocupacion,
               ISNULL(C.Edad, 0) AS Edad,
               ISNULL(C.Fecha, CAST('19000101' AS datetime)) AS Fecha,
               ISNULL(C.Sexo, CAST(0 AS bit)) AS Sexo,
               C.RazonSocial,
               C.Nit,
               C.Ci,
               LTRIM(RTRIM(ISNULL(RTRIM(C.Nombre), '') + ' ' + ISNULL(RTRIM(C.Paterno), '') + ' ' + ISNULL(RTRIM(C.Materno), ''))) AS NombreCompleto,
               C.Clientes,
               C.NroTarjeta,
               C.TelefonoEmpresa,
               C.CodSap,
               C.CodCliente,
               C.ClaveTarjeta,
               C.Celular,
               ISNULL(R.IdReclamo, 0) AS IdObser,
               R.Descripcion AS Observaciones
        FROM SOLTENIX.ClientesDelivery C
        LEFT JOIN SOLTENIX.ReclamosDelivery R
               ON R.CodDelivery = C.CodDelivery
              AND R.IdReclamo = (SELECT MAX(R2.IdReclamo) FROM SOLTENIX.ReclamosDelivery R2 WHERE R2.CodDelivery = C.CodDelivery)
        WHERE C.CodDelivery = @pBusqueda;
        RETURN;
    END

    -- 2: active addresses and phones of the customer (ObtieneDatosDireccionesDeliveryDto).
    IF @pOpciones = 2
    BEGIN
        SELECT D.CodDelivery,
               D.Referencia,
               DD.Telefono,
               D.DireccionDeliveryId,
               D.CodZona,
               D.Descripcion AS Direccion,
               (SELECT TOP 1 Z.Descripcion FROM SOLTENIX.Zona Z WHERE Z.CodZona = D.CodZona) AS Zona
        FROM SOLTENIX.Direcciones D
        INNER JOIN SOLTENIX.DireccionesDelivery DD
                ON DD.CodDelivery = D.CodDelivery
               AND DD.DireccionDeliveryId = D.DireccionDeliveryId
               AND DD.Activo = 1
        WHERE D.CodDelivery = @pBusqueda
          AND D.Activo = 1
        ORDER BY D.DireccionDeliveryId, DD.Telefono;
        RETURN;
    END

    -- 3 and 4: online payments of one order; @pBusqueda is 'CodDelivery-Delivery' (the code may
    -- itself hold a hyphen, so the number is what follows the last one).
    SET @vPosicion = CHARINDEX('-', REVERSE(@pBusqueda));
    IF @vPosicion > 1
    BEGIN
        SET @vCodDelivery = LEFT(@pBusqueda, LEN(@pBusqueda) - @vPosicion);
        SET @vDelivery = CAST(RIGHT(@pBusqueda, @vPosicion - 1) AS int);
    END
    ELSE
    BEGIN
        SET @vCodDelivery = @pBusqueda;
        SET @vDelivery = -1;
    END

    IF @pOpciones = 3
    BEGIN
        SELECT T.CodDelivery,
               T.Delivery,
               T.TipoPagoId,
               T.Monto,
               T.PortalId,
               T.IdFactur,
               T.CodSucursal
        FROM SOLTENIX.TipoPagosOnLine T
        WHERE T.CodDelivery = @vCodDelivery
          AND T.Delivery = @vDelivery
        ORDER BY T.TipoPagoId;
        RETURN;
    END

    IF @pOpciones = 4
    BEGIN
        SELECT T.CodDelivery,
               T.Delivery,
               T.TipoPagoId,
               T.Monto,
               ISNULL(T.FechaRegistro, CAST('19000101' AS datetime)) AS FechaRegistro
        FROM SOLTENIX.TipoPagosOnLine T
        WHERE T.CodDelivery = @vCodDelivery
          AND T.Delivery = @vDelivery
        ORDER BY T.TipoPagoId;
        RETURN;
    END
END
GO

CREATE PROCEDURE SOLTENIX.spObtieneProductosCLientesDelivery
    @pCodDelivery nvarchar(20),
    @pDelivery int
AS
BEGIN
    SET NOCOUNT ON;

    SELECT P.CodDelivery,
           P.CodProducto,
           P.Delivery,
           P.Cantidad,
           P.Descripcion,
           P.Precio,
           P.Debe,
           P.Presa,
           P.Soda,
           P.Producto,
           P.LocalLlevar,
           P.IdFactur,
           P.CodSucursal,
           P.TextoExtra,
           P.FechaHoraRegistro
    FROM SOLTENIX.ProductosClientesDelivery P
    WHERE P.CodDelivery = @pCodDelivery
      AND P.Delivery = @pDelivery
    ORDER BY P.FechaHoraRegistro, P.CodProducto;
END
GO

CREATE PROCEDURE SOLTENIX.spObtieneTipoPagoDelivery
    @pCodDelivery nvarchar(20),
    @pDelivery int
AS
BEGIN
    SET NOCOUNT ON;

    SELECT T.varCodigo,
           T.Pago,
           T.Moneda,
           T.Monto,
           T.MontoBs,
           T.Delivery
    FROM SOLTENIX.TipoPagoDelivery T
    WHERE T.varCodigo = @pCodDelivery
      AND T.Delivery = @pDelivery;
END
GO

-- The online payment method of an order (none for a phone order). Pago is the amount paid
-- online, Nombre the payment type.
CREATE PROCEDURE SOLTENIX.spObtieneFormaPagoDelivery
    @vchCodDelivery nvarchar(20),
    @intDelivery int
AS
BEGIN
    SET NOCOUNT ON;

    SELECT TOP 1 T.CodDelivery,
           T.Delivery,
           CONVERT(nvarchar(20), T.Monto) AS Pago,
           T.TipoPagoId,
           P.PagoDiferido,
           P.Nombre,
           T.CodDescuento,
           H.Transporte
    FROM SOLTENIX.TipoPagosOnLine T
    INNER JOIN SOLTENIX.TipoPagos P ON P.TipoPagoId = T.TipoPagoId
    LEFT JOIN SOLTENIX.HistorialAtencionDelivery H
           ON H.CodDelivery = T.CodDelivery
          AND H.Delivery = T.Delivery
    WHERE T.CodDelivery = @vchCodDelivery
      AND T.Delivery = @intDelivery
    ORDER BY T.Monto DESC, T.TipoPagoId;
END
GO

CREATE PROCEDURE SOLTENIX.ObtieneVariablesTipoPagoDelivery
    @pCodDelivery nvarchar(20),
    @pDelivery int
AS
BEGIN
    SET NOCOUNT ON;

    SELECT H.CodDelivery,
           H.Delivery,
           H.Telefono,
           H.Direccion,
           H.DireccionId,
           D.Referencia,
           ISNULL(D.CodZona, 0) AS CodZona,
           H.CodSucursal,
           H.Entregado,
           H.Cambio,
           H.TotalNeto,
           H.Cambio2,
           H.Total
    FROM SOLTENIX.HistorialAtencionDelivery H
    LEFT JOIN SOLTENIX.Direcciones D
           ON D.CodDelivery = H.CodDelivery
          AND D.DireccionDeliveryId = H.DireccionId
    WHERE H.CodDelivery = @pCodDelivery
      AND H.Delivery = @pDelivery;
END
GO

-- Pending delivery orders: not invoiced and not annulled. @bitOnline 1 = orders that came from
-- the web portal (they have online payments), 0 = phone orders. With @intDelivery only that order
-- is looked up, whatever its origin (the cashier checks with 0 whether another terminal already
-- invoiced it).
CREATE PROCEDURE SOLTENIX.obtenerReservasDelivery
    @bitOnline bit,
    @intDelivery int = 0
AS
BEGIN
    SET NOCOUNT ON;

    SET @intDelivery = ISNULL(@intDelivery, 0);

    SELECT H.Delivery,
           LTRIM(RTRIM(ISNULL(H.Nombre, ''))) + ' - ' + ISNULL(H.Direccion, '') AS Descripcion,
           H.FechaRegistro,
           H.Transporte,
           H.Total
    FROM SOLTENIX.HistorialAtencionDelivery H
    WHERE H.Facturado = 0
      AND NOT EXISTS (SELECT 1
                      FROM SOLTENIX.AnulacionPedidoDelivery A
                      WHERE A.CodDelivery = H.CodDelivery
                        AND A.Delivery = H.Delivery)
      AND ((@intDelivery <> 0 AND H.Delivery = @intDelivery)
        OR (@intDelivery = 0 AND @bitOnline = 1
            AND EXISTS (SELECT 1 FROM SOLTENIX.TipoPagosOnLine T
                        WHERE T.CodDelivery = H.CodDelivery AND T.Delivery = H.Delivery))
        OR (@intDelivery = 0 AND @bitOnline = 0
            AND NOT EXISTS (SELECT 1 FROM SOLTENIX.TipoPagosOnLine T
                            WHERE T.CodDelivery = H.CodDelivery AND T.Delivery = H.Delivery)))
    ORDER BY H.Prioridad DESC, H.FechaRegistro, H.Delivery;
END
GO

CREATE PROCEDURE SOLTENIX.spObtieneDatosReservaDelivery
    @pDelivery int
AS
BEGIN
    SET NOCOUNT ON;

    SELECT H.Delivery,
           H.CodDelivery,
           LTRIM(RTRIM(ISNULL(H.Nombre, ''))) + ' - ' + ISNULL(H.Direccion, '') AS Descripcion,
           H.FechaRegistro,
           H.Transporte,
           H.Total
    FROM SOLTENIX.HistorialAtencionDelivery H
    WHERE H.Delivery = @pDelivery;
END
GO

-- Invoiced orders of a customer, newest first (AtencionHistorialFacturadoDto).
CREATE PROCEDURE SOLTENIX.ObtieneHistorialAtencionDeliveryFacturado
    @pCodDelivery nvarchar(20)
AS
BEGIN
    SET NOCOUNT ON;

    SELECT H.CodDelivery,
           ISNULL(C.Nombre, H.Nombre) AS Nombre,
           C.Paterno,
           C.Materno,
           ISNULL(C.Ci, H.Ci) AS Ci,
           H.Nit,
           H.RazonSocial,
           H.FechaRegistro,
           H.Delivery,
           H.Direccion,
           D.Referencia,
           H.Reclamo,
           (SELECT TOP 1 Z.Descripcion FROM SOLTENIX.Zona Z WHERE Z.CodZona = D.CodZona) AS Zona,
           H.Telefono,
           ISNULL(D.CodZona, 0) AS CodZona,
           H.DireccionId AS DireccionDeliveryId,
           H.Observaciones
    FROM SOLTENIX.HistorialAtencionDelivery H
    LEFT JOIN SOLTENIX.ClientesDelivery C ON C.CodDelivery = H.CodDelivery
    LEFT JOIN SOLTENIX.Direcciones D
           ON D.CodDelivery = H.CodDelivery
          AND D.DireccionDeliveryId = H.DireccionId
    WHERE H.CodDelivery = @pCodDelivery
      AND H.Facturado = 1
    ORDER BY H.FechaRegistro DESC, H.Delivery DESC;
END
GO

-- Saves a delivery order: header (HistorialAtencionDelivery), products (ProductosClientesDelivery)
-- and payments (TipoPagoDelivery), each a JSON list of its DTO. A header with Delivery 0 (or one
-- that does not exist) is a new order and gets the next order number; an existing one is updated
-- and its products and payments are replaced. Returns the saved header (HistorialAtencionDeliveryDto);
-- an error rolls back and is raised to the caller.
CREATE PROCEDURE SOLTENIX.spInsertUpdateTablasDelivery
    @nvcHistorialAtencionDelivery nvarchar(max),
    @nvcProductosClientesDelivery nvarchar(max),
    @nvcTipoPagoDelivery nvarchar(max)
AS
BEGIN
    SET NOCOUNT ON;

    DECLARE @vCodDelivery nvarchar(20);
    DECLARE @vDelivery int;

    DECLARE @Historial TABLE (
        CodDelivery nvarchar(20), Delivery int, Nombre nvarchar(100), Ci nvarchar(20), Nit nvarchar(20),
        RazonSocial nvarchar(100), CostoEnvio nvarchar(20), Telefono nvarchar(50), DireccionId int,
        Direccion nvarchar(500), Transporte nvarchar(100), AtencionDelivery bit, CodTelefonista nvarchar(20),
        EnUso bit, Facturado bit, Entregado decimal(18,2), Total decimal(18,2), Cambio decimal(18,2),
        CostoDeEnvio decimal(18,2), TotalNeto decimal(18,2), Cambio2 decimal(18,2), Prioridad bit,
        Comanda int, CodSucursal nvarchar(2), IdFactur int, FechaRegistro datetime2, Reclamo nvarchar(500),
        Observaciones nvarchar(500), MontoTarjeta decimal(18,2));

    INSERT INTO @Historial
    SELECT CodDelivery, Delivery, Nombre, Ci, Nit, RazonSocial, CostoEnvio, Telefono, DireccionId,
           Direccion, Transporte, AtencionDelivery, CodTelefonista, EnUso, Facturado, Entregado, Total,
           Cambio, CostoDeEnvio, TotalNeto, Cambio2, Prioridad, Comanda, CodSucursal, IdFactur,
           FechaRegistro, Reclamo, Observaciones, MontoTarjeta
    FROM OPENJSON(@nvcHistorialAtencionDelivery)
    WITH (CodDelivery nvarchar(20) '$.CodDelivery', Delivery int '$.Delivery', Nombre nvarchar(100) '$.Nombre',
          Ci nvarchar(20) '$.Ci', Nit nvarchar(20) '$.Nit', RazonSocial nvarchar(100) '$.RazonSocial',
          CostoEnvio nvarchar(20) '$.CostoEnvio', Telefono nvarchar(50) '$.Telefono', DireccionId int '$.DireccionId',
          Direccion nvarchar(500) '$.Direccion', Transporte nvarchar(100) '$.Transporte',
          AtencionDelivery bit '$.AtencionDelivery', CodTelefonista nvarchar(20) '$.CodTelefonista',
          EnUso bit '$.EnUso', Facturado bit '$.Facturado', Entregado decimal(18,2) '$.Entregado',
          Total decimal(18,2) '$.Total', Cambio decimal(18,2) '$.Cambio', CostoDeEnvio decimal(18,2) '$.CostoDeEnvio',
          TotalNeto decimal(18,2) '$.TotalNeto', Cambio2 decimal(18,2) '$.Cambio2', Prioridad bit '$.Prioridad',
          Comanda int '$.Comanda', CodSucursal nvarchar(2) '$.CodSucursal', IdFactur int '$.IdFactur',
          FechaRegistro datetime2 '$.FechaRegistro', Reclamo nvarchar(500) '$.Reclamo',
          Observaciones nvarchar(500) '$.Observaciones', MontoTarjeta decimal(18,2) '$.MontoTarjeta');

    SELECT TOP 1 @vCodDelivery = CodDelivery, @vDelivery = ISNULL(Delivery, 0) FROM @Historial;

    BEGIN TRY
        BEGIN TRANSACTION;

        IF @vDelivery > 0 AND EXISTS (SELECT 1 FROM SOLTENIX.HistorialAtencionDelivery
                                      WHERE CodDelivery = @vCodDelivery AND Delivery = @vDelivery)
        BEGIN
            UPDATE H
               SET H.Nombre = J.Nombre, H.Ci = J.Ci, H.Nit = J.Nit, H.RazonSocial = J.RazonSocial,
                   H.CostoEnvio = J.CostoEnvio, H.Telefono = J.Telefono, H.DireccionId = ISNULL(J.DireccionId, 0),
                   H.Direccion = J.Direccion, H.Transporte = J.Transporte,
                   H.AtencionDelivery = ISNULL(J.AtencionDelivery, 0), H.CodTelefonista = J.CodTelefonista,
                   H.EnUso = ISNULL(J.EnUso, 0), H.Entregado = ISNULL(J.Entregado, 0), H.Total = ISNULL(J.Total, 0),
                   H.Cambio = ISNULL(J.Cambio, 0), H.CostoDeEnvio = ISNULL(J.CostoDeEnvio, 0),
                   H.TotalNeto = ISNULL(J.TotalNeto, 0), H.Cambio2 = ISNULL(J.Cambio2, 0),
                   H.Prioridad = ISNULL(J.Prioridad, 0), H.CodSucursal = J.CodSucursal,
                   H.Reclamo = J.Reclamo, H.Observaciones = J.Observaciones, H.MontoTarjeta = J.MontoTarjeta
            FROM SOLTENIX.HistorialAtencionDelivery H
            INNER JOIN @Historial J ON J.CodDelivery = H.CodDelivery AND J.Delivery = H.Delivery;

            DELETE FROM SOLTENIX.ProductosClientesDelivery WHERE CodDelivery = @vCodDelivery AND Delivery = @vDelivery;
            DELETE FROM SOLTENIX.TipoPagoDelivery WHERE varCodigo = @vCodDelivery AND Delivery = @vDelivery;
        END
        ELSE
        BEGIN
            IF @vDelivery = 0
                SELECT @vDelivery = ISNULL(MAX(Delivery), 0) + 1 FROM SOLTENIX.HistorialAtencionDelivery;

            INSERT INTO SOLTENIX.HistorialAtencionDelivery
                (CodDelivery, Delivery, Nombre, Ci, Nit, RazonSocial, CostoEnvio, Telefono, DireccionId, Direccion,
                 Transporte, AtencionDelivery, CodTelefonista, EnUso, Facturado, Entregado, Total, Cambio,
                 CostoDeEnvio, TotalNeto, Cambio2, Prioridad, Comanda, CodSucursal, IdFactur, FechaRegistro,
                 Reclamo, Observaciones, MontoTarjeta)
            SELECT TOP 1 @vCodDelivery, @vDelivery, Nombre, Ci, Nit, RazonSocial, CostoEnvio, Telefono,
                   ISNULL(DireccionId, 0), Direccion, Transporte, ISNULL(AtencionDelivery, 0), CodTelefonista,
                   ISNULL(EnUso, 0), ISNULL(Facturado, 0), ISNULL(Entregado, 0), ISNULL(Total, 0), ISNULL(Cambio, 0),
                   ISNULL(CostoDeEnvio, 0), ISNULL(TotalNeto, 0), ISNULL(Cambio2, 0), ISNULL(Prioridad, 0),
                   Comanda, CodSucursal, IdFactur,
                   CASE WHEN FechaRegistro IS NULL OR FechaRegistro < '17530101' THEN GETDATE() ELSE FechaRegistro END,
                   Reclamo, Observaciones, MontoTarjeta
            FROM @Historial;
        END

        INSERT INTO SOLTENIX.ProductosClientesDelivery
            (CodDelivery, CodProducto, Delivery, Cantidad, Descripcion, Precio, Debe, Presa, Soda, Producto,
             LocalLlevar, IdFactur, CodSucursal, TextoExtra, FechaHoraRegistro)
        SELECT @vCodDelivery, CodProducto, @vDelivery, ISNULL(Cantidad, 0), Descripcion, Precio, Debe, Presa, Soda,
               Producto, LocalLlevar, IdFactur, CodSucursal, TextoExtra,
               CASE WHEN FechaHoraRegistro IS NULL OR FechaHoraRegistro < '17530101' THEN GETDATE() ELSE FechaHoraRegistro END
        FROM OPENJSON(@nvcProductosClientesDelivery)
        WITH (CodProducto nvarchar(20) '$.CodProducto', Cantidad int '$.Cantidad', Descripcion nvarchar(200) '$.Descripcion',
              Precio nvarchar(20) '$.Precio', Debe nvarchar(20) '$.Debe', Presa nvarchar(200) '$.Presa',
              Soda nvarchar(200) '$.Soda', Producto nvarchar(100) '$.Producto', LocalLlevar nvarchar(20) '$.LocalLlevar',
              IdFactur int '$.IdFactur', CodSucursal nvarchar(2) '$.CodSucursal', TextoExtra nvarchar(500) '$.TextoExtra',
              FechaHoraRegistro datetime2 '$.FechaHoraRegistro');

        INSERT INTO SOLTENIX.TipoPagoDelivery (varCodigo, Pago, Moneda, Monto, MontoBs, Delivery)
        SELECT @vCodDelivery, Pago, Moneda, Monto, MontoBs, @vDelivery
        FROM OPENJSON(@nvcTipoPagoDelivery)
        WITH (Pago nvarchar(50) '$.Pago', Moneda nvarchar(20) '$.Moneda', Monto nvarchar(20) '$.Monto',
              MontoBs nvarchar(20) '$.MontoBs');

        COMMIT TRANSACTION;
    END TRY
    BEGIN CATCH
        IF @@TRANCOUNT > 0
            ROLLBACK TRANSACTION;
        THROW;
    END CATCH

    -- NroTarjeta and TipoDocumento of the DTO have no column in HistorialAtencionDelivery.
    SELECT H.CodDelivery, H.Delivery, H.Nombre, H.Ci, H.Nit, H.RazonSocial, H.CostoEnvio, H.Telefono,
           H.DireccionId, H.Direccion, H.Transporte, H.AtencionDelivery, H.CodTelefonista, H.EnUso,
           H.Facturado, H.Entregado, H.Total, H.Cambio, H.CostoDeEnvio, H.TotalNeto, H.Cambio2, H.Prioridad,
           H.Comanda, H.CodSucursal, H.IdFactur, H.FechaRegistro, H.Reclamo, H.Observaciones, H.MontoTarjeta,
           CAST(NULL AS nvarchar(30)) AS NroTarjeta,
           CAST(NULL AS int) AS TipoDocumento
    FROM SOLTENIX.HistorialAtencionDelivery H
    WHERE H.CodDelivery = @vCodDelivery
      AND H.Delivery = @vDelivery;
END
GO

-- Locks (2: EnUso = 1) or releases (3: EnUso = 0) a delivery order while a terminal works on it,
-- and returns the order (HistorialAtencionDeliveryDto). @pEntidad is not used by these options.
CREATE PROCEDURE SOLTENIX.spPedidosDeliveryInsertUpdate
    @pEntidad nvarchar(max),
    @pOpciones int,
    @pDelivery int
AS
BEGIN
    SET NOCOUNT ON;

    IF @pOpciones = 2
        UPDATE SOLTENIX.HistorialAtencionDelivery SET EnUso = 1 WHERE Delivery = @pDelivery;

    IF @pOpciones = 3
        UPDATE SOLTENIX.HistorialAtencionDelivery SET EnUso = 0 WHERE Delivery = @pDelivery;

    SELECT H.CodDelivery, H.Delivery, H.Nombre, H.Ci, H.Nit, H.RazonSocial, H.CostoEnvio, H.Telefono,
           H.DireccionId, H.Direccion, H.Transporte, H.AtencionDelivery, H.CodTelefonista, H.EnUso,
           H.Facturado, H.Entregado, H.Total, H.Cambio, H.CostoDeEnvio, H.TotalNeto, H.Cambio2, H.Prioridad,
           H.Comanda, H.CodSucursal, H.IdFactur, H.FechaRegistro, H.Reclamo, H.Observaciones, H.MontoTarjeta,
           CAST(NULL AS nvarchar(30)) AS NroTarjeta,
           CAST(NULL AS int) AS TipoDocumento
    FROM SOLTENIX.HistorialAtencionDelivery H
    WHERE H.Delivery = @pDelivery;
END
GO

-- Annuls a pending delivery order: records who, where and why (AnulacionPedidoDelivery) and
-- releases it; annulled orders no longer show as pending (obtenerReservasDelivery).
CREATE PROCEDURE SOLTENIX.spAnulacionPedidoDelivery
    @pDelivery int,
    @pCodUsuario nvarchar(20),
    @pMotivo nvarchar(500),
    @pTerminal nvarchar(50)
AS
BEGIN
    SET NOCOUNT ON;

    DECLARE @vCodDelivery nvarchar(20);

    BEGIN TRY
        SELECT TOP 1 @vCodDelivery = CodDelivery
        FROM SOLTENIX.HistorialAtencionDelivery
        WHERE Delivery = @pDelivery;

        IF @vCodDelivery IS NULL
        BEGIN
            SELECT 1 AS Success, CAST(NULL AS nvarchar(max)) AS Data,
                   CAST('El pedido ' + CAST(@pDelivery AS nvarchar(20)) + ' no existe.' AS nvarchar(4000)) AS MensajeError;
            RETURN;
        END

        IF EXISTS (SELECT 1 FROM SOLTENIX.HistorialAtencionDelivery
                   WHERE CodDelivery = @vCodDelivery AND Delivery = @pDelivery AND Facturado = 1)
        BEGIN
            SELECT 1 AS Success, CAST(NULL AS nvarchar(max)) AS Data,
                   CAST('El pedido ' + CAST(@pDelivery AS nvarchar(20)) + ' ya fue facturado.' AS nvarchar(4000)) AS MensajeError;
            RETURN;
        END

        IF EXISTS (SELECT 1 FROM SOLTENIX.AnulacionPedidoDelivery
                   WHERE CodDelivery = @vCodDelivery AND Delivery = @pDelivery)
        BEGIN
            SELECT 1 AS Success, CAST(NULL AS nvarchar(max)) AS Data,
                   CAST('El pedido ' + CAST(@pDelivery AS nvarchar(20)) + ' ya fue anulado.' AS nvarchar(4000)) AS MensajeError;
            RETURN;
        END

        BEGIN TRANSACTION;

        INSERT INTO SOLTENIX.AnulacionPedidoDelivery
            (CodDelivery, Delivery, CodUsuarioAutorizo, Terminal, FechaHoraRegistro, Motivo)
        VALUES (@vCodDelivery, @pDelivery, @pCodUsuario, @pTerminal, GETDATE(), @pMotivo);

        UPDATE SOLTENIX.HistorialAtencionDelivery
           SET EnUso = 0
         WHERE CodDelivery = @vCodDelivery
           AND Delivery = @pDelivery;

        COMMIT TRANSACTION;

        SELECT 0 AS Success, CAST(@pDelivery AS nvarchar(max)) AS Data, CAST(NULL AS nvarchar(4000)) AS MensajeError;
    END TRY
    BEGIN CATCH
        IF @@TRANCOUNT > 0
            ROLLBACK TRANSACTION;
        SELECT ERROR_NUMBER() AS Success, CAST(NULL AS nvarchar(max)) AS Data, CAST(ERROR_MESSAGE() AS nvarchar(4000)) AS MensajeError;
    END CATCH
END
GO

-- Delivery companies (ClientesEmpresaDelivery). @pActivo 1 = active ones only, 0 = all.
--   1: one company by code, 2: all companies -> List<DatosClienteEmpresaDeliveryDto>
--   3: delivery companies, 4: clients for credit notes -> List<AyudaBusquedaDto>
CREATE PROCEDURE SOLTENIX.spClientesEmpresaDeliveryConsultas
    @pOpciones int,
    @pBusqueda nvarchar(200),
    @pActivo bit
AS
BEGIN
    SET NOCOUNT ON;

    SET @pBusqueda = LTRIM(RTRIM(ISNULL(@pBusqueda, '')));

    DECLARE @vData nvarchar(max);

    BEGIN TRY
        IF @pOpciones = 1
            SET @vData = (SELECT E.CodCliente, E.Nombre, E.Nit, E.Activo
                          FROM SOLTENIX.ClientesEmpresaDelivery E
                          WHERE E.CodCliente = @pBusqueda
                            AND (@pActivo = 0 OR E.Activo = 1)
                          FOR JSON PATH);
        ELSE IF @pOpciones = 2
            SET @vData = (SELECT E.CodCliente, E.Nombre, E.Nit, E.Activo
                          FROM SOLTENIX.ClientesEmpresaDelivery E
                          WHERE E.EmpresaDelivery = 1
                            AND (@pActivo = 0 OR E.Activo = 1)
                          ORDER BY E.Nombre
                          FOR JSON PATH);
        ELSE IF @pOpciones = 3
            SET @vData = (SELECT E.CodCliente AS Codigo, E.Nombre
                          FROM SOLTENIX.ClientesEmpresaDelivery E
                          WHERE E.EmpresaDelivery = 1
                            AND (@pActivo = 0 OR E.Activo = 1)
                          ORDER BY E.Nombre
                          FOR JSON PATH);
        ELSE IF @pOpciones = 4
            SET @vData = (SELECT E.CodCliente AS Codigo, E.Nombre
                          FROM SOLTENIX.ClientesEmpresaDelivery E
                          WHERE E.NotaCredito = 1
                            AND (@pActivo = 0 OR E.Activo = 1)
                          ORDER BY E.Nombre
                          FOR JSON PATH);
        ELSE
        BEGIN
            SELECT 1 AS Success, CAST(NULL AS nvarchar(max)) AS Data,
                   CAST('Opción no válida: ' + CAST(@pOpciones AS nvarchar(10)) AS nvarchar(4000)) AS MensajeError;
            RETURN;
        END

        SELECT 0 AS Success, ISNULL(@vData, N'[]') AS Data, CAST(NULL AS nvarchar(4000)) AS MensajeError;
    END TRY
    BEGIN CATCH
        SELECT ERROR_NUMBER() AS Success, CAST(NULL AS nvarchar(max)) AS Data, CAST(ERROR_MESSAGE() AS nvarchar(4000)) AS MensajeError;
    END CATCH
END
GO

-- 1: inserts, 2: updates a delivery company (JSON DatosClienteEmpresaDeliveryDto).
CREATE PROCEDURE SOLTENIX.spClientesEmpresaDeliveryInsertUpdate
    @pOpciones int,
    @pEntidad nvarchar(max)
AS
BEGIN
    SET NOCOUNT ON;

    DECLARE @vCodCliente nvarchar(20);
    DECLARE @vNombre nvarchar(100);
    DECLARE @vNit nvarchar(20);
    DECLARE @vActivo bit;

    BEGIN TRY
        SELECT @vCodCliente = LTRIM(RTRIM(CodCliente)), @vNombre = Nombre, @vNit = Nit, @vActivo = ISNULL(Activo, 1)
        FROM OPENJSON(@pEntidad)
        WITH (CodCliente nvarchar(20) '$.CodCliente', Nombre nvarchar(100) '$.Nombre', Nit nvarchar(20) '$.Nit',
              Activo bit '$.Activo');

        IF ISNULL(@vCodCliente, '') = ''
        BEGIN
            SELECT 1 AS Success, CAST(NULL AS nvarchar(max)) AS Data,
                   CAST('El código del cliente es obligatorio.' AS nvarchar(4000)) AS MensajeError;
            RETURN;
        END

        IF @pOpciones = 1
        BEGIN
            INSERT INTO SOLTENIX.ClientesEmpresaDelivery (CodCliente, Nombre, Nit, Activo, EmpresaDelivery, NotaCredito, FechaRegistro)
            VALUES (@vCodCliente, @vNombre, @vNit, @vActivo, 1, 0, GETDATE());
        END
        ELSE IF @pOpciones = 2
        BEGIN
            IF NOT EXISTS (SELECT 1 FROM SOLTENIX.ClientesEmpresaDelivery WHERE CodCliente = @vCodCliente)
            BEGIN
                SELECT 1 AS Success, CAST(NULL AS nvarchar(max)) AS Data,
                       CAST('El cliente ' + @vCodCliente + ' no existe.' AS nvarchar(4000)) AS MensajeError;
                RETURN;
            END

            UPDATE SOLTENIX.ClientesEmpresaDelivery
               SET Nombre = @vNombre, Nit = @vNit, Activo = @vActivo
             WHERE CodCliente = @vCodCliente;
        END
        ELSE
        BEGIN
            SELECT 1 AS Success, CAST(NULL AS nvarchar(max)) AS Data,
                   CAST('Opción no válida: ' + CAST(@pOpciones AS nvarchar(10)) AS nvarchar(4000)) AS MensajeError;
            RETURN;
        END

        SELECT 0 AS Success, CAST(@vCodCliente AS nvarchar(max)) AS Data, CAST(NULL AS nvarchar(4000)) AS MensajeError;
    END TRY
    BEGIN CATCH
        SELECT ERROR_NUMBER() AS Success, CAST(NULL AS nvarchar(max)) AS Data, CAST(ERROR_MESSAGE() AS nvarchar(4000)) AS MensajeError;
    END CATCH
END
GO

-- Walk-in customers (ClientesEventual), newest first, as JSON List<ClientesEventualDto>:
--   1: by CI, 2: by NIT, 3: by name, 4: by CI (@pBusqueda) and NIT (@pBusqueda2).
-- No match gives Success 1 (the callers turn it into "not found"). Email, NitValido and EsNit
-- have no column in ClientesEventual: they come back empty/false.
CREATE PROCEDURE SOLTENIX.spClientesEventualesConsultas
    @pOpciones int,
    @pBusqueda nvarchar(200),
    @pBusqueda2 nvarchar(200) = ''
AS
BEGIN
    SET NOCOUNT ON;

    SET @pBusqueda = LTRIM(RTRIM(ISNULL(@pBusqueda, '')));
    SET @pBusqueda2 = LTRIM(RTRIM(ISNULL(@pBusqueda2, '')));

    DECLARE @vData nvarchar(max);

    BEGIN TRY
        IF @pOpciones NOT IN (1, 2, 3, 4)
        BEGIN
            SELECT 1 AS Success, CAST(NULL AS nvarchar(max)) AS Data,
                   CAST('Opción no válida: ' + CAST(@pOpciones AS nvarchar(10)) AS nvarchar(4000)) AS MensajeError;
            RETURN;
        END

        SET @vData = (SELECT E.Ci, E.Nit, E.CodCliente, E.Nombre, E.RazonSocial, E.Fecha,
                             CAST(NULL AS nvarchar(100)) AS Email,
                             CAST(0 AS bit) AS NitValido,
                             CAST(0 AS bit) AS EsNit
                      FROM SOLTENIX.ClientesEventual E
                      WHERE (@pOpciones = 1 AND E.Ci = @pBusqueda)
                         OR (@pOpciones = 2 AND E.Nit = @pBusqueda)
                         OR (@pOpciones = 3 AND E.Nombre LIKE '%' + @pBusqueda + '%')
                         OR (@pOpciones = 4 AND E.Ci = @pBusqueda AND E.Nit = ISNULL(@pBusqueda2, ''))
                      ORDER BY E.Fecha DESC
                      FOR JSON PATH);

        IF @vData IS NULL
        BEGIN
            SELECT 1 AS Success, CAST(N'[]' AS nvarchar(max)) AS Data,
                   CAST('No se encontró el cliente.' AS nvarchar(4000)) AS MensajeError;
            RETURN;
        END

        SELECT 0 AS Success, @vData AS Data, CAST(NULL AS nvarchar(4000)) AS MensajeError;
    END TRY
    BEGIN CATCH
        SELECT ERROR_NUMBER() AS Success, CAST(NULL AS nvarchar(max)) AS Data, CAST(ERROR_MESSAGE() AS nvarchar(4000)) AS MensajeError;
    END CATCH
END
GO

-- Saves a walk-in customer (JSON ClientesEventualDto), keyed by CI and NIT: an existing row gets
-- the new name, business name, client code and date; otherwise a row is inserted.
CREATE PROCEDURE SOLTENIX.spClientesEventualInsertUpdate
    @pEntidad nvarchar(max),
    @pOpciones int
AS
BEGIN
    SET NOCOUNT ON;

    DECLARE @vCi nvarchar(20);
    DECLARE @vNit nvarchar(20);
    DECLARE @vCodCliente nvarchar(20);
    DECLARE @vNombre nvarchar(100);
    DECLARE @vRazonSocial nvarchar(100);
    DECLARE @vFecha datetime2;

    BEGIN TRY
        SELECT @vCi = LTRIM(RTRIM(Ci)), @vNit = LTRIM(RTRIM(ISNULL(Nit, ''))), @vCodCliente = NULLIF(LTRIM(RTRIM(CodCliente)), ''),
               @vNombre = LTRIM(RTRIM(Nombre)), @vRazonSocial = LTRIM(RTRIM(RazonSocial)), @vFecha = Fecha
        FROM OPENJSON(@pEntidad)
        WITH (Ci nvarchar(20) '$.Ci', Nit nvarchar(20) '$.Nit', CodCliente nvarchar(20) '$.CodCliente',
              Nombre nvarchar(100) '$.Nombre', RazonSocial nvarchar(100) '$.RazonSocial', Fecha datetime2 '$.Fecha');

        IF ISNULL(@vCi, '') = ''
        BEGIN
            SELECT 1 AS Success, CAST(NULL AS nvarchar(max)) AS Data,
                   CAST('El CI del cliente es obligatorio.' AS nvarchar(4000)) AS MensajeError;
            RETURN;
        END

        IF @vFecha IS NULL OR @vFecha < '17530101'
            SET @vFecha = GETDATE();

        IF EXISTS (SELECT 1 FROM SOLTENIX.ClientesEventual WHERE Ci = @vCi AND Nit = @vNit)
        BEGIN
            UPDATE SOLTENIX.ClientesEventual
               SET Nombre = @vNombre,
                   RazonSocial = @vRazonSocial,
                   CodCliente = ISNULL(@vCodCliente, CodCliente),
                   Fecha = @vFecha
             WHERE Ci = @vCi
               AND Nit = @vNit;
        END
        ELSE
        BEGIN
            INSERT INTO SOLTENIX.ClientesEventual (Ci, Nit, CodCliente, Nombre, RazonSocial, Fecha)
            VALUES (@vCi, @vNit, @vCodCliente, @vNombre, @vRazonSocial, @vFecha);
        END

        SELECT 0 AS Success, CAST(@vCi AS nvarchar(max)) AS Data, CAST(NULL AS nvarchar(4000)) AS MensajeError;
    END TRY
    BEGIN CATCH
        SELECT ERROR_NUMBER() AS Success, CAST(NULL AS nvarchar(max)) AS Data, CAST(ERROR_MESSAGE() AS nvarchar(4000)) AS MensajeError;
    END CATCH
END
GO

-- Credit customers as rows of ClienteCxCDatosPorCodigoDto:
--   1: by code, 2: by CI, 3: by NIT, 4: by name (any part; empty = all), 5: all active ones.
CREATE PROCEDURE SOLTENIX.spClientesCuentasPorCobrarConsultas
    @pOpciones int,
    @pBusqueda nvarchar(200)
AS
BEGIN
    SET NOCOUNT ON;

    SET @pBusqueda = LTRIM(RTRIM(ISNULL(@pBusqueda, '')));

    SELECT C.CodCliente,
           C.Nombres,
           C.Paterno,
           C.Materno,
           C.Nit,
           C.RazonSocial,
           C.Ci,
           C.Saldo,
           LTRIM(RTRIM(ISNULL(RTRIM(C.Nombres), '') + ' ' + ISNULL(RTRIM(C.Paterno), '') + ' ' + ISNULL(RTRIM(C.Materno), ''))) AS NombreCompleto,
           C.Email
    FROM SOLTENIX.ClientesCuentasPorCobrar C
    WHERE (@pOpciones = 1 AND C.CodCliente = @pBusqueda)
       OR (@pOpciones = 2 AND C.Ci = @pBusqueda)
       OR (@pOpciones = 3 AND C.Nit = @pBusqueda)
       OR (@pOpciones = 4 AND (C.Nombres LIKE '%' + @pBusqueda + '%'
                            OR C.Paterno LIKE '%' + @pBusqueda + '%'
                            OR C.Materno LIKE '%' + @pBusqueda + '%'
                            OR C.RazonSocial LIKE '%' + @pBusqueda + '%'))
       OR (@pOpciones = 5 AND C.Estado = 1)
    ORDER BY NombreCompleto, C.CodCliente;
END
GO

-- Saves a credit customer (JSON ClientesCuentasPorCobrarDto): inserts it, or updates it when the
-- code exists. ClienteCentral also lists it among the central customers (ClientesCentral);
-- EmpresaDelivery / NotaCredito list it among the delivery companies / credit-note clients
-- (ClientesEmpresaDelivery). An empty code gets the next four-digit code. Data = the code.
CREATE PROCEDURE SOLTENIX.spClientesPorCobrarInsertUpdate
    @pEntidad nvarchar(max),
    @pOpciones int
AS
BEGIN
    SET NOCOUNT ON;

    DECLARE @Cliente TABLE (
        CodCliente nvarchar(20), Nombres nvarchar(100), Paterno nvarchar(100), Materno nvarchar(100),
        Ci nvarchar(20), Credito decimal(18,2), Saldo decimal(18,4), Direccion nvarchar(500), Email nvarchar(100),
        Telefono nvarchar(50), Celular nvarchar(50), CodTipoCliente nvarchar(20), RazonSocial nvarchar(100),
        Nit nvarchar(20), Estado bit, FechaCreacion datetime2, Tarjeta nvarchar(30), FechaInicio datetime2,
        CodSap nvarchar(20), ClienteCentral bit, EmpresaDelivery bit, NotaCredito bit);
    DECLARE @vCodCliente nvarchar(20);
    DECLARE @vNumero int;

    BEGIN TRY
        INSERT INTO @Cliente
        SELECT LTRIM(RTRIM(CodCliente)), Nombres, Paterno, Materno, Ci, Credito, Saldo, Direccion, Email, Telefono,
               Celular, CodTipoCliente, RazonSocial, Nit, ISNULL(Estado, 1),
               CASE WHEN FechaCreacion IS NULL OR FechaCreacion < '17530101' THEN GETDATE() ELSE FechaCreacion END,
               Tarjeta,
               CASE WHEN FechaInicio IS NULL OR FechaInicio < '17530101' THEN GETDATE() ELSE FechaInicio END,
               CodSap, ISNULL(ClienteCentral, 0), ISNULL(EmpresaDelivery, 0), ISNULL(NotaCredito, 0)
        FROM OPENJSON(@pEntidad)
        WITH (CodCliente nvarchar(20) '$.CodCliente', Nombres nvarchar(100) '$.Nombres', Paterno nvarchar(100) '$.Paterno',
              Materno nvarchar(100) '$.Materno', Ci nvarchar(20) '$.Ci', Credito decimal(18,2) '$.Credito',
              Saldo decimal(18,4) '$.Saldo', Direccion nvarchar(500) '$.Direccion', Email nvarchar(100) '$.Email',
              Telefono nvarchar(50) '$.Telefono', Celular nvarchar(50) '$.Celular', CodTipoCliente nvarchar(20) '$.CodTipoCliente',
              RazonSocial nvarchar(100) '$.RazonSocial', Nit nvarchar(20) '$.Nit', Estado bit '$.Estado',
              FechaCreacion datetime2 '$.FechaCreacion', Tarjeta nvarchar(30) '$.Tarjeta', FechaInicio datetime2 '$.FechaInicio',
              CodSap nvarchar(20) '$.CodSap', ClienteCentral bit '$.ClienteCentral', EmpresaDelivery bit '$.EmpresaDelivery',
              NotaCredito bit '$.NotaCredito');

        SELECT TOP 1 @vCodCliente = CodCliente FROM @Cliente;

        BEGIN TRANSACTION;

        IF ISNULL(@vCodCliente, '') = ''
        BEGIN
            SELECT @vCodCliente = MAX(CodCliente) FROM SOLTENIX.ClientesCuentasPorCobrar;
            SET @vNumero = ISNULL(CAST(@vCodCliente AS int), 0) + 1;
            IF @vNumero > 9999
                SET @vCodCliente = CAST(@vNumero AS nvarchar(20));
            ELSE
                SET @vCodCliente = RIGHT('0000' + CAST(@vNumero AS nvarchar(20)), 4);
            UPDATE @Cliente SET CodCliente = @vCodCliente;
        END

        IF EXISTS (SELECT 1 FROM SOLTENIX.ClientesCuentasPorCobrar WHERE CodCliente = @vCodCliente)
        BEGIN
            UPDATE C
               SET C.Nombres = J.Nombres, C.Paterno = J.Paterno, C.Materno = J.Materno, C.Ci = J.Ci,
                   C.Credito = J.Credito, C.Saldo = ISNULL(J.Saldo, C.Saldo), C.Direccion = J.Direccion,
                   C.Email = J.Email, C.Telefono = J.Telefono, C.Celular = J.Celular, C.CodTipoCliente = J.CodTipoCliente,
                   C.RazonSocial = J.RazonSocial, C.Nit = J.Nit, C.Estado = J.Estado, C.Tarjeta = J.Tarjeta,
                   C.FechaInicio = J.FechaInicio, C.CodSap = J.CodSap
            FROM SOLTENIX.ClientesCuentasPorCobrar C
            INNER JOIN @Cliente J ON J.CodCliente = C.CodCliente;
        END
        ELSE
        BEGIN
            INSERT INTO SOLTENIX.ClientesCuentasPorCobrar
                (CodCliente, Nombres, Paterno, Materno, Ci, Credito, Saldo, Direccion, Email, Telefono, Celular,
                 CodTipoCliente, RazonSocial, Nit, Estado, FechaCreacion, Tarjeta, FechaInicio, CodSap)
            SELECT CodCliente, Nombres, Paterno, Materno, Ci, Credito, ISNULL(Saldo, 0), Direccion, Email, Telefono, Celular,
                   CodTipoCliente, RazonSocial, Nit, Estado, FechaCreacion, Tarjeta, FechaInicio, CodSap
            FROM @Cliente;
        END

        IF EXISTS (SELECT 1 FROM @Cliente WHERE ClienteCentral = 1)
        BEGIN
            IF EXISTS (SELECT 1 FROM SOLTENIX.ClientesCentral WHERE CodCliente = @vCodCliente)
                UPDATE CC
                   SET CC.RazonSocial = J.RazonSocial, CC.Ci = J.Ci, CC.Nit = J.Nit, CC.Activo = J.Estado
                FROM SOLTENIX.ClientesCentral CC
                INNER JOIN @Cliente J ON J.CodCliente = CC.CodCliente;
            ELSE
                INSERT INTO SOLTENIX.ClientesCentral (CodCliente, RazonSocial, Ci, Nit, Activo)
                SELECT CodCliente, RazonSocial, Ci, Nit, Estado FROM @Cliente;
        END

        IF EXISTS (SELECT 1 FROM @Cliente WHERE EmpresaDelivery = 1 OR NotaCredito = 1)
        BEGIN
            IF EXISTS (SELECT 1 FROM SOLTENIX.ClientesEmpresaDelivery WHERE CodCliente = @vCodCliente)
                UPDATE E
                   SET E.Nombre = J.RazonSocial, E.Nit = J.Nit, E.Activo = J.Estado,
                       E.EmpresaDelivery = J.EmpresaDelivery, E.NotaCredito = J.NotaCredito
                FROM SOLTENIX.ClientesEmpresaDelivery E
                INNER JOIN @Cliente J ON J.CodCliente = E.CodCliente;
            ELSE
                INSERT INTO SOLTENIX.ClientesEmpresaDelivery (CodCliente, Nombre, Nit, Activo, EmpresaDelivery, NotaCredito, FechaRegistro)
                SELECT CodCliente, RazonSocial, Nit, Estado, EmpresaDelivery, NotaCredito, GETDATE() FROM @Cliente;
        END

        COMMIT TRANSACTION;

        SELECT 0 AS Success, CAST(@vCodCliente AS nvarchar(max)) AS Data, CAST(NULL AS nvarchar(4000)) AS MensajeError;
    END TRY
    BEGIN CATCH
        IF @@TRANCOUNT > 0
            ROLLBACK TRANSACTION;
        SELECT ERROR_NUMBER() AS Success, CAST(NULL AS nvarchar(max)) AS Data, CAST(ERROR_MESSAGE() AS nvarchar(4000)) AS MensajeError;
    END CATCH
END
GO

-- 3: updates the business name, NIT, phone and address of a credit customer (JSON
-- ActualizaClienteDto), and the same data of its central-customer row when it has one.
CREATE PROCEDURE SOLTENIX.spClientesCuentasPorCobrarInsertUpdate
    @pEntidad nvarchar(max),
    @pOpciones int
AS
BEGIN
    SET NOCOUNT ON;

    DECLARE @vCodCliente nvarchar(20);
    DECLARE @vRazonSocial nvarchar(100);
    DECLARE @vNit nvarchar(20);
    DECLARE @vTelefono nvarchar(50);
    DECLARE @vDireccion nvarchar(500);

    BEGIN TRY
        IF @pOpciones <> 3
        BEGIN
            SELECT 1 AS Success, CAST(NULL AS nvarchar(max)) AS Data,
                   CAST('Opción no válida: ' + CAST(@pOpciones AS nvarchar(10)) AS nvarchar(4000)) AS MensajeError;
            RETURN;
        END

        SELECT @vCodCliente = LTRIM(RTRIM(CodCliente)), @vRazonSocial = RazonSocial, @vNit = Nit,
               @vTelefono = Telefono, @vDireccion = Direccion
        FROM OPENJSON(@pEntidad)
        WITH (CodCliente nvarchar(20) '$.CodCliente', RazonSocial nvarchar(100) '$.RazonSocial', Nit nvarchar(20) '$.Nit',
              Telefono nvarchar(50) '$.Telefono', Direccion nvarchar(500) '$.Direccion');

        IF NOT EXISTS (SELECT 1 FROM SOLTENIX.ClientesCuentasPorCobrar WHERE CodCliente = @vCodCliente)
        BEGIN
            SELECT 1 AS Success, CAST(NULL AS nvarchar(max)) AS Data,
                   CAST('El cliente ' + ISNULL(@vCodCliente, '') + ' no existe.' AS nvarchar(4000)) AS MensajeError;
            RETURN;
        END

        BEGIN TRANSACTION;

        UPDATE SOLTENIX.ClientesCuentasPorCobrar
           SET RazonSocial = @vRazonSocial, Nit = @vNit, Telefono = @vTelefono, Direccion = @vDireccion
         WHERE CodCliente = @vCodCliente;

        UPDATE SOLTENIX.ClientesCentral
           SET RazonSocial = @vRazonSocial, Nit = @vNit
         WHERE CodCliente = @vCodCliente;

        COMMIT TRANSACTION;

        SELECT 0 AS Success, CAST(@vCodCliente AS nvarchar(max)) AS Data, CAST(NULL AS nvarchar(4000)) AS MensajeError;
    END TRY
    BEGIN CATCH
        IF @@TRANCOUNT > 0
            ROLLBACK TRANSACTION;
        SELECT ERROR_NUMBER() AS Success, CAST(NULL AS nvarchar(max)) AS Data, CAST(ERROR_MESSAGE() AS nvarchar(4000)) AS MensajeError;
    END CATCH
END
GO

-- Central customers (ClientesCentral) as JSON List<BusquedaEntidadClienteDto>. @pActivo 1 = active
-- ones only, 0 = all. 1: by code, 2: by NIT, 3: by name, 4: all. Nombre is the credit customer's
-- full name when there is one, else the business name.
CREATE PROCEDURE SOLTENIX.spClientesCentralConsultas
    @pOpciones int,
    @pActivo bit,
    @pBusqueda nvarchar(200)
AS
BEGIN
    SET NOCOUNT ON;

    SET @pBusqueda = LTRIM(RTRIM(ISNULL(@pBusqueda, '')));

    DECLARE @vData nvarchar(max);

    BEGIN TRY
        IF @pOpciones NOT IN (1, 2, 3, 4)
        BEGIN
            SELECT 1 AS Success, CAST(NULL AS nvarchar(max)) AS Data,
                   CAST('Opción no válida: ' + CAST(@pOpciones AS nvarchar(10)) AS nvarchar(4000)) AS MensajeError;
            RETURN;
        END

        SET @vData = (SELECT CC.CodCliente AS Codigo,
                             ISNULL(NULLIF(LTRIM(RTRIM(ISNULL(RTRIM(C.Nombres), '') + ' ' + ISNULL(RTRIM(C.Paterno), '') + ' ' + ISNULL(RTRIM(C.Materno), ''))), ''), CC.RazonSocial) AS Nombre,
                             CC.Nit,
                             CC.RazonSocial,
                             CC.Ci
                      FROM SOLTENIX.ClientesCentral CC
                      LEFT JOIN SOLTENIX.ClientesCuentasPorCobrar C ON C.CodCliente = CC.CodCliente
                      WHERE (@pActivo = 0 OR CC.Activo = 1)
                        AND (@pOpciones = 4
                          OR (@pOpciones = 1 AND CC.CodCliente = @pBusqueda)
                          OR (@pOpciones = 2 AND CC.Nit = @pBusqueda)
                          OR (@pOpciones = 3 AND (CC.RazonSocial LIKE '%' + @pBusqueda + '%'
                                               OR C.Nombres LIKE '%' + @pBusqueda + '%'
                                               OR C.Paterno LIKE '%' + @pBusqueda + '%')))
                      ORDER BY CC.RazonSocial, CC.CodCliente
                      FOR JSON PATH);

        SELECT 0 AS Success, ISNULL(@vData, N'[]') AS Data, CAST(NULL AS nvarchar(4000)) AS MensajeError;
    END TRY
    BEGIN CATCH
        SELECT ERROR_NUMBER() AS Success, CAST(NULL AS nvarchar(max)) AS Data, CAST(ERROR_MESSAGE() AS nvarchar(4000)) AS MensajeError;
    END CATCH
END
GO

-- Online payment methods of the delivery companies (FormaPagosOnline). @pActivo 1 = active ones
-- only, 0 = all. 1: of one client (@pBusqueda) and 2: of every client -> List<FormaPagosOnlineDto>;
-- 3: of one client -> List<AyudaBusquedaDto>; 5: of one client -> List<ListaFormaPagoOnilineDto>.
CREATE PROCEDURE SOLTENIX.spFormaPagosOnlineConsultas
    @pOpciones int,
    @pBusqueda nvarchar(200),
    @pActivo bit
AS
BEGIN
    SET NOCOUNT ON;

    SET @pBusqueda = LTRIM(RTRIM(ISNULL(@pBusqueda, '')));

    DECLARE @vData nvarchar(max);

    BEGIN TRY
        IF @pOpciones IN (1, 2)
            SET @vData = (SELECT F.CodCliente, F.FormaPagoOnlineId, F.Nombre, F.Activo
                          FROM SOLTENIX.FormaPagosOnline F
                          WHERE (@pOpciones = 2 OR F.CodCliente = @pBusqueda)
                            AND (@pActivo = 0 OR F.Activo = 1)
                          ORDER BY F.CodCliente, F.FormaPagoOnlineId
                          FOR JSON PATH);
        ELSE IF @pOpciones = 3
            SET @vData = (SELECT CAST(F.FormaPagoOnlineId AS nvarchar(10)) AS Codigo, F.Nombre
                          FROM SOLTENIX.FormaPagosOnline F
                          WHERE F.CodCliente = @pBusqueda
                            AND (@pActivo = 0 OR F.Activo = 1)
                          ORDER BY F.Nombre
                          FOR JSON PATH);
        ELSE IF @pOpciones = 5
            SET @vData = (SELECT CAST(F.FormaPagoOnlineId AS nvarchar(10)) AS Codigo, F.Nombre, F.Activo
                          FROM SOLTENIX.FormaPagosOnline F
                          WHERE F.CodCliente = @pBusqueda
                            AND (@pActivo = 0 OR F.Activo = 1)
                          ORDER BY F.FormaPagoOnlineId
                          FOR JSON PATH);
        ELSE
        BEGIN
            SELECT 1 AS Success, CAST(NULL AS nvarchar(max)) AS Data,
                   CAST('Opción no válida: ' + CAST(@pOpciones AS nvarchar(10)) AS nvarchar(4000)) AS MensajeError;
            RETURN;
        END

        SELECT 0 AS Success, ISNULL(@vData, N'[]') AS Data, CAST(NULL AS nvarchar(4000)) AS MensajeError;
    END TRY
    BEGIN CATCH
        SELECT ERROR_NUMBER() AS Success, CAST(NULL AS nvarchar(max)) AS Data, CAST(ERROR_MESSAGE() AS nvarchar(4000)) AS MensajeError;
    END CATCH
END
GO

-- 1: inserts (an id of 0 takes the next one), 2: updates an online payment method (JSON
-- FormaPagosOnlineDto). Data = the id.
CREATE PROCEDURE SOLTENIX.spFormaPagosOnlineInsertUpdate
    @pOpciones int,
    @pEntidad nvarchar(max)
AS
BEGIN
    SET NOCOUNT ON;

    DECLARE @vFormaPagoOnlineId int;
    DECLARE @vCodCliente nvarchar(20);
    DECLARE @vNombre nvarchar(100);
    DECLARE @vActivo bit;

    BEGIN TRY
        SELECT @vFormaPagoOnlineId = ISNULL(FormaPagoOnlineId, 0), @vCodCliente = LTRIM(RTRIM(CodCliente)),
               @vNombre = Nombre, @vActivo = ISNULL(Activo, 1)
        FROM OPENJSON(@pEntidad)
        WITH (CodCliente nvarchar(20) '$.CodCliente', FormaPagoOnlineId int '$.FormaPagoOnlineId',
              Nombre nvarchar(100) '$.Nombre', Activo bit '$.Activo');

        IF @pOpciones = 1
        BEGIN
            IF @vFormaPagoOnlineId = 0
                SELECT @vFormaPagoOnlineId = ISNULL(MAX(FormaPagoOnlineId), 0) + 1 FROM SOLTENIX.FormaPagosOnline;

            INSERT INTO SOLTENIX.FormaPagosOnline (FormaPagoOnlineId, CodCliente, Nombre, Activo)
            VALUES (@vFormaPagoOnlineId, @vCodCliente, @vNombre, @vActivo);
        END
        ELSE IF @pOpciones = 2
        BEGIN
            IF NOT EXISTS (SELECT 1 FROM SOLTENIX.FormaPagosOnline WHERE FormaPagoOnlineId = @vFormaPagoOnlineId)
            BEGIN
                SELECT 1 AS Success, CAST(NULL AS nvarchar(max)) AS Data,
                       CAST('La forma de pago ' + CAST(@vFormaPagoOnlineId AS nvarchar(10)) + ' no existe.' AS nvarchar(4000)) AS MensajeError;
                RETURN;
            END

            UPDATE SOLTENIX.FormaPagosOnline
               SET CodCliente = @vCodCliente, Nombre = @vNombre, Activo = @vActivo
             WHERE FormaPagoOnlineId = @vFormaPagoOnlineId;
        END
        ELSE
        BEGIN
            SELECT 1 AS Success, CAST(NULL AS nvarchar(max)) AS Data,
                   CAST('Opción no válida: ' + CAST(@pOpciones AS nvarchar(10)) AS nvarchar(4000)) AS MensajeError;
            RETURN;
        END

        SELECT 0 AS Success, CAST(@vFormaPagoOnlineId AS nvarchar(max)) AS Data, CAST(NULL AS nvarchar(4000)) AS MensajeError;
    END TRY
    BEGIN CATCH
        SELECT ERROR_NUMBER() AS Success, CAST(NULL AS nvarchar(max)) AS Data, CAST(ERROR_MESSAGE() AS nvarchar(4000)) AS MensajeError;
    END CATCH
END
GO
