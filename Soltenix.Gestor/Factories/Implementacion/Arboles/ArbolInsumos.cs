/*
 * Feeds supply data to the tree from one StockInsumoManager per instance. The manager takes no
 * context, so the EVNETECEntities argument of both data methods goes unused, and PoblarArbol also
 * drops both flags.
 */
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Managers;
using Soltenix.Poco.Entity_Manager;
using System.Collections.Generic;

namespace Soltenix.Gestor.Factories.Implementacion.Arboles
{
    public class ArbolInsumos : IArbolFactory
    {
        private StockInsumoManager _StockInsumoManager;

        public ArbolInsumos()
        {
            _StockInsumoManager = new StockInsumoManager();
        }

        /// <summary>
        /// Builds the form named "CreaInsumos" and returns it untyped, for the caller to cast or
        /// show.
        /// </summary>
        public object CreacionFormulario()
        {
            UtilFormulario _UtilFormulario = new UtilFormulario();
            object _Form = _UtilFormulario.CrearObjetoFromNombre("CreaInsumos");
            return _Form;
        }

        public List<T> FiltrarDatos<T>(string pDato, bool pListado, EVNETECEntities contexto)
        {
            return _StockInsumoManager.FiltrarDatosStockInsumo<T>(pDato, pListado);
        }

        public List<T> PoblarArbol<T>(bool pListado, bool pActivo, EVNETECEntities contexto)
        {
            return _StockInsumoManager.ObtenerListaStockInsumo<T>();
        }
    }
}
