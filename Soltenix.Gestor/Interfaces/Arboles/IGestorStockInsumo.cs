/*
 * Declares the stock-of-supplies operations in two parallel sets, one suffixed Central and one
 * without the suffix. Each set has a filter, a list, a code lookup from a code and three integer
 * levels, current balances by supply and branch, supplies in recipes by branch, and a balance
 * table. Callers choose the set and always pass the EVNETECEntities context to use.
 */
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using Soltenix.Poco.Modelos.Arboles;
using System.Collections.Generic;

namespace Soltenix.Gestor.Interfaces.Arboles
{
    public interface IGestorStockInsumo
    {
        /// <summary>
        /// T is unconstrained, so a caller can request any element type, and the implementation
        /// must produce instances of it.
        /// </summary>
        List<T> FiltrarDatosStockInsumoCentral<T>(string pDescripcion, bool pBusqueda, EVNETECEntities contexto);

        List<T> ObtenerListaStockInsumoCentral<T>(EVNETECEntities contexto);

        /// <summary>
        /// The code is computed from an existing code and three integer levels, so callers must
        /// supply all four values even when they query a single level.
        /// </summary>
        string ObtieneCodigoStockInsumoCentral(string pCodigo, int pNivel1, int pNivel2, int pNivel3, EVNETECEntities contexto);

        /// <summary>
        /// Returns the concrete StockInsumoSaldoActualDto from the imported models; its non-Central
        /// counterpart takes a type parameter of that name instead.
        /// </summary>
        List<StockInsumoSaldoActualDto> ObtieneStockInsumosSaldoActualCentral(string pCodInsumo, string pCodSucursal, EVNETECEntities contexto);

        List<StockInsumoDto> ObtenerStockInsumosEnRecetaCentral(string pCodSucursal, EVNETECEntities contexto);

        /// <summary>
        /// Returns an untyped DataTable, so callers read columns by name and a renamed column fails
        /// only at run time.
        /// </summary>
        System.Data.DataTable StockInsumoSaldosCentral(string pCodSuc, string pArticulo, EVNETECEntities contexto);

        /// <summary>
        /// The first argument is named pSucursal here, while the Central counterpart puts a
        /// description in the same position, so the two filters are not interchangeable argument
        /// for argument.
        /// </summary>
        List<StockInsumoDto> FiltrarDatosStockInsumo<StockInsumoDto>(string pSucursal, bool pBusqueda, EVNETECEntities contexto);

        List<StockInsumoLista> ObtenerListaStockInsumo<StockInsumoLista>(EVNETECEntities contexto);

        string ObtieneCodigoStockInsumo(string pCodigo, int pNivel1, int pNivel2, int pNivel3, EVNETECEntities contexto);

        /// <summary>
        /// The type parameter StockInsumoSaldoActualDto hides the imported class of the same name,
        /// so the result's element type is whatever the caller supplies.
        /// </summary>
        List<StockInsumoSaldoActualDto> ObtieneStockInsumosSaldoActual<StockInsumoSaldoActualDto>(string pCodInsumo, string pCodSucursal, EVNETECEntities contexto);

        List<StockInsumoDto> ObtenerStockInsumosEnReceta(string pCodSucursal, EVNETECEntities contexto);

        System.Data.DataTable StockInsumoSaldos(string pCodSuc, string pArticulo, EVNETECEntities contexto);
    }
}
