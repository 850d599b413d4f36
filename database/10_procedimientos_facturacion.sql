-- Soltenix: stored procedures of invoicing and SFE (electronic invoicing through Kraken), the sale,
-- cash and shift closing, SFE contingency and bank-QR payments. Each is written from its callers in
-- Soltenix.Gestor (Managers and Negocio): parameters in the order the EXEC texts pass them, result
-- columns named and typed as the DTO properties the callers read.
--
-- Conventions of these procedures:
-- * Procedures read by ResultadoDto return one row (Success int, Data nvarchar, MensajeError nvarchar):
--   Success 0 = done; a caught SQL error returns ERROR_NUMBER() (callers retry on 2627/2601); a refused
--   request returns a small positive code with the reason in MensajeError.
-- * JSON parameters are read with OPENJSON ... WITH, property names as Newtonsoft writes the DTOs.
--   Nested lists and objects are opened through JSON_QUERY, which gives NULL (so no rows) when the
--   DTO left them null.
--   DateTime properties are read as datetime2 (Newtonsoft writes up to 7 decimals and, for local
--   times, an offset, which datetime does not accept) and stored in the datetime columns.
-- * Procedures that the caller runs inside its own transaction (Database.BeginTransaction) do not
--   open, commit or roll back one; the others that write more than one statement open their own.

