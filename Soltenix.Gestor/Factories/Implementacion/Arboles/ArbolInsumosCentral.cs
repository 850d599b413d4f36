/*
 * Fills the central supply-stock tree by forwarding each IArbolFactory call to a
 * StockInsumoManager created for each instance in the constructor. The caller chooses the tree's
 * element type T.
 */
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Managers;
using Soltenix.Gestor.Negocio;
using Soltenix.Poco.Entity_Manager;
using System.Collections.Generic;
using Soltenix.Gestor.Interfaces;


namespace Soltenix.Gestor.Factories.Implementacion.Arboles
{
    public class ArbolInsumosCentral : IArbolFactory
    {
        private StockInsumoManager _StockInsumoManager;

        public ArbolInsumosCentral()
        {
            _StockInsumoManager = new StockInsumoManager();
        }

        public object CreacionFormulario()
        {
            // The form is looked up by string name, so renaming it is not caught by the compiler.
            return new UtilFormulario().CrearObjetoFromNombre("CreaInsumosCentral");
        }

        public List<T> FiltrarDatos<T>(string pDato, bool pListado, EVNETECEntities contexto)
        {
            // pDato and pListado are handed to the manager unchanged, and the manager does the
            // matching.
            return _StockInsumoManager.FiltrarDatosStockInsumoCentral<T>(pDato, pListado);
        }

        public List<T> PoblarArbol<T>(bool pListado, bool pActivo, EVNETECEntities contexto)
        {
            return _StockInsumoManager.ObtenerListaStockInsumoCentral<T>();
        }
    }
}
