/*
 * Declares order lookups over the caller's context, mixing typed DTO lists, DataTables and two
 * bool members. Most filter by a branch code, a supplier code or a DateTime.
 */
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System.Collections.Generic;
using System.Data;

namespace Soltenix.Gestor.Interfaces
{
    public interface IGestorPedidosCentral
    {
        List<ObtieneDetalleDePedidoDto> ObtieneDetalleDePedido(string pCodSucursal, int pNumPeiddo, EVNETECEntities contexto);
        DataTable ObtenerNorsDePedidoPorfecha(System.DateTime pFecha, string pCodSucursal, EVNETECEntities contexto);
        /// <summary>
        /// Applies the same date and branch filter as ObtenerNorsDePedidoPorfecha, narrowed further
        /// by a supplier code.
        /// </summary>
        DataTable ObtenerNorsDePedidoPorfechaProveedor(System.DateTime pFecha, string pCodSucursal, string pCodProveedor, EVNETECEntities contexto);
        /// <summary>
        /// Takes no filter at all, only the context.
        /// </summary>
        List<PedidoCentralTempDto> ObtienePedidosTempProveedorSinSap(EVNETECEntities contexto);
        DataTable ObtieneCorreoSiEsProveedorExterno(string pCodProveedor, EVNETECEntities contexto);
        bool LimpiaTBLPedidoTMP(EVNETECEntities contexto);
        List<ObtieneDatosPedidosEventosPorProveedorDto> ObtieneDatosPedidosEventosPorProveedor(string pCodProveedor, string pCodSucursal, EVNETECEntities contexto);
        DataTable ObtieneProveedoresEventos(string pCodProveedor, EVNETECEntities contexto);
        DataTable ObtieneSucursalesPorProveedor(string pCodProveedor, System.DateTime pFecha, EVNETECEntities contexto);
        bool VerificaPedidosPacialesIsnConfirmar(string pCodSucursal, EVNETECEntities contexto);
    }
}