-- ---------------------------------------------------------------------------
-- Helper: control code of a dosage-era invoice (SIN specification version 7: Verhoeff digits,
-- AllegedRC4 and the SIN's own Base64), as Soltenix.Comun.ImpuestosInternos.CodigoControl computes it.
-- Called by spVentaInsertUpdate and spAnulaFacturaTurnoPasado when the dosage is not manual.
-- A NIT that is empty or not numeric counts as "0".
CREATE PROCEDURE SOLTENIX.spCodigoControlGenera
    @pNumAutorizacion nvarchar(50),
    @pFactura int,
    @pNit nvarchar(20),
    @pFecha datetime,
    @pMonto decimal(18,2),
    @pLlave nvarchar(256),
    @pCodigoControl nvarchar(50) OUTPUT
AS
BEGIN
    SET NOCOUNT ON;

    DECLARE @vMatrizK varchar(100), @vMatrizP varchar(80), @vInverso varchar(10)
    DECLARE @vDiccionario varchar(64), @vHex varchar(16)
    DECLARE @vNit varchar(20), @vLlave nvarchar(256), @vLlaveCifrado nvarchar(300)
    DECLARE @vId int, @vNumero varchar(100), @vInvertido varchar(100), @vControl int, @vDigito int, @vP int
    DECLARE @i int, @j int, @vAcarreo int, @vSuma varchar(100), @vResultado varchar(100)
    DECLARE @vCincoDigitos varchar(5), @vCadena nvarchar(max), @vDato nvarchar(100), @vPosicion int, @vLongitud int
    DECLARE @vPaso int, @vMensaje nvarchar(max), @vCifrado nvarchar(max), @vLargo int, @vLargoLlave int
    DECLARE @vA int, @vB int, @vK int, @x int, @y int, @vValor int
    DECLARE @vSumaTotal bigint, @vTotalBase bigint, @vCodigo int

    DECLARE @vDatos TABLE (Id int PRIMARY KEY, Valor varchar(100), Pendientes int)
    DECLARE @vParciales TABLE (Pos int PRIMARY KEY, Suma bigint, Longitud int)
    DECLARE @vEstado TABLE (Indice int PRIMARY KEY, Valor int)

    -- Verhoeff tables (dihedral group D5), row by row, and the inverses.
    SET @vMatrizK = '0123456789' + '1234067895' + '2340178956' + '3401289567' + '4012395678'
                  + '5987604321' + '6598710432' + '7659821043' + '8765932104' + '9876543210'
    SET @vMatrizP = '0123456789' + '1576283094' + '5803796142' + '8916043527'
                  + '9453126870' + '4286573901' + '2793806415' + '7046913258'
    SET @vInverso = '0432156789'
    SET @vDiccionario = '0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz+/'
    SET @vHex = '0123456789ABCDEF'

    SET @vNit = LTRIM(RTRIM(ISNULL(@pNit, '')))
    IF @vNit = '' OR @vNit LIKE '%[^0-9]%'
        SET @vNit = '0'
    SET @vLlave = ISNULL(@pLlave, '')

    -- Step 1: two Verhoeff digits on invoice, NIT, date and amount; five on their sum (row 5).
    INSERT INTO @vDatos (Id, Valor, Pendientes) VALUES (1, CAST(@pFactura AS varchar(20)), 2)
    INSERT INTO @vDatos (Id, Valor, Pendientes) VALUES (2, @vNit, 2)
    INSERT INTO @vDatos (Id, Valor, Pendientes) VALUES (3, CONVERT(varchar(8), @pFecha, 112), 2)
    INSERT INTO @vDatos (Id, Valor, Pendientes) VALUES (4, CAST(CAST(ROUND(@pMonto, 0) AS bigint) AS varchar(20)), 2)

    WHILE EXISTS (SELECT 1 FROM @vDatos WHERE Pendientes > 0)
    BEGIN
        SELECT TOP 1 @vId = Id, @vNumero = Valor FROM @vDatos WHERE Pendientes > 0 ORDER BY Id

        SET @vInvertido = REVERSE(@vNumero)
        SET @vControl = 0
        SET @i = 1
        WHILE @i <= LEN(@vInvertido)
        BEGIN
            SET @vDigito = CAST(SUBSTRING(@vInvertido, @i, 1) AS int)
            SET @vP = CAST(SUBSTRING(@vMatrizP, ((@i % 8) * 10) + @vDigito + 1, 1) AS int)
            SET @vControl = CAST(SUBSTRING(@vMatrizK, (@vControl * 10) + @vP + 1, 1) AS int)
            SET @i = @i + 1
        END

        UPDATE @vDatos
        SET Valor = Valor + SUBSTRING(@vInverso, @vControl + 1, 1), Pendientes = Pendientes - 1
        WHERE Id = @vId

        -- Once the four data carry their two digits, their sum is added as row 5 with five to go.
        IF NOT EXISTS (SELECT 1 FROM @vDatos WHERE Pendientes > 0) AND NOT EXISTS (SELECT 1 FROM @vDatos WHERE Id = 5)
        BEGIN
            SET @vSuma = '0'
            SET @vId = 1
            WHILE @vId <= 4
            BEGIN
                SELECT @vNumero = Valor FROM @vDatos WHERE Id = @vId
                SET @vResultado = ''
                SET @vAcarreo = 0
                SET @i = LEN(@vSuma)
                SET @j = LEN(@vNumero)
                WHILE @i > 0 OR @j > 0 OR @vAcarreo > 0
                BEGIN
                    SET @vDigito = @vAcarreo
                    IF @i > 0
                        SET @vDigito = @vDigito + CAST(SUBSTRING(@vSuma, @i, 1) AS int)
                    IF @j > 0
                        SET @vDigito = @vDigito + CAST(SUBSTRING(@vNumero, @j, 1) AS int)
                    SET @vResultado = CAST(@vDigito % 10 AS varchar(1)) + @vResultado
                    SET @vAcarreo = @vDigito / 10
                    SET @i = @i - 1
                    SET @j = @j - 1
                END
                SET @vSuma = @vResultado
                SET @vId = @vId + 1
            END
            WHILE LEN(@vSuma) > 1 AND LEFT(@vSuma, 1) = '0'
                SET @vSuma = SUBSTRING(@vSuma, 2, 100)

            INSERT INTO @vDatos (Id, Valor, Pendientes) VALUES (5, @vSuma, 5)
        END
    END

    SELECT @vCincoDigitos = RIGHT(Valor, 5) FROM @vDatos WHERE Id = 5

    -- Step 2: each of the five digits plus one is how many characters of the key follow each datum.
    SET @vCadena = ''
    SET @vPosicion = 0
    SET @vId = 1
    WHILE @vId <= 5
    BEGIN
        IF @vId = 1
            SET @vDato = LTRIM(RTRIM(ISNULL(@pNumAutorizacion, '')))
        ELSE
            SELECT @vDato = Valor FROM @vDatos WHERE Id = @vId - 1

        SET @vLongitud = CAST(SUBSTRING(@vCincoDigitos, @vId, 1) AS int) + 1
        SET @vCadena = @vCadena + @vDato + SUBSTRING(@vLlave, @vPosicion + 1, @vLongitud)
        SET @vPosicion = @vPosicion + @vLongitud
        INSERT INTO @vParciales (Pos, Suma, Longitud) VALUES (@vId, 0, @vLongitud)
        SET @vId = @vId + 1
    END
    SET @vLlaveCifrado = @vLlave + @vCincoDigitos
    SET @vLargoLlave = DATALENGTH(@vLlaveCifrado) / 2

    -- AllegedRC4 twice with the same key: pass 1 ciphers the string of step 2 (hex without dashes),
    -- pass 2 ciphers the Base64 word of step 4 (hex pairs with dashes), which is the control code.
    SET @vMensaje = @vCadena
    SET @vPaso = 1
    WHILE @vPaso <= 2
    BEGIN
        DELETE FROM @vEstado
        SET @i = 0
        WHILE @i < 256
        BEGIN
            INSERT INTO @vEstado (Indice, Valor) VALUES (@i, @i)
            SET @i = @i + 1
        END

        SET @j = 0
        SET @i = 0
        WHILE @i < 256
        BEGIN
            SELECT @vA = Valor FROM @vEstado WHERE Indice = @i
            SET @j = (@j + @vA + UNICODE(SUBSTRING(@vLlaveCifrado, (@i % @vLargoLlave) + 1, 1))) % 256
            SELECT @vB = Valor FROM @vEstado WHERE Indice = @j
            UPDATE @vEstado SET Valor = @vB WHERE Indice = @i
            UPDATE @vEstado SET Valor = @vA WHERE Indice = @j
            SET @i = @i + 1
        END

        SET @vCifrado = ''
        SET @x = 0
        SET @y = 0
        SET @vLargo = DATALENGTH(@vMensaje) / 2
        SET @i = 1
        WHILE @i <= @vLargo
        BEGIN
            SET @x = (@x + 1) % 256
            SELECT @vA = Valor FROM @vEstado WHERE Indice = @x
            SET @y = (@vA + @y) % 256
            SELECT @vB = Valor FROM @vEstado WHERE Indice = @y
            UPDATE @vEstado SET Valor = @vB WHERE Indice = @x
            UPDATE @vEstado SET Valor = @vA WHERE Indice = @y
            SELECT @vK = Valor FROM @vEstado WHERE Indice = (@vA + @vB) % 256
            SET @vValor = (UNICODE(SUBSTRING(@vMensaje, @i, 1)) ^ @vK) & 255
            IF @vPaso = 2 AND @i > 1
                SET @vCifrado = @vCifrado + '-'
            SET @vCifrado = @vCifrado + SUBSTRING(@vHex, (@vValor / 16) + 1, 1) + SUBSTRING(@vHex, (@vValor % 16) + 1, 1)
            SET @i = @i + 1
        END

        IF @vPaso = 1
        BEGIN
            -- Step 3: total of the character codes and five partial sums over positions k, k+5, ...
            SET @vSumaTotal = 0
            SET @vLargo = DATALENGTH(@vCifrado) / 2
            SET @i = 1
            WHILE @i <= @vLargo
            BEGIN
                SET @vCodigo = UNICODE(SUBSTRING(@vCifrado, @i, 1))
                SET @vSumaTotal = @vSumaTotal + @vCodigo
                UPDATE @vParciales SET Suma = Suma + @vCodigo WHERE Pos = ((@i - 1) % 5) + 1
                SET @i = @i + 1
            END

            -- Step 4: sum of total * partial / length (each quotient truncated), written in Base64.
            SELECT @vTotalBase = SUM((@vSumaTotal * Suma) / Longitud) FROM @vParciales
            SET @vMensaje = SUBSTRING(@vDiccionario, CAST(@vTotalBase % 64 AS int) + 1, 1)
            SET @vTotalBase = @vTotalBase / 64
            WHILE @vTotalBase > 0
            BEGIN
                SET @vMensaje = SUBSTRING(@vDiccionario, CAST(@vTotalBase % 64 AS int) + 1, 1) + @vMensaje
                SET @vTotalBase = @vTotalBase / 64
            END
        END
        SET @vPaso = @vPaso + 1
    END

    SET @pCodigoControl = @vCifrado
END
GO

-- ---------------------------------------------------------------------------
-- The sale. FacturacionManager.GrabaVentaJson: the whole VentaDto as JSON in @pEntidad, @pOpciones 1,
-- the delivery order and its comanda (0 when the sale is not a delivery), the sale's origin and whether
-- SFE is active. Runs inside the caller's transaction. Also the body of spInsertFactur.
-- Takes IdFactur (counter FACTUR), the comanda (COMANDA, unless the sale is a delivery or a table
-- order), the invoice number (the dosage's next number; the caller's number when SFE is active or the
-- dosage is manual), the canje number (NUMERO CANJE, for voucher sales) and the control code; stores
-- the invoice in the *Temp tables with its lines, ingredient use (and takes it from the stock),
-- statistics, table orders (removing the table assignments), transaction types, company/online payment
-- links, other payment form (bank QR into PagosQrTemp) and Kraken's answer; links the delivery order.
-- Returns the printable invoice: InsertFacturDto, one row per line. On error one row with IdFactur 0,
-- Factura 0, Comanda = ERROR_NUMBER() and Llave = ERROR_MESSAGE(); the return value is then the error
-- number (0 when saved), which spInsertFactur reads to commit or roll back.
CREATE PROCEDURE SOLTENIX.spVentaInsertUpdate
    @pEntidad nvarchar(max),
    @pOpciones int,
    @pNroPedidoDelivery int,
    @pNumComanda int,
    @pEstadoOrigen int,
    @pSfe bit
AS
BEGIN
    SET NOCOUNT ON;

    DECLARE @vAhora datetime, @vIdFactur int, @vComanda int, @vFactura int, @vNumCanje int, @vCodControl nvarchar(50)
    DECLARE @vCodSucursal nvarchar(2), @vNumAutorizacion nvarchar(50), @vFacturaDto int, @vComandaDto int, @vFecha datetime2
    DECLARE @vCodCliente nvarchar(20), @vAnotado decimal(18,2), @vDescuento decimal(18,2), @vCobrado decimal(18,2)
    DECLARE @vNombre nvarchar(100), @vTipoConsumo nvarchar(20), @vVale bit, @vCodDescuento nvarchar(20), @vCodUsuario nvarchar(20)
    DECLARE @vNit nvarchar(20), @vJornalizacion int, @vEstado nvarchar(10), @vCodReferencia nvarchar(20), @vCodVale nvarchar(20)
    DECLARE @vCodPuntoDeVenta nvarchar(20), @vNroHabilitacionCajero int, @vMoneda bit, @vCuentasXCobrar decimal(18,2)
    DECLARE @vVales decimal(18,2), @vTarjeta decimal(18,2), @vCobradoUsd decimal(18,2), @vCodUsuarioVenta nvarchar(20)
    DECLARE @vCambio decimal(18,2), @vEfectivo decimal(18,2), @vCodDelivery nvarchar(20), @vNDireccion int
    DECLARE @vFormaPagoId int, @vIdExterno nvarchar(50)
    DECLARE @vCobradoDetalle decimal(18,2), @vDescuentoDetalle decimal(18,2)
    DECLARE @vDosNumAutorizacion nvarchar(50), @vDosLlave nvarchar(256), @vDosRManual bit, @vDosFechaExpiracion datetime
    DECLARE @vKrakenId bigint, @vExternalId nvarchar(50), @vCuf nvarchar(100), @vEmissionDate nvarchar(50)
    DECLARE @vEmissionType nvarchar(50), @vCufd nvarchar(200), @vInvoiceNumber int, @vQrcodeString nvarchar(max)
    DECLARE @vLegend nvarchar(500), @vTipoMetodoPago int

    DECLARE @vDetalle TABLE (CodProducto nvarchar(20), Cantidad decimal(18,4), Anotado decimal(18,2), Descuento decimal(18,2), Cobrado decimal(18,2))
    DECLARE @vMaterial TABLE (NroHabilitacionCajero int, CodSucursal nvarchar(2), CodProducto nvarchar(20), CodInsumo nvarchar(20),
                              CodTipoProduccion nvarchar(20), Cantidad decimal(18,4))
    DECLARE @vEstadistica TABLE (CodSucursal nvarchar(2), CodProducto nvarchar(20), CodPresaSabor nvarchar(20), Cantidad int, CantidadPresas int)
    DECLARE @vMesas TABLE (AsignacionAtencionMesaId int, NroMesa smallint, CodProducto nvarchar(20), NombreCliente nvarchar(100), CodUsuario nvarchar(20))

    BEGIN TRY
        IF @pOpciones <> 1
            RAISERROR(N'spVentaInsertUpdate: opción %d no válida.', 16, 1, @pOpciones)

        SET @vAhora = GETDATE()

        SELECT @vCodSucursal = CodSucursal, @vNumAutorizacion = NumAutorizacion, @vFacturaDto = Factura, @vComandaDto = Comanda,
               @vFecha = Fecha, @vCodCliente = CodCliente, @vAnotado = Anotado, @vDescuento = Descuento, @vCobrado = Cobrado,
               @vNombre = Nombre, @vTipoConsumo = TipoConsumo, @vVale = Vale, @vCodDescuento = CodDescuento,
               @vCodUsuario = CodUsuario, @vNit = Nit, @vJornalizacion = Jornalizacion, @vEstado = Estado,
               @vCodReferencia = CodReferencia, @vCodVale = CodVale, @vCodPuntoDeVenta = CodPuntoDeVenta,
               @vNroHabilitacionCajero = NroHabilitacionCajero, @vMoneda = Moneda, @vCuentasXCobrar = CuentasXCobrar,
               @vVales = Vales, @vTarjeta = Tarjeta, @vCobradoUsd = CobradoUsd, @vCodUsuarioVenta = CodUsuarioVenta,
               @vCambio = Cambio, @vEfectivo = Efectivo, @vCodDelivery = CodDelivery, @vNDireccion = NDireccion,
               @vFormaPagoId = FormaPagoId, @vIdExterno = IdExterno
        FROM OPENJSON(JSON_QUERY(@pEntidad, '$.FacturTempDto'))
        WITH (CodSucursal nvarchar(2), NumAutorizacion nvarchar(50), Factura int, Comanda int, Fecha datetime2,
              CodCliente nvarchar(20), Anotado decimal(18,2), Descuento decimal(18,2), Cobrado decimal(18,2),
              Nombre nvarchar(100), TipoConsumo nvarchar(20), Vale bit, CodDescuento nvarchar(20), CodUsuario nvarchar(20),
              Nit nvarchar(20), Jornalizacion int, Estado nvarchar(10), CodReferencia nvarchar(20), CodVale nvarchar(20),
              CodPuntoDeVenta nvarchar(20), NroHabilitacionCajero int, Moneda bit, CuentasXCobrar decimal(18,2),
              Vales decimal(18,2), Tarjeta decimal(18,2), CobradoUsd decimal(18,2), CodUsuarioVenta nvarchar(20),
              Cambio decimal(18,2), Efectivo decimal(18,2), CodDelivery nvarchar(20), NDireccion int,
              FormaPagoId int, IdExterno nvarchar(50))

        IF @vCodSucursal IS NULL
            RAISERROR(N'spVentaInsertUpdate: la venta no trae FacturTempDto.', 16, 1)

        SET @vCobrado = ISNULL(@vCobrado, 0)
        SET @vVale = ISNULL(@vVale, 0)
        SET @pNroPedidoDelivery = ISNULL(@pNroPedidoDelivery, 0)
        SET @pSfe = ISNULL(@pSfe, 0)

        INSERT INTO @vDetalle (CodProducto, Cantidad, Anotado, Descuento, Cobrado)
        SELECT CodProducto, SUM(Cantidad), SUM(Anotado), SUM(Descuento), SUM(Cobrado)
        FROM OPENJSON(JSON_QUERY(@pEntidad, '$.FacturDetalleTempDtos'))
        WITH (CodProducto nvarchar(20), Cantidad decimal(18,4), Anotado decimal(18,2), Descuento decimal(18,2), Cobrado decimal(18,2))
        GROUP BY CodProducto

        INSERT INTO @vMaterial (NroHabilitacionCajero, CodSucursal, CodProducto, CodInsumo, CodTipoProduccion, Cantidad)
        SELECT ISNULL(NroHabilitacionCajero, @vNroHabilitacionCajero), ISNULL(CodSucursal, @vCodSucursal), CodProducto, CodInsumo,
               CodTipoProduccion, SUM(Cantidad)
        FROM OPENJSON(JSON_QUERY(@pEntidad, '$.MaterialUsoProduccionTemporalDtos'))
        WITH (NroHabilitacionCajero int, CodSucursal nvarchar(2), CodProducto nvarchar(20), CodInsumo nvarchar(20),
              CodTipoProduccion nvarchar(20), Cantidad decimal(18,4))
        GROUP BY ISNULL(NroHabilitacionCajero, @vNroHabilitacionCajero), ISNULL(CodSucursal, @vCodSucursal), CodProducto, CodInsumo, CodTipoProduccion

        INSERT INTO @vEstadistica (CodSucursal, CodProducto, CodPresaSabor, Cantidad, CantidadPresas)
        SELECT ISNULL(CodSucursal, @vCodSucursal), CodProducto, CodPresaSabor, Cantidad, SUM(CantidadPresas)
        FROM OPENJSON(JSON_QUERY(@pEntidad, '$.EstadisticaPresasSaboresDtos'))
        WITH (CodSucursal nvarchar(2), CodProducto nvarchar(20), CodPresaSabor nvarchar(20), Cantidad int, CantidadPresas int)
        GROUP BY ISNULL(CodSucursal, @vCodSucursal), CodProducto, CodPresaSabor, Cantidad

        INSERT INTO @vMesas (AsignacionAtencionMesaId, NroMesa, CodProducto, NombreCliente, CodUsuario)
        SELECT AsignacionAtencionMesaId, NroMesa, CodProducto, NombreCliente, CodUsuario
        FROM OPENJSON(JSON_QUERY(@pEntidad, '$.AsignacionAtencionMesaDtos'))
        WITH (AsignacionAtencionMesaId int, NroMesa smallint, CodProducto nvarchar(20), NombreCliente nvarchar(100), CodUsuario nvarchar(20))

        SELECT @vCobradoDetalle = ISNULL(SUM(Cobrado), 0), @vDescuentoDetalle = ISNULL(SUM(Descuento), 0) FROM @vDetalle

        -- Counters. Each UPDATE locks its row until the transaction ends, so two tills never take the
        -- same number.
        UPDATE SOLTENIX.NumeroDocumento SET Actual = Actual + 1 WHERE Variable = 'FACTUR'
        SELECT @vIdFactur = Actual FROM SOLTENIX.NumeroDocumento WHERE Variable = 'FACTUR'
        IF @vIdFactur IS NULL
            RAISERROR(N'Falta el contador FACTUR en NumeroDocumento.', 16, 1)

        -- A delivery keeps the comanda it came with; a table sale keeps the comanda already assigned.
        IF @pNroPedidoDelivery <> 0
            SET @vComanda = ISNULL(@pNumComanda, 0)
        ELSE IF EXISTS (SELECT 1 FROM @vMesas)
            SET @vComanda = ISNULL(@vComandaDto, 0)
        ELSE
        BEGIN
            UPDATE SOLTENIX.NumeroDocumento SET Actual = Actual + 1 WHERE Variable = 'COMANDA'
            SELECT @vComanda = Actual FROM SOLTENIX.NumeroDocumento WHERE Variable = 'COMANDA'
            SET @vComanda = ISNULL(@vComanda, 0)
        END

        -- The canje counter advances for every voucher sale; otherwise its next value only stands in
        -- for the printed invoice number when the sale has none.
        IF @vVale = 1
        BEGIN
            UPDATE SOLTENIX.NumeroDocumento SET Actual = Actual + 1 WHERE Variable = 'NUMERO CANJE'
            SELECT @vNumCanje = Actual FROM SOLTENIX.NumeroDocumento WHERE Variable = 'NUMERO CANJE'
        END
        ELSE
            SELECT @vNumCanje = Actual + 1 FROM SOLTENIX.NumeroDocumento WHERE Variable = 'NUMERO CANJE'
        SET @vNumCanje = ISNULL(@vNumCanje, 0)

        -- Invoice number and control code.
        SELECT @vDosNumAutorizacion = NumAutorizacion, @vDosLlave = Llave, @vDosRManual = RManual,
               @vDosFechaExpiracion = FechaExpiracion
        FROM SOLTENIX.Dosificacion
        WHERE NumAutorizacion = @vNumAutorizacion AND CodSucursal = @vCodSucursal

        SET @vFactura = 0
        SET @vCodControl = ''
        IF @pSfe = 1
            SET @vFactura = ISNULL(@vFacturaDto, 0)
        ELSE IF @vDosNumAutorizacion IS NOT NULL AND @vCobrado > 0
        BEGIN
            IF @vDosRManual = 1
                SET @vFactura = ISNULL(@vFacturaDto, 0)
            ELSE
            BEGIN
                UPDATE SOLTENIX.Dosificacion SET Actual = Actual + 1 WHERE NumAutorizacion = @vDosNumAutorizacion
                SELECT @vFactura = Actual FROM SOLTENIX.Dosificacion WHERE NumAutorizacion = @vDosNumAutorizacion
                EXEC SOLTENIX.spCodigoControlGenera @vDosNumAutorizacion, @vFactura, @vNit, @vFecha, @vCobrado, @vDosLlave, @vCodControl OUTPUT
            END
        END

        -- Delivery order: linked to the invoice; its number and customer code go on the invoice.
        IF @pNroPedidoDelivery <> 0
        BEGIN
            SELECT TOP 1 @vNDireccion = Delivery, @vCodDelivery = CodDelivery
            FROM SOLTENIX.HistorialAtencionDeliveryTemp WHERE Delivery = @pNroPedidoDelivery
            SELECT TOP 1 @vNDireccion = Delivery, @vCodDelivery = CodDelivery
            FROM SOLTENIX.HistorialAtencionDelivery WHERE Delivery = @pNroPedidoDelivery

            UPDATE SOLTENIX.HistorialAtencionDelivery
            SET IdFactur = @vIdFactur, Facturado = 1, EnUso = 1, Comanda = @vComanda, CodSucursal = @vCodSucursal
            WHERE Delivery = @pNroPedidoDelivery
            UPDATE SOLTENIX.HistorialAtencionDeliveryTemp
            SET IdFactur = @vIdFactur, Facturado = 1, EnUso = 1, Comanda = @vComanda, CodSucursal = @vCodSucursal
            WHERE Delivery = @pNroPedidoDelivery
            UPDATE SOLTENIX.ProductosClientesDelivery
            SET IdFactur = @vIdFactur, CodSucursal = @vCodSucursal
            WHERE Delivery = @pNroPedidoDelivery
        END

        -- A voucher sale with nothing charged keeps out of the dosage: authorization "0", canje number
        -- as invoice number.
        INSERT INTO SOLTENIX.FacturTemp (CodSucursal, IdFactur, NumAutorizacion, Factura, Comanda, Fecha, CodCliente, CodControl,
               Anotado, Descuento, Cobrado, Nombre, TipoConsumo, Vale, NumCanje, CodDescuento, CodUsuario, Nit, Jornalizacion,
               FechaHoraJornalizacion, FechaHoraRegistro, Estado, Jornalizado, CodReferencia, CodVale, CodPuntoDeVenta,
               NroHabilitacionCajero, Moneda, CuentasXCobrar, Vales, Tarjeta, CobradoUsd, CodUsuarioVenta, Cambio, Efectivo,
               CodDelivery, NDireccion)
        VALUES (@vCodSucursal, @vIdFactur,
               CASE WHEN @vVale = 1 AND @vCobrado <= 0 THEN N'0' ELSE @vNumAutorizacion END,
               CASE WHEN @vVale = 1 AND @vCobrado <= 0 THEN @vNumCanje ELSE @vFactura END,
               @vComanda, @vFecha, @vCodCliente, @vCodControl,
               @vAnotado, @vDescuentoDetalle, CASE WHEN @vCobrado < 0 THEN 0 ELSE @vCobradoDetalle END,
               @vNombre, @vTipoConsumo, @vVale, CASE WHEN @vVale = 1 THEN @vNumCanje ELSE 0 END, @vCodDescuento, @vCodUsuario,
               @vNit, @vJornalizacion, NULL, @vAhora, @vEstado, 1, @vCodReferencia, @vCodVale, @vCodPuntoDeVenta,
               ISNULL(@vNroHabilitacionCajero, 0), ISNULL(@vMoneda, 0), ISNULL(@vCuentasXCobrar, 0), ISNULL(@vVales, 0),
               ISNULL(@vTarjeta, 0), CASE WHEN @vCobrado < 0 THEN 0 ELSE @vCobradoUsd END, @vCodUsuarioVenta,
               ISNULL(@vCambio, 0), ISNULL(@vEfectivo, 0), @vCodDelivery, @vNDireccion)

        INSERT INTO SOLTENIX.FacturDetalleTemp (IdFactur, CodSucursal, CodProducto, Cantidad, Anotado, Descuento, Cobrado)
        SELECT @vIdFactur, @vCodSucursal, CodProducto, ISNULL(Cantidad, 0), ISNULL(Anotado, 0), ISNULL(Descuento, 0), ISNULL(Cobrado, 0)
        FROM @vDetalle

        INSERT INTO SOLTENIX.MaterialUsoProduccionTemporal (NroHabilitacionCajero, CodSucursal, IdFactur, CodProducto, CodInsumo,
               CodTipoProduccion, Cantidad)
        SELECT NroHabilitacionCajero, CodSucursal, @vIdFactur, CodProducto, CodInsumo, CodTipoProduccion, ISNULL(Cantidad, 0)
        FROM @vMaterial

        -- The ingredients leave the branch's stock (no floor); supplies without a stock row are skipped.
        UPDATE S
        SET S.Cantidad = S.Cantidad - M.Cantidad
        FROM SOLTENIX.StockInsumoSaldoActual S
        INNER JOIN (SELECT CodSucursal, CodInsumo, SUM(ISNULL(Cantidad, 0)) AS Cantidad
                    FROM @vMaterial GROUP BY CodSucursal, CodInsumo) M
            ON S.CodSucursal = M.CodSucursal AND S.CodInsumo = M.CodInsumo

        INSERT INTO SOLTENIX.EstadisticaPresasSaboresTemp (CodSucursal, IdFactur, CodProducto, CodPresaSabor, Cantidad, CantidadPresas)
        SELECT CodSucursal, @vIdFactur, CodProducto, CodPresaSabor, ISNULL(Cantidad, 0), ISNULL(CantidadPresas, 0)
        FROM @vEstadistica

        -- Table orders: one row per product and table; the assignments they consumed are removed.
        IF EXISTS (SELECT 1 FROM @vMesas)
        BEGIN
            INSERT INTO SOLTENIX.FacturacionAtencionMesaTemp (CodSucursal, IdFactur, Fecha, CodProducto, NroMesa, NombreCliente, CodUsuario)
            SELECT @vCodSucursal, @vIdFactur, @vFecha, CodProducto, NroMesa, MAX(NombreCliente), MAX(CodUsuario)
            FROM @vMesas
            GROUP BY CodProducto, NroMesa

            DELETE FROM SOLTENIX.AsignacionAtencionMesa
            WHERE AsignacionAtencionMesaId IN (SELECT AsignacionAtencionMesaId FROM @vMesas)
        END

        INSERT INTO SOLTENIX.VentaTipoTransaccion (CodSucursal, IdFactur, TipoTranId, UsuarioId, TipoRegistro, Estado, Activo, FechaRegistro)
        SELECT @vCodSucursal, @vIdFactur, TipoTranId, UsuarioId, ISNULL(TipoRegistro, N'V'), ISNULL(Estado, N'Original'), ISNULL(Activo, 1), @vAhora
        FROM OPENJSON(JSON_QUERY(@pEntidad, '$.VentaTipoTransaccionTempDtos'))
        WITH (TipoTranId int, UsuarioId nvarchar(20), TipoRegistro nvarchar(1), Estado nvarchar(20), Activo bit)

        INSERT INTO SOLTENIX.VentaEmpresaDelivery (CodSucursal, IdFactur, CodCliente, FormaPagoId, MontoPromocion, Facturado, FechaRegistro)
        SELECT @vCodSucursal, @vIdFactur, CodCliente, ISNULL(FormaPagoId, 0), ISNULL(MontoPromocion, 0), ISNULL(Facturado, 0), @vAhora
        FROM OPENJSON(JSON_QUERY(@pEntidad, '$.VentaEmpresaDeliveryDto'))
        WITH (CodCliente nvarchar(20), FormaPagoId int, MontoPromocion decimal(18,2), Facturado bit)
        WHERE ISNULL(CodCliente, '') <> ''

        INSERT INTO SOLTENIX.VentaFormaPagoOnline (CodSucursal, IdFactur, CodCliente, FormaPagoOnlineId, FechaRegistro)
        SELECT @vCodSucursal, @vIdFactur, CodCliente, FormaPagoOnlineId, @vAhora
        FROM OPENJSON(JSON_QUERY(@pEntidad, '$.VentaFormaPagoOnlineDto'))
        WITH (CodCliente nvarchar(20), FormaPagoOnlineId int)
        WHERE ISNULL(FormaPagoOnlineId, 0) > 0

        -- Other payment form; form 1 is the bank QR, whose id the QR reports read from PagosQrTemp.
        IF ISNULL(@vFormaPagoId, 0) <> 0
        BEGIN
            INSERT INTO SOLTENIX.OtrosPagosVenta (CodSucursal, IdFactur, FormaPagoId, IdExterno, FechaHoraRegistro)
            VALUES (@vCodSucursal, @vIdFactur, @vFormaPagoId, @vIdExterno, @vAhora)

            IF @vFormaPagoId = 1 AND ISNULL(@vIdExterno, '') <> ''
                INSERT INTO SOLTENIX.PagosQrTemp (CodSucursal, IdFactur, NumTransaccion, FechaHoraRegistro)
                VALUES (@vCodSucursal, @vIdFactur, @vIdExterno, @vAhora)
        END

        INSERT INTO SOLTENIX.VentaOrigen (CodSucursal, IdFactur, EstadoOrigen, NroPedidoDelivery, FechaRegistro)
        VALUES (@vCodSucursal, @vIdFactur, ISNULL(@pEstadoOrigen, 0), @pNroPedidoDelivery, @vAhora)

        -- Kraken's answer, when SFE is active and the invoice was emitted.
        IF @pSfe = 1
        BEGIN
            SELECT @vKrakenId = id, @vExternalId = externalId, @vCuf = cuf, @vEmissionDate = emissionDate,
                   @vEmissionType = emissionType, @vCufd = cufd, @vInvoiceNumber = invoiceNumber,
                   @vQrcodeString = qrcodeString, @vLegend = legend, @vTipoMetodoPago = tipometodopago
            FROM OPENJSON(JSON_QUERY(@pEntidad, '$.FacturaKrakenResponseDto'))
            WITH (id bigint, externalId nvarchar(50), cuf nvarchar(100), emissionDate nvarchar(50), emissionType nvarchar(50),
                  cufd nvarchar(200), invoiceNumber int, qrcodeString nvarchar(max), legend nvarchar(500), tipometodopago int)

            IF ISNULL(@vExternalId, '') <> ''
            BEGIN
                IF EXISTS (SELECT 1 FROM SOLTENIX.Sfe_Facturas WHERE ExternalId = @vExternalId)
                    UPDATE SOLTENIX.Sfe_Facturas
                    SET KrakenId = ISNULL(@vKrakenId, 0), CodSucursal = @vCodSucursal, IdFactur = @vIdFactur, Cuf = @vCuf,
                        EmissionDateTexto = @vEmissionDate, EmissionDate = TRY_CONVERT(datetime, LEFT(@vEmissionDate, 19), 126),
                        EmissionType = @vEmissionType, Cufd = @vCufd, InvoiceNumber = ISNULL(@vInvoiceNumber, 0),
                        QrcodeString = @vQrcodeString, Legend = @vLegend, TipoMetodoPago = ISNULL(@vTipoMetodoPago, 0)
                    WHERE ExternalId = @vExternalId
                ELSE
                    INSERT INTO SOLTENIX.Sfe_Facturas (ExternalId, KrakenId, CodSucursal, IdFactur, Cuf, EmissionDateTexto, EmissionDate,
                           EmissionType, Cufd, InvoiceNumber, QrcodeString, Legend, TipoMetodoPago, FechaRegistro)
                    VALUES (@vExternalId, ISNULL(@vKrakenId, 0), @vCodSucursal, @vIdFactur, @vCuf, @vEmissionDate,
                           TRY_CONVERT(datetime, LEFT(@vEmissionDate, 19), 126), @vEmissionType, @vCufd, ISNULL(@vInvoiceNumber, 0),
                           @vQrcodeString, @vLegend, ISNULL(@vTipoMetodoPago, 0), @vAhora)
            END
        END

        -- The printable invoice, one row per line. Without a dosage the authorization prints as "0"
        -- and a sale without an invoice number prints its canje number.
        SELECT F.CodControl, F.Comanda,
               CASE WHEN @vFactura = 0 THEN @vNumCanje ELSE @vFactura END AS Factura,
               F.Fecha, F.Nit, F.Nombre,
               CAST(CASE WHEN @vCobrado < 0 THEN 0 ELSE @vCobrado END AS decimal(18,2)) AS Monto,
               ISNULL(@vDosLlave, N'') AS Llave,
               ISNULL(@vDosNumAutorizacion, N'0') AS NumAutorizacion,
               CASE WHEN @vVale = 1 THEN @vNumCanje ELSE 0 END AS NumCanje,
               F.Efectivo, ISNULL(@vAnotado, 0) AS Anotado, ISNULL(@vDescuento, 0) AS Descuento,
               ISNULL(@vDosFechaExpiracion, @vAhora) AS FechaExpiracion, F.FechaHoraRegistro,
               F.Tarjeta, F.CuentasXCobrar, F.Cambio, ISNULL(F.Estado, N'') AS Estado,
               ISNULL(S.Articulo, ISNULL(D.CodProducto, N'')) AS Articulo,
               ISNULL(D.Cantidad, 0) AS Cantidad, ISNULL(S.Precio, 0) AS Precio, F.Vales, F.IdFactur,
               ISNULL(D.CodProducto, N'') AS CodProducto
        FROM SOLTENIX.FacturTemp F
        LEFT JOIN SOLTENIX.FacturDetalleTemp D ON D.CodSucursal = F.CodSucursal AND D.IdFactur = F.IdFactur
        LEFT JOIN SOLTENIX.StockProducto S ON S.CodProducto = D.CodProducto
        WHERE F.CodSucursal = @vCodSucursal AND F.IdFactur = @vIdFactur
        ORDER BY D.CodProducto

        RETURN 0
    END TRY
    BEGIN CATCH
        SELECT CAST(N'' AS nvarchar(50)) AS CodControl, ERROR_NUMBER() AS Comanda, 0 AS Factura, GETDATE() AS Fecha,
               CAST(N'' AS nvarchar(20)) AS Nit, CAST(N'' AS nvarchar(100)) AS Nombre, CAST(0 AS decimal(18,2)) AS Monto,
               ERROR_MESSAGE() AS Llave, CAST(N'' AS nvarchar(50)) AS NumAutorizacion, 0 AS NumCanje,
               CAST(0 AS decimal(18,2)) AS Efectivo, CAST(0 AS decimal(18,2)) AS Anotado, CAST(0 AS decimal(18,2)) AS Descuento,
               GETDATE() AS FechaExpiracion, GETDATE() AS FechaHoraRegistro, CAST(0 AS decimal(18,2)) AS Tarjeta,
               CAST(0 AS decimal(18,2)) AS CuentasXCobrar, CAST(0 AS decimal(18,2)) AS Cambio, CAST(N'' AS nvarchar(10)) AS Estado,
               CAST(N'' AS nvarchar(100)) AS Articulo, CAST(0 AS decimal(18,4)) AS Cantidad, CAST(0 AS decimal(18,2)) AS Precio,
               CAST(0 AS decimal(18,2)) AS Vales, 0 AS IdFactur, CAST(N'' AS nvarchar(20)) AS CodProducto
        RETURN ERROR_NUMBER()
    END CATCH
END
GO

-- FacturacionManager.GrabaFacturaJson (raw EXEC with 9 arguments; the EF function import passes the
-- first 7). The parts of the sale come as separate JSON texts; the statistics, the table orders and
-- Kraken's answer come as '' when empty. They are joined into one VentaDto and saved by
-- spVentaInsertUpdate inside a transaction of this procedure: committed when it saved the sale,
-- rolled back when it returned its error row (Factura 0, Comanda = error number, Llave = message),
-- on which the caller retries 2627/2601.
CREATE PROCEDURE SOLTENIX.spInsertFactur
    @nvcFacturTemp nvarchar(max),
    @nvcFacturDetalleTemp nvarchar(max),
    @nvcMaterialUsoProduccionTemporal nvarchar(max),
    @nvcEstadisticaPresasSabores nvarchar(max),
    @intNumDelivery int,
    @intNumComandaDelivery int,
    @nvcFacturacionAtencionMesaTemp nvarchar(max),
    @pSfe bit = 0,
    @pFacturaEmitidaKrakenResponseDto nvarchar(max) = N''
AS
BEGIN
    SET NOCOUNT ON;

    DECLARE @vEntidad nvarchar(max), @vRetorno int

    SET @vEntidad = N'{"FacturTempDto":' + ISNULL(NULLIF(@nvcFacturTemp, N''), N'null')
                  + N',"FacturDetalleTempDtos":' + ISNULL(NULLIF(@nvcFacturDetalleTemp, N''), N'[]')
                  + N',"MaterialUsoProduccionTemporalDtos":' + ISNULL(NULLIF(@nvcMaterialUsoProduccionTemporal, N''), N'[]')
                  + N',"EstadisticaPresasSaboresDtos":' + ISNULL(NULLIF(@nvcEstadisticaPresasSabores, N''), N'[]')
                  + N',"AsignacionAtencionMesaDtos":' + ISNULL(NULLIF(@nvcFacturacionAtencionMesaTemp, N''), N'[]')
                  + N',"VentaTipoTransaccionTempDtos":[]'
                  + N',"FacturaKrakenResponseDto":' + ISNULL(NULLIF(@pFacturaEmitidaKrakenResponseDto, N''), N'null')
                  + N',"VentaEmpresaDeliveryDto":null,"VentaFormaPagoOnlineDto":null}'

    BEGIN TRANSACTION

    EXEC @vRetorno = SOLTENIX.spVentaInsertUpdate @vEntidad, 1, @intNumDelivery, @intNumComandaDelivery, 0, @pSfe

    IF @vRetorno = 0
        COMMIT TRANSACTION
    ELSE IF @@TRANCOUNT > 0
        ROLLBACK TRANSACTION
END
GO

-- EF function import spInsertFactur1 (the older 7-argument form; nothing calls it): the same save.
CREATE PROCEDURE SOLTENIX.spInsertFactur1
    @nvcFacturTemp nvarchar(max),
    @nvcFacturDetalleTemp nvarchar(max),
    @nvcMaterialUsoProduccionTemporal nvarchar(max),
    @nvcEstadisticaPresasSabores nvarchar(max),
    @intNumDelivery int,
    @intNumComandaDelivery int,
    @nvcFacturacionAtencionMesaTemp nvarchar(max)
AS
BEGIN
    SET NOCOUNT ON;

    EXEC SOLTENIX.spInsertFactur @nvcFacturTemp, @nvcFacturDetalleTemp, @nvcMaterialUsoProduccionTemporal,
         @nvcEstadisticaPresasSabores, @intNumDelivery, @intNumComandaDelivery, @nvcFacturacionAtencionMesaTemp, 0, N''
END
GO

-- FacturacionManager.GrabaFacturaJsonCentral: the central server's sale, without delivery, table
-- orders or statistics. Same result rows and error row as spInsertFactur.
CREATE PROCEDURE SOLTENIX.spInsertFacturCentral
    @nvcFacturTemp nvarchar(max),
    @nvcFacturDetalleTemp nvarchar(max),
    @nvcMaterialUsoProduccionTemporal nvarchar(max),
    @pSfe bit = 0,
    @pFacturaEmitidaKrakenResponseDto nvarchar(max) = N''
AS
BEGIN
    SET NOCOUNT ON;

    EXEC SOLTENIX.spInsertFactur @nvcFacturTemp, @nvcFacturDetalleTemp, @nvcMaterialUsoProduccionTemporal,
         N'', 0, 0, N'', @pSfe, @pFacturaEmitidaKrakenResponseDto
END
GO

-- GestorAnulacionFactura (and GestorFacturaManual through it). @pBusqueda is pipe-separated.
-- Invoices are looked up in FacturTemp (shift still open) and Factur (closed shifts) together; CUF and
-- the rest of Kraken's answer come from Sfe_Facturas.
--   1: 'yyyy-MM-dd|factura|CodSucursal', electronic invoices (with a Sfe_Facturas row)
--      -> SfeFacturaParaAnularDto, one row per line.
--   2: 'factura|CodSucursal' (branch optional), pending annulments of Sfe_FacturasAnuladasKraken
--      with that invoice number -> Sfe_FacturasAnuladasKrakenDto.
--   3: 'CodSucursal|IdFactur', lines of an invoice registered in Sfe_FacturasAnuladasKraken
--      -> SfeFacturaParaAnularDto.
--   4: as 1 for the central server, whose invoices need not be electronic (Cuf '' then).
--   5: '' -> every pending annulment of Sfe_FacturasAnuladasKraken -> Sfe_FacturasAnuladasKrakenDto.
--   6: three parts 'NumAutorizacion|factura|CodSucursal' -> the invoice's lines with the columns of
--      both SfeFacturaParaAnularDto and DatosFacturaTurnoAnteriorDto (each caller reads its own);
--      two parts 'factura|NumAutorizacion' (GestorAnulacionFactura.ValidarFacturaManual) -> ResultadoDto
--      validating a manual invoice number: Success 0 when the dosage exists, the number is within its
--      range and no invoice of that authorization has it yet; 1, 2 or 3 with the reason otherwise.
CREATE PROCEDURE SOLTENIX.spFacturasParaAnularConsultas
    @pOpciones int,
    @pBusqueda nvarchar(200)
AS
BEGIN
    SET NOCOUNT ON;

    DECLARE @vResto nvarchar(200), @vPos int, @vPartes int
    DECLARE @vParte1 nvarchar(100), @vParte2 nvarchar(100), @vParte3 nvarchar(100)
    DECLARE @vFactura int, @vInicio int, @vFinal int

    SET @vResto = ISNULL(@pBusqueda, N'')
    SET @vPartes = 1
    SET @vParte2 = N''
    SET @vParte3 = N''
    SET @vPos = CHARINDEX(N'|', @vResto)
    IF @vPos > 0
    BEGIN
        SET @vParte1 = LEFT(@vResto, @vPos - 1)
        SET @vResto = SUBSTRING(@vResto, @vPos + 1, 200)
        SET @vPartes = 2
        SET @vPos = CHARINDEX(N'|', @vResto)
        IF @vPos > 0
        BEGIN
            SET @vParte2 = LEFT(@vResto, @vPos - 1)
            SET @vParte3 = SUBSTRING(@vResto, @vPos + 1, 200)
            SET @vPartes = 3
        END
        ELSE
            SET @vParte2 = @vResto
    END
    ELSE
        SET @vParte1 = @vResto

    IF @pOpciones IN (1, 4)
    BEGIN
        SELECT F.Efectivo, F.Cobrado, ISNULL(F.Descuento, 0) AS Descuento, ISNULL(F.Anotado, 0) AS Anotado,
               ISNULL(F.Estado, N'') AS Estado, F.CodUsuario, F.NroHabilitacionCajero, F.Comanda, D.CodProducto,
               ISNULL(S.Articulo, D.CodProducto) AS Articulo, F.CodReferencia, F.CodVale, F.CodCliente, F.IdFactur,
               D.Cantidad, ISNULL(K.Cuf, N'') AS Cuf, F.Nombre, F.Nit
        FROM (SELECT CodSucursal, IdFactur, Factura, Fecha, Efectivo, Cobrado, Descuento, Anotado, Estado, CodUsuario,
                     NroHabilitacionCajero, Comanda, CodReferencia, CodVale, CodCliente, Nombre, Nit
              FROM SOLTENIX.FacturTemp
              UNION ALL
              SELECT CodSucursal, IdFactur, Factura, Fecha, Efectivo, Cobrado, Descuento, Anotado, Estado, CodUsuario,
                     NroHabilitacionCajero, Comanda, CodReferencia, CodVale, CodCliente, Nombre, Nit
              FROM SOLTENIX.Factur) F
        INNER JOIN (SELECT CodSucursal, IdFactur, CodProducto, Cantidad FROM SOLTENIX.FacturDetalleTemp
                    UNION ALL
                    SELECT CodSucursal, IdFactur, CodProducto, Cantidad FROM SOLTENIX.FacturDetalle) D
            ON D.CodSucursal = F.CodSucursal AND D.IdFactur = F.IdFactur
        LEFT JOIN SOLTENIX.Sfe_Facturas K ON K.CodSucursal = F.CodSucursal AND K.IdFactur = F.IdFactur
        LEFT JOIN SOLTENIX.StockProducto S ON S.CodProducto = D.CodProducto
        WHERE CONVERT(varchar(8), F.Fecha, 112) = REPLACE(@vParte1, N'-', N'')
          AND F.Factura = CAST(@vParte2 AS int)
          AND F.CodSucursal = @vParte3
          AND (@pOpciones = 4 OR K.ExternalId IS NOT NULL)
        ORDER BY F.IdFactur, D.CodProducto
        RETURN
    END

    IF @pOpciones IN (2, 5)
    BEGIN
        SELECT A.CodSucursal, A.IdFactur, A.ExternalId, A.InvoiceNumber
        FROM SOLTENIX.Sfe_FacturasAnuladasKraken A
        WHERE A.Procesado = 0
          AND (@pOpciones = 5 OR (A.InvoiceNumber = CAST(@vParte1 AS int) AND (@vParte2 = N'' OR A.CodSucursal = @vParte2)))
        ORDER BY A.FechaRegistro
        RETURN
    END

    IF @pOpciones = 3
    BEGIN
        SELECT F.Efectivo, F.Cobrado, ISNULL(F.Descuento, 0) AS Descuento, ISNULL(F.Anotado, 0) AS Anotado,
               ISNULL(F.Estado, N'') AS Estado, F.CodUsuario, F.NroHabilitacionCajero, F.Comanda, D.CodProducto,
               ISNULL(S.Articulo, D.CodProducto) AS Articulo, F.CodReferencia, F.CodVale, F.CodCliente, F.IdFactur,
               D.Cantidad, ISNULL(K.Cuf, N'') AS Cuf, F.Nombre, F.Nit
        FROM SOLTENIX.Sfe_FacturasAnuladasKraken A
        INNER JOIN (SELECT CodSucursal, IdFactur, Efectivo, Cobrado, Descuento, Anotado, Estado, CodUsuario,
                           NroHabilitacionCajero, Comanda, CodReferencia, CodVale, CodCliente, Nombre, Nit
                    FROM SOLTENIX.FacturTemp
                    UNION ALL
                    SELECT CodSucursal, IdFactur, Efectivo, Cobrado, Descuento, Anotado, Estado, CodUsuario,
                           NroHabilitacionCajero, Comanda, CodReferencia, CodVale, CodCliente, Nombre, Nit
                    FROM SOLTENIX.Factur) F
            ON F.CodSucursal = A.CodSucursal AND F.IdFactur = A.IdFactur
        INNER JOIN (SELECT CodSucursal, IdFactur, CodProducto, Cantidad FROM SOLTENIX.FacturDetalleTemp
                    UNION ALL
                    SELECT CodSucursal, IdFactur, CodProducto, Cantidad FROM SOLTENIX.FacturDetalle) D
            ON D.CodSucursal = F.CodSucursal AND D.IdFactur = F.IdFactur
        LEFT JOIN SOLTENIX.Sfe_Facturas K ON K.CodSucursal = F.CodSucursal AND K.IdFactur = F.IdFactur
        LEFT JOIN SOLTENIX.StockProducto S ON S.CodProducto = D.CodProducto
        WHERE A.CodSucursal = @vParte1 AND A.IdFactur = CAST(@vParte2 AS int)
        ORDER BY D.CodProducto
        RETURN
    END

    IF @pOpciones = 6 AND @vPartes = 2
    BEGIN
        -- Manual invoice 'factura|NumAutorizacion'.
        SET @vFactura = CAST(@vParte1 AS int)
        SELECT @vInicio = Inicio, @vFinal = Final FROM SOLTENIX.Dosificacion WHERE NumAutorizacion = LTRIM(RTRIM(@vParte2))

        IF @vInicio IS NULL
            SELECT 1 AS Success, N'' AS Data, N'No existe la dosificación ' + LTRIM(RTRIM(@vParte2)) + N'.' AS MensajeError
        ELSE IF @vFactura < @vInicio OR (ISNULL(@vFinal, 0) > 0 AND @vFactura > @vFinal)
            SELECT 2 AS Success, N'' AS Data,
                   N'La factura ' + CAST(@vFactura AS nvarchar(20)) + N' está fuera del rango de la dosificación ('
                   + CAST(@vInicio AS nvarchar(20)) + N' a ' + CAST(ISNULL(@vFinal, 0) AS nvarchar(20)) + N').' AS MensajeError
        ELSE IF EXISTS (SELECT 1 FROM SOLTENIX.FacturTemp WHERE NumAutorizacion = LTRIM(RTRIM(@vParte2)) AND Factura = @vFactura)
             OR EXISTS (SELECT 1 FROM SOLTENIX.Factur WHERE NumAutorizacion = LTRIM(RTRIM(@vParte2)) AND Factura = @vFactura)
            SELECT 3 AS Success, N'' AS Data,
                   N'La factura ' + CAST(@vFactura AS nvarchar(20)) + N' ya fue registrada con esa autorización.' AS MensajeError
        ELSE
            SELECT 0 AS Success, CAST(@vFactura AS nvarchar(20)) AS Data, N'' AS MensajeError
        RETURN
    END

    IF @pOpciones = 6
    BEGIN
        SELECT F.Efectivo, F.Cobrado, ISNULL(F.Descuento, 0) AS Descuento, ISNULL(F.Anotado, 0) AS Anotado,
               ISNULL(F.Estado, N'') AS Estado, F.CodUsuario, F.NroHabilitacionCajero, F.Comanda, D.CodProducto,
               ISNULL(S.Articulo, D.CodProducto) AS Articulo, F.CodReferencia, F.CodVale, F.CodCliente, F.IdFactur,
               D.Cantidad, ISNULL(K.Cuf, N'') AS Cuf, F.Nombre, F.Nit, F.CodControl
        FROM (SELECT CodSucursal, IdFactur, NumAutorizacion, Factura, Efectivo, Cobrado, Descuento, Anotado, Estado, CodUsuario,
                     NroHabilitacionCajero, Comanda, CodReferencia, CodVale, CodCliente, Nombre, Nit, CodControl
              FROM SOLTENIX.FacturTemp
              UNION ALL
              SELECT CodSucursal, IdFactur, NumAutorizacion, Factura, Efectivo, Cobrado, Descuento, Anotado, Estado, CodUsuario,
                     NroHabilitacionCajero, Comanda, CodReferencia, CodVale, CodCliente, Nombre, Nit, CodControl
              FROM SOLTENIX.Factur) F
        INNER JOIN (SELECT CodSucursal, IdFactur, CodProducto, Cantidad FROM SOLTENIX.FacturDetalleTemp
                    UNION ALL
                    SELECT CodSucursal, IdFactur, CodProducto, Cantidad FROM SOLTENIX.FacturDetalle) D
            ON D.CodSucursal = F.CodSucursal AND D.IdFactur = F.IdFactur
        LEFT JOIN SOLTENIX.Sfe_Facturas K ON K.CodSucursal = F.CodSucursal AND K.IdFactur = F.IdFactur
        LEFT JOIN SOLTENIX.StockProducto S ON S.CodProducto = D.CodProducto
        WHERE F.NumAutorizacion = LTRIM(RTRIM(@vParte1))
          AND F.Factura = CAST(@vParte2 AS int)
          AND F.CodSucursal = @vParte3
        ORDER BY F.IdFactur, D.CodProducto
        RETURN
    END
END
GO

-- AnulacionFacturaManager.DatosFacturaAnulada: the invoice (open or closed shift) to reprint or void
-- it, one row per line, with Kraken's answer (CUF, payment method, QR text, legend, emission date) and
-- the company NIT (Config WC_NIT) -> DatosAnulaFacturaSFEDto. TotalProd, DescuentoProd and CantidadProd
-- are the line's amount, discount and quantity.
CREATE PROCEDURE SOLTENIX.spDatosAnulaFactura
    @pIdFactur int,
    @pCodSucursal nvarchar(2)
AS
BEGIN
    SET NOCOUNT ON;

    DECLARE @vNitEmpresa nvarchar(500)
    SELECT @vNitEmpresa = LTRIM(RTRIM(Valor)) FROM SOLTENIX.Config WHERE Variable = 'WC_NIT'

    SELECT F.CodControl, F.Comanda, F.Factura, F.Fecha, F.Nit, F.Nombre, F.Cobrado, F.NumAutorizacion, F.Efectivo,
           F.Anotado, F.Descuento, F.FechaHoraRegistro, F.Tarjeta, F.CuentasXCobrar, F.Cambio, F.Estado,
           ISNULL(S.Articulo, D.CodProducto) AS Articulo, D.CodProducto, D.Cantidad, ISNULL(S.Precio, 0) AS Precio,
           F.Vales, F.IdFactur, F.CodCliente, F.NroHabilitacionCajero, F.Moneda,
           ISNULL(K.Cuf, N'') AS Cuf, ISNULL(K.TipoMetodoPago, 0) AS TipoMetodoPago, ISNULL(K.QrcodeString, N'') AS QrcodeString,
           ISNULL(K.Legend, N'') AS Legend, ISNULL(K.EmissionDate, F.FechaHoraRegistro) AS EmissionDate,
           ISNULL(@vNitEmpresa, N'') AS NitEmpresa,
           D.Anotado AS TotalProd, D.Descuento AS DescuentoProd, D.Cantidad AS CantidadProd
    FROM (SELECT CodSucursal, IdFactur, CodControl, Comanda, Factura, Fecha, Nit, Nombre, Cobrado, NumAutorizacion, Efectivo,
                 Anotado, Descuento, FechaHoraRegistro, Tarjeta, CuentasXCobrar, Cambio, Estado, Vales, CodCliente,
                 NroHabilitacionCajero, Moneda
          FROM SOLTENIX.FacturTemp
          UNION ALL
          SELECT CodSucursal, IdFactur, CodControl, Comanda, Factura, Fecha, Nit, Nombre, Cobrado, NumAutorizacion, Efectivo,
                 Anotado, Descuento, FechaHoraRegistro, Tarjeta, CuentasXCobrar, Cambio, Estado, Vales, CodCliente,
                 NroHabilitacionCajero, Moneda
          FROM SOLTENIX.Factur) F
    INNER JOIN (SELECT CodSucursal, IdFactur, CodProducto, Cantidad, Anotado, Descuento FROM SOLTENIX.FacturDetalleTemp
                UNION ALL
                SELECT CodSucursal, IdFactur, CodProducto, Cantidad, Anotado, Descuento FROM SOLTENIX.FacturDetalle) D
        ON D.CodSucursal = F.CodSucursal AND D.IdFactur = F.IdFactur
    LEFT JOIN SOLTENIX.StockProducto S ON S.CodProducto = D.CodProducto
    LEFT JOIN SOLTENIX.Sfe_Facturas K ON K.CodSucursal = F.CodSucursal AND K.IdFactur = F.IdFactur
    WHERE F.IdFactur = @pIdFactur AND F.CodSucursal = @pCodSucursal
    ORDER BY D.CodProducto
END
GO

-- AnulacionFacturaManager.GrabaAnulacionFacturaTurnoAnterior, inside the caller's transaction (the
-- caller retries up to 10 times on any error, so errors are raised, not returned). Voids an invoice of
-- an earlier shift (Estado 'A', with its reason) and issues a replacement for the new name and NIT: same
-- lines, amounts and comanda, a new IdFactur (FACTUR) and the next number of the dosage, dated today,
-- in the same table as the voided one (Factur, or FacturTemp if that shift is still open).
-- @pNroHabilitacionCajero receives the authorization number (the caller passes pNumAutorizacion in that
-- place): the dosage the new invoice is issued under; when no dosage has that number, the voided
-- invoice's own authorization is used. Records AnulacionTurnoAnterior and MotivoAnulacionFactura.
-- Returns the new invoice for printing: AnulaFacturaTurnoPasado, one row per line.
CREATE PROCEDURE SOLTENIX.spAnulaFacturaTurnoPasado
    @pNroHabilitacionCajero nvarchar(50),
    @pIdFactur int,
    @pCodSucursal nvarchar(2),
    @pRazonSocial nvarchar(100),
    @pNit nvarchar(20),
    @pUsuario nvarchar(20),
    @pMotivoAnula nvarchar(500)
