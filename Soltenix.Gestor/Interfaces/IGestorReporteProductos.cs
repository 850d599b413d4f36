/*
 * Declares reports of products sold under a parent product code, with string date bounds. The
 * all-branch form returns an untyped DataTable, and the single-branch form returns typed DTOs.
 */
using System.Collections.Generic;
using System.Data;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;

namespace Soltenix.Gestor.Interfaces
{
    public interface IGestorReporteProductos
    {
        DataTable ObtieneProductosVendidosTodasSuc(string pCodProductoPadre, string pFechaDesde, string pFechaHasta, EVNETECEntities contexto);
        List<ProductosVendidosGrupoDto> ObtieneProductosVendidosGrupo(string pCodProductoPadre, string pCodSucursal, string pFechaDesde, string pFechaHasta, EVNETECEntities contexto);
    }
}
