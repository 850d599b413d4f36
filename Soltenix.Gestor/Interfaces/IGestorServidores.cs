/*
 * Declares server queries: per-user servers and regions filtered by an int region, a full list, a
 * description filter, and a code query returning a byte.
 */
using System.Collections.Generic;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;

namespace Soltenix.Gestor.Interfaces
{
    public interface IGestorServidores
    {
        /// <summary>
        /// These first three members take no context parameter, so data access for them rests
        /// entirely with the implementation.
        /// </summary>
        List<ServidoresDto> UsuarioServidores(string pCodUsuario, int pRegion);
        List<ServidoresDto> ListaServidores();
        List<RegionesServidoresLista> UsuarioServidoreRegion(string pCodUsuario, int pRegion);
        List<ServidoresLista> ObtenerListaServidores<ServidoresLista>(EVNETECEntities contexto);
        List<ServidoresDto> FiltrarServidores<ServidoresDto>(string pDescripcion, bool pListado, EVNETECEntities contexto);
        byte ObtieneCodigoServidor(EVNETECEntities contexto);
    }
}
