/*
 * Declares staff lookups by code, generic and filtered lists, and string code and name members.
 */
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System.Collections.Generic;


namespace Soltenix.Gestor.Interfaces
{
    public interface IGestorPersonal
    {
        PersonalDto ObtenerPersonalCodigo(string pCodigoPersonal, EVNETECEntities contexto);
        List<PersonalLista> ObtenerDatosPersonal<PersonalLista>(EVNETECEntities contexto);
        /// <summary>
        /// PersonalDto here is a method type parameter that hides the PersonalDto returned by
        /// ObtenerPersonalCodigo, so this list holds the type the caller chooses.
        /// </summary>
        List<PersonalDto> FiltrarPersonal<PersonalDto>(string pDescripcion, bool pListado, EVNETECEntities contexto);
        List<PersonalDto> obtieneListadoPersonalActivo(EVNETECEntities contexto);
        List<PersonalDto> obtieneListadoPersonalActivoCxC(EVNETECEntities contexto);
        string ObtieneCodigoPersonal(EVNETECEntities contexto);
        string ObtieneNombrePersonal(string codigo, EVNETECEntities contexto);
    }//Fin
}//Fin
