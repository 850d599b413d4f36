/*
 * Delivery customer and order queries. Customers are searched by identity, name, company, phone or
 * tax number. Each customer's products, payment types, payment form, addresses, history and
 * complaints are read by delivery code, often together with a delivery number. Results mix
 * DataTables and typed DTOs.
 */
using System.Data;
using Soltenix.Poco.Entity_Manager;
using System.Collections.Generic;
using Soltenix.Poco.Modelos;

namespace Soltenix.Gestor.Interfaces
{
    public interface IGestorClientesDelivery
    {
        DataTable FiltrarDatosClientesDelivery(string pCi,string pApellido, string pNombre, string pEmpresa, string pTelefono, string pNit, bool pDir, EVNETECEntities contexto);
        List<ProductosClientesDeliveryDto> ObtieneProductosCLientesDelivery(string pCodSucursal, string pCodDelivery, int pDelivery, EVNETECEntities contexto);
        List<TipoPagoDeliveryDto> ObtieneTipoPagoDelivery(string pCodDelivery, int pDelivery, EVNETECEntities contexto);
        VariablesTipoPagoDeliveryDto ObtieneVariablesTipoPagoDelivery(string pCodDelivery, int pDelivery, EVNETECEntities contexto);
        FormaPagoDeliveryDto ObtieneFormaPagoDelivery(string pCodDelivery, int pDelivery, EVNETECEntities contexto);
        List<ObtenerDatosClienteDeliveryDto> ObtieneDatosClienteDelivery(string pCodDelivery, EVNETECEntities contexto);
        DataTable ObtieneDatosDireccionesDelivery(string pCodDelivery, EVNETECEntities contexto);
        /// <summary>
        /// Optional parameters must come last in C#, so here the context precedes pDelivery, unlike
        /// the other methods, and pDelivery is 0 when omitted.
        /// </summary>
        DataTable ObtieneReservasDelivery(EVNETECEntities contexto, bool pOnline, int pDelivery = 0);
        /// <summary>
        /// Singular form that takes only the delivery number.
        /// </summary>
        DataTable ObtieneReservaDelivery(int pDelivery, EVNETECEntities contexto);
        List<AtencionHistorialFacturadoDto> ObtieneHistorialAtencionDeliveryFacturado(string pCodDelivery, EVNETECEntities contexto);
        DataTable ValidaCodigoDelivery(string pCodDelivery, EVNETECEntities contexto);
        List<ReclamosDeliveryDto> ObtenerReclamosCLienteDelivery(string pCodDelivery, EVNETECEntities contexto);
        TipoPagosOnlineDto ObtieneTipoPagoOnlineDelivery(string pCodDelivery, int pDelivery, EVNETECEntities contexto);
        TipoPagosOnLineIdDto ObtieneTipoPagoOnlineId(string pCodDelivery, int pDelivery, EVNETECEntities contexto);
    }
}
