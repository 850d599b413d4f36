/*
 * Customer queries for receivables: full and central lists, filtering by description, code
 * generation, lookup by a value plus a numeric search type, and a log write that returns a
 * ResultadoDto.
 */
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using Soltenix.Poco.Modelos.Ventas;
using System.Collections.Generic;

namespace Soltenix.Gestor.Interfaces
{
    public interface IGestorClientesCuentasPorCobrar
    {
        /// <summary>
        /// ClientesCuentasPorCobrarLista is a method type parameter, not the model type. The caller
        /// picks the element type, and any model of that name is hidden within this signature; the
        /// same holds for the filter method below.
        /// </summary>
        List<ClientesCuentasPorCobrarLista> ObtenerListaClientes<ClientesCuentasPorCobrarLista>(EVNETECEntities contexto);
        List<ClientesCentralDto> ObtenerListaClientesCentral(EVNETECEntities contexto);
        List<BusquedaEntidadClienteDto> ObtenerBusquedaEntidadClienteCentral(bool pActivo, EVNETECEntities contexto);
        List<ClientesCuentasPorCobrarDto> FiltrarClientesCuentasPorCobrar<ClientesCuentasPorCobrarDto>(string pDescripcion, bool pListado, EVNETECEntities contexto);
        string ObtieneCodigoClientesCuentasPorCobrar(EVNETECEntities contexto);
        List<ClienteCxCDatosPorCodigoDto> ObtieneDatodClienteCxCPorCodigo(string pBuscarDato, int pTipoDatoBuscar, EVNETECEntities contexto);
        List<ClienteCxCDatosPorCodigoDto> spClientesCuentasPorCobrarConsultas(string pBuscarDato, int pTipoDatoBuscar, EVNETECEntities contexto);
        /// <summary>
        /// Writes one log row (pEntidad is a LogValesExternosCanjeadosCxCDtos as JSON) of a call to
        /// the external-voucher service.
        /// </summary>
        ResultadoDto spLogValesExternosCanjeadosCxCInsertUpdate(int pOpciones, string pEntidad, EVNETECEntities contexto);
    }
}
