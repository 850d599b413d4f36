/*
 * Declares the payment transaction-type adjustment flow. It lists active payment types, lists
 * invoices for a cashier session and branch, reads an adjustment counter, and then submits
 * adjustments as one JSON string.
 */
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System.Collections.Generic;

namespace Soltenix.Gestor.Interfaces
{
    public interface IGestorTipoTransaccion
    {
        List<TipoTransaccionPagoDto> ObtenerTiposPagoActivos(int pOpcion, EVNETECEntities contexto);
        List<FacturaAjusteDto> ObtenerFacturasParaAjuste(int pNroHabilitacionCajero, string pCodSucursal, int pOpcion, EVNETECEntities contexto);
        int ValidarAjusteCajero(int pNroHabilitacionCajero, string pCodSucursal, EVNETECEntities contexto);
        ResultadoDto ProcesarAjustesTipoTransaccion(string pJsonAjustes, string pCodUsuario, int pNroHabilitacionCajero, string pCodSucursal, int pOpciones,  EVNETECEntities contexto);
    }
}
