/*
 * Declares burger inventory queries: a tree list, a filtered listing, a string code, and a product
 * table for one burger, run on the supplied context.
 */
using Soltenix.Poco.Entity_Manager;
using System.Collections.Generic;

namespace Soltenix.Gestor.Interfaces.Inventarios
{
    public interface IGestorHamburguesas
    {
        List<HamburguesasDto> ObtenerListaHamburguesasArbol<HamburguesasDto>(EVNETECEntities contexto);

        List<HamburguesasDto> FiltrarHamburguesasListado<HamburguesasDto>(string pDescripcion, bool pListado, EVNETECEntities contexto);

        string ObtieneCodigoHamburguesa(EVNETECEntities contexto);

        /// <summary>
        /// Takes the burger's integer id and returns an untyped DataTable of its products.
        /// </summary>
        System.Data.DataTable ObtenerProductosPorHamburguesa(int pCodHamburguesa, EVNETECEntities contexto);
    }
}
