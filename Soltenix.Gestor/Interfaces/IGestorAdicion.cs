/*
 * Lists the available additions as AdicionDisponibleLista items read through the caller's context.
 */
using System.Collections.Generic;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;


namespace Soltenix.Gestor.Interfaces
{
    public interface IGestorAdicion
    {
        List<AdicionDisponibleLista> ObtieneAdicion(EVNETECEntities contexto);
    }
}
