/*
 * Serves payment-type data to the tree from a GestorTipoPago in the Configuracion namespace,
 * created once per instance and given the caller's context on every call. The form is built from
 * the name "CreaTipoPago".
 */
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using System.Collections.Generic;
using Soltenix.Gestor.Interfaces.Configuracion;
using Soltenix.Gestor.Negocio.Configuracion;

namespace Soltenix.Gestor.Factories.Implementacion.Arboles
{
    public class ArbolTipoPago : IArbolFactory
    {
        #region Propiedades
        private IGestorTipoPago _GestorTipoPago;

        #endregion

        #region Constructores

        public ArbolTipoPago()
        {
            _GestorTipoPago = new GestorTipoPago();
        }

        #endregion

        #region Metodos Públicos

        public object CreacionFormulario()
        {
            UtilFormulario _UtilFormulario = new UtilFormulario();
            object _Form = _UtilFormulario.CrearObjetoFromNombre("CreaTipoPago");
            return _Form;
        }

        /// <summary>
        /// The search text and pListado pass through unchanged.
        /// </summary>
        public List<T> FiltrarDatos<T>(string pDato, bool pListado, EVNETECEntities contexto)
        {
            return _GestorTipoPago.FistrarDatosTipoPago<T>(pDato, pListado, contexto);
        }

        /// <summary>
        /// Calls the typed list method ObtenerListaTipoPagoTipado with only the context; pListado
        /// and pActivo are not used.
        /// </summary>
        public List<T> PoblarArbol<T>(bool pListado, bool pActivo, EVNETECEntities contexto)
        {
            return _GestorTipoPago.ObtenerListaTipoPagoTipado<T>(contexto);
        }

        #endregion
    }
}