AS
BEGIN
    SET NOCOUNT ON;
    SET XACT_ABORT ON;

    DECLARE @vAhora datetime, @vFechaNueva datetime, @vEnFactur bit, @vIdFacturNuevo int, @vFacturaNueva int
    DECLARE @vNumAutorizacionAnterior nvarchar(50), @vFacturaAnterior int, @vNitAnterior nvarchar(20), @vNombreAnterior nvarchar(100)
    DECLARE @vEstadoAnterior nvarchar(10), @vCobrado decimal(18,2)
    DECLARE @vDosNumAutorizacion nvarchar(50), @vDosLlave nvarchar(256), @vDosFechaExpiracion datetime, @vCodControl nvarchar(50)

    SET @vAhora = GETDATE()
    SET @vFechaNueva = CONVERT(datetime, CONVERT(varchar(8), @vAhora, 112), 112)

    IF EXISTS (SELECT 1 FROM SOLTENIX.Factur WHERE CodSucursal = @pCodSucursal AND IdFactur = @pIdFactur)
    BEGIN
        SET @vEnFactur = 1
        SELECT @vNumAutorizacionAnterior = NumAutorizacion, @vFacturaAnterior = Factura, @vNitAnterior = Nit,
               @vNombreAnterior = Nombre, @vEstadoAnterior = Estado, @vCobrado = Cobrado
        FROM SOLTENIX.Factur WHERE CodSucursal = @pCodSucursal AND IdFactur = @pIdFactur
    END
    ELSE IF EXISTS (SELECT 1 FROM SOLTENIX.FacturTemp WHERE CodSucursal = @pCodSucursal AND IdFactur = @pIdFactur)
    BEGIN
        SET @vEnFactur = 0
        SELECT @vNumAutorizacionAnterior = NumAutorizacion, @vFacturaAnterior = Factura, @vNitAnterior = Nit,
               @vNombreAnterior = Nombre, @vEstadoAnterior = Estado, @vCobrado = Cobrado
        FROM SOLTENIX.FacturTemp WHERE CodSucursal = @pCodSucursal AND IdFactur = @pIdFactur
    END
    ELSE
    BEGIN
        RAISERROR(N'No existe la factura %d de la sucursal %s.', 16, 1, @pIdFactur, @pCodSucursal)
        RETURN
    END

    IF ISNULL(@vEstadoAnterior, N'') = N'A'
    BEGIN
        RAISERROR(N'La factura %d de la sucursal %s ya está anulada.', 16, 1, @pIdFactur, @pCodSucursal)
        RETURN
    END

    SELECT @vDosNumAutorizacion = NumAutorizacion, @vDosLlave = Llave, @vDosFechaExpiracion = FechaExpiracion
    FROM SOLTENIX.Dosificacion WHERE NumAutorizacion = LTRIM(RTRIM(@pNroHabilitacionCajero))
    IF @vDosNumAutorizacion IS NULL
        SELECT @vDosNumAutorizacion = NumAutorizacion, @vDosLlave = Llave, @vDosFechaExpiracion = FechaExpiracion
        FROM SOLTENIX.Dosificacion WHERE NumAutorizacion = @vNumAutorizacionAnterior
    IF @vDosNumAutorizacion IS NULL
    BEGIN
        RAISERROR(N'No existe la dosificación para emitir la factura de reemplazo.', 16, 1)
        RETURN
    END

    UPDATE SOLTENIX.NumeroDocumento SET Actual = Actual + 1 WHERE Variable = 'FACTUR'
    SELECT @vIdFacturNuevo = Actual FROM SOLTENIX.NumeroDocumento WHERE Variable = 'FACTUR'
    IF @vIdFacturNuevo IS NULL
    BEGIN
        RAISERROR(N'Falta el contador FACTUR en NumeroDocumento.', 16, 1)
        RETURN
    END

    UPDATE SOLTENIX.Dosificacion SET Actual = Actual + 1 WHERE NumAutorizacion = @vDosNumAutorizacion
    SELECT @vFacturaNueva = Actual FROM SOLTENIX.Dosificacion WHERE NumAutorizacion = @vDosNumAutorizacion

    EXEC SOLTENIX.spCodigoControlGenera @vDosNumAutorizacion, @vFacturaNueva, @pNit, @vFechaNueva, @vCobrado,
         @vDosLlave, @vCodControl OUTPUT

    IF @vEnFactur = 1
    BEGIN
        UPDATE SOLTENIX.Factur SET Estado = N'A' WHERE CodSucursal = @pCodSucursal AND IdFactur = @pIdFactur

        INSERT INTO SOLTENIX.Factur (CodSucursal, IdFactur, NumAutorizacion, Factura, Comanda, Fecha, CodCliente, CodControl,
               Anotado, Descuento, Cobrado, Nombre, TipoConsumo, Vale, NumCanje, CodDescuento, CodUsuario, Nit, Jornalizacion,
               FechaHoraJornalizacion, FechaHoraRegistro, Estado, Jornalizado, CodReferencia, CodVale, CodPuntoDeVenta,
               NroHabilitacionCajero, Moneda, CuentasXCobrar, Vales, Tarjeta, CobradoUsd, CodUsuarioVenta, Cambio, Efectivo,
               CodDelivery, NDireccion)
        SELECT CodSucursal, @vIdFacturNuevo, @vDosNumAutorizacion, @vFacturaNueva, Comanda, @vFechaNueva, CodCliente, @vCodControl,
               Anotado, Descuento, Cobrado, @pRazonSocial, TipoConsumo, Vale, NumCanje, CodDescuento, CodUsuario, @pNit, Jornalizacion,
               FechaHoraJornalizacion, @vAhora, N'', Jornalizado, CodReferencia, CodVale, CodPuntoDeVenta,
               NroHabilitacionCajero, Moneda, CuentasXCobrar, Vales, Tarjeta, CobradoUsd, CodUsuarioVenta, Cambio, Efectivo,
               CodDelivery, NDireccion
        FROM SOLTENIX.Factur WHERE CodSucursal = @pCodSucursal AND IdFactur = @pIdFactur

        INSERT INTO SOLTENIX.FacturDetalle (CodSucursal, IdFactur, CodProducto, Cantidad, Anotado, Descuento, Cobrado)
        SELECT CodSucursal, @vIdFacturNuevo, CodProducto, Cantidad, Anotado, Descuento, Cobrado
        FROM SOLTENIX.FacturDetalle WHERE CodSucursal = @pCodSucursal AND IdFactur = @pIdFactur
    END
    ELSE
    BEGIN
        UPDATE SOLTENIX.FacturTemp SET Estado = N'A' WHERE CodSucursal = @pCodSucursal AND IdFactur = @pIdFactur

        INSERT INTO SOLTENIX.FacturTemp (CodSucursal, IdFactur, NumAutorizacion, Factura, Comanda, Fecha, CodCliente, CodControl,
               Anotado, Descuento, Cobrado, Nombre, TipoConsumo, Vale, NumCanje, CodDescuento, CodUsuario, Nit, Jornalizacion,
               FechaHoraJornalizacion, FechaHoraRegistro, Estado, Jornalizado, CodReferencia, CodVale, CodPuntoDeVenta,
               NroHabilitacionCajero, Moneda, CuentasXCobrar, Vales, Tarjeta, CobradoUsd, CodUsuarioVenta, Cambio, Efectivo,
               CodDelivery, NDireccion)
        SELECT CodSucursal, @vIdFacturNuevo, @vDosNumAutorizacion, @vFacturaNueva, Comanda, @vFechaNueva, CodCliente, @vCodControl,
               Anotado, Descuento, Cobrado, @pRazonSocial, TipoConsumo, Vale, NumCanje, CodDescuento, CodUsuario, @pNit, Jornalizacion,
               FechaHoraJornalizacion, @vAhora, N'', Jornalizado, CodReferencia, CodVale, CodPuntoDeVenta,
               NroHabilitacionCajero, Moneda, CuentasXCobrar, Vales, Tarjeta, CobradoUsd, CodUsuarioVenta, Cambio, Efectivo,
               CodDelivery, NDireccion
        FROM SOLTENIX.FacturTemp WHERE CodSucursal = @pCodSucursal AND IdFactur = @pIdFactur

        INSERT INTO SOLTENIX.FacturDetalleTemp (IdFactur, CodSucursal, CodProducto, Cantidad, Anotado, Descuento, Cobrado)
        SELECT @vIdFacturNuevo, CodSucursal, CodProducto, Cantidad, Anotado, Descuento, Cobrado
        FROM SOLTENIX.FacturDetalleTemp WHERE CodSucursal = @pCodSucursal AND IdFactur = @pIdFactur
    END

    IF EXISTS (SELECT 1 FROM SOLTENIX.MotivoAnulacionFactura WHERE CodSucursal = @pCodSucursal AND IdFactur = @pIdFactur)
        UPDATE SOLTENIX.MotivoAnulacionFactura
        SET CodUsuario = @pUsuario, Motivo = @pMotivoAnula, FechaHora = @vAhora
        WHERE CodSucursal = @pCodSucursal AND IdFactur = @pIdFactur
    ELSE
        INSERT INTO SOLTENIX.MotivoAnulacionFactura (CodSucursal, IdFactur, CodUsuario, Motivo, FechaHora)
        VALUES (@pCodSucursal, @pIdFactur, @pUsuario, @pMotivoAnula, @vAhora)

    INSERT INTO SOLTENIX.AnulacionTurnoAnterior (CodSucursal, IdFactur, CodUsuario, FechaTransaccion, FacturaAnterior,
           NumAutorizacion1, Nit1, Nombre1, FacturaPosterior, NumAutorizacion2, CodSucursal2, Nit2, Nombre2)
    VALUES (@pCodSucursal, @pIdFactur, @pUsuario, @vAhora, @vFacturaAnterior,
           @vNumAutorizacionAnterior, @vNitAnterior, @vNombreAnterior, @vFacturaNueva, @vDosNumAutorizacion, @pCodSucursal, @pNit, @pRazonSocial)

    SELECT F.CodControl, F.Comanda, F.Factura, F.Fecha, F.Nit, F.Nombre, F.Cobrado AS Monto, ISNULL(@vDosLlave, N'') AS Llave,
           F.NumAutorizacion, F.Efectivo, F.Anotado, F.Descuento, @vDosFechaExpiracion AS FechaExpiracion, F.FechaHoraRegistro,
           F.Tarjeta, F.CuentasXCobrar, F.Cambio, F.Estado, ISNULL(S.Articulo, D.CodProducto) AS Articulo, D.Cantidad,
           ISNULL(S.Precio, 0) AS Precio, F.Vales, F.IdFactur, D.CodProducto
    FROM (SELECT CodSucursal, IdFactur, CodControl, Comanda, Factura, Fecha, Nit, Nombre, Cobrado, NumAutorizacion, Efectivo,
                 Anotado, Descuento, FechaHoraRegistro, Tarjeta, CuentasXCobrar, Cambio, Estado, Vales
          FROM SOLTENIX.FacturTemp
          UNION ALL
          SELECT CodSucursal, IdFactur, CodControl, Comanda, Factura, Fecha, Nit, Nombre, Cobrado, NumAutorizacion, Efectivo,
                 Anotado, Descuento, FechaHoraRegistro, Tarjeta, CuentasXCobrar, Cambio, Estado, Vales
          FROM SOLTENIX.Factur) F
    INNER JOIN (SELECT CodSucursal, IdFactur, CodProducto, Cantidad FROM SOLTENIX.FacturDetalleTemp
                UNION ALL
                SELECT CodSucursal, IdFactur, CodProducto, Cantidad FROM SOLTENIX.FacturDetalle) D
        ON D.CodSucursal = F.CodSucursal AND D.IdFactur = F.IdFactur
    LEFT JOIN SOLTENIX.StockProducto S ON S.CodProducto = D.CodProducto
    WHERE F.CodSucursal = @pCodSucursal AND F.IdFactur = @vIdFacturNuevo
    ORDER BY D.CodProducto
