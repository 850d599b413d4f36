/*
 * Contract that every tree source meets: build its creation form, list all items for the tree, and
 * filter items by a text value, with the element type set by each caller.
 */
using System.Collections.Generic;
using Soltenix.Poco.Entity_Manager;
namespace Soltenix.Gestor.Interfaces
{
    public interface IArbolFactory
    {
        object CreacionFormulario();
        List<T> PoblarArbol<T>(bool pListado, bool pActivo, EVNETECEntities contexto);
        List<T> FiltrarDatos<T>(string pDato, bool pListado, EVNETECEntities contexto);
    }
}
