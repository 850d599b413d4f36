/*
 * Declares invoice lookups, but two members take no EVNETECEntities argument, so they get no
 * context from the caller.
 */
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System.Collections.Generic;
namespace Soltenix.Gestor.Interfaces
{
    public interface IGestorFacturacion
    {
        Factur ObtenerFacturaPorId(int idFactura, EVNETECEntities contexto);
        /// <summary>
        /// When a caller omits pFacturar through this interface, false is filled in from this
        /// declaration at the call site.
        /// </summary>
        List<DesagragadoProductoDto> DesagregadoProductosInsumos(int pCantidad, string pCodProducto, string pCodSucursal, bool pFacturar = false);
        List<InsumosFaltantesDeProductoDto> ObtenerInsumosFaltantesDeProducto(int pCantidad, string pCodProducto, string pCodSucursal);
        List<TipoPagosOnlineDto> ObtenerDatosTiPoPagoOnline(string pCodDelivery, int pDelivery, int pOpciones, EVNETECEntities contexto);
    }
}