END
GO

-- AnulacionFacturaManager.Sfe_FacturasAnuladasKrakenInsertUpdate: @pEntidad is a
-- Sfe_FacturasAnuladasKrakenDto {CodSucursal, IdFactur, ExternalId, InvoiceNumber}.
--   1: registers (or registers again) the annulment as pending for Kraken.
--   2: marks it processed (Kraken accepted the annulment).
--   3: deletes it.
-- -> ResultadoDto, Data = IdFactur.
CREATE PROCEDURE SOLTENIX.spSfe_FacturasAnuladasKrakenInsertUpdate
    @pEntidad nvarchar(max),
    @pOpciones int
AS
BEGIN
    SET NOCOUNT ON;

    DECLARE @vCodSucursal nvarchar(2), @vIdFactur int, @vExternalId nvarchar(50), @vInvoiceNumber int

    BEGIN TRY
        SELECT @vCodSucursal = CodSucursal, @vIdFactur = IdFactur, @vExternalId = ExternalId, @vInvoiceNumber = InvoiceNumber
        FROM OPENJSON(@pEntidad)
        WITH (CodSucursal nvarchar(2), IdFactur int, ExternalId nvarchar(50), InvoiceNumber int)

        IF @pOpciones = 1
        BEGIN
            IF EXISTS (SELECT 1 FROM SOLTENIX.Sfe_FacturasAnuladasKraken WHERE CodSucursal = @vCodSucursal AND IdFactur = @vIdFactur)
                UPDATE SOLTENIX.Sfe_FacturasAnuladasKraken
                SET ExternalId = @vExternalId, InvoiceNumber = ISNULL(@vInvoiceNumber, 0), Procesado = 0,
                    FechaRegistro = GETDATE(), FechaProcesado = NULL
                WHERE CodSucursal = @vCodSucursal AND IdFactur = @vIdFactur
            ELSE
                INSERT INTO SOLTENIX.Sfe_FacturasAnuladasKraken (CodSucursal, IdFactur, ExternalId, InvoiceNumber, Procesado, FechaRegistro, FechaProcesado)
                VALUES (@vCodSucursal, @vIdFactur, @vExternalId, ISNULL(@vInvoiceNumber, 0), 0, GETDATE(), NULL)
        END
        ELSE IF @pOpciones = 2
            UPDATE SOLTENIX.Sfe_FacturasAnuladasKraken
            SET Procesado = 1, FechaProcesado = GETDATE()
            WHERE CodSucursal = @vCodSucursal AND IdFactur = @vIdFactur
        ELSE IF @pOpciones = 3
            DELETE FROM SOLTENIX.Sfe_FacturasAnuladasKraken WHERE CodSucursal = @vCodSucursal AND IdFactur = @vIdFactur
        ELSE
        BEGIN
            SELECT 1 AS Success, N'' AS Data, N'Opción no válida.' AS MensajeError
            RETURN
        END

        SELECT 0 AS Success, CAST(@vIdFactur AS nvarchar(20)) AS Data, N'' AS MensajeError
    END TRY
    BEGIN CATCH
        SELECT ERROR_NUMBER() AS Success, N'' AS Data, ERROR_MESSAGE() AS MensajeError
    END CATCH
