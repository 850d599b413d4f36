/*
 * Contingency lists filtered by branch, search text and active flag, plus contingency events
 * selected by an option code, active flag and event code.
 */
using System.Collections.Generic;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;

namespace Soltenix.Gestor.Interfaces
{
    public interface IGestorContingencia
    {
        List<ContingenciaDto> ObtenerListaContingencia<ContingenciaDto>(string pSucursal,string pBusqueda, bool pActivo, EVNETECEntities contexto);
        List<EventoContingenciaDto> ObtenerListaEventoContingencia(int pOpciones, bool pActivo, int pCodigoEvento, EVNETECEntities contexto);
    }
}
