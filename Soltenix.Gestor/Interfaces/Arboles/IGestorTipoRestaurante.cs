/*
 * Declares restaurant-type operations: filter, list and code queries on a caller-supplied context.
 * Because the interface is internal, only code in the same assembly can implement or reference it.
 */
using Soltenix.Poco.Entity_Manager;
using System.Collections.Generic;

namespace Soltenix.Gestor.Interfaces.Arboles
{
    internal interface IGestorTipoRestaurante
    {
        /// <summary>
        /// TipoRestauranteDto is the method's own type parameter, not a fixed class, so the caller
        /// decides the element type.
        /// </summary>
        List<TipoRestauranteDto> FiltroDatos<TipoRestauranteDto>(string pDescripcion, bool pListado, EVNETECEntities contexto);

        string ObtenerCodigo(EVNETECEntities contexto);

        List<TipoRestauranteLista> ObtieneListaTipoRestaurante<TipoRestauranteLista>(EVNETECEntities contexto);
    }
}