END
GO

-- FacturacionManager.Sfe_ControlFacturasKrakenInsertUpdate / InsertaLogKraken / ActualizaLogKraken.
--   1: Sfe_ControlFacturasKrakenDto: registers the invoice about to be sent to Kraken under a new
--      FacturaId ('<CodSucursal>-<n>', the externalId sent to Kraken); Data = JSON list with that row
--      (the caller reads FacturaId and FechaHoraValidacion of the first element).
--   2: Sfe_ControlFacturasKrakenDto: the sale is saved; marks the row validated (ValidadoSin = 1).
--   3: LogKrakenDto: inserts the request log (dates as "yyyy-MM-ddTHH:mm:ss.fff" text).
--   4: LogKrakenDto: completes the last log of that invoice with the response.
-- -> ResultadoDto.
CREATE PROCEDURE SOLTENIX.spSfe_ControlFacturasKrakenInsertUpdate
    @pEntidad nvarchar(max),
    @pOpciones int
AS
BEGIN
    SET NOCOUNT ON;

    DECLARE @vCodSucursal nvarchar(2), @vFacturaId nvarchar(50), @vFecha nvarchar(10), @vNroHabilitacionCajero int
    DECLARE @vFechaHoraRegistro datetime2, @vCorrelativo int, @vData nvarchar(max)
    DECLARE @vRegistroTexto nvarchar(30), @vRecepcionTexto nvarchar(30), @vResponse nvarchar(max), @vRequest nvarchar(max)
    DECLARE @vUrl nvarchar(500), @vRecepcionado bit, @vIdLog int

    BEGIN TRY
        IF @pOpciones IN (1, 2)
        BEGIN
            SELECT @vCodSucursal = CodSucursal, @vFacturaId = FacturaId, @vFecha = Fecha,
                   @vNroHabilitacionCajero = NroHabilitacionCajero, @vFechaHoraRegistro = FechaHoraRegistro
            FROM OPENJSON(@pEntidad)
            WITH (CodSucursal nvarchar(2), FacturaId nvarchar(50), Fecha nvarchar(10), NroHabilitacionCajero int, FechaHoraRegistro datetime2)

            IF @pOpciones = 1
            BEGIN
                SELECT @vCorrelativo = ISNULL(MAX(Correlativo), 0) + 1
                FROM SOLTENIX.Sfe_ControlFacturasKraken WHERE CodSucursal = @vCodSucursal
                SET @vFacturaId = @vCodSucursal + N'-' + CAST(@vCorrelativo AS nvarchar(20))

                INSERT INTO SOLTENIX.Sfe_ControlFacturasKraken (CodSucursal, FacturaId, Correlativo, Fecha, NroHabilitacionCajero,
                       FechaHoraRegistro, FechaHoraValidacion, ValidadoSin)
                VALUES (@vCodSucursal, @vFacturaId, @vCorrelativo, @vFecha, ISNULL(@vNroHabilitacionCajero, 0),
                       ISNULL(@vFechaHoraRegistro, GETDATE()), NULL, 0)

                SET @vData = (SELECT CodSucursal, FacturaId, Fecha, NroHabilitacionCajero, FechaHoraRegistro, FechaHoraValidacion, ValidadoSin
                              FROM SOLTENIX.Sfe_ControlFacturasKraken
                              WHERE CodSucursal = @vCodSucursal AND FacturaId = @vFacturaId
                              FOR JSON PATH, INCLUDE_NULL_VALUES)
            END
            ELSE
            BEGIN
                UPDATE SOLTENIX.Sfe_ControlFacturasKraken
                SET ValidadoSin = 1, FechaHoraValidacion = GETDATE()
                WHERE CodSucursal = @vCodSucursal AND FacturaId = @vFacturaId
                SET @vData = @vFacturaId
            END
        END
        ELSE IF @pOpciones IN (3, 4)
        BEGIN
            SELECT @vCodSucursal = CodSucursal, @vFacturaId = FacturaId, @vRegistroTexto = FechaHoraRegistro, @vResponse = Response,
                   @vRecepcionTexto = FechaHoraRecepcion, @vRecepcionado = Recepcionado, @vRequest = Request, @vUrl = Url
            FROM OPENJSON(@pEntidad)
            WITH (CodSucursal nvarchar(2), FacturaId nvarchar(50), FechaHoraRegistro nvarchar(30), Response nvarchar(max),
                  FechaHoraRecepcion nvarchar(30), Recepcionado bit, Request nvarchar(max), Url nvarchar(500))

            IF @pOpciones = 4
                SELECT @vIdLog = MAX(IdLog) FROM SOLTENIX.Sfe_LogKraken WHERE CodSucursal = @vCodSucursal AND FacturaId = @vFacturaId

            IF @vIdLog IS NULL
            BEGIN
                INSERT INTO SOLTENIX.Sfe_LogKraken (CodSucursal, FacturaId, FechaHoraRegistro, Request, Response, FechaHoraRecepcion, Recepcionado, Url)
                VALUES (@vCodSucursal, ISNULL(@vFacturaId, N''),
                       ISNULL(CONVERT(datetime, NULLIF(LEFT(@vRegistroTexto, 23), N''), 126), GETDATE()),
                       @vRequest, @vResponse, CONVERT(datetime, NULLIF(LEFT(@vRecepcionTexto, 23), N''), 126),
                       ISNULL(@vRecepcionado, 0), @vUrl)
                SET @vIdLog = SCOPE_IDENTITY()
            END
            ELSE
                UPDATE SOLTENIX.Sfe_LogKraken
                SET Response = @vResponse,
                    FechaHoraRecepcion = ISNULL(CONVERT(datetime, NULLIF(LEFT(@vRecepcionTexto, 23), N''), 126), GETDATE()),
                    Recepcionado = ISNULL(@vRecepcionado, 0),
                    Request = ISNULL(@vRequest, Request),
                    Url = ISNULL(@vUrl, Url)
                WHERE IdLog = @vIdLog

            SET @vData = CAST(@vIdLog AS nvarchar(20))
        END
        ELSE
        BEGIN
            SELECT 1 AS Success, N'' AS Data, N'Opción no válida.' AS MensajeError
            RETURN
        END

        SELECT 0 AS Success, @vData AS Data, N'' AS MensajeError
    END TRY
    BEGIN CATCH
        SELECT ERROR_NUMBER() AS Success, N'' AS Data, ERROR_MESSAGE() AS MensajeError
    END CATCH
END
GO

-- ValesLiberadoManager.SPInsertUpdateFacturaKrakenResponse: stores Kraken's answer for an emitted
-- invoice (FacturaKrakenResponseDto), by its externalId; the branch comes from the control row with that
-- FacturaId, and the invoice link stays as it was (spVentaInsertUpdate sets it when the sale is saved).
-- -> ResultadoDto, Data = externalId.
CREATE PROCEDURE SOLTENIX.SPInsertUpdateFacturaKrakenResponse
    @pFacturaEmitidaKrakenResponseDto nvarchar(max)
AS
BEGIN
    SET NOCOUNT ON;

    DECLARE @vKrakenId bigint, @vExternalId nvarchar(50), @vCuf nvarchar(100), @vEmissionDate nvarchar(50)
    DECLARE @vEmissionType nvarchar(50), @vCufd nvarchar(200), @vInvoiceNumber int, @vQrcodeString nvarchar(max)
    DECLARE @vLegend nvarchar(500), @vTipoMetodoPago int, @vCodSucursal nvarchar(2)

    BEGIN TRY
        SELECT @vKrakenId = id, @vExternalId = externalId, @vCuf = cuf, @vEmissionDate = emissionDate,
               @vEmissionType = emissionType, @vCufd = cufd, @vInvoiceNumber = invoiceNumber,
               @vQrcodeString = qrcodeString, @vLegend = legend, @vTipoMetodoPago = tipometodopago
        FROM OPENJSON(@pFacturaEmitidaKrakenResponseDto)
        WITH (id bigint, externalId nvarchar(50), cuf nvarchar(100), emissionDate nvarchar(50), emissionType nvarchar(50),
              cufd nvarchar(200), invoiceNumber int, qrcodeString nvarchar(max), legend nvarchar(500), tipometodopago int)

        IF ISNULL(@vExternalId, N'') = N''
        BEGIN
            SELECT 1 AS Success, N'' AS Data, N'La respuesta de Kraken no trae externalId.' AS MensajeError
            RETURN
        END

        SELECT @vCodSucursal = CodSucursal FROM SOLTENIX.Sfe_ControlFacturasKraken WHERE FacturaId = @vExternalId

        IF EXISTS (SELECT 1 FROM SOLTENIX.Sfe_Facturas WHERE ExternalId = @vExternalId)
            UPDATE SOLTENIX.Sfe_Facturas
            SET KrakenId = ISNULL(@vKrakenId, 0), CodSucursal = ISNULL(CodSucursal, @vCodSucursal), Cuf = @vCuf,
                EmissionDateTexto = @vEmissionDate, EmissionDate = TRY_CONVERT(datetime, LEFT(@vEmissionDate, 19), 126),
                EmissionType = @vEmissionType, Cufd = @vCufd, InvoiceNumber = ISNULL(@vInvoiceNumber, 0),
                QrcodeString = @vQrcodeString, Legend = @vLegend, TipoMetodoPago = ISNULL(@vTipoMetodoPago, 0)
            WHERE ExternalId = @vExternalId
        ELSE
            INSERT INTO SOLTENIX.Sfe_Facturas (ExternalId, KrakenId, CodSucursal, IdFactur, Cuf, EmissionDateTexto, EmissionDate,
                   EmissionType, Cufd, InvoiceNumber, QrcodeString, Legend, TipoMetodoPago, FechaRegistro)
            VALUES (@vExternalId, ISNULL(@vKrakenId, 0), @vCodSucursal, NULL, @vCuf, @vEmissionDate,
                   TRY_CONVERT(datetime, LEFT(@vEmissionDate, 19), 126), @vEmissionType, @vCufd, ISNULL(@vInvoiceNumber, 0),
                   @vQrcodeString, @vLegend, ISNULL(@vTipoMetodoPago, 0), GETDATE())

        SELECT 0 AS Success, @vExternalId AS Data, N'' AS MensajeError
    END TRY
    BEGIN CATCH
        SELECT ERROR_NUMBER() AS Success, N'' AS Data, ERROR_MESSAGE() AS MensajeError
    END CATCH
