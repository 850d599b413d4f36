/*
 * Looks up invoices for reprinting and reads back their header and line items, with each query
 * covering both SOLTENIX.FACTUR and SOLTENIX.FacturTemp through a SQL UNION. BuscaFactura finds
 * candidates by optional filters within one branch, and the NumAutorizacion and Factura of a
 * returned row are the keys that ObtieneDatosFactura and ObtieneDatosFacturaDetalle take. All
 * three methods run raw SQL through the caller's EVNETECEntities context, map result columns onto
 * DTO properties by name, and materialize the rows with ToList. The class keeps no state, so the
 * context's lifetime stays with the caller.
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
    /// <summary>
    /// Stateless implementation of IGestorReimpresionDatosFactura; every method builds its own
    /// parameters and query, so calls can come in any order.
    /// </summary>
    public class GestorReimpresionDatosFactura : IGestorReimpresionDatosFactura
    {
        /// <summary>
        /// Each text filter is optional: an empty string disables it, while pCodSucursal always
        /// restricts the result to that branch. pFactura must be empty or an integer string,
        /// because the query casts it to int.
        /// </summary>
        public List<BuscaFacturaDto> BuscaFactura(string pNit, string pNumAutorizacion, string pFactura, string pRazonSocial, string pCodSucursal, EVNETECEntities contexto)
        {
            // Both halves skip rows with ESTADO 'A'. FACTUR matches Nit and Nombre exactly after
            // RTRIM, but FacturTemp matches them as substrings. For example, Nit '123' finds
            // '4512399' only in FacturTemp. In FacturTemp, NumAutorizacion is compared with LIKE,
            // so wildcards the caller includes take effect there. UNION drops rows that are
            // identical in both tables, and ORDER BY Factura sorts the combined result.
            var cons = String.Format(@"--DECLARE @SUC CHAR(2)
	                                        --SET @SUC= (SELECT RTRIM(LTRIM(VALOR)) FROM SOLTENIX.CONFIG WHERE VARIABLE='WC_SUC')
                                            -- Insert statements for procedure here
	                                        SELECT Fecha, Factura, NumAutorizacion, Nit, Nombre, IdFactur, CodSucursal 
                                            FROM SOLTENIX.FACTUR
                                            WHERE  (RTRIM(Nit) = @Nit or @Nit = '') 
                                            AND (RTRIM(NumAutorizacion) =RTRIM( @NumAutorizacion) or @NumAutorizacion = '') 
                                            AND (Factura = cast(@Factura as int) or @Factura = '')
                                            AND (RTRIM(Nombre) = @RAZON or  @RAZON = '')  
                                            AND CodSucursal  = @SUC AND ESTADO != 'A' 
                                            --AND CONVERT(CHAR(8),Fecha,112) = CONVERT(CHAR(8),GETDATE(),112)
                                            union
                                            SELECT Fecha, Factura, NumAutorizacion, Nit, Nombre, IdFactur, CodSucursal
                                            FROM SOLTENIX.FacturTemp
                                            WHERE  (Nit LIKE '%' + @Nit + '%' or @Nit = '') 
                                             AND (NumAutorizacion LIKE @NumAutorizacion or @NumAutorizacion = '') 
                                             AND (Factura = cast(@Factura as int) or @Factura = '')
                                             and (Nombre like '%' + @RAZON + '%' or  @RAZON ='')  
                                            AND CodSucursal  = @SUC AND ESTADO != 'A' --AND CONVERT(CHAR(8),Fecha,112)=CONVERT(CHAR(8),GETDATE(),112)
                                            ORDER BY Factura");

            // Parameter names must match the @ names in the query text exactly; each one is
            // referenced in both halves of the UNION.
            SqlParameter Nit = new SqlParameter("@Nit", pNit);
            SqlParameter NumAutorizacion = new SqlParameter("@NumAutorizacion", pNumAutorizacion);
            SqlParameter Factura = new SqlParameter("@Factura", pFactura);
            SqlParameter RS = new SqlParameter("@RAZON", pRazonSocial);
            SqlParameter pnCodSucursal = new SqlParameter("@SUC", pCodSucursal);

            // Each query execution needs its own set of SqlParameter objects, which is why every
            // method creates new ones.
            object[] parametros = { Nit, NumAutorizacion, Factura, RS, pnCodSucursal };

            // SqlQuery runs the query when ToList enumerates it, so any SQL or conversion error is
            // thrown here rather than at the call above.
            List<BuscaFacturaDto> lstFacturasDto = contexto.Database.SqlQuery<BuscaFacturaDto>(cons, parametros).ToList();

            return lstFacturasDto;
        }

        /// <summary>
        /// Fetches the full header of one invoice by authorization number and invoice number. The
        /// list can hold a row from each table, or more than one, and it comes back in no set order
        /// because the query has no ORDER BY.
        /// </summary>
        public List<FacturReimpresionDatosFacturaDto> ObtieneDatosFactura(string pNumAutorizacion, int pFactura, EVNETECEntities contexto)
        {
            // CuentasXCobrar is returned as stored when it is zero. Otherwise the discount is
            // added back: 50 with Descuento 5 gives 55. NombreDesc is '' when there is no
            // CodDescuento; otherwise it is the matching DESCRIPCION from SOLTENIX.DESCUENTOS.
            var cons = String.Format(@"SELECT  A.[NumAutorizacion], A.[Factura], A.[Comanda], A.[Fecha], A.[CodSucursal], A.[CodCliente]
                              ,A.[CodControl], A.[Anotado], A.[Descuento], A.[Cobrado], A.[Nombre], A.[TipoConsumo]
                              ,A.[VALE], A.[NumCanje], A.[CodDescuento], A.[CodUsuario], A.[Nit], A.[Jornalizacion]
                              ,A.[FechaHoraJornalizacion], A.[FechaHoraRegistro], A.[Estado], A.[Jornalizado]
                              ,A.[CodReferencia], A.[CodVale], A.[CodPuntoDeVenta], A.[NroHabilitacionCajero]
                              ,A.[Moneda], case when A.[CuentasXCobrar] = 0 then A.[CuentasXCobrar]
	                          else A.[CuentasXCobrar] + A.[Descuento] end AS CuentasXCobrar, A.[Vales], A.[Tarjeta], 
	                          A.[CobradoUsd], A.[CodUsuarioVenta],A.[Cambio], A.[Efectivo], A.[CodDelivery], A.[NDireccion]
                              ,case when A.[CodDescuento]<>'' 
	                          then (select B.DESCRIPCION from SOLTENIX.DESCUENTOS B where A.CodDescuento=B.CodDescuento) else ''	end  AS NombreDesc
	                        FROM SOLTENIX.FACTUR A
	                        WHERE NumAutorizacion = @NumAutorizacion AND FACTURA = @FACTURA
                            union 
                            SELECT  A.[NumAutorizacion], A.[Factura], A.[Comanda], A.[Fecha], A.[CodSucursal], A.[CodCliente]
                              ,A.[CodControl], A.[Anotado], A.[Descuento], A.[Cobrado], A.[Nombre], A.[TipoConsumo]
                              ,A.[VALE], A.[NumCanje], A.[CodDescuento], A.[CodUsuario], A.[Nit], A.[Jornalizacion]
                              ,A.[FechaHoraJornalizacion], A.[FechaHoraRegistro], A.[Estado], A.[Jornalizado]
                              ,A.[CodReferencia], A.[CodVale], A.[CodPuntoDeVenta], A.[NroHabilitacionCajero]
                              ,A.[Moneda], case when A.[CuentasXCobrar] = 0 then A.[CuentasXCobrar]
	                          else A.[CuentasXCobrar] + A.[Descuento] end AS CuentasXCobrar, A.[Vales], A.[Tarjeta], 
	                          A.[CobradoUsd], A.[CodUsuarioVenta],A.[Cambio], A.[Efectivo], A.[CodDelivery], A.[NDireccion]
                              ,case when A.[CodDescuento]<>'' 
	                          then (select B.DESCRIPCION from SOLTENIX.DESCUENTOS B where A.CodDescuento=B.CodDescuento) else ''	end  AS NombreDesc
	                        FROM SOLTENIX.FacturTemp A
	                        WHERE NumAutorizacion = @NumAutorizacion AND FACTURA = @FACTURA");

            SqlParameter NumAutorizacion = new SqlParameter("@NumAutorizacion", pNumAutorizacion);
            // Here @FACTURA is bound to an int, so the query compares it to FACTURA without the
            // cast that BuscaFactura uses.
            SqlParameter Factura = new SqlParameter("@FACTURA", pFactura);

            object[] parametros = { NumAutorizacion, Factura };

            // The DTO property names must match the aliases in the query, such as CuentasXCobrar
            // and NombreDesc, for those columns to be filled.
            List<FacturReimpresionDatosFacturaDto> lstFacturasDto = contexto.Database.SqlQuery<FacturReimpresionDatosFacturaDto>(cons, parametros).ToList();

            return lstFacturasDto;
        }

        /// <summary>
        /// Returns the line items of an invoice by joining its header to its detail rows and
        /// products, from FACTUR and from FacturTemp (the open shift), as ObtieneDatosFactura does.
        /// </summary>
        public List<FacturDetalleReimpresionDatosFacturaDto> ObtieneDatosFacturaDetalle(string pNumAutorizacion, int pFactura, EVNETECEntities contexto)
        {
            // Unit is the noted amount per item and Importe is the charged amount with the
            // discount added back. For example, Anotado 30 over Cantidad 3 gives 10, and Cobrado
            // 27 plus Descuento 3 gives 30. Detail rows are joined to their header on both
            // IdFactur and CodSucursal, and rows whose product is missing from StockProducto are
            // dropped by the inner join.
            var cons = String.Format(@"SELECT B.Articulo AS Descripcion, A.CANTIDAD AS Cantidad, A.Anotado/A.Cantidad AS Unit, 
	                            A.COBRADO + a.DESCUENTO as  Importe, B.CodProducto AS Codigo
                            FROM SOLTENIX.Factur F
                            INNER JOIN SOLTENIX.FacturDetalle A  ON F.IdFactur = A.IdFactur and F.CodSucursal = A.CodSucursal
                            inner join SOLTENIX.StockProducto B on A.CodProducto = B.CodProducto
                            WHERE F.NumAutorizacion = @NUM_AUTORIZACION AND F.FACTURA = @FACTURA
                            union 
                            SELECT B.Articulo AS Descripcion, A.CANTIDAD AS Cantidad, A.Anotado/A.Cantidad AS Unit, 
	                            A.COBRADO + a.DESCUENTO as  Importe, B.CodProducto AS Codigo
                            FROM SOLTENIX.FacturTemp F
                            INNER JOIN SOLTENIX.FacturDetalleTemp A  ON F.IdFactur = A.IdFactur and F.CodSucursal = A.CodSucursal
                            inner join SOLTENIX.StockProducto B on A.CodProducto = B.CodProducto
                            WHERE F.NumAutorizacion = @NUM_AUTORIZACION AND F.FACTURA = @FACTURA");

            // This method names the authorization parameter @NUM_AUTORIZACION, unlike the other
            // two methods, so a rename must change the query text as well.
            SqlParameter NumAutorizacion = new SqlParameter("@NUM_AUTORIZACION", pNumAutorizacion);
            SqlParameter Factura = new SqlParameter("@FACTURA", pFactura);

            object[] parametros = { NumAutorizacion, Factura };

            // UNION also merges identical line items within one invoice, such as two detail rows
            // for the same product, quantity and amounts, into a single row.
            List<FacturDetalleReimpresionDatosFacturaDto> lstFacturasDetalleDto = contexto.Database.SqlQuery<FacturDetalleReimpresionDatosFacturaDto>(cons, parametros).ToList();

            return lstFacturasDetalleDto;
        }
    }
}
