/*
 * Builds the data for the daily stock (existencia diaria) reports and their per-item
 * reconstructions. It sends raw T-SQL batches or procedure calls through the caller's Entity
 * Framework context and maps the returned columns onto report DTOs by name. The current
 * reconstructions read one supply item in one branch from the day after its latest processed
 * ExistenciaDiaria row through today. The Historial versions read the same sources over either an
 * inclusive day range or a whole month chosen by pMes. Two helpers return single boundary dates,
 * and one method picks between two stored procedures for the summary report. No state is kept
 * between calls: each method builds fresh parameters, runs its query once and returns the
 * materialized result.
 */
using System.Collections.Generic;
using Soltenix.Gestor.Interfaces;
using System;
using Soltenix.Comun;
using Dapper;
using System.Data.SqlClient;
using Soltenix.Poco.Entity_Manager;
using System.Linq;
using Soltenix.Poco.Modelos;

namespace Soltenix.Gestor.Negocio
{
    /// <summary>
    /// Holds no fields, so one instance can serve any number of calls, and each method works only
    /// on the EVNETECEntities context passed to it. The context is never created or disposed here,
    /// so its lifetime, connection and any surrounding transaction belong to the caller.
    /// </summary>
    public class GestorReportesExistenciaDiaria : IGestorReportesExistenciaDiaria
    {
        /// <summary>
        /// Retorna un listado para obtener las reconstrucciones de ingresos para conteo
        /// [SOLTENIX].[spObtenerReconstruccionIngresosConteo]
        /// </summary>
        /// <param name="pCodInsumo"></param>
        /// <param name="pCodSucursal"></param>
        /// <param name="contexto"></param>
        /// <returns></returns>
        public List<ObtenerReconstruccionIngresosConteoDto> ObtenerReconstruccionIngresosConteo(string pCodInsumo, string pCodSucursal,
            EVNETECEntities contexto)
        {
            // The batch first fixes the window start. MAX(FECHA)+1 on a datetime adds one day, so
            // if the latest processed ExistenciaDiaria row for this item and branch is dated day
            // N, movements from day N+1 through today are read. With no processed row MAX yields
            // NULL and NULL+1 stays NULL, so each source falls back to its own earliest qualifying
            // date, or to GETDATE() when it has none. Bounds are compared as CONVERT style 112
            // text (yyyymmdd), so BETWEEN is inclusive and ignores the time of day.
            var sql = $@"---- CALCULO DE FECHA DE INICIO
                                            DECLARE @FECHAINICIO DATETIME
                                            DECLARE @FECHA_INI_INGRESO DATETIME
                                            DECLARE @FECHA_INI_ORDEN DATETIME
                                            DECLARE @FECHA_INI_PEDIDO DATETIME
		
                                            SET @FECHAINICIO=(SELECT top 1 max(FECHA) + 1 FROM SOLTENIX.ExistenciaDiaria 
							                                            where CodInsumo = @CodInsumo
							                                            and CodSucursal = @CodSucursal 
							                                            AND PROCESADO=1)
                                            IF(@FECHAINICIO IS NOT NULL)--ENTONCES LA PLANTILLA EXISTE SE TOMA LA ULTIMA FECHA VERIFICADA
                                            BEGIN
		
	                                            SET @FECHA_INI_INGRESO = @FECHAINICIO
	                                            SET @FECHA_INI_ORDEN = @FECHAINICIO
	                                            SET @FECHA_INI_PEDIDO = @FECHAINICIO
										  
                                            END
                                            ELSE -- ENTONCES ESTA PLANTILLA NO EXISTE 
                                            BEGIN 
                                            --calculo de fecha sin plantilla(cualquier plantilla )
						
	                                            SET @FECHA_INI_INGRESO =(SELECT top 1 ISNULL(MIN(Fecha),GETDATE()) FROM SOLTENIX.IngresoSalidasAlmacen
							                                            WHERE CodSucursal = @CodSucursal AND CodInsumo = @CodInsumo  AND Ingreso = 1 )			
						
	                                            SET @FECHA_INI_PEDIDO =(SELECT  top 1 ISNULL(MIN(FechaConfirmada),GETDATE()) FROM SOLTENIX.PedidosCentral
							                                            WHERE CodSucursal = @CodSucursal AND CodInsumo = @CodInsumo AND Entregado = 1 )
							 
                                            END 
                                            ---- CALCULO DE FECHA DE INICIO						        
	
                                            SELECT 
	                                            ltrim(rtrim(PD.CodInsumo)) as 'Codigo',
	                                            ltrim(rtrim(I.ARTICULO)) as 'Articulo',
	                                            ltrim(rtrim(E.DescripcionUnidad)) as 'Unidad',
	                                            ltrim(rtrim(CAST(sum(PD.CantidadRecibida) AS VARCHAR(12)))) as 'Cantidad',
	                                            ltrim(rtrim(S.NombreSucursal)) as 'Sucursal',
	                                            ltrim(rtrim(CAST(P.FechaConfirmada AS VARCHAR(20)))) as 'Fecha',
	                                            ltrim(rtrim(L.CodUsuario + '-' + L.NOMBRE +' '+ L.PATERNO +' '+ L.MATERNO)) as 'Usuario',
	                                            'PEDIDOS CENTRAL' AS 'TipoIngreso',
	                                            case when P.ENTREGADO = 1 then 'Entregado' else 'No Entregado' end AS 'Estado'
	
	                                            FROM SOLTENIX.PedidosCentral P 
	                                            INNER JOIN SOLTENIX.PedidosCentralDetalle PD 
	                                            ON P.CodSucursal = PD.CodSucursal AND P.NumPedido = PD.NumPedido
	                                            LEFT JOIN SOLTENIX.StockInsumo I ON Pd.CodInsumo = I.CodInsumo 
	                                            LEFT JOIN SOLTENIX.Unidades E ON I.CodUnidad = E.CodUnidad
	                                            LEFT JOIN SOLTENIX.SUCURSALES S ON S.CodSucursal=P.CodSucursal
	                                            left join SOLTENIX.PERSONAL L ON P.CodUsuario=L.CodUsuario

	                                            WHERE  CONVERT (CHAR(8),P.FECHA,112) BETWEEN CONVERT(CHAR(8),(@FECHA_INI_PEDIDO),112) and CONVERT (CHAR(8),getdate(),112)
		                                              AND PD.CodInsumo = @CodInsumo
		                                              AND P.CONFIRMADO = 1
		                                              AND I.ACTIVO = 1
		                                              AND (@CodSucursal = P.CodSucursal)
	                                            GROUP BY PD.CodInsumo, I.ARTICULO, E.DescripcionUnidad, S.NombreSucursal, P.FechaConfirmada, 
		                                            L.CodUsuario, L.NOMBRE, L.PATERNO, L.MATERNO, P.ENTREGADO
	                                            union all
 
	                                            SELECT ltrim(rtrim(P.CodInsumo)) as 'Codigo',
	                                            ltrim(rtrim(I.ARTICULO)) as 'Articulo',
	                                            ltrim(rtrim(E.DescripcionUnidad)) as 'Unidad',
	                                            ltrim(rtrim(CAST(sum(P.CANTIDAD) AS VARCHAR(12)))) as 'Cantidad',
	                                            ltrim(rtrim(S.NombreSucursal)) as 'Sucursal',
	                                            ltrim(rtrim(CAST(P.FECHA AS VARCHAR(20))))  as 'Fecha',
	                                            ltrim(rtrim(L.CodUsuario + '-' + L.NOMBRE +' '+ L.PATERNO +' '+ L.MATERNO)) as 'Usuario',
	                                            'PEDIDOS CENTRAL' AS 'TipoIngreso',
	                                            'Entregado' AS Estado
	                                            FROM SOLTENIX.EntregasParciales P 
	                                            LEFT JOIN SOLTENIX.StockInsumo I ON P.CodInsumo = I.CodInsumo 
	                                            LEFT JOIN SOLTENIX.UNIDADES E ON I.CodUnidad = E.CodUnidad
	                                            LEFT JOIN SOLTENIX.SUCURSALES S ON S.CodSucursal=P.CodSucursal
	                                            left join SOLTENIX.PERSONAL L ON P.CodUsuario=L.CodUsuario
	                                            WHERE  convert (char(8),P.FECHA,112) BETWEEN CONVERT(CHAR(8),(@FECHA_INI_PEDIDO),112) and CONVERT (CHAR(8),getdate(),112)
		                                              AND P.CodInsumo = @CodInsumo
		                                              AND I.ACTIVO = 1 AND (@CodSucursal = P.CodSucursal or @CodSucursal = '') 
		                                              AND P.CANTIDAD != 0 
	                                            GROUP BY P.CodInsumo, I.ARTICULO, E.DescripcionUnidad, S.NombreSucursal, P.FECHA, 
		                                            L.CodUsuario, L.NOMBRE, L.PATERNO, L.MATERNO

		                                            UNION ALL
	                                            SELECT 
	
	                                            ltrim(rtrim(PD.CodInsumo)) as 'Codigo',
	                                            ltrim(rtrim(I.ARTICULO)) as 'Articulo',
	                                            ltrim(rtrim(E.DescripcionUnidad)) as 'Unidad',
	                                            ltrim(rtrim(CAST(PD.CANTIDAD AS VARCHAR(12)))) as 'Cantidad',
	                                            ltrim(rtrim(S.NombreSucursal)) as 'Sucursal',
	                                            ltrim(rtrim(CAST(P.FECHA AS VARCHAR(20))))  as 'Fecha',
                                                ltrim(rtrim(L.CodUsuario + '-' + L.NOMBRE +' '+ L.PATERNO +' '+ L.MATERNO)) as 'Usuario',
	                                            'INGRESO MERCADERIA' AS 'TipoIngreso',
	                                            'Ingresado' AS 'Estado'

	                                            FROM SOLTENIX.IngresoSalidasAlmacen P 
	                                            INNER JOIN SOLTENIX.IngresoSalidasAlmacenDetalle PD
	                                            ON P.NroIngresoSalida = PD.NroIngresoSalida AND P.CodSucursal = PD.CodSucursal
	                                            LEFT JOIN SOLTENIX.StockInsumo I ON PD.CodInsumo = I.CodInsumo 
	                                            LEFT JOIN SOLTENIX.UNIDADES E ON I.CodUnidad = E.CodUnidad
	                                            LEFT JOIN SOLTENIX.SUCURSALES S ON S.CodSucursal=P.CodSucursal
	                                            left join SOLTENIX.PERSONAL L ON P.CodUsuario=L.CodUsuario

	                                            WHERE  CONVERT (CHAR(8),P.Fecha,112) BETWEEN CONVERT(CHAR(8),(@FECHA_INI_INGRESO),112) and CONVERT (CHAR(8),getdate(),112)
		                                            AND PD.CodInsumo = @CodInsumo
		                                            AND (@CodSucursal = P.CodSucursal
		                                            AND P.Ingreso = 1)";

            // New SqlParameter objects are created on every call because ADO.NET refuses to add
            // one instance to a second command's parameter collection. Caching them in fields
            // would make the next query throw.
            SqlParameter _CodInsumo = new SqlParameter("@CodInsumo", pCodInsumo);
            // The central-order block and the stock-entry block compare @CodSucursal by plain
            // equality, so an empty branch code returns nothing from them. The partial-deliveries
            // block treats an empty code as every branch.
            SqlParameter _CodSucursal = new SqlParameter("@CodSucursal", pCodSucursal);
            // The array order is irrelevant: each value binds to the @name it carries, and one
            // parameter serves every occurrence of that name in the batch. The $ prefix on the SQL
            // text has no placeholders, so any brace later added to the query must be doubled.
            var parameters = new object[] { _CodInsumo, _CodSucursal };
            // Three sources are stacked with UNION ALL, so duplicate rows survive. The first is
            // central orders with CONFIRMADO = 1 whose FECHA lies in the window, summed from
            // CantidadRecibida per FechaConfirmada, user and delivery state. The second is partial
            // deliveries with non-zero CANTIDAD, summed per date and user. The third is individual
            // stock-entry lines with Ingreso = 1. The first two also require an active StockInsumo
            // row. ToList runs the query immediately, so SQL errors surface in this call.
            var data = contexto.Database.SqlQuery<ObtenerReconstruccionIngresosConteoDto>(sql, parameters).ToList();
            // Every column comes back as trimmed text, and the datetimes use SQL Server's default
            // cast style (month name, day, year, hour and minute). Usuario is built with +
            // concatenation, so under the default CONCAT_NULL_YIELDS_NULL setting a missing
            // PERSONAL match or a null name part makes it NULL. The returned list is never null;
            // no movement gives an empty list.
            return data;
        }

