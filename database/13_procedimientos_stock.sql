-- Soltenix: stored procedures of products, supplies, recipes, stock balances, the kardex, the
-- stock-count and sales reports, and the kitchen screens.
--
-- Same conventions as 12_procedimientos_clientes_delivery.sql: parameters named and ordered as the
-- callers pass them; ResultadoDto rows (Success 0 = ok, else the error number and message); JSON
-- parameters parsed with OPENJSON as Newtonsoft writes the DTOs; result columns typed as the DTO
-- properties. Product and supply codes are hierarchical: a level-1 code (WN_NIVEL1 characters), then
-- WN_NIVEL2 and a third level of digits; the "Central" tables are the master catalog.
--
-- Stock movements of a supply in a branch, as the balance, the kardex and its drill-down count them:
--   in:  IngresoSalidasAlmacenDetalle (Ingreso = 1), confirmed PedidosCentral (CantidadRecibida),
--        confirmed transfers received (Recibido, else Cantidad)
--   out: IngresoSalidasAlmacenDetalle (Ingreso = 0), transfers sent, MaterialUsoProduccion (sales,
--        staff meals, quality control) and the open session's MaterialUsoProduccionTemporal
--   a processed daily count (ExistenciaDiaria, Procesado = 1) sets the balance to the verified count.

-- 2: next product code under a parent; @pBusqueda = '0<parent>|1<n1>|2<n2>|3<n3>', Data = the code
--    (a level-1 code is the next letter after the last one; "0" when the parent fits no level).
-- 3: parent products (codes of level 1 or 2); @pBusqueda = '<n1>|<n2>' -> List<CodProductoPadreDto>.
-- 4: products that can be sold (active, without children) -> List<ProductosBusquedaDto>.
-- Options 2 and 3 read the central catalog, option 4 the local one.
CREATE PROCEDURE SOLTENIX.spStockProductoConsultas
    @pOpciones int,
    @pActivo bit,
    @pBusqueda nvarchar(200)
AS
BEGIN
    SET NOCOUNT ON;

    DECLARE @vCodigo nvarchar(20);
    DECLARE @vNivel1 int;
    DECLARE @vNivel2 int;
    DECLARE @vNivel3 int;
    DECLARE @vResto nvarchar(210);
    DECLARE @vParte nvarchar(200);
    DECLARE @vPosicion int;
    DECLARE @vLargo int;
    DECLARE @vAncho int;
    DECLARE @vUltimo nvarchar(20);
    DECLARE @vNumero int;
    DECLARE @vNuevo nvarchar(20);
    DECLARE @vData nvarchar(max);

    BEGIN TRY
        IF @pOpciones = 2
        BEGIN
            SET @vCodigo = '';
            SET @vNivel1 = 0;
            SET @vNivel2 = 0;
            SET @vNivel3 = 0;
            SET @vResto = @pBusqueda + '|';
            WHILE CHARINDEX('|', @vResto) > 0
            BEGIN
                SET @vPosicion = CHARINDEX('|', @vResto);
                SET @vParte = LEFT(@vResto, @vPosicion - 1);
                SET @vResto = SUBSTRING(@vResto, @vPosicion + 1, 210);
                IF LEFT(@vParte, 1) = '0'
                    SET @vCodigo = LTRIM(RTRIM(SUBSTRING(@vParte, 2, 200)));
                ELSE IF LEFT(@vParte, 1) = '1'
                    SET @vNivel1 = CAST(SUBSTRING(@vParte, 2, 10) AS int);
                ELSE IF LEFT(@vParte, 1) = '2'
                    SET @vNivel2 = CAST(SUBSTRING(@vParte, 2, 10) AS int);
                ELSE IF LEFT(@vParte, 1) = '3'
                    SET @vNivel3 = CAST(SUBSTRING(@vParte, 2, 10) AS int);
            END

            IF @vCodigo = '0'
            BEGIN
                SELECT @vUltimo = MAX(CodProducto)
                FROM SOLTENIX.StockProductoCentral
                WHERE CodProductoPadre = '0';

                IF @vUltimo IS NULL
                    SET @vNuevo = 'A';
                ELSE
                    SET @vNuevo = LEFT(@vUltimo, LEN(@vUltimo) - 1) + CHAR(ASCII(RIGHT(@vUltimo, 1)) + 1);
            END
            ELSE
            BEGIN
                SET @vLargo = LEN(@vCodigo);
                SET @vAncho = CASE WHEN @vLargo = @vNivel1 THEN @vNivel2
                                   WHEN @vLargo = @vNivel1 + @vNivel2 THEN @vNivel3
                                   ELSE 0 END;

                IF @vAncho = 0
                    SET @vNuevo = '0';
                ELSE
                BEGIN
                    SELECT @vUltimo = MAX(CodProducto)
                    FROM SOLTENIX.StockProductoCentral
                    WHERE LEN(CodProducto) = @vLargo + @vAncho
                      AND LEFT(CodProducto, @vLargo) = @vCodigo;

                    SET @vNumero = ISNULL(CAST(RIGHT(@vUltimo, @vAncho) AS int), 0) + 1;
                    IF LEN(CAST(@vNumero AS nvarchar(10))) > @vAncho
                    BEGIN
                        SELECT 1 AS Success, CAST(NULL AS nvarchar(max)) AS Data,
                               CAST('No quedan códigos libres bajo ' + @vCodigo + '.' AS nvarchar(4000)) AS MensajeError;
                        RETURN;
                    END
                    SET @vNuevo = @vCodigo + RIGHT(REPLICATE('0', @vAncho) + CAST(@vNumero AS nvarchar(10)), @vAncho);
                END
            END

            SELECT 0 AS Success, CAST(@vNuevo AS nvarchar(max)) AS Data, CAST(NULL AS nvarchar(4000)) AS MensajeError;
            RETURN;
        END

        IF @pOpciones = 3
        BEGIN
            SET @vPosicion = CHARINDEX('|', @pBusqueda);
            SET @vNivel1 = CAST(LEFT(@pBusqueda, @vPosicion - 1) AS int);
            SET @vNivel2 = CAST(SUBSTRING(@pBusqueda, @vPosicion + 1, 10) AS int);

            SET @vData = (SELECT P.CodProducto
                          FROM SOLTENIX.StockProductoCentral P
                          WHERE LEN(P.CodProducto) IN (@vNivel1, @vNivel1 + @vNivel2)
                            AND (@pActivo = 0 OR P.Activo = 1)
                          ORDER BY P.CodProducto
                          FOR JSON PATH);

            SELECT 0 AS Success, ISNULL(@vData, N'[]') AS Data, CAST(NULL AS nvarchar(4000)) AS MensajeError;
            RETURN;
        END

        IF @pOpciones = 4
        BEGIN
            SET @vData = (SELECT P.CodProducto,
                                 U.DescripcionUnidad AS Unidad,
                                 P.Articulo AS Descripcion,
                                 ISNULL(P.Precio, 0) AS Precio
                          FROM SOLTENIX.StockProducto P
                          LEFT JOIN SOLTENIX.Unidades U ON U.CodUnidad = P.CodUnidad
                          WHERE (@pActivo = 0 OR P.Activo = 1)
                            AND NOT EXISTS (SELECT 1 FROM SOLTENIX.StockProducto H WHERE H.CodProductoPadre = P.CodProducto)
                          ORDER BY P.Articulo, P.CodProducto
                          FOR JSON PATH);

            SELECT 0 AS Success, ISNULL(@vData, N'[]') AS Data, CAST(NULL AS nvarchar(4000)) AS MensajeError;
            RETURN;
        END

        SELECT 1 AS Success, CAST(NULL AS nvarchar(max)) AS Data,
               CAST('Opción no válida: ' + CAST(@pOpciones AS nvarchar(10)) AS nvarchar(4000)) AS MensajeError;
    END TRY
    BEGIN CATCH
        SELECT ERROR_NUMBER() AS Success, CAST(NULL AS nvarchar(max)) AS Data, CAST(ERROR_MESSAGE() AS nvarchar(4000)) AS MensajeError;
    END CATCH
END
GO

-- Saves a product of the central catalog (JSON StockProductoDto): updates it when the code exists,
-- inserts it otherwise.
CREATE PROCEDURE SOLTENIX.spStockProductoInsertUpdate
    @pEntidad nvarchar(max),
    @pOpciones int
