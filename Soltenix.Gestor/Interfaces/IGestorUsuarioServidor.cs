/*
 * Declares server-side user and server queries: user data by a filter, the servers in a region,
 * and a version report across servers, each read through the supplied context.
 */
using System.Collections.Generic;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;

namespace Soltenix.Gestor.Interfaces
{
    public interface IGestorUsuarioServidor
    {
        /// <summary>
        /// When pSoloCodigo is set, the filter is meant to match by code only; the flag is passed
        /// through to the implementation.
        /// </summary>
        List<DatosUsuarioServidorDto> ObtenerDatosUsuarioServidor(string pFiltro, bool pSoloCodigo, EVNETECEntities contexto);

        /// <summary>
        /// The region is a byte, so region ids range from 0 to 255.
        /// </summary>
        List<ServidoresDto> ObtenerRegionServidores(byte pIdRegion, EVNETECEntities contexto);

        List<VersionServidoresDto> ReporteVersionesRennonoPos(EVNETECEntities contexto);
    }
}
