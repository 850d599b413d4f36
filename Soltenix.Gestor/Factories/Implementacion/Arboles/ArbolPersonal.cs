/*
 * Provides staff data to the tree by forwarding to a GestorPersonal created once per instance,
 * with the caller's context passed through. The creation form is looked up by the name
 * "CreaPersonal".
 */
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using System.Collections.Generic;
using Soltenix.Gestor.Negocio;

namespace Soltenix.Gestor.Factories.Implementacion.Arboles
{
    public class ArbolPersonal : IArbolFactory
    {
        #region Propiedades
        private readonly IGestorPersonal _GestorPersonal;
        #endregion
        #region Constructores

        public ArbolPersonal()
        {
            _GestorPersonal = new GestorPersonal();
        }

        #endregion

        #region Métodos Públicos

        public object CreacionFormulario()
        {
            UtilFormulario _UtilFormulario = new UtilFormulario();
            object _Form = _UtilFormulario.CrearObjetoFromNombre("CreaPersonal");
            return _Form;
        }

        public List<T> FiltrarDatos<T>(string pDato, bool pListado, EVNETECEntities contexto)
        {
            return _GestorPersonal.FiltrarPersonal<T>(pDato, pListado, contexto);
        }

        /// <summary>
        /// Neither pListado nor pActivo is forwarded to ObtenerDatosPersonal, so they cannot change
        /// the result.
        /// </summary>
        public List<T> PoblarArbol<T>(bool pListado, bool pActivo, EVNETECEntities contexto)
        {
            return _GestorPersonal.ObtenerDatosPersonal<T>(contexto);
        }

        #endregion
    }
}