END
GO

-- FacturacionManager.InsertEnvioWebPost: queues an invoice state for the web portal (UploadApp sends the
-- rows with Enviado = 0). The same invoice, portal and action queued again is sent again.
-- -> ResultadoDto.
CREATE PROCEDURE SOLTENIX.spInsertEnvioWebPost
    @pNroPedido int,
    @pPortalId int,
    @pNroFactura int,
    @pAccion nvarchar(20)
AS
BEGIN
    SET NOCOUNT ON;

    BEGIN TRY
        IF EXISTS (SELECT 1 FROM SOLTENIX.EnvioWebPost WHERE NroFactura = @pNroFactura AND PortalId = @pPortalId AND Accion = @pAccion)
            UPDATE SOLTENIX.EnvioWebPost
            SET NroPedido = @pNroPedido, Enviado = 0, Respuesta = NULL, FechaUltimoInt = GETDATE()
            WHERE NroFactura = @pNroFactura AND PortalId = @pPortalId AND Accion = @pAccion
        ELSE
            INSERT INTO SOLTENIX.EnvioWebPost (NroPedido, PortalId, NroFactura, Accion, Enviado, Respuesta, FechaUltimoInt)
            VALUES (@pNroPedido, @pPortalId, @pNroFactura, @pAccion, 0, NULL, GETDATE())

        SELECT 0 AS Success, CAST(@pNroFactura AS nvarchar(20)) AS Data, N'' AS MensajeError
    END TRY
    BEGIN CATCH
        SELECT ERROR_NUMBER() AS Success, N'' AS Data, ERROR_MESSAGE() AS MensajeError
    END CATCH
END
GO

-- GestorFacturacion.ObtenerDatosTiPoPagoOnline: online payments of a delivery order
-- -> TipoPagosOnlineDto.
--   1: pending (TipoPagosOnLineTemp) and posted (TipoPagosOnLine) payments of the order.
--   2: pending ones only.
-- An empty @vchCodDelivery matches the order number alone.
CREATE PROCEDURE SOLTENIX.spTipoPagosOnlineConsultas
    @vchCodDelivery nvarchar(20),
    @intDelivery int,
    @intOpciones int
AS
BEGIN
    SET NOCOUNT ON;

    SELECT P.CodDelivery, P.Delivery, P.TipoPagoId, P.Monto, P.PortalId, P.IdFactur, P.CodSucursal
    FROM (SELECT CodDelivery, Delivery, TipoPagoId, Monto, PortalId, IdFactur, CodSucursal, 1 AS Pendiente
          FROM SOLTENIX.TipoPagosOnLineTemp
          UNION ALL
          SELECT CodDelivery, Delivery, TipoPagoId, Monto, PortalId, IdFactur, CodSucursal, 0 AS Pendiente
          FROM SOLTENIX.TipoPagosOnLine) P
    WHERE P.Delivery = @intDelivery
      AND (ISNULL(@vchCodDelivery, N'') = N'' OR P.CodDelivery = @vchCodDelivery)
      AND (@intOpciones = 1 OR (@intOpciones = 2 AND P.Pendiente = 1))
    ORDER BY P.TipoPagoId
END
GO

-- GestorTipoTransaccion.ObtenerTiposPagoActivos: transaction types of a sale -> TipoTransaccionPagoDto.
--   1: active ones; 2: all. @pBusqueda ('' from the caller) filters by name.
CREATE PROCEDURE SOLTENIX.spTiposTransaccionConsultas
    @pOpciones int,
    @pBusqueda nvarchar(100)
AS
BEGIN
    SET NOCOUNT ON;

    SELECT TipoTranId AS Id, Nombre
    FROM SOLTENIX.TiposTransaccion
    WHERE (@pOpciones <> 1 OR Activo = 1)
      AND (ISNULL(@pBusqueda, N'') = N'' OR Nombre LIKE N'%' + @pBusqueda + N'%')
    ORDER BY TipoTranId
END
GO

-- GestorTipoTransaccion.ObtenerFacturasParaAjuste: invoices of a cashier session that are not voided,
-- with their transaction type in force. @pBusqueda = '1_<NroHabilitacionCajero>|2_<CodSucursal>'.
--   1: all of them; 2: only those already adjusted. -> FacturaAjusteDto.
CREATE PROCEDURE SOLTENIX.spVentaTipoTransaccionConsultas
    @pOpciones int,
    @pBusqueda nvarchar(200)
AS
BEGIN
    SET NOCOUNT ON;

    DECLARE @vResto nvarchar(210), @vParte nvarchar(200), @vNroHabilitacionCajero int, @vCodSucursal nvarchar(20)

    SET @vResto = ISNULL(@pBusqueda, N'') + N'|'
    WHILE CHARINDEX(N'|', @vResto) > 0
    BEGIN
        SET @vParte = LEFT(@vResto, CHARINDEX(N'|', @vResto) - 1)
        SET @vResto = SUBSTRING(@vResto, CHARINDEX(N'|', @vResto) + 1, 210)
        IF LEFT(@vParte, 2) = N'1_'
            SET @vNroHabilitacionCajero = CAST(SUBSTRING(@vParte, 3, 20) AS int)
        IF LEFT(@vParte, 2) = N'2_'
            SET @vCodSucursal = SUBSTRING(@vParte, 3, 20)
    END

    SELECT F.IdFactur, F.Factura, F.FechaHoraRegistro, F.Cobrado AS Total,
           ISNULL(T.TipoTranId, 0) AS TipoTranId, ISNULL(TT.Nombre, N'') AS TipoTransaccion
    FROM (SELECT CodSucursal, IdFactur, Factura, FechaHoraRegistro, Cobrado, Estado, NroHabilitacionCajero FROM SOLTENIX.FacturTemp
          UNION ALL
          SELECT CodSucursal, IdFactur, Factura, FechaHoraRegistro, Cobrado, Estado, NroHabilitacionCajero FROM SOLTENIX.Factur) F
    LEFT JOIN SOLTENIX.VentaTipoTransaccion T ON T.CodSucursal = F.CodSucursal AND T.IdFactur = F.IdFactur AND T.Activo = 1
    LEFT JOIN SOLTENIX.TiposTransaccion TT ON TT.TipoTranId = T.TipoTranId
    WHERE F.NroHabilitacionCajero = @vNroHabilitacionCajero
      AND F.CodSucursal = @vCodSucursal
      AND ISNULL(F.Estado, N'') <> N'A'
      AND (@pOpciones <> 2 OR EXISTS (SELECT 1 FROM SOLTENIX.VentaTipoTransaccion A
                                      WHERE A.CodSucursal = F.CodSucursal AND A.IdFactur = F.IdFactur AND A.TipoRegistro = N'A'))
    ORDER BY F.IdFactur
END
GO

-- GestorTipoTransaccion.ProcesarAjustesTipoTransaccion, option 1: @pJsonAjustes is a list of
-- AjusteTransaccionJsonDto {SucursalId, FacturId, NuevoTipoTranId}. Every invoice must belong to the
-- session; those whose type changes get a new row in force (TipoRegistro 'A', by @pCodUsuarioModifica)
-- and the previous one is retired; TipoTransaccionUsuarioModif.CantModif of the session grows by the
-- number of invoices changed. -> ResultadoDto, Data = invoices changed.
CREATE PROCEDURE SOLTENIX.spVentaTipoTransaccionInsertUpdate
    @pOpciones int,
    @pJsonAjustes nvarchar(max),
    @pCodUsuarioModifica nvarchar(20),
    @pNroHabilitacionCajero int,
    @pCodSucursal nvarchar(2)
AS
BEGIN
    SET NOCOUNT ON;

    DECLARE @vAjustes TABLE (CodSucursal nvarchar(2), IdFactur int, TipoTranId int, Cambia bit)
    DECLARE @vCantidad int, @vAhora datetime

    IF @pOpciones <> 1
    BEGIN
        SELECT 1 AS Success, N'' AS Data, N'Opción no válida.' AS MensajeError
        RETURN
    END

    BEGIN TRY
        SET @vAhora = GETDATE()

        INSERT INTO @vAjustes (CodSucursal, IdFactur, TipoTranId, Cambia)
        SELECT ISNULL(NULLIF(SucursalId, N''), @pCodSucursal), FacturId, NuevoTipoTranId, 1
        FROM OPENJSON(@pJsonAjustes)
        WITH (SucursalId nvarchar(2), FacturId int, NuevoTipoTranId int)

        IF EXISTS (SELECT 1 FROM @vAjustes A
                   WHERE NOT EXISTS (SELECT 1 FROM SOLTENIX.FacturTemp F
                                     WHERE F.CodSucursal = A.CodSucursal AND F.IdFactur = A.IdFactur
                                       AND F.NroHabilitacionCajero = @pNroHabilitacionCajero)
                     AND NOT EXISTS (SELECT 1 FROM SOLTENIX.Factur F
                                     WHERE F.CodSucursal = A.CodSucursal AND F.IdFactur = A.IdFactur
                                       AND F.NroHabilitacionCajero = @pNroHabilitacionCajero))
        BEGIN
            SELECT 1 AS Success, N'' AS Data, N'Hay facturas que no pertenecen a la habilitación del cajero.' AS MensajeError
            RETURN
        END

        UPDATE A SET Cambia = 0
        FROM @vAjustes A
        WHERE EXISTS (SELECT 1 FROM SOLTENIX.VentaTipoTransaccion T
                      WHERE T.CodSucursal = A.CodSucursal AND T.IdFactur = A.IdFactur AND T.Activo = 1 AND T.TipoTranId = A.TipoTranId)

        SELECT @vCantidad = COUNT(*) FROM @vAjustes WHERE Cambia = 1

        BEGIN TRANSACTION

        UPDATE T SET Activo = 0, Estado = N'Modificado'
        FROM SOLTENIX.VentaTipoTransaccion T
        INNER JOIN @vAjustes A ON T.CodSucursal = A.CodSucursal AND T.IdFactur = A.IdFactur
        WHERE T.Activo = 1 AND A.Cambia = 1

        INSERT INTO SOLTENIX.VentaTipoTransaccion (CodSucursal, IdFactur, TipoTranId, UsuarioId, TipoRegistro, Estado, Activo, FechaRegistro)
        SELECT CodSucursal, IdFactur, TipoTranId, @pCodUsuarioModifica, N'A', N'Ajustado', 1, @vAhora
        FROM @vAjustes WHERE Cambia = 1

        IF @vCantidad > 0
        BEGIN
            IF EXISTS (SELECT 1 FROM SOLTENIX.TipoTransaccionUsuarioModif
                       WHERE CodSucursal = @pCodSucursal AND NroHabilitacionCajero = @pNroHabilitacionCajero)
                UPDATE SOLTENIX.TipoTransaccionUsuarioModif
                SET CantModif = ISNULL(CantModif, 0) + @vCantidad
                WHERE CodSucursal = @pCodSucursal AND NroHabilitacionCajero = @pNroHabilitacionCajero
            ELSE
                INSERT INTO SOLTENIX.TipoTransaccionUsuarioModif (CodSucursal, NroHabilitacionCajero, CantModif)
                VALUES (@pCodSucursal, @pNroHabilitacionCajero, @vCantidad)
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

-- ---------------------------------------------------------------------------
-- Cash and shift closing.

-- CierreCajaManager.SpInsertUpdateCierreCajero: closes a cashier session (declared amounts, difference,
-- Cerrado = 1, Activo = 0, close time) and moves the session's sales from the *Temp tables to the final
-- ones, as CierreCajaManager.InsertUpdateCierreCajero does in code: invoices (journal time = close
-- time, Jornalizado = 1), lines, flavour statistics, ingredient use (journalised under the session
-- number and dated with the session's date; type P when only receivables were used, V when only
-- vouchers, F otherwise), table orders, bank-QR payments, online payments and company-product
-- payments. -> ResultadoDto (Success 0 = closed; Data = invoices moved).
CREATE PROCEDURE SOLTENIX.spCierreCajaCajero
    @pNroHabilitacionCajero int,
    @pCodSucursal nvarchar(2),
    @pDeclaradoBs decimal(18,2),
    @pDeclaradoUs decimal(18,2),
    @pDiferencia decimal(18,4)