AS
BEGIN
    SET NOCOUNT ON;

    DECLARE @vCodProducto nvarchar(20);
    DECLARE @vCodProductoPadre nvarchar(20);
    DECLARE @vActivo bit;
    DECLARE @vArticulo nvarchar(100);
    DECLARE @vPrecio decimal(18,2);
    DECLARE @vCodUnidad nvarchar(20);
    DECLARE @vCodSap nvarchar(20);
    DECLARE @vCantidadReferencia int;
    DECLARE @vExtra bit;
    DECLARE @vRefrigerio bit;

    BEGIN TRY
        SELECT @vCodProducto = LTRIM(RTRIM(CodProducto)), @vCodProductoPadre = LTRIM(RTRIM(CodProductoPadre)),
               @vActivo = ISNULL(Activo, 1), @vArticulo = Articulo, @vPrecio = Precio,
               @vCodUnidad = CodUnidad, @vCodSap = CodSap, @vCantidadReferencia = CantidadReferencia,
               @vExtra = ISNULL(Extra, 0), @vRefrigerio = Refrigerio
        FROM OPENJSON(@pEntidad)
        WITH (CodProducto nvarchar(20) '$.CodProducto', CodProductoPadre nvarchar(20) '$.CodProductoPadre',
              Activo bit '$.Activo', Articulo nvarchar(100) '$.Articulo', Precio decimal(18,2) '$.Precio',
              CodSap nvarchar(20) '$.CodSap', CantidadReferencia int '$.CantidadReferencia', Extra bit '$.Extra',
              Refrigerio bit '$.Refrigerio', CodUnidad nvarchar(20) '$.CodUnidad');

        IF ISNULL(@vCodProducto, '') = ''
        BEGIN
            SELECT 1 AS Success, CAST(NULL AS nvarchar(max)) AS Data,
                   CAST('El código del producto es obligatorio.' AS nvarchar(4000)) AS MensajeError;
            RETURN;
        END

        IF EXISTS (SELECT 1 FROM SOLTENIX.StockProductoCentral WHERE CodProducto = @vCodProducto)
        BEGIN
            UPDATE SOLTENIX.StockProductoCentral
               SET CodProductoPadre = @vCodProductoPadre, Activo = @vActivo, Articulo = @vArticulo,
                   Precio = @vPrecio, CodUnidad = @vCodUnidad, CodSap = @vCodSap,
                   CantidadReferencia = @vCantidadReferencia, Extra = @vExtra, Refrigerio = @vRefrigerio
             WHERE CodProducto = @vCodProducto;
        END
        ELSE
        BEGIN
            INSERT INTO SOLTENIX.StockProductoCentral
                (CodProducto, CodProductoPadre, Activo, Articulo, Precio, CodUnidad, CodSap, CantidadReferencia, Extra, Refrigerio)
            VALUES (@vCodProducto, @vCodProductoPadre, @vActivo, @vArticulo, @vPrecio, @vCodUnidad, @vCodSap,
                    @vCantidadReferencia, @vExtra, @vRefrigerio);
        END

        SELECT 0 AS Success, CAST(@vCodProducto AS nvarchar(max)) AS Data, CAST(NULL AS nvarchar(4000)) AS MensajeError;
    END TRY
    BEGIN CATCH
        SELECT ERROR_NUMBER() AS Success, CAST(NULL AS nvarchar(max)) AS Data, CAST(ERROR_MESSAGE() AS nvarchar(4000)) AS MensajeError;
    END CATCH
END
GO

-- 2: next supply code under a parent of the central catalog; @pBusqueda =
-- '0<parent>|1<n1>|2<n2>|3<n3>', Data = the code (supply codes are digits; "0" when the parent fits
-- no level).
CREATE PROCEDURE SOLTENIX.spStockInsumoConsultas
    @pOpciones int,
    @pActivo bit,
    @pBusqueda nvarchar(200)
AS
BEGIN
    SET NOCOUNT ON;

    DECLARE @vCodigo nvarchar(20);
    DECLARE @vNivel1 int;
    DECLARE @vNivel2 int;
    DECLARE @vNivel3 int;
    DECLARE @vResto nvarchar(210);
    DECLARE @vParte nvarchar(200);
    DECLARE @vPosicion int;
    DECLARE @vLargo int;
    DECLARE @vAncho int;
    DECLARE @vUltimo nvarchar(20);
    DECLARE @vNumero int;
    DECLARE @vNuevo nvarchar(20);

    BEGIN TRY
        IF @pOpciones <> 2
        BEGIN
            SELECT 1 AS Success, CAST(NULL AS nvarchar(max)) AS Data,
                   CAST('Opción no válida: ' + CAST(@pOpciones AS nvarchar(10)) AS nvarchar(4000)) AS MensajeError;
            RETURN;
        END

        SET @vCodigo = '';
        SET @vNivel1 = 0;
        SET @vNivel2 = 0;
        SET @vNivel3 = 0;
        SET @vResto = @pBusqueda + '|';
        WHILE CHARINDEX('|', @vResto) > 0
        BEGIN
            SET @vPosicion = CHARINDEX('|', @vResto);
            SET @vParte = LEFT(@vResto, @vPosicion - 1);
            SET @vResto = SUBSTRING(@vResto, @vPosicion + 1, 210);
            IF LEFT(@vParte, 1) = '0'
                SET @vCodigo = LTRIM(RTRIM(SUBSTRING(@vParte, 2, 200)));
            ELSE IF LEFT(@vParte, 1) = '1'
                SET @vNivel1 = CAST(SUBSTRING(@vParte, 2, 10) AS int);
            ELSE IF LEFT(@vParte, 1) = '2'
                SET @vNivel2 = CAST(SUBSTRING(@vParte, 2, 10) AS int);
            ELSE IF LEFT(@vParte, 1) = '3'
                SET @vNivel3 = CAST(SUBSTRING(@vParte, 2, 10) AS int);
        END

        IF @vCodigo = '0'
        BEGIN
            -- Level-1 groups: the next number, @vNivel1 digits wide.
            SELECT @vUltimo = MAX(CodInsumo)
            FROM SOLTENIX.StockInsumoCentral
            WHERE CodInsumoPadre = '0'
              AND LEN(CodInsumo) = @vNivel1;

            SET @vCodigo = '';
            SET @vLargo = 0;
            SET @vAncho = @vNivel1;
        END
        ELSE
        BEGIN
            SET @vLargo = LEN(@vCodigo);
            SET @vAncho = CASE WHEN @vLargo = @vNivel1 THEN @vNivel2
                               WHEN @vLargo = @vNivel1 + @vNivel2 THEN @vNivel3
                               ELSE 0 END;

            IF @vAncho > 0
                SELECT @vUltimo = MAX(CodInsumo)
                FROM SOLTENIX.StockInsumoCentral
                WHERE LEN(CodInsumo) = @vLargo + @vAncho
                  AND LEFT(CodInsumo, @vLargo) = @vCodigo;
        END

        IF @vAncho = 0
            SET @vNuevo = '0';
        ELSE
        BEGIN
            SET @vNumero = ISNULL(CAST(RIGHT(@vUltimo, @vAncho) AS int), 0) + 1;
            IF LEN(CAST(@vNumero AS nvarchar(10))) > @vAncho
            BEGIN
                SELECT 1 AS Success, CAST(NULL AS nvarchar(max)) AS Data,
                       CAST('No quedan códigos libres en este nivel.' AS nvarchar(4000)) AS MensajeError;
                RETURN;
            END
            SET @vNuevo = @vCodigo + RIGHT(REPLICATE('0', @vAncho) + CAST(@vNumero AS nvarchar(10)), @vAncho);
        END

        SELECT 0 AS Success, CAST(@vNuevo AS nvarchar(max)) AS Data, CAST(NULL AS nvarchar(4000)) AS MensajeError;
    END TRY
    BEGIN CATCH
        SELECT ERROR_NUMBER() AS Success, CAST(NULL AS nvarchar(max)) AS Data, CAST(ERROR_MESSAGE() AS nvarchar(4000)) AS MensajeError;
    END CATCH
END
GO

-- Saves a supply of the central catalog (JSON StockInsumoDto): updates it when the code exists,
-- inserts it otherwise; a new supply gets a zero balance in every active branch that has none.
CREATE PROCEDURE SOLTENIX.spStockInsumoInsertUpdate
    @pEntidad nvarchar(max),
    @pOpciones int
