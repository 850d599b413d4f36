/*
 * Declares zone queries: typed and caller-typed zone lists, a filter, the zones of a branch,
 * untyped tables of zones, zones by name and addresses, and single-zone lookups by id, each on a
 * caller-supplied context.
 */
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using Soltenix.Poco.Modelos.Configuracion;
using System.Collections.Generic;
using System.Data;

namespace Soltenix.Gestor.Interfaces
{
    public interface IGestorZonas
    {
        List<ZonasLista> ObtenerListaZonas(EVNETECEntities contexto);

        /// <summary>
        /// The type parameter ZonasLista hides the concrete class returned by ObtenerListaZonas, so
        /// the two methods can return different element types.
        /// </summary>
        List<ZonasLista> ObtenerListaZonas2<ZonasLista>(EVNETECEntities contexto);

        List<ZonasDto> FistrarDatosZonas<ZonasDto>(string pDescripcion, bool pListado, EVNETECEntities contexto);

        List<SucursalZonaLista> ObtieneSucursalZonas(string pCodSucursal, EVNETECEntities contexto);

        /// <summary>
        /// These three return untyped DataTables, so callers depend on column names that are not
        /// checked at compile time.
        /// </summary>
        DataTable ObtenerZonas(string pCodSucursal,EVNETECEntities contexto);

        DataTable ObtenerZonasPorNombre(string pCodSucursal, string pDescripcion, EVNETECEntities contexto);

        DataTable ObtenerDirecciones(string pCodSucursal, string pCodDelivery, EVNETECEntities contexto);

        /// <summary>
        /// Looks a zone up by its integer id only, while the cost lookup also needs the branch
        /// code, so the same zone can carry a different cost per branch.
        /// </summary>
        ZonasDto ObtenerZonaPorId(int pCodZona,  EVNETECEntities contexto);

        ZonaCosto ObtenerZonaCostoPorId(string pCodSucursal, int pCodZona, EVNETECEntities contexto);
    }
}