AS
BEGIN
    SET NOCOUNT ON;

    DECLARE @vFecha datetime, @vFechaCajero datetime, @vCantidad int
    DECLARE @vFacturas TABLE (IdFactur int PRIMARY KEY, TipoProduccion nvarchar(1))

    BEGIN TRY
        SELECT @vFechaCajero = FechaHora
        FROM SOLTENIX.Cajeros
        WHERE CodSucursal = @pCodSucursal AND NroHabilitacionCajero = @pNroHabilitacionCajero

        IF @vFechaCajero IS NULL
        BEGIN
            SELECT 1 AS Success, N'' AS Data,
                   N'No existe la habilitación ' + CAST(@pNroHabilitacionCajero AS nvarchar(20)) + N' en la sucursal ' + ISNULL(@pCodSucursal, N'') + N'.' AS MensajeError
            RETURN
        END

        SET @vFecha = GETDATE()

        BEGIN TRANSACTION

        UPDATE SOLTENIX.Cajeros
        SET Activo = 0, Cerrado = 1, FechaHoraCerrado = @vFecha,
            DeclaradoBs = @pDeclaradoBs, DeclaradoUs = @pDeclaradoUs, Diferencia = @pDiferencia
        WHERE CodSucursal = @pCodSucursal AND NroHabilitacionCajero = @pNroHabilitacionCajero

        INSERT INTO @vFacturas (IdFactur, TipoProduccion)
        SELECT IdFactur,
               CASE WHEN CuentasXCobrar > 0 AND Vales = 0 THEN N'P'
                    WHEN Vales > 0 AND CuentasXCobrar = 0 THEN N'V'
                    ELSE N'F' END
        FROM SOLTENIX.FacturTemp
        WHERE CodSucursal = @pCodSucursal AND NroHabilitacionCajero = @pNroHabilitacionCajero

        SELECT @vCantidad = COUNT(*) FROM @vFacturas

        INSERT INTO SOLTENIX.Factur (CodSucursal, IdFactur, NumAutorizacion, Factura, Comanda, Fecha, CodCliente, CodControl,
               Anotado, Descuento, Cobrado, Nombre, TipoConsumo, Vale, NumCanje, CodDescuento, CodUsuario, Nit, Jornalizacion,
               FechaHoraJornalizacion, FechaHoraRegistro, Estado, Jornalizado, CodReferencia, CodVale, CodPuntoDeVenta,
               NroHabilitacionCajero, Moneda, CuentasXCobrar, Vales, Tarjeta, CobradoUsd, CodUsuarioVenta, Cambio, Efectivo,
               CodDelivery, NDireccion)
        SELECT CodSucursal, IdFactur, NumAutorizacion, Factura, Comanda, Fecha, CodCliente, CodControl,
               Anotado, Descuento, Cobrado, Nombre, TipoConsumo, Vale, NumCanje, CodDescuento, CodUsuario, Nit, Jornalizacion,
               @vFecha, FechaHoraRegistro, Estado, 1, CodReferencia, CodVale, CodPuntoDeVenta,
               NroHabilitacionCajero, Moneda, CuentasXCobrar, Vales, Tarjeta, CobradoUsd, CodUsuarioVenta, Cambio, Efectivo,
               CodDelivery, NDireccion
        FROM SOLTENIX.FacturTemp
        WHERE CodSucursal = @pCodSucursal AND NroHabilitacionCajero = @pNroHabilitacionCajero

        INSERT INTO SOLTENIX.FacturDetalle (CodSucursal, IdFactur, CodProducto, Cantidad, Anotado, Descuento, Cobrado)
        SELECT D.CodSucursal, D.IdFactur, D.CodProducto, D.Cantidad, D.Anotado, D.Descuento, D.Cobrado
        FROM SOLTENIX.FacturDetalleTemp D
        INNER JOIN @vFacturas F ON F.IdFactur = D.IdFactur
        WHERE D.CodSucursal = @pCodSucursal

        INSERT INTO SOLTENIX.EstadisticaPresasSabores (CodSucursal, IdFactur, CodProducto, CodPresaSabor, Cantidad, CantidadPresas)
        SELECT E.CodSucursal, E.IdFactur, E.CodProducto, E.CodPresaSabor, E.Cantidad, E.CantidadPresas
        FROM SOLTENIX.EstadisticaPresasSaboresTemp E
        INNER JOIN @vFacturas F ON F.IdFactur = E.IdFactur
        WHERE E.CodSucursal = @pCodSucursal

        INSERT INTO SOLTENIX.MaterialUsoProduccion (Jornalizacion, CodSucursal, IdFactur, CodProducto, CodInsumo, CodTipoProduccion, Fecha, Cantidad)
        SELECT M.NroHabilitacionCajero, M.CodSucursal, M.IdFactur, M.CodProducto, M.CodInsumo, F.TipoProduccion, @vFechaCajero, SUM(M.Cantidad)
        FROM SOLTENIX.MaterialUsoProduccionTemporal M
        INNER JOIN @vFacturas F ON F.IdFactur = M.IdFactur
        WHERE M.CodSucursal = @pCodSucursal AND M.NroHabilitacionCajero = @pNroHabilitacionCajero
        GROUP BY M.NroHabilitacionCajero, M.CodSucursal, M.IdFactur, M.CodProducto, M.CodInsumo, F.TipoProduccion

        INSERT INTO SOLTENIX.FacturacionAtencionMesa (CodSucursal, IdFactur, Fecha, CodProducto, NroMesa, NombreCliente, CodUsuario)
        SELECT A.CodSucursal, A.IdFactur, A.Fecha, A.CodProducto, A.NroMesa, A.NombreCliente, A.CodUsuario
        FROM SOLTENIX.FacturacionAtencionMesaTemp A
        INNER JOIN @vFacturas F ON F.IdFactur = A.IdFactur
        WHERE A.CodSucursal = @pCodSucursal

        INSERT INTO SOLTENIX.PagosQr (CodSucursal, IdFactur, NumTransaccion, FechaHoraRegistro)
        SELECT Q.CodSucursal, Q.IdFactur, Q.NumTransaccion, Q.FechaHoraRegistro
        FROM SOLTENIX.PagosQrTemp Q
        INNER JOIN @vFacturas F ON F.IdFactur = Q.IdFactur
        WHERE Q.CodSucursal = @pCodSucursal

        INSERT INTO SOLTENIX.TipoPagosOnLine (CodDelivery, Delivery, TipoPagoId, Monto, PortalId, IdFactur, CodSucursal, CodDescuento, FechaRegistro)
        SELECT T.CodDelivery, T.Delivery, T.TipoPagoId, T.Monto, T.PortalId, T.IdFactur, T.CodSucursal, T.CodDescuento, T.FechaRegistro
        FROM SOLTENIX.TipoPagosOnLineTemp T
        INNER JOIN @vFacturas F ON F.IdFactur = T.IdFactur
        WHERE T.CodSucursal = @pCodSucursal
          AND NOT EXISTS (SELECT 1 FROM SOLTENIX.TipoPagosOnLine O
                          WHERE O.CodDelivery = T.CodDelivery AND O.Delivery = T.Delivery AND O.TipoPagoId = T.TipoPagoId)

        INSERT INTO SOLTENIX.EmpresaProductoFactura (Id, CodScursal, IdFactur, Fecha, NroTransaccionBancaria, NroCuentaOrigen,
               NroCuentaDestino, Importe, TipoTarjeta, CiCliente)
        SELECT E.Id, E.CodScursal, E.IdFactur, E.Fecha, E.NroTransaccionBancaria, E.NroCuentaOrigen,
               E.NroCuentaDestino, E.Importe, E.TipoTarjeta, E.CiCliente
        FROM SOLTENIX.EmpresaProductoFacturaTemp E
        INNER JOIN @vFacturas F ON F.IdFactur = E.IdFactur
        WHERE E.CodScursal = @pCodSucursal

        DELETE FROM SOLTENIX.FacturDetalleTemp
        WHERE CodSucursal = @pCodSucursal AND IdFactur IN (SELECT IdFactur FROM @vFacturas)
        DELETE FROM SOLTENIX.EstadisticaPresasSaboresTemp
        WHERE CodSucursal = @pCodSucursal AND IdFactur IN (SELECT IdFactur FROM @vFacturas)
        DELETE FROM SOLTENIX.MaterialUsoProduccionTemporal
        WHERE CodSucursal = @pCodSucursal AND NroHabilitacionCajero = @pNroHabilitacionCajero
          AND IdFactur IN (SELECT IdFactur FROM @vFacturas)
        DELETE FROM SOLTENIX.FacturacionAtencionMesaTemp
        WHERE CodSucursal = @pCodSucursal AND IdFactur IN (SELECT IdFactur FROM @vFacturas)
        DELETE FROM SOLTENIX.PagosQrTemp
        WHERE CodSucursal = @pCodSucursal AND IdFactur IN (SELECT IdFactur FROM @vFacturas)
        DELETE FROM SOLTENIX.TipoPagosOnLineTemp
        WHERE CodSucursal = @pCodSucursal AND IdFactur IN (SELECT IdFactur FROM @vFacturas)
        DELETE FROM SOLTENIX.EmpresaProductoFacturaTemp
        WHERE CodScursal = @pCodSucursal AND IdFactur IN (SELECT IdFactur FROM @vFacturas)
        DELETE FROM SOLTENIX.FacturTemp
        WHERE CodSucursal = @pCodSucursal AND NroHabilitacionCajero = @pNroHabilitacionCajero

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

-- CierreCajaManager.SpInsertUpdateCierreCajeroCentral: the central server's cashiers close the same way
-- (their sales are saved by spInsertFacturCentral into the same tables).
CREATE PROCEDURE SOLTENIX.spCierreCajaCajeroCentral
    @pNroHabilitacionCajero int,
    @pCodSucursal nvarchar(2),
    @pDeclaradoBs decimal(18,2),
    @pDeclaradoUs decimal(18,2),
    @pDiferencia decimal(18,4)
AS
BEGIN
    SET NOCOUNT ON;

    EXEC SOLTENIX.spCierreCajaCajero @pNroHabilitacionCajero, @pCodSucursal, @pDeclaradoBs, @pDeclaradoUs, @pDiferencia
END
GO

-- CierreTurnoManager.InsertCierreTurnoJson, option 1: @pEntidad is a CierreTurnoDto (Fecha as text:
-- dd/MM/yyyy, yyyy-MM-dd or yyyyMMdd). Takes the next NRO_CIERRE_TURNO, inserts the shift close and
-- settles the closed, inactive cashier sessions of that shift and day (CierreTurno = 1, NroTurno), as
-- CierreTurnoManager.InsertCierreTurno does. -> ResultadoDto, Data = NroTurno.
-- DevolucionEfectivo has no column in CierreTurno and is not stored.
CREATE PROCEDURE SOLTENIX.spCierreTurnoInsertUpdate
    @pEntidad nvarchar(max),
    @pOpciones int
AS
BEGIN
    SET NOCOUNT ON;

    DECLARE @vCodSucursal nvarchar(2), @vTurno bit, @vFechaTexto nvarchar(30), @vFecha datetime, @vNroTurno int

    IF @pOpciones <> 1
    BEGIN
        SELECT 1 AS Success, N'' AS Data, N'Opción no válida.' AS MensajeError
        RETURN
    END

    BEGIN TRY
        SELECT @vCodSucursal = CodSucursal, @vTurno = Turno, @vFechaTexto = LTRIM(RTRIM(Fecha))
        FROM OPENJSON(@pEntidad)
        WITH (CodSucursal nvarchar(2), Turno bit, Fecha nvarchar(30))

        IF CHARINDEX(N'/', @vFechaTexto) > 0
            SET @vFecha = CONVERT(datetime, LEFT(@vFechaTexto, 10), 103)
        ELSE IF SUBSTRING(@vFechaTexto, 5, 1) = N'-'
            SET @vFecha = CONVERT(datetime, REPLACE(LEFT(@vFechaTexto, 10), N'-', N''), 112)
        ELSE
            SET @vFecha = CONVERT(datetime, LEFT(@vFechaTexto, 8), 112)

        BEGIN TRANSACTION

        UPDATE SOLTENIX.NumeroDocumento SET Actual = Actual + 1 WHERE RTRIM(Variable) = 'NRO_CIERRE_TURNO'
        SELECT @vNroTurno = Actual FROM SOLTENIX.NumeroDocumento WHERE RTRIM(Variable) = 'NRO_CIERRE_TURNO'
        IF @vNroTurno IS NULL
            RAISERROR(N'Falta el contador NRO_CIERRE_TURNO en NumeroDocumento.', 16, 1)

        INSERT INTO SOLTENIX.CierreTurno (CodSucursal, NroTurno, Turno, Fecha, Precinto, Total, Bs200, Bs100, Bs50, Bs20, Bs10, Bs5,
               BS2, Bs1, Bs050, Bs020, Bs010, Us20, Us10, Us5, Us2, Us1, CodUsuario, Observaciones, CantPersonal, PerFaltante, PerLicencia)
        SELECT CodSucursal, @vNroTurno, ISNULL(Turno, 0), @vFecha, ISNULL(Precinto, 0), ISNULL(Total, 0), ISNULL(Bs200, 0),
               ISNULL(Bs100, 0), ISNULL(Bs50, 0), ISNULL(Bs20, 0), ISNULL(Bs10, 0), ISNULL(Bs5, 0), ISNULL(BS2, 0), ISNULL(Bs1, 0),
               ISNULL(Bs050, 0), ISNULL(Bs020, 0), ISNULL(Bs010, 0), ISNULL(Us20, 0), ISNULL(Us10, 0), ISNULL(Us5, 0),
               ISNULL(Us2, 0), ISNULL(Us1, 0), CodUsuario, Observaciones, CantPersonal, PerFaltante, PerLicencia
        FROM OPENJSON(@pEntidad)
        WITH (CodSucursal nvarchar(2), Turno bit, Precinto int, Total decimal(18,2), Bs200 int, Bs100 int, Bs50 int, Bs20 int,
              Bs10 int, Bs5 int, BS2 int, Bs1 int, Bs050 int, Bs020 int, Bs010 int, Us20 int, Us10 int, Us5 int, Us2 int, Us1 int,
              CodUsuario nvarchar(20), Observaciones nvarchar(500), CantPersonal int, PerFaltante int, PerLicencia int)

        UPDATE SOLTENIX.Cajeros
        SET CierreTurno = 1, NroTurno = @vNroTurno
        WHERE CodSucursal = @vCodSucursal
          AND Turno = @vTurno
          AND CONVERT(varchar(8), FechaHora, 112) = CONVERT(varchar(8), @vFecha, 112)
          AND CierreTurno = 0 AND Activo = 0 AND Cerrado = 1

        COMMIT TRANSACTION

        SELECT 0 AS Success, CAST(@vNroTurno AS nvarchar(20)) AS Data, N'' AS MensajeError
    END TRY
    BEGIN CATCH
        IF @@TRANCOUNT > 0
            ROLLBACK TRANSACTION
        SELECT ERROR_NUMBER() AS Success, N'' AS Data, ERROR_MESSAGE() AS MensajeError
    END CATCH
END
GO

-- ---------------------------------------------------------------------------
-- SFE contingency.