AS
BEGIN
    SET NOCOUNT ON;

    DECLARE @vCodInsumo nvarchar(20);
    DECLARE @vCodInsumoPadre nvarchar(20);
    DECLARE @vArticulo nvarchar(100);
    DECLARE @vActivo bit;
    DECLARE @vEquivalencia decimal(18,4);
    DECLARE @vCodUnidad nvarchar(20);
    DECLARE @vCodUnidad2 nvarchar(20);
    DECLARE @vCodSap nvarchar(20);
    DECLARE @vCodProveedor nvarchar(20);

    BEGIN TRY
        SELECT @vCodInsumo = LTRIM(RTRIM(CodInsumo)), @vCodInsumoPadre = LTRIM(RTRIM(CodInsumoPadre)),
               @vArticulo = Articulo, @vActivo = Activo, @vEquivalencia = Equivalencia, @vCodUnidad = CodUnidad,
               @vCodUnidad2 = CodUnidad2, @vCodSap = CodSap, @vCodProveedor = CodProveedor
        FROM OPENJSON(@pEntidad)
        WITH (CodInsumo nvarchar(20) '$.CodInsumo', CodInsumoPadre nvarchar(20) '$.CodInsumoPadre',
              Articulo nvarchar(100) '$.Articulo', Activo bit '$.Activo', Equivalencia decimal(18,4) '$.Equivalencia',
              CodUnidad nvarchar(20) '$.CodUnidad', CodUnidad2 nvarchar(20) '$.CodUnidad2', CodSap nvarchar(20) '$.CodSap',
              CodProveedor nvarchar(20) '$.CodProveedor');

        IF ISNULL(@vCodInsumo, '') = ''
        BEGIN
            SELECT 1 AS Success, CAST(NULL AS nvarchar(max)) AS Data,
                   CAST('El código del insumo es obligatorio.' AS nvarchar(4000)) AS MensajeError;
            RETURN;
        END

        BEGIN TRANSACTION;

        IF EXISTS (SELECT 1 FROM SOLTENIX.StockInsumoCentral WHERE CodInsumo = @vCodInsumo)
        BEGIN
            UPDATE SOLTENIX.StockInsumoCentral
               SET CodInsumoPadre = @vCodInsumoPadre, Articulo = @vArticulo, Activo = @vActivo,
                   Equivalencia = @vEquivalencia, CodUnidad = @vCodUnidad, CodUnidad2 = @vCodUnidad2,
                   CodSap = @vCodSap, CodProveedor = @vCodProveedor
             WHERE CodInsumo = @vCodInsumo;
        END
        ELSE
        BEGIN
            INSERT INTO SOLTENIX.StockInsumoCentral
                (CodInsumo, CodInsumoPadre, Articulo, Activo, Equivalencia, CodUnidad, CodUnidad2, CodSap, CodProveedor)
            VALUES (@vCodInsumo, @vCodInsumoPadre, @vArticulo, @vActivo, @vEquivalencia, @vCodUnidad, @vCodUnidad2,
                    @vCodSap, @vCodProveedor);

            INSERT INTO SOLTENIX.StockInsumoSaldoActual (CodSucursal, Cantidad, CodInsumo, StockMinimo, StockMaximo)
            SELECT S.CodSucursal, 0, @vCodInsumo, 0, 0
            FROM SOLTENIX.Sucursales S
            WHERE ISNULL(S.Activo, 1) = 1
              AND NOT EXISTS (SELECT 1 FROM SOLTENIX.StockInsumoSaldoActual A
                              WHERE A.CodSucursal = S.CodSucursal AND A.CodInsumo = @vCodInsumo);
        END

        COMMIT TRANSACTION;

        SELECT 0 AS Success, CAST(@vCodInsumo AS nvarchar(max)) AS Data, CAST(NULL AS nvarchar(4000)) AS MensajeError;
    END TRY
    BEGIN CATCH
        IF @@TRANCOUNT > 0
            ROLLBACK TRANSACTION;
        SELECT ERROR_NUMBER() AS Success, CAST(NULL AS nvarchar(max)) AS Data, CAST(ERROR_MESSAGE() AS nvarchar(4000)) AS MensajeError;
    END CATCH
END
GO

-- Recipes of the central catalog (RecetasDetalleCentral).
--   1: inserts the lines (JSON List<RecetasDetalleDto>)
--   2: replaces the recipe of each product in the list; the old lines go to RecetasHistorialCentral
--   3: deletes the recipe of the product whose code is @pEntidad (plain text, not JSON); the old
--      lines go to the history too
CREATE PROCEDURE SOLTENIX.spRecetasDetalleInsertUpdate
    @pEntidad nvarchar(max),
    @pOpciones int
AS
BEGIN
    SET NOCOUNT ON;

    DECLARE @vFecha datetime;
    DECLARE @Receta TABLE (CodProducto nvarchar(20), CodInsumo nvarchar(20), Cantidad decimal(18,4), CodUsuario nvarchar(20));

    BEGIN TRY
        SET @vFecha = GETDATE();

        IF @pOpciones IN (1, 2)
            INSERT INTO @Receta (CodProducto, CodInsumo, Cantidad, CodUsuario)
            SELECT LTRIM(RTRIM(CodProducto)), LTRIM(RTRIM(CodInsumo)), ISNULL(Cantidad, 0), CodUsuario
            FROM OPENJSON(@pEntidad)
            WITH (CodProducto nvarchar(20) '$.CodProducto', CodInsumo nvarchar(20) '$.CodInsumo',
                  Cantidad decimal(18,4) '$.Cantidad', CodUsuario nvarchar(20) '$.CodUsuario');
        ELSE IF @pOpciones <> 3
        BEGIN
            SELECT 1 AS Success, CAST(NULL AS nvarchar(max)) AS Data,
                   CAST('Opción no válida: ' + CAST(@pOpciones AS nvarchar(10)) AS nvarchar(4000)) AS MensajeError;
            RETURN;
        END

        BEGIN TRANSACTION;

        IF @pOpciones IN (2, 3)
        BEGIN
            INSERT INTO SOLTENIX.RecetasHistorialCentral (Fecha, CodProducto, CodInsumo, Cantidad, CodUsuario)
            SELECT @vFecha, R.CodProducto, R.CodInsumo, R.Cantidad, R.CodUsuario
            FROM SOLTENIX.RecetasDetalleCentral R
            WHERE (@pOpciones = 3 AND R.CodProducto = @pEntidad)
               OR (@pOpciones = 2 AND R.CodProducto IN (SELECT CodProducto FROM @Receta));

            DELETE FROM SOLTENIX.RecetasDetalleCentral
            WHERE (@pOpciones = 3 AND CodProducto = @pEntidad)
               OR (@pOpciones = 2 AND CodProducto IN (SELECT CodProducto FROM @Receta));
        END

        IF @pOpciones IN (1, 2)
            INSERT INTO SOLTENIX.RecetasDetalleCentral (CodProducto, CodInsumo, Cantidad, CodUsuario)
            SELECT CodProducto, CodInsumo, Cantidad, CodUsuario FROM @Receta;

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

-- 1: whether the product @pBusqueda has a recipe in the central catalog: Success 0 and Data = the
-- number of lines when it has one, Success 1 when it has none.
CREATE PROCEDURE SOLTENIX.spRecetasDetalleConsultas
    @pOpciones int,
    @pActivo bit,
    @pBusqueda nvarchar(200)
AS
BEGIN
    SET NOCOUNT ON;

    DECLARE @vLineas int;

    BEGIN TRY
        IF @pOpciones <> 1
        BEGIN
            SELECT 1 AS Success, CAST(NULL AS nvarchar(max)) AS Data,
                   CAST('Opción no válida: ' + CAST(@pOpciones AS nvarchar(10)) AS nvarchar(4000)) AS MensajeError;
            RETURN;
        END

        SELECT @vLineas = COUNT(*) FROM SOLTENIX.RecetasDetalleCentral WHERE CodProducto = @pBusqueda;

        IF @vLineas = 0
            SELECT 1 AS Success, CAST('0' AS nvarchar(max)) AS Data,
                   CAST('El producto no tiene receta.' AS nvarchar(4000)) AS MensajeError;
        ELSE
            SELECT 0 AS Success, CAST(@vLineas AS nvarchar(max)) AS Data, CAST(NULL AS nvarchar(4000)) AS MensajeError;
    END TRY
    BEGIN CATCH
        SELECT ERROR_NUMBER() AS Success, CAST(NULL AS nvarchar(max)) AS Data, CAST(ERROR_MESSAGE() AS nvarchar(4000)) AS MensajeError;
    END CATCH
END
GO

-- Promotion units of a saved invoice (e.g. drive-in passes). @pEntidad is the invoice as printed
-- (the JSON of the InsertFacturDto rows, one per line); each line of a product in
-- ProductosPromocionOnline counts its quantity times the product's promotion units. Data is one
-- ProductosOnlineCantidadPromocionDto (a one-element list) with the invoice's data and the total.
CREATE PROCEDURE SOLTENIX.spProductosOnlineCantidadPromocion
    @pEntidad nvarchar(max)
AS
BEGIN
    SET NOCOUNT ON;

    DECLARE @Lineas TABLE (NumAutorizacion nvarchar(50), Factura int, Nombre nvarchar(100), CodProducto nvarchar(20), Cantidad decimal(18,4));
    DECLARE @vCantidad int;
    DECLARE @vData nvarchar(max);

    BEGIN TRY
        INSERT INTO @Lineas (NumAutorizacion, Factura, Nombre, CodProducto, Cantidad)
        SELECT NumAutorizacion, Factura, Nombre, CodProducto, ISNULL(Cantidad, 0)
        FROM OPENJSON(@pEntidad)
        WITH (NumAutorizacion nvarchar(50) '$.NumAutorizacion', Factura int '$.Factura', Nombre nvarchar(100) '$.Nombre',
              CodProducto nvarchar(20) '$.CodProducto', Cantidad decimal(18,4) '$.Cantidad');

        SELECT @vCantidad = CAST(ISNULL(SUM(L.Cantidad * P.Cantidad), 0) AS int)
        FROM @Lineas L
        INNER JOIN SOLTENIX.ProductosPromocionOnline P ON P.CodProducto = L.CodProducto
        WHERE P.Activo = 1;

        SET @vData = (SELECT TOP 1 L.NumAutorizacion, L.Factura, L.Nombre, @vCantidad AS Cantidad
                      FROM @Lineas L
                      FOR JSON PATH);

        IF @vData IS NULL
            SELECT 1 AS Success, CAST(N'[]' AS nvarchar(max)) AS Data,
                   CAST('La factura no tiene líneas.' AS nvarchar(4000)) AS MensajeError;
        ELSE
            SELECT 0 AS Success, @vData AS Data, CAST(NULL AS nvarchar(4000)) AS MensajeError;
    END TRY
    BEGIN CATCH
        SELECT ERROR_NUMBER() AS Success, CAST(NULL AS nvarchar(max)) AS Data, CAST(ERROR_MESSAGE() AS nvarchar(4000)) AS MensajeError;
    END CATCH
END
GO

-- Products counted by online promotions (JSON List<ProductosPromocionOnlineDto>).
-- 1: saves every product (updates the existing ones, inserts the others); 2: updates existing ones only.
CREATE PROCEDURE SOLTENIX.spInsertUpdateProductosPromocionOnline
    @nvcEntidad nvarchar(max),
    @intOpciones int
