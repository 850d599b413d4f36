/*
 * Declares login, access and menu lookups, and every member except HistorialLoginReinicio takes
 * the caller's context.
 */
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System.Collections.Generic;

namespace Soltenix.Gestor.Interfaces
{
   
    public interface IGestorLogin
    {
        List<LoginLista> LoginUsuario(string pCodigo, EVNETECEntities contexto);
        HistorialLoginLista HistorialLoginUsuario(string pUsuario, bool pReinicio, EVNETECEntities contexto);
        /// <summary>
        /// Takes the same user and reset flag as HistorialLoginUsuario, but has no context argument
        /// and returns a string instead of HistorialLoginLista.
        /// </summary>
        string HistorialLoginReinicio(string pUsuario, bool pReinicio);
        List<AccesosUsuarioDto> ObtieneAccesosUsuario(string pCodUsuario, bool pValor, EVNETECEntities contexto);
        List<ArbolAccesosDto> CreaMenuPrincipal(string codUsuario, bool valor, EVNETECEntities contexto);
        bool ControlaAccesoUsuario(string pCodUsuario, string pCodigoProceso, string pCodSucursal, EVNETECEntities contexto);
        bool VerificaJefeDeTurno(string pCodUsuario, string pPassword, EVNETECEntities contexto);
        List<LoginDto> ObtenerLoginDeUsuario(string pCodUsuario, EVNETECEntities contexto);
    }
}
