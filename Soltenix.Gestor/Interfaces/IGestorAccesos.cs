/*
 * Access and profile queries keyed by user code or profile number, each reading through the
 * caller's entity context. Six of them return typed DTO lists, while the tree's accesses come back
 * as an untyped DataTable.
 */
using System.Collections.Generic;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos.Login;
using Soltenix.Poco.Modelos;
using System.Data;

namespace Soltenix.Gestor.Interfaces
{
    public interface IGestorAccesos
    {
        List<PerfilesDto> obtienePerfiles(EVNETECEntities contexto);
        List<PerfilesDto> ObtieneCodigoPerfilUsuario(string pCodUsuario,EVNETECEntities contexto);
        List<AccesosPorUsuarioDto> ObtenerAccesosPorUsuario(string pCodUsuario, string pAccesoCentral, EVNETECEntities contexto);
        List<ArbolPorTipoAccesoDto> ObtenerArbolPorTipoAcceso(string pFiltro, EVNETECEntities contexto);
        /// <summary>
        /// Profiles are identified by an int here, whereas ObtieneCodigoPerfilUsuario finds them
        /// from a string user code.
        /// </summary>
        List<AccesosDePerfilDto> ObtenerAccesosDePerfil(int pCodPerfil, EVNETECEntities contexto);
        System.Data.DataTable ObtieneAccesosDeArbol(EVNETECEntities contexto);
        List<UsuarioHabilitadoEnSucursalesDto> UsuarioHabilitadoEnSucursales(string pCodUsuario, EVNETECEntities contexto);

    }
}
