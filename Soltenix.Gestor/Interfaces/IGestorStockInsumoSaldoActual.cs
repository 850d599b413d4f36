/*
 * Declares supply balance operations: a bulk balance update, product disaggregation, monthly
 * opening stock, a filtered balance report, required supplies for a product quantity, and a
 * per-insumo recalculation.
 */
using System.Collections.Generic;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;

namespace Soltenix.Gestor.Interfaces
{
    public interface IGestorStockInsumoSaldoActual
    {
        bool ActualizaSaldosInsumos(List<StockInsumoSaldoActualDto> pStockInsumoSaldoActualDto, EVNETECEntities contexto);
        /// <summary>
        /// These two are the only members without a context parameter. They expand one product and
        /// quantity, or a list of entries, into DesagragadoProductoDto rows.
        /// </summary>
        List<DesagragadoProductoDto> DesagregadoProducto(string pCodProducto, decimal pCantidad);
        List<DesagragadoProductoDto> DesagregadoVariosProducto(List<DesagragadoProductoDto> pDesagregado);
        List<StockInicialesMesDto> StockInicialesMes(System.DateTime pFecha, string pCodPlantilla, string pCodSucursal, EVNETECEntities contexto);
        List<StockInsumoSaldoActualReporteDto> ObtenerStockInsumoSaldoActualReporte(string pCodSucursal, string pCodInsuoPadre, string pCodPlantilla, string pCodInsmo1, string pCodInsumo2, bool pStockSuperado, bool pStockCero, bool pTodos, int pOrden, EVNETECEntities contexto);
        /// <summary>
        /// The quantity is an int here, while DesagregadoProducto takes a decimal.
        /// </summary>
        List<InsumosNecesariosDeProductoDto> ObtieneInsumosNecesariosDeProducto(int pCantidad, string pCodProducto, EVNETECEntities contexto);
        bool RecalculoSaldosStockPorPlantilla(string pCodInsumo, EVNETECEntities contexto);
    }
}
