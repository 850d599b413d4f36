/*
 * Declares a string code member and two generic list lookups.
 */
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System.Collections.Generic;


namespace Soltenix.Gestor.Interfaces
{
    public interface IGestorGrupoPersonal
    {
        string ObtenerCodigo(EVNETECEntities contexto);
        /// <summary>
        /// GrupoPersonalDto is this method's own type parameter, chosen by the caller, not a fixed
        /// type.
        /// </summary>
        List<GrupoPersonalDto> FiltrarDatosGrupoPersonal<GrupoPersonalDto>(string pCodigo, bool pBuscaCodigo, EVNETECEntities contexto);
        List<GrupoPersonalLista> ObtieneListaGrupoPersonal<GrupoPersonalLista>(EVNETECEntities contexto);
    }
}