        /// <summary>
        /// Retorna un listado para obtener las reconstrucciones de transferencias de sucursal para conteo
        /// [SOLTENIX].[SpObtenerReconstruccionTransferenciasSucursalConteo]
        /// </summary>
        /// <param name="pCodInsumo"></param>
        /// <param name="pCodSucursal"></param>
        /// <param name="contexto"></param>
        /// <returns></returns>
        public List<ObtenerReconstruccionTransferenciasSucursalConteoDto> ObtenerReconstruccionTransferenciasSucursalConteo(string pCodInsumo, string pCodSucursal,
            EVNETECEntities contexto)
        {
            // The window start follows the same rule as the other current reconstructions: the day
            // after the latest processed ExistenciaDiaria row. Without one, it is the earliest
            // transfer of the item where the branch is either receiver or sender, defaulting to
            // GETDATE(). Incoming rows report RECIBIDO and require CONFIRMADO = 1. Outgoing rows
            // report CANTIDAD multiplied by -1 and are listed whether confirmed or not. The sign
            // of Cantidad therefore tells the direction, e.g. 8 received versus -8 sent.
            var sql = $@" ---- CALCULO DE FECHA DE INICIO
                                            DECLARE @FECHAINICIO DATETIME
                                            DECLARE @FECHA_INI_TRAS DATETIME
		
                                            SET @FECHAINICIO=(SELECT top 1 max(FECHA) + 1 FROM SOLTENIX.ExistenciaDiaria 
							                                            where CodInsumo = @CodInsumo
							                                            and CodSucursal = @CodSucursal 
							                                            AND PROCESADO = 1)
                                            IF(@FECHAINICIO IS NOT NULL)--ENTONCES LA PLANTILLA EXISTE SE TOMA LA ULTIMA FECHA VERIFICADA
                                            BEGIN
	                                            SET @FECHA_INI_TRAS = @FECHAINICIO
                                            END
                                            ELSE
                                            BEGIN
	                                            SET @FECHA_INI_TRAS =(SELECT top 1 ISNULL(MIN(FECHA),GETDATE()) FROM SOLTENIX.TransferenciaSucursal A
							                                            INNER JOIN SOLTENIX.TransferenciaSucursalDetalle AD 
	                                            ON A.NumOperacionTransferencia = AD.NumOperacionTransferencia AND A.SucRecibe = AD.SucRecibe AND A.SucSale = AD.SucSale
							                                            WHERE (A.SucRecibe = @CodSucursal OR A.SucSale = @CodSucursal) AND AD.CodInsumo = @CodInsumo)
                                            END
                                            SELECT ltrim(rtrim(AD.CodInsumo)) as 'Codigo',
	                                            ltrim(rtrim(B.Articulo)) as 'Articulo',
	                                            ltrim(rtrim(E.DescripcionUnidad)) as 'Unidad',
	                                            ltrim(rtrim(CAST(AD.RECIBIDO AS VARCHAR(12)))) as 'Cantidad', 
	                                            ltrim(rtrim(S.NombreSucursal)) as 'SucSale',
	                                            ltrim(rtrim(R.NombreSucursal)) as 'SucRecibe',
	                                            ltrim(rtrim(CAST(A.FECHA AS VARCHAR(20))))  as 'Fecha',
	                                            '' as 'UsuarioSale',
	                                            ISNULL(ltrim(rtrim(L.CodUsuario + '-' + L.NOMBRE +' '+ L.PATERNO +' '+ L.MATERNO)),'') as 'UsuarioRecibe'

	                                            FROM SOLTENIX.TransferenciaSucursal A 
	                                            INNER JOIN SOLTENIX.TransferenciaSucursalDetalle AD 
	                                            ON A.NumOperacionTransferencia = AD.NumOperacionTransferencia AND A.SucRecibe = AD.SucRecibe AND A.SucSale = AD.SucSale
	                                            LEFT JOIN SOLTENIX.StockInsumo B ON AD.CodInsumo = B.CodInsumo 
	                                            LEFT JOIN SOLTENIX.UNIDADES E ON B.CodUnidad = E.CodUnidad
	                                            LEFT JOIN SOLTENIX.SUCURSALES S ON A.SucSale = S.CodSucursal
	                                            LEFT JOIN SOLTENIX.SUCURSALES R ON A.SucRecibe = R.CodSucursal
	                                            left join SOLTENIX.PERSONAL L ON A.CodUsuarioRecibe = L.CodUsuario
	                                            WHERE  CONVERT (CHAR(8),A.FECHA,112) BETWEEN CONVERT(CHAR(8),(@FECHA_INI_TRAS),112) and CONVERT(CHAR(8),getdate(),112)
		                                              AND AD.CodInsumo = @CodInsumo AND A.CONFIRMADO = 1
		                                              AND (@CodSucursal= A.SucRecibe)
	                                            UNION 
	                                            SELECT ltrim(rtrim(AD.CodInsumo)) as 'Codigo',
	                                            ltrim(rtrim(B.Articulo)) as 'Nombre del Artículo',
	                                            ltrim(rtrim(E.DescripcionUnidad)) as 'Unidad',
	                                            ltrim(rtrim(CAST(AD.CANTIDAD * -1 AS VARCHAR(12)))) as 'Cantidad', 
	                                            ltrim(rtrim(S.NombreSucursal)) as 'SucSale',
	                                            ltrim(rtrim(R.NombreSucursal)) as 'SucRecibe',
	                                            ltrim(rtrim(CAST(A.FECHA AS VARCHAR(20))))  as 'Fecha',
	                                            ISNULL(ltrim(rtrim(LS.CodUsuario + '-' + LS.NOMBRE +' '+ LS.PATERNO +' '+ LS.MATERNO)),'') as 'UsuarioSale',
	                                            '' as 'UsuarioRecibe'

	                                            FROM SOLTENIX.TransferenciaSucursal A 
	                                            INNER JOIN SOLTENIX.TransferenciaSucursalDetalle AD 
	                                            ON A.NumOperacionTransferencia = AD.NumOperacionTransferencia AND A.SucRecibe = AD.SucRecibe AND A.SucSale = AD.SucSale
	                                            LEFT JOIN SOLTENIX.StockInsumo B ON AD.CodInsumo = B.CodInsumo 
	                                            LEFT JOIN SOLTENIX.UNIDADES E ON B.CodUnidad = E.CodUnidad
	                                            LEFT JOIN SOLTENIX.SUCURSALES S ON A.SucSale = S.CodSucursal
	                                            LEFT JOIN SOLTENIX.SUCURSALES R ON A.SucRecibe = R.CodSucursal
	                                            left join SOLTENIX.PERSONAL LS ON A.CodUsuarioSale = LS.CodUsuario
	                                            WHERE  CONVERT (CHAR(8),A.FECHA,112) BETWEEN CONVERT(CHAR(8),(@FECHA_INI_TRAS),112) and CONVERT(CHAR(8),getdate(),112)
		                                              AND AD.CodInsumo = @CodInsumo
		                                              AND (@CodSucursal = A.SucSale )
	                                            ORDER BY FECHA ";

            // UNION, unlike UNION ALL, removes rows that match in every column, so two identical
            // transfer lines with the same timestamp collapse into one. Column names come from the
            // first SELECT, so the second block's different alias for the article still fills
            // Articulo.
            SqlParameter _CodInsumo = new SqlParameter("@CodInsumo", pCodInsumo);
            // Only one user column is filled per row: the receiver for incoming rows and the
            // sender for outgoing rows, with the other set to an empty string. ISNULL turns a
            // missing PERSONAL match or a null name part into an empty string instead of NULL.
            SqlParameter _CodSucursal = new SqlParameter("@CodSucursal", pCodSucursal);
            // Both blocks compare @CodSucursal by equality with SucRecibe or SucSale, so an empty
            // branch code returns no rows here.
            var parameters = new object[] { _CodInsumo, _CodSucursal };
            // The ORDER BY applies to the whole union and refers to the Fecha output column, which
            // already holds the transfer datetime cast to text.
            var data = contexto.Database.SqlQuery<ObtenerReconstruccionTransferenciasSucursalConteoDto>(sql, parameters).ToList();
            // The result may mix positive and negative quantities of the same item; a caller that
            // adds them must parse the text values first.
            return data;
        }

        /// <summary>
        /// Retorna un listado para obtener las reconstrucciones de salidas para conteo
        /// [SOLTENIX].[SpObtenerReconstruccionSalidasConteo]
        /// </summary>
        /// <param name="pCodInsumo"></param>
        /// <param name="pCodSucursal"></param>
        /// <param name="contexto"></param>
        /// <returns></returns>
        public List<ObtenerReconstruccionIngresosConteoDto> ObtenerReconstruccionSalidasConteo(string pCodInsumo, string pCodSucursal,
            EVNETECEntities contexto)
        {
            // Without a processed ExistenciaDiaria row, the window starts at the earliest
            // IngresoSalidasAlmacen header of this branch that has a detail line for the item, or
            // at GETDATE() when there is none. The main select has no Ingreso filter, so every
            // warehouse movement of the item inside the window, in or out, is returned as one row
            // per detail line.
            var sql = $@"DECLARE @FECHAINICIO DATETIME
                                        DECLARE @FECHA_INI_SALIDAS DATETIME
			
                                        SET @FECHAINICIO=(SELECT top 1 max(FECHA) + 1 FROM SOLTENIX.ExistenciaDiaria 
							                                        where CodInsumo = @CodInsumo
							                                        and CodSucursal =@CodSucursal 
							                                        AND PROCESADO=1)
                                        IF(@FECHAINICIO IS NOT NULL)--ENTONCES LA PLANTILLA EXISTE SE TOMA LA ULTIMA FECHA VERIFICADA
                                        BEGIN
	                                        SET @FECHA_INI_SALIDAS =@FECHAINICIO
                                        END
                                        ELSE
                                        BEGIN
	                                        SET @FECHA_INI_SALIDAS =(SELECT top 1 ISNULL(MIN(I.FECHA),GETDATE()) FROM SOLTENIX.IngresoSalidasAlmacen I
		                                        INNER JOIN SOLTENIX.IngresoSalidasAlmacenDetalle ID 
		                                        ON I.NroIngresoSalida = ID.NroIngresoSalida AND I.CodSucursal = ID.CodSucursal
							                                        WHERE I.CodSucursal = @CodSucursal AND ID.CodInsumo = @CodInsumo)
                                        END   
	    
                                        SELECT 
                                        ltrim(rtrim(ID.CodInsumo)) as 'Codigo',
                                        ltrim(rtrim(B.Articulo)) as 'Articulo',
                                        ltrim(rtrim(E.DescripcionUnidad)) as 'Unidad',
                                        ltrim(rtrim(ID.SaldoActual)) as 'Cantidad',
                                        ltrim(rtrim(CAST(ID.Cantidad AS VARCHAR(12)))) as 'Sucursal',
                                        ltrim(rtrim(CAST(A.FECHA AS VARCHAR(20)))) as 'Fecha',
                                        ltrim(rtrim(L.CodUsuario + '-' + L.NOMBRE +' '+ L.PATERNO +' '+ L.MATERNO)) as 'Usuario',
                                        '' AS 'TipoIngreso',
                                        '' AS 'Estado'

                                        FROM SOLTENIX.IngresoSalidasAlmacen A 
                                        INNER JOIN SOLTENIX.IngresoSalidasAlmacenDetalle ID 
                                        ON A.NroIngresoSalida = ID.NroIngresoSalida AND A.CodSucursal = ID.CodSucursal
                                        LEFT JOIN SOLTENIX.StockInsumo B ON ID.CodInsumo = B.CodInsumo 
                                        LEFT JOIN SOLTENIX.UNIDADES E ON B.CodUnidad = E.CodUnidad
                                        LEFT JOIN SOLTENIX.PERSONAL L ON A.CodUsuario = L.CodUsuario
                                        WHERE ID.CodInsumo = @CodInsumo AND A.CodSucursal = @CodSucursal
                                        AND  CONVERT(CHAR(8),A.FECHA,112) BETWEEN CONVERT(CHAR(8),(@FECHA_INI_SALIDAS),112) and CONVERT(CHAR(8),getdate(),112)";

            // The income DTO is reused with shifted meanings. Cantidad carries the detail's
            // SaldoActual, Sucursal carries the moved quantity, and TipoIngreso and Estado are
            // empty strings. Readers of this list must interpret those properties accordingly.
            SqlParameter _CodInsumo = new SqlParameter("@CodInsumo", pCodInsumo);
            // The branch code is compared by equality in both the fallback start query and the
            // main filter, so an empty code yields no rows.
            SqlParameter _CodSucursal = new SqlParameter("@CodSucursal", pCodSucursal);
            var parameters = new object[] { _CodInsumo, _CodSucursal };
            // The window start and the main filter both read the header's FECHA, so a document
            // counts on its header date regardless of its detail lines.
            var data = contexto.Database.SqlQuery<ObtenerReconstruccionIngresosConteoDto>(sql, parameters).ToList();
            // Nothing is grouped, so several lines for the same item on one document appear as
            // separate rows.
            return data;
        }