AS
BEGIN
    SET NOCOUNT ON;

    DECLARE @Productos TABLE (CodProducto nvarchar(20), Cantidad int, Activo bit, FechaRegistro datetime2);

    BEGIN TRY
        IF @intOpciones NOT IN (1, 2)
        BEGIN
            SELECT 1 AS Success, CAST(NULL AS nvarchar(max)) AS Data,
                   CAST('Opción no válida: ' + CAST(@intOpciones AS nvarchar(10)) AS nvarchar(4000)) AS MensajeError;
            RETURN;
        END

        INSERT INTO @Productos (CodProducto, Cantidad, Activo, FechaRegistro)
        SELECT LTRIM(RTRIM(CodProducto)), ISNULL(Cantidad, 0), ISNULL(Activo, 1),
               CASE WHEN FechaRegistro IS NULL OR FechaRegistro < '17530101' THEN GETDATE() ELSE FechaRegistro END
        FROM OPENJSON(@nvcEntidad)
        WITH (CodProducto nvarchar(20) '$.CodProducto', Cantidad int '$.Cantidad', Activo bit '$.Activo',
              FechaRegistro datetime2 '$.FechaRegistro');

        BEGIN TRANSACTION;

        UPDATE P
           SET P.Cantidad = J.Cantidad, P.Activo = J.Activo, P.FechaRegistro = J.FechaRegistro
        FROM SOLTENIX.ProductosPromocionOnline P
        INNER JOIN @Productos J ON J.CodProducto = P.CodProducto;

        IF @intOpciones = 1
            INSERT INTO SOLTENIX.ProductosPromocionOnline (CodProducto, Cantidad, Activo, FechaRegistro)
            SELECT J.CodProducto, J.Cantidad, J.Activo, J.FechaRegistro
            FROM @Productos J
            WHERE NOT EXISTS (SELECT 1 FROM SOLTENIX.ProductosPromocionOnline P WHERE P.CodProducto = J.CodProducto);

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

-- Recalculates the balance of one supply in every branch that has a balance row: the verified
-- quantity of its last processed daily count (0 without one) plus the movements of the days after
-- it (see the header). Returns one bit: 1 = done, 0 = failed.
CREATE PROCEDURE SOLTENIX.spRecalculoSaldosStock
    @Insumo nvarchar(20)
AS
BEGIN
    SET NOCOUNT ON;

    DECLARE @Sucursales TABLE (Id int IDENTITY(1,1), CodSucursal nvarchar(2));
    DECLARE @vId int;
    DECLARE @vMaxId int;
    DECLARE @vCodSucursal nvarchar(2);
    DECLARE @vFechaConteo datetime;
    DECLARE @vDesde datetime;
    DECLARE @vSaldo decimal(18,4);

    BEGIN TRY
        INSERT INTO @Sucursales (CodSucursal)
        SELECT CodSucursal
        FROM SOLTENIX.StockInsumoSaldoActual
        WHERE CodInsumo = @Insumo
        ORDER BY CodSucursal;

        SET @vId = 1;
        SELECT @vMaxId = COUNT(*) FROM @Sucursales;

        BEGIN TRANSACTION;

        WHILE @vId <= @vMaxId
        BEGIN
            SELECT @vCodSucursal = CodSucursal FROM @Sucursales WHERE Id = @vId;

            SET @vSaldo = 0;
            SET @vFechaConteo = NULL;
            SELECT @vFechaConteo = MAX(Fecha)
            FROM SOLTENIX.ExistenciaDiaria
            WHERE CodSucursal = @vCodSucursal
              AND CodInsumo = @Insumo
              AND Procesado = 1;

            IF @vFechaConteo IS NULL
                SET @vDesde = '19000101';
            ELSE
            BEGIN
                SELECT TOP 1 @vSaldo = ISNULL(CantVerificada, InventarioFinal)
                FROM SOLTENIX.ExistenciaDiaria
                WHERE CodSucursal = @vCodSucursal
                  AND CodInsumo = @Insumo
                  AND Procesado = 1
                  AND Fecha = @vFechaConteo;
                SET @vDesde = DATEADD(day, 1, CAST(CAST(@vFechaConteo AS date) AS datetime));
            END

            SET @vSaldo = @vSaldo
                + ISNULL((SELECT SUM(D.Cantidad) FROM SOLTENIX.IngresoSalidasAlmacenDetalle D
                          WHERE D.CodSucursal = @vCodSucursal AND D.CodInsumo = @Insumo AND D.Ingreso = 1
                            AND D.Fecha >= @vDesde), 0)
                - ISNULL((SELECT SUM(D.Cantidad) FROM SOLTENIX.IngresoSalidasAlmacenDetalle D
                          WHERE D.CodSucursal = @vCodSucursal AND D.CodInsumo = @Insumo AND D.Ingreso = 0
                            AND D.Fecha >= @vDesde), 0)
                + ISNULL((SELECT SUM(D.CantidadRecibida) FROM SOLTENIX.PedidosCentralDetalle D
                          INNER JOIN SOLTENIX.PedidosCentral P ON P.CodSucursal = D.CodSucursal AND P.NumPedido = D.NumPedido
                          WHERE P.CodSucursal = @vCodSucursal AND D.CodInsumo = @Insumo AND P.Confirmado = 1
                            AND ISNULL(P.FechaConfirmada, P.Fecha) >= @vDesde), 0)
                + ISNULL((SELECT SUM(ISNULL(D.Recibido, D.Cantidad)) FROM SOLTENIX.TransferenciaSucursalDetalle D
                          INNER JOIN SOLTENIX.TransferenciaSucursal T
                                  ON T.NumOperacionTransferencia = D.NumOperacionTransferencia AND T.SucSale = D.SucSale
                          WHERE T.SucRecibe = @vCodSucursal AND D.CodInsumo = @Insumo AND T.Confirmado = 1
                            AND T.Fecha >= @vDesde), 0)
                - ISNULL((SELECT SUM(D.Cantidad) FROM SOLTENIX.TransferenciaSucursalDetalle D
                          INNER JOIN SOLTENIX.TransferenciaSucursal T
                                  ON T.NumOperacionTransferencia = D.NumOperacionTransferencia AND T.SucSale = D.SucSale
                          WHERE T.SucSale = @vCodSucursal AND D.CodInsumo = @Insumo
                            AND T.Fecha >= @vDesde), 0)
                - ISNULL((SELECT SUM(M.Cantidad) FROM SOLTENIX.MaterialUsoProduccion M
                          WHERE M.CodSucursal = @vCodSucursal AND M.CodInsumo = @Insumo
                            AND M.Fecha >= @vDesde), 0)
                - ISNULL((SELECT SUM(M.Cantidad) FROM SOLTENIX.MaterialUsoProduccionTemporal M
                          WHERE M.CodSucursal = @vCodSucursal AND M.CodInsumo = @Insumo), 0);

            UPDATE SOLTENIX.StockInsumoSaldoActual
               SET Cantidad = @vSaldo
             WHERE CodSucursal = @vCodSucursal
               AND CodInsumo = @Insumo;

            SET @vId = @vId + 1;
        END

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

-- Stock card of a supply in a branch between two dates (inclusive; any date text SQL Server reads,
-- e.g. yyyyMMdd): the opening balance, one row per kind of movement (TIPO + COD_MOTIVO: INGRESO and
-- SALIDA per warehouse reason, PEDIDO, TRASPASO RECIBIDO, TRASPASO ENVIADO, CONSUMO per production
-- type) with the running balance, and the closing balance (KardexDto).
CREATE PROCEDURE SOLTENIX.spKardexList
    @chrCOD_SUCURSAL nvarchar(2),
    @chrFECHAINI nvarchar(30),
    @chrFECHAFIN nvarchar(30),
    @vchCOD_INSUMO nvarchar(20)
