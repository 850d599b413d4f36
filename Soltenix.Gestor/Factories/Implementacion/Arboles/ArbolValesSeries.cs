/*
 * Fills the voucher-series tree by forwarding each IArbolFactory call to a GestorValesSeries
 * created in the constructor. The caller chooses the element type T and supplies the entity
 * context.
 */
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Negocio;
using Soltenix.Poco.Entity_Manager;
using System.Collections.Generic;

namespace Soltenix.Gestor.Factories.Implementacion.Arboles
{
    public class ArbolValesSeries : IArbolFactory
    {
        /// <summary>
        /// Public and set in the constructor. Assigning it from outside redirects every later
        /// filter and list call made by this instance.
        /// </summary>
        public IGestorValesSeries _GestorValesSeries;

        public ArbolValesSeries()
        {
            _GestorValesSeries = new GestorValesSeries();
        }

        public object CreacionFormulario()
        {
            return new UtilFormulario().CrearObjetoFromNombre("CreaValesSeries");
        }

        public List<T> FiltrarDatos<T>(string pDato, bool pListado, EVNETECEntities contexto)
        {
            return _GestorValesSeries.FiltrarValesSeries<T>(pDato, pListado, contexto);
        }

        public List<T> PoblarArbol<T>(bool pListado, bool pActivo, EVNETECEntities contexto)
        {
            return _GestorValesSeries.ObtenerListaValesSeries<T>(contexto);
        }
    }
}
