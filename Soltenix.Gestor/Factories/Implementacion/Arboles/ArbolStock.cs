/*
 * Supplies product stock data to the tree from a StockManager held readonly for the instance. The
 * form opened for creation is "CreaProductos", and neither data method passes the context argument
 * to the manager.
 */
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Managers;
using Soltenix.Poco.Entity_Manager;
using System.Collections.Generic;

namespace Soltenix.Gestor.Factories.Implementacion.Arboles
{
    public class ArbolStock : IArbolFactory
    {

        #region Propiedades

        private readonly StockManager _StockManager;

        #endregion

        #region Constructores

        public ArbolStock()
        {
            _StockManager = new StockManager();
        }

        #endregion

        #region Métodos Públicos

        public object CreacionFormulario()
        {
            UtilFormulario _UtilFormulario = new UtilFormulario();
            object _Form = _UtilFormulario.CrearObjetoFromNombre("CreaProductos");
            return _Form;
        }

        /// <summary>
        /// Uses FiltrarDatosStock, whereas ArbolStockCentral calls the central variant on its own
        /// StockManager instance.
        /// </summary>
        public List<T> FiltrarDatos<T>(string pDato, bool pListado, EVNETECEntities contexto)
        {
            return _StockManager.FiltrarDatosStock<T>(pDato, pListado);
        }

        public List<T> PoblarArbol<T>(bool pListado, bool pActivo, EVNETECEntities contexto)
        {
            return _StockManager.ObtenerListaStock<T>();
        }

        #endregion
    }
}