        /// <summary>
        /// Retorna un listado para obtener las reconstrucciones de refrigerios para conteo
        /// [SOLTENIX].[SpObtenerReconstruccionRefrigerioConteo]
        /// </summary>
        /// <param name="pCodInsumo"></param>
        /// <param name="pCodSucursal"></param>
        /// <param name="contexto"></param>
        /// <returns></returns>
        public List<ObtenerReconstruccionIngresosConteoDto> ObtenerReconstruccionRefrigerioConteo(string pCodInsumo, string pCodSucursal,
            EVNETECEntities contexto)
        {
            // Refreshment consumption is read from MaterialUsoProduccion rows with
            // CodTipoProduccion 'R'; the fallback start is the earliest such row for the item and
            // branch. Each material row is joined to its Refrigerios header through Jornalizacion
            // = NumRefrigerio and to the header's detail lines for the same product. Only headers
            // with ANULADO = 0 are kept. One material row can match several detail lines, and
            // SELECT DISTINCT folds the rows that come out identical in every column.
            var sql = @"DECLARE @FECHAINICIO DATETIME
                                        DECLARE @FECHA_INI_REFRI DATETIME
			
                                        SET @FECHAINICIO=(SELECT top 1 max(FECHA) + 1 FROM SOLTENIX.ExistenciaDiaria 
							                                        where CodInsumo = @CodInsumo
							                                        and CodSucursal = @CodSucursal 
							                                        AND PROCESADO = 1)
                                        IF(@FECHAINICIO IS NOT NULL)--ENTONCES LA PLANTILLA EXISTE SE TOMA LA ULTIMA FECHA VERIFICADA
                                        BEGIN
	                                        SET @FECHA_INI_REFRI = @FECHAINICIO
                                        END
                                        ELSE
                                        BEGIN
	                                        SET @FECHA_INI_REFRI =(SELECT  top 1 ISNULL(MIN(FECHA),GETDATE()) FROM SOLTENIX.MaterialUsoProduccion 
							                                        WHERE CodSucursal = @CodSucursal AND CodInsumo = @CodInsumo
							                                        AND CodTipoProduccion = 'R')
                                        END

                                        -----------------------------------------------------------------

                                        SELECT DISTINCT 
                                        ltrim(rtrim(A.CodInsumo)) as 'Codigo',
                                        ltrim(rtrim(B.ARTICULO)) as 'Articulo',
                                        ltrim(rtrim(E.DescripcionUnidad)) as 'Unidad',
                                        ltrim(rtrim(CAST(A.Cantidad AS VARCHAR(12))))  as 'Cantidad',
                                        ltrim(rtrim(S.NombreSucursal)) as 'Sucursal',
                                        ltrim(rtrim(CAST(A.FECHA AS VARCHAR(20)))) as 'Fecha',
                                        ltrim(rtrim(L.CodUsuario + '-' + L.NOMBRE +' '+ L.PATERNO +' '+ L.MATERNO)) as 'Usuario',
                                        (select ltrim(rtrim(CodUsuario + '-' + NOMBRE +' '+ PATERNO +' '+ MATERNO))  from SOLTENIX.PERSONAL where CodUsuario= R.CodUsuario )as 'TipoIngreso',
                                        ' ' AS 'Estado'

                                        FROM SOLTENIX.MaterialUsoProduccion A
                                        INNER JOIN SOLTENIX.Refrigerios R ON A.Jornalizacion = R.NumRefrigerio AND A.CodSucursal = R.CodSucursal
                                        INNER JOIN SOLTENIX.RefrigeriosDetalle RD ON A.CodSucursal = RD.CodSucursal AND A.Jornalizacion = RD.NumRefrigerio
                                        AND A.CodProducto = RD.CodProducto
                                        LEFT JOIN SOLTENIX.StockInsumo B ON A.CodInsumo = B.CodInsumo 
                                        LEFT JOIN SOLTENIX.UNIDADES E ON B.CodUnidad = E.CodUnidad
                                        LEFT JOIN SOLTENIX.SUCURSALES S ON RD.CodSucursal = S.CodSucursal AND A.CodSucursal=S.CodSucursal
                                        left join SOLTENIX.PERSONAL L ON RD.CodUsuarioRefrigerio = L.CodUsuario

                                        WHERE  CONVERT(CHAR(8),A.FECHA,112) BETWEEN CONVERT(CHAR(8),(@FECHA_INI_REFRI),112) and CONVERT(CHAR(8),getdate(),112)
                                        AND A.CodTipoProduccion = 'R'
                                        AND A.CodProducto = RD.CodProducto
                                        AND A.CodInsumo = @CodInsumo
                                        AND RD.CodSucursal = @CodSucursal
                                        AND A.CodSucursal = @CodSucursal 
                                        AND S.CodSucursal = @CodSucursal
                                        AND R.CodSucursal = @CodSucursal
                                        AND R.ANULADO = 0
                                        --Revisar si esta calculo esta correcto
                                        --SUBSTRING(ltrim(rtrim(A.CANTIDAD/(Select count(cantidad) from soltenix.RefrigeriosDetalle where A.JORNALIZACION = NumRefrigerio 
					                                        --AND  A.CodProducto = CodProducto AND A.CodSucursal = CodSucursal AND CodSucursal = @CodSucursal ))),0,10)";
            // Usuario names the person on the refreshment detail line. TipoIngreso holds the
            // header's registering user, looked up by a scalar subquery that requires CodUsuario
            // to be unique in PERSONAL; otherwise SQL Server raises an error for a subquery
            // returning more than one value.
            SqlParameter _CodInsumo = new SqlParameter("@CodInsumo", pCodInsumo);
            // The branch code is applied to the material row, the header, the detail and the
            // joined SUCURSALES row. Because of the equality on S, a row whose branch has no
            // SUCURSALES record is dropped even though that join is a LEFT JOIN.
            SqlParameter _CodSucursal = new SqlParameter("@CodSucursal", pCodSucursal);
            var parameters = new object[] { _CodInsumo, _CodSucursal };
            // Cantidad is the material row's own CANTIDAD. When DISTINCT cannot fold the rows, for
            // example for two detail lines of the same product with different users, the same
            // consumption is listed once per line.
            var data = contexto.Database.SqlQuery<ObtenerReconstruccionIngresosConteoDto>(sql, parameters).ToList();
            // Every column is text, matched by alias to the income DTO; the returned list is
            // empty, never null, when no refreshment matches.
            return data;
        }

        /// <summary>
        /// Retorna un listado para obtener las reconstrucciones de controles de calidad para conteo
        /// [SOLTENIX].[SpObtenerReconstruccionControlCalidadConteo]
        /// </summary>
        /// <param name="pCodInsumo"></param>
        /// <param name="pCodSucursal"></param>
        /// <param name="contexto"></param>
        /// <returns></returns>
        public List<ObtenerReconstruccionIngresosConteoDto> ObtenerReconstruccionControlCalidadConteo(string pCodInsumo, string pCodSucursal,
            EVNETECEntities contexto)
        {
            // Quality-control consumption comes from MaterialUsoProduccion rows with
            // CodTipoProduccion 'C', linked to ControlCalidad by JORNALIZACION = IdControlCalidad.
            // The window filter and the reported Fecha use the control's FechaHora, while the
            // fallback start comes from the earliest material FECHA. ControlCalidad is
            // left-joined, but the inner join to its detail and the branch test on C.CodSucursal
            // keep only material rows that have a matching control whose detail lists the same
            // product. There is no DISTINCT or grouping, so a control listing that product on
            // several detail lines gives one row per line.
            var sql = @"DECLARE @FECHAINICIO DATETIME
                                        DECLARE @FECHA_INI_CONTROL DATETIME
			
                                        SET @FECHAINICIO=(SELECT top 1 max(FECHA) + 1 FROM SOLTENIX.ExistenciaDiaria 
							                                        where CodInsumo = @CodInsumo and CodSucursal = @CodSucursal 
							                                        AND PROCESADO=1)
                                        IF(@FECHAINICIO IS NOT NULL)--ENTONCES LA PLANTILLA EXISTE SE TOMA LA ULTIMA FECHA VERIFICADA
                                        BEGIN
	                                        SET @FECHA_INI_CONTROL = @FECHAINICIO
                                        END
                                        ELSE
                                        BEGIN
	                                        SET @FECHA_INI_CONTROL =(SELECT top 1 ISNULL(MIN(FECHA),GETDATE()) FROM SOLTENIX.MaterialUsoProduccion 
							                                        WHERE CodSucursal = @CodSucursal AND CodInsumo = @CodInsumo
							                                        AND CodTipoProduccion= 'C')
                                        END


                                        SELECT 
                                        ltrim(rtrim(A.CodInsumo)) as 'Codigo',
                                        ltrim(rtrim(B.ARTICULO)) as 'Articulo',
                                        ltrim(rtrim(E.DescripcionUnidad)) as 'Unidad',
                                        ltrim(rtrim(cast(A.CANTIDAD as varchar(12)))) as 'Cantidad',
                                        ltrim(rtrim(S.NombreSucursal)) as 'Sucursal',
                                        ltrim(rtrim(cast(C.FechaHora as varchar(20)))) as 'Fecha',
                                        ltrim(rtrim(L.CodUsuario + '-' + L.NOMBRE +' '+ L.PATERNO +' '+ L.MATERNO)) as 'Usuario',
                                        'CONTROL POR PRODUCTO' AS 'TipoIngreso',
                                        ' ' AS 'Estado'

                                        FROM SOLTENIX.MaterialUsoProduccion A
                                        LEFT JOIN SOLTENIX.ControlCalidad C ON JORNALIZACION = C.IdControlCalidad AND A.CodSucursal = C.CodSucursal
                                        INNER JOIN SOLTENIX.ControlCalidadDetalle CD ON C.IdControlCalidad = CD.IdControlCalidad AND C.CodSucursal = CD.CodSucursal
                                        LEFT JOIN SOLTENIX.StockInsumo B ON A.CodInsumo = B.CodInsumo 
                                        LEFT JOIN SOLTENIX.UNIDADES E ON B.CodUnidad = E.CodUnidad
                                        LEFT JOIN SOLTENIX.SUCURSALES S ON C.CodSucursal=S.CodSucursal
                                        left join SOLTENIX.PERSONAL L ON C.CodUsuario = L.CodUsuario

                                        WHERE  CONVERT(CHAR(8),C.FechaHora,112) BETWEEN CONVERT(CHAR(8),(@FECHA_INI_CONTROL),112) and CONVERT(CHAR(8),getdate(),112)
 
                                        AND A.CodTipoProduccion= 'C'
                                        AND A.CodInsumo = @CodInsumo
                                        AND A.CodProducto = CD.CodProducto
                                        AND @CodSucursal = C.CodSucursal";
            // The branch code is tested only against the control header's CodSucursal, by
            // equality, so an empty code returns nothing.
            SqlParameter _CodInsumo = new SqlParameter("@CodInsumo", pCodInsumo);
            // Usuario is the user on the ControlCalidad header, and TipoIngreso carries a fixed
            // label identifying this source for the report.
            SqlParameter _CodSucursal = new SqlParameter("@CodSucursal", pCodSucursal);
            var parameters = new object[] { _CodInsumo, _CodSucursal };
            // The result uses the same DTO and column aliases as the income reconstruction, so it
            // can be listed alongside it.
            var data = contexto.Database.SqlQuery<ObtenerReconstruccionIngresosConteoDto>(sql, parameters).ToList();
            return data;
        }