AS
BEGIN
    SET NOCOUNT ON;

    DECLARE @vFechaIni datetime;
    DECLARE @vFechaFin datetime;
    DECLARE @vFechaConteo datetime;
    DECLARE @vDesde datetime;
    DECLARE @vSaldo decimal(18,4);
    DECLARE @vCodSap nvarchar(20);
    DECLARE @vId int;
    DECLARE @vMaxId int;

    DECLARE @Movimientos TABLE (Tipo nvarchar(20), CodMotivo nvarchar(20), Descripcion nvarchar(200), Fecha datetime,
                                Ingreso decimal(18,4), Salida decimal(18,4));
    DECLARE @Kardex TABLE (Numero int IDENTITY(1,1), Tipo nvarchar(20), CodMotivo nvarchar(20), Descripcion nvarchar(200),
                           Ingreso decimal(18,4), Salida decimal(18,4), Saldo decimal(18,4));

    SET @vFechaIni = CAST(CONVERT(date, @chrFECHAINI) AS datetime);
    SET @vFechaFin = DATEADD(day, 1, CAST(CONVERT(date, @chrFECHAFIN) AS datetime));
    SELECT @vCodSap = CodSap FROM SOLTENIX.StockInsumo WHERE CodInsumo = @vchCOD_INSUMO;

    -- Opening balance: the last processed count before the period, then the movements up to it.
    SET @vSaldo = 0;
    SELECT @vFechaConteo = MAX(Fecha)
    FROM SOLTENIX.ExistenciaDiaria
    WHERE CodSucursal = @chrCOD_SUCURSAL
      AND CodInsumo = @vchCOD_INSUMO
      AND Procesado = 1
      AND Fecha < @vFechaIni;

    IF @vFechaConteo IS NULL
        SET @vDesde = '19000101';
    ELSE
    BEGIN
        SELECT TOP 1 @vSaldo = ISNULL(CantVerificada, InventarioFinal)
        FROM SOLTENIX.ExistenciaDiaria
        WHERE CodSucursal = @chrCOD_SUCURSAL
          AND CodInsumo = @vchCOD_INSUMO
          AND Procesado = 1
          AND Fecha = @vFechaConteo;
        SET @vDesde = DATEADD(day, 1, CAST(CAST(@vFechaConteo AS date) AS datetime));
    END

    INSERT INTO @Movimientos (Tipo, CodMotivo, Descripcion, Fecha, Ingreso, Salida)
    SELECT CASE WHEN D.Ingreso = 1 THEN 'INGRESO' ELSE 'SALIDA' END,
           ISNULL(H.CodMotivo, ''),
           ISNULL(M.Descripcion, CASE WHEN D.Ingreso = 1 THEN 'INGRESO ALMACEN' ELSE 'SALIDA ALMACEN' END),
           D.Fecha,
           CASE WHEN D.Ingreso = 1 THEN D.Cantidad ELSE 0 END,
           CASE WHEN D.Ingreso = 1 THEN 0 ELSE D.Cantidad END
    FROM SOLTENIX.IngresoSalidasAlmacenDetalle D
    INNER JOIN SOLTENIX.IngresoSalidasAlmacen H
            ON H.CodSucursal = D.CodSucursal AND H.NroIngresoSalida = D.NroIngresoSalida AND H.Ingreso = D.Ingreso
    LEFT JOIN SOLTENIX.MotivoSalidaIngreso M ON M.CodMotivo = H.CodMotivo
    WHERE D.CodSucursal = @chrCOD_SUCURSAL
      AND D.CodInsumo = @vchCOD_INSUMO
      AND D.Fecha >= @vDesde
      AND D.Fecha < @vFechaFin;

    INSERT INTO @Movimientos (Tipo, CodMotivo, Descripcion, Fecha, Ingreso, Salida)
    SELECT 'PEDIDO', '', 'PEDIDOS CENTRAL', ISNULL(P.FechaConfirmada, P.Fecha), D.CantidadRecibida, 0
    FROM SOLTENIX.PedidosCentralDetalle D
    INNER JOIN SOLTENIX.PedidosCentral P ON P.CodSucursal = D.CodSucursal AND P.NumPedido = D.NumPedido
    WHERE P.CodSucursal = @chrCOD_SUCURSAL
      AND D.CodInsumo = @vchCOD_INSUMO
      AND P.Confirmado = 1
      AND ISNULL(P.FechaConfirmada, P.Fecha) >= @vDesde
      AND ISNULL(P.FechaConfirmada, P.Fecha) < @vFechaFin;

    INSERT INTO @Movimientos (Tipo, CodMotivo, Descripcion, Fecha, Ingreso, Salida)
    SELECT 'TRASPASO RECIBIDO', '', 'TRASPASOS RECIBIDOS', T.Fecha, ISNULL(D.Recibido, D.Cantidad), 0
    FROM SOLTENIX.TransferenciaSucursalDetalle D
    INNER JOIN SOLTENIX.TransferenciaSucursal T
            ON T.NumOperacionTransferencia = D.NumOperacionTransferencia AND T.SucSale = D.SucSale
    WHERE T.SucRecibe = @chrCOD_SUCURSAL
      AND D.CodInsumo = @vchCOD_INSUMO
      AND T.Confirmado = 1
      AND T.Fecha >= @vDesde
      AND T.Fecha < @vFechaFin;

    INSERT INTO @Movimientos (Tipo, CodMotivo, Descripcion, Fecha, Ingreso, Salida)
    SELECT 'TRASPASO ENVIADO', '', 'TRASPASOS ENVIADOS', T.Fecha, 0, D.Cantidad
    FROM SOLTENIX.TransferenciaSucursalDetalle D
    INNER JOIN SOLTENIX.TransferenciaSucursal T
            ON T.NumOperacionTransferencia = D.NumOperacionTransferencia AND T.SucSale = D.SucSale
    WHERE T.SucSale = @chrCOD_SUCURSAL
      AND D.CodInsumo = @vchCOD_INSUMO
      AND T.Fecha >= @vDesde
      AND T.Fecha < @vFechaFin;

    INSERT INTO @Movimientos (Tipo, CodMotivo, Descripcion, Fecha, Ingreso, Salida)
    SELECT 'CONSUMO', M.CodTipoProduccion, ISNULL(TP.Descripcion, 'CONSUMO ' + M.CodTipoProduccion), M.Fecha, 0, M.Cantidad
    FROM SOLTENIX.MaterialUsoProduccion M
    LEFT JOIN SOLTENIX.TipoProduccion TP ON TP.CodTipoProduccion = M.CodTipoProduccion
    WHERE M.CodSucursal = @chrCOD_SUCURSAL
      AND M.CodInsumo = @vchCOD_INSUMO
      AND M.Fecha >= @vDesde
      AND M.Fecha < @vFechaFin;

    -- The open cashier session has not been closed into MaterialUsoProduccion yet.
    INSERT INTO @Movimientos (Tipo, CodMotivo, Descripcion, Fecha, Ingreso, Salida)
    SELECT 'CONSUMO', M.CodTipoProduccion, ISNULL(TP.Descripcion, 'CONSUMO ' + M.CodTipoProduccion),
           ISNULL(F.Fecha, GETDATE()), 0, M.Cantidad
    FROM SOLTENIX.MaterialUsoProduccionTemporal M
    LEFT JOIN SOLTENIX.FacturTemp F ON F.CodSucursal = M.CodSucursal AND F.IdFactur = M.IdFactur
    LEFT JOIN SOLTENIX.TipoProduccion TP ON TP.CodTipoProduccion = M.CodTipoProduccion
    WHERE M.CodSucursal = @chrCOD_SUCURSAL
      AND M.CodInsumo = @vchCOD_INSUMO
      AND ISNULL(F.Fecha, GETDATE()) >= @vDesde
      AND ISNULL(F.Fecha, GETDATE()) < @vFechaFin;

    SELECT @vSaldo = @vSaldo + ISNULL(SUM(Ingreso), 0) - ISNULL(SUM(Salida), 0)
    FROM @Movimientos
    WHERE Fecha < @vFechaIni;

    INSERT INTO @Kardex (Tipo, CodMotivo, Descripcion, Ingreso, Salida, Saldo)
    VALUES ('SALDO INICIAL', '', 'SALDO INICIAL', NULL, NULL, @vSaldo);

    INSERT INTO @Kardex (Tipo, CodMotivo, Descripcion, Ingreso, Salida, Saldo)
    SELECT Tipo, CodMotivo, MAX(Descripcion), SUM(Ingreso), SUM(Salida), 0
    FROM @Movimientos
    WHERE Fecha >= @vFechaIni
    GROUP BY Tipo, CodMotivo
    ORDER BY CASE Tipo WHEN 'INGRESO' THEN 1 WHEN 'PEDIDO' THEN 2 WHEN 'TRASPASO RECIBIDO' THEN 3
                       WHEN 'SALIDA' THEN 4 WHEN 'TRASPASO ENVIADO' THEN 5 ELSE 6 END,
             CodMotivo;

    SET @vId = 2;
    SELECT @vMaxId = MAX(Numero) FROM @Kardex;
    WHILE @vId <= @vMaxId
    BEGIN
        SELECT @vSaldo = @vSaldo + ISNULL(Ingreso, 0) - ISNULL(Salida, 0) FROM @Kardex WHERE Numero = @vId;
        UPDATE @Kardex SET Saldo = @vSaldo WHERE Numero = @vId;
        SET @vId = @vId + 1;
    END

    INSERT INTO @Kardex (Tipo, CodMotivo, Descripcion, Ingreso, Salida, Saldo)
    SELECT 'SALDO FINAL', '', 'SALDO FINAL', ISNULL(SUM(Ingreso), 0), ISNULL(SUM(Salida), 0), @vSaldo
    FROM @Kardex
    WHERE Numero > 1;

    SELECT K.Numero AS NUMERO,
           K.Tipo AS TIPO,
           K.CodMotivo AS COD_MOTIVO,
           K.Descripcion AS DESCRIPCION,
           K.Ingreso AS INGRESO,
           K.Salida AS SALIDA,
           K.Saldo AS SALDO,
           @vCodSap AS COD_SAP
    FROM @Kardex K
    ORDER BY K.Numero;
END
GO

-- The documents behind one kardex row (@chrTIPO and @chrCOD_MOTIVO as spKardexList gives them; an
-- empty motive takes every motive of that kind) between two dates (KardexProfundidadDto).
CREATE PROCEDURE SOLTENIX.spProfundidadKardexList
    @chrTIPO nvarchar(20),
    @chrCOD_SUCURSAL nvarchar(2),
    @chrFECHAINI nvarchar(30),
    @chrFECHAFIN nvarchar(30),
    @vchCOD_INSUMO nvarchar(20),
    @chrCOD_MOTIVO nvarchar(20)
