/*
 * Exposes product stock lookups by name and by code. Each method opens an EVNETECEntities context
 * on the connection string read in the constructor and disposes it when the business layer
 * returns. Two methods return lists of matching StockProducto rows. The other two each return a
 * single string: one maps a code to a name, the other maps an article to a code.
 */
using System.Collections.Generic;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Negocio;
using Soltenix.Poco.Entity_Manager;

namespace Soltenix.Gestor.Managers
{
    public class StockProductoManager
    {
        #region CONSTRUCTOR
        public StockProductoManager()
        {
            gestorStockProducto = new GestorStock();
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
        }
        #endregion
        #region VARIABLES
        private readonly IGestorStock gestorStockProducto;
        private readonly string _CadenaConexion;
        #endregion

        #region PROPIEDADES
        public List<StockProducto> ObtieneNombreProductos(string nombre)
        {
            using (var contexto = new EVNETECEntities(_CadenaConexion))
            {
                return gestorStockProducto.ObtieneNombreProductos(nombre,contexto);
            }

        }

        public List<StockProducto> ObtieneCodigoProductos(string codigo)
        {
            using (var contexto = new EVNETECEntities(_CadenaConexion))
            {
                return gestorStockProducto.ObtieneCodigoProductos(codigo, contexto);
            }
        }

        /// <summary>
        /// Each call creates and disposes its own context, so repeated lookups do not share one.
        /// </summary>
        public string ObtieneValorNombreProducto(string codigo)
        {
            using (var contexto = new EVNETECEntities(_CadenaConexion))
            {
                return gestorStockProducto.ObtieneValorNombreProducto(codigo,contexto);
            }
        }

        public string ObtieneValorCodigoProducto(string articulo)
        {
            using (var contexto = new EVNETECEntities(_CadenaConexion))
            {
                return gestorStockProducto.ObtieneValorCodigoProducto(articulo, contexto);
            }
        }

        #endregion
    }
}