        /// <summary>
        /// Retorna un dato con la nueva fecha de fin
        /// [SOLTENIX].[SpObtieneExistenciaFechaFin]
        /// </summary>
        /// <param name="pCodInsumo"></param>
        /// <param name="pCodSucursal"></param>
        /// <param name="pFechaFin"></param>
        /// <param name="contexto"></param>
        /// <returns></returns>
        public DateTime ObtieneExistenciaFechaFin(string pCodInsumo, string pCodSucursal, DateTime pFechaFin,
            EVNETECEntities contexto)
        {
            // The result starts as the latest FechaConfirmacion among processed ExistenciaDiaria
            // rows of the branch whose FECHA day is strictly before the @FECHAFIN day; this lookup
            // is not narrowed by item. If there is none, the earliest stock entry (Ingreso = 1)
            // and the earliest delivered central order for the item and branch are compared, each
            // defaulting to GETDATE(). The earlier one wins, and a tie returns @FECHAFIN. Example:
            // an entry on day 5 and an order on day 8 give day 5.
            var sql = $@"DECLARE @dateFECHAINI datetime
                                            DECLARE @dateFECHAINI1 datetime
                                            DECLARE @dateFECHAINI3 datetime
				
                                            SET @dateFECHAINI =(SELECT top 1 max(FechaConfirmacion) FROM SOLTENIX.ExistenciaDiaria WHERE PROCESADO=1 AND CodSucursal=@CodSucursal
					                                            AND convert (char(8),FECHA,112) < convert (char(8),@FECHAFIN,112))
		
                                            if (@dateFECHAINI is null)
	                                            BEGIN
	                                            SET @dateFECHAINI1=(SELECT top 1 ISNULL(MIN(Fecha),GETDATE()) FROM SOLTENIX.IngresoSalidasAlmacen
										                                            WHERE CodSucursal=@CodSucursal AND CodInsumo=@CodInsumo  AND Ingreso = 1 )
						
	                                            SET @dateFECHAINI3 =(SELECT top 1 ISNULL(MIN(FECHA),GETDATE()) FROM SOLTENIX.PedidosCentral
								                                            WHERE CodSucursal = @CodSucursal AND CodInsumo = @CodInsumo AND ENTREGADO = 1 )									
	                                            IF (@dateFECHAINI1 < @dateFECHAINI3)
	                                            BEGIN
		                                            SET  @dateFECHAINI = @dateFECHAINI1
	                                            END
	                                            ELSE
	                                            BEGIN 
		                                            IF(@dateFECHAINI3 < @dateFECHAINI1)
		                                            BEGIN
			                                            SET  @dateFECHAINI = @dateFECHAINI3
		                                            END
		                                            ELSE
		                                            BEGIN
			                                            SET @dateFECHAINI = @FECHAFIN
		                                            END				 
	                                            END
                                            END

                                            select @dateFECHAINI";
            // Only the first lookup ignores @CodInsumo; both fallback queries filter by item and
            // branch.
            SqlParameter _CodInsumo = new SqlParameter("@CodInsumo", pCodInsumo);
            SqlParameter _CodSucursal = new SqlParameter("@CodSucursal", pCodSucursal);
            // Only the day of pFechaFin matters in the first lookup, but in the fallback tie case
            // the value is returned with its time of day intact.
            SqlParameter _fechaFin = new SqlParameter("@FECHAFIN", pFechaFin);
            var parameters = new object[] { _CodInsumo, _CodSucursal, _fechaFin };
            // The batch always ends with a single-value SELECT, so First finds exactly one row,
            // and SqlQuery<DateTime> materializes that scalar directly.
            var data = contexto.Database.SqlQuery<DateTime>(sql, parameters).First();
            return data;
        }

        /// <summary>
        /// Retorna un dato de la nueva fecha de ini
        /// [SOLTENIX].[spObtieneExistenciaFechaIni]
        /// </summary>
        /// <param name="pCodInsumo"></param>
        /// <param name="pCodSucursal"></param>
        /// <param name="contexto"></param>
        /// <returns></returns>
        public DateTime ObtieneExistenciaFechaIni(string pCodInsumo, string pCodSucursal,
            EVNETECEntities contexto)
        {
            // Returns the latest FECHA of processed ExistenciaDiaria rows for the branch. ISNULL
            // replaces a missing maximum with GETDATE(), so a branch with nothing processed yields
            // the current server time. Unlike the reconstruction batches, no day is added, so the
            // value is the last processed day itself.
            var sql = $@"DECLARE @dateFECHAINI datetime

                                            IF (SELECT  top 1 ISNULL( max(FECHA),GETDATE()) FROM SOLTENIX.ExistenciaDiaria 
                                            WHERE PROCESADO = 1 AND CodSucursal = @CodSucursal
                                            AND (CodInsumo = @CodInsumo OR @CodInsumo = ''))is not null
                                            BEGIN
	                                            SET @dateFECHAINI = (SELECT top 1 ISNULL(max(FECHA),GETDATE()) FROM SOLTENIX.ExistenciaDiaria 
		                                            WHERE PROCESADO = 1 AND CodSucursal = @CodSucursal
		                                            AND (CodInsumo = @CodInsumo OR @CodInsumo = ''))
			
                                            END
                                            ELSE
                                            BEGIN
	                                            SET @dateFECHAINI =(select top 1 isnull (min(FechaHora),getdate()) from SOLTENIX.CAJEROS)
                                            END

                                            select @dateFECHAINI";
            // An empty @CodInsumo widens the lookup to every item of the branch; a non-empty code
            // narrows it to that one item.
            SqlParameter _CodInsumo = new SqlParameter("@CodInsumo", pCodInsumo);
            SqlParameter _CodSucursal = new SqlParameter("@CodSucursal", pCodSucursal);
            var parameters = new object[] { _CodInsumo, _CodSucursal };
            // As in the other date helper, the batch ends in one SELECT of a variable, so First
            // always reads one row.
            var data = contexto.Database.SqlQuery<DateTime>(sql, parameters).First();
            return data;
        }

        /// <summary>
        /// Retorna un listado para obtener la existencia diaria
        /// [SOLTENIX].[spReporteExistenciasANTERIOR] 
        /// [SOLTENIX].[spReporteExistencias]
        /// </summary>
        /// <param name="pPlantilla"></param>
        /// <param name="pCodSucursal"></param>
        /// <param name="pFecha"></param>
        /// <param name="pMes"></param>
        /// <param name="contexto"></param>
        /// <returns></returns>
        public List<ExistenciaDiariaReporteDto> ObtenerExistenciaDiariaReporte(string pPlantilla, string pCodSucursal, string pFecha, int pMes,
    EVNETECEntities contexto)
        {
            // Both procedure calls pass the same four named arguments in the same order and differ
            // only in the procedure. The DTO must therefore match the result columns of both
            // procedures.
            var sqlAnt = $@"EXEC [SOLTENIX].[spReporteExistenciasANTERIOR]  @CodPlantilla, @MES, @CodSucursal, @FECHA";
            var sqlNew = $@"EXEC [SOLTENIX].[spReporteExistencias]  @CodPlantilla, @MES, @CodSucursal, @FECHA";
            // Each argument binds to the parameter carrying its name. That is why the array below
            // can list plantilla, branch, date and month in a different order from the EXEC text.
            SqlParameter _param1 = new SqlParameter("@CodPlantilla", pPlantilla);
            // pMes travels as an integer parameter, and its handling is left entirely to the
            // stored procedures.
            SqlParameter _param4 = new SqlParameter("@MES", pMes);
            SqlParameter _param2 = new SqlParameter("@CodSucursal", pCodSucursal);
            // pFecha is sent as the same string it arrived as; the procedure choice below parses
            // it separately.
            SqlParameter _param3 = new SqlParameter("@FECHA", pFecha);
            var parameters = new object[] { _param1, _param2, _param3, _param4 };
            // A fixed integer threshold decides which procedure serves the request. The comparison
            // is numeric, so pFecha must hold only an integer in digit form for it to work.
            var fechaControlNuevoResumen = Convert.ToInt32("20211130");
            // Convert.ToInt32 throws FormatException for text that is not an integer and
            // OverflowException beyond Int32 range. A null pFecha converts to 0 and therefore
            // takes the first branch.
            if (Convert.ToInt32(pFecha) < fechaControlNuevoResumen)
            {
                // Values numerically below the threshold are served by
                // spReporteExistenciasANTERIOR.
                var data = contexto.Database.SqlQuery<ExistenciaDiariaReporteDto>(sqlAnt, parameters).ToList();
                return data;
            }
            else
            {
                // Values equal to or above the threshold are served by spReporteExistencias.
                var data = contexto.Database.SqlQuery<ExistenciaDiariaReporteDto>(sqlNew, parameters).ToList();
                return data;
            }
        }

