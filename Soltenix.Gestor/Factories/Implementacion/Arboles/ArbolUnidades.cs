/*
 * Supplies unit data to the tree through a GestorUnidad held readonly for the instance, passing
 * the caller's context on each call. The creation form comes from the name "CreaUnidades".
 */
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using System.Collections.Generic;
using Soltenix.Gestor.Negocio;

namespace Soltenix.Gestor.Factories.Implementacion.Arboles
{
    public class ArbolUnidades : IArbolFactory
    {
        #region Propiedades
        private readonly IGestorUnidad _GestorUnidad;

        #endregion

        #region Constructores

        public ArbolUnidades()
        {
            _GestorUnidad = new GestorUnidad();
        }
        #endregion

        #region Métodos Públicos

        public object CreacionFormulario()
        {
            UtilFormulario _UtilFormulario = new UtilFormulario();
            object _Form = _UtilFormulario.CrearObjetoFromNombre("CreaUnidades");
            return _Form;
        }

        /// <summary>
        /// pDato and pListado are forwarded to FiltrarUnidad as received.
        /// </summary>
        public List<T> FiltrarDatos<T>(string pDato, bool pListado, EVNETECEntities contexto)
        {
            return _GestorUnidad.FiltrarUnidad<T>(pDato, pListado, contexto);
        }

        /// <summary>
        /// Neither flag is forwarded, so only the context affects the list.
        /// </summary>
        public List<T> PoblarArbol<T>(bool pListado, bool pActivo, EVNETECEntities contexto)
        {
            return _GestorUnidad.ObtenerListaUnidades<T>(contexto);
        }

        #endregion
    }
}