AS
BEGIN
    SET NOCOUNT ON;

    DECLARE @vFechaIni datetime;
    DECLARE @vFechaFin datetime;
    DECLARE @vUnidad nvarchar(200);

    SET @vFechaIni = CAST(CONVERT(date, @chrFECHAINI) AS datetime);
    SET @vFechaFin = DATEADD(day, 1, CAST(CONVERT(date, @chrFECHAFIN) AS datetime));
    SET @chrCOD_MOTIVO = ISNULL(LTRIM(RTRIM(@chrCOD_MOTIVO)), '');
    SET @chrTIPO = LTRIM(RTRIM(@chrTIPO));

    SELECT @vUnidad = U.DescripcionUnidad
    FROM SOLTENIX.StockInsumo I
    LEFT JOIN SOLTENIX.Unidades U ON U.CodUnidad = I.CodUnidad
    WHERE I.CodInsumo = @vchCOD_INSUMO;

    IF @chrTIPO IN ('INGRESO', 'SALIDA')
    BEGIN
        SELECT CAST(H.NroIngresoSalida AS nvarchar(20)) AS CODIGO,
               ISNULL(M.Descripcion, '') AS DESCRIPCION,
               D.Cantidad AS CANTIDAD,
               @vUnidad AS UMEDIDA,
               CONVERT(nvarchar(10), D.Fecha, 103) AS FECHA,
               CONVERT(nvarchar(5), D.Fecha, 108) AS HORA,
               H.CodUsuario AS USUARIO,
               H.Referencia AS REFERENCIA
        FROM SOLTENIX.IngresoSalidasAlmacenDetalle D
        INNER JOIN SOLTENIX.IngresoSalidasAlmacen H
                ON H.CodSucursal = D.CodSucursal AND H.NroIngresoSalida = D.NroIngresoSalida AND H.Ingreso = D.Ingreso
        LEFT JOIN SOLTENIX.MotivoSalidaIngreso M ON M.CodMotivo = H.CodMotivo
        WHERE D.CodSucursal = @chrCOD_SUCURSAL
          AND D.CodInsumo = @vchCOD_INSUMO
          AND D.Ingreso = CASE WHEN @chrTIPO = 'INGRESO' THEN 1 ELSE 0 END
          AND D.Fecha >= @vFechaIni
          AND D.Fecha < @vFechaFin
          AND (@chrCOD_MOTIVO = '' OR ISNULL(H.CodMotivo, '') = @chrCOD_MOTIVO)
        ORDER BY D.Fecha, H.NroIngresoSalida;
        RETURN;
    END

    IF @chrTIPO = 'PEDIDO'
    BEGIN
        SELECT CAST(P.NumPedido AS nvarchar(20)) AS CODIGO,
               'PEDIDO CENTRAL' AS DESCRIPCION,
               D.CantidadRecibida AS CANTIDAD,
               @vUnidad AS UMEDIDA,
               CONVERT(nvarchar(10), ISNULL(P.FechaConfirmada, P.Fecha), 103) AS FECHA,
               CONVERT(nvarchar(5), ISNULL(P.FechaConfirmada, P.Fecha), 108) AS HORA,
               P.CodUsuario AS USUARIO,
               P.Referencia AS REFERENCIA
        FROM SOLTENIX.PedidosCentralDetalle D
        INNER JOIN SOLTENIX.PedidosCentral P ON P.CodSucursal = D.CodSucursal AND P.NumPedido = D.NumPedido
        WHERE P.CodSucursal = @chrCOD_SUCURSAL
          AND D.CodInsumo = @vchCOD_INSUMO
          AND P.Confirmado = 1
          AND ISNULL(P.FechaConfirmada, P.Fecha) >= @vFechaIni
          AND ISNULL(P.FechaConfirmada, P.Fecha) < @vFechaFin
        ORDER BY ISNULL(P.FechaConfirmada, P.Fecha), P.NumPedido;
        RETURN;
    END

    IF @chrTIPO = 'TRASPASO RECIBIDO'
    BEGIN
        SELECT CAST(T.NumOperacionTransferencia AS nvarchar(20)) AS CODIGO,
               'DE ' + ISNULL(S.NombreSucursal, T.SucSale) AS DESCRIPCION,
               ISNULL(D.Recibido, D.Cantidad) AS CANTIDAD,
               @vUnidad AS UMEDIDA,
               CONVERT(nvarchar(10), T.Fecha, 103) AS FECHA,
               CONVERT(nvarchar(5), T.Fecha, 108) AS HORA,
               T.CodUsuarioRecibe AS USUARIO,
               T.Referencia AS REFERENCIA
        FROM SOLTENIX.TransferenciaSucursalDetalle D
        INNER JOIN SOLTENIX.TransferenciaSucursal T
                ON T.NumOperacionTransferencia = D.NumOperacionTransferencia AND T.SucSale = D.SucSale
        LEFT JOIN SOLTENIX.Sucursales S ON S.CodSucursal = T.SucSale
        WHERE T.SucRecibe = @chrCOD_SUCURSAL
          AND D.CodInsumo = @vchCOD_INSUMO
          AND T.Confirmado = 1
          AND T.Fecha >= @vFechaIni
          AND T.Fecha < @vFechaFin
        ORDER BY T.Fecha, T.NumOperacionTransferencia;
        RETURN;
    END

    IF @chrTIPO = 'TRASPASO ENVIADO'
    BEGIN
        SELECT CAST(T.NumOperacionTransferencia AS nvarchar(20)) AS CODIGO,
               'A ' + ISNULL(S.NombreSucursal, ISNULL(T.SucRecibe, '')) AS DESCRIPCION,
               D.Cantidad AS CANTIDAD,
               @vUnidad AS UMEDIDA,
               CONVERT(nvarchar(10), T.Fecha, 103) AS FECHA,
               CONVERT(nvarchar(5), T.Fecha, 108) AS HORA,
               T.CodUsuarioSale AS USUARIO,
               T.Referencia AS REFERENCIA
        FROM SOLTENIX.TransferenciaSucursalDetalle D
        INNER JOIN SOLTENIX.TransferenciaSucursal T
                ON T.NumOperacionTransferencia = D.NumOperacionTransferencia AND T.SucSale = D.SucSale
        LEFT JOIN SOLTENIX.Sucursales S ON S.CodSucursal = T.SucRecibe
        WHERE T.SucSale = @chrCOD_SUCURSAL
          AND D.CodInsumo = @vchCOD_INSUMO
          AND T.Fecha >= @vFechaIni
          AND T.Fecha < @vFechaFin
        ORDER BY T.Fecha, T.NumOperacionTransferencia;
        RETURN;
    END

    -- CONSUMO: per invoice (or staff meal / quality control number) and product.
    SELECT CODIGO, DESCRIPCION, CANTIDAD, UMEDIDA, FECHA, HORA, USUARIO, REFERENCIA
    FROM (SELECT CAST(M.IdFactur AS nvarchar(20)) AS CODIGO,
                 ISNULL(P.Articulo, M.CodProducto) AS DESCRIPCION,
                 SUM(M.Cantidad) AS CANTIDAD,
                 @vUnidad AS UMEDIDA,
                 CONVERT(nvarchar(10), M.Fecha, 103) AS FECHA,
                 CONVERT(nvarchar(5), M.Fecha, 108) AS HORA,
                 MAX(F.CodUsuario) AS USUARIO,
                 M.CodProducto AS REFERENCIA,
                 M.Fecha AS FechaOrden
          FROM SOLTENIX.MaterialUsoProduccion M
          LEFT JOIN SOLTENIX.StockProducto P ON P.CodProducto = M.CodProducto
          LEFT JOIN SOLTENIX.Factur F ON F.CodSucursal = M.CodSucursal AND F.IdFactur = M.IdFactur
          WHERE M.CodSucursal = @chrCOD_SUCURSAL
            AND M.CodInsumo = @vchCOD_INSUMO
            AND (@chrCOD_MOTIVO = '' OR M.CodTipoProduccion = @chrCOD_MOTIVO)
            AND M.Fecha >= @vFechaIni
            AND M.Fecha < @vFechaFin
          GROUP BY M.IdFactur, M.CodProducto, P.Articulo, M.Fecha
          UNION ALL
          SELECT CAST(M.IdFactur AS nvarchar(20)),
                 ISNULL(P.Articulo, M.CodProducto),
                 SUM(M.Cantidad),
                 @vUnidad,
                 CONVERT(nvarchar(10), ISNULL(F.Fecha, GETDATE()), 103),
                 CONVERT(nvarchar(5), ISNULL(F.Fecha, GETDATE()), 108),
                 MAX(F.CodUsuario),
                 M.CodProducto,
                 ISNULL(F.Fecha, GETDATE())
          FROM SOLTENIX.MaterialUsoProduccionTemporal M
          LEFT JOIN SOLTENIX.StockProducto P ON P.CodProducto = M.CodProducto
          LEFT JOIN SOLTENIX.FacturTemp F ON F.CodSucursal = M.CodSucursal AND F.IdFactur = M.IdFactur
          WHERE M.CodSucursal = @chrCOD_SUCURSAL
            AND M.CodInsumo = @vchCOD_INSUMO
            AND (@chrCOD_MOTIVO = '' OR M.CodTipoProduccion = @chrCOD_MOTIVO)
            AND ISNULL(F.Fecha, GETDATE()) >= @vFechaIni
            AND ISNULL(F.Fecha, GETDATE()) < @vFechaFin
          GROUP BY M.IdFactur, M.CodProducto, P.Articulo, F.Fecha) C
    ORDER BY C.FechaOrden, C.CODIGO;