        /// <summary>
        /// Retorna un listado para obtener las reconstrucciones de ingresos para conteo
        /// [SOLTENIX].[SpObtenerReconstruccionIngresosConteo]
        /// </summary>
        /// <param name="pCodInsumo"></param>
        /// <param name="pCodSucursal"></param>
        /// <param name="pFechaIni"></param>
        /// <param name="pFechaFin"></param>
        /// <param name="pMes"></param>
        /// <param name="contexto"></param>
        /// <returns></returns>
        public List<ObtenerReconstruccionIngresosConteoDto> ObtenerReconstruccionIngresosConteoHistorial(string pCodInsumo, string pCodSucursal,
                DateTime pFechaIni, DateTime pFechaFin, int pMes,
            EVNETECEntities contexto)
        {
            // @MES = 0 selects an inclusive day range from @FECHAINI to @FECHAFIN, compared as
            // yyyymmdd text. Any other value selects the whole calendar month @MES of the year
            // taken from @FECHAINI, and @FECHAFIN is then ignored. Example: pMes 3 with pFechaIni
            // in year Y returns March of Y, whatever pFechaFin holds. In every block of both modes
            // an empty @CodSucursal means all branches.
            var sql = $@"IF(@MES = 0)
                                            BEGIN
	                                            SELECT ltrim(rtrim(PD.CodInsumo)) as 'Codigo',
	                                            ltrim(rtrim(I.ARTICULO)) as 'Articulo',
	                                            ltrim(rtrim(E.DescripcionUnidad)) as 'Unidad',
	                                            ltrim(rtrim(cast(sum(PD.CantidadRecibida) as varchar(12)))) as 'Cantidad',
	                                            ltrim(rtrim(S.NombreSucursal)) as 'Sucursal',
	                                            ltrim(rtrim(cast(P.FechaConfirmada as varchar(20)))) as 'Fecha',
	                                            ltrim(rtrim(L.CodUsuario + '-' + L.NOMBRE +' '+ L.PATERNO +' '+ L.MATERNO)) as 'Usuario',
	                                            'PEDIDOS CENTRAL' AS 'TipoIngreso',
	                                            case when P.ENTREGADO = 1 then 'Entregado' else 'No Entregado' end AS 'Estado'
	                                            FROM SOLTENIX.PedidosCentral P 
	                                            INNER JOIN SOLTENIX.PedidosCentralDetalle PD ON P.CodSucursal = PD.CodSucursal AND P.NumPedido = PD.NumPedido 
	                                            LEFT JOIN SOLTENIX.StockInsumo I ON PD.CodInsumo = I.CodInsumo 
	                                            LEFT JOIN SOLTENIX.UNIDADES E ON I.CodUnidad = E.CodUnidad
	                                            LEFT JOIN SOLTENIX.SUCURSALES S ON S.CodSucursal = P.CodSucursal
	                                            left join SOLTENIX.PERSONAL L ON P.CodUsuario = L.CodUsuario
	                                            WHERE  convert (char(8),P.FechaConfirmada,112) BETWEEN convert (char(8),@FECHAINI,112) AND convert (char(8),@FECHAFIN,112)
		                                              AND PD.CodInsumo = @CodInsumo AND P.CONFIRMADO = 1
		                                              AND I.ACTIVO = 1 AND (@CodSucursal = P.CodSucursal or @CodSucursal= '')
	                                            GROUP BY PD.CodInsumo, I.ARTICULO, E.DescripcionUnidad, S.NombreSucursal, P.FechaConfirmada, 
		                                            L.CodUsuario, L.NOMBRE, L.PATERNO, L.MATERNO, P.ENTREGADO
					
	                                            UNION ALL

	                                            SELECT ltrim(rtrim(P.CodInsumo)) as 'Codigo',
	                                            ltrim(rtrim(I.ARTICULO)) as 'Articulo',
	                                            ltrim(rtrim(E.DescripcionUnidad)) as 'Unidad',
	                                            ltrim(rtrim(cast(SUM(P.CANTIDAD) as varchar(12)))) as 'Cantidad',
	                                            ltrim(rtrim(S.NombreSucursal)) as 'Sucursal',
	                                            ltrim(rtrim(cast(P.FECHA as varchar(20)))) as 'Fecha',
	                                            ltrim(rtrim(L.CodUsuario + '-' + L.NOMBRE +' '+ L.PATERNO +' '+ L.MATERNO)) as 'Usuario',
	                                            'PEDIDOS CENTRAL' AS 'TipoIngreso',
	                                            'Entregado' AS Estado
	                                            FROM SOLTENIX.EntregasParciales P 
	                                            LEFT JOIN SOLTENIX.StockInsumo I ON P.CodInsumo = I.CodInsumo 
	                                            LEFT JOIN SOLTENIX.UNIDADES E ON I.CodUnidad = E.CodUnidad
	                                            LEFT JOIN SOLTENIX.SUCURSALES S ON S.CodSucursal=P.CodSucursal
	                                            left join SOLTENIX.PERSONAL L ON P.CodUsuario=L.CodUsuario
	                                            WHERE  convert (char(8),P.FECHA,112) BETWEEN convert (char(8),@FECHAINI,112) AND convert (char(8),@FECHAFIN,112)
		                                              AND P.CodInsumo = @CodInsumo
		                                              AND I.ACTIVO = 1 AND (@CodSucursal=P.CodSucursal or @CodSucursal= '') 
		                                              AND P.CANTIDAD != 0 
	                                            GROUP BY P.CodInsumo, I.ARTICULO, E.DescripcionUnidad, S.NombreSucursal, P.FECHA, 
		                                            L.CodUsuario, L.NOMBRE, L.PATERNO, L.MATERNO	  
		                                            --SOLTENIX.INGRESO_MERCADERIA
		                                            UNION ALL
	                                            SELECT 
	
	                                            ltrim(rtrim(PD.CodInsumo)) as 'Codigo',
	                                            ltrim(rtrim(I.ARTICULO)) as 'Articulo',
	                                            ltrim(rtrim(E.DescripcionUnidad)) as 'Unidad',
	                                            ltrim(rtrim(cast(PD.CANTIDAD as varchar(12)))) as 'Cantidad',
	                                            ltrim(rtrim(S.NombreSucursal)) as 'Sucursal',
	                                            ltrim(rtrim(cast(P.Fecha as varchar(20)))) as 'Fecha',
	                                            ltrim(rtrim(L.CodUsuario + '-' + L.NOMBRE +' '+ L.PATERNO +' '+ L.MATERNO)) as 'Usuario',

	                                            'INGRESO MERCADERIA' AS 'TipoIngreso',
	                                            'No Anulado' AS 'Estado'

	                                            FROM SOLTENIX.IngresoSalidasAlmacen P 
	                                            INNER JOIN SOLTENIX.IngresoSalidasAlmacenDetalle PD
	                                            ON P.NroIngresoSalida = PD.NroIngresoSalida AND P.CodSucursal = PD.CodSucursal
	                                            LEFT JOIN SOLTENIX.StockInsumo I ON PD.CodInsumo = I.CodInsumo 
	                                            LEFT JOIN SOLTENIX.UNIDADES E ON I.CodUnidad = E.CodUnidad
	                                            LEFT JOIN SOLTENIX.SUCURSALES S ON S.CodSucursal=P.CodSucursal
	                                            left join SOLTENIX.PERSONAL L ON P.CodUsuario=L.CodUsuario
	                                            WHERE  convert (char(8),P.Fecha,112) BETWEEN convert (char(8),@FECHAINI,112) AND convert (char(8),@FECHAFIN,112)
		                                            AND PD.CodInsumo = @CodInsumo
		                                            AND (@CodSucursal = P.CodSucursal or @CodSucursal = '')
		                                            AND P.Ingreso = 1
		
                                            END
                                            ELSE
                                            BEGIN

	                                            SELECT 
	                                            ltrim(rtrim(PD.CodInsumo)) as 'Codigo',
	                                            ltrim(rtrim(I.ARTICULO)) as 'Articulo',
	                                            ltrim(rtrim(E.DescripcionUnidad)) as 'Unidad',
	                                            ltrim(rtrim(cast(PD.CantidadRecibida as varchar(12)))) as 'Cantidad',
	                                            ltrim(rtrim(S.NombreSucursal)) as 'Sucursal',
	                                            ltrim(rtrim(cast(P.FechaConfirmada as varchar(20)))) as 'Fecha',
	                                            ltrim(rtrim(L.CodUsuario + '-' + L.NOMBRE +' '+ L.PATERNO +' '+ L.MATERNO)) as 'Usuario',
	                                            'PEDIDOS CENTRAL' AS 'TipoIngreso',
	                                            '' AS ' '
	
	                                            FROM SOLTENIX.PedidosCentral P 
	                                            INNER JOIN SOLTENIX.PedidosCentralDetalle PD ON P.CodSucursal = PD.CodSucursal AND P.NumPedido = PD.NumPedido 
	                                            LEFT JOIN SOLTENIX.StockInsumo I ON PD.CodInsumo = I.CodInsumo 
	                                            LEFT JOIN SOLTENIX.UNIDADES E ON I.CodUnidad = E.CodUnidad
	                                            LEFT JOIN SOLTENIX.SUCURSALES S ON S.CodSucursal=P.CodSucursal
	                                            left join SOLTENIX.PERSONAL L ON P.CodUsuario=L.CodUsuario
	
	                                            WHERE month(P.FECHA) = @MES AND YEAR(P.FECHA) = YEAR(@FECHAINI)
		                                              AND PD.CodInsumo = @CodInsumo
		                                              AND P.CONFIRMADO = 1
		                                              AND I.ACTIVO = 1
		                                              AND (@CodSucursal = P.CodSucursal or @CodSucursal = '')
		  
	                                            UNION ALL
	                                            SELECT 
	                                            ltrim(rtrim(PD.CodInsumo)) as 'Codigo',
	                                            ltrim(rtrim(I.ARTICULO)) as 'Articulo',
	                                            ltrim(rtrim(E.DescripcionUnidad)) as 'Unidad',
	                                            ltrim(rtrim(cast(PD.PARCIAL as varchar(12)))) as 'Cantidad',
	                                            ltrim(rtrim(S.NombreSucursal)) as 'Sucursal',
	                                            ltrim(rtrim(cast(P.FechaConfirmada as varchar(20)))) as 'Fecha',
	                                            ltrim(rtrim(L.CodUsuario + '-' + L.NOMBRE +' '+ L.PATERNO +' '+ L.MATERNO)) as 'Usuario',
	                                            'PEDIDOS CENTRAL' AS 'TipoIngreso',
	                                            '' AS ' '
	
	                                            FROM SOLTENIX.PedidosCentral P 
	                                            INNER JOIN SOLTENIX.PedidosCentralDetalle PD ON P.CodSucursal = PD.CodSucursal AND P.NumPedido = PD.NumPedido 
	                                            LEFT JOIN SOLTENIX.StockInsumo I ON PD.CodInsumo = I.CodInsumo 
	                                            LEFT JOIN SOLTENIX.UNIDADES E ON I.CodUnidad = E.CodUnidad
	                                            LEFT JOIN SOLTENIX.SUCURSALES S ON S.CodSucursal=P.CodSucursal
	                                            left join SOLTENIX.PERSONAL L ON P.CodUsuario=L.CodUsuario
	
	                                            WHERE month(P.FECHA) = @MES AND YEAR(P.FECHA) = YEAR(@FECHAINI)
		                                              AND PD.CodInsumo = @CodInsumo
		                                              AND P.CONFIRMADO = 1
		                                              AND I.ACTIVO = 1
		                                              AND (@CodSucursal = P.CodSucursal or @CodSucursal = '')
		  	  
		                                            --SOLTENIX.INGRESO_MERCADERIA
		                                            UNION ALL
	                                            SELECT 
	
	                                            ltrim(rtrim(PD.CodInsumo)) as 'Codigo',
	                                            ltrim(rtrim(I.ARTICULO)) as 'Articulo',
	                                            ltrim(rtrim(E.DescripcionUnidad)) as 'Unidad',
	                                            ltrim(rtrim(cast(PD.CANTIDAD as varchar(12)))) as 'Cantidad',
	                                            ltrim(rtrim(S.NombreSucursal)) as 'Sucursal',
	                                            ltrim(rtrim(cast(P.Fecha as varchar(20)))) as 'Fecha',
	                                            ltrim(rtrim(L.CodUsuario + '-' + L.NOMBRE +' '+ L.PATERNO +' '+ L.MATERNO)) as 'Usuario',
	
	                                            'INGRESO MERCADERIA' AS 'TipoIngreso',
	                                            '' AS ' '

	                                            FROM SOLTENIX.IngresoSalidasAlmacen P 
	                                            INNER JOIN SOLTENIX.IngresoSalidasAlmacenDetalle PD
	                                            ON P.NroIngresoSalida = PD.NroIngresoSalida AND P.CodSucursal = PD.CodSucursal
	                                            LEFT JOIN SOLTENIX.StockInsumo I ON PD.CodInsumo = I.CodInsumo 
	                                            LEFT JOIN SOLTENIX.UNIDADES E ON I.CodUnidad = E.CodUnidad
	                                            LEFT JOIN SOLTENIX.SUCURSALES S ON S.CodSucursal = P.CodSucursal
	                                            left join SOLTENIX.PERSONAL L ON P.CodUsuario = L.CodUsuario
	                                            WHERE month(P.Fecha)=@MES AND YEAR(P.Fecha) = YEAR(@FECHAINI) 
		                                              AND PD.CodInsumo = @CodInsumo
		                                              AND (@CodSucursal = P.CodSucursal or @CodSucursal = '')
		                                              AND P.Ingreso = 1
                                            END";

            // In range mode, confirmed central orders are filtered by FechaConfirmada and summed
            // per confirmation date, user and delivery state. Partial deliveries with non-zero
            // CANTIDAD are summed per date and user, and stock entries with Ingreso = 1 are listed
            // per detail line. All three are joined with UNION ALL.
            SqlParameter _CodInsumo = new SqlParameter("@CodInsumo", pCodInsumo);
            // In month mode nothing is grouped. Each confirmed order detail line appears once with
            // CantidadRecibida and once with PARCIAL, both selected by the month of the order's
            // FECHA rather than its confirmation date. Stock entries are added per detail line,
            // and the partial-deliveries table is not read.
            SqlParameter _CodSucursal = new SqlParameter("@CodSucursal", pCodSucursal);
            // Both date parameters are always sent. In month mode only YEAR(@FECHAINI) is read, so
            // pFechaIni must fall in the wanted year.
            SqlParameter _FechaIni = new SqlParameter("@FECHAINI", pFechaIni);
            SqlParameter _FechaFin = new SqlParameter("@FECHAFIN", pFechaFin);
            // pMes is compared with MONTH(), which yields 1 through 12, so any value other than 0
            // outside that range returns no rows.
            SqlParameter _pMes = new SqlParameter("@MES", pMes);
            var parameters = new object[] { _CodInsumo, _CodSucursal, _FechaIni, _FechaFin, _pMes };
            // Column aliases map the text columns onto the income DTO; ToList executes the batch
            // here.
            var data = contexto.Database.SqlQuery<ObtenerReconstruccionIngresosConteoDto>(sql, parameters).ToList();
            return data;
        }

