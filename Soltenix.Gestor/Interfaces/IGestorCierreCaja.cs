/*
 * Queries for closing one cashier's till, keyed by enablement number and branch. They cover
 * invoice-number bounds, sales totals split by manual, currency or type, and invoice counts, each
 * with a pReconstruccion flag. Two further calls read dosages and payment-change invoice data.
 */
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System;
using System.Data;

namespace Soltenix.Gestor.Interfaces
{
    public interface IGestorCierreCaja
    {
        int FacturaMaxMinCajero(int pNroHabilitacionCajero, string pCodSucursal, DateTime pFecha, bool pMax, bool pReconstruccion, EVNETECEntities contexto);
        TotalVentasSistemaCajeroDto TotalVentasSistemaCajero(int pNroHabilitacionCajero, string pCodSucursal, DateTime pFecha, bool pManual, bool pReconstruccion, EVNETECEntities contexto);
        TotalVentasSistemaCajeroDto TotalVentasSistemaCajeroMoneda(int pNroHabilitacionCajero, string pCodSucursal, DateTime pFecha, bool pMoneda, bool pReconstruccion, EVNETECEntities contexto);
        TotalVentasSistemaCajeroDto TotalVentasCajeroClasificado(int pNroHabilitacionCajero, string pCodSucursal, DateTime pFecha, string pTipo,bool pReconstruccion, EVNETECEntities contexto);
        /// <summary>
        /// Unlike the other totals, it takes no date.
        /// </summary>
        TotalVentasSistemaCajeroDto NroFacturasEmpresaProductoFactura(int pNroHabilitacionCajero, string pCodSucursal, bool pReconstruccion, EVNETECEntities contexto);
        DataTable ObtieneDosificacionesCambioFactura(EVNETECEntities contexto);
        /// <summary>
        /// Found by authorization number plus invoice number.
        /// </summary>
        DatosFacturaCambioPagoDto ObtieneDatosFacturaCambioPago(string pNumAutorizacion, int pFactura, EVNETECEntities contexto);
    }
}
