/*
 * Declares stock and product queries over a caller-supplied context. Central and plain forms share
 * parameters. The file also covers name and code lookups, price and parent-product tables, and a
 * promotion-quantity call that takes rows in a DataTable. Return shapes vary between typed lists,
 * untyped DataTables, single strings and single StockProducto records.
 */
using System.Collections.Generic;
using System.Data;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;

namespace Soltenix.Gestor.Interfaces
{
    public interface IGestorStock
    {
        DataTable ObtenerProductosPadreCentral(EVNETECEntities contexto);
        List<T> FiltrarDatosStockCentral<T>(string pDescripcion, bool pBusqueda, EVNETECEntities contexto);
        /// <summary>
        /// Takes a base code and three int levels and returns a string. ObtieneCodigoStock below
        /// has the same parameters.
        /// </summary>
        string ObtieneCodigoStockCentral(string pCodigo, int pNivel1, int pNivel2, int pNivel3, EVNETECEntities contexto);

        List<StockLista> ObtenerListaStockCentral<StockLista>(EVNETECEntities contexto);
        List<ProductosBusquedaDto> ObtenerProductosBusqueda(EVNETECEntities contexto);
        /// <summary>
        /// This is the non-generic overload. A call without a type argument binds here, because T
        /// for ObtenerListaStock&lt;StockLista&gt; cannot be inferred from the context argument
        /// alone.
        /// </summary>
        List<StockLista> ObtenerListaStock(EVNETECEntities contexto);
        List<StockProductoDto> ObtenerDatosStockProdFinal<StockProductoDto>(string pDescripcion, EVNETECEntities contexto);
        /// <summary>
        /// The name and article searches return StockProducto lists. The ObtieneValor pair below
        /// returns a single string instead.
        /// </summary>
        List<StockProducto> ObtieneNombreProductos(string nombre, EVNETECEntities contexto);
        List<StockProducto> ObtieneCodigoProductos(string articulo, EVNETECEntities contexto);
        List<StockProductoDto> FiltrarDatosStock<StockProductoDto>(string pDescripcion, bool pBusqueda, EVNETECEntities contexto);
        string ObtieneValorNombreProducto(string codigo, EVNETECEntities contexto);
        string ObtieneValorCodigoProducto(string articulo, EVNETECEntities contexto);
        List<StockLista> ObtenerListaStock<StockLista>(EVNETECEntities contexto);
        string ObtieneCodigoStock(string pCodigo, int pNivel1, int pNivel2, int pNivel3, EVNETECEntities contexto);
        DataTable ObtenerProductosParaCambioPrecio(EVNETECEntities contexto);
        DataTable ObtenerProductosPadre(EVNETECEntities contexto);
        DataTable ProductosPrecios(string pCodProducto1, string pCodProducto2, string pCodProductoPadre, EVNETECEntities contexto);
        List<StockProductoDto> ObtenerProductosConReceta(EVNETECEntities contexto);
        List<StockLista> ObtenerStockProdVales<StockLista>(EVNETECEntities contexto);
        List<ProductosPromocionOnlineListDto> ProductosPromocionOnlineList(EVNETECEntities contexto);
        /// <summary>
        /// Single-record lookups by name and by code, returning a StockProducto rather than a list.
        /// </summary>
        StockProducto ObtenerCodigoProductoPorNombre(string nombreProducto, EVNETECEntities contexto);
        StockProducto ObtenerNombreProductoPorCodigo(string codigoProducto, EVNETECEntities contexto);
        /// <summary>
        /// This is the only member that receives input rows as a DataTable, and the outcome comes
        /// back as a ResultadoDto.
        /// </summary>
        ResultadoDto ProductosOnlineCantidadPromocion(DataTable pDt, EVNETECEntities contexto);
    }
}
