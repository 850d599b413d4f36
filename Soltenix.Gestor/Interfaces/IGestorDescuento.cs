/*
 * Discount queries: typed lists and filtering, a discount code, which branches carry a discount, a
 * branch's discounts as a DataTable, the code for a percentage value, and a report between two
 * dates.
 */
using System.Collections.Generic;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using Soltenix.Poco.Modelos.Arboles;
using System.Data;

namespace Soltenix.Gestor.Interfaces
{
    public interface IGestorDescuento
    {
        /// <summary>
        /// DescuentoLista and DescuentoDto here are method type parameters chosen by the caller.
        /// </summary>
        List<DescuentoLista> ObtenerListaDescuentos<DescuentoLista>(EVNETECEntities contexto);
        List<DescuentoDto> FiltrarDescuento<DescuentoDto>(string pDescripcion, bool pListado, EVNETECEntities contexto);
        string ObtieneCodigoDescuento(EVNETECEntities contexto);
        List<DescuentosSucursalesDto> ObtenerSucursalesConDescuento(string pCodigo, EVNETECEntities contexto);
        DataTable ObtenerDescuentosSucursal(string pCodSucursal, EVNETECEntities contexto);
        string obtieneCodigoDescuentoPorValorPorcentaje(int pPorcentaje, EVNETECEntities contexto);
        List<ReporteDescuentosDto> ReporteDescuentos(System.DateTime PFechaDesde, System.DateTime pFechaHasta, EVNETECEntities contexto);
    }
}
