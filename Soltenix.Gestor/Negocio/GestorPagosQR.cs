/*
 * Serves the QR-payment reports and lookups by running hand-written SQL Server text and stored
 * procedures on the context's database, each value passed as a named SqlParameter. The two reports
 * and the company-product lookup branch inside the SQL on one parameter, choosing between a wide
 * listing and a narrow single-record check, so one method covers both uses. Two methods map rows
 * to DTOs by column name through Database.SqlQuery; ObtenerDatosEmpresaProducto instead fills a
 * DataTable through an adapter on the context's own connection. The two procedure calls return the
 * first ResultadoDto row of spPagosQrBcpConsultas or spPagosQrBcpInsertUpdate.
 */
using Soltenix.Gestor.Interfaces;
using Soltenix.Comun.Utils;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace Soltenix.Gestor.Negocio
{
    public class GestorPagosQR : IGestorPagosQR
    {
        /// <summary>
        /// pFechaInicio and pFechaFinal are compared as text against CONVERT(CHAR(8), …, 112),
        /// which is yyyymmdd, so they must use that same eight-character form; whole days are
        /// compared, so both bounds are inclusive.
        /// </summary>
        public List<ReportePagosQRDto> ReportePagosQR(string pFechaInicio, string pFechaFinal, string pCodSucursal, string pNumTranasaccion, EVNETECEntities contexto)
        {
            // With an empty transaction number the range report unions temporary and final
            // payments with their invoices, shows Estado 'A' as 'Anulado' and treats an empty
            // branch as every branch; otherwise only a branch plus transaction lookup runs, dates
            // are ignored, the branch must match exactly and the invoice columns come back blank
            // or 0. Fecha uses style 103, dd/mm/yyyy.
            string query = string.Format(@"IF @chrNumtransaccion = ''
                                                BEGIN
	                                                SELECT S.NombreSucursal AS Sucursal, convert(char(10),A.FechaHoraRegistro,103) as Fecha, A.NumTransaccion,
	                                                F.NumAutorizacion, F.Factura, F.Nombre, F.Cobrado, CASE WHEN F.Estado = 'A' THEN 'Anulado'
	                                                ELSE '' END AS Estado, A.CodSucursal
                                                FROM SOLTENIX.PagosQrTemp A 
                                                INNER JOIN SOLTENIX.FacturTemp F ON A.IdFactur = F.IdFactur AND A.CodSucursal = F.CodSucursal
                                                INNER JOIN SOLTENIX.Sucursales S ON A.CodSucursal = S.CodSucursal 		
                                                WHERE CONVERT(CHAR(8), A.FechaHoraRegistro, 112) >= @vchFechaInicio AND CONVERT(CHAR(8), A.FechaHoraRegistro, 112) <= @vchFechaFinal 
                                                AND (A.CodSucursal = @chrSucursal OR @chrSucursal = '') 
                                                UNION ALL
                                                SELECT S.NombreSucursal AS SUCURSAL, convert(char(10),A.FechaHoraRegistro,103) as fecha, A.NumTransaccion,
	                                                F.NumAutorizacion, F.Factura, F.Nombre, F.Cobrado, CASE WHEN F.Estado = 'A' THEN 'Anulado'
	                                                ELSE '' END AS Estado, A.CodSucursal
                                                FROM SOLTENIX.PagosQr A 
                                                INNER JOIN SOLTENIX.Factur F ON A.IdFactur = F.IdFactur AND A.CodSucursal = F.CodSucursal
                                                INNER JOIN SOLTENIX.Sucursales S ON A.CodSucursal = S.CodSucursal 		
                                                WHERE CONVERT(CHAR(8), A.FechaHoraRegistro, 112) >= @vchFechaInicio AND CONVERT(CHAR(8), A.FechaHoraRegistro, 112) <= @vchFechaFinal 
                                                AND (A.CodSucursal = @chrSucursal OR @chrSucursal = '')
                                                END
                                                ELSE
                                                BEGIN
	                                                SELECT '' Sucursal, convert(char(10), FechaHoraRegistro,103) as Fecha, NumTransaccion,
	                                                    '' AS NumAutorizacion, 0 AS Factura, '' AS Nombre, 0 AS Cobrado, '' AS Estado, CodSucursal 
                                                    FROM SOLTENIX.PagosQrTemp
	                                                WHERE  CodSucursal = @chrSucursal AND NumTransaccion = @chrNumtransaccion
	                                                UNION ALL
	                                                SELECT '' Sucursal, convert(char(10), FechaHoraRegistro,103) as Fecha, NumTransaccion,
	                                                    '' AS NumAutorizacion, 0 AS Factura, '' AS Nombre, 0 AS Cobrado, '' AS Estado, CodSucursal 
                                                    FROM SOLTENIX.PagosQr
	                                                WHERE  CodSucursal = @chrSucursal AND NumTransaccion = @chrNumtransaccion
                                                END");

            SqlParameter pFechaInicioParam = new SqlParameter("@vchFechaInicio", pFechaInicio);
            SqlParameter pFechaFinalParam = new SqlParameter("@vchFechaFinal", pFechaFinal);
            SqlParameter pCodSucursalParam = new SqlParameter("@chrSucursal", pCodSucursal);
            SqlParameter pNumTranasaccionParam = new SqlParameter("@chrNumtransaccion", pNumTranasaccion);
            // SqlQuery fills ReportePagosQRDto by matching result column names to property names,
            // so the SELECT aliases in both branches must keep those names.
            var resultado = contexto.Database.SqlQuery<ReportePagosQRDto>(query, pFechaInicioParam, pFechaFinalParam, pCodSucursalParam, pNumTranasaccionParam).ToList();

            return resultado;
        }

        public List<ReporteEmpresaProductoFacturaQRDto> ReporteEmpresaProductoFacturaQR(string pFechaInicio, string pFechaFinal, string pCodSucursal, string pEmpresa, int pNumTranasaccion, int pId, EVNETECEntities contexto)
        {
            // A transaction of 0 selects the range report for the company NIT, leaving out
            // annulled invoices; Cantidad is Importe divided by the product's stock price, rounded
            // to two places, so an Importe of 25 at a price of 10 gives 2.5. Any other value looks
            // up the single record by Id and bank transaction number, returning zeros and blanks
            // for the product columns.
            string query = string.Format(@"IF @intIdtransaccion = 0
                                            BEGIN
	                                            SELECT S.NombreSucursal AS Sucursal, A.Fecha, A.NroTransaccionBancaria, 
		                                            ST.Articulo, ROUND(A.IMPORTE/ST.PRECIO,2) AS Cantidad, A.Importe, A.NroCuentaOrigen, 
		                                            A.NroCuentaDestino, A.CiCliente, E.CodProducto, ST.Precio
	                                            FROM SOLTENIX.EmpresaProductoFactura A 
	                                            INNER JOIN SOLTENIX.Factur F ON A.IdFactur = F.IdFactur AND A.CodScursal = F.CodSucursal
	                                            INNER JOIN SOLTENIX.EmpresaProducto E ON A.ID = E.ID
	                                            INNER JOIN SOLTENIX.Sucursales S ON E.CodSucursal = S.CodSucursal
	                                            INNER JOIN SOLTENIX.StockProducto ST ON E.CodProducto = ST.CodProducto
	                                            WHERE CONVERT(CHAR(8), A.FECHA, 112) >= @vchFechaInicio AND CONVERT(CHAR(8), A.FECHA, 112) <= @vchFechaFinal 
	                                            AND (E.CodSucursal = @chrSucursal OR @chrSucursal = '') AND E.NIT = @vchEmpresa
	                                            AND F.Estado != 'A'
                                            END
                                            ELSE
                                            BEGIN
	                                            SELECT '' AS Sucursal, Fecha, NroTransaccionBancaria, 
		                                            '' AS Articulo, 0 AS Cantidad, 0 as Importe, NroCuentaOrigen, 
		                                            NroCuentaDestino, CiCliente, '' as CodProducto, 0 as Precio 
	                                            FROM SOLTENIX.EmpresaProductoFactura 
	                                            WHERE  Id = @intId AND NroTransaccionBancaria = @intIdtransaccion
                                            END");

            SqlParameter pFechaInicioParam = new SqlParameter("@vchFechaInicio", pFechaInicio);
            SqlParameter pFechaFinalParam = new SqlParameter("@vchFechaFinal", pFechaFinal);
            SqlParameter pCodSucursalParam = new SqlParameter("@chrSucursal", pCodSucursal);
            SqlParameter pEmpresaParam = new SqlParameter("@vchEmpresa", pEmpresa);
            SqlParameter pTransaccionParam = new SqlParameter("@intIdtransaccion", pNumTranasaccion);
            SqlParameter pIdParam = new SqlParameter("@intId", pId);
            var resultado = contexto.Database.SqlQuery<ReporteEmpresaProductoFacturaQRDto>(query, pFechaInicioParam, pFechaFinalParam, pCodSucursalParam,
                pEmpresaParam, pTransaccionParam, pIdParam).ToList();

            return resultado;
        }

        public DataTable ObtenerDatosEmpresaProducto(string pNit, string pCodProducto, string pCodSucursal, DateTime pFechaInicio, bool pActivo, EVNETECEntities contexto)
        {
            // With @ACTIVO = 1 it keeps active records whose start day is on or before the given
            // date and that are still valid, either because FechaFinal has not passed or because
            // SALDO is above zero; otherwise it lists every record starting on or after that date,
            // active or not. CodSucursal is compared after a cast to int, so '05' and '5' match.
            string query = string.Format(@"IF @ACTIVO = 1
                                        BEGIN
	                                        SELECT * FROM SOLTENIX.EmpresaProducto
	                                        WHERE NIT = @NIT AND CodProducto = @COD_PRODUCTO AND cast(CodSucursal as int) = cast(@COD_SUCURSAL as int) 
	                                        AND CONVERT(CHAR(8), FechaInicio,112) <= @FECHA_INICIO 
	                                        AND (FechaFinal >= GETDATE() OR SALDO > 0)
	                                        AND ACTIVO = 1
                                        END
                                        ELSE
                                        BEGIN
	                                        SELECT * FROM SOLTENIX.EmpresaProducto
	                                        WHERE NIT = @NIT AND CodProducto = @COD_PRODUCTO AND cast(CodSucursal as int) = cast(@COD_SUCURSAL as int) 
	                                        AND FechaInicio >= @FECHA_INICIO 
                                        END");

            SqlParameter pNitParam = new SqlParameter("@NIT", pNit);
            SqlParameter pCodProductoParam = new SqlParameter("@COD_PRODUCTO", pCodProducto);
            SqlParameter pCodSucursalParam = new SqlParameter("@COD_SUCURSAL", pCodSucursal);
            SqlParameter pFechaInicioParam = new SqlParameter("@FECHA_INICIO", pFechaInicio);
            SqlParameter pActivoParam = new SqlParameter("@ACTIVO", pActivo);

            // Rows are loaded straight into the table, so every EmpresaProducto column reaches it.
            DataTable resultadoTabla = new DataTable();
            // The cast requires the context to sit on SQL Server; the command borrows the
            // context's connection rather than opening its own, and disposing the command leaves
            // that connection in place.
            using (SqlCommand comando = new SqlCommand(query, (SqlConnection)contexto.Database.Connection))
            {
                comando.Parameters.AddRange(new SqlParameter[] { pNitParam, pCodProductoParam, pCodSucursalParam, pFechaInicioParam, pActivoParam });
                using (SqlDataAdapter adaptador = new SqlDataAdapter(comando))
                {
                    // Fill opens the connection if it was closed and closes it again afterwards,
                    // leaving it in the state it was found.
                    adaptador.Fill(resultadoTabla);
                }
            }

            return resultadoTabla;
        }

        public DataTable ProductoQrTransaccionesTempEstructura(EVNETECEntities contexto)
        {
            // The filter asks for a blank bank transaction, blank product code and habilitation
            // number 0, and TOP 1 caps the result, so the list holds zero or one
            // ProductoQrTransaccionesTempDto before it is turned into a table.
            string query = string.Format(@"Select top 1 * from SOLTENIX.ProductoQrTransaccionesTemp where NroTransaccionBancaria = '' AND CodProducto = '' AND NroHabilitacionCajero = 0");

            var resultado = contexto.Database.SqlQuery<ProductoQrTransaccionesTempDto>(query).ToList();

            DataTable resultadoTabla = UtilFunciones.ConvertirListaDataTable(resultado);

            return resultadoTabla;
        }

        /// <summary>
        /// Returns the procedure's single result row; the caller reads Data as JSON.
        /// </summary>
        public ResultadoDto spPagosQrBcpConsultas(int pOpciones, string pBusqueda, EVNETECEntities contexto)
        {
            // Both values go to the procedure positionally in the order written, option first and
            // search text second.
            string query = "  EXEC  [SOLTENIX].[spPagosQrBcpConsultas] @pOpciones, @pBusqueda";
            var pOpcionesParam = new SqlParameter("@pOpciones", pOpciones);
            var pBusquedaParam = new SqlParameter("@pBusqueda", pBusqueda);

            // First throws InvalidOperationException when the procedure returns no row, so an
            // empty result reaches the caller as an exception, not as null.
            return contexto.Database.SqlQuery<ResultadoDto>(query, pOpcionesParam, pBusquedaParam).First();
        }

        /// <summary>
        /// Runs on the caller's connection, so it joins the transaction the manager has open.
        /// </summary>
        public ResultadoDto spPagosQrBcpInsertUpdate(int pOpciones, string pEntidad, EVNETECEntities contexto)
        {
            // Here the entity text is passed before the option, the reverse of the method's
            // arguments and of the query procedure; the procedure receives them positionally in
            // this order.
            string query = "  EXEC  [SOLTENIX].[spPagosQrBcpInsertUpdate] @pEntidad, @pOpciones";
            var pEntidadParam = new SqlParameter("@pEntidad", pEntidad);
            var pOpcionesParam = new SqlParameter("@pOpciones", pOpciones);

            // As with the query procedure, only the first result row is read and an empty result
            // throws.
            return contexto.Database.SqlQuery<ResultadoDto>(query, pEntidadParam, pOpcionesParam).First();
        }
    }
}
