/*
 * Serves discount data to the tree by forwarding calls to a GestorDescuento created once per
 * instance, passing along the caller's context. The creation form is built from the name
 * "CreaDescuento".
 */
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using System.Collections.Generic;
using Soltenix.Gestor.Negocio;

namespace Soltenix.Gestor.Factories.Implementacion.Arboles
{
    public class ArbolDescuentos : IArbolFactory
    {
        #region Propiedades
        private readonly IGestorDescuento gestorDescuento;
        #endregion
        #region Constructores

        public ArbolDescuentos()
        {
            gestorDescuento = new GestorDescuento();
        }

        #endregion

        #region Metodos Públicos
        public object CreacionFormulario()
        {
            UtilFormulario _UtilFormulario = new UtilFormulario();
            object _Form = _UtilFormulario.CrearObjetoFromNombre("CreaDescuento");
            return _Form;
        }

        /// <summary>
        /// pDato and pListado go to the gestor unchanged, so the gestor decides how the text is
        /// matched.
        /// </summary>
        public List<T> FiltrarDatos<T>(string pDato, bool pListado, EVNETECEntities contexto)
        {
            return gestorDescuento.FiltrarDescuento<T>(pDato, pListado, contexto);
        }

        /// <summary>
        /// Both flags are dropped; only the context is passed on.
        /// </summary>
        public List<T> PoblarArbol<T>(bool pListado, bool pActivo, EVNETECEntities contexto)
        {
            return gestorDescuento.ObtenerListaDescuentos<T>(contexto);
        }
        #endregion
    }
}