END
GO

-- Stock-count report of a branch and template (ExistenciaDiariaReporteDto). @MES 0 = the day
-- @FECHA ('yyyyMMdd'); otherwise month @MES of @FECHA's year, one row per supply: the first day's
-- opening, the sums of the month, the last day's count. Diferencia2 = verified count - counted stock.
CREATE PROCEDURE SOLTENIX.spReporteExistencias
    @CodPlantilla nvarchar(20),
    @MES int,
    @CodSucursal nvarchar(2),
    @FECHA nvarchar(8)
AS
BEGIN
    SET NOCOUNT ON;

    DECLARE @vFecha datetime;
    DECLARE @Mes TABLE (CodPlantilla nvarchar(20), CodInsumo nvarchar(20), FechaPrimera datetime, FechaUltima datetime,
                        CantIngreso decimal(18,4), CantTraspaso decimal(18,4), CantDesperdiciada decimal(18,4),
                        CantRefrigerio decimal(18,4), CantControlCalidad decimal(18,4), Uso decimal(18,4),
                        Ventas decimal(18,4), Diferencia decimal(18,4));

    SET @vFecha = CONVERT(datetime, @FECHA, 112);
    SET @CodPlantilla = ISNULL(@CodPlantilla, '');

    IF ISNULL(@MES, 0) = 0
    BEGIN
        SELECT E.CodInsumo,
               I.Articulo,
               U.DescripcionUnidad AS Unidad,
               E.Inicial,
               E.CantIngreso,
               E.CantTraspaso,
               E.CantDesperdiciada,
               E.CantRefrigerio,
               E.CantControlCalidad,
               E.InventarioFinal,
               E.Uso,
               E.Ventas,
               E.Diferencia,
               E.CantVerificada,
               CASE WHEN E.CantVerificada IS NULL THEN NULL ELSE E.CantVerificada - E.InventarioFinal END AS Diferencia2,
               E.Observaciones,
               F.Articulo AS Familia
        FROM SOLTENIX.ExistenciaDiaria E
        LEFT JOIN SOLTENIX.StockInsumo I ON I.CodInsumo = E.CodInsumo
        LEFT JOIN SOLTENIX.Unidades U ON U.CodUnidad = I.CodUnidad
        LEFT JOIN SOLTENIX.StockInsumo F ON F.CodInsumo = I.CodInsumoPadre
        WHERE E.CodSucursal = @CodSucursal
          AND (@CodPlantilla = '' OR E.CodPlantilla = @CodPlantilla)
          AND E.Fecha >= @vFecha
          AND E.Fecha < DATEADD(day, 1, @vFecha)
        ORDER BY F.Articulo, I.Articulo, E.CodInsumo;
        RETURN;
    END

    INSERT INTO @Mes (CodPlantilla, CodInsumo, FechaPrimera, FechaUltima, CantIngreso, CantTraspaso, CantDesperdiciada,
                      CantRefrigerio, CantControlCalidad, Uso, Ventas, Diferencia)
    SELECT E.CodPlantilla, E.CodInsumo, MIN(E.Fecha), MAX(E.Fecha), SUM(E.CantIngreso), SUM(E.CantTraspaso),
           SUM(E.CantDesperdiciada), SUM(E.CantRefrigerio), SUM(E.CantControlCalidad), SUM(E.Uso), SUM(E.Ventas),
           SUM(E.Diferencia)
    FROM SOLTENIX.ExistenciaDiaria E
    WHERE E.CodSucursal = @CodSucursal
      AND (@CodPlantilla = '' OR E.CodPlantilla = @CodPlantilla)
      AND MONTH(E.Fecha) = @MES
      AND YEAR(E.Fecha) = YEAR(@vFecha)
    GROUP BY E.CodPlantilla, E.CodInsumo;

    SELECT M.CodInsumo,
           I.Articulo,
           U.DescripcionUnidad AS Unidad,
           ISNULL(P.Inicial, 0) AS Inicial,
           M.CantIngreso,
           M.CantTraspaso,
           M.CantDesperdiciada,
           M.CantRefrigerio,
           M.CantControlCalidad,
           ISNULL(L.InventarioFinal, 0) AS InventarioFinal,
           ISNULL(M.Uso, 0) AS Uso,
           ISNULL(M.Ventas, 0) AS Ventas,
           ISNULL(M.Diferencia, 0) AS Diferencia,
           L.CantVerificada,
           CASE WHEN L.CantVerificada IS NULL THEN NULL ELSE L.CantVerificada - L.InventarioFinal END AS Diferencia2,
           L.Observaciones,
           F.Articulo AS Familia
    FROM @Mes M
    LEFT JOIN SOLTENIX.ExistenciaDiaria P
           ON P.CodSucursal = @CodSucursal AND P.CodPlantilla = M.CodPlantilla AND P.CodInsumo = M.CodInsumo
          AND P.Fecha = M.FechaPrimera
    LEFT JOIN SOLTENIX.ExistenciaDiaria L
           ON L.CodSucursal = @CodSucursal AND L.CodPlantilla = M.CodPlantilla AND L.CodInsumo = M.CodInsumo
          AND L.Fecha = M.FechaUltima
    LEFT JOIN SOLTENIX.StockInsumo I ON I.CodInsumo = M.CodInsumo
    LEFT JOIN SOLTENIX.Unidades U ON U.CodUnidad = I.CodUnidad
    LEFT JOIN SOLTENIX.StockInsumo F ON F.CodInsumo = I.CodInsumoPadre
    ORDER BY F.Articulo, I.Articulo, M.CodInsumo;
END
GO

-- The same report for dates before 2021-11-30, when counts were not verified: CantVerificada and
-- Diferencia2 come back empty.
CREATE PROCEDURE SOLTENIX.spReporteExistenciasANTERIOR
    @CodPlantilla nvarchar(20),
    @MES int,
    @CodSucursal nvarchar(2),
    @FECHA nvarchar(8)
AS
BEGIN
    SET NOCOUNT ON;

    DECLARE @vFecha datetime;
    DECLARE @Mes TABLE (CodPlantilla nvarchar(20), CodInsumo nvarchar(20), FechaPrimera datetime, FechaUltima datetime,
                        CantIngreso decimal(18,4), CantTraspaso decimal(18,4), CantDesperdiciada decimal(18,4),
                        CantRefrigerio decimal(18,4), CantControlCalidad decimal(18,4), Uso decimal(18,4),
                        Ventas decimal(18,4), Diferencia decimal(18,4));

    SET @vFecha = CONVERT(datetime, @FECHA, 112);
    SET @CodPlantilla = ISNULL(@CodPlantilla, '');

    IF ISNULL(@MES, 0) = 0
    BEGIN
        SELECT E.CodInsumo,
               I.Articulo,
               U.DescripcionUnidad AS Unidad,
               E.Inicial,
               E.CantIngreso,
               E.CantTraspaso,
               E.CantDesperdiciada,
               E.CantRefrigerio,
               E.CantControlCalidad,
               E.InventarioFinal,
               E.Uso,
               E.Ventas,
               E.Diferencia,
               CAST(NULL AS decimal(18,4)) AS CantVerificada,
               CAST(NULL AS decimal(18,4)) AS Diferencia2,
               E.Observaciones,
               F.Articulo AS Familia
        FROM SOLTENIX.ExistenciaDiaria E
        LEFT JOIN SOLTENIX.StockInsumo I ON I.CodInsumo = E.CodInsumo
        LEFT JOIN SOLTENIX.Unidades U ON U.CodUnidad = I.CodUnidad
        LEFT JOIN SOLTENIX.StockInsumo F ON F.CodInsumo = I.CodInsumoPadre
        WHERE E.CodSucursal = @CodSucursal
          AND (@CodPlantilla = '' OR E.CodPlantilla = @CodPlantilla)
          AND E.Fecha >= @vFecha
          AND E.Fecha < DATEADD(day, 1, @vFecha)
        ORDER BY F.Articulo, I.Articulo, E.CodInsumo;
        RETURN;
    END

    INSERT INTO @Mes (CodPlantilla, CodInsumo, FechaPrimera, FechaUltima, CantIngreso, CantTraspaso, CantDesperdiciada,
                      CantRefrigerio, CantControlCalidad, Uso, Ventas, Diferencia)
    SELECT E.CodPlantilla, E.CodInsumo, MIN(E.Fecha), MAX(E.Fecha), SUM(E.CantIngreso), SUM(E.CantTraspaso),
           SUM(E.CantDesperdiciada), SUM(E.CantRefrigerio), SUM(E.CantControlCalidad), SUM(E.Uso), SUM(E.Ventas),
           SUM(E.Diferencia)
    FROM SOLTENIX.ExistenciaDiaria E
    WHERE E.CodSucursal = @CodSucursal
      AND (@CodPlantilla = '' OR E.CodPlantilla = @CodPlantilla)
      AND MONTH(E.Fecha) = @MES
      AND YEAR(E.Fecha) = YEAR(@vFecha)
    GROUP BY E.CodPlantilla, E.CodInsumo;

    SELECT M.CodInsumo,
           I.Articulo,
           U.DescripcionUnidad AS Unidad,
           ISNULL(P.Inicial, 0) AS Inicial,
           M.CantIngreso,
           M.CantTraspaso,
           M.CantDesperdiciada,
           M.CantRefrigerio,
           M.CantControlCalidad,
           ISNULL(L.InventarioFinal, 0) AS InventarioFinal,
           ISNULL(M.Uso, 0) AS Uso,
           ISNULL(M.Ventas, 0) AS Ventas,
           ISNULL(M.Diferencia, 0) AS Diferencia,
           CAST(NULL AS decimal(18,4)) AS CantVerificada,
           CAST(NULL AS decimal(18,4)) AS Diferencia2,
           L.Observaciones,
           F.Articulo AS Familia
    FROM @Mes M
    LEFT JOIN SOLTENIX.ExistenciaDiaria P
           ON P.CodSucursal = @CodSucursal AND P.CodPlantilla = M.CodPlantilla AND P.CodInsumo = M.CodInsumo
          AND P.Fecha = M.FechaPrimera
    LEFT JOIN SOLTENIX.ExistenciaDiaria L
           ON L.CodSucursal = @CodSucursal AND L.CodPlantilla = M.CodPlantilla AND L.CodInsumo = M.CodInsumo
          AND L.Fecha = M.FechaUltima
    LEFT JOIN SOLTENIX.StockInsumo I ON I.CodInsumo = M.CodInsumo
    LEFT JOIN SOLTENIX.Unidades U ON U.CodUnidad = I.CodUnidad
    LEFT JOIN SOLTENIX.StockInsumo F ON F.CodInsumo = I.CodInsumoPadre
    ORDER BY F.Articulo, I.Articulo, M.CodInsumo;