        /// <summary>
        /// Retorna un listado para obtener las reconstrucciones de transferencias de sucursal para conteo
        /// [SOLTENIX].[SpObtenerReconstruccionTransferenciasSucursalConteo]
        /// </summary>
        /// <param name="pCodInsumo"></param>
        /// <param name="pCodSucursal"></param>
        /// <param name="pFechaIni"></param>
        /// <param name="pFechaFin"></param>
        /// <param name="pMes"></param>
        /// <param name="contexto"></param>
        /// <returns></returns>
        public List<ObtenerReconstruccionTransferenciasSucursalConteoDto> ObtenerReconstruccionTransferenciasSucursalConteoHistorial(string pCodInsumo, string pCodSucursal,
            DateTime pFechaIni, DateTime pFechaFin, int pMes,
            EVNETECEntities contexto)
        {
            // Uses the same pairing as the current transfer reconstruction: confirmed incoming
            // lines report RECIBIDO, and outgoing lines report CANTIDAD negated whether confirmed
            // or not. The two are merged with UNION, so fully identical rows collapse, and the
            // result is ordered by the Fecha column. @MES = 0 uses the inclusive day range on the
            // transfer FECHA; any other value uses month @MES of @FECHAINI's year.
            var sql = $@"IF(@MES=0)
	                                        BEGIN
						
		                                        SELECT ltrim(rtrim(AD.CodInsumo)) as 'Codigo',
		                                        ltrim(rtrim(B.ARTICULO)) as 'Articulo',
		                                        ltrim(rtrim(E.DescripcionUnidad)) as 'Unidad',
		                                        ltrim(rtrim(cast(AD.RECIBIDO AS VARCHAR(12)))) as 'Cantidad',
		                                        ltrim(rtrim(S.NombreSucursal)) as 'SucSale',
		                                        ltrim(rtrim(R.NombreSucursal)) as 'SucRecibe',
		                                        ltrim(rtrim(cast(A.FECHA AS VARCHAR(20)))) as 'Fecha',
		                                        '' as 'UsuarioSale',
		                                        ISNULL(ltrim(rtrim(L.CodUsuario + '-' + L.NOMBRE +' '+ L.PATERNO +' '+ L.MATERNO)),'') as 'UsuarioRecibe'

		                                        FROM SOLTENIX.TransferenciaSucursal A 
		                                        INNER JOIN SOLTENIX.TransferenciaSucursalDetalle AD 
		                                        ON A.NumOperacionTransferencia = AD.NumOperacionTransferencia AND A.SucRecibe = AD.SucRecibe AND A.SucSale = AD.SucSale
		                                        LEFT JOIN SOLTENIX.StockInsumo B ON AD.CodInsumo = B.CodInsumo 
		                                        LEFT JOIN SOLTENIX.UNIDADES E ON B.CodUnidad = E.CodUnidad
		                                        LEFT JOIN SOLTENIX.SUCURSALES S ON A.SucSale = S.CodSucursal
		                                        LEFT JOIN SOLTENIX.SUCURSALES R ON A.SucRecibe = R.CodSucursal
		                                        left join SOLTENIX.PERSONAL L ON A.CodUsuarioRecibe = L.CodUsuario
		
			                                        WHERE  convert (char(8),A.FECHA,112) BETWEEN convert (char(8),@FECHAINI ,112) AND convert (char(8),@FECHAFIN,112)
				                                          AND AD.CodInsumo = @CodInsumo
				                                          AND A.CONFIRMADO=1
				                                          AND (@CodSucursal = A.SucRecibe or @CodSucursal = '')
		                                        UNION
		                                        SELECT ltrim(rtrim(AD.CodInsumo)) as 'Codigo',
		                                        ltrim(rtrim(B.ARTICULO)) as 'Articulo',
		                                        ltrim(rtrim(E.DescripcionUnidad)) as 'Unidad',
		                                        LTRIM(rtrim(cast(AD.CANTIDAD * -1 AS VARCHAR(12)))) as 'Cantidad',
		                                        ltrim(rtrim(S.NombreSucursal)) as 'SucSale',
		                                        ltrim(rtrim(R.NombreSucursal)) as 'SucRecibe',
		                                        ltrim(rtrim(cast(A.FECHA AS VARCHAR(20)))) as 'Fecha',
		                                        ISNULL(ltrim(rtrim(LS.CodUsuario + '-' + LS.NOMBRE +' '+ LS.PATERNO +' '+ LS.MATERNO)),'') as 'UsuarioSale',
		                                        '' as 'UsuarioRecibe'

		                                        FROM SOLTENIX.TransferenciaSucursal A 
		                                        INNER JOIN SOLTENIX.TransferenciaSucursalDetalle AD 
		                                        ON A.NumOperacionTransferencia = AD.NumOperacionTransferencia AND A.SucRecibe = AD.SucRecibe AND A.SucSale = AD.SucSale
		                                        LEFT JOIN SOLTENIX.StockInsumo B ON AD.CodInsumo = B.CodInsumo 
		                                        LEFT JOIN SOLTENIX.UNIDADES E ON B.CodUnidad = E.CodUnidad
		                                        LEFT JOIN SOLTENIX.SUCURSALES S ON A.SucSale = S.CodSucursal
		                                        LEFT JOIN SOLTENIX.SUCURSALES R ON A.SucRecibe = R.CodSucursal
		                                        left join SOLTENIX.PERSONAL LS ON A.CodUsuarioSale = LS.CodUsuario
		                                        WHERE  convert (char(8),A.FECHA,112) BETWEEN convert (char(8),@FECHAINI ,112) AND convert (char(8),@FECHAFIN,112)
			                                          AND AD.CodInsumo = @CodInsumo
			                                          AND (@CodSucursal = A.SucSale or @CodSucursal = '')
		                                        ORDER BY FECHA 
				 
	                                        END
	                                        ELSE
	                                        BEGIN

		                                        SELECT ltrim(rtrim(AD.CodInsumo)) as 'Codigo',
		                                        ltrim(rtrim(B.ARTICULO)) as 'Articulo',
		                                        ltrim(rtrim(E.DescripcionUnidad)) as 'Unidad',
		                                        ltrim(rtrim(cast(AD.RECIBIDO AS VARCHAR(12)))) as 'Cantidad',
		                                        ltrim(rtrim(S.NombreSucursal)) as 'SucSale',
		                                        ltrim(rtrim(R.NombreSucursal)) as 'SucRecibe',
		                                        ltrim(rtrim(cast(A.FECHA AS VARCHAR(20)))) as 'Fecha',
		                                        '' as 'UsuarioSale',
		                                        ISNULL(ltrim(rtrim(L.CodUsuario + '-' + L.NOMBRE +' '+ L.PATERNO +' '+ L.MATERNO)),'') as 'UsuarioRecibe'

		                                        FROM SOLTENIX.TransferenciaSucursal A 
		                                        INNER JOIN SOLTENIX.TransferenciaSucursalDetalle AD 
		                                        ON A.NumOperacionTransferencia = AD.NumOperacionTransferencia AND A.SucRecibe = AD.SucRecibe AND A.SucSale = AD.SucSale
		                                        LEFT JOIN SOLTENIX.StockInsumo B ON AD.CodInsumo = B.CodInsumo 
		                                        LEFT JOIN SOLTENIX.UNIDADES E ON B.CodUnidad = E.CodUnidad
		                                        LEFT JOIN SOLTENIX.SUCURSALES S ON A.SucSale = S.CodSucursal
		                                        LEFT JOIN SOLTENIX.SUCURSALES R ON A.SucRecibe = R.CodSucursal
		                                        left join SOLTENIX.PERSONAL L ON A.CodUsuarioRecibe = L.CodUsuario
		                                        WHERE  MONTH(A.FECHA) = @MES AND YEAR(A.FECHA) = YEAR(@FECHAINI)
			                                          AND AD.CodInsumo = @CodInsumo
			                                          AND A.CONFIRMADO = 1
			                                          AND (@CodSucursal = A.SucRecibe or @CodSucursal = '')
		                                        UNION
		                                        SELECT ltrim(rtrim(AD.CodInsumo)) as 'Codigo',
		                                        ltrim(rtrim(B.ARTICULO)) as 'Articulo',
		                                        ltrim(rtrim(E.DescripcionUnidad)) as 'Unidad',
		                                        LTRIM(rtrim(CAST(AD.CANTIDAD * -1 AS VARCHAR(12)))) as 'Cantidad',
		                                        ltrim(rtrim(S.NombreSucursal)) as 'SucSale',
		                                        ltrim(rtrim(R.NombreSucursal)) as 'SucRecibe',
		                                        ltrim(rtrim(cast(A.FECHA AS VARCHAR(20)))) as 'Fecha',
		                                        ISNULL(ltrim(rtrim(LS.CodUsuario + '-' + LS.NOMBRE +' '+ LS.PATERNO +' '+ LS.MATERNO)),'') as 'UsuarioSale',
		                                        '' as 'UsuarioRecibe'

		                                        FROM SOLTENIX.TransferenciaSucursal A 
		                                        INNER JOIN SOLTENIX.TransferenciaSucursalDetalle AD 
		                                        ON A.NumOperacionTransferencia = AD.NumOperacionTransferencia AND A.SucRecibe = AD.SucRecibe AND A.SucSale = AD.SucSale
		                                        LEFT JOIN SOLTENIX.StockInsumo B ON AD.CodInsumo = B.CodInsumo 
		                                        LEFT JOIN SOLTENIX.UNIDADES E ON B.CodUnidad = E.CodUnidad
		                                        LEFT JOIN SOLTENIX.SUCURSALES S ON A.SucSale = S.CodSucursal
		                                        LEFT JOIN SOLTENIX.SUCURSALES R ON A.SucRecibe = R.CodSucursal
		                                        left join SOLTENIX.PERSONAL LS ON A.CodUsuarioSale = LS.CodUsuario
		                                        WHERE MONTH(A.FECHA) = @MES AND YEAR(A.FECHA) = YEAR(@FECHAINI)
			                                          AND AD.CodInsumo = @CodInsumo
			                                          AND (@CodSucursal =A.SucSale or @CodSucursal = '')
		                                        ORDER BY FECHA 
			
	                                        END";

            // With an empty @CodSucursal each confirmed transfer of the item can appear twice,
            // positive at its receiver and negative at its sender. Totals over all branches then
            // come to received minus sent.
            SqlParameter _CodInsumo = new SqlParameter("@CodInsumo", pCodInsumo);
            SqlParameter _CodSucursal = new SqlParameter("@CodSucursal", pCodSucursal);
            SqlParameter _FechaIni = new SqlParameter("@FECHAINI", pFechaIni);
            SqlParameter _FechaFin = new SqlParameter("@FECHAFIN", pFechaFin);
            // pMes follows the same rule as the other Historial methods: 0 means a day range, and
            // 1 through 12 means that month of pFechaIni's year.
            SqlParameter _pMes = new SqlParameter("@MES", pMes);
            var parameters = new object[] { _CodInsumo, _CodSucursal, _FechaIni, _FechaFin, _pMes };
            // The transfer DTO is filled from the aliases of the first SELECT in whichever branch
            // runs: Codigo, Articulo, Unidad, Cantidad, SucSale, SucRecibe, Fecha, UsuarioSale and
            // UsuarioRecibe.
            var data = contexto.Database.SqlQuery<ObtenerReconstruccionTransferenciasSucursalConteoDto>(sql, parameters).ToList();

            // The list keeps the server's ordering; it is empty, not null, when no transfer
            // matches.
            return data;
        }

        /// <summary>
        /// Retorna un listado para obtener las reconstrucciones de salidas para conteo
        /// [SOLTENIX].[SpObtenerReconstruccionSalidasConteo]
        /// </summary>
        /// <param name="pCodInsumo"></param>
        /// <param name="pCodSucursal"></param>
        /// <param name="pFechaIni"></param>
        /// <param name="pFechaFin"></param>
        /// <param name="pMes"></param>
        /// <param name="contexto"></param>
        /// <returns></returns>
        public List<ObtenerReconstruccionIngresosConteoDto> ObtenerReconstruccionSalidasConteoHistorial(string pCodInsumo, string pCodSucursal,
            DateTime pFechaIni, DateTime pFechaFin, int pMes,
            EVNETECEntities contexto)
        {
            // Lists every IngresoSalidasAlmacen detail line of the item, entries and exits alike,
            // for one branch, or for all branches when @CodSucursal is empty. TipoIngreso carries
            // the MotivoSalidaIngreso description for the header's CodMotivo. As in the current
            // version, Cantidad holds SaldoActual and Sucursal holds the moved quantity. @MES = 0
            // filters by an inclusive day range on FECHA; any other value filters by month @MES in
            // @FECHAINI's year.
            var sql = $@"IF(@MES = 0)
	                                        BEGIN
		                                        SELECT 
		                                        ltrim(rtrim(AD.CodInsumo)) as 'Codigo',
		                                        ltrim(rtrim(B.ARTICULO)) as 'Articulo',
		                                        ltrim(rtrim(E.DescripcionUnidad)) as 'Unidad',
		                                        ltrim(rtrim(cast(AD.SaldoActual as varchar(12)))) as 'Cantidad',
		                                        ltrim(rtrim(cast(AD.CANTIDAD as varchar(12)))) as 'Sucursal',
		                                        ltrim(rtrim(cast(A.FECHA as varchar(20)))) as 'Fecha',
		                                        ltrim(rtrim(L.CodUsuario + '-' + L.NOMBRE +' '+ L.PATERNO +' '+ L.MATERNO)) as 'Usuario',
		                                        M.DESCRIPCION AS TipoIngreso, '' AS 'Estado'
		                                        FROM SOLTENIX.IngresoSalidasAlmacen A 
		                                        INNER JOIN SOLTENIX.IngresoSalidasAlmacenDetalle AD 
		                                        ON A.NroIngresoSalida = AD.NroIngresoSalida AND A.CodSucursal = AD.CodSucursal
		                                        LEFT JOIN SOLTENIX.StockInsumo B ON AD.CodInsumo = B.CodInsumo 
		                                        LEFT JOIN SOLTENIX.UNIDADES E ON B.CodUnidad = E.CodUnidad
		                                        LEFT JOIN SOLTENIX.PERSONAL L ON A.CodUsuario=L.CodUsuario
		                                        LEFT JOIN [SOLTENIX].MotivoSalidaIngreso M ON A.CodMotivo = M.CodMotivo
		                                        WHERE AD.CodInsumo = @CodInsumo AND (A.CodSucursal = @CodSucursal or @CodSucursal = '')
		                                        and  convert (char(8), A.FECHA ,112) BETWEEN convert (char(8),@FECHAINI,112) AND convert (char(8),@FECHAFIN,112)
	                                        END
	                                        ELSE
	                                        BEGIN
		                                        SELECT 
		                                        ltrim(rtrim(AD.CodInsumo)) as 'Codigo',
		                                        ltrim(rtrim(B.ARTICULO)) as 'Articulo',
		                                        ltrim(rtrim(E.DescripcionUnidad)) as 'Unidad',
		                                        ltrim(rtrim(cast(AD.SaldoActual as varchar(12)))) as 'Cantidad',
		                                        ltrim(rtrim(cast(AD.CANTIDAD as varchar(12)))) as 'Sucursal',
		                                        ltrim(rtrim(cast(A.FECHA as varchar(20)))) as 'Fecha',
		                                        ltrim(rtrim(L.CodUsuario + '-' + L.NOMBRE +' '+ L.PATERNO +' '+ L.MATERNO)) as 'Usuario',
		                                        M.DESCRIPCION AS TipoIngreso, '' AS 'Estado'
		                                        FROM SOLTENIX.IngresoSalidasAlmacen A 
		                                        INNER JOIN SOLTENIX.IngresoSalidasAlmacenDetalle AD 
		                                        ON A.NroIngresoSalida = AD.NroIngresoSalida AND A.CodSucursal = AD.CodSucursal
		                                        LEFT JOIN SOLTENIX.StockInsumo B ON AD.CodInsumo = B.CodInsumo 
		                                        LEFT JOIN SOLTENIX.UNIDADES E ON B.CodUnidad = E.CodUnidad
		                                        LEFT JOIN SOLTENIX.PERSONAL L ON A.CodUsuario=L.CodUsuario
		                                        LEFT JOIN [SOLTENIX].MotivoSalidaIngreso M ON A.CodMotivo = M.CodMotivo
		                                        WHERE AD.CodInsumo = @CodInsumo AND (A.CodSucursal = @CodSucursal or @CodSucursal = '')
		                                        AND MONTH(A.FECHA) = @MES AND YEAR(A.FECHA) = YEAR(@FECHAINI)
	                                        END";

            // TipoIngreso is not wrapped in ISNULL, so a header whose CodMotivo has no
            // MotivoSalidaIngreso match yields NULL there rather than an empty string.
            SqlParameter _CodInsumo = new SqlParameter("@CodInsumo", pCodInsumo);
            SqlParameter _CodSucursal = new SqlParameter("@CodSucursal", pCodSucursal);
            SqlParameter _FechaIni = new SqlParameter("@FECHAINI", pFechaIni);
            SqlParameter _FechaFin = new SqlParameter("@FECHAFIN", pFechaFin);
            // Month mode reads only MONTH and YEAR of the header FECHA, so pFechaFin has no effect
            // on it.
            SqlParameter _pMes = new SqlParameter("@MES", pMes);
            var parameters = new object[] { _CodInsumo, _CodSucursal, _FechaIni, _FechaFin, _pMes };
            // One row per detail line, mapped by alias onto the income DTO.
            var data = contexto.Database.SqlQuery<ObtenerReconstruccionIngresosConteoDto>(sql, parameters).ToList();
            return data;
        }

