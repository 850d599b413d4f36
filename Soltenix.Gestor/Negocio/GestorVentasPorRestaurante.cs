/*
 * Runs sales summaries for a date range as raw SQL against the EF context. SqlQuery maps each
 * result onto a DTO by column name, and ToList executes it immediately.
 * TotalTiposVentasRestaurante totals each branch's sales in rows labelled Efectivo, Tarjeta and
 * Cuentas por Cobrar. The three CxC methods list invoice detail lines with nonzero CuentasXCobrar.
 * ObtieneVentasClientesCxC takes the buyer from ClientesCuentasPorCobrar for CodCliente '0001',
 * ObtieneVentasPersonalCxC takes it from Personal for CodCliente '0002', and
 * ObtieneVentasConsolidadoCxC returns both sets together. Every query compares days as yyyymmdd
 * text and leaves out invoices with ESTADO 'A'.
 */
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace Soltenix.Gestor.Negocio
{
    public class GestorVentasPorRestaurante : IGestorVentasPorRestaurante
    {
        /// <summary>
        /// Returns up to three rows per branch, one from each UNION branch, each grouped by branch
        /// name. The TIPO_VENTA literal differs in each branch, so UNION never merges rows across
        /// them. Invoices qualify only when their NroHabilitacionCajero appears in the CAJEROS
        /// subquery, which joins SUCURSALES and applies the same day-window condition. A branch
        /// with no card sales has no Tarjeta row, since an empty group yields no row rather than a
        /// zero.
        /// </summary>
        public List<VentasPorRestauranteDto> TotalTiposVentasRestaurante(DateTime pFechaDesde, DateTime pFechaHasta, EVNETECEntities contexto)
        {
            // Efectivo VENTAS is ANOTADO minus DESCUENTO and the other tenders: ANOTADO 100,
            // DESCUENTO 10, TARJETA 30, CuentasXCobrar 0 and VALES 0 adds 60. Its DESCUENTO shows
            // the summed discount only when TARJETA, CuentasXCobrar and VALES total 0 over the
            // group; otherwise it is 0. A row with any of these NULL makes the difference NULL,
            // which SUM skips. This NUMFACTURAS counts every qualifying invoice, while the other
            // two branches count only invoices with a nonzero amount in their column, so one
            // invoice can be counted in several rows.
            var strSql = string.Format($@"SELECT 'CONTADO' AS TIPO, RTRIM(S.NombreSucursal) AS NOMBRE_SUCURSAL,
	                                        'Efectivo' AS TIPO_VENTA, ISNULL(sum(ANOTADO - DESCUENTO - TARJETA -  CuentasXCobrar - VALES),0) AS VENTAS, 
	                                        'DESCUENTO' = CASE WHEN SUM(TARJETA + CuentasXCobrar + VALES) =  0 
	                                        THEN ISNULL(sum(DESCUENTO),0) ELSE 0 END, count(*) NUMFACTURAS, @dtmFecha AS FECHA_DESDE, @dtmFechaHasta AS FECHA_HASTA
                                        FROM [SOLTENIX].[FACTUR] 
                                        INNER JOIN SOLTENIX.SUCURSALES S ON [SOLTENIX].[FACTUR].CodSucursal = S.CodSucursal
                                        WHERE CONVERT(VARCHAR(8),FECHA,112) >= CONVERT(VARCHAR(8),@dtmFecha, 112)
	                                        AND CONVERT(VARCHAR(8),FECHA,112) <= CONVERT(VARCHAR(8),@dtmFechaHasta, 112) AND 
	                                        NroHabilitacionCajero IN (SELECT NroHabilitacionCajero
	                                        FROM SOLTENIX.CAJEROS 
	                                        INNER JOIN SOLTENIX.SUCURSALES S ON SOLTENIX.CAJEROS .CodSucursal = S.CodSucursal
	                                        WHERE CONVERT(VARCHAR(8),FECHA,112) >= CONVERT(VARCHAR(8),@dtmFecha, 112)
	                                        AND CONVERT(VARCHAR(8),FECHA,112) <= CONVERT(VARCHAR(8),@dtmFechaHasta, 112))
	                                        AND ESTADO != 'A'	
                                        GROUP BY RTRIM(S.NombreSucursal)	
                                        UNION
                                        SELECT 'CONTADO' AS TIPO, RTRIM(S.NombreSucursal) AS NOMBRE_SUCURSAL,
                                        'Tarjeta' AS TIPO_VENTA, ISNULL(sum(TARJETA),0) AS VENTAS, 
                                        ISNULL(sum(DESCUENTO),0) AS DESCUENTO, count(*) NUMFACTURAS, @dtmFecha AS FECHA_DESDE, @dtmFechaHasta AS FECHA_HASTA
	                                        FROM [SOLTENIX].[FACTUR] INNER JOIN SOLTENIX.SUCURSALES S ON [SOLTENIX].[FACTUR].CodSucursal = S.CodSucursal
	                                        WHERE CONVERT(VARCHAR(8),FECHA,112) >= CONVERT(VARCHAR(8),@dtmFecha, 112)
	                                        AND CONVERT(VARCHAR(8),FECHA,112) <= CONVERT(VARCHAR(8),@dtmFechaHasta, 112)
	                                        AND TARJETA != 0 AND 
	                                        NroHabilitacionCajero IN (SELECT NroHabilitacionCajero
		                                        FROM SOLTENIX.CAJEROS 
	                                        INNER JOIN SOLTENIX.SUCURSALES S ON SOLTENIX.CAJEROS .CodSucursal = S.CodSucursal
	                                        WHERE CONVERT(VARCHAR(8),FECHA,112) >= CONVERT(VARCHAR(8),@dtmFecha, 112)
	                                        AND CONVERT(VARCHAR(8),FECHA,112) <= CONVERT(VARCHAR(8),@dtmFechaHasta, 112))
	                                        AND ESTADO != 'A'
                                        GROUP BY NombreSucursal							
                                        UNION
                                        SELECT 'CREDITO' AS TIPO, RTRIM(S.NombreSucursal) AS NOMBRE_SUCURSAL,
                                        'Cuentas por Cobrar' AS TIPO_VENTA, ISNULL(sum(CuentasXCobrar),0) AS VENTAS, 
	                                        ISNULL(sum(DESCUENTO),0) AS DESCUENTO, count(*) NUMFACTURAS, @dtmFecha AS FECHA_DESDE, @dtmFechaHasta AS FECHA_HASTA
	                                        FROM [SOLTENIX].[FACTUR] INNER JOIN SOLTENIX.SUCURSALES S ON [SOLTENIX].[FACTUR].CodSucursal = S.CodSucursal
	                                        WHERE CONVERT(VARCHAR(8),FECHA,112) >= CONVERT(VARCHAR(8),@dtmFecha, 112)
				                                        AND CONVERT(VARCHAR(8),FECHA,112) <= CONVERT(VARCHAR(8),@dtmFechaHasta, 112)
	                                        AND CuentasXCobrar != 0 AND 
	                                        NroHabilitacionCajero IN (SELECT NroHabilitacionCajero
		                                        FROM SOLTENIX.CAJEROS 
		                                        INNER JOIN SOLTENIX.SUCURSALES S ON SOLTENIX.CAJEROS .CodSucursal = S.CodSucursal	
		                                        WHERE CONVERT(VARCHAR(8),FECHA,112) >= CONVERT(VARCHAR(8),@dtmFecha, 112)
			                                        AND CONVERT(VARCHAR(8),FECHA,112) <= CONVERT(VARCHAR(8),@dtmFechaHasta, 112))
	                                        AND ESTADO != 'A'	
                                        GROUP BY NombreSucursal");

            // @dtmFecha and @dtmFechaHasta are reused in all three branches and are also echoed as
            // FECHA_DESDE and FECHA_HASTA on every row.
            SqlParameter paramFechaDesde = new SqlParameter("@dtmFecha", pFechaDesde);
            SqlParameter paramFechaHasta = new SqlParameter("@dtmFechaHasta", pFechaHasta);

            List<VentasPorRestauranteDto> lstPaquetes = contexto.Database.SqlQuery<VentasPorRestauranteDto>(strSql, paramFechaDesde, paramFechaHasta).ToList();
            return lstPaquetes;
        }

        /// <summary>
        /// Lists each detail line of invoices whose ESTADO is not 'A', with nonzero CuentasXCobrar
        /// and CodCliente '0001'. The buyer is named from ClientesCuentasPorCobrar, matched on
        /// CodUsuarioVenta. An empty pCodSucursal or pCodCliente turns off that filter, because
        /// each test also passes when the parameter equals ''. The inner joins drop rows whose
        /// buyer, branch, product or cashier has no match.
        /// </summary>
        public List<VentasCuentasPorCobrarDto> ObtieneVentasClientesCxC(string pCodSucursal, DateTime pFechaDesde, DateTime pFechaHasta, string pCodCliente, EVNETECEntities contexto)
        {
            // Fecha and Hora are text in styles 103 (dd/mm/yyyy) and 108 (hh:mi:ss), and ORDER BY
            // 1 sorts by that Fecha text. Total is ANOTADO minus DESCUENTO for each line, for
            // example 50 - 5 = 45. CONVERT(INT, A.FACTURA) raises an error for any FACTURA value
            // that cannot convert to int. Names joined with '+' become NULL if any part is NULL
            // under the default CONCAT_NULL_YIELDS_NULL setting.
            var strSql = string.Format($@"SELECT CONVERT(VARCHAR(20),A.FechaHoraRegistro,103) AS 'Fecha',
	                                        CONVERT(VARCHAR(20),A.FechaHoraRegistro,108) AS 'Hora',
	                                        F.NOMBRE + ' ' + F.PATERNO + ' ' + F.MATERNO AS 'Usuario',
	                                        C.CodSap AS 'Codigo', C.NOMBRES + ' ' + C.PATERNO + ' ' + C.MATERNO AS 'Nombre',
	                                        CONVERT(INT,A.FACTURA) AS 'Factura', D.NombreSucursal AS 'Sucursal',
	                                        E.ARTICULO AS 'Producto', B.CANTIDAD AS 'Cantidad', B.ANOTADO AS 'Importe',
	                                        B.DESCUENTO AS 'Descuento', B.ANOTADO - B.DESCUENTO AS 'Total'
                                        FROM SOLTENIX.FACTUR A 
                                        INNER JOIN SOLTENIX.FacturDetalle B ON A.IdFactur = B.IdFactur AND A.CodSucursal = B.CodSucursal
                                        INNER JOIN SOLTENIX.ClientesCuentasPorCobrar C ON A.CodUsuarioVenta = C.CodCliente 
                                        INNER JOIN SOLTENIX.SUCURSALES D ON A.CodSucursal = D.CodSucursal
                                        INNER JOIN SOLTENIX.StockProducto E ON B.CodProducto = E.CodProducto
                                        INNER JOIN SOLTENIX.PERSONAL F ON F.CodUsuario = A.CodUsuario
                                        WHERE (A.CodSucursal = @COD_SUCURSAL OR @COD_SUCURSAL = '') AND 
                                        (A.CodUsuarioVenta = @COD_CLIENTE OR @COD_CLIENTE = '') AND 
                                        CONVERT(VARCHAR(8),A.FECHA,112)>=CONVERT(VARCHAR(8),@FECHA_INICIO,112) AND
                                        CONVERT(VARCHAR(8),A.FECHA,112)<=CONVERT(VARCHAR(8),@FECHA_FINAL,112) AND
                                        A.CuentasXCobrar <> 0 AND A.CodCliente = '0001' AND A.ESTADO <> 'A'
                                        ORDER BY 1");

            // The four parameters bind by name, so their order here does not depend on where they
            // appear in the query.
            SqlParameter paramFechaInicio = new SqlParameter("@FECHA_INICIO", pFechaDesde);
            SqlParameter paramFechaFin = new SqlParameter("@FECHA_FINAL", pFechaHasta);
            SqlParameter paramCodSucursal = new SqlParameter("@COD_SUCURSAL", pCodSucursal);
            SqlParameter paramCodCliente = new SqlParameter("@COD_CLIENTE", pCodCliente);

            // Each element is one invoice detail line, so an invoice with three lines yields three
            // rows that share Fecha, Hora and Factura.
            List<VentasCuentasPorCobrarDto> lstCxCDto = contexto.Database.SqlQuery<VentasCuentasPorCobrarDto>(strSql, paramFechaInicio, paramFechaFin, paramCodSucursal, paramCodCliente).ToList();            
            return lstCxCDto;
        }

        /// <summary>
        /// Uses the same query shape and filters as ObtieneVentasClientesCxC, but for CodCliente
        /// '0002'. The buyer comes from Personal, matching CodUsuarioVenta to CodUsuario, so Codigo
        /// and Nombre describe a Personal record. Both methods fill VentasCuentasPorCobrarDto, so
        /// their column names must stay aligned.
        /// </summary>
        public List<VentasCuentasPorCobrarDto> ObtieneVentasPersonalCxC(string pCodSucursal, DateTime pFechaDesde, DateTime pFechaHasta, string pCodCliente, EVNETECEntities contexto)
        {
            // Here the buyer name is built from Personal's NOMBRE column, not
            // ClientesCuentasPorCobrar's NOMBRES.
            var strSql = string.Format($@"SELECT CONVERT(VARCHAR(20),A.FechaHoraRegistro,103) AS 'Fecha',
	                                        CONVERT(VARCHAR(20),A.FechaHoraRegistro,108) AS 'Hora',
	                                        F.NOMBRE + ' ' + F.PATERNO + ' ' + F.MATERNO AS 'Usuario',
	                                        C.CodSap AS 'Codigo', C.NOMBRE + ' ' + C.PATERNO + ' ' + C.MATERNO AS 'Nombre',
	                                        CONVERT(INT,A.FACTURA) AS 'Factura', D.NombreSucursal AS 'Sucursal',
	                                        E.ARTICULO AS 'Producto', B.CANTIDAD AS 'Cantidad', B.ANOTADO AS 'Importe',
	                                        B.DESCUENTO AS 'Descuento', B.ANOTADO - B.DESCUENTO AS 'Total'
                                        FROM SOLTENIX.FACTUR A 
                                        INNER JOIN SOLTENIX.FacturDetalle B ON A.IdFactur = B.IdFactur AND A.CodSucursal = B.CodSucursal
                                        INNER JOIN SOLTENIX.Personal C ON A.CodUsuarioVenta = C.CodUsuario 
                                        INNER JOIN SOLTENIX.SUCURSALES D ON A.CodSucursal = D.CodSucursal
                                        INNER JOIN SOLTENIX.StockProducto E ON B.CodProducto = E.CodProducto
                                        INNER JOIN SOLTENIX.PERSONAL F ON F.CodUsuario = A.CodUsuario
                                        WHERE (A.CodSucursal = @COD_SUCURSAL OR @COD_SUCURSAL = '') AND 
                                        (A.CodUsuarioVenta = @COD_CLIENTE OR @COD_CLIENTE = '') AND 
                                        CONVERT(VARCHAR(8),A.FECHA,112)>=CONVERT(VARCHAR(8),@FECHA_INICIO,112) AND
                                        CONVERT(VARCHAR(8),A.FECHA,112)<=CONVERT(VARCHAR(8),@FECHA_FINAL,112) AND
                                        A.CuentasXCobrar <> 0 AND A.CodCliente = '0002' AND A.ESTADO <> 'A'
                                        ORDER BY 1");

            SqlParameter paramFechaInicio = new SqlParameter("@FECHA_INICIO", pFechaDesde);
            SqlParameter paramFechaFin = new SqlParameter("@FECHA_FINAL", pFechaHasta);
            SqlParameter paramCodSucursal = new SqlParameter("@COD_SUCURSAL", pCodSucursal);
            SqlParameter paramCodCliente = new SqlParameter("@COD_CLIENTE", pCodCliente);

            List<VentasCuentasPorCobrarDto> lstCxCDto = contexto.Database.SqlQuery<VentasCuentasPorCobrarDto>(strSql, paramFechaInicio, paramFechaFin, paramCodSucursal, paramCodCliente).ToList();
            return lstCxCDto;
        }

        /// <summary>
        /// Combines with UNION ALL the Personal-based rows for CodCliente '0002' and the
        /// ClientesCuentasPorCobrar-based rows for CodCliente '0001', keeping every line from both.
        /// There is no customer filter here, only the optional branch filter, where an empty
        /// pCodSucursal selects all branches.
        /// </summary>
        public List<VentasCuentasPorCobrarDto> ObtieneVentasConsolidadoCxC(string pCodSucursal, DateTime pFechaDesde, DateTime pFechaHasta, EVNETECEntities contexto)
        {
            // UNION ALL matches columns by position and takes names from the first SELECT, so both
            // halves must keep the same column order and compatible types. The final ORDER BY 1
            // sorts the combined set by Fecha.
            var strSql = string.Format($@"SELECT CONVERT(VARCHAR(20),A.FechaHoraRegistro,103) AS 'Fecha',
	                                        CONVERT(VARCHAR(20),A.FechaHoraRegistro,108) AS 'Hora',
	                                        F.NOMBRE + ' ' + F.PATERNO + ' ' + F.MATERNO AS 'Usuario',
	                                        C.CodSap AS 'Codigo', C.NOMBRE + ' ' + C.PATERNO + ' ' + C.MATERNO AS 'Nombre',
	                                        CONVERT(INT,A.FACTURA) AS 'Factura', D.NombreSucursal AS 'Sucursal',
	                                        E.ARTICULO AS 'Producto', B.CANTIDAD AS 'Cantidad', B.ANOTADO AS 'Importe',
	                                        B.DESCUENTO AS 'Descuento', B.ANOTADO - B.DESCUENTO AS 'Total'
                                        FROM SOLTENIX.FACTUR A 
                                        INNER JOIN SOLTENIX.FacturDetalle B ON A.IdFactur = B.IdFactur AND A.CodSucursal = B.CodSucursal
                                        INNER JOIN SOLTENIX.Personal C ON A.CodUsuarioVenta = C.CodUsuario 
                                        INNER JOIN SOLTENIX.SUCURSALES D ON A.CodSucursal = D.CodSucursal
                                        INNER JOIN SOLTENIX.StockProducto E ON B.CodProducto = E.CodProducto
                                        INNER JOIN SOLTENIX.PERSONAL F ON F.CodUsuario = A.CodUsuario
                                        WHERE (A.CodSucursal = @COD_SUCURSAL OR @COD_SUCURSAL = '') AND 
                                        CONVERT(VARCHAR(8),A.FECHA,112)>=CONVERT(VARCHAR(8),@FECHA_INICIO,112) AND
                                        CONVERT(VARCHAR(8),A.FECHA,112)<=CONVERT(VARCHAR(8),@FECHA_FINAL,112) AND
                                        A.CuentasXCobrar <> 0 AND A.CodCliente = '0002' AND A.ESTADO <> 'A'

                                        UNION ALL

                                        SELECT CONVERT(VARCHAR(20),A.FechaHoraRegistro,103) AS 'Fecha',
	                                        CONVERT(VARCHAR(20),A.FechaHoraRegistro,108) AS 'Hora',
	                                        F.NOMBRE + ' ' + F.PATERNO + ' ' + F.MATERNO AS 'Usuario',
	                                        C.CodSap AS 'Codigo', C.Nombres + ' ' + C.PATERNO + ' ' + C.MATERNO AS 'Nombre',
	                                        CONVERT(INT,A.FACTURA) AS 'Factura', D.NombreSucursal AS 'Sucursal',
	                                        E.ARTICULO AS 'Producto', B.CANTIDAD AS 'Cantidad', B.ANOTADO AS 'Importe',
	                                        B.DESCUENTO AS 'Descuento', B.ANOTADO - B.DESCUENTO AS 'Total'
                                        FROM SOLTENIX.FACTUR A 
                                        INNER JOIN SOLTENIX.FacturDetalle B ON A.IdFactur = B.IdFactur AND A.CodSucursal = B.CodSucursal
                                        INNER JOIN SOLTENIX.ClientesCuentasPorCobrar C ON A.CodUsuarioVenta = C.CodCliente 
                                        INNER JOIN SOLTENIX.SUCURSALES D ON A.CodSucursal = D.CodSucursal
                                        INNER JOIN SOLTENIX.StockProducto E ON B.CodProducto = E.CodProducto
                                        INNER JOIN SOLTENIX.PERSONAL F ON F.CodUsuario = A.CodUsuario
                                        WHERE (A.CodSucursal = @COD_SUCURSAL OR @COD_SUCURSAL = '') AND 
                                        CONVERT(VARCHAR(8),A.FECHA,112)>=CONVERT(VARCHAR(8),@FECHA_INICIO,112) AND
                                        CONVERT(VARCHAR(8),A.FECHA,112)<=CONVERT(VARCHAR(8),@FECHA_FINAL,112) AND
                                        A.CuentasXCobrar <> 0 AND A.CodCliente = '0001' AND A.ESTADO <> 'A'
                                        ORDER BY 1");

            // Only three parameters are needed because neither half refers to @COD_CLIENTE.
            SqlParameter paramFechaInicio = new SqlParameter("@FECHA_INICIO", pFechaDesde);
            SqlParameter paramFechaFin = new SqlParameter("@FECHA_FINAL", pFechaHasta);
            SqlParameter paramCodSucursal = new SqlParameter("@COD_SUCURSAL", pCodSucursal);            

            List<VentasCuentasPorCobrarDto> lstCxCDto = contexto.Database.SqlQuery<VentasCuentasPorCobrarDto>(strSql, paramFechaInicio, paramFechaFin, paramCodSucursal).ToList();
            return lstCxCDto;
        }
    }
}
