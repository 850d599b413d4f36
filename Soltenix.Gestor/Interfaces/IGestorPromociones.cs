/*
 * Declares one member listing PromocionesLista entries from the caller's context.
 */
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System.Collections.Generic;


namespace Soltenix.Gestor.Interfaces
{
    public interface IGestorPromociones
    {
        List<PromocionesLista> ObtenerListaPromociones(EVNETECEntities contexto);
    }
}