        /// <summary>
        /// Retorna un listado para obtener las reconstrucciones de refrigerios para conteo
        /// [SOLTENIX].[SpObtenerReconstruccionRefrigerioConteo]
        /// </summary>
        /// <param name="pCodInsumo"></param>
        /// <param name="pCodSucursal"></param>
        /// <param name="pFechaIni"></param>
        /// <param name="pFechaFin"></param>
        /// <param name="pMes"></param>
        /// <param name="contexto"></param>
        /// <returns></returns>
        public List<ObtenerReconstruccionIngresosConteoDto> ObtenerReconstruccionRefrigerioConteoHistorial(string pCodInsumo, string pCodSucursal,
            DateTime pFechaIni, DateTime pFechaFin, int pMes,
            EVNETECEntities contexto)
        {
            // Range mode needs both the material row's FECHA and the header's FechaHoraRegistro
            // inside the day range. It keeps only non-cancelled type 'R' rows for the product on
            // the detail line, and applies the branch code to the material, header and SUCURSALES
            // rows, each accepting an empty code as all branches. Refrigerios is left-joined, but
            // its detail is inner-joined on header columns, so material rows without a header drop
            // out. Usuario carries the detail person's names and TipoIngreso the header user's
            // names, both prefixed by the header's CodUsuario.
            var sql = $@"IF(@MES=0)
                                            BEGIN

	                                            SELECT distinct ltrim(rtrim(A.CodInsumo)) as 'Codigo',
	                                            ltrim(rtrim(B.ARTICULO)) as 'Articulo',
	                                            ltrim(rtrim(E.DescripcionUnidad)) as 'Unidad',
	                                            ltrim(rtrim(cast(A.CANTIDAD as varchar(12)))) as 'Cantidad',
	                                            ltrim(rtrim(S.NombreSucursal)) as 'Sucursal', ltrim(rtrim(cast(A.FECHA as varchar(20)))) as 'Fecha',
	                                            ltrim(rtrim(R .CodUsuario + '-' + L.NOMBRE +' '+ L.PATERNO +' '+ L.MATERNO)) as 'Usuario',
	                                            ltrim(rtrim(R .CodUsuario + '-' + LR.NOMBRE +' '+ LR.PATERNO +' '+ LR.MATERNO)) as 'TipoIngreso',
	                                            ' ' AS 'Estado'
	                                            FROM SOLTENIX.MaterialUsoProduccion A
	                                            LEFT JOIN SOLTENIX.StockInsumo B ON A.CodInsumo = B.CodInsumo 
	                                            LEFT JOIN SOLTENIX.REFRIGERIOS R ON  A.JORNALIZACION = R.NumRefrigerio AND A.CodSucursal = R.CodSucursal
	                                            INNER JOIN SOLTENIX.RefrigeriosDetalle RD 
	                                            ON R.NumRefrigerio = RD.NumRefrigerio AND R.CodSucursal = RD.CodSucursal
	                                            and A.CodProducto= RD.CodProducto 
	                                            LEFT JOIN SOLTENIX.UNIDADES E ON B.CodUnidad = E.CodUnidad
	                                            LEFT JOIN SOLTENIX.SUCURSALES S ON R.CodSucursal=S.CodSucursal AND A.CodSucursal = S.CodSucursal
	                                            left join SOLTENIX.PERSONAL L ON RD.CodUsuarioRefrigerio = L.CodUsuario
	                                            left join SOLTENIX.PERSONAL LR ON R.CodUsuario=LR.CodUsuario
	                                            WHERE  convert (char(8),A.FECHA,112) BETWEEN convert (char(8),@FECHAINI,112) AND convert (char(8),@FECHAFIN,112)
	                                            and convert (char(8),R.FechaHoraRegistro,112) BETWEEN convert (char(8),@FECHAINI,112) AND convert (char(8),@FECHAFIN,112)
	                                            AND A.CodTipoProduccion= 'R'
	                                            AND A.CodInsumo = @CodInsumo
	                                            AND A.CodProducto = RD.CodProducto
	                                            AND (R.CodSucursal=@CodSucursal or @CodSucursal= '')
	                                            AND (A.CodSucursal=@CodSucursal or @CodSucursal= '')
	                                            and (S.CodSucursal = @CodSucursal or @CodSucursal= '')
	                                            AND ANULADO =0
		  
                                            END
                                            ELSE
                                            BEGIN
	                                            SELECT distinct ltrim(rtrim(A.CodInsumo)) as 'Codigo',
	                                            ltrim(rtrim(B.ARTICULO)) as 'Articulo',
	                                            ltrim(rtrim(E.DescripcionUnidad)) as 'Unidad',
	                                            ltrim(rtrim(cast(A.CANTIDAD as varchar(12)))) as 'Cantidad',
	                                            ltrim(rtrim(S.NombreSucursal)) as 'Sucursal',
	                                            ltrim(rtrim(cast(A.FECHA as varchar(20)))) as 'Fecha',
	                                            ltrim(rtrim(R .CodUsuario + '-' + L.NOMBRE +' '+ L.PATERNO +' '+ L.MATERNO)) as 'Usuario',
	                                            ltrim(rtrim(R .CodUsuario + '-' + LR.NOMBRE +' '+ LR.PATERNO +' '+ LR.MATERNO)) as 'TipoIngreso',
	                                            ' ' AS 'Estado'

	                                            FROM SOLTENIX.MaterialUsoProduccion A
		
	                                            LEFT JOIN SOLTENIX.StockInsumo B ON A.CodInsumo = B.CodInsumo 
		
	                                            LEFT JOIN SOLTENIX.REFRIGERIOS R ON  A.JORNALIZACION = R.NumRefrigerio AND A.CodSucursal = R.CodSucursal
	                                            INNER JOIN SOLTENIX.RefrigeriosDetalle RD 
	                                            ON R.NumRefrigerio = RD.NumRefrigerio AND R.CodSucursal = RD.CodSucursal
	                                            and A.CodProducto= RD.CodProducto
	                                            LEFT JOIN SOLTENIX.ExistenciaDiaria D ON D.CodInsumo=B.CodInsumo AND CONVERT(CHAR(8),D.FECHA,112)= CONVERT(CHAR(8), R.FechaHoraRegistro,112)
	                                            LEFT JOIN SOLTENIX.UNIDADES E ON B.CodUnidad = E.CodUnidad
	                                            LEFT JOIN SOLTENIX.SUCURSALES S ON R.CodSucursal=S.CodSucursal AND A.CodSucursal=S.CodSucursal
	                                            left join SOLTENIX.PERSONAL L ON RD.CodUsuarioRefrigerio = L.CodUsuario
	                                            left join SOLTENIX.PERSONAL LR ON R.CodUsuario=LR.CodUsuario
		
	                                            WHERE MONTH(A.FECHA) = @MES AND YEAR(A.FECHA) = YEAR(@FECHAINI)
	                                            AND MONTH(R.FechaHoraRegistro) = @MES
	                                            AND MONTH(D.FECHA) = @MES AND D.PROCESADO = 1
	                                            AND A.CodTipoProduccion= 'R'
	                                            AND A.CodInsumo = @CodInsumo
	                                            AND A.CodProducto = RD.CodProducto
	                                            AND (R.CodSucursal= @CodSucursal or @CodSucursal= '')
	                                            AND (A.CodSucursal= @CodSucursal or @CodSucursal= '')
	                                            and (S.CodSucursal = @CodSucursal or @CodSucursal= '')
	                                            AND ANULADO =0
                                            END";

            // Month mode adds a join to ExistenciaDiaria on item and on the refreshment's
            // registration day. It keeps only rows where that day has a processed record
            // (PROCESADO = 1) in month @MES. That join has no branch condition, so a processed
            // record of any branch qualifies, and the extra matches it produces are folded by
            // DISTINCT because no column of D is selected.
            SqlParameter _CodInsumo = new SqlParameter("@CodInsumo", pCodInsumo);
            SqlParameter _CodSucursal = new SqlParameter("@CodSucursal", pCodSucursal);
            SqlParameter _FechaIni = new SqlParameter("@FECHAINI", pFechaIni);
            SqlParameter _FechaFin = new SqlParameter("@FECHAFIN", pFechaFin);
            // In month mode the year is checked only on the material row's FECHA; the header and
            // ExistenciaDiaria dates are checked by month alone.
            SqlParameter _pMes = new SqlParameter("@MES", pMes);
            var parameters = new object[] { _CodInsumo, _CodSucursal, _FechaIni, _FechaFin, _pMes };
            // The text columns map onto the income DTO; an empty list means no qualifying
            // refreshment.
            var data = contexto.Database.SqlQuery<ObtenerReconstruccionIngresosConteoDto>(sql, parameters).ToList();
            return data;
        }

