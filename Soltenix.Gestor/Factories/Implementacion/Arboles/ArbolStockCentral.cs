/*
 * Mirrors ArbolStock but calls the central-stock methods of StockManager, FiltrarDatosStockCentral
 * and ObtenerListaStockCentral, and opens the form named "CreaProductosCentral". Each instance
 * owns its own StockManager, and the context parameter is never forwarded. ArbolEspecifico returns
 * this class for the key "ArbolStockCentral".
 */
using System.Collections.Generic;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Managers;
using Soltenix.Poco.Entity_Manager;

namespace Soltenix.Gestor.Factories.Implementacion.Arboles
{
     public class ArbolStockCentral : IArbolFactory
    {

        #region Propiedades

        private readonly StockManager _StockManager;

        #endregion

        #region Constructores

        public ArbolStockCentral()
        {
            _StockManager = new StockManager();
        }

        #endregion

        #region Métodos Públicos

        public object CreacionFormulario()
        {
            var _UtilFormulario = new UtilFormulario();
            object _Form = _UtilFormulario.CrearObjetoFromNombre("CreaProductosCentral");
            return _Form;
        }

        public List<T> FiltrarDatos<T>(string pDato, bool pListado, EVNETECEntities contexto)
        {
            return _StockManager.FiltrarDatosStockCentral<T>(pDato, pListado);
        }

        /// <summary>
        /// Both flags are ignored here.
        /// </summary>
        public List<T> PoblarArbol<T>(bool pListado, bool pActivo, EVNETECEntities contexto)
        {
            return _StockManager.ObtenerListaStockCentral<T>();
        }

        #endregion
    }
}
