/*
 * Builds a report of invoices paid through online payment types, reading both the Factur and
 * FacturTemp invoice tables with their matching online-payment tables and joining the two results
 * with UNION ALL. The caller supplies the element type, and Entity Framework maps each result
 * column (FECHA, CLIENTE, MONTO and so on) onto its properties by name. Filters arrive as SQL
 * parameters, and blank or zero values switch the matching filter off.
 */
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace Soltenix.Gestor.Negocio
{
    public partial class GestorReporte : IGestorReporte
    {
        /// <summary>
        /// The type parameter shadows the DTO type of the same name, so the caller decides what
        /// each row becomes.
        /// </summary>
        public List<RepTipoPagoOnLineDto> ReporteTipoPagoOnLine<RepTipoPagoOnLineDto>(string pFechaInicio, string pFechaFinal,
            string pSucursal, int pCodTipoPago, string pCodCajero, EVNETECEntities contexto)
        {
            string strSQL = string.Empty;
            string strQueryEscalar = string.Empty;
            List<RepTipoPagoOnLineDto> respuesta = null;

            object[] param;

            // Both halves share one filter set. Dates compare as style-112 yyyymmdd text, so the
            // time of day is ignored and both ends are inclusive: an invoice at any hour on the
            // final day is kept. The date strings are parsed by convert(datetime, ...), so they
            // must be in a format the server accepts. An empty branch or cashier code, or a
            // payment type of 0, disables that filter; pCodTipoPago 0 returns every online type, 3
            // only type 3. Rows with Estado 'A' or a null Estado are dropped, and UNION ALL keeps
            // rows that appear in both tables.
            strSQL = @"select fac.Fecha as FECHA, fac.Nombre as CLIENTE, fac.NumAutorizacion as NROAUTORIZACION,
                        fac.IdFactur as IDFACTURA, fac.Factura as FACTURA, suc.NombreSucursal as SUCURSAL,
                        tip.Nombre as TIPOPAGO, fac.CodSucursal as COD_SUCURSAL, fac.Cobrado as MONTO
                        from SOLTENIX.Factur fac 
                        inner join SOLTENIX.Sucursales suc  
                        on fac.CodSucursal = suc.CodSucursal 
                        inner join SOLTENIX.TipoPagosOnLine onl 
                        on fac.IdFactur = onl.IdFactur and fac.CodSucursal = onl.CodSucursal 
                        inner join SOLTENIX.TipoPagos tip
                        on onl.TipoPagoId = tip.TipoPagoId 
                        where convert(char(8),fac.Fecha, 112) >= convert(char(8),convert(datetime,@pFechaInicio),112)
                        and convert(char(8),fac.Fecha, 112) <= convert(char(8),convert(datetime,@pFechaFinal),112)  
                        and (fac.CodSucursal = @pCodSucursal or @pCodSucursal = '')
                        and (fac.CodUsuario = @pCodCajero or @pCodCajero = '')
                        and fac.Estado != 'A'
                        and (onl.TipoPagoId = @pCodTipoPago or @pCodTipoPago = 0)
                        union all
                        select fac.Fecha as FECHA, fac.Nombre as CLIENTE, fac.NumAutorizacion as NROAUTORIZACION,
                        fac.IdFactur as IDFACTURA, fac.Factura as FACTURA, suc.NombreSucursal as SUCURSAL,
                        tip.Nombre as TIPOPAGO, fac.CodSucursal as COD_SUCURSAL, fac.Cobrado as MONTO
                        from SOLTENIX.FacturTemp fac 
                        inner join SOLTENIX.Sucursales suc  
                        on fac.CodSucursal = suc.CodSucursal 
                        inner join SOLTENIX.TipoPagosOnLineTemp onl 
                        on fac.IdFactur = onl.IdFactur and fac.CodSucursal = onl.CodSucursal 
                        inner join SOLTENIX.TipoPagos tip
                        on onl.TipoPagoId = tip.TipoPagoId 
                        where convert(char(8),fac.Fecha, 112) >= convert(char(8),convert(datetime,@pFechaInicio),112)
                        and convert(char(8),fac.Fecha, 112) <= convert(char(8),convert(datetime,@pFechaFinal),112)  
                        and (fac.CodSucursal = @pCodSucursal or @pCodSucursal = '')
                        and (fac.CodUsuario = @pCodCajero or @pCodCajero = '')
                        and fac.Estado != 'A'
                        and (onl.TipoPagoId = @pCodTipoPago or @pCodTipoPago = 0)";

            var _pFechaInicio = new SqlParameter("@pFechaInicio", pFechaInicio);
            var _pFechaFinal = new SqlParameter("@pFechaFinal", pFechaFinal);
            var _pCodSucursal = new SqlParameter("@pCodSucursal", pSucursal);
            var _pCodTipoPago = new SqlParameter("@pCodTipoPago", pCodTipoPago);
            var _pCodCajero = new SqlParameter("@pCodCajero", pCodCajero);
            param = new object[] { _pFechaInicio, _pFechaFinal, _pCodSucursal, _pCodTipoPago, _pCodCajero };

            // ToList runs the query at once, so the returned list does not depend on the context
            // staying open.
            respuesta = contexto.Database.SqlQuery<RepTipoPagoOnLineDto>(strSQL, param).ToList();
            return respuesta;
        }
    }
}
