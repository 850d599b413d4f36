/*
 * Shift-level counterpart of the per-cashier closing queries. It returns the same invoice bounds,
 * sales totals and invoice counts, but for a branch, a date and a boolean pTurno rather than for
 * one cashier. It also checks the shift's cashiers and returns the data needed to rebuild a shift
 * close.
 */
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System;
using System.Collections.Generic;

namespace Soltenix.Gestor.Interfaces
{
    public interface IGestorCierreTurno
    {
        int FacturaMaxMinCajeros(string pCodSucursal, DateTime pFecha, bool pTurno, bool pMax, EVNETECEntities contexto);
        TotalVentasSistemaCajeroDto TotalVentasSistemaCajeros(string pCodSucursal, DateTime pFecha, bool pManual, bool pTurno, EVNETECEntities contexto);
        TotalVentasSistemaCajeroDto TotalVentasSistemaCajerosMoneda(string pCodSucursal, DateTime pFecha, bool pMoneda,bool pTurno, EVNETECEntities contexto);
        TotalVentasSistemaCajeroDto TotalVentasCajerosClasificado(string pCodSucursal, DateTime pFecha, string pTipo, bool pTurno, EVNETECEntities contexto);
        /// <summary>
        /// Argument order differs from the per-cashier version: branch, then shift, then date.
        /// </summary>
        TotalVentasSistemaCajeroDto NroFacturasEmpresaProductoFactura(string pCodSucursal, bool pTurno, DateTime pFecha, EVNETECEntities contexto);
        List<EventoPorFechaPedidoDto> ObtieneEventoPorFechaPedido(EVNETECEntities contexto);
        List<VerificaCajerosCerradosParaCierreTurnoDto> VerificaCajerosCerradosParaCierreTurno(bool pTurno, string pCodSucursal, EVNETECEntities contexto);
        DateTime ObtenerFechaCierreTurno(bool pTurno, string pCodSucursal, EVNETECEntities contexto);
        RecCierreTurnoDto DatosParaReconstruccionCierreTurno(bool pTurno, string pCodSucursal, DateTime pFecha, EVNETECEntities contexto);
        List<CajerosParaCierreDeCajaDto> ObtenerCajerosParaCierreTurno(DateTime pfecha, bool pTurno, string pCodSucursal, EVNETECEntities contexto);
        /// <summary>
        /// VerificaCajerosCerradosParaCierreTurno returns a list keyed only by shift and branch,
        /// whereas this call also takes a date and returns a single Boolean.
        /// </summary>
        Boolean VerificaCajerosSinCierreCaja(DateTime pfecha, bool pTurno, string pCodSucursal, EVNETECEntities contexto);
    }
}