END
GO

-- Quantity sold per product between two dates (inclusive) with one column per branch code 00-20,
-- voided invoices ('A') left out; DESCRIPCION is the product group, ARTICULO the product. An empty
-- @chrCodProductoPadre takes every group.
CREATE PROCEDURE SOLTENIX.spReporteProductosVendidos
    @chrFECHAINI nvarchar(30),
    @chrFECHAFIN nvarchar(30),
    @chrCodProductoPadre nvarchar(20)
AS
BEGIN
    SET NOCOUNT ON;

    DECLARE @vFechaIni datetime;
    DECLARE @vFechaFin datetime;

    SET @vFechaIni = CAST(CONVERT(date, @chrFECHAINI) AS datetime);
    SET @vFechaFin = DATEADD(day, 1, CAST(CONVERT(date, @chrFECHAFIN) AS datetime));
    SET @chrCodProductoPadre = ISNULL(LTRIM(RTRIM(@chrCodProductoPadre)), '');

    SELECT ISNULL(G.Articulo, '') AS DESCRIPCION,
           P.Articulo AS ARTICULO,
           SUM(CASE WHEN F.CodSucursal = '00' THEN D.Cantidad END) AS SUC_00,
           SUM(CASE WHEN F.CodSucursal = '01' THEN D.Cantidad END) AS SUC_01,
           SUM(CASE WHEN F.CodSucursal = '02' THEN D.Cantidad END) AS SUC_02,
           SUM(CASE WHEN F.CodSucursal = '03' THEN D.Cantidad END) AS SUC_03,
           SUM(CASE WHEN F.CodSucursal = '04' THEN D.Cantidad END) AS SUC_04,
           SUM(CASE WHEN F.CodSucursal = '05' THEN D.Cantidad END) AS SUC_05,
           SUM(CASE WHEN F.CodSucursal = '06' THEN D.Cantidad END) AS SUC_06,
           SUM(CASE WHEN F.CodSucursal = '07' THEN D.Cantidad END) AS SUC_07,
           SUM(CASE WHEN F.CodSucursal = '08' THEN D.Cantidad END) AS SUC_08,
           SUM(CASE WHEN F.CodSucursal = '09' THEN D.Cantidad END) AS SUC_09,
           SUM(CASE WHEN F.CodSucursal = '10' THEN D.Cantidad END) AS SUC_10,
           SUM(CASE WHEN F.CodSucursal = '11' THEN D.Cantidad END) AS SUC_11,
           SUM(CASE WHEN F.CodSucursal = '12' THEN D.Cantidad END) AS SUC_12,
           SUM(CASE WHEN F.CodSucursal = '13' THEN D.Cantidad END) AS SUC_13,
           SUM(CASE WHEN F.CodSucursal = '14' THEN D.Cantidad END) AS SUC_14,
           SUM(CASE WHEN F.CodSucursal = '15' THEN D.Cantidad END) AS SUC_15,
           SUM(CASE WHEN F.CodSucursal = '16' THEN D.Cantidad END) AS SUC_16,
           SUM(CASE WHEN F.CodSucursal = '17' THEN D.Cantidad END) AS SUC_17,
           SUM(CASE WHEN F.CodSucursal = '18' THEN D.Cantidad END) AS SUC_18,
           SUM(CASE WHEN F.CodSucursal = '19' THEN D.Cantidad END) AS SUC_19,
           SUM(CASE WHEN F.CodSucursal = '20' THEN D.Cantidad END) AS SUC_20
    FROM SOLTENIX.FacturDetalle D
    INNER JOIN SOLTENIX.Factur F ON F.CodSucursal = D.CodSucursal AND F.IdFactur = D.IdFactur
    INNER JOIN SOLTENIX.StockProducto P ON P.CodProducto = D.CodProducto
    LEFT JOIN SOLTENIX.StockProducto G ON G.CodProducto = P.CodProductoPadre
    WHERE F.Fecha >= @vFechaIni
      AND F.Fecha < @vFechaFin
      AND ISNULL(F.Estado, '') <> 'A'
      AND (@chrCodProductoPadre = '' OR P.CodProductoPadre = @chrCodProductoPadre)
    GROUP BY G.Articulo, P.Articulo
    ORDER BY G.Articulo, P.Articulo;
END
GO

-- Orders waiting on a kitchen screen, oldest first (ComandaPantallaDto).
CREATE PROCEDURE SOLTENIX.spObtieneComandasEnPantalla
    @pPantalla nvarchar(50)
AS
BEGIN
    SET NOCOUNT ON;

    SELECT C.Comanda,
           C.Cantidad,
           C.CodProducto,
           C.FechaHora,
           C.Texto,
           C.Entregado,
           C.CodPuntoDeVenta,
           ISNULL(C.Factura, 0) AS Factura,
           C.Delivery,
           C.FacturaAnulada,
           C.Pantalla
    FROM SOLTENIX.ComandasEnPantalla C
    WHERE C.Pantalla = @pPantalla
      AND C.Entregado = 0
    ORDER BY C.FechaHora, C.Comanda, C.ComandasEnPantallaId;
END
GO

-- Marks an order delivered on one screen (Entregado = 1, closing time now). @pfactura 0 matches the
-- order whatever its invoice. Success 1 when nothing was pending; Data = the lines closed.
CREATE PROCEDURE SOLTENIX.spModificaComandasenPantalla
    @pNumComanda int,
    @ppantalla nvarchar(50),
    @pfactura int
AS
BEGIN
    SET NOCOUNT ON;

    DECLARE @vFilas int;

    BEGIN TRY
        UPDATE SOLTENIX.ComandasEnPantalla
           SET Entregado = 1,
               FechaHoraCierre = GETDATE()
         WHERE Comanda = @pNumComanda
           AND Pantalla = @ppantalla
           AND (ISNULL(@pfactura, 0) = 0 OR ISNULL(Factura, 0) = @pfactura)
           AND Entregado = 0;

        SET @vFilas = @@ROWCOUNT;

        IF @vFilas = 0
            SELECT 1 AS Success, CAST('0' AS nvarchar(max)) AS Data,
                   CAST('La comanda ' + CAST(@pNumComanda AS nvarchar(20)) + ' no está pendiente en la pantalla.' AS nvarchar(4000)) AS MensajeError;
        ELSE
            SELECT 0 AS Success, CAST(@vFilas AS nvarchar(max)) AS Data, CAST(NULL AS nvarchar(4000)) AS MensajeError;
    END TRY
    BEGIN CATCH
        SELECT ERROR_NUMBER() AS Success, CAST(NULL AS nvarchar(max)) AS Data, CAST(ERROR_MESSAGE() AS nvarchar(4000)) AS MensajeError;
    END CATCH
END
GO

-- Purges the kitchen screens: delivered orders and orders of earlier days. Data = the lines removed.
CREATE PROCEDURE SOLTENIX.spEliminaComandasEnPantalla
AS
BEGIN
    SET NOCOUNT ON;

    DECLARE @vFilas int;

    BEGIN TRY
        DELETE FROM SOLTENIX.ComandasEnPantalla
        WHERE Entregado = 1
           OR FechaHora < CAST(CAST(GETDATE() AS date) AS datetime);

        SET @vFilas = @@ROWCOUNT;

        SELECT 0 AS Success, CAST(@vFilas AS nvarchar(max)) AS Data, CAST(NULL AS nvarchar(4000)) AS MensajeError;
    END TRY
    BEGIN CATCH
        SELECT ERROR_NUMBER() AS Success, CAST(NULL AS nvarchar(max)) AS Data, CAST(ERROR_MESSAGE() AS nvarchar(4000)) AS MensajeError;
    END CATCH
END
GO
