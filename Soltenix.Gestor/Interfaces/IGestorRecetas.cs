/*
 * Declares the recipe queries a manager must provide, each run through an EVNETECEntities context
 * that the caller supplies. The first seven methods end in Central and return fixed DTO lists. The
 * next seven take the same parameters, and six of them let the caller choose the element type T.
 */
using System.Collections.Generic;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;

namespace Soltenix.Gestor.Interfaces
{
    public interface IGestorRecetas
    {
        List<StockProductoDto> ObtieneProductosRecetasCentral(string pArticulo, bool pTipoConsulta, EVNETECEntities contexto);
        List<InsumosParaRecetaDto> ObtieneInsumosParaRecetaCentral(string pArticulo, bool pActivo, EVNETECEntities contexto);
        List<RecetasDePorductosDto> RecetasDeProductosCentral(string pCodProducto1, string pCodProducto2, EVNETECEntities contexto);
        List<StockProductoDto> ObtieneProductosCentral(string pCodProducto, EVNETECEntities contexto);
        /// <summary>
        /// The date arrives as a string rather than a DateTime.
        /// </summary>
        List<RecetasHistorialDto> ObtieneHistorialRecetasDeProductoCentral(string pCodProducto, string pFecha, EVNETECEntities contexto);
        List<RecetasDePorductosDto> BusquedaRecetasDeProductosCentral(string pCodProducto, string pArticulo, string pInsumo, string pCodSapInsumo, string pCodSapProducto, EVNETECEntities contexto);
        List<ProductosConRectaDto> ProductosConRecetaListCentral(bool pActivo, EVNETECEntities contexto);

        /// <summary>
        /// Generic counterparts of the Central queries above: the caller names the row type T and
        /// receives a List&lt;T&gt; built from the same filters.
        /// </summary>
        List<T> ObtieneProductosRecetas<T>(string pArticulo, bool pTipoConsulta, EVNETECEntities contexto);
        List<T> ObtieneInsumosParaReceta<T>(string pArticulo, bool pActivo, EVNETECEntities contexto);
        List<T> RecetasDeProductos<T>(string pCodProducto1, string pCodProducto2, EVNETECEntities contexto);
        List<T> ObtieneProductos<T>(string pCodProducto, EVNETECEntities contexto);
        List<T> ObtieneHistorialRecetasDeProducto<T>(string pCodProducto, string pFecha, EVNETECEntities contexto);
        List<T> BusquedaRecetasDeProductos<T>(string pCodProducto, string pArticulo, string pInsumo, string pCodSapInsumo, string pCodSapProducto, EVNETECEntities contexto);
        /// <summary>
        /// This is the only non-generic member of the second group, and it returns the same type as
        /// ProductosConRecetaListCentral.
        /// </summary>
        List<ProductosConRectaDto> ProductosConRecetaList(bool pActivo, EVNETECEntities contexto);
    }
}
