/*
 * Declares region lookups: a full list, a filter by description and list flag, and a query that
 * returns an int code.
 */
using System.Collections.Generic;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;

namespace Soltenix.Gestor.Interfaces
{
    public interface IGestorRegion
    {
        /// <summary>
        /// RegionesLista here is a method type parameter chosen by the caller, and it hides any
        /// type of that name within this signature.
        /// </summary>
        List<RegionesLista> ObtenerListaRegiones<RegionesLista>(EVNETECEntities contexto);
        List<RegionesDto> FiltrarRegiones<RegionesDto>(string pDescripcion, bool pListado, EVNETECEntities contexto);
        int ObtieneCodigoRegiones(EVNETECEntities contexto);
    }
}
