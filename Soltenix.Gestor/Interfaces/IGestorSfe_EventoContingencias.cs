/*
 * Declares one contingency-event list query whose element type TEntidad the caller chooses,
 * filtered by an int option, search text and active flag.
 */
using System.Collections.Generic;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;

namespace Soltenix.Gestor.Interfaces
{
    public interface IGestorSfe_EventoContingencias
    {
        List<TEntidad> ObtenerListaContingencia<TEntidad>(int pOpciones, string pBusqueda, bool pActivo, EVNETECEntities contexto);
    }
}
