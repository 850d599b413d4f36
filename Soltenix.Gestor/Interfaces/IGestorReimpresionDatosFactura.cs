/*
 * Declares invoice reprint data access: BuscaFactura finds invoices by text filters and branch.
 * The header and detail methods then load one invoice by its authorization number and invoice
 * number.
 */
using System.Collections.Generic;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;

namespace Soltenix.Gestor.Interfaces
{
    public interface IGestorReimpresionDatosFactura
    {
        List<BuscaFacturaDto> BuscaFactura(string pNit, string pNumAutorizacion, string pFactura, string pRazonSocial, string pCodSucursal, EVNETECEntities contexto);
        /// <summary>
        /// The invoice number is an int here, while BuscaFactura takes it as a string.
        /// </summary>
        List<FacturReimpresionDatosFacturaDto> ObtieneDatosFactura(string pNumAutorizacion, int pFactura, EVNETECEntities contexto);
        List<FacturDetalleReimpresionDatosFacturaDto> ObtieneDatosFacturaDetalle(string pNumAutorizacion, int pFactura, EVNETECEntities contexto);
    }
}
