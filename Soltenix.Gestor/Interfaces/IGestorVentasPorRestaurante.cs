/*
 * Declares sales reports by restaurant: totals by sale type over a date range, and receivables
 * sales for clients, staff and consolidated, each read through the supplied context.
 */
using System;
using System.Collections.Generic;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;

namespace Soltenix.Gestor.Interfaces
{
    public interface IGestorVentasPorRestaurante
    {
        /// <summary>
        /// Covers a date range across restaurants, with no branch argument.
        /// </summary>
        List<VentasPorRestauranteDto> TotalTiposVentasRestaurante(DateTime pFechaDesde, DateTime pFechaHasta, EVNETECEntities contexto);

        /// <summary>
        /// The client and staff variants share one signature and one result type, so only the
        /// method chosen separates the two populations.
        /// </summary>
        List<VentasCuentasPorCobrarDto> ObtieneVentasClientesCxC(string pCodSucursal, DateTime pFechaDesde, DateTime pFechaHasta, string pCodCliente, EVNETECEntities contexto);

        List<VentasCuentasPorCobrarDto> ObtieneVentasPersonalCxC(string pCodSucursal, DateTime pFechaDesde, DateTime pFechaHasta, string pCodCliente, EVNETECEntities contexto);

        /// <summary>
        /// Takes no client code, as it consolidates the receivables for the branch.
        /// </summary>
        List<VentasCuentasPorCobrarDto> ObtieneVentasConsolidadoCxC(string pCodSucursal, DateTime pFechaDesde, DateTime pFechaHasta, EVNETECEntities contexto);
    }
}
