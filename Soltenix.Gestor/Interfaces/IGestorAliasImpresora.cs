/*
 * Lists printer aliases as AliasImpresoraLista items, read through the entity context the caller
 * supplies.
 */
using System.Collections.Generic;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;

namespace Soltenix.Gestor.Interfaces
{
    public interface IGestorAliasImpresora
    {
        List<AliasImpresoraLista> ObtenerListaAliasImpresora(EVNETECEntities contexto);
    }
}
