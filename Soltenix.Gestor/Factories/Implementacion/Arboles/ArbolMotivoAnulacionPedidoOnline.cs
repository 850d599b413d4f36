/*
 * Gives the tree its online-order cancellation reasons by delegating to a
 * GestorMotivoAnulacionOnline created in the constructor. Unlike the manager-based trees, this one
 * hands the caller's context to the gestor on every call. ArbolEspecifico reaches this class
 * through the key "ArbolMotivoAnulacionPedidoOnline".
 */
using System.Collections.Generic;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Interfaces.Arboles;
using Soltenix.Gestor.Negocio.Arboles;
using Soltenix.Poco.Entity_Manager;

namespace Soltenix.Gestor.Factories.Implementacion.Arboles
{
    public class ArbolMotivoAnulacionPedidoOnline : IArbolFactory
    {
        #region Propiedades

        private IGestorMotivoAnulacionOnline _GestorMotivoAnulacionOnline;

        #endregion

        #region Constructor

        public ArbolMotivoAnulacionPedidoOnline()
        {
            _GestorMotivoAnulacionOnline = new GestorMotivoAnulacionOnline();
        }
        #endregion

        #region Metodos Públicos

        public object CreacionFormulario()
        {
            UtilFormulario _UtilFormulario = new UtilFormulario();
            object _Form = _UtilFormulario.CrearObjetoFromNombre("CreaMotivoAnulacionPedidoOnline");
            return _Form;
        }

        /// <summary>
        /// The search text and the pListado flag are forwarded unchanged to the gestor's
        /// FiltroDatos.
        /// </summary>
        public List<T> FiltrarDatos<T>(string pDato, bool pListado, EVNETECEntities contexto)
        {
            return _GestorMotivoAnulacionOnline.FiltroDatos<T>(pDato, pListado, contexto);
        }

        /// <summary>
        /// The flags are not forwarded; only the context is.
        /// </summary>
        public List<T> PoblarArbol<T>(bool pListado, bool pActivo, EVNETECEntities contexto)
        {
            return _GestorMotivoAnulacionOnline.ObtenerListaMotivoAnulacionArbol<T>(contexto);
        }
        #endregion
    }
}
