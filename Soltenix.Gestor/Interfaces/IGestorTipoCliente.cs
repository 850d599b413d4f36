/*
 * Declares client-type lookups: a full list, a code query returning a string, and a filter by
 * search text with a bool search mode.
 */
using System.Collections.Generic;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;

namespace Soltenix.Gestor.Interfaces
{
    public interface IGestorTipoCliente
    {
        List<TipoClienteLista> ObtenerListaTipoCliente<TipoClienteLista>(EVNETECEntities contexto);
        string ObtieneCodigoTipoCliente(EVNETECEntities contexto);
        List<TipoClienteDto> FiltrarTipoCliente<TipoClienteDto>(string pDatosBusqueda, bool pTipoBusqueda, EVNETECEntities contexto);
    }
}
