/*
 * Supplies client data for the tree through one GestorClienteCuentasPorCobrar held for the
 * instance's lifetime, and forwards the caller's context to it. The form name is "CreaClientes".
 */
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using System.Collections.Generic;
using Soltenix.Gestor.Negocio;

namespace Soltenix.Gestor.Factories.Implementacion.Arboles
{
    public class ArbolClientes : IArbolFactory
    {

        #region Propiedades
        private readonly IGestorClientesCuentasPorCobrar _GestorClientesCuentasPorCobrar;
        #endregion
        #region COnstructores

        public ArbolClientes()
        {
            _GestorClientesCuentasPorCobrar = new GestorClienteCuentasPorCobrar();
        }

        #endregion

        #region Métodos Publicos

        public object CreacionFormulario()
        {
            UtilFormulario _UtilFormulario = new UtilFormulario();
            object _Form = _UtilFormulario.CrearObjetoFromNombre("CreaClientes");
            return _Form;
        }

        public List<T> FiltrarDatos<T>(string pDato, bool pListado, EVNETECEntities contexto)
        {
            // Any exception from the gestor is caught, its message is read into a local, and null
            // is returned. Callers therefore receive null instead of an exception and must check
            // for it before binding.
            try
            {
                return _GestorClientesCuentasPorCobrar.FiltrarClientesCuentasPorCobrar<T>(pDato, pListado, contexto);
            }
            catch (System.Exception ex)
            {
                var error = ex.Message;
                return null;
            }
        }

        public List<T> PoblarArbol<T>(bool pListado, bool pActivo, EVNETECEntities contexto)
        {
            // Only the context reaches the gestor here; pListado and pActivo have no effect, and
            // failures return null in the same way as in FiltrarDatos.
            try
            {
                return _GestorClientesCuentasPorCobrar.ObtenerListaClientes<T>(contexto);
            }
            catch (System.Exception ex)
            {
                var error = ex.Message;
                return null;
            }
        }

        #endregion
    }
}