-- ContingenciaManager.InsertaContingencias (1) / UpdateContingencias (2): @pEntidad is a ContingenciaDto
-- {CodSucursal, ContingenciaId, CodigoCafc, FechaVigencia, FechaRegistro, Activo, Inicio, Final} for
-- Sfe_Contingencias (the branch's CAFC ranges). Option 1 numbers a new range when ContingenciaId is 0;
-- option 2 updates code, validity, state and range. -> ResultadoDto, Data = ContingenciaId.
CREATE PROCEDURE SOLTENIX.spInsertUpdateContingencia
    @pEntidad nvarchar(max),
    @pOpcion int
AS
BEGIN
    SET NOCOUNT ON;

    DECLARE @vCodSucursal nvarchar(2), @vContingenciaId int, @vCodigoCafc nvarchar(50), @vFechaVigencia datetime2
    DECLARE @vFechaRegistro datetime2, @vActivo bit, @vInicio int, @vFinal int

    BEGIN TRY
        SELECT @vCodSucursal = CodSucursal, @vContingenciaId = ContingenciaId, @vCodigoCafc = CodigoCafc,
               @vFechaVigencia = FechaVigencia, @vFechaRegistro = FechaRegistro, @vActivo = Activo,
               @vInicio = Inicio, @vFinal = Final
        FROM OPENJSON(@pEntidad)
        WITH (CodSucursal nvarchar(2), ContingenciaId int, CodigoCafc nvarchar(50), FechaVigencia datetime2,
              FechaRegistro datetime2, Activo bit, Inicio int, Final int)

        IF @vFechaRegistro IS NULL OR @vFechaRegistro < '1753-01-01'
            SET @vFechaRegistro = GETDATE()

        IF @pOpcion = 1
        BEGIN
            IF ISNULL(@vContingenciaId, 0) = 0
                SELECT @vContingenciaId = ISNULL(MAX(ContingenciaId), 0) + 1
                FROM SOLTENIX.Sfe_Contingencias WHERE CodSucursal = @vCodSucursal

            INSERT INTO SOLTENIX.Sfe_Contingencias (CodSucursal, ContingenciaId, CodigoCafc, FechaVigencia, FechaRegistro, Activo, Inicio, Final)
            VALUES (@vCodSucursal, @vContingenciaId, @vCodigoCafc, @vFechaVigencia, @vFechaRegistro, ISNULL(@vActivo, 0),
                   ISNULL(@vInicio, 0), ISNULL(@vFinal, 0))
        END
        ELSE IF @pOpcion = 2
        BEGIN
            IF NOT EXISTS (SELECT 1 FROM SOLTENIX.Sfe_Contingencias WHERE CodSucursal = @vCodSucursal AND ContingenciaId = @vContingenciaId)
            BEGIN
                SELECT 1 AS Success, N'' AS Data, N'No existe la contingencia ' + CAST(ISNULL(@vContingenciaId, 0) AS nvarchar(20)) + N'.' AS MensajeError
                RETURN
            END

            UPDATE SOLTENIX.Sfe_Contingencias
            SET CodigoCafc = @vCodigoCafc, FechaVigencia = @vFechaVigencia, Activo = ISNULL(@vActivo, 0),
                Inicio = ISNULL(@vInicio, 0), Final = ISNULL(@vFinal, 0)
            WHERE CodSucursal = @vCodSucursal AND ContingenciaId = @vContingenciaId
        END
        ELSE
        BEGIN
            SELECT 1 AS Success, N'' AS Data, N'Opción no válida.' AS MensajeError
            RETURN
        END

        SELECT 0 AS Success, CAST(@vContingenciaId AS nvarchar(20)) AS Data, N'' AS MensajeError
    END TRY
    BEGIN CATCH
        SELECT ERROR_NUMBER() AS Success, N'' AS Data, ERROR_MESSAGE() AS MensajeError
    END CATCH
END
GO

-- ContingenciaManager.InsertaEventoContingencias (1) / CerrarEventoContingencias (2) /
-- VerificaEventoContingencias (3): @pEntidad is an EventoContingenciaDto.
--   1: opens an event (numbered when EventoContingenciaId is 0); Data = EventoContingenciaId.
--   2: closes the event (all open events of the branch when EventoContingenciaId is 0), with its
--      FechaFinal (now when the DTO has none) and FechaEmisionFactura when given.
--   3: verifies that the branch has an open event (of that CodigoEvento, when not 0): Success 0 and
--      Data = the event as JSON, or Success 1 when there is none.
-- -> ResultadoDto.
CREATE PROCEDURE SOLTENIX.spInsertUpdateEventoContingencia
    @pEntidad nvarchar(max),
    @pOpcion int
AS
BEGIN
    SET NOCOUNT ON;

    DECLARE @vCodSucursal nvarchar(2), @vEventoContingenciaId int, @vCodigoEvento int, @vCodigoCufd nvarchar(200)
    DECLARE @vFechaInicio datetime2, @vFechaFinal datetime2, @vFechaEmisionFactura datetime2, @vFechaRegistro datetime2
    DECLARE @vCafc nvarchar(50), @vData nvarchar(max)

    BEGIN TRY
        SELECT @vCodSucursal = CodSucursal, @vEventoContingenciaId = EventoContingenciaId, @vCodigoEvento = CodigoEvento,
               @vCodigoCufd = CodigoCufd, @vFechaInicio = FechaInicio, @vFechaFinal = FechaFinal,
               @vFechaEmisionFactura = FechaEmisionFactura, @vFechaRegistro = FechaRegistro, @vCafc = Cafc
        FROM OPENJSON(@pEntidad)
        WITH (CodSucursal nvarchar(2), EventoContingenciaId int, CodigoEvento int, CodigoCufd nvarchar(200),
              FechaInicio datetime2, FechaFinal datetime2, FechaEmisionFactura datetime2, FechaRegistro datetime2, Cafc nvarchar(50))

        -- DateTime properties left unset arrive as 0001-01-01, which datetime cannot hold.
        IF @vFechaInicio < '1753-01-01' SET @vFechaInicio = NULL
        IF @vFechaFinal < '1753-01-01' SET @vFechaFinal = NULL
        IF @vFechaEmisionFactura < '1753-01-01' SET @vFechaEmisionFactura = NULL
        IF @vFechaRegistro IS NULL OR @vFechaRegistro < '1753-01-01' SET @vFechaRegistro = GETDATE()

        IF @pOpcion = 1
        BEGIN
            IF ISNULL(@vEventoContingenciaId, 0) = 0
                SELECT @vEventoContingenciaId = ISNULL(MAX(EventoContingenciaId), 0) + 1
                FROM SOLTENIX.Sfe_EventoContingencias WHERE CodSucursal = @vCodSucursal

            INSERT INTO SOLTENIX.Sfe_EventoContingencias (CodSucursal, EventoContingenciaId, CodigoEvento, CodigoCufd, FechaInicio,
                   FechaFinal, FechaEmisionFactura, FechaRegistro, Cerrado, Cafc)
            VALUES (@vCodSucursal, @vEventoContingenciaId, ISNULL(@vCodigoEvento, 0), @vCodigoCufd, ISNULL(@vFechaInicio, GETDATE()),
                   @vFechaFinal, @vFechaEmisionFactura, @vFechaRegistro, 0, @vCafc)

            SET @vData = CAST(@vEventoContingenciaId AS nvarchar(20))
        END
        ELSE IF @pOpcion = 2
        BEGIN
            UPDATE SOLTENIX.Sfe_EventoContingencias
            SET Cerrado = 1, FechaFinal = ISNULL(@vFechaFinal, GETDATE()),
                FechaEmisionFactura = ISNULL(@vFechaEmisionFactura, FechaEmisionFactura)
            WHERE CodSucursal = @vCodSucursal AND Cerrado = 0
              AND (ISNULL(@vEventoContingenciaId, 0) = 0 OR EventoContingenciaId = @vEventoContingenciaId)

            SET @vData = CAST(ISNULL(@vEventoContingenciaId, 0) AS nvarchar(20))
        END
        ELSE IF @pOpcion = 3
        BEGIN
            SET @vData = (SELECT TOP 1 CodSucursal, EventoContingenciaId, CodigoEvento, CodigoCufd, FechaInicio, FechaFinal,
                                 FechaEmisionFactura, FechaRegistro, Cerrado, Cafc
                          FROM SOLTENIX.Sfe_EventoContingencias
                          WHERE CodSucursal = @vCodSucursal AND Cerrado = 0
                            AND (ISNULL(@vCodigoEvento, 0) = 0 OR CodigoEvento = @vCodigoEvento)
                          ORDER BY FechaInicio DESC
                          FOR JSON PATH, WITHOUT_ARRAY_WRAPPER)

            IF @vData IS NULL
            BEGIN
                SELECT 1 AS Success, N'' AS Data, N'No hay un evento de contingencia abierto.' AS MensajeError
                RETURN
            END
        END
        ELSE
        BEGIN
            SELECT 1 AS Success, N'' AS Data, N'Opción no válida.' AS MensajeError
            RETURN
        END

        SELECT 0 AS Success, @vData AS Data, N'' AS MensajeError
    END TRY
    BEGIN CATCH
        SELECT ERROR_NUMBER() AS Success, N'' AS Data, ERROR_MESSAGE() AS MensajeError
    END CATCH
END
GO

-- GestorContingencia.ObtenerListaEventoContingencia and GestorSfe_EventoContingencias
-- (Sfe_EventoContingenciasManager.ObtenerContingenciaActiva): contingency events -> EventoContingenciaDto
-- (ListaEventoContingenciaDto has the same columns). @pBusqueda is the event code as text ('' or '0' =
-- any); @pActivo = 1 keeps the open events (Cerrado = 0) only.
--   1: the events, newest first.
--   2: the newest one (the event in force).
--   3: the event whose EventoContingenciaId is @pBusqueda.
CREATE PROCEDURE SOLTENIX.spSfe_EventoContingenciasConsultas
    @pOpciones int,
    @pBusqueda nvarchar(50),
    @pActivo bit
AS
BEGIN
    SET NOCOUNT ON;

    DECLARE @vCodigo int
    SET @vCodigo = CAST(ISNULL(NULLIF(LTRIM(RTRIM(@pBusqueda)), N''), N'0') AS int)

    IF @pOpciones = 2
        SELECT TOP 1 CodSucursal, EventoContingenciaId, CodigoEvento, CodigoCufd, FechaInicio,
               ISNULL(FechaFinal, CAST('19000101' AS datetime)) AS FechaFinal,
               ISNULL(FechaEmisionFactura, FechaInicio) AS FechaEmisionFactura,
               FechaRegistro, Cerrado, Cafc
        FROM SOLTENIX.Sfe_EventoContingencias
        WHERE (ISNULL(@pActivo, 0) = 0 OR Cerrado = 0)
          AND (@vCodigo = 0 OR CodigoEvento = @vCodigo)
        ORDER BY FechaInicio DESC, EventoContingenciaId DESC
    ELSE
        SELECT CodSucursal, EventoContingenciaId, CodigoEvento, CodigoCufd, FechaInicio,
               ISNULL(FechaFinal, CAST('19000101' AS datetime)) AS FechaFinal,
               ISNULL(FechaEmisionFactura, FechaInicio) AS FechaEmisionFactura,
               FechaRegistro, Cerrado, Cafc
        FROM SOLTENIX.Sfe_EventoContingencias
        WHERE (ISNULL(@pActivo, 0) = 0 OR Cerrado = 0)
          AND ((@pOpciones = 3 AND EventoContingenciaId = @vCodigo)
               OR (@pOpciones = 1 AND (@vCodigo = 0 OR CodigoEvento = @vCodigo)))
        ORDER BY FechaInicio DESC, EventoContingenciaId DESC
END
GO

-- ---------------------------------------------------------------------------
-- Bank (BCP) QR payments. PagosQRManager keeps the QRs in the central catalog and reads the bank
-- settings and business codes from the local one.

-- GestorPagosQR.spPagosQrBcpConsultas -> ResultadoDto whose Data is one JSON object, or NULL when
-- nothing matches (the manager then answers null):
--   1: @pBusqueda = service code ("BCPQR") -> EmpresaServiciosWebApiDto.
--   2: @pBusqueda = CodSucursal -> ListaBusinessCodeBcpDto (company NIT and name, bank business code,
--      branch name).
--   3: @pBusqueda = 'CodSucursal|IdQr' -> VerificaPagoQrDto (state, expiry, amount and the invoice the QR
--      paid, IdFactur 0 while unpaid).
CREATE PROCEDURE SOLTENIX.spPagosQrBcpConsultas
    @pOpciones int,
    @pBusqueda nvarchar(200)
AS
BEGIN
    SET NOCOUNT ON;

    DECLARE @vData nvarchar(max), @vCodSucursal nvarchar(2), @vId nvarchar(50), @vPos int

    BEGIN TRY
        IF @pOpciones = 1
            SET @vData = (SELECT AppUserId, UserName, Password, UrlDominio, CertificadoPfx, PasswordCertificado, CuentaEmpresa,
                                 BusinessCode, PublicToken
                          FROM SOLTENIX.EmpresaServiciosWebApi
                          WHERE CodigoServicio = @pBusqueda AND Activo = 1
                          FOR JSON PATH, WITHOUT_ARRAY_WRAPPER)
        ELSE IF @pOpciones = 2
            SET @vData = (SELECT TOP 1 B.Nit, B.CodSucursal, B.BusinessCode, E.Nombre AS NombreEmpresa, S.NombreSucursal
                          FROM SOLTENIX.BusinessCodeBcp B
                          LEFT JOIN SOLTENIX.Empresas E ON E.Nit = B.Nit
                          LEFT JOIN SOLTENIX.Sucursales S ON S.CodSucursal = B.CodSucursal
                          WHERE B.CodSucursal = @pBusqueda AND B.Activo = 1
                          FOR JSON PATH, WITHOUT_ARRAY_WRAPPER)
        ELSE IF @pOpciones = 3
        BEGIN
            SET @vPos = CHARINDEX(N'|', ISNULL(@pBusqueda, N''))
            IF @vPos > 0
            BEGIN
                SET @vCodSucursal = LEFT(@pBusqueda, @vPos - 1)
                SET @vId = SUBSTRING(@pBusqueda, @vPos + 1, 50)
                SET @vData = (SELECT Id, CodSucursal, Status, Description, ExpirationDate, QrImage, Monto, IdFactur, Factura
                              FROM SOLTENIX.PagosQrBcp
                              WHERE CodSucursal = @vCodSucursal AND Id = @vId
                              FOR JSON PATH, WITHOUT_ARRAY_WRAPPER)
            END
        END
        ELSE
        BEGIN
            SELECT 1 AS Success, CAST(NULL AS nvarchar(max)) AS Data, N'Opción no válida.' AS MensajeError
            RETURN
        END

        SELECT 0 AS Success, @vData AS Data, N'' AS MensajeError
    END TRY
    BEGIN CATCH
        SELECT ERROR_NUMBER() AS Success, CAST(NULL AS nvarchar(max)) AS Data, ERROR_MESSAGE() AS MensajeError
    END CATCH
END
GO

-- GestorPagosQR.spPagosQrBcpInsertUpdate, inside the manager's transaction: @pEntidad is a QrResponseDto.
--   1: a QR the bank has just generated (inserted, or refreshed when already known), unpaid.
--   2: its state as the bank reports it (status, description, expiry, operation, receiver); inserted
--      when the QR is not on record yet.
--   3: (local catalog) a new correlation id for the bank request: Data = QrResponseDto JSON whose Id is
--      the branch code followed by the NumeroDocumento counter 'CORRELATIVO QR' (created at 0 if missing).
--   4: (TipoQrEnum.QR_CON_FORMA_PAGO) ties the QR to the invoice it paid (IdFactur, Factura, cashier).
--   5: the state of a QR typed by its id, only when it is on record (an unknown id stays unknown, so
--      the lookup that follows reports it).
-- Empty fields of the DTO leave the stored value as it was. -> ResultadoDto, Data = QR id.
CREATE PROCEDURE SOLTENIX.spPagosQrBcpInsertUpdate
    @pEntidad nvarchar(max),
    @pOpciones int
AS
BEGIN
    SET NOCOUNT ON;

    DECLARE @vId nvarchar(50), @vQrImage nvarchar(max), @vExpirationDate nvarchar(30), @vStatus nvarchar(5)
    DECLARE @vDescription nvarchar(500), @vOperationNumber bigint, @vReceiverAccount nvarchar(50), @vReceiverName nvarchar(200)
    DECLARE @vReceiverDocument nvarchar(50), @vCodSucursal nvarchar(2), @vCajero nvarchar(20), @vIdFactur int, @vFactura int
    DECLARE @vMonto decimal(18,2), @vCorrelativo int, @vData nvarchar(max), @vExiste bit

    BEGIN TRY
        SELECT @vId = Id, @vQrImage = QrImage, @vExpirationDate = ExpirationDate, @vStatus = Status, @vDescription = Description,
               @vOperationNumber = OperationNumber, @vReceiverAccount = ReceiverAccount, @vReceiverName = ReceiverName,
               @vReceiverDocument = ReceiverDocument, @vCodSucursal = CodSucursal, @vCajero = Cajero, @vIdFactur = IdFactur,
               @vFactura = Factura, @vMonto = Monto
        FROM OPENJSON(@pEntidad)
        WITH (Id nvarchar(50), QrImage nvarchar(max), ExpirationDate nvarchar(30), Status nvarchar(5), Description nvarchar(500),
              OperationNumber bigint, ReceiverAccount nvarchar(50), ReceiverName nvarchar(200), ReceiverDocument nvarchar(50),
              CodSucursal nvarchar(2), Cajero nvarchar(20), IdFactur int, Factura int, Monto decimal(18,2))

        SET @vExiste = 0
        IF EXISTS (SELECT 1 FROM SOLTENIX.PagosQrBcp WHERE CodSucursal = @vCodSucursal AND Id = @vId)
            SET @vExiste = 1

        IF @pOpciones = 3
        BEGIN
            IF NOT EXISTS (SELECT 1 FROM SOLTENIX.NumeroDocumento WHERE Variable = 'CORRELATIVO QR')
                INSERT INTO SOLTENIX.NumeroDocumento (Variable, Actual, Descripcion)
                VALUES ('CORRELATIVO QR', 0, N'Correlativo de las solicitudes de QR al banco')

            UPDATE SOLTENIX.NumeroDocumento SET Actual = Actual + 1 WHERE Variable = 'CORRELATIVO QR'
            SELECT @vCorrelativo = Actual FROM SOLTENIX.NumeroDocumento WHERE Variable = 'CORRELATIVO QR'

            SET @vId = ISNULL(@vCodSucursal, N'') + RIGHT(N'0000000' + CAST(@vCorrelativo AS nvarchar(10)), 7)
            SET @vData = (SELECT @vId AS Id, @vCodSucursal AS CodSucursal FOR JSON PATH, WITHOUT_ARRAY_WRAPPER)
        END
        ELSE IF @pOpciones IN (1, 2, 5)
        BEGIN
            IF ISNULL(@vId, N'') = N''
            BEGIN
                SELECT 1 AS Success, N'' AS Data, N'El QR no trae Id.' AS MensajeError
                RETURN
            END

            IF @vExiste = 1
                UPDATE SOLTENIX.PagosQrBcp
                SET QrImage = CASE WHEN ISNULL(@vQrImage, N'') = N'' THEN QrImage ELSE @vQrImage END,
                    ExpirationDate = CASE WHEN ISNULL(@vExpirationDate, N'') = N'' THEN ExpirationDate ELSE @vExpirationDate END,
                    Status = CASE WHEN ISNULL(@vStatus, N'') = N'' THEN Status ELSE @vStatus END,
                    Description = CASE WHEN ISNULL(@vDescription, N'') = N'' THEN Description ELSE @vDescription END,
                    OperationNumber = CASE WHEN ISNULL(@vOperationNumber, 0) = 0 THEN OperationNumber ELSE @vOperationNumber END,
                    ReceiverAccount = CASE WHEN ISNULL(@vReceiverAccount, N'') = N'' THEN ReceiverAccount ELSE @vReceiverAccount END,
                    ReceiverName = CASE WHEN ISNULL(@vReceiverName, N'') = N'' THEN ReceiverName ELSE @vReceiverName END,
                    ReceiverDocument = CASE WHEN ISNULL(@vReceiverDocument, N'') = N'' THEN ReceiverDocument ELSE @vReceiverDocument END,
                    Cajero = CASE WHEN ISNULL(@vCajero, N'') = N'' THEN Cajero ELSE @vCajero END,
                    Monto = CASE WHEN @pOpciones = 1 AND ISNULL(@vMonto, 0) <> 0 THEN @vMonto ELSE Monto END,
                    FechaModificacion = GETDATE()
                WHERE CodSucursal = @vCodSucursal AND Id = @vId
            ELSE IF @pOpciones IN (1, 2)
                INSERT INTO SOLTENIX.PagosQrBcp (CodSucursal, Id, QrImage, ExpirationDate, Status, Description, OperationNumber,
                       ReceiverAccount, ReceiverName, ReceiverDocument, Cajero, IdFactur, Factura, Monto, FechaRegistro, FechaModificacion)
                VALUES (@vCodSucursal, @vId, @vQrImage, @vExpirationDate, @vStatus, @vDescription, @vOperationNumber,
                       @vReceiverAccount, @vReceiverName, @vReceiverDocument, @vCajero, 0, 0, ISNULL(@vMonto, 0), GETDATE(), NULL)

            SET @vData = @vId
        END
        ELSE IF @pOpciones = 4
        BEGIN
            IF @vExiste = 0
            BEGIN
                SELECT 1 AS Success, N'' AS Data, N'No existe el QR ' + ISNULL(@vId, N'') + N' de la sucursal ' + ISNULL(@vCodSucursal, N'') + N'.' AS MensajeError
                RETURN
            END

            UPDATE SOLTENIX.PagosQrBcp
            SET IdFactur = ISNULL(@vIdFactur, 0), Factura = ISNULL(@vFactura, 0),
                Cajero = CASE WHEN ISNULL(@vCajero, N'') = N'' THEN Cajero ELSE @vCajero END,
                FechaModificacion = GETDATE()
            WHERE CodSucursal = @vCodSucursal AND Id = @vId

            SET @vData = @vId
        END
        ELSE
        BEGIN
            SELECT 1 AS Success, N'' AS Data, N'Opción no válida.' AS MensajeError
            RETURN
        END

        SELECT 0 AS Success, @vData AS Data, N'' AS MensajeError
    END TRY
    BEGIN CATCH
        SELECT ERROR_NUMBER() AS Success, N'' AS Data, ERROR_MESSAGE() AS MensajeError
    END CATCH
END
GO
