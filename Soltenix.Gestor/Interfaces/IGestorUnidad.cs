/*
 * Declares unit lookups: a full list, a filter by description and list flag, and a code query
 * returning a string.
 */
using System.Collections.Generic;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;

namespace Soltenix.Gestor.Interfaces
{
    public interface IGestorUnidad
    {
        List<UnidadLista> ObtenerListaUnidades<UnidadLista>(EVNETECEntities contexto);
        List<UnidadesDto> FiltrarUnidad<UnidadesDto>(string pDescripcion, bool pListado, EVNETECEntities contexto);
        string ObtieneCodigoUnidad(EVNETECEntities contexto);
    }
}