        /// <summary>
        /// Retorna un listado para obtener las reconstrucciones de controles de calidad
        /// [SOLTENIX].[SpObtenerReconstruccionControlCalidadConteo]
        /// </summary>
        /// <param name="pCodInsumo"></param>
        /// <param name="pCodSucursal"></param>
        /// <param name="pFechaIni"></param>
        /// <param name="pFechaFin"></param>
        /// <param name="pMes"></param>
        /// <param name="contexto"></param>
        /// <returns></returns>
        public List<ObtenerReconstruccionIngresosConteoDto> ObtenerReconstruccionControlCalidadConteooHistorial(string pCodInsumo, string pCodSucursal,
            DateTime pFechaIni, DateTime pFechaFin, int pMes,
            EVNETECEntities contexto)
        {
            // Range mode keeps type 'C' material rows whose control FechaHora day falls in the
            // inclusive range. The product must appear on the control's detail, and the branch is
            // one given branch or, with an empty code, all branches. Fecha reports the control's
            // FechaHora. There is no DISTINCT, so a control listing the product on several detail
            // lines yields one row per line.
            var sql = $@"IF(@MES=0)
                                            BEGIN
		                                            SELECT 
		                                            ltrim(rtrim(A.CodInsumo)) as 'Codigo',
		                                            ltrim(rtrim(B.ARTICULO)) as 'Articulo',
		                                            ltrim(rtrim(E.DescripcionUnidad)) as 'Unidad',
		                                            ltrim(rtrim(cast(A.CANTIDAD as varchar(12)))) as 'Cantidad',
		                                            ltrim(rtrim(S.NombreSucursal)) as 'Sucursal',
		                                            ltrim(rtrim(cast(C.FechaHora as varchar(20)))) as 'Fecha',
		                                            ltrim(rtrim(L.CodUsuario + '-' + L.NOMBRE +' '+ L.PATERNO +' '+ L.MATERNO)) as 'Usuario',
		                                            'CONTROL POR PRODUCTO' AS 'TipoIngreso',' ' AS 'Estado'

		                                            FROM SOLTENIX.MaterialUsoProduccion A
		                                            LEFT JOIN SOLTENIX.ControlCalidad C ON A.JORNALIZACION = C.IdControlCalidad AND A.CodSucursal = C.CodSucursal
		                                            INNER JOIN SOLTENIX.ControlCalidadDetalle CD 
		                                            ON C.IdControlCalidad = CD.IdControlCalidad AND C.CodSucursal = CD.CodSucursal
		                                            LEFT JOIN SOLTENIX.StockInsumo B ON A.CodInsumo = B.CodInsumo 
		                                            LEFT JOIN SOLTENIX.UNIDADES E ON B.CodUnidad = E.CodUnidad
		                                            LEFT JOIN SOLTENIX.SUCURSALES S ON C.CodSucursal = S.CodSucursal
		                                            left join SOLTENIX.PERSONAL L ON C.CodUsuario = L.CodUsuario
		                                            WHERE  convert (char(8),C.FechaHora,112) BETWEEN convert (char(8),@FECHAINI,112) AND convert (char(8),@FECHAFIN,112)
								
		                                            AND A.CodTipoProduccion= 'C'
		                                            AND A.CodInsumo = @CodInsumo
		                                            AND A.CodProducto = CD.CodProducto
	                                                AND (@CodSucursal = C.CodSucursal OR @CodSucursal= '')
                                            END
                                            ELSE
                                            BEGIN
		                                            SELECT 
		                                            ltrim(rtrim(A.CodInsumo)) as 'Codigo',
		                                            ltrim(rtrim(B.ARTICULO)) as 'Articulo',
		                                            ltrim(rtrim(E.DescripcionUnidad)) as 'Unidad',
		                                            ltrim(rtrim(cast(A.CANTIDAD as varchar(12)))) as 'Cantidad',
		                                            ltrim(rtrim(S.NombreSucursal)) as 'Sucursal',
		                                            ltrim(rtrim(cast(C.FechaHora as varchar(20)))) as 'Fecha',
		                                            ltrim(rtrim(L.CodUsuario + '-' + L.NOMBRE +' '+ L.PATERNO +' '+ L.MATERNO)) as 'Usuario',
		                                            'CONTROL POR PRODUCTO' AS 'TipoIngreso',' ' AS '  '

		                                            FROM SOLTENIX.MaterialUsoProduccion A
		                                            LEFT JOIN SOLTENIX.ControlCalidad C ON A.JORNALIZACION = C.IdControlCalidad AND A.CodSucursal = C.CodSucursal
		                                            INNER JOIN SOLTENIX.ControlCalidadDetalle CD 
		                                            ON C.IdControlCalidad = CD.IdControlCalidad AND C.CodSucursal = CD.CodSucursal
		                                            LEFT JOIN SOLTENIX.StockInsumo B ON A.CodInsumo = B.CodInsumo 
		                                            LEFT JOIN SOLTENIX.ExistenciaDiaria D ON D.CodInsumo = B.CodInsumo AND CONVERT (CHAR(8),D.FECHA,112) = CONVERT(CHAR(8), C.FechaHora ,112)
		                                            LEFT JOIN SOLTENIX.UNIDADES E ON B.CodUnidad = E.CodUnidad
		                                            LEFT JOIN SOLTENIX.SUCURSALES S ON C.CodSucursal = S.CodSucursal
		                                            left join SOLTENIX.PERSONAL L ON C.CodUsuario = L.CodUsuario

		                                            WHERE  MONTH(C.FechaHora)=@MES AND YEAR(C.FechaHora) = YEAR(@FECHAINI)
			                                               AND MONTH(D.FECHA)=@MES	AND D.PROCESADO =1				
				                                            AND A.CodTipoProduccion= 'C'
				                                            AND A.CodInsumo = @CodInsumo
				                                            AND A.CodProducto = CD.CodProducto
			                                              AND (@CodSucursal = C.CodSucursal OR @CodSucursal= '' )

                                            END";

            // Month mode filters on month @MES of @FECHAINI's year using FechaHora. It also
            // requires a processed ExistenciaDiaria row for the item, of any branch, on the
            // control's day within that month. Nothing groups or deduplicates here, so each such
            // ExistenciaDiaria row repeats the material row in the output.
            SqlParameter _CodInsumo = new SqlParameter("@CodInsumo", pCodInsumo);
            SqlParameter _CodSucursal = new SqlParameter("@CodSucursal", pCodSucursal);
            SqlParameter _FechaIni = new SqlParameter("@FECHAINI", pFechaIni);
            SqlParameter _FechaFin = new SqlParameter("@FECHAFIN", pFechaFin);
            // pMes 0 selects the day range; 1 through 12 selects that month, and only the year of
            // pFechaIni is used then.
            SqlParameter _pMes = new SqlParameter("@MES", pMes);
            var parameters = new object[] { _CodInsumo, _CodSucursal, _FechaIni, _FechaFin, _pMes };
            // The same income DTO is used, with TipoIngreso set to the fixed control label in both
            // modes.
            var data = contexto.Database.SqlQuery<ObtenerReconstruccionIngresosConteoDto>(sql, parameters).ToList();
            return data;
        }

        /// <summary>
        /// Retorna un listado para obtener las reconstrucciones de diferencias para conteo
        /// [SOLTENIX].[SpObtenerReconstruccionDiferenciasConteo]
        /// </summary>
        /// <param name="pCodInsumo"></param>
        /// <param name="pCodSucursal"></param>
        /// <param name="pFechaIni"></param>
        /// <param name="pFechaFin"></param>
        /// <param name="pMes"></param>
        /// <param name="contexto"></param>
        /// <returns></returns>
        public List<ObtenerReconstruccionIngresosConteoDto> ObtenerReconstruccionDiferenciasConteoHistorial(string pCodInsumo, string pCodSucursal,
            DateTime pFechaIni, DateTime pFechaFin, int pMes,
            EVNETECEntities contexto)
        {
            // Rebuilds daily count differences straight from ExistenciaDiaria, reached through
            // PlantillaStock by item and template code. Because the WHERE clause tests E's
            // columns, the left join behaves as an inner one. Both modes require exact item and
            // branch matches, so an empty @CodSucursal returns nothing, and both require active
            // StockInsumo and UNIDADES rows. @MES = 0 filters FECHA by inclusive day range; any
            // other value filters by month @MES in @FECHAINI's year.
            var sql = $@"IF(@MES=0)
                                            BEGIN		  
	                                            SELECT ltrim(rtrim(E.CodInsumo)) as 'Codigo',
		                                            ltrim(rtrim(I.ARTICULO)) as 'Articulo',
		                                            ltrim(rtrim(U.DescripcionUnidad)) as 'Unidad',
		                                            ltrim(rtrim(cast(E.DIFERENCIA as varchar(12)))) as 'Cantidad',
		                                            ltrim(rtrim(cast(E.InventarioFinal as varchar(12)))) as 'Sucursal',
		                                            cast((E.VENTAS -(((E.INICIAL + E.CantIngreso + E.CantTraspaso ) - 
		                                            E.CantDesperdiciada - CantRefrigerio - CantControlCalidad) - CantVerificada )) as varchar(12)) as 'Fecha',
		                                            ltrim(rtrim(cast(E.CantVerificada as varchar(12)))) as 'Usuario',
		                                            ltrim(rtrim(cast(E.FECHA as varchar(20)))) as 'TipoIngreso',
		                                            ltrim(rtrim(E.FechaConfirmacion)) as 'Estado'

	                                            FROM SOLTENIX.PlantillaStock S
	                                            LEFT JOIN SOLTENIX.ExistenciaDiaria E ON S.CodInsumo=E.CodInsumo  and S.CodPlantilla = E.CodPlantilla
	                                            LEFT JOIN SOLTENIX.StockInsumo I ON S.CodInsumo=I.CodInsumo
	                                            LEFT JOIN SOLTENIX.UNIDADES U ON I.CodUnidad = U.CodUnidad
	                                            WHERE E.CodInsumo = @CodInsumo AND E.CodSucursal = @CodSucursal
	                                            AND  convert (char(8),E.FECHA ,112) BETWEEN convert (char(8),@FECHAINI,112) AND convert (char(8),@FECHAFIN,112)
	                                            AND I.ACTIVO = 1 AND U.ACTIVO = 1
                                            END
                                            ELSE
                                            BEGIN
	                                            SELECT ltrim(rtrim(E.CodInsumo)) as 'Codigo',
		                                            ltrim(rtrim(I.ARTICULO)) as 'Articulo',
		                                            ltrim(rtrim(U.DescripcionUnidad)) as 'Unidad',
		                                            ltrim(rtrim(cast(E.DIFERENCIA as varchar(12)))) as 'Cantidad',
		                                            ltrim(rtrim(cast(E.InventarioFinal as varchar(12)))) as 'Sucursal',
		                                            cast((E.VENTAS -(((E.INICIAL + E.CantIngreso + E.CantTraspaso ) - 
		                                            E.CantDesperdiciada - CantRefrigerio - CantControlCalidad) - CantVerificada )) as varchar(12)) as 'Fecha',
		                                            ltrim(rtrim(cast(E.CantVerificada as varchar(12)))) as 'Usuario',
		                                            ltrim(rtrim(cast(E.FECHA as varchar(20)))) as 'TipoIngreso',
		                                            ltrim(rtrim(E.FechaConfirmacion)) as 'Estado'

	                                            FROM SOLTENIX.PlantillaStock S
	                                            LEFT JOIN SOLTENIX.ExistenciaDiaria E ON S.CodInsumo=E.CodInsumo  and S.CodPlantilla=E.CodPlantilla
	                                            LEFT JOIN SOLTENIX.StockInsumo I ON S.CodInsumo=I.CodInsumo
	                                            LEFT JOIN SOLTENIX.UNIDADES U ON I.CodUnidad = U.CodUnidad
	                                            WHERE E.CodInsumo = @CodInsumo AND E.CodSucursal = @CodSucursal
	                                            AND MONTH(E.FECHA) = @MES AND YEAR(E.FECHA) = YEAR(@FECHAINI) AND I.ACTIVO = 1 AND U.ACTIVO = 1
		
                                            END";

            // The income DTO is reused with other meanings: Cantidad is DIFERENCIA, Sucursal is
            // InventarioFinal, Fecha is a computed balance, Usuario is CantVerificada, TipoIngreso
            // is the record's FECHA and Estado is its FechaConfirmacion.
            SqlParameter _CodInsumo = new SqlParameter("@CodInsumo", pCodInsumo);
            // The Fecha value is VENTAS minus ((INICIAL + CantIngreso + CantTraspaso −
            // CantDesperdiciada − CantRefrigerio − CantControlCalidad) − CantVerificada). Example:
            // INICIAL 10, CantIngreso 5, CantTraspaso 2, CantDesperdiciada 1, CantRefrigerio 2 and
            // CantControlCalidad 1 give 13; less CantVerificada 12 gives 1; with VENTAS 3 the
            // value is 2. A NULL in any term makes the whole value NULL, and unlike the other
            // columns it is not trimmed.
            SqlParameter _CodSucursal = new SqlParameter("@CodSucursal", pCodSucursal);
            // An ExistenciaDiaria row is returned once for each PlantillaStock row that shares its
            // item and template code, so a pair listed twice in PlantillaStock doubles the output.
            SqlParameter _FechaIni = new SqlParameter("@FECHAINI", pFechaIni);
            SqlParameter _FechaFin = new SqlParameter("@FECHAFIN", pFechaFin);
            SqlParameter _pMes = new SqlParameter("@MES", pMes);
            var parameters = new object[] { _CodInsumo, _CodSucursal, _FechaIni, _FechaFin, _pMes };
            // The query runs here, and each ExistenciaDiaria day becomes one text row in the list.
            var data = contexto.Database.SqlQuery<ObtenerReconstruccionIngresosConteoDto>(sql, parameters).ToList();
            return data;
        }
    }
}
